using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Materials;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The material editor of the sanitary object dialog: an edit made in its simple editor goes to
	/// the part shown and is passed on without the environment map, as an edit without mapping.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MaterialEditorTests
	{
		public MaterialEditorTests()
		{
			if (Get.SkinManager.Skin == null)
			{
				try { Get.SkinManager.InitSkin(null, null); }
				catch (System.IO.IOException) { }
			}
			if (ExternalManagers.TextureImageLoader == null)
			{
				TextureImageLoader loader = new TextureImageLoader();
				Get.MaterialsManager.TextureImageLoader = loader;
				ExternalManagers.Initialize(Get.MaterialsManager, loader);
			}
		}

		[Fact]
		public void EditInTheSimpleEditorGoesToThePartWithoutEnvironmentMap()
		{
			Material material = new Material();
			material.SetParameter("EnvironmentMap", "sky.hdr");
			MaterialObejct3D part = new MaterialObejct3D(material, new IndexedFaceSet());

			using (Form form = new Form())
			{
				global::SanitaryBrowser.MaterialEditor editor = new global::SanitaryBrowser.MaterialEditor();
				form.Controls.Add(editor);
				form.Show();
				editor.RefreshEditors();
				editor.ShowObject(part);
				Material changed = null;
				bool? mapping = null;
				editor.MaterialChanged += (m, mappingHappened) => { changed = m; mapping = mappingHappened; };

				ComboBox previewTypes = (ComboBox)editor.Controls.Find("m_comboBoxPreviewGeometryTypes", true).Single();
				previewTypes.SelectedIndex = System.Enum.GetValues(typeof(MaterialObject.PreviewGeometryTypes)).Cast<MaterialObject.PreviewGeometryTypes>().ToList().IndexOf(MaterialObject.PreviewGeometryTypes.Box);

				Assert.Same(material, changed);
				Assert.False(mapping);
				Assert.Same(material, part.Material);
				Assert.Equal(string.Empty, material.GetParameterString("EnvironmentMap"));
			}
		}
	}
}
