using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Bicubic interpolation of a one-value grid (height, B or L grid, Model 4) at a latitude and
    /// longitude in degrees. The file has the ZHDBINHead layout.
    /// </summary>
    public class Interpolation_1D
    {
        private double m_Lat;
        private double m_Lon;
        private string m_Path;
        private double m_Shift_value1;
        // An in-memory copy of the file; when set it is read instead of the path.
        public BinaryReader memfs;

        public Interpolation_1D(double lat, double lon, string path)
        {
            m_Lat = lat;
            // The grid's longitudes run 0..360, as in Grid.GridFixHeight.
            m_Lon = lon < 0 ? lon + 360 : lon;
            m_Path = path;
        }

        /// <summary>
        /// Returns 0 on success, -1 if the file is missing or the point lies outside the grid.
        /// </summary>
        public int doInterpolation()
        {
            double[] values = new double[1];
            int ret;
            if (memfs != null)
            {
                ret = Interpolate(memfs, m_Lat, m_Lon, 1, values);
            }
            else
            {
                if (!File.Exists(m_Path))
                {
                    return -1;
                }
                using (BinaryReader reader = new BinaryReader(new FileStream(m_Path, FileMode.Open, FileAccess.Read)))
                {
                    ret = Interpolate(reader, m_Lat, m_Lon, 1, values);
                }
            }
            m_Shift_value1 = values[0];
            return ret;
        }

        public double getShift_value1()
        {
            return m_Shift_value1;
        }

        /// <summary>
        /// Reads the header and the 4x4 nodes around the cell holding (fB, fL), row by row, and
        /// interpolates each of the r values per node with BSplineInterpolation into values.
        /// Nodes past the grid's edge repeat the edge node. Returns -1 outside the grid.
        /// </summary>
        internal static int Interpolate(BinaryReader reader, double fB, double fL, int r, double[] values)
        {
            ZHDBINHead head = new ZHDBINHead();
            ZHDBINHead.ReadHead(reader, ref head);
            if (fB < head.GLAMN || fB > head.GLAMX || fL < head.GLOMN || fL > head.GLOMX)
            {
                return -1;
            }
            // The cell's lower-left node; a point on the last row or column uses the cell before it.
            int row = Math.Min((int)((fB - head.GLAMN) / head.DLA), head.NLA - 2);
            int col = Math.Min((int)((fL - head.GLOMN) / head.DLO), head.NLO - 2);
            // t along the rows and u along the columns, 0..1 inside the cell.
            double t = (fB - head.GLAMN) / head.DLA - row;
            double u = (fL - head.GLOMN) / head.DLO - col;

            // ff holds the monomials u^j·t^i in the order of the coefficients doBSInterpolation
            // leaves in az.
            double[] ff = new double[17];
            int i, j;
            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    ff[i * 4 + j + 1] = Math.Pow(u, j) * Math.Pow(t, i);
                }
            }
            for (int x = 1; x <= r; x++)
            {
                double[] az = new double[17];
                for (i = 0; i < 4; i++)
                {
                    for (j = 0; j < 4; j++)
                    {
                        int m = Math.Min(Math.Max(row + i - 1, 0), head.NLA - 1);
                        int n = Math.Min(Math.Max(col + j - 1, 0), head.NLO - 1);
                        az[i * 4 + j + 1] = head.GetValueAt(reader, m, n, r, x);
                    }
                }
                BSplineInterpolation bs = new BSplineInterpolation();
                bs.doBSInterpolation(ff, az);
                values[x - 1] = bs.getShift_value();
            }
            return 0;
        }
    }
}
