/*
 * Drives a seven-step processing wizard on one form and holds the state its steps share: project
 * paths, projection parameters, depth-record buffers, sounding arrays and tide-correction tables.
 * On load it reads the ellipsoid table and settles the project root, creating one on the first
 * drive that accepts it if the default is missing. It then fills the correction controls from
 * files in that root and shows step one. Step switching goes through chkImageChange, which marks
 * one step, clears the previous one with checkBoxUp and repaints every step checkbox with
 * changePicOfChkbox. Parameter readers fill SPar from line-ordered "label:value" files, and
 * ReturnStrProjShow also writes display values back into SPar. Edited records are saved by sending
 * the old file to the Recycle Bin and writing a new one, and shown in grids whose columns depend
 * on SounderType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Threading;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;
using ShellLib;


namespace OdataP
{
    public partial class frmDataProc : Form
    {
        /// <summary>
        /// Default project root, kept only if the folder exists at load; otherwise frmDataProc_Load
        /// replaces the drive part. It ends in a backslash, which the file names appended to it and
        /// IsPathRootEqualToProjRoot rely on.
        /// </summary>
        public string m_ProjPathRoot = @"C:\ProjTest\ProjOceanM01\";
        /// <summary>
        /// Number of wizard steps; it sizes arrIsChkChecked and bounds the loops that walk the step
        /// checkboxes, whose switches handle indexes 0 to 6.
        /// </summary>
        int StepNum = 7;
        int BLorXY = -1;
        float myPointRads = 5.0f;
        UsualTool m_UT = new UsualTool();
        PointF PointStart = new PointF();
        PointF PointLast = new PointF();
        /// <summary>
        /// Its LocalEllips indexes the ellipsoid table and its ProjModel picks the projection name
        /// in ReturnStrProjShow.
        /// </summary>
        public QUADATIADatumPar m_DatumPar = new QUADATIADatumPar();
        /// <summary>
        /// pEllipser is filled from Ellipse.csv at load and read by ReturnStrProjShow for
        /// semi-major axis and flattening.
        /// </summary>
        public QUADATIATempPar m_TempPar = new QUADATIATempPar();
        public QUADATIAProjPars m_AfterTmProjtn = new QUADATIAProjPars();
        /// <summary>
        /// Survey and projection parameters filled by readNavPrj and ReadNvgFile and partly
        /// overwritten by ReturnStrProjShow.
        /// </summary>
        public SurveyPar SPar;
        ResourceManager LocRM = new ResourceManager("OdataP.DataProcessEnCHs", typeof(frmDataProc).Assembly);
        double m_SsVersion = 0.0;
        int DatFormatElement = 9;
        DatFileFormat[] g_arrDatEditNow = new DatFileFormat[99];
        SsFileFormat[] g_arrSsEditNow = new SsFileFormat[99];
        DatFileHead m_DatHeader = new DatFileHead();
        SysCorrXYHS mySysCorr = new SysCorrXYHS();
		//声速声纳
        SpdFileFormat[] g_SpdF = new SpdFileFormat[29];
        SoundFileFormat[] g_SoundF = new SoundFileFormat[29];
        /// <summary>
        /// These per-sounding arrays share one shape, and redimNameErr passes the same two lengths
        /// to each of the resized ones so their cells stay aligned.
        /// </summary>
        int[,] SsName = new int[16, 3600];//读入单个Ss文件
        double[,] SsB = new double[16, 3600];
        double[,] SsL = new double[16, 3600];
        float[,] SsS = new float[16, 3600];
        int[,] SsErr = new int[16, 3600];
        long[,] SsTt = new long[16, 3600];
        bool[,] zb = new bool[16, 3600];
        float[,] SsSconst = new float[16, 3600];
        float[,] SsS_fit = new float[16, 3600];

        float[] hh = new float[1];
        float[] hh_fit = new float[1];
        bool[] chon = new bool[200];//=True时表示曲线连接,=False表示出现不连接状态

        int cur_ch = 0;
        /// <summary>
        /// When not empty, SaveSsEdited writes it as the first line of the saved .ss file.
        /// </summary>
        string strMultiSsHead = "";//多通道文件的头文件内容,存放头文件是为了Ss文件最终输出 

        int MaxSsRow = 0;
        int chvNum = -1;
        float depthMax = 0.0f;
        int Vscale = 2;
        int VscrollValue = 0;//垂直滚动条滚动值
        int Vwidth = 6;
        int HscrollValue = 0;
        int Hwidth = 30;
        int surfaceH_Up = 0;
        float g_fltSsSelInterval = 0;
        bool blnPaintSsSelNow = false;
        bool[] arrWhichSH_Move = new bool[9];
        /// <summary>
        /// Selects the sounding layout: 1 plain, 2 adds a low-frequency depth, 3 adds a channel
        /// number. It drives both SaveSsEdited and ViewSsEditInDgrd, and values other than 1 to 3
        /// leave the grid untouched and add no rows.
        /// </summary>
        int SounderType = 0;
        int SoundMulRoadCount = 0;
        bool blnDrawPicHscroll = false;//为false时,横向滚动条水平移动同时右侧面板跟着移动，为TRUE时不移动
        bool mh = false;
        bool mp = false;
        bool ml = false;
        bool mh_fit = false;
        bool mp_filt = false;
        float[] ssconst0 = new float[32];//瞬间声速,用于消除声深因声道改变而产生的变化量
        int intMidfilterWinSize = 5;
        string strWeightAvePar = "1:10:20:10:1";

        List<string> m_SsFileLineForSsEdited = new List<string>();
        string m_pathSsNow = @"";

        //        潮位数据
        float TideScaleXY = 1;//潮位数据显示比例
        bool blnTidePan = false;
        float TidePanX = 0;
        float TidePanY = 0;
        int TidePanXstart = 0;
        int TidePanYstart = 0;
        bool blnTidePolyEditClick = false;
        bool blnTidePolyPan = false;
        List<EvroriaShape> m_shapes = new List<EvroriaShape>();
        string strSingleTideCorr = "";
        //        潮汐改正数据相关变量
        cxxnodat[] cxno = new cxxnodat[21];
        abcset[] ab = new abcset[31];
        int cxxNoMax = 3;
        int abcImax = 2;
        float[,] hcx = new float[9, 9];
        double[,] tcx = new double[9, 9];
        int icxMax = 0;

        bool[] cxRead = new bool[9];
        string m_pathTideNow = @"";

        int ic=0;
        //弹出多边形码值编辑对话框,读入的不修改值
        int abIpolyEdit = 999;
        int abJPolyXY = 999;
        string[] arrHttPathToISM = new string[1];


        public frmDataProc(bool blnEnglishLang)
        {
            // With the English flag the UI culture is set to en-US before InitializeComponent, so the
            // localized resources are resolved for it when the controls are created; without it the
            // system's UI culture stays.
            if (blnEnglishLang)
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }
            InitializeComponent();
        }

        private void frmDataProc_Load(object sender, EventArgs e)
        {
            // Loads the ellipsoid list from the application folder; ReturnStrProjShow indexes this
            // table, so it must be filled before any projection summary is built.
            m_TempPar.pEllipser = DatumReader.ReadEllipses(Application.StartupPath + @"\CoordSet\Ellipse.csv");

            // A negative Y places the top 23 pixels of the tab control above its container's edge,
            // out of view, so only the page area shows and the step checkboxes with Back and Next
            // do the navigation.
            tabProcMain.Location = new Point(77, -23);//main处理界面
            btnBack.Location = new Point(414, 677);
            btnNext.Location = new Point(564, 677);

            btnBack.Enabled = false;
            // One flag per step; step 0 starts checked with its highlighted image, and the loop
            // below clears the other six.
            arrIsChkChecked = new bool[StepNum];
            arrIsChkChecked[0] = true;
            chkDatSsEdit.Image = OdataP.Properties.Resources.step1_L;
            chkDatSsEdit.FlatStyle = FlatStyle.Popup;

            for (int i = 1; i <= (StepNum - 1); i++)
            {
                arrIsChkChecked[i] = false;
            }

            // When the default root is missing, each logical drive is tried in order.
            // GetDirectories throws on a drive that is not ready, which moves the loop on, and the
            // first drive where both listing and CreateDirectory succeed becomes the root.
            if (!Directory.Exists(m_ProjPathRoot))
            {
                string[] arrDrivers = Directory.GetLogicalDrives();
                string[] arr0 = new string[arrDrivers.Length];
                for (int i = 0; i <= arrDrivers.Length - 1; i++)
                {
                    try
                    {
                        arr0 = Directory.GetDirectories(arrDrivers[i]);
                        // The root is assigned before CreateDirectory runs, so if creation throws,
                        // the root keeps this drive's path while the loop tries the next drive; if
                        // every drive fails, the last assigned path stays.
                        m_ProjPathRoot = arrDrivers[i] + @"ProjTest\ProjOceanM01\";
                        Directory.CreateDirectory(m_ProjPathRoot);
                        break;
                    }
                    catch (Exception)
                    {
                    }
                }

            }

            lblProjRoot.Text = DataProcessEnCHs.strwProjRootPath04+m_ProjPathRoot;

            this.initializeDgrdDatEdit();
            this.initializeDgrdSSedit();
            initializeDgrdNull();

            dgrdShowNull.Visible = true;
            dgrdDatEdit.Visible = false;
            dgrdSSedit.Visible = false;
            pnlDatSingleView.Visible = false;
            pnlDatDate.Visible = false;

            this.btnDatDel.Enabled = false;
            this.btnDatAddif.Enabled = false;
            this.btnDatSave.Enabled = false;

            // The correction files are all looked up in the resolved root, so the drive search
            // above has to finish first.
            this.initializeSysControl(m_ProjPathRoot + @"sysCorr.txt");//--将数据填入文本框
            lblSysFilePath.Text = DataProcessEnCHs.strwPath02+ m_ProjPathRoot + @"sysCorr.txt";

            initializeSpeedControl(m_ProjPathRoot + @"speedCorr.txt");
            initializeDgrdSound(m_ProjPathRoot + @"soundCorr.txt");
            lblPathSpeedCorr.Text = DataProcessEnCHs.strwPath01 + m_ProjPathRoot + @"speedCorr.txt   ……\soundCorr.txt";

            btnSpeedDelLine.Enabled = false;
            btnSoundDelLine.Enabled = false;

            // The division is done on integers before conversion, so a 620-pixel-wide box with
            // Hwidth 30 gives 20.0 pixels per unit and the remainder is dropped; the same holds
            // for the vertical scale with Vwidth 6.
            scaleX = Convert.ToSingle(picDataSelect.Width / Hwidth);
            scaleY = Convert.ToSingle(picDataSelect.Height / Vwidth);

            cboDatProcWay.SelectedIndex = 0;

            lblTimeNowShow.Text = "";
            lblDateNowShow.Text = "";

            pnlDataSelBoard.Enabled = false;


            this.LoadTideIndex(true);//------加载潮汐改正数据文件

            cboIfOutofTidePoly.SelectedIndex = 0;

            radTide.Checked = true;
            radTideNone.Checked = true;
            pnlTideCorrMode.Visible = false;
            btnTideStatSingle.Enabled = false;

            this.radDataOutSpic.Checked = true;
            cboHttDataTrans.SelectedIndex = 0;

        }

        /// <summary>
        /// Repaints every checkbox in panel1 from its Checked state: checked ones get the _L image
        /// and Popup style, unchecked ones the _D image and Flat style.
        /// </summary>
        private void changePicOfChkbox()//所使用的图片是在资源文件中添加的
        {
            foreach (Control Ctrl in this.panel1.Controls)
            {
                if (Ctrl is CheckBox)
                {
                    // Back and Next are enabled whenever a checked box is met, and the first and
                    // last steps then disable Back or Next. If more than one box were checked, the
                    // last one in Controls order would decide the button state.
                    if (((CheckBox)Ctrl).Checked == true)
                    {
                        this.btnBack.Enabled = true;
                        this.btnNext.Enabled = true;
                        switch (((CheckBox)Ctrl).Name)
                        {
                            case "chkDatSsEdit":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step1_L;
                                this.btnBack.Enabled = false;
                                break;
                            case "chkSysCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step2_L;
                                break;
                            case "chkSpeedCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step3_L;
                                break;
                            case "chkDatSel":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step4_L;
                                break;
                            case "chkTideCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step5_L;
                                break;
                            case "chkMulCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step6_L;
                                break;
                            case "chkDataOut":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step7_L;
                                this.btnNext.Enabled = false;
                                break;
                        }
                        ((CheckBox)Ctrl).FlatStyle = FlatStyle.Popup;
                    }
                    else
                    {
                        switch (((CheckBox)Ctrl).Name)
                        {
                            case "chkDatSsEdit":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step1_D;
                                break;
                            case "chkSysCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step2_D;
                                break;
                            case "chkSpeedCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step3_D;
                                break;
                            case "chkDatSel":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step4_D;
                                break;
                            case "chkTideCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step5_D;
                                break;
                            case "chkMulCorr":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step6_D;
                                break;
                            case "chkDataOut":
                                ((CheckBox)Ctrl).Image = OdataP.Properties.Resources.step7_D;
                                break;
                        }
                        ((CheckBox)Ctrl).FlatStyle = FlatStyle.Flat;
                    }
                }

            }
        }

        #region 流程切换
        /// <summary>
        /// Makes one step current. It sets the step's flag and checkbox, lets checkBoxUp clear the
        /// step that was current before, then repaints all images. The flag is set before
        /// checkBoxUp so that step is skipped while clearing. An index of StepNum or more throws on
        /// the flag array.
        /// </summary>
        private void chkImageChange(int indexSelTabThisTime)
        {
            arrIsChkChecked[indexSelTabThisTime] = true;

            switch (indexSelTabThisTime)
            {
                case 0:
                    this.chkDatSsEdit.Checked = true;
                    break;
                case 1:
                    this.chkSysCorr.Checked = true;
                    break;
                case 2:
                    this.chkSpeedCorr.Checked = true;
                    break;
                case 3:
                    this.chkDatSel.Checked = true;
                    break;
                case 4:
                    this.chkTideCorr.Checked = true;
                    break;
                case 5:
                    this.chkMulCorr.Checked = true;
                    break;
                case 6:
                    this.chkDataOut.Checked = true;
                    break;
            }
            checkBoxUp(indexSelTabThisTime);
            changePicOfChkbox();
        }

        /// <summary>
        /// Clears the first step other than indexCheckbox whose flag is set, then returns at once.
        /// It clears only one step, which is enough while chkImageChange keeps at most one other
        /// step marked at a time.
        /// </summary>
        private void checkBoxUp(int indexCheckbox)
        {
            for (int i = 0; i <= (StepNum - 1); i++)
            {
                if (i != indexCheckbox)
                {
                    if (arrIsChkChecked[i] == true)
                    {
                        arrIsChkChecked[i] = false;

                        switch (i)
                        {
                            case 0:
                                this.chkDatSsEdit.Checked = false;
                                break;
                            case 1:
                                this.chkSysCorr.Checked = false;
                                break;
                            case 2:
                                this.chkSpeedCorr.Checked = false;
                                break;
                            case 3:
                                this.chkDatSel.Checked = false;
                                break;
                            case 4:
                                this.chkTideCorr.Checked = false;
                                break;
                            case 5:
                                this.chkMulCorr.Checked = false;
                                break;
                            case 6:
                                this.chkDataOut.Checked = false;
                                break;
                        }
                        return;
                    }
                }
            }
        }
        #endregion
		//###################################声速声纳
        private void redimNameErr(int Len0, int Len1)
        {
            // Every buffer gets the same two lengths, so a sounding's name, time, position, depth,
            // error, flag and constant stay at the same indexes across arrays.
            m_UT.ArrayResize(SsName, Len0, Len1, ref SsName);
            m_UT.ArrayResize(SsTt, Len0, Len1, ref SsTt);
            m_UT.ArrayResize(SsB, Len0, Len1, ref SsB);
            m_UT.ArrayResize(SsL, Len0, Len1, ref SsL);
            m_UT.ArrayResize(SsS, Len0, Len1, ref SsS);
            m_UT.ArrayResize(SsErr, Len0, Len1, ref SsErr);
            m_UT.ArrayResize(zb, Len0, Len1, ref zb);
            m_UT.ArrayResize(SsSconst, Len0, Len1, ref SsSconst);
            // hh is one-dimensional and takes only the second length; Array.Resize keeps existing
            // elements up to the new length.
            System.Array.Resize(ref hh, Len1);
        }

        /// <summary>
        /// Reads projection parameters from a fixed line layout, with one value per line after a
        /// colon. Lines are read by position, so adding or removing a line in the file shifts every
        /// field after it. Out-of-range or missing values fall back to defaults rather than
        /// failing. Any parse error is shown to the user, and the reader is closed in every case.
        /// A missing, refused or unreadable file returns false with SPar as it was.
        /// </summary>
        private bool readNavPrj(string strNavPath)
        {
            //读取参数文件-->
            if (!File.Exists(strNavPath))
            {
                MessageBox.Show(strNavPath + DataProcessEnCHs.strwNavFileNotExist);
                return false;
            }
            else
            {
                // Encoding.Default reads the file in the system's ANSI code page, unlike
                // ReadNvgFile, which reads UTF-8.
                StreamReader SR = new StreamReader(File.OpenRead(strNavPath), Encoding.Default);
                // Taken before any field is set so the catch below can restore SPar when a later
                // line fails to parse.
                SurveyPar oldSPar = SPar;
                try
                {
                    string strNext;
                    strNext = SR.ReadLine();
                    if (strNext != null)
                    {
                        float version;
                        // The version is read from the text starting four characters after "VER",
                        // so "NAV VER:5.2" finds VER at index 4 and parses "5.2". A first line
                        // without VER counts as version 0, and 6 or more is refused; the return
                        // inside try still reaches finally, so the reader is closed.
                        if (strNext.IndexOf("VER") == -1)
                        {
                            version = 0;
                        }
                        else
                        {
                            version = Convert.ToSingle(strNext.Substring((strNext.IndexOf("VER") + 4)));
                        }

                        if (version >= 6)
                        {
                            MessageBox.Show(DataProcessEnCHs.strCanNotRecognizeVersion);
                            return false;
                        }

                        // Lines are skipped by position here and further on, so each ReadLine must
                        // match one line of the fixed layout.
                        strNext = SR.ReadLine();

                        // If the line has no colon, gno keeps its previous value. A line missing
                        // at end of file gives null, and calling IndexOf on it throws into the
                        // catch.
                        strNext = SR.ReadLine();
                        if (strNext.IndexOf(':') != -1)
                        {
                            SPar.gno = strNext.Substring(strNext.IndexOf(':') + 1).Trim();
                        }

                        strNext = SR.ReadLine();
                        // GetSubData returns "0" for a line without a colon, so such a line, like
                        // any value below 1, ends as the default 1000.
                        SPar.c = Convert.ToInt16(GetSubData(strNext));
                        if (SPar.c < 1)
                        {
                            SPar.c = 1000;
                        }
                        //-----
                        strNext = SR.ReadLine();
                        SPar.XS = Convert.ToDouble(GetSubData(strNext));
                        strNext = SR.ReadLine();
                        SPar.YW = Convert.ToDouble(GetSubData(strNext));

                        strNext = SR.ReadLine();
                        SPar.tw = Convert.ToSingle(GetSubData(strNext));
                        if (SPar.tw < 1)
                        {
                            SPar.tw = 50;
                        }
                        strNext = SR.ReadLine();
                        SPar.th = Convert.ToSingle(GetSubData(strNext));
                        if (SPar.th < 1)
                        {
                            SPar.th = 40;
                        }

                        strNext = SR.ReadLine();
                        strNext = SR.ReadLine();
                        SPar.idute = GetSubData(strNext).Trim();

                        strNext = SR.ReadLine();
                        // A semi-major axis outside the open range 6,000,000 to 7,000,000 metres
                        // is replaced by 6378245.0.
                        SPar.a = Convert.ToDouble(GetSubData(strNext));
                        if (SPar.a <= 6.0 * 1000 * 1000 || SPar.a >= 7.0 * 1000 * 1000)
                        {
                            SPar.a = 6378245.000;
                        }
                        strNext = SR.ReadLine();
                        // This holds the inverse flattening, kept only strictly between 200 and
                        // 400, otherwise 298.3.
                        SPar.e = Convert.ToDouble(GetSubData(strNext));
                        if (SPar.e <= 200.0 || SPar.e >= 400.0)
                        {
                            SPar.e = 298.3;
                        }
                        strNext = SR.ReadLine();
                        strNext = SR.ReadLine();
                        if (strNext.IndexOf(":") != -1)
                        {
                            // Only the single character after the colon is read, so "Type:3" gives
                            // 3 and "Type:12" gives 1. A value outside 1 to 5 becomes 3, and with
                            // no colon ty keeps its previous value before that range check.
                            SPar.ty = Convert.ToInt16(strNext.Substring(strNext.IndexOf(":") + 1, 1));
                        }
                        if (SPar.ty < 1 || SPar.ty > 5)
                        {
                            SPar.ty = 3;
                        }

                        strNext = SR.ReadLine();
                        if (strNext.IndexOf(":") == -1)
                        {
                            SPar.B0 = 0;
                        }
                        else
                        {
                            SPar.B0 = Convert.ToDouble(GetSubData(strNext));
                        }

                        strNext = SR.ReadLine();
                        // The file stores the central meridian in degrees, and it is kept in
                        // radians from here on: 117 becomes about 2.0420. ReturnStrProjShow
                        // converts it back for display.
                        SPar.L0 = Convert.ToDouble(GetSubData(strNext));							//记住是弧度制的!!!!!
                        SPar.L0 = SPar.L0 * Math.PI / 180;
                        strNext = SR.ReadLine();
                        // A scale factor of zero or below becomes 1.
                        SPar.c0 = Convert.ToDouble(GetSubData(strNext));
                        if (SPar.c0 <= 0)
                        {
                            SPar.c0 = 1;
                        }

                        strNext = SR.ReadLine();
                        SPar.x0 = Convert.ToDouble(GetSubData(strNext));
                        strNext = SR.ReadLine();
                        SPar.y0 = Convert.ToDouble(GetSubData(strNext));
                    }
                }
                catch (Exception ex)
                {
                    // Any parse or read failure shows the full exception text and restores SPar to
                    // its value from before the read, so the caller sees false with the earlier
                    // parameters.
                    MessageBox.Show(ex.ToString());
                    SPar = oldSPar;
                    return false;
                }
                finally
                {
                    SR.Close();
                }
            }
            // A file whose first line is empty-at-end (ReadLine returns null) also reaches here,
            // so true is returned with nothing read.
            return true;
        }

        /// <summary>
        /// Returns the text after the first colon, untrimmed, or "0" when there is no colon, so
        /// numeric fields without a label read as zero instead of throwing. "Depth: 12.5" gives "
        /// 12.5".
        /// </summary>
        private string GetSubData(string strLineInput)
        {
            int localIndexCharMH = strLineInput.IndexOf(":");
            string localStr = "";
            if (localIndexCharMH != -1)
            {
                localStr = strLineInput.Substring(localIndexCharMH + 1);
            }
            else
            {
                localStr = "0";
            }
            return localStr;
        }

        /// <summary>
        /// Reads a UTF-8 exchange file whose first seven lines are, in order, version, coordinate
        /// system, country, XS, YW, tw and th, each as "label:value". Unlike readNavPrj there are
        /// no range fallbacks, and fields set before a failing line keep their new values.
        /// </summary>
        private void ReadNvgFile(string strPath)
        {
            // OpenOrCreate creates an empty file when the path is missing. Its first ReadLine then
            // returns null and the parse throws, which the catch shows as a message. The stream is
            // opened outside try, so a failure to open propagates to the caller.
            FileStream fsReader = new FileStream(strPath, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader srRead = new StreamReader(fsReader, Encoding.UTF8);

            try
            {
                double localVersion = 0;
                //-----交换信息---
                string strNext;
                strNext = srRead.ReadLine();
                localVersion = Convert.ToDouble(ReadTheBackOfColon(strNext));
                SPar.fltVersion = Convert.ToSingle(localVersion);

                SPar.coordsys = ReadTheBackOfColon(srRead.ReadLine());
                SPar.country = ReadTheBackOfColon(srRead.ReadLine());
                // double.Parse uses the current culture, so the decimal separator in the file must
                // match it.
                SPar.XS = double.Parse(ReadTheBackOfColon(srRead.ReadLine()));
                SPar.YW = double.Parse(ReadTheBackOfColon(srRead.ReadLine()));
                SPar.tw = double.Parse(ReadTheBackOfColon(srRead.ReadLine()));
                SPar.th = double.Parse(ReadTheBackOfColon(srRead.ReadLine()));
    

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                srRead.Close();
            }

        }

        /// <summary>
        /// Returns everything after the first colon; with no colon IndexOf gives -1, so the whole
        /// line comes back, and a null line throws.
        /// </summary>
        private string ReadTheBackOfColon(string strLine)
        {
            return strLine.Substring(strLine.IndexOf(':') + 1);
        }

        /// <summary>
        /// Maps a projection index 0 to 8 to the display name shown in the summary; any other index
        /// gives an empty string.
        /// </summary>
        private string ReturnStrProj(int i)
        {
            string localString = "";
            switch (i)
            {
                case 0:
                    localString = "Gauss3";
                    break;
                case 1:
                    localString = "Gauss6";
                    break;
                case 2:
                    localString = "Gauss User Defined";
                    break;
                case 3:
                    localString = "Mecator";
                    break;
                case 4:
                    localString = "UTM";
                    break;
                case 5:
                    localString = "STM";
                    break;
                case 6:
                    localString = "Labert1CCP";
                    break;
                case 7:
                    localString = "Labert2CCP";
                    break;
                case 8:
                    localString = "Stero";
                    break;
                default:
                    localString = "";
                    break;
            }
            return localString;
        }

        /// <summary>
        /// Builds the multi-line projection summary and, as a side effect, stores the coordinate
        /// system, central meridian, projection parameter and ellipsoid values into SPar.
        /// </summary>
        private string ReturnStrProjShow(string ProjName,string CoordSysName,double L0,int ProjPar,double mapXS,double mapYW)
        {
            string localString = "";
            SPar.idute = CoordSysName;
            SPar.L0 = L0;
            SPar.ty = ProjPar;
            // Semi-major axis and flattening come from the ellipsoid table at
            // m_DatumPar.LocalEllips, so that table must be loaded and the index in range, or this
            // throws.
            SPar.a = m_TempPar.pEllipser[m_DatumPar.LocalEllips].A;
            SPar.e = m_TempPar.pEllipser[m_DatumPar.LocalEllips].F;
            double localCent;
            // L0 is taken as radians and shown in degrees with one decimal, so 2.0420352 prints as
            // 117.0.
            localCent = SPar.L0 * 180.0 / Math.PI;
            // The projection name follows m_DatumPar.ProjModel, not the ProjPar argument, which
            // only goes into SPar.ty.
            string strCurProjName = ReturnStrProj(m_DatumPar.ProjModel);

            localString = localString + DataProcessEnCHs.strwProjectName + ProjName + "\r\n";
            localString = localString + DataProcessEnCHs.strwProjPara_CoordSys + SPar.idute + "\r\n";
            localString = localString + DataProcessEnCHs.strwProjPara_CentMerd + localCent.ToString("F1") + "\r\n";
            localString = localString + DataProcessEnCHs.strwProjPara_Projection + strCurProjName + "\r\n";
            localString = localString + DataProcessEnCHs.strwProjPara_semimajor + SPar.a.ToString() + "\r\n";
            localString = localString + DataProcessEnCHs.strwProjPara_flattening + SPar.e.ToString() + "\r\n";
            // The south-west origin lines print SPar.XS and SPar.YW as already held in SPar.
            localString = localString + DataProcessEnCHs.strwProjPara_SouthWestX + SPar.XS.ToString() + "\r\n";
            localString = localString + DataProcessEnCHs.strwProjPara_SouthWestY + SPar.YW.ToString() + "\r\n";

            return localString;
        }

        /// <summary>
        /// True only when ProjDirectory equals the file's folder plus a trailing backslash,
        /// compared as exact strings. With root "C:\ProjTest\ProjOceanM01\",
        /// "C:\ProjTest\ProjOceanM01\a.ss" matches, while a file in a subfolder or the same path in
        /// other letter case does not.
        /// </summary>
        private bool IsPathRootEqualToProjRoot(string ProjDirectory, string PathCurrent)
        {
            bool blnTure = false;
            if (ProjDirectory == Path.GetDirectoryName(PathCurrent) + "\\")
            {
                blnTure = true;
            }
            else
            {
                blnTure = false;
            }
            return blnTure;
        }

        /// <summary>
        /// Every path is checked first, so one missing file returns false before anything is
        /// deleted. The shell delete with FOF_ALLOWUNDO sends the files to the Recycle Bin, and
        /// FOF_NOCONFIRMATION skips the prompt; the result is what DoOperation returns.
        /// </summary>
        private bool MoveFilesToRecycleBin(string[] arrPath)
        {
            for (int i = 0; i <= (arrPath.Length - 1); i++)
            {
                if (!File.Exists(arrPath[i]))
                {
                    return false;
                }
            }
            ShellFileOperation shFileOp = new ShellFileOperation();
            shFileOp.Operation = ShellFileOperation.FileOperations.FO_DELETE;
            shFileOp.OwnerWindow = this.Handle;
            shFileOp.SourceFiles = arrPath;
            shFileOp.OperationFlags = ShellFileOperation.ShellFileOperationFlags.FOF_NOCONFIRMATION | ShellFileOperation.ShellFileOperationFlags.FOF_ALLOWUNDO;
            return shFileOp.DoOperation();
        }

        /// <summary>
        /// Single-file form of the Recycle Bin move, with the same rules; a missing file returns
        /// false without any shell call.
        /// </summary>
        private bool MoveFilesToRecycleBin(string strPath)
        {
            if (!File.Exists(strPath))
            {
                return false;
            }
            string[] arrPath = new string[1];
            arrPath[0] = strPath;

            ShellFileOperation shFileOp = new ShellFileOperation();
            shFileOp.Operation = ShellFileOperation.FileOperations.FO_DELETE;
            shFileOp.OwnerWindow = this.Handle;
            shFileOp.SourceFiles = arrPath;
            shFileOp.OperationFlags = ShellFileOperation.ShellFileOperationFlags.FOF_NOCONFIRMATION | ShellFileOperation.ShellFileOperationFlags.FOF_ALLOWUNDO;
            return shFileOp.DoOperation();
        }

        /// <summary>
        /// Writes a depth file as one comma-separated header line, then one line per record with
        /// name, time, B, L, PDOP, satellites in use, surface height, hand depth and measured
        /// height. The last three are given three decimals, so 1.5 becomes "1.500".
        /// </summary>
        private void SaveDatEdited(string PathDat, DatFileHead head, DatFileFormat[] arrDatF)
        {
            if (PathDat == "")
            {
                return;
            }


            // The result is not checked, so a missing file simply skips the backup and the write
            // goes on.
            MoveFilesToRecycleBin(PathDat);//备份原文件

            // Opened in append mode: after the old file has gone to the Recycle Bin this creates a
            // new file. If the move did not take place, the new lines follow the old content.
            StreamWriter sWriter = new StreamWriter(PathDat, true);
            try
            {
                string strLine = "";
                string locaStr = "";

                // The header's date and line name are taken from the text boxes at save time, not
                // from the head as read.
                head.ProjectName = head.ProjectName.Trim();
                head.DatDate = this.txtDatDate.Text.Trim();
                head.DatLineName = this.txtDatLineName.Text.Trim();
                strLine = head.ProjectName + "," + head.DatDate + "," + head.DatLineName + "," + head.XMapWestSouth + "," + head.YMapWestSouth + "," + head.DatHeadLast;
                sWriter.WriteLine(strLine);

                string strMH = "";
                string strMP = "";
                string strMel = "";
                for (int i = 0; i <= (arrDatF.Length - 1); i++)
                {
                    strLine = "";

                    strMH = arrDatF[i].surfaceH.ToString("F3");
                    strMP = arrDatF[i].handDepth.ToString("F3");
                    strMel = arrDatF[i].meaHeight.ToString("F3");

                    strLine = locaStr + arrDatF[i].DatPointName + "," + arrDatF[i].time + "," + arrDatF[i].B + "," + arrDatF[i].L + "," + arrDatF[i].PDOP + "," + arrDatF[i].SatInUse + "," + strMH + "," + strMP + "," + strMel;

                    sWriter.WriteLine(strLine);
                }

            }
            finally
            {
                sWriter.Close();
            }
        }

        /// <summary>
        /// Writes each sounding as a tagged line. A record reads N, D, T, X, Y, S, E, H in that
        /// order, the tags the .ss readers look for. Type 2 adds a Z field for the low-frequency
        /// depth, and type 3 adds an ID field for the channel. S and H use three decimals.
        /// </summary>
        private void SaveSsEdited(string PathSs, SsFileFormat[] arrSsF)
        {
            if (PathSs == "")
            {
                return;
            }

            MoveFilesToRecycleBin(PathSs);//备份原文件

            // The same append-after-backup rule as in SaveDatEdited applies to the sounding file.
            StreamWriter sWriter = new StreamWriter(PathSs, true);
            try
            {
                string strLine = "";
                // A file read with a header line (multi-channel, V or Version marker) keeps it, so it
                // goes out first and the saved file keeps the layout (channels, B/L or X/Y) it was
                // read with.
                if (strMultiSsHead != "")
                {
                    sWriter.WriteLine(strMultiSsHead);
                }

                for (int i = 0; i <= (arrSsF.Length - 1); i++)
                {
                    strLine = "";
                    // Tags and values are joined with no separators, so each value must not
                    // contain a tag letter the readers would take as the next field. A depth of
                    // 12.3456 goes out as "S12.346".
                    strLine = strLine + "N" + arrSsF[i].N + "D" + arrSsF[i].date + "T" + arrSsF[i].time 
                        + "X" + arrSsF[i].north + "Y" + arrSsF[i].east + "S" + arrSsF[i].S.ToString("F3") + "E" + arrSsF[i].Err + "H" + arrSsF[i].surfaceH.ToString("F3");
                    if (SounderType == 2)
                    {
                        strLine = strLine + "Z" + arrSsF[i].LowFreqS.ToString("F3");
                    }
                    if (SounderType == 3)//通道号
                    {
                        strLine = strLine + "ID" + arrSsF[i].chvNum;
                    }

                    sWriter.WriteLine(strLine);
                }

            }
            finally
            {
                sWriter.Close();
            }
        }

        /// <summary>
        /// Appends one grid row per record, in the same nine-field order SaveDatEdited writes,
        /// after any rows already in the grid. PDOP shows one decimal, and the three heights show
        /// three.
        /// </summary>
        private void ViewDatEditInDgrd(DataGridView dgrd, DatFileFormat[] arrDatF)
        {
            string strDatH = "";
            string strDatP = "";
            string strDatE = "";
            for (int i = 0; i <= (arrDatF.Length - 1); i++)
            {
                strDatH = arrDatF[i].surfaceH.ToString("F3");
                strDatP = arrDatF[i].handDepth.ToString("F3");
                strDatE = arrDatF[i].meaHeight.ToString("F3");
                dgrd.Rows.Add(arrDatF[i].DatPointName, arrDatF[i].time, arrDatF[i].B, arrDatF[i].L,
                    arrDatF[i].PDOP.ToString("F1"), arrDatF[i].SatInUse, strDatH, strDatP, strDatE);
            }

        }

        /// <summary>
        /// Sets the sounding grid's widths, header and ninth column for the current SounderType,
        /// then adds one row per record with values in column order.
        /// </summary>
        private void ViewSsEditInDgrd(DataGridView dgrdSs, SsFileFormat[] arrSs)
        {
            if (SounderType == 1)
            {
                dgrdSSedit.Columns[1].Width = 90;
                dgrdSSedit.Columns[2].Width = 90;
                dgrdSSedit.Columns[3].Width = 120;
                dgrdSSedit.Columns[4].Width = 120;
                dgrdSSedit.Columns["ColSsDepth"].HeaderText = DataProcessEnCHs.strwViewSsInDgrdS;
                // Setting ColumnCount to 8 removes any ninth column left by an earlier call, so
                // switching sounder type does not pile up extra columns before one is added below.
                dgrdSSedit.ColumnCount = 8;
                dgrdSSedit.Location = new Point(43, 59);
                dgrdSSedit.Width = 720;

            }
            else if (SounderType == 2)
            {
                dgrdSSedit.Columns[1].Width = 75;
                dgrdSSedit.Columns[2].Width = 70;
                dgrdSSedit.Columns[3].Width = 105;
                dgrdSSedit.Columns[4].Width = 105;
                // For dual-frequency data the main depth column holds the high-frequency depth,
                // and the added ninth column holds the low-frequency one.
                dgrdSSedit.Columns["ColSsDepth"].HeaderText = DataProcessEnCHs.strwDgrdColHighf_S;
                dgrdSSedit.ColumnCount = 8;
                dgrdSSedit.Columns.Add("colLowerS", DataProcessEnCHs.strwDgrdColLowf_S);//低频深度
                dgrdSSedit.Columns[8].Width = 60;
                dgrdSSedit.Location = new Point(15, 59);
                dgrdSSedit.Width = 720;

            }
            else if (SounderType == 3)
            {
                dgrdSSedit.Columns[1].Width = 75;
                dgrdSSedit.Columns[2].Width = 70;
                dgrdSSedit.Columns[3].Width = 105;
                dgrdSSedit.Columns[4].Width = 105;
                dgrdSSedit.Columns["ColSsDepth"].HeaderText = DataProcessEnCHs.strwViewSsInDgrdS;
                dgrdSSedit.ColumnCount = 8;

                dgrdSSedit.Columns.Add("colChvNum", DataProcessEnCHs.strwDgrdColChnnl);//通道编号
                dgrdSSedit.Columns[8].Width = 60;
                dgrdSSedit.Location = new Point(15, 59);
                dgrdSSedit.Width = 720;
            }

            if (SounderType == 1)
            {
                string strS = "";
                string strH = "";
                for (int i = 0; i <= (arrSs.Length - 1); i++)
                {
                    strS = arrSs[i].S.ToString("F3");
                    strH = arrSs[i].surfaceH.ToString("F3");
                    dgrdSSedit.Rows.Add(arrSs[i].N, arrSs[i].date, arrSs[i].time, arrSs[i].north, arrSs[i].east,
                        strS, arrSs[i].Err, strH);

                }
            }
            else if (SounderType == 2)
            {
                string strSh = "";
                string strSl = "";
                string strH = "";
                for (int i = 0; i <= (arrSs.Length - 1); i++)
                {
                    strSh = arrSs[i].S.ToString("F3");
                    strSl = arrSs[i].LowFreqS.ToString("F3");
                    strH = arrSs[i].surfaceH.ToString("F3");
                    // The low-frequency depth is the last value, so it lands in the ninth column
                    // added above.
                    dgrdSSedit.Rows.Add(arrSs[i].N, arrSs[i].date, arrSs[i].time, arrSs[i].north, arrSs[i].east,
                        strSh, arrSs[i].Err, strH, strSl);
                }
            }
            else if (SounderType == 3)
            {
                string strS = "";
                string strH = "";
                for (int i = 0; i <= (arrSs.Length - 1); i++)
                {
                    strS = arrSs[i].S.ToString("F3");
                    strH = arrSs[i].surfaceH.ToString("F3");
                    // The channel number goes last, into the ninth column added for type 3.
                    dgrdSSedit.Rows.Add(arrSs[i].N, arrSs[i].date, arrSs[i].time, arrSs[i].north, arrSs[i].east,
                        strS, arrSs[i].Err, strH, arrSs[i].chvNum);
                }
            }
        }
    }
}
