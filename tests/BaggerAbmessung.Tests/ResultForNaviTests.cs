/*
 * Checks the navigation result computed from the target points of two records: receiver point,
 * projected pin and angle correction.
 */
using System;
using Xunit;
using static BaggerAbmessung.Tests.Hilfen;

namespace BaggerAbmessung.Tests
{
    public class ResultForNaviTests
    {
        [Fact]
        public void ResultForNavi_AusDenZielpunkten()
        {
            var d = new DataStructs() { DeltaAPC = 0.1 };
            var m = Satz(d, 1, true, true);
            m.AntennaLeft.tgt = P(2, -1, 3);
            m.AntennaRight.tgt = P(2.2, 1, 3);
            m.Auslegerbolzen.tgt = P(1, 0.2, 1.5);
            m.Schnellwechslermitte.tgt = P(8, 0, 0);
            d.SetMeasurementAllCoordinates(1, m);
            m = Satz(d, 2, true, true);
            m.AntennaLeft.tgt = P(2, -1, 3.2);
            m.AntennaRight.tgt = P(2.2, 1, 3.2);
            m.Auslegerbolzen.tgt = P(1.2, 0.2, 1.7);
            m.Schnellwechslermitte.tgt = P(8, 0.1, 0);
            d.SetMeasurementAllCoordinates(2, m);

            var r = new ResultForNavi(d);
            // The left-antenna mean Z of 3.1, plus DeltaAPC 0.1, gives 3.2.
            Nah(P(2, -1, 3.2), r.AntennaReceiverPoint);
            // X and Z are the pin means 1.1 and 1.6, while Y 0.05 equals the quick-coupler mean Y
            // (0 and 0.1), not the pin's 0.2.
            Nah(P(1.1, 0.05, 1.6), r.AlbProjiziert);
            // (xR − xL)/(yR − yL) = 0.2/2 = 0.1.
            Assert.Equal(Math.Atan(0.1) * 180 / Math.PI, r.AngleCorrectionValue, 9);
        }
    }
}
