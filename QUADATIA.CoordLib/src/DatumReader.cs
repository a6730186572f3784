/*
 * Reads coordinate-system settings from text files. ReadDatumPar, and ReadProjectDatumPar which
 * wraps it, parse a datum parameter file and then read the header of each plane, height, B or L
 * correction grid it names under GeoPath. The grid format code is picked from the last three
 * characters of the file name, and GetXYGridHead, GetXYGrid2Head and GetHGridHead re-read a single
 * header on demand. ReadDC2Datum builds a datum from a tagged fixed-width file and needs an
 * ellipsoid list, such as one from ReadEllipses, to turn the ellipsoid line into an index.
 * ParaPolyRegression keeps three sets of four coefficients with line-based storage, password-keyed
 * offsets, cloning and comparison, and ReadEllipses and ReadCountry load comma-separated lists
 * whose name column depends on the UI culture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Three coefficient sets (East, North, Up), each with terms A00, A01, A10 and A11. Storage,
    /// offsetting, cloning and comparison all touch exactly these twelve values in the same North,
    /// East, Up order.
    /// </summary>
    public struct ParaPolyRegression
    {
        public int IsEncrypted;
        /// <summary>
        /// Not read by Encrypt or Decrypt, which take the password as a parameter instead; only
        /// Clone copies it.
        /// </summary>
        public double EncryptionPWD;

        public ParaPolyRegressionOne East;
        public ParaPolyRegressionOne North;
        public ParaPolyRegressionOne Up;

        #region IO

        /// <summary>
        /// One method for both directions: with bStore true it writes the twelve coefficients one
        /// per line to sw and ignores rw; with bStore false it reads them from rw in the same order
        /// and ignores sw, so the unused stream may be null. Because this is a struct, reading
        /// fills only the instance it is called on, and calling it on a copy leaves the original
        /// unchanged.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, bool bStore)
        {
            string szLine;

            if (bStore == true)
            {
                // The order is North, East, Up, not the order the fields are declared in; the read
                // branch must consume lines in exactly this order or the values land in the wrong
                // terms.
                sw.WriteLine(North.A00.ToString());
                sw.WriteLine(North.A01.ToString());
                sw.WriteLine(North.A10.ToString());
                sw.WriteLine(North.A11.ToString());

                sw.WriteLine(East.A00.ToString());
                sw.WriteLine(East.A01.ToString());
                sw.WriteLine(East.A10.ToString());
                sw.WriteLine(East.A11.ToString());

                sw.WriteLine(Up.A00.ToString());
                sw.WriteLine(Up.A01.ToString());
                sw.WriteLine(Up.A10.ToString());
                sw.WriteLine(Up.A11.ToString());
            }
            else
            {
                // Each line is parsed with double.Parse under the current culture, so a file
                // written under a culture with a different decimal separator fails to parse. A
                // file that ends early makes ReadLine return null and the parse throw; nothing
                // here catches that, so the exception reaches the caller.
                szLine = rw.ReadLine();
                North.A00 = double.Parse(szLine);
                szLine = rw.ReadLine();
                North.A01 = double.Parse(szLine);
                szLine = rw.ReadLine();
                North.A10 = double.Parse(szLine);
                szLine = rw.ReadLine();
                North.A11 = double.Parse(szLine);

                szLine = rw.ReadLine();
                East.A00 = double.Parse(szLine);
                szLine = rw.ReadLine();
                East.A01 = double.Parse(szLine);
                szLine = rw.ReadLine();
                East.A10 = double.Parse(szLine);
                szLine = rw.ReadLine();
                East.A11 = double.Parse(szLine);

                szLine = rw.ReadLine();
                Up.A00 = double.Parse(szLine);
                szLine = rw.ReadLine();
                Up.A01 = double.Parse(szLine);
                szLine = rw.ReadLine();
                Up.A10 = double.Parse(szLine);
                szLine = rw.ReadLine();
                Up.A11 = double.Parse(szLine);
            }
        }

        #endregion

        #region Encrypt&Decrypt

        /// <summary>
        /// Seeds the shared LcgRandom with pwd + 10 and draws four values a, b, c, d, one for each
        /// term position. The same four offsets are added to North, East and Up alike: a goes to
        /// every A00, b to every A01, and so on. For example, with draws of 3, 17, 42 and 8, every
        /// A00 rises by 3 and every A11 by 8.
        /// </summary>
        public void Encrypt(double pwd)
        {
            // Setting the static seed resets the shared generator, so any other user of LcgRandom
            // between this line and the fourth draw would change the offsets.
            LcgRandom.Seed = pwd + 10;
            double a = (LcgRandom.NextInt(100));
            double b = LcgRandom.NextInt(100);
            double c = LcgRandom.NextInt(100);
            double d = LcgRandom.NextInt(100);

            North.A00 += a;
            North.A01 += b;
            North.A10 += c;
            North.A11 += d;

            East.A00 += a;
            East.A01 += b;
            East.A10 += c;
            East.A11 += d;

            Up.A00 += a;
            Up.A01 += b;
            Up.A10 += c;
            Up.A11 += d;
        }

        /// <summary>
        /// Reverses Encrypt by re-seeding with the same pwd + 10 and subtracting the four draws
        /// from the same terms. It restores the values only if the same password produces the same
        /// four draws in the same order as they did during Encrypt.
        /// </summary>
        public void Decrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 10;
            double a = (LcgRandom.NextInt(100));
            double b = LcgRandom.NextInt(100);
            double c = LcgRandom.NextInt(100);
            double d = LcgRandom.NextInt(100);

            North.A00 -= a;
            North.A01 -= b;
            North.A10 -= c;
            North.A11 -= d;

            East.A00 -= a;
            East.A01 -= b;
            East.A10 -= c;
            East.A11 -= d;

            Up.A00 -= a;
            Up.A01 -= b;
            Up.A10 -= c;
            Up.A11 -= d;
        }

        #endregion

        #region Instance comparison

        /// <summary>
        /// Builds a new value field by field, copying all twelve coefficients and also
        /// EncryptionPWD and IsEncrypted.
        /// </summary>
        public ParaPolyRegression Clone()
        {
            ParaPolyRegression par = new ParaPolyRegression();
            par.North.A00 = North.A00;
            par.North.A01 = North.A01;
            par.North.A10 = North.A10;
            par.North.A11 = North.A11;

            par.East.A00 = East.A00;
            par.East.A01 = East.A01;
            par.East.A10 = East.A10;
            par.East.A11 = East.A11;

            par.Up.A00 = Up.A00;
            par.Up.A01 = Up.A01;
            par.Up.A10 = Up.A10;
            par.Up.A11 = Up.A11;

            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;

            return par;
        }

        /// <summary>
        /// Two values are equal when all twelve coefficients match exactly under double equality.
        /// IsEncrypted and EncryptionPWD are ignored, so an encrypted and a plain value with the
        /// same numbers compare equal. A NaN coefficient never equals anything, including itself.
        /// </summary>
        public static bool operator ==(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            bool same = par1.North.A00 == par2.North.A00
                && par1.North.A01 == par2.North.A01
                && par1.North.A10 == par2.North.A10
                && par1.North.A11 == par2.North.A11

                && par1.East.A00 == par2.East.A00
                && par1.East.A01 == par2.East.A01
                && par1.East.A10 == par2.East.A10
                && par1.East.A11 == par2.East.A11

                && par1.Up.A00 == par2.Up.A00
                && par1.Up.A01 == par2.Up.A01
                && par1.Up.A10 == par2.Up.A10
                && par1.Up.A11 == par2.Up.A11;
            return same;
        }

        /// <summary>
        /// The exact negation of ==: true as soon as any one of the twelve coefficients differs,
        /// again ignoring the encryption fields.
        /// </summary>
        public static bool operator !=(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            bool isdiff = par1.North.A00 != par2.North.A00
               || par1.North.A01 != par2.North.A01
               || par1.North.A10 != par2.North.A10
               || par1.North.A11 != par2.North.A11

               || par1.East.A00 != par2.East.A00
               || par1.East.A01 != par2.East.A01
               || par1.East.A10 != par2.East.A10
               || par1.East.A11 != par2.East.A11

               || par1.Up.A00 != par2.Up.A00
               || par1.Up.A01 != par2.Up.A01
               || par1.Up.A10 != par2.Up.A10
               || par1.Up.A11 != par2.Up.A11;
            return isdiff;
        }
        #endregion

    }

    /// <summary>
    /// Carries the ellipsoid table that ReadDC2Datum searches. The table is null until a caller
    /// assigns it, for example from ReadEllipses.
    /// </summary>
    public class QUADATIATempPar
    {
        public QUADATIAEllipser[] pEllipser;

        public QUADATIATempPar()
        {
            pEllipser = null;
        }
    }

    /*椭球参数*/
    public class QUADATIAEllipser
    {
        /// <summary>
        /// A and SemiMajorAxis share this backing field, and F and Flattening share _F, so a change
        /// through either name shows through the other.
        /// </summary>
        private string _Name;
        private double _A;
        private double _F;

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public double SemiMajorAxis
        {
            get
            {
                return _A;
            }
            set
            {
                _A = value;
            }
        }
        public double Flattening
        {
            get
            {
                return _F;
            }
            set
            {
                _F = value;
            }
        }
        // Short names used by Coord: A = SemiMajorAxis, F = Flattening (the inverse flattening).
        public double A { get { return _A; } set { _A = value; } }
        public double F { get { return _F; } set { _F = value; } }
        /// <summary>
        /// Lets list controls and debug output show the ellipsoid by its name; returns null when no
        /// name was set.
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }
    }

    public static class DatumReader
    {
        #region prviate Util
        private static double StrToDouble(string str)
        {
            try
            {
                return Convert.ToDouble(str);
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region public Datum functions

        /// <summary>
        /// 读取基准参数文件
        /// </summary>
        public static QUADATIADatumPar ReadDatumPar(string szFile, ref bool succeed, string GeoPath)
        {
            // Declared outside the try so the catch block can close the reader when a later step
            // throws.
            StreamReader sr = null;
            try
            {
                QUADATIADatumPar pDatumPar = new QUADATIADatumPar();
                // Stays null because DataTextOut is called in read mode and only reads from sr.
                StreamWriter sw = null;
                sr = new StreamReader(szFile);
                // QUADATIADatumPar.DataTextOut signals a parse failure by returning -1; in that
                // case the file is closed and null is returned with succeed false.
                int iRet = pDatumPar.DataTextOut(sw, sr, false);
                if (iRet == -1)
                {
                    succeed = false;
                    sr.Close();
                    return null;
                }
                sr.Close();
                                                
                // The plane grid header is read only when PaneModel is 3 and the file name has
                // more than three characters. The suffix maps to a format code: ZGF 1, GGF 2, BIN
                // 3, GRD 4, anything else 0. For example "area.grd" gives "GRD" and code 4.
                if (pDatumPar.PaneModel == 3 && pDatumPar.XYGridFile.Length > 3)
                {
                    //根据文件名后缀确定格网格式
                    string szExt = pDatumPar.XYGridFile.Substring(pDatumPar.XYGridFile.Length - 3, 3);
                    szExt = szExt.ToUpper();
                    int iFileModel = 0;
                    switch (szExt)
                    {
                        case "ZGF":
                            {
                                iFileModel = 1;
                                break;
                            }
                        case "GGF":
                            {
                                iFileModel = 2;
                                break;
                            }
                        case "BIN":
                            {
                                iFileModel = 3;
                                break;
                            }
                        case "GRD":
                            {
                                iFileModel = 4;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }

                    // Grid names are taken relative to GeoPath, joined with a backslash; FilePath
                    // is stored afterwards so later reads of grid data can reopen the same file.
                    string szFilePath = GeoPath + "\\" + pDatumPar.XYGridFile;
                    ZHDBINHead.ReadXYGridFileHead(szFilePath, iFileModel, ref pDatumPar.pXYGrid);
                    pDatumPar.pXYGrid.FilePath = szFilePath;
                }

                // The second plane grid is used only when its name is non-empty, longer than three
                // characters and IsEnable2ndXYGrid is nonzero, independently of PaneModel.
                if (pDatumPar.XYGridFile2 != "" && pDatumPar.IsEnable2ndXYGrid != 0 && pDatumPar.XYGridFile2.Length > 3)
                {
                    //根据文件名后缀确定格网格式
                    string szExt = pDatumPar.XYGridFile2.Substring(pDatumPar.XYGridFile2.Length - 3, 3);
                    szExt = szExt.ToUpper();
                    int iFileModel = 0;
                    switch (szExt)
                    {
                        case "ZGF":
                            {
                                iFileModel = 1;
                                break;
                            }
                        case "GGF":
                            {
                                iFileModel = 2;
                                break;
                            }
                        case "BIN":
                            {
                                iFileModel = 3;
                                break;
                            }
                        case "GRD":
                            {
                                iFileModel = 4;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }

                    string szFilePath = GeoPath + "\\" + pDatumPar.XYGridFile2;
                    ZHDBINHead.ReadXYGridFileHead(szFilePath, iFileModel, ref pDatumPar.pXYGrid2);
                    pDatumPar.pXYGrid2.FilePath = szFilePath;
                }

                // The height grid header is read only when HeightModel is 3 and the name has more
                // than three characters; its format comes from the suffix the same way as for the
                // plane grids.
                if (pDatumPar.HeightModel == 3 && pDatumPar.HGridFile.Length > 3)
                {
                    if (pDatumPar.HGridFile.Length != 0)
                    {
                        //根据文件名后缀确定格网格式
                        string szExt = pDatumPar.HGridFile.Substring(pDatumPar.HGridFile.Length - 3, 3);
                        szExt = szExt.ToUpper();
                        int iFileModel = 0;
                        switch (szExt)
                        {
                            case "ZGF":
                                {
                                    iFileModel = 1;
                                    break;
                                }
                            case "GGF":
                                {
                                    iFileModel = 2;
                                    break;
                                }
                            case "BIN":
                                {
                                    iFileModel = 3;
                                    break;
                                }
                            case "GRD":
                                {
                                    iFileModel = 4;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }

                        string szFilePath = GeoPath + "\\" + pDatumPar.HGridFile;
                        ZHDBINHead.ReadHGridFileHead(szFilePath, iFileModel, ref pDatumPar.pHFixGrid);
                        pDatumPar.pHFixGrid.FilePath = szFilePath;
                    }

                }

                // The B and L correction grids always use format code 4, whatever the file suffix,
                // and each is read only when its enable flag is nonzero.
                if (pDatumPar.BGridFile != "" && pDatumPar.IsEnableBGrid != 0 && pDatumPar.BGridFile.Length > 3)
                {
                    int iFileModel = 4;
                    string szFilePath = GeoPath + "\\" + pDatumPar.BGridFile;
                    ZHDBINHead.ReadHGridFileHead(szFilePath, iFileModel, ref pDatumPar.pBFixGrid);
                    pDatumPar.pBFixGrid.FilePath = szFilePath;
                }

                if (pDatumPar.LGridFile != "" && pDatumPar.IsEnableLGrid != 0 && pDatumPar.LGridFile.Length > 3)
                {
                    int iFileModel = 4;
                    string szFilePath = GeoPath + "\\" + pDatumPar.LGridFile;
                    ZHDBINHead.ReadHGridFileHead(szFilePath, iFileModel, ref pDatumPar.pLFixGrid);
                    pDatumPar.pLFixGrid.FilePath = szFilePath;
                }

                // Reached only when the parameter file and every requested grid header were read
                // without an exception.
                succeed = true;
                return pDatumPar;
            }
            catch (Exception)
            {
                // Any exception from opening, parsing or a grid header read lands here; the datum
                // object is discarded and null is returned, not a partial result.
                succeed = false;
                if (sr != null)
                {
                    sr.Close();
                }
                return null;
            }

        }

        /// <summary>
        /// Loads ProjPath\DatumName.dam. If ProjPath does not exist, a fresh default
        /// QUADATIADatumPar is returned with succeed false. If the file exists but fails to parse,
        /// null is returned instead.
        /// </summary>
        public static QUADATIADatumPar ReadProjectDatumPar(string GeoPath, string ProjPath, string DatumName, ref bool succeed)
        {
            QUADATIADatumPar datumPar = new QUADATIADatumPar();
            // For example ProjPath "proj" and DatumName "Local" give "proj\\Local.dam".
            string szPathName = ProjPath + "\\" + DatumName + ".dam";
            succeed = false;
            // 从工程中取得坐标系统定义文件(*.dam//xml)的参数
            if (succeed == false)
            {
                // Only the directory is checked; a missing .dam file inside an existing directory
                // makes ReadDatumPar throw internally and return null.
                if (Directory.Exists(ProjPath) != false)
                {
                    datumPar = ReadDatumPar(szPathName, ref succeed, GeoPath);
                }
                else
                {
                    succeed = false;
                }
            }
            return datumPar;
        }

        /// <summary>
        /// 读取平面格网文件头
        /// </summary>
        public static void GetXYGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            // Names that are empty or shorter than three characters are skipped before Substring
            // could fail. Unlike ReadDatumPar, this method does not set pXYGrid.FilePath after
            // reading the header.
            if (datumPar.XYGridFile == "" || datumPar.XYGridFile.Length < 3)
            {
                return;
            }
            string szFileName = GeoPath + "\\" + datumPar.XYGridFile;
            string szExt = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
            szExt = szExt.ToUpper();
            int iFileModel = 0;
            switch (szExt)
            {
                case "ZGF":
                    {
                        iFileModel = 1;
                        break;
                    }
                case "GGF":
                    {
                        iFileModel = 2;
                        break;
                    }
                case "BIN":
                    {
                        iFileModel = 3;
                        break;
                    }
                case "GRD":
                    {
                        iFileModel = 4;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Unknown suffixes reach the header reader with format code 0.
            ZHDBINHead.ReadXYGridFileHead(szFileName, iFileModel, ref datumPar.pXYGrid);
        }

        /// <summary>
        /// Same steps as GetXYGridHead but for the second plane grid, and it does not check
        /// IsEnable2ndXYGrid.
        /// </summary>
        public static void GetXYGrid2Head(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            if (datumPar.XYGridFile2 == "" || datumPar.XYGridFile2.Length < 3)
            {
                return;
            }
            string szFileName = GeoPath + "\\" + datumPar.XYGridFile2;
            string szExt = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
            szExt = szExt.ToUpper();
            int iFileModel = 0;
            switch (szExt)
            {
                case "ZGF":
                    {
                        iFileModel = 1;
                        break;
                    }
                case "GGF":
                    {
                        iFileModel = 2;
                        break;
                    }
                case "BIN":
                    {
                        iFileModel = 3;
                        break;
                    }
                case "GRD":
                    {
                        iFileModel = 4;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            ZHDBINHead.ReadXYGridFileHead(szFileName, iFileModel, ref datumPar.pXYGrid2);
        }

        /// <summary>
        /// 读取高程格网文件头
        /// </summary>
        public static bool GetHGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            // Only an empty name returns false here; otherwise the result is whatever the height
            // grid header reader reports.
            if (datumPar.HGridFile == "")
            {
                return false;
            }
            string szFileName = GeoPath + "\\" + datumPar.HGridFile;
            string szExt = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
            szExt = szExt.ToUpper();
            int iFileModel = 0;
            switch (szExt)
            {
                case "ZGF":
                    {
                        iFileModel = 1;
                        break;
                    }
                case "GGF":
                    {
                        iFileModel = 2;
                        break;
                    }
                case "BIN":
                    {
                        iFileModel = 3;
                        break;
                    }
                case "GRD":
                    {
                        iFileModel = 4;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            bool ret = ZHDBINHead.ReadHGridFileHead(szFileName, iFileModel, ref datumPar.pHFixGrid);
            return ret;
        }


         /// <summary>
         /// Scans a text file line by line; the first four characters of each line are a tag, and
         /// the values follow in fixed-width 16-character columns. Lines with unknown tags are
         /// ignored, a repeated tag overwrites what an earlier line set, and fields with no
         /// matching line keep the defaults of a new QUADATIADatumPar. Parse errors and a null
         /// tempPar.pEllipser are not caught here and reach the caller.
         /// </summary>
         public static QUADATIADatumPar ReadDC2Datum(string filePath, QUADATIATempPar tempPar)
        {
            QUADATIADatumPar datum = new QUADATIADatumPar();
            // Encoding.Default is the system's default code page, so the file must be written in
            // that encoding.
            using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
            while (!sr.EndOfStream)
            {
                string szLine = sr.ReadLine();
                // A line shorter than four characters has no tag and is skipped.
                if (szLine.Length < 4)
                    continue;
                string flag = szLine.Substring(0, 4);
                switch (flag)
                {
                    case "64TM":
                        // The projection method is the single character after the tag. A method
                        // that is not in the supported list shows a message box and skips the rest
                        // of this line, leaving ProjModel and ProjParams unchanged.
                        int pm = int.Parse(szLine.Substring(4, 1));
                        if (pm != 3 && pm != 4 && pm != 5 && pm != 6 && pm != 10 && pm != 19)
                        {
                            MessageBox.Show("Not Supported Projection Method !");
                            break;
                        }
                        // Angles in the file are in degrees and are stored in radians: 30 degrees
                        // becomes about 0.5236.
                        double par_Bc = double.Parse(szLine.Substring(5, 16)) * Math.PI / 180.0;
                        double par_Lo = double.Parse(szLine.Substring(21, 16)) * Math.PI / 180.0;
                        // The column at offset 37 is parsed, which still requires it to be
                        // numeric, but its value is not stored.
                        double par_Reserved = double.Parse(szLine.Substring(37, 16));
                        double par_N0 = double.Parse(szLine.Substring(53, 16));
                        double par_E0 = double.Parse(szLine.Substring(69, 16));
                        double par_PH = double.Parse(szLine.Substring(85, 16));
                        double par_Ko = double.Parse(szLine.Substring(101, 16));
                        double par_B1 = double.Parse(szLine.Substring(117, 16)) * Math.PI / 180.0;
                        double par_B2 = double.Parse(szLine.Substring(133, 16)) * Math.PI / 180.0;
                        switch (pm)
                        {
                            case 3:
                                datum.ProjModel = (int)EnumPM.BLHPROJ_PM_WORLDLL;
                                break;
                            case 4:
                                datum.ProjModel = (int)EnumPM.BLHPROJ_PM_WORLDUTM;
                                break;
                            case 5:
                                datum.ProjModel = (int)EnumPM.BLHPROJ_PM_GANSS;
                                break;
                            case 6:
                                datum.ProjModel = (int)EnumPM.BLHPROJ_PM_GANSSLL;
                                break;
                            case 10:
                                datum.ProjModel = (int)EnumPM.BLHPROJ_PM_PTG;
                                break;
                            case 19:
                                datum.ProjModel = (int)EnumPM.BLHPROJ_PM_MOLLWEIDE;
                                break;
                        }
                        datum.ProjParams.EF = par_E0;
                        datum.ProjParams.NF = par_N0;
                        datum.ProjParams.B1 = par_B1;
                        datum.ProjParams.B2 = par_B2;
                        datum.ProjParams.Ko = par_Ko;
                        datum.ProjParams.PH = par_PH;
                        datum.ProjParams.Bc = par_Bc;
                        // Bo receives the same value as Bc.
                        datum.ProjParams.Bo = par_Bc;
                        datum.ProjParams.Lo = par_Lo;
                        break;
                    case "65TM":
                        // Looks up the ellipsoid whose semi-major axis and flattening both match
                        // exactly as doubles; the first match wins. When nothing matches,
                        // LocalEllips keeps its previous value.
                        double par_a = double.Parse(szLine.Substring(4, 16));
                        double par_F = double.Parse(szLine.Substring(20, 16));
                        int par_idx = -1;
                        for (int i = 0; i < tempPar.pEllipser.Length; ++i)
                        {
                            if (tempPar.pEllipser[i].SemiMajorAxis == par_a && tempPar.pEllipser[i].Flattening - par_F == 0.0)
                            {
                                par_idx = i;
                                break;
                            }
                        }
                        if (par_idx == -1)
                        {
                            break;
                        }
                        datum.LocalEllips = par_idx;
                        break;
                    case "49TM":
                        // Mode 1 selects the four-parameter model and mode 2 the seven-parameter
                        // model; any other digit leaves ConvertModel unchanged, but the seven
                        // values below are still parsed and stored.
                        int mod = int.Parse(szLine.Substring(4, 1));
                        if (mod == 1)
                        {
                            datum.ConvertModel = (int)EnumConvertModel.BLHCONVERT_CM_4PARM;
                        }
                        else if (mod == 2)
                        {
                            datum.ConvertModel = (int)EnumConvertModel.BLHCONVERT_CM_7PARM;
                        }
                        // Rotations are read in degrees and multiplied by 3600 into arc seconds,
                        // so 0.001 becomes 3.6. The two columns between offsets 5 and 37 are not
                        // read.
                        double par_snb_wx = double.Parse(szLine.Substring(37, 16)) * 3600.0;
                        double par_snb_wy = double.Parse(szLine.Substring(53, 16)) * 3600.0;
                        double par_snb_wz = double.Parse(szLine.Substring(69, 16)) * 3600.0;
                        double par_ptb_dx = double.Parse(szLine.Substring(85, 16));
                        double par_ptb_dy = double.Parse(szLine.Substring(101, 16));
                        double par_ptb_dz = double.Parse(szLine.Substring(117, 16));
                        // The scale is converted from a factor to parts per million: 1.000002
                        // gives (1.000002 - 1) × 1E6 = 2.
                        double par_sb_k = (double.Parse(szLine.Substring(133, 16)) - 1.0) * 1E6;
                        datum.SevenParams.DX = par_ptb_dx;
                        datum.SevenParams.DY = par_ptb_dy;
                        datum.SevenParams.DZ = par_ptb_dz;
                        datum.SevenParams.sWX = par_snb_wx;
                        datum.SevenParams.sWY = par_snb_wy;
                        datum.SevenParams.sWZ = par_snb_wz;
                        datum.SevenParams.K = par_sb_k;
                        break;
                    case "50TM":
                        double par2_x0 = double.Parse(szLine.Substring(4, 16));
                        double par2_y0 = double.Parse(szLine.Substring(20, 16));
                        double par2_dx = double.Parse(szLine.Substring(36, 16));
                        double par2_dy = double.Parse(szLine.Substring(52, 16));
                        double par2_angle = double.Parse(szLine.Substring(68, 16)) * Math.PI / 180.0;
                        double par2_k = double.Parse(szLine.Substring(84, 16));
                        // Any 50TM line switches the plane model to the two-parameter correction,
                        // and its rotation angle is converted from degrees to radians.
                        datum.PaneModel = (int)EnumPaneModel.QUADATIA_CP_TWO_PARAMETERS_CORRECT;
                        datum.TgoFourParams.DX = par2_dx;
                        datum.TgoFourParams.DY = par2_dy;
                        datum.TgoFourParams.K = par2_k;
                        datum.TgoFourParams.T = par2_angle;
                        datum.TgoFourParams.X0 = par2_x0;
                        datum.TgoFourParams.Y0 = par2_y0;
                        break;
                    case "81TM":
                        // Only mode 1 is handled; any other mode skips the line and leaves the
                        // height model untouched.
                        int mod2 = int.Parse(szLine.Substring(4, 1));
                        if (mod2 != 1)
                        {
                            break;
                        }
                        double par3_lat = double.Parse(szLine.Substring(5, 16));
                        double par3_lng = double.Parse(szLine.Substring(21, 16));
                        double par3_h = double.Parse(szLine.Substring(37, 16));
                        // Both slope values are multiplied by 1E6, so 0.000003 is stored as 3.
                        double par3_k1 = double.Parse(szLine.Substring(53, 16)) * 1E6;
                        double par3_k2 = double.Parse(szLine.Substring(69, 16)) * 1E6;
                        datum.HeightModel = (int)EnumHeightModel.QUADATIA_HGT_IN_1PARM_PLANE;
                        // The longitude column goes to Easting and the latitude column to
                        // Northing.
                        datum.TgoHFixParams.Easting = par3_lng;
                        datum.TgoHFixParams.Northing = par3_lat;
                        datum.TgoHFixParams.Height = par3_h;
                        datum.TgoHFixParams.ScaleB = par3_k1;
                        datum.TgoHFixParams.ScaleL = par3_k2;
                        break;
                }
            }
            return datum;
        }
        #endregion

        #region Enssiperson

        /// <summary>
        /// Returns a new array with one entry per data line, or null after showing the error and
        /// stack trace in message boxes if anything throws.
        /// </summary>
        public static QUADATIAEllipser[] ReadEllipses(string szEllipseFile)
        {
            try
            {
                List<QUADATIAEllipser> ellis = new List<QUADATIAEllipser>();

                // On a Chinese UI the first column is used as the name, otherwise the second.
                bool iscn = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
                Encoding coding = System.Text.Encoding.ASCII;
                try
                {
                    // Tries code page 936 and falls back to ASCII when that code page cannot be
                    // obtained on this system.
                    coding = System.Text.Encoding.GetEncoding(936);
                }
                catch
                {
                    coding = System.Text.Encoding.ASCII;
                }

                using (StreamReader sr = new StreamReader(szEllipseFile, coding))
                {
                    // The first line is read and discarded as a header.
                    string sLine = sr.ReadLine();
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        // Splitting keeps at most five fields, taken at each ',' or '\r' starting
                        // from index 1. The text after the last separator is not captured:
                        // "N,E,6378137,298.257" gives only "N", "E" and "6378137", so strs[3] is
                        // null and the flattening becomes 0.
                        string[] strs = new string[5];
                        int length = sLine.Length;

                        int pre = 1, preSplit = 0, count = 0;
                        for (; pre < length; pre++)
                        {
                            if (sLine[pre] == ',' || sLine[pre] == '\r')
                            {
                                if (count >= strs.Length)
                                {
                                    break;
                                }
                                strs[count++] = sLine.Substring(preSplit, pre - preSplit);
                                preSplit = pre + 1;
                            }
                        }

                        QUADATIAEllipser pEllipser = new QUADATIAEllipser();
                        if (iscn)
                        {
                            // A line with fewer than two separated fields leaves the chosen name
                            // slot null, so Trim throws and the outer catch returns null for the
                            // whole file.
                            pEllipser.Name = strs[0].Trim();
                        }
                        else
                        {
                            pEllipser.Name = strs[1].Trim();
                        }
                        pEllipser.SemiMajorAxis = StrToDouble(strs[2]);
                        pEllipser.Flattening = StrToDouble(strs[3]);
                        ellis.Add(pEllipser);
                    }
                }

                // The results are copied into new QUADATIAEllipser objects, so the returned array
                // shares no instances with the temporary list.
                QUADATIAEllipser[] ellipsers = new QUADATIAEllipser[ellis.Count];
                ellipsers = new QUADATIAEllipser[ellis.Count];
                for (int i = 0; i < ellipsers.Length; ++i)
                {
                    ellipsers[i] = new QUADATIAEllipser();
                    ellipsers[i].Name = ellis[i].Name;
                    ellipsers[i].SemiMajorAxis = ellis[i].SemiMajorAxis;
                    ellipsers[i].Flattening = ellis[i].Flattening;
                }
                return ellipsers;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBox.Show(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Reads every line, including the first, as two comma-separated names and returns one name
        /// per line. A Chinese UI takes the second column, any other culture the first. Errors show
        /// message boxes and return null.
        /// </summary>
        public static string[] ReadCountry(string szCountryFile)
        {
            try
            {
                List<string> countries = new List<string>();

                bool iscn = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
                Encoding coding = System.Text.Encoding.ASCII;
                try
                {
                    coding = System.Text.Encoding.GetEncoding(936);
                }
                catch
                {
                    coding = System.Text.Encoding.ASCII;
                }

                using (StreamReader sr = new StreamReader(szCountryFile, coding))
                {
                    string sLine;
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        string[] strs = new string[2];
                        int length = sLine.Length;
                        // Splits at the first comma, so any later commas stay in the second
                        // column. A line without a comma gives -1 here, and the Substring below
                        // throws, which makes the method return null.
                        int split = sLine.IndexOf(',');
                        strs[0] = sLine.Substring(0, split).Trim();
                        strs[1] = sLine.Substring(split + 1, length - split - 1).Trim();
                        if (iscn)
                        {
                            countries.Add(strs[1]);
                        }
                        else
                        {
                            countries.Add(strs[0]);
                        }
                    }
                }
                string[] country = new string[countries.Count];
                for (int i = 0; i < country.Length; ++i)
                {
                    country[i] = countries[i];
                }
                return country;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                MessageBox.Show(ex.StackTrace);
            }
            return null;
        }
        #endregion

    }
}
