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
    /// The measurement unit of the preferences: the dialog shows the user's unit, and the unit chosen in it and
    /// confirmed with OK is the user's unit and measurement system afterwards.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PreferencesUnitTests
    {
        [Fact]
        public void UnitChosenInThePreferencesIsTheUsersUnitAfterOk()
        {
            if (EditionManager.LanguagesNode == null)
            {
                XMLArchive edition = new XMLArchive { FilePath = Path.Combine(Get.PritezaSettings.PritezaPath, "ViewerEdition.xml") };
                edition.Load();
                EditionManager.LanguagesNode = edition.RootNode.SubNodes["languages"];
            }
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            Unit.MeasurementSystem system = user.CurrentMeasurementSystem;
            Unit unit = user.CurrentUnit;
            user.CurrentMeasurementSystem = Unit.MeasurementSystem.Metric;
            user.CurrentUnit = Unit.cm;
            try
            {
                using (PreferencesForm form = new PreferencesForm())
                {
                    form.ShowDialog(null, null);
                    Application.DoEvents();
                    ComboBox units = (ComboBox)typeof(PreferencesForm).GetField("measurementSystemBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    Assert.Equal(FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")", units.SelectedItem?.ToString());

                    units.SelectedIndex = units.Items.IndexOf(FrameworkStrings.INCHES);
                    ((Button)typeof(PreferencesForm).GetField("m_button1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                    Application.DoEvents();

                    Assert.Equal(Unit.MeasurementSystem.Imperial, user.CurrentMeasurementSystem);
                    Assert.Same(Unit.inch, user.CurrentUnit);
                    Assert.True(form.CurrentUnitChanged);
                }
            }
            finally
            {
                user.CurrentMeasurementSystem = system;
                user.CurrentUnit = unit;
                user.DefaultEdgeType = edge;
            }
        }
    }
}
