namespace Priteza.Framework.UI
{
	/// <summary>
	/// The printer and page setup dialog that the preferences' output page opens. The commit holds
	/// none of its page setup controls, so it shows its title and its OK and Cancel buttons only.
	/// </summary>
	public class PrintSettingsControl : StandardDialog
	{
		public PrintSettingsControl()
		{
			Text = FrameworkStrings.OUTPUT_PRINT_SETTINGS;
		}
	}
}
