/*
 * Shows a list of strings in the base dialog so the user can pick one, with Abbruch and OK
 * buttons. Callers read the pick through Auswahl after the dialog closes. The constructors place
 * the window, set the header and hint text, and bind the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace LanraVex
{
	public class OBMENODropdownBox:OBMENOBoxLeer
	{
		private ListBox listBoxWerte;
		private IContainer components = null;

		public OBMENODropdownBox()
		{
			
			this.InitializeComponent();

		}

		public OBMENODropdownBox(
			List<string> listWerte,
			string strVorauswahl,
			string strTitel,	
			string strHinweisText,
			Point pLocation,
			Size pSize)
			: this()
		{
			// Puts the window's top-left corner at the centre of the given rectangle: pLocation
			// (100, 50) with pSize (800, 600) gives (500, 350).
			Location = new Point(pLocation.X + pSize.Width/2, pLocation.Y + pSize.Height/2);
            // Titelüberschrift einlesen
			LBL_Kopf.Text = strTitel;
			// Hintweistext einlesen
			LBL_Oben_Links.Text = strHinweisText;
			// Auswahlwerte einlesen	 
			if (listWerte.Count > 0)
			{
				// Only a non-empty list is bound; with an empty list the box stays empty and
				// Auswahl returns null, and a null list throws at Count.
				this.listBoxWerte.DataSource = listWerte;
				this.listBoxWerte.SelectedItem = strVorauswahl;

			}
		}
		public OBMENODropdownBox(
			List<string> listWerte,
			string strVorauswahl,
			string strTitel,	
			string strHinweisText,
			int FensterX,
			int FensterY)
			: this()
		{
			this.Location = new Point(FensterX, FensterY);
            // Titelüberschrift einlesen
			LBL_Kopf.Text = strTitel;
			// Hintweistext einlesen
			LBL_Oben_Links.Text = strHinweisText;
			// Auswahlwerte einlesen	 
			if (listWerte.Count > 0)
			{
				this.listBoxWerte.DataSource=listWerte;
				this.listBoxWerte.SelectedItem=strVorauswahl;

			}
		}
		/// <summary>
		/// Der ausgewählte Eintrag der Liste.
		/// </summary>
		public string Auswahl
		{
			get { return (string)this.listBoxWerte.SelectedItem; }
		}

		/// <summary>
		/// Runs alongside the base class's handler on the same button; both set the same result.
		/// </summary>
		private void BTN_Links_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void BTN_Rechts_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}	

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
			this.listBoxWerte = new ListBox();
			this.PNL_Meldung.SuspendLayout();
			this.SuspendLayout();
			// 
			// PNL_Meldung
			// 
			this.PNL_Meldung.Controls.Add(this.listBoxWerte);
			this.PNL_Meldung.Controls.SetChildIndex(this.LBL_Ueberschrift, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.BTN_Mitte, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.BTN_Rechts, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.BTN_Links, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.listBoxWerte, 0);
			// 
			// BTN_Links
			// 
			this.BTN_Links.Text = "Abbruch";
			this.BTN_Links.Visible = true;
			this.BTN_Links.Click += new EventHandler(this.BTN_Links_Click);
			// 
			// BTN_Rechts
			// 
			this.BTN_Rechts.Text = "OK";
			this.BTN_Rechts.Visible = true;
			this.BTN_Rechts.Click += new EventHandler(this.BTN_Rechts_Click);
			// 
			// listBoxWerte
			// 
			this.listBoxWerte.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.listBoxWerte.FormattingEnabled = true;
			this.listBoxWerte.ItemHeight = 24;
			this.listBoxWerte.Location = new Point(33, 46);
			this.listBoxWerte.Name = "listBoxWerte";
			this.listBoxWerte.Size = new Size(419, 220);
			this.listBoxWerte.TabIndex = 9;
			// 
			// OBMENODropdownBox
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.ClientSize = new Size(728, 423);
			this.Name = "OBMENODropdownBox";
			this.PNL_Meldung.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	
	}
}
