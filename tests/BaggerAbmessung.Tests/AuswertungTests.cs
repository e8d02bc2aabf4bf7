/*
 * Checks Program.Auswerten end to end. Readings are made from machine points with Ablesung and
 * stored with Program.Eintragen exactly as Messen does. The first test then checks the written
 * plots and PDF, cells of the report tables and the closing message. The second gives only two
 * positions, closes the resulting message box with a timer and checks that nothing is written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanraVex;
using Xunit;
using static BaggerAbmessung.Tests.Hilfen;
using static BaggerAbmessung.Tests.MaschinenkoordinatenTests;

namespace BaggerAbmessung.Tests
{
    public class AuswertungTests
    {
        // Die Ablesung [Hz, Vz, S] in gon, die der Tachymeter für einen Punkt liefert
        static double[] Ablesung(Point3D p)
        {
            // Inverse of polarToCartesian in gon: e.g. (0, 10, 0) gives S 10, Hz 100, Vz 100; a
            // negative Hz is moved into 0 to 400.
            double s = Math.Sqrt(p.X * p.X + p.Y * p.Y + p.Z * p.Z);
            double hz = Math.Atan2(p.Y, p.X) * 200 / Math.PI;
            return new[] { hz < 0 ? hz + 400 : hz, Math.Acos(p.Z / s) * 200 / Math.PI, s };
        }

        [Fact]
        public void Auswerten_SchreibtPlotsUndProtokoll()
        {
            var d = new DataStructs() { DeltaAPC = 0.1, DistanceUkOberwagenToAuslegerbolzen = 1.2 };
            Point3D[] maschine = { AL, AR, AB, AM, SW };
            double[] grad = { 30, 120, 250 };
            // Keeps the very first reading, left antenna of session 1, for the first row of table
            // 0.
            double[] erste = null;
            for (int i = 1; i <= 3; i++)
            {
                var m = d.GetOrCreateMeasurementAllCoordinates(i);
                // im zweiten Satz nur die Antennen
                for (int p = 0; p < (i == 2 ? 2 : 5); p++)
                {
                    double[] werte = Ablesung(Tachy(maschine[p], grad[i - 1]));
                    erste = erste ?? werte;
                    Program.Eintragen(ref m, p, werte);
                }
                d.SetMeasurementAllCoordinates(i, m);
            }
            // A fresh random parent that does not exist, so Auswerten must create the whole path.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Ergebnis");

            string meldung;
            var doc = Program.Auswerten(d, new GeneralInformation() { Kunde = "Tiefbau Muster" }, dir, out meldung);

            foreach (string datei in new[] { "al.png", "ar.png", "ab.png", "bs.png", "MaschinenEinmessProtokoll.pdf" })
                Assert.True(new FileInfo(Path.Combine(dir, datei)).Length > 0, datei);
            var t = Tabellen(doc);
            // One row plus five per session; session 2 still counts five although only its
            // antennas were measured.
            Assert.Equal(1 + 5 * 3, t[0].Rows.Count);
            Assert.Equal(F3(erste[0]), Zelle(t[0], 1, 1));
            Assert.Equal(F3(erste[2]), Zelle(t[0], 1, 3));
            Assert.Equal(F3(AL.X), Zelle(t[2], 1, 1));
            Assert.Equal(F3(AL.Z), Zelle(t[2], 3, 3));
            Assert.Equal(F3(AB.Z), Zelle(t[2], 3, 6));
            Assert.Equal(F3(0), Zelle(t[2], 2, 4));
            // The receiver point is the left antenna raised by the test's DeltaAPC of 0.1.
            Assert.Equal(F3(AL.Z + 0.1), Zelle(t[3], 1, 3));
            Assert.Equal(F3(AB.X), Zelle(t[3], 2, 1));
            // Midpoint of the two circle centres fitted over the three positions built from grad.
            Assert.StartsWith("Drehzentrum: X " + F3(20) + "  Y " + F3(15), meldung);
            Assert.EndsWith(Path.Combine(dir, "MaschinenEinmessProtokoll.pdf"), meldung);
        }

        [Fact]
        public void Auswerten_ZweiStellungen_MeldetUndSchreibtNichts()
        {
            var d = new DataStructs();
            Point3D[] maschine = { AL, AR, AB, AM, SW };
            for (int i = 1; i <= 2; i++)
            {
                var m = d.GetOrCreateMeasurementAllCoordinates(i);
                for (int p = 0; p < 5; p++)
                    Program.Eintragen(ref m, p, Ablesung(Tachy(maschine[p], 90 * i)));
                d.SetMeasurementAllCoordinates(i, m);
            }
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Ergebnis");
            string text = null;
            // Auswerten blocks in a modal box; a WinForms timer still ticks inside that dialog's
            // message loop on the same thread, reads the text and closes the box.
            using (var timer = new Timer() { Interval = 50 })
            {
                // schließt die Meldung, sobald sie steht
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.OfType<ObmenoMessageBox>().FirstOrDefault();
                    // Ticks before the box is shown do nothing.
                    if (box == null || !box.Visible)
                        return;
                    timer.Stop();
                    text = box.Controls.Find("LBL_Rechts", true).Single().Text;
                    box.BTN_Rechts.PerformClick();
                };
                timer.Start();

                string meldung;
                Assert.Null(Program.Auswerten(d, new GeneralInformation(), dir, out meldung));
            }
            Assert.Equal("Für das Drehzentrum sind mindestens drei Messungen mit den Antennen nötig, gemessen sind 2.", text);
            // The folder is absent because the position check comes before CreateDirectory.
            Assert.False(Directory.Exists(dir));
        }
    }
}
