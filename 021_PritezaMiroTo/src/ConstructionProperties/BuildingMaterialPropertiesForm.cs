/*
 * A dialog for choosing the default building material used for murals. InitForm fills the embedded
 * properties control with the default mural building material and the default surface material.
 * When the dialog produces its result, FormResult reads the material back from that control and
 * writes each of its properties into the current user settings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;

namespace Priteza.MiroTo.ConstructionProperties
{
    public class BuildingMaterialPropertiesForm : StandardDialog
    {
        private IContainer components;
        private BuildingMaterialPropertiesControl buildingMaterialPropertiesControl;

        public BuildingMaterialPropertiesForm()
        {
            InitializeComponent();
        }

        protected override void InitForm()
        {
            base.InitForm();
            // base.InitForm runs first, so that the base dialog is set up before the control is
            // filled.
            buildingMaterialPropertiesControl.SetMaterials(BuildingMaterialDrawingHelper.Instance.GetDefaultMuralBuildingMaterial(), MaterialsHelper.GetDefaultMuralSurfaceMaterial());
        }

        protected override void FormResult()
        {
            base.FormResult();
            // The material is read from the control once, and each setting below is taken from
            // that same object. Hatch, contour, solid-colour and covering-layer values therefore
            // all come from a single snapshot.
            ConstructionBuildingMaterial buildingMaterial = buildingMaterialPropertiesControl.GetBuildingMaterial();
            PritezaSettings.CurrentUserSettings.MuralBuildingMaterialId = buildingMaterial.Id;
            PritezaSettings.CurrentUserSettings.MuralBuildingMaterialHatchedLineColor = buildingMaterial.HatchLineParameters.LineColor;
            PritezaSettings.CurrentUserSettings.MuralBuildingMaterialHatchedLineBackColor = buildingMaterial.HatchLineParameters.LineBackColor;
            PritezaSettings.CurrentUserSettings.MuralContourLineType = buildingMaterial.ContourLineType;
            PritezaSettings.CurrentUserSettings.MuralBuildingMaterialSolidColor = buildingMaterial.SolidColor;
            // The surface material is the one value not taken from the building material. It comes
            // from the control as a string and is stored as the mural surface material id.
            PritezaSettings.CurrentUserSettings.MuralSurfaceMaterialId = buildingMaterialPropertiesControl.GetSurfaceMaterialString();
            PritezaSettings.CurrentUserSettings.EnabledCoveringLayerForMurals = buildingMaterial.CoveringLayerProperties.Enabled;
            PritezaSettings.CurrentUserSettings.MuralCoveringLayerLineColor = buildingMaterial.CoveringLayerProperties.LineColor;
            PritezaSettings.CurrentUserSettings.MuralCoveringLayerLineStyle = buildingMaterial.CoveringLayerProperties.LineStyle;
            PritezaSettings.CurrentUserSettings.MuralCoveringLayerThickness = buildingMaterial.CoveringLayerProperties.Thickness;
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
            this.components = new System.ComponentModel.Container();
            this.buildingMaterialPropertiesControl = new Priteza.MiroTo.ConstructionProperties.BuildingMaterialPropertiesControl();
            this.SuspendLayout();
// 
// buildingMaterialPropertiesControl
// 
            this.buildingMaterialPropertiesControl.AutoSize = true;
            this.buildingMaterialPropertiesControl.CenterControls = true;
            this.buildingMaterialPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buildingMaterialPropertiesControl.Location = new System.Drawing.Point( 0, 211 );
            this.buildingMaterialPropertiesControl.Name = "m_muralBuildingMaterialPropertiesControl";
            this.buildingMaterialPropertiesControl.ShowSurfaceMaterial = true;
            this.buildingMaterialPropertiesControl.Size = new System.Drawing.Size( 557, 386 );
            this.buildingMaterialPropertiesControl.TabIndex = 1;
// 
// BuildingMaterialPropertiesForm
// 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 600, 560 );
            this.Controls.Add( this.buildingMaterialPropertiesControl );
            this.Text = "Building Material Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
