/*
 * Collects IFC export options: the IFC format, whether to include doors, windows and murals, and
 * which sanitary object types to export. InitForm builds a three-level checkable tree of
 * categories, subcategories and object types, then applies the skin colours and icons. After the
 * dialog closes with OK, callers read the choices through ExportDoorWindow, ExportMural and the
 * two getter methods. Checking a parent node passes its state down to every node below it.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.CylaRex.Export
{
    public partial class IfcExportDialog : PritezaDialog
    {
        public IfcExportDialog()
        {
            InitializeComponent();
            // Preselects the first designer item, "IFC4", so a format is chosen unless the user
            // changes it.
            m_comboBoxFileType.SelectedIndex = 0;
        }

        protected override void InitForm()
        {
            base.InitForm();
            // The tree is rebuilt here, so it reflects the manager's current categories each time
            // the form is initialised.
            FillSanitaryTypes();
            m_buttonOk.BackColor = ColorSchema.BackgroundColor;
            m_buttonOk.ForeColor = ColorSchema.ForeColor;
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.BackColor = ColorSchema.BackgroundColor;
            m_buttonCancel.ForeColor = ColorSchema.ForeColor;
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_treeViewObjectType.BackColor = ColorSchema.ListViewBackColor;
            m_treeViewObjectType.ForeColor = ColorSchema.ForeColor;
            BackColor = ColorSchema.FormBackColor;
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        public bool ExportDoorWindow => m_checkBoxDoorWindow.Checked;

        public bool ExportMural => m_checkBoxMurals.Checked;

        public string GetSelectedIfcModelFormat()
        {
            // Returns the item's text, such as "IFC2x3", or null when nothing is selected.
            return m_comboBoxFileType.SelectedItem?.ToString();
        }

        /// <summary>
        /// Reads only third-level nodes, those tagged with a SanitaryObjectType. The checked state
        /// of category and subcategory nodes is ignored, so an unchecked subcategory can still
        /// yield checked children. An empty tree gives an empty list.
        /// </summary>
        public List<SanitaryObjectType> GetSelectedObjectTypes()
        {
            List<SanitaryObjectType> sanitaryObjectTypes = new List<SanitaryObjectType>();

            foreach (System.Windows.Forms.TreeNode node in m_treeViewObjectType.Nodes)
            {
                foreach (System.Windows.Forms.TreeNode sanitarySubCategory in node.Nodes)
                {
                    foreach (System.Windows.Forms.TreeNode item in sanitarySubCategory.Nodes)
                    {
                        var sanitaryObjectType = item.Tag as SanitaryObjectType;

                        if (item.Checked && sanitaryObjectType != null)
                        {
                            sanitaryObjectTypes.Add(sanitaryObjectType);
                        }
                    }
                }
            }

            return sanitaryObjectTypes;
        }

        private void FillSanitaryTypes()
        {
            // BeginUpdate and EndUpdate stop redrawing while nodes are added, and Clear keeps a
            // repeat call from duplicating them.
            m_treeViewObjectType.BeginUpdate();
            m_treeViewObjectType.Nodes.Clear();
            var categories = SanitaryObjectTypeManager.Instance.GetCategories();

            foreach (SanitaryCategory foundCategory in categories)
            {
                System.Windows.Forms.TreeNode sanitaryCategoryNode =
                    new System.Windows.Forms.TreeNode(foundCategory.Description);

                sanitaryCategoryNode.Tag = foundCategory;

                foreach (SanitarySubCategory sanitarySubCategory in foundCategory.SubCategories)
                {
                    System.Windows.Forms.TreeNode sanitarySubCategoryNode =
                        new System.Windows.Forms.TreeNode(sanitarySubCategory.Description);
                    sanitarySubCategoryNode.Tag = sanitarySubCategory;

                    foreach (SanitaryObjectType sanitaryObjectType in sanitarySubCategory.ObjectTypes)
                    {
                        System.Windows.Forms.TreeNode sanitaryObjectTypeNode =
                            new System.Windows.Forms.TreeNode(sanitaryObjectType.Description);
                        sanitaryObjectTypeNode.Tag = sanitaryObjectType;
                        sanitarySubCategoryNode.Nodes.Add(sanitaryObjectTypeNode);

                        // A subcategory is marked checked only if it has at least one object type.
                        // Likewise, a category is checked only if it has a subcategory, so empty
                        // nodes start unchecked.
                        sanitarySubCategoryNode.Checked = true;
                        sanitaryObjectTypeNode.Checked = true;
                    }

                    sanitaryCategoryNode.Nodes.Add(sanitarySubCategoryNode);
                    sanitaryCategoryNode.Checked = true;
                }

                m_treeViewObjectType.Nodes.Add(sanitaryCategoryNode);
            }

            m_treeViewObjectType.EndUpdate();
        }

        private void m_treeViewObjectType_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Setting a child's Checked raises AfterCheck for that child too. Toggling a category
            // therefore reaches its object types through two levels of this handler. Parents are
            // not updated when a child changes.
            if (e.Node.Nodes.Count > 0)
            {
                ChildCheck(e.Node, e.Node.Checked);
            }
        }

        private void ChildCheck(System.Windows.Forms.TreeNode node, bool check)
        {
            foreach (System.Windows.Forms.TreeNode childNode in node.Nodes)
            {
                childNode.Checked = check;
            }
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            // Marks the result as OK before closing so the caller can tell confirmation from
            // cancel.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
    }
}
