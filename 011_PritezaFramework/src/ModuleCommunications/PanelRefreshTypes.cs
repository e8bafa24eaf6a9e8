namespace Priteza.Framework.ModuleCommunications
{
	/// <summary>
	/// Update uses 0x4, the same number as ViewRefreshTypes.Repaint.
	/// </summary>
	public enum PanelRefreshTypes
	{
		none=0x0,
		None=none,
		Update=0x4,
		// The lighting tab page's names: its buttons follow light changes (an update), anything else needs none.
		UpdateControls=Update,
		NotRecommended=none,
		// The other tab pages' names for an update and for none.
		Refresh=Update,
		ListRefresh=Update,
		FullRefresh=Update,
		Custom=Update,
		ResetControlsState=Update,
		Lighting=Update,
		NoUpdate=none
	}
}
