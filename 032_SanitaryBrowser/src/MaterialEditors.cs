// The two editors the sanitary material editor hosts (advanced: the material's parameters; simple:
// the material's look) are not in the commit. They stand on MiroTo's editors: the advanced one on
// its stand-in (a property grid that edits the material in place), the simple one on MiroTo's
// simple editor, which edits the material through a material object, with the mapping button below it.
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.Skin.Controls;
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

		public event EventHandler ClickButtonMappingDialog;

		/// <summary>Opens the mapping dialog of the part shown; enabled when the part can be mapped.</summary>
		private readonly AdvancedButton m_buttonMapping = new AdvancedButton { Name = "m_buttonMapping", Text = "Mapping ...", Dock = DockStyle.Bottom, Height = 32, Enabled = false };

		public SimpleMaterialEditor()
		{
			base.MaterialChanged += (materialObject, rebuildPreview) => MaterialChanged?.Invoke(materialObject.Material);
			m_buttonMapping.Click += (sender, e) => ClickButtonMappingDialog?.Invoke(this, e);
			Controls.Add(m_buttonMapping);
		}

		public void SetSimpleMaterialEditor(bool firstVisibleInvoked)
		{
			IsActive = firstVisibleInvoked;
		}

		public void SetMaterial(Material material, bool mapable)
		{
			m_buttonMapping.Enabled = mapable;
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
