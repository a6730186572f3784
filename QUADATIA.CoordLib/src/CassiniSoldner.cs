using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Cassini-Soldner projection about (B0, L0), the usual series (EPSG guidance note 7-2). x is
    /// northing and y easting in metres, B and L in radians. Scale factor and false offsets are
    /// applied by Coord.Btox and removed by Coord.XyToBlh, not here.
    /// </summary>
    public class CassiniSoldner
    {
        private double m_B0;
        private double m_L0;
        private double m_a;
        private double m_e2;

        // Note the order: latitude, longitude, inverse flattening, semi-major axis.
        public CassiniSoldner(double B0, double L0, double invF, double a)
        {
            m_B0 = B0;
            m_L0 = L0;
            m_a = a;
            m_e2 = 1 - Math.Pow(1 - 1 / invF, 2);
        }

        public void TransformValue(double B, double L, ref double x, ref double y)
        {
            double A = (L - m_L0) * Math.Cos(B);
            double T = Math.Pow(Math.Tan(B), 2);
            double C = m_e2 * Math.Pow(Math.Cos(B), 2) / (1 - m_e2);
            double N = m_a / Math.Sqrt(1 - m_e2 * Math.Pow(Math.Sin(B), 2));

            x = Meridian(B) - Meridian(m_B0) + N * Math.Tan(B) * (A * A / 2 + (5 - T + 6 * C) * Math.Pow(A, 4) / 24);
            y = N * (A - T * Math.Pow(A, 3) / 6 - (8 - T + 8 * C) * T * Math.Pow(A, 5) / 120);
        }

        public void ReverseValue(double x, double y, ref double B, ref double L)
        {
            double e2 = m_e2;
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double mu = (Meridian(m_B0) + x) / (m_a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * Math.Pow(e2, 3) / 256));
            // B1 is the footpoint latitude, where the meridian arc equals the northing.
            double B1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu)
                + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * mu);

            double T1 = Math.Pow(Math.Tan(B1), 2);
            double W = 1 - e2 * Math.Pow(Math.Sin(B1), 2);
            double N1 = m_a / Math.Sqrt(W);
            double M1 = m_a * (1 - e2) / Math.Pow(W, 1.5);
            double D = y / N1;

            B = B1 - (N1 * Math.Tan(B1) / M1) * (D * D / 2 - (1 + 3 * T1) * Math.Pow(D, 4) / 24);
            L = m_L0 + (D - T1 * Math.Pow(D, 3) / 3 + (1 + 3 * T1) * T1 * Math.Pow(D, 5) / 15) / Math.Cos(B1);
        }

        // Meridian arc length from the equator to latitude B.
        private double Meridian(double B)
        {
            double e2 = m_e2;
            return m_a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * Math.Pow(e2, 3) / 256) * B
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * Math.Pow(e2, 3) / 1024) * Math.Sin(2 * B)
                + (15 * e2 * e2 / 256 + 45 * Math.Pow(e2, 3) / 1024) * Math.Sin(4 * B)
                - (35 * Math.Pow(e2, 3) / 3072) * Math.Sin(6 * B));
        }
    }
}
