using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Materials;
using Priteza.MiroTo.BasketBrowser;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.MiroTo.OnlineServices.Updates.Schedule;

namespace Priteza.MiroTo.Preferences
{
    public partial class PreferencesForm : PritezaDialog
    {
        /// <summary>
        /// Builds one entry per database grid row without touching the stored settings. Each row's
        /// Tag must hold a DatabaseTypes value and cells 2 and 3 must hold booleans, or the casts
        /// throw.
        /// </summary>
        private List<SideBrowserItemSettings> GetSideBrowserItemsSettings()
        {
            List<SideBrowserItemSettings> result = new List<SideBrowserItemSettings>();
            foreach (DataGridViewRow row in m_databaseList.Rows) {
                DatabaseTypes databaseType = (DatabaseTypes)row.Tag;
                // An empty password cell gives a null Value; it is stored as an empty string
                // rather than passed on as null.
                string password = row.Cells[1].Value?.ToString() ?? String.Empty;
                result.Add(new SideBrowserItemSettings(databaseType, (bool)row.Cells[2].Value, (bool)row.Cells[3].Value, password));
            }

            return result;
        }

        private void SaveDatabaseSettings(bool? createNewProfile)
        {
            foreach (DataGridViewRow row in m_databaseList.Rows) {
                DatabaseTypes databaseType = (DatabaseTypes)row.Tag;
                string password = row.Cells[1].Value?.ToString() ?? String.Empty;
                SideBrowserSettings.Instance.SetSideBrowserItemSettings(databaseType, password, (bool)row.Cells[2].Value, (bool)row.Cells[3].Value);
            }

            // Listeners are told only after every row has been written, so they never see a
            // half-updated set of database settings.
            SideBrowserSettings.Instance.InvokeSettingChanged(this);

            // Both true and null share the loop above; only the branches below differ. True saves
            // the grid as a new profile and selects the custom ID. Null keeps the profile picked
            // in cbSideBrowserProfiles. False writes the items and changes no selected profile ID.
            if (createNewProfile == true) {
                SideBrowserSettingsManager.Instance.CreateNewProfileWithCurrentSetings(SideBrowserSettings.Instance.GetItemsSettings());
            }

            if (createNewProfile == null && cbSideBrowserProfiles.SelectedItem is SideBrowserProfileItem profileItem) {
                ModuleProperties.Instance.SelectedSideBrowserSettingsID = profileItem.ID;
            }

            // This must stay after the null branch so that a newly added profile always ends up as
            // the selected one.
            if (createNewProfile == true) {
                ModuleProperties.Instance.SelectedSideBrowserSettingsID = SideBrowserSettingsManager.CustomItemID;
            }
        }

        private void OnLoadLogoClick(object sender, EventArgs e)
        {
            Get.DocumentManager.LogosManager.SelectLogo();
            if (Get.DocumentManager.LogosManager.SelectedLogo != null) {
                logoPicutreBox.Image = ImageUtil.FitImageToScale(Get.DocumentManager.LogosManager.SelectedLogo.Image, logoPicutreBox.Size);
                Get.PritezaSettings.CurrentUserSettings.CurrentLogo = Get.DocumentManager.LogosManager.SelectedLogo.Name;
            } else {
                logoPicutreBox.Image = null;
                Get.PritezaSettings.CurrentUserSettings.CurrentLogo = "NoLogo";
            }
        }

