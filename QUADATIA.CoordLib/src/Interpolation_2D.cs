using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Bicubic interpolation of a plane grid (Model 4, two values per node: north and east shift)
    /// at a plane point. The file has the ZHDBINHead layout.
    /// </summary>
    public class Interpolation_2D
    {
        private double m_East;
        private double m_North;
        private string m_Path;
        private double m_Shift_value_N;
        private double m_Shift_value_E;

        // East comes before north.
        public Interpolation_2D(double east, double north, string path)
        {
            m_East = east;
            m_North = north;
            m_Path = path;
        }

        /// <summary>
        /// Returns 0 on success, -1 if the file is missing or the point lies outside the grid.
        /// </summary>
        public int doInterpolation()
        {
            if (!File.Exists(m_Path))
            {
                return -1;
            }
            double[] values = new double[2];
            int ret;
            using (BinaryReader reader = new BinaryReader(new FileStream(m_Path, FileMode.Open, FileAccess.Read)))
            {
                ret = Interpolation_1D.Interpolate(reader, m_North, m_East, 2, values);
            }
            m_Shift_value_N = values[0];
            m_Shift_value_E = values[1];
            return ret;
        }

        public double getShift_value_N()
        {
            return m_Shift_value_N;
        }

        public double getShift_value_E()
        {
            return m_Shift_value_E;
        }
    }
}
