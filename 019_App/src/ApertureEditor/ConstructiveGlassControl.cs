/*
 * Shows and edits the glass of a constructive aperture through three controls: an Enable check box
 * that switches every glass element on or off, a transparency field and a preview of the glass
 * material. Reset loads the state from the aperture while UpdatingControls is set, which keeps the
 * transparency handler from writing the loaded value back. Clicking the preview opens the material
 * library browser on the glass category, and its callback assigns the chosen material, refreshes
 * the preview and reloads the transparency. The field holds a percentage from 0 to 100, while the
 * material stores a fraction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Materials;
using ApertureMaterialTools;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using Priteza.LevelEditor;

namespace ApertureEditor
{
    public partial class ConstructiveGlassControl : ApertureControlBase<ConstructiveAperture>
    {
        public ConstructiveGlassControl(ConstructiveAperture aperture)
            : base(aperture)
        {
            InitializeComponent();

            m_numericTransparency.ValueChanged += new EventHandler(m_numericTransparency_ValueChanged);
            m_checkBoxEnabled.Click += new EventHandler(m_checkBoxEnabled_Click);

            m_pictureBoxMaterial.ShowDialogIndicator = false;
            m_pictureBoxMaterial.ShowSettingsIndicator = false;
            m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxMaterial.Click += new EventHandler(m_pictureBoxMaterial_Click);
        }

        protected override void ApplyTranslations()
        {
            m_checkBoxEnabled.Text = LevelStrings.ENABLE;
            m_labelTransparency.Text = LevelStrings.TRANSPARENCY;
            m_labelMaterial.Text = LevelStrings.MATERIAL;
        }

        public override void Reset()
        {
            try
            {
                UpdatingControls = true;

                // The check box is set before ControlsEnability, which reads it to enable or
                // disable the other controls.
                m_checkBoxEnabled.Checked = IsGlassEnabled();
                // Any ValueChanged raised here returns early because UpdatingControls is true.
                m_numericTransparency.Value = GetGlassTransparency();
                ControlsEnability();
                UpdateMaterialsPreview();
            }
            finally
            {
                UpdatingControls = false;
            }
        }

        /// <summary>
        /// Checked already holds the state after the click and is applied to every glass element.
        /// Because the box shows checked when any element is enabled, with one of two enabled a
        /// click unchecks it and disables both. With no glass elements the loop does nothing, but
        /// the other controls still follow the box.
        /// </summary>
        void m_checkBoxEnabled_Click(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                foreach (GlassElement element in Aperture.GetElementsOfType<GlassElement>())
                {
                    element.Enabled = m_checkBoxEnabled.Checked;
                }

                ControlsEnability();
                NotifyPropertiesChanged();
            }
        }

        void m_numericTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Skips changes made by Reset, so loading a value does not modify the material or
            // raise notifications.
            if (UpdatingControls)
            {
                return;
            }

            using (new Priteza.Framework.Util.WaitCursor())
            {
                Dictionary<MaterialDestination, Material> materials = ApertureMaterialHelper.CollectMaterialsByDestination(Aperture);
                Material material = GetMaterial(materials, MaterialDestination.Glass);
                if (material != null)
                {
                    // Converts the percentage to a fraction, e.g. 35.00 becomes 0.35f. With no
                    // glass material nothing is stored, but listeners are still notified.
                    material.Transparency = Convert.ToSingle(m_numericTransparency.Value / 100);
                }

                NotifyPropertiesChanged();
            }
        }

        void m_pictureBoxMaterial_Click(object sender, EventArgs e)
        {
            SetMaterial(new EventHandler(this.GlassMaterial_SetMaterial_OnClick), m_pictureBoxMaterial.Tag as Material);
        }

        void GlassMaterial_SetMaterial_OnClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                SetMaterial(MaterialDestination.Glass);
                UpdateMaterialsPreview();
                // UpdatingControls is not raised here. If the new material's transparency differs
                // from the field, ValueChanged runs, writes the value back to that material and
                // notifies again.
                m_numericTransparency.Value = GetGlassTransparency();
            }
        }

        private void ControlsEnability()
        {
            m_pictureBoxMaterial.Enabled = m_checkBoxEnabled.Checked;
            m_labelMaterial.Enabled = m_checkBoxEnabled.Checked;
            m_labelTransparency.Enabled = m_checkBoxEnabled.Checked;
            m_numericTransparency.Enabled = m_checkBoxEnabled.Checked;
        }

        private void SetMaterial(MaterialDestination target)
        {
            Material result = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if (result != null)
            {
                ApertureMaterialHelper.AssignMaterialToAperture(Aperture, target, result);
                NotifyPropertiesChanged();
            }
        }

        private bool IsGlassEnabled()
        {
            // True when at least one glass element is enabled; false when there are none.
            return Aperture.GetElementsOfType<GlassElement>().Any(x => x.Enabled);
        }

        private decimal GetGlassTransparency()
        {
            Dictionary<MaterialDestination, Material> dictionary = ApertureMaterialHelper.CollectMaterialsByDestination(Aperture);
            if (dictionary.ContainsKey(MaterialDestination.Glass))
            {
                // Fraction to percentage, e.g. 0.35 gives about 35. With no glass material the
                // field shows 0.
                return Convert.ToDecimal(dictionary[MaterialDestination.Glass].Transparency * 100);
            }

            return 0;
        }

        private void SetMaterial(EventHandler handler, Material material)
        {
            // Opens the browser limited to the glass category with the shown material preselected.
            // The handler is GlassMaterial_SetMaterial_OnClick.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(handler, material, MaterialTypeManager.Instance.GetGlassCategory());
        }

        private void UpdateMaterialsPreview()
        {
            m_pictureBoxMaterial.Image = null;
            // The avatar generator's size is set to 64x64, scaled for screen DPI, before the
            // preview is made.
            Priteza.Framework.Get.MaterialsManager.AvatarGenerator.ImageSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(64, 64));

            Dictionary<MaterialDestination, Material> materials = ApertureMaterialHelper.CollectMaterialsByDestination(Aperture);
            Material glassMaterial = GetMaterial(materials, MaterialDestination.Glass);

            if (glassMaterial != null)
            {
                m_pictureBoxMaterial.Image = GetAvatar(glassMaterial, m_pictureBoxMaterial.Size);
                m_pictureBoxMaterial.Tag = glassMaterial;
            }
        }

        private Material GetMaterial(Dictionary<MaterialDestination, Material> dictionary, MaterialDestination aperturePart)
        {
            if (!dictionary.ContainsKey(aperturePart))
            {
                return null;
            }

            return dictionary[aperturePart];
        }

        private Image GetAvatar(Material material, Size maxSize)
        {
            string templateName = (string.IsNullOrWhiteSpace(material.TemplateVariationName)) ? material.TemplateName : material.TemplateVariationName;

            if (material is CustomizedMaterial)
            {
                // Customized materials return the generated avatar unscaled; the size check below
                // applies only to template or texture avatars.
                return Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.AvatarGenerator.Generate(material);
            }

            Image avatar = Priteza.Framework.Get.MaterialsManager.TemplatesStorage.GetAvatar(templateName);
            if (avatar == null)
            {
                avatar = Priteza.Framework.Util.ImageUtil.FitImageToScale(Priteza.Framework.Document.TextureImageManager.GetTextureImage(material), maxSize);
            }

            // An avatar larger than the box, e.g. 128x128 in the 100x100 box, is scaled down to
            // fit; smaller ones are kept as they are.
            if (avatar.Width > maxSize.Width || avatar.Height > maxSize.Height)
            {
                avatar = Priteza.Framework.Util.ImageUtil.FitImageToScale(avatar, maxSize);
            }

            return avatar;
        }
    }
}
