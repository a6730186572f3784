/*
 * Declares four border style names; with no explicit values they take 0 to 3.
 */
namespace QUADATIA.UI.Drawing
{
	public enum CustomBorderStyle
	{
		Standard,
		Thin,
		SingleLine,
		DoubleLine
	}
}
