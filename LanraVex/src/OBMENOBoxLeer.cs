/*
 * Serves as the base dialog. A black header strip lets the user drag the window, and a grey
 * message panel holds three buttons that start hidden. Two labels on the left hold an image or
 * hint text. Derived dialogs fill the labels and show the buttons they need. Each button and the
 * header logo set DialogResult, which closes the form when it was opened with ShowDialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BaggerAbmessung;

namespace LanraVex
{
	public class OBMENOBoxLeer:Form
	{
		protected Label LBL_Oben_Links;
		public CustomButton BTN_Links;
		public CustomButton BTN_Rechts;
		public CustomButton BTN_Mitte;
		private Label LBL_Links_Unten;		
		protected Panel PNL_Meldung;
		/// <summary>
		/// Holds the cursor offset inside the header at mouse-down; FensterBewegen stays true from
		/// mouse-down until mouse-up.
		/// </summary>
		private Point MausPosition;
		private Boolean FensterBewegen = false;
		protected Label LBL_Kopf;
		private PictureBox PIC_OBMENO_Logo;
		protected Label LBL_Ueberschrift;
		private IContainer components = null;

		public OBMENOBoxLeer()
		{
			
			this.InitializeComponent();

		}


		private void BTN_Links_Click(object sender, System.EventArgs e)
		{
					
			DialogResult = DialogResult.Cancel;
		}

		private void BTN_Mitte_Click(object sender, System.EventArgs e)
		{
			
			// Only the exact caption "Nein", set by the yes/no layout, yields No; any other
			// caption yields Retry.
			if (BTN_Mitte.Text.Equals("Nein"))
			{
				DialogResult = DialogResult.No;
	
			} else {

				DialogResult = DialogResult.Retry;
			}
		
		}

		private void BTN_Rechts_Click(object sender, System.EventArgs e)
		{
		
			DialogResult = DialogResult.OK;
				
		}

		private void PIC_OBMENO_Logo_Click(object sender, System.EventArgs e)
		{

			DialogResult = DialogResult.Cancel;
	
		}

		private void LBL_Kopf_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			FensterBewegen = true;
			MausPosition = new Point(e.X, e.Y);

		}

		private void LBL_Kopf_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if (FensterBewegen == true)
			{ 
				// MousePosition is in screen coordinates, so subtracting the grab offset keeps the
				// grabbed point under the cursor: grab at (100, 10) with the cursor at (600, 300)
				// gives Location (500, 290).
				Location = new Point(MousePosition.X - MausPosition.X, MousePosition.Y - MausPosition.Y);
			}
  
		}

		private void LBL_Kopf_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			FensterBewegen = false;
  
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OBMENOBoxLeer));
			this.LBL_Kopf = new Label();
			this.PNL_Meldung = new Panel();
			this.BTN_Links = new CustomButton();
			this.BTN_Rechts = new CustomButton();
			this.BTN_Mitte = new CustomButton();
			this.LBL_Ueberschrift = new Label();
			this.LBL_Links_Unten = new Label();
			this.LBL_Oben_Links = new Label();
			this.PIC_OBMENO_Logo = new PictureBox();
			this.PNL_Meldung.SuspendLayout();
			((ISupportInitialize)(this.PIC_OBMENO_Logo)).BeginInit();
			this.SuspendLayout();
			// 
			// LBL_Kopf
			// 
			this.LBL_Kopf.BackColor = Color.Black;
			this.LBL_Kopf.Dock = DockStyle.Top;
			this.LBL_Kopf.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.LBL_Kopf.ForeColor = Color.White;
			this.LBL_Kopf.Location = new Point(0, 0);
			this.LBL_Kopf.Name = "LBL_Kopf";
			this.LBL_Kopf.Size = new Size(728, 25);
			this.LBL_Kopf.TabIndex = 5;
			this.LBL_Kopf.TextAlign = ContentAlignment.MiddleLeft;
			this.LBL_Kopf.MouseDown += new MouseEventHandler(this.LBL_Kopf_MouseDown);
			this.LBL_Kopf.MouseMove += new MouseEventHandler(this.LBL_Kopf_MouseMove);
			this.LBL_Kopf.MouseUp += new MouseEventHandler(this.LBL_Kopf_MouseUp);
			// 
			// PNL_Meldung
			// 
			this.PNL_Meldung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.PNL_Meldung.BackColor = Color.FromArgb(235, 235, 236);
			this.PNL_Meldung.Controls.Add(this.BTN_Links);
			this.PNL_Meldung.Controls.Add(this.BTN_Rechts);
			this.PNL_Meldung.Controls.Add(this.BTN_Mitte);
			this.PNL_Meldung.Controls.Add(this.LBL_Ueberschrift);
			this.PNL_Meldung.Location = new Point(234, 50);
			this.PNL_Meldung.Name = "PNL_Meldung";
			this.PNL_Meldung.Size = new Size(482, 360);
			this.PNL_Meldung.TabIndex = 7;
			// 
			// BTN_Links
			// 
			this.BTN_Links.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.BTN_Links.BackColor = Color.FromArgb(192, 193, 194);
			this.BTN_Links.CornerRadius = 32;
			this.BTN_Links.DialogResult = DialogResult.Cancel;
			this.BTN_Links.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.BTN_Links.Location = new Point(20, 296);
			this.BTN_Links.Name = "BTN_Links";
			this.BTN_Links.RoundCorners = Corners.All;
			this.BTN_Links.Size = new Size(139, 47);
			this.BTN_Links.TabIndex = 6;
			this.BTN_Links.Visible = false;
			this.BTN_Links.Click += new System.EventHandler(this.BTN_Links_Click);
			// 
			// BTN_Rechts
			// 
			this.BTN_Rechts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.BTN_Rechts.BackColor = Color.FromArgb(192, 193, 194);
			this.BTN_Rechts.CornerRadius = 32;
			this.BTN_Rechts.DialogResult = DialogResult.OK;
			this.BTN_Rechts.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.BTN_Rechts.Location = new Point(332, 297);
			this.BTN_Rechts.Name = "BTN_Rechts";
			this.BTN_Rechts.RoundCorners = Corners.All;
			this.BTN_Rechts.Size = new Size(132, 47);
			this.BTN_Rechts.TabIndex = 8;
			this.BTN_Rechts.Visible = false;
			this.BTN_Rechts.Click += new System.EventHandler(this.BTN_Rechts_Click);
			// 
			// BTN_Mitte
			// 
			this.BTN_Mitte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.BTN_Mitte.BackColor = Color.FromArgb(192, 193, 194);
			this.BTN_Mitte.CornerRadius = 32;
			this.BTN_Mitte.DialogResult = DialogResult.Retry;
			this.BTN_Mitte.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.BTN_Mitte.Location = new Point(174, 296);
			this.BTN_Mitte.Name = "BTN_Mitte";
			this.BTN_Mitte.RoundCorners = Corners.All;
			this.BTN_Mitte.Size = new Size(142, 47);
			this.BTN_Mitte.TabIndex = 7;
			this.BTN_Mitte.Visible = false;
			this.BTN_Mitte.Click += new System.EventHandler(this.BTN_Mitte_Click);
			// 
			// LBL_Ueberschrift
			// 
			this.LBL_Ueberschrift.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.LBL_Ueberschrift.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.LBL_Ueberschrift.Location = new Point(30, 13);
			this.LBL_Ueberschrift.Name = "LBL_Ueberschrift";
			this.LBL_Ueberschrift.Size = new Size(423, 30);
			this.LBL_Ueberschrift.TabIndex = 5;
			this.LBL_Ueberschrift.Text = "Überschrift";
			// 
			// LBL_Links_Unten
			// 
			this.LBL_Links_Unten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.LBL_Links_Unten.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.LBL_Links_Unten.ForeColor = Color.Black;
			this.LBL_Links_Unten.Location = new Point(3, 254);
			this.LBL_Links_Unten.Name = "LBL_Links_Unten";
			this.LBL_Links_Unten.Size = new Size(225, 157);
			this.LBL_Links_Unten.TabIndex = 8;
			this.LBL_Links_Unten.Text = "SUPPORT-HOTLINE\r\nWenn Sie nicht weiterkommen,\r\nrufen Sie uns einfach an\r\nTel: +49 0000 0000-000\r\n\r\nMail: support@beispielfirma.example\r\n\r\nwww.beispielfirma.example";
			this.LBL_Links_Unten.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// LBL_Oben_Links
			// 
			this.LBL_Oben_Links.Location = new Point(12, 50);
			this.LBL_Oben_Links.Name = "LBL_Oben_Links";
			this.LBL_Oben_Links.Size = new Size(210, 210);
			this.LBL_Oben_Links.TabIndex = 9;
			// 
			// PIC_OBMENO_Logo
			// 
			this.PIC_OBMENO_Logo.BackColor = Color.Black;
			this.PIC_OBMENO_Logo.Image = ((Image)(resources.GetObject("PIC_OBMENO_Logo.Image")));
			this.PIC_OBMENO_Logo.Location = new Point(681, 0);
			this.PIC_OBMENO_Logo.Name = "PIC_OBMENO_Logo";
			this.PIC_OBMENO_Logo.Size = new Size(25, 25);
			this.PIC_OBMENO_Logo.SizeMode = PictureBoxSizeMode.Zoom;
			this.PIC_OBMENO_Logo.TabIndex = 6;
			this.PIC_OBMENO_Logo.TabStop = false;
			this.PIC_OBMENO_Logo.Click += new System.EventHandler(this.PIC_OBMENO_Logo_Click);
			// 
			// OBMENOBoxLeer
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(192, 193, 194);
			this.ClientSize = new Size(728, 423);
			this.ControlBox = false;
			this.Controls.Add(this.LBL_Oben_Links);
			this.Controls.Add(this.LBL_Links_Unten);
			this.Controls.Add(this.PNL_Meldung);
			this.Controls.Add(this.PIC_OBMENO_Logo);
			this.Controls.Add(this.LBL_Kopf);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.Name = "OBMENOBoxLeer";
			this.StartPosition = FormStartPosition.Manual;
			this.TopMost = true;
			this.PNL_Meldung.ResumeLayout(false);
			((ISupportInitialize)(this.PIC_OBMENO_Logo)).EndInit();
			this.ResumeLayout(false);
		}
			

	}
}
