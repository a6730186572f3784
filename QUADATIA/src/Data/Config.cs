namespace QUADATIA.Data
{
    /// <summary>
    /// 数据输出格式设置。
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 长度格式（米，保留4位小数）
        /// </summary>
        public static string LenFormat = "F4";
    }
}
