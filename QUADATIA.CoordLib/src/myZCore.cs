/*
 * Wraps a native device library through P/Invoke for initialization, registration and expiry
 * checks, device identity, model detection, and switching the radios on and off. A lazily created
 * shared instance runs the native Initialize in its constructor before reading the display device
 * id string. Because of that, DeviceId and QSeriesType reached through Instance are read only
 * after initialization. QSeriesType reads an OEM info string and a ten-byte type code only on
 * Windows CE. It maps the code to a model value and caches it, except when the OEM string rules
 * the device out. Other platforms always report Unknow.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;


namespace QUADATIA.CoordLib
{
    public class myZCore
    {
        /// <summary>
        /// Each entry point resolves ZCore.dll at its first call, not when the class loads; a
        /// missing library throws DllNotFoundException at that call.
        /// </summary>
        [DllImport("ZCore.dll")]
        public static extern int Initialize();

        [DllImport("ZCore.dll")]
        public static extern int CheckRegisterStatus(ref int year, ref int month, ref int day);

        /// <summary>
        /// The constructor passes a zeroed 256-byte buffer and its length here.
        /// </summary>
        [DllImport("ZCore.dll")]
        public static extern int GetDisplayDeviceIdString(Byte[] pstring, int maxstrlen);

        [DllImport("ZCore.dll")]
        public static extern int Register(Byte[] pstring);

        [DllImport("ZCore.dll")]
        public static extern int IsExpired(int year, int month, int day);

        /// <summary>
        /// Bound under a different managed name to the native CheckType export; QSeriesType passes
        /// a ten-byte buffer.
        /// </summary>
        [DllImport("ZCore.dll", EntryPoint = "CheckType")]
        public static extern int CheckQType(byte[] p10);

        [DllImport("ZCore.dll")]
        public static extern int GetLibraryGrade(ref byte p10);

        [DllImport("ZCore.dll")]
        public static extern int RegisterUserLimit(Byte[] pstring);

        [DllImport("ZCore.dll")]
        public static extern void OpenGprs();

        [DllImport("ZCore.dll")]
        public static extern void CloseGprs();

        [DllImport("ZCore.dll")]
        public static extern bool GetGPRSPowerState();

        [DllImport("ZCore.dll")]
        public static extern void OpenBT();

        [DllImport("ZCore.dll")]
        public static extern void CloseBT();

        [DllImport("ZCore.dll")]
        public static extern bool GetBTPowerState();

        [DllImport("ZCore.dll")]
        public static extern void OpenWifi();

        [DllImport("ZCore.dll")]
        public static extern void CloseWifi();

        [DllImport("ZCore.dll")]
        public static extern bool GetWifiPowerState();

        /// <summary>
        /// Power-cycles Bluetooth: close, block the calling thread 500 ms, then open.
        /// </summary>
        public static void ResetBT()
        {
            CloseBT();
            System.Threading.Thread.Sleep(500);
            OpenBT();
        }

        /// <summary>
        /// Resolved from Coredll.dll, present on Windows CE; GetOemInfo calls it only on that
        /// platform.
        /// </summary>
        [DllImport("Coredll.dll", CharSet = CharSet.Unicode)]
        private static extern int SystemParametersInfoW
            (uint uiAction, uint uiParam, StringBuilder pvParam, uint fWinIni);

        /// <summary>
        /// Created on the first Instance read and reused afterwards; the public constructor still
        /// allows separate instances, each of which runs Initialize again.
        /// </summary>
        static myZCore instance;

        public static myZCore Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new myZCore();
                }
                return instance;
            }
        }

        /// <summary>
        /// Members number from Init = 0 in order; QSeriesType treats Init as not yet detected.
        /// </summary>
        public enum QType
        {
            Init=0,Unknow,QSeries, Q1A, Q5B, Q1B, QM1, QM3, QM3P,IH10, Q6, Q8,A8,
            Q9H, Q8H, Q6H, Q5H, Q1H,QM1H,QM3H,QMPH
        }
        /// <summary>
        /// Cached model; it stays Init until QSeriesType completes a lookup on Windows CE.
        /// </summary>
        QType qtype;
        public myZCore()
        {
            qtype = QType.Init;
           
            // Initialize runs first, then the device id is read into the buffer.
            int status = Initialize();

            Byte[] bytes = new Byte[256];

            int status1 = GetDisplayDeviceIdString(bytes, bytes.Length);

            // The whole 256-byte buffer is decoded as ASCII and only trailing NUL characters are
            // trimmed, so a zero byte inside the text stays in the string.
            DeviceId = System.Text.Encoding.ASCII.GetString(bytes, 0, bytes.Length);
            DeviceId = DeviceId.TrimEnd('\0');
        }

        public static string GetOemInfo()
        {
            string OemInfo;
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                // The builder's capacity of 50 is passed as the buffer size, so the returned text
                // is limited to that length.
                StringBuilder sb = new StringBuilder(50);
                SystemParametersInfoW(0x0102, (uint)sb.Capacity, sb, 0);
                OemInfo = sb.ToString();
            }
            else
            {
                // QSeriesType never gets this text, since it returns before calling GetOemInfo off
                // Windows CE.
                OemInfo = "Not Supported";
            }

            return OemInfo;
        }
        public QType QSeriesType
        {
            get
            {
                // Off Windows CE no detection runs and the cache is left as Init.
                if (Environment.OSVersion.Platform != PlatformID.WinCE) return QType.Unknow;

                if (qtype == QType.Init)
                {
                    // An OEM string containing any of these four substrings, matched
                    // case-insensitively through ToUpper, returns Unknow without setting qtype, so
                    // the check repeats on every read.
                    string OemInfo = GetOemInfo().ToUpper();
                    if (OemInfo.IndexOf("RECON") != -1 || OemInfo.IndexOf("HHP") != -1 || OemInfo.IndexOf("HISILICON") != -1 || OemInfo.IndexOf("DEVICEEMULATOR") != -1)
                    {
                        return QType.Unknow;
                    }
                    byte[] bytes=new byte[10];

                    // The ten-byte code is compared byte by byte against fixed prefixes; a code
                    // that matches no branch ends as Unknow.
                    int status = CheckQType(bytes);
                    if (status==0)
                    {
                        qtype = QType.Unknow;
                    }
                    
                    // A leading 0xFF, or this two-byte prefix with a third byte of 0 or 0xFF,
                    // marks the generic series.
                    if (bytes[0]==0xFF || ((bytes[0]==0x51)&&(bytes[1]==0x35)&&((bytes[2]==0)||(bytes[2]==0xff))))
                    {
                        qtype = QType.QSeries;
                    }
                    else if (bytes[0]==0x51&&bytes[1]==0x39&&bytes[2]==0x48)
                    {
                        qtype = QType.Q9H;
                    }
                    else if (bytes[0]==0x51&&bytes[1]==0x38&&bytes[2]==0x48)
                    {
                        qtype = QType.Q8H;
                    }
                    else if (bytes[0]==0x51&&bytes[1]==0x36&&bytes[2]==0x48)
                    {
                        qtype = QType.Q6H;
                    }
                    else if (bytes[0]==0x51&&bytes[1]==0x35&&bytes[2]==0x48)
                    {
                        qtype = QType.Q5H;
                    }
                    else if (bytes[0]==0x51&&bytes[1]==0x31&&bytes[2]==0x48)
                    {
                        qtype = QType.Q1H;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x4D && bytes[2] == 0x31 && bytes[3] == 0x48)
                    {
                        qtype = QType.QM1H;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x4D && bytes[2] == 0x33 && bytes[3] == 0x48)
                    {
                        qtype = QType.QM3H;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x4D && bytes[2] == 0x50 && bytes[3] == 0x48)
                    {
                        qtype = QType.QMPH;

                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x4D && bytes[2] == 0x33 && bytes[3] == 0x50)
                    {
                        qtype = QType.QM3P;

                    }
                    else if (bytes[0] == 0x49 && bytes[1] == 0x48 && bytes[2] == 0x31 && bytes[3]==0x30)
                    {
                        qtype = QType.IH10;
                    }
                    
                    else if (bytes[0]==0x51&&bytes[1]==0x31&&bytes[2]==0x41)
                    {
                        qtype = QType.Q1A;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x31 && bytes[2] == 0x42)
                    {
                        qtype = QType.Q1B;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x35 && bytes[2] == 0x42)
                    {
                        qtype = QType.Q5B;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x4D && bytes[2] == 0x31)
                    {
                        qtype = QType.QM1;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x4D && bytes[2] == 0x33)
                    {
                        qtype = QType.QM3;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x36)
                    {
                        qtype = QType.Q6;
                    }
                    else if (bytes[0] == 0x51 && bytes[1] == 0x38)
                    {
                        qtype = QType.Q8;
                    }
                    else if (bytes[0] == 0x41 && bytes[1] == 0x38)
                    {
                        qtype = QType.A8;
                    }
                    else
                    {
                        qtype = QType.Unknow;
                    }
                }
                return qtype;
            }
        }
        /// <summary>
        /// Backing field for DeviceId, set only by the constructor through the private setter.
        /// </summary>
        string CurrentID;

        public string DeviceId
        {
            get
            {
                return CurrentID;
            }
            private set
            {
                CurrentID = value;
            }
        }
    }
}
