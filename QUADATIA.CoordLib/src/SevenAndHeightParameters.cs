/*
 * Defines value-type parameter sets for coordinate transformations: a seven-value set of
 * translations, rotations and scale, a height-fit set with coefficients and an origin, a pair of
 * polynomial fit halves, two sets of height, scale and position values, and a plain 3D point. The
 * parameter structs share one pattern: DataTextOut saves or loads the fields one per line through
 * a single method, GetString builds a CRLF-separated summary, Clone copies the fields, and == / !=
 * compare the fields exactly. Three structs also carry IsEncrypted and EncryptionPWD and have
 * Encrypt/Decrypt methods. Each of these reseeds the shared LcgRandom with the password plus a
 * per-type constant and draws a fixed sequence of values. That is why a Decrypt call reproduces
 * Encrypt's draws only when it gets the same password. Write order and read order in each
 * DataTextOut must match, because lines are matched to fields by position alone.
 */
namespace QUADATIA.CoordLib
{
    using QUADATIA.CoordLib.Properties;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Holds a height, two scale values and a latitude/longitude pair, with a text view of each
    /// angle. Because this is a struct, plain assignment already copies all five fields, the same
    /// as Clone does.
    /// </summary>
    public struct QUADATIAFreeHFixPar
    {
        private double height;
        private double scaleB;
        private double scaleL;
        private double latitude;
        private double longitude;

        /// <summary>
        /// Serves both save and load: with bStore true it writes through sw and ignores rw, and
        /// with bStore false it reads through rw and ignores sw. When nVersion is below 1, nothing
        /// is written or read. The order Height, ScaleB, ScaleL, Latitude, Longitude must be the
        /// same in both branches, since nothing in the file names a field.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    // Parameterless ToString formats with the current culture, which is also the
                    // culture double.Parse uses on load, so the decimal separator written here is
                    // the one the read branch expects under the same settings.
                    sw.WriteLine(this.Height.ToString());
                    sw.WriteLine(this.ScaleB.ToString());
                    sw.WriteLine(this.ScaleL.ToString());
                    sw.WriteLine(this.Latitude.ToString());
                    sw.WriteLine(this.Longitude.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                // Each ReadLine consumes one line. At end of stream it returns null and
                // double.Parse throws, and any fields assigned before that point keep their new
                // values. The method mutates this, so it must be called on a variable; calling it
                // on a copy returned by a property or indexer loses the loaded values.
                string s = rw.ReadLine();
                this.Height = double.Parse(s);
                s = rw.ReadLine();
                this.ScaleB = double.Parse(s);
                s = rw.ReadLine();
                this.ScaleL = double.Parse(s);
                s = rw.ReadLine();
                this.Latitude = double.Parse(s);
                s = rw.ReadLine();
                this.Longitude = double.Parse(s);
            }
        }

        /// <summary>
        /// Builds one "label:value" line per field, each ending in CRLF. Latitude and longitude
        /// appear as the raw stored numbers, not through LatitudeText or LongitudeText.
        /// </summary>
        public string GetString()
        {
            string strParInf = "";
            strParInf = strParInf + "H0:" + this.Height.ToString() + "\r\n";
            strParInf = strParInf + "Kb:" + this.ScaleB.ToString() + "\r\n";
            strParInf = strParInf + "Kl:" + this.ScaleL.ToString() + "\r\n";
            // The latitude and longitude labels come from resource strings, unlike the literal
            // labels above.
            strParInf = strParInf + Resources.puVWk12iN() + this.Latitude.ToString() + "\r\n";
            return (strParInf + Resources.wSt8jhmQL() + this.Longitude.ToString() + "\r\n");
        }

        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        public double ScaleB
        {
            get
            {
                return this.scaleB;
            }
            set
            {
                this.scaleB = value;
            }
        }

        public double ScaleL
        {
            get
            {
                return this.scaleL;
            }
            set
            {
                this.scaleL = value;
            }
        }

        public double Latitude
        {
            get
            {
                return this.latitude;
            }
            set
            {
                this.latitude = value;
            }
        }

        /// <summary>
        /// A text view of the same latitude field: the getter formats it through Coord.RadianStrOut
        /// and the setter parses it through Coord.GetRadian, both with 3 and true. After setting
        /// text here, Latitude returns the parsed number. LongitudeText differs only in passing
        /// false.
        /// </summary>
        public string LatitudeText
        {
            get
            {
                return Coord.RadianStrOut(3, this.latitude, true);
            }
            set
            {
                this.latitude = Coord.GetRadian(3, value, true);
            }
        }

        public double Longitude
        {
            get
            {
                return this.longitude;
            }
            set
            {
                this.longitude = value;
            }
        }

