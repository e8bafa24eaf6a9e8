/*
 * Preferences page for photo tuning: InitControl copies the current user settings into checkboxes
 * and numeric fields, and Apply copies every field back except the start-with-Windows box. The
 * constructor must run first, then InitSkinResources, FillControl and InitControl fill icons, text
 * and values. Some handlers do not wait for Apply: the cluster and watermark checkboxes and the
 * fast resolution menu write to the settings at once, and the start-with-Windows box adds or
 * removes a startup entry at once. Several buttons only run operations that OperationManager finds
 * by their signature strings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Unit;
using Priteza.Framework.AddOn;
using Priteza.Framework.Util;
using Priteza.Framework;

namespace Priteza.MiroTo.Preferences
{
    public partial class PreferencesPhototuningControl : UserControl
    {
        public PreferencesPhototuningControl()
        {
            // Every designer field is null until this runs, so every other method here depends on
            // it.
            InitializeComponent();
        }

        public void InitSkinResources()
        {
            // The fast resolution button has no text, so this 16-pixel icon is the only thing
            // drawn on it.
            m_buttonFastRenderResolution.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\arrow_do.ico", 16);
        }

        /// <summary>
        /// Fill control by default data, not depending on framework settings
        /// </summary>
        public void FillControl()
        {
            // Replaces the designer's literal button caption with the framework string.
            this.m_buttonDefaultWatermarkBrowse.Text = FrameworkStrings.ADD_WATERMARK;
        }

        public void InitControl()
        {
            // The saturation label auto-sizes, so its width follows its text and font. For
            // example, a label at X=105 and 69 wide puts the field at X=175.
            m_numericGiSaturation.Location = new Point(m_labelGiSaturation.Location.X + m_labelGiSaturation.Width + 1, m_numericGiSaturation.Location.Y);

            // Assigning Checked raises the designer-wired CheckedChanged handlers only when the
            // value differs from the designer default. Those handlers also set the enabled state
            // of the dependent controls.
            m_checkBoxUseVRayFrameBufferForRendering.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsVRayFrameBufferUsedForRendering;
            m_checkBoxIsDenoiserEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsDenoiserEnabledForPhotoTuning;
            m_checkBoxIsAiDenoisingUsedForPreview.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsAiEnabledForVRayPreviewDenoising;
            m_checkBoxIsAutoExposureEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsAutoExposureEnabled;
            // The designer range for this field is -1.00 to 1.00, with two decimal places.
            m_numericAutoExposureCompensation.Value = Convert.ToDecimal(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PhotoTuningAutoExposureCompensation);
            m_checkBoxIsAutoWhiteBalanceEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsAutoWhiteBalanceEnabled;
            // The designer range for this field is -1000 to 1, with one decimal place.
            m_numericGiSaturation.Value = Convert.ToDecimal(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GISaturationInPhotoTuning);
            m_checkBoxShadowDetailEnhancement.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsPhotoTuningShadowDetailEnhancementEnabled;
            m_checkBoxIsGlareEffectEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsGlareEffectEnabled;
            m_checkBoxIsChamferEffectEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsChamferEffectEnabled;
            // The designer range for this field is 1 to 10.
            m_numericChamferEffectSize.Value = Convert.ToDecimal(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ChamferEffectSizeInPhotoTuning);

            // Width goes to the X field and height to the Y field; both fields accept 1 to 50000.
            Size currSize = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PhototuningFastSize;
            m_numericImageSizeX.Value = (decimal)currSize.Width;
            m_numericImageSizeY.Value = (decimal)currSize.Height;

            // This path must match the one built in OnCheckStartWithWindowsChanged. IsInStartup
            // compares the entry against the path as well as the name.
            string curtainsAppPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaPath, "ClusterRendering.exe");
            m_checkBoxIsRenderClusterStartWithWindows.Checked = StartupRegestryHelper.IsInStartup("NetworkRendering", curtainsAppPath);
            // The designer default is checked, so only a false setting raises
            // OnCheckedRenderClusterChanged here. That handler also writes the value straight back
            // to the settings.
            m_checkBoxIsRenderClusterEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsRenderClusterEnabled;
            m_checkBoxIsDefaultWaterMarkEnabled.Checked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsDefaultWaterMarkEnabled;
            // Set explicitly because the watermark handler fires only when the value changes from
            // the designer default of checked. A true setting would otherwise leave the button at
            // its designer state, disabled.
            m_buttonDefaultWatermarkBrowse.Enabled = m_checkBoxIsDefaultWaterMarkEnabled.Checked;

            //no photo tuning -> disable PT settings
            if (!Priteza.Framework.Get.OperationManager.Exist("void VraySceneRenderer::ShowVRayPreviewForm(void)"))
            {
                // Nothing in this class enables the button again once it is disabled.
                m_hardwareSettingsButton.Enabled = false;
            }
            //Disable PT render engine when the photo tuning add-on is registered but not allowed
            uint photo_tuning_addon_id = 10000025;
            // This is a second, independent condition; either one alone disables the render engine
            // button.
            if (AddOnsManager.IsAddonRegistered(photo_tuning_addon_id) && !AddOnsManager.IsAllowed(photo_tuning_addon_id))
            {
                m_hardwareSettingsButton.Enabled = false;
            }
        }

        /// <summary>
        /// Fast resolution menu
        /// </summary>
        private void OnFastRenderResolutionClick(object sender, EventArgs e)
        {
            // The point (Width, Height) is the button's bottom-right corner, and the menu opens
            // below and to the left of it.
            m_menuCurtainsResolutions.Show(
                m_buttonFastRenderResolution,
                new Point(m_buttonFastRenderResolution.Width, m_buttonFastRenderResolution.Height),
                ToolStripDropDownDirection.BelowLeft);
        }

        /// <summary>
        /// Select one of the predefined fast resolutions
        /// </summary>
        private void OnMenuCurtainsResolutions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Worked example: "1920 x 1080 (HD)" has its parenthesised tail removed, giving "1920
            // x 1080 ". Splitting on 'x' and trimming then gives 1920 and 1080.
            string sRes = e.ClickedItem.Text;
            // A text without 'x' or with non-numeric parts throws before either field is assigned.
            // The error is reported and both fields keep their values.
            try
            {
                int resX, resY;
                int iPos = sRes.IndexOf("(");
                if (iPos != -1)
                {
                    sRes = sRes.Remove(sRes.IndexOf("("));
                }

                string[] parts = sRes.Split('x');
                resX = int.Parse(parts[0].Trim());
                resY = int.Parse(parts[1].Trim());
                m_numericImageSizeX.Value = resX;
                m_numericImageSizeY.Value = resY;

                // Written immediately rather than at Apply; Apply later writes the same size again
                // from the fields.
                Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PhototuningFastSize = new Size(resX, resY);
            }
            catch (Exception exc)
            {
                ErrorManager.Report("OnMenuCurtainsResolutions_ItemClicked", exc);
            }
        }

        /// <summary>
        /// Enables or disables CheckBox AI Denoiser based on state of Denoiser CheckBox
        /// </summary>
        private void OnCheckedChanged_checkBoxIsDeniserEnabled(object sender, EventArgs e)
        {
            // Turning the denoiser off also clears and disables the AI option. Turning it back on
            // only enables the AI box and leaves it unchecked.
            if (!m_checkBoxIsDenoiserEnabled.Checked)
            {
                m_checkBoxIsAiDenoisingUsedForPreview.Checked = false;
                m_checkBoxIsAiDenoisingUsedForPreview.Enabled = false;
            }
            else
            {
                m_checkBoxIsAiDenoisingUsedForPreview.Enabled = true;
            }
            return;
        }

        /// <summary>
        /// Start with Windows
        /// </summary>
        private void OnCheckStartWithWindowsChanged(object sender, EventArgs e)
        {
            // This path must match the one used in InitControl.
            string curtainsAppPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.PritezaPath, "ClusterRendering.exe");
            if (m_checkBoxIsRenderClusterStartWithWindows.Checked)
            {
                StartupRegestryHelper.RunOnStartup("NetworkRendering", curtainsAppPath);
            }
            else
            {
                // Removal is attempted only when an entry exists for this exact path.
                // RemoveFromStartup itself takes only the entry name.
                if (StartupRegestryHelper.IsInStartup("NetworkRendering", curtainsAppPath))
                {
                    StartupRegestryHelper.RemoveFromStartup("NetworkRendering");
                }
            }
        }

        /// <summary>
        /// Check the render cluster option
        /// </summary>
        private void OnCheckedRenderClusterChanged(object sender, EventArgs e)
        {
            // The settings button is usable only while cluster rendering is on, and the flag is
            // stored without waiting for Apply.
            this.m_buttonRenderClusterSettings.Enabled = m_checkBoxIsRenderClusterEnabled.Checked;

            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsRenderClusterEnabled = m_checkBoxIsRenderClusterEnabled.Checked;
        }

        /// <summary>
        /// Show the render cluster form
        /// </summary>
        private void OnRenderClusterSettingsButtonClick(object sender, EventArgs e)
        {
            // The operation's signature takes no parameters, so null is passed as the argument.
            Priteza.Framework.Get.OperationManager.Execute("void VraySceneRenderer::ShowNetworkRenderingForm(void)", null);
        }

        /// <summary>
        /// Use the Default Watermark for Photo Tuning output
        /// </summary>
        private void OnDefaultWatermarkEnabledChange(object sender, EventArgs e)
        {
            // Same immediate pattern as the cluster checkbox: the button follows the box, and the
            // settings are updated at once.
            m_buttonDefaultWatermarkBrowse.Enabled = m_checkBoxIsDefaultWaterMarkEnabled.Checked;

            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsDefaultWaterMarkEnabled = m_checkBoxIsDefaultWaterMarkEnabled.Checked;
        }

        /// <summary>
        /// Select Default Watermark Image
        /// </summary>        
        private void OnDefaultWatermarkBrowseClick(object sender, EventArgs e)
        {
            // The image file is loaded here and handed over as the operation's single Image
            // argument.
            string defaultWatermarkFile = Path.Combine(Priteza.Framework.Get.PritezaSettings.ModulesFolderPath, "VRay", "Watermark", "Cupido.jpg"); //Default watermark
            // The watermark dialog is the 3D view module's, reached through its registered operation.
            Priteza.Framework.Get.OperationManager.Execute("DialogResult View3D::ShowPictureWatermarkForm(Image)", Image.FromFile(defaultWatermarkFile));
        }

        private void OnCheckedChanged_checkBoxIsAutoExposureEnabled(object sender, EventArgs e)
        {
            // Disabling the field keeps its value, and Apply still saves it.
            m_numericAutoExposureCompensation.Enabled = m_checkBoxIsAutoExposureEnabled.Checked;
        }

        private void OnCheckedChanged_checkBoxIsChamferEffectEnabled(object sender, EventArgs e)
        {
            // Same as for exposure compensation: the size field is disabled but still saved by
            // Apply.
            m_numericChamferEffectSize.Enabled = m_checkBoxIsChamferEffectEnabled.Checked;
        }

        /// <summary>
        /// Apply settings to framework
        /// </summary>
        internal void Apply()
        {
            // Decimal field values are cast to float for the settings, and checkbox states are
            // copied unchanged.
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsVRayFrameBufferUsedForRendering = m_checkBoxUseVRayFrameBufferForRendering.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsDenoiserEnabledForPhotoTuning = m_checkBoxIsDenoiserEnabled.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsAiEnabledForVRayPreviewDenoising = m_checkBoxIsAiDenoisingUsedForPreview.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsAutoExposureEnabled = m_checkBoxIsAutoExposureEnabled.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PhotoTuningAutoExposureCompensation = (float)m_numericAutoExposureCompensation.Value;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsAutoWhiteBalanceEnabled = m_checkBoxIsAutoWhiteBalanceEnabled.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GISaturationInPhotoTuning = (float)m_numericGiSaturation.Value;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsPhotoTuningShadowDetailEnhancementEnabled = m_checkBoxShadowDetailEnhancement.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsGlareEffectEnabled = m_checkBoxIsGlareEffectEnabled.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsChamferEffectEnabled = m_checkBoxIsChamferEffectEnabled.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ChamferEffectSizeInPhotoTuning = (float)m_numericChamferEffectSize.Value;

            // Both size fields have no decimal places, so the Convert.ToInt32 calls receive whole
            // numbers.
            Size PTResolution = new Size(Convert.ToInt32(m_numericImageSizeX.Value), Convert.ToInt32(m_numericImageSizeY.Value));
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PhototuningFastSize = PTResolution;

            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsRenderClusterEnabled = m_checkBoxIsRenderClusterEnabled.Checked;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsDefaultWaterMarkEnabled = m_checkBoxIsDefaultWaterMarkEnabled.Checked;
        }

        /// <summary>
        /// Show hardware settings
        /// </summary>       
        private void OnHardwareSettingsButtonClick(object sender, EventArgs e)
        {
            // The hosting form is passed as the operation's Form parameter. ParentForm is null
            // when the control is not inside a form.
            Priteza.Framework.Get.OperationManager.Execute("object VraySceneRenderer::ShowHardwareSettingsForm(Form)", new object[] { this.ParentForm });
        }

        /// <summary>
        /// Reset to default values
        /// </summary>
        internal void ResetDefaultSettings()
        {
            // Only the start-with-Windows box is reset. If it was checked, unchecking it raises
            // OnCheckStartWithWindowsChanged, which removes an existing startup entry at once.
            m_checkBoxIsRenderClusterStartWithWindows.Checked = false;
        }
    }
}
