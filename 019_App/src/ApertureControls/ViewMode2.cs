/*
 * Names seven view modes with explicit values 0 through 6.
 */
namespace ApertureControls
{
	public enum ViewMode2
	{
		Wireframe = 0,
		Shaded = 1,
		Textured = 2,
		Rendered = 3,
		Platband = 4,
		Window = 5,
		Profile = 6
	}
}