        public bool CheckIfEmailIsValid(string emailaddress)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,4}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (regex.IsMatch(emailaddress) == false) {
                return false;
            }
            return true;
        }

        private void SetCurrentMeasurementSystem()
        {
            Unit.MeasurementSystem currentMeasurementSystem;
            Unit currentUnit = Unit.cm;
            // The combo items are matched by their display text, so these strings must be built
            // exactly as the items were filled. Any other text falls back to metric with the
            // default unit of centimetres.
            if (measurementSystemBox.SelectedItem.ToString() == FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")") {
                currentMeasurementSystem = Unit.MeasurementSystem.METRIC;
                currentUnit = Unit.cm;
            } else if (measurementSystemBox.SelectedItem.ToString() == FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_MM + ")") {
                currentMeasurementSystem = Unit.MeasurementSystem.METRIC;
                currentUnit = Unit.mm;
            } else if (measurementSystemBox.SelectedItem.ToString() == FrameworkStrings.FEET_INCHES) {
                currentMeasurementSystem = Unit.MeasurementSystem.IMPERIAL;
                currentUnit = Unit.foot;
            } else if (measurementSystemBox.SelectedItem.ToString() == FrameworkStrings.INCHES) {
                currentMeasurementSystem = Unit.MeasurementSystem.IMPERIAL;
                currentUnit = Unit.inch;
            } else {
                currentMeasurementSystem = Unit.MeasurementSystem.METRIC;
            }

            // The null check comes after SelectedItem.ToString() has already run above, so an
            // empty selection throws before it is reached. Here it only decides whether the system
            // is marked as changed.
            if (measurementSystemBox.SelectedItem != null && Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem != currentMeasurementSystem) {
                measurementUnitChanged = true;
                Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem = currentMeasurementSystem;
            }

            Get.PritezaSettings.CurrentUserSettings.CurrentUnit = currentUnit;
            // The system shown in the dialog, which OK keeps.
            m_measurementSystem = currentMeasurementSystem;
            // Compared by reference, so this is true only when a different Unit instance was
            // stored than the one held when the dialog opened.
            CurrentUnitChanged = !ReferenceEquals(m_unit, Get.PritezaSettings.CurrentUserSettings.CurrentUnit);
        }

        public bool CurrentUnitChanged { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A changed e-mail address of the wrong form is told, as the program's other forms tell it; the dialog
            // stays open and nothing is stored.
            if (emailAdressBox.Text != Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail && !CheckIfEmailIsValid(emailAdressBox.Text)) {
                PritezaMessageBox.Show(ControlsStrings.EMAIL_HAS_INVALID_FORMAT, PritezaMessageBoxTypes.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            // A language chosen other than the current one is stored, and ShowPreferences then resets the language.
            m_bReset = languageBox.SelectedItem != null && languageBox.SelectedItem.ToString() != Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
            if (m_bReset) {
                Get.PritezaSettings.CurrentUserSettings.CurrentLanguage = languageBox.SelectedItem.ToString();
            }
            StoreFormProperties();
            StoreUserSettingsControlValues();
            m_tilingControl.SaveUserPreferences();
            m_phototuningControl.Apply();
            // The system shown in the dialog (m_measurementSystem) is stored on OK; CurrentUnitChanged
            // is recomputed against the unit the dialog opened with.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem != m_measurementSystem) {
                measurementUnitChanged = true;
                Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem = m_measurementSystem;
            }
            CurrentUnitChanged = !ReferenceEquals(m_unit, Get.PritezaSettings.CurrentUserSettings.CurrentUnit);
            UpdateOutputDevices(false);
            // The side browser takes the catalogues of the grid: under the picked profile while the
            // grid shows that profile, else as the custom profile.
            SaveDatabaseSettings(GetSideBrowserItemsSettings().SequenceEqual(GetUserSideBrowserItemsSettings()) ? (bool?)null : true);
            Close();
        }

        private void OnLoadSettingsClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "xml files (*.xml)|*.xml";
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                try {
                    SystemDialogController.Instance.ResetSettingsDialog.Text = ControlsStrings.IMPORT_SETTINGS;
                    // Setting events stay off for the whole import; the finally block turns them
                    // back on even if the import or the refresh throws.
                    settingsEventsEnabled = false;
                    if (SystemDialogController.Instance.ResetSettingsDialog.ShowDialog(FindForm()) == DialogResult.OK) {
                        // Each box ticked in the shared dialog adds one settings category. If none
                        // are ticked, the import gets an empty list.
                        List<PriteZaSettingsType> settingTypes = new List<PriteZaSettingsType>();
                        if (SystemDialogController.Instance.ResetSettingsDialog.ResetSettings) {
                            settingTypes.Add(PriteZaSettingsType.Settings);
                        }

                        if (SystemDialogController.Instance.ResetSettingsDialog.ResetCurrentSelection) {
                            settingTypes.Add(PriteZaSettingsType.CurrentSelection);
                        }

                        if (SystemDialogController.Instance.ResetSettingsDialog.ResetUI) {
                            settingTypes.Add(PriteZaSettingsType.UI);
                        }

                        if (SystemDialogController.Instance.ResetSettingsDialog.ResetPathes) {
                            settingTypes.Add(PriteZaSettingsType.Pathes);
                        }

                        ImportSettingsManager.Instance.ImportSettings(openFileDialog.FileName, settingTypes);

                        // The dialog controls are refreshed from the imported values first. Then
                        // the main form's menu buttons are updated to match.
                        UpdateFormProperties(false);
                        MainPritezaForm mainPritezaForm = Get.EditionManager?.CurrentEdtion?.MainForm as MainPritezaForm;
                        mainPritezaForm?.UpdateMenuButtons();

#if OTHER_VERSION
                        UpdateOnCustomSettingsLoaded();
#endif
                        PritezaMessageBox.Show(FrameworkStrings.CHANGES_WILL_TAKE_EFFECT_AFTER_YOU_RESTART_PRITEZA);
                    }
                } finally {
                    settingsEventsEnabled = true;
                }
            }

        }

        private void OnCompareSettingsClick(object sender, EventArgs e)
        {
            // The compare dialog is shared and modal, so it is not opened a second time while it
            // is already showing.
            if (SystemDialogController.Instance.CompareSettingsDialog.Visible == false) {
                SystemDialogController.Instance.CompareSettingsDialog.ShowDialog();
                if (SystemDialogController.Instance.CompareSettingsDialog.NeedRestartProgram) {
                    // Events are off during the refresh so that reloading the controls does not
                    // write their values back into the settings.
                    settingsEventsEnabled = false;
                    UpdateFormProperties(false);
                    settingsEventsEnabled = true;
                    PritezaMessageBox.Show(FrameworkStrings.CHANGES_WILL_TAKE_EFFECT_AFTER_YOU_RESTART_PRITEZA);
                }
            }
        }

        private void OnResetSettingsClick(object sender, EventArgs e)
        {
            // Cancel stops before anything is reset. Yes exports first, with the export's own
            // dialogs, and then continues to the reset.
            DialogResult result = PritezaMessageBox.Show(ControlsStrings.DO_YOU_WANT_TO_EXPORT_BEFOR_DELETIND, PritezaMessageBoxTypes.ShowYesNoCancel);

            if (result == DialogResult.Cancel) {
                return;
            }

            if (result == DialogResult.Yes) {
                ExportSettings();
            }

            // The reset reuses the import and export dialog, so its caption is set on every use.
            // Its tick boxes may still hold the values left by the last use.
            SystemDialogController.Instance.ResetSettingsDialog.Text = ControlsStrings.RESET_SETTINGS;
            if (SystemDialogController.Instance.ResetSettingsDialog.ShowDialog(FindForm()) == DialogResult.OK) {
                using (new WaitCursor()) {
                    List<PriteZaSettingsType> settingTypes = new List<PriteZaSettingsType>();
                    if (SystemDialogController.Instance.ResetSettingsDialog.ResetSettings) {
                        settingTypes.Add(PriteZaSettingsType.Settings);
                    }

                    if (SystemDialogController.Instance.ResetSettingsDialog.ResetCurrentSelection) {
                        settingTypes.Add(PriteZaSettingsType.CurrentSelection);
                    }

                    if (SystemDialogController.Instance.ResetSettingsDialog.ResetUI) {
                        settingTypes.Add(PriteZaSettingsType.UI);
                    }

                    if (SystemDialogController.Instance.ResetSettingsDialog.ResetPathes) {
                        settingTypes.Add(PriteZaSettingsType.Pathes);
                    }

                    Get.PritezaSettings.ResetSettings(settingTypes);
                    m_phototuningControl.ResetDefaultSettings();
                    MainPritezaForm mainPritezaForm = Get.EditionManager?.CurrentEdtion?.MainForm as MainPritezaForm;
                    mainPritezaForm?.UpdateMenuButtons();

#if OTHER_VERSION
                    UpdateOnCustomSettingsLoaded();
#endif
#if OTHER_VERSION
                    shoppingCartSettings.ResetShoppingCartSettings();
#endif
                }
                // The dialog refresh runs outside the wait cursor, with events off, after the
                // reset values are in place.
                settingsEventsEnabled = false;
                UpdateFormProperties(false);
                settingsEventsEnabled = true;
                PritezaMessageBox.Show(FrameworkStrings.CHANGES_WILL_TAKE_EFFECT_AFTER_YOU_RESTART_PRITEZA);
            }
        }

        private void OnExportSettings_Click(object sender, EventArgs e) => ExportSettings();

        private void ExportSettings()
        {
            // Export always starts with only the main settings category ticked, whatever the
            // shared dialog held before.
            SystemDialogController.Instance.ResetSettingsDialog.Text = ControlsStrings.EXPORT_SETTINGS;
            SystemDialogController.Instance.ResetSettingsDialog.ResetSettings = true;
            SystemDialogController.Instance.ResetSettingsDialog.ResetCurrentSelection = false;
            SystemDialogController.Instance.ResetSettingsDialog.ResetUI = false;
            SystemDialogController.Instance.ResetSettingsDialog.ResetPathes = false;
            if (SystemDialogController.Instance.ResetSettingsDialog.ShowDialog(FindForm()) == DialogResult.OK) {
                List<PriteZaSettingsType> settingTypes = new List<PriteZaSettingsType>();
                if (SystemDialogController.Instance.ResetSettingsDialog.ResetSettings) {
                    settingTypes.Add(PriteZaSettingsType.Settings);
                }

                if (SystemDialogController.Instance.ResetSettingsDialog.ResetCurrentSelection) {
                    settingTypes.Add(PriteZaSettingsType.CurrentSelection);
                }

                if (SystemDialogController.Instance.ResetSettingsDialog.ResetUI) {
                    settingTypes.Add(PriteZaSettingsType.UI);
                }

                if (SystemDialogController.Instance.ResetSettingsDialog.ResetPathes) {
                    settingTypes.Add(PriteZaSettingsType.Pathes);
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "xml files (*.xml)|*.xml";
                saveFileDialog.FileName = "ExportSettings";
                if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                    Get.PritezaSettings.ExportSettings(saveFileDialog.FileName, settingTypes);
                }
            }
        }

        private void OnShowStartupScreenChanged(object sender, EventArgs e)
        {
            Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen = showStartupScreenBox.Checked;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
#if OTHER_VERSION
            UpdateProfilesSettings();
#endif
            comboBoxSkies.SelectedItem = SkyManager.GetUIName(Get.PritezaSettings.DefaultSkyName);

            // TabIndex is used here as a one-time request for a start page. It is reset to -1
            // after use so a later showing opens on the current tab.
            if (TabIndex != -1) {
                m_tabPages.SelectedIndex = TabIndex;
                TabIndex = -1;
            }

            TimeProfiler.End();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Pending changes are applied only when the dialog has been closed with OK.
            if (DialogResult == DialogResult.OK) {
                ChangeManager.PerformUpdate();
            }
        }

