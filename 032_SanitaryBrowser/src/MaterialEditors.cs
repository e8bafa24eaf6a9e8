// The two editors the sanitary material editor hosts (advanced: the material's parameters; simple:
// the material's look) are not in the commit. They stand on MiroTo's editors: the advanced one on
// its stand-in (a property grid that edits the material in place), the simple one on MiroTo's
// simple editor, which edits the material through a material object.
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.MiroTo.MaterialBrowser;
using Material = Priteza.Datamodel.Materials.Material;

namespace SanitaryBrowser
{
	public class AdvancedMaterialEditor : MaterialParameterEditorControl
	{
		public new event Action<Material> MaterialChanged;

		public AdvancedMaterialEditor()
		{
			PropertyGrid grid = (PropertyGrid)Controls[0];
			grid.PropertyValueChanged += (sender, e) => MaterialChanged?.Invoke((Material)grid.SelectedObject);
		}

		public void BuildCalculateControlls()
		{
			FillTreeViewControl();
		}

		public void SetParameter(bool parametersArea)
		{
			ShowTemplateFrame(parametersArea);
		}
	}

	public class SimpleMaterialEditor : SimpleMaterialObjectEditorControl
	{
		public new event Action<Material> MaterialChanged;

#pragma warning disable 67 // MiroTo's simple editor has no mapping button
		public event EventHandler ClickButtonMappingDialog;
#pragma warning restore 67

		public SimpleMaterialEditor()
		{
			base.MaterialChanged += (materialObject, rebuildPreview) => MaterialChanged?.Invoke(materialObject.Material);
		}

		public void SetSimpleMaterialEditor(bool firstVisibleInvoked)
		{
			IsActive = firstVisibleInvoked;
		}

		public void SetMaterial(Material material, bool mapable)
		{
			SetMaterial(material, MaterialObject.AssignModes.ResetAllParameters);
		}

		/// <summary>No material (nothing picked yet) leaves the editor as it is.</summary>
		public void SetMaterial(Material material, MaterialObject.AssignModes assignMode)
		{
			if (material != null)
			{
				SetMaterialObject(new MaterialObject(0) { Material = material, AssignMode = assignMode });
			}
		}
	}
}
