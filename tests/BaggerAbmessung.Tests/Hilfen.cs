/*
 * Shared test helpers: building points, formatting numbers as the report does, comparing points to
 * a number of decimals, creating measurement records, preparing a temporary folder with plot
 * images, and reading tables and cell text out of a MigraDoc document.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;

namespace BaggerAbmessung.Tests
{
    static class Hilfen
    {
        public static Point3D P(double x, double y, double z = 0.0)
        {
            return new Point3D() { X = x, Y = y, Z = z };
        }

        /// <summary>
        /// Three decimals in the current culture, to compare with report cells formatted the same
        /// way.
        /// </summary>
        public static string F3(double v)
        {
            return string.Format("{0:F3}", v);
        }

        /// <summary>
        /// Rounds each coordinate to the given number of decimals, 9 by default, before comparing.
        /// </summary>
        public static void Nah(Point3D erwartet, Point3D ist, int stellen = 9)
        {
            Xunit.Assert.Equal(erwartet.X, ist.X, stellen);
            Xunit.Assert.Equal(erwartet.Y, ist.Y, stellen);
            Xunit.Assert.Equal(erwartet.Z, ist.Z, stellen);
        }

        /// <summary>
        /// Record i as the program makes it, with a distance for the antennas and the pin when they
        /// were shot; the caller fills in the points and stores it with SetMeasurementAllCoordinates.
        /// </summary>
        public static MeasurementAllCoordinates Satz(DataStructs d, int i, bool antennen, bool bolzen)
        {
            var m = d.GetOrCreateMeasurementAllCoordinates(i);
            m.AntennaLeft.tachy.S = antennen ? 10.0 : 0.0;
            m.Auslegerbolzen.tachy.S = bolzen ? 10.0 : 0.0;
            return m;
        }

        public static string LeererOrdnerMitPlots()
        {
            // A random name under the temp folder gives every call its own directory.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // Four blank 20 × 20 PNG images named al, ar, ab and bs; each bitmap is disposed once
            // it is saved.
            foreach (string name in new[] { "al", "ar", "ab", "bs" })
                using (var b = new Bitmap(20, 20))
                    b.Save(Path.Combine(dir, name + ".png"), ImageFormat.Png);
            return dir;
        }

        public static Table[] Tabellen(Document doc)
        {
            // Only tables placed directly in the last section, in document order.
            return doc.LastSection.Elements.OfType<Table>().ToArray();
        }

        public static string Zelle(Table t, int row, int col)
        {
            // Assumes the cell starts with a paragraph and joins only its direct Text elements, so
            // formatted runs or fields in the cell are left out.
            var p = (Paragraph)t.Rows[row].Cells[col].Elements[0];
            return string.Concat(p.Elements.OfType<MigraDoc.DocumentObjectModel.Text>().Select(x => x.Content));
        }
    }
}
