using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Edition;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.Preferences;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The preferences dialog as the program makes and shows it (its skinned pages, the wall and mural material
    /// pages among them, read their icons from the shipped skin). It is shown as "ShowPreferences" shows it, modal
    /// (SystemDialogController, which holds it, holds WPF forms and cannot load on Mono): preferences changed in it and
    /// confirmed with OK are saved with the settings, and a fresh read of the settings holds them.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PreferencesFormTests
    {
        [Fact]
        public void PreferencesChangedInTheDialogAreKeptAfterOkAndAFreshReadOfTheSettings()
        {
            LoadEditionLanguages();
            PritezaSettings settings = Get.PritezaSettings;
            UserSettings user = settings.CurrentUserSettings;
            // The tiling page shows the default edge's profile from the edge catalogue, an MS Access database that is
            // not on this machine: the user's default edge is one without a profile.
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            Unit.MeasurementSystem system = user.CurrentMeasurementSystem;
            Unit unit = user.CurrentUnit;
            user.CurrentMeasurementSystem = Unit.MeasurementSystem.Metric;
            user.CurrentUnit = Unit.cm;
            bool bumped = settings.UseBumpedBorders;
            int speed = user.AnimationSpeed;
            int quality = user.ImageQuality;
            string outputPath = user.OutputConfigurationsPath;
            string catalogues = SideBrowserSettings.Instance.SideBrowserItemsSettings;
            string profile = ModuleProperties.Instance.SelectedSideBrowserSettingsID;
            object[] network = { settings.UseCustomProxy, settings.ProxyHost, settings.EnableUseNetworkUpdateServer, settings.NetworkServerAddress, settings.PhotoTuningAntialiasing };
            settings.UseCustomProxy = settings.EnableUseNetworkUpdateServer = false;
            settings.PhotoTuningAntialiasing = FrameworkEnum.AntialiasingType.Subsampling;
            // The viewer's settings dialog sets image qualities up to 3; the dialog shows them.
            user.ImageQuality = 2;
            try
            {
                using (PreferencesForm form = new PreferencesForm())
                using (Timer timer = new Timer { Interval = 100 })
                {
                    string shownUnit = null;
                    object[] shown = null, followed = null;
                    System.Exception failure = null;
                    timer.Tick += (s, e) =>
                    {
                        timer.Stop();
                        try
                        {
                            shownUnit = Field<ComboBox>(form, "measurementSystemBox").SelectedItem?.ToString();
                            shown = new object[] { Field<CheckBox>(form, "chkUseBumpedBorders").Checked, Field<ComboBox>(form, "cbImageQuality").SelectedIndex,
                                Field<ComboBox>(form, "comboBoxAntialiazing").SelectedIndex, Field<ComboBox>(form, "cbSideBrowserProfiles").SelectedItem != null,
                                Field<Control>(form, "txtProxyAddress").Enabled, Field<Control>(form, "txtNetworkServerAddress").Enabled };
                            // The proxy's and the network server's fields follow their check boxes.
                            Field<CheckBox>(form, "cbUseCustomProxy").Checked = true;
                            Field<CheckBox>(form, "cbUseNetworkServer").Checked = true;
                            followed = new object[] { Field<Control>(form, "txtProxyAddress").Enabled, Field<Control>(form, "txtProxyPassword").Enabled,
                                Field<Control>(form, "txtNetworkServerAddress").Enabled, Field<Control>(form, "gbLocalSourceDBPath").Enabled };

                            Field<Control>(form, "txtProxyAddress").Text = "proxy.test";
                            Field<Control>(form, "txtNetworkServerAddress").Text = "server.test";
                            Field<CheckBox>(form, "chkUseBumpedBorders").Checked = !bumped;
                            ComboBox units = Field<ComboBox>(form, "measurementSystemBox");
                            units.SelectedIndex = units.Items.IndexOf(FrameworkStrings.INCHES);
                            Field<ComboBox>(form, "comboBoxAntialiazing").SelectedIndex = 0;
                            Field<TrackBar>(form, "Navigation_trackBar").Value = 7;
                            ComboBox profiles = Field<ComboBox>(form, "cbSideBrowserProfiles");
                            profiles.SelectedItem = profiles.Items.Cast<SideBrowserProfileItem>().Single(p => p.ID == "Kitchen");
                            Field<TextBox>(Field<PreferencesOutputControl>(form, "m_outputControl"), "m_textBoxPathToConfigurations").Text = "D:\\Out\\Cfg";
                        }
                        catch (System.Exception ex)
                        {
                            failure = ex;
                        }
                        Field<Button>(form, "m_button1").PerformClick();
                    };
                    // The dialog is changed once it is shown (its boxes are filled while it loads).
                    form.Shown += (s, e) => timer.Start();
                    // ShowPreferences saves the settings when the dialog answers OK.
                    Assert.Equal(DialogResult.OK, form.ShowDialog((IWin32Window)null));
                    Assert.Null(failure);
                    Assert.False(form.Visible);
                    Assert.Equal(FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")", shownUnit);
                    Assert.Equal(new object[] { bumped, 2, 1, true, false, false }, shown);
                    Assert.Equal(new object[] { true, true, true, false }, followed);
                    Assert.True(form.CurrentUnitChanged);
                    settings.SaveSettings(true);
                }

                PritezaSettings reread = new PritezaSettings();
                reread.Initialize(settings.PathToSettingsFile, null);
                Assert.Equal(Unit.MeasurementSystem.Imperial, reread.CurrentUserSettings.CurrentMeasurementSystem);
                Assert.Same(Unit.inch, reread.CurrentUserSettings.CurrentUnit);
                Assert.Equal(!bumped, reread.UseBumpedBorders);
                Assert.True(reread.UseCustomProxy);
                Assert.Equal("proxy.test", reread.ProxyHost);
                Assert.True(reread.EnableUseNetworkUpdateServer);
                Assert.Equal("server.test", reread.NetworkServerAddress);
                Assert.Equal(FrameworkEnum.AntialiasingType.None, reread.PhotoTuningAntialiasing);
                Assert.Equal(7, reread.CurrentUserSettings.AnimationSpeed);
                // The folder is read back with a closing separator.
                Assert.Equal("D:\\Out\\Cfg\\", reread.CurrentUserSettings.OutputConfigurationsPath);

                // The side browser took the chosen profile's catalogues, kept as the text of the module's settings:
                // read from that text, the dialog opens on that profile.
                Assert.Equal("Kitchen", ModuleProperties.Instance.SelectedSideBrowserSettingsID);
                string saved = SideBrowserSettings.Instance.SideBrowserItemsSettings;
                SideBrowserSettings.Instance.SideBrowserItemsSettings = catalogues;
                SideBrowserSettings.Instance.SideBrowserItemsSettings = saved;
                ModuleProperties.Instance.SelectedSideBrowserSettingsID = null;
                using (PreferencesForm form = new PreferencesForm())
                {
                    form.ShowDialog(null, null);
                    Application.DoEvents();
                    Assert.Equal("Kitchen", ((SideBrowserProfileItem)Field<ComboBox>(form, "cbSideBrowserProfiles").SelectedItem).ID);
                    form.PerformCancelButtonClick();
                }
            }
            finally
            {
                user.CurrentMeasurementSystem = system;
                user.CurrentUnit = unit;
                user.DefaultEdgeType = edge;
                user.AnimationSpeed = speed;
                user.ImageQuality = quality;
                user.OutputConfigurationsPath = outputPath;
                settings.UseBumpedBorders = bumped;
                settings.UseCustomProxy = (bool)network[0];
                settings.ProxyHost = (string)network[1];
                settings.EnableUseNetworkUpdateServer = (bool)network[2];
                settings.NetworkServerAddress = (string)network[3];
                settings.PhotoTuningAntialiasing = (FrameworkEnum.AntialiasingType)network[4];
                SideBrowserSettings.Instance.SideBrowserItemsSettings = catalogues;
                ModuleProperties.Instance.SelectedSideBrowserSettingsID = profile;
                settings.SaveSettings(false);
            }
        }

        [Fact]
        public void EveryTabLabelCheckBoxAndButtonOfTheDialogHasACaption()
        {
            using (PreferencesForm form = new PreferencesForm())
            {
                var uncaptioned = typeof(PreferencesForm).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                    .Where(f => typeof(TabPage).IsAssignableFrom(f.FieldType) || typeof(Label).IsAssignableFrom(f.FieldType)
                        || typeof(ButtonBase).IsAssignableFrom(f.FieldType) || typeof(GroupBox).IsAssignableFrom(f.FieldType))
                    .Where(f => string.IsNullOrEmpty(((Control)f.GetValue(form)).Text))
                    .Select(f => f.Name);
                Assert.Empty(uncaptioned);
                Assert.Equal("OK", Field<Button>(form, "m_button1").Text);
                Assert.Equal("Use custom proxy", Field<CheckBox>(form, "cbUseCustomProxy").Text);
            }
        }

        [Fact]
        public void EveryFilledBoxOfTheDialogIsAsWideAsItsLongestEntry()
        {
            LoadEditionLanguages();
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            try
            {
                using (PreferencesForm form = new PreferencesForm())
                {
                    form.ShowDialog(null, null);
                    Application.DoEvents();
                    // The box shows an entry in full beside its drop-down button ("English", "Inches" were cut).
                    var cut = typeof(PreferencesForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Select(f => f.GetValue(form) as AdvancedComboBox).Where(box => box != null)
                        .SelectMany(box => box.Items.Cast<object>().Where(item => TextRenderer.MeasureText(item.ToString(), box.Font).Width + box.ButtonWidth + 6 > box.Width))
                        .Select(item => item.ToString()).ToList();
                    form.PerformCancelButtonClick();
                    Assert.Empty(cut);
                }
            }
            finally
            {
                user.DefaultEdgeType = edge;
            }
        }

        [Fact]
        public void EveryTabShowsItsControlsWholeApartAndNamedAndTheBottomButtonsRunTheirHandlers()
        {
            LoadEditionLanguages();
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            try
            {
                using (PreferencesForm form = new PreferencesForm())
                using (Timer timer = new Timer { Interval = 100 })
                {
                    List<string> faults = new List<string>();
                    Dictionary<string, string> labels = new Dictionary<string, string>(), reached = new Dictionary<string, string>();
                    timer.Tick += (s, e) =>
                    {
                        timer.Stop();
                        try
                        {
                            FindLayoutFaults(form, form.Text, faults);
                            // Each box of the user's data is named by the label beside it.
                            foreach (FieldInfo field in typeof(PreferencesForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                                .Where(f => typeof(TextBoxBase).IsAssignableFrom(f.FieldType) || typeof(ComboBox).IsAssignableFrom(f.FieldType)))
                            {
                                Control box = (Control)field.GetValue(form);
                                // And on Updates the proxy's address box.
                                if (box.Parent == Field<TabPage>(form, "m_tabPage1") || field.Name == "txtProxyAddress")
                                {
                                    labels[field.Name] = box.Parent.Controls.OfType<Label>().Where(l => l.Right <= box.Left && l.Top < box.Bottom && l.Bottom > box.Top)
                                        .OrderBy(l => box.Left - l.Right).FirstOrDefault()?.Text;
                                }
                            }
                            // The bottom buttons run their handlers: export and compare open the dialogs of the program's dialog
                            // hub, reset also names the main form, and Mono can load neither (they hold WPF forms).
                            foreach (Button button in new[] { "m_button4", "m_button5", "m_button6" }.Select(name => Field<Button>(form, name)))
                            {
                                try
                                {
                                    button.PerformClick();
                                }
                                catch (System.SystemException ex) when (ex is System.TypeLoadException || ex is System.BadImageFormatException)
                                {
                                    reached[button.Text] = Regex.Match(ex.Message, "SystemDialogController|MainPritezaForm").Value;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            faults.Add(ex.ToString());
                        }
                        form.PerformCancelButtonClick();
                    };
                    form.Shown += (s, e) => timer.Start();
                    form.ShowDialog((IWin32Window)null);

                    Assert.Empty(faults);
                    Assert.Equal(new Dictionary<string, string> { { "nameBox", "Name" }, { "companyBox", "Company" }, { "adressBox", "Address" },
                        { "emailAdressBox", "E-mail" }, { "customerIDBox", "Customer ID" }, { "txtProxyAddress", "IP address" } }, labels);
                    Assert.Equal(new Dictionary<string, string> { { "Export settings", "SystemDialogController" }, { "Reset settings", "MainPritezaForm" },
                        { "Compare settings", "SystemDialogController" } }, reached);
                }
            }
            finally
            {
                user.DefaultEdgeType = edge;
            }
        }

        /// <summary>
        /// The shown controls of a page, group box or panel lie apart from each other and inside its client area (on a page
        /// that scrolls, inside what it scrolls), and so do those of the group boxes and panels among them and those of each
        /// page of a tab control among them, each page shown in turn.
        /// </summary>
        private static void FindLayoutFaults(Control parent, string tab, List<string> faults)
        {
            List<Control> shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToList();
            Rectangle area = parent is ScrollableControl && ((ScrollableControl)parent).AutoScroll ? parent.DisplayRectangle : parent.ClientRectangle;
            for (int i = 0; i < shown.Count; i++)
            {
                if (!area.Contains(shown[i].Bounds))
                {
                    faults.Add(tab + ": " + shown[i].GetType().Name + " '" + shown[i].Text + "' " + shown[i].Bounds + " outside '" + parent.Text + "' " + area);
                }
                faults.AddRange(shown.Skip(i + 1).Where(c => c.Bounds.IntersectsWith(shown[i].Bounds))
                    .Select(c => tab + ": " + shown[i].GetType().Name + " '" + shown[i].Text + "' " + shown[i].Bounds + " overlaps " + c.GetType().Name + " '" + c.Text + "' " + c.Bounds));
                if (shown[i] is TabControl)
                {
                    foreach (TabPage page in ((TabControl)shown[i]).TabPages)
                    {
                        ((TabControl)shown[i]).SelectedTab = page;
                        Application.DoEvents();
                        FindLayoutFaults(page, page.Text, faults);
                    }
                }
                else if (shown[i] is GroupBox || shown[i] is Panel)
                {
                    FindLayoutFaults(shown[i], tab, faults);
                }
            }
        }

        /// <summary>The program opens the preferences once its edition is loaded: the dialog lists the edition's languages.</summary>
        private static void LoadEditionLanguages()
        {
            if (EditionManager.LanguagesNode == null)
            {
                XMLArchive edition = new XMLArchive { FilePath = Path.Combine(Get.PritezaSettings.PritezaPath, "ViewerEdition.xml") };
                edition.Load();
                EditionManager.LanguagesNode = edition.RootNode.SubNodes["languages"];
            }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }
    }
}
