/*
 * Converts angles between radians, degree-minute-second parts and several text layouts. A Dms
 * value keeps a signed radian and its d, m and s parts. Setting Radian recomputes the parts, but
 * writing d, m or s directly leaves the radian unchanged. FromString parses text into the parts,
 * then in its finally block rebuilds the radian, applies a leading minus or an S/W letter, and
 * sets Radian so the parts match. The static methods all work through one shared static Dms,
 * tempDms, so each call overwrites what the previous call left there.
 */
namespace QUADATIA.Data
{
    using System;

    public struct Dms
    {
        private const double DegreeBias = 3E-09;
        /// <summary>
        /// These are the degree, minute and second parts. After a Radian assignment all three share
        /// the angle's sign: -0.5 rad gives d = -28, m = -38 and s ≈ -52.40.
        /// </summary>
        public double d;
        public double m;
        public double s;
        /// <summary>
        /// Outside the setter, only FromString and the static methods assign this directly. The d,
        /// m and s fields are folded back into it only inside FromString.
        /// </summary>
        private double radianValue;

        public double Radian
        {
            get
            {
                return this.radianValue;
            }
            set
            {
                this.radianValue = value;
                // The 3E-09 degree bias and the 1E-07 minute bias, away from zero, stop values like
                // 29.9999999 degrees from splitting into 29° 59′ 60″. Worked example: 0.5 rad gives
                // 28.6478897°, so d = 28, m = 38 and s ≈ 52.40.
                double degrees = ((this.radianValue * 180.0) / Math.PI) + ((this.radianValue < 0.0) ? -DegreeBias : DegreeBias);
                // Casting to int truncates toward zero, so a negative angle gives negative parts
                // instead of borrowing from the degree.
                this.d = (int) degrees;
                this.m = (int) ((((degrees - this.d) * 60.0) + ((degrees < 0.0) ? -1E-07 : 1E-07)));
                this.s = (degrees - this.d) - (this.m / 60.0);
                this.s *= 3600.0;
            }
        }
        /// <summary>
        /// Parses src into this value and returns false if a parse threw. src needs at least one
        /// character after trimming, because its first and last characters are read before the try
        /// block; empty text throws to the caller.
        /// </summary>
        public bool FromString(string src, StringType strType, bool isLat)
        {
            int hemisphereIndex = -1;
            bool succeeded = true;
            src = src.Trim();
            bool isNegative = src.Substring(0, 1) == "-";
            // Trim removes every leading and trailing minus, so the sign survives only in
            // isNegative.
            src = src.Trim(new char[] { '-' });
            char[] hemisphereLetters = new char[] { 'N', 'E', 'W', 'S', 'n', 'e', 'w', 's' };
            // This is an index into "NEWSnews": 2, 3, 6 and 7 are W, S, w and s, the letters that
            // make the angle negative in the finally block.
            hemisphereIndex = new string(hemisphereLetters).IndexOf(src[src.Length - 1]);
            try
            {
                switch (strType)
                {
                    case StringType.DD_MM_SS:
                    {
                        // Expects d:m:s. A hemisphere letter is stripped from the seconds field
                        // only.
                        string[] strArray = src.Split(new char[] { ':' });
                        this.d = double.Parse(strArray[0]);
                        this.m = double.Parse(strArray[1]);
                        if (hemisphereIndex != -1)
                        {
                            this.s = double.Parse(strArray[2].TrimEnd(hemisphereLetters));
                        }
                        else
                        {
                            this.s = double.Parse(strArray[2]);
                        }
                        break;
                    }
                    case StringType.DDMM_MM:
                        // The degree field has a fixed width: three digits for a longitude, two
                        // for a latitude, followed by decimal minutes. For example, "11630.5" as a
                        // longitude gives d = 116 and m = 30.5.
                        if (!isLat)
                        {
                            this.d = double.Parse(src.Substring(0, 3));
                            if (hemisphereIndex == -1)
                            {
                                this.m = double.Parse(src.Substring(3));
                            }
                            else
                            {
                                this.m = double.Parse(src.Substring(3).TrimEnd(hemisphereLetters));
                            }
                        }
                        else
                        {
                            this.d = double.Parse(src.Substring(0, 2));
                            if (hemisphereIndex == -1)
                            {
                                this.m = double.Parse(src.Substring(2));
                            }
                            else
                            {
                                this.m = double.Parse(src.Substring(2).TrimEnd(hemisphereLetters));
                            }
                        }
                        // The fractional minutes become seconds before m is truncated, so 30.5
                        // gives s = 30 and m = 30. In the other order, s would always be zero.
                        this.s = (this.m - ((int) this.m)) * 60.0;
                        this.m = (int) this.m;
                        break;

                    case StringType.Radian:
                        if (hemisphereIndex != -1)
                        {
                            this.radianValue = double.Parse(src.TrimEnd(hemisphereLetters));
                        }
                        else
                        {
                            this.radianValue = double.Parse(src);
                        }
                        // The parts computed here are replaced when the finally block assigns
                        // Radian, because the setter rederives d, m and s.
                        double degrees = (this.radianValue * 180.0) / Math.PI;
                        this.d = (int) degrees;
                        this.m = (int) ((degrees - this.d) * 60.0);
                        this.s = ((degrees - this.d) - (this.m * 60.0)) * 3600.0;
                        break;
                }
            }
            catch
            {
                succeeded = false;
            }
            finally
            {
                // Runs even after a failed parse, so the radian is always rebuilt from whatever d,
                // m and s hold. Text layouts build it from the parts, while a radian input keeps
                // the parsed value.
                if (strType != StringType.Radian)
                {
                    this.radianValue = (((this.d + (this.m / 60.0)) + (this.s / 3600.0)) * Math.PI) / 180.0;
                }
                // A leading minus and an S or W letter each flip the sign, so "-30:00:00S" ends up
                // positive.
                if (isNegative)
                {
                    this.radianValue = -this.radianValue;
                }
                if ((((hemisphereIndex == 2) || (hemisphereIndex == 3)) || (hemisphereIndex == 6)) || (hemisphereIndex == 7))
                {
                    this.radianValue = -this.radianValue;
                }
                // Assigning through the property re-splits the signed radian into d, m and s.
                this.Radian = this.radianValue;
            }
            return succeeded;
        }

