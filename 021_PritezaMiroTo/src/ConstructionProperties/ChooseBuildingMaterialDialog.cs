/*
 * A dialog that shows every known building material as a large preview icon, with the current
 * material highlighted. SetMaterial must be called before the dialog loads. If it is not,
 * InitControls returns early and the list stays empty. The user confirms a choice by
 * double-clicking an item or through the normal OK path. Either way, SelectedMaterial is then
 * replaced by the material stored in the Tag of the selected item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ConstructionProperties
{
    public class ChooseBuildingMaterialDialog : StandardDialog
    {
        private System.ComponentModel.IContainer components;
        private ListViewEx m_listViewMaterialTypes;

        public ChooseBuildingMaterialDialog()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitControls();
        }

        public void SetMaterial( ConstructionBuildingMaterial selectedMaterial )
        {
            // This value serves two purposes: it marks which item starts out selected, and it is
            // the result when the user leaves the selection empty.
            SelectedMaterial = selectedMaterial;
        }

        public ConstructionBuildingMaterial SelectedMaterial { get; private set; }

        private void InitControls()
        {
            if( SelectedMaterial == null )
                return;
            m_listViewMaterialTypes.Items.Clear();
            var list = new ImageList();
            int imageSize = GetImageSize();
            list.ImageSize = new Size( imageSize, imageSize );
            // Images are added in the helper's collection order. Each item's ImageIndex below is
            // that material's IndexOf in the same collection, so each icon lines up with its item.
            foreach( var material in BuildingMaterialDrawingHelper.Instance.BuildingMaterials )
            {
                Image bt = BuildingMaterialDrawingHelper.Instance.GetBuildingMaterialPreviewImage( material, new Size() );
                list.Images.Add( material.Name, bt );
            }
            m_listViewMaterialTypes.View = System.Windows.Forms.View.LargeIcon;
            m_listViewMaterialTypes.LargeImageList = list;
            foreach( ConstructionBuildingMaterial material in BuildingMaterialDrawingHelper.Instance.BuildingMaterials )
            {
                ListViewItem item = new ListViewItem();
                item.ImageIndex = BuildingMaterialDrawingHelper.Instance.BuildingMaterials.IndexOf( material );
                item.Text = material.Name;
                item.Tag = material;
                if( material.Id == SelectedMaterial.Id )
                {
                    item.Selected = true;
                }
                m_listViewMaterialTypes.Items.Add( item );
            }
            // This gives the list keyboard focus, so the preselected item shows as selected.
            m_listViewMaterialTypes.Select();
        }

        private void m_listViewMaterialTypes_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            // MultiSelect is off, so at most one item can be selected. A double-click on empty
            // space leaves no selection and is ignored.
            if( m_listViewMaterialTypes.SelectedItems.Count == 1 )
            {
                var selectedItem = m_listViewMaterialTypes.SelectedItems[0];
                SelectedMaterial = (ConstructionBuildingMaterial)selectedItem.Tag;
                OnOkClick( this, EventArgs.Empty );
            }
        }

        protected override void FormResult()
        {
            base.FormResult();
            // If nothing is selected, SelectedMaterial keeps the value passed to SetMaterial.
            if( m_listViewMaterialTypes.SelectedItems.Count > 0 )
            {
                SelectedMaterial = (ConstructionBuildingMaterial)m_listViewMaterialTypes.SelectedItems[0].Tag;
            }
        }

        private int GetImageSize()
        {
            using( var g = CreateGraphics() )
            {
                var dpiX = (int)g.DpiX;
                // At exactly 96 DPI the icons are 80 pixels. At any other DPI, the base size of 60
                // is passed to CompensateDpi instead.
                if( dpiX == 96 )
                    return 80;
                return DpiCompensateHelper.CompensateDpi( 60 );
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.m_listViewMaterialTypes = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.SuspendLayout();
// 
// m_listViewMaterialTypes
// 
            this.m_listViewMaterialTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewMaterialTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewMaterialTypes.HideSelection = false;
            this.m_listViewMaterialTypes.Location = new System.Drawing.Point( 12, 12 );
            this.m_listViewMaterialTypes.MultiSelect = false;
            this.m_listViewMaterialTypes.Name = "m_listViewMaterialTypes";
            this.m_listViewMaterialTypes.Size = new System.Drawing.Size( 373, 150 );
            this.m_listViewMaterialTypes.TabIndex = 0;
            this.m_listViewMaterialTypes.UseCompatibleStateImageBehavior = false;
            this.m_listViewMaterialTypes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.m_listViewMaterialTypes_MouseDoubleClick );
// 
// ChooseBuildingMaterialDialog
// 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 500, 500 );
            this.Controls.Add( this.m_listViewMaterialTypes );
            this.Name = "ChooseBuildingMaterialDialog";
            this.Text = "Building Materials";
            this.Controls.SetChildIndex( this.m_listViewMaterialTypes, 0 );
            this.ResumeLayout(false);
        }
    }
}
