using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Edition;
using Priteza.Framework.Settings;
using Priteza.MiroTo.Preferences;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The preferences dialog as the program makes and shows it (its skinned pages, the wall and mural material
    /// pages among them, read their icons from the shipped skin): a preference changed in it and confirmed with
    /// OK is kept after the settings are saved and read again.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PreferencesFormTests
    {
        [Fact]
        public void PreferenceChangedInTheDialogIsKeptAfterTheSettingsAreSavedAndRead()
        {
            // The program opens the preferences once its edition is loaded: the dialog lists the edition's languages.
            if (EditionManager.LanguagesNode == null)
            {
                XMLArchive edition = new XMLArchive { FilePath = Path.Combine(Get.PritezaSettings.PritezaPath, "ViewerEdition.xml") };
                edition.Load();
                EditionManager.LanguagesNode = edition.RootNode.SubNodes["languages"];
            }
            // The tiling page shows the default edge's profile from the edge catalogue, an MS Access database that is
            // not on this machine: the user's default edge is one without a profile.
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            bool bumped = Get.PritezaSettings.UseBumpedBorders;
            try
            {
                using (PreferencesForm form = new PreferencesForm())
                {
                    form.ShowDialog(null, null);
                    Application.DoEvents();
                    CheckBox borders = Field<CheckBox>(form, "chkUseBumpedBorders");
                    Assert.Equal(bumped, borders.Checked);

                    borders.Checked = !bumped;
                    Field<Button>(form, "m_button1").PerformClick();
                    Application.DoEvents();
                    Assert.False(form.Visible);
                }
                Get.PritezaSettings.SaveSettings(false);

                PritezaSettings reread = new PritezaSettings();
                reread.Initialize(Get.PritezaSettings.PathToSettingsFile, null);
                Assert.Equal(!bumped, reread.UseBumpedBorders);
            }
            finally
            {
                Get.PritezaSettings.UseBumpedBorders = bumped;
                user.DefaultEdgeType = edge;
                Get.PritezaSettings.SaveSettings(false);
            }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
