/*
 * Checks the gon-based polar-to-Cartesian conversion and the least-squares circle fit, including
 * the fit's refusal of fewer than three points.
 */
using System;
using System.Collections.Generic;
using BaggerAbmessung.Util;
using Xunit;
using static BaggerAbmessung.Tests.Hilfen;

namespace BaggerAbmessung.Tests
{
    public class MyMathTests
    {
        [Fact]
        public void PolarToCartesian_RechnetInGon()
        {
            // Both angles are 50 gon (45°), so sine and cosine are equal: x = y = 2·sin·cos = 1
            // and z = 2·cos + 0.5 = √2 + 0.5. The test checks the gon unit and the added deltaH,
            // not which axis gets which function.
            var p = MyMath.polarToCartesian(new SingleMeasurement() { phi = 50, v = 50, r = 2, deltaH = 0.5 });
            Assert.Equal(1, p.X, 12);
            Assert.Equal(1, p.Y, 12);
            Assert.Equal(Math.Sqrt(2) + 0.5, p.Z, 12);
        }

        [Fact]
        public void Kreisausgleichung_GleichtUeberzaehligeAus_UndBrauchtDreiPunkte()
        {
            // Vier Punkte, zwei 0.1 außerhalb, zwei 0.1 innerhalb des Kreises um (1,2) mit r=5
            var punkte = new List<PointDouble>
            {
                new PointDouble { X = 6.1, Y = 2 }, new PointDouble { X = 1, Y = 6.9 },
                new PointDouble { X = -4.1, Y = 2 }, new PointDouble { X = 1, Y = -2.9 }
            };
            // The distances to (1, 2) are 5.1, 4.9, 5.1 and 4.9, so the fit falls back to the
            // centre (1, 2) and radius 5.
            var k = Kreisausgleichung.Ausgleichen(punkte);
            Assert.Equal(1, k.xm0, 9);
            Assert.Equal(2, k.ym0, 9);
            Assert.Equal(5, k.r, 9);

            // With two points left, Ausgleichen throws ArgumentException.
            punkte.RemoveRange(2, 2);
            Assert.Throws<ArgumentException>(() => Kreisausgleichung.Ausgleichen(punkte));
        }
    }
}
