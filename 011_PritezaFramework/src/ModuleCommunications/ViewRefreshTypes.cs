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
	}
}
