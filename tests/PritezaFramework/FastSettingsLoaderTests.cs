/*
 * Checks that FastSettingsLoader finds a setting by element name straight from the file, including
 * one nested in user-settings.
 */
using System.IO;
using Priteza.Framework.Edition;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class FastSettingsLoaderTests
	{
		[Fact]
		public void StartValuesAreReadFromTheSettingsFileBeforeItIsLoaded()
		{
			// A random name keeps runs from sharing the file.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
			File.WriteAllText(file,
				"<Priteza-settings><MainForm-Start-Screen-Index>2</MainForm-Start-Screen-Index><UseCustomProxy>True</UseCustomProxy>" +
				"<user-settings user-id=\"default_user\"><userdata-folder>/data/user</userdata-folder><current-customerID /></user-settings></Priteza-settings>");
			try
			{
				Assert.Equal("2", FastSettingsLoader.GetSettingsStringById("MainForm-Start-Screen-Index", file));
				Assert.Equal("/data/user", FastSettingsLoader.GetSettingsStringById("userdata-folder", file));
				// An empty element gives an empty string, while an absent element or a missing
				// file gives null rather than an exception.
				Assert.Equal(string.Empty, FastSettingsLoader.GetSettingsStringById("current-customerID", file));
				Assert.Null(FastSettingsLoader.GetSettingsStringById("ProxyHost", file));
				Assert.Null(FastSettingsLoader.GetSettingsStringById("UseCustomProxy", file + ".missing"));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
