/*
 * Shows and edits the materials of a constructive aperture's inner frame, outer frame and
 * additional frames as three clickable preview images. Clicking a preview opens the material
 * library browser, filtered to the plastic category, and passes it a callback. The callback reads
 * the chosen material, assigns it to the matching destination through ApertureMaterialHelper,
 * notifies listeners and rebuilds the previews. Both Reset and every assignment go through
 * UpdateMaterialsPreview, which reads the materials back from the aperture and stores each shown
 * material in its box's Tag, so it is preselected the next time the browser opens.
 */
using System;
using System.Drawing;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Materials;
using System.Collections.Generic;
using ApertureMaterialTools;
using Priteza.LevelEditor;

namespace ApertureEditor
{
    public partial class ConstructiveFramesControl : ApertureControlBase<ConstructiveAperture>
    {
        public ConstructiveFramesControl(ConstructiveAperture aperture)
            : base(aperture)
        {
            InitializeComponent();

            m_pictureBoxOuterMaterial.ShowDialogIndicator = false;
            m_pictureBoxOuterMaterial.ShowSettingsIndicator = false;
            // The designer's hand cursor is replaced by the skin's cursor. Each of the three boxes
            // gets the same setup and its own click handler.
            m_pictureBoxOuterMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById(@"goInside.cur");
            m_pictureBoxOuterMaterial.Click += new EventHandler(m_pictureBoxOuterMaterial_Click);

            m_pictureBoxInnerMaterial.ShowDialogIndicator = false;
            m_pictureBoxInnerMaterial.ShowSettingsIndicator = false;
            m_pictureBoxInnerMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById(@"goInside.cur");
            m_pictureBoxInnerMaterial.Click += new EventHandler(m_pictureBoxInnerMaterial_Click);

            m_pictureBoxAdditionalFrames.ShowDialogIndicator = false;
            m_pictureBoxAdditionalFrames.ShowSettingsIndicator = false;
            m_pictureBoxAdditionalFrames.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById(@"goInside.cur");
            m_pictureBoxAdditionalFrames.Click += new EventHandler(m_pictureBoxAdditionalFrames_Click);
        }

        /// <summary>
        /// Replaces the designer's fixed English label texts with localized strings.
        /// </summary>
        protected override void ApplyTranslations()
        {
            m_labelInnerMaterial.Text = LevelStrings.APERTURE_INNER_MATERIAL;
            m_labelOuterMaterial.Text = LevelStrings.APERTURE_OUTER_MATERIAL;
            m_labelAdditionalFrames.Text = LevelStrings.APERTURE_ADDITIONAL_MATERIAL;
        }

        public override void Reset()
        {
            try
            {
                // The flag is raised for the whole rebuild and lowered in finally, so an exception
                // while generating previews does not leave it set.
                UpdatingControls = true;

                using (new Priteza.Framework.Util.WaitCursor())
                {
                    UpdateMaterialsPreview();
                }
            }
            finally
            {
                UpdatingControls = false;
            }
        }

        void m_pictureBoxAdditionalFrames_Click(object sender, EventArgs e)
        {
            // The Tag holds the material last shown in this box, or null if none was shown, and is
            // passed to the browser as the current material.
            SetMaterial(new EventHandler(this.AdditionalFrames_SetMaterial_OnClick), m_pictureBoxAdditionalFrames.Tag as Material);
        }

        void m_pictureBoxInnerMaterial_Click(object sender, EventArgs e)
        {
            SetMaterial(new EventHandler(this.InnerMaterial_SetMaterial_OnClick), m_pictureBoxInnerMaterial.Tag as Material);
        }

        void m_pictureBoxOuterMaterial_Click(object sender, EventArgs e)
        {
            SetMaterial(new EventHandler(this.ExtMaterial_SetMaterial_OnClick), m_pictureBoxOuterMaterial.Tag as Material);
        }

        void AdditionalFrames_SetMaterial_OnClick(object sender, EventArgs e)
        {
            // Runs when the browser reports a choice. A null result leaves the aperture unchanged,
            // but the previews are rebuilt either way.
            using (new Priteza.Framework.Util.WaitCursor())
            {
                SetMaterial(MaterialDestination.AdditionalFrames);
                UpdateMaterialsPreview();
            }
        }

