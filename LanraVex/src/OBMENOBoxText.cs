/*
 * Adds a body-text label to the base message panel below the heading. The SetChildIndex calls
 * reorder the panel's children, and the last one puts the new label at index 0.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace LanraVex
{
	public class OBMENOBoxText : OBMENOBoxLeer
	{
		protected Label LBL_Rechts;
		private IContainer components = null;

		public OBMENOBoxText()
		{
			this.InitializeComponent();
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
			this.LBL_Rechts = new Label();
			this.PNL_Meldung.SuspendLayout();
			this.SuspendLayout();
			// 
			// PNL_Meldung
			// 
			this.PNL_Meldung.Controls.Add(this.LBL_Rechts);
			this.PNL_Meldung.Controls.SetChildIndex(this.BTN_Mitte, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.BTN_Rechts, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.BTN_Links, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.LBL_Ueberschrift, 0);
			this.PNL_Meldung.Controls.SetChildIndex(this.LBL_Rechts, 0);
			// 
			// LBL_Rechts
			// 
			this.LBL_Rechts.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.LBL_Rechts.Location = new Point(34, 47);
			this.LBL_Rechts.Name = "LBL_Rechts";
			this.LBL_Rechts.Size = new Size(419, 228);
			this.LBL_Rechts.TabIndex = 6;
			this.LBL_Rechts.Text = "label1";
			// 
			// OBMENOBoxText
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.ClientSize = new Size(728, 423);
			this.Name = "OBMENOBoxText";
			this.PNL_Meldung.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
