/*
 * Converts between geodetic latitude/longitude in radians and plane coordinates with x north and y
 * east, for Gauss-Krüger, Mercator, transverse Mercator, Lambert conformal conic, stereographic,
 * oblique Mercator and Cassini-Soldner models. Btox and XyToBlh are the dispatchers. When the
 * class flag IsEncrypted is 1 they decrypt the parameter object, run the projection routine picked
 * by ProjectionEnum, and re-encrypt afterwards. Around that routine they apply, in mirrored order,
 * the scale Ko, the false northing and easting, an optional zone-number prefix on the easting and
 * axis sign flips. The Gauss-Krüger routines can first replace the ellipsoid with one adjusted to
 * a projection height through the static EllipsoidExpand, whose Init runs before its Get calls.
 */
using System;

namespace QUADATIA.CoordLib
{
	/// <summary>
	/// geomarkic coordinate system and geodetic coordinate system conversion class
	/// </summary>
	public partial class Coord
	{
		//Converts geodetic coordinates B, L to projected plane coordinates
		//x: north y: east***
		public static void Btox(Coord.ProjectionEnum nModel, double ea, double ef, QUADATIAProjPars par, double dB, double dL, ref double H, ref double dx, ref double dy, bool bNorth, bool bEast)
		{
			int n;
			bool bG = false;
			CassiniSoldner c;
			string s;
			double ds;

			// When IsEncrypted is 1, par is decrypted here and encrypted again at the end of the
			// method, so the fields read below are used only between these two calls.
			if (IsEncrypted == 1)
			{
				par.Decrypt(par.EncryptionPWD);
			}

			//Standardize the longitude to less than or equal to 360 degrees, which is a degree of radian value
			if (dL > 0)
			{
				// Truncating the quotient removes whole turns, which leaves dL in [0, 2π) here and
				// in (-2π, 0] in the else branch; e.g. dL = 7 rad gives n = 1 and dL ≈ 0.717.
				n = (int)(dL / (2 * Math.PI));
				dL  = dL - n * 2 * Math.PI;
			}
			else
			{
				n = (int)(dL / -(2 * Math.PI));
				dL  = dL + n * 2 * Math.PI;
			}

			// Picks the copy of dL that lies within π of the central meridian, so L − L0 stays
			// small in the series; e.g. dL = 350° with Lo = 0° differs by more than 180°, so dL
			// becomes −10°.
			if (Math.Abs(dL - par.Lo) > Math.PI)
			{
				if (dL > 0)
				{
					dL  = dL - 2 * Math.PI;
				}
				else
				{
					dL  = dL + 2 * Math.PI;
				}
			}

			switch (nModel)
			{
				case Coord.ProjectionEnum.Guas3:
				{
					bG = true;
					// The 3° zone number is taken from the central meridian and written back into
					// par; e.g. Lo = 117° gives 117 / 3 = 39.
					par.Add = (int)(par.Lo * 180.0 / Math.PI / 3.0);
					Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Guass6:
				{
					bG = true;
					// Six-degree zones are centred on 3°, 9°, …, so 3 is added before dividing;
					// e.g. Lo = 117° gives (117 + 3) / 6 = 20.
					par.Add = (int)((par.Lo * 180.0 / Math.PI + 3) / 6.0);
					Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Guass_Userdefine:
				{
					Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Mecator:
				{
					Mercator_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Bo, par.Lo, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.UTM:
				{
					UTM_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.TM_South:
				{
					UTM_South_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Lambert_1CCP:
				{
					Lambert_CC1SP_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Lambert_2CCP:
				{
					Lambert_CC2SP_Btox(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dB, dL, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Oblique_Stereo:
				case Coord.ProjectionEnum.Double_Stereographic:
				{
					Stereo_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Mecator_Oblique:
				{
					Mecator_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Mecator_Hotine_Oblique:
				{
					Mecator_HotineOblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.CassiniSoldner:
				{
					// A new CassiniSoldner is built on each call from the origin Bo, Lo and the
					// ellipsoid values.
					c = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
					c.TransformValue(dB, dL, ref dx, ref dy);
					break;
				}
			}

			// Ko is applied here for every model except the two oblique Mercator forms and
			// Lambert_1CCP, which receive Ko as an argument; Lambert_1CCP already multiplies by k0
			// inside its routine.
			if (nModel != ProjectionEnum.Mecator_Oblique && nModel != ProjectionEnum.Mecator_Hotine_Oblique
				&& nModel != ProjectionEnum.Lambert_1CCP	)
			{
				dx = dx * par.Ko;
				dy = dy * par.Ko;
			}

			// False northing and easting are added after scaling, so they are in final units and
			// are not multiplied by Ko.
			dx = dx + par.NF;
			dy = dy + par.EF;

			//clear band
			if(bG && par.bAdd)
			{
				// The zone number becomes the leading digits of the easting: Add = 39 and dy =
				// 500123.456789 give the text "39500123.45679" and dy = 39500123.45679. The f5
				// format rounds to five decimals, and the sign is restored after the absolute
				// value is parsed.
				s = par.Add.ToString() + Math.Abs(dy).ToString("f5");
				ds = double.Parse(s);
				if (dy < 0)
				{
					dy = -ds;
				}
				else
				{
					dy = ds;
				}
			}

			//direction
			if (!bNorth)
			{
				// The axis flips come last, so every step above works in the north/east
				// convention; XyToBlh undoes them first.
				dx = -dx;
			}
			if (!bEast)
			{
				dy = -dy;
			}

			if (IsEncrypted == 1)
			{
				// Re-encrypts par after all reads, including the par.Add value written by the
				// Gauss cases.
				par.Encrypt(par.EncryptionPWD);
			}
		}

		//Map projection coordinates and elevations are converted to the original coordinates
		//x: north y: east***
		public static void XyToBlh(Coord.ProjectionEnum nModel, double ea, double ef, QUADATIAProjPars par, double dx, double dy, double dh, ref double dB, ref double dL, ref double dH, bool bNorth, bool bEast)
		{
			bool bG = false;
			string s, s1, s2;
			CassiniSoldner c;

			if (IsEncrypted == 1)
			{
				par.Decrypt(par.EncryptionPWD);
			}

			// Only the Gauss zone models are prepared before the inverse. When par.Add is 0, the
			// zone is derived from par.Lo and par.Lo is snapped to that zone's central meridian,
			// and both values are written back to par.
			switch (nModel)
			{
				case Coord.ProjectionEnum.Guas3:
				{
					bG = true;
					if (par.Add == 0)
					{
						// E.g. Lo = 118° gives Add = 39, and Lo becomes 117°.
						par.Add = (int)(par.Lo * 180.0 / Math.PI / 3.0);
						par.Lo = par.Add * 3 * Math.PI / 180.0;
					}
					break;
				}

				case Coord.ProjectionEnum.Guass6:
				{
					bG = true;

					if (par.Add == 0)
					{
						// E.g. Lo = 117° gives 19 + 1 = 20 and Lo stays (20·6 − 3)° = 117°, while
						// Lo = 120° gives Add = 21 and moves Lo to 123°.
						par.Add = (int)(par.Lo * 180.0 / Math.PI / 6.0) + 1;
						par.Lo = (par.Add * 6 - 3) * Math.PI / 180.0;
					}
					break;
				}
			}

			//direction
			if (!bNorth)
			{
				// The steps below undo Btox in reverse order: axis flips, zone prefix, false
				// offsets, scale, then the inverse projection.
				dx = -dx;
			}
			if (!bEast)
			{
				dy = -dy;
			}

			//clear band
			if (bG && par.bAdd)
			{
				if (par.Add != 0)
				{
					s = Math.Abs(dy).ToString("f5");
					s1 = par.Add.ToString();
					// Removes as many leading characters as Add has digits: Add = 39 and dy =
					// 39500123.45679 leave 500123.45679. The easting therefore has to carry the
					// prefix, or its own leading digits are removed.
					s2 = s.Substring(s1.Length, s.Length - s1.Length);

					if (dy < 0)
					{
						dy = -double.Parse(s2);
					}
					else
					{
						dy = double.Parse(s2);
					}
				}
			}

			dx = dx - par.NF;
			dy = dy - par.EF;

			if (nModel != ProjectionEnum.Mecator_Oblique && nModel != ProjectionEnum.Mecator_Hotine_Oblique
				&& nModel != ProjectionEnum.Lambert_1CCP
				)
			{
				// Dividing by Ko mirrors the multiplication in Btox and excludes the same three
				// models; a Ko of 0 gives infinities.
				dx = dx / par.Ko;
				dy = dy / par.Ko;
			}
				

			// Only the Gauss cases pass dh and can set dH, and they do so when their projection
			// height is nonzero; the other models leave dH as the caller passed it.
			switch (nModel)
			{
				case Coord.ProjectionEnum.Guas3:
				{
					Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
					break;
				}
				case Coord.ProjectionEnum.Guass6:
				{
					Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
					break;
				}
				case Coord.ProjectionEnum.Guass_Userdefine:
				{
					Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
					break;
				}
				case Coord.ProjectionEnum.Mecator:
				{
					Mercator_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Bo, par.Lo, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.UTM:
				{
					UtmXyToLatLon(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.TM_South:
				{
					UTM_South_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.Lambert_1CCP:
				{
					Lambert_CC1SP_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.Lambert_2CCP:
				{
					Lambert_CC2SP_xtoB(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dx, dy, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.Oblique_Stereo:
				case Coord.ProjectionEnum.Double_Stereographic:
				{
					Stereo_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.Mecator_Oblique:
				{
					Mecator_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.Mecator_Hotine_Oblique:
				{
					Mecator_HotineOblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.CassiniSoldner:
				{
					c = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
					// Built per call as in Btox; ReverseValue then turns the plane coordinates
					// back into B and L.
					c.ReverseValue(dx, dy, ref dB, ref dL);
					break;
				}
			}

			if (IsEncrypted == 1)
			{
				par.Encrypt(par.EncryptionPWD);
			}
		}

		/// <summary>
		/// Forward Gauss-Krüger series for a and f with no projection height, using the same
		/// meridian-arc and coordinate series as Gauss_Btox written as fractions.
		/// </summary>
		public static void Gauss_BL2xy000(double a, double f, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			double e2, dr, dt, d4, d5;
			double de, df, dx, dy, dh, di;

			// First eccentricity squared from the inverse flattening f: e2 = 1 − (1 − 1/f)², so f
			// = 300 gives about 0.006656.
			e2 = 1 - Math.Pow(1 - 1 / f, 2);
		
			dh = 1 + 3 * e2 / 4 + 45 * Math.Pow (e2, 2) / 64 + 175 * Math.Pow (e2, 3) / 256 + 11025 * Math.Pow (e2, 4) / 16384;
			di = -0.5 * (3 * e2 / 4 + 15 * Math.Pow (e2, 2) / 16 + 525 * Math.Pow (e2, 3) / 512 + 2205 * Math.Pow (e2, 4) / 2048);
			dt = (15 * Math.Pow (e2, 2) / 64 + 105 * Math.Pow (e2, 3) / 256 + 2205 * Math.Pow (e2, 4) / 4096) / 4;
			d4 = -1 * (35 * Math.Pow (e2, 3) / 512 + 315 * Math.Pow (e2, 4) / 2048) / 6;
			d5 = 315 * Math.Pow (e2, 4) / 131072;

			dr = L - L0;
			dx = Math.Tan(B);
			dy = dr * Math.Cos(B);
			de = e2 / (1 - e2) * Math.Pow(Math.Cos(B), 2);
			df = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));

			// dm is the meridian arc from the equator to B. dx holds tan B, dy holds l·cos B with
			// l = L − L0, de holds e'²cos²B, and df is the prime-vertical radius N.
			double dm = a * (1 - e2) * (dh * B + di * Math.Sin(2 * B) + dt * Math.Sin(4 * B) + d4 * Math.Sin(6 * B) + d5 * Math.Sin(8 * B));
			// Series in powers of dy, up to the sixth for x and the fifth for y; they lose
			// accuracy as |L − L0| grows.
			m_x = dm + 1.0 / 2.0 * df * dx * Math.Pow(dy, 2) + 1.0 / 24.0 * (5 - Math.Pow(dx, 2) + 9 * de + 4 * Math.Pow(de, 2)) * df * dx * Math.Pow(dy, 4) + 1.0 / 720.0 * (61 - 58 * Math.Pow(dx, 2) + Math.Pow(dx, 4)) * df * dx * Math.Pow(dy, 6);
			m_y = df * dy + 1.0 / 6.0 * (1 - Math.Pow(dx, 2) + de) * df * Math.Pow(dy, 3) + 1.0 / 120.0 * (5 - 18 * Math.Pow(dx, 2) + Math.Pow(dx, 4) + 14 * de - 58 * de * Math.Pow(dx, 2)) * df * Math.Pow(dy, 5);
		}

		//Bl coordinates are projected into gauss-KRU coordinate system
		//***x->north(latitude start) y->east(sampling on) dH is elevated
		public static void Gauss_Btox(double a, double f, double H0, double B0, double B, double L, ref double H, double L0, ref double m_x, ref double m_y)
		{
			double e2, dr, dt, d4, d5;
			double de, df, dx, dy, dh, di;
			double dDeltaA;
			double dDeltaF;
			double db;

			e2 = 1 - Math.Pow(1 - 1 / f, 2);

			// With e2formula equal to 1, e2 is rebuilt from the semi-minor axis b = a(f − 1)/f as
			// (a² − b²)/a², which matches the value above up to rounding.
			if (e2formula == 1)
			{
				double bb = a * ((f - 1) / f);
				e2 = (a * a - bb * bb) / (a * a);
			}

			// The deltas stay 0 when H0 is 0, and a, f, B and L are then left unchanged.
			dDeltaA = 0;
			dDeltaF = 0;

			// A nonzero projection height replaces the ellipsoid by an adjusted one. The
			// translation method passes −H0. The shift moves B, L only; the height stays.
			if (H0 != 0)
			{
				switch (expandmethod)
				{
					case ExpandMethod.expand:
					{
						EllipsoidExpand.Init(a, f, B0, L0, H0, expandmethod);
						break;
					}
					case ExpandMethod.translation:
					{
						EllipsoidExpand.Init(a, f, B0, L0, -H0, expandmethod);
						break;
					}
					case ExpandMethod.morph:
					{
						EllipsoidExpand.Init(a, f, B0, L0, H0, expandmethod);
						break;
					}
					case ExpandMethod.unknow:
					{
						EllipsoidExpand.Init(a, f, B0, L0, H0, expandmethod);
						break;
					}
				}
				
				// Init has run just above. The returned deltas change the semi-major axis and the
				// reciprocal flattening 1/f, and f is rebuilt from the new reciprocal.
				dDeltaA = EllipsoidExpand.GetDeltaA();
				dDeltaF = EllipsoidExpand.GetDeltaF();
				db = 1 / f + dDeltaF;
				a = a + dDeltaA;
				f = 1 / db;
				//Calculates newly modified Bl
				double bb = a * ((f - 1) / f);
				e2 = (a * a - bb * bb) / (a * a);
				// The shift is computed from the original B and L and the caller's height H,
				// before B and L are overwritten.
				double ddb = EllipsoidExpand.GetDeltaB(B, L, H);
				double ddl = EllipsoidExpand.GetDeltaL(B, L, H);
				B = B + ddb;
				L = L + ddl;
        }
        // These decimals equal the fractions in Gauss_BL2xy000, e.g. 0.703125 = 45/64, 0.68359375
        // = 175/256, 0.9375 = 15/16, 0.234375 = 15/64 and 0.00240325927734375 = 315/131072.
        dh = 1 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4);

            di = -0.5 * (0.75 * e2 + 0.9375 * Math.Pow(e2, 2) + 1.025390625 * Math.Pow(e2, 3) + 1.07666015625 * Math.Pow(e2, 4));

        dt = 0.25 * (0.234375*Math.Pow(e2, 2) + 0.41015625*Math.Pow(e2, 3) + 0.538330078125* Math.Pow(e2, 4));

        d4 = -0.16666666666666666667 * (0.068359375*Math.Pow(e2, 3) + 0.15380859375*Math.Pow(e2, 4));

        d5 = 0.00240325927734375*Math.Pow(e2, 4);

        dr  = L - L0;
			dx = Math.Tan(B);
			dy = dr* Math.Cos(B);
			de = e2 / (1 - e2) * Math.Pow(Math.Cos(B), 2);
        df  = a / Math.Sqrt(1 - e2*Math.Pow(Math.Sin(B), 2));

        // Meridian arc to the B that may have been shifted, on the ellipsoid that may have been
        // adjusted; it forms the main part of the northing.
        double dm = a * (1 - e2) * (dh * B + di * Math.Sin(2 * B) + dt * Math.Sin(4 * B) + d4 * Math.Sin(6 * B) + d5 * Math.Sin(8 * B));

        // x is measured from the equator because no origin latitude is subtracted; B0 is used only
        // to set up the height adjustment.
        m_x = dm + 0.5 * df * dx * Math.Pow(dy, 2) + 0.041666666666666666667* (5 - Math.Pow(dx, 2) + 9 * de + 4 * Math.Pow(de, 2)) * df * dx * Math.Pow(dy, 4) + 0.001388888888888888889 * (61 - 58 * Math.Pow(dx, 2) + Math.Pow(dx, 4)) * df * dx * Math.Pow(dy, 6);

        m_y = df * dy + 0.16666666666666666667 * (1 - Math.Pow(dx, 2) + de) * df * Math.Pow(dy, 3) + 0.008333333333333333333 * (5 - 18 * Math.Pow(dx, 2) + Math.Pow(dx, 4) + 14 * de - 58 * de * Math.Pow(dx, 2)) * df * Math.Pow(dy, 5);
		}

		//Mercator projection; the ellipsoid is raised by the projection height
		public static void Mercator_Btox(double a, double f, double h, double Bc, double B, double L, double B0, double L0, ref double m_x, ref double m_y)
		{
			double dh;
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);
			// The projection height h is turned into an addition to a using the curvature at
			// latitude Bc; for Bc = 0 this is h / sqrt(1 − e2), slightly more than h.
			dh = h * (1 - e2 * Math.Pow(Math.Sin(Bc), 2)) / Math.Sqrt(1 - e2);
			a += dh;

			double dr, dx, dy, de, df;
			// dr is the first eccentricity e, not a radius.
			dr = Math.Sqrt(1 - Math.Pow(1 - 1 / f, 2));
			// dx is the parallel radius a·cosB0/sqrt(1 − e²sin²B0) at B0, and it scales both
			// coordinates; with B0 = 0 it equals the raised a.
			dx = a * Math.Cos(B0) / Math.Sqrt(1 - Math.Pow(dr * Math.Sin(B0), 2));
			de = Math.Tan(Math.PI / 4 + B0 / 2) * Math.Pow((1 - dr * Math.Sin(B0)) / (1 + dr * Math.Sin(B0)), dr / 2);
			// The ratio of base-10 logarithms is the logarithm to base EulerNumber of the term
			// above; dy below is formed the same way for B.
			de = Math.Log10(de) / Math.Log10(EulerNumber);
			df = -dx * de;

			dy = Math.Tan(Math.PI / 4 + B / 2) * Math.Pow((1 - dr * Math.Sin(B)) / (1 + dr * Math.Sin(B)), dr / 2);
			dy = Math.Log10(dy) / Math.Log10(EulerNumber);

			// df = −dx·de is added only when |B0| is below Tolerance; with B0 exactly 0 the term
			// tan(π/4)·1 is 1, so de and df are 0.
			if (Math.Abs(B0) < Tolerance)
			{
				m_x = dx * dy + df;
			}
			else
			{
				m_x = dx * dy;
			}

			// Easting is linear in the longitude difference: B0 = 0 and L − L0 = 0.01 rad give m_y
			// = 0.01 times the raised a.
			m_y = dx * (L - L0);
		}

		public static void UTM_Btox(double a, double f, double h, double Bc, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);
			double e12 = e2 / (1 - e2);
			double n = e12 * Math.Pow(Math.Cos(B), 2);
			double t = Math.Pow(Math.Tan(B), 2);
			double dl1 = (L - L0) * Math.Cos(B);
			double dc, dt;

			// di1 to di4 are meridian-arc coefficients. dc and dt are the arcs to B and to Bc, so
			// x is measured from latitude Bc.
			double di1 = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
			double di2 = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
			double di3 = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
			double di4 = Math.Pow(e2, 3) * 35 / 3072;
			dc = a * (di1 * B - di2 * Math.Sin(2 * B) + di3 * Math.Sin(4 * B) - di4 * Math.Sin(6 * B));
			dt = a * (di1 * Bc - di2 * Math.Sin(2 * Bc) + di3 * Math.Sin(4 * Bc) - di4 * Math.Sin(6 * Bc));

			double dr = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
			// n is e'²cos²B, t is tan²B and dl1 = (L − L0)cosB; the series runs to dl1⁵ for y and,
			// after the multiplication by N·tanB, to dl1⁶ for x.
			m_y = dr * (dl1 + (1 - t + n) * Math.Pow(dl1, 3) / 6 + (5 - 18 * t + Math.Pow(t, 2) + 72 * n - 58 * e12) * Math.Pow(dl1, 5) / 120);
			m_x = Math.Pow(dl1, 2) / 2 + (5 - t + 9 * n + 4 * Math.Pow(n, 2)) * Math.Pow(dl1, 4) / 24 + (61 - 58 * t + Math.Pow(t, 2) + 600 * n - 330 * e12) * Math.Pow(dl1, 6) / 720;
			m_x = dc - dt + dr * Math.Tan(B) * m_x;
		}

		//Define the southern hemisphere
		public static void UTM_South_Btox(double a, double f, double h, double Bc, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			// Same series as UTM_Btox with both results negated, so x grows southward and y
			// westward before the caller's Ko, offsets and flips.
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);
			double e12 = e2 / (1 - e2);
			double n = e12 * Math.Pow(Math.Cos(B), 2);
			double t = Math.Pow(Math.Tan(B), 2);
			double dl1 = (L - L0) * Math.Cos(B);
			double dc, dt;

			double di1 = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
			double di2 = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
			double di3 = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
			double di4 = Math.Pow(e2, 3) * 35 / 3072;
			dc = a * (di1 * B - di2 * Math.Sin(2 * B) + di3 * Math.Sin(4 * B) - di4 * Math.Sin(6 * B));
			dt = a * (di1 * Bc - di2 * Math.Sin(2 * Bc) + di3 * Math.Sin(4 * Bc) - di4 * Math.Sin(6 * Bc));

			double dr = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
			m_y = -(dr * (dl1 + (1 - t + n) * Math.Pow(dl1, 3) / 6 + (5 - 18 * t + Math.Pow(t, 2) + 72 * n - 58 * e12) * Math.Pow(dl1, 5) / 120));
			m_x = Math.Pow(dl1, 2) / 2 + (5 - t + 9 * n + 4 * Math.Pow(n, 2)) * Math.Pow(dl1, 4) / 24 + (61 - 58 * t + Math.Pow(t, 2) + 600 * n - 330 * e12) * Math.Pow(dl1, 6) / 720;
			// The negation covers the whole northing, including the dc − dt arc, so a point north
			// of Bc gets a negative x.
			m_x = -(dc - dt + dr * Math.Tan(B) * m_x);
		}

		//x north y east
		public static void Lambert_CC1SP_Btox(double a, double f, double B0, double L0, double k0, double B, double L, ref double x, ref double y)
		{
			// One standard parallel B0: the cone constant n is sin B0, F = m0/(n·t0ⁿ), the radius
			// ρ = a·F·tⁿ·k0, and θ = n(L − L0). B0 on the equator makes n zero and F infinite.
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);
			double e = Math.Sqrt(e2);
			double dr = Math.Cos(B0) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
			double dt = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);
			double dy = Math.Tan(Math.PI / 4 - B / 2) / Math.Pow((1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B)), e / 2);
			double dl = Math.Sin(B0);
			
			//Calculate N
			double dh = dr / (dl * Math.Pow(dt, dl));

			//Calculates the X value of the initial coordinates
			double dx = a * dh * Math.Pow(dy, dl) * k0;
			double dx1 = 0;
			// ρ0 for the origin stays 0 when B0 is within Tolerance of the north pole.
			if (Math.Abs(B0 - Math.PI / 2) > Tolerance)
			{
				dx1 = a * dh * Math.Pow(dt, dl) * k0;
			}
			
			//Calculates the Y value of the initial coordinates
			double dy0 = dl * (L - L0);

			//Calculates the coordinates of the normal base point in the coordinate system
			x = dx1 - dx * Math.Cos(dy0);
			// With x = ρ0 − ρcosθ and y = ρsinθ, the origin B = B0, L = L0 lands at 0, 0. k0 is
			// already inside ρ, which is why Btox skips Ko for this model.
			y = dx * Math.Sin(dy0);
		}
		
		public static void Lambert_CC2SP_Btox(double a, double f, double B0, double L0, double B1, double B2, double B, double L, ref double x, ref double y)
		{
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);
			double e = Math.Sqrt(e2);
			double dr1 = Math.Cos(B1)/Math.Sqrt(1-e2*Math.Pow(Math.Sin(B1), 2));
			double dr2 = Math.Cos(B2)/Math.Sqrt(1-e2*Math.Pow(Math.Sin(B2), 2));
			double de1 = Math.Tan(Math.PI/4-B1/2)/Math.Pow((1-e*Math.Sin(B1))/(1+e*Math.Sin(B1)), e/2);
			double de2 = Math.Tan(Math.PI/4-B2/2)/Math.Pow((1-e*Math.Sin(B2))/(1+e*Math.Sin(B2)), e/2);
			// df is t at the origin latitude B0 and dg is t at the point. The cone constant below
			// is log(m1/m2)/log(t1/t2), which base-10 logarithms leave unchanged, and B1 = B2
			// makes it 0/0.
			double df = Math.Tan(Math.PI/4-B0/2)/Math.Pow((1-e*Math.Sin(B0))/(1+e*Math.Sin(B0)), e/2);
			double dg = Math.Tan(Math.PI/4-B/2)/Math.Pow((1-e*Math.Sin(B))/(1+e*Math.Sin(B)), e/2);

			//Calculate N
			double dh = Math.Log10(dr1/dr2) / Math.Log10(de1/de2);

			//Calculate N2
			double di = dr1 / (dh * Math.Pow(de1, dh));

			//Calculates the X value of the initial coordinates
			double dj = a * di * Math.Pow(dg, dh);
			
			//Calculate the initial coordinates of the coordinate value x2 the formula of the special
			double dj1 = 0;
			if (Math.Abs(B0-Math.PI/2) >Tolerance)
			{
				dj1 = a * di * Math.Pow(df, dh);
			}
			
			//Calculates the Y value of the initial coordinates
			double dk = dh*(L-L0);

			// Same layout as the one-parallel form, giving 0, 0 at the origin; Ko is applied
			// afterwards by Btox.
			y = dj * Math.Sin(dk);
			x = dj1 - dj*Math.Cos(dk);
		}
		
		//Oblique stereographic projection
		public static void Stereo_Oblique_Btox(double a, double f, double B0, double L0, double k0,
			double B, double L, ref double m_x, ref double m_y)
		{
			// The point is mapped conformally onto a sphere of radius dR = sqrt(M0·N0), the
			// geometric mean of the meridian and prime-vertical radii at B0, and is then projected
			// stereographically about the conformal origin latitude dWbar.
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);
			double e = Math.Sqrt(e2);
			double da = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(B0), 2), 3.0 / 2.0);
			double db = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
			double dR = Math.Sqrt(da * db);
			// dn stretches longitude on the sphere; it is 1 when B0 = ±90° or when e2 = 0.
			double dn = Math.Sqrt(1 + e2 * Math.Pow(Math.Cos(B0), 4) / (1 - e2));

			double dr = (1 + Math.Sin(B0)) / (1 - Math.Sin(B0));
			double dt = (1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0));
			double dh = Math.Pow(dr * Math.Pow(dt, e), dn);
			double dNbar;
			double dy = (dh - 1) / (dh + 1);
			// dc scales the conformal term so that B0 maps to the origin's conformal latitude;
			// dNbar then gives dWbar through asin((w − 1)/(w + 1)).
			double dc = (dn + Math.Sin(B0)) * (1 - dy) / ((dn - Math.Sin(B0)) * (1 + dy));
			dNbar = dc * dh;

			double dWbar = Math.Asin((dNbar - 1) / (dNbar + 1));
			double dLbar = L0;

			double dr1 = (1 + Math.Sin(B)) / (1 - Math.Sin(B));
			double dt1 = (1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B));
			double dh1 = dc * Math.Pow(dr1 * Math.Pow(dt1, e), dn);
			double dN;
			// dLs stretches longitude about L0, so dLs − dLbar equals dn·(L − L0).
			double dLs = dn * (L - dLbar) + dLbar;
			dN = Math.Asin((dh1 - 1) / (dh1 + 1));

			// dr2 is the stereographic denominator, and it tends to 0 for the point opposite the
			// origin on the sphere.
			double dr2 = 1 + Math.Sin(dN) * Math.Sin(dWbar) + Math.Cos(dN) * Math.Cos(dWbar) * Math.Cos(dLs - dLbar);
			m_x = 2 * dR * (Math.Sin(dN) * Math.Cos(dWbar) - Math.Cos(dN) * Math.Sin(dWbar) * Math.Cos(dLs - dLbar)) / dr2;
			m_y = 2 * dR * Math.Cos(dN) * Math.Sin(dLs - dLbar) / dr2;
		}

		/******************************************************************************/
		//Gauss-Kruger plane coordinates converted back to BL coordinates
		public static void Gauss_xtoB(double a, double f, double H0, double Bc, double x, double y, double h, double L0,
			ref double m_B, ref double m_L, ref double m_H)
		{
			// Inverse of Gauss_Btox: the ellipsoid is chosen and height-adjusted the same way, x
			// gives a footpoint latitude, and series in y/N then correct it to B and give L − L0.
			double e2 = 1 - Math.Pow(1 - 1 / f, 2);

			if (e2formula == 1)
			{
				// Only exact equality with these three (a, f) pairs selects a fixed e2. Any other
				// values, including the same ellipsoid with f rounded differently, use the
				// semi-axis formula.
				if (a == 6378137.0 && f == 298.2572236)//84 standard ellipsoid
				{
					e2 = 0.0066943799013;
				}
				else if (a == 6378245.0 && f == 298.3)//54 standard ellipsoid
				{
					e2 = 0.006693421622966;
				}
				else if (a == 6378140.0 && f == 298.257)//80 standard ellipsoid
				{
					e2 = 0.00669438499958795;
				}
				else
				{
					double bb = a * ((f - 1) / f);
					e2 = (a * a - bb * bb) / (a * a);
				}
			}
			double dDeltaA;
			double dDeltaF;
			double db1;

			dDeltaA = 0;
			dDeltaF = 0;

			// Bc takes the place of the B0 that Gauss_Btox passes to EllipsoidExpand; here only
			// expand, translation and morph call Init.
			if (H0 != 0)
			{
				switch (expandmethod)
				{
					case ExpandMethod.expand:
					{
						EllipsoidExpand.Init(a, f, Bc, L0, H0, expandmethod);
						break;
					}
					case ExpandMethod.translation:
					{
						EllipsoidExpand.Init(a, f, Bc, L0, -H0, expandmethod);
						break;
					}
					case ExpandMethod.morph:
					{
						EllipsoidExpand.Init(a, f, Bc, L0, H0, expandmethod);
						break;
					}
				}
				dDeltaA = EllipsoidExpand.GetDeltaA();
				dDeltaF = EllipsoidExpand.GetDeltaF();
				db1 = 1 / f + dDeltaF;
				a = a + dDeltaA;
				f = 1 / db1;
				double bb = a * ((f - 1) / f);
				e2 = (a * a - bb * bb) / (a * a);
			}

			double dq, dw, de, dr;
			double dh, di, dj, dk, dl, dm, dn, do1;
			// dl to do1 are coefficients of the footpoint-latitude series in powers of sin², and
			// di is the same leading arc coefficient as dh in Gauss_Btox.
			dl = 0.5 * (0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4));
			dm = -1.0 / 3.0 * (0.984375 * Math.Pow(e2, 2) + 2.1640625 * Math.Pow(e2, 3) + 3.55462646484375 * Math.Pow(e2, 4));
			dn = 1.0 / 3.0 * (1.1796875 * Math.Pow(e2, 3) + 4.179931640625 * Math.Pow(e2, 4));
			do1 = -(0.53564453125 * Math.Pow(e2, 4));

			//Calculate the base latitude
			di = 1 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4);
			// dj estimates the latitude by dividing x by the leading arc term, and dk refines it
			// to the footpoint latitude whose meridian arc is x; x = 0 gives dk = 0.
			dj = x / (di * a * (1 - e2));
			dk = dj + Math.Sin(2 * dj) * (dl + Math.Pow(Math.Sin(dj), 2) * (dm + Math.Pow(Math.Sin(dj), 2) * (dn + do1 * Math.Pow(Math.Sin(dj), 2))));

			dh = Math.Tan(dk);
			// At the footpoint, dh is tan, dr is e'²cos², dq is N and dw² is 1 + dr; B and L
			// follow from series in y/dq up to the sixth and fifth power.
			dr = e2 / (1 - e2) * Math.Pow(Math.Cos(dk), 2);
			dq = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(dk), 2));
			dw = Math.Sqrt(1 + dr);

			m_B = dk - (1.0 / 2.0) * Math.Pow(dw, 2) * dh * Math.Pow(y / dq, 2) + (1.0 / 24.0) * (5 + 3 * Math.Pow(dh, 2) + dr - 9 * dr * Math.Pow(dh, 2)) * Math.Pow(dw, 2) * dh * Math.Pow(y / dq, 4) - (1.0 / 720.0) * (61 + 90 * Math.Pow(dh, 2) + 45 * Math.Pow(dh, 4)) * Math.Pow(dw, 2) * dh * Math.Pow(y / dq, 6);
			de = ((1 / Math.Cos(dk)) * y / dq) - (1.0 / 6.0) * (1 + 2 * Math.Pow(dh, 2) + dr) * (1 / Math.Cos(dk)) * Math.Pow(y / dq, 3) + (1.0 / 120.0) * (5 + 28 * Math.Pow(dh, 2) + 24 * Math.Pow(dh, 4) + 6 * dr + 8 * dr * Math.Pow(dh, 2)) * (1 / Math.Cos(dk)) * Math.Pow(y / dq, 5);
			// Adding L0 makes m_L absolute; for y = 0 it equals L0, and m_B equals dk.
			m_L = de + L0;
			// The B, L shift is removed only when H0 is nonzero, and m_H is then h (the forward
			// leaves the height as it is). Otherwise m_H keeps the value the caller passed.
			if (H0 != 0)
			{
				double ddb = EllipsoidExpand.GetDeltaB(m_B, m_L, H0);
				double ddl = EllipsoidExpand.GetDeltaL(m_B, m_L, H0);
				m_B = m_B - ddb;
				m_L = m_L - ddl;
				m_H = h;
			}
		}
    }
}
