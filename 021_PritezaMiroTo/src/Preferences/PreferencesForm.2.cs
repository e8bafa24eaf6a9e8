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

        private void firstColorRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            dfe.Enabled = (!dce.Checked);
            dfd.Enabled = dce.Checked;
        }

        private void abbrowse3_Click(object sender, EventArgs e)
        {
            dfb.Text = Priteza.Framework.Get.PritezaSettings.ProjectsPath;
        }


        private void SelectTheme(object sender, EventArgs e)
        {
            // Starts from the default key so that a selected item matching none of the three theme
            // names still applies the default theme.
            string themeKey = DEFAULT_THEME_KEY;
            // Comparison is against the translated theme names, so it follows the current UI
            // language of both the items and the string table.
            if (dfs.Items[dfs.SelectedIndex].ToString() == Priteza.MiroTo.s.DEFAULT_THEME_NAME)
            {
                themeKey = DEFAULT_THEME_KEY;
            }
            if (dfs.Items[dfs.SelectedIndex].ToString() == Priteza.MiroTo.s.DARK_THEME_NAME)
            {
                themeKey = DARK_THEME_KEY;
            }
            if (dfs.Items[dfs.SelectedIndex].ToString() == Priteza.MiroTo.s.GRAY_THEME_NAME)
            {
                themeKey = GRAY_THEME_KEY;
            }
            using (new WaitCursor())
            {
                Priteza.Framework.Get.SkinManager.SetTheme(themeKey, false);
            }
            // The active control brush is rebuilt from dcn after the theme switch, because
            // applying a theme may reset the shared brushes.
            ColorSchemaBrushes.ActiveControlLightBrush = ColorSchema.ToBrush(dcn.Color);
        }

        private void advancedButton_3_Click(object sender, EventArgs e)
        {
            // Only a real change updates the schema, avoiding a full ColorSchema.Update when the
            // same colour is applied again.
            if (ColorSchema.ActiveControlColor != dcn.Color)
            {
                ColorSchema.ActiveControlColor = dcn.Color;
                ColorSchema.Update();
            }
        }


        private void btAdvancedPathConfigurations_Click(object sender, EventArgs e)
        {
            // Guards against calling ShowDialog on a form that is already shown, which Windows
            // Forms rejects.
            if (!SystemDialogController.Instance.AdvancedPathConfigurationsDialog.Visible)
                SystemDialogController.Instance.AdvancedPathConfigurationsDialog.ShowDialog();
        }

        private void use3DTilesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.Use3DTiles = dje.Checked;
        }

        private void bumpedBordersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.UseBumpedBorders = djb.Checked;
        }

        private void fitViewpointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.FitViewpointToMaxView = djc.Checked;
        }

        private void openViewpointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Framework.Get.PritezaSettings.AddCheckedViewpointsToNavigationPanel = djd.Checked;
            // Raised so the navigation panel reloads its viewpoints right away under the new
            // setting.
            Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
        }
        #endregion

        protected override void InitForm()
        {
            base.InitForm();
            // Layout values below are authored for 96 DPI; at any other DPI they are scaled so
            // grid columns, row heights, tab item sizes and the small swatch controls keep their
            // proportions. At 96 DPI the designer values are used unchanged.
            if (DeviceDpi != 96)
            {
                dip.Width = DpiCompensateHelper.CompensateDpi(150);
                dip.MinimumWidth = DpiCompensateHelper.CompensateDpi(120);
                dio.MinimumWidth = DpiCompensateHelper.CompensateDpi(100);
                din.MinimumWidth = DpiCompensateHelper.CompensateDpi(100);
                dil.RowTemplate.Height = DpiCompensateHelper.CompensateDpi(24);
                dil.ColumnHeadersHeight = DpiCompensateHelper.CompensateDpi(48);
                dbj.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(50, 115));
                ddf.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(140, 32));
                dfa.Size = DpiCompensateHelper.CompensateDpi(new Size(17, 17));
                diu.Size = DpiCompensateHelper.CompensateDpi(new Size(17, 17));
            }

            ChangeIcons();
            if (Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                dix.Enabled = false;
                dcn.Enabled = false;
            }

            // The unit items are added after pq(), so whatever pq() does to ddo runs before these
            // items exist.
            pq();
            ddo.Items.AddRange(new object[] {
                new TranslatedStringObject (() => Priteza.MiroTo.s.Centimeter),
                new TranslatedStringObject (() => Priteza.MiroTo.s.Millimeter)
            });
            InitializeEditionsComboBox();
            pV();
            Get.SkinManager.Skin.ProcessDataGridView(dil);
            // For this customer the edition tab is removed and the language, unit and currency
            // selectors are locked.
            if (Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                dbj.Controls.Remove(dek);
                dbq.Enabled = false;
                dbr.Enabled = false;
                dbu.Enabled = false;
                dhq.Visible = false;
            }

            // Keeps the accent swatch in step with the active schema colour when the dialog opens.
            if (dcn.Color != ColorSchema.ActiveControlColor)
            {
                dcn.Color = ColorSchema.ActiveControlColor;
            }

            // Both handlers subscribe once per InitForm call; a second call would run each handler
            // twice per event.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            Get.UIManager.ChangeLanguageEvent += UpdateValuesOnChangeLanguage;
        }


        /// <summary>
        /// Rebuilds the viewpoint list so its items show names in the new language, then reselects
        /// the one whose type name matches the stored default. If none matches, nothing is
        /// selected.
        /// </summary>
        private void UpdateValuesOnChangeLanguage()
        {
            dgo.Items.Clear();
            dgo.Items.AddRange(ViewpointClassFactory.GetViewpoints());
            foreach (object viewpoint in dgo.Items)
            {
                if (viewpoint.GetType().ToString() == Get.PritezaSettings.DefaultViewpointClassName)
                {
                    dgo.SelectedItem = viewpoint;
                    return;
                }
            }
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ChangeIcons();
            this.BackColor = ColorSchema.TabButtonBackColor;
            dbo.BackColor = ColorSchema.PanelBackgroundColor;
            Get.SkinManager.Skin.ProcessDataGridView(dil);
        }

        private void ChangeIcons()
        {
            // Icons come from the skin manager, so they are reloaded each time the theme changes.
            Icon = Get.SkinManager.GetIconById("MainApp.ico");
            dbv.Icon = Get.SkinManager.GetOkIcon();
            dbw.Icon = Get.SkinManager.GetCancelIcon();
            dgr.Icon = Get.SkinManager.GetIconById("Main\\MoveUp.ico", 24);
            dgs.Icon = Get.SkinManager.GetIconById("Main\\MoveDown.ico", 24);
            dbx.Icon = Get.SkinManager.GetIconById("Main\\import_32.ico");
            dby.Icon = Get.SkinManager.GetIconById("Main\\export_32.ico");
            dbz.Icon = Get.SkinManager.GetIconById("Main\\reset.ico");
            dca.Icon = Get.SkinManager.GetIconById("Main\\Zooming.ico");
            dgu.Icon = Get.SkinManager.GetIconById("Main\\MoveUp.ico", 24);
            dgt.Icon = Get.SkinManager.GetIconById("Main\\MoveDown.ico", 24);
            Get.SkinManager.Skin.ProcessDataGridView(dil);
            // Header selection colours are set to the parent background so clicking a header does
            // not show a highlight.
            var rowHeaderBackgroundColor = dil.Parent.BackColor;
            dil.RowHeadersDefaultCellStyle.SelectionBackColor = rowHeaderBackgroundColor;
            dil.ColumnHeadersDefaultCellStyle.SelectionBackColor = rowHeaderBackgroundColor;
            dia.InitSkinResources();
        }

        private void InitializeEditionsComboBox()
        {
            dbr.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.Millimeter));
            dbr.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.Centimeter));
            dbr.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.Inch));
            dbr.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.Point));
            // Editions are listed by the "id" attribute of each language node, in document order.
            dbu.Items.AddRange(Currency.GetCurrencies().Cast<object>().ToArray());
        
            foreach (var editionNode in EditionManager.LanguagesNode.SubNodes)
            {
                dbq.Items.Add(editionNode.Attributes["id"]);
            }
            if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                dbq.Items.Add("-TEST-");
            }
            dfs.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.DEFAULT_THEME_NAME));
            dfs.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.DARK_THEME_NAME));
            dfs.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.GRAY_THEME_NAME));
            InitViewpointsComboBox();
            InitializeHardwareComboBox();
            InitializeRoutingTypeComboBoxes();
        }

        /// <summary>
        /// Same selection rule as UpdateValuesOnChangeLanguage: the first viewpoint whose type name
        /// equals the stored default class name is selected.
        /// </summary>
        private void InitViewpointsComboBox()
        {
            dgo.Items.Clear();
            dgo.Items.AddRange(ViewpointClassFactory.GetViewpoints());
            foreach (object viewpoint in dgo.Items)
            {
                if (viewpoint.GetType().ToString() == Get.PritezaSettings.DefaultViewpointClassName)
                {
                    dgo.SelectedItem = viewpoint;
                    break;
                }
            }
        }

        private void InitializeRoutingTypeComboBoxes()
        {
            dfk.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.cbResolutionRatioBad));
            dfk.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.cbResolutionRatioGood));

            dfj.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.cbAntAliasLow));
            dfj.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.cbAntAliasMedium));
            dfj.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.cbAntAliasHigh));

            // The extra anti-aliasing level is offered only when the best video controller reports
            // more than 2048 of RAM, so dfj holds three or four items depending on the machine.
            if (HardwareInfo.GetBestVideoController().Ram > 2048)
            {
                dfj.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.cbAntAliasUltraHigh));
            }

            djj.pI();
            dia.FillControl();

            dfe.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.sMaterial));         
            dfe.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.pvsMaterial));
            dfe.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.MFCMaterial));
            dfe.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.wbMaterial));
        }

        private void InitializeHardwareComboBox()
        {
            dff.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.CPUOnly));
            dff.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.GPUOnly));
            dff.Items.Add(new TranslatedStringObject(() => Priteza.MiroTo.s.BalancedCPUGPU));
        }

        private void InitSkyComboBox()
        {
            dfr.Items.Clear();
            diy.Clear();
            // Names and keys are added in the same pass, so index i in dfr always matches key i in
            // diy; entries the sky manager treats as a world box are left out of both.
            foreach (var item in SkyManager.GetSkyNamesDictionary())
            {
                if (!Get.Framework.SkyManager.IsWorldBox(item.Value))
                {
                    dfr.Items.Add(item.Value);
                    diy.Add(item.Key);
                }
            }
        }
    }
}
