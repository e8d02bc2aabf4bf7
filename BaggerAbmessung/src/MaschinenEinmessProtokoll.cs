/*
 * Builds a MigraDoc Document for a measurement report from four inputs: a GeneralInformation
 * record, a DataStructs set of repeated measurements, a directory of plot images and a
 * ResultForNavi result. The document is returned unrendered. CreateDocument defines the styles
 * first, then adds a cover section and a page-numbered content section. Each chapter method then
 * appends headings, images and tables to document.LastSection, so the content section has to exist
 * before any chapter runs. Every measurement table walks a 1-based index from 1 to
 * MeasurementAllCount() and prints numbers with three decimals. Bookmarks on the chapter headings
 * are the targets of the links and page references that DefineTableOfContents writes.
 */
using System;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using System.IO;
using System.Windows.Forms;
using TabAlignment = MigraDoc.DocumentObjectModel.TabAlignment;
using BorderStyle = MigraDoc.DocumentObjectModel.BorderStyle;

namespace BaggerAbmessung
{
    /// <summary>
    /// Static helper: each method receives the Document it works on, and no state is kept between
    /// calls.
    /// </summary>
    public static class MaschinenEinmessProtokoll
    {
        /// <summary>
        /// Runs the steps in the order they depend on. The cover is added before the content
        /// section so it stays first, and the content section is added before DefineParagraphs
        /// because every chapter appends to whichever section is last.
        /// </summary>
        static public Document CreateDocument(GeneralInformation info, DataStructs data, string resultDir, ResultForNavi rnavi)
        {
            Document document = new Document();

            // The title goes into the document information (Info), not onto a page.
            document.Info.Title = "Maschinen-Einmessprotokoll";
            DefineStyles(document);
            DefineCover(document, info);
            DefineContentSection(document, info);
            DefineParagraphs(document, data, resultDir, rnavi);
            return document;
        }
        /// <summary>
        /// Fills a new section with the logo, a red title and one tab-separated block listing the
        /// fields of info, ending with a date field.
        /// </summary>
        static public void DefineCover(Document document, GeneralInformation info)
        {
            // AddSection appends, so this section is the cover only because CreateDocument calls
            // this method before DefineContentSection.
            Section section = document.AddSection();
            Paragraph paragraph = section.AddParagraph();
            // An empty paragraph with 1cm of space after it pushes the logo down from the top of
            // the page.
            paragraph.Format.SpaceAfter = "1cm";

            // The logo is looked up by file name in the application's startup directory, not in
            // resultDir.
            Image image = section.AddImage(Path.Combine(Application.StartupPath, @"OBMENO-logo-klein.jpg"));
            image.Width = "6cm";
            paragraph = section.AddParagraph("BaggereinmessProtokoll");

            paragraph.Format.Font.Size = 18;
            paragraph.Format.Font.Color = Colors.DarkRed;
            paragraph.Format.SpaceBefore = "3cm";
            paragraph.Format.SpaceAfter = "1cm";

            // All cover fields share this one paragraph. Labels and values are separated by tab
            // characters, and the number of tabs differs per label, which sets where each value
            // starts on the default tab stops.
            paragraph = section.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            paragraph.Format.Font.Size = 16;
            paragraph.Format.Font.Color = Colors.Black;
            paragraph.AddText("Kunde:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddTab();
            // Two newline characters follow each value to separate it from the next label.
            paragraph.AddText(info.Kunde + "\n\n");
            paragraph.AddText("Auftragsnummer:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Auftragsnummer + "\n\n");
            paragraph.AddText("Datum:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Datum + "\n\n");
            paragraph.AddText("Ort:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Ort + "\n\n");
            paragraph.AddText("MaschinenModell:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Maschinenmodell + "\n\n");
            paragraph.AddText("Seriennummer:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Seriennummer + "\n\n");
            paragraph.AddText("Vermesser:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Vermesser + "\n\n");
            paragraph.AddText("Typtachymeter:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.TypTachymeter + "\n\n");
            paragraph.AddText("Inventarnummer:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Inventarnummer + "\n\n");
            paragraph.AddText("Besonderheiten:");
            paragraph.AddTab();
            paragraph.AddTab();
            paragraph.AddText(info.Besonderheiten + "\n\n");
            // No value from info follows this label; the date field appended at the end of the
            // paragraph takes its place.
            paragraph.AddText("Änderungsdatum: ");
            paragraph.AddTab();
            paragraph.AddTab();

            // Format belongs to the whole paragraph, so these settings apply to every line of the
            // block. They replace the 16-point size set above and place the entire block 5cm below
            // the title.
            paragraph.Format.Font.Size = 14;
            paragraph.Format.SpaceBefore = "5cm";
            // A date field is filled in when the document is rendered, not when it is built here.
            paragraph.AddDateField();
        }
        /// <summary>
        /// Adjusts built-in styles and adds two custom ones. The names "Heading1", "Heading3" and
        /// "TOC" are later passed as strings to AddParagraph or Style, so renaming a style here
        /// means renaming it at those calls too.
        /// </summary>
        static public void DefineStyles(Document document)
        {
            Style style = document.Styles["Normal"];
            style.Font.Name = "Times New Roman";

            style = document.Styles["Heading1"];
            style.Font.Name = "Tahoma";
            style.Font.Size = 14;
            style.Font.Bold = true;
            style.Font.Color = Colors.DarkBlue;
            // A page break before every Heading1 makes each chapter added by DefineParagraphs
            // start on its own page.
            style.ParagraphFormat.PageBreakBefore = true;
            style.ParagraphFormat.SpaceAfter = 6;

            style = document.Styles["Heading2"];
            style.Font.Size = 12;
            style.Font.Bold = true;
            style.ParagraphFormat.PageBreakBefore = false;
            style.ParagraphFormat.SpaceBefore = 6;
            style.ParagraphFormat.SpaceAfter = 6;

            style = document.Styles["Heading3"];
            style.Font.Size = 10;
            style.Font.Bold = true;
            style.Font.Italic = true;
            style.ParagraphFormat.SpaceBefore = 6;
            style.ParagraphFormat.SpaceAfter = 3;

            style = document.Styles[StyleNames.Header];
            // The right-aligned stop at 16cm lets header text placed after a tab end at the right
            // margin.
            style.ParagraphFormat.AddTabStop("16cm", TabAlignment.Right);

            style = document.Styles[StyleNames.Footer];
            // Footer paragraphs built in DefineContentSection begin with a tab, and this centered
            // stop at 8cm is what centers the page number.
            style.ParagraphFormat.AddTabStop("8cm", TabAlignment.Center);

            // Create a new style called TextBox based on style Normal
            style = document.Styles.AddStyle("TextBox", "Normal");
            style.ParagraphFormat.Alignment = ParagraphAlignment.Justify;
            style.ParagraphFormat.Borders.Width = 2.5;
            style.ParagraphFormat.Borders.Distance = "3pt";
            style.ParagraphFormat.Shading.Color = Colors.SkyBlue;

            // Create a new style called TOC based on style Normal
            style = document.Styles.AddStyle("TOC", "Normal");
            // A right tab with a dot leader: the "\t" in each contents entry moves the page
            // reference to 16cm and fills the gap with dots.
            style.ParagraphFormat.AddTabStop("16cm", TabAlignment.Right, TabLeader.Dots);
            style.ParagraphFormat.Font.Size = 10;
            style.ParagraphFormat.SpaceAfter = 2;
            style.ParagraphFormat.Font.Color = Colors.Black;
        }
        /// <summary>
        /// Appends a contents page to whichever section is last. Each entry is a hyperlink to a
        /// bookmark name, plus a page reference field for the same name. The names must match
        /// AddBookmark calls exactly: "MessProtokoll" in GemesseneWerte, "Drehzentrum" and
        /// "Baggerkoordinaten".
        /// </summary>
        static public void DefineTableOfContents(Document document)
        {
            Section section = document.LastSection;
            // The page break keeps the contents list off the page of earlier content.
            section.AddPageBreak();

            Paragraph paragraph = section.AddParagraph("Inhalt");
            paragraph.Format.Font.Size = 14;
            paragraph.Format.Font.Bold = true;
            paragraph.Format.SpaceAfter = 24;
            // Gives this plain paragraph first-level outline status without the Heading1 style,
            // which would add a page break and its own colors.
            paragraph.Format.OutlineLevel = OutlineLevel.Level1;

            paragraph = section.AddParagraph();
            paragraph.Style = "TOC";
            Hyperlink hyperlink = paragraph.AddHyperlink("MessProtokoll");
            hyperlink.AddText("MessProtokoll\t");
            hyperlink.AddPageRefField("MessProtokoll");

            paragraph = section.AddParagraph();
            paragraph.Style = "TOC";
            hyperlink = paragraph.AddHyperlink("Baggerkoordinaten");
            hyperlink.AddText("Baggerkoordinaten\t");
            hyperlink.AddPageRefField("Baggerkoordinaten");

            paragraph = section.AddParagraph();
            paragraph.Style = "TOC";
            hyperlink = paragraph.AddHyperlink("Drehzentrum");
            hyperlink.AddText("Drehzentrum\t");
            hyperlink.AddPageRefField("Drehzentrum");
        }
        /// <summary>
        /// Adds the section that holds all chapters; its page numbers restart at 1, separate from
        /// the cover, and its footer carries only the page number.
        /// </summary>
        static void DefineContentSection(Document document, GeneralInformation info)
        {
            Section section = document.AddSection();

            // With odd and even footers enabled, Primary serves odd pages and EvenPage serves even
            // ones, so both are filled below to number every page.
            section.PageSetup.OddAndEvenPagesHeaderFooter = true;
            section.PageSetup.StartingNumber = 1;

            Paragraph paragraph = new Paragraph();
            // The leading tab moves the page field to the centered 8cm stop of the Footer style.
            paragraph.AddTab();
            paragraph.AddPageField();

            section.Footers.Primary.Add(paragraph);
            // Clone gives the even-page footer its own copy instead of the paragraph object
            // already placed in the primary footer.
            section.Footers.EvenPage.Add(paragraph.Clone());
        }
        /// <summary>
        /// Sets the chapter order of the report; each method appends to document.LastSection, and
        /// only ResultNavi reads rnavi.
        /// </summary>
        static public void DefineParagraphs(Document document, DataStructs data, string resultDir, ResultForNavi rnavi)
        {
            GemesseneWerte(document, data);
            Drehzentrum(document, data, resultDir);
            Baggerkoordinaten(document, data, resultDir);
            ResultNavi(document, data, rnavi);
        }
        /// <summary>
        /// Chapter of raw instrument readings, with five point rows per measurement. With
        /// MeasurementAllCount() = 3 the table has 1 header row plus 15 data rows.
        /// </summary>
        static private void GemesseneWerte(Document document, DataStructs data)
        {
            Paragraph paragraph = document.LastSection.AddParagraph("Gemessene Werte", "Heading1");
            // Two bookmarks sit on the same heading; "MessProtokoll" is the name the contents page
            // links to.
            paragraph.AddBookmark("Gemessene Werte");
            paragraph.AddBookmark("MessProtokoll");

            // A Heading3 paragraph holding one space works as a spacer under the heading.
            document.LastSection.AddParagraph(" ", "Heading3");

            paragraph = document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            paragraph.AddText("Tachymeter Werte:\n\n");

            // The table is built on its own and added to the section only after all rows exist.
            Table table = new Table();
            table.Comment = "Tabelle 2";
            table.Borders.Width = 0.75;

            // Columns are a 2cm label column, then Hz, Vz, S and use at 2.2cm each, 10.8cm in
            // total.
            Column col = table.AddColumn(Unit.FromCentimeter(2.0));
            col.Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            Row row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            row.Shading.Color = MigraDoc.DocumentObjectModel.Colors.PaleGoldenrod;

            Cell cell = row.Cells[0];
            cell.AddParagraph("");
            cell = row.Cells[1];
            cell.AddParagraph("Hz");
            cell = row.Cells[2];
            cell.AddParagraph("Vz");
            cell = row.Cells[3];
            cell.AddParagraph("S");
            cell = row.Cells[4];
            cell.AddParagraph("Use");

            // The index runs from 1 up to and including the count; with a count of 0 the loop is
            // skipped and only the header row remains.
            for (int i = 1; i <= data.MeasurementAllCount(); i++)
            {
                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                // Each label joins a point prefix with the measurement number, so i = 1 gives AL1,
                // AR1, AusB1, AusM1 and SchW1.
                cell.AddParagraph("AL" + i.ToString());
                cell = row.Cells[1];
                // F3 rounds to three decimals with the current culture's separator, so 12.34567
                // becomes "12.346" or "12,346". The measurement is fetched again for every cell.
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tachy.Hz));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tachy.Vz));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tachy.S));
                cell = row.Cells[4];
                // use is printed through its own string conversion, without a number format.
                cell.AddParagraph(String.Format("{0}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tachy.use));

                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("AR" + i.ToString());
                cell = row.Cells[1];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaRight.tachy.Hz));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaRight.tachy.Vz));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaRight.tachy.S));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaRight.tachy.use));

                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("AusB" + i.ToString());
                cell = row.Cells[1];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tachy.Hz));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tachy.Vz));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tachy.S));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tachy.use));

                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("AusM" + i.ToString());
                cell = row.Cells[1];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegermitte.tachy.Hz));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegermitte.tachy.Vz));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegermitte.tachy.S));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegermitte.tachy.use));

                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("SchW" + i.ToString());
                cell = row.Cells[1];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Schnellwechslermitte.tachy.Hz));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Schnellwechslermitte.tachy.Vz));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Schnellwechslermitte.tachy.S));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0}", data.GetOrCreateMeasurementAllCoordinates(i).Schnellwechslermitte.tachy.use));
            }
            // SetEdge with column 0, row 0 and a span of one by one draws a 1.5-point box around
            // the top-left header cell only; all other cells keep the 0.75-point borders.
            table.SetEdge(0, 0, 1, 1, Edge.Box, BorderStyle.Single, 1.50, MigraDoc.DocumentObjectModel.Colors.Black);


            document.LastSection.Add(table);
        }
        /// <summary>
        /// Chapter with the src coordinates of the left and right antenna for each measurement,
        /// then their Differences, followed by three plot images under the table.
        /// </summary>
        static private void Drehzentrum(Document document, DataStructs data, string resultDir)
        {
            Paragraph paragraph = document.LastSection.AddParagraph("Drehzentrum", "Heading1");
            paragraph.AddBookmark("Drehzentrum");

            // An empty left-aligned paragraph separates the heading from the table.
            paragraph = document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;

            Table table = new Table();
            table.Comment = "Tabelle 1";
            table.Borders.Width = 0.75;

            Column col = table.AddColumn(Unit.FromCentimeter(2.0));
            col.Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            Row row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            row.Shading.Color = MigraDoc.DocumentObjectModel.Colors.PaleGoldenrod;
            Cell cell = row.Cells[0];
            cell.AddParagraph("");
            cell = row.Cells[1];
            cell.AddParagraph("R_Ant_L");
            cell = row.Cells[2];
            cell.AddParagraph("H_Ant_L");
            cell = row.Cells[3];
            cell.AddParagraph("R_Ant_R");
            cell = row.Cells[4];
            cell.AddParagraph("H_Ant_R");

            // This loop writes all M rows before the next loop writes all Diff rows. With a count
            // of 2 the rows run header, M1, M2, Diff1, Diff2.
            for (int i = 1; i <= data.MeasurementAllCount(); i++)
            {
                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("M" + i.ToString());
                cell = row.Cells[1];
                // The R_Ant_L column takes src.Y and H_Ant_L takes src.X; the right antenna uses
                // the same Y-then-X order.
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.src.Y));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.src.X));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaRight.src.Y));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaRight.src.X));
            }

            for (int i = 1; i <= data.MeasurementAllCount(); i++)
            {
                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("Diff" + i.ToString());
                cell = row.Cells[1];
                // Differences is indexed by MessPunktNew keys; only the two antenna entries appear
                // here, again Y before X.
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneLinks].Y));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneLinks].X));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneRechts].Y));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneRechts].X));
            }

            // Boxes only the top-left header cell, as in GemesseneWerte.
            table.SetEdge(0, 0, 1, 1, Edge.Box, BorderStyle.Single, 1.50, MigraDoc.DocumentObjectModel.Colors.Black);
            document.LastSection.Add(table);

            paragraph = document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            paragraph.Format.SpaceAfter = Unit.FromCentimeter(2);
            // The three images share one paragraph in the order al, ar, ab. They are addressed by
            // file name inside resultDir, so files with exactly these names have to exist there
            // when the document is rendered.
            paragraph.AddImage(System.IO.Path.Combine(resultDir, "al.png"));
            paragraph.AddImage(System.IO.Path.Combine(resultDir, "ar.png"));
            paragraph.AddImage(System.IO.Path.Combine(resultDir, "ab.png"));
        }
        /// <summary>
        /// Chapter with the tgt coordinates of the left antenna and of Auslegerbolzen. It begins
        /// with the bs.png image, followed by a table with M rows, one Mittel row and Diff rows.
        /// </summary>
        static private void Baggerkoordinaten(Document document, DataStructs data, string resultDir)
        {
            Paragraph paragraph = document.LastSection.AddParagraph("Baggerkoordinaten", "Heading1");
            paragraph.AddBookmark("Baggerkoordinaten");


            document.LastSection.AddParagraph(" ", "Heading3");

            paragraph = document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            // bs.png is taken from resultDir and placed above the table.
            paragraph.AddImage(System.IO.Path.Combine(resultDir, "bs.png"));

            Table table = new Table();
            table.Comment = "Tabelle 1";
            table.Borders.Width = 0.75;

            // Eight columns: 2cm for labels plus seven at 2.2cm, 17.4cm in total.
            Column col = table.AddColumn(Unit.FromCentimeter(2.0));
            col.Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));

            Row row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            row.Shading.Color = MigraDoc.DocumentObjectModel.Colors.PaleGoldenrod;
            Cell cell = row.Cells[0];
            cell.AddParagraph("");
            cell = row.Cells[1];
            cell.AddParagraph("X_Ant");
            cell = row.Cells[2];
            cell.AddParagraph("Y_Ant");
            cell = row.Cells[3];
            cell.AddParagraph("Z_Ant");
            cell = row.Cells[4];
            cell.AddParagraph("X_Ausl");
            cell = row.Cells[5];
            cell.AddParagraph("Y_Ausl");
            cell = row.Cells[6];
            cell.AddParagraph("Z_Ausl");
            cell = row.Cells[7];
            // The Dreh column has a header, but every row below fills it with an empty string or a
            // space.
            cell.AddParagraph("Dreh");


            // Each M row lists X, Y, Z of AntennaLeft.tgt and then X, Y, Z of Auslegerbolzen.tgt,
            // in X-then-Y order, unlike the src table in Drehzentrum.
            for (int i = 1; i <= data.MeasurementAllCount(); i++)
            {
                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("M" + i.ToString());
                cell = row.Cells[1];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tgt.X));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tgt.Y));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).AntennaLeft.tgt.Z));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tgt.X));
                cell = row.Cells[5];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tgt.Y));
                cell = row.Cells[6];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Auslegerbolzen.tgt.Z));
                cell = row.Cells[7];
                cell.AddParagraph("");
            }

            // The Mittel row gets blank cells only, with no value computed here. With a count of 2
            // the rows run header, M1, M2, Mittel, Diff1, Diff2.
            row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            cell = row.Cells[0];
            cell.AddParagraph("Mittel");
            cell = row.Cells[1];
            cell.AddParagraph(" ");
            cell = row.Cells[2];
            cell.AddParagraph(" ");
            cell = row.Cells[3];
            cell.AddParagraph(" ");
            cell = row.Cells[4];
            cell.AddParagraph(" ");
            cell = row.Cells[5];
            cell.AddParagraph(" ");
            cell = row.Cells[6];
            cell.AddParagraph(" ");
            cell = row.Cells[7];
            cell.AddParagraph(" ");

            for (int i = 1; i <= data.MeasurementAllCount(); i++)
            {
                row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.5);
                cell = row.Cells[0];
                cell.AddParagraph("Diff" + i.ToString());
                cell = row.Cells[1];
                // Diff rows read the AntenneLinks and AuslegerBolzen entries of Differences,
                // matching the two point groups of the M rows above.
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneLinks].X));
                cell = row.Cells[2];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneLinks].Y));
                cell = row.Cells[3];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AntenneLinks].Z));
                cell = row.Cells[4];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AuslegerBolzen].X));
                cell = row.Cells[5];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AuslegerBolzen].Y));
                cell = row.Cells[6];
                cell.AddParagraph(String.Format("{0:F3}", data.GetOrCreateMeasurementAllCoordinates(i).Differences[MessPunktNew.AuslegerBolzen].Z));
                cell = row.Cells[7];
                cell.AddParagraph("");
            }


            // Boxes only the top-left header cell, as in the other tables.
            table.SetEdge(0, 0, 1, 1, Edge.Box, BorderStyle.Single, 1.50, MigraDoc.DocumentObjectModel.Colors.Black);
            document.LastSection.Add(table);
        }
        /// <summary>
        /// Final chapter: a four-column table with two points from rnavi and its angle correction.
        /// No bookmark is set on this heading, so no contents entry points here.
        /// </summary>
        static private void ResultNavi(Document document, DataStructs data, ResultForNavi rnavi)
        {
            Paragraph paragraph = document.LastSection.AddParagraph("Resultat für OBMENO-Navi", "Heading1");

            paragraph = document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;

            Table table = new Table();
            table.Comment = "Tabelle 2";
            table.Borders.Width = 0.75;

            // The first column is 4cm wide to fit labels such as "AntennaReceiverPoint"; the table
            // totals 10.6cm.
            Column col = table.AddColumn(Unit.FromCentimeter(4.0));
            col.Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            table.AddColumn(Unit.FromCentimeter(2.2));
            Row row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            row.Shading.Color = MigraDoc.DocumentObjectModel.Colors.PaleGoldenrod;

            Cell cell = row.Cells[0];
            cell.AddParagraph("");
            cell = row.Cells[1];
            cell.AddParagraph("X");
            cell = row.Cells[2];
            cell.AddParagraph("Y");
            cell = row.Cells[3];
            cell.AddParagraph("Z");

            row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            cell = row.Cells[0];
            cell.AddParagraph("AntennaReceiverPoint");
            cell = row.Cells[1];
            cell.AddParagraph(String.Format("{0:F3}", rnavi.AntennaReceiverPoint.X));
            cell = row.Cells[2];
            cell.AddParagraph(String.Format("{0:F3}", rnavi.AntennaReceiverPoint.Y));
            cell = row.Cells[3];
            cell.AddParagraph(String.Format("{0:F3}", rnavi.AntennaReceiverPoint.Z));

            row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            cell = row.Cells[0];
            // The label reads "AuslBoProjiziert", while the values come from AlbProjiziert.
            cell.AddParagraph("AuslBoProjiziert");
            cell = row.Cells[1];
            cell.AddParagraph(String.Format("{0:F3}", rnavi.AlbProjiziert.X));
            cell = row.Cells[2];
            cell.AddParagraph(String.Format("{0:F3}", rnavi.AlbProjiziert.Y));
            cell = row.Cells[3];
            cell.AddParagraph(String.Format("{0:F3}", rnavi.AlbProjiziert.Z));

            row = table.AddRow();
            row.Height = Unit.FromCentimeter(0.5);
            cell = row.Cells[0];
            cell.AddParagraph("AngleCorrection");
            cell = row.Cells[1];
            // A degree sign follows the three-decimal value, so 1.23456 gives "1.235°".
            cell.AddParagraph(string.Format("{0:F3}°",rnavi.AngleCorrectionValue));
            // MergeRight = 2 joins this cell with the next two so the angle spans the X, Y and Z
            // columns; cells 2 and 3 are never filled.
            cell.MergeRight = 2;


            // Boxes only the top-left header cell before the table is appended as the last content
            // of the report.
            table.SetEdge(0, 0, 1, 1, Edge.Box, BorderStyle.Single, 1.50, MigraDoc.DocumentObjectModel.Colors.Black);
            document.LastSection.Add(table);
        }
    }
}
