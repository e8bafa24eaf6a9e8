/*
 * Declares a settings class whose constructor and setting-changing and settings-saving event
 * handlers have empty bodies.
 */
namespace Priteza.CommonInternet.Properties
{
	internal sealed class Settings
	{
		public Settings()
		{
		}

		private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
		{
		}

		private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
	}
}
