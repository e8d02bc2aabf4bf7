/*
 * Checks DataStructs on its own. Records built with Satz get their use flags set on storing, and
 * the assertions show the third and fourth Satz arguments deciding for the antennas and the boom
 * points. The means are checked over a mix of used, unused and never-set records. The polar
 * collections are checked for keys kept after removal and for restarting at 0 after clearing, and
 * the circle fit for its exact circles and a shift that can be undone.
 */
using System;
using System.Collections.Generic;
using BaggerAbmessung.Util;
using Xunit;
using static BaggerAbmessung.Tests.Hilfen;

namespace BaggerAbmessung.Tests
{
    public class DataStructsTests
    {
        [Fact]
        public void Satz_BekommtNutzungAusDerStrecke()
        {
            var d = new DataStructs();
            var neu = d.GetOrCreateMeasurementAllCoordinates(1);
            // A fresh record starts unused but already has its Differences.
            Assert.False(neu.AntennaLeft.use);
            Assert.NotNull(neu.Differences);

            d.SetMeasurementAllCoordinates(1, Satz(d, 1, true, false));
            d.SetMeasurementAllCoordinates(2, Satz(d, 2, true, true));
            d.SetMeasurementAllCoordinates(3, Satz(d, 3, false, false));

            var m = d.GetOrCreateMeasurementAllCoordinates(2);
            // With both flags true, use is set on the point and on its polar and tachy parts.
            Assert.True(m.AntennaLeft.use && m.AntennaLeft.polar.use && m.AntennaLeft.tachy.use);
            Assert.True(m.Auslegerbolzen.use && m.Auslegerbolzen.polar.use && m.Auslegerbolzen.tachy.use);
            Assert.False(d.GetOrCreateMeasurementAllCoordinates(1).Auslegerbolzen.use);
            // The count includes record 3; the used count takes only records 1 and 2, whose
            // antennas are in use.
            Assert.Equal(3, d.MeasurementAllCount());
            Assert.Equal(2, d.MeasurementAllUsedCount());

            // Der Benutzer schaltet ab: FromUseClick behält das, die Streckenprüfung nicht.
            m.AntennaLeft.use = false;
            // FromUseClick keeps the user's false, so one record is left in use; plain Set derives
            // use again and brings it back to 2.
            d.SetMeasurementAllCoordinatesFromUseClick(2, m);
            Assert.Equal(1, d.MeasurementAllUsedCount());
            d.SetMeasurementAllCoordinates(2, m);
            Assert.Equal(2, d.MeasurementAllUsedCount());
        }

        [Fact]
        public void Mittelwerte_NurAusGenutztenSaetzen()
        {
            var d = new DataStructs();
            var m = Satz(d, 1, true, true);
            m.AntennaLeft.tgt = P(1, 2, 3);
            m.AntennaRight.tgt = P(1, -2, 3);
            m.AntennaLeft.src = P(0, 0, 5);
            m.AntennaRight.src = P(0, 0, 7);
            m.Auslegerbolzen.tgt = P(4, 0.5, 1);
            m.Schnellwechslermitte.tgt = P(9, 0.1, 0);
            d.SetMeasurementAllCoordinates(1, m);

            m = Satz(d, 2, true, false);
            m.AntennaLeft.tgt = P(3, 4, 5);
            m.AntennaRight.tgt = P(3, -4, 5);
            m.AntennaLeft.src = P(0, 0, 6);
            m.AntennaRight.src = P(0, 0, 8);
            m.Auslegerbolzen.tgt = P(100, 100, 100);
            m.Schnellwechslermitte.tgt = P(100, 100, 100);
            d.SetMeasurementAllCoordinates(2, m);

            // Antenne nicht genutzt: zählt für keine Antennenmittelung
            m = Satz(d, 3, false, true);
            m.AntennaLeft.tgt = P(50, 50, 50);
            m.AntennaLeft.src = P(0, 0, 50);
            m.Auslegerbolzen.tgt = P(6, 1.5, 3);
            m.Schnellwechslermitte.tgt = P(11, 0.3, 0);
            d.SetMeasurementAllCoordinates(3, m);

            // Ziel nie gesetzt (X und Y 0): GetMean überspringt ihn, GetBSMean nicht
            m = Satz(d, 4, true, true);
            m.AntennaLeft.src = P(0, 0, 5.5);
            m.AntennaRight.src = P(0, 0, 7.5);
            d.SetMeasurementAllCoordinates(4, m);

            // Left antenna: records 1 and 2 give ((1+3)/2, (2+4)/2, (3+5)/2) = (2, 3, 4); record 3
            // is off and record 4's unset target is skipped. Bolt: records 1 and 3 give (5, 1, 2).
            // Drehzentrum has no data and comes back as the default point.
            Nah(P(2, 3, 4), d.GetMean(MessPunktNew.AntenneLinks));
            Nah(P(5, 1, 2), d.GetMean(MessPunktNew.AuslegerBolzen));
            Nah(P(10, 0.2, 0), d.GetMean(MessPunktNew.SchnellwechslerMitte));
            Nah(default(Point3D), d.GetMean(MessPunktNew.Drehzentrum));

            // GetBSMean takes records 1, 3 and 4, the ones with boom points in use: (1 + 50 + 0) /
            // 3 in X. Record 4 counts with zeros, record 3's antenna counts although it is off,
            // and record 2 is left out.
            Nah(P(51 / 3.0, 52 / 3.0, 53 / 3.0), d.GetBSMean(MessPunktNew.AntenneLinks));
            Nah(P(10 / 3.0, 2 / 3.0, 4 / 3.0), d.GetBSMean(MessPunktNew.AuslegerBolzen));

            // Source Z of the antenna records 1, 2 and 4: (5 + 6 + 5.5) / 3 = 5.5 left, (7 + 8 +
            // 7.5) / 3 = 7.5 right.
            Assert.Equal(new List<double> { 5.5, 7.5 }, d.GetAntennaMeanZ());

            // X and Z equal the bolt's GetBSMean; Y is (0.1 + 0.3 + 0) / 3 over records 1, 3 and
            // 4.
            Assert.Equal(10 / 3.0, d.GetAlbProjMeanXtarget(), 12);
            // Y ist die des Schnellwechslers: der Bolzen auf die Auslegerachse projiziert
            Assert.Equal(0.4 / 3.0, d.GetAlbProjMeanYtarget(), 12);
            Assert.Equal(4 / 3.0, d.GetAlbProjMeanZtarget(), 12);
        }

