/*
 * Runs the whole survey from one entry point. Main lets the user pick the instrument type, reads
 * numeric constants and the serial port from the app settings, and hands the open port to Messen.
 * Messen asks point by point, session by session, sends the instrument's command, parses the reply
 * and stores it with Eintragen into that session's record in one shared DataStructs. After the
 * port is closed, Auswerten fits a circle to each antenna's positions, writes the plots, shifts
 * and transforms the coordinates and renders the report to a PDF. The closing popup shows the
 * rotation centre, radii, antenna heights and PDF path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using BaggerAbmessung.Util;
using LanraVex;
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.SkiaSharp;
using PdfSharp.Fonts;

namespace BaggerAbmessung
{
    /// <summary>
    /// Start of the program: choose the instrument, measure the sessions over the serial port,
    /// evaluate, write the plots and the report.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Settings are parsed with the invariant culture, so a value such as 0.15 reads with a
        /// decimal point whatever the machine's locale is.
        /// </summary>
        static CultureInfo cultInfo = CultureInfo.InvariantCulture;

        // Die fünf Punkte eines Satzes in seiner Reihenfolge
        static readonly string[] Punktnamen = { "Antenne links", "Antenne rechts", "Auslegerbolzen", "Auslegermitte", "Schnellwechslermitte" };
        /// <summary>
        /// Parallel to Punktnamen: index p selects both the dialog name and the point type, and
        /// Punkt maps the same index 0 to 4 onto the record's fields, so all three orders must stay
        /// aligned.
        /// </summary>
        static readonly MessPunktNew[] Punkttypen = { MessPunktNew.AntenneLinks, MessPunktNew.AntenneRechts, MessPunktNew.AuslegerBolzen, MessPunktNew.AuslegerMitte, MessPunktNew.SchnellwechslerMitte };

        /// <summary>
        /// PlotSpeichern looks the file name up here, so a plotFigure without an entry throws
        /// KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<plotFigure, string> Plotdateien = new Dictionary<plotFigure, string>()
        {
            { plotFigure.AntennaLeft, "al.png" },
            { plotFigure.AntennaRight, "ar.png" },
            { plotFigure.AntennaBoth, "ab.png" },
            { plotFigure.ExcavatorSystem, "bs.png" }
        };

        /// <summary>
        /// WinForms dialogs need the main thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var einstellungen = ConfigurationManager.AppSettings;

            string typ;
            using (var auswahl = new OBMENODropdownBox(new List<string>(Enum.GetNames(typeof(TachymeterTypen))),
                TachymeterTypen.SOKKIA.ToString(), "Tachymeter", "Welcher Tachymeter misst?", 200, 150))
            {
                // Cancelling the instrument choice ends the program before any port is opened.
                if (auswahl.ShowDialog() != DialogResult.OK)
                    return;
                typ = auswahl.Auswahl;
            }

            var data = new DataStructs();
            // double.Parse throws if the setting is absent or not a number, so both keys must be
            // present in the app settings.
            data.DeltaAPC = double.Parse(einstellungen["DeltaAPC"], cultInfo);
            data.DistanceUkOberwagenToAuslegerbolzen = double.Parse(einstellungen["DistanceUkOberwagenToAuslegerbolzen"], cultInfo);

            var tachy = new Tachymeter();
            using (var port = new SerialPort(einstellungen["Port"], int.Parse(einstellungen["Baudrate"], cultInfo)))
            {
                // ReadLine in Lesen stops at the instrument's record terminator, so each call
                // returns exactly one reply.
                port.NewLine = tachy.Satzende;
                // 10000 ms; in Lesen a timeout turns into an empty reply instead of an exception.
                port.ReadTimeout = 10000;
                port.Open();
                // Measuring runs inside the using block, so the port is closed before the possibly
                // long evaluation starts.
                Messen(port, tachy, typ, data);
            }

            var info = new GeneralInformation()
            {
                Kunde = einstellungen["Kunde"],
                Auftragsnummer = einstellungen["Auftragsnummer"],
                Datum = DateTime.Today.ToString("dd.MM.yyyy"),
                Ort = einstellungen["Ort"],
                Maschinenmodell = einstellungen["Maschinenmodell"],
                Seriennummer = einstellungen["Seriennummer"],
                Vermesser = einstellungen["Vermesser"],
                TypTachymeter = typ,
                Inventarnummer = einstellungen["Inventarnummer"],
                Besonderheiten = einstellungen["Besonderheiten"]
            };
            string meldung;
            // A null result means the record set had too few positions; the program then ends
            // without the closing popup.
            if (Auswerten(data, info, einstellungen["Ergebnisordner"], out meldung) == null)
                return;
            OBMENOPopupInfo.ShowPopup("BaggerAbmessung", "Auswertung fertig", meldung);
        }

        /// <summary>
        /// Sessions 1, 2, … of the five points. Ja measures, Nein skips the point, Abbrechen ends
        /// the measuring; after a failed reading Wiederholen measures again and Ignorieren skips.
        /// A session without any reading keeps its number for the next one.
        /// </summary>
        static void Messen(SerialPort port, Tachymeter tachy, string typ, DataStructs data)
        {
            // The first session is 1; afterwards the number is one past the stored record count,
            // e.g. after records 1 and 2 the next session is 3. The loop has no exit condition, so
            // it ends only through a Cancel answer.
            for (int i = 1; ; i = data.MeasurementAllCount() + 1)
            {
                for (int p = 0; p < Punktnamen.Length; p++)
                {
                    DialogResult antwort = Frage(MsgTitle.Info, ButLayout.YesNoCancel,
                        "Messung " + i + ": " + Punktnamen[p] + " anzielen und messen?");
                    if (antwort == DialogResult.Cancel)
                        return;
                    if (antwort == DialogResult.No)
                        continue;
                    double[] werte;
                    // Sends the instrument's measuring command, reads the reply and parses it; a
                    // null parse result is a failed reading. Only Retry loops again, any other
                    // answer leaves werte null.
                    while ((werte = tachy.MessdatenParsen(Lesen(port, tachy.Messen(typ)), typ)) == null)
                    {
                        antwort = Frage(MsgTitle.Warning, ButLayout.ExitRetryIgnore, tachy.Fehlermeldung);
                        if (antwort != DialogResult.Retry)
                            break;
                    }
                    // antwort still holds the Yes of the first dialog when the first reading
                    // succeeded, so this Cancel can only come from the error dialog.
                    if (antwort == DialogResult.Cancel)
                        return;
                    // The point is skipped after an ignored error, and no record is touched.
                    if (werte == null)
                        continue;
                    // Fetch the session's record, fill point p and store it back under session i.
                    MeasurementAllCoordinates mpa = data.GetOrCreateMeasurementAllCoordinates(i);
                    Eintragen(ref mpa, p, werte);
                    data.SetMeasurementAllCoordinates(i, mpa);
                }
            }
        }

        /// <summary>
        /// Shows one modal box, disposes it afterwards and returns the button the user pressed.
        /// </summary>
        static DialogResult Frage(MsgTitle titel, ButLayout layout, string text)
        {
            using (var box = new ObmenoMessageBox(titel, layout, text, 200, 150))
            {
                return box.ShowDialog();
            }
        }

        /// <summary>
        /// A timeout reads as an empty reply, which the parser rejects.
        /// </summary>
        static string Lesen(SerialPort port, string befehl)
        {
            // Drops bytes still waiting from earlier traffic, so the line read next is the reply
            // to this command.
            port.DiscardInBuffer();
            port.Write(befehl);
            try
            {
                return port.ReadLine();
            }
            catch (TimeoutException)
            {
                return "";
            }
        }

        /// <summary>
        /// Fills point p (in the record's order) from a reading [Hz, Vz, S].
        /// </summary>
        internal static void Eintragen(ref MeasurementAllCoordinates mpa, int p, double[] werte)
        {
            // A ref local: the writes below go straight into the field of the caller's record
            // chosen by p.
            ref PointAllCoordinates punkt = ref Punkt(ref mpa, p);
            punkt.tachy.Hz = werte[0];
            punkt.tachy.Vz = werte[1];
            punkt.tachy.S = werte[2];
            // The same reading is kept twice, raw as tachy and as the polar input for the
            // Cartesian conversion.
            punkt.polar.phi = werte[0];
            punkt.polar.v = werte[1];
            punkt.polar.r = werte[2];
            // Example: Hz 0, Vz 100 gon, S 10 gives X = 10·sin(π/2)·cos(0) = 10, Y = 0, Z =
            // 10·cos(π/2) ≈ 0, plus deltaH.
            punkt.src = MyMath.polarToCartesian(punkt.polar);
            punkt.type = Punkttypen[p];
        }

        static ref PointAllCoordinates Punkt(ref MeasurementAllCoordinates mpa, int p)
        {
            // Any index outside 0 to 3 lands on Schnellwechslermitte.
            switch (p)
            {
                case 0: return ref mpa.AntennaLeft;
                case 1: return ref mpa.AntennaRight;
                case 2: return ref mpa.Auslegerbolzen;
                case 3: return ref mpa.Auslegermitte;
                default: return ref mpa.Schnellwechslermitte;
            }
        }

        /// <summary>
        /// Evaluation of the measured records: circle fits and their plots, shift to the rotation
        /// centre, machine coordinates and their plot, the result for the guidance system and the
        /// report, rendered to a PDF in ordner. meldung is the text of the closing popup. When
        /// MeasurementsFinished hands back no circles (too few positions), nothing is written and
        /// the result is null.
        /// </summary>
        internal static Document Auswerten(DataStructs data, GeneralInformation info, string ordner, out string meldung)
        {
            // Stays null when the evaluation stops early.
            meldung = null;
            // kreise[0] is the left antenna's circle and kreise[1] the right one's.
            List<Kreisausgleichung.krAusGlResult> kreise = data.MeasurementsFinished();
            if (kreise == null)
                return null;
            // The folder is created only after the check above, so a stopped evaluation leaves
            // nothing on disk; CreateDirectory also makes missing parent folders.
            Directory.CreateDirectory(ordner);
            // The antenna plots are drawn before the translation below, while the source points
            // and the fitted centres are still in the same frame.
            PlotSpeichern(AntennenPlot(data, kreise, "Antenne links", 0), ordner, plotFigure.AntennaLeft);
            PlotSpeichern(AntennenPlot(data, kreise, "Antenne rechts", 1), ordner, plotFigure.AntennaRight);
            PlotSpeichern(AntennenPlot(data, kreise, "Antennen", 0, 1), ordner, plotFigure.AntennaBoth);

            // Shift first, then the target transformation; the machine plot and ResultForNavi read
            // the transformed means, so both calls must come before them.
            data.SrcTranslationByCircleCenters(kreise);
            data.TgtTransformationByAuslegerachse();

            var bs = new PlotModel() { Title = "Baggerkoordinaten" };
            var punkte = new ScatterSeries();
            // One scatter point per point type, X/Y of its mean machine coordinate.
            foreach (MessPunktNew mp in Punkttypen)
            {
                Point3D p = data.GetBSMean(mp);
                punkte.Points.Add(new ScatterPoint(p.X, p.Y));
            }
            bs.Series.Add(punkte);
            PlotSpeichern(bs, ordner, plotFigure.ExcavatorSystem);

            var rnavi = new ResultForNavi(data);
            Document document = MaschinenEinmessProtokoll.CreateDocument(info, data, ordner, rnavi);
            MaschinenEinmessProtokoll.DefineTableOfContents(document);

            // PDFsharp needs a global font resolver before rendering; one is installed only if
            // none is set, so a resolver set elsewhere is kept.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var renderer = new PdfDocumentRenderer() { Document = document };
            renderer.RenderDocument();
            // The full path is shown in the closing message.
            string pdf = Path.GetFullPath(Path.Combine(ordner, "MaschinenEinmessProtokoll.pdf"));
            renderer.PdfDocument.Save(pdf);

            List<double> hoehen = data.GetAntennaMeanZ();
            // The rotation centre is the midpoint of the two circle centres, e.g. centres (10, 4)
            // and (12, 6) give X 11.000, Y 5.000. String.Format uses the current culture here, not
            // cultInfo.
            meldung = String.Format("Drehzentrum: X {0:F3}  Y {1:F3}\nRadius links {2:F3}, rechts {3:F3}\nMittlere Höhe Antenne links {4:F3}, rechts {5:F3}\nProtokoll: {6}",
                (kreise[0].xm0 + kreise[1].xm0) / 2.0, (kreise[0].ym0 + kreise[1].ym0) / 2.0,
                kreise[0].r, kreise[1].r, hoehen[0], hoehen[1], pdf);
            return document;
        }

        /// <summary>
        /// Source X/Y of the antennas (0 left, 1 right) over the records in use, each with its
        /// fitted circle.
        /// </summary>
        static PlotModel AntennenPlot(DataStructs data, List<Kreisausgleichung.krAusGlResult> kreise, string titel, params int[] seiten)
        {
            // One scatter series and one circle per side; passing 0 and 1 puts both antennas into
            // one plot.
            var model = new PlotModel() { Title = titel };
            foreach (int s in seiten)
            {
                var punkte = new ScatterSeries() { Title = Punktnamen[s] };
                // Records are read by number 1 to count and filtered on the left antenna's flag
                // for both sides, the same choice the circle fit makes, so the plotted points are
                // the fitted ones.
                for (int i = 1; i <= data.MeasurementAllCount(); i++)
                {
                    MeasurementAllCoordinates mpa = data.GetOrCreateMeasurementAllCoordinates(i);
                    if (!mpa.AntennaLeft.use)
                        continue;
                    Point3D p = s == 0 ? mpa.AntennaLeft.src : mpa.AntennaRight.src;
                    punkte.Points.Add(new ScatterPoint(p.X, p.Y));
                }
                var k = kreise[s];
                model.Series.Add(punkte);
                // The circle is drawn parametrically, t running from 0 to 2π in 100 steps, around
                // the centre and radius of k.
                model.Series.Add(new FunctionSeries(t => k.xm0 + k.r * Math.Cos(t), t => k.ym0 + k.r * Math.Sin(t), 0, 2 * Math.PI, 100));
            }
            return model;
        }

        static void PlotSpeichern(PlotModel model, string ordner, plotFigure figur)
        {
            // Writes a 600×400 pixel PNG under the figure's fixed file name, replacing an earlier
            // one.
            PngExporter.Export(model, Path.Combine(ordner, Plotdateien[figur]), 600, 400);
        }
    }
}
