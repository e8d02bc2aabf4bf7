using System;

namespace BaggerAbmessung
{
    /// <summary>
    /// The values handed to the guidance system, computed from the records' target coordinates
    /// when it is made.
    /// </summary>
    public class ResultForNavi
    {
        public Point3D AntennaReceiverPoint { get; private set; }
        public Point3D AlbProjiziert { get; private set; }
        public double AngleCorrectionValue { get; private set; }

        /// <summary>
        /// The receiver point is the mean left antenna raised by DeltaAPC. The angle in degrees is
        /// that of the line from the left to the right antenna against the target Y axis, the
        /// perpendicular to the boom axis: 0 when the antennas stand square to the boom.
        /// </summary>
        public ResultForNavi(DataStructs data)
        {
            Point3D links = data.GetMean(MessPunktNew.AntenneLinks);
            Point3D rechts = data.GetMean(MessPunktNew.AntenneRechts);

            Point3D apc = links;
            apc.Z += data.DeltaAPC;
            AntennaReceiverPoint = apc;

            AlbProjiziert = new Point3D()
            {
                X = data.GetAlbProjMeanXtarget(),
                Y = data.GetAlbProjMeanYtarget(),
                Z = data.GetAlbProjMeanZtarget()
            };

            AngleCorrectionValue = Math.Atan((rechts.X - links.X) / (rechts.Y - links.Y)) * 180.0 / Math.PI;
        }
    }
}
