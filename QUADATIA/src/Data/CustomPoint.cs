namespace QUADATIA.Data
{
    /// <summary>
    /// 重绘对象委托方法。
    /// </summary>
    public delegate void DrawObjectHandler(System.Drawing.Graphics g, ScreenPointConvertor convertor);
}