        /// <summary>
        /// Parses the same way as the instance method, but works on the shared tempDms and returns
        /// only the radian through the out parameter. That value is still assigned when false is
        /// returned.
        /// </summary>
        public static bool FromString(string src, StringType strType, bool isLat, out double radian)
        {
            int hemisphereIndex = -1;
            bool succeeded = true;
            src = src.Trim();
            bool isNegative = src.Substring(0, 1) == "-";
            src = src.Trim(new char[] { '-' });
            char[] hemisphereLetters = new char[] { 'N', 'E', 'W', 'S', 'n', 'e', 'w', 's' };
            hemisphereIndex = new string(hemisphereLetters).IndexOf(src[src.Length - 1]);
            try
            {
                switch (strType)
                {
                    case StringType.DD_MM_SS:
                    {
                        string[] strArray = src.Split(new char[] { ':' });
                        tempDms.d = double.Parse(strArray[0]);
                        tempDms.m = double.Parse(strArray[1]);
                        if (hemisphereIndex != -1)
                        {
                            tempDms.s = double.Parse(strArray[2].TrimEnd(hemisphereLetters));
                        }
                        else
                        {
                            tempDms.s = double.Parse(strArray[2]);
                        }
                        break;
                    }
                    case StringType.DDMM_MM:
                        if (!isLat)
                        {
                            tempDms.d = double.Parse(src.Substring(0, 3));
                            if (hemisphereIndex == -1)
                            {
                                tempDms.m = double.Parse(src.Substring(3));
                            }
                            else
                            {
                                tempDms.m = double.Parse(src.Substring(3).TrimEnd(hemisphereLetters));
                            }
                        }
                        else
                        {
                            tempDms.d = double.Parse(src.Substring(0, 2));
                            if (hemisphereIndex == -1)
                            {
                                tempDms.m = double.Parse(src.Substring(2));
                            }
                            else
                            {
                                tempDms.m = double.Parse(src.Substring(2).TrimEnd(hemisphereLetters));
                            }
                        }
                        tempDms.s = (tempDms.m - ((int) tempDms.m)) * 60.0;
                        tempDms.m = (int) tempDms.m;
                        break;

                    case StringType.Radian:
                        if (hemisphereIndex != -1)
                        {
                            tempDms.radianValue = double.Parse(src.TrimEnd(hemisphereLetters));
                        }
                        else
                        {
                            tempDms.radianValue = double.Parse(src);
                        }
                        double degrees = (tempDms.radianValue * 180.0) / Math.PI;
                        tempDms.d = (int) degrees;
                        tempDms.m = (int) ((degrees - tempDms.d) * 60.0);
                        tempDms.s = ((degrees - tempDms.d) - (tempDms.m * 60.0)) * 3600.0;
                        break;
                }
            }
            catch
            {
                succeeded = false;
            }
            finally
            {
                if (strType != StringType.Radian)
                {
                    tempDms.radianValue = (((tempDms.d + (tempDms.m / 60.0)) + (tempDms.s / 3600.0)) * Math.PI) / 180.0;
                }
                if (isNegative)
                {
                    tempDms.radianValue = -tempDms.radianValue;
                }
                if ((((hemisphereIndex == 2) || (hemisphereIndex == 3)) || (hemisphereIndex == 6)) || (hemisphereIndex == 7))
                {
                    tempDms.radianValue = -tempDms.radianValue;
                }
                tempDms.Radian = tempDms.radianValue;
            }
            radian = tempDms.radianValue;
            return succeeded;
        }

