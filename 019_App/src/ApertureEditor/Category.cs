/*
 * Names eleven categories with explicit values 0 through 10.
 */
namespace ApertureEditor
{
	public enum Category
	{
		General = 0,
		Advanced = 1,
		Geometry = 2,
		Material = 3,
		Lighting = 4,
		Custom = 5,
		Unknown = 6,
		Plastic = 7,
		Glass = 8,
		Wood = 9,
		Metal = 10
	}
}
