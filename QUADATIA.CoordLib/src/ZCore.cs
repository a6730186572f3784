/*
 * Wraps the native ZCore.dll behind a lazily created shared instance whose constructor initializes
 * the library and reads a device ID string into ID. The remaining native entry points are exposed
 * as static externs covering registration, expiry checks, radio power and connection control.
 * QSeriesType works out the device model only on Windows CE. It first screens the OEM text from
 * GetOemInfo, then has the native library fill a 10-byte signature and matches its leading bytes
 * against an ordered chain of patterns. The result is cached in mRuleType. GetOemInfo and the
 * static externs can be called without an instance.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// ZCore.dll中预制的函数
    /// </summary>
    public class ZCore
    {
        /// <summary>
        /// Qflash的型号
        /// </summary>
        public enum QType
        {
            /// <summary>
            /// 尚未查询型号
            /// </summary>
            Init,
            /// <summary>
            /// 无法确定型号
            /// </summary>
            Unknow,
            /// <summary>
            /// q系列标准型
            /// </summary>
            QSeries,
            /// <summary>
            /// Q1A
            /// </summary>
            Q1A,
            /// <summary>
            /// Q5B
            /// </summary>
            Q5B,
            /// <summary>
            /// Q1B
            /// </summary>
            Q1B,
            /// <summary>
            /// QM1
            /// </summary>
            QM1,
            /// <summary>
            /// QM3
            /// </summary>
            QM3,
            /// <summary>
            /// QM3P
            /// </summary>
            QM3P,
            /// <summary>
            /// IH10
            /// </summary>
            IH10,
            /// <summary>
            /// Q6
            /// </summary>
            Q6,
            /// <summary>
            /// Q8
            /// </summary>
            Q8,
            /// <summary>
            /// A8
            /// </summary>
            A8,
            /// <summary>
            /// Q8H
            /// </summary>
            Q8H,
            /// <summary>
            /// Q6H
            /// </summary>
            Q6H,
            /// <summary>
            /// Q5H
            /// </summary>
            Q5H,
            /// <summary>
            /// QM3H
            /// </summary>
            QM3H,
            /// <summary>
            /// QMPH
            /// </summary>
            QMPH
        }

        /// <summary>
        /// Backing field for Instance; stays null until the first read of Instance creates the
        /// object.
        /// </summary>
        private static ZCore mCore;

        /// <summary>
        /// 单件模式功能核心
        /// </summary>
        public static ZCore Instance
        {
            get
            {
                // Created on first access and returned unchanged afterwards, so the native
                // initialization and ID read in the constructor run once per process through this
                // path.
                if (mCore == null)
                    mCore = new ZCore();

                return ZCore.mCore;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZCore()
        {
            // Initialize is called before the ID query so that the ID is read from an initialized
            // library; its return value is not checked.
            ZCore.Initialize();

            // A fresh 256-byte array is all zeros, and its length is passed as the limit the
            // native call may write into.
            byte[] c2 = new byte[256];
            int p1 = ZCore.GetDisplayDeviceIdString(c2, c2.Length);
            // Decodes the whole buffer rather than a returned count, so unwritten bytes become
            // trailing '\0' characters; e.g. 12 written bytes give a 256-character string until
            // the next line trims it to 12.
            ID = System.Text.Encoding.ASCII.GetString(c2, 0, c2.Length);

            // TrimEnd removes only trailing NULs, so any NUL before the last written byte would
            // stay inside ID.
            ID = ID.TrimEnd('\0');
        }

        [DllImport("ZCore.dll", EntryPoint = "Initialize")]
        public static extern int Initialize();

        /// <summary>
        /// The three date parts are passed by reference so the native call can write values back
        /// into the caller's variables.
        /// </summary>
        [DllImport("ZCore.dll",EntryPoint = "CheckRegisterStatus")]
        public static extern int CheckRegisterStatus(ref int year, ref int month, ref int day);

        [DllImport("ZCore.dll", EntryPoint = "GetDisplayDeviceIdString")]
        public static extern int GetDisplayDeviceIdString(byte[] pstring, int maxstrlen);

        [DllImport("ZCore.dll", EntryPoint = "Register")]
        public static extern int Register(byte[] pstring);

        [DllImport("ZCore.dll", EntryPoint = "IsExpired")]
        public static extern int IsExpired(int year, int month, int day);

        /// <summary>
        /// Bound to the native entry named CheckType; the native call fills the caller's buffer,
        /// which QSeriesType sizes at 10 bytes.
        /// </summary>
        [DllImport("ZCore.dll", EntryPoint = "CheckType")]
        public static extern int CheckQType(byte[] p10);

        /// <summary>
        /// A single byte passed by reference so the native side can write the grade into it.
        /// </summary>
        [DllImport("ZCore.dll", EntryPoint = "GetLibraryGrade")]
        public static extern int GetLibraryGrade(ref byte p10);

        [DllImport("ZCore.dll", EntryPoint = "OpenGprs")]
        public static extern int OpenGprs();

        [DllImport("ZCore.dll", EntryPoint = "CloseGprs")]
        public static extern int CloseGprs();

        [DllImport("ZCore.dll", EntryPoint = "CheckOnLine")]
        public static extern int CheckOnLine();

        [DllImport("ZCore.dll", EntryPoint = "OpenBT")]
        public static extern int OpenBT();

        [DllImport("ZCore.dll", EntryPoint = "CloseBT")]
        public static extern int CloseBT();

        [DllImport("ZCore.dll", EntryPoint = "ResetBT")]
        public static extern int ResetBT();

        [DllImport("ZCore.dll", EntryPoint = "GetA8BluetoothPower")]
        public static extern int GetA8BluetoothPower();

        /// <summary>
        /// Boolean is marshalled by default as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("ZCore.dll", EntryPoint = "SetA8BluetoothPower")]
        public static extern void SetA8BluetoothPower(Boolean IsOn);

        [DllImport("ZCore.dll", EntryPoint = "GetA8WifiPower")]
        public static extern int GetA8WifiPower();

        [DllImport("ZCore.dll", EntryPoint = "SetA8WifiPower")]
        public static extern void SetA8WifiPower(Boolean IsOn);

    
        /// <summary>
        /// 根据硬件情况，查询型号
        /// </summary>
        public QType QSeriesType
        {
            get
            {
                #region 非EVC不处理
                // Off Windows CE the property returns Unknow without caching it and without
                // calling into ZCore.dll.
                if (Environment.OSVersion.Platform!= PlatformID.WinCE)
                {
                    return QType.Unknow;
                }
                #endregion
                #region
                // Init means detection has not run; any other stored value is returned directly on
                // later reads.
                if (mRuleType==QType.Init)
                {
                    string szOemInfo = GetOemInfo().ToUpper();
                    #region
                    // ToUpper makes the substring tests case-insensitive; a match returns Unknow
                    // without storing it, so this OEM check repeats on every read on those
                    // devices.
                    if (szOemInfo.IndexOf("RECON") != -1 || szOemInfo.IndexOf("HHP") != -1 || szOemInfo.IndexOf("HISILICON") != -1 || szOemInfo.IndexOf("DEVICEEMULATOR") != -1)
                    {
                        return QType.Unknow;
                    }
                    // Only the first four of the ten bytes are examined by the tests below.
                    Byte[] qvalue = new Byte[10];
                    {
                        int rvalue = ZCore.CheckQType(qvalue);
                        if (rvalue == 0)
                        {
                            mRuleType = QType.Unknow;
                        }
                        // Branches are tried in order and the first match wins, so a signature
                        // that fits several patterns takes the earliest one.
                        if (qvalue[0] == 0xFF || (qvalue[0]== 0x51&& qvalue[1]== 0x35 && (qvalue[2]== 0x00 ||  qvalue[2] == 0xFF)))
                        {                            
                            mRuleType = QType.QSeries;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x4D && qvalue[2] == 0x33 && qvalue[3] == 0x50)
                        {
                            // QM3P must be tested before QM3, because the QM3 branch only excludes
                            // the fourth byte used by QM3H and would otherwise also accept QM3P
                            // signatures.
                            mRuleType = QType.QM3P;
                        }
                        else if (qvalue[0] == 0x49 && qvalue[1] == 0x48 && qvalue[2] == 0x31 && qvalue[3] == 0x30)
                        {
                            mRuleType = QType.IH10;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x31 && qvalue[2] == 0x41)
                        {
                            mRuleType = QType.Q1A;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x31 && qvalue[2] == 0x42)
                        {
                            mRuleType = QType.Q1B;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x35 && qvalue[2] == 0x42)
                        {
                            mRuleType = QType.Q5B;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x4D && qvalue[2] == 0x31)
                        {
                            mRuleType = QType.QM1;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x4D && qvalue[2] == 0x33 && qvalue[3] != 0x48)
                        {
                            // The fourth-byte inequality steers QM3H signatures past this branch
                            // to the later QM3H test. In the same way, the Q6 and Q8 branches
                            // exclude the third byte that their H variants use.
                            mRuleType = QType.QM3;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x36 && qvalue[2] != 0x48)
                        {
                            mRuleType = QType.Q6;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x38 && qvalue[2] != 0x48)
                        {
                            mRuleType = QType.Q8;
                        }
                        else if (qvalue[0] == 0x41 && qvalue[1] == 0x38)
                        {
                            // A8 is matched on two bytes alone, so any signature with these first
                            // two bytes that reaches this point is taken as A8.
                            mRuleType = QType.A8;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x38 && qvalue[2] == 0x48)
                        {
                            mRuleType = QType.Q8H;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x36 && qvalue[2] == 0x48)
                        {
                            mRuleType = QType.Q6H;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x35 && qvalue[2] == 0x48)
                        {
                            mRuleType = QType.Q5H;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x4D && qvalue[2] == 0x33 && qvalue[3] == 0x48)
                        {
                            mRuleType = QType.QM3H;
                        }
                        else if (qvalue[0] == 0x51 && qvalue[1] == 0x4D && qvalue[2] == 0x50 && qvalue[3] == 0x48)
                        {
                            mRuleType = QType.QMPH;
                        }
                        else
                        {
                            // An unmatched signature is cached as Unknow, so later reads return it
                            // without calling CheckQType again.
                            mRuleType = QType.Unknow;
                        }
                    }
                    #endregion
                }
                #endregion
                return mRuleType;
                
            }
        }
        /// <summary>
        /// Starts as Init so that the first read of QSeriesType on Windows CE runs detection.
        /// </summary>
        private QType mRuleType=QType.Init;
        /// <summary>
        /// 获取当可以获取的机器唯一ID
        /// </summary>
        /// <remarks>
        /// 本机器ID在内核初始化时被得到
        /// </remarks>
        public string ID
        {
            get { return IDField; }
            // Private setter; within this class only the constructor assigns ID.
            private set { IDField = value; }
        }
        private string IDField;

        /// <summary>
        /// 获取OEM信息
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "SystemParametersInfoW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int SystemParametersInfoW(uint uiAction, uint uiParam, System.Text.StringBuilder pvParam, uint fWinIni);
        /// <summary>
        /// 获取OEM信息
        /// </summary>
        /// <returns></returns>
        public static string GetOemInfo()
        {
            if(Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                System.Text.StringBuilder OEMInfo = new System.Text.StringBuilder(50);
                // The builder's capacity of 50 is passed as the buffer size, and the call's return
                // value is ignored; whatever text the call leaves in the builder is returned.
                SystemParametersInfoW((uint)0x102, (uint)OEMInfo.Capacity, OEMInfo, 0);
                return OEMInfo.ToString();
            } else {
                // Fixed text for non-CE platforms. QSeriesType never reaches this branch, because
                // it returns earlier off Windows CE.
                return "Not Supported";
            }
        }

    }
}
