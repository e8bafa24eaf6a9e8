using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Edition;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Graphics;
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
            // The dialog switches to imperial, which shows its own default sizes, and OK stores them under imperial.
            user.CurrentMeasurementSystem = Unit.MeasurementSystem.Imperial;
            double wall = user.WallHeight, door = user.DoorWidth;
            user.CurrentMeasurementSystem = Unit.MeasurementSystem.Metric;
            object[] stored = { user.WallHeight, user.DoorWidth, user.HollowDepth, user.CountertopHeight };
            object[] userData = { user.CurrentName, user.CurrentCompany, user.CurrentUserEmail, user.ShowTooltips, user.RecoverInfo, user.CurrentLanguage, user.CountDaysRecoverProjects,
                user.VisualizationQuality, settings.DefaultSkyName };
            string sky = null;
            user.CurrentLanguage = "English";
            user.CountDaysRecoverProjects = 14;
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
                {
                    string shownUnit = null, shownWall = null;
                    object[] shown = null, followed = null, sizes = null;
                    // The dialog is changed once it is shown (its boxes are filled while it loads); ShowPreferences saves the
                    // settings when the dialog answers OK.
                    ChangeAndConfirm(form, () =>
                    {
                        shownUnit = Field<ComboBox>(form, "measurementSystemBox").SelectedItem?.ToString();
                        shown = new object[] { Field<CheckBox>(form, "chkUseBumpedBorders").Checked, Field<ComboBox>(form, "cbImageQuality").SelectedIndex,
                            Field<ComboBox>(form, "comboBoxAntialiazing").SelectedIndex, Field<ComboBox>(form, "cbSideBrowserProfiles").SelectedItem != null,
                            Field<Control>(form, "txtProxyAddress").Enabled, Field<Control>(form, "txtNetworkServerAddress").Enabled };
                        sizes = new[] { "nudWallHeight", "nudIndoorDoorWidth", "nudIndoorOpeningDepth", "nudCounterTopHeight" }
                            .Select(name => (object)(double)Field<NumericUpDownEx>(form, name).Value).ToArray();
                        // The sizes are stored in mm and shown in the unit of the settings.
                        shownWall = Shown(Field<NumericUpDownEx>(form, "nudWallHeight"));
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
                        Field<Control>(form, "nameBox").Text = "Anna Berg";
                        Field<Control>(form, "companyBox").Text = "Berg Bad GmbH";
                        Field<Control>(form, "emailAdressBox").Text = "anna@berg-bad.de";
                        Field<CheckBox>(form, "cbShowTooltips").Checked = !(bool)userData[3];
                        Field<CheckBox>(form, "checkboxRecoverInfo").Checked = !(bool)userData[4];
                        // Typed as a user types it, in the unit shown (inches), and confirmed.
                        Type(Field<NumericUpDownEx>(form, "nudWallHeight"), "100");
                        Field<ComboBox>(form, "languageBox").SelectedItem = "German";
                        Field<ComboBox>(form, "visualizationModeBox").SelectedIndex = 2;
                        ComboBox skies = Field<ComboBox>(form, "comboBoxSkies");
                        skies.SelectedIndex = skies.Items.Count - 1;
                        sky = Field<List<string>>(form, "skyKeys")[skies.SelectedIndex];
                    });
                    Assert.False(form.Visible);
                    Assert.Equal(FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")", shownUnit);
                    Assert.Equal(new object[] { bumped, 2, 1, true, false, false }, shown);
                    Assert.Equal(new object[] { true, true, true, false }, followed);
                    Assert.True(form.CurrentUnitChanged);
                    Assert.Equal(stored, sizes);
                    Assert.Equal((double)stored[0] / 10 + " " + Unit.cm, shownWall);
                    Assert.Equal("German", user.CurrentLanguage);
                    Assert.True(form.DoReset);
                }

                PritezaSettings reread = SavedAndReread();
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
                foreach (UserSettings kept in new[] { user, reread.CurrentUserSettings })
                {
                    Assert.Equal(new object[] { "Anna Berg", "Berg Bad GmbH", "anna@berg-bad.de", !(bool)userData[3], !(bool)userData[4], "German", 2540.0, 14 },
                        new object[] { kept.CurrentName, kept.CurrentCompany, kept.CurrentUserEmail, kept.ShowTooltips, kept.RecoverInfo, kept.CurrentLanguage, kept.WallHeight,
                            kept.CountDaysRecoverProjects });
                }
                Assert.Equal(door, reread.CurrentUserSettings.DoorWidth);
                Assert.Equal(GraphicQuality.HighQuality, reread.CurrentUserSettings.VisualizationQuality);
                Assert.NotNull(sky);
                Assert.Equal(sky, reread.DefaultSkyName);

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
                    Assert.Equal(new object[] { "Anna Berg", "100\"" },
                        new object[] { Field<Control>(form, "nameBox").Text, Shown(Field<NumericUpDownEx>(form, "nudWallHeight")) });
                    form.PerformCancelButtonClick();
                }
            }
            finally
            {
                user.CurrentMeasurementSystem = Unit.MeasurementSystem.Imperial;
                user.WallHeight = wall;
                user.DoorWidth = door;
                user.CurrentName = (string)userData[0];
                user.CurrentCompany = (string)userData[1];
                user.CurrentUserEmail = (string)userData[2];
                user.ShowTooltips = (bool)userData[3];
                user.RecoverInfo = (bool)userData[4];
                user.CurrentLanguage = (string)userData[5];
                user.CountDaysRecoverProjects = (int)userData[6];
                user.VisualizationQuality = (GraphicQuality)userData[7];
                settings.DefaultSkyName = (string)userData[8];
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
        public void AnEMailAddressOfTheWrongFormIsToldOnOkAndNotStored()
        {
            LoadEditionLanguages();
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            string email = user.CurrentUserEmail;
            try
            {
                using (PreferencesForm form = new PreferencesForm())
                using (Timer timer = new Timer { Interval = 100 })
                {
                    global::Priteza.Framework.UI.PritezaMessageBox box = global::Priteza.Framework.UI.PritezaMessageBox.MessageBox;
                    string told = null;
                    bool open = false;
                    int ticks = 0;
                    timer.Tick += (o, e) =>
                    {
                        // The box tells the refusal; without one the dialog is closed after 30 s, so no run hangs.
                        if (box.Visible || ++ticks > 300)
                        {
                            timer.Stop();
                            told = box.Visible ? Field<Label>(box, "m_labelText").Text : null;
                            box.Close();
                            form.BeginInvoke((System.Action)(() => { open = form.Visible; form.PerformCancelButtonClick(); }));
                        }
                        else if (ticks == 1)
                        {
                            Field<Control>(form, "emailAdressBox").Text = "not-an-address";
                            // Pressed after this tick, so the timer goes on while the box is shown.
                            form.BeginInvoke((System.Action)(() => Field<Button>(form, "m_button1").PerformClick()));
                        }
                    };
                    form.Shown += (o, e) => timer.Start();
                    form.ShowDialog((IWin32Window)null);
                    Assert.Equal(typeof(PreferencesForm).Assembly.GetType("Priteza.MiroTo.ControlsStrings").GetField("EMAIL_HAS_INVALID_FORMAT").GetValue(null), told);
                    Assert.True(open);
                    Assert.Equal(email, user.CurrentUserEmail);
                }
            }
            finally
            {
                user.DefaultEdgeType = edge;
                user.CurrentUserEmail = email;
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
                    Dictionary<string, string> labels = new Dictionary<string, string>(), reached = new Dictionary<string, string>(), pages = new Dictionary<string, string>();
                    timer.Tick += (s, e) =>
                    {
                        timer.Stop();
                        try
                        {
                            FindLayoutFaults(form, form.Text, faults, true);
                            // Each box of the user's data is named by the label beside it.
                            foreach (FieldInfo field in typeof(PreferencesForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                                .Where(f => typeof(TextBoxBase).IsAssignableFrom(f.FieldType) || typeof(ComboBox).IsAssignableFrom(f.FieldType)))
                            {
                                Control box = (Control)field.GetValue(form);
                                // And on Updates the proxy's address box and the check mode, and the door opening direction, the
                                // visualization mode, the antialiasing and the theme.
                                if (box.Parent == Field<TabPage>(form, "m_tabPage1") || new[] { "txtProxyAddress", "cmbUpdatesCheckMode", "doorOpeningDirectionList",
                                    "visualizationModeBox", "comboBoxAntialiazing", "themeBox" }.Contains(field.Name))
                                {
                                    labels[field.Name] = box.Parent.Controls.OfType<Label>().Where(l => l.Right <= box.Left && l.Top < box.Bottom && l.Bottom > box.Top)
                                        .OrderBy(l => box.Left - l.Right).FirstOrDefault()?.Text;
                                }
                            }
                            // The Tiling and Side browser pages hold the tiling control and the catalogue grid, the Doors page the door sizes.
                            foreach (string name in new[] { "m_tilingControl", "m_databaseList", "nudIndoorDoorWidth" })
                            {
                                Control page = Field<Control>(form, name);
                                while (page != null && !(page is TabPage))
                                {
                                    page = page.Parent;
                                }
                                pages[name] = page?.Text;
                            }
                            // On Construction the default sizes stand under the captions of their settings, one row over the columns.
                            foreach (string name in new[] { "nudSeparateWallWidth", "nudWallThickness", "nudWallHeight", "nudFreeMuralHeight", "nudChannelSideThickness" })
                            {
                                Control box = Field<Control>(form, name);
                                labels[name] = box.Parent.Controls.OfType<Label>().Where(l => l.Left == box.Left && l.Top == Field<Control>(form, "m_label53").Top).FirstOrDefault()?.Text;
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
                        { "emailAdressBox", "E-mail" }, { "customerIDBox", "Customer ID" }, { "txtProxyAddress", "IP address" }, { "cmbUpdatesCheckMode", "Updates check mode" },
                        { "doorOpeningDirectionList", "Door opening direction" }, { "visualizationModeBox", "Visualization mode" }, { "comboBoxAntialiazing", "Antialiasing" },
                        { "themeBox", "Theme" }, { "nudSeparateWallWidth", "Width" }, { "nudWallThickness", "Thickness" }, { "nudWallHeight", "Height" },
                        { "nudFreeMuralHeight", "Height" }, { "nudChannelSideThickness", "Side thickness" } }, labels);
                    Assert.Equal(new Dictionary<string, string> { { "m_tilingControl", "Tiling" }, { "m_databaseList", "Side browser" }, { "nudIndoorDoorWidth", "Doors" } }, pages);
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
        /// The preferences dialog's Tiling page, the dialog shown modal as "ShowPreferences" shows it: its combo boxes list
        /// their entries with the stored choice selected, and what is changed on it is kept on OK, in the settings file too.
        /// </summary>
        [Fact]
        public void TheTilingPageShowsItsChoicesAndKeepsWhatIsChangedOnOk()
        {
            LoadEditionLanguages();
            PritezaSettings settings = Get.PritezaSettings;
            UserSettings user = settings.CurrentUserSettings;
            object[] before = { user.TileHollowAfterCreation, user.UseRandomOrientationForMultitiles, user.GlueConsumptionFixed, user.DefaultEdgeType,
                user.DefaultTilesOrientation, user.TileStartingPointsSortingCriteria };
            bool hollow = user.TileHollowAfterCreation, random = user.UseRandomOrientationForMultitiles;
            double glue = user.GlueConsumptionFixed + 1;
            // An edge without a profile: a profile is read from the edge catalogue, an MS Access database not on this machine.
            user.DefaultEdgeType = EdgeTypes.Overlap;
            user.DefaultTilesOrientation = TilesOrientationPattern.Random;
            user.TileStartingPointsSortingCriteria = TileStartingPointsSortingCriterion.CutTilesArea;
            System.Func<PreferencesForm, object[]> page = form =>
            {
                PreferencesTilingControl tiling = Field<PreferencesTilingControl>(form, "m_tilingControl");
                return new[] { "m_comboBoxDefaultTilesOrientation", "m_comboBoxStartingPointsSortingCriterion", "m_comboBoxEdgeType" }
                    .Select(name => Field<ComboBox>(tiling, name)).Select(box => (object)(box.SelectedItem + " of " + box.Items.Count))
                    .Concat(new object[] { Field<CheckBox>(tiling, "m_checkBoxUseTileHollowAfterCreation").Checked, Field<CheckBox>(tiling, "m_checkBoxUseRandomForMultitile").Checked,
                        Field<NumericUpDownEx>(tiling, "m_glueConsunptionNumeric").Value }).ToArray();
            };
            try
            {
                object[] shown = null;
                using (PreferencesForm form = new PreferencesForm())
                {
                    ChangeAndConfirm(form, () =>
                    {
                        shown = page(form);
                        PreferencesTilingControl tiling = Field<PreferencesTilingControl>(form, "m_tilingControl");
                        Field<CheckBox>(tiling, "m_checkBoxUseTileHollowAfterCreation").Checked = !hollow;
                        Field<CheckBox>(tiling, "m_checkBoxUseRandomForMultitile").Checked = !random;
                        Field<NumericUpDownEx>(tiling, "m_glueConsunptionNumeric").Value = (decimal)glue;
                        Field<ComboBox>(tiling, "m_comboBoxEdgeType").SelectedItem = FrameworkStrings.EDGE_TILE_CUT45;
                    });
                }
                Assert.Equal(new object[] { "Random of 3", "Low amount of cut tiles of 5", "Overlap of 3", hollow, random, (decimal)glue - 1 }, shown);
                foreach (UserSettings kept in new[] { user, SavedAndReread().CurrentUserSettings })
                {
                    Assert.Equal(new object[] { !hollow, !random, glue, EdgeTypes.TileCut45 },
                        new object[] { kept.TileHollowAfterCreation, kept.UseRandomOrientationForMultitiles, kept.GlueConsumptionFixed, kept.DefaultEdgeType });
                }
                using (PreferencesForm form = new PreferencesForm())
                {
                    form.ShowDialog(null, null);
                    Application.DoEvents();
                    object[] reopened = page(form);
                    form.PerformCancelButtonClick();
                    Assert.Equal(new object[] { "Random of 3", "Low amount of cut tiles of 5", "Tile cut 45° of 3", !hollow, !random, (decimal)glue }, reopened);
                }
            }
            finally
            {
                user.TileHollowAfterCreation = (bool)before[0];
                user.UseRandomOrientationForMultitiles = (bool)before[1];
                user.GlueConsumptionFixed = (double)before[2];
                user.DefaultEdgeType = (EdgeTypes)before[3];
                user.DefaultTilesOrientation = (TilesOrientationPattern)before[4];
                user.TileStartingPointsSortingCriteria = (TileStartingPointsSortingCriterion)before[5];
                settings.SaveSettings(false);
            }
        }

        /// <summary>
        /// The Phototuning page of the preferences dialog, shown as "ShowPreferences" shows it: it opens on the stored
        /// settings, and what is changed on it and confirmed with OK is kept, in memory and in the settings file.
        /// </summary>
        [Fact]
        public void ThePageShowsTheStoredPhototuningSettingsAndOkKeepsItsChanges()
        {
            LoadEditionLanguages();
            PritezaSettings settings = Get.PritezaSettings;
            UserSettings user = settings.CurrentUserSettings;
            // The tiling page reads the default edge's profile from a catalogue not on this machine: an edge without one.
            EdgeTypes edge = user.DefaultEdgeType;
            user.DefaultEdgeType = EdgeTypes.Overlap;
            bool glare = user.IsGlareEffectEnabled, whiteBalance = user.IsAutoWhiteBalanceEnabled;
            Size size = user.PhototuningFastSize;
            // Stored values other than those the page's designer shows (glare off, white balance on, 1024 x 768).
            user.IsGlareEffectEnabled = true;
            user.IsAutoWhiteBalanceEnabled = false;
            user.PhototuningFastSize = new Size(800, 600);
            try
            {
                object[] shown = null;
                using (PreferencesForm form = new PreferencesForm())
                {
                    ChangeAndConfirm(form, () =>
                    {
                        PreferencesPhototuningControl page = Field<PreferencesPhototuningControl>(form, "m_phototuningControl");
                        NumericUpDownEx[] sizes = { Field<NumericUpDownEx>(page, "m_numericImageSizeX"), Field<NumericUpDownEx>(page, "m_numericImageSizeY") };
                        shown = new object[] { Field<CheckBox>(page, "m_checkBoxIsGlareEffectEnabled").Checked, Field<CheckBox>(page, "m_checkBoxIsAutoWhiteBalanceEnabled").Checked,
                            sizes[0].Value, sizes[1].Value, Shown(sizes[0]) };
                        Field<CheckBox>(page, "m_checkBoxIsGlareEffectEnabled").Checked = false;
                        Field<CheckBox>(page, "m_checkBoxIsAutoWhiteBalanceEnabled").Checked = true;
                        Type(sizes[0], "1280");
                        Type(sizes[1], "720");
                    });
                }
                Assert.Equal(new object[] { true, false, 800m, 600m, "800" }, shown);
                foreach (UserSettings kept in new[] { user, SavedAndReread().CurrentUserSettings })
                {
                    Assert.Equal(new object[] { false, true, new Size(1280, 720) }, new object[] { kept.IsGlareEffectEnabled, kept.IsAutoWhiteBalanceEnabled, kept.PhototuningFastSize });
                }
            }
            finally
            {
                user.DefaultEdgeType = edge;
                user.IsGlareEffectEnabled = glare;
                user.IsAutoWhiteBalanceEnabled = whiteBalance;
                user.PhototuningFastSize = size;
                settings.SaveSettings(false);
            }
        }

        /// <summary>
        /// The shown controls of a page, group box or panel lie apart from each other and inside its client area (on a page
        /// that scrolls, inside what it scrolls), and so do those of the group boxes and panels among them and those of each
        /// page of a tab control among them, each page shown in turn. No page or group box shows nothing, and on the pages (and
        /// the dialog's own panels) each shown box is named by the label beside it: the nearest control left of it in its row
        /// is a label, or a box so named.
        /// </summary>
        private static void FindLayoutFaults(Control parent, string tab, List<string> faults, bool onPage = false)
        {
            List<Control> shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToList();
            if ((parent is TabPage || parent is GroupBox) && shown.Count == 0)
            {
                faults.Add(tab + ": '" + parent.Text + "' shows nothing");
            }
            System.Func<Control, bool> isBox = c => c is TextBoxBase || c is ComboBox || c is NumericUpDownEx;
            Rectangle area = parent is ScrollableControl && ((ScrollableControl)parent).AutoScroll ? parent.DisplayRectangle : parent.ClientRectangle;
            for (int i = 0; i < shown.Count; i++)
            {
                if (!area.Contains(shown[i].Bounds))
                {
                    faults.Add(tab + ": " + shown[i].GetType().Name + " '" + shown[i].Text + "' " + shown[i].Bounds + " outside '" + parent.Text + "' " + area);
                }
                faults.AddRange(shown.Skip(i + 1).Where(c => c.Bounds.IntersectsWith(shown[i].Bounds))
                    .Select(c => tab + ": " + shown[i].GetType().Name + " '" + shown[i].Text + "' " + shown[i].Bounds + " overlaps " + c.GetType().Name + " '" + c.Text + "' " + c.Bounds));
                Control left = shown[i];
                while (onPage && isBox(left))
                {
                    Control box = left;
                    left = shown.Where(c => c.Right <= box.Left && c.Top < box.Bottom && c.Bottom > box.Top).OrderBy(c => box.Left - c.Right).FirstOrDefault();
                }
                if (left != shown[i] && !(left is Label))
                {
                    faults.Add(tab + ": " + shown[i].GetType().Name + " '" + shown[i].Text + "' " + shown[i].Bounds + " in '" + parent.Text + "' has no label beside it");
                }
                if (shown[i] is TabControl)
                {
                    foreach (TabPage page in ((TabControl)shown[i]).TabPages)
                    {
                        ((TabControl)shown[i]).SelectedTab = page;
                        Application.DoEvents();
                        FindLayoutFaults(page, page.Text, faults, true);
                    }
                }
                else if (shown[i] is GroupBox || shown[i] is Panel)
                {
                    FindLayoutFaults(shown[i], tab, faults, onPage);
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

        /// <summary>Shows the dialog as ShowPreferences does, makes the changes once it is shown and answers OK.</summary>
        private static void ChangeAndConfirm(PreferencesForm form, System.Action change)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                System.Exception failure = null;
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    try
                    {
                        change();
                    }
                    catch (System.Exception ex)
                    {
                        failure = ex;
                    }
                    Field<Button>(form, "m_button1").PerformClick();
                };
                form.Shown += (s, e) => timer.Start();
                Assert.Equal(DialogResult.OK, form.ShowDialog((IWin32Window)null));
                Assert.Null(failure);
            }
        }

        /// <summary>Types the text into the box as a user types it, and confirms it.</summary>
        private static void Type(NumericUpDownEx box, string text)
        {
            box.WriteValue(text);
            typeof(NumericUpDownEx).GetMethod("textBox_Numeric_Validated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { null, null });
        }

        private static string Shown(NumericUpDownEx box) => Field<TextBox>(box, "_textBoxNumeric").Text;

        /// <summary>Saves the settings as ShowPreferences does after OK, and reads the settings file afresh.</summary>
        private static PritezaSettings SavedAndReread()
        {
            Get.PritezaSettings.SaveSettings(true);
            PritezaSettings reread = new PritezaSettings();
            reread.Initialize(Get.PritezaSettings.PathToSettingsFile, null);
            return reread;
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }
    }
}
