/*
 * Hosts a simple and an advanced material editor on two tabs, keeps one current MaterialObject
 * between them, and re-raises their edits through MaterialChanged. SetMaterialObject loads the
 * material only into the editor on the selected tab, and a tab switch reloads the other editor
 * from the stored object. Both editors are created in the constructor, and the public methods then
 * use them. A helper class also splits a '#'-joined ID parameter and finds a material object from
 * a relative texture path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Datamodel.Materials;

namespace Priteza.MiroTo.MaterialBrowser
{
	public class MaterialEditorControl : UserControl
	{
		/// <summary>
		/// rebuildPreview is whatever the advanced editor reports, and is always true for edits
		/// from the simple editor.
		/// </summary>
		public delegate void MaterialChangedDelegate(MaterialObject materialObject, bool rebuildPreview);

		private MaterialParameterEditorControl m_materialParameterEditorControl;

		private SimpleMaterialObjectEditorControl m_simpleMaterialObjectEditorControl;

		private IContainer components;

		private AdvancedTabControl m_tabControlMaterialEditor;

		private TabPage m_tabPageAdvancedMaterialEditor;

		private TabPage m_tabPageSimpleMaterialEditor;

		private ImageList mImageList;

		private MenuItem m_menuItemDelete;

		private OpenFileDialog mOpenFileDialog;

		private MenuItem m_menuItemSeparator;

		private MenuItem m_menuItemImport;

		internal ContextMenu m_contextMenuTemplates;

		private MenuItem m_menuItemExport;

		private SaveFileDialog mSaveFileDialog;

		/// <summary>
		/// Shared between the tabs: SetMaterialObject and advanced edits replace it, while simple
		/// edits only swap its Material.
		/// </summary>
		private MaterialObject CurrentMaterialObject
		{
			get;
			set;
		}

		public event MaterialEditorControl.MaterialChangedDelegate MaterialChanged;

		public MaterialEditorControl()
		{
			InitializeComponent();
			// The tab header size is rescaled only when the DPI factor differs from 1, starting
			// from the same 150x30 the designer sets.
			if (DpiCompensateHelper.GetDpiFactor() != 1)
			{
				m_tabControlMaterialEditor.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(150, 30));
			}
			// In the designer the editor controls are not created, so their fields stay null.
			if (base.DesignMode)
			{
				return;
			}
			// Any exception from creating the editors is discarded, leaving the editor fields
			// possibly null.
			try
			{
				CreateEditorControls();
			}
			catch
			{
			}
		}

		public void InitControl()
		{
		}

		/// <summary>
		/// Disables both editors but keeps CurrentMaterialObject, so a later tab switch still
		/// reloads it.
		/// </summary>
		public void Clear()
		{
			m_materialParameterEditorControl.ShowTemplateFrame(show: false);
			m_simpleMaterialObjectEditorControl.IsActive = false;
			m_materialParameterEditorControl.Enabled = false;
			m_simpleMaterialObjectEditorControl.Enabled = false;
		}

		/// <summary>
		/// The simple editor starts active because the Simple tab is added first with SelectedIndex
		/// 0. The final OnSizeChanged call docks both new editors to fill their pages.
		/// </summary>
		private void CreateEditorControls()
		{
			m_materialParameterEditorControl = new MaterialParameterEditorControl();
			m_materialParameterEditorControl.Dock = DockStyle.Top;
			m_materialParameterEditorControl.Visible = true;
			m_tabPageAdvancedMaterialEditor.Controls.Add(m_materialParameterEditorControl);
			m_materialParameterEditorControl.BringToFront();
			m_materialParameterEditorControl.MaterialChanged += OnAdvancedMaterialChanged;
			m_materialParameterEditorControl.ResetTreeView();
			m_simpleMaterialObjectEditorControl = new SimpleMaterialObjectEditorControl();
			m_simpleMaterialObjectEditorControl.Dock = DockStyle.Top;
			m_simpleMaterialObjectEditorControl.Visible = true;
			m_tabPageSimpleMaterialEditor.Controls.Add(m_simpleMaterialObjectEditorControl);
			m_simpleMaterialObjectEditorControl.BringToFront();
			m_simpleMaterialObjectEditorControl.IsActive = true;
			// The simple editor's rebuildPreview flag is dropped here, and only the edited
			// Material is passed on.
			m_simpleMaterialObjectEditorControl.MaterialChanged += (materialObject, rebuildPreview) => OnSimpleMaterialChanged(materialObject.Material);
			m_materialParameterEditorControl.FillTreeViewControl();
			OnSizeChanged(new EventArgs());
		}

		/// <summary>
		/// materialObject must be non-null when the Advanced tab is selected, because its Material
		/// is read directly. readOnly disables both editors, not just the visible one.
		/// </summary>
		public void SetMaterialObject(MaterialObject materialObject, bool readOnly)
		{
			CurrentMaterialObject = materialObject;
			m_materialParameterEditorControl.Enabled = !readOnly;
			m_simpleMaterialObjectEditorControl.Enabled = !readOnly;
			if (m_tabControlMaterialEditor.SelectedTab == m_tabPageAdvancedMaterialEditor)
			{
				m_materialParameterEditorControl.ShowTemplateFrame(show: true);
				m_materialParameterEditorControl.SetMaterial(materialObject.Material);
			}
			else
			{
				m_simpleMaterialObjectEditorControl.IsActive = true;
				m_simpleMaterialObjectEditorControl.SetMaterialObject(materialObject);
			}
		}

		private void OnAdvancedMaterialChanged(MaterialObject materialObject, bool rebuildPreview)
		{
			CurrentMaterialObject = materialObject;
			if (this.MaterialChanged != null)
			{
				this.MaterialChanged(CurrentMaterialObject, rebuildPreview);
			}
		}

		/// <summary>
		/// Clears the EnvironmentMap parameter on every simple edit before storing the material.
		/// CurrentMaterialObject must already be set.
		/// </summary>
		private void OnSimpleMaterialChanged(Material material)
		{
			material.SetParameter("EnvironmentMap", string.Empty);
			CurrentMaterialObject.Material = material;
			if (this.MaterialChanged != null)
			{
				this.MaterialChanged(CurrentMaterialObject, rebuildPreview: true);
			}
		}

		/// <summary>
		/// InitializeComponent sets the size before the editors exist, hence the null checks.
		/// Switching Dock to None and back to Fill makes each editor re-fit the new size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (m_simpleMaterialObjectEditorControl != null)
			{
				m_simpleMaterialObjectEditorControl.Dock = DockStyle.None;
				m_simpleMaterialObjectEditorControl.Dock = DockStyle.Fill;
			}
			if (m_materialParameterEditorControl != null)
			{
				m_materialParameterEditorControl.Dock = DockStyle.None;
				m_materialParameterEditorControl.Dock = DockStyle.Fill;
			}
		}

		/// <summary>
		/// Only the editor on the newly selected tab is loaded and marked active.
		/// </summary>
		private void OnTabSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_tabControlMaterialEditor.SelectedTab == m_tabPageAdvancedMaterialEditor)
			{
				m_materialParameterEditorControl.ShowTemplateFrame(show: true);
				if (CurrentMaterialObject != null)
				{
					m_materialParameterEditorControl.SetMaterial(CurrentMaterialObject.Material);
				}
				m_simpleMaterialObjectEditorControl.IsActive = false;
			}
			else
			{
				m_materialParameterEditorControl.ShowTemplateFrame(show: false);
				m_simpleMaterialObjectEditorControl.IsActive = true;
				m_simpleMaterialObjectEditorControl.SetMaterialObject(CurrentMaterialObject);
			}
		}

		/// <summary>
		/// Setting SelectedTab raises SelectedIndexChanged only if the tab actually changes, which
		/// then loads the current material into the advanced editor.
		/// </summary>
		public void SelectAdvancedMode()
		{
			m_tabControlMaterialEditor.SelectedTab = m_tabPageAdvancedMaterialEditor;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the two tab pages, with Simple first at index 0 and Advanced second, plus a
		/// template context menu and file dialogs filtered to .mtpl files.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			mImageList = new ImageList(components);
			m_menuItemDelete = new AdvancedMenuItem();
			mOpenFileDialog = new OpenFileDialog();
			m_menuItemSeparator = new AdvancedMenuItem();
			m_menuItemImport = new AdvancedMenuItem();
			m_contextMenuTemplates = new ContextMenu();
			m_menuItemExport = new AdvancedMenuItem();
			mSaveFileDialog = new SaveFileDialog();
			m_tabControlMaterialEditor = new AdvancedTabControl();
			m_tabPageSimpleMaterialEditor = new TabPage();
			m_tabPageAdvancedMaterialEditor = new TabPage();
			m_tabControlMaterialEditor.SuspendLayout();
			SuspendLayout();
			mImageList.ColorDepth = ColorDepth.Depth32Bit;
			mImageList.ImageSize = new Size(60, 60);
			mImageList.TransparentColor = Color.Transparent;
			m_menuItemDelete.Index = 0;
			m_menuItemDelete.Name = "m_menuItemDelete";
			m_menuItemDelete.Text = "Delete";
			mOpenFileDialog.Filter = "Template files *.mtpl|*.mtpl|All files *.*|*.*";
			m_menuItemSeparator.Index = 1;
			m_menuItemSeparator.Name = "m_menuItemSeparator";
			m_menuItemSeparator.Text = "-";
			m_menuItemImport.Index = 3;
			m_menuItemImport.Name = "m_menuItemImport";
			m_menuItemImport.Text = "Import";
			m_contextMenuTemplates.MenuItems.AddRange(new MenuItem[4] { m_menuItemDelete, m_menuItemSeparator, m_menuItemExport, m_menuItemImport });
			m_contextMenuTemplates.Name = "m_contextMenuTemplates";
			m_menuItemExport.Index = 2;
			m_menuItemExport.Name = "m_menuItemExport";
			m_menuItemExport.Text = "Export";
			mSaveFileDialog.Filter = "Template files *.mtpl|*.mtpl|All files *.*|*.*";
			m_tabControlMaterialEditor.BackColorGradient = Color.Silver;
			m_tabControlMaterialEditor.BackColorGradientSelected = Color.LightGray;
			m_tabControlMaterialEditor.BoldFont = true;
			m_tabControlMaterialEditor.Controls.Add(m_tabPageSimpleMaterialEditor);
			m_tabControlMaterialEditor.Controls.Add(m_tabPageAdvancedMaterialEditor);
			m_tabControlMaterialEditor.Dock = DockStyle.Fill;
			m_tabControlMaterialEditor.DrawMode = TabDrawMode.OwnerDrawFixed;
			m_tabControlMaterialEditor.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_tabControlMaterialEditor.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			m_tabControlMaterialEditor.HotTrack = true;
			m_tabControlMaterialEditor.ImeMode = ImeMode.NoControl;
			m_tabControlMaterialEditor.ItemSize = new Size(150, 30);
			m_tabControlMaterialEditor.Location = new Point(0, 0);
			m_tabControlMaterialEditor.Margin = new Padding(0);
			m_tabControlMaterialEditor.Multiline = true;
			m_tabControlMaterialEditor.Name = "m_tabControlMaterialEditor";
			m_tabControlMaterialEditor.Padding = new Point(2, 3);
			m_tabControlMaterialEditor.SelectedIndex = 0;
			m_tabControlMaterialEditor.Size = new Size(315, 758);
			m_tabControlMaterialEditor.SizeMode = TabSizeMode.Fixed;
			m_tabControlMaterialEditor.Style = AdvancedTabControlStyle.Office2003;
			m_tabControlMaterialEditor.TabIndex = 1;
			m_tabControlMaterialEditor.SelectedIndexChanged += OnTabSelectedIndexChanged;
			m_tabPageSimpleMaterialEditor.BackColor = SystemColors.ButtonFace;
			m_tabPageSimpleMaterialEditor.Location = new Point(4, 34);
			m_tabPageSimpleMaterialEditor.Margin = new Padding(0);
			m_tabPageSimpleMaterialEditor.Name = "m_tabPageSimpleMaterialEditor";
			m_tabPageSimpleMaterialEditor.Size = new Size(307, 720);
			m_tabPageSimpleMaterialEditor.TabIndex = 1;
			m_tabPageSimpleMaterialEditor.Text = "Simple";
			m_tabPageAdvancedMaterialEditor.BackColor = Color.Gainsboro;
			m_tabPageAdvancedMaterialEditor.Location = new Point(4, 34);
			m_tabPageAdvancedMaterialEditor.Margin = new Padding(0);
			m_tabPageAdvancedMaterialEditor.Name = "m_tabPageAdvancedMaterialEditor";
			m_tabPageAdvancedMaterialEditor.Size = new Size(307, 720);
			m_tabPageAdvancedMaterialEditor.TabIndex = 0;
			m_tabPageAdvancedMaterialEditor.Text = "Advanced";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_tabControlMaterialEditor);
			Name = "MaterialEditorControl";
			base.Size = new Size(315, 758);
			m_tabControlMaterialEditor.ResumeLayout(performLayout: false);
			ResumeLayout(performLayout: false);
		}
	}
	public class MaterialBrowserHelper
	{
		/// <summary>
		/// Splits Global_UniqueID on '#'. For "AB#123" it returns true with brandID "AB" and
		/// globalUniqueID "123", and any third part is ignored. A null material, a missing or empty
		/// value, or no '#' returns false with both outputs empty.
		/// </summary>
		public static bool TryGetBrandIDAndUniqueIDFromMaterial(Material material, out string brandID, out string globalUniqueID)
		{
			brandID = string.Empty;
			globalUniqueID = string.Empty;
			if (material == null)
			{
				return false;
			}
			MaterialParameterValue materialParameterValue = material.Parameters["Global_UniqueID"];
			if (materialParameterValue != null)
			{
				MaterialString materialString = materialParameterValue as MaterialString;
				if (materialString != null && !string.IsNullOrEmpty(materialString.ValueString))
				{
					string[] parts = materialString.ValueString.Split(new char[1] { '#' });
					if (parts.Length >= 2)
					{
						brandID = parts[0];
						globalUniqueID = parts[1];
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The first and third backslash-separated segments are used. For "Maker\\x\\tile.jpg" it
		/// looks up manufacturer "Maker" and product file "tile.jpg". Fewer than three segments or
		/// an unknown manufacturer returns null.
		/// </summary>
		public static MaterialObject GetMaterialObjectByTextureName(string relativeTextureFileName)
		{
			string[] segments = relativeTextureFileName.Split(new char[1] { '\\' });
			if (segments.Length >= 3)
			{
				string manufacturer = segments[0];
				string productFileName = segments[2];
				MaterialLibraryManufacturerDBManager manufacturerDBManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(manufacturer);
				if (manufacturerDBManager != null)
				{
					return manufacturerDBManager.GetMaterialObjectByTextureName(productFileName);
				}
			}
			return null;
		}
	}
}
