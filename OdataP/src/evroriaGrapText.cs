/*
 * Holds one text entity read from DXF group-code/value pairs: its insertion point, content, layer
 * name and colour. ReadDxfFile consumes pairs from the reader until it reads the text value or a
 * 73 code. If no explicit colour code was given, it falls back to the layer colour list. For
 * multi-line text, strMTextDiffFonts strips formatting runs from the content, so m_IsMultiText
 * must be set before reading.
 */
using System;
using System.IO;

namespace OdataP
{
     public  class EvroriaGrapText : EvroriaShape
    {
        public string m_content;
        /// <summary>
        /// east is filled from code 10 (X) and north from code 20 (Y).
        /// </summary>
        public PointDbl m_posText = new PointDbl();
        public bool m_IsMultiText = false;
        /// <summary>
        /// Stays black unless a colour code or a matching layer entry sets it.
        /// </summary>
        public System.Drawing.Color m_color = System.Drawing.Color.FromArgb(0, 0, 0);
        public string m_nameOfLayer = "";

        public EvroriaGrapText()
        {
            m_posText.north = 0.0;
            m_posText.east = 0.0;
            m_content = "";
        }
        public EvroriaGrapText(double n, double e, string cont)
        {
            m_posText.north = n;
            m_posText.east = e;
            m_content = cont;
        }
        public override void ReadDxfFile(System.IO.StreamReader sr)
        {

            string stb = "";

            bool isSetColorIndex = false;
            // Each pass reads a group code, then its value on the next line; values of unhandled
            // codes are skipped so code and value lines stay paired.
            do
            {
                stb = sr.ReadLine().Trim();

                switch (stb)
                {

                    case "8":
                        m_nameOfLayer = sr.ReadLine().Trim();
                        break;
                    case "62":
                        // Values are read past stb, so one that reads "73" does not end the loop.
                        int indexColor = int.Parse(sr.ReadLine().Trim());
                        // 256 (BYLAYER) leaves the colour to the layer.
                        isSetColorIndex = indexColor != 256;
                        if (isSetColorIndex)
                            m_color = System.Drawing.Color.FromArgb(Color255[indexColor, 0], Color255[indexColor, 1], Color255[indexColor, 2]);
                        break;
                    case "10":
                        // Invariant culture makes a value like "1.5" parse the same under any
                        // locale.
                        m_posText.east = double.Parse(sr.ReadLine(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        m_posText.north = double.Parse(sr.ReadLine(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "1":
                        stb = sr.ReadLine();
                        if (m_IsMultiText)
                        {
                            m_content = strMTextDiffFonts(stb);
                        }
                        else
                        {
                            m_content = stb;

                        }
                        // Ends the loop right after the content, so any codes after it stay unread
                        // in the stream.
                        stb = "73";
                        break;
                    default:
                        sr.ReadLine();
                        break;
                }

            }
            while (stb != "73");

            if (!isSetColorIndex)
            {
                // There is no break, so if several entries share the layer name, the last one
                // wins.
                for (int i = 0; i < m_listColorLayer.Count; i++)
                {
                    if (m_nameOfLayer == m_listColorLayer[i].nameOfLayer)
                         m_color =System.Drawing .Color.FromArgb (Color255[m_listColorLayer[i].colorIndex, 0], Color255[m_listColorLayer[i].colorIndex, 1], Color255[m_listColorLayer[i].colorIndex, 2]);

                }
            }


        }
        /// <summary>
        /// Keeps only the text between formatting runs, e.g. "\fArial|b0;AB\fCourier;CD}" splits
        /// into three parts, drops the first, cuts "AB" at the backslash and "CD" at the brace,
        /// giving "ABCD".
        /// </summary>
        private string strMTextDiffFonts(string strContent)
        {
            string  tmpTxt = "";

            // Content without ';' has no formatting runs and is returned unchanged.
            if (strContent.IndexOf(';') <= -1)
            {
                tmpTxt  = strContent;
                return tmpTxt;
            }
            string[] tmpArrTexts = strContent.Split(';');
            // Element 0 is the text before the first ';' and is always dropped.
            for (int iIdx = 1; iIdx <= tmpArrTexts.Length - 1; iIdx++)
            {
                if (iIdx + 1 <= tmpArrTexts.Length - 1)
                {
                    int iPos = tmpArrTexts[iIdx].IndexOf("\\");
                    if (iPos >= 0)
                        tmpTxt += tmpArrTexts[iIdx].Substring(0, iPos);
                    else
                        tmpTxt += tmpArrTexts[iIdx];
                }
                else
                {
                    // The last part is cut at '}' instead of at a backslash.
                    int iPos = tmpArrTexts[iIdx].IndexOf("}");
                    if (iPos >= 0)
                        tmpTxt += tmpArrTexts[iIdx].Substring(0, iPos);
                    else
                        tmpTxt += tmpArrTexts[iIdx];
                }
            }
            return tmpTxt;
        }

    }
}
