/*
 * Drives PreferencesOutputControl through its private load and save methods and its private
 * controls, by reflection. The first test writes a folder and the inverted save-with-project flag
 * through the page and saves the settings. It then reads the settings file into a new
 * PritezaSettings and a new page, and restores the user's values in finally. The second checks
 * that ValidPath refuses an empty or rootless path. The third clicks the browse button on a folder
 * beneath a file and catches the message box with a timer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.MiroTo.Preferences;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The output page of the preferences: what it is given is written to the user settings, saved with
    /// them, read back from the settings file and shown again.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PreferencesOutputControlTests
    {
        [Fact]
        public void ChangedOutputPreferencesAreSavedAndShownAgain()
        {
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            string path = user.OutputConfigurationsPath;
            // The current values are kept so finally can write them back and save again, leaving
            // the settings file as it was.
            bool withProject = user.SaveOutputSettingsWithProject;
            try
            {
                using (var page = new PreferencesOutputControl())
                {
                    Invoke(page, "LoadFromPreferences");
                    Assert.Equal(withProject, Field<CheckBox>(page, "m_checkBoxSaveOutputSettingsWithProject").Checked);
                    Field<TextBox>(page, "m_textBoxPathToConfigurations").Text = "D:\\Out\\Cfg";
                    // Inverting the flag makes the saved value differ from the loaded one,
                    // whatever it was.
                    Field<CheckBox>(page, "m_checkBoxSaveOutputSettingsWithProject").Checked = !withProject;
                    Invoke(page, "SaveToPreferences");
                }
                // Saving writes the settings file, which the new PritezaSettings then reads.
                Get.PritezaSettings.SaveSettings(false);

                // A separate settings object reads the file, so the check does not see the
                // in-memory values.
                var reread = new PritezaSettings();
                reread.Initialize(Get.PritezaSettings.PathToSettingsFile, null);
                // The folder is read back with a closing separator.
                Assert.Equal("D:\\Out\\Cfg\\", reread.CurrentUserSettings.OutputConfigurationsPath);
                Assert.Equal(!withProject, reread.CurrentUserSettings.SaveOutputSettingsWithProject);

                using (var page = new PreferencesOutputControl())
                {
                    Invoke(page, "LoadFromPreferences");
                    // A new page loads from the saved settings and must show the folder with its
                    // closing separator.
                    Assert.Equal("D:\\Out\\Cfg\\", Field<TextBox>(page, "m_textBoxPathToConfigurations").Text);
                    Assert.Equal(!withProject, Field<CheckBox>(page, "m_checkBoxSaveOutputSettingsWithProject").Checked);
                }
            }
            finally
            {
                user.OutputConfigurationsPath = path;
                user.SaveOutputSettingsWithProject = withProject;
                Get.PritezaSettings.SaveSettings(false);
            }
        }

        [Fact]
        public void AnEmptyOrRootlessFolderIsRefused()
        {
            using (var page = new PreferencesOutputControl())
            {
                // ValidPath is private and called directly, with no dialog involved.
                Assert.False((bool)Invoke(page, "ValidPath", ""));
                // A relative path has no drive or root.
                Assert.False((bool)Invoke(page, "ValidPath", "Out\\Cfg"));
            }
        }

        /// <summary>
        /// The browse button on a well-formed folder that cannot be made (beneath a file): the page says the path is
        /// invalid and keeps it, instead of the click throwing.
        /// </summary>
        [Fact]
        public void BrowsingFromAFolderThatCannotBeMadeTellsTheInvalidPath()
        {
            // GetTempFileName creates the file, so a folder beneath it cannot be made although the
            // path is well-formed.
            string file = Path.GetTempFileName();
            try
            {
                // Written with backslashes throughout, as a Windows path.
                string folder = file.Replace('/', '\\') + "\\Cfg";
                string told = null;
                using (var page = new PreferencesOutputControl())
                using (var timer = new Timer { Interval = 100 })
                {
                    Field<TextBox>(page, "m_textBoxPathToConfigurations").Text = folder;
                    // The timer ticks every 100 ms while the click runs; once the message box is
                    // visible it records its text and closes it.
                    timer.Tick += (o, e) =>
                    {
                        // Ticks before the box appears do nothing.
                        if (!PritezaMessageBox.MessageBox.Visible) return;
                        told = Field<Label>(PritezaMessageBox.MessageBox, "m_labelText").Text;
                        PritezaMessageBox.MessageBox.Close();
                    };
                    timer.Start();
                    Invoke(page, "OnClick_ButtonChangeConfigurationsPath", null, EventArgs.Empty);
                    // The text box still holds the folder it was given.
                    Assert.Equal(folder, Field<TextBox>(page, "m_textBoxPathToConfigurations").Text);
                }
                // The shown text must equal ControlsStrings.INVALID_PATH, looked up by name in the
                // page's assembly.
                Assert.Equal(typeof(PreferencesOutputControl).Assembly.GetType("Priteza.MiroTo.ControlsStrings").GetField("INVALID_PATH").GetValue(null), told);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Reads a private instance field by name; the target's runtime type must declare it
        /// itself.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Invokes a private instance method by name with the given arguments; GetMethod by name
        /// alone throws when the name is overloaded.
        /// </summary>
        private static object Invoke(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
