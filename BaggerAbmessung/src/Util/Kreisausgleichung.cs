/*
 * Fits a circle to X/Y points by least squares. Ausgleichen first solves the linear form x² + y² +
 * D·x + E·y + F = 0 for start values, then runs up to 50 Gauss-Newton steps on the points'
 * distances from the circle. Both stages add one observation row per point into 3×3 normal
 * equations with Normalgleichung and solve them by Cramer's rule in Loesen.
 */
using System;
using System.Collections.Generic;

namespace BaggerAbmessung.Util
{
    /// <summary>
    /// Least-squares circle fit (Ausgleichung) of points in X/Y. The algebraic fit gives the
    /// start values; Gauss-Newton steps then minimise the squared distances of the points from
    /// the circle.
    /// </summary>
    public class Kreisausgleichung
    {
        /// <summary>
        /// Centre and radius, in the units of the input points.
        /// </summary>
        public struct krAusGlResult
        {
            public double xm0;
            public double ym0;
            public double r;
        }

        /// <summary>
        /// When the corrections never drop below the threshold, the values after the last step are
        /// returned without notice.
        /// </summary>
        const int maxIterationen = 50;

        public static krAusGlResult Ausgleichen(List<PointDouble> punkte)
        {
            if (punkte.Count < 3)
                throw new ArgumentException("Für die Kreisausgleichung sind mindestens drei Punkte nötig.");

            // Startwerte: x² + y² + D·x + E·y + F = 0 linear ausgeglichen
            double[,] n = new double[3, 3];
            double[] b = new double[3];
            foreach (PointDouble p in punkte)
            {
                // Row for unknowns D, E, F with right-hand side -(x² + y²).
                double[] a = { p.X, p.Y, 1.0 };
                double l = -(p.X * p.X + p.Y * p.Y);
                Normalgleichung(n, b, a, l);
            }
            double[] def = Loesen(n, b);
            krAusGlResult res = new krAusGlResult();
            // Example: (13, 4), (10, 7), (7, 4) give D = -20, E = -8, F = 107, so centre (10, 4)
            // and r = √(100 + 16 − 107) = 3.
            res.xm0 = -def[0] / 2.0;
            res.ym0 = -def[1] / 2.0;
            res.r = Math.Sqrt(res.xm0 * res.xm0 + res.ym0 * res.ym0 - def[2]);

            // Iteration über die Abstände der Punkte vom Kreis
            for (int it = 0; it < maxIterationen; it++)
            {
                n = new double[3, 3];
                b = new double[3];
                foreach (PointDouble p in punkte)
                {
                    double dx = p.X - res.xm0;
                    double dy = p.Y - res.ym0;
                    double d = Math.Sqrt(dx * dx + dy * dy);
                    // Linearised: (dx/d)·Δxm + (dy/d)·Δym + Δr = d − r, so the solution holds the
                    // corrections to add. A point exactly on the centre makes d zero.
                    double[] a = { dx / d, dy / d, 1.0 };
                    Normalgleichung(n, b, a, d - res.r);
                }
                double[] dxdy = Loesen(n, b);
                res.xm0 += dxdy[0];
                res.ym0 += dxdy[1];
                res.r += dxdy[2];
                if (Math.Abs(dxdy[0]) + Math.Abs(dxdy[1]) + Math.Abs(dxdy[2]) < 1e-12)
                    break;
            }
            return res;
        }

        /// <summary>
        /// Adds aᵀa into n and a·l into b for one row; n and b must start at zero.
        /// </summary>
        private static void Normalgleichung(double[,] n, double[] b, double[] a, double l)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                    n[i, j] += a[i] * a[j];
                b[i] += a[i] * l;
            }
        }

        // 3x3-System nach der Cramerschen Regel
        private static double[] Loesen(double[,] n, double[] b)
        {
            // Collinear or repeated points make det zero, and the divisions then give Infinity or
            // NaN instead of an exception.
            double det = Determinante(n);
            double[] x = new double[3];
            for (int k = 0; k < 3; k++)
            {
                // Each unknown is det(n with column k replaced by b) / det; the clone keeps n
                // itself unchanged.
                double[,] nk = (double[,])n.Clone();
                for (int i = 0; i < 3; i++)
                    nk[i, k] = b[i];
                x[k] = Determinante(nk) / det;
            }
            return x;
        }

        private static double Determinante(double[,] m)
        {
            return m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                 - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                 + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
        }
    }
}
