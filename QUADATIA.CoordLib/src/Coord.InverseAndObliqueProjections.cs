/*
 * Converts plane coordinates back to geodetic latitude and longitude for several projections:
 * Mercator, a transverse Gauss/UTM series with northern and southern sign conventions, Lambert
 * conic with one or two standard parallels, and oblique stereographic. It also maps in both
 * directions for an oblique Mercator, with a second forward variant that has a sphere-only path.
 * Every public method takes the ellipsoid as semi-major axis a and flattening denominator f,
 * derives e² as 1 − (1 − 1/f)², works in radians and returns its results through ref parameters,
 * with x running along the meridian and y across it. The methods read the class members Tolerance,
 * EulerNumber and e2formula and call FindRoots and SolveLatitudeIteratively. Mecator_Oblique_Btox
 * and Mecator_Oblique_xtoB build the same constants, so the inverse matches the forward only while
 * both stay in step.
 */
using System;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        #region 墨卡托投影

        /// <summary>
        /// 墨卡托投影的平面直角坐标到经纬度的计算方法(x,y代表土50公里直角坐标系)
        /// </summary>
        /// <param name="a">椭球长轴</param>
        /// <param name="f">扁率 是1除以椭球扁率分母</param>
        /// <param name="h">观测点大地高</param>
        /// <param name="Bc">中心纬度</param>
        /// <param name="x">平面直角横轴x</param>
        /// <param name="y">平面直角纵轴y</param>
        /// <param name="B0">标准纬度</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="m_B">待求纬度</param>
        /// <param name="m_L">待求经度</param>
        public static void Mercator_xtoB(double a, double f, double h, double Bc, double x, double y, double B0, double L0, ref double m_B, ref double m_L)
        {
            double r, As, A, Bf, Bf1;
            double[] BL = new double[2];
            double H2;
            // f1 is e², because 1 − 1/f is b/a; for example f = 298.3 gives f1 ≈ 0.00669.
            double f1 = 1 - Math.Pow((1 - 1 / f), 2);
            // The height term h·(1 − e² sin² Bc)/√(1 − e²) is added to a, so all later radii use
            // an axis enlarged for the point's height; h = 0 leaves a unchanged.
            H2 = h * (1 - f1 * Math.Pow(Math.Sin(Bc), 2)) / Math.Sqrt(1 - f1);
            a = a + H2;

            r = Math.Sqrt(1 - Math.Pow((1 - 1 / f), 2));
            // As = a·cos B0/√(1 − e² sin² B0) is the radius of the parallel at B0; it divides y to
            // give longitude and x to give latitude, and at B0 = 0 it is just a.
            As = a * Math.Cos(B0) / Math.Sqrt(1 - Math.Pow(r * Math.Sin(B0), 2));
            // Longitude is linear in y: every As metres of y adds one radian to L0.
            m_L = L0 + y / As;
            // Bf is the isometric latitude of B0, ln(tan(π/4 + B0/2)·((1 − e sin B0)/(1 + e sin
            // B0))^(e/2)); dividing Log10 by Log10(EulerNumber) takes the logarithm to base
            // EulerNumber.
            Bf = Math.Tan(Math.PI / 4 + B0 / 2) * Math.Pow((1 - r * Math.Sin(B0)) / (1 + r * Math.Sin(B0)), r / 2);
            Bf = Math.Log10(Bf) / Math.Log10(EulerNumber);
            // The offset −As·Bf is used only when |B0| is inside Tolerance; for any other B0 the
            // offset is zero and x is taken as it stands.
            if (Math.Abs(B0) < Tolerance)
            {
                Bf1 = -1 * As * Bf;
            }
            else
            {
                Bf1 = 0;
            }
            // A becomes EulerNumber raised to (x − Bf1)/As, written as a power of 10 times log10
            // EulerNumber: the exponential of the isometric latitude that x implies.
            A = (x - Bf1) / As;
            A = Math.Pow(10, A * Math.Log10(EulerNumber));

            // FindRoots receives e, the target A, the range −π/2 to π/2, a step of 0.2, Tolerance
            // and the BL buffer; the latitude is then read from BL[0], so BL needs at least one
            // slot.
            FindRoots(r, A, -Math.PI / 2, Math.PI / 2, 0.2, Tolerance, BL, 1);
            m_B = BL[0];
        }

        #endregion

        #region<高斯平面坐标反算>
        /// <summary>
        /// <高斯平面坐标系>
        /// </summary>
        /// <param name="a">椭球长轴a,采用1975国际椭球参数时，a=6378140</param>
        /// <param name="f">椭球扁率f,采用1975国际椭球参数时，f=298.3</param>
        /// <param name="h">观测点大地高</param>
        /// <param name="Bc">中心纬度 </param>
        /// <param name="x">平面直角横轴x</param>
        /// <param name="y">平面直角纵轴y</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="m_B">待求纬度</param>
        /// <param name="m_L">待求经度</param>
        #endregion
        public static void UtmXyToLatLon(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            // e2 is e², and e1 is the second eccentricity squared, e²/(1 − e²).
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double e1 = e2 / (1 - e2), nf, Mf, n, m1, m2, m3, m4, m;
            // r, rr, rrr and rrrr are the meridian arc series coefficients in e2 up to its third
            // power; the next lines use them to get the arc length from the equator to Bc.
            double r = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
            double rr = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
            double rrr = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
            double rrrr = Math.Pow(e2, 3) * 35 / 3072;
            m = a * (r * Bc - rr * Math.Sin(2 * Bc) + rrr * Math.Sin(4 * Bc) - rrrr * Math.Sin(6 * Bc));//计算常数M
            // Adding x to the arc at Bc gives the arc to the footpoint, so x counts northward from
            // the parallel Bc; with Bc = 0 the arc is x itself.
            m4 = m + x;
            // Dividing by a times the r series turns the footpoint arc into the rectifying
            // latitude n.
            n = m4 / (a * (1 - e2 / 4 - 3 * Math.Pow(e2, 2) / 64 - 5 * Math.Pow(e2, 3) / 256));
            // m1 is (1 − √(1 − e²))/(1 + √(1 − e²)) here; the four sine terms turn n into the
            // footpoint latitude m2, whose meridian arc equals m4.
            m1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            m2 = n + (m1 * 3 / 2 - Math.Pow(m1, 3) * 27 / 32) * Math.Sin(2 * n);
            m2 = m2 + (Math.Pow(m1, 2) * 21 / 16 - Math.Pow(m1, 4) * 55 / 32) * Math.Sin(4 * n);
            m2 = m2 + Math.Pow(m1, 3) * 151 / 96 * Math.Sin(6 * n);
            m2 = m2 + Math.Pow(m1, 4) * 1097 / 512 * Math.Sin(8 * n);
            // Mf and nf are the meridian and prime vertical radii of curvature at the footpoint
            // latitude m2.
            Mf = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(m2), 2), 1.5);//计算常数Mf
            nf = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(m2), 2));
            // m1, m3 and m are reused from here: m1 becomes tan² m2, m3 becomes e1·cos² m2 and m
            // becomes y/nf, no longer the arc.
            m1 = Math.Pow(Math.Tan(m2), 2);
            m3 = e1 * Math.Pow(Math.Cos(m2), 2);
            m = y / nf;
            // Latitude is the footpoint latitude minus a series in even powers of y/nf up to the
            // sixth; with y = 0 the series vanishes and m_B equals m2.
            m_B = Math.Pow(m, 2) / 2 - (5 + 3 * m1 + 10 * m3 - 4 * Math.Pow(m3, 2) - 9 * e1) * Math.Pow(m, 4) / 24 + (61 + 90 * m1 + 298 * m3 + 45 * Math.Pow(m1, 2) - 252 * e1 - 3 * Math.Pow(m3, 2)) * Math.Pow(m, 6) / 720;
            m_B = m2 - nf * Math.Tan(m2) / Mf * m_B;
            // Longitude is a series in odd powers of y/nf up to the fifth, divided by cos m2 and
            // added to L0; y = 0 gives exactly L0, and near a pole the quotient grows without
            // bound.
            m_L = m - (1 + 2 * m1 + m3) * Math.Pow(m, 3) / 6 + (5 - 2 * m3 + 28 * m1 - 3 * Math.Pow(m3, 2) + 8 * e1 + 24 * Math.Pow(m1, 2)) * Math.Pow(m, 5) / 120;
            m_L = L0 + m_L / Math.Cos(m2);
        }

        #region 南奥高斯平面坐标反算
        /// <summary>
        /// Same series as UtmXyToLatLon, but the arc is m − x and the series variable is −y/nf, so
        /// calling it with (x, y) gives the same result as UtmXyToLatLon with (−x, −y).
        /// </summary>
        public static void UTM_South_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double e1 = e2 / (1 - e2), nf, Mf, n, m1, m2, m3, m4, m;
            double r = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
            double rr = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
            double rrr = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
            double rrrr = Math.Pow(e2, 3) * 35 / 3072;
            m = a * (r * Bc - rr * Math.Sin(2 * Bc) + rrr * Math.Sin(4 * Bc) - rrrr * Math.Sin(6 * Bc));//计算常数M
            // x is subtracted here, so a positive x moves the footpoint south of Bc.
            m4 = m - x;
            n = m4 / (a * (1 - e2 / 4 - 3 * Math.Pow(e2, 2) / 64 - 5 * Math.Pow(e2, 3) / 256));
            m1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            m2 = n + (m1 * 3 / 2 - Math.Pow(m1, 3) * 27 / 32) * Math.Sin(2 * n);
            m2 = m2 + (Math.Pow(m1, 2) * 21 / 16 - Math.Pow(m1, 4) * 55 / 32) * Math.Sin(4 * n);
            m2 = m2 + Math.Pow(m1, 3) * 151 / 96 * Math.Sin(6 * n);
            m2 = m2 + Math.Pow(m1, 4) * 1097 / 512 * Math.Sin(8 * n);
            Mf = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(m2), 2), 1.5);//计算常数Mf
            nf = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(m2), 2));
            m1 = Math.Pow(Math.Tan(m2), 2);
            m3 = e1 * Math.Pow(Math.Cos(m2), 2);
            // With y negated, a positive y yields longitudes less than L0.
            m = -y / nf;
            m_B = Math.Pow(m, 2) / 2 - (5 + 3 * m1 + 10 * m3 - 4 * Math.Pow(m3, 2) - 9 * e1) * Math.Pow(m, 4) / 24 + (61 + 90 * m1 + 298 * m3 + 45 * Math.Pow(m1, 2) - 252 * e1 - 3 * Math.Pow(m3, 2)) * Math.Pow(m, 6) / 720;
            m_B = m2 - nf * Math.Tan(m2) / Mf * m_B;
            m_L = m - (1 + 2 * m1 + m3) * Math.Pow(m, 3) / 6 + (5 - 2 * m3 + 28 * m1 - 3 * Math.Pow(m3, 2) + 8 * e1 + 24 * Math.Pow(m1, 2)) * Math.Pow(m, 5) / 120;
            m_L = L0 + m_L / Math.Cos(m2);
        }
        #endregion

        #region<兰伯特割圆锥投影一标准纬线平面坐标反算>

        /// <summary>
        /// <lambert割圆锥投影一标准纬线平面坐标的转换方法>
        /// <param name="a">椭球的长轴</param>
        /// <param name="f">椭球的扁率</param>
        /// <param name="B0">参考椭球的标准纬线</param>
        /// <param name="L0">参考椭球的中央子午线</param>
        /// <param name="k0">参考椭球的中央经线长度比</param>
        /// <param name="x">平面直角横轴x</param>
        /// <param name="y">平面直角纵轴y</param>
        /// <param name="m_B">待求纬度</param>
        /// <param name="m_L">待求经度</param>          
        #endregion
        public static void Lambert_CC1SP_xtoB(double a, double f, double B0, double L0, double k0, double x, double y, ref double m_B, ref double m_L)
        {
            double d, r, s;
            // e1 is e² and s is e; d is cos B0/√(1 − e² sin² B0) and r is the conformal function t
            // of B0, tan(π/4 − B0/2) over ((1 − e sin B0)/(1 + e sin B0))^(e/2).
            double e1 = 1 - Math.Pow(1 - 1 / f, 2);
            s = Math.Sqrt(e1);
            d = Math.Cos(B0) / (Math.Sqrt(1 - e1 * Math.Pow(Math.Sin(B0), 2)));
            r = Math.Tan(Math.PI / 4 - B0 / 2) / (Math.Pow((1 - s * Math.Sin(B0)) / (1 + s * Math.Sin(B0)), s / 2));
            // ii = sin B0 acts as the cone constant and Bf = d/(ii·r^ii) scales radii; B0 = 0
            // gives ii = 0, and the division yields infinity.
            double ii = Math.Sin(B0), Bf;
            Bf = d / (ii * Math.Pow(r, ii));
            double O = 0;
            // O is the radius of the origin parallel, a·Bf·r^ii·k0; it stays 0 when B0 is within
            // Tolerance of π/2.
            if ((Math.Abs(B0 - Math.PI / 2) > Tolerance))
            {
                O = a * Bf * Math.Pow(r, ii) * k0;
            }
            double Asr;
            // O − x is the radius component along the central meridian and y the part across it;
            // Math.Atan keeps θ within ±π/2.
            Asr = Math.Atan(y / (O - x));
            // Longitude is θ divided by the cone constant: θ = 0.01 with ii = 0.5 gives 0.02 rad
            // east of L0.
            m_L = Asr / (ii) + L0;
            double Asmr;
            Asmr = Math.Sqrt(Math.Pow(y,2) + Math.Pow(O - x, 2));
            // ρ takes the sign of ii, so for a southern B0 (ii < 0) it is negative before the
            // power.
            Asmr = Math.Abs(Asmr) * ii / Math.Abs(ii);
            // rr = (ρ/(a·Bf·k0))^(1/ii) recovers the conformal function t of the point; at x = 0
            // and y = 0, ρ equals O and rr equals r.
            double rr = Math.Pow(Asmr / (a * Bf * k0), 1 / ii);
            // The latitude comes back in m_B from SolveLatitudeIteratively, given rr, the
            // eccentricity s, 1e-8 and 20; m_B is passed by ref, so its incoming value goes in as
            // well.
            SolveLatitudeIteratively(ref m_B, 1e-8, 20, rr, s);
        }

        #region<兰伯特割圆锥投影二标准纬线平面坐标反算>
        /// <summary>
        /// <lambert割圆锥投影二标准纬线平面坐标的转换方法>
        /// <param name="a">椭球的长轴</param>
        /// <param name="f">椭球的扁率</param>
        /// <param name="B0">参考椭球的标准纬线</param>
        /// <param name="L0">参考椭球的中央子午线</param>
        /// <param name="B1">第一南纬</param>
        /// <param name="B2">第二标准纬度</param>
        /// <param name="x">平面直角横轴x</param>
        /// <param name="y">平面直角纵轴y</param>
        /// <param name="m_B">待求纬度</param>
        /// <param name="m_L">待求经度</param> 
        #endregion
        public static void Lambert_CC2SP_xtoB(double a, double f, double B0, double L0, double B1, double B2, double x, double y, ref double m_B, ref double m_L)
        {
            double d, r, As, Is, Bf, s;
            double e1 = 1 - Math.Pow(1 - 1 / f, 2);
            s = Math.Sqrt(e1);
            // d and r are cos B/√(1 − e² sin² B) at B1 and B2; As, Is and Bf are the conformal
            // function t at B1, B2 and the origin latitude B0.
            d = Math.Cos(B1) / (Math.Sqrt(1 - e1 * Math.Pow(Math.Sin(B1), 2)));
            r = Math.Cos(B2) / (Math.Sqrt(1 - e1 * Math.Pow(Math.Sin(B2), 2)));
            As = Math.Tan(Math.PI / 4 - B1 / 2) / (Math.Pow((1 - s * Math.Sin(B1)) / (1 + s * Math.Sin(B1)), s / 2));
            Is = Math.Tan(Math.PI / 4 - B2 / 2) / (Math.Pow((1 - s * Math.Sin(B2)) / (1 + s * Math.Sin(B2)), s / 2));
            Bf = Math.Tan(Math.PI / 4 - B0 / 2) / (Math.Pow((1 - s * Math.Sin(B0)) / (1 + s * Math.Sin(B0)), s / 2));
            // n = ln(d/r)/ln(As/Is); a ratio of base-10 logs equals the ratio of natural logs, so
            // the base cancels. B1 equal to B2 makes it 0/0.
            double n = Math.Log10(d / r) / Math.Log10(As / Is);
            // k = d/(n·As^n) is taken at B1; given how n is formed, r/(n·Is^n) at B2 is the same
            // value.
            double k = d / (n * Math.Pow(As, n));
            double O = 0;
            // O = a·k·Bf^n is the origin radius, left 0 near π/2; unlike the one-parallel method,
            // no scale factor enters.
            if ((Math.Abs(B0 - Math.PI / 2) > Tolerance))
            {
                O = a * k * Math.Pow(Bf, n);
            }
            double Asr;
            // Longitude is θ/n plus L0, as in the one-parallel method.
            Asr = Math.Atan(y / (O - x));
            m_L = Asr / n + L0;
            double Asmr;
            Asmr = Math.Sqrt(y * y + Math.Pow(O - x, 2));
            // ρ takes the sign of n, and rr = (ρ/(a·k))^(1/n) is the point's t, which
            // SolveLatitudeIteratively turns into m_B.
            Asmr = Math.Abs(Asmr) * n / Math.Abs(n);
            double rr = Math.Pow(Asmr / (a * k), 1 / n);
            SolveLatitudeIteratively(ref m_B, 1e-8, 20, rr, s);
        }
        #region<斜轴立体投影反算>
        /// <summary>
        /// <斜轴立体投影>
        /// </summary>
        /// <param name="a">椭球长轴a,采用1975国际椭球参数时，a=6378140</param>
        /// <param name="f">椭球扁率的分母,采用1975国际椭球参数时，C=298.3</param>
        /// <param name="B0">标准纬度</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="k0">中央子午线上的长度比</param>
        /// <param name="m_B">待求纬度</param>
        /// <param name="m_L">待求经度</param>
        /// <param name="m_x">x横坐标</param>
        /// <param name="m_y">y纵坐标</param>
        #endregion
        public static void Stereo_Oblique_xtoB(double a, double f, double B0, double L0, double k0,  double m_x, double m_y, ref double m_B, ref double m_L)
        {
            double e;
            // f1 is e² and e is its square root.
            double f1 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(f1);
            double x, y, Dm;
            // M0 and n0 are the meridian and prime vertical radii at B0, so x = √(M0·n0) is the
            // sphere radius and y is the exponent √(1 + e² cos⁴ B0/(1 − e²)) that scales
            // longitude; the input point is m_x, m_y, not x, y.
            double M0 = a * (1 - f1) / Math.Pow(1 - f1 * Math.Pow(Math.Sin(B0), 2), 1.5);
            double n0 = a / Math.Sqrt(1 - f1 * Math.Pow(Math.Sin(B0), 2));
            x = Math.Sqrt(M0 * n0);
            y = Math.Sqrt(1 + (f1 * Math.Pow(Math.Cos(B0), 4)) / (1 - f1));
            // Bfa raises ((1 + sin B0)/(1 − sin B0))·((1 − e sin B0)/(1 + e sin B0))^e to the
            // power y.
            double Bfm = (1 + Math.Sin(B0)) / (1 - Math.Sin(B0));
            double Bfr = (1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0));
            double Bfa = Math.Pow(Bfm * (Math.Pow(Bfr, e)), y);
            double Bfb;
            double Bfc = (Bfa - 1) / (Bfa + 1);
            // Dm scales Bfa, and Deta = asin((Dm·Bfa − 1)/(Dm·Bfa + 1)) is the origin's latitude
            // on the sphere.
            Dm = (y + Math.Sin(B0)) * (1 - Bfc) / ((y - Math.Sin(B0)) * (1 + Bfc));
            Bfb = Dm * Bfa;
            double Deta = Math.Asin((Bfb - 1) / (Bfb + 1));
            double Asojm = L0;
            // Ked = 2·x·k0·tan(π/4 − Deta/2), and Ked1 adds 4·x·k0·tan Deta; both are distances
            // along the x axis used as bases for the two angles below.
            double Ked = 2 * x * k0 * Math.Tan(Math.PI / 4 - Deta / 2);
            double Ked1 = 4 * x * k0 * Math.Tan(Deta) + Ked;
            double AS = Math.Atan(m_y * k0 / (Ked1 + m_x * k0));
            double Asojd3 = Math.Atan(m_y * k0 / (Ked - m_x * k0)) - AS;
            double Ljd1;
            double Lj = Asojd3 + 2 * AS + Asojm;
            Ljd1 = Deta + 2 * Math.Atan((m_x * k0 - m_y * k0 * Math.Tan(Asojd3 / 2)) / (2 * x * k0));
            // The sphere longitude offset Asojd3 + 2·AS is divided by y to return to the
            // ellipsoid; m_x = m_y = 0 makes both angles 0, so m_L = L0 and Ljd1 = Deta.
            m_L = (Lj - Asojm) / y + Asojm;
            // Bfj = ln((1 + sin Ljd1)/(Dm·(1 − sin Ljd1)))/(2y) to base EulerNumber is the
            // isometric latitude the result must match; at Ljd1 = Deta it equals the isometric
            // latitude of B0.
            double Bfj = 0.5 * Math.Log10((1 + Math.Sin(Ljd1)) / (Dm * (1 - Math.Sin(Ljd1)))) / Math.Log10(EulerNumber) / y;
            // The starting latitude is the spherical one, 2·atan(EulerNumber^Bfj) − π/2, which
            // ignores eccentricity.
            m_B = 2 * Math.Atan(Math.Pow(EulerNumber, Bfj)) - Math.PI / 2;
            double iim, iil;
            double ii = 0;
            bool fg;
            do
            {
                // Newton step: iim is the isometric latitude of the current m_B, and the gap is
                // divided by its derivative (1 − e²)/((1 − e² sin² B)·cos B) to give iil.
                iim = Math.Log10(Math.Tan(m_B / 2 + Math.PI / 4) * Math.Pow((1 - e * Math.Sin(m_B)) / (1 + e * Math.Sin(m_B)), e / 2)) / Math.Log10(EulerNumber);
                iil = (iim - Bfj) * Math.Cos(m_B) * (1 - f1 * Math.Pow(Math.Sin(m_B), 2)) / (1 - f1);
                m_B = m_B - iil;
                ii++;
                // The loop stops once a step is at most 1e-8 or after 10 passes; m_B keeps the
                // last value in either case.
                fg = Math.Abs(iil) > 1e-8 && ii < 10;
            } while (fg);
        }

        #region<符号标志>

        /// <summary>
        /// 大小判别方法
        /// </summary>
        /// <param name="a">需要进行判别的数</param>
        /// <returns>正数返回1，负数返回-1，零返回0</returns>
        private static int Sign(double a)
        {
            // NaN fails both comparisons and so returns 0, the same as zero.
            int f =0;
            if (a > 0)
            {
                f = 1;
            }
            else
            {
                if (a < 0)
                {
                    f = -1;
                }
            }
            return f;
        }

        #endregion

        #region<平方根计算>

        /// <summary>
        /// These helpers forward to System.Math; ArcSin and ArcTan call the same functions as Asin
        /// and Atan.
        /// </summary>
        private static double Sqrt(double a)
        {
            return Math.Sqrt(a);
        }
        #endregion

        #region<次方运算>

        private static double Pow(double a, double b)
        {
            return Math.Pow(a, b);
        }
        #endregion

        #region<正弦求值运算>

        private static double Sin(double n)
        {
            return Math.Sin(n);
        }
        #endregion

        #region<余弦求值运算>

        private static double Cos(double n)
        {
            return Math.Cos(n);
        }
        #endregion

        #region<正切运算>

        private static double Tan(double n)
        {
            return Math.Tan(n);
        }
        #endregion

        #region<反正弦求值>

        private static double Asin(double n)
        {
            return Math.Asin(n);
        }
        #endregion

        #region<反正切求值>

        private static double Atan(double n)
        {
            return Math.Atan(n);
        }
        #endregion

        #region<绝对值>

        private static double Abs(double n)
        {
            return Math.Abs(n);
        }
        #endregion

        #region<以10为底的对数>

        private static double Log10(double n)
        {
            return Math.Log10(n);
        }
        #endregion

        #region<反正弦>

        private static double ArcSin(double n)
        {
            return Math.Asin(n);
        }
        #endregion

        #region<以e为底的自然对数>

        /// <summary>
        /// Ln is the only natural logarithm helper; Log10 is base 10.
        /// </summary>
        private static double Ln(double n)
        {
            return Math.Log(n);
        }
        #endregion

        #region<反正切>

        private static double ArcTan(double n)
        {
            return Math.Atan(n);
        }
        #endregion

        #region<斜轴墨卡托投影系统>
        /// <summary>
        /// 斜轴墨卡托投影系统经纬度到平面直角坐标系的转化
        /// </summary>
        /// <param name="a">椭球长半轴</param>
        /// <param name="f">扁率 是1除以椭球扁率分母</param>
        /// <param name="B0">中心纬度</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="Kc">中央子午线上的长度比</param>
        /// <param name="B1">中心经度</param>
        /// <param name="B2">旋转角度</param>
        /// <param name="B">已知纬度</param>
        /// <param name="L">已知经度</param>
        /// <param name="x">x横坐标</param>
        /// <param name="y">y纵坐标</param>
        #region 斜轴墨卡托投影系统Btox
        public static void Mecator_Oblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double E;
            // e1 is e² and E is e.
            double e1 = 1 - Pow((1 - 1 / f), 2);
            E = Sqrt(e1);
            double Bo, m, n, Wg, TanBe, Sigmam, A, B3, Sigmaom, Sigmar, Ym, Xm, T, V, tana, ww, vv, vu, m1, m2;
            // For one exact a and f pair, fixed E and e1 replace the computed values; the
            // comparison is exact, so any other rounding of those inputs keeps the computed path.
            if ((a == 6377298.556) && (f == 300.8017))
            {
                E = 0.081472981;
                e1 = 0.006637847;
            }
            // Bo is the sphere exponent, m turns scaled sphere angles into plane distance and
            // carries Kc, n is t at B0, and Wg is the ratio tested against 1.
            Bo = Sqrt(1 + e1 * Pow(Cos(B0), 4) / (1 - e1));
            m = a * Bo * Kc * Sqrt(1 - e1) / (1 - e1 * Pow(Sin(B0), 2));
            n = Tan(Math.PI / 4 - B0 / 2) / Pow((1 - E * Sin(B0)) / (1 + E * Sin(B0)), E / 2);
            Wg = Bo * Sqrt(1 - e1) / ((Cos(B0) * Sqrt(1 - e1 * (Pow(Sin(B0), 2)))));
            // Wg < 1 would make √(Wg² − 1) NaN, so TanBe is then Wg itself and Sigmar is 0; Wg
            // exactly 1 gives TanBe = 1, A = 0 and Sigmaom = L0.
            if (Wg < 1)
            {
                TanBe = Wg;
            }
            else
            {
                TanBe = Wg + Sqrt(Wg * Wg - 1) * Sign(B0);
            }
            // Sigmam = TanBe·n^Bo enters every point, and A = (TanBe − 1/TanBe)/2 feeds the base
            // longitude.
            Sigmam = TanBe * Pow(n, Bo);
            A = (TanBe - 1 / TanBe) / 2;
            // B3 = asin(sin B1/Wg) is the angle used in the rotation terms, and Sigmaom is the
            // longitude the sphere grid is measured from.
            B3 = Asin((Sin(B1)) / Wg);
            Sigmaom = L0 - (Asin(A * Tan(B3))) / Bo;
            if (Wg < 1)
            {
                Sigmar = 0;
            }
            else
            {
                // Sigmar is the centre offset along u, signed by the hemisphere of B0; Sign(B0) =
                // 0 on the equator makes it zero.
                Sigmar = (m / Bo) * Atan(Sqrt(Wg * Wg - 1) / Cos(B1)) * Sign(B0);
            }


            // For the point, Ym is t at B and Xm = Sigmam/Ym^Bo; T and V are sinh and cosh of ln
            // Xm.
            Ym = Tan(Math.PI / 4 - B / 2) / Pow((1 - E * Sin(B)) / (1 + E * Sin(B)), E / 2);
            Xm = Sigmam / Pow(Ym, Bo);
            T = (Xm - 1 / Xm) / 2;
            V = (Xm + 1 / Xm) / 2;
            tana = Sin(Bo * (L - Sigmaom));
            // ww combines the longitude sine and T; vv = m·ln((1 − ww)/(1 + ww))/(2Bo), so ww = 0
            // gives 0 and ww near ±1 drives it to infinity.
            ww = (-1 * tana * Cos(B3) + T * Sin(B3)) / V;
            vv = m * Log10((1 - ww) / (1 + ww)) / (2 * Bo) / Log10(EulerNumber);
            // vu subtracts |Sigmar|·Sign(B0), so for a southern B0 the offset is added; Atan keeps
            // the angle within ±π/2.
            vu = m * Atan((T * Cos(B3) + tana * Sin(B3)) / Cos(Bo * (L - Sigmaom))) / Bo - Abs(Sigmar) * Sign(B0);
            // Rotation by B2: y = vv·cos B2 + vu·sin B2 and x = vu·cos B2 − vv·sin B2; B2 = 0
            // gives x = vu and y = vv.
            m1 = vv * Cos(B2) + vu * Sin(B2);
            m2 = vu * Cos(B2) - vv * Sin(B2);
            x = m2;
            y = m1;
        }
        #endregion

        #endregion

        #region<斜轴墨卡托投影xtoB>
        /// <summary>
        /// <斜轴墨卡托投影>
        /// </summary>
        /// <param name="a">椭球长轴a,采用1975国际椭球参数时，a=6378140</param>
        /// <param name="f">椭球扁率的分母,采用1975国际椭球参数时，c=298.3</param>
        /// <param name="B0">标准纬度</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="Kc">中央子午线上的长度比</param>
        /// <param name="B1">中心纬度</param>
        /// <param name="B2">中心经度</param>
        /// <param name="B">待求纬度</param>
        /// <param name="L">待求经度</param>
        /// <param name="x">x横坐标</param>
        /// <param name="y">y纵坐标</param>
        #endregion
        public static void Mecator_Oblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            double E;
            double e1 = 1 - Pow((1 - 1 / f), 2);
            E = Sqrt(e1);
            double Bo, m, n, Wg, TanBe, Sigmam, A, B3, Sigmaom, Sigmar, Xd, Yd, vixi, viyi, tizi,
                tima, tida, ditu, at, k0;
            // Same fixed-pair override as the forward method, which keeps the two consistent for
            // that ellipsoid.
            if ((a == 6377298.556) && (f == 300.8017))
            {
                E = 0.081472981;
                e1 = 0.006637847;
            }
            // These constants repeat those of Mecator_Oblique_Btox exactly; a change to either
            // must be mirrored for the pair to stay inverse.
            Bo = Sqrt(1 + e1 * Pow(Cos(B0), 4) / (1 - e1));
            m = a * Bo * Kc * Sqrt(1 - e1) / (1 - e1 * Pow(Sin(B0), 2));
            n = Tan(Math.PI / 4 - B0 / 2) / Pow((1 - E * Sin(B0)) / (1 + E * Sin(B0)), E / 2);
            Wg = Bo * Sqrt(1 - e1) / ((Cos(B0) * Sqrt(1 - e1 * (Pow(Sin(B0), 2)))));
            if (Wg < 1)
            {
                TanBe = Wg;
            }
            else
            {
                TanBe = Wg + Sqrt(Wg * Wg - 1) * Sign(B0);
            }
            Sigmam = TanBe * Pow(n, Bo);
            A = (TanBe - 1 / TanBe) / 2;
            B3 = Asin((Sin(B1)) / Wg);
            Sigmaom = L0 - (Asin(A * Tan(B3))) / Bo;
            if (Wg < 1)
            {
                Sigmar = 0;
            }
            else
            {
                Sigmar = (m / Bo) * Atan(Sqrt(Wg * Wg - 1) / Cos(B1)) * Sign(B0);
            }


            // Undoes the rotation to recover vv and vu, then adds |Sigmar|·Sign(B0) back; B2 = 0
            // gives Xd = y and Yd = x plus the offset.
            Xd = y * Cos(B2) - x * Sin(B2);
            Yd = x * Cos(B2) + y * Sin(B2) + Abs(Sigmar) * Sign(B0);
            // vixi = EulerNumber^(−Bo·Xd/m) undoes the forward logarithm; viyi and tizi are its
            // half-difference and half-sum.
            vixi = Pow(EulerNumber, -1 * Bo * Xd / m);
            viyi = (vixi - 1 / vixi) / 2;
            tizi = (vixi + 1 / vixi) / 2;
            // tima is the sine of the scaled u, tida rebuilds the forward ww, and ditu =
            // (Sigmam/√((1 + tida)/(1 − tida)))^(1/Bo) recovers t of the point.
            tima = Sin(Bo * Yd / m);
            tida = (tima * Cos(B3) + viyi * Sin(B3)) / tizi;
            ditu = Pow(Sigmam / Sqrt((1 + tida) / (1 - tida)), 1 / Bo);
            // at is the conformal latitude obtained from ditu through the inverse of the spherical
            // t relation.
            at = 1.5707963267948966 - 2.0 * Atan(ditu);
            // A series in sin 2at to sin 8at, with coefficients in e1 up to its fourth power,
            // turns at into geodetic latitude without iteration; at = 0 gives B = 0. TanBe is
            // reused to hold it.
            TanBe = at + Sin(2.0 * at) * (0.5 * e1 + 0.20833333333333334 * Pow(e1, 2) + 0.08333333333333333 * Pow(e1, 3) + 0.03611111111111111 * Pow(e1, 4)) + Sin(4.0 * at) * (0.14583333333333334 * Pow(e1, 2) + 0.12083333333333333 * Pow(e1, 3) + 0.07039930555555556 * Pow(e1, 4)) + Sin(6.0 * at) * (0.058333333333333334 * Pow(e1, 3) + 0.07232142857142858 * Pow(e1, 4)) + Sin(8.0 * at) * (0.026531498015873015 * Pow(e1, 4));
            B = TanBe;
            // k0 is reused for the sphere longitude angle, not a scale factor, and L = Sigmaom −
            // k0/Bo.
            k0 = Atan((viyi * Cos(B3) - tima * Sin(B3)) / Cos(Bo * Yd / m));
            L = Sigmaom - k0 / Bo;
        }


        #region<不同点高和不同的扁率情况下斜轴墨卡托投影系统经纬度到平面直角坐标系的转化>
        /// <summary>
        /// 斜轴墨卡托投影系统经纬度到平面直角坐标系的转化
        /// </summary>
        /// <param name="a">椭球长半轴</param>
        /// <param name="f">扁率 是1除以椭球扁率分母</param>
        /// <param name="B0">中心纬度</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="Kc">中央子午线上的长度比</param>
        /// <param name="B1">中心经度</param>
        /// <param name="B2">旋转角度</param>
        /// <param name="B">已知纬度</param>
        /// <param name="L">已知经度</param>
        /// <param name="x">x横坐标</param>
        /// <param name="y">y纵坐标</param>
        #endregion
        public static void Mecator_HotineOblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double E;
            double e1 = 1 - Pow((1 - 1 / f), 2);
            E = Sqrt(e1);
            double Bo, m, n1, ToYN2DuJiaoRuiDu3Dou, YiZhuanJiaoDu4, HengZuoBiao1X, SHuZuoBiao, m1, m2, Bo1, m3, m4, m5, Lambada, X1, X, Y, QIU, LuZuoBiao, fangup,
                 a0, g, h2;
            // e1 is reset only when e2formula is 1; otherwise the values derived from f stand.
            if (e2formula == 1)
            {


                if ((a == 6377298.556) && (f == 300.8017))
                    {
                        E = 0.081472981;
                        e1 = 0.006637847;
                    }
                    else
                    {
                        // Bo briefly holds the semi-minor axis a·(f − 1)/f, giving e1 = (a² −
                        // b²)/a², the same value as 1 − (1 − 1/f)² in exact arithmetic; Bo is
                        // overwritten later.
                        Bo = a * ((f - 1) / f);
                        e1 = ((a * a) - (Bo * Bo)) / (a * a);
                    }
             
            }
            // When B1 is within 1e-6 of the constant written here, a sphere-based path computes x
            // and y and returns early.
            if (Math.Abs(B1 - 1.5707963267948966) < 0.000001)
            {
                E = Sqrt(e1);
                // LuZuoBiao = a·√(1 − e²)/(1 − e² sin² B0) is the sphere radius √(MN) at B0; a is
                // then overwritten with the sphere exponent, so the semi-major axis is gone for
                // the rest of this branch.
                LuZuoBiao = a * Sqrt(1 - e1) / (1 - e1 * Pow(Sin(B0), 2));
                a = Sqrt(1 + e1 * Pow(Cos(B0), 4) / (1 - e1));
                // HengZuoBiao1X is the origin latitude on the sphere; QIU adds a constant to a
                // times the isometric latitude of B so that B = B0 lands exactly on HengZuoBiao1X.
                HengZuoBiao1X = ArcSin(Sin(B0) / a);
                QIU = Ln(Tan(Math.PI / 4 + HengZuoBiao1X / 2)) - a * Ln(Tan(Math.PI / 4 + B0 / 2)) +
                    a * E / 2 * Ln((1 + E * Sin(B0)) / (1 - E * Sin(B0)));
                QIU = a * Ln(Tan(Math.PI / 4 + B / 2)) - a * E / 2 * Ln((1 + E * Sin(B)) / (1 - E * Sin(B))) + QIU;
                ToYN2DuJiaoRuiDu3Dou = 2 * (ArcTan(Pow(Math.E, QIU)) - Math.PI / 4);
                // SHuZuoBiao and m1 are the longitude and latitude in a sphere frame tilted by
                // HengZuoBiao1X; B = B0 and L = L0 make both 0.
                YiZhuanJiaoDu4 = a * (L - L0);
                SHuZuoBiao = ArcTan(Sin(YiZhuanJiaoDu4) / (Sin(HengZuoBiao1X) * Tan(ToYN2DuJiaoRuiDu3Dou) + Cos(HengZuoBiao1X) * Cos(YiZhuanJiaoDu4)));
                m1 = ArcSin(Cos(HengZuoBiao1X) * Sin(ToYN2DuJiaoRuiDu3Dou) - Sin(HengZuoBiao1X) * Cos(ToYN2DuJiaoRuiDu3Dou) * Cos(YiZhuanJiaoDu4));
                // y = R·SHuZuoBiao and x = R/2·ln((1 + sin m1)/(1 − sin m1)), a Mercator on the
                // tilted sphere, so the origin maps to (0, 0).
                m2 = LuZuoBiao * SHuZuoBiao;
                Bo1 = LuZuoBiao / 2 * Ln((1 + Sin(m1)) / (1 - Sin(m1)));
                y = m2;
                x = Bo1;
                return;
            }




            // Same constants as Mecator_Oblique_Btox under other names: n1 is t at B0, Bo1 the
            // ratio tested against 1, m3, m4 and m5 the values TanBe, Sigmam and A there, Lambada
            // the rotation angle and X1 the base longitude.
            Bo = Sqrt(1 + e1 * Pow(Cos(B0), 4) / (1 - e1));
            m = a * Bo * Kc * Sqrt(1 - e1) / (1 - e1 * Pow(Sin(B0), 2));
            n1 = Tan(Math.PI / 4 - B0 / 2) / Pow((1 - E * Sin(B0)) / (1 + E * Sin(B0)), E / 2);
            Bo1 = Bo * Sqrt(1 - e1) / ((Cos(B0) * Sqrt(1 - e1 * (Pow(Sin(B0), 2)))));
            if (Bo1 < 1)
            {
                m3 = Bo1;
            }
            else
            {
                m3 = Bo1 + Sqrt(Bo1 * Bo1 - 1) * Sign(B0);
            }
            m4 = m3 * Pow(n1, Bo);
            m5 = (m3 - 1 / m3) / 2;
            Lambada = Asin((Sin(B1)) / Bo1);
            X1 = L0 - (Asin(m5 * Tan(Lambada))) / Bo;


            // Per-point terms follow Mecator_Oblique_Btox, with Math.Log in place of the logarithm
            // to base EulerNumber.
            X = Tan(Math.PI / 4 - B / 2) / Pow((1 - E * Sin(B)) / (1 + E * Sin(B)), E / 2);
            Y = m4 / Pow(X, Bo);
            QIU = (Y - 1 / Y) / 2;
            LuZuoBiao = (Y + 1 / Y) / 2;
            fangup = Sin(Bo * (L - X1));
            a0 = (-1 * fangup * Cos(Lambada) + QIU * Sin(Lambada)) / LuZuoBiao;
            g = m * Math.Log((1 - a0) / (1 + a0)) / (2 * Bo);
            // h2 is not shifted by the centre offset that vu subtracts in Mecator_Oblique_Btox.
            h2 = m / Bo * Atan((QIU * Cos(Lambada) + fangup * Sin(Lambada)) / Cos(Bo * (L - X1)));
            // Rotation by B2. The Kc factor carried in m stays in x and y.
            y = g * Cos(B2) + h2 * Sin(B2);
            x = h2 * Cos(B2) - g * Sin(B2);
        }
    }
}
