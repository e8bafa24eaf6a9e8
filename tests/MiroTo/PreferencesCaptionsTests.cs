using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Priteza.MiroTo.Preferences;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The preferences dialog's captions as the program builds the dialog: each tab, group, label, check box and radio
    /// button names its setting (the designer's placeholders, "Tab page 5", "Label 73", "Check box 2", told the user
    /// nothing), and a label that does not grow with its caption is wide enough to show it.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PreferencesCaptionsTests
    {
        [Fact]
        public void EveryCaptionOfTheDialogNamesItsSettingAndIsShownInFull()
        {
            using (PreferencesForm form = new PreferencesForm())
            {
                var controls = typeof(PreferencesForm).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                    .Select(f => f.GetValue(form)).OfType<Control>()
                    .Where(c => c is TabPage || c is Label || c is ButtonBase || c is GroupBox).ToList();
                Assert.Empty(controls.Where(c => Regex.IsMatch(c.Text, @"^(Tab page|Group box|Label|Check box|Radio button|Button) \d+$")).Select(c => c.Text));
                Assert.Empty(controls.OfType<Label>().Where(l => !l.AutoSize && TextRenderer.MeasureText(l.Text, l.Font).Width > l.Width).Select(l => l.Text));
            }
        }
    }
}
