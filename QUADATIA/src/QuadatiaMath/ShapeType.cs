namespace QUADATIA.QuadatiaMath
{
	/// <summary>
	/// Stored as a byte, so values fit 0 to 255; None is zero, the default.
	/// </summary>
	public enum ShapeType : byte
	{
		/// <summary>
		/// NULL：没有实物
		/// </summary>
		None=0,
		/// <summary>
		/// POINT：点
		/// </summary>
		Point,
		/// <summary>
		/// POLYLINE：折线
		/// </summary>
		PolyLine,
		/// <summary>
		/// POLYGON：多边形
		/// </summary>
		Polygon,
		/// <summary>
		/// TEXT：文本
		/// </summary>
		Text
	}
}
