/*
 * Computes grid-based corrections from a ZHDBIN grid file: a height-anomaly shift at a geodetic
 * position given in radians, or north and east plane shifts at an X,Y point. Model 4 hands the
 * work to Interpolation_1D or Interpolation_2D. Models 1–3 first check the point against the
 * header bounds GLAMN/GLAMX and GLOMN/GLOMX, then use bilinear (GM1), 3×3 quadratic (GM2) or
 * bicubic spline (GM3) interpolation. Each interpolator opens head.FilePath again and reads node
 * values through head.GetValueAt. Height calls pass method 1; plane calls pass method 2, with
 * model 1 for north and 2 for east. The spline helpers use 1-based arrays and leave index 0 as
 * padding.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 格网类
    /// </summary>
    public class Grid
    {
        public Grid()
        {

        }
        /// <summary>
        /// 高程异常改正
        /// </summary>
        /// <param name="head">ZHDBIN文件头</param>
        /// <param name="dB">大地维度(弧度)</param>
        /// <param name="dL">大地经度(弧度)</param>
        /// <returns></returns>
        public static double GridFixHeight(ZHDBINHead head, double dB, double dL)
        {
            double ret;
            // A NaN latitude or longitude returns 0.0, which is the same value as a point outside
            // the grid, so the result does not tell a missing correction apart from a zero one.
            if (double.IsNaN(dB))
                return 0.0;
            if (double.IsNaN(dL))
                return 0.0;
            double dH_shift;
            dH_shift = 0.0;

            // Model 4 converts the position to degrees and passes it to Interpolation_1D, latitude
            // first, with the file path. The shift stays 0.0 unless doInterpolation returns 0.
            if (head.Model == 4)
            {
                int r = 0;

                Interpolation_1D _Interpolation_1D = new Interpolation_1D(dB / Math.PI * 180, dL / Math.PI * 180, head.FilePath);
                // When the header holds the grid bytes in buffer, they are copied into a
                // MemoryStream and given to the interpolator as memfs. Otherwise the interpolator
                // has only FilePath.
                if (head.buffer != null && head.buffer.Length > 0)
                {
                    MemoryStream memory = new MemoryStream();
                    memory.Write(head.buffer, 0, head.buffer.Length);
                    _Interpolation_1D.memfs = new BinaryReader(memory);
                }
                r = _Interpolation_1D.doInterpolation();
                if (r == 0)
                {
                    dH_shift = _Interpolation_1D.getShift_value1();
                }
                ret = dH_shift;
            }
            else
            {
                // 弧度换为度
                double dgB, dgL;

                dgB = dB * 180 / Math.PI;
                dgL = dL * 180 / Math.PI;
                // Negative longitudes are moved into 0–360 before the bounds test: -10° becomes
                // 350°, and that value is compared with GLOMN and GLOMX.
                if (dgL < 0)
                    dgL += 360;

                // 超出格网范围
                if (dgB > head.GLAMX || dgB < head.GLAMN
                 || dgL > head.GLOMX || dgL < head.GLOMN)
                {
                    ret = 0.0;
                }
                else
                {

                    // A Model outside 1–3 leaves dH_shift at 0.0.
                    switch (head.Model)
                    {
                        case 1:
                            dH_shift = Grid.GM1(head, dgB, dgL, 1, 1);
                            break;
                        case 2:
                            dH_shift = Grid.GM2(head, dgB, dgL, 1, 1);
                            break;
                        case 3:
                            dH_shift = Grid.GM3(head, dgB, dgL, 1, 1);
                            break;

                    }
                    ret = dH_shift;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns 0.0 with dNorth and dEast filled, or -1.0 for NaN input, a failed model-4
        /// interpolation or a point outside the grid; on -1.0 the ref arguments keep the caller's
        /// values. X is tested against the GLAMN/GLAMX bounds and Y against GLOMN/GLOMX, and
        /// Interpolation_2D receives Y before X.
        /// </summary>
        public static double GridFixXY(ZHDBINHead head, double X, double Y, ref double dEast, ref double dNorth)
        {
            if (double.IsNaN(X))
                return -1.0;
            if (double.IsNaN(Y))
                return -1.0;
            if (head.Model == 4)
            {
                int r = 0;

                Interpolation_2D _Interpolation_2D = new Interpolation_2D(Y, X, head.FilePath);
                r = _Interpolation_2D.doInterpolation();
                if (r == 0)
                {
                    dNorth = _Interpolation_2D.getShift_value_N();
                    dEast = _Interpolation_2D.getShift_value_E();
                    return 0.0;
                }
                else
                {
                    return -1.0;
                }
            }
            else
            {
                // 超出格网范围
                if (X > head.GLAMX || X < head.GLAMN
                 || Y > head.GLOMX || Y < head.GLOMN)
                {
                    return -1.0;
                }

                // A Model outside 1–4 still returns 0.0 but leaves dNorth and dEast unchanged. The
                // two components are interpolated in separate calls, so the grid file is opened
                // twice per point.
                switch (head.Model)
                {
                    case 1:
                        dNorth = Grid.GM1(head, X, Y, 2, 1);
                        dEast = Grid.GM1(head, X, Y, 2, 2);
                        break;
                    case 2:
                        dNorth = Grid.GM2(head, X, Y, 2, 1);
                        dEast = Grid.GM2(head, X, Y, 2, 2);
                        break;
                    case 3:
                        dNorth = Grid.GM3(head, X, Y, 2, 1);
                        dEast = Grid.GM3(head, X, Y, 2, 2);
                        break;

                }
                return 0.0;
            }
        }

        /// <summary>
        /// 双线性格网内插格值到某一点上
        /// </summary>
        /// <param name="B">纬度</param>
        /// <param name="L">经度</param>
        /// <returns></returns>
        private static float GM1(ZHDBINHead head, double B, double L, int method, int model)
        {
            // Bilinear interpolation inside the grid cell that contains the point, built from its
            // four corner nodes.
            float temp = 0;
            float xxA1;
            float xxB1;
            float xxC1;
            float xxD1;
            // Rounds to the nearest node. For example, GLAMN 30, DLA 0.5 and B 31.2 give (2.4 +
            // 0.5) = 2.9, so index 2, node 31.0.
            int iNum0 = (int)((B - head.GLAMN) / head.DLA + 0.5);
            int iNum1 = (int)((L - head.GLOMN) / head.DLO + 0.5);
            double B0 = head.GLAMN + iNum0 * head.DLA;
            double L0 = head.GLOMN + iNum1 * head.DLO;
            // Stepping back when the nearest node lies past the point makes iNum0/iNum1 the cell's
            // lower corner. With B 31.4, rounding gives 3 (node 31.5); since 31.4 < 31.5, the
            // index becomes 2.
            if (B - B0 < 0)
                iNum0--;
            if (L - L0 < 0)
                iNum1--;
            // A point on the last row or column uses the cell before it, so iNum0 + 1 and iNum1 +
            // 1 stay below NLA and NLO.
            if (iNum0 == head.NLA - 1)
                iNum0--;
            if (iNum1 == head.NLO - 1)
                iNum1--;
            // The file is opened on every call and closed in finally, even if a read throws.
            FileStream fs = new FileStream(head.FilePath, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader read = new BinaryReader(fs);
                xxA1 = head.GetValueAt(read, iNum0, iNum1, method, model);
                xxB1 = head.GetValueAt(read, iNum0, iNum1 + 1, method, model);
                xxC1 = head.GetValueAt(read, iNum0 + 1, iNum1, method, model);
                xxD1 = head.GetValueAt(read, iNum0 + 1, iNum1 + 1, method, model);
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }

            // pnt_lon is the offset from the corner node along B and pnt_lat the offset along L. A
            // is the corner, B one step in L, C one step in B and D diagonal. Example: A=1, B=2,
            // C=3, D=5 at half steps both ways gives 1 + 0.5 + 1 + 1·0.25 = 2.75, the mean of the
            // four corners.
            double pnt_lon = B - (head.GLAMN + iNum0 * head.DLA);
            double pnt_lat = L - (head.GLOMN + iNum1 * head.DLO);
            temp = (float)(xxA1 + (xxB1 - xxA1) * pnt_lat / head.DLO + (xxC1 - xxA1) * pnt_lon / head.DLA + (xxA1 - xxB1 - xxC1 + xxD1) * pnt_lon * pnt_lat / (head.DLA * head.DLO));
            return temp;

        }

        private static float GM2(ZHDBINHead head, double B, double L, int method, int model)
        {
            float temp = 0;
            float xxA1, xxB1, xxC1,
                 xxD1, xxE1, xxF1,
                 xxG1, xxH1, xxI1;
            // The rounded nearest node is the center of a 3×3 window. A center on the first or
            // last row or column is moved inward by one so that its ±1 neighbours exist.
            int iNum0 = (int)((B - head.GLAMN) / head.DLA + 0.5);
            int iNum1 = (int)((L - head.GLOMN) / head.DLO + 0.5);
            if (iNum0 == 0) iNum0++;
            if (iNum0 == head.NLA - 1) iNum0--;
            if (iNum1 == 0) iNum1++;
            if (iNum1 == head.NLO - 1) iNum1--;
            FileStream fs = new FileStream(head.FilePath, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader read = new BinaryReader(fs);

                xxA1 = head.GetValueAt(read, iNum0 - 1, iNum1 - 1, method, model);
                xxB1 = head.GetValueAt(read, iNum0 - 1, iNum1, method, model);
                xxC1 = head.GetValueAt(read, iNum0 - 1, iNum1 + 1, method, model);
                xxD1 = head.GetValueAt(read, iNum0, iNum1 - 1, method, model);
                xxE1 = head.GetValueAt(read, iNum0, iNum1, method, model);
                xxF1 = head.GetValueAt(read, iNum0, iNum1 + 1, method, model);
                xxG1 = head.GetValueAt(read, iNum0 + 1, iNum1 - 1, method, model);
                xxH1 = head.GetValueAt(read, iNum0 + 1, iNum1, method, model);
                xxI1 = head.GetValueAt(read, iNum0 + 1, iNum1 + 1, method, model);
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }
            // tt and uu measure the point from the window's first node in grid steps, so they run
            // from 0 to 2 with 1 at the center. Each row is interpolated along L, then the three
            // results along B.
            double tt = (L - (head.GLOMN + (iNum1 - 1) * head.DLO)) / head.DLO;
            double uu = (B - (head.GLAMN + (iNum0 - 1) * head.DLA)) / head.DLA;
            float xF1 = Interpolation3x3(tt, xxA1, xxB1, xxC1);
            float xF2 = Interpolation3x3(tt, xxD1, xxE1, xxF1);
            float xF3 = Interpolation3x3(tt, xxG1, xxH1, xxI1);
            temp = Interpolation3x3(uu, xF1, xF2, xF3);
            return temp;

        }

        /// <summary>
        /// 样条曲线
        /// </summary>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="method"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private static float GM3(ZHDBINHead head, double B, double L, int method, int model)
        {
            float temp = 0f;
            int i0, j0;
            int iNum0 = (int)((B - head.GLAMN) / head.DLA + 0.5);
            int iNum1 = (int)((L - head.GLOMN) / head.DLO + 0.5);
            #region //变量定义
            bool ifAllSave = true;
            // Px0/Py0 keep the unadjusted nearest node for the 3×3 fallback below.
            int Px0 = iNum0;
            int Py0 = iNum1;
            float x;
            //5*5个点,25点插值
            #endregion
            FileStream fs = new FileStream(head.FilePath, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader read = new BinaryReader(fs);

                // The center is pushed at least two nodes from each edge so the 5×5 window fits.
                // The tests run in sequence, so index 0 becomes 1 and then 2.
                if (iNum0 == 0) iNum0++;
                if (iNum0 == 1) iNum0++;
                if (iNum0 == head.NLA - 1) iNum0--;
                if (iNum0 == head.NLA - 2) iNum0--;
                if (iNum1 == 0) iNum1++;
                if (iNum1 == 1) iNum1++;
                if (iNum1 == head.NLO - 1) iNum1--;
                if (iNum1 == head.NLO - 2) iNum1--;
                // Any node in the 5×5 window within 0.001 of 999 rules out the 5×5 spline. The
                // first such node stops both loops.
                for (i0 = 1; i0 < 6; i0++)
                {
                    for (j0 = 1; j0 < 6; j0++)
                    {
                        x = head.GetValueAt(read, iNum0 + i0 - 3, iNum1 + j0 - 3, method, model);
                        if (Math.Abs(x - 999) < 0.001)
                        {
                            ifAllSave = false;
                            break;
                        }
                    }
                    if (ifAllSave == false) break;
                }
                if (ifAllSave)
                {
                    // The size-6 arrays hold 1-based nodes 1..5. arX holds the B coordinate of
                    // each row and arY the L coordinate of each column; both increase, as the
                    // bisection in SplineInterpolation requires.
                    float[] arX = new float[6];
                    float[] arY = new float[6];
                    int nDimX = 5;
                    int nDimY = 5;
                    float[,] Fxy = new float[6, 6];
                    float[,] ddFxy = new float[6, 6];
                    for (i0 = 1; i0 < 6; i0++)
                    {
                        arX[i0] = (float)(head.GLAMN + (iNum0 + i0 - 3) * head.DLA);
                        arY[i0] = (float)(head.GLOMN + (iNum1 + i0 - 3) * head.DLO);
                    }

                    for (i0 = 1; i0 < 6; i0++)
                    {
                        for (j0 = 1; j0 < 6; j0++)
                        {
                            x = head.GetValueAt(read, iNum0 + i0 - 3, iNum1 + j0 - 3, method, model);
                            Fxy[i0, j0] = x;
                        }
                    }

                    // Second derivatives along L are computed for every row first.
                    // SplineInterpolation_XY then evaluates each row at L and splines those five
                    // values along B.
                    NaturalCubicSpline_XY(arX, arY, Fxy, nDimX, nDimY, ddFxy);
                    SplineInterpolation_XY(arX, arY, Fxy, ddFxy, nDimX, nDimY, (float)B, (float)L, ref temp);
                }
                else
                {
                    // Fallback: restart from the saved nearest node with a 3×3 window, which only
                    // needs one node of margin from each edge.
                    iNum0 = Px0;
                    iNum1 = Py0;
                    if (iNum0 == 0) iNum0++;
                    if (iNum0 == head.NLA - 1) iNum0--;
                    if (iNum1 == 0) iNum1++;
                    if (iNum1 == head.NLO - 1) iNum1--;

                    // ifAllSave is reused with the opposite meaning here: true means the 3×3
                    // window contains a 999 node.
                    ifAllSave = false;
                    for (i0 = 1; i0 < 4; i0++)
                    {
                        for (j0 = 1; j0 < 4; j0++)
                        {
                            x = head.GetValueAt(read, iNum0 + i0 - 2, iNum1 + j0 - 2, method, model);
                            if (Math.Abs(x - 999) < 0.001)
                            {
                                ifAllSave = true;
                            }
                        }
                    }

                    if (ifAllSave)
                    {
                        ifAllSave = false;
                        // If the window holds a 999 node and the center value is within 0.001 of
                        // zero, the call ends with 999.
                        x = head.GetValueAt(read, iNum0, iNum1, method, model);
                        if (Math.Abs(x) < 0.001)
                        {
                            temp = 999;
                            return temp;
                        }

                        // Collects up to nine neighbours of the center that meet three conditions:
                        // their own 3×3 neighbourhood lies inside the grid, it holds no 999 value,
                        // and the neighbour lies within one grid step of the point in both B and
                        // L.
                        int[] i0New = new int[9];
                        int[] j0New = new int[9];
                        int nSumii0;
                        nSumii0 = 0;
                        for (i0 = 1; i0 < 4; i0++)
                        {
                            for (j0 = 1; j0 < 4; j0++)
                            {
                                int newi0 = iNum0 + i0 - 2;
                                int newj0 = iNum1 + j0 - 2;

                                ifAllSave = false;

                                for (int i1high = 1; i1high < 4; i1high++)
                                {
                                    for (int j1high = 1; j1high < 4; j1high++)
                                    {
                                        int newi1 = newi0 + i1high - 2;
                                        int newj1 = newj0 + j1high - 2;
                                        if (newi1 < 0 || newi1 > head.NLA - 1 || newj1 < 0 || newj1 > head.NLO - 1)
                                        {
                                            ifAllSave = true;
                                            continue;
                                        }
                                        x = head.GetValueAt(read, newi1, newj1, method, model);
                                        if (Math.Abs(x - 999) < 0.001)
                                        {
                                            ifAllSave = true;
                                        }
                                    }
                                }
                                if (ifAllSave == false)
                                {
                                    double h1 = (head.GLAMN + (newi0 * head.DLA));
                                    double l1 = (head.GLOMN + newj0 * head.DLO);

                                    if (Math.Abs(B - h1) <= head.DLA && Math.Abs(L - l1) <= head.DLO)
                                    {
                                        i0New[nSumii0] = newi0;
                                        j0New[nSumii0] = newj0;

                                        nSumii0++;
                                    }
                                }
                            }
                        }

                        if (nSumii0 > 0)
                        {
                            // Chooses the candidate closest to the point by squared degree
                            // distance. min starts at DLA² + DLO², one cell diagonal squared, and
                            // nIndex starts at 0, so the first candidate is kept when none is
                            // strictly closer.
                            double min = Math.Pow(head.DLA, 2) + Math.Pow(head.DLO, 2);
                            int nIndex = 0;

                            for (int i = 0; i < nSumii0; i++)
                            {
                                double h1 = (head.GLAMN + i0New[i] * head.DLA) - B;
                                double l1 = (head.GLOMN + j0New[i] * head.DLO) - L;
                                double dc = Math.Pow(h1, 2) + Math.Pow(l1, 2);
                                if (dc < min)
                                {
                                    nIndex = i;
                                    min = dc;
                                }
                            }
                            iNum0 = i0New[nIndex];
                            iNum1 = j0New[nIndex];

                        }
                        else
                        {
                            // With no usable neighbour, the result is 999.
                            temp = 999;
                            return temp;
                        }
                    }

                    // Same spline as the 5×5 case, on nodes iNum±1 around either the adjusted
                    // nearest node or the chosen neighbour.
                    float[] arX = new float[4];
                    float[] arY = new float[4];
                    int nDimX = 3;
                    int nDimY = 3;

                    float[,] Fxy = new float[4, 4];
                    float[,] ddFxy = new float[4, 4];
                    for (i0 = 1; i0 < 4; i0++)
                    {
                        arX[i0] = (float)(head.GLAMN + (iNum0 + i0 - 2) * head.DLA);
                        arY[i0] = (float)(head.GLOMN + (iNum1 + i0 - 2) * head.DLO);
                    }

                    for (i0 = 1; i0 < 4; i0++)
                    {
                        for (j0 = 1; j0 < 4; j0++)
                        {
                            x = head.GetValueAt(read, iNum0 + i0 - 2, iNum1 + j0 - 2, method, model);
                            Fxy[i0, j0] = x;
                        }
                    }

                    NaturalCubicSpline_XY(arX, arY, Fxy, nDimX, nDimY, ddFxy);
                    SplineInterpolation_XY(arX, arY, Fxy, ddFxy, nDimX, nDimY, (float)B, (float)L, ref temp);


                }
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }
            return temp;

        }

        #region  //内插子过程
        /// <summary>
        /// 平面三点线性内插
        /// </summary>
        /// <param name="u"></param>
        /// <param name="xF1"></param>
        /// <param name="xF2"></param>
        /// <param name="xF3"></param>
        /// <returns></returns>
        private static float Interpolation3x3(double u, float xF1, float xF2, float xF3)
        {
            // Newton forward-difference quadratic through values at u = 0, 1 and 2: xF1 + u·Δ1 +
            // u(u−1)/2·Δ². For example, values 1, 4, 9 at u = 1.5 give 1 + 4.5 + 0.75 = 6.25,
            // which equals 2.5², as the parabola (u+1)² predicts.
            double d31 = xF2 - xF1;
            double d32 = xF3 - xF2;
            double dc2 = d32 - d31;
            float xF = (float)(xF1 + u * d31 + 0.5 * u * (u - 1) * dc2);
            return xF;
        }

        /// <summary>
        /// 求三次样条内插函数的二阶导数值
        /// X[]:插值节点，必须由小到大，间距可以不同
        /// d2FdX2：二阶导数缓存空间
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="nD1PNumb"></param>
        /// <param name="d1LimitVal"></param>
        /// <param name="d2LimitVal"></param>
        /// <param name="d2FdX2"></param>
        private static void NaturalCubicSpline(float[] X, float[] Y, int nD1PNumb, double d1LimitVal, double d2LimitVal, float[] d2FdX2)
        {
            // Solves the tridiagonal system for the spline's second derivatives at 1-based nodes
            // X[1..nD1PNumb]. A limit above 9.9E29 gives a natural end (second derivative 0);
            // otherwise the value is used as the end's first derivative. The forward loop keeps
            // multipliers in d2FdX2 and reduced right-hand sides in u, and the last loop
            // back-substitutes. Both callers pass 1e+30, so both ends are natural.
            int k;
            float p, hnm, hnp;
            float[] u = new float[nD1PNumb];
            if (d1LimitVal > 9.9E29)
                d2FdX2[1] = u[1] = 0.0f;
            else
            {
                d2FdX2[1] = -0.5f;
                u[1] = (float)((3.0 / (X[2] - X[1])) * ((Y[2] - Y[1]) / (X[2] - X[1]) - d1LimitVal));
            }
            for (k = 2; k <= nD1PNumb - 1; k++)
            {

                // hnm is (x_k − x_{k−1})/(x_{k+1} − x_{k−1}), which is 0.5 on equal spacing, so p
                // starts near 2.
                hnm = ((X[k] - X[k - 1])) / ((X[k + 1] - X[k - 1]));
                //求p
                p = (float)(hnm * d2FdX2[k - 1] + 2.0);
                //求d2FdX2数组值
                d2FdX2[k] = (float)((hnm - 1.0) / p);
                //求u数值
                u[k] = (Y[k + 1] - Y[k]) / (X[k + 1] - X[k]) - (Y[k] - Y[k - 1]) / (X[k] - X[k - 1]);
                u[k] = (float)((6.0 * u[k] / (X[k + 1] - X[k - 1]) - hnm * u[k - 1]) / p);
            }
            if (d2LimitVal > 9.9E29)
                hnp = hnm = 0;
            else
            {
                hnp = 0.5f;
                hnm = (float)(3.0 / ((X[nD1PNumb] - X[nD1PNumb - 1])) * (d2LimitVal - (Y[nD1PNumb] - Y[nD1PNumb - 1]) / (X[nD1PNumb] - X[nD1PNumb - 1])));
            }
            d2FdX2[nD1PNumb] = (float)((hnm - hnp * u[nD1PNumb - 1]) / (hnp * d2FdX2[nD1PNumb - 1] + 1.0));
            for (k = nD1PNumb - 1; k >= 1; k--)
            {
                d2FdX2[k] = d2FdX2[k] * d2FdX2[k + 1] + u[k];
            }
        }
        /// <summary>
        /// 三次样条内插
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="nD1PNumb"></param>
        /// <param name="d2FdX2"></param>
        /// <param name="WantX"></param>
        /// <param name="WantY"></param>
        private static void SplineInterpolation(float[] X, float[] Y, float[] d2FdX2, int nD1PNumb, float WantX, ref float WantY)
        {
            // Bisection finds lowBound and highBound, the adjacent nodes that bracket WantX,
            // assuming X increases. A WantX outside X[1]..X[n] falls into the first or last
            // interval, so that interval's cubic is extrapolated.
            int highBound, lowBound;
            float hh, a1, a2;
            lowBound = 1;
            highBound = nD1PNumb;
            while (highBound - lowBound > 1)
            {
                int nInsert = (highBound + lowBound) >> 1;
                if (X[nInsert] > WantX)
                    highBound = nInsert;
                else
                    lowBound = nInsert;

            }
            hh = X[highBound] - X[lowBound];
            // a1 and a2 are linear weights that sum to 1. At the midpoint both are 0.5 and each
            // factor a³−a is −0.375, so the curvature term is −0.375·(d2 low + d2 high)·hh²/6.
            a1 = (X[highBound] - WantX) / hh;
            a2 = (WantX - X[lowBound]) / hh;
            WantY = (float)(a1 * Y[lowBound] + a2 * Y[highBound] +
                     ((a1 * a1 * a1 - a1) * d2FdX2[lowBound] +
                      (a2 * a2 * a2 - a2) * d2FdX2[highBound]) * ((hh) * (hh)) / 6.0);
            return;
        }

        /// <summary>
        /// 求二维三次样条内插的二阶导数矩阵
        /// </summary>
        /// <param name="pArryX"></param>
        /// <param name="pArryY"></param>
        /// <param name="pMatrixFXY"></param>
        /// <param name="nDimX"></param>
        /// <param name="nDimY"></param>
        /// <param name="d2ddFXY"></param>
        private static void NaturalCubicSpline_XY
        (
            float[] pArryX,/*X节点*/
            float[] pArryY,/*Y节点*/
            float[,] pMatrixFXY,/*内插值矩阵F(x,y)*/
            int nDimX,/*X节点数*/
            int nDimY, /*Y节点数*/
            float[,] d2ddFXY /*二阶导数矩阵*/

        )
        {
            /*              
            沿Y向，逐一取固定的xi，求Cy(xi,y)的二阶导数
            */
            int i;/*前置变量*/
            // For each row i (fixed B), copies the row into 1-based temporaries, solves for the
            // second derivatives along the L nodes pArryY and stores them back in d2ddFXY. The
            // inner loops run to nDimX, which equals nDimY for both callers (5 or 3).
            float[] pFYTemp = new float[nDimX + 1];/*存储固定xi时的函数值*/
            float[] pD2DFYTemp = new float[nDimX + 1];/*存储固定xi时的二阶导数*/
            for (i = 1; i <= nDimX; i++)
            {
                for (int j = 0; j <= nDimX; j++)
                {
                    pFYTemp[j] = pMatrixFXY[i, j];
                    pD2DFYTemp[j] = d2ddFXY[i, j];
                }

                NaturalCubicSpline(pArryY, pFYTemp, nDimY, 1e+30, 1e+30, pD2DFYTemp);
                for (int j = 0; j <= nDimX; j++)
                {
                    d2ddFXY[i, j] = pD2DFYTemp[j];
                }
            }
        }

        /// <summary>
        /// 三次样条内插(二维)
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="pMatrixFXY"></param>
        /// <param name="d2dPMatrixFXY"></param>
        /// <param name="nDimX"></param>
        /// <param name="nDimY"></param>
        /// <param name="WantX"></param>
        /// <param name="WantY"></param>
        /// <param name="WantZ"></param>
        private static void SplineInterpolation_XY(float[] X, float[] Y,
                         float[,] pMatrixFXY,
                         float[,] d2dPMatrixFXY,
                         int nDimX, int nDimY,
                         float WantX, float WantY,
                         ref float WantZ)
        {
            /* 
            1.沿Y向对每个xi内插出Cy(xi,WantY)
            2.再沿X向由Cy(xi,WantY)内插出WantZ
            */
            int i;
            // Each row is evaluated at WantY, using that row's stored derivatives, to give
            // FXTemp[i]. Those values are then splined along X with natural ends and evaluated at
            // WantX. The copy back into the matrices writes the same values that were read.
            float[] d2DXTemp = new float[nDimX + 1];
            float[] FXTemp = new float[nDimX + 1];
            float[] TempXY = new float[nDimX + 1];
            float[] d2DTemXY = new float[nDimX + 1];

            for (i = 1; i <= nDimX; i++)
            {
                for (int j = 0; j <= nDimX; j++)
                {
                    TempXY[j] = pMatrixFXY[i, j];
                    d2DTemXY[j] = d2dPMatrixFXY[i, j];
                }
                SplineInterpolation(Y, TempXY, d2DTemXY, nDimY, WantY, ref FXTemp[i]);

                for (int j = 0; j <= nDimX; j++)
                {
                    pMatrixFXY[i, j] = TempXY[j];
                    d2dPMatrixFXY[i, j] = d2DTemXY[j];
                }
            }
            NaturalCubicSpline(X, FXTemp, nDimX, 1e+30, 1e+30, d2DXTemp);
            SplineInterpolation(X, FXTemp, d2DXTemp, nDimX, WantX, ref WantZ);

        }
        #endregion
    }
}
