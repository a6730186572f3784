using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Projection height: the ellipsoid is replaced by one raised to the projection height H0
    /// at the projection's origin. Gauss_Btox and Gauss_xtoB use it.
    /// </summary>
    public class EllipsoidExpand
    {
        // Before any Init the method is unknow, so every delta is 0.
        private static ExpandMethod m_Method = ExpandMethod.unknow;
        private static double m_A;
        private static double m_F;
        private static double m_DeltaA;
        private static double m_DeltaF;
        private static double m_TX;
        private static double m_TY;
        private static double m_TZ;

        /// <summary>
        /// a is the semi-major axis, invF the inverse flattening, (B0, L0) the origin in radians.
        /// expand scales the ellipsoid (same flattening) so its surface passes through the point
        /// H0 above the origin. morph changes a and the flattening so that point lies on the new
        /// surface with the same normal (latitude B0). translation keeps the ellipsoid and moves
        /// every point by H0 along the normal at the origin; the caller passes −H0, so the three
        /// all bring the point H0 above the origin to height 0.
        /// </summary>
        public static void Init(double a, double invF, double B0, double L0, double H0, ExpandMethod method)
        {
            m_Method = method;
            m_A = a;
            m_F = invF;
            m_DeltaA = 0;
            m_DeltaF = 0;
            m_TX = 0;
            m_TY = 0;
            m_TZ = 0;

            double e2 = 1 - Math.Pow(1 - 1 / invF, 2);
            double N0 = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            switch (method)
            {
                case ExpandMethod.expand:
                {
                    double p = (N0 + H0) * Math.Cos(B0);
                    double z = (N0 * (1 - e2) + H0) * Math.Sin(B0);
                    m_DeltaA = Math.Sqrt(p * p + z * z / (1 - e2)) - a;
                    break;
                }
                case ExpandMethod.morph:
                {
                    // N' = N0 + H0 and N'(1 − e'²) = N0(1 − e²) + H0 give e'² = N0·e² / (N0 + H0).
                    double e2New = N0 * e2 / (N0 + H0);
                    m_DeltaA = (N0 + H0) * Math.Sqrt(1 - e2New * Math.Pow(Math.Sin(B0), 2)) - a;
                    m_DeltaF = (1 - Math.Sqrt(1 - e2New)) - 1 / invF;
                    break;
                }
                case ExpandMethod.translation:
                {
                    m_TX = H0 * Math.Cos(B0) * Math.Cos(L0);
                    m_TY = H0 * Math.Cos(B0) * Math.Sin(L0);
                    m_TZ = H0 * Math.Sin(B0);
                    break;
                }
            }
        }

        public static double GetDeltaA()
        {
            return m_DeltaA;
        }

        public static double GetDeltaF()
        {
            return m_DeltaF;
        }

        public static double GetDeltaB(double B, double L, double H)
        {
            return Delta(B, L, H)[0];
        }

        public static double GetDeltaL(double B, double L, double H)
        {
            return Delta(B, L, H)[1];
        }

        public static double GetDeltaH(double B, double L, double H)
        {
            return Delta(B, L, H)[2];
        }

        /// <summary>
        /// The point goes to geocentric X, Y, Z on the old ellipsoid, is moved by the translation
        /// and comes back on the new ellipsoid. Returns the changes of B, L (rad) and H (m).
        /// </summary>
        private static double[] Delta(double B, double L, double H)
        {
            double[] d = new double[3];
            if (m_Method == ExpandMethod.unknow)
            {
                return d;
            }
            double X = 0, Y = 0, Z = 0, B1 = 0, L1 = 0, H1 = 0;
            Coord.BlhToXyz(m_A, m_F, B, L, H, ref X, ref Y, ref Z);
            Coord.XyzToBlh(m_A + m_DeltaA, 1 / (1 / m_F + m_DeltaF), X + m_TX, Y + m_TY, Z + m_TZ, ref B1, ref L1, ref H1);
            d[0] = B1 - B;
            // XyzToBlh gives L in (−π, π], so the difference is brought back near 0.
            d[1] = L1 - L - 2 * Math.PI * Math.Round((L1 - L) / (2 * Math.PI));
            d[2] = H1 - H;
            return d;
        }
    }
}
