using System;
using Priteza.Framework;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Materials;
using Priteza.Framework.Settings;
using Priteza.Framework.UI.Graphics;
using Priteza.MiroTo.OnlineServices.Updates.Schedule;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.ConstructionProperties;

namespace Priteza.MiroTo.Preferences
{
    /// <summary>
    /// General application preferences
    /// </summary>
    public partial class PreferencesForm : PritezaDialog
    {
        private void InitUpdates()
        {
            // The items are cleared first so that calling this again does not add the options a
            // second time.
            cmbUpdatesAutoApply.Items.Clear();
            cmbUpdatesAutoApply.Items.Add(ControlsStrings.DOWNLOAD_AND_INSTALL_UPDATES_AUTOMATICALLY);
            cmbUpdatesAutoApply.Items.Add(ControlsStrings.INSTALL_UPDATES_MANUALLY);

            if (Get.PritezaSettings.EnableAutoUpdate)
            {
                cmbUpdatesAutoApply.SelectedItem = ControlsStrings.DOWNLOAD_AND_INSTALL_UPDATES_AUTOMATICALLY;
            }
            else
            {
                cmbUpdatesAutoApply.SelectedItem = ControlsStrings.INSTALL_UPDATES_MANUALLY;
            }

            cmbUpdatesCheckMode.Items.Clear();
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryProgramStart, ControlsStrings.EVERY_PROGRAM_START));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryDay, ControlsStrings.EVERY_DAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EverySunday, ControlsStrings.EVERY + " " + ControlsStrings.SUNDAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryMonday, ControlsStrings.EVERY + " " + ControlsStrings.MONDAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryTuesday, ControlsStrings.EVERY + " " + ControlsStrings.TUESDAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryWednesday, ControlsStrings.EVERY + " " + ControlsStrings.WEDNESDAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryThursday, ControlsStrings.EVERY + " " + ControlsStrings.THURSDAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EveryFriday, ControlsStrings.EVERY + " " + ControlsStrings.FRIDAY));
            cmbUpdatesCheckMode.Items.Add(new CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes.EverySaturday, ControlsStrings.EVERY + " " + ControlsStrings.SATURDAY));

            foreach (var item in cmbUpdatesCheckMode.Items)
            {
                var citem = item as CheckUpdatesModeComboBoxItem;

                // Every entry added above is a CheckUpdatesModeComboBoxItem, so the cast here does
                // not yield null for them.
                if (citem.CheckInternetUpdatesMode == ModuleProperties.Instance.CheckInternetUpdatesMode)
                {
                    cmbUpdatesCheckMode.SelectedItem = item;
                    break;
                }
            }

            // A stored mode with no matching entry falls back to the first entry, every program
            // start.
            if (cmbUpdatesCheckMode.SelectedItem == null)
                cmbUpdatesCheckMode.SelectedItem = cmbUpdatesCheckMode.Items[0];

            cmbUpdatesCheckHour.Items.Clear();

            // Hours run 0 to 23; a stored hour outside that range leaves no hour selected.
            for (int h = 0; h < 24; h++)
            {
                var timeItem = new UpdateTimeComboBoxItem(h);
                cmbUpdatesCheckHour.Items.Add(timeItem);

                if (h == ModuleProperties.Instance.CheckInternetUpdatesHour)
                    cmbUpdatesCheckHour.SelectedItem = timeItem;
            }

            // Mode and hour can be changed only when updates are installed automatically.
            cmbUpdatesCheckMode.Enabled = cmbUpdatesCheckHour.Enabled = Get.PritezaSettings.EnableAutoUpdate;
            // Checking on every program start has no time of day, so the hour box stays disabled
            // even with automatic updates.
            if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryProgramStart)
            {
                cmbUpdatesCheckHour.Enabled = false;
            }
        }

        /// <summary>
        /// Resetting all price coefficients only restores the default wall materials through
        /// ResetCoefficients.
        /// </summary>
        private void ResetAllPriceCoefficients()
        {
            ResetCoefficients();
        }

        private void ResetMuralMaterial()
        {
            // The building material and the surface material are reset together, so the mural
            // control never holds one default and one old value.
            muralMaterialsControl.SetMaterials(BuildingMaterialDrawingHelper.Instance.GetDefaultMuralBuildingMaterial(), MaterialsHelper.GetDefaultMuralSurfaceMaterial());
        }

        private void ResetCoefficients()
        {
            wallMaterialsControl.SetMaterials(BuildingMaterialDrawingHelper.Instance.GetDefaultWallBuildingMaterial(), MaterialsHelper.GetDefaultWallSurfaceMaterial());
        }

        private void FillFavoriteViewpointsList()
        {
            // Any missing list box, user settings or document viewpoints leaves the existing list
            // untouched rather than clearing it.
            if (lbxFavoriteViewpoints == null)
                return;

            if (Get.PritezaSettings.CurrentUserSettings == null)
                return;

            if (Get.Document == null || Get.Document.Viewpoints == null)
                return;

            lbxFavoriteViewpoints.Items.Clear();
            var favoriteItemNames = Get.PritezaSettings.CurrentUserSettings.DefaultFavoriteViewpointsNames;

            var binaryZipViewpoints = new List<Viewpoint>();
            var viewpointOrder = Get.PritezaSettings.CurrentUserSettings.ViewpointsOrder;

            // Order comes from the user's saved ViewpointsOrder; names with no viewpoint of that
            // InnerName in the current document are dropped.
            foreach (var name in viewpointOrder)
            {
                var vp = Get.Document.Viewpoints.FirstOrDefault(x => x.InnerName == name);

                if (vp != null)
                {
                    binaryZipViewpoints.Add(vp);
                }
            }

            // With zero or one ordered match, every document viewpoint is appended after what was
            // found, so a single match also appears a second time in the list.
            if (binaryZipViewpoints.Count <= 1)
            {
                // Fallback in case no ordered viewpoints are found.
                // Instead of an empty list the user will see the complete default configuration of viewpoint toolbox.
                binaryZipViewpoints.AddRange(Get.Document.Viewpoints);
            }

            foreach (var vp in binaryZipViewpoints)
            {
                // Empty and custom viewpoints never get a row, even when they are listed in the
                // saved order or the favourites.
                if (vp is EmptyViewpoint || vp is CustomViewpoint)
                    continue;

                var state = CheckState.Unchecked;
                var vpItem = new ViewpointListBoxItem(vp);

                // Favourites are matched by InnerName, so a row is checked only when its InnerName
                // is in DefaultFavoriteViewpointsNames.
                if (favoriteItemNames.Contains(vpItem.Viewpoint.InnerName))
                    state = CheckState.Checked;

                lbxFavoriteViewpoints.Items.Add(vpItem, state);
            }
        }

        private void InitMenuSettings()
        {
            lbxMenuButtons?.Items.Clear();

            var mainForm = Get.EditionManager?.CurrentEdtion?.MainForm as MainPritezaForm;

            if (mainForm != null)
            {
                mainForm.GetMenuButtons.ForEach(item =>
                {
                    // The initial check state mirrors whether the button is visible right now;
                    // each button must be a Control, or the cast yields null and reading Visible
                    // throws.
                    lbxMenuButtons?.Items.Add(new MenuButtonListBoxItem(item), (item as Control).Visible ? CheckState.Checked : CheckState.Unchecked);
                });

                // The variations button is removed after all buttons are added, so it never
                // appears unless ShowVariations allows it.
                if (!CustomerEnvironmentHelper.ShowVariations())
                    RemoveVariationsMenuButton();

                // The price entry is a plain string, not a MenuButtonListBoxItem, so the rename
                // and variations loops pass over it.
                lbxMenuButtons?.Items.Add(FrameworkStrings.PRICE, Get.PritezaSettings.CurrentUserSettings.ShowPriceButton ? CheckState.Checked : CheckState.Unchecked);
            }

            // Update texts
            RenameMenuToolstripButtonTexts();
        }

        private void RemoveVariationsMenuButton()
        {
            MenuButtonListBoxItem existItem = null;

            // When the list box is null the comparison with a null count is false, so the loop
            // body never runs.
            for (int i = 0; i < lbxMenuButtons?.Items.Count; i++)
            {
                if (lbxMenuButtons.Items[i] is MenuButtonListBoxItem item && item.ButtonСontrol.Id == "Variations")
                {
                    existItem = item;
                    break;
                }
            }

            if (existItem != null)
                lbxMenuButtons.Items.Remove(existItem);
        }

        private void RenameMenuToolstripButtonTexts()
        {
            // Only MenuButtonListBoxItem rows are renamed, matched on their Id; Ids not listed
            // below keep their current display name.
            for (int i = 0; i < lbxMenuButtons?.Items.Count; i++)
            {
                if (lbxMenuButtons.Items[i] is MenuButtonListBoxItem item)
                {
                    switch (item.ButtonСontrol.Id)
                    {
                        case "New":
                            item.DisplayName = ControlsStrings.NEW_PROJECT;
                            break;
                        case "Open":
                            item.DisplayName = ControlsStrings.OPEN_PROJECT;
                            break;
                        case "Save":
                            item.DisplayName = ControlsStrings.SAVE_PROJECT;
                            break;
                        case "Undo":
                            item.DisplayName = ControlsStrings.UNDO;
                            break;
                        case "Redo":
                            item.DisplayName = ControlsStrings.REDO;
                            break;
                        case "Message":
                            item.DisplayName = ControlsStrings.MESSAGE_CENTER;
                            break;
                        case "PriteZa360":
                            // The customer checks run in this order, and the first that matches
                            // picks the text; any other customer gets the generic name.
                            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                                item.DisplayName = ControlsStrings.BRABERIA_PriteZa360;
                            else if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
                                item.DisplayName = ControlsStrings.PELVABEX_PriteZa360;
                            else
                                item.DisplayName = ControlsStrings.PriteZa360;
                            break;
                        case "Update":
                            item.DisplayName = ControlsStrings.UPDATES_MANAGER;
                            break;
                        case "Variations":
                            item.DisplayName = ControlsStrings.PROJECT_VARIATIONS;
                            break;
                        case "PhotoTuningFast":
                            item.DisplayName = FrameworkStrings.PHOTOTUNING_FAST;
                            break;
                        case "PhotoTuning":
                            item.DisplayName = FrameworkStrings.MATERIAL_CATEGORY_PHOTOTUNING;
                            break;
                        case "SavePanorama":
                            item.DisplayName = FrameworkStrings.SAVE_PANORAMA;
                            break;
                        case "SavePicture":
                            item.DisplayName = FrameworkStrings.SAVE_PICTURE;
                            break;
                        case "ViMotion":
                            item.DisplayName = ControlsStrings.RUN_VIMOTION;
                            break;
                    }
                }
            }
        }

