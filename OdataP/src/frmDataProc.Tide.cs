/*
 * Tide correction and survey-line support for the data-processing form. Tide stations (name,
 * position and a data file of timed water levels) are read into cxno, and tide regions (a polygon,
 * a method m and up to three station numbers a, b, c) are read into ab; both are numbered from 1.
 * For a point and a time, funCxx picks the region with funAbc, which uses the ray-crossing test in
 * in_polygon and p1passp2. It then asks stion1, stion2 or stion3 for a value built from getTiCxx,
 * which interpolates each station's series and caches it in hcx, tcx and cxRead. The value -9999
 * is passed along as "no value", and the drawing helpers map survey coordinates onto the picture
 * box while ReadSSLine and SelectSsByDistance handle survey records.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;

namespace OdataP {
    public partial class frmDataProc : Form {
        #region //Functions
        /// <summary>
        /// Fills ssFt from one record line. Each marker letter is found at its first place in the
        /// line, and a field is set only when its marker is present, so any field missing from the
        /// line keeps its old value in ssFt.
        /// </summary>
        private void ReadSSLine(string strLine, ref SsFileFormat ssFt) {
            int posN = strLine.IndexOf("N"), posD = strLine.IndexOf("D");
            int posT = strLine.IndexOf("T"), posX = strLine.IndexOfAny(new char[] { 'X', 'B' });
            int posY = strLine.IndexOfAny(new char[] { 'Y', 'L' }), posS = strLine.IndexOf("S");
            int posE = strLine.IndexOf("E"), posH = strLine.IndexOf("H");
            int posZ = strLine.IndexOf("Z"), posID = strLine.IndexOf("ID");
            int posM = strLine.IndexOf("M");
            if (posN >= 0) {
                // Each field is cut from just after its own letter up to the next letter in the
                // fixed order N D T X Y (or B L) S E H. A missing later marker gives a negative
                // length, and Substring then throws.
                ssFt.N = int.Parse(strLine.Substring(posN + 1, posD - posN - 1));//这样的话后面的就可调序了;
            }
            if (posD >= 0) {
                ssFt.date = strLine.Substring(posD + 1, posT - posD - 1);
            }
            if (posT >= 0) {
                ssFt.time = strLine.Substring(posT + 1, posX - posT - 1);
            }
            if (posX >= 0) {
                ssFt.north = double.Parse(strLine.Substring(posX + 1, posY - posX - 1));
            }
            if (posY >= 0) {
                ssFt.east = double.Parse(strLine.Substring(posY + 1, posS - posY - 1));
            }
            if (posS >= 0) {
                ssFt.S = float.Parse(strLine.Substring(posS + 1, posE - posS - 1));
            }
            if (posE >= 0) {
                ssFt.Err = int.Parse(strLine.Substring(posE + 1, posH - posE - 1));
            }
            // What follows H varies. A Z marker makes LowFreqS run to the end of the line, and Z
            // is tested before ID. Otherwise an ID marker carries the channel number, and M, or
            // else the end of the line, ends surfaceH. Example: a tail "H1.5Z12.3" gives surfaceH
            // 1.5 and LowFreqS 12.3.
            if (posH >= 0) {
                if (posZ >= 0) {
                    ssFt.surfaceH = float.Parse(strLine.Substring(posH + 1, posZ - posH - 1));
                    ssFt.LowFreqS = float.Parse(strLine.Substring(posZ + 1));
                } else if (posID >= 0) {
                    ssFt.surfaceH = float.Parse(strLine.Substring(posH + 1, posID - posH - 1));
                    ssFt.chvNum = int.Parse(strLine.Substring(posID + 2));
                } else {
                    if (posM >= 0) {
                        ssFt.surfaceH = float.Parse(strLine.Substring(posH + 1, posM - posH - 1));
                    } else {
                        ssFt.surfaceH = float.Parse(strLine.Substring(posH + 1));
                    }
                }
            }
        }
        /// <summary>
        /// Marks in zb the rows to keep, for every channel alike, so that kept rows lie about
        /// g_fltSsSelInterval apart along the track. Distance is measured on the first channel
        /// whose chon flag is set. When Istart is above 0, MyInterval starts at the full interval,
        /// so row Istart itself is always kept and counting restarts from it.
        /// </summary>
        private void SelectSsByDistance(int Istart) {
            blnPaintSsSelNow = true;
            double semiMajor = 6378245;
            double eccSq = 0.00669342;
            int i = 0;
            pnlDataSelBoard.Enabled = true;
            // Needs at least one chon entry to be true, since the scan has no upper bound.
            while (!chon[i]) { i++; }
            // Intervals under 0.5 are refused before zb is touched.
            if (g_fltSsSelInterval < 0.5) {
                MessageBox.Show(DataProcessEnCHs.strwMsgIntervalLessThanOne);
                return;
            }
            double MyInterval = g_fltSsSelInterval;
            double Distan = 0;
            int Ichv;
            // A start of 0 means a fresh pass: row 0 is kept for every channel and distance is
            // measured from row 1 onward, the running total starting at 0 from that kept row.
            if (Istart == 0) {
                Istart = 1;
                MyInterval = 0;
                Ichv = 0;
                while (Ichv <= chvNum - 1) {
                    zb[Ichv, 0] = true;
                    Ichv++;
                }
            }
            for (int IRow = Istart; IRow <= MaxSsRow - 1; IRow++) {
                Ichv = 0;
                while (Ichv <= chvNum - 1) {
                    zb[Ichv, IRow] = false;
                    Ichv++;
                }
                double d1 = 0;
                double d2 = 0;
                if (BLorXY == 2) {
                    // Geodetic branch: latitude in milliseconds of arc is turned into radians,
                    // then radii of curvature are taken from the ellipsoid values above: the
                    // meridian radius M north-south, the parallel's radius N·cos B east-west.
                    double l = SsB[i, IRow] / 3600000 / 180 * Math.PI;
                    double w = Math.Sqrt(1 - eccSq * (Math.Sin(l) * Math.Sin(l)));
                    double M = semiMajor * (1 - eccSq) / w / w / w;
                    double N = semiMajor / w;
                    d1 = Math.Abs(SsB[i, IRow] - SsB[i, IRow - 1]) / 3600000 / 180 * Math.PI * M;
                    d2 = Math.Abs(SsL[i, IRow] - SsL[i, IRow - 1]) / 3600000 / 180 * Math.PI * N * Math.Cos(l);
                } else {
                    // In the planar branch the stored values are used directly as coordinate
                    // differences.
                    d1 = Math.Abs(SsB[i, IRow] - SsB[i, IRow - 1]);
                    d2 = Math.Abs(SsL[i, IRow] - SsL[i, IRow - 1]);
                }
                Distan = Math.Sqrt(d1 * d1 + d2 * d2);
                MyInterval += Distan;
                // A row is kept once the running total is within half of the last step of the
                // target, which picks the row nearest to it. Example: with interval 10 and steps
                // of 3, the totals 3, 6, 9 meet 9 >= 10 - 1.5 on the third row, and the total then
                // restarts at 0.
                if (MyInterval >= g_fltSsSelInterval - Distan / 2) {
                    Ichv = 0;
                    while (Ichv <= chvNum - 1) {
                        zb[Ichv, IRow] = true;
                        Ichv++;
                    }
                    MyInterval = 0;
                }
            }
            Ichv = 0;
            // The last row is always kept, so the end of the line survives thinning.
            while (Ichv <= chvNum - 1) { zb[Ichv, MaxSsRow - 1] = true; Ichv++; }
        }
        /// <summary>
        /// Resets the tide controls and rebuilds the regions from the project folder. The station
        /// list is read first so that cxxNoMax is known when the regions' station numbers are
        /// checked below. Then the display scale is set and region 1 is shown through
        /// FreshWaveCorr.
        /// </summary>
        private void LoadTideIndex(bool blnFirstClick) {
            txtWaveNewDay.Text = "04-28-2008";
            txtWaveSplitTime.Text = "30";
            btnWaveAddOneDay.Enabled = false;
            btnDelWaveStat.Enabled = false;
            // Every region slot gets a fresh abcset, so nothing from an earlier project remains
            // when the polygon file is read.
            for (int i = 0; i <= ab.Length - 1; i++) {
                ab[i] = new abcset();
            }
            if (File.Exists(m_ProjPathRoot + "TideStasXYPath.txt")) {
                readTideStasXYPath(m_ProjPathRoot + "TideStasXYPath.txt");
                cxnoToDgrd();
                dgrdTideNameTo3Comboxs();
            } else {
                // With no station file, cxxNoMax is 1, so regions that use station 1 pass the
                // check below.
                cxxNoMax = 1;
            }
            if (File.Exists(m_ProjPathRoot + "TidePolyXY.txt")) {
                readTidePolyXY(m_ProjPathRoot + "TidePolyXY.txt");
                // The scale is set so that a span fills the picture height. If the first vertex of
                // region 1 lies 100000 or more from SPar.XS, SPar.th is the span; otherwise it is
                // the X distance from station 1 to that vertex. Example: height 400 and span 2000
                // give a scale of 0.2. Spans under 1e-3 leave the scale as it was.
                if (blnFirstClick) {
                    float fltMax = 0;
                    fltMax = (float)SPar.XS - (float)ab[1].X[0];
                    if (Math.Abs(fltMax) >= 100000) {
                        fltMax = 0;
                        fltMax = (float)SPar.th;
                        if (Math.Abs(fltMax) >= 1e-3f) {
                            TideScaleXY = picTideCorr.Height / Math.Abs(fltMax);
                        }
                    } else {
                        fltMax = 0;
                        fltMax = (float)cxno[1].X - (float)ab[1].X[0];
                        if (Math.Abs(fltMax) >= 1e-3f) {
                            TideScaleXY = picTideCorr.Height / Math.Abs(fltMax);
                        }
                    }
                }
            } else {
                // With no polygon file, a positive SPar.XS means a single region scaled on
                // SPar.th; otherwise pan and zoom are reset.
                if (SPar.XS >= 0.1) {
                    abcImax = 1;
                    float fltMax = 0;
                    fltMax = (float)SPar.th;
                    if (Math.Abs(fltMax) >= 1e-3f) {
                        TideScaleXY = picTideCorr.Height / Math.Abs(fltMax);
                    }
                } else {
                    TidePanX = 0; TidePanY = 0; TideScaleXY = 1;
                }
            }
            // A region that names a station number above cxxNoMax falls back to the one-station
            // method on station 1. Example: with cxxNoMax 3 and a = 4, it becomes m = 1 and a = b
            // = c = 1.
            for (int i = 1; i <= abcImax; i++) {
                if (ab[i].a >= cxxNoMax + 1 || ab[i].b >= cxxNoMax + 1 || ab[i].c >= cxxNoMax + 1) {
                    ab[i].m = 1;
                    ab[i].a = 1; ab[i].b = 1; ab[i].c = 1;
                }
            }
            // ic is the region shown in the controls, and the scroll bar runs over regions 1 to
            // abcImax.
            ic = 1;
            HBarTideArea.Value = ic;
            HBarTideArea.Maximum = abcImax;
            // YzoneBefore keeps only the millions part of a Y value of 1e6 or more, e.g.
            // 38512345.6 gives 38000000. It is taken from station 1 first, otherwise from the
            // first vertex of region 1.
            if (cxno[1].y >= 1e+6) {
                SPar.YzoneBefore = (int)(cxno[1].y / 1e+6) * 1000000;
            } else if (ab[1].y[0] >= 1e+6) {
                SPar.YzoneBefore = (int)(ab[1].y[0] / 1e+6) * 1000000;
            }
            FreshWaveCorr();
        }
        /// <summary>
        /// Sets up one region, a rectangle of four vertices (n = 3) spanning ±99999999 in X and
        /// ±999999999 in y. It uses method 1 with station 1 placed at SPar.XS, SPar.YW, so funAbc
        /// puts any point within those bounds in region 1.
        /// </summary>
        private void TideCorrSingleSt() {
            abcImax = 1;
            cxno[1].X = SPar.XS;
            cxno[1].y = SPar.YW;
            ab[1].a = 1; ab[1].b = 0; ab[1].c = 0;
            ab[1].X[0] = -99999999; ab[1].y[0] = -999999999;
            ab[1].X[1] = 99999999; ab[1].y[1] = -999999999;
            ab[1].X[2] = 99999999; ab[1].y[2] = 999999999;
            ab[1].X[3] = -99999999; ab[1].y[3] = 999999999;
            ab[1].m = 1; ab[1].n = 3;
        }
        /// <summary>
        /// For drawing, a survey point's east value (y) becomes screen X as y − YW. Its north value
        /// X is passed in negated and becomes screen Y as XS − X, so larger north values are drawn
        /// higher up.
        /// </summary>
        private float xSubtractWS(double x) {
            return (float)(x - SPar.YW);
        }
        private float ySubtractWS(double y) {
            return (float)(y + SPar.XS);
        }
        /// <summary>
        /// Puts the name column of every grid row but the last into all three station combos.
        /// Because cxnoToDgrd adds stations in number order, combo index k stands for station k +
        /// 1.
        /// </summary>
        private void dgrdTideNameTo3Comboxs() {
            if (dgrdTideStations.RowCount >= 2) {
                cboTideCombin1.Items.Clear();
                cboTideCombin2.Items.Clear();
                cboTideCombin3.Items.Clear();
                for (int i = 0; i <= dgrdTideStations.RowCount - 2; i++) {
                    cboTideCombin1.Items.Add(dgrdTideStations[0, i].Value.ToString());
                    cboTideCombin2.Items.Add(dgrdTideStations[0, i].Value.ToString());
                    cboTideCombin3.Items.Add(dgrdTideStations[0, i].Value.ToString());
                }
            }
        }
        /// <summary>
        /// Shows region ic in the controls. It clamps m into 1 to 3 and shows as many station
        /// combos as m uses. It then stores the combo choices back as 1-based station numbers. Last
        /// it rebuilds cboIfOutofTidePoly with one leading entry and then one entry per region, so
        /// entry k means region k, which is how funCxx reads it.
        /// </summary>
        private void FreshWaveCorr() {
            lblTideArea.Text = DataProcessEnCHs.strwRegionNumber + ic.ToString();
            if (ab[ic].m < 1 || ab[ic].m > 3) { ab[ic].m = 1; }
            if (dgrdTideStations.RowCount >= 2) {
                // Grid row index is the station number minus 1.
                if (ab[ic].a >= 1) { cboTideCombin1.Text = dgrdTideStations[0, ab[ic].a - 1].Value.ToString(); }
                if (ab[ic].b >= 1) { cboTideCombin2.Text = dgrdTideStations[0, ab[ic].b - 1].Value.ToString(); }
                if (ab[ic].c >= 1) { cboTideCombin3.Text = dgrdTideStations[0, ab[ic].c - 1].Value.ToString(); }
            }
            switch (ab[ic].m) {
                case 1:
                    radTideCorr1stat.Checked = true;
                    cboTideCombin1.Visible = true;
                    cboTideCombin2.Visible = false;
                    cboTideCombin3.Visible = false;
                    break;
                case 2:
                    radTideCorr2stat.Checked = true;
                    cboTideCombin1.Visible = true;
                    cboTideCombin2.Visible = true;
                    cboTideCombin3.Visible = false;
                    break;
                case 3:
                    radTideCorr3stat.Checked = true;
                    cboTideCombin1.Visible = true;
                    cboTideCombin2.Visible = true;
                    cboTideCombin3.Visible = true;
                    break;
            }
            // Setting Text above selects the matching item, and SelectedIndex + 1 is then written
            // back as the station number.
            if (cboTideCombin1.SelectedIndex >= 0) {
                ab[ic].a = cboTideCombin1.SelectedIndex + 1;
            }
            if (cboTideCombin2.SelectedIndex >= 0) {
                ab[ic].b = cboTideCombin2.SelectedIndex + 1;
            }
            if (cboTideCombin3.SelectedIndex >= 0) {
                ab[ic].c = cboTideCombin3.SelectedIndex + 1;
            }
            if (abcImax >= 1) {
                cboIfOutofTidePoly.Items.Clear();
                cboIfOutofTidePoly.Items.Add(DataProcessEnCHs.strwCboTideRegionInStar);
                for (int i = 0; i <= abcImax - 1; i++) {
                    int RegNum = i + 1;
                    string oneNumR = DataProcessEnCHs.strwCboTideRegionInX + RegNum.ToString();
                    cboIfOutofTidePoly.Items.Add(oneNumR);
                }
            }
        }
        /// <summary>
        /// Returns in dh the water level of station NumStation at the given date and time, or -9999
        /// when no pair of samples brackets that time. The first call for a station reads its file
        /// of "month-day-year, time, level" lines into row NumStation of hcx and tcx. It then sets
        /// cxRead, so later calls use the cached row.
        /// </summary>
        private void getTiCxx(string date, string time, ref double dh, int NumStation) {
            DateTime dtCur = new DateTime();
            DateTime dt1899 = new DateTime();
            TimeSpan ts = new TimeSpan();
            string fnam;
            int i;
            string strLine;
            string[] strArr;
            string sdate, stime, sWave;
            string[] datearr;
            string sCurDate;
            double dblCur;
            bool blnFound;
            int j;
            double T;
            if (!cxRead[NumStation]) {
                fnam = cxno[NumStation].fnam.Trim();
                if (!File.Exists(fnam)) {
                    MessageBox.Show(NumStation.ToString() + DataProcessEnCHs.strwNumNCxxNoExist + fnam);
                    Application.Exit();
                    dh = -9999; return;
                }
                using StreamReader sr = new StreamReader(fnam, Encoding.Default);
                i = 0;
                strLine = sr.ReadLine();
                while (strLine != null) {
                    strArr = strLine.Split(new char[] { ',' });
                    sdate = strArr[0].Trim();
                    stime = strArr[1].Trim();
                    sWave = strArr[2].Trim();
                    hcx[NumStation, i] = Convert.ToSingle(sWave);
                    datearr = sdate.Split(new char[] { '-' });
                    // The date is reordered from month-day-year to year-month-day before parsing.
                    sdate = datearr[2] + "-" + datearr[0] + "-" + datearr[1];
                    dtCur = Convert.ToDateTime(sdate + " " + stime);

                    dt1899 = Convert.ToDateTime("1899-12-30 00:00:00");
                    // Times are stored as fractional days since the OLE Automation epoch, so six
                    // hours count as 0.25.
                    ts = dtCur.Subtract(dt1899);
                    tcx[NumStation, i] = ts.TotalDays;
                    i++;//i=1 指向第0行数据的下一行
                    // icxMax is one column count shared by all stations. It grows by 200 whenever
                    // a station's row would pass it.
                    if (icxMax <= i) {
                        icxMax += 200;
                        // Never fewer rows than now: ArrayResize copies nothing into a smaller array.
                        m_UT.ArrayResize(hcx, Math.Max(cxxNoMax + 1, hcx.GetLength(0)), icxMax, ref hcx);
                        m_UT.ArrayResize(tcx, Math.Max(cxxNoMax + 1, tcx.GetLength(0)), icxMax, ref tcx);
                    }

                    strLine = sr.ReadLine();
                }
                sr.Close();
                cxRead[NumStation] = true;
            }
            sCurDate = date;
            datearr = sCurDate.Split(new char[] { '-' });
            sCurDate = datearr[2] + "-" + datearr[0] + "-" + datearr[1];
            dtCur = Convert.ToDateTime(sCurDate + " " + time);
            dt1899 = Convert.ToDateTime("1899-12-30 00:00:00");
            ts = dtCur.Subtract(dt1899);
            dblCur = ts.TotalDays;
            blnFound = false;
            j = 0;
            // A sample pair brackets the query when t[i] < query <= t[i+1]. A query equal to the
            // first sample's time therefore finds no pair and gives -9999.
            for (i = 0; i <= icxMax - 2; i++) {
                if (tcx[NumStation, i + 1] >= dblCur && tcx[NumStation, i] < dblCur) {
                    j = i;
                    blnFound = true;
                    break;
                }
            }
            if (!blnFound) {
                dh = -9999;
            } else {
                //' 使用插值来填补数据
                T = tcx[NumStation, j + 1] - tcx[NumStation, j];
                // Linear interpolation between the bracketing samples. Example: 1.20 at the first
                // sample and 1.50 one hour later give 1.35 at half an hour.
                dh = Convert.ToSingle(hcx[NumStation, j]) + (hcx[NumStation, j + 1] - hcx[NumStation, j]) * (dblCur - tcx[NumStation, j]) / T;
            }
        }
        /// <summary>
        /// Fits a plane through the three stations' (X, y, level) points and evaluates it at (X,
        /// y). Example: stations at (1,0) with level 1, (0,1) with level 2 and (0,0) with level 0
        /// give level = X + 2y, so (0.5, 0.5) gives 1.5.
        /// </summary>
        private void stion3(string date, string time, double X, double y, ref double dh, int i) {
            double L1 = 0, B1 = 0;//取S1测站坐标赋给这两个变量
            double L2 = 0, B2 = 0;
            double L3 = 0, B3 = 0;
            double h1 = 0, h2 = 0, h3 = 0; // 潮差
            getTiCxx(date, time, ref h1, ab[i].a);
            getTiCxx(date, time, ref h2, ab[i].b);
            getTiCxx(date, time, ref h3, ab[i].c);
            // If any station has no value, the whole result is -9999.
            if (h1 == -9999 || h2 == -9999 || h3 == -9999) {
                dh = -9999; return;
            }
            L1 = cxno[ab[i].a].X; B1 = cxno[ab[i].a].y;
            L2 = cxno[ab[i].b].X; B2 = cxno[ab[i].b].y;
            L3 = cxno[ab[i].c].X; B3 = cxno[ab[i].c].y;
            double temp1 = 0;
            double temp2 = 0;
            temp1 = (X - L3) * ((B2 - B3) * (h1 - h3) - (B1 - B3) * (h2 - h3));
            temp2 = (y - B3) * ((L1 - L3) * (h2 - h3) - (L2 - L3) * (h1 - h3));
            dh = (temp1 + temp2) / ((L1 - L3) * (B2 - B3) - (B1 - B3) * (L2 - L3)) + h3;
        }
        /// <summary>
        /// Reads "path,X,Y" lines into cxno as stations 1, 2 and so on in file order, and counts
        /// them in cxxNoMax. A path whose folder is not the project root is moved onto the root,
        /// keeping only its file name. The data file is that path plus ".cxx", and the name is the
        /// file name without extension.
        /// </summary>
        private void readTideStasXYPath(string strTideXYPath) {
            if (!File.Exists(strTideXYPath)) {
                MessageBox.Show(strTideXYPath + DataProcessEnCHs.strwMsgFileNoExist); return;
            }
            StreamReader sr = new StreamReader(strTideXYPath, Encoding.Default);
            try {
                string LineOld = sr.ReadLine();
                int i = 1;
                cxxNoMax = 0;
                while (LineOld != null) {
                    string[] arr = LineOld.Split(new char[] { ',' });
                    if (Path.GetDirectoryName(arr[0]) + "\\" != m_ProjPathRoot) {
                        int iLast = arr[0].LastIndexOf("\\");
                        arr[0] = m_ProjPathRoot + arr[0].Substring(iLast + 1);
                    }
                    cxno[i].fnam = arr[0] + ".cxx";
                    cxno[i].nam = Path.GetFileNameWithoutExtension(arr[0]);
                    cxno[i].X = Convert.ToDouble(arr[1]);
                    cxno[i].y = Convert.ToDouble(arr[2]);
                    i += 1;
                    cxxNoMax += 1;
                    LineOld = sr.ReadLine();
                }
                // cxno is cut to cxxNoMax + 1 slots, with slot 0 unused.
                Array.Resize(ref cxno, i);
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            } finally {
                sr.Close();
            }
        }
        /// <summary>
        /// Writes stations 1 to cxxNoMax in order, so grid row k - 1 holds station k.
        /// dgrdTideNameTo3Comboxs and FreshWaveCorr rely on that order.
        /// </summary>
        private void cxnoToDgrd() {
            dgrdTideStations.Rows.Clear();
            for (int i = 1; i <= cxxNoMax; i++) {
                dgrdTideStations.Rows.Add(cxno[i].nam, cxno[i].X.ToString(), cxno[i].y.ToString());
            }
        }
        /// <summary>
        /// Fills ab from region 1 on and sets abcImax to the number of regions read. A header that
        /// does not match makes the method show a message and return with abcImax unchanged.
        /// </summary>
        private void readTidePolyXY(string strTidePolyXY) {
            if (!File.Exists(strTidePolyXY)) {
                MessageBox.Show(strTidePolyXY + DataProcessEnCHs.strwMsgFileNoExist); return;
            }
            StreamReader sr = new StreamReader(strTidePolyXY, Encoding.Default);
            try {
                string LineOld = sr.ReadLine();
                string[] arr2;
                string[] arr;
                int i = 1;
                int j = 0;
                while (LineOld != null) {
                    arr2 = LineOld.Split(new char[] { ':' });
                    // Each region starts with a header whose text before the colon, less its region
                    // number, must match strwTideRegionNum. After it comes one line "m,a,b,c,n"
                    // and then n+1 vertex lines. Any other header stops reading.
                    if (arr2[0].TrimEnd("0123456789".ToCharArray()) == DataProcessEnCHs.strwTideRegionNum) {
                        j += 1;
                        LineOld = sr.ReadLine();
                        arr = LineOld.Split(new char[] { ',' });
                        // m is the method (1 to 3 stations), a, b and c are station numbers, and n
                        // is the index of the last vertex, so n + 1 vertex lines follow.
                        ab[j].m = Convert.ToInt16(arr[0]);
                        ab[j].a = Convert.ToInt16(arr[1]);
                        ab[j].b = Convert.ToInt16(arr[2]);
                        ab[j].c = Convert.ToInt16(arr[3]);
                        ab[j].n = Convert.ToInt16(arr[4]);
                        for (int i2 = 0; i2 <= ab[j].n; i2++) {
                            LineOld = sr.ReadLine();
                            string[] arr1 = LineOld.Split(new char[] { ',' });
                            ab[j].X[i2] = Convert.ToDouble(arr1[0]);
                            ab[j].y[i2] = Convert.ToDouble(arr1[1]);
                        }
                    } else {
                        MessageBox.Show(strTidePolyXY + " " + DataProcessEnCHs.strwMsgFormatError);
                        return;
                    }
                    i += 1;
                    LineOld = sr.ReadLine();
                }
                abcImax = i - 1;
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            } finally {
                sr.Close();
            }
        }
        private void cxnoToFile_TideStasXYPath() {
            string strTideXYpath = m_ProjPathRoot + "TideStasXYPath.txt";
            MoveFilesToRecycleBin(strTideXYpath);
            StreamWriter sw = new StreamWriter(strTideXYpath, false, Encoding.Default);
            for (int i = 1; i <= cxxNoMax; i++) {
                sw.WriteLine(cxno[i].fnam + ", " + cxno[i].X.ToString() + ", " + cxno[i].y.ToString());
            }
            sw.Close();
        }
        private void xyToSurveyYX() {
        }
        /// <summary>
        /// Draws region iArea's polygon, from vertex 0 through n and back to 0, then its stations.
        /// Method 1 draws a circle of size myPointRads / TideScaleXY around station a, method 2 a
        /// line from a to b, and method 3 the triangle a, b, c.
        /// </summary>
        private void DrawAbc(Pen drawPen, int iArea, Graphics g) {
            PointF ptA = new PointF();
            PointF ptB = new PointF();
            PointF ptPosition = new PointF();
            PointF ptPos2 = new PointF();
            PointF ptPos1 = new PointF();
            int i = 0;
            for (i = 1; i <= ab[iArea].n; i++) {
                ptA.X = xSubtractWS(ab[iArea].y[i - 1]); ptA.Y = ySubtractWS(-ab[iArea].X[i - 1]);
                ptB.X = xSubtractWS(ab[iArea].y[i]); ptB.Y = ySubtractWS(-ab[iArea].X[i]);
                g.DrawLine(drawPen, ptA, ptB);
            }
            i = ab[iArea].n;
            RectangleF pointRect = new RectangleF();
            ptA.X = xSubtractWS(ab[iArea].y[0]); ptA.Y = ySubtractWS(-ab[iArea].X[0]);
            ptB.X = xSubtractWS(ab[iArea].y[i]); ptB.Y = ySubtractWS(-ab[iArea].X[i]);
            g.DrawLine(drawPen, ptA, ptB);
            float r = 0;
            r = myPointRads / TideScaleXY;
            ptPos1.X = xSubtractWS(cxno[ab[iArea].a].y);
            ptPos1.Y = ySubtractWS(-cxno[ab[iArea].a].X);
            ptPos2.X = xSubtractWS(cxno[ab[iArea].b].y);
            ptPos2.Y = ySubtractWS(-cxno[ab[iArea].b].X);
            ptPosition.X = xSubtractWS(cxno[ab[iArea].c].y);
            ptPosition.Y = ySubtractWS(-cxno[ab[iArea].c].X);
            switch (ab[iArea].m) {
                case 1:
                    PointF oneA = new PointF();
                    oneA.X = xSubtractWS(cxno[ab[iArea].a].y);
                    oneA.Y = ySubtractWS(-cxno[ab[iArea].a].X);
                    pointRect = new RectangleF(oneA.X - r / 2, oneA.Y - r / 2, r, r);
                    g.DrawEllipse(drawPen, pointRect); break;
                case 2:
                    g.DrawLine(drawPen, ptPos1, ptPos2); break;
                case 3:
                    g.DrawLine(drawPen, ptPos1, ptPos2);
                    g.DrawLine(drawPen, ptPos1, ptPosition);
                    g.DrawLine(drawPen, ptPos2, ptPosition); break;
            }
        }
        /// <summary>
        /// Puts the tide value for point (x, y) at the given time into dh. A point outside every
        /// region uses the region chosen in cboIfOutofTidePoly when entry 1 or later is selected;
        /// otherwise the result is -9999, as it is for an unknown method.
        /// </summary>
        private void funCxx(string Date, string Time, double x, double y, ref double dh) {
            int i = funAbc(x, y);
            if (i == 0) {
                if (cboIfOutofTidePoly.SelectedIndex >= 1) {
                    i = cboIfOutofTidePoly.SelectedIndex;
                } else {
                    dh = -9999; return;
                }
            }
            switch (ab[i].m) {
                case 1:
                    stion1(Date, Time, ref dh, i); break;
                case 2:
                    stion2(Date, Time, x, y, ref dh, i); break;
                case 3:
                    stion3(Date, Time, x, y, ref dh, i); break;
                default:
                    dh = -9999; break;
            }
        }
        /// <summary>
        /// Reduces a north value to its offset from SPar.XS divided by SPar.c, e.g. x = 1250, XS =
        /// 1000 and c = 100 give 2.5. A zero SPar.c is replaced by 100 in SPar itself. The next
        /// three helpers follow the same rule for the east value and for float results.
        /// </summary>
        private double xCM(double x) {
            if (SPar.c == 0) { SPar.c = 100; }
            return (x - SPar.XS) / SPar.c;
        }
        private double yCM(double y) {
            if (SPar.c == 0) { SPar.c = 100; }
            return (y - SPar.YW) / SPar.c;
        }
        private float xCM_flt(double x) {
            if (SPar.c == 0) { SPar.c = 100; }
            return Convert.ToSingle((x - SPar.XS) / SPar.c);
        }
        private float yCM_flt(double y) {
            if (SPar.c == 0) { SPar.c = 100; }
            return Convert.ToSingle((y - SPar.YW) / SPar.c);
        }
        /// <summary>
        /// Returns the first region, from 1 on, that holds the point, or 0 if none does. A region
        /// is tested by its polygon when a &gt; 0, then by the triangle of its three stations when
        /// all are set. Coordinates are reduced by xCM and yCM before the float conversion, so
        /// large survey values keep their precision.
        /// </summary>
        private int funAbc(double x, double y) {
            int iAb = 0;
            // Room for the 12 polygon vertices a region holds, because in_polygon also writes a
            // closing copy at index n+1.
            float[] xd = new float[13];
            float[] yd = new float[13];
            x = xCM(x); y = yCM(y);
            int i = 0;
            int j, k;
            bool b;
            for (i = 1; i <= abcImax; i++) {
                if (ab[i].a > 0) {
                    j = ab[i].n;
                    for (k = 0; k <= j; k++) {
                        xd[k] = Convert.ToSingle(xCM(ab[i].X[k]));
                        yd[k] = Convert.ToSingle(yCM(ab[i].y[k]));
                    }
                    b = in_polygon(x, y, xd, yd, j); if (b) { iAb = i; break; }
                }
                if (ab[i].a > 0 && ab[i].b > 0 && ab[i].c > 0) {
                    xd[0] = Convert.ToSingle(xCM(cxno[ab[i].a].X)); yd[0] = Convert.ToSingle(yCM(cxno[ab[i].a].y));
                    xd[1] = Convert.ToSingle(xCM(cxno[ab[i].b].X)); yd[1] = Convert.ToSingle(yCM(cxno[ab[i].b].y));
                    xd[2] = Convert.ToSingle(xCM(cxno[ab[i].c].X)); yd[2] = Convert.ToSingle(yCM(cxno[ab[i].c].y));
                    // A triangle is passed as three vertices, with last index 2, and in_polygon
                    // writes its closing copy at index 3.
                    if (in_polygon(x, y, xd, yd, 2)) { iAb = i; break; }
                }
            }
            return iAb;
        }
        /// <summary>
        /// Even-odd test: a horizontal segment runs from the point to 100 past the largest vertex
        /// X. The method counts the polygon edges it crosses, including the closing edge from
        /// vertex polyPtMax back to 0 through the copy written at index polyPtMax + 1. An odd count
        /// means inside.
        /// </summary>
        private bool in_polygon(double x, double y, float[] xd, float[] yd, int polyPtMax) {
            int i;
            int j;
            int mySum = 0;
            float maxX = xd[0];
            xd[polyPtMax + 1] = xd[0];
            yd[polyPtMax + 1] = yd[0];
            for (i = 0; i <= polyPtMax; i++) {
                if (xd[i] > maxX) {
                    maxX = xd[i];
                }
            }
            maxX += 100;
            mySum = 0;
            for (j = 0; j <= polyPtMax; j++) {
                if (p1passp2(x, y, maxX, y, xd[j], yd[j], xd[j + 1], yd[j + 1])) { mySum++; }
            }
            if (mySum % 2 == 1) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Tests whether segment p1-p2 crosses segment p3-p4. r12c34 is their cross product, which
        /// is zero for parallel segments, so horizontal edges never count. karui and karuj are the
        /// crossing's positions along each segment, both of which must lie in 0 to 1. A crossing at
        /// the lower y end of an edge is dropped, so a ray through a vertex shared by an upward and
        /// a downward edge counts once.
        /// </summary>
        private bool p1passp2(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4) {
            bool bJudge = false;
            double x13 = x1 - x3;
            double y13 = y1 - y3;
            double x12 = x1 - x2;
            double y12 = y1 - y2;
            double x34 = x4 - x3;
            double y34 = y4 - y3;
            double r12c34 = x12 * y34 - y12 * x34;
            if (r12c34 == 0) { return false; } // 'p1 p2 p3 p4 中任意两点重叠，或4点共线，则返回false
            double karui = (y13 * x12 - x13 * y12) / r12c34;
            double karuj = (x13 * y34 - y13 * x34) / r12c34;
            if (karui >= 0 && karui <= 1 && karuj >= 0 && karuj <= 1) {
                bJudge = true;
            }
            double y0 = 0;
            if (y3 < y4) { y0 = y3; } else { y0 = y4; }
            if (y0 == y1) { bJudge = false; }
            if (bJudge) { return true; } else { return false; }
        }
        /// <summary>
        /// With the single-station option set, station 1's file name is replaced by
        /// strSingleTideCorr; otherwise region i's station a is read.
        /// </summary>
        private void stion1(string date, string time, ref double dh, int i) {
            if (radSingleStat.Checked) {
                cxno[1].fnam = strSingleTideCorr;
                getTiCxx(date, time, ref dh, 1);
            } else {
                getTiCxx(date, time, ref dh, ab[i].a);
            }
        }
        /// <summary>
        /// Interpolates linearly between two stations along the direction given by th from
        /// p1p2ToTD. td1 and td2 are the projections of the point and of station 2, measured from
        /// station 1. Example: td1 / td2 = 0.25 with levels 1.0 and 2.0 gives 1.25.
        /// </summary>
        private void stion2(string date, string time, double X, double y, ref double dh, int i) {
            double L1 = 0, B1 = 0;
            double L2 = 0, B2 = 0;
            double h1 = 0, h2 = 0;
            getTiCxx(date, time, ref h1, ab[i].a);
            getTiCxx(date, time, ref h2, ab[i].b);
            if (h1 == -9999 || h2 == -9999) {
                dh = -9999; return;
            }
            L1 = cxno[ab[i].a].X; B1 = cxno[ab[i].a].y;
            L2 = cxno[ab[i].b].X; B2 = cxno[ab[i].b].y;
            double th = 0;
            double TD = 0;
            p1p2ToTD(L1, B1, L2, B2, ref th, ref TD);
            double td1 = (X - L1) * Math.Cos(th) + (y - B1) * Math.Sin(th);
            double td2 = (L2 - L1) * Math.Cos(th) + (B2 - B1) * Math.Sin(th);
            dh = h1 + (h2 - h1) * td1 / td2;
        }
        /// <summary>
        /// Reads "date, time, level" lines into arrCxxF, growing it by 100 slots when it fills,
        /// then trims it to the count read. A missing file leaves the array as it was.
        /// </summary>
        private void ReadCxxToArr(string PathCxx, ref cxxFileFormat[] arrCxxF) {
            if (!File.Exists(PathCxx)) {
                return;
            }
            StreamReader sr = new StreamReader(File.OpenRead(PathCxx), Encoding.Default);
            try {
                string strLine;
                int i = 0; int iMax = arrCxxF.Length;
                strLine = sr.ReadLine();
                while (strLine != null) {
                    string[] strArr = strLine.Split(new char[] { ',' });
                    arrCxxF[i].WaveDate = strArr[0].Trim();
                    arrCxxF[i].WaveTime = strArr[1].Trim();
                    arrCxxF[i].WaveCM = Convert.ToSingle(strArr[2].Trim());
                    strLine = sr.ReadLine();
                    i += 1;
                    if (iMax <= i) {
                        iMax += 100;
                        Array.Resize(ref arrCxxF, iMax);
                    }
                }
                Array.Resize(ref arrCxxF, i);
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            } finally {
                sr.Close();
            }
        }
        /// <summary>
        /// Rewrites a station data file, moving any old one to the recycle bin first, with one
        /// "date, HH:mm, level" line per entry. The level has two decimals, e.g. 1.5 becomes "1.50"
        /// and 7:05 becomes "07:05". An empty path writes nothing.
        /// </summary>
        private void ArrTideToCxxFile(cxxFileFormat[] arrCxx, string PathCxx) {
            if (PathCxx == "") { return; }
            MoveFilesToRecycleBin(PathCxx);
            using StreamWriter sw = new StreamWriter(PathCxx, true);
            string strLineW = "";
            for (int i = 0; i <= arrCxx.Length - 1; i++) {
                string s = arrCxx[i].WaveCM.ToString();
                s = Convert.ToSingle(s).ToString("F2");
                DateTime t = Convert.ToDateTime(arrCxx[i].WaveTime);
                string t1 = t.ToString("HH") + ":" + t.ToString("mm");
                strLineW = arrCxx[i].WaveDate + ", " + t1 + ", " + s;
                sw.WriteLine(strLineW);
            }
            sw.Close();
        }
        /// <summary>
        /// Draws in green a rectangle that is tw wide in the east direction and th tall in the
        /// north direction. Its corner at SPar.XS, SPar.YW maps to screen (0, 0), so the frame
        /// extends upward from there.
        /// </summary>
        private void DrawMapFrame(Graphics g, double XS, double YW, float tw, float th) {
            float x11 = xSubtractWS(SPar.YW); float y11 = ySubtractWS(-SPar.XS);
            float x22 = xSubtractWS(SPar.YW + tw); float y22 = ySubtractWS(-SPar.XS);
            float x33 = xSubtractWS(SPar.YW + tw); float y33 = ySubtractWS(-(SPar.XS + th));
            float x44 = xSubtractWS(SPar.YW); float y44 = ySubtractWS(-(SPar.XS + th));
            g.DrawLine(Pens.Green, x11, y11, x22, y22);
            g.DrawLine(Pens.Green, x22, y22, x33, y33);
            g.DrawLine(Pens.Green, x33, y33, x44, y44);
            g.DrawLine(Pens.Green, x44, y44, x11, y11);
        }
        #endregion
    }
}
