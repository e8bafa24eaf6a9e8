namespace Priteza.Framework.Document
{
	/// <summary>
	/// Representuje typy 'mistnostnich' objektu, ktere mohou byt
	/// vytvareny pres dve ruzne funkce.
	/// </summary>
	public enum CreateGroupObjectType
	{
		/// <summary>
		/// Mirrors CreateRoomObjectType and adds a shower group value.
		/// </summary>
		FromSelector, ///< typy 'mistnostnich' objektu vytvorenych pres selector
		FromClipboard, ///< typy 'mistnostnich' objektu vytvorenych pres schranku
		ShowerGroup, ///< Shower bundle originating from right window pane. Inserted same way as FromSelector.
	}
}
