/*
 * Holds a control point that pairs plane coordinates (x, y, h) with geodetic B, L and H in
 * radians, plus an integer type that defaults to 1. ToCsvString writes one comma-separated record
 * in the order name, x, y, h, type, B, L, H. B and L are written as Dms text with an "(N)/(S)" or
 * "(E)/(W)" mask, and TryParse with version 1 reads that layout back. Initial instead finds each
 * column by its header name in an output list, using the same labels as StringList. The import
 * list is one static list that every instance reads and replaces through ImportList.
 */
using System.Collections.Generic;
using System;

namespace QUADATIA.Data
{
    public class ControlPoint : HDPoint
    {
        public BLH Blh;
        public int TrueType;
        /// <summary>
        /// Shared by every ControlPoint. The ImportList property reads and replaces this one list,
        /// so setting it through any instance affects all of them.
        /// </summary>
        public static List<int> ControlImportList=new List<int>(); 

        public ControlPoint()
        {
            // TrueType starts at 1. TryParse and Initial overwrite it only when they read a type
            // column.
            TrueType = 1;
        }


      
        /// <summary>
        /// Copies the name, Xyh, TrueType and Blh onto a new point, so the constructor's default
        /// TrueType is replaced by the source's value.
        /// </summary>
        public override object Clone()
        {
            var cp = new ControlPoint();
            cp.PointName = this.PointName;
            cp.Xyh = this.Xyh;
            cp.TrueType = this.TrueType;
            cp.Blh = this.Blh;
            return cp;
        }



        /// <summary>
        /// Produces the same text as ToCsvString. B is written as a latitude and L as a longitude,
        /// both with hemisphere masks, so a negative B ends in "(S)" and a negative L ends in
        /// "(W)".
        /// </summary>
        public override string ToString()
        {
            return this.PointName + "," +
                   Xyh.x.ToString(Data.Config.LenFormat) + "," +
                   Xyh.y.ToString(Data.Config.LenFormat) + "," +
                   Xyh.h.ToString(Data.Config.LenFormat) + "," +
                   TrueType + "," +
                   Dms.ToString(Blh.B, Dms.StringType.DD_MM_SS, true, true) + "," +
                   Dms.ToString(Blh.L, Dms.StringType.DD_MM_SS, true, false) + "," +
                   Blh.H.ToString(Data.Config.LenFormat);
        }

        public string ToCsvString()
        {
            return (PointName + "," +
                    Xyh.x.ToString(Data.Config.LenFormat) + "," +
                    Xyh.y.ToString(Data.Config.LenFormat) + "," +
                    Xyh.h.ToString(Data.Config.LenFormat) + "," +
                    TrueType + "," + Dms.ToString(Blh.B, Dms.StringType.DD_MM_SS, true, true) + "," +
                    Dms.ToString(Blh.L, Dms.StringType.DD_MM_SS, true, false) + "," +
                    Blh.H.ToString(Data.Config.LenFormat));
        }

        /// <summary>
        /// 尝试解析
        /// </summary>
        public static bool TryParse(int version, string line, out ControlPoint newHDPoint)
        {
            // The out point is created first, so it is still a default point when false is
            // returned. line must not be null, because the split below runs outside the try.
            newHDPoint = new ControlPoint();
            string[] contents = line.Split(new char[] { ',' });
            try
            {
                switch (version)
                {
                    case 1:
                        // Fields are read by position in ToCsvString order. A missing field throws
                        // IndexOutOfRangeException and a non-numeric one throws FormatException,
                        // and the catch turns both into false. An empty B or L field also makes
                        // Dms.FromString throw, which is caught here too.
                        newHDPoint.PointName = contents[0];
                        newHDPoint.Xyh.x = double.Parse(contents[1]);
                        newHDPoint.Xyh.y = double.Parse(contents[2]);
                        newHDPoint.Xyh.h = double.Parse(contents[3]);
                        newHDPoint.TrueType = int.Parse(contents[4]);
                        // The bool result of FromString is ignored, so a B or L that fails to
                        // parse does not fail the line. The "(N)" mask of ToCsvString becomes a
                        // plain hemisphere letter, which FromString reads.
                        Data.Dms.FromString(contents[5].Replace("(", "").Replace(")", ""), Data.Dms.StringType.DD_MM_SS, true, out newHDPoint.Blh.B);
                        Data.Dms.FromString(contents[6].Replace("(", "").Replace(")", ""), Data.Dms.StringType.DD_MM_SS, false, out newHDPoint.Blh.L);
                        newHDPoint.Blh.H = double.Parse(contents[7]);
                        return true;                    
                    // Only layout version 1 is understood; any other version returns false.
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public override List<string> StringList
        {
            get
            {
                // The labels are in record order. The second "H" is the ellipsoidal height, which
                // Initial finds with LastIndexOf.
                return new List<string>() { "点名", "X", "Y", "H", "类型",
                                            "B", "L", "H" };
            }
        }

        public override string TagString { get; } = "P";
    
        /// <summary>
        /// Each field is filled only when its label is in OutPutList, and it takes the item at that
        /// label's position. Absent labels leave the current values in place. A parse failure
        /// anywhere returns false, and any fields read before it stay set.
        /// </summary>
        public override bool Initial(string[] items, List<string> OutPutList, Data.AngleType agType)
        {
            try
            {
                int index = OutPutList.IndexOf("点名");
                if (index > -1)
                {
                    this.PointName = items[index];
                }
                index = OutPutList.IndexOf("X");
                if (index > -1)
                {
                    this.Xyh.x = double.Parse(items[index]);
                }
                index = OutPutList.IndexOf("Y");
                if (index > -1)
                {
                    this.Xyh.y = double.Parse(items[index]);
                }
                // IndexOf finds the first "H" for the plane height, and LastIndexOf below finds
                // the last one for Blh.H. With a single "H" label, both heights take the same
                // column.
                index = OutPutList.IndexOf("H");
                if (index > -1)
                {
                    this.Xyh.h = double.Parse(items[index]);
                }
                index = OutPutList.IndexOf("B");
                if (index > -1)
                {
                    // Dms.TryParse throws on bad text instead of returning false, so a malformed B
                    // or L reaches the catch below.
                    Data.Dms.TryParse(items[index], agType, ref this.Blh.B);
                }
                index = OutPutList.IndexOf("L");
                if (index > -1)
                {
                    Data.Dms.TryParse(items[index], agType, ref this.Blh.L);
                }
                index = OutPutList.LastIndexOf("H");
                if (index > -1)
                {
                    this.Blh.H = double.Parse(items[index]);
                }
                index = OutPutList.IndexOf("类型");
                if (index > -1)
                {
                    this.TrueType = int.Parse(items[index]);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override List<int> ImportList
        {
            get
            {
                return ControlImportList;
            }

            set
            {
                ControlImportList = value;
            }
        }
    }
  
}
