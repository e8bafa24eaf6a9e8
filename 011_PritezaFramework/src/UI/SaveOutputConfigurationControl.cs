namespace Priteza.Framework.UI
{
	/// <summary>
	/// The output configuration dialog that the preferences' output page opens. The commit holds
	/// none of its configuration controls, so it shows its OK and Cancel buttons only.
	/// </summary>
	public class SaveOutputConfigurationControl : StandardDialog
	{
	}
}
