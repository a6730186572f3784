using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.VisualBasic;
using System.Drawing.Drawing2D;
using System.Resources;
using OdataP.Properties;
using System.Timers;

namespace OdataP
{
    public partial class frmDataProc : Form
    {
        /// <summary>
        /// Designer-generated layout; ApplyResources must run before overrides so explicit property
        /// settings win.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataProc));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.picDirect = new System.Windows.Forms.PictureBox();
            this.chkDatSel = new System.Windows.Forms.CheckBox();
            this.chkDataOut = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkMulCorr = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkDatSsEdit = new System.Windows.Forms.CheckBox();
            this.lblDatEdit = new System.Windows.Forms.Label();
            this.chkTideCorr = new System.Windows.Forms.CheckBox();
            this.lblSysCor = new System.Windows.Forms.Label();
            this.lblWaveCorr = new System.Windows.Forms.Label();
            this.chkSysCorr = new System.Windows.Forms.CheckBox();
            this.lblDataSel = new System.Windows.Forms.Label();
            this.chkSpeedCorr = new System.Windows.Forms.CheckBox();
            this.lblSpeedCorr = new System.Windows.Forms.Label();
            this.tabProcMain = new System.Windows.Forms.TabControl();
            this.tabPgSorData = new System.Windows.Forms.TabPage();
            this.btnOpNvgProj = new System.Windows.Forms.Button();
            this.btnCoordSet = new System.Windows.Forms.Button();
            this.lblProjRoot = new System.Windows.Forms.Label();
            this.txtProjParaShow = new System.Windows.Forms.TextBox();
            this.btnReadNavProj = new System.Windows.Forms.Button();
            this.dgrdShowNull = new System.Windows.Forms.DataGridView();
            this.ColNullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullPdop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullSvs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullLowfS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNullS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlDatDate = new System.Windows.Forms.Panel();
            this.lblDatLineName = new System.Windows.Forms.Label();
            this.lblDatDate = new System.Windows.Forms.Label();
            this.txtDatDate = new System.Windows.Forms.TextBox();
            this.txtDatLineName = new System.Windows.Forms.TextBox();
            this.pnlDatSingleView = new System.Windows.Forms.Panel();
            this.lblDatPName = new System.Windows.Forms.Label();
            this.txtDatPName = new System.Windows.Forms.TextBox();
            this.txtDatTime = new System.Windows.Forms.TextBox();
            this.txtDatB = new System.Windows.Forms.TextBox();
            this.txtDatS = new System.Windows.Forms.TextBox();
            this.txtDatL = new System.Windows.Forms.TextBox();
            this.lblDatS = new System.Windows.Forms.Label();
            this.txtDatPDOP = new System.Windows.Forms.TextBox();
            this.lblDatHandS = new System.Windows.Forms.Label();
            this.txtDatSatUse = new System.Windows.Forms.TextBox();
            this.lblDatHeight = new System.Windows.Forms.Label();
            this.txtDatHeight = new System.Windows.Forms.TextBox();
            this.lblDatSatUse = new System.Windows.Forms.Label();
            this.txtDatHandS = new System.Windows.Forms.TextBox();
            this.lblDatPDOP = new System.Windows.Forms.Label();
            this.lblDatTime = new System.Windows.Forms.Label();
            this.lblDatL = new System.Windows.Forms.Label();
            this.lblDatB = new System.Windows.Forms.Label();
            this.lblTip1 = new System.Windows.Forms.Label();
            this.btnOpenSS = new System.Windows.Forms.Button();
            this.btnOpenDat = new System.Windows.Forms.Button();
            this.btnDatSave = new System.Windows.Forms.Button();
            this.btnDatAddif = new System.Windows.Forms.Button();
            this.btnDatDel = new System.Windows.Forms.Button();
            this.dgrdDatEdit = new System.Windows.Forms.DataGridView();
            this.ColDatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatPDOP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatSVs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatSurfH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatHandDepth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDatDepth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblDatSsPath = new System.Windows.Forms.Label();
            this.dgrdSSedit = new System.Windows.Forms.DataGridView();
            this.ColSsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSsDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSsTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSsB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSsL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSsDepth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIsErr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSsSurfH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPgSysData = new System.Windows.Forms.TabPage();
            this.btnFileSaveSysCorr = new System.Windows.Forms.Button();
            this.picInsetSys = new System.Windows.Forms.PictureBox();
            this.lblSysFilePath = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblXcorrIn = new System.Windows.Forms.Label();
            this.txtXcorrIn = new System.Windows.Forms.TextBox();
            this.txtYcorrIn = new System.Windows.Forms.TextBox();
            this.lblYcorrIn = new System.Windows.Forms.Label();
            this.txtHcorrIn = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtScorrIn = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblTip2 = new System.Windows.Forms.Label();
            this.tabPgSpdCorr = new System.Windows.Forms.TabPage();
            this.picInsetSound = new System.Windows.Forms.PictureBox();
            this.picInsetSpd = new System.Windows.Forms.PictureBox();
            this.lblPathSpeedCorr = new System.Windows.Forms.Label();
            this.lblTip3 = new System.Windows.Forms.Label();
            this.grpSoundCorr = new System.Windows.Forms.GroupBox();
            this.dgrdSoundCorr = new System.Windows.Forms.DataGridView();
            this.ColSoundDepth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSoundCorr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSoundDelLine = new System.Windows.Forms.Button();
            this.btnSoundSave = new System.Windows.Forms.Button();
            this.btnSoundInsertLine = new System.Windows.Forms.Button();
            this.grpSpeedCorr = new System.Windows.Forms.GroupBox();
            this.dgrdSpeedCorr = new System.Windows.Forms.DataGridView();
            this.ColSpdCorrV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSpdCorrM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSpeedDelLine = new System.Windows.Forms.Button();
            this.btnSpeedInsertLine = new System.Windows.Forms.Button();
            this.btnSpeedSave = new System.Windows.Forms.Button();
            this.tabPageDataSel = new System.Windows.Forms.TabPage();
            this.btnSaveSsEdited = new System.Windows.Forms.Button();
            this.pnlDataSelBoard = new System.Windows.Forms.Panel();
            this.ViewLarge = new System.Windows.Forms.Button();
            this.ViewSmall = new System.Windows.Forms.Button();
            this.txtConstScorr = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkAutoMnlUsed = new System.Windows.Forms.CheckBox();
            this.lblSounderType = new System.Windows.Forms.Label();
            this.btnChnNext = new System.Windows.Forms.Button();
            this.btnChnPrev = new System.Windows.Forms.Button();
            this.lblChvName = new System.Windows.Forms.Label();
            this.lblTimeNowShow = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblDepthNowShow = new System.Windows.Forms.Label();
            this.btnPicNewdate = new System.Windows.Forms.Button();
            this.txtDSelInterval = new System.Windows.Forms.TextBox();
            this.btnGpsOnly = new System.Windows.Forms.Button();
            this.lblDepthNow = new System.Windows.Forms.Label();
            this.lblTimeNow = new System.Windows.Forms.Label();
            this.lblDateNow = new System.Windows.Forms.Label();
            this.lblDateNowShow = new System.Windows.Forms.Label();
            this.btnDepthLarg = new System.Windows.Forms.Button();
            this.btnAutoDataProc = new System.Windows.Forms.Button();
            this.btnDepthSmall = new System.Windows.Forms.Button();
            this.lblHeightPan = new System.Windows.Forms.Label();
            this.cboDatProcWay = new System.Windows.Forms.ComboBox();
            this.txtHeightPan = new System.Windows.Forms.TextBox();
            this.btnSsDistanSel = new System.Windows.Forms.Button();
            this.lblDataMeter2 = new System.Windows.Forms.Label();
            this.lblSelMeter = new System.Windows.Forms.Label();
            this.lblSsSelFromPath = new System.Windows.Forms.Label();
            this.btnOpenSsSel = new System.Windows.Forms.Button();
            this.lblTip4 = new System.Windows.Forms.Label();
            this.VscrollPic = new System.Windows.Forms.VScrollBar();
            this.HscrollPic = new System.Windows.Forms.HScrollBar();
            this.picDataSelect = new System.Windows.Forms.PictureBox();
            this.mnuPicSample = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItemSsHandle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSsAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemHhandle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemHauto = new System.Windows.Forms.ToolStripMenuItem();
            this.picVscroll = new System.Windows.Forms.PictureBox();
            this.picHscroll = new System.Windows.Forms.PictureBox();
            this.tabPageWaveCorr = new System.Windows.Forms.TabPage();
            this.cboIfOutofTidePoly = new System.Windows.Forms.ComboBox();
            this.txtTideY = new System.Windows.Forms.TextBox();
            this.txtTideX = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.grpTideArea = new System.Windows.Forms.GroupBox();
            this.btnTideAreaOK = new System.Windows.Forms.Button();
            this.grpboxTideCombin = new System.Windows.Forms.GroupBox();
            this.cboTideCombin3 = new System.Windows.Forms.ComboBox();
            this.cboTideCombin2 = new System.Windows.Forms.ComboBox();
            this.cboTideCombin1 = new System.Windows.Forms.ComboBox();
            this.grpBoxTideCorrMode = new System.Windows.Forms.GroupBox();
            this.radTideCorr1stat = new System.Windows.Forms.RadioButton();
            this.radTideCorr3stat = new System.Windows.Forms.RadioButton();
            this.radTideCorr2stat = new System.Windows.Forms.RadioButton();
            this.btnTideAreaDel = new System.Windows.Forms.Button();
            this.btnTideAreaAdd = new System.Windows.Forms.Button();
            this.lblTideArea = new System.Windows.Forms.Label();
            this.HBarTideArea = new System.Windows.Forms.HScrollBar();
            this.btnTidePan = new System.Windows.Forms.Button();
            this.btnTideZoomOut = new System.Windows.Forms.Button();
            this.btnTideZoomIn = new System.Windows.Forms.Button();
            this.btnTidePolyPtEdit = new System.Windows.Forms.Button();
            this.btnTideDrawPoly = new System.Windows.Forms.Button();
            this.grpboxTideData = new System.Windows.Forms.GroupBox();
            this.dgrdWaveView = new System.Windows.Forms.DataGridView();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWave = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnNewWaveSave = new System.Windows.Forms.Button();
            this.delWaveRowInsert = new System.Windows.Forms.Button();
            this.btnWaveRowInsert = new System.Windows.Forms.Button();
            this.grpTideAddOneday = new System.Windows.Forms.GroupBox();
            this.btnWaveAddOneDay = new System.Windows.Forms.Button();
            this.txtWaveSplitTime = new System.Windows.Forms.TextBox();
            this.txtWaveNewDay = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblTideStasShowName = new System.Windows.Forms.Label();
            this.btnNewWaveStat = new System.Windows.Forms.Button();
            this.btnOpenWaveFile = new System.Windows.Forms.Button();
            this.grpboxTideList = new System.Windows.Forms.GroupBox();
            this.btnTideStatNXYSave = new System.Windows.Forms.Button();
            this.dgrdTideStations = new System.Windows.Forms.DataGridView();
            this.ColTideStation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTideStatsX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTideStatsY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnTideStasAdd = new System.Windows.Forms.Button();
            this.btnDelWaveStat = new System.Windows.Forms.Button();
            this.lblWaveStat = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblWaveNowPath = new System.Windows.Forms.Label();
            this.lblTip5 = new System.Windows.Forms.Label();
            this.picTideCorr = new System.Windows.Forms.PictureBox();
            this.mnuWaveInputDxf = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiInputDxf = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageMulCorr = new System.Windows.Forms.TabPage();
            this.btnCorrRclear = new System.Windows.Forms.Button();
            this.radTideNone = new System.Windows.Forms.RadioButton();
            this.radTide = new System.Windows.Forms.RadioButton();
            this.grpMultiCorr = new System.Windows.Forms.GroupBox();
            this.pnlTideCorrMode = new System.Windows.Forms.Panel();
            this.txtTideConstCorr = new System.Windows.Forms.TextBox();
            this.btnTideStatSingle = new System.Windows.Forms.Button();
            this.radConstTide = new System.Windows.Forms.RadioButton();
            this.radMultiStats = new System.Windows.Forms.RadioButton();
            this.radSingleStat = new System.Windows.Forms.RadioButton();
            this.chkMulTideCorr = new System.Windows.Forms.CheckBox();
            this.chkMulSoundCorr = new System.Windows.Forms.CheckBox();
            this.chkMulSpdCorr = new System.Windows.Forms.CheckBox();
            this.chkMulSysCorr = new System.Windows.Forms.CheckBox();
            this.lstMulCorrResult = new System.Windows.Forms.ListBox();
            this.lblProjFilePath = new System.Windows.Forms.Label();
            this.lblTip6 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btnMultiCorr = new System.Windows.Forms.Button();
            this.picInsetMulCorr = new System.Windows.Forms.PictureBox();
            this.lstSsFilesForCorr = new System.Windows.Forms.ListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPageFileTrans = new System.Windows.Forms.TabPage();
            this.btnDatasOut = new System.Windows.Forms.Button();
            this.btnLstHtt = new System.Windows.Forms.Button();
            this.btnLstHttAdd = new System.Windows.Forms.Button();
            this.btnHttDataTrans = new System.Windows.Forms.Button();
            this.cboHttDataTrans = new System.Windows.Forms.ComboBox();
            this.txtConvertCapt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.radDataOutSpic = new System.Windows.Forms.RadioButton();
            this.radDataOutHpic = new System.Windows.Forms.RadioButton();
            this.lstDatasOut = new System.Windows.Forms.ListBox();
            this.label13 = new System.Windows.Forms.Label();
            this.lstDataInHtt = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDataTrsToPath = new System.Windows.Forms.Label();
            this.lblDataTrsSourcePath = new System.Windows.Forms.Label();
            this.lblTip7 = new System.Windows.Forms.Label();
            this.picInsetDataTrans = new System.Windows.Forms.PictureBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDirect)).BeginInit();
            this.tabProcMain.SuspendLayout();
            this.tabPgSorData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdShowNull)).BeginInit();
            this.pnlDatDate.SuspendLayout();
            this.pnlDatSingleView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdDatEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdSSedit)).BeginInit();
            this.tabPgSysData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetSys)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.tabPgSpdCorr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetSound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetSpd)).BeginInit();
            this.grpSoundCorr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdSoundCorr)).BeginInit();
            this.grpSpeedCorr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdSpeedCorr)).BeginInit();
            this.tabPageDataSel.SuspendLayout();
            this.pnlDataSelBoard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDataSelect)).BeginInit();
            this.mnuPicSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVscroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHscroll)).BeginInit();
            this.tabPageWaveCorr.SuspendLayout();
            this.grpTideArea.SuspendLayout();
            this.grpboxTideCombin.SuspendLayout();
            this.grpBoxTideCorrMode.SuspendLayout();
            this.grpboxTideData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdWaveView)).BeginInit();
            this.grpTideAddOneday.SuspendLayout();
            this.grpboxTideList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdTideStations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTideCorr)).BeginInit();
            this.mnuWaveInputDxf.SuspendLayout();
            this.tabPageMulCorr.SuspendLayout();
            this.grpMultiCorr.SuspendLayout();
            this.pnlTideCorrMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetMulCorr)).BeginInit();
            this.tabPageFileTrans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetDataTrans)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBox5);
            this.panel1.Controls.Add(this.pictureBox4);
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.picDirect);
            this.panel1.Controls.Add(this.chkDatSel);
            this.panel1.Controls.Add(this.chkDataOut);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.chkMulCorr);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.chkDatSsEdit);
            this.panel1.Controls.Add(this.lblDatEdit);
            this.panel1.Controls.Add(this.chkTideCorr);
            this.panel1.Controls.Add(this.lblSysCor);
            this.panel1.Controls.Add(this.lblWaveCorr);
            this.panel1.Controls.Add(this.chkSysCorr);
            this.panel1.Controls.Add(this.lblDataSel);
            this.panel1.Controls.Add(this.chkSpeedCorr);
            this.panel1.Controls.Add(this.lblSpeedCorr);
            this.panel1.Name = "panel1";
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Image = global::OdataP.Properties.Resources.ShortDirect;
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Image = global::OdataP.Properties.Resources.ShortDirect;
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Image = global::OdataP.Properties.Resources.ShortDirect;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::OdataP.Properties.Resources.ShortDirect;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::OdataP.Properties.Resources.ShortDirect;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // picDirect
            // 
            resources.ApplyResources(this.picDirect, "picDirect");
            this.picDirect.Image = global::OdataP.Properties.Resources.ShortDirect;
            this.picDirect.Name = "picDirect";
            this.picDirect.TabStop = false;
            // 
            // chkDatSel
            // 
            resources.ApplyResources(this.chkDatSel, "chkDatSel");
            this.chkDatSel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkDatSel.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkDatSel.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkDatSel.Image = global::OdataP.Properties.Resources.step4_D;
            this.chkDatSel.Name = "chkDatSel";
            this.chkDatSel.UseVisualStyleBackColor = false;
            this.chkDatSel.Click += new System.EventHandler(this.chkDatSel_Click);
            this.chkDatSel.CheckedChanged += new System.EventHandler(this.chkDatSel_CheckedChanged);
            // 
            // chkDataOut
            // 
            resources.ApplyResources(this.chkDataOut, "chkDataOut");
            this.chkDataOut.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkDataOut.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkDataOut.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkDataOut.Image = global::OdataP.Properties.Resources.step7_D;
            this.chkDataOut.Name = "chkDataOut";
            this.chkDataOut.UseVisualStyleBackColor = false;
            this.chkDataOut.Click += new System.EventHandler(this.chkDataOut_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Name = "label2";
            // 
            // chkMulCorr
            // 
            resources.ApplyResources(this.chkMulCorr, "chkMulCorr");
            this.chkMulCorr.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkMulCorr.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkMulCorr.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkMulCorr.Image = global::OdataP.Properties.Resources.step6_D;
            this.chkMulCorr.Name = "chkMulCorr";
            this.chkMulCorr.UseVisualStyleBackColor = false;
            this.chkMulCorr.Click += new System.EventHandler(this.chkMulCorr_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Name = "label1";
            // 
            // chkDatSsEdit
            // 
            resources.ApplyResources(this.chkDatSsEdit, "chkDatSsEdit");
            this.chkDatSsEdit.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkDatSsEdit.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkDatSsEdit.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkDatSsEdit.Image = global::OdataP.Properties.Resources.step1_D;
            this.chkDatSsEdit.Name = "chkDatSsEdit";
            this.chkDatSsEdit.UseVisualStyleBackColor = false;
            this.chkDatSsEdit.Click += new System.EventHandler(this.chkDatEdit_Click);
            this.chkDatSsEdit.CheckedChanged += new System.EventHandler(this.chkDatSsEdit_CheckedChanged);
            // 
            // lblDatEdit
            // 
            resources.ApplyResources(this.lblDatEdit, "lblDatEdit");
            this.lblDatEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDatEdit.Name = "lblDatEdit";
            // 
            // chkTideCorr
            // 
            resources.ApplyResources(this.chkTideCorr, "chkTideCorr");
            this.chkTideCorr.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkTideCorr.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkTideCorr.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkTideCorr.Image = global::OdataP.Properties.Resources.step5_D;
            this.chkTideCorr.Name = "chkTideCorr";
            this.chkTideCorr.UseVisualStyleBackColor = false;
            this.chkTideCorr.Click += new System.EventHandler(this.chkTideCorr_Click);
            // 
            // lblSysCor
            // 
            resources.ApplyResources(this.lblSysCor, "lblSysCor");
            this.lblSysCor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSysCor.Name = "lblSysCor";
            // 
            // lblWaveCorr
            // 
            resources.ApplyResources(this.lblWaveCorr, "lblWaveCorr");
            this.lblWaveCorr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWaveCorr.Name = "lblWaveCorr";
            // 
            // chkSysCorr
            // 
            resources.ApplyResources(this.chkSysCorr, "chkSysCorr");
            this.chkSysCorr.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkSysCorr.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkSysCorr.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkSysCorr.Image = global::OdataP.Properties.Resources.step2_D;
            this.chkSysCorr.Name = "chkSysCorr";
            this.chkSysCorr.UseVisualStyleBackColor = false;
            this.chkSysCorr.Click += new System.EventHandler(this.chkSysCorr_Click);
            // 
            // lblDataSel
            // 
            resources.ApplyResources(this.lblDataSel, "lblDataSel");
            this.lblDataSel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDataSel.Name = "lblDataSel";
            // 
            // chkSpeedCorr
            // 
            resources.ApplyResources(this.chkSpeedCorr, "chkSpeedCorr");
            this.chkSpeedCorr.BackColor = System.Drawing.SystemColors.ControlDark;
            this.chkSpeedCorr.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
            this.chkSpeedCorr.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.chkSpeedCorr.Image = global::OdataP.Properties.Resources.step3_D;
            this.chkSpeedCorr.Name = "chkSpeedCorr";
            this.chkSpeedCorr.UseVisualStyleBackColor = false;
            this.chkSpeedCorr.Click += new System.EventHandler(this.chkSpeedCorr_Click);
            // 
            // lblSpeedCorr
            // 
            resources.ApplyResources(this.lblSpeedCorr, "lblSpeedCorr");
            this.lblSpeedCorr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSpeedCorr.Name = "lblSpeedCorr";
            // 
            // tabProcMain
            // 
            resources.ApplyResources(this.tabProcMain, "tabProcMain");
            this.tabProcMain.Controls.Add(this.tabPgSorData);
            this.tabProcMain.Controls.Add(this.tabPgSysData);
            this.tabProcMain.Controls.Add(this.tabPgSpdCorr);
            this.tabProcMain.Controls.Add(this.tabPageDataSel);
            this.tabProcMain.Controls.Add(this.tabPageWaveCorr);
            this.tabProcMain.Controls.Add(this.tabPageMulCorr);
            this.tabProcMain.Controls.Add(this.tabPageFileTrans);
            this.tabProcMain.Name = "tabProcMain";
            this.tabProcMain.SelectedIndex = 0;
            this.tabProcMain.SelectedIndexChanged += new System.EventHandler(this.tabProcMain_SelectedIndexChanged);
            // 
            // tabPgSorData
            // 
            resources.ApplyResources(this.tabPgSorData, "tabPgSorData");
            this.tabPgSorData.Controls.Add(this.btnOpNvgProj);
            this.tabPgSorData.Controls.Add(this.btnCoordSet);
            this.tabPgSorData.Controls.Add(this.lblProjRoot);
            this.tabPgSorData.Controls.Add(this.txtProjParaShow);
            this.tabPgSorData.Controls.Add(this.btnReadNavProj);
            this.tabPgSorData.Controls.Add(this.dgrdShowNull);
            this.tabPgSorData.Controls.Add(this.pnlDatDate);
            this.tabPgSorData.Controls.Add(this.pnlDatSingleView);
            this.tabPgSorData.Controls.Add(this.lblTip1);
            this.tabPgSorData.Controls.Add(this.btnOpenSS);
            this.tabPgSorData.Controls.Add(this.btnOpenDat);
            this.tabPgSorData.Controls.Add(this.btnDatSave);
            this.tabPgSorData.Controls.Add(this.btnDatAddif);
            this.tabPgSorData.Controls.Add(this.btnDatDel);
            this.tabPgSorData.Controls.Add(this.dgrdDatEdit);
            this.tabPgSorData.Controls.Add(this.lblDatSsPath);
            this.tabPgSorData.Controls.Add(this.dgrdSSedit);
            this.tabPgSorData.Name = "tabPgSorData";
            this.tabPgSorData.UseVisualStyleBackColor = true;
            this.tabPgSorData.Click += new System.EventHandler(this.tabPgSorData_Click);
            // 
            // btnOpNvgProj
            // 
            resources.ApplyResources(this.btnOpNvgProj, "btnOpNvgProj");
            this.btnOpNvgProj.Name = "btnOpNvgProj";
            this.btnOpNvgProj.UseVisualStyleBackColor = true;
            this.btnOpNvgProj.Click += new System.EventHandler(this.btnOpNvgProj_Click);
            // 
            // btnCoordSet
            // 
            resources.ApplyResources(this.btnCoordSet, "btnCoordSet");
            this.btnCoordSet.Name = "btnCoordSet";
            this.btnCoordSet.UseVisualStyleBackColor = true;
            this.btnCoordSet.Click += new System.EventHandler(this.btnCoordSet_Click);
            // 
            // lblProjRoot
            // 
            resources.ApplyResources(this.lblProjRoot, "lblProjRoot");
            this.lblProjRoot.ForeColor = System.Drawing.Color.Red;
            this.lblProjRoot.Name = "lblProjRoot";
            // 
            // txtProjParaShow
            // 
            resources.ApplyResources(this.txtProjParaShow, "txtProjParaShow");
            this.txtProjParaShow.Name = "txtProjParaShow";
            // 
            // btnReadNavProj
            // 
            resources.ApplyResources(this.btnReadNavProj, "btnReadNavProj");
            this.btnReadNavProj.Name = "btnReadNavProj";
            this.btnReadNavProj.UseVisualStyleBackColor = true;
            this.btnReadNavProj.Click += new System.EventHandler(this.btnReadNavProj_Click);
            // 
            // dgrdShowNull
            // 
            resources.ApplyResources(this.dgrdShowNull, "dgrdShowNull");
            this.dgrdShowNull.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdShowNull.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColNullName,
            this.colNullTime,
            this.colNullB,
            this.colNullL,
            this.colNullPdop,
            this.colNullSvs,
            this.colNullHeight,
            this.colNullLowfS,
            this.colNullS});
            this.dgrdShowNull.Name = "dgrdShowNull";
            this.dgrdShowNull.RowTemplate.Height = 23;
            // 
            // ColNullName
            // 
            resources.ApplyResources(this.ColNullName, "ColNullName");
            this.ColNullName.Name = "ColNullName";
            this.ColNullName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullTime
            // 
            resources.ApplyResources(this.colNullTime, "colNullTime");
            this.colNullTime.Name = "colNullTime";
            this.colNullTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullB
            // 
            resources.ApplyResources(this.colNullB, "colNullB");
            this.colNullB.Name = "colNullB";
            this.colNullB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullL
            // 
            resources.ApplyResources(this.colNullL, "colNullL");
            this.colNullL.Name = "colNullL";
            this.colNullL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullPdop
            // 
            resources.ApplyResources(this.colNullPdop, "colNullPdop");
            this.colNullPdop.Name = "colNullPdop";
            this.colNullPdop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullSvs
            // 
            resources.ApplyResources(this.colNullSvs, "colNullSvs");
            this.colNullSvs.Name = "colNullSvs";
            this.colNullSvs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullHeight
            // 
            resources.ApplyResources(this.colNullHeight, "colNullHeight");
            this.colNullHeight.Name = "colNullHeight";
            this.colNullHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullLowfS
            // 
            resources.ApplyResources(this.colNullLowfS, "colNullLowfS");
            this.colNullLowfS.Name = "colNullLowfS";
            this.colNullLowfS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNullS
            // 
            resources.ApplyResources(this.colNullS, "colNullS");
            this.colNullS.Name = "colNullS";
            this.colNullS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pnlDatDate
            // 
            resources.ApplyResources(this.pnlDatDate, "pnlDatDate");
            this.pnlDatDate.Controls.Add(this.lblDatLineName);
            this.pnlDatDate.Controls.Add(this.lblDatDate);
            this.pnlDatDate.Controls.Add(this.txtDatDate);
            this.pnlDatDate.Controls.Add(this.txtDatLineName);
            this.pnlDatDate.Name = "pnlDatDate";
            // 
            // lblDatLineName
            // 
            resources.ApplyResources(this.lblDatLineName, "lblDatLineName");
            this.lblDatLineName.Name = "lblDatLineName";
            // 
            // lblDatDate
            // 
            resources.ApplyResources(this.lblDatDate, "lblDatDate");
            this.lblDatDate.Name = "lblDatDate";
            // 
            // txtDatDate
            // 
            resources.ApplyResources(this.txtDatDate, "txtDatDate");
            this.txtDatDate.Name = "txtDatDate";
            // 
            // txtDatLineName
            // 
            resources.ApplyResources(this.txtDatLineName, "txtDatLineName");
            this.txtDatLineName.Name = "txtDatLineName";
            // 
            // pnlDatSingleView
            // 
            resources.ApplyResources(this.pnlDatSingleView, "pnlDatSingleView");
            this.pnlDatSingleView.Controls.Add(this.lblDatPName);
            this.pnlDatSingleView.Controls.Add(this.txtDatPName);
            this.pnlDatSingleView.Controls.Add(this.txtDatTime);
            this.pnlDatSingleView.Controls.Add(this.txtDatB);
            this.pnlDatSingleView.Controls.Add(this.txtDatS);
            this.pnlDatSingleView.Controls.Add(this.txtDatL);
            this.pnlDatSingleView.Controls.Add(this.lblDatS);
            this.pnlDatSingleView.Controls.Add(this.txtDatPDOP);
            this.pnlDatSingleView.Controls.Add(this.lblDatHandS);
            this.pnlDatSingleView.Controls.Add(this.txtDatSatUse);
            this.pnlDatSingleView.Controls.Add(this.lblDatHeight);
            this.pnlDatSingleView.Controls.Add(this.txtDatHeight);
            this.pnlDatSingleView.Controls.Add(this.lblDatSatUse);
            this.pnlDatSingleView.Controls.Add(this.txtDatHandS);
            this.pnlDatSingleView.Controls.Add(this.lblDatPDOP);
            this.pnlDatSingleView.Controls.Add(this.lblDatTime);
            this.pnlDatSingleView.Controls.Add(this.lblDatL);
            this.pnlDatSingleView.Controls.Add(this.lblDatB);
            this.pnlDatSingleView.Name = "pnlDatSingleView";
            // 
            // lblDatPName
            // 
            resources.ApplyResources(this.lblDatPName, "lblDatPName");
            this.lblDatPName.Name = "lblDatPName";
            // 
            // txtDatPName
            // 
            resources.ApplyResources(this.txtDatPName, "txtDatPName");
            this.txtDatPName.Name = "txtDatPName";
            // 
            // txtDatTime
            // 
            resources.ApplyResources(this.txtDatTime, "txtDatTime");
            this.txtDatTime.Name = "txtDatTime";
            // 
            // txtDatB
            // 
            resources.ApplyResources(this.txtDatB, "txtDatB");
            this.txtDatB.Name = "txtDatB";
            // 
            // txtDatS
            // 
            resources.ApplyResources(this.txtDatS, "txtDatS");
            this.txtDatS.Name = "txtDatS";
            // 
            // txtDatL
            // 
            resources.ApplyResources(this.txtDatL, "txtDatL");
            this.txtDatL.Name = "txtDatL";
            // 
            // lblDatS
            // 
            resources.ApplyResources(this.lblDatS, "lblDatS");
            this.lblDatS.Name = "lblDatS";
            // 
            // txtDatPDOP
            // 
            resources.ApplyResources(this.txtDatPDOP, "txtDatPDOP");
            this.txtDatPDOP.Name = "txtDatPDOP";
            // 
            // lblDatHandS
            // 
            resources.ApplyResources(this.lblDatHandS, "lblDatHandS");
            this.lblDatHandS.Name = "lblDatHandS";
            // 
            // txtDatSatUse
            // 
            resources.ApplyResources(this.txtDatSatUse, "txtDatSatUse");
            this.txtDatSatUse.Name = "txtDatSatUse";
            // 
            // lblDatHeight
            // 
            resources.ApplyResources(this.lblDatHeight, "lblDatHeight");
            this.lblDatHeight.Name = "lblDatHeight";
            // 
            // txtDatHeight
            // 
            resources.ApplyResources(this.txtDatHeight, "txtDatHeight");
            this.txtDatHeight.Name = "txtDatHeight";
            // 
            // lblDatSatUse
            // 
            resources.ApplyResources(this.lblDatSatUse, "lblDatSatUse");
            this.lblDatSatUse.Name = "lblDatSatUse";
            // 
            // txtDatHandS
            // 
            resources.ApplyResources(this.txtDatHandS, "txtDatHandS");
            this.txtDatHandS.Name = "txtDatHandS";
            // 
            // lblDatPDOP
            // 
            resources.ApplyResources(this.lblDatPDOP, "lblDatPDOP");
            this.lblDatPDOP.Name = "lblDatPDOP";
            // 
            // lblDatTime
            // 
            resources.ApplyResources(this.lblDatTime, "lblDatTime");
            this.lblDatTime.Name = "lblDatTime";
            // 
            // lblDatL
            // 
            resources.ApplyResources(this.lblDatL, "lblDatL");
            this.lblDatL.Name = "lblDatL";
            // 
            // lblDatB
            // 
            resources.ApplyResources(this.lblDatB, "lblDatB");
            this.lblDatB.Name = "lblDatB";
            // 
            // lblTip1
            // 
            resources.ApplyResources(this.lblTip1, "lblTip1");
            this.lblTip1.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip1.Name = "lblTip1";
            // 
            // btnOpenSS
            // 
            resources.ApplyResources(this.btnOpenSS, "btnOpenSS");
            this.btnOpenSS.Name = "btnOpenSS";
            this.btnOpenSS.UseVisualStyleBackColor = true;
            this.btnOpenSS.Click += new System.EventHandler(this.btnOpenSS_Click);
            // 
            // btnOpenDat
            // 
            resources.ApplyResources(this.btnOpenDat, "btnOpenDat");
            this.btnOpenDat.Name = "btnOpenDat";
            this.btnOpenDat.UseVisualStyleBackColor = true;
            this.btnOpenDat.Click += new System.EventHandler(this.btnOpenDat_Click);
            // 
            // btnDatSave
            // 
            resources.ApplyResources(this.btnDatSave, "btnDatSave");
            this.btnDatSave.Name = "btnDatSave";
            this.btnDatSave.UseVisualStyleBackColor = true;
            this.btnDatSave.Click += new System.EventHandler(this.btnDatSave_Click);
            // 
            // btnDatAddif
            // 
            resources.ApplyResources(this.btnDatAddif, "btnDatAddif");
            this.btnDatAddif.Name = "btnDatAddif";
            this.btnDatAddif.UseVisualStyleBackColor = true;
            this.btnDatAddif.Click += new System.EventHandler(this.btnDatAddif_Click);
            // 
            // btnDatDel
            // 
            resources.ApplyResources(this.btnDatDel, "btnDatDel");
            this.btnDatDel.Name = "btnDatDel";
            this.btnDatDel.UseVisualStyleBackColor = true;
            this.btnDatDel.Click += new System.EventHandler(this.btnDatDel_Click);
            // 
            // dgrdDatEdit
            // 
            resources.ApplyResources(this.dgrdDatEdit, "dgrdDatEdit");
            this.dgrdDatEdit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdDatEdit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColDatName,
            this.ColDatTime,
            this.ColDatB,
            this.ColDatL,
            this.ColDatPDOP,
            this.ColDatSVs,
            this.ColDatSurfH,
            this.ColDatHandDepth,
            this.ColDatDepth});
            this.dgrdDatEdit.Name = "dgrdDatEdit";
            this.dgrdDatEdit.RowTemplate.Height = 23;
            this.dgrdDatEdit.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrdDatEdit_CellClick);
            this.dgrdDatEdit.Click += new System.EventHandler(this.dgrdDatEdit_Click);
            // 
            // ColDatName
            // 
            resources.ApplyResources(this.ColDatName, "ColDatName");
            this.ColDatName.Name = "ColDatName";
            this.ColDatName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatTime
            // 
            resources.ApplyResources(this.ColDatTime, "ColDatTime");
            this.ColDatTime.Name = "ColDatTime";
            this.ColDatTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatB
            // 
            resources.ApplyResources(this.ColDatB, "ColDatB");
            this.ColDatB.Name = "ColDatB";
            this.ColDatB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatL
            // 
            resources.ApplyResources(this.ColDatL, "ColDatL");
            this.ColDatL.Name = "ColDatL";
            this.ColDatL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatPDOP
            // 
            resources.ApplyResources(this.ColDatPDOP, "ColDatPDOP");
            this.ColDatPDOP.Name = "ColDatPDOP";
            this.ColDatPDOP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatSVs
            // 
            resources.ApplyResources(this.ColDatSVs, "ColDatSVs");
            this.ColDatSVs.Name = "ColDatSVs";
            this.ColDatSVs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatSurfH
            // 
            resources.ApplyResources(this.ColDatSurfH, "ColDatSurfH");
            this.ColDatSurfH.Name = "ColDatSurfH";
            this.ColDatSurfH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatHandDepth
            // 
            resources.ApplyResources(this.ColDatHandDepth, "ColDatHandDepth");
            this.ColDatHandDepth.Name = "ColDatHandDepth";
            this.ColDatHandDepth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColDatDepth
            // 
            resources.ApplyResources(this.ColDatDepth, "ColDatDepth");
            this.ColDatDepth.Name = "ColDatDepth";
            this.ColDatDepth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblDatSsPath
            // 
            resources.ApplyResources(this.lblDatSsPath, "lblDatSsPath");
            this.lblDatSsPath.Name = "lblDatSsPath";
            // 
            // dgrdSSedit
            // 
            resources.ApplyResources(this.dgrdSSedit, "dgrdSSedit");
            this.dgrdSSedit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdSSedit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColSsName,
            this.ColSsDate,
            this.ColSsTime,
            this.ColSsB,
            this.ColSsL,
            this.ColSsDepth,
            this.ColIsErr,
            this.ColSsSurfH});
            this.dgrdSSedit.Name = "dgrdSSedit";
            this.dgrdSSedit.RowTemplate.Height = 23;
            this.dgrdSSedit.Click += new System.EventHandler(this.dgrdSSedit_Click);
            // 
            // ColSsName
            // 
            resources.ApplyResources(this.ColSsName, "ColSsName");
            this.ColSsName.Name = "ColSsName";
            this.ColSsName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSsDate
            // 
            resources.ApplyResources(this.ColSsDate, "ColSsDate");
            this.ColSsDate.Name = "ColSsDate";
            this.ColSsDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSsTime
            // 
            resources.ApplyResources(this.ColSsTime, "ColSsTime");
            this.ColSsTime.Name = "ColSsTime";
            this.ColSsTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSsB
            // 
            resources.ApplyResources(this.ColSsB, "ColSsB");
            this.ColSsB.Name = "ColSsB";
            this.ColSsB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSsL
            // 
            resources.ApplyResources(this.ColSsL, "ColSsL");
            this.ColSsL.Name = "ColSsL";
            this.ColSsL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSsDepth
            // 
            resources.ApplyResources(this.ColSsDepth, "ColSsDepth");
            this.ColSsDepth.Name = "ColSsDepth";
            this.ColSsDepth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColIsErr
            // 
            resources.ApplyResources(this.ColIsErr, "ColIsErr");
            this.ColIsErr.Name = "ColIsErr";
            this.ColIsErr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSsSurfH
            // 
            resources.ApplyResources(this.ColSsSurfH, "ColSsSurfH");
            this.ColSsSurfH.Name = "ColSsSurfH";
            this.ColSsSurfH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabPgSysData
            // 
            resources.ApplyResources(this.tabPgSysData, "tabPgSysData");
            this.tabPgSysData.BackColor = System.Drawing.SystemColors.Control;
            this.tabPgSysData.Controls.Add(this.btnFileSaveSysCorr);
            this.tabPgSysData.Controls.Add(this.picInsetSys);
            this.tabPgSysData.Controls.Add(this.lblSysFilePath);
            this.tabPgSysData.Controls.Add(this.groupBox4);
            this.tabPgSysData.Controls.Add(this.lblTip2);
            this.tabPgSysData.Name = "tabPgSysData";
            this.tabPgSysData.UseVisualStyleBackColor = true;
            // 
            // btnFileSaveSysCorr
            // 
            resources.ApplyResources(this.btnFileSaveSysCorr, "btnFileSaveSysCorr");
            this.btnFileSaveSysCorr.Name = "btnFileSaveSysCorr";
            this.btnFileSaveSysCorr.UseVisualStyleBackColor = true;
            this.btnFileSaveSysCorr.Click += new System.EventHandler(this.btnFileSaveSysCorr_Click);
            // 
            // picInsetSys
            // 
            resources.ApplyResources(this.picInsetSys, "picInsetSys");
            this.picInsetSys.BackColor = System.Drawing.Color.CornflowerBlue;
            this.picInsetSys.Image = global::OdataP.Properties.Resources.BigPic01;
            this.picInsetSys.Name = "picInsetSys";
            this.picInsetSys.TabStop = false;
            // 
            // lblSysFilePath
            // 
            resources.ApplyResources(this.lblSysFilePath, "lblSysFilePath");
            this.lblSysFilePath.Name = "lblSysFilePath";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.lblXcorrIn);
            this.groupBox4.Controls.Add(this.txtXcorrIn);
            this.groupBox4.Controls.Add(this.txtYcorrIn);
            this.groupBox4.Controls.Add(this.lblYcorrIn);
            this.groupBox4.Controls.Add(this.txtHcorrIn);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.txtScorrIn);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lblXcorrIn
            // 
            resources.ApplyResources(this.lblXcorrIn, "lblXcorrIn");
            this.lblXcorrIn.Name = "lblXcorrIn";
            // 
            // txtXcorrIn
            // 
            resources.ApplyResources(this.txtXcorrIn, "txtXcorrIn");
            this.txtXcorrIn.Name = "txtXcorrIn";
            // 
            // txtYcorrIn
            // 
            resources.ApplyResources(this.txtYcorrIn, "txtYcorrIn");
            this.txtYcorrIn.Name = "txtYcorrIn";
            // 
            // lblYcorrIn
            // 
            resources.ApplyResources(this.lblYcorrIn, "lblYcorrIn");
            this.lblYcorrIn.Name = "lblYcorrIn";
            // 
            // txtHcorrIn
            // 
            resources.ApplyResources(this.txtHcorrIn, "txtHcorrIn");
            this.txtHcorrIn.Name = "txtHcorrIn";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtScorrIn
            // 
            resources.ApplyResources(this.txtScorrIn, "txtScorrIn");
            this.txtScorrIn.Name = "txtScorrIn";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // lblTip2
            // 
            resources.ApplyResources(this.lblTip2, "lblTip2");
            this.lblTip2.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip2.Name = "lblTip2";
            // 
            // tabPgSpdCorr
            // 
            resources.ApplyResources(this.tabPgSpdCorr, "tabPgSpdCorr");
            this.tabPgSpdCorr.Controls.Add(this.picInsetSound);
            this.tabPgSpdCorr.Controls.Add(this.picInsetSpd);
            this.tabPgSpdCorr.Controls.Add(this.lblPathSpeedCorr);
            this.tabPgSpdCorr.Controls.Add(this.lblTip3);
            this.tabPgSpdCorr.Controls.Add(this.grpSoundCorr);
            this.tabPgSpdCorr.Controls.Add(this.grpSpeedCorr);
            this.tabPgSpdCorr.Name = "tabPgSpdCorr";
            this.tabPgSpdCorr.UseVisualStyleBackColor = true;
            // 
            // picInsetSound
            // 
            resources.ApplyResources(this.picInsetSound, "picInsetSound");
            this.picInsetSound.BackColor = System.Drawing.Color.CornflowerBlue;
            this.picInsetSound.Image = global::OdataP.Properties.Resources.BigPic03;
            this.picInsetSound.Name = "picInsetSound";
            this.picInsetSound.TabStop = false;
            // 
            // picInsetSpd
            // 
            resources.ApplyResources(this.picInsetSpd, "picInsetSpd");
            this.picInsetSpd.BackColor = System.Drawing.Color.CornflowerBlue;
            this.picInsetSpd.Image = global::OdataP.Properties.Resources.BigPic02;
            this.picInsetSpd.Name = "picInsetSpd";
            this.picInsetSpd.TabStop = false;
            // 
            // lblPathSpeedCorr
            // 
            resources.ApplyResources(this.lblPathSpeedCorr, "lblPathSpeedCorr");
            this.lblPathSpeedCorr.Name = "lblPathSpeedCorr";
            // 
            // lblTip3
            // 
            resources.ApplyResources(this.lblTip3, "lblTip3");
            this.lblTip3.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip3.Name = "lblTip3";
            // 
            // grpSoundCorr
            // 
            resources.ApplyResources(this.grpSoundCorr, "grpSoundCorr");
            this.grpSoundCorr.Controls.Add(this.dgrdSoundCorr);
            this.grpSoundCorr.Controls.Add(this.btnSoundDelLine);
            this.grpSoundCorr.Controls.Add(this.btnSoundSave);
            this.grpSoundCorr.Controls.Add(this.btnSoundInsertLine);
            this.grpSoundCorr.Name = "grpSoundCorr";
            this.grpSoundCorr.TabStop = false;
            // 
            // dgrdSoundCorr
            // 
            resources.ApplyResources(this.dgrdSoundCorr, "dgrdSoundCorr");
            this.dgrdSoundCorr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdSoundCorr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColSoundDepth,
            this.ColSoundCorr});
            this.dgrdSoundCorr.Name = "dgrdSoundCorr";
            this.dgrdSoundCorr.RowTemplate.Height = 23;
            this.dgrdSoundCorr.Click += new System.EventHandler(this.dgrdSoundCorr_Click);
            // 
            // ColSoundDepth
            // 
            resources.ApplyResources(this.ColSoundDepth, "ColSoundDepth");
            this.ColSoundDepth.Name = "ColSoundDepth";
            this.ColSoundDepth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSoundCorr
            // 
            resources.ApplyResources(this.ColSoundCorr, "ColSoundCorr");
            this.ColSoundCorr.Name = "ColSoundCorr";
            this.ColSoundCorr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnSoundDelLine
            // 
            resources.ApplyResources(this.btnSoundDelLine, "btnSoundDelLine");
            this.btnSoundDelLine.Name = "btnSoundDelLine";
            this.btnSoundDelLine.UseVisualStyleBackColor = true;
            this.btnSoundDelLine.Click += new System.EventHandler(this.btnSoundDelLine_Click);
            // 
            // btnSoundSave
            // 
            resources.ApplyResources(this.btnSoundSave, "btnSoundSave");
            this.btnSoundSave.Name = "btnSoundSave";
            this.btnSoundSave.UseVisualStyleBackColor = true;
            this.btnSoundSave.Click += new System.EventHandler(this.btnSoundSave_Click);
            // 
            // btnSoundInsertLine
            // 
            resources.ApplyResources(this.btnSoundInsertLine, "btnSoundInsertLine");
            this.btnSoundInsertLine.Name = "btnSoundInsertLine";
            this.btnSoundInsertLine.UseVisualStyleBackColor = true;
            this.btnSoundInsertLine.Click += new System.EventHandler(this.btnSoundInsertLine_Click);
            // 
            // grpSpeedCorr
            // 
            resources.ApplyResources(this.grpSpeedCorr, "grpSpeedCorr");
            this.grpSpeedCorr.Controls.Add(this.dgrdSpeedCorr);
            this.grpSpeedCorr.Controls.Add(this.btnSpeedDelLine);
            this.grpSpeedCorr.Controls.Add(this.btnSpeedInsertLine);
            this.grpSpeedCorr.Controls.Add(this.btnSpeedSave);
            this.grpSpeedCorr.Name = "grpSpeedCorr";
            this.grpSpeedCorr.TabStop = false;
            // 
            // dgrdSpeedCorr
            // 
            resources.ApplyResources(this.dgrdSpeedCorr, "dgrdSpeedCorr");
            this.dgrdSpeedCorr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdSpeedCorr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColSpdCorrV,
            this.ColSpdCorrM});
            this.dgrdSpeedCorr.Name = "dgrdSpeedCorr";
            this.dgrdSpeedCorr.RowTemplate.Height = 23;
            this.dgrdSpeedCorr.Click += new System.EventHandler(this.dgrdSpeedCorr_Click);
            // 
            // ColSpdCorrV
            // 
            resources.ApplyResources(this.ColSpdCorrV, "ColSpdCorrV");
            this.ColSpdCorrV.Name = "ColSpdCorrV";
            this.ColSpdCorrV.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColSpdCorrM
            // 
            resources.ApplyResources(this.ColSpdCorrM, "ColSpdCorrM");
            this.ColSpdCorrM.Name = "ColSpdCorrM";
            this.ColSpdCorrM.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnSpeedDelLine
            // 
            resources.ApplyResources(this.btnSpeedDelLine, "btnSpeedDelLine");
            this.btnSpeedDelLine.Name = "btnSpeedDelLine";
            this.btnSpeedDelLine.UseVisualStyleBackColor = true;
            this.btnSpeedDelLine.Click += new System.EventHandler(this.btnSpeedDelLine_Click);
            // 
            // btnSpeedInsertLine
            // 
            resources.ApplyResources(this.btnSpeedInsertLine, "btnSpeedInsertLine");
            this.btnSpeedInsertLine.Name = "btnSpeedInsertLine";
            this.btnSpeedInsertLine.UseVisualStyleBackColor = true;
            this.btnSpeedInsertLine.Click += new System.EventHandler(this.btnSpeedInsertLine_Click);
            // 
            // btnSpeedSave
            // 
            resources.ApplyResources(this.btnSpeedSave, "btnSpeedSave");
            this.btnSpeedSave.Name = "btnSpeedSave";
            this.btnSpeedSave.UseVisualStyleBackColor = true;
            this.btnSpeedSave.Click += new System.EventHandler(this.btnSpeedSave_Click);
            // 
            // tabPageDataSel
            // 
            resources.ApplyResources(this.tabPageDataSel, "tabPageDataSel");
            this.tabPageDataSel.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageDataSel.Controls.Add(this.btnSaveSsEdited);
            this.tabPageDataSel.Controls.Add(this.pnlDataSelBoard);
            this.tabPageDataSel.Controls.Add(this.lblSsSelFromPath);
            this.tabPageDataSel.Controls.Add(this.btnOpenSsSel);
            this.tabPageDataSel.Controls.Add(this.lblTip4);
            this.tabPageDataSel.Controls.Add(this.VscrollPic);
            this.tabPageDataSel.Controls.Add(this.HscrollPic);
            this.tabPageDataSel.Controls.Add(this.picDataSelect);
            this.tabPageDataSel.Controls.Add(this.picVscroll);
            this.tabPageDataSel.Controls.Add(this.picHscroll);
            this.tabPageDataSel.Name = "tabPageDataSel";
            // 
            // btnSaveSsEdited
            // 
            resources.ApplyResources(this.btnSaveSsEdited, "btnSaveSsEdited");
            this.btnSaveSsEdited.Name = "btnSaveSsEdited";
            this.btnSaveSsEdited.UseVisualStyleBackColor = true;
            this.btnSaveSsEdited.Click += new System.EventHandler(this.btnSaveSsEdited_Click);
            // 
            // pnlDataSelBoard
            // 
            resources.ApplyResources(this.pnlDataSelBoard, "pnlDataSelBoard");
            this.pnlDataSelBoard.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDataSelBoard.Controls.Add(this.ViewLarge);
            this.pnlDataSelBoard.Controls.Add(this.ViewSmall);
            this.pnlDataSelBoard.Controls.Add(this.txtConstScorr);
            this.pnlDataSelBoard.Controls.Add(this.label4);
            this.pnlDataSelBoard.Controls.Add(this.chkAutoMnlUsed);
            this.pnlDataSelBoard.Controls.Add(this.lblSounderType);
            this.pnlDataSelBoard.Controls.Add(this.btnChnNext);
            this.pnlDataSelBoard.Controls.Add(this.btnChnPrev);
            this.pnlDataSelBoard.Controls.Add(this.lblChvName);
            this.pnlDataSelBoard.Controls.Add(this.lblTimeNowShow);
            this.pnlDataSelBoard.Controls.Add(this.label21);
            this.pnlDataSelBoard.Controls.Add(this.lblDepthNowShow);
            this.pnlDataSelBoard.Controls.Add(this.btnPicNewdate);
            this.pnlDataSelBoard.Controls.Add(this.txtDSelInterval);
            this.pnlDataSelBoard.Controls.Add(this.btnGpsOnly);
            this.pnlDataSelBoard.Controls.Add(this.lblDepthNow);
            this.pnlDataSelBoard.Controls.Add(this.lblTimeNow);
            this.pnlDataSelBoard.Controls.Add(this.lblDateNow);
            this.pnlDataSelBoard.Controls.Add(this.lblDateNowShow);
            this.pnlDataSelBoard.Controls.Add(this.btnDepthLarg);
            this.pnlDataSelBoard.Controls.Add(this.btnAutoDataProc);
            this.pnlDataSelBoard.Controls.Add(this.btnDepthSmall);
            this.pnlDataSelBoard.Controls.Add(this.lblHeightPan);
            this.pnlDataSelBoard.Controls.Add(this.cboDatProcWay);
            this.pnlDataSelBoard.Controls.Add(this.txtHeightPan);
            this.pnlDataSelBoard.Controls.Add(this.btnSsDistanSel);
            this.pnlDataSelBoard.Controls.Add(this.lblDataMeter2);
            this.pnlDataSelBoard.Controls.Add(this.lblSelMeter);
            this.pnlDataSelBoard.Name = "pnlDataSelBoard";
            // 
            // ViewLarge
            // 
            resources.ApplyResources(this.ViewLarge, "ViewLarge");
            this.ViewLarge.Name = "ViewLarge";
            this.ViewLarge.UseVisualStyleBackColor = true;
            this.ViewLarge.Click += new System.EventHandler(this.ViewLarge_Click);
            // 
            // ViewSmall
            // 
            resources.ApplyResources(this.ViewSmall, "ViewSmall");
            this.ViewSmall.Name = "ViewSmall";
            this.ViewSmall.UseVisualStyleBackColor = true;
            this.ViewSmall.Click += new System.EventHandler(this.ViewSmall_Click);
            // 
            // txtConstScorr
            // 
            resources.ApplyResources(this.txtConstScorr, "txtConstScorr");
            this.txtConstScorr.Name = "txtConstScorr";
            this.txtConstScorr.TextChanged += new System.EventHandler(this.txtConstScorr_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkAutoMnlUsed
            // 
            resources.ApplyResources(this.chkAutoMnlUsed, "chkAutoMnlUsed");
            this.chkAutoMnlUsed.Name = "chkAutoMnlUsed";
            this.chkAutoMnlUsed.UseVisualStyleBackColor = true;
            this.chkAutoMnlUsed.CheckedChanged += new System.EventHandler(this.chkAutoMnlUsed_CheckedChanged);
            // 
            // lblSounderType
            // 
            resources.ApplyResources(this.lblSounderType, "lblSounderType");
            this.lblSounderType.Name = "lblSounderType";
            // 
            // btnChnNext
            // 
            resources.ApplyResources(this.btnChnNext, "btnChnNext");
            this.btnChnNext.Name = "btnChnNext";
            this.btnChnNext.UseVisualStyleBackColor = true;
            this.btnChnNext.Click += new System.EventHandler(this.btnChnNext_Click);
            // 
            // btnChnPrev
            // 
            resources.ApplyResources(this.btnChnPrev, "btnChnPrev");
            this.btnChnPrev.Name = "btnChnPrev";
            this.btnChnPrev.UseVisualStyleBackColor = true;
            this.btnChnPrev.Click += new System.EventHandler(this.btnChnPrev_Click);
            // 
            // lblChvName
            // 
            resources.ApplyResources(this.lblChvName, "lblChvName");
            this.lblChvName.Name = "lblChvName";
            // 
            // lblTimeNowShow
            // 
            resources.ApplyResources(this.lblTimeNowShow, "lblTimeNowShow");
            this.lblTimeNowShow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTimeNowShow.Name = "lblTimeNowShow";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // lblDepthNowShow
            // 
            resources.ApplyResources(this.lblDepthNowShow, "lblDepthNowShow");
            this.lblDepthNowShow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDepthNowShow.Name = "lblDepthNowShow";
            // 
            // btnPicNewdate
            // 
            resources.ApplyResources(this.btnPicNewdate, "btnPicNewdate");
            this.btnPicNewdate.Name = "btnPicNewdate";
            this.btnPicNewdate.UseVisualStyleBackColor = true;
            this.btnPicNewdate.Click += new System.EventHandler(this.btnPicNewdate_Click);
            // 
            // txtDSelInterval
            // 
            resources.ApplyResources(this.txtDSelInterval, "txtDSelInterval");
            this.txtDSelInterval.Name = "txtDSelInterval";
            // 
            // btnGpsOnly
            // 
            resources.ApplyResources(this.btnGpsOnly, "btnGpsOnly");
            this.btnGpsOnly.Name = "btnGpsOnly";
            this.btnGpsOnly.UseVisualStyleBackColor = true;
            this.btnGpsOnly.Click += new System.EventHandler(this.btnGpsOnly_Click);
            // 
            // lblDepthNow
            // 
            resources.ApplyResources(this.lblDepthNow, "lblDepthNow");
            this.lblDepthNow.Name = "lblDepthNow";
            // 
            // lblTimeNow
            // 
            resources.ApplyResources(this.lblTimeNow, "lblTimeNow");
            this.lblTimeNow.Name = "lblTimeNow";
            // 
            // lblDateNow
            // 
            resources.ApplyResources(this.lblDateNow, "lblDateNow");
            this.lblDateNow.Name = "lblDateNow";
            // 
            // lblDateNowShow
            // 
            resources.ApplyResources(this.lblDateNowShow, "lblDateNowShow");
            this.lblDateNowShow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDateNowShow.Name = "lblDateNowShow";
            // 
            // btnDepthLarg
            // 
            resources.ApplyResources(this.btnDepthLarg, "btnDepthLarg");
            this.btnDepthLarg.Name = "btnDepthLarg";
            this.btnDepthLarg.UseVisualStyleBackColor = true;
            this.btnDepthLarg.Click += new System.EventHandler(this.btnDepthLarg_Click);
            // 
            // btnAutoDataProc
            // 
            resources.ApplyResources(this.btnAutoDataProc, "btnAutoDataProc");
            this.btnAutoDataProc.Name = "btnAutoDataProc";
            this.btnAutoDataProc.UseVisualStyleBackColor = true;
            this.btnAutoDataProc.Click += new System.EventHandler(this.btnAutoDataProc_Click);
            // 
            // btnDepthSmall
            // 
            resources.ApplyResources(this.btnDepthSmall, "btnDepthSmall");
            this.btnDepthSmall.Name = "btnDepthSmall";
            this.btnDepthSmall.UseVisualStyleBackColor = true;
            this.btnDepthSmall.Click += new System.EventHandler(this.btnDepthSmall_Click);
            // 
            // lblHeightPan
            // 
            resources.ApplyResources(this.lblHeightPan, "lblHeightPan");
            this.lblHeightPan.Name = "lblHeightPan";
            // 
            // cboDatProcWay
            // 
            resources.ApplyResources(this.cboDatProcWay, "cboDatProcWay");
            this.cboDatProcWay.FormattingEnabled = true;
            this.cboDatProcWay.Items.AddRange(new object[] {
            resources.GetString("cboDatProcWay.Items"),
            resources.GetString("cboDatProcWay.Items1"),
            resources.GetString("cboDatProcWay.Items2")});
            this.cboDatProcWay.Name = "cboDatProcWay";
            // 
            // txtHeightPan
            // 
            resources.ApplyResources(this.txtHeightPan, "txtHeightPan");
            this.txtHeightPan.Name = "txtHeightPan";
            this.txtHeightPan.TextChanged += new System.EventHandler(this.txtHeightPan_TextChanged);
            // 
            // btnSsDistanSel
            // 
            resources.ApplyResources(this.btnSsDistanSel, "btnSsDistanSel");
            this.btnSsDistanSel.Name = "btnSsDistanSel";
            this.btnSsDistanSel.UseVisualStyleBackColor = true;
            this.btnSsDistanSel.Click += new System.EventHandler(this.btnSsDistanSel_Click);
            // 
            // lblDataMeter2
            // 
            resources.ApplyResources(this.lblDataMeter2, "lblDataMeter2");
            this.lblDataMeter2.Name = "lblDataMeter2";
            // 
            // lblSelMeter
            // 
            resources.ApplyResources(this.lblSelMeter, "lblSelMeter");
            this.lblSelMeter.Name = "lblSelMeter";
            // 
            // lblSsSelFromPath
            // 
            resources.ApplyResources(this.lblSsSelFromPath, "lblSsSelFromPath");
            this.lblSsSelFromPath.Name = "lblSsSelFromPath";
            // 
            // btnOpenSsSel
            // 
            resources.ApplyResources(this.btnOpenSsSel, "btnOpenSsSel");
            this.btnOpenSsSel.Name = "btnOpenSsSel";
            this.btnOpenSsSel.UseVisualStyleBackColor = true;
            this.btnOpenSsSel.Click += new System.EventHandler(this.btnOpenSsSel_Click);
            // 
            // lblTip4
            // 
            resources.ApplyResources(this.lblTip4, "lblTip4");
            this.lblTip4.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip4.Name = "lblTip4";
            // 
            // VscrollPic
            // 
            resources.ApplyResources(this.VscrollPic, "VscrollPic");
            this.VscrollPic.Name = "VscrollPic";
            this.VscrollPic.ValueChanged += new System.EventHandler(this.VscrollPic_ValueChanged);
            // 
            // HscrollPic
            // 
            resources.ApplyResources(this.HscrollPic, "HscrollPic");
            this.HscrollPic.Name = "HscrollPic";
            this.HscrollPic.SmallChange = 5;
            this.HscrollPic.ValueChanged += new System.EventHandler(this.HscrollPic_ValueChanged);
            // 
            // picDataSelect
            // 
            resources.ApplyResources(this.picDataSelect, "picDataSelect");
            this.picDataSelect.BackColor = System.Drawing.Color.White;
            this.picDataSelect.ContextMenuStrip = this.mnuPicSample;
            this.picDataSelect.Cursor = System.Windows.Forms.Cursors.Cross;
            this.picDataSelect.Name = "picDataSelect";
            this.picDataSelect.TabStop = false;
            this.picDataSelect.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picDataSelect_MouseMove);
            this.picDataSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picDataSelect_MouseDown);
            this.picDataSelect.Paint += new System.Windows.Forms.PaintEventHandler(this.picDataSelect_Paint);
            this.picDataSelect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picDataSelect_MouseUp);
            // 
            // mnuPicSample
            // 
            resources.ApplyResources(this.mnuPicSample, "mnuPicSample");
            this.mnuPicSample.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemSsHandle,
            this.mnuItemSsAuto,
            this.mnuItemHhandle,
            this.mnuItemHauto});
            this.mnuPicSample.Name = "ctMnuRightClick";
            // 
            // mnuItemSsHandle
            // 
            resources.ApplyResources(this.mnuItemSsHandle, "mnuItemSsHandle");
            this.mnuItemSsHandle.CheckOnClick = true;
            this.mnuItemSsHandle.Name = "mnuItemSsHandle";
            this.mnuItemSsHandle.Click += new System.EventHandler(this.mnuItemSsHandle_Click);
            // 
            // mnuItemSsAuto
            // 
            resources.ApplyResources(this.mnuItemSsAuto, "mnuItemSsAuto");
            this.mnuItemSsAuto.CheckOnClick = true;
            this.mnuItemSsAuto.Name = "mnuItemSsAuto";
            this.mnuItemSsAuto.Click += new System.EventHandler(this.mnuItemSsAuto_Click);
            // 
            // mnuItemHhandle
            // 
            resources.ApplyResources(this.mnuItemHhandle, "mnuItemHhandle");
            this.mnuItemHhandle.CheckOnClick = true;
            this.mnuItemHhandle.Name = "mnuItemHhandle";
            this.mnuItemHhandle.Click += new System.EventHandler(this.mnuItemHhandle_Click);
            // 
            // mnuItemHauto
            // 
            resources.ApplyResources(this.mnuItemHauto, "mnuItemHauto");
            this.mnuItemHauto.CheckOnClick = true;
            this.mnuItemHauto.Name = "mnuItemHauto";
            this.mnuItemHauto.Click += new System.EventHandler(this.mnuItemHauto_Click);
            // 
            // picVscroll
            // 
            resources.ApplyResources(this.picVscroll, "picVscroll");
            this.picVscroll.BackColor = System.Drawing.SystemColors.Control;
            this.picVscroll.Name = "picVscroll";
            this.picVscroll.TabStop = false;
            this.picVscroll.Paint += new System.Windows.Forms.PaintEventHandler(this.picVscroll_Paint);
            // 
            // picHscroll
            // 
            resources.ApplyResources(this.picHscroll, "picHscroll");
            this.picHscroll.BackColor = System.Drawing.SystemColors.Control;
            this.picHscroll.Name = "picHscroll";
            this.picHscroll.TabStop = false;
            this.picHscroll.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picHscroll_MouseMove);
            this.picHscroll.Paint += new System.Windows.Forms.PaintEventHandler(this.picHscroll_Paint);
            // 
            // tabPageWaveCorr
            // 
            resources.ApplyResources(this.tabPageWaveCorr, "tabPageWaveCorr");
            this.tabPageWaveCorr.Controls.Add(this.cboIfOutofTidePoly);
            this.tabPageWaveCorr.Controls.Add(this.txtTideY);
            this.tabPageWaveCorr.Controls.Add(this.txtTideX);
            this.tabPageWaveCorr.Controls.Add(this.label20);
            this.tabPageWaveCorr.Controls.Add(this.label19);
            this.tabPageWaveCorr.Controls.Add(this.grpTideArea);
            this.tabPageWaveCorr.Controls.Add(this.btnTidePan);
            this.tabPageWaveCorr.Controls.Add(this.btnTideZoomOut);
            this.tabPageWaveCorr.Controls.Add(this.btnTideZoomIn);
            this.tabPageWaveCorr.Controls.Add(this.btnTidePolyPtEdit);
            this.tabPageWaveCorr.Controls.Add(this.btnTideDrawPoly);
            this.tabPageWaveCorr.Controls.Add(this.grpboxTideData);
            this.tabPageWaveCorr.Controls.Add(this.grpboxTideList);
            this.tabPageWaveCorr.Controls.Add(this.label10);
            this.tabPageWaveCorr.Controls.Add(this.lblWaveNowPath);
            this.tabPageWaveCorr.Controls.Add(this.lblTip5);
            this.tabPageWaveCorr.Controls.Add(this.picTideCorr);
            this.tabPageWaveCorr.Name = "tabPageWaveCorr";
            this.tabPageWaveCorr.UseVisualStyleBackColor = true;
            // 
            // cboIfOutofTidePoly
            // 
            resources.ApplyResources(this.cboIfOutofTidePoly, "cboIfOutofTidePoly");
            this.cboIfOutofTidePoly.FormattingEnabled = true;
            this.cboIfOutofTidePoly.Items.AddRange(new object[] {
            resources.GetString("cboIfOutofTidePoly.Items"),
            resources.GetString("cboIfOutofTidePoly.Items1")});
            this.cboIfOutofTidePoly.Name = "cboIfOutofTidePoly";
            // 
            // txtTideY
            // 
            resources.ApplyResources(this.txtTideY, "txtTideY");
            this.txtTideY.Name = "txtTideY";
            // 
            // txtTideX
            // 
            resources.ApplyResources(this.txtTideX, "txtTideX");
            this.txtTideX.Name = "txtTideX";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // grpTideArea
            // 
            resources.ApplyResources(this.grpTideArea, "grpTideArea");
            this.grpTideArea.Controls.Add(this.btnTideAreaOK);
            this.grpTideArea.Controls.Add(this.grpboxTideCombin);
            this.grpTideArea.Controls.Add(this.grpBoxTideCorrMode);
            this.grpTideArea.Controls.Add(this.btnTideAreaDel);
            this.grpTideArea.Controls.Add(this.btnTideAreaAdd);
            this.grpTideArea.Controls.Add(this.lblTideArea);
            this.grpTideArea.Controls.Add(this.HBarTideArea);
            this.grpTideArea.Name = "grpTideArea";
            this.grpTideArea.TabStop = false;
            // 
            // btnTideAreaOK
            // 
            resources.ApplyResources(this.btnTideAreaOK, "btnTideAreaOK");
            this.btnTideAreaOK.Name = "btnTideAreaOK";
            this.btnTideAreaOK.UseVisualStyleBackColor = true;
            this.btnTideAreaOK.Click += new System.EventHandler(this.btnTideAreaOK_Click);
            // 
            // grpboxTideCombin
            // 
            resources.ApplyResources(this.grpboxTideCombin, "grpboxTideCombin");
            this.grpboxTideCombin.Controls.Add(this.cboTideCombin3);
            this.grpboxTideCombin.Controls.Add(this.cboTideCombin2);
            this.grpboxTideCombin.Controls.Add(this.cboTideCombin1);
            this.grpboxTideCombin.Name = "grpboxTideCombin";
            this.grpboxTideCombin.TabStop = false;
            // 
            // cboTideCombin3
            // 
            resources.ApplyResources(this.cboTideCombin3, "cboTideCombin3");
            this.cboTideCombin3.FormattingEnabled = true;
            this.cboTideCombin3.Name = "cboTideCombin3";
            this.cboTideCombin3.SelectionChangeCommitted += new System.EventHandler(this.cboTideCombin3_SelectionChangeCommitted);
            // 
            // cboTideCombin2
            // 
            resources.ApplyResources(this.cboTideCombin2, "cboTideCombin2");
            this.cboTideCombin2.FormattingEnabled = true;
            this.cboTideCombin2.Name = "cboTideCombin2";
            this.cboTideCombin2.SelectionChangeCommitted += new System.EventHandler(this.cboTideCombin2_SelectionChangeCommitted);
            // 
            // cboTideCombin1
            // 
            resources.ApplyResources(this.cboTideCombin1, "cboTideCombin1");
            this.cboTideCombin1.FormattingEnabled = true;
            this.cboTideCombin1.Name = "cboTideCombin1";
            this.cboTideCombin1.SelectionChangeCommitted += new System.EventHandler(this.cboTideCombin1_SelectionChangeCommitted);
            // 
            // grpBoxTideCorrMode
            // 
            resources.ApplyResources(this.grpBoxTideCorrMode, "grpBoxTideCorrMode");
            this.grpBoxTideCorrMode.Controls.Add(this.radTideCorr1stat);
            this.grpBoxTideCorrMode.Controls.Add(this.radTideCorr3stat);
            this.grpBoxTideCorrMode.Controls.Add(this.radTideCorr2stat);
            this.grpBoxTideCorrMode.Name = "grpBoxTideCorrMode";
            this.grpBoxTideCorrMode.TabStop = false;
            // 
            // radTideCorr1stat
            // 
            resources.ApplyResources(this.radTideCorr1stat, "radTideCorr1stat");
            this.radTideCorr1stat.Name = "radTideCorr1stat";
            this.radTideCorr1stat.TabStop = true;
            this.radTideCorr1stat.UseVisualStyleBackColor = true;
            this.radTideCorr1stat.CheckedChanged += new System.EventHandler(this.radTideCorr1stat_CheckedChanged);
            // 
            // radTideCorr3stat
            // 
            resources.ApplyResources(this.radTideCorr3stat, "radTideCorr3stat");
            this.radTideCorr3stat.Name = "radTideCorr3stat";
            this.radTideCorr3stat.TabStop = true;
            this.radTideCorr3stat.UseVisualStyleBackColor = true;
            this.radTideCorr3stat.CheckedChanged += new System.EventHandler(this.radTideCorr3stat_CheckedChanged);
            // 
            // radTideCorr2stat
            // 
            resources.ApplyResources(this.radTideCorr2stat, "radTideCorr2stat");
            this.radTideCorr2stat.Name = "radTideCorr2stat";
            this.radTideCorr2stat.TabStop = true;
            this.radTideCorr2stat.UseVisualStyleBackColor = true;
            this.radTideCorr2stat.CheckedChanged += new System.EventHandler(this.radTideCorr2stat_CheckedChanged);
            // 
            // btnTideAreaDel
            // 
            resources.ApplyResources(this.btnTideAreaDel, "btnTideAreaDel");
            this.btnTideAreaDel.Name = "btnTideAreaDel";
            this.btnTideAreaDel.UseVisualStyleBackColor = true;
            this.btnTideAreaDel.Click += new System.EventHandler(this.btnTideAreaDel_Click);
            // 
            // btnTideAreaAdd
            // 
            resources.ApplyResources(this.btnTideAreaAdd, "btnTideAreaAdd");
            this.btnTideAreaAdd.Name = "btnTideAreaAdd";
            this.btnTideAreaAdd.UseVisualStyleBackColor = true;
            this.btnTideAreaAdd.Click += new System.EventHandler(this.btnTideAreaAdd_Click);
            // 
            // lblTideArea
            // 
            resources.ApplyResources(this.lblTideArea, "lblTideArea");
            this.lblTideArea.Name = "lblTideArea";
            // 
            // HBarTideArea
            // 
            resources.ApplyResources(this.HBarTideArea, "HBarTideArea");
            this.HBarTideArea.LargeChange = 1;
            this.HBarTideArea.Maximum = 30;
            this.HBarTideArea.Minimum = 1;
            this.HBarTideArea.Name = "HBarTideArea";
            this.HBarTideArea.Value = 1;
            this.HBarTideArea.ValueChanged += new System.EventHandler(this.HBarTideArea_ValueChanged);
            // 
            // btnTidePan
            // 
            resources.ApplyResources(this.btnTidePan, "btnTidePan");
            this.btnTidePan.Name = "btnTidePan";
            this.btnTidePan.UseVisualStyleBackColor = true;
            this.btnTidePan.Click += new System.EventHandler(this.btnTidePan_Click);
            // 
            // btnTideZoomOut
            // 
            resources.ApplyResources(this.btnTideZoomOut, "btnTideZoomOut");
            this.btnTideZoomOut.Name = "btnTideZoomOut";
            this.btnTideZoomOut.UseVisualStyleBackColor = true;
            this.btnTideZoomOut.Click += new System.EventHandler(this.btnTideZoomOut_Click);
            // 
            // btnTideZoomIn
            // 
            resources.ApplyResources(this.btnTideZoomIn, "btnTideZoomIn");
            this.btnTideZoomIn.Name = "btnTideZoomIn";
            this.btnTideZoomIn.UseVisualStyleBackColor = true;
            this.btnTideZoomIn.Click += new System.EventHandler(this.btnTideZoomIn_Click);
            // 
            // btnTidePolyPtEdit
            // 
            resources.ApplyResources(this.btnTidePolyPtEdit, "btnTidePolyPtEdit");
            this.btnTidePolyPtEdit.Name = "btnTidePolyPtEdit";
            this.btnTidePolyPtEdit.UseVisualStyleBackColor = true;
            this.btnTidePolyPtEdit.Click += new System.EventHandler(this.btnTidePolyPtEdit_Click);
            // 
            // btnTideDrawPoly
            // 
            resources.ApplyResources(this.btnTideDrawPoly, "btnTideDrawPoly");
            this.btnTideDrawPoly.Name = "btnTideDrawPoly";
            this.btnTideDrawPoly.UseVisualStyleBackColor = true;
            this.btnTideDrawPoly.Click += new System.EventHandler(this.btnTideDrawPoly_Click);
            // 
            // grpboxTideData
            // 
            resources.ApplyResources(this.grpboxTideData, "grpboxTideData");
            this.grpboxTideData.Controls.Add(this.dgrdWaveView);
            this.grpboxTideData.Controls.Add(this.btnNewWaveSave);
            this.grpboxTideData.Controls.Add(this.delWaveRowInsert);
            this.grpboxTideData.Controls.Add(this.btnWaveRowInsert);
            this.grpboxTideData.Controls.Add(this.grpTideAddOneday);
            this.grpboxTideData.Controls.Add(this.lblTideStasShowName);
            this.grpboxTideData.Controls.Add(this.btnNewWaveStat);
            this.grpboxTideData.Controls.Add(this.btnOpenWaveFile);
            this.grpboxTideData.Name = "grpboxTideData";
            this.grpboxTideData.TabStop = false;
            // 
            // dgrdWaveView
            // 
            resources.ApplyResources(this.dgrdWaveView, "dgrdWaveView");
            this.dgrdWaveView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdWaveView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDate,
            this.colTime,
            this.colWave});
            this.dgrdWaveView.Name = "dgrdWaveView";
            this.dgrdWaveView.RowTemplate.Height = 23;
            this.dgrdWaveView.Click += new System.EventHandler(this.dgrdWaveView_Click);
            // 
            // colDate
            // 
            resources.ApplyResources(this.colDate, "colDate");
            this.colDate.Name = "colDate";
            this.colDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTime
            // 
            resources.ApplyResources(this.colTime, "colTime");
            this.colTime.Name = "colTime";
            this.colTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colWave
            // 
            resources.ApplyResources(this.colWave, "colWave");
            this.colWave.Name = "colWave";
            this.colWave.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnNewWaveSave
            // 
            resources.ApplyResources(this.btnNewWaveSave, "btnNewWaveSave");
            this.btnNewWaveSave.Name = "btnNewWaveSave";
            this.btnNewWaveSave.UseVisualStyleBackColor = true;
            this.btnNewWaveSave.Click += new System.EventHandler(this.btnNewWaveSave_Click);
            // 
            // delWaveRowInsert
            // 
            resources.ApplyResources(this.delWaveRowInsert, "delWaveRowInsert");
            this.delWaveRowInsert.Name = "delWaveRowInsert";
            this.delWaveRowInsert.UseVisualStyleBackColor = true;
            this.delWaveRowInsert.Click += new System.EventHandler(this.delWaveRowInsert_Click);
            // 
            // btnWaveRowInsert
            // 
            resources.ApplyResources(this.btnWaveRowInsert, "btnWaveRowInsert");
            this.btnWaveRowInsert.Name = "btnWaveRowInsert";
            this.btnWaveRowInsert.UseVisualStyleBackColor = true;
            this.btnWaveRowInsert.Click += new System.EventHandler(this.btnWaveRowInsert_Click);
            // 
            // grpTideAddOneday
            // 
            resources.ApplyResources(this.grpTideAddOneday, "grpTideAddOneday");
            this.grpTideAddOneday.Controls.Add(this.btnWaveAddOneDay);
            this.grpTideAddOneday.Controls.Add(this.txtWaveSplitTime);
            this.grpTideAddOneday.Controls.Add(this.txtWaveNewDay);
            this.grpTideAddOneday.Controls.Add(this.label6);
            this.grpTideAddOneday.Controls.Add(this.label7);
            this.grpTideAddOneday.Name = "grpTideAddOneday";
            this.grpTideAddOneday.TabStop = false;
            // 
            // btnWaveAddOneDay
            // 
            resources.ApplyResources(this.btnWaveAddOneDay, "btnWaveAddOneDay");
            this.btnWaveAddOneDay.Name = "btnWaveAddOneDay";
            this.btnWaveAddOneDay.UseVisualStyleBackColor = true;
            this.btnWaveAddOneDay.Click += new System.EventHandler(this.btnWaveAddOneDay_Click);
            // 
            // txtWaveSplitTime
            // 
            resources.ApplyResources(this.txtWaveSplitTime, "txtWaveSplitTime");
            this.txtWaveSplitTime.Name = "txtWaveSplitTime";
            this.txtWaveSplitTime.Click += new System.EventHandler(this.txtWaveSplitTime_Click);
            // 
            // txtWaveNewDay
            // 
            resources.ApplyResources(this.txtWaveNewDay, "txtWaveNewDay");
            this.txtWaveNewDay.Name = "txtWaveNewDay";
            this.txtWaveNewDay.Click += new System.EventHandler(this.txtWaveNewDay_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblTideStasShowName
            // 
            resources.ApplyResources(this.lblTideStasShowName, "lblTideStasShowName");
            this.lblTideStasShowName.Name = "lblTideStasShowName";
            // 
            // btnNewWaveStat
            // 
            resources.ApplyResources(this.btnNewWaveStat, "btnNewWaveStat");
            this.btnNewWaveStat.Name = "btnNewWaveStat";
            this.btnNewWaveStat.UseVisualStyleBackColor = true;
            this.btnNewWaveStat.Click += new System.EventHandler(this.btnNewWaveStat_Click);
            // 
            // btnOpenWaveFile
            // 
            resources.ApplyResources(this.btnOpenWaveFile, "btnOpenWaveFile");
            this.btnOpenWaveFile.Name = "btnOpenWaveFile";
            this.btnOpenWaveFile.UseVisualStyleBackColor = true;
            this.btnOpenWaveFile.Click += new System.EventHandler(this.btnOpenWaveFile_Click);
            // 
            // grpboxTideList
            // 
            resources.ApplyResources(this.grpboxTideList, "grpboxTideList");
            this.grpboxTideList.Controls.Add(this.btnTideStatNXYSave);
            this.grpboxTideList.Controls.Add(this.dgrdTideStations);
            this.grpboxTideList.Controls.Add(this.btnTideStasAdd);
            this.grpboxTideList.Controls.Add(this.btnDelWaveStat);
            this.grpboxTideList.Controls.Add(this.lblWaveStat);
            this.grpboxTideList.Name = "grpboxTideList";
            this.grpboxTideList.TabStop = false;
            // 
            // btnTideStatNXYSave
            // 
            resources.ApplyResources(this.btnTideStatNXYSave, "btnTideStatNXYSave");
            this.btnTideStatNXYSave.Name = "btnTideStatNXYSave";
            this.btnTideStatNXYSave.UseVisualStyleBackColor = true;
            this.btnTideStatNXYSave.Click += new System.EventHandler(this.btnTideStatNXYSave_Click);
            // 
            // dgrdTideStations
            // 
            resources.ApplyResources(this.dgrdTideStations, "dgrdTideStations");
            this.dgrdTideStations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdTideStations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColTideStation,
            this.ColTideStatsX,
            this.ColTideStatsY});
            this.dgrdTideStations.Name = "dgrdTideStations";
            this.dgrdTideStations.RowTemplate.Height = 23;
            this.dgrdTideStations.Click += new System.EventHandler(this.dgrdTideStations_Click);
            // 
            // ColTideStation
            // 
            resources.ApplyResources(this.ColTideStation, "ColTideStation");
            this.ColTideStation.Name = "ColTideStation";
            this.ColTideStation.ReadOnly = true;
            this.ColTideStation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColTideStatsX
            // 
            resources.ApplyResources(this.ColTideStatsX, "ColTideStatsX");
            this.ColTideStatsX.Name = "ColTideStatsX";
            this.ColTideStatsX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColTideStatsY
            // 
            resources.ApplyResources(this.ColTideStatsY, "ColTideStatsY");
            this.ColTideStatsY.Name = "ColTideStatsY";
            this.ColTideStatsY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnTideStasAdd
            // 
            resources.ApplyResources(this.btnTideStasAdd, "btnTideStasAdd");
            this.btnTideStasAdd.Name = "btnTideStasAdd";
            this.btnTideStasAdd.UseVisualStyleBackColor = true;
            this.btnTideStasAdd.Click += new System.EventHandler(this.btnTideStasAdd_Click);
            // 
            // btnDelWaveStat
            // 
            resources.ApplyResources(this.btnDelWaveStat, "btnDelWaveStat");
            this.btnDelWaveStat.Name = "btnDelWaveStat";
            this.btnDelWaveStat.UseVisualStyleBackColor = true;
            this.btnDelWaveStat.Click += new System.EventHandler(this.btnDelWaveStat_Click);
            // 
            // lblWaveStat
            // 
            resources.ApplyResources(this.lblWaveStat, "lblWaveStat");
            this.lblWaveStat.Name = "lblWaveStat";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lblWaveNowPath
            // 
            resources.ApplyResources(this.lblWaveNowPath, "lblWaveNowPath");
            this.lblWaveNowPath.Name = "lblWaveNowPath";
            // 
            // lblTip5
            // 
            resources.ApplyResources(this.lblTip5, "lblTip5");
            this.lblTip5.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip5.Name = "lblTip5";
            // 
            // picTideCorr
            // 
            resources.ApplyResources(this.picTideCorr, "picTideCorr");
            this.picTideCorr.BackColor = System.Drawing.Color.White;
            this.picTideCorr.ContextMenuStrip = this.mnuWaveInputDxf;
            this.picTideCorr.Cursor = System.Windows.Forms.Cursors.Cross;
            this.picTideCorr.Name = "picTideCorr";
            this.picTideCorr.TabStop = false;
            this.picTideCorr.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTideCorr_MouseMove);
            this.picTideCorr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTideCorr_MouseDown);
            this.picTideCorr.Paint += new System.Windows.Forms.PaintEventHandler(this.picTideCorr_Paint);
            this.picTideCorr.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picTideCorr_MouseUp);
            // 
            // mnuWaveInputDxf
            // 
            resources.ApplyResources(this.mnuWaveInputDxf, "mnuWaveInputDxf");
            this.mnuWaveInputDxf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiInputDxf});
            this.mnuWaveInputDxf.Name = "ctMnuRightClick";
            this.mnuWaveInputDxf.Click += new System.EventHandler(this.mnuWaveInputDxf_Click);
            // 
            // tsmiInputDxf
            // 
            resources.ApplyResources(this.tsmiInputDxf, "tsmiInputDxf");
            this.tsmiInputDxf.Name = "tsmiInputDxf";
            // 
            // tabPageMulCorr
            // 
            resources.ApplyResources(this.tabPageMulCorr, "tabPageMulCorr");
            this.tabPageMulCorr.Controls.Add(this.btnCorrRclear);
            this.tabPageMulCorr.Controls.Add(this.radTideNone);
            this.tabPageMulCorr.Controls.Add(this.radTide);
            this.tabPageMulCorr.Controls.Add(this.grpMultiCorr);
            this.tabPageMulCorr.Controls.Add(this.lstMulCorrResult);
            this.tabPageMulCorr.Controls.Add(this.lblProjFilePath);
            this.tabPageMulCorr.Controls.Add(this.lblTip6);
            this.tabPageMulCorr.Controls.Add(this.label12);
            this.tabPageMulCorr.Controls.Add(this.btnMultiCorr);
            this.tabPageMulCorr.Controls.Add(this.picInsetMulCorr);
            this.tabPageMulCorr.Controls.Add(this.lstSsFilesForCorr);
            this.tabPageMulCorr.Controls.Add(this.label11);
            this.tabPageMulCorr.Name = "tabPageMulCorr";
            this.tabPageMulCorr.UseVisualStyleBackColor = true;
            // 
            // btnCorrRclear
            // 
            resources.ApplyResources(this.btnCorrRclear, "btnCorrRclear");
            this.btnCorrRclear.Name = "btnCorrRclear";
            this.btnCorrRclear.UseVisualStyleBackColor = true;
            this.btnCorrRclear.Click += new System.EventHandler(this.btnCorrRclear_Click);
            // 
            // radTideNone
            // 
            resources.ApplyResources(this.radTideNone, "radTideNone");
            this.radTideNone.Name = "radTideNone";
            this.radTideNone.TabStop = true;
            this.radTideNone.UseVisualStyleBackColor = true;
            // 
            // radTide
            // 
            resources.ApplyResources(this.radTide, "radTide");
            this.radTide.Name = "radTide";
            this.radTide.TabStop = true;
            this.radTide.UseVisualStyleBackColor = true;
            this.radTide.CheckedChanged += new System.EventHandler(this.radTide_CheckedChanged);
            // 
            // grpMultiCorr
            // 
            resources.ApplyResources(this.grpMultiCorr, "grpMultiCorr");
            this.grpMultiCorr.Controls.Add(this.pnlTideCorrMode);
            this.grpMultiCorr.Controls.Add(this.chkMulTideCorr);
            this.grpMultiCorr.Controls.Add(this.chkMulSoundCorr);
            this.grpMultiCorr.Controls.Add(this.chkMulSpdCorr);
            this.grpMultiCorr.Controls.Add(this.chkMulSysCorr);
            this.grpMultiCorr.Name = "grpMultiCorr";
            this.grpMultiCorr.TabStop = false;
            // 
            // pnlTideCorrMode
            // 
            resources.ApplyResources(this.pnlTideCorrMode, "pnlTideCorrMode");
            this.pnlTideCorrMode.Controls.Add(this.txtTideConstCorr);
            this.pnlTideCorrMode.Controls.Add(this.btnTideStatSingle);
            this.pnlTideCorrMode.Controls.Add(this.radConstTide);
            this.pnlTideCorrMode.Controls.Add(this.radMultiStats);
            this.pnlTideCorrMode.Controls.Add(this.radSingleStat);
            this.pnlTideCorrMode.Name = "pnlTideCorrMode";
            // 
            // txtTideConstCorr
            // 
            resources.ApplyResources(this.txtTideConstCorr, "txtTideConstCorr");
            this.txtTideConstCorr.Name = "txtTideConstCorr";
            // 
            // btnTideStatSingle
            // 
            resources.ApplyResources(this.btnTideStatSingle, "btnTideStatSingle");
            this.btnTideStatSingle.Name = "btnTideStatSingle";
            this.btnTideStatSingle.UseVisualStyleBackColor = true;
            this.btnTideStatSingle.Click += new System.EventHandler(this.btnTideStatSingle_Click);
            // 
            // radConstTide
            // 
            resources.ApplyResources(this.radConstTide, "radConstTide");
            this.radConstTide.Name = "radConstTide";
            this.radConstTide.TabStop = true;
            this.radConstTide.UseVisualStyleBackColor = true;
            // 
            // radMultiStats
            // 
            resources.ApplyResources(this.radMultiStats, "radMultiStats");
            this.radMultiStats.Name = "radMultiStats";
            this.radMultiStats.TabStop = true;
            this.radMultiStats.UseVisualStyleBackColor = true;
            // 
            // radSingleStat
            // 
            resources.ApplyResources(this.radSingleStat, "radSingleStat");
            this.radSingleStat.Name = "radSingleStat";
            this.radSingleStat.TabStop = true;
            this.radSingleStat.UseVisualStyleBackColor = true;
            this.radSingleStat.CheckedChanged += new System.EventHandler(this.radSingleStat_CheckedChanged);
            // 
            // chkMulTideCorr
            // 
            resources.ApplyResources(this.chkMulTideCorr, "chkMulTideCorr");
            this.chkMulTideCorr.Name = "chkMulTideCorr";
            this.chkMulTideCorr.UseVisualStyleBackColor = true;
            this.chkMulTideCorr.CheckedChanged += new System.EventHandler(this.chkMulTideCorr_CheckedChanged);
            // 
            // chkMulSoundCorr
            // 
            resources.ApplyResources(this.chkMulSoundCorr, "chkMulSoundCorr");
            this.chkMulSoundCorr.Name = "chkMulSoundCorr";
            this.chkMulSoundCorr.UseVisualStyleBackColor = true;
            this.chkMulSoundCorr.Click += new System.EventHandler(this.chkMulSoundCorr_Click);
            // 
            // chkMulSpdCorr
            // 
            resources.ApplyResources(this.chkMulSpdCorr, "chkMulSpdCorr");
            this.chkMulSpdCorr.Name = "chkMulSpdCorr";
            this.chkMulSpdCorr.UseVisualStyleBackColor = true;
            this.chkMulSpdCorr.Click += new System.EventHandler(this.chkMulSpdCorr_Click);
            // 
            // chkMulSysCorr
            // 
            resources.ApplyResources(this.chkMulSysCorr, "chkMulSysCorr");
            this.chkMulSysCorr.Name = "chkMulSysCorr";
            this.chkMulSysCorr.UseVisualStyleBackColor = true;
            this.chkMulSysCorr.Click += new System.EventHandler(this.chkMulSysCorr_Click);
            // 
            // lstMulCorrResult
            // 
            resources.ApplyResources(this.lstMulCorrResult, "lstMulCorrResult");
            this.lstMulCorrResult.FormattingEnabled = true;
            this.lstMulCorrResult.Name = "lstMulCorrResult";
            // 
            // lblProjFilePath
            // 
            resources.ApplyResources(this.lblProjFilePath, "lblProjFilePath");
            this.lblProjFilePath.Name = "lblProjFilePath";
            // 
            // lblTip6
            // 
            resources.ApplyResources(this.lblTip6, "lblTip6");
            this.lblTip6.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip6.Name = "lblTip6";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // btnMultiCorr
            // 
            resources.ApplyResources(this.btnMultiCorr, "btnMultiCorr");
            this.btnMultiCorr.Name = "btnMultiCorr";
            this.btnMultiCorr.UseVisualStyleBackColor = true;
            this.btnMultiCorr.Click += new System.EventHandler(this.btnMultiCorr_Click);
            // 
            // picInsetMulCorr
            // 
            resources.ApplyResources(this.picInsetMulCorr, "picInsetMulCorr");
            this.picInsetMulCorr.BackColor = System.Drawing.Color.CornflowerBlue;
            this.picInsetMulCorr.Image = global::OdataP.Properties.Resources.BigPic04;
            this.picInsetMulCorr.Name = "picInsetMulCorr";
            this.picInsetMulCorr.TabStop = false;
            // 
            // lstSsFilesForCorr
            // 
            resources.ApplyResources(this.lstSsFilesForCorr, "lstSsFilesForCorr");
            this.lstSsFilesForCorr.FormattingEnabled = true;
            this.lstSsFilesForCorr.Name = "lstSsFilesForCorr";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tabPageFileTrans
            // 
            resources.ApplyResources(this.tabPageFileTrans, "tabPageFileTrans");
            this.tabPageFileTrans.Controls.Add(this.btnDatasOut);
            this.tabPageFileTrans.Controls.Add(this.btnLstHtt);
            this.tabPageFileTrans.Controls.Add(this.btnLstHttAdd);
            this.tabPageFileTrans.Controls.Add(this.btnHttDataTrans);
            this.tabPageFileTrans.Controls.Add(this.cboHttDataTrans);
            this.tabPageFileTrans.Controls.Add(this.txtConvertCapt);
            this.tabPageFileTrans.Controls.Add(this.label3);
            this.tabPageFileTrans.Controls.Add(this.radDataOutSpic);
            this.tabPageFileTrans.Controls.Add(this.radDataOutHpic);
            this.tabPageFileTrans.Controls.Add(this.lstDatasOut);
            this.tabPageFileTrans.Controls.Add(this.label13);
            this.tabPageFileTrans.Controls.Add(this.lstDataInHtt);
            this.tabPageFileTrans.Controls.Add(this.label5);
            this.tabPageFileTrans.Controls.Add(this.lblDataTrsToPath);
            this.tabPageFileTrans.Controls.Add(this.lblDataTrsSourcePath);
            this.tabPageFileTrans.Controls.Add(this.lblTip7);
            this.tabPageFileTrans.Controls.Add(this.picInsetDataTrans);
            this.tabPageFileTrans.Name = "tabPageFileTrans";
            this.tabPageFileTrans.UseVisualStyleBackColor = true;
            // 
            // btnDatasOut
            // 
            resources.ApplyResources(this.btnDatasOut, "btnDatasOut");
            this.btnDatasOut.Name = "btnDatasOut";
            this.btnDatasOut.UseVisualStyleBackColor = true;
            this.btnDatasOut.Click += new System.EventHandler(this.btnDatasOut_Click);
            // 
            // btnLstHtt
            // 
            resources.ApplyResources(this.btnLstHtt, "btnLstHtt");
            this.btnLstHtt.Name = "btnLstHtt";
            this.btnLstHtt.UseVisualStyleBackColor = true;
            this.btnLstHtt.Click += new System.EventHandler(this.btnLstHtt_Click);
            // 
            // btnLstHttAdd
            // 
            resources.ApplyResources(this.btnLstHttAdd, "btnLstHttAdd");
            this.btnLstHttAdd.Name = "btnLstHttAdd";
            this.btnLstHttAdd.UseVisualStyleBackColor = true;
            this.btnLstHttAdd.Click += new System.EventHandler(this.btnLstHttAdd_Click);
            // 
            // btnHttDataTrans
            // 
            resources.ApplyResources(this.btnHttDataTrans, "btnHttDataTrans");
            this.btnHttDataTrans.Name = "btnHttDataTrans";
            this.btnHttDataTrans.UseVisualStyleBackColor = true;
            this.btnHttDataTrans.Click += new System.EventHandler(this.btnHttDataTrans_Click);
            // 
            // cboHttDataTrans
            // 
            resources.ApplyResources(this.cboHttDataTrans, "cboHttDataTrans");
            this.cboHttDataTrans.FormattingEnabled = true;
            this.cboHttDataTrans.Items.AddRange(new object[] {
            resources.GetString("cboHttDataTrans.Items"),
            resources.GetString("cboHttDataTrans.Items1"),
            resources.GetString("cboHttDataTrans.Items2"),
            resources.GetString("cboHttDataTrans.Items3"),
            resources.GetString("cboHttDataTrans.Items4")});
            this.cboHttDataTrans.Name = "cboHttDataTrans";
            // 
            // txtConvertCapt
            // 
            resources.ApplyResources(this.txtConvertCapt, "txtConvertCapt");
            this.txtConvertCapt.Name = "txtConvertCapt";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // radDataOutSpic
            // 
            resources.ApplyResources(this.radDataOutSpic, "radDataOutSpic");
            this.radDataOutSpic.Name = "radDataOutSpic";
            this.radDataOutSpic.TabStop = true;
            this.radDataOutSpic.UseVisualStyleBackColor = true;
            // 
            // radDataOutHpic
            // 
            resources.ApplyResources(this.radDataOutHpic, "radDataOutHpic");
            this.radDataOutHpic.Name = "radDataOutHpic";
            this.radDataOutHpic.TabStop = true;
            this.radDataOutHpic.UseVisualStyleBackColor = true;
            // 
            // lstDatasOut
            // 
            resources.ApplyResources(this.lstDatasOut, "lstDatasOut");
            this.lstDatasOut.FormattingEnabled = true;
            this.lstDatasOut.Name = "lstDatasOut";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // lstDataInHtt
            // 
            resources.ApplyResources(this.lstDataInHtt, "lstDataInHtt");
            this.lstDataInHtt.FormattingEnabled = true;
            this.lstDataInHtt.Name = "lstDataInHtt";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblDataTrsToPath
            // 
            resources.ApplyResources(this.lblDataTrsToPath, "lblDataTrsToPath");
            this.lblDataTrsToPath.Name = "lblDataTrsToPath";
            // 
            // lblDataTrsSourcePath
            // 
            resources.ApplyResources(this.lblDataTrsSourcePath, "lblDataTrsSourcePath");
            this.lblDataTrsSourcePath.Name = "lblDataTrsSourcePath";
            // 
            // lblTip7
            // 
            resources.ApplyResources(this.lblTip7, "lblTip7");
            this.lblTip7.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblTip7.Name = "lblTip7";
            // 
            // picInsetDataTrans
            // 
            resources.ApplyResources(this.picInsetDataTrans, "picInsetDataTrans");
            this.picInsetDataTrans.BackColor = System.Drawing.Color.CornflowerBlue;
            this.picInsetDataTrans.Image = global::OdataP.Properties.Resources.BigPic05;
            this.picInsetDataTrans.Name = "picInsetDataTrans";
            this.picInsetDataTrans.TabStop = false;
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // frmDataProc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tabProcMain);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "frmDataProc";
            this.Load += new System.EventHandler(this.frmDataProc_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataProc_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDirect)).EndInit();
            this.tabProcMain.ResumeLayout(false);
            this.tabPgSorData.ResumeLayout(false);
            this.tabPgSorData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdShowNull)).EndInit();
            this.pnlDatDate.ResumeLayout(false);
            this.pnlDatDate.PerformLayout();
            this.pnlDatSingleView.ResumeLayout(false);
            this.pnlDatSingleView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdDatEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdSSedit)).EndInit();
            this.tabPgSysData.ResumeLayout(false);
            this.tabPgSysData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetSys)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPgSpdCorr.ResumeLayout(false);
            this.tabPgSpdCorr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetSound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetSpd)).EndInit();
            this.grpSoundCorr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgrdSoundCorr)).EndInit();
            this.grpSpeedCorr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgrdSpeedCorr)).EndInit();
            this.tabPageDataSel.ResumeLayout(false);
            this.tabPageDataSel.PerformLayout();
            this.pnlDataSelBoard.ResumeLayout(false);
            this.pnlDataSelBoard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDataSelect)).EndInit();
            this.mnuPicSample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picVscroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHscroll)).EndInit();
            this.tabPageWaveCorr.ResumeLayout(false);
            this.tabPageWaveCorr.PerformLayout();
            this.grpTideArea.ResumeLayout(false);
            this.grpTideArea.PerformLayout();
            this.grpboxTideCombin.ResumeLayout(false);
            this.grpBoxTideCorrMode.ResumeLayout(false);
            this.grpBoxTideCorrMode.PerformLayout();
            this.grpboxTideData.ResumeLayout(false);
            this.grpboxTideData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdWaveView)).EndInit();
            this.grpTideAddOneday.ResumeLayout(false);
            this.grpTideAddOneday.PerformLayout();
            this.grpboxTideList.ResumeLayout(false);
            this.grpboxTideList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdTideStations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTideCorr)).EndInit();
            this.mnuWaveInputDxf.ResumeLayout(false);
            this.tabPageMulCorr.ResumeLayout(false);
            this.tabPageMulCorr.PerformLayout();
            this.grpMultiCorr.ResumeLayout(false);
            this.grpMultiCorr.PerformLayout();
            this.pnlTideCorrMode.ResumeLayout(false);
            this.pnlTideCorrMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetMulCorr)).EndInit();
            this.tabPageFileTrans.ResumeLayout(false);
            this.tabPageFileTrans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInsetDataTrans)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
