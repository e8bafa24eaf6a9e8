using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// User settings read or set while their entry is not stored yet. Each case uses settings made from a new file
	/// in a folder of its own, so the program's stored settings stay as they are.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedUserSettingsTests
	{
		private static UserSettings NewUserSettings()
		{
			string folder = Path.Combine(Path.GetTempPath(), "MendedUserSettingsTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			PritezaSettings settings = new PritezaSettings();
			settings.Initialize(Path.Combine(folder, "settings.xml"), folder);
			return settings.CurrentUserSettings;
		}

		/// <summary>
		/// The output configurations folder ends with a separator on the first read too, as on every later one.
		/// </summary>
		[Fact]
		public void OutputConfigurationsPathEndsWithASeparatorOnTheFirstRead()
		{
			UserSettings user = NewUserSettings();

			string first = user.OutputConfigurationsPath;

			Assert.EndsWith("\\", first);
			Assert.Equal(first, user.OutputConfigurationsPath);
		}

		/// <summary>
		/// The novelty start date stored as the default on the first read is read again.
		/// </summary>
		[Fact]
		public void NoveltyStartDateDefaultIsReadAgain()
		{
			UserSettings user = NewUserSettings();

			Assert.Equal(DateTime.Today.AddYears(-2), user.NoveltyStartDate);
			Assert.Equal(DateTime.Today.AddYears(-2), user.NoveltyStartDate);
		}

		/// <summary>
		/// A novelty start date that a settings file holds as date text is read as that date.
		/// </summary>
		[Fact]
		public void NoveltyStartDateStoredAsDateTextIsRead()
		{
			UserSettings user = NewUserSettings();
			user.SetValue("noveltyStartDate", new DateTime(2020, 5, 17).ToString());

			Assert.Equal(new DateTime(2020, 5, 17), user.NoveltyStartDate);
		}

		/// <summary>
		/// A novelty start date set before any read is kept.
		/// </summary>
		[Fact]
		public void NoveltyStartDateSetBeforeAnyReadIsKept()
		{
			UserSettings user = NewUserSettings();

			user.NoveltyStartDate = new DateTime(2021, 3, 4);

			Assert.Equal(new DateTime(2021, 3, 4), user.NoveltyStartDate);
		}

		/// <summary>
		/// A next rendering mode set before any read is kept, not replaced by -1 (none pending).
		/// </summary>
		[Fact]
		public void NextRenderingModeSetBeforeAnyReadIsKept()
		{
			UserSettings user = NewUserSettings();

			user.NextRenderingMode = 0;

			Assert.Equal(0, user.NextRenderingMode);
		}

		/// <summary>
		/// Turning global illumination off and on again is announced under its own key, not the shadow key.
		/// </summary>
		[Fact]
		public void GlobalIlluminationChangeIsAnnouncedUnderItsOwnKey()
		{
			UserSettings user = NewUserSettings();
			List<string> keys = new List<string>();
			EventHandler<SettingChangedEventArgs> listener = (sender, e) => keys.Add(e.Key);
			Get.PritezaSettings.SettingChanged += listener;
			try
			{
				user.IsGlobalIlluminationEnabled = false;
				user.IsGlobalIlluminationEnabled = true;
			}
			finally
			{
				Get.PritezaSettings.SettingChanged -= listener;
			}

			Assert.Equal(new[] { "is-global-illumination-enabled", "is-global-illumination-enabled" }, keys);
		}
	}
}
