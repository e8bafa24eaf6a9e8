/*
 * Dialog that lets the user pick a material from four categories. The category list on the left
 * drives the icon list on the right: each change of selected category rebuilds the icons from
 * MaterialDescription for that category. A material passed to SelectMaterial is remembered, and
 * once the categories exist its category and icon are selected. GetSelectedMaterial returns the
 * chosen icon's material, and double-clicking an icon confirms the dialog.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Materials;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;

#endregion

namespace ApertureEditor
{
    public class MaterialSelectionDialog : StandardDialog
    {
        private IContainer components;
        private ListViewEx m_listView;
        private ListBox m_listBoxType;
        /// <summary>
        /// Icon size adjusted for screen DPI; it is also pushed to the avatar generator before each
        /// rebuild, so generated and fitted images match.
        /// </summary>
        private readonly Size m_imageSize = DpiCompensateHelper.CompensateDpi(new Size(64, 64));
        private Material MaterialToSelect { get; set; }

        public MaterialSelectionDialog()
        {
            InitializeComponent();
        }

        protected override void InitForm()
        {
            base.InitForm();

            FormBorderStyle = FormBorderStyle.Sizable;
            // One image list serves both large and small icons, so an item's image index is the
            // same in either view.
            var imageList = new ImageList {ImageSize = m_imageSize, ColorDepth = ColorDepth.Depth24Bit};
            m_listView.LargeImageList = imageList;
            m_listView.SmallImageList = imageList;
            m_listView.View = System.Windows.Forms.View.LargeIcon;
            // Handlers are attached before the categories are filled, so the first SelectedIndex
            // change already builds the icon list.
            m_listBoxType.SelectedIndexChanged += m_listBoxTypeSelectedIndexChanged;
            m_listView.MouseDoubleClick += m_listView_MouseDoubleClick;

            InitMaterialCategories();
        }

        private void InitMaterialCategories()
        {
            m_listBoxType.Items.Add(new MaterialGroupItem(FrameworkStrings.MATERIAL_TEMPLATE_GROUP_PLASTIC,
                Category.Plastic));
            m_listBoxType.Items.Add(new MaterialGroupItem(FrameworkStrings.MATERIAL_TEMPLATE_GLASS,
                Category.Glass));
            m_listBoxType.Items.Add(new MaterialGroupItem(FrameworkStrings.MATERIAL_TEMPLATE_GROUP_WOOD,
                Category.Wood));
            m_listBoxType.Items.Add(new MaterialGroupItem(FrameworkStrings.MATERIAL_TEMPLATE_GROUP_METALS,
                Category.Metal));
            // If SelectMaterial ran before the form was initialised, its material decides the
            // starting category; otherwise the first category, plastic, is shown.
            if (MaterialToSelect != null)
            {
                InitToSelect();
            }
            else
            {
                m_listBoxType.SelectedIndex = 0;
            }
        }

        private void m_listBoxTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            var category = m_listBoxType.SelectedItem as MaterialGroupItem;
            if (category == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                // Items and images are cleared together so each item's image index stays aligned;
                // that index is the image count minus one, taken right after the image is added.
                m_listView.Items.Clear();
                m_listView.LargeImageList.Images.Clear();
                m_listView.SmallImageList.Images.Clear();
                MaterialManager.AvatarGenerator.ImageSize = m_imageSize;
                foreach (var material in MaterialDescription.GetMaterials(category.Category))
                {
                    // The variation name is used when it has non-whitespace text; an empty or
                    // blank variation falls back to the template name.
                    var templateName = string.IsNullOrWhiteSpace(material.TemplateVariationName)
                        ? material.TemplateName
                        : material.TemplateVariationName;
                    var textToDisplay = MaterialTranslator.GetTranslatedMaterialName(templateName);

                    // Customized materials get a generated avatar; others use the stored template
                    // avatar, and only when that is null a texture fitted to the icon size.
                    var avatarImage = material is CustomizedMaterial
                        ? MaterialManager.AvatarGenerator.Generate(material)
                        : Get.MaterialsManager.TemplatesStorage.GetAvatar(templateName) ??
                          ImageUtil.FitImageToScale(TextureImageManager.GetTextureImage(material), m_imageSize);
                    var image = avatarImage;
                    // A material with no image gets no item, so it cannot be picked.
                    if (image != null)
                    {
                        m_listView.LargeImageList.Images.Add(image);
                        var text = textToDisplay;
                        // When translation yields an empty name, the raw variation name is shown
                        // instead.
                        if (string.IsNullOrEmpty(text))
                        {
                            text = material.TemplateVariationName;
                        }
                        m_listView.Items.Add(new ListViewItem(text, m_listView.LargeImageList.Images.Count - 1) {Tag = material});
                    }
                }
            }
        }

        public Material GetSelectedMaterial()
        {
            // Only the first selected item counts; with no selection the result is null.
            return m_listView.SelectedItems.Count == 0 ? null : m_listView.SelectedItems[0].Tag as Material;
        }

        private void m_listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PerformOkButtonClick();
        }

        /// <summary>
        /// Before InitForm has added the categories, the material is only stored, and
        /// InitMaterialCategories selects it later.
        /// </summary>
        public void SelectMaterial(Material material)
        {
            MaterialToSelect = material;
            if (m_listBoxType.Items.Count == 0)
            {
                return;
            }

            if (MaterialToSelect != null)
            {
                InitToSelect();
            }
        }

        /// <summary>
        /// Selecting the category raises SelectedIndexChanged, which rebuilds the icon list before
        /// the search below runs. If that category was already selected, no rebuild happens and the
        /// current items are searched. A category of Unknown leaves everything as it is.
        /// </summary>
        private void InitToSelect()
        {
            var category = MaterialDescription.GetMaterialCategory(MaterialToSelect);
            if (category == Category.Unknown)
            {
                return;
            }

            foreach (MaterialGroupItem listItem in m_listBoxType.Items)
            {
                if (listItem.Category == category)
                {
                    m_listBoxType.SelectedItem = listItem;
                    break;
                }
            }
            m_listView.SelectedItems.Clear();
            foreach (ListViewItem listItem in m_listView.Items)
            {
                // Items are compared with == against the stored material, and only the first match
                // is selected.
                if ((Material) listItem.Tag == MaterialToSelect)
                {
                    listItem.Selected = true;
                    break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_listView = new ListViewEx();
            m_listBoxType = new ListBox();
            SuspendLayout();
            // 
            // m_listView
            // 
            m_listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_listView.BottomTextMargin = 1;
            m_listView.GradientLightenPercentage = 50;
            m_listView.HideSelectionAdvanced = true;
            m_listView.Location = new Point(205, 0);
            m_listView.NAImg = null;
            m_listView.Name = "m_listView";
            m_listView.ShadowHeight = 4;
            m_listView.ShadowStartColor = Color.FromArgb(100, 100, 100);
            m_listView.ShadowWidth = 4;
            m_listView.Size = new Size(645, 366);
            m_listView.TabIndex = 8;
            m_listView.TopImageMargin = 1;
            m_listView.UseCompatibleStateImageBehavior = false;
            // 
            // m_listBoxType
            // 
            m_listBoxType.Dock = DockStyle.Left;
            m_listBoxType.FormattingEnabled = true;
            m_listBoxType.IntegralHeight = false;
            m_listBoxType.Location = new Point(0, 0);
            m_listBoxType.Margin = new Padding(0);
            m_listBoxType.Name = "m_listBoxType";
            m_listBoxType.Size = new Size(202, 366);
            m_listBoxType.TabIndex = 11;
            // 
            // MaterialSelectionForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(850, 450);
            Controls.Add(m_listBoxType);
            Controls.Add(m_listView);
            Name = "MaterialSelectionForm";
            Text = "Select Material";
            Controls.SetChildIndex(m_listView, 0);
            Controls.SetChildIndex(m_listBoxType, 0);
            ResumeLayout(false);
        }

        #region Inner classes

        private class MaterialGroupItem
        {
            public MaterialGroupItem(string text, Category category)
            {
                Text = text;
                Category = category;
            }

            public string Text { get; private set; }
            public Category Category { get; private set; }

            /// <summary>
            /// A ListBox shows each item through ToString, so the category's display text appears
            /// in the list.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        #endregion
    }

}