#if OTHER_VERSION
        private void OnDoorTextureBrowse(object sender, EventArgs e)
        {
            MaterialLibraryBrowser.ShowDialog(this, OnDoorTextureBrowseClosed, Get.PritezaSettings.DoorTextureName, MaterialTypeManager.Instance.GetWoodCategory());
        }
#endif

#if OTHER_VERSION
        private void OnDoorTextureBrowseClosed(object sender, EventArgs e)
        {
            RegionMaterial regionMaterial = MaterialLibraryBrowser.GetResultRegionMaterial();
            if (regionMaterial != null) {
                // The door texture is kept as a whole serialized material, not just a file name
                // like the window texture.
                Get.PritezaSettings.DoorTextureName = Datamodel.XmlSerialization.XmlSerializer.SerializeToString("material", regionMaterial);
                UpdateDoorAndWindowTextures();
            }
        }
#endif

#if OTHER_VERSION
        private void UpdateDoorAndWindowTextures()
        {
            pbDoorTexture.Image = Utility.GetTexture(Get.PritezaSettings.DoorTextureName, pbDoorTexture.Size);
            pbWindowTexture.Image = Utility.GetTexture(Get.PritezaSettings.WindowTextureName, pbWindowTexture.Size);
        }
#endif

#if OTHER_VERSION
        private void OnWindowTextureBrowse(object sender, EventArgs e)
        {
            MaterialLibraryBrowser.ShowDialog(this, OnWindowTextureBrowseClosed, Get.PritezaSettings.WindowTextureName, MaterialTypeManager.Instance.GetWoodCategory());
        }
