/*
 * Turns loaded sounding points into corrected text lines in .htt files, and handles the form's tab
 * navigation, project and datum setup, and opening, viewing and saving sounding and position data.
 * SStoHtt walks the sounding arrays row by row. For each point it converts the position to plane
 * coordinates and builds date and time strings. It takes speed and sound corrections by
 * interpolating in lookup tables, gets a tide value from MultiCorrTide and applies optional system
 * offsets, then converts the position back to latitude and longitude text. The conversions depend
 * on the datum fields m_DatumPar and m_TempPar (set in btnCoordSet_Click) and on SPar.YzoneBefore
 * (set in btnReadNavProj_Click), so the project and coordinate system must be loaded before output
 * is written. Corrections also read checkbox and text box state directly, so they follow the
 * current UI settings at run time.
 */
using System.Windows.Forms;
using System;
using System.Resources;
using System.IO;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;

namespace OdataP
{
	public partial class frmDataProc : Form
	{
		/// <summary>
		/// Returns false, with a message and before any file is opened, when tide station settings
		/// are unusable; otherwise writes the output and returns true. For sounder types 1 and 3 it
		/// writes to httPath. For type 2 it ignores httPath and builds three names from ssPath,
		/// e.g. C:\p\a.ss gives C:\p\a-1.htt, C:\p\a-2.htt and C:\p\a-12.htt. Any other SounderType
		/// writes nothing and still returns true.
		/// </summary>
		private bool SStoHtt(string ssPath, string httPath)
		{
			string strSsDir = Path.GetDirectoryName(ssPath) + "\\";
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ssPath);
			
			// These four values are declared once and reused for every point, filled by reference
			// in MultiCorrBltoXy.
			double dB = 0.0;
			double dL = 0.0;
			double x = 0.0;
			double y = 0.0;
			// Station files are read afresh on each run, so a station file picked or edited since the
			// last run is the one used.
			cxRead = new bool[cxRead.Length];
			// Resets icxMax to zero and gives hcx and tcx fresh 9-by-9 arrays before any station
			// data is looked up.
			icxMax = 0; hcx = new float[9, 9]; tcx = new double[9, 9];

			// This check sits outside the tide checkbox test, so single-station mode with no file
			// name stops the run even when tide correction is not ticked.
			if (radSingleStat.Checked && strSingleTideCorr == "")
			{
				MessageBox.Show(DataProcessEnCHs.strwMsgSingleTidalCorrNotDef);
				return false;
			}