        /// <summary>
        /// Loads radian into the shared tempDms and formats its absolute parts. The sign is then
        /// shown as a hemisphere mask when showMask is set (for example "(S)" for a negative
        /// latitude), and otherwise as a leading minus. isLat chooses S/N or W/E and, for DDMM_MM,
        /// the degree width.
        /// </summary>
        public static string ToString(double radian, StringType strType, bool showMask, bool isLat)
        {
            try
            {
                tempDms.Radian = radian;              
                string str = string.Empty;
                switch (strType)
                {
                    case StringType.DD_MM_SS:
                        // Seconds keep seven decimals; 0.5 rad gives text beginning "28:38:52.40".
                        str = $"{(int)Math.Abs(tempDms.d):d2}:{(int)Math.Abs(tempDms.m):d2}:{Math.Abs(tempDms.s):F7}";
                        break;

                    case StringType.DD_MM_SS2:
                        // Uses the same digits as DD_MM_SS, with degree, prime and double-prime
                        // marks.
                        str = $"{(int)Math.Abs(tempDms.d):d2}°{(int)Math.Abs(tempDms.m):d2}′{Math.Abs(tempDms.s):F7}″";
                        break;

                    case StringType.DDMM_MM:
                        // Degrees are padded to three digits (two for a latitude) and followed by
                        // decimal minutes. For example, 116° 30′ 30″ becomes "11630.5000000".
                        str = $"{((int)Math.Abs(tempDms.d)).ToString(isLat ? "d2" : "d3")}{Math.Abs(tempDms.m) + (Math.Abs(tempDms.s)/60):F7}";
                        break;

                    case StringType.DD_MMSS:
                        str = $"{(int)Math.Abs(tempDms.d):d3}{(int)Math.Abs(tempDms.m):d2}";
                        // Stripping a leading "0." appends the seconds digits with no separator.
                        // Seconds under 1 then add six digits, and larger seconds keep their own point.
                        string sec = $"{Math.Abs(tempDms.s):F6}";
                        str = str + (sec.StartsWith("0.") ? sec.Substring(2) : sec);
                        break;

                    case StringType.Radian:
                        // Returns at once with the signed radian, so no mask or minus is added.
                        return tempDms.radianValue.ToString();
                }
                if (showMask)
                {
                    if (tempDms.radianValue < 0.0)
                    {
                        if (isLat)
                        {
                            return (str + "(S)");
                        }
                        return (str + "(W)");
                    }
                    if (isLat)
                    {
                        return (str + "(N)");
                    }
                    return (str + "(E)");
                }
                if (tempDms.radianValue < 0.0)
                {
                    return ("-" + str);
                }
                return str;
            }
            catch
            {
                // Any exception during formatting gives an empty string.
                return "";
            }
        }

