namespace QUADATIA.Data
{
	/// <summary>
	/// Cartesian coordinate triple with public fields; a default instance has all three components
	/// zero.
	/// </summary>
	public struct XYZ
	{
		/// <summary>
		/// 坐标X
		/// </summary>
		public double X;
		/// <summary>
		/// 坐标Y
		/// </summary>
		public double Y;
		/// <summary>
		/// 坐标Z
		/// </summary>
		public double Z;
	}

	/// <summary>
	/// Geodetic latitude, longitude and ellipsoidal height; the angle unit is not fixed by the
	/// type.
	/// </summary>
	public struct BLH
	{
		/// <summary>
		/// 纬度
		/// </summary>
		public double B;
		/// <summary>
		/// 经度
		/// </summary>
		public double L;
		/// <summary>
		/// 大地高
		/// </summary>
		public double H;
	}

	/// <summary>
	/// Note the axis order: X holds the north value and Y the east value, opposite to the usual
	/// X-east convention.
	/// </summary>
	public struct Position
	{
		/// <summary>
		/// 北坐标。
		/// </summary>
		public double X;
		/// <summary>
		/// 东坐标。
		/// </summary>
		public double Y;
		/// <summary>
		/// 高度值。
		/// </summary>
		public double Z;
	}
    /// <summary>
    /// 角度单位
    /// </summary>
    public enum AngleType
    {
        /// <summary>
        /// 弧度
        /// </summary>
        Radian,
        /// <summary>
        /// 角度
        /// </summary>
        Degree,
        /// <summary>
        /// 度分秒（DDMMSS）
        /// </summary>
        DDMMSS,
        /// <summary>
        /// 度分(DDMM.MMM)
        /// </summary>
        DDMM, 
        /// <summary>
        /// 度分秒(DDD.MMSS)
        /// </summary>
        DMS, 
        /// <summary>
        /// 度.分秒(DDD.MMSS.SS)
        /// </summary>
        DpMS,
        /// <summary>
        /// 度.分(DDD.MM.MMM)
        /// </summary>
        DpM, 
    }
	/// <summary>
	/// Lowercase fields, unlike the other coordinate structs, so code that copies between them must
	/// map members by name.
	/// </summary>
	public struct XYH
	{
		public double x;
		public double y;
		public double h;
	}

}