			if (chkMulTideCorr.Checked)
			{
				int i;

				// Checks entries 1 to Length-1 of cxno and skips index 0; a cxno of length 4
				// checks entries 1, 2 and 3. The first missing file stops the run with its index
				// and name.
				if (radMultiStats.Checked)
				{  
					i = 1;
				    while (i <= cxno.Length - 1)
					{
						if (File.Exists(cxno[i].fnam.Trim()) == false)
						{
							MessageBox.Show(Convert.ToString(i) + DataProcessEnCHs.strwNumNCxxNoExist + cxno[i].fnam.Trim());
							return false;
						}
						i++;
					}
				}
				else if (radSingleStat.Checked)
				{
					string pathName = strSingleTideCorr;
					if (File.Exists(pathName) == false)
					{
						MessageBox.Show(pathName + DataProcessEnCHs.strwMsgFileNoExist);
						return false;
					}
				}
			}
			// Types 1 and 3 write one line per point for every channel j below chvNum whose zb[j,
			// i] flag is set and whose chon[j] is on. Rows are the outer loop, so all channels of
			// one row come out together.
			if (SounderType == 1 || SounderType == 3)
			{
				using StreamWriter swHtt = new StreamWriter(httPath);

				int i = 0;
				while (i <= MaxSsRow - 1)
				{
					int j = 0;
					while (j <= chvNum - 1)
					{
						if (zb[j, i])
						{
							if (chon[j])
							{
								float fltSpeedCorr = 0.0f;
								float fltSoundCorr = 0.0f;
								double dTide = 0.0;
								float fltDepth = 0.0f;
								float fltWaterDepth = 0.0f;
								SysCorrXYHS sysCorrXYHS = default(SysCorrXYHS);
								MultiCorrBltoXy(BLorXY, SsB[j, i], SsL[j, i], ref dB, ref dL, ref x, ref y);
								string strDate = "";
								string strTime = "";
								string strDateTime = "";
								MultiCorrCalStrDateTime(j, i, ref strDate, ref strTime, ref strDateTime);
								MultiCorrSpeed(i, j, ref fltSpeedCorr);
								MultiCorrSound(j, i, ref fltSoundCorr);
								MultiCorrTide(strDate, strTime, x, y, ref dTide);
								// -9999 is the "no tide" marker and is left as is. Other values
								// are divided by 100; a constant tide of 1.25 typed by the user
								// becomes 125 in MultiCorrTide and 1.25 again here.
								if (dTide != -9999.0)
								{
									dTide /= 100.0;
								}
								// With chkAutoMnlUsed ticked, fitted depths from SsS_fit are
								// written instead of raw SsS depths.
								if (!chkAutoMnlUsed.Checked)
								{
									fltDepth = SsS[j, i];
								}
								else
								{
									fltDepth = SsS_fit[j, i];
								}
								// X and Y offsets shift the plane position before it is turned
								// back into latitude and longitude, and S is added to depth. When
								// the box is unticked, sysCorrXYHS stays all zeros, so the H term
								// later subtracts nothing.
								if (chkMulSysCorr.Checked)
								{
									MultiCorrSys(j, ref sysCorrXYHS.X, ref sysCorrXYHS.Y, ref sysCorrXYHS.S, ref sysCorrXYHS.H);
									x += sysCorrXYHS.X;
									y += sysCorrXYHS.Y;
									fltDepth += (float)sysCorrXYHS.S;
								}
								// For example, a depth of 12.40 with speed correction 0.05 and
								// sound correction -0.10 gives 12.35.
								fltDepth = fltDepth + fltSpeedCorr + fltSoundCorr;
								// With tide correction, water depth is depth minus tide, and a
								// missing tide stays -9999 so the line gets "*". Without it, the
								// per-row value hh[i] and the H offset are subtracted instead,
								// e.g. 12.35 - 0.80 - 0.10 = 11.45.
								if (chkMulTideCorr.Checked)
								{
									if (dTide == -9999.0)
									{
										fltWaterDepth = -9999.0f;
									}
									else
									{
										fltWaterDepth = fltDepth - (float)dTide;
									}
								}
								else
								{
									fltWaterDepth = fltDepth - hh[i] - (float)sysCorrXYHS.H;
								}
								string strB = "";
								string strL = "";
								MultiCorrXYedToBL(x, y, ref strB, ref strL);
								string strLine = "";
								// strDateTime already holds a comma, so each line reads name,
								// date, time, latitude, longitude, then depth and water depth with
								// two decimals, or "*" when no tide was found.
								strLine = SsName[j, i] + "," + strDateTime + "," + strB + "," + strL + "," + fltDepth.ToString("F2");
								if (fltWaterDepth != -9999.0f)
								{
									strLine = strLine + "," + fltWaterDepth.ToString("F2");
								}
								else
								{
									strLine += ",*";
								}
								swHtt.WriteLine(strLine);
							}
						}
						j++;
					}
					i++;
				}
				swHtt.Close();
			}
			else if (SounderType == 2)
			{
				// Type 2 uses only channels 0 and 1 of each row and does not consult chvNum or
				// chon.
				string strHttPath1 = "";
				string strHttPath2 = "";
				string strHttPath12 = "";
				strHttPath1 = strSsDir + fileNameWithoutExtension + "-1.htt";
				strHttPath2 = strSsDir + fileNameWithoutExtension + "-2.htt";
				strHttPath12 = strSsDir + fileNameWithoutExtension + "-12.htt";
				string[] vUrls = new string[]
				{
					strHttPath1,
					strHttPath2,
					strHttPath12
				};
				// Runs before the three writers open these paths, so any action on earlier output
				// happens before the files are recreated.
				MoveFilesToRecycleBin(vUrls);
				using StreamWriter swHtt1 = new StreamWriter(strHttPath1);
				using StreamWriter swHtt2 = new StreamWriter(strHttPath2);
				using StreamWriter swHtt12 = new StreamWriter(strHttPath12);
				int i = 0;
				while (i <= MaxSsRow - 1)
				{
					int j = 0;
					// Only zb[0, i] decides whether a row is written. Position, time, speed
					// correction and sound correction all come from channel 0 and are applied to
					// both depths.
					if (zb[j, i])
					{
						float fltSpeedCorr = 0.0f;
						float fltSoundCorr = 0.0f;
						double dTide = 0.0;
						float fltDepth = 0.0f;
						float fltDepth2 = 0.0f;
						float fltWaterDepth = 0.0f;
						float fltDepthDiff = 0.0f;
						float fltWaterDepth2 = 0.0f;
						SysCorrXYHS sysCorrXYHS = default(SysCorrXYHS);
						MultiCorrBltoXy(BLorXY, SsB[j, i], SsL[j, i], ref dB, ref dL, ref x, ref y);
						string strDate = "";
						string strTime = "";
						string strDateTime = "";
						MultiCorrCalStrDateTime(j, i, ref strDate, ref strTime, ref strDateTime);
						MultiCorrSpeed(i, j, ref fltSpeedCorr);
						MultiCorrSound(j, i, ref fltSoundCorr);
						MultiCorrTide(strDate, strTime, x, y, ref dTide);
						if (dTide != -9999.0)
						{
							dTide /= 100.0;
						}
						if (!chkAutoMnlUsed.Checked)
						{
							fltDepth = SsS[j, i];
							fltDepth2 = SsS[1, i];
						}
						else
						{
							fltDepth = SsS_fit[j, i];
							fltDepth2 = SsS_fit[1, i];
						}
						// The difference is taken before any correction is added. Raw depths of
						// 12.40 and 12.65 give 0.25, and the -12 file carries that same value in
						// both depth columns.
						fltDepthDiff = fltDepth2 - fltDepth;
						if (chkMulSysCorr.Checked)
						{
							MultiCorrSys(j, ref sysCorrXYHS.X, ref sysCorrXYHS.Y, ref sysCorrXYHS.S, ref sysCorrXYHS.H);
							x += sysCorrXYHS.X;
							y += sysCorrXYHS.Y;
							fltDepth += (float)sysCorrXYHS.S;
							fltDepth2 += (float)sysCorrXYHS.S;
						}
						fltDepth = fltDepth + fltSpeedCorr + fltSoundCorr;
						fltDepth2 = fltDepth2 + fltSpeedCorr + fltSoundCorr;
						if (chkMulTideCorr.Checked)
						{
							if (dTide == -9999.0)
							{
								fltWaterDepth = -9999.0f;
								fltWaterDepth2 = -9999.0f;
							}
							else
							{
								fltWaterDepth = fltDepth - (float)dTide;
								fltWaterDepth2 = fltDepth2 - (float)dTide;
							}
						}
						else
						{
							fltWaterDepth = fltDepth - hh[i] - (float)sysCorrXYHS.H;
							fltWaterDepth2 = fltDepth2 - hh[i] - (float)sysCorrXYHS.H;
						}
						string strB = "";
						string strL = "";
						MultiCorrXYedToBL(x, y, ref strB, ref strL);
						string strLine = "";
						strLine = SsName[j, i] + "," + strDateTime + "," + strB + "," + strL + ",";
						string strLine1 = "";
						string strLine2 = "";
						string strLine12 = "";
						string strWaterDepth1 = "";
						string strWaterDepth2 = "";
						// Both water depths use the same dTide, so they are -9999 together, and
						// checking the first one is enough for both.
						if (fltWaterDepth != -9999.0f)
						{
							strWaterDepth1 = fltWaterDepth.ToString("F2");
							strWaterDepth2 = fltWaterDepth2.ToString("F2");
						}
						else
						{
							strWaterDepth1 = "*";
							strWaterDepth2 = "*";
						}
						strLine1 = strLine + fltDepth.ToString("F2") + "," + strWaterDepth1;
						strLine2 = strLine + fltDepth2.ToString("F2") + "," + strWaterDepth2;
						strLine12 = strLine + fltDepthDiff.ToString("F2") + "," + fltDepthDiff.ToString("F2");
						swHtt1.WriteLine(strLine1);
						swHtt2.WriteLine(strLine2);
						swHtt12.WriteLine(strLine12);
					}
					i++;
				}
				swHtt1.Close();
				swHtt2.Close();
				swHtt12.Close();
			}
			return true;
		}
		/// <summary>
		/// Linear interpolation in g_SpdF, which the loop assumes is ordered by ascending
		/// SpeedShip. Intervals are half-open and the first match wins. With entries (4, 0.02) and
		/// (8, 0.06), a speed of 6 gives 0.02 + 0.04 * 2 / 4 = 0.04. Speeds below the first entry,
		/// at or above the last, or tables with fewer than two entries give 0.
		/// </summary>
		private void GetSpeedCorr(float speedNow, ref float speedCorrValue)
		{
			speedCorrValue = 0.0f;
			int i = 0;
			while (i <= g_SpdF.Length - 2)
			{
				int speedShip = g_SpdF[i].SpeedShip;
				int speedShip2 = g_SpdF[i + 1].SpeedShip;
				float spdCorr = g_SpdF[i].SpdCorr;
				float spdCorr2 = g_SpdF[i + 1].SpdCorr;
				if (speedNow >= speedShip && speedNow < speedShip2)
				{
					speedCorrValue = spdCorr + (spdCorr2 - spdCorr) * (speedNow - speedShip) / (speedShip2 - speedShip);
					break;
				}
				i++;
			}
		}
		/// <summary>
		/// Same interpolation as GetSpeedCorr but over g_SoundF by depth. With entries (10, 0.10)
		/// and (20, 0.30), a depth of 15 gives 0.20. Depths outside the table give 0.
		/// </summary>
		private void GetSoundCorr(float SsDepth, ref float soundCorrOutput)
		{
			soundCorrOutput = 0.0f;
			int depth = 0;
			int depth2 = 0;
			float depthCorr = 0.0f;
			float depthCorr2 = 0.0f;
			int i = 0;
			while (i <= g_SoundF.Length - 2)
			{
				depth = g_SoundF[i].Depth;
				depth2 = g_SoundF[i + 1].Depth;
				depthCorr = g_SoundF[i].DepthCorr;
				depthCorr2 = g_SoundF[i + 1].DepthCorr;
				if (SsDepth >= depth && SsDepth < depth2)
				{
					soundCorrOutput = depthCorr + (depthCorr2 - depthCorr) * (SsDepth - depth) / (depth2 - depth);
					break;
				}
				i++;
			}
		}
		/// <summary>
		/// Speed at row i of channel j, in knots. It divides the distance to the previous row (row
		/// 1 when i is 0) by the time gap in seconds. Metres per second times 3.6 gives km/h, and
		/// dividing by 1.852 gives knots: 10 m in 2 s gives 9.72. When both times are equal the
		/// double division yields infinity, which matches no interval in GetSpeedCorr and so gives
		/// a correction of 0.
		/// </summary>
		private float CalSpeed(int i, int j)
		{
			double dB1 = 0.0;
			double dL1 = 0.0;
			double dB2 = 0.0;
			double dL2 = 0.0;
			double x = 0.0;
			double y = 0.0;
			double x2 = 0.0;
			double y2 = 0.0;
			double dist = 0.0;
			double azi = 0.0;
			int iPrev = 0;
			// In mode 2, SsB and SsL hold thousandths of arc-seconds. Dividing by 3,600,000 gives
			// degrees and multiplying by pi/180 gives radians. Without an ellipsoid the plane
			// points stay at 0, so the distance and the speed are 0.
			if (BLorXY == 2)
			{
				dB1 = SsB[j, i] * Math.PI / 3600000.0 / 180.0;
				dL1 = SsL[j, i] * Math.PI / 3600000.0 / 180.0;
				if (i == 0)
				{
					iPrev = 1;
				}
				else
				{
					iPrev = i - 1;
				}
				dB2 = SsB[j, iPrev] * Math.PI / 3600000.0 / 180.0;
				dL2 = SsL[j, iPrev] * Math.PI / 3600000.0 / 180.0;
				if (m_TempPar.pEllipser != null)
				{
					double h = 0.0;
					double h2 = 0.0;
					double hEllip = 0.0;
					Coord.BlhToXyh(m_DatumPar, m_TempPar, dB1, dL1, h, ref x, ref y, ref h2, ref hEllip);
					Coord.BlhToXyh(m_DatumPar, m_TempPar, dB2, dL2, h, ref x2, ref y2, ref h2, ref hEllip);
				}
				p1p2ToTD(x, y, x2, y2, ref azi, ref dist);
			}
			else
			{
				// Other modes treat the stored values as plane coordinates and measure the
				// distance on them directly.
				dB1 = SsB[j, i];
				dL1 = SsL[j, i];
				if (i == 0)
				{
					iPrev = 1;
				}
				else
				{
					iPrev = i - 1;
				}
				dB2 = SsB[j, iPrev];
				dL2 = SsL[j, iPrev];
				p1p2ToTD(dB1, dL1, dB2, dL2, ref azi, ref dist);
			}
			return Convert.ToSingle(dist * 3.6 / Math.Abs((double)(SsTt[j, iPrev] - SsTt[j, i])) / 1.852);
		}
		/// <summary>
		/// Fills azi with the angle of the vector from point 1 to point 2, measured from the first
		/// axis toward the second, in the range [0, 2π). dx = 0 gives π/2, or 3π/2 when dy is
		/// negative. dx = -1, dy = 1 gives atan(-1) + π = 3π/4. dist is the straight-line length,
		/// and it is the only result CalSpeed uses.
		/// </summary>
		private void p1p2ToTD(double x1, double y1, double x2, double y2, ref double azi, ref double dist)
		{
			double dx = 0.0;
			double dy = 0.0;
			dx = x2 - x1;
			dy = y2 - y1;
			if (dx == 0.0)
			{
				azi = 1.5707963267948966;
				if (dy < 0.0)
				{
					azi += Math.PI;
				}
			}
			else
			{
				azi = Math.Atan(dy / dx);
				if (dx < 0.0)
				{
					azi += Math.PI;
				}
				if (azi < 0.0)
				{
					azi += 6.2831853071795862;
				}
			}
			dist = Math.Sqrt(dx * dx + dy * dy);
		}
		/// <summary>
		/// Leaves all four outputs unchanged when no ellipsoid is set. In mode 1 the inputs are
		/// plane coordinates: an east value of 10,000,000 or more is taken to carry a zone prefix,
		/// which SPar.YzoneBefore removes before converting to latitude and longitude. Any other
		/// mode reads thousandths of arc-seconds, so 36,000,000 becomes 10 degrees, about 0.1745
		/// rad. Either way the result is then projected back to plane x and y, so a zone-prefixed
		/// east value comes out without the prefix.
		/// </summary>
		private void MultiCorrBltoXy(int BLorXY, double Bsecs, double Lsecs, ref double B, ref double L, ref double x, ref double y)
		{
			if (m_TempPar.pEllipser == null)
			{
				return;
			}
			if (BLorXY == 1)
			{
				double dX = 0.0;
				double dY = 0.0;
				dX = Bsecs;
				dY = Lsecs;
				if (dY >= 10000000.0)
				{
					dY -= SPar.YzoneBefore;
				}
				double h = 0.0;
				double h2 = 0.0;
				Coord.XyhToBlh(m_DatumPar, m_TempPar, dX, dY, h, ref B, ref L, ref h2);
			}
			else
			{
				B = Bsecs * Math.PI / 3600000.0 / 180.0;
				L = Lsecs * Math.PI / 3600000.0 / 180.0;
			}
			if (m_TempPar.pEllipser != null)
			{
				double h = 0.0;
				double h2 = 0.0;
				double hEllip = 0.0;
				Coord.BlhToXyh(m_DatumPar, m_TempPar, B, L, h, ref x, ref y, ref h2, ref hEllip);
			}
		}
		/// <summary>
		/// Takes (i, j) in that order, like CalSpeed, unlike the (j, i) order of the sound, date
		/// and system helpers.
		/// </summary>
		private void MultiCorrSpeed(int i, int j, ref float spdCorrValue)
		{
			float speedNow = 0.0f;
			if (chkMulSpdCorr.Checked)
			{
				speedNow = CalSpeed(i, j);
				GetSpeedCorr(speedNow, ref spdCorrValue);
				return;
			}
			spdCorrValue = 0.0f;
		}
		/// <summary>
		/// Looks up the raw SsS depth even when SStoHtt writes fitted SsS_fit depths.
		/// </summary>
		private void MultiCorrSound(int j, int i, ref float soundCorrValue)
		{
			if (chkMulSoundCorr.Checked)
			{
				GetSoundCorr(SsS[j, i], ref soundCorrValue);
				return;
			}
			soundCorrValue = 0.0f;
		}
		/// <summary>
		/// SsTt holds seconds from 1990-01-01 and is always read from channel 0, whatever j is.
		/// Time is cut to minutes, so 86,400 seconds gives 01-02-1990 and 00:00, and tide lookups
		/// work at minute resolution.
		/// </summary>
		private void MultiCorrCalStrDateTime(int j, int i, ref string strDate, ref string strTime, ref string strDateTime)
		{
			DateTime dtBase = Convert.ToDateTime("1990-01-01");
			DateTime dtSounding = dtBase.AddSeconds(SsTt[0, i]);
			strDate = dtSounding.ToString("MM-dd-yyyy");
			strTime = dtSounding.ToString("HH:mm");
			strDateTime = dtSounding.ToString("MM-dd-yyyy,HH:mm");
		}
		/// <summary>
		/// SStoHtt divides any result other than -9999 by 100, so the constant tide is scaled up by
		/// 100 to match. Single-station mode calls TideCorrSingleSt before every lookup. An empty
		/// constant gives 0; text Convert.ToSingle cannot parse throws FormatException, which is
		/// not caught here. If tide correction is ticked but no mode button is checked, z33 keeps
		/// the caller's value.
		/// </summary>
		private void MultiCorrTide(string strDate, string strTime, double x, double y, ref double z33)
		{
			if (chkMulTideCorr.Checked)
			{
				if (radSingleStat.Checked)
				{
					TideCorrSingleSt();
					funCxx(strDate, strTime, x, y, ref z33);
					return;
				}
				if (radConstTide.Checked)
				{
					if (txtTideConstCorr.Text == "")
					{
						z33 = 0.0;
						return;
					}
					z33 = Convert.ToSingle(txtTideConstCorr.Text);
					z33 *= 100.0;
					return;
				}
				else if (radMultiStats.Checked)
				{
					funCxx(strDate, strTime, x, y, ref z33);
					return;
				}
			}
			else
			{
				z33 = 0.0;
			}
		}
		private void MultiCorrSys(int j, ref double xSysCorr, ref double ySysCorr, ref double DepthsysCorr, ref double HsysCorr)
		{
			if (chkMulSysCorr.Checked)
			{
				xSysCorr = Convert.ToDouble(txtXcorrIn.Text);
				ySysCorr = Convert.ToDouble(txtYcorrIn.Text);
				if (SounderType == 1 || SounderType == 2)
				{
					DepthsysCorr = Convert.ToDouble(txtScorrIn.Text);
				}
				else
				{
					DepthsysCorr = ssconst0[j];
				}
				HsysCorr = Convert.ToDouble(txtHcorrIn.Text);
				return;
			}
			xSysCorr = 0.0;
			ySysCorr = 0.0;
			DepthsysCorr = 0.0;
			HsysCorr = 0.0;
		}
		/// <summary>
		/// Without an ellipsoid, radB and radL stay 0, so both strings are formatted from zero
		/// radians.
		/// </summary>
		private void MultiCorrXYedToBL(double x, double y, ref string strB, ref string strL)
		{
			double radB = 0.0;
			double radL = 0.0;
			if (m_TempPar.pEllipser != null)
			{
				double h = 0.0;
				double h2 = 0.0;
				Coord.XyhToBlh(m_DatumPar, m_TempPar, x, y, h, ref radB, ref radL, ref h2);
			}
			DmsDataP dmsDataP = default(DmsDataP);
			dmsDataP.Radian = radB;
			strB = dmsDataP.ToString(DmsDataP.StringType.DD_MM_SS, false, false);
			dmsDataP.Radian = radL;
			strL = dmsDataP.ToString(DmsDataP.StringType.DD_MM_SS, false, false);
		}
		/// <summary>
		/// Leaving tab 0 clears both edit grids, so unsaved edits in them are lost, and it disables
		/// the edit buttons. Arriving at tab 4 reloads the tide index.
		/// </summary>
		private void tabProcMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 0)
			{
				dgrdDatEdit.Rows.Clear();
				dgrdSSedit.Rows.Clear();
				dgrdDatEdit.Visible = false;
				dgrdSSedit.Visible = false;
				dgrdShowNull.Visible = true;
				btnDatDel.Enabled = false;
				btnDatAddif.Enabled = false;
				btnDatSave.Enabled = false;
				pnlDatSingleView.Visible = false;
				pnlDatDate.Visible = false;
				lblDatSsPath.Text = DataProcessEnCHs.strwPath01;
			}
			else
			{
				lblProjRoot.Text = DataProcessEnCHs.strwProjRootPath04 + m_ProjPathRoot;
			}
			if (tabProcMain.SelectedIndex == 4)
			{
				LoadTideIndex(true);
			}
		}
		/// <summary>
		/// This handler and the six that follow mark step n in arrIsChkChecked, jump to tab n (0 to
		/// 6) and refresh the step images. Clicking the step that is already shown does nothing.
		/// </summary>
		private void chkDatEdit_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 0)
			{
				arrIsChkChecked[0] = true;
				checkBoxUp(0);
				tabProcMain.SelectedIndex = 0;
				changePicOfChkbox();
			}
		}
		private void chkSysCorr_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 1)
			{
				arrIsChkChecked[1] = true;
				checkBoxUp(1);
				tabProcMain.SelectedIndex = 1;
				changePicOfChkbox();
			}
		}
		private void chkSpeedCorr_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 2)
			{
				arrIsChkChecked[2] = true;
				checkBoxUp(2);
				tabProcMain.SelectedIndex = 2;
				changePicOfChkbox();
			}
		}
		private void chkDatSel_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 3)
			{
				arrIsChkChecked[3] = true;
				checkBoxUp(3);
				tabProcMain.SelectedIndex = 3;
				changePicOfChkbox();
			}
		}
		private void chkTideCorr_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 4)
			{
				arrIsChkChecked[4] = true;
				checkBoxUp(4);
				tabProcMain.SelectedIndex = 4;
				changePicOfChkbox();
			}
		}
		private void chkMulCorr_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 5)
			{
				arrIsChkChecked[5] = true;
				checkBoxUp(5);
				tabProcMain.SelectedIndex = 5;
				changePicOfChkbox();
			}
		}
		private void chkDataOut_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex != 6)
			{
				arrIsChkChecked[6] = true;
				checkBoxUp(6);
				tabProcMain.SelectedIndex = 6;
				changePicOfChkbox();
			}
		}
		/// <summary>
		/// Moves back one tab, stopping at tab 0, and updates the step image for the tab now shown.
		/// </summary>
		private void btnBack_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex >= 1)
			{
				tabProcMain.SelectedIndex--;
				chkImageChange(tabProcMain.SelectedIndex);
			}
			changePicOfChkbox();
		}
		private void btnNext_Click(object sender, EventArgs e)
		{
			if (tabProcMain.SelectedIndex <= 6)
			{
				tabProcMain.SelectedIndex++;
				chkImageChange(tabProcMain.SelectedIndex);
			}
			changePicOfChkbox();
		}
		/// <summary>
		/// The project root becomes the folder of the chosen navigation file. Correction setups are
		/// then loaded from the fixed names sysCorr.txt, speedCorr.txt and soundCorr.txt in that
		/// folder, so m_ProjPathRoot must be set before those calls.
		/// </summary>
		private void btnReadNavProj_Click(object sender, EventArgs e)
		{
			string strNavPath = "";
			string title = DataProcessEnCHs.strwOpDialogNav_Title01;
			string filter = DataProcessEnCHs.strwOpDialogNav_filter01;
			if (!m_UT.openDialog(title, filter, ref strNavPath))
			{
				return;
			}
			
			if (!readNavPrj(strNavPath))
			{
				return;
			}
			// A south-west Y of 7 or 8 integer digits gives a zone prefix from its first two
			// digits. For example, 38,500,000 gives "38" and a prefix of 38,000,000, which
			// MultiCorrBltoXy later subtracts. Other values give 0.
			if (SPar.YW >= 999999.0 && SPar.YW <= 99999999.0)
			{
				string strYW = SPar.YW.ToString();
				strYW = strYW.Substring(0, 2);
				SPar.YzoneBefore = Convert.ToInt32(strYW + "000000");
			}
			else
			{
				SPar.YzoneBefore = 0;
			}
			string strProjShow = "";
			string strCurProjName = "";
			txtProjParaShow.Clear();
			double localCent = 0.0;
			// An SPar.ty outside 1 to 5 leaves the projection name empty in the summary.
			switch (SPar.ty)
			{
			case 1:
				strCurProjName = DataProcessEnCHs.strwGaussProjection3;
				break;
			case 2:
				strCurProjName = DataProcessEnCHs.strwGaussProjection6;
				break;
			case 3:
				strCurProjName = DataProcessEnCHs.strwManualProjection;
				break;
			case 4:
				strCurProjName = DataProcessEnCHs.strwMercatorProjection;
				break;
			case 5:
				strCurProjName = DataProcessEnCHs.strwUTMProjection;
				break;
			}
			// SPar.L0 is in radians and is shown in degrees with one decimal.
			localCent = SPar.L0 * 180.0 / Math.PI;
			strProjShow = strProjShow + DataProcessEnCHs.strwProjectName + SPar.gno + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_CoordSys + SPar.idute + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_CentMerd + localCent.ToString("F1") + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_Projection + strCurProjName + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_semimajor + SPar.a.ToString() + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_flattening + SPar.e.ToString() + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_SouthWestX + SPar.XS.ToString() + "\r\n";
			strProjShow = strProjShow + DataProcessEnCHs.strwProjPara_SouthWestY + SPar.YW.ToString() + "\r\n";
			txtProjParaShow.Text = strProjShow;
			m_ProjPathRoot = Path.GetDirectoryName(strNavPath) + "\\";
			lblProjRoot.Text = DataProcessEnCHs.strwProjRootPath04 + m_ProjPathRoot;
			initializeSysControl(m_ProjPathRoot + "sysCorr.txt");
			lblSysFilePath.Text = DataProcessEnCHs.strwPath02 + m_ProjPathRoot + "sysCorr.txt";
			initializeSpeedControl(m_ProjPathRoot + "speedCorr.txt");
			initializeDgrdSound(m_ProjPathRoot + "soundCorr.txt");
			lblPathSpeedCorr.Text = DataProcessEnCHs.strwPath01 + m_ProjPathRoot + "speedCorr.txt   ……\\soundCorr.txt";
			LoadTideIndex(true);
		}
		private void btnCoordSet_Click(object sender, EventArgs e)
		{
			try
			{
                FrmCoordSysSet frmCoordSysSet = new FrmCoordSysSet();
                frmCoordSysSet.Owner = this;
                frmCoordSysSet.datumSet1.GeoPath = Application.StartupPath + "\\CoordSet";
                frmCoordSysSet.datumSet1.SysPath = Application.StartupPath + "\\CoordSet";
                frmCoordSysSet.datumSet1.ProjPath = m_ProjPathRoot;
                frmCoordSysSet.datumSet1.DatumName = SPar.coordsys;
				bool blnDatumRead = false;
				// The project datum is read from a .dam file named after SPar.coordsys in the
				// project folder, when that file exists.
				if (File.Exists(frmCoordSysSet.datumSet1.ProjPath + "\\" + SPar.coordsys + ".dam"))
				{
                    m_DatumPar = DatumReader.ReadProjectDatumPar(frmCoordSysSet.datumSet1.GeoPath, frmCoordSysSet.datumSet1.ProjPath, SPar.coordsys, ref blnDatumRead);
				}
				// A missing file, or a read that reports failure, falls back to a newly
				// constructed datum.
				if (!blnDatumRead)
				{
					m_DatumPar = new QUADATIADatumPar();
				}
                frmCoordSysSet.datumSet1.tempPar = m_TempPar;
                frmCoordSysSet.datumSet1.datumPar = m_DatumPar;
                frmCoordSysSet.datumSet1.DatumName = SPar.coordsys;
                frmCoordSysSet.datumSet1.InitControl();
                frmCoordSysSet.datumSet1.ShowDatum();
				frmCoordSysSet.Text = DataProcessEnCHs.STRCOORD;
                if (frmCoordSysSet.ShowDialog() == DialogResult.OK)
				{
                    // The datum is cloned so that later changes in the dialog do not alter the
                    // stored value. Any exception in this handler is shown in a message.
                    m_DatumPar = (QUADATIADatumPar)frmCoordSysSet.datumSet1.datumPar.Clone();
                    m_TempPar = frmCoordSysSet.datumSet1.tempPar;
                    SPar.coordsys = frmCoordSysSet.datumSet1.DatumName;
					txtProjParaShow.Text = ReturnStrProjShow(SPar.gno, frmCoordSysSet.datumSet1.DatumName, m_DatumPar.ProjParams.Lo, m_DatumPar.ProjModel, SPar.XS, SPar.YW);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		/// <summary>
		/// Only files under the current project root are accepted. ReadSs reports whether the
		/// coordinates are plane, and columns 3 and 4 are relabelled to match: metres, or
		/// thousandths of arc-seconds.
		/// </summary>
		private void btnOpenSS_Click(object sender, EventArgs e)
		{
			string strSsPath = "";
			string title = DataProcessEnCHs.strwOpDialogSS_Title01;
			string filter = DataProcessEnCHs.strwOpDialogSS_Filter01;
			if (!m_UT.openDialog(title, filter, ref strSsPath))
			{
				return;
			}
			if (!IsPathRootEqualToProjRoot(m_ProjPathRoot, strSsPath))
			{
				MessageBox.Show(DataProcessEnCHs.strwMsgDirectoryDif);
				strSsPath = "";
				return;
			}
			dgrdSSedit.Rows.Clear();
			bool isPlane = false;
			ReadSs(strSsPath, ref g_arrSsEditNow, ref isPlane);
			if (isPlane)
			{
				dgrdSSedit.Columns[3].HeaderCell.Value = "North(m)";
				dgrdSSedit.Columns[4].HeaderCell.Value = "East(m)";
			}
			else
			{
				dgrdSSedit.Columns[3].HeaderCell.Value = "Lat(secs*1000)";
				dgrdSSedit.Columns[4].HeaderCell.Value = "Lon(secs*1000)";
			}
			ViewSsEditInDgrd(dgrdSSedit, g_arrSsEditNow);
			lblDatSsPath.Text = DataProcessEnCHs.strwPath01 + strSsPath;
			dgrdSSedit.Visible = true;
			dgrdShowNull.Visible = false;
			dgrdDatEdit.Visible = false;
			pnlDatSingleView.Visible = false;
			pnlDatDate.Visible = false;
			btnDatDel.Enabled = true;
			btnDatAddif.Enabled = true;
			btnDatSave.Enabled = true;
		}
		/// <summary>
		/// Same root check as for sounding files. The header's date and line name are shown in
		/// editable boxes, next to the grid and the single-record panel.
		/// </summary>
		private void btnOpenDat_Click(object sender, EventArgs e)
		{
			string strDatPath = "";
			string title = DataProcessEnCHs.strwOpDialogDat_Title01;
			string filter = DataProcessEnCHs.strwOpDialogDat_Filter01;
			if (!m_UT.openDialog(title, filter, ref strDatPath))
			{
				return;
			}
			if (!IsPathRootEqualToProjRoot(m_ProjPathRoot, strDatPath))
			{
				MessageBox.Show(DataProcessEnCHs.strwMsgDirectoryDif);
				strDatPath = "";
				return;
			}
			dgrdDatEdit.Rows.Clear();
			ReadTxtDatToArr(strDatPath, ref m_DatHeader, ref g_arrDatEditNow);
			lblDatSsPath.Visible = true;
			lblDatDate.Visible = true;
			lblDatLineName.Visible = true;
			txtDatDate.Visible = true;
			txtDatLineName.Visible = true;
			lblDatSsPath.Text = DataProcessEnCHs.strwPath01 + strDatPath;
			txtDatDate.Text = m_DatHeader.DatDate.ToString();
			txtDatLineName.Text = m_DatHeader.DatLineName;
			ViewDatEditInDgrd(dgrdDatEdit, g_arrDatEditNow);
			lblDatSsPath.Text = DataProcessEnCHs.strwPath01 + strDatPath;
			dgrdSSedit.Visible = false;
			dgrdShowNull.Visible = false;
			dgrdDatEdit.Visible = true;
			pnlDatSingleView.Visible = true;
			pnlDatDate.Visible = true;
			btnDatDel.Enabled = true;
			btnDatAddif.Enabled = true;
			btnDatSave.Enabled = true;
		}
		/// <summary>
		/// The last grid row is treated as the new-row placeholder and clears the detail boxes, as
		/// does any row with an empty cell. Otherwise the latitude and longitude text is parsed as
		/// DD_MM_SS and projected to plane coordinates shown with three decimals. Without an
		/// ellipsoid the method returns and the boxes keep their previous values.
		/// </summary>
		private void dgrdDatEdit_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			int index = 0;
			index = dgrdDatEdit.CurrentRow.Index;
			if (index == dgrdDatEdit.Rows.Count - 1)
			{
				foreach (Control control in pnlDatSingleView.Controls)
				{
					if (control is TextBox)
					{
						control.Text = "";
					}
				}
				return;
			}
			if (index >= dgrdDatEdit.Rows.Count)
			{
				return;
			}
			double radB = 0.0;
			double radL = 0.0;
			double dX = 0.0;
			double dY = 0.0;
			string templatedLat = dgrdDatEdit[2, index].Value.ToString();
			string templatedLong = dgrdDatEdit[3, index].Value.ToString();
			for (int i = 0; i <= dgrdDatEdit.ColumnCount - 1; i++)
			{
				if (dgrdDatEdit[i, index].Value.ToString() == "")
				{
					foreach (Control control in pnlDatSingleView.Controls)
					{
						if (control is TextBox)
						{
							control.Text = "";
						}
					}
					return;
				}
			}
			DmsDataP dmsDataP = default(DmsDataP);
			dmsDataP.FromString(templatedLat, DmsDataP.StringType.DD_MM_SS, false);
			radB = dmsDataP.Radian;
			dmsDataP.FromString(templatedLong, DmsDataP.StringType.DD_MM_SS, false);
			radL = dmsDataP.Radian;
			double h = 0.0;
			double h2 = 0.0;
			if (m_TempPar.pEllipser != null)
			{
				QUADATIADatumPar quadaTiaDatumPar = new QUADATIADatumPar();
				quadaTiaDatumPar = (QUADATIADatumPar)m_DatumPar.Clone();
				// For files whose header version is 0 or less, a clone has its source ellipsoid
				// set to the local one and ConvertModel set to 0, so the shared m_DatumPar is not
				// modified.
				if (m_DatHeader.dblVersion <= 0.0)
				{
					quadaTiaDatumPar.SouceEllips = quadaTiaDatumPar.LocalEllips;
				    quadaTiaDatumPar.ConvertModel = 0;
				}
				double hEllip = 0.0;
				Coord.BlhToXyh(quadaTiaDatumPar, m_TempPar, radB, radL, h, ref dX, ref dY, ref h2, ref hEllip);
			}
			else
			{
				return;
			}
			double dPdop = double.Parse(dgrdDatEdit[4, index].Value.ToString());
			txtDatPName.Text = dgrdDatEdit[0, index].Value.ToString();
			txtDatTime.Text = dgrdDatEdit[1, index].Value.ToString();
			txtDatB.Text = dX.ToString("F3");
			txtDatL.Text = dY.ToString("F3");
			txtDatPDOP.Text = dPdop.ToString("F1");
			txtDatSatUse.Text = dgrdDatEdit[5, index].Value.ToString();
			txtDatHeight.Text = dgrdDatEdit[6, index].Value.ToString();
			txtDatHandS.Text = dgrdDatEdit[7, index].Value.ToString();
			txtDatS.Text = dgrdDatEdit[8, index].Value.ToString();
		}
		/// <summary>
		/// Delete is enabled only when something is selected and the selection does not include the
		/// last row, which is treated as the new-row placeholder.
		/// </summary>
		private void dgrdDatEdit_Click(object sender, EventArgs e)
		{
			if (dgrdDatEdit.SelectedRows.Count == 0)
			{
				btnDatDel.Enabled = false;
				return;
			}
			bool blnNewRowSel = false;
			foreach (DataGridViewRow drItem in dgrdDatEdit.SelectedRows)
			{
				if (drItem.Index == dgrdDatEdit.Rows.Count - 1)
				{
					blnNewRowSel = true;
				}
			}
			if (!blnNewRowSel)
			{
				btnDatDel.Enabled = true;
				return;
			}
			btnDatDel.Enabled = false;
		}
		/// <summary>
		/// Same rule as dgrdDatEdit_Click, applied to the sounding grid.
		/// </summary>
		private void dgrdSSedit_Click(object sender, EventArgs e)
		{
			if (dgrdSSedit.SelectedRows.Count == 0)
			{
				btnDatDel.Enabled = false;
				return;
			}
			bool blnNewRowSel = false;
			foreach (DataGridViewRow drItem in dgrdSSedit.SelectedRows)
			{
				if (drItem.Index == dgrdSSedit.Rows.Count - 1)
				{
					blnNewRowSel = true;
				}
			}
			if (!blnNewRowSel)
			{
				btnDatDel.Enabled = true;
				return;
			}
			btnDatDel.Enabled = false;
		}
		/// <summary>
		/// The open handlers show at most one grid at a time, so this saves whichever one is
		/// visible. Grid contents are copied back into the array before the save dialog opens, so
		/// cancelling still leaves the array updated.
		/// </summary>
		private void btnDatSave_Click(object sender, EventArgs e)
		{
			if (dgrdDatEdit.Visible)
			{
				ReadDgrdDat2Arr(dgrdDatEdit, ref g_arrDatEditNow);
				string path = "";
				string title = DataProcessEnCHs.strwSaveDialogDat1_Title01;
				string filter = DataProcessEnCHs.strwSaveDialogDat1_Filter01;
				if (m_UT.saveDialog(title, filter, ref path))
				{
					SaveDatEdited(path, m_DatHeader, g_arrDatEditNow);
				}
				else
				{
					return;
				}
			}
			if (dgrdSSedit.Visible)
			{
				ReadDgrdSs2Arr(dgrdSSedit, ref g_arrSsEditNow);
				string path = "";
				string title = DataProcessEnCHs.strwSaveDialogSs1_Title01;
				string filter = DataProcessEnCHs.strwSaveDialogSs1_Filter01;
				if (m_UT.saveDialog(title, filter, ref path))
				{
					SaveSsEdited(path, g_arrSsEditNow);
				}
			}
		}
	}
}