        [Fact]
        public void Mittelwerte_OhneGenutztenSatz_SindNaN()
        {
            var d = new DataStructs();
            d.SetMeasurementAllCoordinates(1, Satz(d, 1, false, false));
            // With no used record the means are NaN rather than an exception.
            Assert.True(double.IsNaN(d.GetMean(MessPunktNew.AntenneLinks).X));
            Assert.True(double.IsNaN(d.GetAlbProjMeanXtarget()));
            Assert.True(double.IsNaN(d.GetAntennaMeanZ()[0]));
        }

        static SingleMeasurement Polar(double phi, double v, double r)
        {
            return new SingleMeasurement() { phi = phi, v = v, r = r, use = true };
        }

        [Fact]
        public void PolareMessungen_AddSetGetRemove()
        {
            var d = new DataStructs();
            var a0 = new AntennaMeasurement { AntennaLeft = Polar(0, 100, 10), AntennaRight = Polar(100, 100, 10) };
            var a1 = new AntennaMeasurement { AntennaLeft = Polar(200, 100, 5), AntennaRight = Polar(300, 100, 5) };
            d.AddAntennaMeasurement(a0);
            d.AddAntennaMeasurement(a1);
            Assert.Equal(a0, d.GetAntennaMeasurement(0));
            Assert.Equal(a1, d.GetAntennaMeasurement(1));
            d.SetAntennaMeasurement(1, a0);
            Assert.Equal(a0, d.GetAntennaMeasurement(1));
            // Keys are not renumbered: after removing 0, key 1 still holds its entry and key 0
            // throws.
            d.RemoveAntennaMeasurement(0);
            Assert.Throws<KeyNotFoundException>(() => d.GetAntennaMeasurement(0));
            Assert.Equal(a0, d.GetAntennaMeasurement(1));
            // The private Cartesian dictionary follows the removal and holds only key 1.
            var kartesisch = (Dictionary<int, AntennaCartesian>)typeof(DataStructs)
                .GetField("m_AntennaCartesians", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d);
            Assert.Equal(new[] { 1 }, kartesisch.Keys);

            var f0 = new FullBlockMeasurement { Antennas = a0, Auslegerbolzen = Polar(0, 90, 3), Auslegermitte = Polar(0, 95, 6), Schnellwechslermitte = Polar(0, 98, 9) };
            d.AddFullBlockMeasurement(f0);
            // The same value added twice gives two entries, 0 and 1.
            d.AddFullBlockMeasurement(f0);
            Assert.Equal(f0, d.GetFullBlockMeasurement(1));
            var f1 = f0;
            f1.Auslegerbolzen = Polar(10, 90, 3);
            d.SetFullBlockMeasurement(0, f1);
            Assert.Equal(f1, d.GetFullBlockMeasurement(0));
            d.RemoveFullBlockMeasurement(1);
            Assert.Throws<KeyNotFoundException>(() => d.GetFullBlockMeasurement(1));
            Assert.Equal(f1, d.GetFullBlockMeasurement(0));
        }