#endif

#if OTHER_VERSION
        private void OnWindowTextureBrowseClosed(object sender, EventArgs e)
        {
            RegionMaterial material = MaterialLibraryBrowser.GetResultRegionMaterial();
            // A material with no texture file is ignored, because only the file name is stored for
            // windows.
            if (material != null && !string.IsNullOrWhiteSpace(material.TextureFileName)) {
                Get.PritezaSettings.WindowTextureName = material.TextureFileName;
                UpdateDoorAndWindowTextures();
            }
        }
#endif

#if OTHER_VERSION
        private void OnMidiControllerConnectClick(object sender, EventArgs e)
        {
            bool @checked = mcConnect.Checked;
            mcControls.Enabled = @checked;
            lblMidiControllerControls.Enabled = @checked;
        }
#endif

#if OTHER_VERSION
        private void OnRayTracingChbCheckedChanged(object sender, EventArgs e)
        {
            ApplyRtSettings(chbRayTracing.Checked);
        }
#endif

#if OTHER_VERSION
        private void ApplyRtSettings(bool isOn)
        {
            rtDenoisingQualityCb.Enabled = isOn;
            rtDenoisingQualityLb.Enabled = isOn;
            numRtMaxSubsamples.Enabled = isOn;
            lbRtMaxSubsamples.Enabled = isOn;
            lbRtDenoisingQuality.Enabled = isOn;
            lbRtMinSubsamples.Enabled = isOn;
            numRtMinSubsamples.Enabled = isOn;
            lbRtSubsamplesHint.Enabled = isOn;

            rtDenoisingQualityCb.Visible = isOn;
            rtDenoisingQualityLb.Visible = isOn;
            numRtMaxSubsamples.Visible = isOn;
            lbRtMaxSubsamples.Visible = isOn;
            lbRtDenoisingQuality.Visible = isOn;
            lbRtMinSubsamples.Visible = isOn;
            numRtMinSubsamples.Visible = isOn;
            lbRtSubsamplesHint.Visible = isOn;
        }
