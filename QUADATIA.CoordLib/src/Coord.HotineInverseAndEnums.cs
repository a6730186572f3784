/*
 * Converts Hotine oblique Mercator grid coordinates back to latitude and longitude, and defines
 * the enumerations that name projections, datum conversion models and plane and height fitting
 * modes. The inverse method derives e² from the inverse flattening and then takes one of two
 * routes. When the centre-line azimuth is a right angle, it maps through a conformal sphere and
 * iterates for latitude. Otherwise it uses closed-form hyperbolic expressions and a series from
 * conformal to geodetic latitude. Results leave through the ref parameters B and L in radians.
 */
using System;

namespace QUADATIA.CoordLib {
    public partial class Coord {

        #region 常用函数

        /// <summary>
        /// Hotine斜轴墨卡托投影反算：已知x、y，求B、L
        /// </summary>
        /// <param name="a"> 椭球长半轴，单位：米 </param>
        /// <param name="f"> 扁率倒数 </param>
        /// <param name="B0"> 投影中心纬度，单位：弧度 </param>
        /// <param name="L0"> 投影中心经度，单位：弧度 </param>
        /// <param name="Kc"> 比例因子 </param>
        /// <param name="B1"> 中心线方位角，单位：弧度 </param>
        /// <param name="B2"> 格网旋转角，单位：弧度 </param>
        /// <param name="x"> 横坐标值，单位：米 </param>
        /// <param name="y"> 纵坐标值，单位：米 </param>
        /// <param name="B"> 纬度值，单位：弧度 </param>
        /// <param name="L"> 经度值，单位：弧度 </param>
        public static void Mecator_HotineOblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L) {
            double e, e2;

            // With f as inverse flattening, e² = 1 − (1 − 1/f)²; for f = 298.257223563 that gives
            // 1/f ≈ 0.0033528 and e² ≈ 0.0066944.
            e2 = 1 - Pow(1 - 1 / f, 2);
            e = Sqrt(e2);
            // When e2formula is 1 and the ellipsoid matches these two exact literals, fixed
            // rounded e and e² replace the computed ones; exact double comparison means any other
            // spelling of the parameters skips this.
            if (e2formula == 1) {
                if (a == 6377298.556 && f == 300.8017) {
                    e = 0.081472981;
                    e2 = 0.006637847;
                }
            }
            // An azimuth within 1e-6 rad of π/2 takes the spherical route; this branch reads
            // neither Kc nor B2.
            if (Math.Abs(B1 - Math.PI / 2) < 1e-6) {
                double r, A, Bc, K0, K, L1, Br, Lr, b, n;
                // r is √(MN), the geometric mean radius of curvature at B0, used as the sphere
                // radius; A is the longitude ratio between sphere and ellipsoid, Bc the sphere
                // latitude of the centre and K0 the constant that makes the isometric latitudes
                // agree there.
                r = a * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
                A = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
                Bc = ArcSin(Sin(B0) / A);
                K0 = Ln(Tan(Math.PI / 4 + Bc / 2)) - A * Ln(Tan(Math.PI / 4 + B0 / 2)) + A * e / 2 * Ln((1 + e * Sin(B0)) / (1 - e * Sin(B0)));

                // y/r is taken as the oblique longitude K, and x/r is inverted as a spherical
                // Mercator ordinate: 2(atan(e^(x/r)) − π/4) gives the oblique latitude L1.
                K = y / r;
                L1 = 2 * (ArcTan(Math.Exp(x / r)) - Math.PI / 4);

                // Rotates the oblique spherical point back to normal spherical latitude Br and
                // longitude Lr; using ArcTan rather than a two-argument form keeps Lr within ±π/2.
                Br = ArcSin(Cos(Bc) * Sin(L1) + Sin(Bc) * Cos(L1) * Cos(K));
                Lr = ArcTan(Sin(K) / (Cos(Bc) * Cos(K) - Sin(Bc) * Tan(L1)));

                // Dividing by A maps sphere longitude back to ellipsoid longitude.
                L = L0 + Lr / A;
                B = Br;
                b = 0;
                // Fixed-point iteration from B = Br: each pass rebuilds the ellipsoid isometric
                // latitude from the previous B, where e·ln tan(π/4 + asin(e sin B)/2) equals
                // (e/2)·ln((1 + e sin B)/(1 − e sin B)). It stops once successive values differ by
                // at most 1e-14 rad.
                do {
                    n = B;
                    b = (Ln(Tan(Math.PI / 4 + Br / 2)) - K0) / A + e * Ln(Tan(Math.PI / 4 + ArcSin(e * Sin(n)) / 2));
                    B = 2 * ArcTan(Math.Exp(b)) - Math.PI / 2;
                } while (Math.Abs(B - n) > 1e-14);
            } else {
                double DR, DT, DS, DV, DM;
                double A;
                double t;
                double K;
                double V;
                double E;
                double Sf;
                double Lc, Sh, Ch, Sn, U, Q, X;

                A = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
                // DR scales A by Kc and by the radius √(MN) at B0; DT is the isometric term of B0
                // and DS a ratio of radii.
                DR = a * A * Kc * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
                DT = Tan(Math.PI / 4 - B0 / 2) / Pow((1 - e * Sin(B0)) / (1 + e * Sin(B0)), e / 2);
                DS = A * Sqrt(1 - e2) / (Cos(B0) * Sqrt(1 - e2 * Pow(Sin(B0), 2)));
                // DV takes the sign of B0 from the square root, except when DS < 1, where DS² − 1
                // would be negative.
                if (DS < 1) {
                    DV = DS;
                } else {
                    DV = DS + Sqrt(DS * DS - 1) * Sign(B0);
                }
                DM = DV * Pow(DT, A);

                // K and V give the centre-line azimuth on the sphere; Lc moves L0 to the longitude
                // where the sphere's centre line crosses the equator.
                K = (DV - 1 / DV) / 2;
                V = Asin(Sin(B1) / DS);

                Lc = L0 - Asin(K * Tan(V)) / A;

                // Rotating x, y by the grid angle B2 gives Sf across and t along the centre line;
                // with B2 = 0, Sf = y and t = x.
                Sf = y * Cos(B2) - x * Sin(B2);
                t = x * Cos(B2) + y * Sin(B2);
                // E = e^(−A·Sf/DR); Sh and Ch are its hyperbolic sine and cosine, combined with Sn
                // and V into U, from which Q recovers the isometric term.
                E = Pow(EulerNumber, -1 * A * Sf / DR);
                Sh = (E - 1 / E) / 2;
                Ch = (E + 1 / E) / 2;
                Sn = Sin(A * t / DR);
                U = (Sn * Cos(V) + Sh * Sin(V)) / Ch;

                Q = Pow(DM / Sqrt((1 + U) / (1 - U)), 1 / A);
                // X is the conformal latitude; the series in sin 2X to sin 8X, with powers of e²
                // up to e⁸, turns it into geodetic latitude.
                X = Math.PI / 2 - 2 * Atan(Q);
                B = X + Sin(2 * X) * (0.5 * e2 + 5.0 / 24.0 * Pow(e2, 2) + 1.0 / 12.0 * Pow(e2, 3) + 13.0 / 360.0 * Pow(e2, 4))
                      + Sin(4 * X) * (7.0 / 48.0 * Pow(e2, 2) + 29.0 / 240.0 * Pow(e2, 3) + 811.0 / 11520.0 * Pow(e2, 4))
                      + Sin(6 * X) * (7.0 / 120.0 * Pow(e2, 3) + 81.0 / 1120.0 * Pow(e2, 4))
                      + Sin(8 * X) * (4279.0 / 161280.0 * Pow(e2, 4));
                L = Lc - Atan((Sh * Cos(V) - Sn * Sin(V)) / Cos(A * t / DR)) / A;
            }
        }

