namespace Priteza.Framework.Diagnostics.Analyser
{
	/// <summary>
	/// Enum CollectStatisticsFlags represents Statistics flag states.
	/// </summary>
	public enum CollectStatisticsFlags
	{
		/// <summary>
		/// Undefined - new flags when edition is running. From this flag watching for changes. On next success request after application restart to this flag is set.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Collect statistics - there must be running authentication and subvision on request.
		/// </summary>
		On = 1,

		/// <summary>
		/// Do not collect statistics - there must be running authentication and supervision on request.
		/// </summary>
		Off = 2,
		// Names MiroTo's licence operations use for the members above.
		Unspecified = Undefined,
		Disabled = Off,
		// Collecting, and telling the user so in a popup.
		EnabledWithPopupNotification = 3,
	}
}