        /// <summary>
        /// Writes the layouts that TryParse reads for the same AngleType. The branches other than
        /// Radian and Degree write absolute parts and add no sign or hemisphere mask.
        /// </summary>
        public static string ToString(double radian, AngleType agType, bool showMask, bool isLat)
        {
            try
            {
                tempDms.Radian = radian;
                string str = string.Empty;
                switch (agType)
                {
                    case AngleType.DDMM:
                        // The third field is the fraction of a minute times 10^7, matching
                        // TryParse's division by 1e+7. For example, 30′ 30″ gives ":30:5000000",
                        // which reads back as 30.5 minutes.
                        str = $"{(int)Math.Abs(tempDms.d):d2}:{(int)Math.Abs(tempDms.m):d2}:{(int)((Math.Abs(tempDms.s))*1e+7/60)}";
                        break;

                    case AngleType.DDMMSS:
                        str = $"{(int)Math.Abs(tempDms.d):d2}:{(int)Math.Abs(tempDms.m):d2}:{Math.Abs(tempDms.s):F7}";
                        break;

                    case AngleType.DMS:
                        str = $"{(int)Math.Abs(tempDms.d):d2}°{(int)Math.Abs(tempDms.m):d2}′{Math.Abs(tempDms.s):F7}″";
                        break;

                    case AngleType.DpM:
                        // Minutes ×100 in four digits, as TryParse reads them: 39° 30.5′ gives "39.3050".
                        str = $"{(int)Math.Abs(tempDms.d):d2}.{(int)Math.Round((Math.Abs(tempDms.m) + (Math.Abs(tempDms.s) / 60)) * 100):d4}";
                        break;

                    case AngleType.DpMS:
                        // Seconds are written to five decimals, with the whole part padded to two
                        // digits and the point dropped, then cut to seven digits after the two
                        // minute digits. For example, 5.12345″ becomes "0512345", and TryParse
                        // reads it back as 0.0512345 × 100 = 5.12345.
                        string secText = Math.Abs(tempDms.s).ToString("F5");
                        string[] secParts = secText.Split(new char[] { '.' });
                        secParts[0] = secParts[0].PadLeft(2, '0');
                        string secDigits = $"{secParts[0]}{secParts[1]}";
                        str = $"{(int)Math.Abs(tempDms.d):d2}.{(int)Math.Abs(tempDms.m):d2}" + $"{secDigits.Substring(0, 7)}";
                        break;

                    case AngleType.Radian:
                        // Keeps the first 13 characters of the text with 12 decimal places.
                        str = tempDms.radianValue.ToString("F12").Substring(0, 13);
                        break;

                    case AngleType.Degree:
                        {
                            string degreeText = ((tempDms.radianValue * 180.0) / Math.PI).ToString("F10");
                            string[] strArray = degreeText.Split(new char[] { '.' });
                            // Keeps 9 of the 10 decimal places by cutting the text.
                            strArray[1] = strArray[1].Substring(0, 9);
                            str = strArray[0] + ("." + strArray[1]);
                            break;
                        }
                }
                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Strips a trailing hemisphere letter, then one leading minus, parses by agType and sets
        /// radian. It returns true whenever it returns at all; malformed text throws from array
        /// indexing or double.Parse, so callers need their own catch. For an agType with no case
        /// here, radian keeps its incoming value apart from the sign handling.
        /// </summary>
        public static bool TryParse(string src, AngleType agType, ref double radian)
        {
            double degrees = 0.0;
            double minutes = 0.0;
            double seconds = 0.0;
            int hemisphereIndex = -1;
            src = src.Trim();
            char[] hemisphereLetters = new char[] { 'N', 'E', 'W', 'S', 'n', 'e', 'w', 's' };
            string[] strArray;
            // Empty text throws here, because src[src.Length - 1] is read with no length check.
            hemisphereIndex = new string(hemisphereLetters).IndexOf(src[src.Length - 1]);
            if (hemisphereIndex > -1)
            {
                src = src.Substring(0, src.Length - 1);
            }
            bool isNegative = false;
            if (src.Substring(0, 1) == "-")
            {
                src = src.Substring(1);
                isNegative = true;
            }
            switch (agType)
            {
                case AngleType.Radian:
                    radian = double.Parse(src);
                    break;

                case AngleType.Degree:
                    radian = (double.Parse(src) * Math.PI) / 180.0;
                    break;

                case AngleType.DDMMSS:
                    strArray = src.Split(new char[] { ':' });
                    degrees = double.Parse(strArray[0]);
                    minutes = double.Parse(strArray[1]);
                    seconds = double.Parse(strArray[2]);
                    radian = (((degrees + (minutes / 60.0)) + (seconds / 3600.0)) * Math.PI) / 180.0;
                    break;

                case AngleType.DDMM:
                    strArray = src.Split(new char[] { ':' });
                    degrees = double.Parse(strArray[0]);
                    // The optional third field is a fraction of a minute scaled by 10^7, as the
                    // DDMM writer emits it.
                    minutes = double.Parse(strArray[1]) + ((strArray.Length > 2) ? (double.Parse(strArray[2]) / 1e+7) : 0.0);
                    radian = ((degrees + (minutes / 60.0)) * Math.PI) / 180.0;
                    break;

                case AngleType.DMS:
                    // Expects a form such as 39°30′15.5″: degrees before '°', minutes before '′',
                    // and the last character of the rest is dropped as the seconds mark.
                    strArray = src.Split(new char[] { '°' });
                    degrees = double.Parse(strArray[0]);
                    strArray = strArray[1].Split(new char[] { '′' });
                    minutes = double.Parse(strArray[0]);
                    seconds = double.Parse(strArray[1].Substring(0, strArray[1].Length - 1));
                    radian = (((degrees + (minutes / 60.0)) + (seconds / 3600.0)) * Math.PI) / 180.0;
                    break;

                case AngleType.DpMS:
                    strArray = src.Split(new char[] { '.' });
                    degrees = double.Parse(strArray[0]);
                    // The first two digits after the point are minutes, and the rest are seconds
                    // with an implied point after two digits. For example, "39.3015500" gives 39°,
                    // 30′ and 0.15500 × 100 = 15.5″.
                    minutes = double.Parse(strArray[1].Substring(0, 2));
                    seconds = double.Parse("0." + strArray[1].Substring(2)) * 100.0;
                    radian = (((degrees + (minutes / 60.0)) + (seconds / 3600.0)) * Math.PI) / 180.0;
                    break;

                case AngleType.DpM:
                    strArray = src.Split(new char[] { '.' });
                    degrees = double.Parse(strArray[0]);
                    minutes = double.Parse("0." + strArray[1]) * 10000.0;
                    // The digits after the point are minutes with an implied point after the first
                    // two, read as minutes ×100 and divided by 6000 to give degrees. For example,
                    // "39.3050" and "39.305" give 39 + 3050/6000 = 39.5083°.
                    radian = ((degrees + (minutes / 6000.0)) * Math.PI) / 180.0;
                    break;
            }
            // An S or W letter makes the result negative unless a leading minus was also given. In
            // that case the two cancel and the result stays positive.
            if ((((hemisphereIndex == 2) || (hemisphereIndex == 3)) || (hemisphereIndex == 6)) || (hemisphereIndex == 7))
            {
                if (!isNegative)
                {
                    radian *= -1.0;
                }
            }
            else if (isNegative)
            {
                radian *= -1.0;
            }
            return true;
        }

        /// <summary>
        /// One instance is shared by every static call. Each call overwrites its fields, and the
        /// formatters read them right after setting Radian.
        /// </summary>
        private static Dms tempDms = default(Dms);

        /// <summary>
        /// These are the text layouts for FromString and the StringType overload of ToString.
        /// FromString has branches only for DD_MM_SS, DDMM_MM and Radian.
        /// </summary>
        public enum StringType
        {
            DDMM_MM,
            DD_MM_SS,
            DD_MM_SS2,
            DD_MMSS,
            Radian
        }
    }
}
