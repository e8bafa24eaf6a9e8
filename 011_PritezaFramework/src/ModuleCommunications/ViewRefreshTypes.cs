namespace Priteza.Framework.ModuleCommunications
{
	/// <summary>
	/// The values are distinct bits (4, 8, 16) but carry no Flags attribute. Combining them gives
	/// values that no member names.
	/// </summary>
	public enum ViewRefreshTypes
	{
		none			= 0x0, 
		Repaint			= 0x4, 
		Resize         = 0x8,
		Recreate       = 0x10,
		// The views' other names: a changed selection, object, layer or tool is repainted, reloaded graphics are recreated.
		SELECTION      = Repaint,
		CURRENT_OBJECT = Repaint,
		BackgroundLayer = Repaint,
		ToolUpdate     = Repaint,
		View           = Repaint,
		Object         = Repaint,
		RELOAD_GRAPHICS = Recreate,
	}
}
