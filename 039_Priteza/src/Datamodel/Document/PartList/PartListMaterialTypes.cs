namespace Priteza.Datamodel.Document.PartList
{
	/// <summary>
	/// Lists the material types of a part list entry.
	/// </summary>
	public enum PartListMaterialTypes
	{
		/// <summary>
		/// Undefined is 0, the value of an unset entry.
		/// </summary>
		Undefined = 0,
		EdgeProfile = 1,
		CornerEdge = 2,
		Grout = 3,
		TileGlue = 4,
		TextureMaterial = 5,
		PredefinedEntry = 6
	}
}
