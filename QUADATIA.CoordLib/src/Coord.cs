/*
 * Converts survey coordinates between geodetic latitude, longitude and height and Earth-centred X,
 * Y, Z on an ellipsoid. It also applies seven-parameter 3D datum transforms and their inverses,
 * four-parameter plane transforms and their inverses, and height-correction surfaces. All work is
 * static and is steered by shared static switches: e2formula chooses how eccentricity squared is
 * obtained, helmertformula chooses which Bursa variant ApplyDatumTransform runs, and
 * processingmode flips the sign of a constant height offset. IsEncrypted makes each method that
 * takes a QUADATIASevenPar, QUADATIAFourPar or ZHDHFixPar decrypt that object before reading it
 * and encrypt it again before returning. Most inverse transforms rebuild the forward equations as
 * a small linear system, solve it, and copy the answer back only when the solver's return value
 * allows it.
 */
using System;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标转换类，包括所有坐标转换操作。
    /// </summary>
	public partial class Coord
    {
        //区域扩张方式
        //将区域扩张方式统一改在这里
        public static ExpandMethod expandmethod;
        //接收机类型
        public static string ReceiverID;
        //使用的当前日期的部分信息
        public static int Now_Year = DateTime.Now.Year;
        /// <summary>
        /// Like Now_Year above, these are static field initialisers. They are evaluated once, when
        /// the class is first initialised, so they keep that day's values for the rest of the
        /// process and do not advance at midnight.
        /// </summary>
        public static int Now_Month = DateTime.Now.Month;
        public static int Now_Day = DateTime.Now.Day;
        //是否是使用加密生成的数据
        public static int IsEncrypted;
        // 影响坐标转换矩阵
        public static int helmertformula;
        // 大地坐标计算时的第一偏心率平方
        public static int e2formula;
        // 应用点坐标计算模式
        public static int processingmode;
        public static bool IsMsgBoxShowed;
        public static string[] ProjectionEnumString;
        public string[] ConvertEnumString;
        public string[] PaneEnumString;
        public string[] HighEnumString;
        public string[] HFixEnumString;

        private const double Tolerance = 1e-12;
        private const double EulerNumber = 2.71828182845904;

        /// <summary>
        /// 大地坐标转换为空间直角坐标
        /// </summary>
        /// <param name="a"></param>椭球长半径
        /// <param name="f"></param>椭球扁率
        /// <param name="B"></param>纬度
        /// <param name="L"></param>经度
        /// <param name="H"></param>大地高
        /// <param name="m_X"></param>X坐标
        /// <param name="m_Y"></param>Y坐标
        /// <param name="m_Z"></param>Z坐标
        public static void BlhToXyz(double a, double f, double B, double L, double H, ref double m_X, ref double m_Y, ref double m_Z)
        {
            // N is the prime-vertical radius of curvature at latitude B, computed further down
            // once e2 is settled.
            double N;
            // f is inverse flattening here (1/f is used), so e2 = 2/f - 1/f². For f = 298.257 this
            // gives e2 ≈ 0.0066944. B and L must be in radians.
            double e2 = 1 - System.Math.Pow((1 - 1 / f), 2);
            
            //矫正e2
            if (Coord.e2formula == 1)
            {
                // When e2formula is 1, three exact (a, f) pairs get a fixed e2 instead of the
                // computed one. The match uses exact floating-point equality, so callers must pass
                // these literal values for a pair to be recognised. Any other pair falls through
                // to the explicit semi-minor-axis formula below.
                if (a == 6378137.0000 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else if (a == 6378245.0000 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else if (a == 6378140.0000 && f == 298.257)
                {
                    e2 = 0.00669438499958795;
                }
                else
                {
                    // b is the semi-minor axis, a(1 − 1/f). (a² − b²)/a² is algebraically the same
                    // as the default 1 − (1 − 1/f)², so this branch differs from it only by
                    // rounding.
                    double b = a * ((f - 1) / f);
                    e2 = (a * a - b * b) / (a * a);
                }
            }

            // N = a / √(1 − e² sin²B). At the equator (B = 0) this gives N = a, so a point with B
            // = 0, L = 0 and H = 0 comes out as X = a, Y = 0, Z = 0.
            N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));

            m_X = (N + H) * Math.Cos(B) * Math.Cos(L);
            m_Y = (N + H) * Math.Cos(B) * Math.Sin(L);
            // Z uses N(1 − e²) rather than N because the ellipsoid is flattened along the polar
            // axis. On the equator sin B = 0, so Z is 0 whatever N is.
            m_Z = (N * (1 - e2) + H) * Math.Sin(B);
        }

        /// <summary>
        /// 空间直角坐标转换为大地坐标
        /// </summary>
        /// <param name="A"></param>
        /// <param name="f"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        public static void XyzToBlh(double A, double f, double X, double Y,
            double Z, ref double B, ref double L, ref double H)
        {
            // Here a first holds the semi-minor axis A(1 − 1/f) and only serves to derive e2.
            // Inside the loop the same variable is reused for the prime-vertical radius N, so the
            // two meanings must not be mixed when editing.
            double a = A - A / f, b;
            // As in BlhToXyz, f is taken as the inverse flattening. The e2formula block below can
            // replace this value in the same way.
            double e2 = (A * A - a * a) / (A * A);
            double B01;

            //矫正e2
            if (Coord.e2formula == 1)
            {
                if (A == 6378137.0000 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else if (A == 6378245.0000 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else if (A == 6378140.0000 && f == 298.257)
                {
                    e2 = 0.00669438499958795;
                }
                else
                {
                    // This is the same semi-minor-axis form as in BlhToXyz. It is written into b
                    // because a already holds the semi-minor axis from the first line.
                    b = A * ((f - 1) / f);
                    e2 = (A * A - b * b) / (A * A);
                }
            }

            // Longitude comes from Atn180to180, so it lies in (−π, π]. A point with X < 0 and Y =
            // 0 gets exactly π. The inputs X and Y are read in the order Y, then X.
            L = Atn180to180(Y, X);
            // Starting at B = 0 makes the first pass use N = A. The loop then refines B by
            // fixed-point iteration: each pass recomputes N from the previous latitude, and then
            // recomputes the latitude from that N.
            B = 0;

            do
            {
                B01 = B;
                a = A * System.Math.Pow((1 - e2 * System.Math.Pow(System.Math.Sin(B), 2)), -0.5);

                // B = atan((Z + N·e²·sin B_prev) / p), where p = √(X² + Y²). Because p is never
                // negative, Atn90to90 keeps B within [−π/2, π/2]. When p is 0 it returns ±π/2 by
                // the sign of the numerator, or 0 if that is also 0.
                B = Atn90to90(Z + a * e2 * Math.Sin(B01), Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2)));

            } while (System.Math.Abs(B - B01) > 1E-14);


            a = A * System.Math.Pow((1 - e2 * System.Math.Pow(System.Math.Sin(B), 2)), -0.5);
            // H = p / cos B − N, with N taken at the final latitude. Worked case: X = A, Y = 0, Z
            // = 0 gives L = 0. The first pass gives B = 0, so the loop exits at once, and H = A/1
            // − A = 0.
            H = System.Math.Sqrt(System.Math.Pow(X, 2) + System.Math.Pow(Y, 2)) / System.Math.Cos(B) - a;
        }
        #region 防止Atan在0-360度范围里反复出现问题
        /// <summary>
        /// 0-360度范围反正切函数的解算技巧
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn0to360(double Y, double X)
        {
            // tem stays 0 whenever no branch matches. That covers X = Y = 0, and also NaN inputs,
            // because every comparison with NaN is false.
            double tem = 0;

            if (X > 0 && Y > 0)
            {
                // The branches place atan(Y/X), which only spans (−π/2, π/2), into the correct
                // quadrant so the result lies in [0, 2π). Exactly one branch matches for any pair
                // of non-NaN inputs.
                tem = Math.Atan(Y / X);
            }
            if (X > 0 && Y < 0)
            {
                // Fourth quadrant: with Y = −1 and X = 1, atan gives −π/4, so the result is 2π −
                // π/4 = 7π/4.
                tem = 2 * Math.PI + Math.Atan(Y / X);
            }
            if (X < 0 && Y > 0)
            {
                // Second and third quadrants both add π to atan(Y/X). With Y = 1 and X = −1, atan
                // gives −π/4 and the result is 3π/4. With Y = −1 and X = −1, atan gives π/4 and
                // the result is 5π/4.
                tem = Math.PI + Math.Atan(Y / X);
            }
            if (X < 0 && Y < 0)
            {
                tem = Math.PI + Math.Atan(Y / X);
            }
            // On an axis Y/X would divide by zero or give an ambiguous sign, so these cases return
            // fixed angles directly.
            if (X == 0 && Y > 0)
            {
                tem = (Math.PI / 2);
            }
            if (X == 0 && Y < 0)
            {
                tem = (Math.PI * 3 / 2);
            }
            if (X > 0 && Y == 0)
            {
                tem = 0;
            }
            if (X < 0 && Y == 0)
            {
                tem = Math.PI;
            }
            if (X == 0 && Y == 0)
            {
                tem = 0;
            }
            return tem;
        }
        /// <summary>
        /// -180~~180度范围方位角计算
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn180to180(double Y, double X)
        {
            // The quadrant logic matches Atn0to360. The difference is the final step, which folds
            // any result above π into the negative range.
            double tem = 0;

            if (X > 0 && Y > 0)
            {
                tem = Math.Atan(Y / X);
            }
            if (X > 0 && Y < 0)
            {
                tem = 2 * Math.PI + Math.Atan(Y / X);
            }
            if (X < 0 && Y > 0)
            {
                tem = Math.PI + Math.Atan(Y / X);
            }
            if (X < 0 && Y < 0)
            {
                tem = Math.PI + Math.Atan(Y / X);
            }
            if (X == 0 && Y > 0)
            {
                tem = (Math.PI / 2);
            }
            if (X == 0 && Y < 0)
            {
                tem = (Math.PI * 3 / 2);
            }
            if (X > 0 && Y == 0)
            {
                tem = 0;
            }
            if (X < 0 && Y == 0)
            {
                tem = Math.PI;
            }
            if (X == 0 && Y == 0)
            {
                tem = 0;
            }
            // With Y = −1 and X = 1 the quadrant logic gives 7π/4, which this step turns into −(2π
            // − 7π/4) = −π/4. Exactly π (X < 0, Y = 0) is not greater than π, so it stays
            // positive, and the range is (−π, π].
            if (tem > Math.PI)
            {
                tem = -(2 * Math.PI - tem);
            }
            return tem;
        }

        /// <summary>
        /// -90～90度的范围
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn90to90(double Y, double X)
        {
            // Unlike the other two helpers, this one does not use the sign of X to pick a
            // quadrant. For X < 0 it returns plain atan(Y/X). It therefore gives a true angle only
            // when X ≥ 0, as in XyzToBlh, where X is a square root.
            double tem = 0;
            if (X == 0)
            {
                // When X = 0 the sign of Y selects ±π/2. If Y is also 0, tem keeps its initial
                // value of 0.
                if (Y > 0)
                {
                    tem = Math.PI / 2;
                }

                if (Y < 0)
                {
                    tem = -Math.PI / 2;
                }
            }
            else
            {
                tem = Math.Atan(Y / X);
            }
            return tem;
        }
        #endregion

        /// <summary>
        /// 空间直角坐标转换
        /// </summary>
        /// <param name="nModel"></param>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void ApplyDatumTransform(Coord.ConvertEnum nModel, QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // ConvertEnum values that have no case here fall out of the switch, so X, Y and Z are
            // left exactly as passed in.
            switch (nModel)
            {
                case Coord.ConvertEnum.None:
                    break;

                // Bursa and Modensky dispatch identically. helmertformula 0 selects the
                // small-angle linear form; any other value selects X2XBursa, which builds the full
                // rotation matrix from cos and sin of the angles.
                case Coord.ConvertEnum.Bursa:
                    // Bursa变换
                    if (Coord.helmertformula == 0)
                    {
                        XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                    }
                    else
                    {
                        X2XBursa(sPar, ref X, ref Y, ref Z);
                    }
                    break;

                case Coord.ConvertEnum.Modensky:     //Modensky变换
                    if (Coord.helmertformula == 0)
                    {
                        XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                    }
                    else
                    {
                        X2XBursa(sPar, ref X, ref Y, ref Z);
                    }
                    break;

                // Onetouch runs XtoX_Bursa_False. That method undoes XtoX_Bursa, so this case maps
                // in the opposite direction to the other two.
                case Coord.ConvertEnum.Onetouch:
                    XtoX_Bursa_False(sPar, ref X, ref Y, ref Z);
                    break;
            }
        }


        #region 一步法坐标转换等

        /// <summary>
        /// 布尔沙七参数的简单转换算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // Temporaries are needed because each output equation reads the original X, Y and Z.
            // Writing X first would corrupt the inputs to Y1 and Z1.
            double X1, Y1, Z1;

            // The parameter object is decrypted in place and re-encrypted at the end of the
            // method. Every read of sPar fields must stay between these two calls.
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // Scale is in parts per million, so a Scale of 2 gives a factor of 1.000002. Here the
            // factor multiplies only the diagonal term, while the rotation terms are added
            // unscaled. The rotations are used directly as small angles, with no sin or cos.
            X1 = sPar.TranslationX + (1 + sPar.Scale * 0.000001) * X + sPar.RotationZ * Y - sPar.RotationY * Z;

            Y1 = sPar.TranslationY + (1 + sPar.Scale * 0.000001) * Y - sPar.RotationZ * X + sPar.RotationX * Z;

            Z1 = sPar.TranslationZ + (1 + sPar.Scale * 0.000001) * Z + sPar.RotationY * X - sPar.RotationX * Y;

            X = X1;
            Y = Y1;
            Z = Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
        /// <summary>
        /// 布尔沙七参数的简单转换算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple111(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X1, Y1, Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // Unlike XtoX_Bursa_Simple__, the scale factor here multiplies the whole rotated
            // vector, rotation terms included, before the translation is added.
            X1 = sPar.TranslationX + (1 + sPar.Scale * 0.000001) * (X + sPar.RotationZ * Y - sPar.RotationY * Z);
            Y1 = sPar.TranslationY + (1 + sPar.Scale * 0.000001) * (Y - sPar.RotationZ * X + sPar.RotationX * Z);

            Z1 = sPar.TranslationZ + (1 + sPar.Scale * 0.000001) * (Z + sPar.RotationY * X - sPar.RotationX * Y);

            X = X1;
            Y = Y1;
            Z = Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        ///  布尔沙七参数的严密转换算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void X2XBursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X1, Y1, Z1;
            double a, b, c; //旋转矩阵，中间变量

            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            //计算旋转矩阵

            a = Math.Cos(sPar.RotationY) * Math.Cos(sPar.RotationZ); b = Math.Cos(sPar.RotationY) * Math.Sin(sPar.RotationZ); c = -Math.Sin(sPar.RotationY);
            // The nine entries a through i form the rotation matrix row by row. The rotation
            // parameters go through Math.Cos and Math.Sin, so they must be in radians.
            double d = Math.Sin(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Cos(sPar.RotationZ) - Math.Cos(sPar.RotationX) * Math.Sin(sPar.RotationZ); double e = Math.Sin(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Sin(sPar.RotationZ) + Math.Cos(sPar.RotationX) * Math.Cos(sPar.RotationZ); double f = Math.Sin(sPar.RotationX) * Math.Cos(sPar.RotationY);
            double G = Math.Cos(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Cos(sPar.RotationZ) + Math.Sin(sPar.RotationX) * Math.Sin(sPar.RotationZ); double h = Math.Cos(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Sin(sPar.RotationZ) - Math.Sin(sPar.RotationX) * Math.Cos(sPar.RotationZ); double i = Math.Cos(sPar.RotationX) * Math.Cos(sPar.RotationY);

            //计算七参数转换

            X1 = a * X + b * Y + c * Z;
            Y1 = d * X + e * Y + f * Z;
            Z1 = G * X + h * Y + i * Z;
            // The scale is applied after the rotation and before the translation, so the
            // translation is never scaled.
            X1 = X1 * (1 + sPar.Scale * 0.000001);
            Y1 = Y1 * (1 + sPar.Scale * 0.000001);
            Z1 = Z1 * (1 + sPar.Scale * 0.000001);

            X1 = X1 + sPar.TranslationX;
            Y1 = Y1 + sPar.TranslationY;
            Z1 = Z1 + sPar.TranslationZ;
            X = X1; Y = Y1; Z = Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 布尔沙七参数的严密反算算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void X2XBursa_Inverse(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // D holds the intermediate point after the translation is removed and the scale
            // divided out, before the rotation is undone.
            SpatialPoint D;
            D = new SpatialPoint();
            double a, b, c; //旋转矩阵，中间变量

            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            //计算旋转矩阵

            a = Math.Cos(sPar.RotationY) * Math.Cos(sPar.RotationZ); b = Math.Cos(sPar.RotationY) * Math.Sin(sPar.RotationZ); c = -Math.Sin(sPar.RotationY);
            double d = Math.Sin(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Cos(sPar.RotationZ) - Math.Cos(sPar.RotationX) * Math.Sin(sPar.RotationZ); double e = Math.Sin(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Sin(sPar.RotationZ) + Math.Cos(sPar.RotationX) * Math.Cos(sPar.RotationZ); double f = Math.Sin(sPar.RotationX) * Math.Cos(sPar.RotationY);
            double G = Math.Cos(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Cos(sPar.RotationZ) + Math.Sin(sPar.RotationX) * Math.Sin(sPar.RotationZ); double h = Math.Cos(sPar.RotationX) * Math.Sin(sPar.RotationY) * Math.Sin(sPar.RotationZ) - Math.Sin(sPar.RotationX) * Math.Cos(sPar.RotationZ); double i = Math.Cos(sPar.RotationX) * Math.Cos(sPar.RotationY);


            //转换
            D.X = X - sPar.TranslationX;
            D.Y = Y - sPar.TranslationY;
            D.Z = Z - sPar.TranslationZ;
            //增加　比例系数
            D.X = D.X / (sPar.Scale * 0.000001 + 1);
            D.Y = D.Y / (sPar.Scale * 0.000001 + 1);
            D.Z = D.Z / (sPar.Scale * 0.000001 + 1);


            //旋转
            double[,] Matr = new double[3, 3];
            double[] X0 = new double[3];
            double[] X1 = new double[3];
            Matr[0, 0] = a; Matr[0, 1] = b; Matr[0, 2] = c;
            Matr[1, 0] = d; Matr[1, 1] = e; Matr[1, 2] = f;
            Matr[2, 0] = G; Matr[2, 1] = h; Matr[2, 2] = i;
            X0[0] = D.X; X0[1] = D.Y; X0[2] = D.Z;

            Algorithm.Matrix X2 = new Algorithm.Matrix();
            Algorithm.Matrix Y2 = new Algorithm.Matrix();
            Algorithm.Matrix Z2 = new Algorithm.Matrix();
            Algorithm.Matrix W1 = new Algorithm.Matrix();
            Algorithm.Matrix W2 = new Algorithm.Matrix();
            Algorithm.Matrix W3 = new Algorithm.Matrix();
            X2 = new Algorithm.Matrix(Matr);
            Y2 = new Algorithm.Matrix(3, 1, X0);
            Algorithm.LEquations CMS = new Algorithm.LEquations(X2, Y2);
            // The solution is taken from Z2 after the call. The value 1e-10 is passed to the
            // solver as its tolerance.
            CMS.GetRootsetGinv(Z2, W1, W2, W3, 0.0000000001);
            X1 = Z2.GetData();
            X = X1[0];
            Y = X1[1];
            Z = X1[2];

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 布尔沙七参数的简单反算转换算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // X, Y and Z are overwritten in place here. If the solver check below does not pass,
            // the outputs keep these shifted and scaled values with the rotation not undone.
            X = X - sPar.TranslationX;
            Y = Y - sPar.TranslationY;
            Z = Z - sPar.TranslationZ;
            // Dividing the whole vector by the scale factor before solving matches the form of
            // XtoX_Bursa_Simple111, where the scale multiplies the rotated vector.
            X = X / (1 + sPar.Scale * 0.000001);
            Y = Y / (1 + sPar.Scale * 0.000001);
            Z = Z / (1 + sPar.Scale * 0.000001);


            double[] B = new double[3];
            B[0] = X; B[1] = Y; B[2] = Z;

            double[] A = new double[9];
            // A holds, row by row, the linearised rotation matrix [1, rz, −ry; −rz, 1, rx; ry,
            // −rx, 1]. These are the same rotation coefficients as the simple forward transforms.
            A[0] = 1; A[1] = sPar.RotationZ; A[2] = -sPar.RotationY;
            A[3] = -sPar.RotationZ; A[4] = 1; A[5] = sPar.RotationX;
            A[6] = sPar.RotationY; A[7] = -sPar.RotationX; A[8] = 1;

            double[] Lxyz = new double[9];
            int m = 3; int k = 3; int ILL;
            // A is 3×3 and B holds one right-hand side. Lxyz is a nine-element buffer passed to
            // SolveCholesky.
            ILL = SolveCholesky(A, m, k, B, Lxyz);

            // X, Y and Z take the contents of B only when SolveCholesky returns a non-zero value.
            if (ILL != 0)
            {
                X = B[0];
                Y = B[1];
                Z = B[2];
            }

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 布尔沙七参数的简单反算算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple_False__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            //the reverse
            double angles = sPar.Scale * 0.000001;
            double x0 = sPar.TranslationX; double y0 = sPar.TranslationY; double z0 = sPar.TranslationZ;
            double rotateX = sPar.RotationX; double rotateY = sPar.RotationY; double rotateZ = sPar.RotationZ;

            // This row-major matrix has 1 + scale on its diagonal and unscaled rotations off it.
            // These are exactly the coefficients of XtoX_Bursa_Simple__, so the method inverts
            // that forward transform.
            double[] a = { 1 + angles, rotateZ, -rotateY, -rotateZ, 1 + angles, rotateX, rotateY, -rotateX, 1 + angles };

            double[] b = { X - x0, Y - y0, Z - z0 };
            int[] ip = new int[3];
            // The translation is subtracted before solving. If InvertMatrixGaussJordan returns
            // false, X, Y and Z keep their input values.
            if (InvertMatrixGaussJordan(a, 3, b, ip))
            {
                X = b[0];
                Y = b[1];
                Z = b[2];
            }
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 布尔沙七参数的简单转换算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X1, Y1, Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // The r-prefixed variables hold cosines and the s-prefixed variables hold sines, so
            // the rotations must be in radians.
            double rX = Math.Cos(sPar.RotationX);
            double rY = Math.Cos(sPar.RotationY);
            double rZ = Math.Cos(sPar.RotationZ);
            double sX = Math.Sin(sPar.RotationX);
            double sY = Math.Sin(sPar.RotationY);
            double sZ = Math.Sin(sPar.RotationZ);

            // The three rows form a full rotation matrix that is applied before scaling and
            // translation. Because it is orthogonal, XtoX_Bursa_False can undo it with its
            // transpose rather than by solving a system.
            X1 = sPar.TranslationX + (1 + sPar.Scale * 0.000001) * (rY * rZ * X + (rX * sZ + sX * sY * rZ) * Y + (sX * sZ - rX * sY * rZ) * Z);
            Y1 = sPar.TranslationY + (1 + sPar.Scale * 0.000001) * (-rY * sZ * X + (rX * rZ - sX * sY * sZ) * Y + (sX * rZ + rX * sY * sZ) * Z);
            Z1 = sPar.TranslationZ + (1 + sPar.Scale * 0.000001) * (sY * X + -sX * rY * Y + rX * rY * Z);

            X = X1;
            Y = Y1;
            Z = Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }

        }

        /// <summary>
        /// 布尔沙七参数的简单反算算法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X1, Y1, Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            double rX = Math.Cos(sPar.RotationX);
            double rY = Math.Cos(sPar.RotationY);
            double rZ = Math.Cos(sPar.RotationZ);
            double sX = Math.Sin(sPar.RotationX);
            double sY = Math.Sin(sPar.RotationY);
            double sZ = Math.Sin(sPar.RotationZ);

            // K is the reciprocal of the ppm scale factor. A Scale of 2 gives K = 1 / 1.000002.
            double K = 1 / (1 + sPar.Scale * 0.000001);
            // The translation is removed before the scale is undone, the reverse of XtoX_Bursa's
            // forward order.
            double A1 = K * (X - sPar.TranslationX);
            double A2 = K * (Y - sPar.TranslationY);
            double A3 = K * (Z - sPar.TranslationZ);

            // These rows are the columns of XtoX_Bursa's matrix, so this is its transpose. For a
            // rotation, the transpose is the exact inverse. Taking XtoX_Bursa's output through
            // this method returns the original point up to rounding.
            X1 = rY * rZ * A1 + -rY * sZ * A2 + sY * A3;
            Y1 = (rX * sZ + sX * sY * rZ) * A1 + (rX * rZ - sX * sY * sZ) * A2 + -sX * rY * A3;
            Z1 = (sX * sZ - rX * sY * rZ) * A1 + (sX * rZ + rX * sY * sZ) * A2 + rX * rY * A3;

            X = X1;
            Y = Y1;
            Z = Z1;

            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 四参数平面变换
        /// </summary>
        /// <param name="fPar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void FourParamXYTransform(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            double x1, y1;

            if (Coord.IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }

            // K is a plain scale factor, not parts per million, and T is a rotation in radians.
            // With T = 0 and K = 1 the transform reduces to a pure shift by (DX, DY).
            x1 = fPar.DX + (x * Math.Cos(fPar.T) - y * Math.Sin(fPar.T))
                 * fPar.K;
            y1 = fPar.DY + (y * Math.Cos(fPar.T) + x * Math.Sin(fPar.T))
                * fPar.K;

            x = x1;
            y = y1;

            if (Coord.IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// helmert平面变换的反算
        /// </summary>
        /// <param name="fPar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void xtox_false(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            if (Coord.IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }

            double dx, dy, t, k, xx, yy;
            dx = fPar.DX;
            dy = fPar.DY;
            t = fPar.T;
            k = fPar.K;
            xx = x; yy = y;

            // a is row-major: [k cos t, −k sin t; k sin t, k cos t]. This is exactly
            // FourParamXYTransform's linear part, so solving a · v = (x − dx, y − dy) recovers the
            // point before that transform.
            double[] a = { k * Math.Cos(t), -1 * k * Math.Sin(t), k * Math.Sin(t), k * Math.Cos(t) };

            double[] b = { xx - dx, yy - dy };
            int[] ip = new int[2];
            // If inversion fails, x and y are returned unchanged.
            if (InvertMatrixGaussJordan(a, 2, b, ip))
            {
                x = b[0];
                y = b[1];
            }

            if (Coord.IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }

        }

        /// <summary>
        /// TGO 改进平面变换
        /// </summary>
        /// <param name="tfPar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void TGO_xtox(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            // This rotates and scales about the point (X0, Y0), then shifts by (DX, DY). An input
            // equal to (X0, Y0) maps to (X0 + DX, Y0 + DY). This method reads the parameters
            // directly, without the IsEncrypted handling.
            double tempx = tfPar.K * (Math.Cos(tfPar.T) * (x - tfPar.X0) - Math.Sin(tfPar.T) * (y - tfPar.Y0))
                + tfPar.DX + tfPar.X0;
            double tempy = tfPar.K * (Math.Sin(tfPar.T) * (x - tfPar.X0) + Math.Cos(tfPar.T) * (y - tfPar.Y0))
                + tfPar.DY + tfPar.Y0;

            x = tempx;
            y = tempy;
        }

        /// <summary>
        ///  TGO 改进平面变换反算
        /// </summary>
        /// <param name="tfPar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void TGO_xtox_false(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double k, rotate, dx, dy, xx0, yy0;
            k = tfPar.K;
            rotate = tfPar.T;
            dx = tfPar.DX;
            dy = tfPar.DY;
            xx0 = tfPar.X0;
            yy0 = tfPar.Y0;


            // The linear part is the same as TGO_xtox's. The constant terms that involve X0 and Y0
            // are moved to the right-hand side below.
            double[] a = { k * Math.Cos(rotate), -k * Math.Sin(rotate), k * Math.Sin(rotate), k * Math.Cos(rotate) };

            // Rearranging TGO_xtox gives k cos·x − k sin·y = X − DX − X0 + k cos·X0 − k sin·Y0,
            // and similarly for y. These are the two entries of b.
            double[] b = { x + k * Math.Cos(rotate) * xx0 - k * Math.Sin(rotate) * yy0 - dx - xx0, y + k * Math.Sin(rotate) * xx0 + k * Math.Cos(rotate) * yy0 - dy - yy0 };
            int[] ip = new int[2];
            // If InvertMatrixGaussJordan returns false, x and y keep their input values.
            if (InvertMatrixGaussJordan(a, 2, b, ip))
            {
                x = b[0];
                y = b[1];
            }
        }


        /// <summary>
        /// 自由网平差的平面变换
        /// </summary>
        /// <param name="fPar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void Free_xtox(QUADATIAFreeFourPar fPar, ref double x, ref double y)
        {
            // The scale here divides (1/K) rather than multiplies. X0 and Y0 are added before
            // rotating, and the sine signs are opposite to FourParamXYTransform's, so the rotation
            // turns the other way. K = 0 gives an infinite result.
            double tempx = 1 / fPar.K * (Math.Cos(fPar.T) * (x + fPar.X0) + Math.Sin(fPar.T) * (y + fPar.Y0)) + fPar.DX;
            double tempy = 1 / fPar.K * (-Math.Sin(fPar.T) * (x + fPar.X0) + Math.Cos(fPar.T) * (y + fPar.Y0)) + fPar.DY;
            x = tempx;
            y = tempy;
        }

        /// <summary>
        /// 自由网平差的平面变换反算
        /// </summary>
        /// <param name="fpar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void Free_xtox_false(QUADATIAFreeFourPar fpar, ref double x, ref double y)
        {
            double k = 1 / fpar.K;
            double cosT = Math.Cos(fpar.T);
            double sinT = Math.Sin(fpar.T);

            // Row-major [k cos, k sin; −k sin, k cos], with k = 1/K. This is Free_xtox's linear
            // part, whose constant terms have been moved into b.
            double[] a = { k * cosT, k * sinT, -k * sinT, k * cosT };

            //X - fpar.DX = k * cosT * (x + fpar.X0) + k * sinT * (y + fpar.Y0)
            //Y - fpar.DY = -k * sinT * (x + fpar.X0) + k * cosT * (y + fpar.Y0)
            double[] b = { x - fpar.DX - k * cosT * fpar.X0 - k * sinT * fpar.Y0, y - fpar.DY + k * sinT * fpar.X0 - k * cosT * fpar.Y0 };
            int[] ip = new int[2];

            // If inversion fails, x and y are returned unchanged.
            if (InvertMatrixGaussJordan(a, 2, b, ip))
            {
                x = b[0];
                y = b[1];
            }
        }

        #endregion

        #region 大地高通用计算函数

        /// <summary>
        /// 坐标转换中大地高的计算
        /// </summary>
        /// <param name="Model"></param>
        /// <param name="par"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double HFixCalus(Coord.HFixEnum Model, ZHDHFixPar par, double x, double y)
        {
            if (Coord.IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }

            x = x - par.OriginX; y = y - par.OriginY;//一定要减，因为采区坐标需要

            // The branches below set this correction. A model with no matching case, including the
            // default branch, returns 0.
            double tempH = 0;//坐标转换中当前点计算得到的大地高的差距

            switch (Model)
            {
                case Coord.HFixEnum.None:
                    tempH = 0;
                    break;
                case Coord.HFixEnum.Constant:
                    // Only the Constant model depends on processingmode. Mode 0 returns Offset and
                    // any other mode returns −Offset. The Pane and Curve models ignore the mode.
                    if (Coord.processingmode == 0)
                    {
                        tempH = par.Offset;

                    }
                    else
                    {
                        tempH = -par.Offset;
                    }
                    break;
                case Coord.HFixEnum.Pane:
                    // A tilted plane in the origin-relative coordinates. For example, Offset 0.5,
                    // Factor1 1e-5 and x − OriginX = 1000 with Factor2 · y = 0 give 0.5 + 0.01 =
                    // 0.51.
                    tempH = par.Offset + par.Factor1 * x + par.Factor2 * y;
                    break;
                case Coord.HFixEnum.Curve:
                    // A quadratic surface: the plane terms plus x², y² and cross-term xy
                    // coefficients, all evaluated on the origin-shifted x and y.
                    tempH = par.Offset + par.Factor1 * x + par.Factor2 * y + par.Factor3 * Math.Pow(x, 2) + par.Factor4 * Math.Pow(y, 2) + par.Factor5 * x * y;
                    break;

                default:
                    break;

            }

            if (Coord.IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }

            return tempH;
        }


        /// <summary>
        /// 计算一个点对于TGO模型的大地高
        /// </summary>
        /// <param name="par"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double TGOHFixCalus(TgoHorizontalFixPar par, double x, double y)
        {
            // The slopes ScaleB and ScaleL are in parts per million, and the whole sum is negated.
            // With Height 1, ScaleB 10, x − Northing = 1000 and no ScaleL term, the result is −(1
            // + 0.01) = −1.01.
            double tempH = -(par.Height + par.ScaleB * .000001 * (x - par.Northing) + par.ScaleL * .000001 * (y - par.Easting));

            return tempH;
        }

        /// <summary>
        /// 自由网平差中高程坐标转换计算
        /// </summary>
        /// <param name="par"></param>
        /// <param name="dB"></param>
        /// <param name="dL"></param>
        /// <returns></returns>
        public static double FreeHFixCalus(QUADATIAFreeHFixPar par, double dB, double dL)
        {
            // Unlike TGOHFixCalus, the slopes are used as given, with no ppm factor, and the sum
            // is not negated. The offsets are taken from the stored Latitude and Longitude
            // reference values.
            double tempH = par.Height + par.ScaleB * (dB - par.Latitude) + par.ScaleL * (dL - par.Longitude);

            return tempH;

        }

        #endregion
    }
}
