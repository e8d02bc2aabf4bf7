using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BaggerAbmessung
{
    /// <summary>
    /// Button whose corners named in RoundCorners are rounded with the radius CornerRadius. The
    /// rounding is the control's Region, so clicks outside the rounded corners do not hit it.
    /// </summary>
    public class CustomButton : Button
    {
        private int m_CornerRadius = 8;
        private Corners m_RoundCorners = Corners.None;

        public int CornerRadius
        {
            get { return m_CornerRadius; }
            set { m_CornerRadius = value; RegionSetzen(); }
        }

        public Corners RoundCorners
        {
            get { return m_RoundCorners; }
            set { m_RoundCorners = value; RegionSetzen(); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RegionSetzen();
        }

        /// <summary>
        /// A radius larger than half the button is cut to half its smaller side.
        /// </summary>
        private void RegionSetzen()
        {
            int w = Width;
            int h = Height;
            int d = Math.Min(2 * m_CornerRadius, Math.Min(w, h));
            using (GraphicsPath path = new GraphicsPath())
            {
                if (d > 0 && (m_RoundCorners & Corners.TopLeft) != 0)
                    path.AddArc(0, 0, d, d, 180, 90);
                else
                    path.AddLine(0, 0, 0, 0);
                if (d > 0 && (m_RoundCorners & Corners.TopRight) != 0)
                    path.AddArc(w - d, 0, d, d, 270, 90);
                else
                    path.AddLine(w, 0, w, 0);
                if (d > 0 && (m_RoundCorners & Corners.BottomRight) != 0)
                    path.AddArc(w - d, h - d, d, d, 0, 90);
                else
                    path.AddLine(w, h, w, h);
                if (d > 0 && (m_RoundCorners & Corners.BottomLeft) != 0)
                    path.AddArc(0, h - d, d, d, 90, 90);
                else
                    path.AddLine(0, h, 0, h);
                path.CloseFigure();
                Region = new Region(path);
            }
        }
    }
}
