using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Edition;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MelneNix
{
    /// <summary>
    /// The viewer's settings dialog, opened once the edition is loaded, as the main form's Settings command opens it.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SettingsDialogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SettingsDialogTests-" + Guid.NewGuid().ToString("N"));

        public SettingsDialogTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            if (EditionManager.LanguagesNode == null)
            {
                XMLArchive edition = new XMLArchive { FilePath = Path.Combine(Get.PritezaSettings.PritezaPath, "ViewerEdition.xml") };
                edition.Load();
                EditionManager.LanguagesNode = edition.RootNode.SubNodes["languages"];
            }
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Ultra image quality (3) saved where the video controller has too little RAM to list it: the dialog opens
        /// with the highest listed level.
        /// </summary>
        [Fact]
        public void SavedUltraQuality_OpensWithTheHighestListedLevel()
        {
            Get.PritezaSettings.CurrentUserSettings.ImageQuality = 3;
            using (var dialog = new global::MelneNix.Controls.SettingsDialog())
            {
                // Loads the dialog without its modal loop.
                ((Form)dialog).Show();
                var quality = (ComboBox)dialog.GetType().GetField("m_comboBoxImageQuality", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.InRange(quality.Items.Count, 3, 4);
                Assert.Equal(quality.Items.Count - 1, quality.SelectedIndex);
                dialog.Close();
            }
        }
    }
}