        [Fact]
        public void NachClear_WiederHinzufuegen()
        {
            var d = new DataStructs();
            var a = new AntennaMeasurement { AntennaLeft = Polar(0, 100, 10), AntennaRight = Polar(100, 100, 10) };
            var f = new FullBlockMeasurement { Antennas = a, Auslegerbolzen = Polar(0, 90, 3) };
            d.AddAntennaMeasurement(a);
            d.AddFullBlockMeasurement(f);
            d.ClearAntennaMeasurements();
            d.ClearFullBlockMeasurements();
            d.AddAntennaMeasurement(a);
            d.AddFullBlockMeasurement(f);
            // After ClearAntennaMeasurements, ClearFullBlockMeasurements or Clear, adding starts
            // again at index 0.
            d.Clear();
            d.AddAntennaMeasurement(a);
            d.AddFullBlockMeasurement(f);
            Assert.Equal(a, d.GetAntennaMeasurement(0));
            Assert.Equal(f, d.GetFullBlockMeasurement(0));
        }

        static Point3D AufKreis(double xm, double ym, double r, double grad, double z)
        {
            // Point at grad degrees on a circle around (xm, ym) with radius r, at height z.
            double w = grad * Math.PI / 180.0;
            return P(xm + r * Math.Cos(w), ym + r * Math.Sin(w), z);
        }

        [Fact]
        public void Drehzentrum_KreiseUndVerschiebungHinUndZurueck()
        {
            var d = new DataStructs();
            // Four positions on known circles, left (10, 4) r 3 and right (12, 6) r 2; only record
            // 2 has its boom points in use.
            double[] winkel = { 0, 90, 200, 300 };
            for (int i = 1; i <= winkel.Length; i++)
            {
                var m = Satz(d, i, true, i == 2);
                m.AntennaLeft.src = AufKreis(10, 4, 3, winkel[i - 1], 2.5);
                m.AntennaRight.src = AufKreis(12, 6, 2, winkel[i - 1], 2.6);
                if (i == 2)
                {
                    m.Auslegerbolzen.src = P(12, 6, 1);
                    m.Auslegermitte.src = P(13, 7, 2);
                    m.Schnellwechslermitte.src = P(15, 9, 0);
                }
                d.SetMeasurementAllCoordinates(i, m);
            }
            // Ein abgeschalteter Satz fern der Kreise geht nicht in die Ausgleichung ein.
            var aus = Satz(d, 5, false, false);
            aus.AntennaLeft.src = P(100, 100);
            aus.AntennaRight.src = P(-100, 100);
            d.SetMeasurementAllCoordinates(5, aus);

            List<Kreisausgleichung.krAusGlResult> kreise = d.MeasurementsFinished();
            // The fit comes out exact to nine decimals, which also shows record 5's far points
            // were left out.
            Assert.Equal(10, kreise[0].xm0, 9);
            Assert.Equal(4, kreise[0].ym0, 9);
            Assert.Equal(3, kreise[0].r, 9);
            Assert.Equal(12, kreise[1].xm0, 9);
            Assert.Equal(6, kreise[1].ym0, 9);
            Assert.Equal(2, kreise[1].r, 9);

            d.SrcTranslationByCircleCenters(kreise);
            var s1 = d.GetOrCreateMeasurementAllCoordinates(1);
            // The shift subtracts the midpoint (11, 5) of both centres from every point: left (13,
            // 4) becomes (2, −1), Z stays 2.5. Record 1's bolt, not in use, stays 0.
            Assert.Equal(-1 + 3, s1.AntennaLeft.src.X, 9);
            Assert.Equal(-1, s1.AntennaLeft.src.Y, 9);
            Assert.Equal(2.5, s1.AntennaLeft.src.Z, 9);
            Assert.Equal(1 + 2, s1.AntennaRight.src.X, 9);
            Assert.Equal(0, s1.Auslegerbolzen.src.X);
            var s2 = d.GetOrCreateMeasurementAllCoordinates(2);
            // Record 2's bolt (12, 6) becomes (1, 1) and the quick coupler (15, 9) becomes (4, 4).
            Assert.Equal(1, s2.Auslegerbolzen.src.X, 9);
            Assert.Equal(2, s2.Auslegermitte.src.Y, 9);
            Assert.Equal(4, s2.Schnellwechslermitte.src.X, 9);
            Assert.False(d.GetOrCreateMeasurementAllCoordinates(5).AntennaLeft.use);

            // Undo adds the midpoint back: record 2's left Y returns to 4 + 3 = 7, the coupler X
            // to 15, and record 5 ends at its original X 100.
            d.UndoSrcTranslationByCircleCenters(kreise);
            s2 = d.GetOrCreateMeasurementAllCoordinates(2);
            Assert.Equal(AufKreis(10, 4, 3, 90, 2.5).Y, s2.AntennaLeft.src.Y, 9);
            Assert.Equal(15, s2.Schnellwechslermitte.src.X, 9);
            Assert.Equal(100, d.GetOrCreateMeasurementAllCoordinates(5).AntennaLeft.src.X, 9);
        }
    }
}
