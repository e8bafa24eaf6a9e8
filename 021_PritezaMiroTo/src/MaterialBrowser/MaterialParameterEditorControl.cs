using System.Windows.Forms;
using Priteza.Datamodel.Materials;

namespace Priteza.MiroTo.MaterialBrowser
{
    /// <summary>
    /// The advanced material editor (the material's parameters as a tree, with a frame of
    /// templates) is not in the commit; this is its plainest working form: a property grid that
    /// edits the material in place, without a template frame.
    /// </summary>
    public class MaterialParameterEditorControl : UserControl
    {
        private readonly PropertyGrid m_propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public MaterialParameterEditorControl()
        {
            Controls.Add(m_propertyGrid);
        }

#pragma warning disable 67 // the grid edits the material itself, so no new material object is handed on
        public event MaterialEditorControl.MaterialChangedDelegate MaterialChanged;
#pragma warning restore 67

        public void ShowTemplateFrame(bool show)
        {
        }

        public void ResetTreeView()
        {
            m_propertyGrid.SelectedObject = null;
        }

        public void FillTreeViewControl()
        {
            m_propertyGrid.Refresh();
        }

        public void SetMaterial(Material material)
        {
            m_propertyGrid.SelectedObject = material;
        }
    }
}
