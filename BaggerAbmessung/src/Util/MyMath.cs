using System;
using System.Collections.Generic;

namespace BaggerAbmessung.Util
{
    public static class MyMath
    {
        /// <summary>
        /// phi is the horizontal direction and v the zenith angle, both in gon (400 to the circle),
        /// r the slope distance and deltaH a height offset.
        /// </summary>
        public static Point3D polarToCartesian(SingleMeasurement m)
        {
            double phi = m.phi * Math.PI / 200.0;
            double v = m.v * Math.PI / 200.0;
            return new Point3D()
            {
                X = m.r * Math.Sin(v) * Math.Cos(phi),
                Y = m.r * Math.Sin(v) * Math.Sin(phi),
                Z = m.r * Math.Cos(v) + m.deltaH
            };
        }

        /// <summary>
        /// Fits one circle to the source X/Y of the left antenna and one to the right antenna over
        /// the records whose left antenna is in use; that flag stands for both antennas. Returns
        /// [left, right].
        /// </summary>
        public static List<Kreisausgleichung.krAusGlResult> DetermineCircleFromPeripheralPoints(ref Dictionary<int, MeasurementAllCoordinates> measurements)
        {
            var links = new List<PointDouble>();
            var rechts = new List<PointDouble>();
            for (int i = 1; i <= measurements.Count; i++)
            {
                if (!measurements[i].AntennaLeft.use)
                    continue;
                links.Add(new PointDouble() { X = measurements[i].AntennaLeft.src.X, Y = measurements[i].AntennaLeft.src.Y });
                rechts.Add(new PointDouble() { X = measurements[i].AntennaRight.src.X, Y = measurements[i].AntennaRight.src.Y });
            }
            return new List<Kreisausgleichung.krAusGlResult>()
            {
                Kreisausgleichung.Ausgleichen(links),
                Kreisausgleichung.Ausgleichen(rechts)
            };
        }
    }
}
