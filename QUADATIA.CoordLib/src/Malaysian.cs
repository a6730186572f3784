/*
 * Applies fitted polynomial corrections: a bilinear regression in latitude and longitude that
 * shifts geodetic B, L, H, and a quadratic surface fit that maps grid N, E through a scale factor
 * and origin offsets. Each public method brackets its arithmetic with Decrypt and Encrypt calls on
 * the parameter object when Coord.IsEncrypted is 1, so the coefficients are read decrypted and the
 * object is encrypted again on normal return. Backward methods apply the same corrections with the
 * opposite sign or order.
 */
using System;


namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 经验坐标系转换类 
    /// </summary>
    public class Malaysian
    {
        #region 参数拟合系数修正计算

        #region 平面参数拟合计算
        /// <summary>
        /// 平面参数拟合计算
        /// </summary>
        /// <param name="para"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        static private double RegressionValue(ParaPolyRegressionOne para, double B, double L)
        {
            // Bilinear surface in degrees: A01 multiplies latitude B, A10 longitude L and A11
            // their product.
            double value = para.A00 + para.A01 * B + para.A10 * L + para.A11 * L * B;
            return value;
        }

        #endregion 平面参数拟合计算

        #region 二次曲面(高程异常)参数拟合计算
        static private double PolyFitValue(ParaPolyFitOne para, double B, double L)
        {
            double x = B;
            double y = L;
            // Quadratic surface R + A1·x + A2·y + A3·xy + A4·x² + A5·y² in the scaled coordinates
            // supplied by the caller.
            double fE = para.R + x * para.A1 + y * para.A2 +
                x * y * para.A3 + x * x * para.A4 + y * y * para.A5;
            return fE;
        }
        #endregion 二次曲面(高程异常)参数拟合计算

        #region 二次曲面参数拟合计算（反算）
        static private double PolyFitInverseValue(ParaPolyFitOne para, double B, double L)
        {
            double x = B;
            double y = L;

            // Same surface as PolyFitValue; CalPolyFitBackward evaluates it at offsets taken from
            // OriCsni rather than OriRso.
            double fE = para.R + x * para.A1 + y * para.A2 +
                x * y * para.A3 + x * x * para.A4 + y * y * para.A5;
            return fE;
        }
        #endregion 二次曲面参数拟合计算（反算）

        #endregion 参数拟合系数修正计算

        #region 高程异常拟合计算

        /// <summary>
        /// 大地坐标的高程模型计算(实际相位中心修正得到的是相位中心的大地坐标)【大地->大地】
        /// </summary>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        static public void CalPolyRegForward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
        {
            //2012.7.20 解密
            if (Coord.IsEncrypted == 1)
                reg.Decrypt(reg.EncryptionPWD);

            // The regression takes degrees; B and L arrive and leave in radians.
            double B1 = B / Math.PI * 180;//度
            double L1 = L / Math.PI * 180;//度
            // The N and E outputs are divided by 30 and by 3600 and scaled by π/180 into radians
            // before being added; U is added as is.
            double dX = RegressionValue(reg.N, B1, L1) / 30.0 / 3600.0 / 180.0 * Math.PI;//弧度
            double dY = RegressionValue(reg.E, B1, L1) / 30.0 / 3600.0 / 180.0 * Math.PI;//弧度
            double dZ = RegressionValue(reg.U, B1, L1);//米
            //大地坐标改正后的
            B = B + dX;
            L = L + dY;
            H = H + dZ;

            //2012.7.20 加密
            if (Coord.IsEncrypted == 1)
                reg.Encrypt(reg.EncryptionPWD);
        }

        /// <summary>
        /// 大地坐标的高程模型计算(计算相位中心大地坐标得到的是相位中心的大地坐标)【大地->大地】
        /// </summary>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        static public void CalPolyRegBackward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
        {
            //2012.7.20 解密
            if (Coord.IsEncrypted == 1)
                reg.Decrypt(reg.EncryptionPWD);
            // Corrections are evaluated at the input point and subtracted, so Forward then
            // Backward returns the start only as far as the correction changes little between the
            // two points.
            double B1 = B / Math.PI * 180;//度
            double L1 = L / Math.PI * 180;//度
            double dX = RegressionValue(reg.N, B1, L1) / 30.0 / 3600.0 / 180.0 * Math.PI;//弧度
            double dY = RegressionValue(reg.E, B1, L1) / 30.0 / 3600.0 / 180.0 * Math.PI;//弧度
            double dZ = RegressionValue(reg.U, B1, L1);//米
            //大地坐标改正后的
            B = B - dX;
            L = L - dY;
            H = H - dZ;

            //2012.7.20 加密
            if (Coord.IsEncrypted == 1)
                reg.Encrypt(reg.EncryptionPWD);
        }

        #endregion 高程异常拟合计算

        #region 平面(拟合)计算
        /// <summary>
        /// 经验公式法(高斯->高斯)
        /// </summary>
        /// <param name="N"></param>
        /// <param name="E"></param>
        /// <param name="fit"></param>
        static public void CalPolyFitForward(ref double N, ref double E, ParaPolyFit fit)
        {
            //2012.7.20 解密
            if (Coord.IsEncrypted == 1)
                fit.Decrypt(fit.EncryptionPWD);

            // N and E are divided by ppp at the start and multiplied by it at the end; x and y are
            // offsets from OriRso divided by 10000 for the surface.
            double ppp = 20.11678249;//换算参数
            double x = (N / ppp - fit.N.OriRso) / 10000.0;
            double y = (E / ppp - fit.E.OriRso) / 10000.0;

            // One correction pass: xx and yy are the offsets minus the correction at the first
            // point, and the correction is evaluated again at xx/10000, yy/10000 and subtracted
            // from the original offset.
            double xx = x * 10000 - PolyFitValue(fit.N, x, y);
            double yy = y * 10000 - PolyFitValue(fit.E, x, y);

            x = xx;
            y = yy;

            N = N / ppp - fit.N.OriRso - PolyFitValue(fit.N, x / 10000.0, y / 10000.0);
            E = E / ppp - fit.E.OriRso - PolyFitValue(fit.E, x / 10000.0, y / 10000.0);

            // Adding OriCsni moves the result to the target origin before scaling back by ppp.
            N = (N + fit.N.OriCsni) * ppp;
            E = (E + fit.E.OriCsni) * ppp;

            //2012.7.20 加密
            if (Coord.IsEncrypted == 1)
                fit.Encrypt(fit.EncryptionPWD);
        }

        /// <summary>
        /// 经验公式法(高斯->高斯)
        /// </summary>
        /// <param name="N"></param>
        /// <param name="E"></param>
        /// <param name="fit"></param>
        static public void CalPolyFitBackward(ref double N, ref double E, ParaPolyFit fit)
        {
            //2012.7.20 解密
            if (Coord.IsEncrypted == 1)
                fit.Decrypt(fit.EncryptionPWD);

            double ppp = 20.11678249;//换算参数
            // Inverse direction: offsets are taken from OriCsni, then OriRso and the surface value
            // at that point are added in a single pass, without the second evaluation the forward
            // method makes.
            double x = (N / ppp - fit.N.OriCsni) / 10000.0;
            double y = (E / ppp - fit.E.OriCsni) / 10000.0;

            //计算元素
            double txx = x * 10000 + fit.N.OriRso + PolyFitInverseValue(fit.N, x, y);
            double tyy = y * 10000 + fit.E.OriRso + PolyFitInverseValue(fit.E, x, y);

            x = txx;
            y = tyy;

            N = x * ppp;
            E = y * ppp;

            //2012.7.20 加密
            if (Coord.IsEncrypted == 1)
                fit.Encrypt(fit.EncryptionPWD);
        }
        #endregion 平面(拟合)计算
    }
}
