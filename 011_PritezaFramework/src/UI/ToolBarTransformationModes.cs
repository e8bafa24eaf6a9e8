/*
 * Toolbar layouts: Horizontal 0, Vertical 1, Polygonal 2.
 */
namespace Priteza.Framework.UI
{
	public enum ToolBarTransformationModes
	{
		Horizontal=0,
		Vertical=1,
		Polygonal=2
	}
}
