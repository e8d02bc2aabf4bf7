/*
 * Tests the whole path from tachymeter coordinates to machine coordinates. Known machine points
 * are rotated to three angles about (20, 15) and lowered by 1.7; the circle-centre translation and
 * the boom-axis transformation then have to bring them back. Per-record deviations, means and the
 * navigation result are checked as well.
 */
using System;
using Xunit;
using static BaggerAbmessung.Tests.Hilfen;

namespace BaggerAbmessung.Tests
{
    public class MaschinenkoordinatenTests
    {
        // Der Bagger in Maschinenkoordinaten; das Tachymeter sieht ihn um das Drehzentrum (20,15)
        // gedreht und 1.7 tiefer.
        internal static readonly Point3D AL = P(-0.5, 0.9, 2.8), AR = P(-0.4, -0.9, 2.8), AB = P(0.3, 0.2, 1.2),
            AM = P(3, 0.2, 2.0), SW = P(6, 0.2, 0.5);

        /// <summary>
        /// Rotates anticlockwise by grad degrees, then shifts by (20, 15, −1.7); at 0° the point
        /// (3, 0.2, 2.0) becomes (23, 15.2, 0.3).
        /// </summary>
        internal static Point3D Tachy(Point3D m, double grad)
        {
            double w = grad * Math.PI / 180.0;
            return P(20 + m.X * Math.Cos(w) - m.Y * Math.Sin(w), 15 + m.X * Math.Sin(w) + m.Y * Math.Cos(w), m.Z - 1.7);
        }

        [Fact]
        public void Auslegerachse_WirdPlusX_UndAbweichungenZeigenDenAusreisser()
        {
            var d = new DataStructs() { DeltaAPC = 0.1, DistanceUkOberwagenToAuslegerbolzen = 1.2 };
            double[] grad = { 30, 120, 250 };
            for (int i = 1; i <= 3; i++)
            {
                // The third record has only the antennas shot, so its pin and boom points are
                // never set.
                var m = Satz(d, i, true, i != 3);
                m.AntennaLeft.src = Tachy(AL, grad[i - 1]);
                m.AntennaRight.src = Tachy(AR, grad[i - 1]);
                if (i != 3)
                {
                    // im zweiten Satz ist der Bolzen 0.03 zu weit vorn gemessen
                    m.Auslegerbolzen.src = Tachy(i == 2 ? P(0.33, 0.2, 1.2) : AB, grad[i - 1]);
                    m.Auslegermitte.src = Tachy(AM, grad[i - 1]);
                    m.Schnellwechslermitte.src = Tachy(SW, grad[i - 1]);
                }
                d.SetMeasurementAllCoordinates(i, m);
            }

            // Translation by circle centres runs first and the boom-axis transformation after it;
            // the asserts check only their combined result.
            d.SrcTranslationByCircleCenters(d.MeasurementsFinished());
            d.TgtTransformationByAuslegerachse();

            var s1 = d.GetOrCreateMeasurementAllCoordinates(1);
            Nah(AL, s1.AntennaLeft.tgt);
            Nah(AR, s1.AntennaRight.tgt);
            Nah(AB, s1.Auslegerbolzen.tgt);
            Nah(AM, s1.Auslegermitte.tgt);
            Nah(SW, s1.Schnellwechslermitte.tgt);
            Nah(P(0, 0, 0), s1.Differences[MessPunktNew.AntenneLinks]);
            Nah(P(0, 0, 0), s1.Differences[MessPunktNew.SchnellwechslerMitte]);
            // The pin's X is 0.3 in record 1 and 0.33 in record 2, mean 0.315, so the deviations
            // are value minus mean: −0.015 and +0.015.
            Nah(P(-0.015, 0, 0), s1.Differences[MessPunktNew.AuslegerBolzen]);
            Nah(P(0.015, 0, 0), d.GetOrCreateMeasurementAllCoordinates(2).Differences[MessPunktNew.AuslegerBolzen]);

            var s3 = d.GetOrCreateMeasurementAllCoordinates(3);
            // Record 3, shot without the pin, keeps a zero target point, yet the mean of the left
            // antenna still comes out as AL.
            Nah(P(0, 0, 0), s3.AntennaLeft.tgt);
            Nah(AL, d.GetMean(MessPunktNew.AntenneLinks));

            var navi = new ResultForNavi(d);
            // The receiver point is AL raised by DeltaAPC 0.1; the angle uses (xR − xL)/(yR − yL)
            // = 0.1/−1.8.
            Nah(P(-0.5, 0.9, 2.9), navi.AntennaReceiverPoint);
            Nah(P(0.315, 0.2, 1.2), navi.AlbProjiziert);
            Assert.Equal(Math.Atan(-0.1 / 1.8) * 180 / Math.PI, navi.AngleCorrectionValue, 9);
        }
    }
}