        /// <summary>
        /// Same round trip as LatitudeText, but for the longitude field and with the flag argument
        /// false.
        /// </summary>
        public string LongitudeText
        {
            get
            {
                return Coord.RadianStrOut(3, this.longitude, false);
            }
            set
            {
                this.longitude = Coord.GetRadian(3, value, false);
            }
        }

        /// <summary>
        /// Copies all five fields into a new instance; the result compares equal to this under ==.
        /// </summary>
        public QUADATIAFreeHFixPar Clone()
        {
            return new QUADATIAFreeHFixPar { latitude = this.latitude, longitude = this.longitude, scaleB = this.scaleB, scaleL = this.scaleL, height = this.height };
        }

        /// <summary>
        /// Compares all five fields with exact double equality, so values that differ only in the
        /// last bit count as different. A NaN in any field makes the result false, even when an
        /// instance is compared with itself.
        /// </summary>
        public static bool operator ==(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            if ((par1.latitude == par2.latitude) && (par1.longitude == par2.longitude) && (par1.scaleB == par2.scaleB) && (par1.scaleL == par2.scaleL) && (par1.height == par2.height))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each term is the negation of the matching term in ==, and for doubles != is exactly the
        /// negation of ==, so this returns !(par1 == par2). When a field is added, both lists must
        /// stay in step.
        /// </summary>
        public static bool operator !=(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            if ((par1.latitude != par2.latitude) || (par1.longitude != par2.longitude) || (par1.scaleB != par2.scaleB) || (par1.scaleL != par2.scaleL) || !(par1.height == par2.height))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Seven transform values: three translations, three rotations and a scale. The rotations are
    /// held in radians, while the file and the display show them in arc-seconds through the
    /// *Seconds properties. Also carries an encryption flag and a password value that == ignores.
    /// </summary>
    public struct QUADATIASevenPar
    {
        /// <summary>
        /// No shown method other than Clone reads or writes this flag; Encrypt, Decrypt,
        /// DataTextOut and == leave it alone. Callers must keep it in step with whether Encrypt has
        /// been applied.
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// Copied only by Clone. Encrypt and Decrypt take the password as an argument and do not
        /// store it here.
        /// </summary>
        public double EncryptionPWD;
        private double translationX;
        private double translationY;
        private double translationZ;
        private double rotationX;
        private double rotationY;
        private double rotationZ;
        private double scale;

        /// <summary>
        /// Same save/load contract as the other DataTextOut methods, with seven lines per record at
        /// nVersion 1 or higher. The rotations pass through the *Seconds properties, so the file
        /// holds arc-seconds and loading converts them back to radians.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.TranslationX.ToString());
                    sw.WriteLine(this.TranslationY.ToString());
                    sw.WriteLine(this.TranslationZ.ToString());
                    // For example, a stored rotation of 1e-5 rad is written as about 2.0626
                    // (arc-seconds).
                    sw.WriteLine(this.RotationXSeconds.ToString());
                    sw.WriteLine(this.RotationYSeconds.ToString());
                    sw.WriteLine(this.RotationZSeconds.ToString());
                    sw.WriteLine(this.Scale.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                string s = rw.ReadLine();
                this.TranslationX = double.Parse(s);
                s = rw.ReadLine();
                this.TranslationY = double.Parse(s);
                s = rw.ReadLine();
                this.TranslationZ = double.Parse(s);
                s = rw.ReadLine();
                // Assigning through RotationXSeconds divides by 648000 and multiplies by pi, so
                // the radian field receives the converted value rather than the raw file number.
                this.RotationXSeconds = double.Parse(s);
                s = rw.ReadLine();
                this.RotationYSeconds = double.Parse(s);
                s = rw.ReadLine();
                this.RotationZSeconds = double.Parse(s);
                s = rw.ReadLine();
                this.Scale = double.Parse(s);
            }
        }

        /// <summary>
        /// Passes each resource label through Coord.myPadLeft with width 60 before appending the
        /// value. Rotations are shown in arc-seconds, the same unit the file uses.
        /// </summary>
        public string GetString()
        {
            string strParInf = "";
            strParInf = strParInf + Coord.myPadLeft(Resources.G1rZuhTpI(), 60) + this.TranslationX.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.ItJogV1FY(), 60) + this.TranslationY.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.VeNsOVwKj(), 60) + this.TranslationZ.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.I1ppby65m(), 60) + this.RotationXSeconds.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.dFtSofHW5(), 60) + this.RotationYSeconds.ToString() + "\r\n";
            strParInf = strParInf + Coord.myPadLeft(Resources.NvvXHMl4M(), 60) + this.RotationZSeconds.ToString() + "\r\n";
            return (strParInf + Coord.myPadLeft(Resources.DLkiMvsdr(), 60) + this.Scale.ToString() + "\r\n");
        }

        /// <summary>
        /// Reseeds the shared LcgRandom with pwd + 7, then draws seven values in a fixed order:
        /// three translation offsets from NextInt(10000000), then four divisors from NextInt(100).
        /// The translations are shifted and the rotations and scale are divided. Decrypt must make
        /// the same draws in the same order to undo this, so any change to the count or order of
        /// draws here needs the same change there. The method changes neither IsEncrypted nor
        /// EncryptionPWD.
        /// </summary>
        public void Encrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 7.0;
            double dblrndDX = LcgRandom.NextInt(10000000);
            double dblrndDY = LcgRandom.NextInt(10000000);
            double dblrndDZ = LcgRandom.NextInt(10000000);
            // Math.Max(1, …) turns a draw of 0 into 1, so the divisors below are never zero; a
            // divisor of 1 leaves that value unchanged.
            double dblrndWX = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndWY = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndWZ = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndK = System.Math.Max(1, LcgRandom.NextInt(100));

            this.TranslationX += dblrndDX;
            this.TranslationY += dblrndDY;
            this.TranslationZ += dblrndDZ;
            // This divides the radian fields directly, not the arc-second views; since the
            // conversion is linear, the result is the same either way.
            this.RotationX /= dblrndWX;
            this.RotationY /= dblrndWY;
            this.RotationZ /= dblrndWZ;
            this.Scale /= dblrndK;
        }
        /// <summary>
        /// Reseeds with the same pwd + 7, so the draw sequence matches Encrypt's. It then subtracts
        /// the offsets and multiplies by the divisors, reversing each step. A wrong password, or a
        /// second call, silently produces other values, and IsEncrypted is not checked.
        /// </summary>
        public void Decrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 7.0;
            double dblrndDX = LcgRandom.NextInt(10000000);
            double dblrndDY = LcgRandom.NextInt(10000000);
            double dblrndDZ = LcgRandom.NextInt(10000000);
            double dblrndWX = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndWY = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndWZ = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndK = System.Math.Max(1, LcgRandom.NextInt(100));

            this.TranslationX -= dblrndDX;
            this.TranslationY -= dblrndDY;
            this.TranslationZ -= dblrndDZ;
            this.RotationX *= dblrndWX;
            this.RotationY *= dblrndWY;
            this.RotationZ *= dblrndWZ;
            this.Scale *= dblrndK;
        }
        
        /// <summary>
        /// Negates all seven transform fields, scale included. IsEncrypted and EncryptionPWD are
        /// not copied and start at their defaults in the result.
        /// </summary>
        public static QUADATIASevenPar operator -(QUADATIASevenPar par)
        {
            return new QUADATIASevenPar { translationX = -par.translationX, translationY = -par.translationY, translationZ = -par.translationZ, rotationX = -par.rotationX, rotationY = -par.rotationY, rotationZ = -par.rotationZ, scale = -par.scale };
        }

        public double TranslationX
        {
            get
            {
                return this.translationX;
            }
            set
            {
                this.translationX = value;
            }
        }

        public double TranslationY
        {
            get
            {
                return this.translationY;
            }
            set
            {
                this.translationY = value;
            }
        }

        public double TranslationZ
        {
            get
            {
                return this.translationZ;
            }
            set
            {
                this.translationZ = value;
            }
        }

        public double RotationX
        {
            get
            {
                return this.rotationX;
            }
            set
            {
                this.rotationX = value;
            }
        }

        /// <summary>
        /// Converts radians to arc-seconds by multiplying by 180·3600/pi. The setter divides by
        /// 648000, which equals 180·3600, so the two are inverses. Example: setting 1 gives
        /// pi/648000 ≈ 4.848e-6 rad.
        /// </summary>
        public double RotationXSeconds
        {
            get
            {
                return ((((this.rotationX * 180.0) * 3600.0) / 3.1415926535897931));
            }
            set
            {
                this.rotationX = ((value * 3.1415926535897931) / 648000.0);
            }
        }

        public double RotationY
        {
            get
            {
                return this.rotationY;
            }
            set
            {
                this.rotationY = value;
            }
        }

        /// <summary>
        /// Same radian/arc-second conversion as RotationXSeconds, applied to the Y rotation.
        /// </summary>
        public double RotationYSeconds
        {
            get
            {
                return ((((this.rotationY * 180.0) * 3600.0) / 3.1415926535897931));
            }
            set
            {
                this.rotationY = ((value * 3.1415926535897931) / 648000.0);
            }
        }

        public double RotationZ
        {
            get
            {
                return this.rotationZ;
            }
            set
            {
                this.rotationZ = value;
            }
        }

        /// <summary>
        /// Same radian/arc-second conversion as RotationXSeconds, applied to the Z rotation.
        /// </summary>
        public double RotationZSeconds
        {
            get
            {
                return ((((this.rotationZ * 180.0) * 3600.0) / 3.1415926535897931));
            }
            set
            {
                this.rotationZ = ((value * 3.1415926535897931) / 648000.0);
            }
        }

        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        // Short names used by DatumReader and ctl7ParaEditor: DX/DY/DZ = TranslationX/Y/Z (m),
        // sWX/sWY/sWZ = RotationX/Y/ZSeconds, K = Scale (ppm).
        public double DX { get { return this.TranslationX; } set { this.TranslationX = value; } }
        public double DY { get { return this.TranslationY; } set { this.TranslationY = value; } }
        public double DZ { get { return this.TranslationZ; } set { this.TranslationZ = value; } }
        public double sWX { get { return this.RotationXSeconds; } set { this.RotationXSeconds = value; } }
        public double sWY { get { return this.RotationYSeconds; } set { this.RotationYSeconds = value; } }
        public double sWZ { get { return this.RotationZSeconds; } set { this.RotationZSeconds = value; } }
        public double K { get { return this.Scale; } set { this.Scale = value; } }

        /// <summary>
        /// Compares the seven stored transform values exactly, with rotations in radians.
        /// IsEncrypted and EncryptionPWD are ignored, so two sets with equal values but different
        /// flags still compare equal.
        /// </summary>
        public static bool operator ==(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            if ((par1.translationX == par2.translationX) && (par1.translationY == par2.translationY) && (par1.translationZ == par2.translationZ) && (par1.scale == par2.scale) && (par1.rotationX == par2.rotationX) && (par1.rotationY == par2.rotationY) && (par1.rotationZ == par2.rotationZ))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the unary minus, this also copies the encryption flag and the password value.
        /// </summary>
        public QUADATIASevenPar Clone()
        {
            return new QUADATIASevenPar { translationX = this.translationX, translationY = this.translationY, translationZ = this.translationZ, scale = this.scale, rotationX = this.rotationX, rotationY = this.rotationY, rotationZ = this.rotationZ ,EncryptionPWD = this.EncryptionPWD ,IsEncrypted = this.IsEncrypted};
        }

        /// <summary>
        /// Returns exactly !(par1 == par2), field by field, in the same field order as ==.
        /// </summary>
        public static bool operator !=(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            if ((par1.translationX != par2.translationX) || (par1.translationY != par2.translationY) || (par1.translationZ != par2.translationZ) || (par1.scale != par2.scale) || (par1.rotationX != par2.rotationX) || (par1.rotationY != par2.rotationY) || !(par1.rotationZ == par2.rotationZ))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A plain X/Y/Z holder with no behaviour beyond get/set; a default instance is (0, 0, 0).
    /// </summary>
    public struct SpatialPoint
    {
        private double x;
        private double y;
        private double z;
        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }
        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }
        public double Z
        {
            get
            {
                return this.z;
            }
            set
            {
                this.z = value;
            }
        }
    }

    /// <summary>
    /// Six coefficients (Offset and Factor1 to Factor5) and an origin (OriginX, OriginY), plus the
    /// same encryption flag and password fields as QUADATIASevenPar.
    /// </summary>
    public struct ZHDHFixPar
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        private double offset;
        private double factor1;
        private double factor2;
        private double factor3;
        private double factor4;
        private double factor5;
        private double originX;
        private double originY;

        /// <summary>
        /// The line count depends on the version. At nVersion 11 or higher, the two origin lines
        /// are written first, followed by the six coefficient lines for nVersion 1 or higher. For
        /// example, nVersion 11 gives 8 lines and nVersion 5 gives 6. Loading a version 1 to 10
        /// record leaves OriginX and OriginY at whatever they held before.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 11)
                {
                    sw.WriteLine(this.OriginX.ToString());
                    sw.WriteLine(this.OriginY.ToString());
                }
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.Offset.ToString());
                    sw.WriteLine(this.Factor1.ToString());
                    sw.WriteLine(this.Factor2.ToString());
                    sw.WriteLine(this.Factor3.ToString());
                    sw.WriteLine(this.Factor4.ToString());
                    sw.WriteLine(this.Factor5.ToString());
                }
            }
            else
            {
                // The origin test must come before the coefficient test so that the first two
                // lines of a version 11+ record go to the origin, matching the write branch.
                if (nVersion >= 11)
                {
                    string s = rw.ReadLine();
                    this.OriginX = double.Parse(s);
                    s = rw.ReadLine();
                    this.OriginY = double.Parse(s);
                }
                if (nVersion >= 1)
                {
                    string s = rw.ReadLine();
                    this.Offset = double.Parse(s);
                    s = rw.ReadLine();
                    this.Factor1 = double.Parse(s);
                    s = rw.ReadLine();
                    this.Factor2 = double.Parse(s);
                    s = rw.ReadLine();
                    this.Factor3 = double.Parse(s);
                    s = rw.ReadLine();
                    this.Factor4 = double.Parse(s);
                    s = rw.ReadLine();
                    this.Factor5 = double.Parse(s);
                }
            }
        }

        /// <summary>
        /// Seeds with pwd + 6, a different constant from QUADATIASevenPar (+7) and ParaPolyFit
        /// (+11), so one password gives each type its own sequence. It shifts Offset by the first
        /// draw and divides the five factors by clamped draws of at least 1. OriginX and OriginY
        /// are not touched.
        /// </summary>
        public void Encrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 6.0;
            double dblrndA = LcgRandom.NextInt(10000000);
            double dblrndB = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndC = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndD = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndE = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndF = System.Math.Max(1, LcgRandom.NextInt(100));

            this.Offset += dblrndA;
            this.Factor1 /= dblrndB;
            this.Factor2 /= dblrndC;
            this.Factor3 /= dblrndD;
            this.Factor4 /= dblrndE;
            this.Factor5 /= dblrndF;
        }
        /// <summary>
        /// Reseeds with pwd + 6 and repeats Encrypt's six draws in order, then subtracts the offset
        /// and multiplies the factors back. It gives the original values only with the password
        /// Encrypt used.
        /// </summary>
        public void Decrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 6.0;
            double dblrndA = LcgRandom.NextInt(10000000);
            double dblrndB = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndC = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndD = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndE = System.Math.Max(1, LcgRandom.NextInt(100));
            double dblrndF = System.Math.Max(1, LcgRandom.NextInt(100));

            this.Offset -= dblrndA;
            this.Factor1 *= dblrndB;
            this.Factor2 *= dblrndC;
            this.Factor3 *= dblrndD;
            this.Factor4 *= dblrndE;
            this.Factor5 *= dblrndF;
        }
        /// <summary>
        /// Labels A to F map to Offset and Factor1 to Factor5, and the origin is printed last as
        /// X0/Y0. This is a different order from the file, which puts the origin first.
        /// </summary>
        public string GetString()
        {
            string strParInf = "";
            strParInf = strParInf + "A:" + this.Offset.ToString() + "\r\n";
            strParInf = strParInf + "B:" + this.Factor1.ToString() + "\r\n";
            strParInf = strParInf + "C:" + this.Factor2.ToString() + "\r\n";
            strParInf = strParInf + "D:" + this.Factor3.ToString() + "\r\n";
            strParInf = strParInf + "E:" + this.Factor4.ToString() + "\r\n";
            strParInf = strParInf + "F:" + this.Factor5.ToString() + "\r\n";
            strParInf = strParInf + "X0:" + this.OriginX.ToString() + "\r\n";
            return (strParInf + "Y0:" + this.OriginY.ToString() + "\r\n");
        }

        public double Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }

        public double Factor1
        {
            get
            {
                return this.factor1;
            }
            set
            {
                this.factor1 = value;
            }
        }

        public double Factor2
        {
            get
            {
                return this.factor2;
            }
            set
            {
                this.factor2 = value;
            }
        }

        public double Factor3
        {
            get
            {
                return this.factor3;
            }
            set
            {
                this.factor3 = value;
            }
        }

        public double Factor4
        {
            get
            {
                return this.factor4;
            }
            set
            {
                this.factor4 = value;
            }
        }

        public double Factor5
        {
            get
            {
                return this.factor5;
            }
            set
            {
                this.factor5 = value;
            }
        }

        public double OriginX
        {
            get
            {
                return this.originX;
            }
            set
            {
                this.originX = value;
            }
        }

        public double OriginY
        {
            get
            {
                return this.originY;
            }
            set
            {
                this.originY = value;
            }
        }

        /// <summary>
        /// Copies all eight numeric fields plus the encryption flag and password value.
        /// </summary>
        public ZHDHFixPar Clone()
        {
            return new ZHDHFixPar { offset = this.offset, factor1 = this.factor1, factor2 = this.factor2, factor3 = this.factor3, factor4 = this.factor4, factor5 = this.factor5, originX = this.originX, originY = this.originY ,EncryptionPWD = this.EncryptionPWD ,IsEncrypted = this.IsEncrypted};
        }

        /// <summary>
        /// Compares the eight numeric fields exactly and ignores the encryption fields.
        /// </summary>
        public static bool operator ==(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            if ((par1.offset == par2.offset) && (par1.factor1 == par2.factor1) && (par1.factor2 == par2.factor2) && (par1.factor3 == par2.factor3) && (par1.factor4 == par2.factor4) && (par1.factor5 == par2.factor5) && (par1.originX == par2.originX) && (par1.originY == par2.originY))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns exactly !(par1 == par2); keep its field list in step with ==.
        /// </summary>
        public static bool operator !=(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            if ((par1.offset != par2.offset) || (par1.factor1 != par2.factor1) || (par1.factor2 != par2.factor2) || (par1.factor3 != par2.factor3) || (par1.factor4 != par2.factor4) || (par1.factor5 != par2.factor5) || (par1.originX != par2.originX) || !(par1.originY == par2.originY))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A height, two scale values and a northing/easting pair. It has no encryption fields.
    /// </summary>
    public struct TgoHorizontalFixPar
    {
        private double easting;
        private double height;
        private double scaleB;
        private double scaleL;
        private double northing;

        /// <summary>
        /// The file order is Height, ScaleB, ScaleL, Northing, Easting. This differs from both the
        /// declaration order and the GetString order, and both branches must keep it so that
        /// existing records load correctly. Nothing is read or written below nVersion 1.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.Height.ToString());
                    sw.WriteLine(this.ScaleB.ToString());
                    sw.WriteLine(this.ScaleL.ToString());
                    sw.WriteLine(this.Northing.ToString());
                    sw.WriteLine(this.Easting.ToString());
                }
            }
            else if (nVersion >= 1)
            {
                string s = rw.ReadLine();
                this.Height = double.Parse(s);
                s = rw.ReadLine();
                this.ScaleB = double.Parse(s);
                s = rw.ReadLine();
                this.ScaleL = double.Parse(s);
                s = rw.ReadLine();
                this.Northing = double.Parse(s);
                s = rw.ReadLine();
                this.Easting = double.Parse(s);
            }
        }

        public double Easting
        {
            get
            {
                return this.easting;
            }
            set
            {
                this.easting = value;
            }
        }
        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        public double ScaleB
        {
            get
            {
                return this.scaleB;
            }
            set
            {
                this.scaleB = value;
            }
        }

        public double ScaleL
        {
            get
            {
                return this.scaleL;
            }
            set
            {
                this.scaleL = value;
            }
        }

        public double Northing
        {
            get
            {
                return this.northing;
            }
            set
            {
                this.northing = value;
            }
        }

        public TgoHorizontalFixPar Clone()
        {
            return new TgoHorizontalFixPar { easting = this.easting, height = this.height, scaleB = this.scaleB, scaleL = this.scaleL, northing = this.northing };
        }

        /// <summary>
        /// Reads the fields directly and prints them in label order E0, H0, Kb, Kl, N0, not in file
        /// order.
        /// </summary>
        public string GetString()
        {
            string strParInf = "";
            strParInf = strParInf + "E0:" + this.easting.ToString() + "\r\n";
            strParInf = strParInf + "H0:" + this.height.ToString() + "\r\n";
            strParInf = strParInf + "Kb:" + this.scaleB.ToString() + "\r\n";
            strParInf = strParInf + "Kl:" + this.scaleL.ToString() + "\r\n";
            return (strParInf + "N0:" + this.northing.ToString() + "\r\n");
        }

        /// <summary>
        /// Compares all five fields exactly.
        /// </summary>
        public static bool operator ==(TgoHorizontalFixPar par1, TgoHorizontalFixPar par2)
        {
            if ((par1.easting == par2.easting) && (par1.height == par2.height) && (par1.scaleB == par2.scaleB) && (par1.scaleL == par2.scaleL) && (par1.northing == par2.northing))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns exactly !(par1 == par2), field by field.
        /// </summary>
        public static bool operator !=(TgoHorizontalFixPar par1, TgoHorizontalFixPar par2)
        {
            if ((par1.easting != par2.easting) || (par1.height != par2.height) || (par1.scaleB != par2.scaleB) || (par1.scaleL != par2.scaleL) || !(par1.northing == par2.northing))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Two fit halves, NorthFit and EastFit, each with the eight values OriRso, OriCsni, R and A1
    /// to A5, plus the encryption flag and password fields.
    /// </summary>
    public struct ParaPolyFit
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        public ParaPolyFitOne NorthFit;
        public ParaPolyFitOne EastFit;
        /// <summary>
        /// Takes no version argument, so every record is exactly 16 lines: the north half then the
        /// east half, each as OriRso, OriCsni, R, A1 to A5. Changing the count changes the file
        /// format with nothing in the record to detect it.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, bool bStore)
        {
            if (bStore)
            {
                sw.WriteLine(this.NorthFit.OriRso.ToString());
                sw.WriteLine(this.NorthFit.OriCsni.ToString());
                sw.WriteLine(this.NorthFit.R.ToString());
                sw.WriteLine(this.NorthFit.A1.ToString());
                sw.WriteLine(this.NorthFit.A2.ToString());
                sw.WriteLine(this.NorthFit.A3.ToString());
                sw.WriteLine(this.NorthFit.A4.ToString());
                sw.WriteLine(this.NorthFit.A5.ToString());

                sw.WriteLine(this.EastFit.OriRso.ToString());
                sw.WriteLine(this.EastFit.OriCsni.ToString());
                sw.WriteLine(this.EastFit.R.ToString());
                sw.WriteLine(this.EastFit.A1.ToString());
                sw.WriteLine(this.EastFit.A2.ToString());
                sw.WriteLine(this.EastFit.A3.ToString());
                sw.WriteLine(this.EastFit.A4.ToString());
                sw.WriteLine(this.EastFit.A5.ToString());
            }
            else
            {
                // Reads the 16 lines in the same order as the write branch. A short file makes
                // double.Parse throw partway, leaving the earlier fields already assigned.
                string sz;
                sz = rw.ReadLine();
                this.NorthFit.OriRso = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.OriCsni = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.R = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.A1 = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.A2 = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.A3 = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.A4 = double.Parse(sz);
                sz = rw.ReadLine();
                this.NorthFit.A5 = double.Parse(sz);

                sz = rw.ReadLine();
                this.EastFit.OriRso = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.OriCsni = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.R = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.A1 = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.A2 = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.A3 = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.A4 = double.Parse(sz);
                sz = rw.ReadLine();
                this.EastFit.A5 = double.Parse(sz);
            }
        }
        /// <summary>
        /// Seeds with pwd + 11 and draws eight offsets from NextInt(100), then adds them. No
        /// Math.Max clamp is needed because adding zero is harmless. The same eight offsets go to
        /// both halves, so the matching north and east fields shift equally; if the first draw were
        /// 42, both NorthFit.OriRso and EastFit.OriRso would rise by 42.
        /// </summary>
        public void Encrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 11.0;
            double dblrndN0 = LcgRandom.NextInt(100);
            double dblrndN1 = LcgRandom.NextInt(100);
            double dblrndN2 = LcgRandom.NextInt(100);
            double dblrndN3 = LcgRandom.NextInt(100);
            double dblrndN4 = LcgRandom.NextInt(100);
            double dblrndN5 = LcgRandom.NextInt(100);
            double dblrndN6 = LcgRandom.NextInt(100);
            double dblrndN7 = LcgRandom.NextInt(100);

            this.NorthFit.OriRso += dblrndN0;
            this.NorthFit.OriCsni += dblrndN1;
            this.NorthFit.R += dblrndN2;
            this.NorthFit.A1 += dblrndN3;
            this.NorthFit.A2 += dblrndN4;
            this.NorthFit.A3 += dblrndN5;
            this.NorthFit.A4 += dblrndN6;
            this.NorthFit.A5 += dblrndN7;

            this.EastFit.OriRso += dblrndN0;
            this.EastFit.OriCsni += dblrndN1;
            this.EastFit.R += dblrndN2;
            this.EastFit.A1 += dblrndN3;
            this.EastFit.A2 += dblrndN4;
            this.EastFit.A3 += dblrndN5;
            this.EastFit.A4 += dblrndN6;
            this.EastFit.A5 += dblrndN7;
        }
        /// <summary>
        /// Reseeds with pwd + 11, repeats the eight draws in the same order, and subtracts each
        /// offset from the matching field in both halves.
        /// </summary>
        public void Decrypt(double pwd)
        {
            LcgRandom.Seed = pwd + 11.0;
            double dblrndN0 = LcgRandom.NextInt(100);
            double dblrndN1 = LcgRandom.NextInt(100);
            double dblrndN2 = LcgRandom.NextInt(100);
            double dblrndN3 = LcgRandom.NextInt(100);
            double dblrndN4 = LcgRandom.NextInt(100);
            double dblrndN5 = LcgRandom.NextInt(100);
            double dblrndN6 = LcgRandom.NextInt(100);
            double dblrndN7 = LcgRandom.NextInt(100);

            this.NorthFit.OriRso -= dblrndN0;
            this.NorthFit.OriCsni -= dblrndN1;
            this.NorthFit.R -= dblrndN2;
            this.NorthFit.A1 -= dblrndN3;
            this.NorthFit.A2 -= dblrndN4;
            this.NorthFit.A3 -= dblrndN5;
            this.NorthFit.A4 -= dblrndN6;
            this.NorthFit.A5 -= dblrndN7;

            this.EastFit.OriRso -= dblrndN0;
            this.EastFit.OriCsni -= dblrndN1;
            this.EastFit.R -= dblrndN2;
            this.EastFit.A1 -= dblrndN3;
            this.EastFit.A2 -= dblrndN4;
            this.EastFit.A3 -= dblrndN5;
            this.EastFit.A4 -= dblrndN6;
            this.EastFit.A5 -= dblrndN7;
        }
        /// <summary>
        /// Copies all sixteen fit values and both encryption fields into a fresh instance, one
        /// field at a time.
        /// </summary>
        public ParaPolyFit Clone()
        {
            ParaPolyFit res;
            res = new ParaPolyFit();
            res.NorthFit.OriCsni = this.NorthFit.OriCsni;
            res.NorthFit.OriRso = this.NorthFit.OriRso;
            res.NorthFit.R = this.NorthFit.R;
            res.NorthFit.A1 = this.NorthFit.A1;
            res.NorthFit.A2 = this.NorthFit.A2;
            res.NorthFit.A3 = this.NorthFit.A3;
            res.NorthFit.A4 = this.NorthFit.A4;
            res.NorthFit.A5 = this.NorthFit.A5;

            res.EastFit.OriCsni = this.EastFit.OriCsni;
            res.EastFit.OriRso = this.EastFit.OriRso;
            res.EastFit.R = this.EastFit.R;
            res.EastFit.A1 = this.EastFit.A1;
            res.EastFit.A2 = this.EastFit.A2;
            res.EastFit.A3 = this.EastFit.A3;
            res.EastFit.A4 = this.EastFit.A4;
            res.EastFit.A5 = this.EastFit.A5;

            res.EncryptionPWD = this.EncryptionPWD;
            res.IsEncrypted = this.IsEncrypted;
            return (res);
        }
        /// <summary>
        /// Compares all sixteen fit values exactly and ignores IsEncrypted and EncryptionPWD.
        /// </summary>
        public static bool operator ==(ParaPolyFit par1, ParaPolyFit par2)
        {
            if ((par1.NorthFit.OriCsni == par2.NorthFit.OriCsni) && (par1.NorthFit.OriRso == par2.NorthFit.OriRso)
                && (par1.NorthFit.R == par2.NorthFit.R) && (par1.NorthFit.A1 == par2.NorthFit.A1)
                && (par1.NorthFit.A2 == par2.NorthFit.A2) && (par1.NorthFit.A3 == par2.NorthFit.A3)
                && (par1.NorthFit.A4 == par2.NorthFit.A4) && (par1.NorthFit.A5 == par2.NorthFit.A5)
                && (par1.EastFit.OriCsni == par2.EastFit.OriCsni)
                && (par1.EastFit.OriRso == par2.EastFit.OriRso) && (par1.EastFit.R == par2.EastFit.R)
                && (par1.EastFit.A1 == par2.EastFit.A1) && (par1.EastFit.A2 == par2.EastFit.A2)
                && (par1.EastFit.A3 == par2.EastFit.A3) && (par1.EastFit.A4 == par2.EastFit.A4)
                && (par1.EastFit.A5 == par2.EastFit.A5))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each term negates the matching term of ==, so this returns !(par1 == par2).
        /// </summary>
        public static bool operator !=(ParaPolyFit par1, ParaPolyFit par2)
        {
            if ((par1.NorthFit.OriCsni != par2.NorthFit.OriCsni) || (par1.NorthFit.OriRso != par2.NorthFit.OriRso)
                || (par1.NorthFit.R != par2.NorthFit.R) || (par1.NorthFit.A1 != par2.NorthFit.A1)
                || (par1.NorthFit.A2 != par2.NorthFit.A2) || (par1.NorthFit.A3 != par2.NorthFit.A3)
                || (par1.NorthFit.A4 != par2.NorthFit.A4) || (par1.NorthFit.A5 != par2.NorthFit.A5)
                || (par1.EastFit.OriCsni != par2.EastFit.OriCsni)
                || (par1.EastFit.OriRso != par2.EastFit.OriRso) || (par1.EastFit.R != par2.EastFit.R)
                || (par1.EastFit.A1 != par2.EastFit.A1) || (par1.EastFit.A2 != par2.EastFit.A2)
                || (par1.EastFit.A3 != par2.EastFit.A3) || (par1.EastFit.A4 != par2.EastFit.A4)
                || !(par1.EastFit.A5 == par2.EastFit.A5))
            {
                return true;
            }
            return false;
        }
    }
}
