/*
 * Computes grid-based corrections read from a binary grid file described by a ZHDBINHead: a single
 * height value in GridFixHeight and a north/east pair in GridFixXY. Both check the input and the
 * grid extent, then dispatch on head.Model to bilinear (1), 3x3 second-order difference (2) or
 * local bicubic-spline (3) interpolation, or hand model 4 to Interpolation_1D or Interpolation_2D.
 * The r argument (1 height, 2 plane) and x argument (1 north, 2 east) are passed straight to
 * head.GetValueAt to pick which stored value is read at each node. Each interpolation method opens
 * head.FilePath itself, so that file must be readable on every call.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 本文件中提供的是格网修正相关的类，包括
    /// 高程格网修正类和高斯平面格网修正类
    /// </summary>
    public class Grid
    {
        #region 大地坐标系高程格网修正量（包括与向高程修正）
        /// <summary>
        /// 大地坐标系的格网高程修正（包括与向高程修正）(大地->大地)
        /// </summary>
        /// <param name="head"></param>
        /// <param name="dB"></param>
        /// <param name="dL"></param>
        /// <returns></returns>
        public static double GridFixHeight(ZHDBINHead head, double dB, double dL)
        {
            // Stays 0 when either coordinate is NaN, when the point is outside the grid, when the
            // model is not 1 to 4, and when model 4 interpolation returns a non-zero code, so
            // callers get 0 rather than an error in those cases.
            double dRet = 0;
            if (!double.IsNaN(dB) && !double.IsNaN(dL))
            {
                //相位中心修正
                if (head.Model == 4)
                {
                    int ret = 0;
                    // Model 4 gets degrees converted from the radian inputs and skips both the
                    // extent check and the 360° longitude wrap applied to the other models.
                    Interpolation_1D polation = new Interpolation_1D(dB / Math.PI * 180, dL / Math.PI * 180, head.FilePath);
                    // When the header already holds the file bytes in buffer, they are copied into
                    // a MemoryStream and given to the interpolator as memfs; otherwise only
                    // FilePath is supplied.
                    if (head.buffer != null && head.buffer.Length > 0)
                    {
                        MemoryStream ms = new MemoryStream();
                        ms.Write(head.buffer, 0, head.buffer.Length);
                        polation.memfs = new BinaryReader(ms);
                    }
                    ret = polation.doInterpolation();
                    // A return code of 0 means success; any other code leaves the result at 0.
                    if (ret == 0)
                        dRet = polation.getShift_value1();
                    return dRet;
                }

                double fA = dB * 180 / Math.PI;
                double fL = dL * 180 / Math.PI;
                // Longitudes are moved into 0..360, e.g. -10° becomes 350°, before comparison with
                // GLOMN/GLOMX, so the grid extent must be given in that range.
                if (fL < 0)
                    fL += 360;
                // Points outside the grid rectangle get a zero correction rather than an
                // extrapolated one.
                if (fA > head.GLAMX || fA < head.GLAMN || fL > head.GLOMX || fL < head.GLOMN)
                    return 0;
                switch (head.Model)
                {
                    case 1:
                        dRet = Bilinear(head, fA, fL, 1, 1);
                        break;
                    case 2:
                        dRet = QuadraticPoly(head, fA, fL, 1, 1);
                        break;
                    case 3:
                        dRet = Local_Poly(head, fA, fL, 1, 1);
                        break;
                    default:
                        break;
                }
            }
            return dRet;
        }
        #endregion 大地坐标系高程格网修正

        #region 平面格网修正量

        /// <summary>
        /// 大地坐标系的格网平面修正(大地->大地)
        /// </summary>
        /// <param name="head"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="dEast"></param>
        /// <param name="dNorth"></param>
        /// <returns></returns>
        public static double GridFixXY(ZHDBINHead head,
                                            double X, double Y, ref double dEast, ref double dNorth)
        {
            double dRet;
            // Return code: -1 for NaN input, points outside the grid or a failed model-4
            // interpolation; 0 otherwise, even for an unrecognised model, in which case dEast and
            // dNorth keep their incoming values.
            if (double.IsNaN(X) || double.IsNaN(Y))
                return -1;
            if (head.Model == 4)
            {
                int ret = 0;
                // Unlike GridFixHeight, X and Y are used as given with no radian conversion or
                // longitude wrap, and the model-4 constructor receives Y before X.
                Interpolation_2D polation = new Interpolation_2D(Y, X, head.FilePath); //先东后北
                ret = polation.doInterpolation();
                if (ret == 0)
                {
                    dNorth = polation.getShift_value_N();//北向分量
                    dEast = polation.getShift_value_E();//东向分量
                    return 0;
                }
                else
                    return -1;
            }
            // X is compared with the latitude bounds and Y with the longitude bounds, so X is the
            // north-type coordinate and Y the east-type one.
            if (X > head.GLAMX || X < head.GLAMN || Y > head.GLOMX || Y < head.GLOMN)
                return -1;
            switch (head.Model)
            {
                case 1:
                    // Each component is interpolated separately with r = 2; x = 1 reads the north
                    // value and x = 2 the east value at the same grid nodes.
                    dNorth = Bilinear(head, X, Y, 2, 1);
                    dEast = Bilinear(head, X, Y, 2, 2);
                    break;
                case 2:
                    dNorth = QuadraticPoly(head, X, Y, 2, 1);
                    dEast = QuadraticPoly(head, X, Y, 2, 2);
                    break;
                case 3:
                    dNorth = Local_Poly(head, X, Y, 2, 1);
                    dEast = Local_Poly(head, X, Y, 2, 2);
                    break;
            }

            dRet = 0.0;
            return dRet;
        }

        #endregion 平面格网修正

        #region 高程格网修正（基于大地坐标系的）

        /// <summary>
        /// 双线性插值法
        /// </summary>
        /// <param name="head">文件头</param>
        /// <param name="fB">纬度(度)或北坐标</param>
        /// <param name="fL">经度(度)或东坐标</param>
        /// <param name="r">类型 1：高程，2：平面</param>
        /// <param name="x">1北，2东</param>
        /// <returns></returns>
        static private float Bilinear(ZHDBINHead head, double fB, double fL, int r, int x)
        {
            float fRet = 0f;
            //算点所在的左下角的行列号
            int r1 = (int)((fB - head.GLAMN) / head.DLA + 0.5);
            int c1 = (int)((fL - head.GLOMN) / head.DLO + 0.5);
            // Rounding picks the nearest node, then the checks below step back to the lower-left
            // one. Example with GLAMN = 20, DLA = 0.5, fB = 21.3: 1.3 / 0.5 + 0.5 = 3.1 gives r1 =
            // 3 and minlat = 21.5, which is above fB, so r1 drops to 2 and the cell spans 21.0 to
            // 21.5.
            double minlat = head.GLAMN + r1 * head.DLA;
            double minlon = head.GLOMN + c1 * head.DLO;

            //判断这个点是否是格网点上的点，如果不是，则将行列号减1
            if (fB - minlat < 0)
                r1 -= 1;
            if (fL - minlon < 0)
                c1 -= 1;

            //判断当前的网格是否格网的边缘上的网格，如果是则将行列号再减1
            if (r1 == head.NLA - 1)
                r1 -= 1;
            // A point on the last row or column would otherwise need node r1 + 1 or c1 + 1 beyond
            // the grid, so the cell one step back is used and the point lies on its far edge.
            if (c1 == head.NLO - 1)
                c1 -= 1;

            float A1 = 0, A2 = 0, A3 = 0, A4 = 0;
            // A new FileStream is opened per call; A1 is the lower-left node, A2 one column east,
            // A3 one row north and A4 the diagonal node.
            using (FileStream fs = new FileStream(head.FilePath, FileMode.Open, FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(fs);
                A1 = head.GetValueAt(reader, r1, c1, r, x);
                A2 = head.GetValueAt(reader, r1, c1 + 1, r, x);
                A3 = head.GetValueAt(reader, r1 + 1, c1, r, x);
                A4 = head.GetValueAt(reader, r1 + 1, c1 + 1, r, x);
            }

            // u and m are offsets from the lower-left node; the formula gives A1 at u = m = 0, A2
            // at m = DLO, A3 at u = DLA, and at u = DLA, m = DLO it reduces to A1 + (A2 - A1) +
            // (A3 - A1) + (A1 - A2 - A3 + A4) = A4.
            double u = fB - (head.GLAMN + r1 * head.DLA);
            double m = fL - (head.GLOMN + c1 * head.DLO);
            fRet = (float)(A1 + ((A2 - A1) * m / head.DLO) + ((A3 - A1) * u / head.DLA) + ((A1 - A2 - A3 + A4) * u * m / (head.DLA * head.DLO)));
            return fRet;
        }
        #endregion 高程格网修正（基于大地坐标系的）

        #region 专用于平面格网修正（基于大地坐标系的）

        /// <summary>
        /// 二次曲面法
        /// </summary>
        /// <param name="head">文件头</param>
        /// <param name="fB">纬度(度)或北坐标</param>
        /// <param name="fL">经度(度)或东坐标</param>
        /// <param name="r">类型 1：高程，2：平面</param>
        /// <param name="x">1北，2东</param>
        /// <returns></returns>
        static private float QuadraticPoly(ZHDBINHead head, double fB, double fL, int r, int x)
        {
            float fRet = 0f;
            int r1 = (int)((fB - head.GLAMN) / head.DLA + 0.5);
            int c1 = (int)((fL - head.GLOMN) / head.DLO + 0.5);
            double minlat = head.GLAMN + r1 * head.DLA;
            double minlon = head.GLOMN + c1 * head.DLO;

            // r1 and c1 are the nearest node; moving it off the first and last row and column
            // keeps the 3x3 window r1-1..r1+1, c1-1..c1+1 inside the grid.
            if (r1 == 0)
                ++r1;
            if (r1 == head.NLA - 1)
                --r1;
            if (c1 == 0)
                ++c1;
            if (c1 == head.NLO - 1)
                --c1;
            float A1 = 0, A2 = 0, A3 = 0, A4 = 0, A5 = 0, A6 = 0, A7 = 0, A8 = 0, A9 = 0;
            using (FileStream fs = new FileStream(head.FilePath, FileMode.Open, FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(fs);
                // A1..A9 are read row by row from the south-west corner: A1-A3 row r1-1, A4-A6 row
                // r1, A7-A9 row r1+1, each row west to east.
                A1 = head.GetValueAt(reader, r1 - 1, c1 - 1, r, x);
                A2 = head.GetValueAt(reader, r1 - 1, c1, r, x);
                A3 = head.GetValueAt(reader, r1 - 1, c1 + 1, r, x);
                A4 = head.GetValueAt(reader, r1, c1 - 1, r, x);
                A5 = head.GetValueAt(reader, r1, c1, r, x);
                A6 = head.GetValueAt(reader, r1, c1 + 1, r, x);
                A7 = head.GetValueAt(reader, r1 + 1, c1 - 1, r, x);
                A8 = head.GetValueAt(reader, r1 + 1, c1, r, x);
                A9 = head.GetValueAt(reader, r1 + 1, c1 + 1, r, x);
            }
            // m and u are measured in grid spacings from the window's first column and row, so
            // they lie between 0 and 2; a point exactly on node c1 gives m = 1.
            double m = (fL - (head.GLOMN + (c1 - 1) * head.DLO)) / head.DLO;
            double u = (fB - (head.GLAMN + (r1 - 1) * head.DLA)) / head.DLA;

            // Each row is first interpolated along longitude, then the three row results are
            // interpolated along latitude with the same formula.
            float T1 = W(m, A1, A2, A3);
            float T2 = W(m, A4, A5, A6);
            float T3 = W(m, A7, A8, A9);
            fRet = W(u, T1, T2, T3);

            return (float)(fRet);
        }

        /// <summary>
        /// 一种局部多项式拟合法（边点不用拟合，可精确到0.1mm）
        /// </summary>
        /// <param name="head">文件头</param>
        /// <param name="fB">纬度(度)或北坐标</param>
        /// <param name="fL">经度(度)或东坐标</param>
        /// <param name="r">类型 1：高程，2：平面</param>
        /// <param name="x">1北，2东</param>
        /// <returns></returns>
        static private float Local_Poly(ZHDBINHead head, double fB, double fL, int r, int x)
        {
            float fRet = 0f;

            int i, j;
            int R1 = (int)((fB - head.GLAMN) / head.DLA + 0.5); //点左下角的相对行列号
            int C1 = (int)((fL - head.GLOMN) / head.DLO + 0.5);
            double dLatDMS = head.GLAMN + R1 * head.DLA;
            double dLonDMS = head.GLOMN + C1 * head.DLO;
            bool bCalc = true;

            //初始化为起点(起点的计算：1、如果点在边上则计算到该边的线性插值作为修正值，否则起点为左下角网格，0,0)
            int startr = R1;
            int startc = C1;

            // The two-step nudges keep the centre at least two nodes from each edge so the 5x5
            // window startr-2..startr+2 fits; e.g. with NLA = 10 a start row of 0 becomes 2, and 9
            // becomes 7 (9 to 8, then 8 to 7).
            if (startr == 0)
                ++startr;
            if (startr == 1)
                ++startr;
            if (startr == head.NLA - 1)
                --startr;
            if (startr == head.NLA - 2)
                --startr;

            if (startc == 0)
                ++startc;
            if (startc == 1)
                ++startc;
            if (startc == head.NLO - 1)
                --startc;
            if (startc == head.NLO - 2)
                --startc;
            using (FileStream fs = new FileStream(head.FilePath, FileMode.Open, FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(fs);
                float ff = 0;
                // Any node in the 5x5 window equal to 999 within 1e-3 clears bCalc; the break ends
                // only the current row, but bCalc is never set back, so the full fit runs only
                // when all 25 nodes differ from 999.
                for (i = 1; i < 6; ++i)
                {
                    for (j = 1; j < 6; ++j)
                    {
                        ff = head.GetValueAt(reader, startr + i - 3, startc + j - 3, r, x);
                        if (Math.Abs(ff - 999) < 1e-3)
                        {
                            bCalc = false;
                            break;//跳出
                        }
                    }
                }

                if (bCalc)
                {
                    #region 一般情况下

                    // Arrays are 1-based to match the spline helpers; index 0 stays at zero and is
                    // never used as a knot.
                    float[] plon = new float[6];
                    float[] plat = new float[6];
                    int nRows = 5;
                    int nCols = 5;
                    float[,] pz_val = new float[6, 6];

                    float[,] G = new float[6, 6];
                    // plat and plon hold the latitudes and longitudes of the window's rows and
                    // columns, ascending when DLA and DLO are positive, which the bisection in
                    // SplineValue relies on.
                    for (i = 1; i < 6; i++)
                    {
                        //转了以后的经度
                        plon[i] = (float)(head.GLOMN + (startc + i - 3) * head.DLO);
                        //转了以后的纬度
                        plat[i] = (float)(head.GLAMN + (startr + i - 3) * head.DLA);
                    }

                    for (i = 1; i < 6; i++)
                    {
                        for (j = 1; j < 6; j++)
                        {
                            ff = head.GetValueAt(reader, startr + i - 3, startc + j - 3, r, x);
                            pz_val[i, j] = ff;
                        }
                    }

                    // G receives, for each of the five rows, natural-spline second derivatives
                    // along longitude; SplineGridValue then evaluates each row at fL and fits a
                    // second spline across the rows at fB.
                    SplineRowDerivatives(plat, plon, pz_val, nRows, nCols, ref G);

                    // 根据G矩阵插值求改正值z

                    SplineGridValue(plat, plon, pz_val, G, nRows, nCols, (float)fB, (float)fL, ref fRet);
                    #endregion 一般情况下
                }
                else
                {
                    #region 边界线上或边界附近的点

                    // 重新设置格网底部左边格代字位置（即下界）
                    startr = R1;
                    // Fallback uses a 3x3 window around the nearest node, pulled in by only one
                    // node from each edge.
                    startc = C1;
                    if (startr == 0)
                        ++startr;
                    if (startr == head.NLA - 1)
                        --startr;
                    if (startc == 0)
                        ++startc;
                    if (startc == head.NLO - 1)
                        --startc;

                    // 在未知点附近搜索有效点
                    bCalc = false; // 置有效点查找标志为假
                    ff = 0;

                    // Here bCalc turns true if the 3x3 window holds a 999 node; if it does not,
                    // the search below is skipped and the spline is fitted on this window
                    // directly.
                    for (i = 1; i < 4; ++i)
                    {
                        for (j = 1; j < 4; ++j)
                        {
                            ff = head.GetValueAt(reader, startr + i - 2, startc + j - 2, r, x);
                            if (Math.Abs(ff - 999) < 1e-3)
                            {
                                bCalc = true;
                                break;//跳出
                            }
                        }
                    }

                    if (bCalc)
                    {
                        // 查找有效点
                        bCalc = false;
                        // A centre node value near 0 makes the method return 999 at once.
                        ff = head.GetValueAt(reader, startr, startc, r, x);
                        if (Math.Abs(ff) < 1e-3) // 确定起始点
                        {
                            fRet = 999;
                            return fRet;
                        }
                        else
                        {
                            // 找出未知点附近的有效格网点放入网格数组
                            int[] gridlat = new int[9];
                            int[] gridlon = new int[9];
                            int idx = 0;
                            int m, n, ii, jj, t, col;
                            double deltalat, deltalon, temp_d;

                            ff = 0;
                            // Each of the nine nodes (m, n) around the centre is a candidate only
                            // if its own 3x3 neighbourhood lies entirely inside the grid and holds
                            // no 999 node, so a spline window centred on it can be read.
                            for (i = 1; i < 4; i++)
                            {
                                for (j = 1; j < 4; j++)
                                {
                                    m = startr + i - 2;
                                    n = startc + j - 2;
                                    bCalc = false;
                                    for (ii = 1; ii < 4; ++ii)
                                    {
                                        for (jj = 1; jj < 4; ++jj)
                                        {
                                            t = m + ii - 2;
                                            col = n + jj - 2;
                                            if (t < 0 || t > head.NLA - 1 || col < 0 || col > head.NLO - 1)
                                            {
                                                bCalc = true;
                                                break;
                                            }
                                            ff = head.GetValueAt(reader, t, col, r, x);
                                            if (Math.Abs(ff - 999) < 1e-3)
                                            {
                                                bCalc = true;
                                                break;//跳出
                                            }
                                        }
                                        if (bCalc) break;
                                    }

                                    if (!bCalc)
                                    {
                                        deltalat = head.GLAMN + m * head.DLA;//纬度
                                        deltalon = head.GLOMN + n * head.DLO;//经度
                                        // Candidates must also lie within one grid spacing of the
                                        // point in both latitude and longitude.
                                        if ((Math.Abs(fB - deltalat) <= head.DLA) && (Math.Abs(fL - deltalon) <= head.DLO))
                                        {
                                            gridlat[idx] = m;
                                            gridlon[idx] = n;
                                            ++idx;
                                        }
                                    }
                                }
                            }

                            // 找出离未知点最近的有效格网点
                            if (idx > 0)
                            {
                                // The starting threshold DLA² + DLO² is the squared cell diagonal,
                                // the most any kept candidate can reach; the nearest candidate by
                                // squared distance becomes the new window centre, and tt stays 0
                                // if none is strictly closer.
                                temp_d = Math.Pow(head.DLA, 2) + Math.Pow(head.DLO, 2);
                                int tt = 0;
                                for (i = 0; i < idx; i++)
                                {
                                    double x1 = head.GLAMN + gridlat[i] * head.DLA - fB;
                                    double y1 = head.GLOMN + gridlon[i] * head.DLO - fL;
                                    double dist = Math.Pow(x1, 2) + Math.Pow(y1, 2);
                                    if (dist < temp_d)
                                    {
                                        tt = i;
                                        temp_d = dist;
                                    }
                                }
                                startr = gridlat[tt]; //起始格网位置行
                                startc = gridlon[tt]; //起始格网位置列
                            }
                            else
                            {
                                // With no usable candidate, 999 is returned instead of a
                                // correction.
                                fRet = 999;
                                return fRet;
                            }
                        }
                    }

                    // Same two-pass spline as the general case, but on three rows and columns
                    // centred on startr, startc.
                    float[] plon = new float[4];
                    float[] plat = new float[4];
                    int nRows = 3;
                    int nCols = 3;
                    float[,] pz_val = new float[4, 4];

                    float[,] G = new float[4, 4];

                    for (i = 1; i < 4; i++)
                    {
                        //转了以后的经度
                        plon[i] = (float)(head.GLOMN + (startc + i - 2) * head.DLO);
                        //转了以后的纬度
                        plat[i] = (float)(head.GLAMN + (startr + i - 2) * head.DLA);
                    }

                    for (i = 1; i < 4; i++)
                    {
                        for (j = 1; j < 4; j++)
                        {
                            ff = head.GetValueAt(reader, startr + i - 2, startc + j - 2, r, x);
                            pz_val[i, j] = ff;
                        }
                    }

                    SplineRowDerivatives(plat, plon, pz_val, nRows, nCols, ref G);

                    // 根据G矩阵插值求改正值z

                    SplineGridValue(plat, plon, pz_val, G, nRows, nCols, (float)fB, (float)fL, ref fRet);

                    #endregion

                }
            }
            return fRet;
        }
        /// <summary>
        /// 二阶非等距差公式
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        /// <param name="y3"></param>
        /// <returns></returns>
        static float W(double x1, float y1, float y2, float y3)
        {
            // Second-order forward-difference interpolation on three equally spaced values: x1 = 0
            // gives y1, 1 gives y2, 2 gives y1 + 2d1 + (d2 - d1) = y3; e.g. y = 1, 2, 5 at x1 =
            // 0.5 gives 1 + 0.5 - 0.25 = 1.25.
            double d1 = (y2 - y1);
            double d2 = (y3 - y2);
            double d = d2 - d1;
            return (float)(y1 + x1 * d1 + 0.5 * x1 * (x1 - 1) * d);
        }

        /// <summary>
        /// Solves the tridiagonal system for cubic-spline second derivatives y2[1..n] at knots
        /// x[1..n], which must be distinct and ascending. A boundary slope above 0.99e30 gives a
        /// natural end with zero second derivative; otherwise yp1 or ypn fixes the first derivative
        /// there. The first loop is the forward elimination storing factors in y2 and U, the last
        /// loop the back substitution.
        /// </summary>
        static void SplineSecondDerivatives(float[] x, float[] y, int n, double yp1, double ypn, float[] y2)
        {
            int i, k;
            float p, qn, sig, un;
            float[] U = new float[n];
            if (yp1 > 0.99e30)
                y2[1] = U[1] = 0;
            else
            {
                y2[1] = (float)-0.5;
                U[1] = (float)((3.0 / (x[2] - x[1])) * ((y[2] - y[1]) / (x[2] - x[1]) - yp1));
            }
            for (i = 2; i <= n - 1; i++)
            {
                sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
                p = (float)(sig * y2[i - 1] + 2.0);
                y2[i] = (float)((sig - 1.0) / p);
                U[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
                U[i] = (float)((6.0 * U[i] / (x[i + 1] - x[i - 1]) - sig * U[i - 1]) / p);
            }

            if (ypn > 0.99e30)
                qn = un = 0;
            else
            {
                qn = (float)0.5;
                un = (float)((3.0 / (x[n] - x[n - 1])) * (ypn - (y[n] - y[n - 1]) / (x[n] - x[n - 1])));
            }
            // With qn = un = 0, y2[n] is 0; the back substitution then fills y2[n-1] down to
            // y2[1].
            y2[n] = (float)((un - qn * U[n - 1]) / (qn * y2[n - 1] + 1.0));
            for (k = n - 1; k >= 1; k--)
                y2[k] = y2[k] * y2[k + 1] + U[k];
        }

        /// <summary>
        /// Evaluates the cubic spline with knots xa[1..n], values ya and second derivatives y2a at
        /// x; points beyond the ends use the first or last interval and are extrapolated.
        /// </summary>
        static void SplineValue(float[] xa, float[] ya, float[] y2a, int n,
            float x, ref float y)
        {
            int klo, khi, k;
            float h, b, a;
            klo = 1;
            khi = n;
            // Bisection narrows klo, khi to adjacent knots around x; e.g. n = 5 with x between
            // xa[3] and xa[4]: k = 3 sets klo = 3, then k = 4 sets khi = 4.
            while (khi - klo > 1)
            {
                k = (khi + klo) >> 1;
                if (xa[k] > x)
                    khi = k;
                else
                    klo = k;
            } //finished search
            h = xa[khi] - xa[klo];
            a = (xa[khi] - x) / h;
            b = (x - xa[klo]) / h;
            // a and b are linear weights with a + b = 1; the cubic terms vanish at both knots, so
            // the result equals ya[klo] at xa[klo] and ya[khi] at xa[khi].
            y = (float)(a * ya[klo] + b * ya[khi] + ((a * a * a - a) * y2a[klo] +
                (b * b * b - b) * y2a[khi]) * (h * h) / 6.0);
        }

        /// <summary>
        /// For each row i in 1..nRows, fills G[i, *] with second derivatives along plon. The row is
        /// copied up to nRows while the spline uses nCols points, so nRows must equal nCols, as it
        /// does in both callers.
        /// </summary>
        static void SplineRowDerivatives(float[] plat, float[] plon, float[,] pz_val,
            int nRows, int nCols, ref float[,] G)
        {
            int i;
            float[] rowZ = new float[nRows + 1];
            float[] rowG = new float[nRows + 1];
            for (i = 1; i <= nRows; i++)
            {
                int m;
                for (m = 0; m <= nRows; m++)
                {
                    // Index 0 is copied as well, but the spline reads only entries 1..nCols.
                    rowZ[m] = pz_val[i, m];
                    rowG[m] = G[i, m];
                }
                // Both end slopes are 1e30, above the 0.99e30 threshold, so each row gets a
                // natural spline with zero second derivative at its ends.
                SplineSecondDerivatives(plon, rowZ, nCols, 1e30, 1e30, rowG);
                for (m = 0; m <= nRows; m++)
                {
                    G[i, m] = rowG[m];
                }
            }
        }

        /// <summary>
        /// Evaluates each row spline at olon into colZ[1..nRows]. It then fits a natural spline to
        /// those values along plat, with second derivatives in colG, and evaluates it at olat into
        /// z.
        /// </summary>
        static void SplineGridValue(float[] plat, float[] plon, float[,] pz_val, float[,] G,
            int nRows, int nCols, float olat, float olon, ref float z)
        {
            int i;
            float[] colG = new float[nRows + 1];
            float[] colZ = new float[nRows + 1];
            float[] rowG = new float[nRows + 1];
            float[] rowZ = new float[nRows + 1];
            for (i = 1; i <= nRows; i++)
            {
                int m;
                for (m = 0; m <= nRows; m++)
                {
                    rowZ[m] = pz_val[i, m];
                    rowG[m] = G[i, m];
                }
                SplineValue(plon, rowZ, rowG, nCols, olon, ref colZ[i]);
                for (m = 0; m <= nRows; m++)
                {
                    pz_val[i, m] = rowZ[m];
                    G[i, m] = rowG[m];
                }
            }
            // plat must ascend like plon; the 1e30 ends again give a natural spline, now across
            // the rows.
            SplineSecondDerivatives(plat, colZ, nRows, 1e30, 1e30, colG);
            SplineValue(plat, colZ, colG, nRows, olat, ref z);
        }

        #endregion 专用于平面格网修正（基于大地坐标系的）
    }
}
