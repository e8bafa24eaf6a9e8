using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The material editor of the sanitary object dialog: an edit made in its simple editor goes to
	/// the part shown and is passed on without the environment map, as an edit without mapping; its
	/// mapping button maps the part anew through the mapping dialog.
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

		/// <summary>
		/// The simple editor's mapping button opens the mapping dialog on the part; with 100 typed as the size that one
		/// picture of the texture covers, OK gives the part its geometry mapped at that size, as an edit with mapping.
		/// </summary>
		[Fact]
		public void TheMappingDialogMapsThePartAtTheSizeTyped()
		{
			IndexedFaceSet geometry = GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true, false);
			global::Priteza.Datamodel.Priteza.Geom3D.TextureCoordinateBuilder.ApplyBoxMapping(geometry, 1000);
			var objectPart = new ObjectPart(1, "Body", 1, new SaniGeometry(1, geometry), null);
			MaterialObejct3D part = new MaterialObejct3D(new Material(), geometry) { Tag = objectPart };

			using (Form form = new Form())
			using (Timer timer = new Timer { Interval = 200 })
			{
				global::SanitaryBrowser.MaterialEditor editor = new global::SanitaryBrowser.MaterialEditor();
				form.Controls.Add(editor);
				form.Show();
				editor.RefreshEditors();
				editor.ShowObject(part);
				bool? mapping = null;
				editor.MaterialChanged += (m, mappingHappened) => mapping = mappingHappened;
				timer.Tick += (s, e) =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "IDMEditTextureMappingForm");
					if (dialog == null)
						return;
					timer.Stop();
					dialog.Controls.Find("m_textBoxX", true).Single().Text = "100";
					dialog.Controls.Find("m_textBoxY", true).Single().Text = "100";
					((Button)dialog.Controls.Find("m_buttonOk", true).Single()).PerformClick();
				};
				timer.Start();

				((Button)editor.Controls.Find("m_buttonMapping", true).Single()).PerformClick();

				Assert.True(mapping);
				Assert.NotSame(geometry, objectPart.SaniGeometry.Geometry);
				var expected = (IndexedFaceSet)geometry.Clone();
				global::Priteza.Datamodel.Priteza.Geom3D.TextureCoordinateBuilder.ApplyBoxMapping(expected, 100);
				Assert.Equal(expected.TexCoords.Cast<object>(), objectPart.SaniGeometry.Geometry.TexCoords.Cast<object>());
				form.Hide();
			}
		}
	}
}
