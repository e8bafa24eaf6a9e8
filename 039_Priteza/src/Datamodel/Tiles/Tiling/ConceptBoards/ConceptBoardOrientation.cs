namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
{
	/// <summary>
	/// FromEdges is 0, so it is the default value.
	/// </summary>
	public enum ConceptBoardOrientation
	{
		FromEdges,		//alt. 0°, e.g. wandplan
		FromCenter,		//alt. 90°, e.g. Projekt_2
	} 
}
