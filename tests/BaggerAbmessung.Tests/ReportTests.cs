/*
 * Builds a report from two fixed measurement records and checks its sections, the row counts of
 * its four tables and single cells whose values follow from the input, then renders it to PDF. A
 * second test checks that every contents link points to a bookmark that exists in the document.
 */
using System;
using System.IO;
using System.Linq;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Fields;
using MigraDoc.Rendering;
using PdfSharp.Fonts;
using Xunit;
using static BaggerAbmessung.Tests.Hilfen;

namespace BaggerAbmessung.Tests
{
    public class ReportTests
    {
        static DataStructs ZweiSaetze()
        {
            var d = new DataStructs();
            for (int i = 1; i <= 2; i++)
            {
                // Only record 1 has the pin shot; horizontal angle and target X scale with the
                // record number, so record 2 gives 21 and 8.
                var m = Satz(d, i, true, i == 1);
                m.AntennaLeft.tachy.Hz = 10.5 * i;
                m.AntennaLeft.src = P(1, 2 * i, 3);
                m.AntennaLeft.tgt = P(4 * i, 5, 6);
                m.AntennaRight.tgt = P(4 * i, -5, 6);
                m.Auslegerbolzen.tgt = P(7, 0, 8);
                m.Differences[MessPunktNew.AntenneLinks] = P(0.01 * i, 0.02, 0.03);
                m.Differences[MessPunktNew.AuslegerBolzen] = P(0.04, 0.05, 0.06 * i);
                d.SetMeasurementAllCoordinates(i, m);
            }
            return d;
        }

        static GeneralInformation Deckblatt()
        {
            return new GeneralInformation { Kunde = "Tiefbau Muster", Auftragsnummer = "A-17", Datum = "13.12.2026", TypTachymeter = "SOKKIA" };
        }

        [Fact]
        public void CreateDocument_VierKapitelMitIhrenZeilen_UndWirdZumPdf()
        {
            var d = ZweiSaetze();
            string dir = LeererOrdnerMitPlots();
            var navi = new ResultForNavi(d);
            Document doc = MaschinenEinmessProtokoll.CreateDocument(Deckblatt(), d, dir, navi);

            Assert.Equal(2, doc.Sections.Count);
            var t = Tabellen(doc);
            Assert.Equal(4, t.Length);
            // Gemessene Werte: Kopf + 5 Zeilen je Satz
            Assert.Equal(1 + 5 * 2, t[0].Rows.Count);
            // Row 0 is the header and rows 1–5 belong to record 1, so row 6 opens record 2 with Hz
            // 10.5·2 = 21.
            Assert.Equal("AL2", Zelle(t[0], 6, 0));
            Assert.Equal(F3(21), Zelle(t[0], 6, 1));
            // Booleans appear in the table as their plain text, here "False".
            Assert.Equal("False", Zelle(t[0], 8, 4));
            // Drehzentrum: Kopf, Werte, dann alle Abweichungen; Y unter R, X unter H
            Assert.Equal(1 + 2 * 2, t[1].Rows.Count);
            // Row 2 is record 2's source point (1, 4, 3): Y = 4 comes first and X = 1 second; row
            // 4 holds its left-antenna deviation Y of 0.02.
            Assert.Equal(F3(4), Zelle(t[1], 2, 1));
            Assert.Equal(F3(1), Zelle(t[1], 2, 2));
            Assert.Equal(F3(0.02), Zelle(t[1], 4, 1));
            // Baggerkoordinaten: Kopf, Werte, Mittel, Abweichungen
            Assert.Equal(1 + 2 + 1 + 2, t[2].Rows.Count);
            // Record 2's left-antenna target X is 4·2 = 8; row 5, column 6 holds record 2's pin
            // deviation Z of 0.06·2 = 0.12.
            Assert.Equal(F3(8), Zelle(t[2], 2, 1));
            Assert.Equal("Mittel", Zelle(t[2], 3, 0));
            Assert.Equal(F3(0.12), Zelle(t[2], 5, 6));
            // Resultat für OBMENO-Navi
            Assert.Equal(4, t[3].Rows.Count);
            Assert.Equal(F3(navi.AntennaReceiverPoint.X), Zelle(t[3], 1, 1));
            // Only record 1 shot the pin, at X 7, so the navigation table shows 7; the angle cell
            // ends with a degree sign.
            Assert.Equal(F3(7), Zelle(t[3], 2, 1));
            Assert.Equal(F3(navi.AngleCorrectionValue) + "°", Zelle(t[3], 3, 1));

            string pdf = Path.Combine(dir, "protokoll.pdf");
            Rendern(doc, pdf);
            // Reads the file as text only to check the PDF header at its start.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 8));
        }

        [Fact]
        public void Inhalt_JederEintragFindetSeinKapitel()
        {
            Document doc = MaschinenEinmessProtokoll.CreateDocument(Deckblatt(), ZweiSaetze(), LeererOrdnerMitPlots(), new ResultForNavi(ZweiSaetze()));
            MaschinenEinmessProtokoll.DefineTableOfContents(doc);
            // Collects only elements that sit directly in paragraphs of the last section, where
            // the contents are built.
            var absaetze = doc.LastSection.Elements.OfType<Paragraph>().SelectMany(p => p.Elements.OfType<DocumentObject>()).ToList();
            var marken = absaetze.OfType<BookmarkField>().Select(b => b.Name).ToList();
            var links = absaetze.OfType<Hyperlink>().ToList();
            // Three contents entries, each with a hyperlink and a page reference pointing to an
            // existing bookmark.
            Assert.Equal(3, links.Count);
            foreach (var link in links)
            {
                Assert.Contains(link.BookmarkName, marken);
                Assert.Contains(link.Elements.OfType<PageRefField>().Single().Name, marken);
            }
        }

        internal static void Rendern(Document doc, string pdf)
        {
            // The font resolver is global to the process, so it is set only when none is set yet,
            // and later calls keep the first one.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var renderer = new PdfDocumentRenderer() { Document = doc };
            renderer.RenderDocument();
            renderer.PdfDocument.Save(pdf);
        }
    }
}
