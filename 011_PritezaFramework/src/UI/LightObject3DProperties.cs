/*
 * Editable light properties: two distances, mounting height, color, radius and brightness,
 * numbered 0 to 5.
 */
namespace Priteza.Framework.UI
{
	public enum LightObject3DProperties
	{
		DistanceX,
		DistanceY,
		MountingHeight,
		Color,
		Radius,
		Brightness
	}
}