        /// <summary>
        /// Members take default values in order from 0, so reordering changes any stored or
        /// compared numbers.
        /// </summary>
        public enum ProjectionEnum {
            Guas3,
            Guass6,
            Guass_Userdefine,
            Mecator,
            UTM,
            TM_South,
            Lambert_1CCP,
            Lambert_2CCP,
            Oblique_Stereo,
            Mecator_Oblique,
            Mecator_Hotine_Oblique,
            Double_Stereographic,
            CassiniSoldner
        }

        #endregion

        #region 通用变量定义
        public enum ConvertEnum {
            None = 0,
            Bursa,
            Modensky,
            Onetouch,
            PolynomialRegression
        };

        /// <summary>
        /// 面拟合方式模式枚举
        /// </summary>
        public enum PaneEnum {
            None,
            Four,
            TGO,
            Grid,
            FreeSurvey,
            PolynomialFitting,
            /// <summary>
            /// Each alias shares the value of the member it names, so FourPar equals Four; a switch
            /// cannot list both, and ToString on such a value may return either name.
            /// </summary>
            FourPar = Four,
            EightPar = TGO,
            XyGrid = Grid,
            MultiQuadraticSurface = FreeSurvey,
            PolyFit = PolynomialFitting
        };

        /// <summary>
        /// 高程拟合方式模式枚举
        /// </summary>
        public enum HighEnum {
            None,
            HFix,
            TGO,
            Grid,
            FreeSurvey,
        };
        
        /// <summary>
        /// HFix拟合方式模式枚举
        /// </summary>
        public enum HFixEnum {
            None,
            Constant,
            Pane,
            Curve
        };

        #endregion
    }
}
