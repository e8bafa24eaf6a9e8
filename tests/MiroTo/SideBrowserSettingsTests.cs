/*
 * Works on the shared SideBrowserSettings and SideBrowserSettingsManager singletons and puts them
 * back afterwards. The first test captures the settings text, changes an entry, assigns the
 * captured text back and checks that the catalogues are parsed from it again. The second test
 * saves a profile for one catalogue, reloads all profiles, checks that the loaded profile holds
 * every default catalogue, and then deletes the profile folder and reloads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.MiroTo.BasketBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The side browser's catalogues: which are shown and under which key, kept as the text the designer saves
    /// in its module settings, and as profiles in the user data folder.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SideBrowserSettingsTests
    {
        [Fact]
        public void HiddenCatalogueAndItsKeyComeBackFromTheSavedText()
        {
            SideBrowserSettings settings = SideBrowserSettings.Instance;
            // The text as it was before the test, assigned back in finally so that later tests see
            // unchanged settings.
            string before = settings.SideBrowserItemsSettings;
            try
            {
                // Tiles gets the shortcut K and false as the first flag, which GetSettings later
                // reports as Item1.
                settings.SetSideBrowserItemSettings(DatabaseTypes.Tiles, "K", false, true);
                string saved = settings.SideBrowserItemsSettings;
                // This is changed to T and true after the text was captured, so the asserts below
                // pass only if assigning the captured text brings back K and false.
                settings.SetSideBrowserItemSettings(DatabaseTypes.Tiles, "T", true, true);

                // Saved text of a catalogue this version does not have is passed over.
                settings.SideBrowserItemsSettings = "9999 True True X;" + saved;

                Assert.Equal("K", settings.GetShortcut(DatabaseTypes.Tiles));
                Assert.False(settings.GetSettings()[DatabaseTypes.Tiles].Item1);
                // Sanitary was never changed by this test, so its first flag stays true.
                Assert.True(settings.GetSettings()[DatabaseTypes.Sanitary].Item1);
                // The unknown catalogue 9999 from the assigned text does not become a key.
                Assert.False(settings.GetSettings().ContainsKey((DatabaseTypes)9999));
            }
            finally
            {
                settings.SideBrowserItemsSettings = before;
            }
        }

        [Fact]
        public void SavedProfileIsCompletedWithTheDefaultCatalogues()
        {
            SideBrowserSettingsManager manager = SideBrowserSettingsManager.Instance;
            // This folder is deleted as a whole in finally, and LoadSettings is called again so
            // that the manager drops the test profile.
            string folder = Path.Combine(Get.PritezaSettings.UserDataPath, "CustomSideBrowserSettings");
            try
            {
                manager.SaveItem("Tiler", new SideBrowserProfileItem("Tiler")
                {
                    Name = "Tiler",
                    ItemSettings = new List<SideBrowserItemSettings> { new SideBrowserItemSettings(DatabaseTypes.Tiles, false, false, "Q") },
                });
                manager.LoadSettings();

                SideBrowserProfileItem profile = manager.SideBrowserSettingsItems.Single(p => p.ID == "Tiler");
                SideBrowserItemSettings tiles = profile.ItemSettings.Single(i => i.DatabaseType == DatabaseTypes.Tiles);
                Assert.Equal(new object[] { false, false, "Q" }, new object[] { tiles.VisibleInPriteza, tiles.VisibleInConsultationMode, tiles.ShortCutText });
                Assert.Equal(SideBrowserSettings.Instance.CreateDefaultSideBrowserSettings().Keys, profile.ItemSettings.Select(i => i.DatabaseType));
                // The built-in Default profile comes first, ahead of the saved one.
                Assert.Equal("Default", manager.SideBrowserSettingsItems.First().ID);
            }
            finally
            {
                Directory.Delete(folder, true);
                manager.LoadSettings();
            }
        }
    }
}
