/*
 * Checks the custom dialog forms through their controls: message boxes by button layout and title,
 * the dialog result of each button, the dropdown box with its preselection and placement, the info
 * popup, dragging a box by its header label, and the region of a button with rounded corners.
 * Controls are looked up by name across the whole control tree, and forms are shown before any
 * check, because a child's Visible stays false until its form is on screen. Input events are
 * raised by calling the protected On methods through reflection.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanraVex;
using Xunit;

namespace BaggerAbmessung.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Searches nested containers too; Single makes the test fail if the name is missing or
        /// appears more than once.
        /// </summary>
        static T Ctl<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Yields the texts of the visible buttons from left to right, so an expected array reads
        /// in screen order and a lone "Ok" means two buttons are hidden.
        /// </summary>
        static string[] SichtbareButtons(OBMENOBoxLeer f)
        {
            return new[] { f.BTN_Links, f.BTN_Mitte, f.BTN_Rechts }.Where(b => b.Visible).Select(b => b.Text).ToArray();
        }

        /// <summary>
        /// Shows the box without making it modal, so the caller can read controls and must dispose
        /// the form.
        /// </summary>
        static ObmenoMessageBox Box(MsgTitle titel, ButLayout layout, string text)
        {
            var box = new ObmenoMessageBox(titel, layout, text, new Point(10, 20), new Size(720, 560));
            box.Show();
            return box;
        }

        [Fact]
        public void MessageBox_ButtonsUndTexteJeLayoutUndTitel()
        {
            // Expected button texts from left to right for each layout; One and Ok both leave a
            // single Ok button.
            var layouts = new Dictionary<ButLayout, string[]>
            {
                { ButLayout.One, new[] { "Ok" } },
                { ButLayout.Ok, new[] { "Ok" } },
                { ButLayout.OkCancel, new[] { "Abbrechen", "Ok" } },
                { ButLayout.OkRetryCancel, new[] { "Abbrechen", "Wiederholen", "Ok" } },
                { ButLayout.YesNoCancel, new[] { "Abbrechen", "Nein", "Ja" } },
                { ButLayout.ExitRetryIgnore, new[] { "Abbrechen", "Wiederholen", "Ignorieren" } }
            };
            foreach (var l in layouts)
                using (var box = Box(MsgTitle.Info, l.Key, "Text"))
                    Assert.Equal(l.Value, SichtbareButtons(box));

            var titel = new Dictionary<MsgTitle, string>
            {
                { MsgTitle.Critical, "Kritischer Fehler" }, { MsgTitle.Info, "Hinweis" },
                { MsgTitle.NoWay, "Fehler" }, { MsgTitle.Warning, "Warnung" }
            };
            foreach (var t in titel)
                using (var box = Box(t.Key, ButLayout.Ok, "Achtung"))
                {
                    // The title enum sets the heading text, an icon image and the message label,
                    // and the given point becomes the location unchanged.
                    Assert.Equal(t.Value, Ctl<Label>(box, "LBL_Ueberschrift").Text);
                    Assert.NotNull(Ctl<Label>(box, "LBL_Oben_Links").Image);
                    Assert.Equal("Achtung", Ctl<Label>(box, "LBL_Rechts").Text);
                    Assert.Equal(new Point(10, 20), box.Location);
                }
        }

        [Fact]
        public void MessageBox_FuehrendesYZentriert()
        {
            // A leading ÿ is removed from the shown text and switches the message label to centred
            // alignment.
            using (var box = Box(MsgTitle.Info, ButLayout.Ok, "ÿFertig"))
            {
                Assert.Equal("Fertig", Ctl<Label>(box, "LBL_Rechts").Text);
                Assert.Equal(ContentAlignment.MiddleCenter, Ctl<Label>(box, "LBL_Rechts").TextAlign);
            }
            // An empty message is accepted and gets no centring.
            using (var box = Box(MsgTitle.Info, ButLayout.Ok, ""))
                Assert.NotEqual(ContentAlignment.MiddleCenter, Ctl<Label>(box, "LBL_Rechts").TextAlign);
        }

        static DialogResult Klick(ButLayout layout, System.Func<OBMENOBoxLeer, Button> button)
        {
            // Shown fires once the modal loop is running, so the click happens inside ShowDialog
            // and makes it return the button's result instead of blocking.
            using (var box = new ObmenoMessageBox(MsgTitle.Info, layout, "Frage", 0, 0))
            {
                box.Shown += (s, e) => button(box).PerformClick();
                return box.ShowDialog();
            }
        }

        [Fact]
        public void MessageBox_ErgebnisJeButton()
        {
            // The right button of YesNoCancel is expected to give OK, not Yes.
            Assert.Equal(DialogResult.No, Klick(ButLayout.YesNoCancel, b => b.BTN_Mitte));
            Assert.Equal(DialogResult.OK, Klick(ButLayout.YesNoCancel, b => b.BTN_Rechts));
            Assert.Equal(DialogResult.Retry, Klick(ButLayout.ExitRetryIgnore, b => b.BTN_Mitte));
            Assert.Equal(DialogResult.Cancel, Klick(ButLayout.ExitRetryIgnore, b => b.BTN_Links));
        }

        [Fact]
        public void Dropdown_ZeigtListeMitVorauswahl()
        {
            var werte = new List<string> { "SOKKIA", "PENTAX" };
            // The expected location (500, 350) equals the given point plus half the given size:
            // 100 + 800/2 and 50 + 600/2.
            using (var box = new OBMENODropdownBox(werte, "PENTAX", "Tachymeter", "Bitte wählen", new Point(100, 50), new Size(800, 600)))
            {
                box.Show();
                var liste = Ctl<ListBox>(box, "listBoxWerte");
                Assert.Equal(werte, liste.Items.Cast<string>());
                Assert.Equal("PENTAX", box.Auswahl);
                // Choosing another list entry changes Auswahl at once, without a button click.
                liste.SelectedIndex = 0;
                Assert.Equal("SOKKIA", box.Auswahl);
                Assert.Equal("Tachymeter", Ctl<Label>(box, "LBL_Kopf").Text);
                Assert.Equal("Bitte wählen", Ctl<Label>(box, "LBL_Oben_Links").Text);
                Assert.Equal(new Point(500, 350), box.Location);
                Assert.Equal(new[] { "Abbruch", "OK" }, SichtbareButtons(box));
            }
        }

        [Fact]
        public void PopupInfo_ZeigtSeineDreiTexte()
        {
            using (var p = new OBMENOPopupInfo("Kopf", "Überschrift 1", "Der Text"))
            {
                p.Show();
                Assert.Equal("Kopf", Ctl<Label>(p, "LBL_Kopf").Text);
                Assert.Equal("Überschrift 1", Ctl<Label>(p, "LBL_Ueberschrift").Text);
                Assert.Equal("Der Text", Ctl<Label>(p, "LBL_Rechts").Text);
                Assert.NotNull(Ctl<Label>(p, "LBL_Oben_Links").Image);
                Assert.Empty(SichtbareButtons(p));
            }
        }

        /// <summary>
        /// Raises an event as user input would, by invoking the protected Control method of that
        /// name with the given arguments.
        /// </summary>
        static void Ereignis(Control c, string name, System.EventArgs e)
        {
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        [Fact]
        public void Rahmen_KopfZiehenUndSchliessen()
        {
            using (var box = Box(MsgTitle.Info, ButLayout.Ok, "Text"))
            {
                var kopf = Ctl<Label>(box, "LBL_Kopf");
                // The press is at (5, 7) inside the header; after the cursor moves to (300, 200)
                // the box sits at (295, 193), the cursor minus that grab offset.
                Ereignis(kopf, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 7, 0));
                Cursor.Position = new Point(300, 200);
                Ereignis(kopf, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, 7, 0));
                Assert.Equal(new Point(295, 193), box.Location);
                // After the button is released, a later move to (400, 300) leaves the location
                // where it was.
                Ereignis(kopf, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 7, 0));
                Cursor.Position = new Point(400, 300);
                Ereignis(kopf, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 7, 0));
                Assert.Equal(new Point(295, 193), box.Location);

                var logo = Ctl<PictureBox>(box, "PIC_OBMENO_Logo");
                Assert.NotNull(logo.Image);
                // Clicking the logo ends the box with DialogResult.Cancel.
                Ereignis(logo, "OnClick", System.EventArgs.Empty);
                Assert.Equal(DialogResult.Cancel, box.DialogResult);
            }
        }

        [Fact]
        public void CustomButton_SchneidetNurDieGerundetenEcken()
        {
            // On a 100 × 40 button with radius 10, only the top-left and bottom-right corners are
            // cut; points 1 pixel in from the other two corners stay inside the region.
            using (var b = new CustomButton() { Size = new Size(100, 40), CornerRadius = 10, RoundCorners = Corners.TopLeft | Corners.BottomRight })
            {
                Assert.False(b.Region.IsVisible(1, 1));
                Assert.False(b.Region.IsVisible(98, 38));
                Assert.True(b.Region.IsVisible(98, 1));
                Assert.True(b.Region.IsVisible(1, 38));
                Assert.True(b.Region.IsVisible(50, 20));
                // Setting RoundCorners again rebuilds the region, and None gives back the full
                // rectangle.
                b.RoundCorners = Corners.None;
                Assert.True(b.Region.IsVisible(1, 1));
            }
        }
    }
}
