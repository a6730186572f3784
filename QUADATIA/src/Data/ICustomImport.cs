using System.Collections.Generic;

namespace QUADATIA.Data
{
	/// <summary>
	/// 自定义格式导入接口。
	/// </summary>
	public interface ICustomImport
	{
		/// <summary>
		/// Read-only list of strings exposed by the importer.
		/// </summary>
		List<string> StringList { get;}
        /// <summary>
        /// 接口中描述标签
        /// </summary>
        string TagString { get; }
        /// <summary>
        /// 导入列表。
        /// </summary>
		List<int> ImportList { get; set; }
        /// <summary>
        /// 初始化。
        /// </summary>
		bool Initial(string[] items, List<string> OutPutList, AngleType agType);
	}
}
