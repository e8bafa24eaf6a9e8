/*
 * Names four direction values, explicitly numbered 0 through 3.
 */
namespace ApertureEditor
{
	public enum Direction
	{
		Ascending = 0,
		Descending = 1,
		InnerFrame = 2,
		OuterFrame = 3
	}
}
