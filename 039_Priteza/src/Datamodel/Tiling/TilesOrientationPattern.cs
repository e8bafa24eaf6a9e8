/*
 * Lists tile orientation patterns; Quad and Standard alias Quard and Regular.
 */
namespace Priteza.Datamodel.Tiling
{
	public enum TilesOrientationPattern
	{
		Regular = 0,
		Random = 1,
		Quard = 2,
		Quad = Quard,
		Standard = Regular,
		TilesAlongWidth = 5,
	}
}
