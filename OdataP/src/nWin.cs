using System.Drawing.Imaging;
using System.Windows.Forms;

namespace OdataP
{
    //dat文件格式
    public struct DatFileHead
    {
        public string ProjectName;
        public string DatDate;		//HH:mm:ss
        public string DatLineName;
        public string XMapWestSouth;
        public string YMapWestSouth;
        public string DatHeadLast;
        /// <summary>
        /// This is the version number of the file layout.
        /// </summary>
        public double dblVersion;		//文件版本号，ZIR更新重要标志
    }

    public struct DatFileFormat
    {
        public string DatPointName;
        public string time;		//HH:mm:ss
        public string B;
        public string L;
        /// <summary>
        /// This is the PDOP of the satellites used in the fix.
        /// </summary>
        public float PDOP;        //卫星参加计算的PDOP
        /// <summary>
        /// This is the number of satellites used in the fix.
        /// </summary>
        public int SatInUse;	//卫星参加计算的个数

        //ZIR比较重要的参数
        public float surfaceH;		//GGK水面高
        public float handDepth;		//手测水深值
        public float meaHeight;		//测杆高

    }

    public struct HttFileFormat
    {
        public int N;		//序号
        public string date;	//日期
        public string time;
        public string B;
        public string L;
        public string S;
        public string H;
    }

    //水深数据文件
    public struct SoundFileFormat
    {
        public int Depth;
        /// <summary>
        /// This is the corrected depth, kept to two decimal places.
        /// </summary>
        public float DepthCorr;		//订正后的水深文件，两位小数
    }

    //声速文件格式
    public struct SpdFileFormat
    {
        public int SpeedShip;	//声速
        /// <summary>
        /// This is the corrected sound speed, kept to one decimal place.
        /// </summary>
        public float SpdCorr;     //改正后的声速，一位小数
    }
    /// <summary>
    /// 高速GPS解析格式，中海达
    /// </summary>
    public struct SsFileFormat
    {
        public int N;				//序号	
        public string date;		//日期	
        public string time;		//时间	
        public double north;		//北坐标	
        public double east;		//东坐标
        public float S;			//速度	
        public int Err;			//质量
        public float surfaceH;	//水面高
        /// <summary>
        /// This flag tells whether the record uses the newer ss layout, which carries the two
        /// fields that follow.
        /// </summary>
        public bool isNewDat;		//判断ss文件是否为新数据类型（天宝230有问题）	
        //以下为新增字段
        public float LowFreqS;	//低频声音值	
        public int chvNum;		//这里是使用的星数
    }
    /// <summary>
    /// 这是用于彩图处理获取的作业参数
    /// </summary>
    public struct SurveyPar
    {
        /// <summary>
        /// The current layout version is 0.1.
        /// </summary>
        public float fltVersion;//文件版本，当前为0.1
        public string gno;//区编号
        public string country;//国家
        public string coordsys;//椭球名
        public int c;//区中央子午线
        public double XS;//图幅南西角x坐标
        public double YW;//图幅南西角y坐标
        public double tw;//图幅经差
        public double th;//图幅纬差
        public string idute;//椭球基准
        public double a;//长半轴
        public double e;//第一偏心率
        public int ty;//投影类型
        public double B0;//当地中央子午线纬度
        public double L0;//当地中央子午线经度
        public double c0;//当地投影带带号
        public double x0;//当地投影基点纵坐标
        public double y0;//当地投影基点横坐标
        /// <summary>
        /// The first set of Bursa constants is used only when this flag is set.
        /// </summary>
        public bool bh;//当地是否采用布尔莎模型
        public double bx0;//当地布尔莎模型常数x
        public double by0;//当地布尔莎模型常数y
        public double btt;//当地布尔莎模型常数t
        public double bkk;//当地布尔莎模型常数k
        /// <summary>
        /// The second set of Bursa constants is used only when this flag is set.
        /// </summary>
        public bool bh1;//当地是否采用第二布尔莎模型
        public double bx01;//当地第二布尔莎模型常数x
        public double by01;//当地第二布尔莎模型常数y
        public double btt1;//当地第二布尔莎模型常数t
        public double bkk1;//当地第二布尔莎模型常数k
        public float hbas;//基准面高程
        //当地坐标的分带，1，3，5，整数，
        public int YzoneBefore;
    }
    /// <summary>
    /// 用于系统改正
    /// </summary>
    public struct SysCorrXYHS
    {
        //因历史原因，即X为纬度，Y为经度
        public double X;//纬度
        /// <summary>
        /// X holds latitude and Y holds longitude, so take care not to swap them when mapping to
        /// east and north.
        /// </summary>
        public double Y;//经度
        public double H;//高程
        public double S;//水深
    };
    /// <summary>
    /// 单个测站文件包括：潮型机文件和潮位改正文件，还有测站经纬度
    /// </summary>
    public struct TideStasPathXY
    {
        /// <summary>
        /// This is the path of the tide gauge file for one station.
        /// </summary>
        public string strCxxPath;//当当测站文件路径
        public double X;//本地坐标系
        public double Y;
    }
    public struct cxxFileFormat
    {
        public string WaveDate;
        public string WaveTime;
        public float WaveCM;
    }

    public struct cxxnodat
    {
        public string nam;
        /// <summary>
        /// Here X is east and y is north, which is the reverse of SysCorrXYHS.
        /// </summary>
        public double X;//east
        public double y;//north
        public string fnam;
    }
    /// <summary>
    /// 坐标文件
    /// </summary>
    public struct nXY
    {
        public int n;
        public double X;
        public double Y;
    }
}
