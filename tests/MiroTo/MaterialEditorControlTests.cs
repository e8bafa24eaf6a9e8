using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.MiroTo.MaterialBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The material browser's editor: a choice made in its simple editor is applied to the material
    /// object being edited, without the environment map, and asks for a new preview.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MaterialEditorControlTests
    {
        [Fact]
        public void ChoiceInTheSimpleEditorIsAppliedToTheEditedMaterialObject()
        {
            Material material = new Material();
            material.SetParameter("EnvironmentMap", "sky.hdr");
            MaterialObject materialObject = new MaterialObject(0) { Material = material, PreviewGeometryType = MaterialObject.PreviewGeometryTypes.Sphere };

            using (Form form = new Form())
            {
                MaterialEditorControl editor = new MaterialEditorControl();
                form.Controls.Add(editor);
                form.Show();
                editor.SetMaterialObject(materialObject, false);
                MaterialObject changed = null;
                bool rebuildPreview = false;
                editor.MaterialChanged += (m, rebuild) => { changed = m; rebuildPreview = rebuild; };

                ComboBox previewTypes = (ComboBox)editor.Controls.Find("m_comboBoxPreviewGeometryTypes", true).Single();
                // The list holds the preview shapes in the enumeration's order.
                previewTypes.SelectedIndex = System.Enum.GetValues(typeof(MaterialObject.PreviewGeometryTypes)).Cast<MaterialObject.PreviewGeometryTypes>().ToList().IndexOf(MaterialObject.PreviewGeometryTypes.Box);

                Assert.Same(materialObject, changed);
                Assert.True(rebuildPreview);
                Assert.Equal(MaterialObject.PreviewGeometryTypes.Box, materialObject.PreviewGeometryType);
                Assert.Equal(string.Empty, materialObject.Material.GetParameterString("EnvironmentMap"));
            }
        }
    }
}