#endif

#if OTHER_VERSION
        private void OnEnableCustomLightSettingsCheckedChanged(object sender, EventArgs e)
        {
            EnableCustomLightSettingsUIChanges(cbEnableCustomLightSettings.Checked);
            ctrlUseSkyTint.Enabled = !cbEnableCustomLightSettings.Checked;
            // Refreshes the tile browser so it matches the new custom light mode.
            Get.OperationManager.Execute("TilingFunctionality::RefreshTileBrowser()");
        }
#endif

#if OTHER_VERSION
        private void OnShowIntensityCheckedChanged(object sender, EventArgs e)
        {
            bool enabled = this.cbShowIntensityInCustomLight.Checked;

            // The intensity controls stay hidden whenever the colour assistant group is hidden,
            // even if the box is ticked.
            if (!gbCustomLightColorAssistant.Visible) {
                enabled = false;
            }

            ctrlColorTintControlIntensity.Enabled = enabled;
            ctrlColorTintControl.Enabled = enabled;

            ctrlColorTintControlIntensity.Visible = enabled;
            ctrlColorTintControl.Visible = enabled;

            lblIntensityInWatts.Visible = enabled;
            lblIntensityInWatts.Enabled = enabled;
            lblColor.Visible = enabled;
            lblColor.Enabled = enabled;
        }
