/*
 * Builds a message box on the text dialog from a preset title kind and a button layout. The title
 * kind picks the icon and heading, the layout shows and labels the base buttons, and the message
 * goes into the body label. Both constructors with parameters store their arguments first and then
 * call Initialisieren, which reads only those fields. The base click handlers turn the left,
 * middle and right buttons into Cancel, Retry or No, and OK.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanraVex
{
	public class ObmenoMessageBox:OBMENOBoxText
	{
		public ObmenoMessageBox()
		{
			
			this.InitializeComponent();

		}

		#region Variable Deklarieren
		/// <summary>
		/// The parameterless constructor never applies these defaults, since only the other
		/// constructors call Initialisieren.
		/// </summary>
		private MsgTitle m_Title = MsgTitle.Info; // Titelzeile wird aufgebaut

		private ButLayout bLayout = ButLayout.Ok;

		private string message = "hello";        // Nachricht wird aufgebaut

		private Point m_PunktFenster;

		private IContainer components = null;
		#endregion

		#region Konstruktoren

		//Standard
		public ObmenoMessageBox(
			
			MsgTitle MessageTitel,				// Vorgeferigter Titel
			ButLayout ButtonLayout,				// Wie viele und welche Buttons
			string MessageText,					// Text im Ausgabefenster
			Point PunktFenster,					// Position, wo das Fenster angezeigt wird
			Size GroesseFenster					// Größe des Fensters bisher ohne Funktion
			
			):this ()															
		{
			m_Title = MessageTitel;			
		
			bLayout = ButtonLayout;

			message = MessageText;

			m_PunktFenster = PunktFenster;

			Initialisieren();
		}

		// ohne Punkt
		public ObmenoMessageBox(

			MsgTitle MessageTitel,				// Vorgeferigter Titel
			ButLayout ButtonLayout,				// Wie viele und welche Buttons
			string MessageText,					// Text im Ausgabefenster
			int FensterX,						// Position, wo das Fenster angezeigt wird
			int FensterY						// Position, wo das Fenster angezeigt wird
			
			):this()															
		{

			m_Title = MessageTitel;			
		
			bLayout = ButtonLayout;

			message = MessageText;

			m_PunktFenster = new Point(FensterX, FensterY);

			Initialisieren();
			
		}

		#endregion

		private void Initialisieren()
		{
			// Position des Fensters	
			// Inizialisiere den Punkt wo das Fenster einzublenden ist.
			this.Location = m_PunktFenster;
			
			// Erstelle die Titel			
			switch (m_Title)
			{
				case MsgTitle.Critical:

					this.LBL_Oben_Links.Image = global::LanraVex.Properties.Resources.Critical;

					this.LBL_Ueberschrift.Text = "Kritischer Fehler";

					break;
				
				case MsgTitle.Info:
										
					this.LBL_Oben_Links.Image = global::LanraVex.Properties.Resources.Info;

					this.LBL_Ueberschrift.Text = "Hinweis";

					break;

				case MsgTitle.NoWay:

					this.LBL_Oben_Links.Image = global::LanraVex.Properties.Resources.NoWay;

					this.LBL_Ueberschrift.Text = "Fehler";

					break;                    
				
				case MsgTitle.Warning:

					this.LBL_Oben_Links.Image = global::LanraVex.Properties.Resources.Warning;

					this.LBL_Ueberschrift.Text = "Warnung";

					break; 
  
				// Any other title kind keeps the base heading text "Überschrift" and only sets the
				// info icon.
				default:

					this.LBL_Oben_Links.Image = global::LanraVex.Properties.Resources.Info;

					break;
			
			}
			// Erstelle das Buttonlayout
			switch (bLayout)
			{
				// Ignorieren sits on the right button, so it returns OK through the base handler.
				case ButLayout.ExitRetryIgnore:

					this.BTN_Links.Visible = true;

					this.BTN_Mitte.Visible = true;

					this.BTN_Rechts.Visible = true;

					this.BTN_Links.Text = "Abbrechen";
					
					this.BTN_Mitte.Text = "Wiederholen";

					this.BTN_Rechts.Text = "Ignorieren";

					break;

				case ButLayout.Ok:

					this.BTN_Rechts.Visible = true;

					this.BTN_Rechts.Text = "Ok";

					break;

				case ButLayout.OkCancel:

					this.BTN_Links.Visible = true;
					
					this.BTN_Rechts.Visible = true;

					this.BTN_Links.Text = "Abbrechen";

					this.BTN_Rechts.Text = "Ok";

					break;

				case ButLayout.OkRetryCancel:

					this.BTN_Links.Visible = true;

					this.BTN_Mitte.Visible = true;
					
					this.BTN_Rechts.Visible = true;
					
					this.BTN_Links.Text = "Abbrechen";
					
					this.BTN_Mitte.Text = "Wiederholen";

					this.BTN_Rechts.Text = "Ok";
					
					break;

				// Ja is the right button and returns OK, not Yes; Nein returns No because the
				// middle handler checks for that exact text.
				case ButLayout.YesNoCancel:

					this.BTN_Links.Visible = true;

					this.BTN_Mitte.Visible = true;
					
					this.BTN_Rechts.Visible = true;
					
					this.BTN_Links.Text = "Abbrechen";
					
					this.BTN_Mitte.Text = "Nein";

					this.BTN_Rechts.Text = "Ja";
					
					break;

				// Unknown layouts fall back to a single Ok button.
				default:

					this.BTN_Rechts.Visible = true;

					this.BTN_Rechts.Text = "Ok";

					break;			
			}

			// Anzeigetext einrichten - falls Text mit ÿ beginnt, wird dieser zentriert, ansonsten linksbündig
			if (message.Length > 0 && message.Substring(0, 1) == "ÿ")
			{
				// A leading ÿ is only a marker: the text is centred and the marker removed, so
				// "ÿAchtung" shows "Achtung"; an empty message skips the check and shows nothing.
				this.LBL_Rechts.TextAlign = ContentAlignment.MiddleCenter;
				message = message.Substring(1, message.Length-1);
			}
			
			this.LBL_Rechts.Text = message;
			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only creates the container that Dispose releases; all controls come from the base
		/// classes.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
		}
	
	}
}
