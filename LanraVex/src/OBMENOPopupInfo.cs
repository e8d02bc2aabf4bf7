using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace LanraVex
{
	/// <summary>
	/// Information popup with a fixed gear image. It never makes a button visible, so the close
	/// icon in the header is the shown way to dismiss it, returning Cancel.
	/// </summary>
	public class OBMENOPopupInfo:OBMENOBoxText
	{
		private IContainer components = null;

		public OBMENOPopupInfo()
		{
	
			this.InitializeComponent();
		}

		#region Konstruktoren

		/// <summary>
		/// Konstruktor-Übergabe aller Parameter 
		/// </summary>
		/// <param name="strKopf"></param>
		/// <param name="strUeberschrift"></param>
		/// <param name="strText"></param>
		/// <param name="pLocation"></param>
		/// <param name="pSize"></param>
		public OBMENOPopupInfo(
			string strKopf,
			string strUeberschrift,
			string strText,
			Point pLocation,
			Size pSize

			):this ()															
		{
			// Top-left corner at the centre of the given rectangle. For example, (0,0) with size
			// 1024×768 gives (512,384).
			Location = new Point(pLocation.X + pSize.Width/2, pLocation.Y + pSize.Height/2);
	
			LBL_Kopf.Text = strKopf;

			LBL_Ueberschrift.Text = strUeberschrift;

			LBL_Rechts.Text = strText;
        	
    	}
		/// <summary>
		/// Konstruktor für das Info-Popup ohne größen- und lageangaben
		/// </summary>
		/// <param name="strKopf"></param>
		/// <param name="strUeberschrift"></param>
		/// <param name="strText"></param>
		public OBMENOPopupInfo(
			string strKopf,
			string strUeberschrift,
			string strText):this()
        {
			// Without position data the popup always opens at the fixed point (360,280).
			Location = new Point(360, 280);

			LBL_Kopf.Text = strKopf;

			LBL_Ueberschrift.Text = strUeberschrift;

			LBL_Rechts.Text = strText;
		}

		/// <summary>
		/// Konstruktor-Übergabe aller Parameter 
		/// </summary>
		/// <param name="strKopf"></param>
		/// <param name="strUeberschrift"></param>
		/// <param name="strText"></param>
		/// <param name="FensterX"></param>
		/// <param name="FensterY"></param>
		public OBMENOPopupInfo(
			string strKopf,
			string strUeberschrift,
			string strText,
			int FensterX,
			int FensterY

			):this()															
		{
			Location = new Point(FensterX, FensterY);
	
			LBL_Kopf.Text = strKopf;

			LBL_Ueberschrift.Text = strUeberschrift;

			LBL_Rechts.Text = strText;
        	
    	}

		#endregion

		#region Statische Methoden
		
		/// <summary>
		/// Fenster auf als modales Window darstellung verwenden
		/// </summary>
		/// <param name="strKopf"></param>
		/// <param name="strUeberschrift"></param>
		/// <param name="strText"></param>
		public static void ShowPopup(string strKopf, string strUeberschrift, string strText) 
        {
			// Blocks until the popup closes. The dialog result is not passed back to the caller.
			using (OBMENOPopupInfo p = new OBMENOPopupInfo (strKopf, strUeberschrift, strText))
			{
				p.ShowDialog();
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LBL_Oben_Links
			// 
			this.LBL_Oben_Links.Image = global::LanraVex.Properties.Resources.gold_brass_bronze_gears_spinning;
			// 
			// OBMENOPopupInfo
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(728, 423);
			this.Name = "OBMENOPopupInfo";
			this.ResumeLayout(false);
		}
	
	}
}