#endif

#if OTHER_VERSION
        private void EnableCustomLightSettingsUIChanges(bool enabled)
        {
            gbCustomLightColorAssistant.Enabled = enabled;
            lblCustomLightHint.Enabled = enabled;
            ctrlIntensityAdjustment.Enabled = enabled;
            lblIntensityAdjustment.Enabled = enabled;
            ctrlColorAdjustment.Enabled = enabled;
            lblColorAdjustment.Enabled = enabled;
            ctrlTexturingBrowserOptions.Enabled = enabled;
            ctrlNewTextureBrowser.Enabled = enabled;
            cbShowIntensityInCustomLight.Enabled = enabled;
            ctrlNewTextureBrowserTile.Enabled = enabled;
            lblTexturingBrowser.Enabled = enabled;

            // The intensity and colour tint controls need both the custom light mode and the
            // intensity box to be on.
            ctrlColorTintControlIntensity.Enabled = enabled && cbShowIntensityInCustomLight.Checked;
            ctrlColorTintControl.Enabled = enabled && cbShowIntensityInCustomLight.Checked;
            lblIntensityInWatts.Enabled = enabled && cbShowIntensityInCustomLight.Checked;
            lblColor.Enabled = enabled && cbShowIntensityInCustomLight.Checked;

            gbCustomLightColorAssistant.Visible = enabled;
            lblCustomLightHint.Visible = enabled;
            ctrlIntensityAdjustment.Visible = enabled;
            lblIntensityAdjustment.Visible = enabled;
            ctrlColorAdjustment.Visible = enabled;
            lblColorAdjustment.Visible = enabled;
            ctrlTexturingBrowserOptions.Visible = enabled;
            ctrlNewTextureBrowser.Visible = enabled;
            cbShowIntensityInCustomLight.Visible = enabled;
            ctrlNewTextureBrowserTile.Visible = enabled;
            lblTexturingBrowser.Visible = enabled;

            ctrlColorTintControlIntensity.Visible = enabled && cbShowIntensityInCustomLight.Checked;
            ctrlColorTintControl.Visible = enabled && cbShowIntensityInCustomLight.Checked;
            lblIntensityInWatts.Visible = enabled && cbShowIntensityInCustomLight.Checked;
            lblColor.Visible = enabled && cbShowIntensityInCustomLight.Checked;
        }
