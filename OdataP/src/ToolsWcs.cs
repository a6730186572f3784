/*
 * Holds a plain red, green, blue triple and reads such triples from the first line of a
 * comma-separated text file into a list the caller passes in.
 */
using System;
using System.Collections.Generic;

namespace OdataP
{
    using System.IO;

    public static class ToolsWcs
    {
        public struct EvroriaRGB
        {
            public int R;
            public int G;
            public int B;

            public EvroriaRGB(int red, int green, int blue)
            {
                this.R = red;
                this.G = green;
                this.B = blue;
            }
        }

        public static string[] GetArrByCommaSplit(string strLine)
        {
            return strLine.Split(new char[] { ',' });
        }

        public static void ReadRGBCad255(string path, List<EvroriaRGB> listRgb)
        {
            string strLine;
            using (StreamReader sr = new StreamReader(path))
            {
                // Only the first line is read; any further lines in the file are ignored.
                strLine = sr.ReadLine();
            }
            string[] strArr = strLine.Split(new char[] { ',' });
            EvroriaRGB rgbCol = new EvroriaRGB(0, 0, 0);
            // Values are grouped in threes: six values give j = 1, so two colours; a trailing
            // comma adds an empty seventh entry, (7 + 1) / 3 - 1 is still 1, and it is skipped.
            int i, j = (strArr.Length + 1) / 3 - 1;
            for (i = 0; i <= j; i++)
            {
                rgbCol.R = int.Parse(strArr[i * 3]);
                rgbCol.G = int.Parse(strArr[i * 3 + 1]);
                rgbCol.B = int.Parse(strArr[i * 3 + 2]);
                // Entries are appended, so the caller's list is not cleared first.
                listRgb.Add(new EvroriaRGB(rgbCol.R, rgbCol.G, rgbCol.B));
            }
        }
    }
}
