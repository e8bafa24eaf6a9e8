/*
 * Provides the event handlers and setup for the preferences dialog. InitForm scales controls for
 * the DPI factor, applies skin icons and locks some controls for particular customer ids. It then
 * fills the combo boxes through InitializeEditionsComboBox and its helpers, calls
 * UpdateFormProperties once the lists exist, and subscribes to theme and language changes. Most
 * checkbox handlers write to PritezaSettings the moment they are toggled. comboBoxSkies and the
 * skyKeys list are kept index-aligned, so code that maps a sky choice to its key relies on both
 * being filled together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Edition;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.MiroTo.Preferences
{
    public partial class PreferencesForm : PritezaDialog
    {
        #region Events

        /// <summary>
        /// Keeps m_comboBox6 and m_label35 in opposite enabled states: checking m_radioButton1
        /// enables the label and disables the combo box, and unchecking it does the reverse.
        /// </summary>
        private void firstColorRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            m_comboBox6.Enabled = (!m_radioButton1.Checked);
            m_label35.Enabled = m_radioButton1.Checked;
        }

        /// <summary>
        /// Shows no dialog; it only copies the configured projects path into m_textBox11.
        /// </summary>
        private void abbrowse3_Click(object sender, EventArgs e)
        {
            m_textBox11.Text = Priteza.Framework.Get.PritezaSettings.ProjectsPath;
        }


        /// <summary>
        /// Maps the selected item's display text to a theme key by comparing it with the localized
        /// theme names. The checks are separate ifs, so the last match decides.
        /// </summary>
        private void SelectTheme(object sender, EventArgs e)
        {
            // If the text matches none of the three names, the default theme key is used.
            string themeKey = DEFAULT_THEME_KEY;
            if (themeBox.Items[themeBox.SelectedIndex].ToString() == Priteza.MiroTo.ControlsStrings.DEFAULT_THEME_NAME)
            {
                themeKey = DEFAULT_THEME_KEY;
            }
            if (themeBox.Items[themeBox.SelectedIndex].ToString() == Priteza.MiroTo.ControlsStrings.DARK_THEME_NAME)
            {
                themeKey = DARK_THEME_KEY;
            }
            if (themeBox.Items[themeBox.SelectedIndex].ToString() == Priteza.MiroTo.ControlsStrings.GRAY_THEME_NAME)
            {
                themeKey = GRAY_THEME_KEY;
            }
            // The wait cursor is shown only while SetTheme runs.
            using (new WaitCursor())
            {
                Priteza.Framework.Get.SkinManager.SetTheme(themeKey, false);
            }
            // The active control brush is rebuilt from dcn after the theme switch, because
            // applying a theme may reset the shared brushes. The brush is WPF's: where WPF is
            // absent (Mono) the lambda holding it cannot compile, and only the brush is skipped.
            Action setActiveControlLightBrush = () => ColorSchemaBrushes.ActiveControlLightBrush = ColorSchema.ToBrush(m_colorBox1.Color);
            // Any exception other than these two still propagates to the caller.
            try { setActiveControlLightBrush(); } catch (TypeLoadException) { } catch (System.IO.FileNotFoundException) { }
        }

        /// <summary>
        /// Writes the picked color into ColorSchema and calls Update only when it differs, so
        /// clicking without a change triggers no schema refresh.
        /// </summary>
        private void advancedButton_3_Click(object sender, EventArgs e)
        {
            if (ColorSchema.ActiveControlColor != m_colorBox1.Color)
            {
                ColorSchema.ActiveControlColor = m_colorBox1.Color;
                ColorSchema.Update();
            }
        }


        private void btAdvancedPathConfigurations_Click(object sender, EventArgs e)
        {
            // ShowDialog throws on a form that is already visible, so the dialog is opened only
            // when it is hidden.
            if (!SystemDialogController.Instance.AdvancedPathConfigurationsDialog.Visible)
                SystemDialogController.Instance.AdvancedPathConfigurationsDialog.ShowDialog();
        }

        /// <summary>
        /// Like the next two handlers, this writes to settings as soon as the box is toggled rather
        /// than waiting for OK.
        /// </summary>
        private void use3DTilesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.Use3DTiles = chk3DTiles.Checked;
        }

        private void bumpedBordersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.UseBumpedBorders = chkUseBumpedBorders.Checked;
        }

        private void fitViewpointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.FitViewpointToMaxView = chkFitViewpointToMaxView.Checked;
        }

        private void openViewpointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.AddCheckedViewpointsToNavigationPanel = chkAddCheckedViewpointsToNavigationPanel.Checked;
            // Unlike the other checkbox handlers, this one also calls PerformUpdateViewPointsEvent
            // right after storing the setting, so the change is pushed out immediately.
            Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
        }
        #endregion

        protected override void InitForm()
        {
            base.InitForm();
            // At a factor of exactly 1 the designer sizes are kept. Any other factor passes each
            // literal through CompensateDpi.
            if (DpiCompensateHelper.GetDpiFactor() != 1)
            {
                columnVisibleInConsultationMode.Width = DpiCompensateHelper.CompensateDpi(150);
                columnVisibleInConsultationMode.MinimumWidth = DpiCompensateHelper.CompensateDpi(120);
                columnVisibleInPriteza.MinimumWidth = DpiCompensateHelper.CompensateDpi(100);
                columnShortcut.MinimumWidth = DpiCompensateHelper.CompensateDpi(100);
                m_databaseList.RowTemplate.Height = DpiCompensateHelper.CompensateDpi(24);
                m_databaseList.ColumnHeadersHeight = DpiCompensateHelper.CompensateDpi(48);
                m_tabPages.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(50, 115));
                m_tabControl2.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(140, 32));
                m_button8.Size = DpiCompensateHelper.CompensateDpi(new Size(17, 17));
                m_button13.Size = DpiCompensateHelper.CompensateDpi(new Size(17, 17));
            }

            // Icons are set before any customer-specific controls are disabled or removed.
            ChangeIcons();
            // For customer ids that this check matches, the active-control color cannot be edited.
            if (Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_label66.Enabled = false;
                m_colorBox1.Enabled = false;
            }

            // The unit items are added after InitializeGridDatabasesContextMenu(), so whatever it does to the unit box (m_comboBox4) runs before these
            // items exist.
            InitializeGridDatabasesContextMenu();
            m_comboBox4.Items.AddRange(new object[] {
                new TranslatedStringObject (() => Priteza.MiroTo.ControlsStrings.Centimeter),
                new TranslatedStringObject (() => Priteza.MiroTo.ControlsStrings.Millimeter)
            });
            // The lists have to be filled before UpdateFormProperties runs, since it works on
            // these same boxes.
            InitializeEditionsComboBox();
            UpdateFormProperties();
            Get.SkinManager.Skin.ProcessDataGridView(m_databaseList);
            // For customer ids that this check matches, the updates tab is removed, the language,
            // measurement and currency boxes are locked, and m_groupBox20 is hidden.
            if (Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                m_tabPages.Controls.Remove(m_updatesTabPage);
                languageBox.Enabled = false;
                measurementSystemBox.Enabled = false;
                currencyBox.Enabled = false;
                m_groupBox20.Visible = false;
            }

            // Brings the color box in line with the schema's current active-control color before
            // the dialog is shown.
            if (m_colorBox1.Color != ColorSchema.ActiveControlColor)
            {
                m_colorBox1.Color = ColorSchema.ActiveControlColor;
            }

            // From here on, theme switches and language changes refresh the form through these two
            // handlers.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            Get.UIManager.ChangeLanguageEvent += UpdateValuesOnChangeLanguage;
        }


        /// <summary>
        /// Rebuilds the viewpoint list on a language change and reselects the stored default. If no
        /// type matches, the box is left with no selection because Items.Clear removed it.
        /// </summary>
        private void UpdateValuesOnChangeLanguage()
        {
            cbDefaultViewType.Items.Clear();
            cbDefaultViewType.Items.AddRange(ViewpointClassFactory.GetViewpoints());
            foreach (object viewpoint in cbDefaultViewType.Items)
            {
                // GetType().ToString() gives the namespace-qualified type name, which is compared
                // with the stored class name.
                if (viewpoint.GetType().ToString() == Get.PritezaSettings.DefaultViewpointClassName)
                {
                    cbDefaultViewType.SelectedItem = viewpoint;
                    return;
                }
            }
        }

        /// <summary>
        /// Re-applies icons and background colors from the new theme and reprocesses the database
        /// grid.
        /// </summary>
        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ChangeIcons();
            this.BackColor = ColorSchema.TabButtonBackColor;
            m_panel1.BackColor = ColorSchema.PanelBackgroundColor;
            Get.SkinManager.Skin.ProcessDataGridView(m_databaseList);
        }

        /// <summary>
        /// Looks up every icon by id from SkinManager, so a theme change swaps them. InitForm and
        /// SkinManager_SkinThemeChanged both call this.
        /// </summary>
        private void ChangeIcons()
        {
            Icon = Get.SkinManager.GetIconById("MainApp.ico");
            m_button1.Icon = Get.SkinManager.GetOkIcon();
            m_button2.Icon = Get.SkinManager.GetCancelIcon();
            // m_button9/m_button10 and m_button12/m_button11 reuse the same move icons, requested
            // at size 24.
            m_button9.Icon = Get.SkinManager.GetIconById("Main\\MoveUp.ico", 24);
            m_button10.Icon = Get.SkinManager.GetIconById("Main\\MoveDown.ico", 24);
            m_button3.Icon = Get.SkinManager.GetIconById("Main\\import_32.ico");
            m_button4.Icon = Get.SkinManager.GetIconById("Main\\export_32.ico");
            m_button5.Icon = Get.SkinManager.GetIconById("Main\\reset.ico");
            m_button6.Icon = Get.SkinManager.GetIconById("Main\\Zooming.ico");
            m_button12.Icon = Get.SkinManager.GetIconById("Main\\MoveUp.ico", 24);
            m_button11.Icon = Get.SkinManager.GetIconById("Main\\MoveDown.ico", 24);
            Get.SkinManager.Skin.ProcessDataGridView(m_databaseList);
            // Header selection colors are set to the parent's background, so a selected header
            // looks the same as an unselected one.
            var rowHeaderBackgroundColor = m_databaseList.Parent.BackColor;
            m_databaseList.RowHeadersDefaultCellStyle.SelectionBackColor = rowHeaderBackgroundColor;
            m_databaseList.ColumnHeadersDefaultCellStyle.SelectionBackColor = rowHeaderBackgroundColor;
            // The phototuning control reloads its own skin resources as part of the same refresh.
            m_phototuningControl.InitSkinResources();
        }

        private void InitializeEditionsComboBox()
        {
            // The unit entries carry the texts that UpdateFormProperties selects and
            // SetCurrentMeasurementSystem reads back.
            measurementSystemBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_MM + ")"));
            measurementSystemBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")"));
            measurementSystemBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.INCHES));
            measurementSystemBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.FEET_INCHES));
            // AddRange needs an object array, so the currencies are cast and copied into one.
            currencyBox.Items.AddRange(Currency.GetCurrencies().Cast<object>().ToArray());
        
            // Each language entry is the "id" attribute of one subnode under
            // EditionManager.LanguagesNode.
            foreach (Priteza.Framework.Archive.ArchiveNode editionNode in EditionManager.LanguagesNode.SubNodes)
            {
                languageBox.Items.Add(editionNode.Attributes["id"]);
            }
            if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                // This extra entry appears only in developers mode.
                languageBox.Items.Add("-TEST-");
            }
            // SelectTheme compares the selected item's ToString() with these same three strings,
            // so its checks and these entries must stay in step.
            themeBox.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.DEFAULT_THEME_NAME));
            themeBox.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.DARK_THEME_NAME));
            themeBox.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.GRAY_THEME_NAME));
            // In the order of GraphicQuality, as OK stores the choice.
            visualizationModeBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.GRAPHIC_QUALITY_DEFAULT));
            visualizationModeBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.GRAPHIC_QUALITY_HIGH_SPEED));
            visualizationModeBox.Items.Add(new TranslatedStringObject(() => FrameworkStrings.GRAPHIC_QUALITY_HIGH_QUALITY));
            // The sky, viewpoint, hardware and remaining list boxes are filled after the edition
            // lists, in this order.
            InitSkyComboBox();
            InitViewpointsComboBox();
            InitializeHardwareComboBox();
            InitializeRoutingTypeComboBoxes();
        }

        /// <summary>
        /// Clearing first lets this method run more than once without duplicating entries. The
        /// first viewpoint whose type name matches the stored default is selected.
        /// </summary>
        private void InitViewpointsComboBox()
        {
            cbDefaultViewType.Items.Clear();
            cbDefaultViewType.Items.AddRange(ViewpointClassFactory.GetViewpoints());
            foreach (object viewpoint in cbDefaultViewType.Items)
            {
                if (viewpoint.GetType().ToString() == Get.PritezaSettings.DefaultViewpointClassName)
                {
                    cbDefaultViewType.SelectedItem = viewpoint;
                    break;
                }
            }
        }

        /// <summary>
        /// Fills the antialiasing, image-quality and material boxes. It also loads the tiling
        /// control's translations and fills the phototuning control.
        /// </summary>
        private void InitializeRoutingTypeComboBoxes()
        {
            // The antialiasing box has two states (none, antialiasing); the image quality box holds
            // the levels 0 to 3 of ImageQuality, as the viewer's settings dialog lists them.
            comboBoxAntialiazing.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.cbResolutionRatioBad));
            comboBoxAntialiazing.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.cbResolutionRatioGood));

            cbImageQuality.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.cbAntAliasLow));
            cbImageQuality.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.cbAntAliasMedium));
            cbImageQuality.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.cbAntAliasHigh));

            // The extra quality level is offered only when the best video controller reports more
            // than 2048 of RAM, so the box holds three or four items depending on the machine.
            if (HardwareInfo.GetBestVideoController().Ram > 2048)
            {
                cbImageQuality.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.cbAntAliasUltraHigh));
            }

            // These two controls are filled here, inside the combo-box setup, so they are ready
            // before UpdateFormProperties runs.
            m_tilingControl.LoadPritezaIncludedTranslation();
            m_phototuningControl.FillControl();

            // m_comboBox6 gets four material entries; its enabled state follows m_radioButton1
            // through firstColorRadioButton_CheckedChanged.
            m_comboBox6.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.sMaterial));         
            m_comboBox6.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.pvsMaterial));
            m_comboBox6.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.MFCMaterial));
            m_comboBox6.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.wbMaterial));
        }

        /// <summary>
        /// Adds three processing modes: CPU only, GPU only, and balanced between CPU and GPU.
        /// </summary>
        private void InitializeHardwareComboBox()
        {
            m_comboBox7.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.CPUOnly));
            m_comboBox7.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.GPUOnly));
            m_comboBox7.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.ControlsStrings.BalancedCPUGPU));
        }

        /// <summary>
        /// Clears both the box and skyKeys before refilling, so repeated calls keep them the same
        /// length and aligned.
        /// </summary>
        private void InitSkyComboBox()
        {
            comboBoxSkies.Items.Clear();
            skyKeys.Clear();
            // Names and keys are added in the same pass, so index i in dfr always matches key i in
            // skyKeys; entries the sky manager treats as a world box are left out of both.
            foreach (var item in SkyManager.GetSkyNamesDictionary())
            {
                if (!Get.Framework.SkyManager.IsWorldBox(item.Value))
                {
                    comboBoxSkies.Items.Add(item.Value);
                    skyKeys.Add(item.Key);
                }
            }
        }
    }
}
