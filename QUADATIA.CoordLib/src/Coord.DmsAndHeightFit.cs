/*
 * Converts angles between radians and text in several degree, minute and second layouts, and fits
 * and evaluates height-correction surfaces from control points. DMSParser and Radian2DMS do the
 * parsing and formatting, and GetRadian and RadianStrOut only forward to them. GetHFixPar picks
 * one of three fitters by the HFixEnum value; each fitter iterates weighted least squares on the Z
 * − H difference of every point and hands back coefficients, residual RMS, unit-weight sigma and a
 * covariance matrix. HFixCalus then takes those coefficients and that matrix to give the
 * correction and its standard error at a point, reading the shared IsEncrypted and processingmode
 * fields. FindRoots is a scan-and-bisect root finder over IsometricLatitudeResidual, and
 * SolveCholesky solves least squares by calling HouseholderDecompose.
 */
using System;
using Algorithm;
namespace QUADATIA.CoordLib
{   
    public partial class Coord
    {        
        /// <summary>
        /// 在区间内逐步搜索并二分求根
        /// eccentricity:椭球第一偏心率；
        /// target:目标值；
        /// start:搜索起点；
        /// end:搜索终点；
        /// step:搜索步长；
        /// tolerance:精度限差；
        /// roots:根;
        /// maxCount:根的最大个数
        /// </summary>
        private static int FindRoots(double eccentricity, double target, double start, double end, double step, double tolerance, double[] roots, int maxCount)
        {
            // Walks from start towards end in steps of step, and bisects any step whose residuals
            // change sign. Found roots go into roots in ascending order, and the count is
            // returned. roots needs room for maxCount values. When maxCount is 0 the loop never
            // runs, so the result is 0 after one residual evaluation.
            int count = 0;
            double lower = start;
            double lowerValue = IsometricLatitudeResidual(eccentricity, target, lower);
            // The bound is end + step/2, so the last bracket can reach past end. For example,
            // start 0, step 0.1 and end 1 still test lower = 1.0 with upper = 1.1.
            while (lower <= (end + step / 2) && count != maxCount)
            {
                int found;   //迭代中三种情况的标识
                // tolerance does two jobs: it is the residual threshold for accepting a point as a
                // root, and below it is also the bracket width at which bisection stops.
                if (Math.Abs(lowerValue) < tolerance) //如果初值满足精度直接为解
                {
                    count = count + 1;
                    roots[count - 1] = lower;
                    // Jumping half a step past a root stops the same root from being reported
                    // again, so a second root closer than step/2 to it is not reported.
                    lower = lower + step / 2.0; //进入下一次迭代
                    lowerValue = IsometricLatitudeResidual(eccentricity, target, lower);
                    continue;
                }
                double upper, upperValue;
                upper = lower + step;
                upperValue = IsometricLatitudeResidual(eccentricity, target, upper);
                if (Math.Abs(upperValue) < tolerance) //如果下一步满足精度直接为解
                {
                    count = count + 1;
                    roots[count - 1] = upper;
                    lower = upper + step / 2.0; //进入下一次迭代
                    lowerValue = IsometricLatitudeResidual(eccentricity, target, lower);
                    continue;
                }
                // Equal signs mean the bracket holds no detectable crossing, so the window slides
                // forward. Two crossings inside one step cancel out and are not seen.
                if (lowerValue * upperValue > 0.0) //同号则将初值往前推进一步重新计算
                {
                    lowerValue = upperValue;
                    lower = upper;
                    continue;
                }
                // Bisection runs until found is set. Each pass halves the bracket [lower, upper],
                // which always keeps the sign change.
                for (found = 0; (found == 0); )
                {
                    // Once the bracket is narrower than tolerance, its midpoint is taken as the
                    // root, and the scan resumes half a step beyond upper.
                    if (Math.Abs(upper - lower) < tolerance) //如果前后两步之差绝对值小于限差，则得近似根
                    {
                        count = count + 1;
                        roots[count - 1] = (upper + lower) / 2.0;
                        lower = upper + step / 2.0;
                        lowerValue = IsometricLatitudeResidual(eccentricity, target, lower);
                        found = 1;
                        break;
                    }
                    double middle, middleValue;
                    middle = (upper + lower) / 2.0;
                    middleValue = IsometricLatitudeResidual(eccentricity, target, middle);
                    // An exact hit at the midpoint ends bisection early. The scan then resumes
                    // half a step after the midpoint rather than after upper.
                    if (Math.Abs(middleValue) < tolerance)
                    {
                        roots[count] = middle;
                        count = count + 1;
                        lower = middle + step / 2.0;
                        lowerValue = IsometricLatitudeResidual(eccentricity, target, lower);
                        found = 1;
                    }
                    else
                    {
                        // A negative product places the sign change in the lower half. For
                        // example, lower 0.3 at −2 and upper 0.4 at +1 give middle 0.35; if that
                        // is −0.5, the product is positive, so lower becomes 0.35.
                        if (lowerValue * middleValue < 0.0)
                        {
                            upper = middle;
                            upperValue = middleValue;
                        }
                        else
                        {
                            lower = middle;
                            lowerValue = middleValue;
                        }
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// 最小二乘
        /// </summary>
        private static int SolveCholesky(double[] matrix, int rows, int cols, double[] rhs, double[] q)
        {
            // Solves min‖A·x − b‖ by QR. matrix is A as rows×cols in row-major order, rhs is b
            // with length rows, and q needs rows×rows slots. On success matrix holds R, q holds Q,
            // and the first cols entries of rhs hold x. A return of 0 means decomposition failed,
            // and rhs is then left as it was.
            int i, j;
            double sum;
            double[] qtb = new double[cols];
            i = HouseholderDecompose(matrix, rows, cols, q);
            if (i == 0)
            {
                return 0;
            }
            else
            {
                // Forms Qᵀb. Once HouseholderDecompose has transposed q, q[j*rows+i] is Q[j,i], so
                // this sum is row i of Qᵀ times b. Only the first cols entries are needed.
                for (i = 0; i <= cols - 1; i++)
                {
                    sum = 0.0;
                    for (j = 0; j <= rows - 1; j++)
                    {
                        sum = sum + q[j * rows + i] * rhs[j];
                    }
                    qtb[i] = sum;
                }
                // Back substitution on the upper-triangular R held in the top cols rows of matrix.
                // With cols = 2: x1 = qtb[1]/R11, then x0 = (qtb[0] − R01·x1)/R00.
                rhs[cols - 1] = qtb[cols - 1] / matrix[cols * cols - 1];
                for (i = cols - 2; i >= 0; i--)
                {
                    sum = 0.0;
                    for (j = i + 1; j <= cols - 1; j++)
                    {
                        sum = sum + matrix[i * cols + j] * rhs[j];
                    }
                    rhs[i] = (qtb[i] - sum) / matrix[i * cols + i];
                }
                return 1;
            }
        }
        /// <summary>
        /// Householder变换QR分解
        /// </summary>
        private static int HouseholderDecompose(double[] matrix, int rows, int cols, double[] q)
        {
            // Factors A = Q·R in place with Householder reflections. One column is zeroed below
            // its diagonal at a time, and each reflection is also applied to the accumulator q.
            // Returns 0 when rows < cols or when a column is numerically zero below its diagonal,
            // and 1 otherwise.
            int i, j, k, pos, steps, index, l;
            double scale, alpha, absValue, temp;
            if (rows < cols) return 0;
            // q starts as the rows×rows identity, so after k steps it holds the product of the
            // first k reflections.
            for (i = 0; i <= rows - 1; i++)
            {
                for (j = 0; j <= rows - 1; j++)
                {
                    pos = i * rows + j;
                    q[pos] = 0.0;
                    if (i == j) q[pos] = 1.0;
                }
            }
            steps = cols;
            // In a square matrix the last column has only its diagonal entry left, so it needs no
            // reflection.
            if (rows == cols) steps = rows - 1;
            for (k = 0; k <= steps - 1; k++)
            {
                // Dividing by the largest magnitude before squaring keeps the sum of squares from
                // overflowing. alpha ends up as the column norm below the diagonal, carrying a
                // chosen sign.
                scale = 0.0;
                pos = k * cols + k;
                for (i = k; i <= rows - 1; i++)
                {
                    absValue = Math.Abs(matrix[i * cols + k]);
                    if (absValue > scale) scale = absValue;
                }
                alpha = 0.0;
                for (i = k; i <= rows - 1; i++)
                {
                    temp = matrix[i * cols + k] / scale;
                    alpha = alpha + temp * temp;
                }
                // alpha takes the opposite sign to the diagonal so that alpha − a_kk does not
                // cancel. For column (3, 4): scale 4, scaled sum 1.5625, and alpha = −4·1.25 = −5.
                if (matrix[pos] > 0.0) scale = -scale;
                alpha = scale * Math.Sqrt(alpha);
                // The test compares against 1.0, so it is an absolute threshold, and a column
                // whose norm is negligible there makes the factorisation fail.
                if (Math.Abs(alpha) + 1.0 == 1.0) return 0;
                // ‖a − alpha·e_k‖² equals 2·alpha·(alpha − a_kk). For the (3, 4) column that is
                // 2·(−5)·(−8) = 80, so scale = √80.
                scale = Math.Sqrt(2.0 * alpha * (alpha - matrix[pos]));
                if (scale + 1.0 != 1.0)
                {
                    // Column k now stores the unit vector v = (a − alpha·e_k)/scale, which defines
                    // the reflection H = I − 2·v·vᵀ. For (3, 4) this gives v = (8, 4)/√80.
                    matrix[pos] = (matrix[pos] - alpha) / scale;
                    for (i = k + 1; i <= rows - 1; i++)
                    {
                        index = i * cols + k;
                        matrix[index] = matrix[index] / scale;
                    }
                    // Applies H to each column of q, that is q ← H·q, accumulating the
                    // reflections.
                    for (j = 0; j <= rows - 1; j++)
                    {
                        temp = 0.0;
                        for (l = k; l <= rows - 1; l++)
                            temp = temp + matrix[l * cols + k] * q[l * rows + j];
                        for (i = k; i <= rows - 1; i++)
                        {
                            index = i * rows + j;
                            q[index] = q[index] - 2.0 * temp * matrix[i * cols + k];
                        }
                    }
                    // Applies the same reflection to the columns to the right. It has to run
                    // before column k is overwritten, because it reads v from there.
                    for (j = k + 1; j <= cols - 1; j++)
                    {
                        temp = 0.0;
                        for (l = k; l <= rows - 1; l++)
                            temp = temp + matrix[l * cols + k] * matrix[l * cols + j];
                        for (i = k; i <= rows - 1; i++)
                        {
                            index = i * cols + j;
                            matrix[index] = matrix[index] - 2.0 * temp * matrix[i * cols + k];
                        }
                    } /*转换*/
                    // After the reflection, column k is alpha·e_k: the diagonal becomes alpha (−5
                    // in the example) and the entries below it become zero.
                    matrix[pos] = alpha;
                    for (i = k + 1; i <= rows - 1; i++) matrix[i * cols + k] = 0.0;
                }
            } /*变换*/
            // The accumulated product is Qᵀ. Transposing it in place leaves Q, which is the layout
            // SolveCholesky indexes.
            for (i = 0; i <= rows - 2; i++)
                for (j = i + 1; j <= rows - 1; j++)
                {
                    index = i * rows + j;
                    pos = j * rows + i;
                    temp = q[index];
                    q[index] = q[pos];
                    q[pos] = temp;
                }
            return 1;
        }        
        /// <summary>
        /// 空库判断,注意未判断类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double MyDoubleParser(string str)
        {
            // Returns 0 for the empty string and for any text double.Parse rejects, which under
            // the current culture includes null through the caught exception. A genuine "0" cannot
            // be told apart from bad input.
            try
            {
                if (str == "")
                    return 0;
                else
                    return double.Parse(str);
            }
            catch
            {
                return 0;
            }
        }
        /*-----------------------------度分秒与计算机内置弧度之间的转换---------------------------------*/
        /// <summary>
        /// 将角度字符串转换为弧度
        /// DMStype 1:十进制度;3:度:分:秒;4:度:分;5:度.分秒;7:度°分′秒″;8:弧度
        /// </summary>
        /// <param name="DMStype"></param>
        /// <param name="strDMS"></param>
        /// <returns></returns>
        public static double DMSParser(int DMStype, string strDMS)
        {
            // direction collects the sign. A leading "-" and a trailing S/W each flip it, so
            // "-30S" ends up positive.
            int direction = 1;
            double d,m,s; 
            string[] strarry;
            // An empty string yields an empty lastChar. Every branch then fails to parse and
            // returns 0.0.
            string lastChar = strDMS.Length > 0 ? strDMS.Substring(strDMS.Length - 1) : "";
            // The sign is checked before the suffix is stripped, because afterwards the string no
            // longer starts or ends with these markers.
            if (strDMS.StartsWith("-", StringComparison.Ordinal))
            {
                direction = -direction;
            }
            if (lastChar=="S"||lastChar=="s"||lastChar=="W"||lastChar=="w")
            {
                direction = -direction;
            }
            if (lastChar == "S" || lastChar == "N" || lastChar == "W" || lastChar == "E" || lastChar == "s"
                || lastChar == "n" || lastChar == "w" || lastChar == "e")
            {
                // Only one trailing hemisphere letter is removed.
                strDMS=strDMS.Substring(0, strDMS.Length - 1);
            }
            // A single leading sign character is dropped so that double.Parse sees an unsigned
            // value. The sign already lives in direction.
            if (strDMS.StartsWith("-", StringComparison.Ordinal) || strDMS.StartsWith("+", StringComparison.Ordinal))
            {
                strDMS = strDMS.Substring(1, strDMS.Length - 1);
            }
            try
            {
                // In cases 3 and 4 the third slot keeps the default '\0', so Split also splits on
                // that character.
                char[] charactors = new char[3];
                switch (DMStype)
                {
                    case 1:        //十进制度格式
                        d = double.Parse(strDMS);
                        return direction * d / 180 * Math.PI;                  

                    // Splitting on both colon forms, "120:30:36" gives 120 + 30/60 + 36/3600 =
                    // 120.51 degrees, which is then converted to radians.
                    case 3:          //字典文件格式0
                        charactors[0] = '：';
                        charactors[1] = ':';
                        strarry = strDMS.Split(charactors);
                        d = double.Parse(strarry[0]);
                        m = double.Parse(strarry[1]);
                        s = double.Parse(strarry[2]);
                        d = d + m / 60 + s / 3600;
                        return direction * d / 180 * Math.PI;
                    // Only the first two fields are used, and any further field is ignored.
                    case 4:  //字典文件格式1
                        charactors[0] = '：';
                        charactors[1] = ':';
                        strarry = strDMS.Split(charactors);
                        d = double.Parse(strarry[0]);
                        m = double.Parse(strarry[1]);
                        d = d + m / 60;
                        return direction * d / 180 * Math.PI;
                    // Packed D.MMSS layout: "30.1530" gives d = 30, m = 3015 − 3000 = 15, and s =
                    // 0.30·100 = 30, so 30 + 0.25 + 0.00833 degrees. Digits after the seconds pair
                    // stay as a fraction of s.
                    case 5:  //字典文件格式2
                        d = (int)double.Parse(strDMS);
                        m = (int)(double.Parse(strDMS) * 100) - d * 100;
                        s = double.Parse(strDMS) * 100 - (int)(double.Parse(strDMS) * 100);
                        s = s * 100;                               
                        d = d + m / 60 + s / 3600;
                        return direction * d / 180 * Math.PI;                    
                    // "120°30′36″" splits on the degree sign, then on an ASCII apostrophe or a
                    // prime, then on an ASCII quote or a double prime, and the first piece of each
                    // split is parsed.
                    case 7:  //手动转换的度分秒格式
                        charactors[0] = '°';
                        charactors[1] = '°';
                        strarry = strDMS.Split(charactors);
                        d = double.Parse(strarry[0]);
                        charactors[0] = '\'';
                        charactors[1] = '′';
                        charactors[2] = '′';
                        strarry = strarry[1].Split(charactors);
                        m = double.Parse(strarry[0]);
                        charactors[0] = '"';
                        charactors[1] = '″';
                        charactors[2] = '″';
                        strarry = strarry[1].Split(charactors);
                        s = double.Parse(strarry[0]);
                        d = d + m / 60 + s / 3600;
                        return direction * d / 180 * Math.PI;                
                       
                    // The value is already in radians, so only direction is applied.
                    case 8:         
                        return direction * double.Parse(strDMS);
                    default:
                        return 0.0;
                }
            }
            catch
            {
                // A missing field (index out of range) or a parse failure returns 0.0, the same
                // result as a real zero angle.
                return 0.0;
            }
        }
        /// <summary>
        /// Formats a radian value in the layout that DMStype selects, using the same codes as
        /// DMSParser. With IsbuildExtention the hemisphere letter replaces the minus sign, and
        /// IsLat chooses N/S or E/W.
        /// </summary>
        public static string Radian2DMS(int DMStype, double Radian, bool IsbuildExtention, bool IsLat)
        {

            string lat = "";
            string sign = "";
            // Suffix and sign never appear together. Zero and positive values get N or E, and a
            // negative value gets S or W or a leading "-".
            if (IsbuildExtention == true)
            {
                if (IsLat == true)
                {
                    if (Radian < 0)
                    {
                        lat = "S";
                    }
                    else
                    {
                        lat = "N";
                    }
                }
                else
                {
                    if (Radian < 0)
                    {
                        lat = "W";
                    }
                    else
                    {
                        lat = "E";
                    }
                }
            }
            else
            {
                if (Radian < 0)
                {
                    sign = "-";
                }
            }
            switch (DMStype)
            {
                // Decimal degrees of the absolute value, using default double formatting under the
                // current culture.
                case 1:                    
                    Radian = Math.Abs(Radian);
                    double d1 = Radian * 180 / Math.PI;
                    return sign + d1.ToString() + lat;
                // Splits the degrees into truncated whole degrees a, minutes b and seconds c. e is
                // the remaining fraction of a second, rounded to 5 digits. The output is
                // ddd:mm:ss.sssss.
                case 3:           //标准格式与字典文件格式0                    
                    if (Radian < 0)
                    {
                        Radian = -Radian;
                    }
                    double d = Radian * 180 / Math.PI;
                    int a, b, c;
                    a = (int)(d);
                    b = (int)((d - a) * 60);
                    c = (int)(((d - a) * 60 - b) * 60);
                    int e;
                    e = (int)((((d - a) * 60 - b) * 60 - c) * Math.Pow(10, 5) + 0.5);
                    // Rounding e can reach 100000. For example, 30.5 degrees held as 30.49999999
                    // yields b = 29, c = 59, e = 100000; the carry then turns this into c = 60, so
                    // c = 0 and b = 30. Degrees are not wrapped.
                    if (e > Math.Pow(10, 5) - 1)
                    {
                        e = 0;
                        c = c + 1;
                        if (c >= 60)
                        {
                            c = c - 60;
                            b = b + 1;
                        }
                        if (b >= 60)
                        {
                            b = b - 60;
                            a = a + 1;
                        }
                    }
                    return (new System.Text.StringBuilder()).Append(string.Format("{0}{1:d3}:{2:d2}:{3:d2}.{4:d5}{5}", sign, a, b, c, e, lat)).ToString();
                //字典文件格式1
                case 4:                    
                    // Degrees and decimal minutes, as ddd:mm.mmmmmmmm. The minute fraction is
                    // truncated to 8 digits, not rounded, so no carry is needed.
                    if (Radian < 0)
                    {
                        Radian = -Radian;
                    }
                    d = Radian * 180 / Math.PI;
                    a = (int)(d);
                    double min = ((d - a) * 60);
                    b = (int)(min);
                    c = (int)(((min - b)) * Math.Pow(10, 8));
                    return (new System.Text.StringBuilder()).Append(string.Format("{0}{1:d3}:{2:d2}.{3:d8}{4}", sign, a, b, c,lat)).ToString();
                //字典文件格式2
                case 5:                    
                    // Packed dd.mmss plus a six-digit fraction of a second, with the same carry as
                    // above. This is the layout DMSParser case 5 reads back.
                    if (Radian < 0)
                    {
                        Radian = -Radian;
                    }
                    d = Radian * 180 / Math.PI;
                    a = (int)(d);
                    b = (int)((d - a) * 60);
                    c = (int)(((d - a) * 60 - b) * 60);
                    e = (int)((((d - a) * 60 - b) * 60 - c) * Math.Pow(10, 6) + 0.5);
                    if (e > Math.Pow(10, 6) - 1)
                    {
                        e = 0;
                        c = c + 1;
                        if (c >= 60)
                        {
                            c = c - 60;
                            b = b + 1;
                        }
                        if (b >= 60)
                        {
                            b = b - 60;
                            a = a + 1;
                        }
                    }
                    return (new System.Text.StringBuilder()).Append(string.Format("{0}{1:d2}.{2:d2}{3:d2}{4:d6}{5}", sign, a, b, c, e, lat)).ToString();
                //字典文件格式7
                case 7:                    
                    // Same breakdown and carry as case 5, written with degree, prime and
                    // double-prime symbols.
                    if (Radian < 0)
                    {
                        Radian = -Radian;
                    }
                    d = Radian * 180 / Math.PI;
                    a = (int)(d);
                    b = (int)((d - a) * 60);
                    c = (int)(((d - a) * 60 - b) * 60);
                    e = (int)((((d - a) * 60 - b) * 60 - c) * Math.Pow(10, 6) + 0.5);
                    if (e > Math.Pow(10, 6) - 1)
                    {
                        e = 0;
                        c = c + 1;
                        if (c >= 60)
                        {
                            c = c - 60;
                            b = b + 1;
                        }
                        if (b >= 60)
                        {
                            b = b - 60;
                            a = a + 1;
                        }
                    }
                    return (new System.Text.StringBuilder()).Append(string.Format("{0}{1:d3}°{2:d2}′{3:d2}.{4:d6}″{5}", sign, a, b, c, e, lat)).ToString();
                //算法采用默认的
                case 8:                   
                    // Raw radians, with the sign kept by ToString. No hemisphere suffix is added
                    // in this case.
                    return Radian.ToString();
                default:
                    // An unknown DMStype gives an empty string.
                    return "";
            }
        }
        /// <summary>
        /// 将字符串转换为弧度
        /// </summary>
        /// <param name="nMode"></param>
        /// <param name="str"></param>
        /// <param name="bLat"></param>
        /// <returns></returns>
        public static double GetRadian(int nMode, string str, Boolean bLat)
        {
            // bLat is not used, because DMSParser reads the hemisphere from the string itself.
            return DMSParser(nMode, str);
        }
        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <param name="nMode"></param>
        /// <param name="hu"></param>
        /// <param name="bLat"></param>
        /// <returns></returns>
        public static string RadianStrOut(int nMode, double hu, Boolean bLat)
        {
            // Always writes the hemisphere letter, never a minus sign.
            return Radian2DMS(nMode, hu, true, bLat);
        }
        /// <summary>
        /// 常高程面拟合
        /// </summary>
        static ZHDHFixPar FitConstantModel(QUADATIACalusH[] _pXYZArray, ref double _rms, ref double _sigma, ref Algorithm.Matrix _Q)
        {
            // Fits a single offset to the Z − H differences. Each pass takes the residuals left
            // after the current offset, solves the normal equations for a correction, and adds it.
            // On exit _rms and _sigma hold the last pass's statistics and _Q its covariance.
            int n;
            n = _pXYZArray.Length;
            double[] para = new double[1];
            para[0] = 0;

            Algorithm.Matrix _v = new Algorithm.Matrix(n, 1);
            Algorithm.Matrix _inv = new Algorithm.Matrix(0, 0);
            int _precise = 0;
            double _vv = 0;
            double SPTPS = 0;

            // Every point has weight 1, so the weighted sums below equal the plain ones.
            System.Collections.Generic.List<Algorithm.Matrix> _pPList = new System.Collections.Generic.List<Matrix>();
            for (int i = 0; i < n; i++)
            {
                Algorithm.Matrix _m = new Algorithm.Matrix(1, 1);
                _m[0, 0] = 1.0;
                _pPList.Add(_m);
            }

            do
            {
                //拟合
                Algorithm.Matrix _m, _a, _aT, _n, _b;
                _m = new Algorithm.Matrix(1 * 1, 1);
                _n = new Algorithm.Matrix(1, 1);
                _aT = new Algorithm.Matrix(1, 1);
                _a = new Algorithm.Matrix(1, 1);
                _b = new Algorithm.Matrix(1, 1);
                _vv = 0;
                SPTPS = 0;

                for (int i = 0; i < n; i++)
                {
                    _a[0, 0] = 1.0;
                    // The residual uses the current offset, so the correction solved below is
                    // relative to it.
                    _b[0, 0] = (_pXYZArray[i].Z - _pXYZArray[i].H) - para[0];

                    // _vv sums bᵀb unweighted and SPTPS sums bᵀPb. _m becomes ΣaᵀPa, which is n
                    // here, and _n becomes ΣaᵀPb.
                    _vv = _vv + (_b.Transpose() * _b)[0, 0];
                    SPTPS = SPTPS + (_b.Transpose() * _pPList[i] * _b)[0, 0];
                    _m = _m + _a.Transpose() * _pPList[i] * _a;
                    _n = _n + _a.Transpose() * _pPList[i] * _b;
                    _aT = _aT + _a.Transpose() * _b;
                }

                int rank = _m.ComputeRankGauss();

                //逆阵单独计算
                _inv = _m.InvertGaussJordan();
                // The correction is v = M⁻¹N. For Z − H values 1.0, 1.2 and 1.4: M = 3, N = 3.6,
                // so v = 1.2 and the offset becomes the mean.
                _v = _inv * _n;

                // Σb² − Nᵀv is the post-fit sum of squares: 4.4 − 3.6·1.2 = 0.08. Dividing by the
                // n − 1 degrees of freedom gives σ = √0.04 = 0.2, and a single point gives 0.
                SPTPS = SPTPS - (_n.Transpose() * _v)[0, 0];
                if ((n - 1) == 0)
                {
                    SPTPS = 0;
                }
                else
                {
                    SPTPS = Math.Sqrt(SPTPS / (n - 1));
                }
                _vv = _vv - (_aT.Transpose() * _v)[0, 0];
                // The RMS divides by n rather than by the degrees of freedom: √(0.08/3) ≈ 0.163.
                _vv = Math.Sqrt(_vv / n);

                // Covariance of the parameter is M⁻¹·σ², here (1/3)·0.04.
                Algorithm.Matrix _Qxx = _inv * (SPTPS * SPTPS);
                _Q = _Qxx;

                for (int i = 0; i < 1; i++)
                {
                    para[i] = para[i] + _v[i, 0];
                }

                // Stops after 10 passes or once the correction is at most 0.005. In the example,
                // the second pass sees residuals −0.2, 0 and 0.2, gets v = 0, and stops with the
                // same σ.
                _precise = _precise + 1;
            } while ((_precise < 10) && (Math.Abs(_v[0, 0]) > 0.005)
                 );

            _rms = _vv;
            _sigma = SPTPS;

            return new ZHDHFixPar()
            {
                Offset = para[0]
            };
        }
        /// <summary>
        /// 平面拟合
        /// </summary>
       static ZHDHFixPar FitPlaneModel(QUADATIACalusH[] _pXYZArray, ref double _rms, ref double _sigma, ref Algorithm.Matrix _Q)
       {
            // Fits Z − H = a0 + a1·X + a2·Y by the same iterated normal equations, with three
            // unknowns.
            int n;
            n = _pXYZArray.Length;
            double[] para = new double[3];
            para[0] = 0;
            para[1] = 0;
            para[2] = 0;

            Algorithm.Matrix _v = new Algorithm.Matrix(n, 1);
            Algorithm.Matrix _inv = new Algorithm.Matrix(0, 0);
            int _precise = 0;
            double _vv = 0;
            double SPTPS = 0;

            //权阵默认单位阵
            System.Collections.Generic.List<Algorithm.Matrix> _pPList = new System.Collections.Generic.List<Matrix>();
            for (int i = 0; i < n; i++)
            {
                Algorithm.Matrix _m = new Algorithm.Matrix(1, 1);
                _m[0, 0] = 1.0;
                _pPList.Add(_m);
            }

            do
            {
                //拟合
                Algorithm.Matrix _m, _a, _aT, _n, _b;
                _m = new Algorithm.Matrix(3, 3);
                _n = new Algorithm.Matrix(3, 1);
                _aT = new Algorithm.Matrix(3, 1);
                _a = new Algorithm.Matrix(1, 3);
                _b = new Algorithm.Matrix(1, 1);         
                _vv = 0;
                SPTPS = 0;

                for (int i = 0; i < n; i++)
                {
                    _a[0, 0] = 1.0;
                    _a[0, 1] = _pXYZArray[i].X;
                    _a[0, 2] = _pXYZArray[i].Y;

                    // Each residual takes off the plane predicted by the current parameters, so
                    // each pass solves for corrections.
                    _b[0, 0] = (_pXYZArray[i].Z - _pXYZArray[i].H)
                        - (_a[0, 0] * para[0] + _a[0, 1] * para[1] + _a[0, 2]  *para[2]);

                    _vv = _vv + (_b.Transpose() * _b)[0, 0];
                    SPTPS = SPTPS + (_b.Transpose() * _pPList[i] * _b)[0, 0];
                    _m = _m + _a.Transpose() * _pPList[i] * _a;
                    _n = _n + _a.Transpose() * _pPList[i] * _b;
                    _aT = _aT + _a.Transpose() * _b;
                }


                int rank = _m.ComputeRankGauss();
                Algorithm.Matrix aTPaMatrix = new Algorithm.Matrix(_m);
                Algorithm.Matrix D_1, D, V;
                D_1 = new Algorithm.Matrix();
                D = new Algorithm.Matrix();
                V = new Algorithm.Matrix();
                // When InvertUV reports failure, _inv keeps its value from the previous pass,
                // which on the first pass is the 0×0 matrix.
                if (aTPaMatrix.InvertUV(D_1, D, V, V.Eps))
                {
                    _inv = D_1;
                }

                //逆阵单独计算
                _v = _inv * _n;

                SPTPS = SPTPS - (_n.Transpose() * _v)[0, 0];
                // There are n − 3 degrees of freedom, and exactly three points give σ = 0.
                if ((n - 3) == 0)
                {
                    SPTPS = 0;
                }
                else
                {
                    SPTPS = Math.Sqrt(SPTPS / (n - 3));
                }
                _vv = _vv - (_aT.Transpose() * _v)[0, 0];
                _vv = Math.Sqrt(_vv / n);

                Algorithm.Matrix _Qxx = _inv * (SPTPS * SPTPS);
                _Q = _Qxx;


                for (int i = 0; i < 3; i++)
                {
                    para[i] = para[i] + _v[i, 0];
                }

                // The loop continues while the offset correction exceeds 0.005 or either slope
                // correction exceeds 1e-7, up to 10 passes.
                _precise = _precise + 1;
            } while ((_precise < 10) && ((Math.Abs(_v[0, 0]) > 0.005)||(Math.Abs(_v[1, 0]) > 0.0000001)||(Math.Abs(_v[2, 0]) > 0.0000001))
                );


            _rms = _vv;
            _sigma = SPTPS;            

            return new ZHDHFixPar()
            {
                Offset = para[0],
                Factor1 = para[1],
                Factor2 = para[2]
            };
        }
        /// <summary>
        /// 曲面拟合
        /// </summary>
        static ZHDHFixPar FitCurveModel(QUADATIACalusH[] _pXYZArray, ref double _rms, ref double _sigma, ref Algorithm.Matrix _Q)
        {
            // Fits the quadratic Z − H = a0 + a1·x + a2·y + a3·x² + a4·y² + a5·x·y on coordinates
            // taken relative to the last point, using the same iteration as the other fitters.
            int n;
            n = _pXYZArray.Length;
            double[] para = new double[6];

            //采用中心化的坐标
            // Centred on a copy, so the caller's points keep their coordinates.
            _pXYZArray = (QUADATIACalusH[])_pXYZArray.Clone();
            // The last point is the origin. An empty array throws here, and GetHFixPar turns that
            // into false.
            double _xc = _pXYZArray[n - 1].X;
            double _yc = _pXYZArray[n - 1].Y;

            for (int i = 0; i < n; i++)
            {
                _pXYZArray[i].X = _pXYZArray[i].X - _xc;
                _pXYZArray[i].Y = _pXYZArray[i].Y - _yc;
            }


            Algorithm.Matrix _v = new Algorithm.Matrix(n, 1);
            Algorithm.Matrix _inv = new Algorithm.Matrix(0, 0);
            int _precise = 0;
            double _vv = 0;
            double SPTPS = 0;

            //权阵默认单位阵
            System.Collections.Generic.List<Algorithm.Matrix> _pPList = new System.Collections.Generic.List<Matrix>();
            for (int i = 0; i < n; i++)
            {
                Algorithm.Matrix _m = new Algorithm.Matrix(1, 1);
                _m[0, 0] = 1.0;
                _pPList.Add(_m);
            }

            do
            {
                //拟合
                Algorithm.Matrix _m, _a, _aT, _n, _b;
                _m = new Algorithm.Matrix(6, 6);
                _n = new Algorithm.Matrix(6, 1);
                _aT = new Algorithm.Matrix(6, 1);
                _a = new Algorithm.Matrix(1, 6);
                _b = new Algorithm.Matrix(1, 1);

                _vv = 0;
                SPTPS = 0;

                for (int i = 0; i < n; i++)
                {
                    // Design row for the six terms. Because coordinates are centred, the squared
                    // terms stay small near the origin point.
                    _a[0, 0] = 1.0;
                    _a[0, 1] = _pXYZArray[i].X;
                    _a[0, 2] = _pXYZArray[i].Y;
                    _a[0, 3] = _pXYZArray[i].X * _pXYZArray[i].X;
                    _a[0, 4] = _pXYZArray[i].Y * _pXYZArray[i].Y;
                    _a[0, 5] = _pXYZArray[i].X * _pXYZArray[i].Y;

                    _b[0, 0] = (_pXYZArray[i].Z-_pXYZArray[i].H)
                        - (_a[0, 0] * para[0] + _a[0, 1] * para[1] + _a[0, 2] * para[2]
                        + _a[0, 3] * para[3] + _a[0, 4] * para[4] + _a[0, 5] * para[5]);

                    _vv = _vv + (_b.Transpose() * _b)[0, 0];
                    SPTPS = SPTPS + (_b.Transpose() * _pPList[i] * _b)[0, 0];
                    _m = _m + _a.Transpose() * _pPList[i] * _a;
                    _n = _n + _a.Transpose() * _pPList[i] * _b;
                    _aT = _aT + _a.Transpose() * _b;
                }


                int rank = _m.ComputeRankGauss();
                Algorithm.Matrix aTPaMatrix = new Algorithm.Matrix(_m);
                Algorithm.Matrix D_1, D, V;
                D_1 = new Algorithm.Matrix();
                D = new Algorithm.Matrix();
                V = new Algorithm.Matrix();
                if (aTPaMatrix.InvertUV(D_1, D, V, V.Eps))
                {
                    _inv = D_1;
                }
                
                //逆阵单独计算
                _v = _inv*_n;

                SPTPS = SPTPS - (_n.Transpose() * _v)[0, 0];
                // There are n − 6 degrees of freedom, and exactly six points give σ = 0.
                if ((n - 6) == 0)
                {
                    SPTPS = 0;
                }
                else
                {
                    SPTPS = Math.Sqrt(SPTPS / (n - 6));
                }
                _vv = _vv - (_aT.Transpose() * _v)[0, 0];
                _vv = Math.Sqrt(_vv / n);

                Algorithm.Matrix _Qxx = _inv * (SPTPS * SPTPS);
                _Q = _Qxx;

                for (int i = 0; i < 6; i++)
                {
                    para[i] = para[i] + _v[i, 0];
                }

                // The stop thresholds are 0.005 for the offset and 1e-7 for every other
                // coefficient, with at most 10 passes.
                _precise = _precise + 1;
            } while ((_precise < 10) && ((Math.Abs(_v[0, 0]) > 0.005) || (Math.Abs(_v[1, 0]) > 0.0000001) || (Math.Abs(_v[2, 0]) > 0.0000001) || (Math.Abs(_v[3, 0]) > 0.0000001) || (Math.Abs(_v[4, 0]) > 0.0000001) || (Math.Abs(_v[5, 0]) > 0.0000001))
                );


            _rms = _vv;
            _sigma = SPTPS;

            // The returned origin is needed when evaluating. HFixCalus uses x and y as passed in,
            // so for this model they must already be relative to OriginX and OriginY.
            return new ZHDHFixPar()
            {
                Offset = para[0],
                Factor1 = para[1],
                Factor2 = para[2],
                Factor3 = para[3],
                Factor4 = para[4],
                Factor5 = para[5],
                OriginX = _xc,
                OriginY = _yc
            };
        }  
        /// <summary>
        /// 参数模型拟合 ZHDHFixPar
        /// </summary>
        public static Boolean GetHFixPar(QUADATIACalusH[] pXYZArray, HFixEnum Model,ref ZHDHFixPar par,ref Matrix D, ref double rms, ref double sigma)
        {
            // Returns true with par, D, rms and sigma filled in by the chosen fitter. Returns
            // false after an exception or when any coefficient is NaN.
            try
            {
                // HFixEnum.None and any unlisted value run no fitter. par, D, rms and sigma then
                // keep what the caller passed in, and the NaN check below runs on that par.
                switch (Model)
                {
                    case HFixEnum.Constant:
                        par = FitConstantModel(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.Pane:
                        par = FitPlaneModel(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.Curve:
                        par = FitCurveModel(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                }
                // One NaN coefficient invalidates the whole fit, so par is reset to a fresh
                // default instance.
                if ((double.IsNaN(par.Offset))
                    || (double.IsNaN(par.Factor1))
                    || (double.IsNaN(par.Factor2))
                    || (double.IsNaN(par.Factor3))
                    || (double.IsNaN(par.Factor4))
                    || (double.IsNaN(par.Factor5)))
                {
                    par = new ZHDHFixPar();
                    return false;
                }
            }
            catch (Exception)
            {
                // An exception leaves par as it was. D may already hold a pass's covariance,
                // because the fitters assign _Q inside their loop.
                return false;
            }
            return true;
        }
        public static double HFixCalus(HFixEnum Model, ZHDHFixPar par, double x, double y, Algorithm.Matrix D, ref double sigma)
        {
            // When IsEncrypted is 1, the coefficients are decrypted for the calculation and
            // encrypted again just before returning.
            if(IsEncrypted==1)
                par.Decrypt(par.EncryptionPWD);
            double result = 0;
            double[] aRow = new double[0];
            Algorithm.Matrix _aMatrix = new Algorithm.Matrix(0, 0);
            Algorithm.Matrix _Qxx = new Algorithm.Matrix(0, 0);
            // The design row must match the model that produced D: 1, 3 or 6 terms. For None,
            // sigma is not touched and the result is 0.
            switch (Model)
            {
                case HFixEnum.None:
                    result = 0;
                    break;
                case HFixEnum.Constant:
                    aRow = new double[1];
                    aRow[0] = 1;
                    _aMatrix = new Algorithm.Matrix(1, 1, aRow);
                    // σ at the point is √(a·D·aᵀ), the fit covariance propagated through the
                    // design row, in the same units as the data.
                    _Qxx = _aMatrix * D * _aMatrix.Transpose();
                    sigma = Math.Sqrt(_Qxx[0, 0]);//高程异常改正数中误差，单位和数据单位一直，建议都是转化成"米"为单位
                    // processingmode decides the sign of the constant correction only. The plane
                    // and curve results are never negated.
                    if(processingmode==0)//一定要根据具体情况对改正结果的符号进行修正
                        result = par.Offset;
                    else
                        result = -par.Offset;
                    break;
                case HFixEnum.Pane:
                    aRow = new double[3];
                    aRow[0] = 1;
                    aRow[1] = x;
                    aRow[2] = y;
                    _aMatrix = new Matrix(1, 3, aRow);
                    _Qxx = _aMatrix * D * _aMatrix.Transpose();
                    sigma = Math.Sqrt(_Qxx[0, 0]);
                    // For example, Offset 0.1, Factor1 0.001 and Factor2 −0.002 at x = 10, y = 5
                    // give 0.1 + 0.01 − 0.01 = 0.1.
                    result = par.Offset + par.Factor1 * x + par.Factor2 * y;
                    break;
                case HFixEnum.Curve:
                    aRow = new double[6];
                    aRow[0] = 1;
                    aRow[1] = x;
                    aRow[2] = y;
                    aRow[3] = x * x;
                    aRow[4] = y * y;
                    aRow[5] = x * y;
                    _aMatrix = new Algorithm.Matrix(1, 6, aRow);
                    _Qxx = _aMatrix * D * _aMatrix.Transpose();
                    sigma = Math.Sqrt(_Qxx[0, 0]);
                    // x and y enter as in the fit, which for this model means relative to the
                    // fit's origin.
                    result = par.Offset + par.Factor1 * x + par.Factor2 * y + par.Factor3 * Math.Pow(x, 2) + par.Factor4 * Math.Pow(y, 2) + par.Factor5 * x * y;
                    break;
            }
            // Re-encrypting restores par to the state it arrived in before the result is returned.
            if (IsEncrypted == 1)
                par.Encrypt(par.EncryptionPWD);
            return result;
        }
    }
}