#endif

        private void cbTimeVariant_CheckedChanged(object sender, EventArgs e)
        {
            // The check-updates mode is editable only with automatic download and install. Fast
            // update also needs a mode other than every program start.
            bool fastUpdateEnabled = (string)cmbUpdatesAutoApply.SelectedItem == ControlsStrings.DOWNLOAD_AND_INSTALL_UPDATES_AUTOMATICALLY;

            cmbUpdatesCheckMode.Enabled = fastUpdateEnabled;
            CheckUpdatesModeComboBoxItem newModeItem = cmbUpdatesCheckMode.SelectedItem as CheckUpdatesModeComboBoxItem;
            cmbUpdatesCheckHour.Enabled = fastUpdateEnabled && newModeItem != null && newModeItem.CheckInternetUpdatesMode != CheckInternetUpdatesModes.EveryProgramStart;
        }

        private void OnOnlyCheckupdatesChanged(object sender, EventArgs e)
        {
            CheckUpdatesModeComboBoxItem newModeItem = cmbUpdatesCheckMode.SelectedItem as CheckUpdatesModeComboBoxItem;
            bool fastUpdateEnabled = (string)cmbUpdatesAutoApply.SelectedItem == ControlsStrings.DOWNLOAD_AND_INSTALL_UPDATES_AUTOMATICALLY;

            cmbUpdatesCheckHour.Enabled = fastUpdateEnabled;

            // A check on every program start always turns fast update off.
            if (newModeItem != null && newModeItem.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryProgramStart) {
                cmbUpdatesCheckHour.Enabled = false;
            }
        }

        private void OnProjectBrowseClick(object sender, EventArgs e)
        {
            using (FolderBrowserDialog browse = new FolderBrowserDialog()) {
                string initPath = textBoxProjectsPath.Text;

                browse.SelectedPath = initPath;

                if (browse.ShowDialog() == DialogResult.OK) {
                    // GetDirectoryName returns null for a drive root such as C:\, which is refused
                    // as a projects folder. The old path is put back.
                    var parentDirectory = Path.GetDirectoryName(browse.SelectedPath);
                    if (parentDirectory == null) {
                        PritezaMessageBox.Show(ControlsStrings.INVALID_PATH + " " + ControlsStrings.PROJECTS_FOLDER_CANNOT_POINT_TO_ROOT);
                        textBoxProjectsPath.Text = initPath;
                        return;
                    }
                    textBoxProjectsPath.Text = browse.SelectedPath;
                }
            }
        }

#if OTHER_VERSION
        private void AfterRenderingModeValueChanged(object sender, EventArgs e)
        {
            // Every index above 0 is an advanced mode. An unsupported adapter or an outdated
            // driver resets the choice to 0, which calls this handler again with index 0.
            if (cbRenderingMode.SelectedIndex > 0) {
                //check hw
                if (!GraphicsAdapterChecker.IsAdapterSupported()) {
                    PritezaMessageBox.Show(this, String.Format(FrameworkStrings.GRAPHICS_ADAPTER_HAS_LIMITED_SUPPORT_OF_ADVANCED_3D_MODE_FEATURES, "\n", "\n"), PritezaMessageBoxTypes.ShowWarning);
                    cbRenderingMode.SelectedIndex = 0;
                    return;
                } else if (GraphicsAdapterChecker.IsDriverOutdated()) //check driver
                  {
                    PritezaMessageBox.Show(FrameworkStrings.ADVANCED_MODE_OF_3D_ENGINE_REQUIRES_THE_LATEST_GRAPHICS_ADAPTER_DRIVER + " " + FrameworkStrings.PLEASE_DOWNLOAD_AND_INSTALL_IT, PritezaMessageBoxTypes.ShowWarning);
                    cbRenderingMode.SelectedIndex = 0;
                    return;
                }
            }

            // The warning is compared with the mode planned for the next start, not the running
            // one.
            bool needWarning = Get.PritezaSettings.CurrentUserSettings.NextRenderingMode != cbRenderingMode.SelectedIndex;

            // A non-short-circuit AND; both sides are plain booleans, so the result is the same as
            // with &&. No warning is shown while settings are being loaded.
            if (!loadingSettings & needWarning) {
                PritezaMessageBox.Show(this, FrameworkStrings.CHANGES_WILL_TAKE_EFFECT_AFTER_YOU_RESTART_PRITEZA);
            }
        }