#if OTHER_VERSION
        /// <summary>
        /// One handler serves both buttons and dispatches on the sender; with no menu button
        /// selected, neither action runs.
        /// </summary>
        private void ListBox1_MouseDown(object sender, EventArgs e)
        {
            var selItem = lbxMenuButtons.SelectedItem as MenuButtonListBoxItem;

            if (selItem == null)
            {
                return;
            }

            if (sender == btnSetDefaultSettingsButtons)
            {
                SetDefaultSettingsMenuButton(selItem);
            }
            else if (sender == btnSetDefaultName)
            {
                ResetRenamedMenuButtonToDefault(selItem);
            }
        }
#endif

        private void UpdateUserSettingsControlValues()
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside its
            // Minimum and Maximum, and the cast to decimal throws OverflowException for NaN or
            // out-of-range values, so stored sizes must fit each control's range.
            nudWallHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.WallHeight;
            nudWallThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.WallThickness;
            nudIndoorDoorHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.DoorHeight;
            nudIndoorDoorWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.DoorWidth;
            nudIndoorDoorMountingHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.DoorMountingHeight;
            nudIndoorWindowHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.WindowHeight;
            nudIndoorWindowWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.WindowWidth;
            nudIndoorWindowMountingHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.WindowMountingHeight;

            nudWindowDepth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.WindowDepth;

            nudIndoorOpeningHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.HollowHeight;
            nudIndoorOpeningWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.HollowWidth;
            nudIndoorOpeningMountingHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.HollowMountingHeight;
            nudIndoorOpeningDepth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.HollowDepth;

            nudSeparateWallWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.DividerWidth;
            nudSeparateWallThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.DividerThickness;
            nudSeparateWallHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.DividerHeight;

            nudConstructionBlockWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.BlockWidth;
            nudConstructionBlockThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.BlockThickness;
            nudConstructionBlockHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.BlockHeight;

            nudCornerWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.CornerWidth;
            nudCornerThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.CornerThickness;
            nudCornerHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.CornerHeight;

            nudColumnWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.ColumnWidth;
            nudColumnThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.ColumnThickness;
            nudColumnHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.ColumnHeight;

            nudChannelWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.PipeShaftWidth;
            nudChannelThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.PipeShaftThickness;
            nudChannelSideThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.PipeShaftSideThickness;

            nudCounterTopWidth.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.CountertopWidth;
            nudCounterTopThickness.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.CountertopThickness;
            nudCounterTopHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.CountertopHeight;

            nudFreeMuralHeight.Value = (decimal)Get.PritezaSettings.CurrentUserSettings.FreeMuralHeight;
        }

        /// <summary>
        /// On OK, stores the default sizes that UpdateUserSettingsControlValues shows, each to the setting it shows.
        /// </summary>
        private void StoreUserSettingsControlValues()
        {
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            user.WallHeight = (double)nudWallHeight.Value;
            user.WallThickness = (double)nudWallThickness.Value;
            user.DoorHeight = (double)nudIndoorDoorHeight.Value;
            user.DoorWidth = (double)nudIndoorDoorWidth.Value;
            user.DoorMountingHeight = (double)nudIndoorDoorMountingHeight.Value;
            user.WindowHeight = (double)nudIndoorWindowHeight.Value;
            user.WindowWidth = (double)nudIndoorWindowWidth.Value;
            user.WindowMountingHeight = (double)nudIndoorWindowMountingHeight.Value;
            user.WindowDepth = (double)nudWindowDepth.Value;
            user.HollowHeight = (double)nudIndoorOpeningHeight.Value;
            user.HollowWidth = (double)nudIndoorOpeningWidth.Value;
            user.HollowMountingHeight = (double)nudIndoorOpeningMountingHeight.Value;
            user.HollowDepth = (double)nudIndoorOpeningDepth.Value;
            user.DividerWidth = (double)nudSeparateWallWidth.Value;
            user.DividerThickness = (double)nudSeparateWallThickness.Value;
            user.DividerHeight = (double)nudSeparateWallHeight.Value;
            user.BlockWidth = (double)nudConstructionBlockWidth.Value;
            user.BlockThickness = (double)nudConstructionBlockThickness.Value;
            user.BlockHeight = (double)nudConstructionBlockHeight.Value;
            user.CornerWidth = (double)nudCornerWidth.Value;
            user.CornerThickness = (double)nudCornerThickness.Value;
            user.CornerHeight = (double)nudCornerHeight.Value;
            user.ColumnWidth = (double)nudColumnWidth.Value;
            user.ColumnThickness = (double)nudColumnThickness.Value;
            user.ColumnHeight = (double)nudColumnHeight.Value;
            user.PipeShaftWidth = (double)nudChannelWidth.Value;
            user.PipeShaftThickness = (double)nudChannelThickness.Value;
            user.PipeShaftSideThickness = (double)nudChannelSideThickness.Value;
            user.CountertopWidth = (double)nudCounterTopWidth.Value;
            user.CountertopThickness = (double)nudCounterTopThickness.Value;
            user.CountertopHeight = (double)nudCounterTopHeight.Value;
            user.FreeMuralHeight = (double)nudFreeMuralHeight.Value;
        }

#if OTHER_VERSION
        /// <summary>
        /// Returns true only when the selected entities include an item that is not among those
        /// stored in user settings; items that were removed do not count. The custom preset
        /// short-circuits with the out value true and a false result; every other path leaves the
        /// out value null.
        /// </summary>
        private bool ApplyBaskteBrowserUserSetings(out bool? overrideCurrentCustomizedSettings)
        {
            var userSelectedItemPreset = cmbEntitiesToSide.SelectedItem as SideBrowserProfileItem;

            // A null selection is not treated as the custom preset and falls through to the item
            // comparison.
            if (userSelectedItemPreset != null && userSelectedItemPreset.ID == SideBrowserSettingsManager.CustomItemID)
            {
                overrideCurrentCustomizedSettings = true;
                return false;
            }

            var newItems = GetCurrentHandledItems();
            var oldItems = GetBasketLeftBrowserHandledItemsFromUserSettings();

            foreach (var item in newItems)
            {
                if (!oldItems.Contains(item))
                {
                    overrideCurrentCustomizedSettings = null;
                    return true;
                }
            }

            overrideCurrentCustomizedSettings = null;
            return false;
        }
#endif
    }

}
