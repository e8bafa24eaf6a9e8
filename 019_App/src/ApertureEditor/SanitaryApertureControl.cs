/*
 * Editor control for a sanitary aperture that shows a preview of its current variation and lets
 * the user change it. Clicking the preview opens the shared variation panel with the first
 * variation group. When the panel closes, the chosen item is written to every sanitary object and
 * animated element of the aperture, listeners are notified, and the preview is rebuilt. The
 * variation manager is built lazily from the first sanitary object element and then reused.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary.Variation;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace ApertureEditor
{
    public class SanitaryApertureControl : ApertureControlBase<SaniAperture>
    {
        private SanitaryVariationManager m_variationsManager;
        private IContainer components;
        private AdvancedLabel m_labelMaterial;
        private AdvancedPictureBox m_pictureBoxMaterial;

        public SanitaryApertureControl(SaniAperture aperture) : base(aperture)
        {
            InitializeComponent();
            // The designer's cursor is replaced by the skin's cursor, and both indicators are
            // turned off before the first preview is drawn.
            m_pictureBoxMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxMaterial.Image = null;
            m_pictureBoxMaterial.ShowDialogIndicator = false;
            m_pictureBoxMaterial.ShowSettingsIndicator = false;
            m_pictureBoxMaterial.Click += M_pictureBoxMaterial_Click;

            UpdateMaterials();
        }

        private void M_pictureBoxMaterial_Click(object sender, System.EventArgs e)
        {
            // Nothing opens when the aperture has no sanitary object to build variations from, or
            // when the manager has no groups.
            if (VariationsManager == null)
            {
                return;
            }
            var variationGroup = VariationsManager.VariationGroups.FirstOrDefault();
            if (variationGroup == null)
            {
                return;
            }
            var objectElement = Aperture.GetElementsOfType<SanitaryObjectElement>().FirstOrDefault();
            if (objectElement != null)
            {
                var data = new SaniObjectData(objectElement.SaniObject);
                var form = ViewInstances.CyPanelInstance;
                form.SetVariations(variationGroup, data);
                // The panel is shown with a close callback, so the variation is applied in
                // FormOnClosed rather than here.
                form.ShowDialog(new EventHandler(FormOnClosed));
            }
        }

        private void FormOnClosed(object sender, EventArgs eventArgs)
        {
            // Applying comes first so the preview is built from the newly set variation.
            ApplyMaterial();
            UpdateMaterials();
        }

        private void ApplyMaterial()
        {
            // Reads the selection back from the same shared panel instance that the click handler
            // opened; with nothing selected, the aperture is left unchanged and no event is
            // raised.
            var element = ViewInstances.CyPanelInstance.GetSelectedVariationItem();
            if (element == null)
            {
                return;
            }
            var saniVariationElement = element as SaniVariationItem;
            if (saniVariationElement != null)
            {
                var objectElements = Aperture.GetElementsOfType<SanitaryObjectElement>();
                var animatedElements = Aperture.GetElementsOfType<SaniObjectAnimatedElement>();
                var saniVariationGroups = VariationsManager.VariationGroups.OfType<SaniVariationGroup>();
                // The same item is set under every SaniVariationGroup's ID on every element. For
                // example, two groups, one object element and one animated element make four
                // SetVariation calls.
                foreach (var group in saniVariationGroups)
                {
                    foreach (var objectElement in objectElements)
                    {
                        objectElement.SaniObject.SetVariation(group.VariationGroup.VariationGroupID, saniVariationElement.VariationItem);
                    }

                    foreach (var animatedElement in animatedElements)
                    {
                        animatedElement.SaniObject.SetVariation(group.VariationGroup.VariationGroupID, saniVariationElement.VariationItem);
                    }
                }
            }

            // Raised for any non-null selection, including one that is not a SaniVariationItem and
            // so changed nothing.
            NotifyPropertiesChanged();
        }




        private SanitaryVariationManager VariationsManager
        {
            get
            {
                // The manager is cached only once it is built; while the aperture has no sanitary
                // element with a SaniObject, it stays null and is looked up again on the next
                // access.
                if (m_variationsManager == null)
                {
                    var obj = Aperture.GetElementsOfType<SanitaryObjectElement>().FirstOrDefault();
                    if (obj != null)
                    {
                        if (obj.SaniObject != null)
                        {
                            var variationsManager = new SanitaryVariationManager(new SaniObjectData(obj.SaniObject));
                            m_variationsManager = variationsManager;
                        }
                    }
                }
                return m_variationsManager;
            }
        }

        private void UpdateMaterials()
        {
            // Cleared first, so a missing element, a missing group or a failed preview leaves the
            // box empty rather than showing an old image.
            m_pictureBoxMaterial.Image = null;
            if (VariationsManager == null)
            {
                return;
            }
            var element = Aperture.GetElementsOfType<SanitaryObjectElement>().FirstOrDefault();
            if (element == null)
            {
                return;
            }

            var saniVaryGroup = VariationsManager.VariationGroups.FirstOrDefault();
            if (saniVaryGroup != null)
            {
                var saniObject = new SaniObjectData(element.SaniObject);
                try
                {
                    // The preview follows only the selected item of the first group and is fitted
                    // to the picture box size; errors are reported instead of being thrown to the
                    // UI.
                    var bitmap = SanitaryVariationManager.BuildPreview(saniVaryGroup.SelectedVariationItem, saniObject);
                    m_pictureBoxMaterial.Image = ImageUtil.FitImageToScale(bitmap, m_pictureBoxMaterial.Size);
                }
                catch (Exception exc)
                {
                    ErrorManager.Report("SaniApertureControl::UpdateMaterials", exc);
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_labelMaterial = new AdvancedLabel();
            m_pictureBoxMaterial = new AdvancedPictureBox();
            ((ISupportInitialize) (m_pictureBoxMaterial)).BeginInit();
            SuspendLayout();
            // 
            // m_labelMaterial
            // 
            m_labelMaterial.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            m_labelMaterial.Location = new Point(102, 26);
            m_labelMaterial.Margin = new Padding(3, 5, 3, 0);
            m_labelMaterial.Name = "m_labelMaterial";
            m_labelMaterial.Size = new Size(136, 27);
            m_labelMaterial.TabIndex = 24;
            m_labelMaterial.Text = "Material";
            m_labelMaterial.TextAlign = ContentAlignment.TopRight;
            // 
            // m_pictureBoxMaterial
            // 
            m_pictureBoxMaterial.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            m_pictureBoxMaterial.Cursor = Cursors.Hand;
            m_pictureBoxMaterial.DarkShadeColor = Color.FromArgb(((Int32) (((Byte) (168)))),
                                                                 ((Int32) (((Byte) (155)))), ((Int32) (((Byte) (140)))));
            m_pictureBoxMaterial.Location = new Point(244, 26);
            m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            m_pictureBoxMaterial.ShowDialogIndicator = false;
            m_pictureBoxMaterial.ShowSettingsIndicator = false;
            m_pictureBoxMaterial.Size = new Size(133, 132);
            m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pictureBoxMaterial.Style = ((AdvancedPictureBoxStyle) (2));
            m_pictureBoxMaterial.TabIndex = 25;
            m_pictureBoxMaterial.TabStop = false;
            // 
            // SaniApertureControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_labelMaterial);
            Controls.Add(m_pictureBoxMaterial);
            Name = "SaniApertureControl";
            Size = new Size(400, 488);
            ((ISupportInitialize) (m_pictureBoxMaterial)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
