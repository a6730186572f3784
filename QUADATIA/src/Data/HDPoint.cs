/*
 * Abstract base for points that carry a name and plane coordinates; derived classes supply
 * cloning, the import column list, the string forms and Initial, which fills a point from split
 * text fields.
 */
using System;
using System.Collections.Generic;

namespace QUADATIA.Data
{
    /// <summary>
    /// 点基类：点名与平面坐标，导入接口的成员由派生类实现。
    /// </summary>
    public abstract class HDPoint : ICustomImport, ICloneable
    {
        /// <summary>
        /// 点名
        /// </summary>
        public string PointName;
        /// <summary>
        /// 平面坐标
        /// </summary>
        public XYH Xyh;

        public abstract object Clone();
        public abstract List<string> StringList { get; }
        public abstract string TagString { get; }
        public abstract List<int> ImportList { get; set; }
        public abstract bool Initial(string[] items, List<string> OutPutList, AngleType agType);
    }
}
