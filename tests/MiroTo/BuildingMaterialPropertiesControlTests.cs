using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.ConstructionProperties;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The building material part of the wall and mural dialogs: the material read back keeps what the
    /// control does not show, and a solid colour can be chosen after a material of the list.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class BuildingMaterialPropertiesControlTests
    {
        [Fact]
        public void MaterialReadBackKeepsAHiddenCoveringLayer_AndTakesASolidColourAfterAListMaterial()
        {
            ConstructionBuildingMaterial material = new ConstructionBuildingMaterial(1, "Mural", Hatches.Hatch1) { ContourLineType = LineThickness.NoLine };
            material.CoveringLayerProperties.Thickness = 20;
            material.CoveringLayerProperties.LineColor = Color.Blue;
            material.CoveringLayerProperties.Enabled = true;

            using (Form form = new Form())
            {
                BuildingMaterialPropertiesControl control = new BuildingMaterialPropertiesControl();
                form.Controls.Add(control);
                form.Show();
                // As the mural dialog for a mural that does not use the main material.
                control.VisibleCoveringLayer = false;
                control.SetMaterials(material, null);

                ConstructionBuildingMaterial result = control.GetBuildingMaterial();
                Assert.Equal(20, result.CoveringLayerProperties.Thickness);
                Assert.Equal(Color.Blue, result.CoveringLayerProperties.LineColor);
                Assert.True(result.CoveringLayerProperties.Enabled);

                // A material of the list is picked, then a solid colour.
                ComboBox materials = (ComboBox)control.Controls.Find("m_comboboxMaterial", true).Single();
                materials.SelectedIndex = 1;
                ((ColorIndicator)control.Controls.Find("m_colorSolidColor", true).Single()).Color = Color.Green;
                Assert.Equal(Color.Green.ToArgb() & 0xFFFFFF, control.GetBuildingMaterial().SolidColor.ToArgb() & 0xFFFFFF);
            }
        }
    }
}
