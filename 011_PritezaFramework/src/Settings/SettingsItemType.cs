using Priteza.Framework.Skin;

namespace Priteza.Framework.Settings
{
	/// <summary>
	/// PritezaSettings has no display string, so only user and module settings appear in localized
	/// lists.
	/// </summary>
	public enum SettingsItemType
	{
		PritezaSettings = 0,
		[MultilanguageString(Id=0, Text="User settings")]
		UserSettings=1,
		[MultilanguageString(Id=1, Text="Module settings")]
		ModuleSettings=2
	}
}
