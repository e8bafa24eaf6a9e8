namespace Priteza.Framework.Document
{
	/// <summary>
	/// Representuje typy 'mistnostnich' objektu, ktere mohou byt
	/// vytvareny pres dve ruzne funkce.
	/// </summary>
	public enum CreateRoomObjectType
	{
		/// <summary>
		/// Inserted the same way as a selector pick.
		/// </summary>
		FromSelector, ///< typy 'mistnostnich' objektu vytvorenych pres selector
		FromClipboard ///< typy 'mistnostnich' objektu vytvorenych pres schranku
	}
}