        void InnerMaterial_SetMaterial_OnClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                SetMaterial(MaterialDestination.InnerFrame);
                UpdateMaterialsPreview();
            }
        }

        void ExtMaterial_SetMaterial_OnClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                SetMaterial(MaterialDestination.OuterFrame);
                UpdateMaterialsPreview();
            }
        }

        /// <summary>
        /// Opens the library browser limited to the plastic category. The handler is one of the
        /// *_SetMaterial_OnClick methods, which fetch the choice through GetResultRegionMaterial.
        /// </summary>
        private void SetMaterial(EventHandler handler, Material material)
        {
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(handler, material, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetPlasticCategory());
        }

        private void UpdateMaterialsPreview()
        {
            // Images are cleared first, so a destination with no material shows an empty box
            // rather than the previous picture.
            m_pictureBoxInnerMaterial.Image = null;
            m_pictureBoxOuterMaterial.Image = null;
            m_pictureBoxAdditionalFrames.Image = null;
            // The avatar generator's size is set to 64x64, scaled for screen DPI, before any
            // avatar is generated.
            Priteza.Framework.Get.MaterialsManager.AvatarGenerator.ImageSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(64, 64));

            Dictionary<MaterialDestination, Material> materials = ApertureMaterialHelper.CollectMaterialsByDestination(Aperture);
            Material innerMaterial = GetMaterial(materials, MaterialDestination.InnerFrame);
            Material outerMaterial = GetMaterial(materials, MaterialDestination.OuterFrame);
            Material additionalFramesMaterial = GetMaterial(materials, MaterialDestination.AdditionalFrames);

            if (innerMaterial != null)
            {
                m_pictureBoxInnerMaterial.Image = GetAvatar(innerMaterial, m_pictureBoxInnerMaterial.Size);
                m_pictureBoxInnerMaterial.Tag = innerMaterial;
            }

            if (outerMaterial != null)
            {
                m_pictureBoxOuterMaterial.Image = GetAvatar(outerMaterial, m_pictureBoxOuterMaterial.Size);
                m_pictureBoxOuterMaterial.Tag = outerMaterial;
            }

            if (additionalFramesMaterial != null)
            {
                m_pictureBoxAdditionalFrames.Image = GetAvatar(additionalFramesMaterial, m_pictureBoxAdditionalFrames.Size);
                m_pictureBoxAdditionalFrames.Tag = additionalFramesMaterial;
            }

            // When there is no additional-frames material, its box and label are disabled, so the
            // box cannot be clicked and no material can be assigned there.
            bool hasAdditionalFrames = (additionalFramesMaterial != null);
            m_pictureBoxAdditionalFrames.Enabled = hasAdditionalFrames;
            m_labelAdditionalFrames.Enabled = hasAdditionalFrames;
        }

        private Image GetAvatar(Material material, System.Drawing.Size maxSize)
        {
            // A non-blank variation name takes precedence; a blank or whitespace one falls back to
            // TemplateName.
            string templateName = (string.IsNullOrWhiteSpace(material.TemplateVariationName)) ? material.TemplateName : material.TemplateVariationName;
            Image img;

            // Customized materials get a generated avatar. Others use the stored template avatar
            // and fall back to the material's texture image, scaled to fit maxSize (100x100 for
            // these boxes).
            if (material is CustomizedMaterial)
            {
                img = Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.AvatarGenerator.Generate(material);
            }
            else
            {
                img = Priteza.Framework.Get.MaterialsManager.TemplatesStorage.GetAvatar(templateName);
                if (img == null)
                {
                    return Priteza.Framework.Util.ImageUtil.FitImageToScale(Priteza.Framework.Document.TextureImageManager.GetTextureImage(material), maxSize);
                }
            }
            // A stored template avatar is returned at its own size; only the texture fallback is
            // scaled.
            return img;
        }

        private void SetMaterial(MaterialDestination target)
        {
            // Reads the material chosen in the browser. Null means nothing was chosen, so nothing
            // is assigned or notified.
            Material result = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if (result != null)
            {
                ApertureMaterialHelper.AssignMaterialToAperture(Aperture, target, result);
                NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// Returns the material for a destination, or null when the aperture has none for it.
        /// </summary>
        private Material GetMaterial(Dictionary<MaterialDestination, Material> dictionary, MaterialDestination aperturePart)
        {
            if (!dictionary.ContainsKey(aperturePart))
            {
                return null;
            }

            return dictionary[aperturePart];
        }
    }
}
