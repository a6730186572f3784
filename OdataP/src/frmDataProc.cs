/*
 * Declares the Windows Forms controls and a little working state for a multi-tab form, and
 * releases its components when the form is disposed. None of the control fields has an
 * initializer, so each holds null until something assigns it, and the two scale values start at
 * zero. Because the class is declared partial, every field here belongs to the one frmDataProc
 * type, and any part of that type can read and assign it. Disposal frees the component container
 * first and then hands off to the Form base class.
 */
using System.Windows.Forms;

namespace OdataP
{
    public partial class frmDataProc : Form
    {
        /// <summary>
        /// These are plain private fields with no initializers, so reading a member of any of them
        /// before it is assigned throws a NullReferenceException.
        /// </summary>
        private Panel panel1;
        private CheckBox chkDatSel;
        private CheckBox chkDataOut;
        private Label label2;
        private CheckBox chkMulCorr;
        private Label label1;
        private CheckBox chkDatSsEdit;
        private Label lblDatEdit;
        private CheckBox chkTideCorr;
        private Label lblSysCor;
        private Label lblWaveCorr;
        private CheckBox chkSysCorr;
        private Label lblDataSel;
        private CheckBox chkSpeedCorr;
        private Label lblSpeedCorr;
        private PictureBox picDirect;
        /// <summary>
        /// The tab control and the seven TabPage fields after it are separate references. A page
        /// shows as a tab only once it is in the control's TabPages collection, and the order of
        /// that collection, not the order of these declarations, sets the tab order.
        /// </summary>
        private TabControl tabProcMain;
        private TabPage tabPgSysData;
        private TabPage tabPgSorData;
        private TabPage tabPgSpdCorr;
        private TabPage tabPageDataSel;
        private TabPage tabPageWaveCorr;
        private TabPage tabPageMulCorr;
        private TabPage tabPageFileTrans;
        private Button btnNext;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private TextBox txtDatS;
        private Label lblDatS;
        private Label lblDatHandS;
        private Label lblDatHeight;
        private Label lblDatSatUse;
        private Label lblDatPDOP;
        private Label lblDatL;
        private Label lblDatB;
        private Label lblDatTime;
        private Label lblDatPName;
        private TextBox txtDatHandS;
        private TextBox txtDatHeight;
        private TextBox txtDatSatUse;
        private TextBox txtDatPDOP;
        private TextBox txtDatL;
        private TextBox txtDatB;
        private TextBox txtDatTime;
        private TextBox txtDatPName;
        private Button btnDatSave;
        private Button btnDatAddif;
        private Button btnDatDel;
        private DataGridView dgrdSSedit;
        private DataGridView dgrdDatEdit;
        private Label lblDatSsPath;
        private TextBox txtDatLineName;
        private TextBox txtDatDate;
        private Label lblDatLineName;
        private Label lblDatDate;
        private Label lblDataMeter2;
        private Label lblSelMeter;
        private Button btnSsDistanSel;
        /// <summary>
        /// These scroll bars are standalone controls, since a PictureBox has no scrolling of its
        /// own. Their Value changes nothing in a picture unless code handles their Scroll or
        /// ValueChanged events and redraws or moves the image.
        /// </summary>
        private VScrollBar VscrollPic;
        private HScrollBar HscrollPic;
        private PictureBox picDataSelect;
        private TextBox txtHeightPan;
        private Label lblHeightPan;
        private Button btnDepthSmall;
        private Label lblDateNowShow;
        private Label lblDateNow;
        private Label lblTimeNowShow;
        private Label lblTimeNow;
        private Label lblDepthNowShow;
        private Label lblDepthNow;
        private Button btnGpsOnly;
        private TextBox txtDSelInterval;
        private PictureBox picVscroll;
        private PictureBox picHscroll;
        private Button btnSoundSave;
        private Button btnSoundInsertLine;
        private Button btnSoundDelLine;
        private Button btnSpeedSave;
        private Button btnSpeedInsertLine;
        private Button btnSpeedDelLine;
        private DataGridView dgrdSoundCorr;
        private DataGridView dgrdSpeedCorr;
        private ListBox lstSsFilesForCorr;
        private Label label11;
        private Button btnMultiCorr;
        private Label label12;
        private Button btnOpenSS;
        private Button btnOpenDat;
        private Label lblTip1;
        private Label lblTip2;
        private GroupBox grpSpeedCorr;
        private GroupBox grpSoundCorr;
        private Label lblTip3;
        private Label lblTip4;
        private Button btnAutoDataProc;
        private Label label21;
        private ComboBox cboDatProcWay;
        private Label lblSsSelFromPath;
        private Button btnOpenSsSel;
        private Label lblTip5;
        private Button btnPicNewdate;
        private Button btnBack;
        private Label lblTip6;
        private Label lblTip7;
        private Label lblSysFilePath;
        private Label lblPathSpeedCorr;
        private Label lblWaveNowPath;
        private Label lblProjFilePath;
        private Label lblDataTrsToPath;
        private Label lblDataTrsSourcePath;
        private Panel pnlDatSingleView;
        private PictureBox picInsetSys;
        private PictureBox picInsetSpd;
        private PictureBox picInsetSound;
        private PictureBox picInsetMulCorr;
        private PictureBox picInsetDataTrans;
        private Panel pnlDatDate;
        private DataGridView dgrdShowNull;
        private ListBox lstMulCorrResult;
        private GroupBox grpboxTideData;
        private DataGridView dgrdWaveView;
        private Button btnNewWaveSave;
        private Button delWaveRowInsert;
        private Button btnWaveRowInsert;
        private GroupBox grpTideAddOneday;
        private Button btnWaveAddOneDay;
        private TextBox txtWaveSplitTime;
        private TextBox txtWaveNewDay;
        private Label label6;
        private Label label7;
        private Label lblTideStasShowName;
        private Button btnNewWaveStat;
        private Button btnOpenWaveFile;
        private GroupBox grpboxTideList;
        private Button btnTideStasAdd;
        private Label label10;
        private Button btnDelWaveStat;
        private Label lblWaveStat;
        private PictureBox picTideCorr;
        private ListBox lstDatasOut;
        private Label label13;
        private ListBox lstDataInHtt;
        private Label label5;
        private Panel pnlDataSelBoard;
        private Button btnDepthLarg;
        /// <summary>
        /// RadioButton controls with AutoCheck on uncheck one another only when they share a parent
        /// container. Radio buttons placed in different panels or group boxes can be checked at the
        /// same time.
        /// </summary>
        private RadioButton radDataOutSpic;
        private RadioButton radDataOutHpic;
        private DataGridView dgrdTideStations;
        /// <summary>
        /// Holding DataGridView columns as fields lets code reach a column object directly instead
        /// of by index or name string. A column field affects a grid only while that column is in
        /// the grid's Columns collection.
        /// </summary>
        private DataGridViewTextBoxColumn ColTideStation;
        private DataGridViewTextBoxColumn ColTideStatsX;
        private DataGridViewTextBoxColumn ColTideStatsY;
        private Label lblSounderType;
        private Button btnChnNext;
        private Button btnChnPrev;
        private Label lblChvName;
        private CheckBox chkAutoMnlUsed;
        private GroupBox grpMultiCorr;
        private CheckBox chkMulTideCorr;
        private CheckBox chkMulSoundCorr;
        private CheckBox chkMulSpdCorr;
        private CheckBox chkMulSysCorr;
        private DataGridViewTextBoxColumn ColSpdCorrV;
        private DataGridViewTextBoxColumn ColSpdCorrM;
        private Button btnLstHttAdd;
        private TextBox txtProjParaShow;
        private Label lblProjRoot;
        private DataGridViewTextBoxColumn ColSsName;
        private DataGridViewTextBoxColumn ColSsDate;
        private DataGridViewTextBoxColumn ColSsTime;
        private DataGridViewTextBoxColumn ColSsB;
        private DataGridViewTextBoxColumn ColSsL;
        private DataGridViewTextBoxColumn ColSsDepth;
        private DataGridViewTextBoxColumn ColIsErr;
        private DataGridViewTextBoxColumn ColSsSurfH;
        private DataGridViewTextBoxColumn ColDatName;
        private DataGridViewTextBoxColumn ColDatTime;
        private DataGridViewTextBoxColumn ColDatB;
        private DataGridViewTextBoxColumn ColDatL;
        private DataGridViewTextBoxColumn ColDatPDOP;
        private DataGridViewTextBoxColumn ColDatSVs;
        private DataGridViewTextBoxColumn ColDatSurfH;
        private DataGridViewTextBoxColumn ColDatHandDepth;
        private DataGridViewTextBoxColumn ColDatDepth;
        private Button btnFileSaveSysCorr;
        private Panel pnlTideCorrMode;
        private RadioButton radTideNone;
        private RadioButton radTide;
        private TextBox txtTideConstCorr;
        private TextBox txtConvertCapt;
        private Label label3;
        private Label label4;
        private TextBox txtConstScorr;
        private Button btnTideStatSingle;
        private Button btnTideZoomOut;
        private Button btnTideZoomIn;
        private Button btnTidePolyPtEdit;
        private Button btnTideDrawPoly;
        private Button btnTidePan;
        private Button btnTideStatNXYSave;
        private GroupBox grpTideArea;
        private GroupBox grpboxTideCombin;
        private ComboBox cboTideCombin3;
        private ComboBox cboTideCombin2;
        private ComboBox cboTideCombin1;
        private GroupBox grpBoxTideCorrMode;
        private RadioButton radTideCorr1stat;
        private RadioButton radTideCorr3stat;
        private RadioButton radTideCorr2stat;
        private RadioButton radConstTide;
        private Button btnTideAreaDel;
        private Button btnTideAreaAdd;
        private Label lblTideArea;
        private HScrollBar HBarTideArea;
        private Button btnTideAreaOK;
        private TextBox txtTideX;
        private Label label20;
        private Label label19;
        private TextBox txtTideY;
        private RadioButton radMultiStats;
        private RadioButton radSingleStat;
        private Button btnCorrRclear;
        private Button btnHttDataTrans;
        private ComboBox cboHttDataTrans;
        private Button btnReadNavProj;
        private ComboBox cboIfOutofTidePoly;
        private GroupBox groupBox4;
        private Label lblXcorrIn;
        private TextBox txtXcorrIn;
        private TextBox txtYcorrIn;
        private Label lblYcorrIn;
        private TextBox txtHcorrIn;
        private Label label8;
        private Label label9;
        private TextBox txtScorrIn;
        private Label label18;
        private Label label17;
        private Label label16;
        private Label label15;
        private Button btnCoordSet;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colWave;
        private Button btnOpNvgProj;
        private DataGridViewTextBoxColumn ColNullName;
        private DataGridViewTextBoxColumn colNullTime;
        private DataGridViewTextBoxColumn colNullB;
        private DataGridViewTextBoxColumn colNullL;
        private DataGridViewTextBoxColumn colNullPdop;
        private DataGridViewTextBoxColumn colNullSvs;
        private DataGridViewTextBoxColumn colNullHeight;
        private DataGridViewTextBoxColumn colNullLowfS;
        private DataGridViewTextBoxColumn colNullS;
        private DataGridViewTextBoxColumn ColSoundDepth;
        private DataGridViewTextBoxColumn ColSoundCorr;
        private Button btnLstHtt;
        private Button btnDatasOut;
        private Button btnSaveSsEdited;
        /// <summary>
        /// A ContextMenuStrip appears only when it is assigned to a control's ContextMenuStrip
        /// property or shown explicitly. Its ToolStripMenuItem entries do nothing unless Click
        /// handlers are attached.
        /// </summary>
        private ContextMenuStrip mnuWaveInputDxf;
        private ToolStripMenuItem tsmiInputDxf;
        private Button ViewSmall;
        private Button ViewLarge;
        private ContextMenuStrip mnuPicSample;
        private ToolStripMenuItem mnuItemSsHandle;
        private ToolStripMenuItem mnuItemSsAuto;
        private ToolStripMenuItem mnuItemHhandle;
        private ToolStripMenuItem mnuItemHauto;
        /// <summary>
        /// This container is for components that are not child controls. It starts null, and
        /// Dispose tests for that, so a form that never creates it still disposes without error.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// This array of flags has no length fixed here and stays null until assigned. Code that
        /// indexes it must allocate it first, with a length that covers every index used, or it
        /// gets a NullReferenceException or an IndexOutOfRangeException.
        /// </summary>
        private bool[] arrIsChkChecked;
        /// <summary>
        /// The horizontal and vertical scale factors both start at 0f. Multiplying by them before
        /// they are set collapses any length to 0. Dividing by them gives Infinity, for example 10f
        /// / 0f, or NaN for 0f / 0f, rather than throwing.
        /// </summary>
        private float scaleX;
        private float scaleY;

        /// <summary>
        /// disposing is true when the call comes from Dispose() and false when it comes from the
        /// finalizer. Managed objects such as the component container are touched only in the true
        /// case, because during finalization they may already have been finalized themselves.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both tests are needed. Without the null test, a form with no container would throw
            // here. Without the disposing test, managed components would be touched from the
            // finalizer thread.
            if (disposing && components != null)
            {
                // This disposes every component that was added to the container, releasing what
                // they hold before the base form tears down its window.
                components.Dispose();
            }
            // This call is unconditional, so it runs on both the Dispose and finalizer paths. It
            // lets the Form base class release its window handle and, when disposing, dispose its
            // child controls. Leaving it out would leak those resources.
            base.Dispose(disposing);
        }
    }
}
