/*
 * Lists camera panorama projections; None, zero, is the default value.
 */
namespace ValvaLix.Scene3D
{
	public enum CameraPanoramaMode
	{
		None = 0,
		Cubic = 1,
		Equirectangular = 2
	};
}
