/*
 * Hosts a material editor control inside a standard dialog. The designer code docks the editor to
 * fill the dialog. The constructor then refreshes the editor and subscribes to its change event,
 * and each reported change is stored in SelectedMaterial. SetMaterial pushes a material into the
 * editor for display. IsReadOnly passes its value straight to the editor's top panel visibility.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    public class MaterialEditorDialog : StandardDialog
    {
        private IContainer components;
        private MaterialEditor materialEditorControl;

        public MaterialEditorDialog()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the editor control is created there.
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            materialEditorControl.RefreshEditors();
            materialEditorControl.MaterialChanged += new MaterialEditor.MaterialChangedHandler(m_materialEditorControl_MaterialChanged);
        }

        /// <summary>
        /// Only the material is kept; the refresh flag is ignored.
        /// </summary>
        void m_materialEditorControl_MaterialChanged(Material material, bool refreshMaterialList)
        {
            SelectedMaterial = material;
        }

        protected Material SelectedMaterial { get; set; }

        public void SetMaterial(Material material)
        {
            materialEditorControl.ShowMaterial(material);
        }

        public bool IsReadOnly
        {
            set
            {
                materialEditorControl.TopPanelVisible = value;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.materialEditorControl = new MaterialEditor();
            this.SuspendLayout();
            // 
            // m_materialEditorControl
            // 
            this.materialEditorControl.Dock = DockStyle.Fill;
            this.materialEditorControl.Location = new System.Drawing.Point(0, 0);
            this.materialEditorControl.Name = "m_materialEditorControl";
            this.materialEditorControl.Size = new System.Drawing.Size(349, 881);
            this.materialEditorControl.TabIndex = 0;
            // 
            // MaterialEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 965);
            this.Controls.Add(this.materialEditorControl);
            this.Name = "MaterialEditorForm";
            this.Text = "MaterialEditorForm";
            this.Controls.SetChildIndex(this.materialEditorControl, 0);
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
    }
}
