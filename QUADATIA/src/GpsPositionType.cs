/*
 * Eight position-solution categories, including RTK integer and float fixes, Unknow, Single and
 * None.
 */
namespace QUADATIA
{
    /// <summary>
    /// GPS定位结果类型
    /// </summary>
    public enum GpsPositionType
    {
        FixPos,
        RTKInt,
        RTKFloat,
        RTD,
        WAAS,
        Unknow,
        Single,
        None
    }
}