#endif

        private void OnMeasurementSystemChanged(object sender, EventArgs e)
        {
            SetCurrentMeasurementSystem();
            // Each measurement system keeps its own default sizes.
            UpdateUserSettingsControlValues();
#if OTHER_VERSION
            UpdateUnitDependentControls();
#endif
        }

        private void OnMovePresenterClick(object sender, EventArgs e)
        {
            ViewpointListBoxItem item = lbxFavoriteViewpoints.SelectedItem as ViewpointListBoxItem;
            if (item == null) {
                return;
            }

            if (sender == m_button12) {
                MovePresenterUp(item);
                return;
            }

            if (sender == m_button11) {
                MovePresenterDown(item);
            }
        }

        private void MovePresenterUp(ViewpointListBoxItem item)
        {
            // The tick state is read before RemoveAt and set again after Insert, because removing
            // an item loses its checked state. For example, moving item 2 up reinserts it at 1
            // with the same tick.
            int index = lbxFavoriteViewpoints.Items.IndexOf(item);
            if (index == -1) {
                return;
            }

            if (index == 0) {
                return;
            }

            bool check = lbxFavoriteViewpoints.GetItemChecked(index);
            lbxFavoriteViewpoints.Items.RemoveAt(index);
            lbxFavoriteViewpoints.Items.Insert(index - 1, item);
            lbxFavoriteViewpoints.SetItemChecked(index - 1, check);
            lbxFavoriteViewpoints.SetSelected(index - 1, true);
        }

        private void MovePresenterDown(ViewpointListBoxItem item)
        {
            int index = lbxFavoriteViewpoints.Items.IndexOf(item);
            if (index == -1) {
                return;
            }

            // The last item cannot move down; index equals Count - 1 there.
            if (index == lbxFavoriteViewpoints.Items.Count - 1) {
                return;
            }
            bool check = lbxFavoriteViewpoints.GetItemChecked(index);
            lbxFavoriteViewpoints.Items.RemoveAt(index);
            lbxFavoriteViewpoints.Items.Insert(index + 1, item);
            lbxFavoriteViewpoints.SetItemChecked(index + 1, check);
            lbxFavoriteViewpoints.SetSelected(index + 1, true);
        }

        private void OnFullScreenChkCheckChanged(object sender, EventArgs e)
        {
            UpdateFullScreenControls();
        }

        private void OnBgCheckboxCheckedChanged(object sender, EventArgs e)
        {
            bgColor.Enabled = bgCheckbox.Checked;
        }

        private void OnMvCheckboxCheckedChanged(object sender, EventArgs e)
        {
            mvkColor.Enabled = mvCheckbox.Checked;
        }

        private void UpdateFullScreenControls()
        {
            bool enabled = chkFullScreen.Checked;
            // Every panel control except the master check box follows it. The dependent controls
            // below are then narrowed again by their own check boxes.
            foreach (Control control in pnFullScreen.Controls) {
                if ((control != chkFullScreen)) {
                    control.Enabled = enabled;
                }
            }

            // Only tiles in full screen needs the menu bar option to be both chosen and enabled.
            chkFullScreenOnlyTiles.Enabled = rbShowMenuBar.Checked && rbShowMenuBar.Enabled;
            mvkColor.Enabled = mvCheckbox.Enabled && mvCheckbox.Checked;
            bgColor.Enabled = bgCheckbox.Enabled && bgCheckbox.Checked;
        }

        private void rbMenu_CheckedChanged(object sender, EventArgs e)
        {
            chkFullScreenOnlyTiles.Enabled = rbShowMenuBar.Checked;
        }

        private void OnAutoSaveCheckedChanged(object sender, EventArgs e)
        {
            if (chkChangesBetweenUpdates.Checked) {
                // Answering No unticks the box again. That fires this handler once more, but with
                // the box unticked it asks nothing.
                DialogResult ask = PritezaMessageBox.Show(ControlsStrings.BY_SELECTING_FAST_UPDATE_MODE_YOU_AGREE_THAT_DOWNLOADED_UPDATED_TILES_DATA_WILL_BE_USABLE_ONLY_WITH_STABLE_INTERNET_CONNECTION, PritezaMessageBoxTypes.ShowIconYesNo);
                if (ask == DialogResult.No) {
                    chkChangesBetweenUpdates.Checked = false;
                }
            }
        }

        private int GetRenderingMode()
        {
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            // -1 means no next mode is planned, so the mode in use now is shown.
            if (user.NextRenderingMode == -1) {
                return user.RenderingMode;
            } else {
                return user.NextRenderingMode;
            }
        }
    }
}
