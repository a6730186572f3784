/*
 * Converts coordinates with two corrections, each a forward and backward pair that works in place
 * on ref arguments: a bilinear regression in latitude and longitude that shifts B, L and H, and a
 * quadratic fit in scaled plane coordinates that moves N, E between the OriRso and OriCsni
 * origins. When Coord.IsEncrypted is 1, each call decrypts its parameter object with the object's
 * own EncryptionPWD and encrypts it again at the end, so the object leaves in the state it came
 * in.
 */
using System;

namespace QUADATIA.CoordLib
{
    public class Malaysian
    {
        public Malaysian()
        {
        }
        /// <summary>
        /// Bilinear surface A00 + A01·B + A10·L + A11·B·L; the callers pass B and L in degrees.
        /// </summary>
        private static double RegressionValue(ParaPolyRegressionOne ST, double B,
            double L)
        {
            return ST.A00 + ST.A01 * B + ST.A10 * L +
                ST.A11 * L * B;
        }
        // 多项式拟合正算
        private static double PolyFitForwardValue(ParaPolyFitOne COO, double N,
            double E)
        {
            return COO.R + N * COO.A1 + E * COO.A2 +
                N * E * COO.A3 + N * N * COO.A4 + E * E * COO.A5;
        }
        // 多项式拟合反算
        private static double PolyFitBackwardValue(ParaPolyFitOne COO, double N,
            double E)
        {
            return COO.R + N * COO.A1 + E * COO.A2 +
                N * E * COO.A3 + N * N * COO.A4 + E * E * COO.A5;
        }


        public static void CalPolyRegForward(
            ref double B, ref double L, ref double H,
            ParaPolyRegression reg)
        {
            double gB;
            double gL;
            double dB;
            double dL;
            double dH;

            //解密
            if (Coord.IsEncrypted == 1)  //由于终止编辑后参数已被解密，所以此处引入参数是否加密的判断
                reg.Decrypt(reg.EncryptionPWD);

            // The regression is evaluated in degrees, so radians are converted first; at 31.2° a
            // North set with A00 1.2 and A01 0.01 gives 1.512.
            gB = B / Math.PI * 180;
            gL = L / Math.PI * 180;

            // The value is divided by 30 and by 3600 and then multiplied by π/180, so 1.512
            // becomes about 2.44e-7 rad; the height term gets no conversion.
            dB = Malaysian.RegressionValue(reg.North, gB, gL) / 30 / 3600 / 180 * Math.PI;
            dL = Malaysian.RegressionValue(reg.East, gB, gL) / 30 / 3600 / 180 * Math.PI;
            dH = Malaysian.RegressionValue(reg.Up, gB, gL);

            B = B + dB;
            L = L + dL;
            H = H + dH;

            //加密
            if (Coord.IsEncrypted == 1)
                reg.Encrypt(reg.EncryptionPWD);
        }
        public static void CalPolyRegBackward(
            ref double B, ref double L, ref double H,
            ParaPolyRegression reg)
        {
            double gB;
            double gL;
            double dB;
            double dL;
            double dH;

            //解密
            if (Coord.IsEncrypted == 1)
                reg.Decrypt(reg.EncryptionPWD);

            // The correction is evaluated at the B, L given here, which are already shifted
            // values, and is then subtracted.
            gB = B / Math.PI * 180;
            gL = L / Math.PI * 180;
            dB = Malaysian.RegressionValue(reg.North, gB, gL) / 30 / 3600 / 180 * Math.PI;
            dL = Malaysian.RegressionValue(reg.East, gB, gL) / 30 / 3600 / 180 * Math.PI;
            dH = Malaysian.RegressionValue(reg.Up, gB, gL);

            B = B - dB;
            L = L - dL;
            H = H - dH;

            //加密
            if (Coord.IsEncrypted == 1)
                reg.Encrypt(reg.EncryptionPWD);
        }

        public static void CalPolyFitForward(
            ref double N, ref double E,
            ParaPolyFit fit)
        {
            double scale;
            double n;
            double e;
            double tempn;
            double tempe;

            //解密
            if (Coord.IsEncrypted == 1)
                fit.Decrypt(fit.EncryptionPWD);

            scale = 20.11678249;    //比例系数

            // Reduced coordinates: divided by scale, measured from the OriRso origin and divided
            // by 10000, the form in which the polynomial is evaluated.
            n = (N / scale - fit.NorthFit.OriRso) / 10000;
            e = (E / scale - fit.EastFit.OriRso) / 10000;
            // One fixed-point step: the estimate removes the fit taken at the raw reduced point,
            // and the lines below evaluate the fit again at that estimate. With OriRso 171500, R
            // 0.3, A1 0.01 and N/scale 171520, n is 0.002 and the estimate is 20 − 0.30002 =
            // 19.69998.
            tempn = n * 10000 - Malaysian.PolyFitForwardValue(fit.NorthFit, n, e);//迭代计算
            tempe = e * 10000 - Malaysian.PolyFitForwardValue(fit.EastFit, n, e);
            n = tempn;
            e = tempe;

            N = N / scale - fit.NorthFit.OriRso - Malaysian.PolyFitForwardValue(fit.NorthFit, n / 10000, e / 10000);
            E = E / scale - fit.EastFit.OriRso - Malaysian.PolyFitForwardValue(fit.EastFit, n / 10000, e / 10000);

            // The corrected offset is moved onto the OriCsni origin and scaled back, so with
            // OriCsni 171510 the example ends near 171529.69998·scale.
            N = (N + fit.NorthFit.OriCsni) * scale;
            E = (E + fit.EastFit.OriCsni) * scale;

            //加密
            if (Coord.IsEncrypted == 1)
                fit.Encrypt(fit.EncryptionPWD);
        }
        public static void CalPolyFitBackward(
            ref double N, ref double E,
            ParaPolyFit fit)
        {
            double scale;
            double n;
            double e;
            double tempn;
            double tempe;

            //解密
            if (Coord.IsEncrypted == 1)
                fit.Decrypt(fit.EncryptionPWD);

            scale = 20.11678249;    //比例系数

            // The inverse starts from the OriCsni side and adds the fit evaluated once, with no
            // iteration, before returning to the OriRso origin.
            n = (N / scale - fit.NorthFit.OriCsni) / 10000;
            e = (E / scale - fit.EastFit.OriCsni) / 10000;

            tempn = n * 10000 + fit.NorthFit.OriRso + Malaysian.PolyFitBackwardValue(fit.NorthFit, n, e);
            tempe = e * 10000 + fit.EastFit.OriRso + Malaysian.PolyFitBackwardValue(fit.EastFit, n, e);

            N = tempn * scale;
            E = tempe * scale;

            //加密
            if (Coord.IsEncrypted == 1)
                fit.Encrypt(fit.EncryptionPWD);
        }
    }
}
