namespace QUADATIA.CoordLib
{
    using QUADATIA.CoordLib.Properties;
    using System.IO;

    /// <summary>
    /// Projection parameters: angles in radians, lengths in metres. A class, so the zone number
    /// and central meridian that Coord.Btox and Coord.XyToBlh write into par, and their
    /// in-place Decrypt/Encrypt, act on the datum's own set. IsEncrypted and EncryptionPWD are
    /// kept by the caller and not written by DataTextOut.
    /// </summary>
    public class QUADATIAProjPars
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        public double Lo;
        public double Bo;
        public double Bc;
        public double B1;
        public double B2;
        public double Ko;
        public double PH;
        public double NF;
        public double EF;
        public int Add;
        public bool bAdd;
        public bool North;
        public bool Eath;

        public QUADATIAProjPars() : this(false)
        {
        }

        /// <summary>
        /// Scale 1 and both axes positive; bAdd selects the zone number prefix on the easting.
        /// </summary>
        public QUADATIAProjPars(bool bAdd)
        {
            this.Ko = 1.0;
            this.North = true;
            this.Eath = true;
            this.bAdd = bAdd;
        }

        /// <summary>
        /// Writes or reads thirteen lines: Lo, Bo, Bc, B1, B2, Ko, PH, NF, EF, Add, bAdd, North,
        /// Eath.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.Lo.ToString());
                    sw.WriteLine(this.Bo.ToString());
                    sw.WriteLine(this.Bc.ToString());
                    sw.WriteLine(this.B1.ToString());
                    sw.WriteLine(this.B2.ToString());
                    sw.WriteLine(this.Ko.ToString());
                    sw.WriteLine(this.PH.ToString());
                    sw.WriteLine(this.NF.ToString());
                    sw.WriteLine(this.EF.ToString());
                    sw.WriteLine(this.Add.ToString());
                    sw.WriteLine(this.bAdd.ToString());
                    sw.WriteLine(this.North.ToString());
                    sw.WriteLine(this.Eath.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                this.Lo = double.Parse(rw.ReadLine());
                this.Bo = double.Parse(rw.ReadLine());
                this.Bc = double.Parse(rw.ReadLine());
                this.B1 = double.Parse(rw.ReadLine());
                this.B2 = double.Parse(rw.ReadLine());
                this.Ko = double.Parse(rw.ReadLine());
                this.PH = double.Parse(rw.ReadLine());
                this.NF = double.Parse(rw.ReadLine());
                this.EF = double.Parse(rw.ReadLine());
                this.Add = int.Parse(rw.ReadLine());
                this.bAdd = bool.Parse(rw.ReadLine());
                this.North = bool.Parse(rw.ReadLine());
                this.Eath = bool.Parse(rw.ReadLine());
            }
        }

        public void Encrypt(double pwd)
        {
            // Seed offset 8, used by no other set. Only additions, so Decrypt's subtractions give
            // the values back and a decrypt/encrypt pair leaves the stored values as they were.
            LcgRandom.Seed = pwd + 8.0;
            double dblrndA = LcgRandom.NextInt(100);
            double dblrndB = LcgRandom.NextInt(100);
            double dblrndC = LcgRandom.NextInt(100);
            double dblrndD = LcgRandom.NextInt(10000000);

            this.Lo += dblrndA;
            this.Bo += dblrndB;
            this.Bc += dblrndC;
            this.B1 += dblrndA;
            this.B2 += dblrndB;
            this.Ko += dblrndC;
            this.PH += dblrndD;
            this.NF += dblrndD;
            this.EF += dblrndD;
        }
        public void Decrypt(double pwd)
        {
            // Same seed and draw order as Encrypt.
            LcgRandom.Seed = pwd + 8.0;
            double dblrndA = LcgRandom.NextInt(100);
            double dblrndB = LcgRandom.NextInt(100);
            double dblrndC = LcgRandom.NextInt(100);
            double dblrndD = LcgRandom.NextInt(10000000);

            this.Lo -= dblrndA;
            this.Bo -= dblrndB;
            this.Bc -= dblrndC;
            this.B1 -= dblrndA;
            this.B2 -= dblrndB;
            this.Ko -= dblrndC;
            this.PH -= dblrndD;
            this.NF -= dblrndD;
            this.EF -= dblrndD;
        }

        /// <summary>
        /// Report text, labels padded to 60 as in QUADATIASevenPar; angles as Coord.RadianStrOut
        /// gives them.
        /// </summary>
        public string GetString()
        {
            string strParInf = "";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtCentralMeridan, 60) + Coord.RadianStrOut(3, this.Lo, false) + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtLatitude, 60) + Coord.RadianStrOut(3, this.Bo, true) + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtCentralLatitude, 60) + Coord.RadianStrOut(3, this.Bc, true) + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtLat1, 60) + Coord.RadianStrOut(3, this.B1, true) + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtLat2, 60) + Coord.RadianStrOut(3, this.B2, true) + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtK, 60) + this.Ko.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtPrjHeight, 60) + this.PH.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.txtFalseNorth, 60) + this.NF.ToString() + "\r\n";
            return (strParInf + Coord.myPadLeft(Resources.txtFalseEast, 60) + this.EF.ToString() + "\r\n");
        }

        /// <summary>
        /// The clone carries IsEncrypted and EncryptionPWD as well as the values.
        /// </summary>
        public QUADATIAProjPars Clone()
        {
            return (QUADATIAProjPars)this.MemberwiseClone();
        }

        /// <summary>
        /// Exact comparison of the values; the encryption fields are not compared.
        /// </summary>
        public static bool operator ==(QUADATIAProjPars par1, QUADATIAProjPars par2)
        {
            return par1.Lo == par2.Lo && par1.Bo == par2.Bo && par1.Bc == par2.Bc && par1.B1 == par2.B1 && par1.B2 == par2.B2 && par1.Ko == par2.Ko
                && par1.PH == par2.PH && par1.NF == par2.NF && par1.EF == par2.EF && par1.Add == par2.Add && par1.bAdd == par2.bAdd && par1.North == par2.North && par1.Eath == par2.Eath;
        }

        public static bool operator !=(QUADATIAProjPars par1, QUADATIAProjPars par2)
        {
            return !(par1 == par2);
        }
    }

    /// <summary>
    /// Four-parameter plane transformation: shifts in metres, rotation T in radians, scale factor
    /// K (not ppm).
    /// </summary>
    public struct QUADATIAFourPar
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        public double DX;
        public double DY;
        public double T;
        public double K;

        /// <summary>
        /// Writes or reads four lines: DX, DY, T, K.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.DX.ToString());
                    sw.WriteLine(this.DY.ToString());
                    sw.WriteLine(this.T.ToString());
                    sw.WriteLine(this.K.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                this.DX = double.Parse(rw.ReadLine());
                this.DY = double.Parse(rw.ReadLine());
                this.T = double.Parse(rw.ReadLine());
                this.K = double.Parse(rw.ReadLine());
            }
        }

        public void Encrypt(double pwd)
        {
            // Seed offset 9, used by no other set; additions only, undone by Decrypt.
            LcgRandom.Seed = pwd + 9.0;
            double dblrndDX = LcgRandom.NextInt(10000000);
            double dblrndDY = LcgRandom.NextInt(10000000);
            double dblrndT = LcgRandom.NextInt(100);
            double dblrndK = LcgRandom.NextInt(100);

            this.DX += dblrndDX;
            this.DY += dblrndDY;
            this.T += dblrndT;
            this.K += dblrndK;
        }
        public void Decrypt(double pwd)
        {
            // Same seed and draw order as Encrypt.
            LcgRandom.Seed = pwd + 9.0;
            double dblrndDX = LcgRandom.NextInt(10000000);
            double dblrndDY = LcgRandom.NextInt(10000000);
            double dblrndT = LcgRandom.NextInt(100);
            double dblrndK = LcgRandom.NextInt(100);

            this.DX -= dblrndDX;
            this.DY -= dblrndDY;
            this.T -= dblrndT;
            this.K -= dblrndK;
        }

        public QUADATIAFourPar Clone()
        {
            return this;
        }

        public static bool operator ==(QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            return par1.DX == par2.DX && par1.DY == par2.DY && par1.T == par2.T && par1.K == par2.K;
        }

        public static bool operator !=(QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            return !(par1 == par2);
        }
    }

    /// <summary>
    /// TGO plane correction: four parameters about the point (X0, Y0). No encryption fields.
    /// </summary>
    public struct ZHDTGOFourPar
    {
        public double DX;
        public double DY;
        public double T;
        public double K;
        public double X0;
        public double Y0;

        /// <summary>
        /// Writes or reads six lines: DX, DY, T, K, X0, Y0.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.DX.ToString());
                    sw.WriteLine(this.DY.ToString());
                    sw.WriteLine(this.T.ToString());
                    sw.WriteLine(this.K.ToString());
                    sw.WriteLine(this.X0.ToString());
                    sw.WriteLine(this.Y0.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                this.DX = double.Parse(rw.ReadLine());
                this.DY = double.Parse(rw.ReadLine());
                this.T = double.Parse(rw.ReadLine());
                this.K = double.Parse(rw.ReadLine());
                this.X0 = double.Parse(rw.ReadLine());
                this.Y0 = double.Parse(rw.ReadLine());
            }
        }

        public ZHDTGOFourPar Clone()
        {
            return this;
        }

        public static bool operator ==(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            return par1.DX == par2.DX && par1.DY == par2.DY && par1.T == par2.T && par1.K == par2.K && par1.X0 == par2.X0 && par1.Y0 == par2.Y0;
        }

        public static bool operator !=(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            return !(par1 == par2);
        }
    }

    /// <summary>
    /// Free-network plane transformation (see Coord.Free_xtox). No encryption fields.
    /// </summary>
    public struct QUADATIAFreeFourPar
    {
        public double DX;
        public double DY;
        public double T;
        public double K;
        public double X0;
        public double Y0;

        /// <summary>
        /// Writes or reads six lines: DX, DY, T, K, X0, Y0.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.DX.ToString());
                    sw.WriteLine(this.DY.ToString());
                    sw.WriteLine(this.T.ToString());
                    sw.WriteLine(this.K.ToString());
                    sw.WriteLine(this.X0.ToString());
                    sw.WriteLine(this.Y0.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                this.DX = double.Parse(rw.ReadLine());
                this.DY = double.Parse(rw.ReadLine());
                this.T = double.Parse(rw.ReadLine());
                this.K = double.Parse(rw.ReadLine());
                this.X0 = double.Parse(rw.ReadLine());
                this.Y0 = double.Parse(rw.ReadLine());
            }
        }

        public QUADATIAFreeFourPar Clone()
        {
            return this;
        }

        public static bool operator ==(QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            return par1.DX == par2.DX && par1.DY == par2.DY && par1.T == par2.T && par1.K == par2.K && par1.X0 == par2.X0 && par1.Y0 == par2.Y0;
        }

        public static bool operator !=(QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            return !(par1 == par2);
        }
    }

    /// <summary>
    /// One common point for the plane fits: source SX, SY and destination DX, DY.
    /// </summary>
    public struct QUADATIACalusFour
    {
        public double SX;
        public double SY;
        public double DX;
        public double DY;
    }

    /// <summary>
    /// One common point for the height fits: plane X, Y and the two heights Z and H.
    /// </summary>
    public struct QUADATIACalusH
    {
        public double X;
        public double Y;
        public double Z;
        public double H;
    }

    /// <summary>
    /// One common point for the datum fits: geodetic B, L (radians), H and local plane x, y, h.
    /// </summary>
    public struct QUADATIACalusSeven
    {
        public double B;
        public double L;
        public double H;
        public double x;
        public double y;
        public double h;
    }

    /// <summary>
    /// One axis of ParaPolyFit.
    /// </summary>
    public struct ParaPolyFitOne
    {
        public double OriRso;
        public double OriCsni;
        public double R;
        public double A1;
        public double A2;
        public double A3;
        public double A4;
        public double A5;
    }

    /// <summary>
    /// One axis of ParaPolyRegression.
    /// </summary>
    public struct ParaPolyRegressionOne
    {
        public double A00;
        public double A01;
        public double A10;
        public double A11;
    }

    /// <summary>
    /// How a projection height changes the ellipsoid; written into the .dam by name.
    /// </summary>
    public enum ExpandMethod
    {
        unknow,
        expand,
        translation,
        morph
    }

    /// <summary>
    /// Height model numbers of QUADATIADatumPar.HeightModel.
    /// </summary>
    public enum HeightEnum
    {
        None,
        Simple,
        EightPar,
        GridFix,
        MultiQuadraticSurface
    }

    /// <summary>
    /// Grid file models of ZHDBINHead.Model.
    /// </summary>
    public enum DataModelEnmu
    {
        ZGF = 1,
        GGF,
        BIN,
        GRD
    }

    /// <summary>
    /// Projections of a controller coordinate-system file, numbered as Coord.ProjectionEnum.
    /// Mollweide has no counterpart there.
    /// </summary>
    public enum EnumPM
    {
        BLHPROJ_PM_WORLDLL = (int)Coord.ProjectionEnum.Mecator,
        BLHPROJ_PM_WORLDUTM = (int)Coord.ProjectionEnum.UTM,
        BLHPROJ_PM_GANSS = (int)Coord.ProjectionEnum.Guass_Userdefine,
        BLHPROJ_PM_GANSSLL = (int)Coord.ProjectionEnum.Guass_Userdefine,
        BLHPROJ_PM_PTG = (int)Coord.ProjectionEnum.Oblique_Stereo,
        BLHPROJ_PM_MOLLWEIDE = (int)Coord.ProjectionEnum.CassiniSoldner + 1
    }

    /// <summary>
    /// Datum transformations of a controller file, numbered as Coord.ConvertEnum.
    /// </summary>
    public enum EnumConvertModel
    {
        BLHCONVERT_CM_4PARM = (int)Coord.ConvertEnum.Modensky,
        BLHCONVERT_CM_7PARM = (int)Coord.ConvertEnum.Bursa
    }

    /// <summary>
    /// Plane corrections of a controller file, numbered as Coord.PaneEnum.
    /// </summary>
    public enum EnumPaneModel
    {
        QUADATIA_CP_TWO_PARAMETERS_CORRECT = (int)Coord.PaneEnum.TGO
    }

    /// <summary>
    /// Height models of a controller file, numbered as HeightEnum.
    /// </summary>
    public enum EnumHeightModel
    {
        QUADATIA_HGT_IN_1PARM_PLANE = (int)HeightEnum.EightPar
    }
}
