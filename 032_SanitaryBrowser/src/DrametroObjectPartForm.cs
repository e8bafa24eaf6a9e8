/*
 * A WinForms dialog for browsing a built 3D object part by part and editing per-part settings that
 * are stored in the object's DB. Call ShowDrametroObject after construction. It switches
 * DrametroObject.IntegrationMode on, creates both viewers, draws the whole object, loads the part
 * tree and fills the template combo boxes. Selecting a tree node fills the detail pane from the
 * part data and the DB. The flip checkbox and the two attach buttons write to the DB, then rebuild
 * the views. Dragging out of the tree with the mouse held down starts a file drag of the selected
 * part's VRML text.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;

using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Geo;
using ObjectViewer;

namespace SanitaryBrowser
{
	public partial class DrametroObjectPartForm : Form
	{
		/// <summary>
		/// Set only by ShowDrametroObject; nearly every handler dereferences it, so they all assume
		/// that call has already happened.
		/// </summary>
		private DrametroObjectData m_drametroObjectData;
		/// <summary>
		/// Flat list filled by CollectObjects in pre-order; index 0 is always the root that was
		/// passed in.
		/// </summary>
		private List<Object3D> m_objects = new List<Object3D>();
		/// <summary>
		/// Guard flag: while false, OnFlipObjectPartCheckedChanged returns at once, so setting
		/// Checked from code does not write anything back to the DB.
		/// </summary>
		private bool m_handleFlipChanged = true;
		/// <summary>
		/// True between a tree MouseDown and the next MouseUp or drag start; OnTreeViewMouseLeave
		/// uses it to tell a press-and-drag out of the tree from a plain hover exit.
		/// </summary>
		private bool m_isMouseDown;
		private IContainer components;
		private AdvancedPanel m_listObjectPartPanel;
		private AdvancedPanel m_objectPanel;
		private AdvancedPanel m_objectPartPanel;
		private AdvancedPanel m_bottomPanel;
		private AdvancedPanel m_panelForObjectPart3d;
		private AdvancedPanel m_panelFlipObjectPart;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private ObjectTreeView m_treeView;
		private AdvancedPanel advancedPanel2;
		private AdvancedPanel advancedPanel1;
		private AdvancedCheckBox m_optimizeTreeCheckBox;
		private AdvancedCheckBox m_flipObjectPartCheckBox;
		private AdvancedButton m_expandAllButton;
		private AdvancedButton m_collapseAllButton;
		private Splitter splitter1;
		private Splitter splitter2;
		private RichTextBox m_vrmlTextBox;
		private AdvancedTabControl m_tabControl;
		private TabPage m_materialTabPage;
		private TabPage m_vrmlTabPage;
		private AdvancedLabel advancedLabel1;
		private AdvancedTextBox m_materialNameTextBox;
		private AdvancedTextBox m_templateMaterialTextBox;
		private AdvancedLabel advancedLabel2;
		private AdvancedTextBox m_shininessTextBox;
		private AdvancedLabel advancedLabel3;
		private AdvancedTextBox m_transparencyTextBox;
		private AdvancedLabel advancedLabel4;
		private AdvancedLabel advancedLabel6;
		private AdvancedLabel advancedLabel5;
		private SeparatedGroupBox m_autoApplyListsGroupBox;
		private SeparatedGroupBox m_materialParametersGroupBox;
		private ColorBox m_emissiveColorBox;
		private ColorBox m_diffuseColorBox;
		private AdvancedComboBox m_objectAutoApplyListComboBox;
		private AdvancedButton m_objectApplyMaterialTemplateButton;
		private AdvancedTextBox m_autoAttachMaterialTextBox;
		private AdvancedLabel advancedLabel7;
		private AdvancedComboBox m_templateMaterialsComboBox;
		private AdvancedButton m_attachTemplateButton;
		private AdvancedPanel advancedPanel3;
		private AdvancedButton m_showInViewerButton;
		/// <summary>
		/// Both viewers are created in code rather than in InitializeComponent, so they stay null
		/// until ShowDrametroObject runs.
		/// </summary>
		private Object3DViewerControl m_object3DViewer;
		private Object3DViewerControl m_objectPart3DViewer;
		private AdvancedButton m_saveVRMLButton;	    
		/// <summary>
		/// Builds the controls only; the viewers, tree content and combo items come later from
		/// ShowDrametroObject.
		/// </summary>
		public DrametroObjectPartForm()
		{
			this.InitializeComponent();
		}
        
		/// <summary>
		/// Fills m_objectPanel with the whole-object viewer and turns off model transforms. It
		/// wires picking so that a click on geometry selects the matching tree node.
		/// </summary>
		private void CreateObjectViewer()
		{
			this.m_object3DViewer = new Object3DViewerControl(true);
			this.m_objectPanel.Controls.Add((Control)this.m_object3DViewer);
			this.m_object3DViewer.SetSelectedNodeSize(250f);
			this.m_object3DViewer.Location = new Point(0, 0);
			this.m_object3DViewer.Size = new Size(342, 480);
			this.m_object3DViewer.Dock = DockStyle.Fill;
			this.m_object3DViewer.SetEnableModelTransforms(IObject3DViewer.EnableModelTransforms.None);
			this.m_object3DViewer.Name = "m_object3DViewer";
			this.m_object3DViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
			this.m_object3DViewer.PickObject += new Object3DViewerControl.PickEventHandler(this.OnObjectPicked);
		}

		/// <summary>
		/// Non-Object3D picks are ignored. The `as` cast gives null for an Object3D that is not a
		/// MaterialObejct3D, and that null is passed on to SelectNodeByGeometry.
		/// </summary>
		private void OnObjectPicked(object pickedObject)
		{
			if (!(pickedObject is Object3D object3D))
			{
				return;
			}
			this.m_treeView.SelectNodeByGeometry(object3D as MaterialObejct3D);
		}

		/// <summary>
		/// Hiding the form switches off the static IntegrationMode that ShowDrametroObject switched
		/// on; the flag is shared by every DrametroObject user.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!this.Visible)
			{
				DrametroObject.IntegrationMode = false;
			}
		}
        
		/// <summary>
		/// Order matters: the viewers must exist before ShowObject and ShowFirstObjectPart draw
		/// into them, and the tree is loaded only after both views show the object.
		/// </summary>
		public void ShowDrametroObject(DrametroObjectData object3d)
		{
			DrametroObject.IntegrationMode = true;
			this.m_drametroObjectData = object3d;
			this.CreateObjectViewer();
			this.CreateObjectPartViewer();
			this.ShowObject();
			this.ShowFirstObjectPart();
			this.InitializeTreeView();
			this.FillMaterialTemplateComboBoxes();
			MaterialTemplateManager.ReloadTemplates();
			MaterialTemplateManager.ClearPendingChanges();
		}
        
		private void FillMaterialTemplateComboBoxes()
		{
			// "-" is the first entry in both boxes and means "no template"; the attach handlers
			// treat it as a request to clear the mapping.
			m_objectAutoApplyListComboBox.Items.Add("-");
			m_templateMaterialsComboBox.Items.Add("-");
			List<string> predefinedDrametroMaterialNames = MaterialTemplateManager.GetManufacturers();
			foreach (string str in predefinedDrametroMaterialNames)
			{
				m_templateMaterialsComboBox.Items.Add(str);
				m_objectAutoApplyListComboBox.Items.Add(str);
			}

			// Predefined names that already appear in the manufacturer list are skipped, so the
			// two sources do not add the same name twice.
			foreach (string staticMaterialName in MaterialManager.GetPredefinedDrametroMaterialNames())
			{
				if (!predefinedDrametroMaterialNames.Contains(staticMaterialName))
				{
					m_templateMaterialsComboBox.Items.Add(staticMaterialName);
					m_objectAutoApplyListComboBox.Items.Add(staticMaterialName);
				}
			}
		}

		/// <summary>
		/// Loads the tree using the current "Optimize tree" state and subscribes the handlers; each
		/// call adds another set of subscriptions.
		/// </summary>
		private void InitializeTreeView()
		{
			this.m_treeView.LoadObject(this.m_drametroObjectData, this.m_optimizeTreeCheckBox.Checked);
			this.m_treeView.AfterSelect += new TreeViewEventHandler(this.OnTreeViewAfterSelect);
			this.m_treeView.MouseLeave += new EventHandler(this.OnTreeViewMouseLeave);
			this.m_treeView.MouseDown += new MouseEventHandler(this.OnTreeViewMouseDown);
			this.m_treeView.MouseUp += new MouseEventHandler(this.OnTreeViewMouseUp);
		}

		private void OnTreeViewMouseUp(object sender, MouseEventArgs e)
		{
			this.m_isMouseDown = false;
		}
        
		private void OnTreeViewMouseDown(object sender, MouseEventArgs e)
		{
			this.m_isMouseDown = true;
		}

		/// <summary>
		/// The part viewer shows the selected geometry even when the node has no part data. The
		/// detail pane is then cleared and refilled only if part data exists, so nodes without part
		/// data leave the editing controls disabled.
		/// </summary>
		private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			Object3D object3D = this.m_treeView.GetSelectedObject();
			if (object3D == null)
			{
				return;
			}
			this.m_objectPart3DViewer.ShowObject(object3D);
			this.m_objectPart3DViewer.Refresh();
			DrametroObjectPartData drametroObjectPartData = this.m_treeView.GetSelectedPartData();
			this.ClearPartInfo();
			if (drametroObjectPartData == null)
			{
				return;
			}
			this.m_objectApplyMaterialTemplateButton.Enabled = true;
			this.m_templateMaterialsComboBox.Enabled = true;
			this.m_objectAutoApplyListComboBox.Enabled = true;
			// The header opens a Transform holding a Shape whose geometry field is followed by
			// whatever ReadVRML returns for the part's GeometryID. When DB is null, the ?. chain
			// yields null, which concatenates as empty, so the box holds only the header and
			// footer.
			string vrmlHeader = "#VRML V2.0 utf8\r\n#Cosmo Worlds V2.0\r\nDEF Handle Transform {\r\nchildren\r\n[\r\nShape {\r\ngeometry ";
			string vrmlFooter = "  }\r\n]\r\n  translation   0 0 0\r\n scale 1 1 1\r\n}";
			this.m_vrmlTextBox.Text = vrmlHeader + this.m_drametroObjectData?.DrametroObject?.DB?.ReadVRML(drametroObjectPartData.GeometryID) + vrmlFooter;
			string materialName = drametroObjectPartData.MaterialName;
			this.m_materialNameTextBox.Text = materialName;
			this.m_templateMaterialTextBox.Text = drametroObjectPartData.MaterialTemplateName;
			// Formatting uses the user's locale, e.g. a transparency of 0.5 shows as "0,5" under a
			// comma-decimal culture.
			this.m_transparencyTextBox.Text = drametroObjectPartData.MaterialTransparency.ToString(CultureInfo.CurrentCulture);
			this.m_shininessTextBox.Text = drametroObjectPartData.MaterialShininess.ToString(CultureInfo.CurrentCulture);
			this.m_diffuseColorBox.Color = drametroObjectPartData.MaterialDiffuse;
			this.m_emissiveColorBox.Color = drametroObjectPartData.MaterialEmissive;
			string materialTemplateName = m_drametroObjectData.DrametroObject.DB?.GetMaterialTemplateName(materialName);
			// This is the global material-to-template mapping; a null or empty name selects "-".
			this.m_templateMaterialsComboBox.SelectedItem = string.IsNullOrEmpty(materialTemplateName) ? (object)"-" : (object)materialTemplateName;
			// This is the per-object mapping, keyed by the object ID plus the material name. It is
			// kept apart from the global mapping read just above.
			string objectTemplateName = m_drametroObjectData.DrametroObject.DB?.GetObjectMaterialTemplateName(m_drametroObjectData.DrametroObject.ID, materialName);
			this.m_objectAutoApplyListComboBox.SelectedItem = string.IsNullOrEmpty(objectTemplateName) ? (object)"-" : (object)objectTemplateName;

			// The flip state is read for the DB's current DBModellVersion. The guard stops the
			// checkbox assignment from firing a DB write.
			if (this.m_drametroObjectData.DrametroObject.DB != null)
			{
				this.m_flipObjectPartCheckBox.Enabled = true;
				var flip = this.m_drametroObjectData.DrametroObject.DB.FlipObjectPart(this.m_drametroObjectData.DrametroObject.ID, drametroObjectPartData.GeometryID,
					this.m_drametroObjectData.DrametroObject.DB.DBModellVersion);
				this.m_handleFlipChanged = false;
				this.m_flipObjectPartCheckBox.Checked = flip;
				this.m_handleFlipChanged = true;
			}

			// Fallback for the read-only auto-attach box. If the DB has no template (or "-") but
			// MaterialManager can auto-detect a template material for this material name, the
			// material name itself is shown. Example: no mapping, material "Chrome" detected → the
			// box shows "Chrome"; not detected → it shows the null, empty or "-" value from the
			// DB.
			var db = this.m_drametroObjectData.DrametroObject.DB?.GetMaterialTemplateName(materialName);
			if (string.IsNullOrEmpty(db) || (db == "-"))
			{
				Material drametroMaterial;
				bool isPredefined;
				var isMaterialDetected = Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.TryAutoDetectDrametroTemplateMaterial(materialName, out
				                                                                                             drametroMaterial, out
				                                                                                             isPredefined);

				if (isMaterialDetected)
				{
					db = materialName;
				}
			}

			this.m_autoAttachMaterialTextBox.Text = db;
		}

		/// <summary>
		/// Blanks every detail field and disables the editing controls. SelectedIndex -1 leaves no
		/// combo item selected; the flip checkbox is unchecked under the guard, so the DB is not
		/// touched.
		/// </summary>
		private void ClearPartInfo()
		{
			this.m_objectApplyMaterialTemplateButton.Enabled = false;
			this.m_templateMaterialsComboBox.Enabled = false;
			this.m_objectAutoApplyListComboBox.Enabled = false;
			this.m_templateMaterialsComboBox.SelectedIndex = -1;
			this.m_objectAutoApplyListComboBox.SelectedIndex = -1;
			this.m_vrmlTextBox.Text = string.Empty;
			this.m_materialNameTextBox.Text = string.Empty;
			this.m_templateMaterialTextBox.Text = string.Empty;
			this.m_transparencyTextBox.Text = string.Empty;
			this.m_shininessTextBox.Text = string.Empty;
			this.m_diffuseColorBox.Color = Color.Empty;
			this.m_emissiveColorBox.Color = Color.Empty;
			this.m_flipObjectPartCheckBox.Enabled = false;
			this.m_handleFlipChanged = false;
			this.m_flipObjectPartCheckBox.Checked = false;
			this.m_handleFlipChanged = true;
		}

		/// <summary>
		/// Pre-order walk: a node is added before its children, and only Object3DGroup nodes
		/// recurse. Example: group G with children A and group H(B) gives [G, A, H, B].
		/// </summary>
		private void CollectObjects(Object3D object3D)
		{
			this.m_objects.Add(object3D);
			if (!(object3D is Object3DGroup object3DGroup))
			{
				return;
			}
			foreach (Object3D child in object3DGroup.Children)
			{
				this.CollectObjects(child);
			}
		}

		/// <summary>
		/// Rebuilds the object and recollects its nodes. Because m_objects[0] is the root just
		/// built, the part viewer again shows the whole object, for example after a flip or
		/// template change.
		/// </summary>
		private void ShowFirstObjectPart()
		{
			Object3D object3D = this.m_drametroObjectData.DrametroObject.Build();
			this.m_objects.Clear();
			this.CollectObjects(object3D);
			if (this.m_objects.Count == 0)
			{
				return;
			}

			Object3D object3DClone = this.m_objects[0];
			// CompileTransform runs on the clone, not on the instance kept in m_objects.
			object3DClone = object3DClone.Clone();
			object3DClone.CompileTransform();
			this.m_objectPart3DViewer.ShowObject(object3DClone);
			this.m_objectPart3DViewer.Refresh();
		}

		/// <summary>
		/// Same setup as the whole-object viewer but with no pick handler, so clicks here do not
		/// move the tree selection.
		/// </summary>
		private void CreateObjectPartViewer()
		{
			this.m_objectPart3DViewer = new Object3DViewerControl(true);
			this.m_panelForObjectPart3d.Controls.Add((Control)this.m_objectPart3DViewer);
			this.m_objectPart3DViewer.SetSelectedNodeSize(250f);
			this.m_objectPart3DViewer.Location = new Point(0, 0);
			this.m_objectPart3DViewer.Size = new Size(342, 480);
			this.m_objectPart3DViewer.Dock = DockStyle.Fill;
			this.m_objectPart3DViewer.SetEnableModelTransforms(IObject3DViewer.EnableModelTransforms.None);
			this.m_objectPart3DViewer.Name = "m_objectPart3DViewer";
			this.m_objectPart3DViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
		}
        
		/// <summary>
		/// Builds from the data on every call, so DB changes such as flips and templates are picked
		/// up by the next redraw.
		/// </summary>
		private void ShowObject()
		{
			Object3D object3DClone = this.m_drametroObjectData.DrametroObject.Build();
			object3DClone = object3DClone.Clone();
			object3DClone.CompileTransform();
			this.m_object3DViewer.ShowObject(object3DClone);
			this.m_object3DViewer.Refresh();
		}

		private void OnExpandAllClick(object sender, EventArgs e)
		{
			this.m_treeView.ExpandAll();
		}

		private void OnCollapseAllClick(object sender, EventArgs e)
		{
			this.m_treeView.CollapseAll();
		}

		/// <summary>
		/// Reloads the tree with the new optimize setting.
		/// </summary>
		private void OnOptimizeTreeCheckedChanged(object sender, EventArgs e)
		{
			this.m_treeView.Rebuild(this.m_optimizeTreeCheckBox.Checked);
		}

		/// <summary>
		/// Stores the flip state of the selected part: checking inserts an entry tagged with
		/// DBModellVersion, unchecking removes it. Both viewers are then redrawn.
		/// </summary>
		private void OnFlipObjectPartCheckedChanged(object sender, EventArgs e)
		{
			if (!this.m_handleFlipChanged)
			{
				return;
			}

			DrametroObjectPartData drametroObjectPartData = this.m_treeView.GetSelectedPartData();
			if (drametroObjectPartData == null)
			{
				return;
			}

			var idDrametroObjectPart = drametroObjectPartData.GeometryID;
			// With no HerstellerName nothing is stored, yet the checkbox keeps its new state until
			// the next selection.
			if ((string.IsNullOrEmpty(m_drametroObjectData?.DrametroObject?.DB.HerstellerName)))
				return;
			if (m_flipObjectPartCheckBox.Checked)
			{
				this.m_drametroObjectData.DrametroObject.DB.InsertFlipObjectPart(m_drametroObjectData.DrametroObject.ID, idDrametroObjectPart, this.m_drametroObjectData.DrametroObject.DB.DBModellVersion);
			}
			else
			{
				m_drametroObjectData.DrametroObject.DB.RemoveFlipObjectPart(m_drametroObjectData.DrametroObject.ID, idDrametroObjectPart);
			}

			this.ShowObject();
			this.ShowFirstObjectPart();
		}

		/// <summary>
		/// A drag starts only when the button was pressed in the tree and the pointer then leaves
		/// it. If there is no VRML text, the flag stays set, so leaving again later retries;
		/// clearing it before DoDragDrop stops a second drag starting on the same press.
		/// </summary>
		private void OnTreeViewMouseLeave(object sender, EventArgs e)
		{
			if (!this.m_isMouseDown)
			{
				return;
			}

			IDataObject dataObject = this.CreateMaterialDataObject();
			if (dataObject == null)
			{
				return;
			}

			this.m_isMouseDown = false;
			PictureDragDrop.DoDragDrop(dataObject, DragDropEffects.All);
		}

		/// <summary>
		/// Writes the VRML text to a fixed temp file that is overwritten each time. It wraps the
		/// path as a FileDrop data object, places it on the clipboard too, and returns null when
		/// the text is empty.
		/// </summary>
		public IDataObject CreateMaterialDataObject()
		{
			var vrmlText = m_vrmlTextBox.Text;
			if (string.IsNullOrEmpty(vrmlText))
			{
				return null;
			}

			// Plain concatenation, so TempPath must end with a directory separator; otherwise the
			// file name is glued to the last folder name.
			var path = Priteza.Framework.Get.Framework.PritezaSettings.TempPath + "VDrag_.wrl";
			if (!Directory.Exists(Path.GetDirectoryName(path)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
			}

			File.WriteAllText(path, vrmlText);
			bool drop = false;
			DataObject dataObject = new DataObject(DataFormats.FileDrop,new string[] { path });

			// "Preferred DropEffect" is stored as a four-byte value; with drop fixed at false, the
			// first byte always takes the second alternative.
			MemoryStream data = new MemoryStream(4);
			byte[] buffer = new byte[]{(byte)(drop ? 2 : 5), 0, 0, 0 };
			data.Write(buffer, 0, buffer.Length);
			dataObject.SetData("Preferred DropEffect", data);

			// Also placing the object on the clipboard lets the same file be pasted after the
			// drag.
			Clipboard.SetDataObject(dataObject);

			return (IDataObject) dataObject;
		}

		/// <summary>
		/// Attaches the chosen template to the material globally, both in the DB and in
		/// MaterialTemplateManager. The template name serves as the manager's manufacturer key and
		/// HerstellerName as its list key. It needs a material name and a HerstellerName. Older DB
		/// info must be converted first, with the user's consent; declining aborts.
		/// </summary>
		private void OnAttachTemplateClick(object sender, EventArgs e)
		{
			DrametroObjectPartData drametroObjectPartData = this.m_treeView.GetSelectedPartData();
			if (drametroObjectPartData == null)
			{
				return;
			}
			string materialName = drametroObjectPartData.MaterialName;
			string templateName = this.m_templateMaterialsComboBox.SelectedItem?.ToString();
			string manufacturerName = m_drametroObjectData?.DrametroObject?.DB.HerstellerName;
			if (string.IsNullOrEmpty(materialName) || string.IsNullOrEmpty(manufacturerName))
			{
				return;
			}
			if (!m_drametroObjectData.DrametroObject.DB.InfoDB_SupportMaterialTemplate)
			{
				if (PritezaMessageBox.Show("Convert DB Info to latest version?", PritezaMessageBoxTypes.YesNo) ==
				    DialogResult.Yes)
				{
					MaterialTemplateManager.ApplyAutoApplyListsToDb(m_drametroObjectData.DrametroObject.DB);
				}
				else
				{
					return;
				}
			}

			// Removing before inserting keeps at most one template per material; choosing "-" just
			// removes.
			if (!string.IsNullOrEmpty(m_drametroObjectData.DrametroObject.DB.GetMaterialTemplateName(materialName)))
			{
				m_drametroObjectData.DrametroObject.DB.RemoveMaterialTemplate(materialName);
			}
			if (!string.IsNullOrEmpty(templateName) && templateName != "-")
			{
				m_drametroObjectData.DrametroObject.DB.InsertMaterialTemplate(materialName, templateName);
			}

			// Takes the material out of whichever entry currently holds it under this
			// HerstellerName, so it sits in one list at a time before being added to the new one.
			string elementName = MaterialTemplateManager.FindManufacturerOf(manufacturerName, materialName);
			if (!string.IsNullOrEmpty(elementName))
			{
				MaterialTemplateManager.RemoveTemplate(elementName, manufacturerName, materialName, false);
			}

			if (!string.IsNullOrEmpty(templateName) && templateName != "-")
			{
				if (!MaterialTemplateManager.HasManufacturer(templateName))
				{
					MaterialTemplateManager.AddManufacturer(templateName);
				}

				if (!MaterialTemplateManager.HasTemplateList(templateName, manufacturerName))
				{
					MaterialTemplateManager.AddTemplateList(templateName, manufacturerName);
				}

				MaterialTemplateManager.AddTemplate(templateName, manufacturerName, materialName, false);
			}

			// Persists the manager changes, then refreshes the auto-apply list and rereads the
			// DB's templates before redrawing, so the views use the new mapping.
			MaterialTemplateManager.SaveChanges(false);
			MaterialManager.RefreshAutoApplyList();
			m_drametroObjectData.DrametroObject.DB.ReadMaterialTemplates();
			ShowObject();
			ShowFirstObjectPart();
		}

		/// <summary>
		/// Per-object counterpart of OnAttachTemplateClick, with the same preconditions and
		/// conversion prompt. It changes only the DB's object-level mapping, leaves
		/// MaterialTemplateManager untouched, and also reloads the tree afterwards.
		/// </summary>
		private void OnAttachToObjectClick(object sender, EventArgs e)
		{
			DrametroObjectPartData drametroObjectPartData = this.m_treeView.GetSelectedPartData();
			if (drametroObjectPartData == null)
			{
				return;
			}
			string name1 = drametroObjectPartData.MaterialName;
			string name2 = this.m_objectAutoApplyListComboBox.SelectedItem?.ToString();
			string str = m_drametroObjectData?.DrametroObject?.DB.HerstellerName;
			if (string.IsNullOrEmpty(name1) || string.IsNullOrEmpty(str))
			{
				return;
			}
			if (!m_drametroObjectData.DrametroObject.DB.InfoDB_SupportMaterialTemplate)
			{
				if (PritezaMessageBox.Show("Convert DB Info to latest version?", PritezaMessageBoxTypes.YesNo) ==
				    DialogResult.Yes)
				{
					MaterialTemplateManager.ApplyAutoApplyListsToDb(m_drametroObjectData.DrametroObject.DB);
				}
				else
				{
					return;
				}
			}

			if (!string.IsNullOrEmpty(m_drametroObjectData.DrametroObject.DB.GetObjectMaterialTemplateName(m_drametroObjectData.DrametroObject.ID, name1)))
			{
				m_drametroObjectData.DrametroObject.DB.RemoveObjectMaterialTemplate(m_drametroObjectData.DrametroObject.ID, name1);
			}
			if (!string.IsNullOrEmpty(name2) && name2 != "-")
			{
				m_drametroObjectData.DrametroObject.DB.InsertObjectMaterialTemplate(m_drametroObjectData.DrametroObject.ID, name1, name2);
			}
			m_drametroObjectData.DrametroObject.DB.ReadMaterialTemplates();
			ShowObject();
			ShowFirstObjectPart();
			this.m_treeView.LoadObject(m_drametroObjectData, m_optimizeTreeCheckBox.Checked);
		}
        
		/// <summary>
		/// Temporary materials are cleared even when a Closing handler sets e.Cancel.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			MaterialManager.ClearTemporaryMaterials();
		}

		/// <summary>
		/// The OK button carries DialogResult.OK, so a modally shown form closes through that
		/// property; this handler adds nothing.
		/// </summary>
		private void OnOkClick(object sender, EventArgs e)
		{
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Saves the text box contents, including any edits typed into it, with the object's
		/// OrderNumber as the suggested file name; cancelling the dialog writes nothing.
		/// </summary>
		private void OnSaveVrmlClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(m_vrmlTextBox.Text))
			{
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "File (*.wrl)|*.wrl";
			saveFileDialog.FileName = m_drametroObjectData.OrderNumber;
			var getOUT = saveFileDialog.ShowDialog();
			if (getOUT != DialogResult.OK)
			{
				return;
			}
			File.WriteAllText(saveFileDialog.FileName, m_vrmlTextBox.Text);
		}

		/// <summary>
		/// Writes the text to a fixed temp file and hands its path to Process.Start, so what opens
		/// depends on how the system handles .wrl files. Any exception from writing or starting is
		/// swallowed silently.
		/// </summary>
		private void OnShowInViewerClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(m_vrmlTextBox.Text))
				return;

		try
			{
				string path = Path.Combine(PritezaSettings.TempPath, "currntFile.wrl");
				File.WriteAllText(path, m_vrmlTextBox.Text);
				Process.Start(path);
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls are added in reverse dock order: m_objectPanel is added first, so it is laid
		/// out last and fills the space left between the right-docked tree panel, the left-docked
		/// part panel, the splitters and the bottom bar.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			m_listObjectPartPanel = new AdvancedPanel();
			m_treeView = new ObjectTreeView();
			advancedPanel2 = new AdvancedPanel();
			m_optimizeTreeCheckBox = new AdvancedCheckBox();
			advancedPanel1 = new AdvancedPanel();
			m_expandAllButton = new AdvancedButton();
			m_collapseAllButton = new AdvancedButton();
			m_flipObjectPartCheckBox = new AdvancedCheckBox();
			m_objectPanel = new AdvancedPanel();
			m_objectPartPanel = new AdvancedPanel();
			m_tabControl = new AdvancedTabControl();
			m_materialTabPage = new TabPage();
			m_autoApplyListsGroupBox = new SeparatedGroupBox(components);
			m_autoAttachMaterialTextBox = new AdvancedTextBox();
			advancedLabel7 = new AdvancedLabel();
			m_templateMaterialsComboBox = new AdvancedComboBox();
			m_attachTemplateButton = new AdvancedButton();
			m_objectAutoApplyListComboBox = new AdvancedComboBox();
			m_objectApplyMaterialTemplateButton = new AdvancedButton();
			m_materialParametersGroupBox = new SeparatedGroupBox(components);
			m_materialNameTextBox = new AdvancedTextBox();
			m_emissiveColorBox = new ColorBox();
			advancedLabel1 = new AdvancedLabel();
			m_diffuseColorBox = new ColorBox();
			advancedLabel2 = new AdvancedLabel();
			advancedLabel6 = new AdvancedLabel();
			m_templateMaterialTextBox = new AdvancedTextBox();
			advancedLabel5 = new AdvancedLabel();
			advancedLabel4 = new AdvancedLabel();
			m_shininessTextBox = new AdvancedTextBox();
			m_transparencyTextBox = new AdvancedTextBox();
			advancedLabel3 = new AdvancedLabel();
			m_vrmlTabPage = new TabPage();
			m_vrmlTextBox = new RichTextBox();
			m_panelFlipObjectPart = new AdvancedPanel();
			m_panelForObjectPart3d = new AdvancedPanel();
			m_bottomPanel = new AdvancedPanel();
			m_buttonCancel = new AdvancedButton();
			m_buttonOk = new AdvancedButton();
			splitter1 = new Splitter();
			splitter2 = new Splitter();
			advancedPanel3 = new AdvancedPanel();
			m_saveVRMLButton = new AdvancedButton();
			m_showInViewerButton = new AdvancedButton();
			m_listObjectPartPanel.SuspendLayout();
			advancedPanel2.SuspendLayout();
			advancedPanel1.SuspendLayout();
			m_objectPartPanel.SuspendLayout();
			m_tabControl.SuspendLayout();
			m_materialTabPage.SuspendLayout();
			m_autoApplyListsGroupBox.SuspendLayout();
			m_materialParametersGroupBox.SuspendLayout();
			m_vrmlTabPage.SuspendLayout();
			m_panelFlipObjectPart.SuspendLayout();
			m_bottomPanel.SuspendLayout();
			advancedPanel3.SuspendLayout();
			SuspendLayout();
			m_listObjectPartPanel.Advanced3DBorder = false;
			m_listObjectPartPanel.BackColorGradient = Color.White;
			m_listObjectPartPanel.BottomBorder = false;
			m_listObjectPartPanel.Controls.Add(m_treeView);
			m_listObjectPartPanel.Controls.Add(advancedPanel2);
			m_listObjectPartPanel.Controls.Add(advancedPanel1);
			m_listObjectPartPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_listObjectPartPanel.Dock = DockStyle.Right;
			m_listObjectPartPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_listObjectPartPanel.IgnoreSkin = false;
			m_listObjectPartPanel.IsCurrent = false;
			m_listObjectPartPanel.Location = new Point(1003, 0);
			m_listObjectPartPanel.Name = "m_listObjectPartPanel";
			m_listObjectPartPanel.NeedPaintDeepness = false;
			m_listObjectPartPanel.Size = new Size(279, 691);
			m_listObjectPartPanel.TabIndex = 0;
			m_listObjectPartPanel.TopBorder = false;
			m_listObjectPartPanel.UseGradient = false;
			m_treeView.Dock = DockStyle.Fill;
			m_treeView.Location = new Point(0, 31);
			m_treeView.Name = "m_treeView";
			m_treeView.Size = new Size(279, 534);
			m_treeView.TabIndex = 0;
			advancedPanel2.Advanced3DBorder = false;
			advancedPanel2.BackColorGradient = Color.White;
			advancedPanel2.BottomBorder = false;
			advancedPanel2.Controls.Add(m_optimizeTreeCheckBox);
			advancedPanel2.DarkShadeColor = Color.FromArgb(168, 155, 140);
			advancedPanel2.Dock = DockStyle.Bottom;
			advancedPanel2.ForeColorGradient = Color.FromArgb(233, 229, 224);
			advancedPanel2.IgnoreSkin = false;
			advancedPanel2.IsCurrent = false;
			advancedPanel2.Location = new Point(0, 660);
			advancedPanel2.Name = "advancedPanel2";
			advancedPanel2.NeedPaintDeepness = false;
			advancedPanel2.Size = new Size(279, 31);
			advancedPanel2.TabIndex = 3;
			advancedPanel2.TopBorder = false;
			advancedPanel2.UseGradient = false;
			m_optimizeTreeCheckBox.AutoSize = true;
			m_optimizeTreeCheckBox.Checked = true;
			m_optimizeTreeCheckBox.CheckState = CheckState.Checked;
			m_optimizeTreeCheckBox.Location = new Point(6, 6);
			m_optimizeTreeCheckBox.Name = "m_optimizeTreeCheckBox";
			m_optimizeTreeCheckBox.Size = new Size(87, 17);
			m_optimizeTreeCheckBox.TabIndex = 0;
			m_optimizeTreeCheckBox.Text = "Optimize tree";
			m_optimizeTreeCheckBox.UseVisualStyleBackColor = true;
			m_optimizeTreeCheckBox.CheckedChanged += new EventHandler(OnOptimizeTreeCheckedChanged);
			advancedPanel1.Advanced3DBorder = false;
			advancedPanel1.BackColorGradient = Color.White;
			advancedPanel1.BottomBorder = false;
			advancedPanel1.Controls.Add(m_expandAllButton);
			advancedPanel1.Controls.Add(m_collapseAllButton);
			advancedPanel1.DarkShadeColor = Color.FromArgb(168, 155, 140);
			advancedPanel1.Dock = DockStyle.Top;
			advancedPanel1.ForeColorGradient = Color.FromArgb(233, 229, 224);
			advancedPanel1.IgnoreSkin = false;
			advancedPanel1.IsCurrent = false;
			advancedPanel1.Location = new Point(0, 0);
			advancedPanel1.Name = "advancedPanel1";
			advancedPanel1.NeedPaintDeepness = false;
			advancedPanel1.Size = new Size(279, 31);
			advancedPanel1.TabIndex = 2;
			advancedPanel1.TopBorder = false;
			advancedPanel1.UseGradient = false;
			m_expandAllButton.ActiveTextColor = false;
			m_expandAllButton.AdvancedMode = false;
			m_expandAllButton.AutoCheck = false;
			m_expandAllButton.AutoScaleIcon = false;
			m_expandAllButton.BackColorGradient = Color.White;
			m_expandAllButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_expandAllButton.BorderStyleLeft = BorderStyles.None;
			m_expandAllButton.BorderStyleRight = BorderStyles.None;
			m_expandAllButton.BottomColorGradient = Color.Empty;
			m_expandAllButton.Checked = false;
			m_expandAllButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_expandAllButton.Description = "";
			m_expandAllButton.DisabledIcon = null;
			m_expandAllButton.Dock = DockStyle.Left;
			m_expandAllButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_expandAllButton.Icon = null;
			m_expandAllButton.IconMouseDown = null;
			m_expandAllButton.IconMouseOver = null;
			m_expandAllButton.Id = null;
			m_expandAllButton.IgnoreSkin = false;
			m_expandAllButton.Location = new Point(74, 0);
			m_expandAllButton.Name = "m_expandAllButton";
			m_expandAllButton.OneLine = false;
			m_expandAllButton.Orientation = Orientation.Horizontal;
			m_expandAllButton.ShowDialogIndicator = false;
			m_expandAllButton.ShowMenuIndicator = false;
			m_expandAllButton.ShowSettingsIndicator = false;
			m_expandAllButton.Size = new Size(74, 31);
			m_expandAllButton.Style = ButtonStyles.Style8;
			m_expandAllButton.TabIndex = 1;
			m_expandAllButton.Text = "Expand all";
			m_expandAllButton.TextAntiAlias = false;
			m_expandAllButton.TextOffset = 0;
			m_expandAllButton.UseOverline = false;
			m_expandAllButton.UseRightLine = false;
			m_expandAllButton.UseVisualStyleBackColor = true;
			m_expandAllButton.Click += new EventHandler(OnExpandAllClick);
			m_collapseAllButton.ActiveTextColor = false;
			m_collapseAllButton.AdvancedMode = false;
			m_collapseAllButton.AutoCheck = false;
			m_collapseAllButton.AutoScaleIcon = false;
			m_collapseAllButton.BackColorGradient = Color.White;
			m_collapseAllButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_collapseAllButton.BorderStyleLeft = BorderStyles.None;
			m_collapseAllButton.BorderStyleRight = BorderStyles.None;
			m_collapseAllButton.BottomColorGradient = Color.Empty;
			m_collapseAllButton.Checked = false;
			m_collapseAllButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_collapseAllButton.Description = "";
			m_collapseAllButton.DisabledIcon = null;
			m_collapseAllButton.Dock = DockStyle.Left;
			m_collapseAllButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_collapseAllButton.Icon = null;
			m_collapseAllButton.IconMouseDown = null;
			m_collapseAllButton.IconMouseOver = null;
			m_collapseAllButton.Id = null;
			m_collapseAllButton.IgnoreSkin = false;
			m_collapseAllButton.Location = new Point(0, 0);
			m_collapseAllButton.Name = "m_collapseAllButton";
			m_collapseAllButton.OneLine = false;
			m_collapseAllButton.Orientation = Orientation.Horizontal;
			m_collapseAllButton.ShowDialogIndicator = false;
			m_collapseAllButton.ShowMenuIndicator = false;
			m_collapseAllButton.ShowSettingsIndicator = false;
			m_collapseAllButton.Size = new Size(74, 31);
			m_collapseAllButton.Style = ButtonStyles.Style8;
			m_collapseAllButton.TabIndex = 0;
			m_collapseAllButton.Text = "Collapse all";
			m_collapseAllButton.TextAntiAlias = false;
			m_collapseAllButton.TextOffset = 0;
			m_collapseAllButton.UseOverline = false;
			m_collapseAllButton.UseRightLine = false;
			m_collapseAllButton.UseVisualStyleBackColor = true;
			m_collapseAllButton.Click += new EventHandler(OnCollapseAllClick);
			m_flipObjectPartCheckBox.AutoSize = true;
			m_flipObjectPartCheckBox.Checked = true;
			m_flipObjectPartCheckBox.CheckState = CheckState.Checked;
			m_flipObjectPartCheckBox.Location = new Point(6, 6);
			m_flipObjectPartCheckBox.Name = "m_flipObjectPartCheckBox";
			m_flipObjectPartCheckBox.Size = new Size(95, 17);
			m_flipObjectPartCheckBox.TabIndex = 0;
			m_flipObjectPartCheckBox.Text = "Flip object part";
			m_flipObjectPartCheckBox.UseVisualStyleBackColor = true;
			m_flipObjectPartCheckBox.CheckedChanged += new EventHandler(OnFlipObjectPartCheckedChanged);
			m_objectPanel.Advanced3DBorder = false;
			m_objectPanel.BackColorGradient = Color.White;
			m_objectPanel.BottomBorder = false;
			m_objectPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_objectPanel.Dock = DockStyle.Fill;
			m_objectPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_objectPanel.IgnoreSkin = false;
			m_objectPanel.IsCurrent = false;
			m_objectPanel.Location = new Point(343, 0);
			m_objectPanel.Name = "m_objectPanel";
			m_objectPanel.NeedPaintDeepness = false;
			m_objectPanel.Size = new Size(657, 691);
			m_objectPanel.TabIndex = 1;
			m_objectPanel.TopBorder = false;
			m_objectPanel.UseGradient = false;
			m_objectPartPanel.Advanced3DBorder = false;
			m_objectPartPanel.BackColorGradient = Color.White;
			m_objectPartPanel.BottomBorder = false;
			m_objectPartPanel.Controls.Add(m_tabControl);
			m_objectPartPanel.Controls.Add(m_panelFlipObjectPart);
			m_objectPartPanel.Controls.Add(m_panelForObjectPart3d);
			m_objectPartPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_objectPartPanel.Dock = DockStyle.Left;
			m_objectPartPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_objectPartPanel.IgnoreSkin = false;
			m_objectPartPanel.IsCurrent = false;
			m_objectPartPanel.Location = new Point(0, 0);
			m_objectPartPanel.Name = "m_objectPartPanel";
			m_objectPartPanel.NeedPaintDeepness = false;
			m_objectPartPanel.Size = new Size(340, 691);
			m_objectPartPanel.TabIndex = 1;
			m_objectPartPanel.TopBorder = false;
			m_objectPartPanel.UseGradient = false;
			m_tabControl.ActiveBackgroundColor = Color.FromArgb(250, 250, 250);
			m_tabControl.BackColorGradient = Color.White;
			m_tabControl.BackColorGradientSelected = Color.White;
			m_tabControl.BoldFont = false;
			m_tabControl.ControlColor = Color.FromArgb(250, 250, 250);
			m_tabControl.Controls.Add(m_materialTabPage);
			m_tabControl.Controls.Add(m_vrmlTabPage);
			m_tabControl.Dock = DockStyle.Fill;
			m_tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			m_tabControl.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_tabControl.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			m_tabControl.HotTrack = true;
			m_tabControl.LeftActiveLine = false;
			m_tabControl.LeftBorder = false;
			m_tabControl.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
			m_tabControl.LineStatusColor = Color.FromArgb(213, 213, 213);
			m_tabControl.Location = new Point(0, 278);
			m_tabControl.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
			m_tabControl.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
			m_tabControl.Name = "m_tabComtrol";
			m_tabControl.SelectedIndex = 0;
			m_tabControl.Size = new Size(340, 413);
			m_tabControl.Style = AdvancedTabControlStyle.Standard;
			m_tabControl.TabButtonBackColor = Color.FromArgb(235, 235, 235);
			m_tabControl.TabIndex = 0;
			m_tabControl.TextColor = Color.FromArgb(0, 0, 0);
			m_materialTabPage.Controls.Add(m_autoApplyListsGroupBox);
			m_materialTabPage.Controls.Add(m_materialParametersGroupBox);
			m_materialTabPage.Location = new Point(4, 25);
			m_materialTabPage.Name = "m_materialTabPage";
			m_materialTabPage.Padding = new Padding(3);
			m_materialTabPage.Size = new Size(332, 384);
			m_materialTabPage.TabIndex = 0;
			m_materialTabPage.Text = "Geometry material";
			m_materialTabPage.UseVisualStyleBackColor = true;
			m_autoApplyListsGroupBox.BackColor = Color.FromArgb(250, 250, 250);
			m_autoApplyListsGroupBox.BoldHeader = true;
			m_autoApplyListsGroupBox.BottomBorderImage = null;
			m_autoApplyListsGroupBox.BottomBorderType = SeparatedGroupBoxBorderTypes.Type2;
			m_autoApplyListsGroupBox.Checked = false;
			m_autoApplyListsGroupBox.Controls.Add(m_autoAttachMaterialTextBox);
			m_autoApplyListsGroupBox.Controls.Add(advancedLabel7);
			m_autoApplyListsGroupBox.Controls.Add(m_templateMaterialsComboBox);
			m_autoApplyListsGroupBox.Controls.Add(m_attachTemplateButton);
			m_autoApplyListsGroupBox.Controls.Add(m_objectAutoApplyListComboBox);
			m_autoApplyListsGroupBox.Controls.Add(m_objectApplyMaterialTemplateButton);
			m_autoApplyListsGroupBox.Dock = DockStyle.Fill;
			m_autoApplyListsGroupBox.DrawLeftLine = true;
			m_autoApplyListsGroupBox.Location = new Point(3, 218);
			m_autoApplyListsGroupBox.Name = "m_autoApplyListsGroupBox";
			m_autoApplyListsGroupBox.Size = new Size(326, 163);
			m_autoApplyListsGroupBox.TabIndex = 0;
			m_autoApplyListsGroupBox.TabStop = false;
			m_autoApplyListsGroupBox.Text = "Auto Apply Lists";
			m_autoApplyListsGroupBox.TextLocationX = 16;
			m_autoApplyListsGroupBox.TextLocationY = 10;
			m_autoApplyListsGroupBox.TopBorderImage = null;
			m_autoApplyListsGroupBox.TopBorderType = SeparatedGroupBoxBorderTypes.Type2;
			m_autoApplyListsGroupBox.VisibleCheckbox = false;
			m_autoAttachMaterialTextBox.DrawHover = true;
			m_autoAttachMaterialTextBox.Location = new Point(14, 128);
			m_autoAttachMaterialTextBox.MinimumSize = new Size(100, 20);
			m_autoAttachMaterialTextBox.Name = "m_autoAttachMaterialTextBox";
			m_autoAttachMaterialTextBox.ReadOnly = true;
			m_autoAttachMaterialTextBox.Size = new Size(149, 20);
			m_autoAttachMaterialTextBox.TabIndex = 21;
			advancedLabel7.AutoSize = true;
			advancedLabel7.Location = new Point(11, 112);
			advancedLabel7.Name = "advancedLabel7";
			advancedLabel7.Size = new Size(173, 13);
			advancedLabel7.TabIndex = 20;
			advancedLabel7.Text = "Auto attach material template name";
			m_templateMaterialsComboBox.BackColor = Color.FromArgb(215, 215, 215);
			m_templateMaterialsComboBox.DrawMode = DrawMode.OwnerDrawFixed;
			m_templateMaterialsComboBox.DrawText = true;
			m_templateMaterialsComboBox.FlatStyle = FlatStyle.Flat;
			m_templateMaterialsComboBox.Font = new Font("Microsoft Sans Serif", 8.25f);
			m_templateMaterialsComboBox.FormattingEnabled = true;
			m_templateMaterialsComboBox.ItemImageShift = 0;
			m_templateMaterialsComboBox.ItemTextShift = 0f;
			m_templateMaterialsComboBox.Location = new Point(15, 44);
			m_templateMaterialsComboBox.Name = "m_templateMaterialsComboBox";
			m_templateMaterialsComboBox.Size = new Size(148, 21);
			m_templateMaterialsComboBox.TabIndex = 19;
			m_attachTemplateButton.ActiveTextColor = false;
			m_attachTemplateButton.AdvancedMode = false;
			m_attachTemplateButton.AutoCheck = false;
			m_attachTemplateButton.AutoScaleIcon = false;
			m_attachTemplateButton.BackColorGradient = Color.White;
			m_attachTemplateButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_attachTemplateButton.BorderStyleLeft = BorderStyles.None;
			m_attachTemplateButton.BorderStyleRight = BorderStyles.None;
			m_attachTemplateButton.BottomColorGradient = Color.Empty;
			m_attachTemplateButton.Checked = false;
			m_attachTemplateButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_attachTemplateButton.Description = "";
			m_attachTemplateButton.DisabledIcon = null;
			m_attachTemplateButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_attachTemplateButton.Icon = null;
			m_attachTemplateButton.IconMouseDown = null;
			m_attachTemplateButton.IconMouseOver = null;
			m_attachTemplateButton.Id = null;
			m_attachTemplateButton.IgnoreSkin = false;
			m_attachTemplateButton.Location = new Point(169, 37);
			m_attachTemplateButton.Name = "m_attachTemplateButton";
			m_attachTemplateButton.OneLine = false;
			m_attachTemplateButton.Orientation = Orientation.Horizontal;
			m_attachTemplateButton.ShowDialogIndicator = false;
			m_attachTemplateButton.ShowMenuIndicator = false;
			m_attachTemplateButton.ShowSettingsIndicator = false;
			m_attachTemplateButton.Size = new Size(112, 33);
			m_attachTemplateButton.Style = ButtonStyles.Style8;
			m_attachTemplateButton.TabIndex = 18;
			m_attachTemplateButton.Text = "Attach template";
			m_attachTemplateButton.TextAntiAlias = false;
			m_attachTemplateButton.TextOffset = 0;
			m_attachTemplateButton.UseOverline = false;
			m_attachTemplateButton.UseRightLine = false;
			m_attachTemplateButton.UseVisualStyleBackColor = true;
			m_attachTemplateButton.Click += new EventHandler(OnAttachTemplateClick);
			m_objectAutoApplyListComboBox.BackColor = Color.FromArgb(215, 215, 215);
			m_objectAutoApplyListComboBox.DrawMode = DrawMode.OwnerDrawFixed;
			m_objectAutoApplyListComboBox.DrawText = true;
			m_objectAutoApplyListComboBox.FlatStyle = FlatStyle.Flat;
			m_objectAutoApplyListComboBox.Font = new Font("Microsoft Sans Serif", 8.25f);
			m_objectAutoApplyListComboBox.FormattingEnabled = true;
			m_objectAutoApplyListComboBox.ItemImageShift = 0;
			m_objectAutoApplyListComboBox.ItemTextShift = 0f;
			m_objectAutoApplyListComboBox.Location = new Point(15, 83);
			m_objectAutoApplyListComboBox.Name = "m_objectAutoAplyListComboBox";
			m_objectAutoApplyListComboBox.Size = new Size(148, 21);
			m_objectAutoApplyListComboBox.TabIndex = 17;
			m_objectApplyMaterialTemplateButton.ActiveTextColor = false;
			m_objectApplyMaterialTemplateButton.AdvancedMode = false;
			m_objectApplyMaterialTemplateButton.AutoCheck = false;
			m_objectApplyMaterialTemplateButton.AutoScaleIcon = false;
			m_objectApplyMaterialTemplateButton.BackColorGradient = Color.White;
			m_objectApplyMaterialTemplateButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_objectApplyMaterialTemplateButton.BorderStyleLeft = BorderStyles.None;
			m_objectApplyMaterialTemplateButton.BorderStyleRight = BorderStyles.None;
			m_objectApplyMaterialTemplateButton.BottomColorGradient = Color.Empty;
			m_objectApplyMaterialTemplateButton.Checked = false;
			m_objectApplyMaterialTemplateButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_objectApplyMaterialTemplateButton.Description = "";
			m_objectApplyMaterialTemplateButton.DisabledIcon = null;
			m_objectApplyMaterialTemplateButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_objectApplyMaterialTemplateButton.Icon = null;
			m_objectApplyMaterialTemplateButton.IconMouseDown = null;
			m_objectApplyMaterialTemplateButton.IconMouseOver = null;
			m_objectApplyMaterialTemplateButton.Id = null;
			m_objectApplyMaterialTemplateButton.IgnoreSkin = false;
			m_objectApplyMaterialTemplateButton.Location = new Point(169, 76);
			m_objectApplyMaterialTemplateButton.Name = "m_objectApplyMaterialTemplateButton";
			m_objectApplyMaterialTemplateButton.OneLine = false;
			m_objectApplyMaterialTemplateButton.Orientation = Orientation.Horizontal;
			m_objectApplyMaterialTemplateButton.ShowDialogIndicator = false;
			m_objectApplyMaterialTemplateButton.ShowMenuIndicator = false;
			m_objectApplyMaterialTemplateButton.ShowSettingsIndicator = false;
			m_objectApplyMaterialTemplateButton.Size = new Size(112, 33);
			m_objectApplyMaterialTemplateButton.Style = ButtonStyles.Style8;
			m_objectApplyMaterialTemplateButton.TabIndex = 16;
			m_objectApplyMaterialTemplateButton.Text = "Attach to object";
			m_objectApplyMaterialTemplateButton.TextAntiAlias = false;
			m_objectApplyMaterialTemplateButton.TextOffset = 0;
			m_objectApplyMaterialTemplateButton.UseOverline = false;
			m_objectApplyMaterialTemplateButton.UseRightLine = false;
			m_objectApplyMaterialTemplateButton.UseVisualStyleBackColor = true;
			m_objectApplyMaterialTemplateButton.Click += new EventHandler(OnAttachToObjectClick);
			m_materialParametersGroupBox.BackColor = Color.FromArgb(250, 250, 250);
			m_materialParametersGroupBox.BoldHeader = true;
			m_materialParametersGroupBox.BottomBorderImage = null;
			m_materialParametersGroupBox.BottomBorderType = SeparatedGroupBoxBorderTypes.Type2;
			m_materialParametersGroupBox.Checked = false;
			m_materialParametersGroupBox.Controls.Add(m_materialNameTextBox);
			m_materialParametersGroupBox.Controls.Add(m_emissiveColorBox);
			m_materialParametersGroupBox.Controls.Add(advancedLabel1);
			m_materialParametersGroupBox.Controls.Add(m_diffuseColorBox);
			m_materialParametersGroupBox.Controls.Add(advancedLabel2);
			m_materialParametersGroupBox.Controls.Add(advancedLabel6);
			m_materialParametersGroupBox.Controls.Add(m_templateMaterialTextBox);
			m_materialParametersGroupBox.Controls.Add(advancedLabel5);
			m_materialParametersGroupBox.Controls.Add(advancedLabel4);
			m_materialParametersGroupBox.Controls.Add(m_shininessTextBox);
			m_materialParametersGroupBox.Controls.Add(m_transparencyTextBox);
			m_materialParametersGroupBox.Controls.Add(advancedLabel3);
			m_materialParametersGroupBox.Dock = DockStyle.Top;
			m_materialParametersGroupBox.DrawLeftLine = true;
			m_materialParametersGroupBox.Location = new Point(3, 3);
			m_materialParametersGroupBox.Name = "m_materialParametersGroupBox";
			m_materialParametersGroupBox.Size = new Size(326, 215);
			m_materialParametersGroupBox.TabIndex = 16;
			m_materialParametersGroupBox.TabStop = false;
			m_materialParametersGroupBox.Text = "Material Parameters";
			m_materialParametersGroupBox.TextLocationX = 16;
			m_materialParametersGroupBox.TextLocationY = 10;
			m_materialParametersGroupBox.TopBorderImage = null;
			m_materialParametersGroupBox.TopBorderType = SeparatedGroupBoxBorderTypes.Type2;
			m_materialParametersGroupBox.VisibleCheckbox = false;
			m_materialNameTextBox.DrawHover = true;
			m_materialNameTextBox.Location = new Point(98, 42);
			m_materialNameTextBox.MinimumSize = new Size(100, 20);
			m_materialNameTextBox.Name = "m_materialNameTextBox";
			m_materialNameTextBox.ReadOnly = true;
			m_materialNameTextBox.Size = new Size(149, 20);
			m_materialNameTextBox.TabIndex = 4;
			m_emissiveColorBox.Color = Color.Empty;
			m_emissiveColorBox.Location = new Point(98, 177);
			m_emissiveColorBox.MinimumSize = new Size(20, 20);
			m_emissiveColorBox.Name = "m_emisseveColorBox";
			m_emissiveColorBox.Size = new Size(148, 20);
			m_emissiveColorBox.TabIndex = 14;
			advancedLabel1.AutoSize = true;
			advancedLabel1.Location = new Point(18, 45);
			advancedLabel1.Name = "advancedLabel1";
			advancedLabel1.Size = new Size(73, 13);
			advancedLabel1.TabIndex = 0;
			advancedLabel1.Text = "Material name";
			m_diffuseColorBox.Color = Color.Empty;
			m_diffuseColorBox.Location = new Point(98, 150);
			m_diffuseColorBox.MinimumSize = new Size(20, 20);
			m_diffuseColorBox.Name = "m_diffuseColorBox";
			m_diffuseColorBox.Size = new Size(148, 20);
			m_diffuseColorBox.TabIndex = 13;
			advancedLabel2.AutoSize = true;
			advancedLabel2.Location = new Point(11, 72);
			advancedLabel2.Name = "advancedLabel2";
			advancedLabel2.Size = new Size(80, 13);
			advancedLabel2.TabIndex = 5;
			advancedLabel2.Text = "Template name";
			advancedLabel6.AutoSize = true;
			advancedLabel6.Location = new Point(43, 180);
			advancedLabel6.Name = "advancedLabel6";
			advancedLabel6.Size = new Size(48, 13);
			advancedLabel6.TabIndex = 12;
			advancedLabel6.Text = "Emissive";
			m_templateMaterialTextBox.DrawHover = true;
			m_templateMaterialTextBox.Location = new Point(98, 69);
			m_templateMaterialTextBox.MinimumSize = new Size(100, 20);
			m_templateMaterialTextBox.Name = "m_templateMaterialTextBox";
			m_templateMaterialTextBox.ReadOnly = true;
			m_templateMaterialTextBox.Size = new Size(149, 20);
			m_templateMaterialTextBox.TabIndex = 6;
			advancedLabel5.AutoSize = true;
			advancedLabel5.Location = new Point(51, 153);
			advancedLabel5.Name = "advancedLabel5";
			advancedLabel5.Size = new Size(40, 13);
			advancedLabel5.TabIndex = 11;
			advancedLabel5.Text = "Diffuse";
			advancedLabel4.AutoSize = true;
			advancedLabel4.Location = new Point(19, 99);
			advancedLabel4.Name = "advancedLabel4";
			advancedLabel4.Size = new Size(72, 13);
			advancedLabel4.TabIndex = 7;
			advancedLabel4.Text = "Transparency";
			m_shininessTextBox.DrawHover = true;
			m_shininessTextBox.Location = new Point(98, 123);
			m_shininessTextBox.MinimumSize = new Size(100, 20);
			m_shininessTextBox.Name = "m_shininessTextBox";
			m_shininessTextBox.ReadOnly = true;
			m_shininessTextBox.Size = new Size(149, 20);
			m_shininessTextBox.TabIndex = 10;
			m_transparencyTextBox.DrawHover = true;
			m_transparencyTextBox.Location = new Point(98, 96);
			m_transparencyTextBox.MinimumSize = new Size(100, 20);
			m_transparencyTextBox.Name = "m_transparencyTextBox";
			m_transparencyTextBox.ReadOnly = true;
			m_transparencyTextBox.Size = new Size(149, 20);
			m_transparencyTextBox.TabIndex = 8;
			advancedLabel3.AutoSize = true;
			advancedLabel3.Location = new Point(39, 126);
			advancedLabel3.Name = "advancedLabel3";
			advancedLabel3.Size = new Size(52, 13);
			advancedLabel3.TabIndex = 9;
			advancedLabel3.Text = "Shininess";
			m_vrmlTabPage.Controls.Add(m_vrmlTextBox);
			m_vrmlTabPage.Controls.Add(advancedPanel3);
			m_vrmlTabPage.Location = new Point(4, 25);
			m_vrmlTabPage.Name = "m_vrmlTabPage";
			m_vrmlTabPage.Padding = new Padding(3);
			m_vrmlTabPage.Size = new Size(332, 384);
			m_vrmlTabPage.TabIndex = 1;
			m_vrmlTabPage.Text = "Geometry VRML";
			m_vrmlTabPage.UseVisualStyleBackColor = true;
			m_vrmlTextBox.Dock = DockStyle.Fill;
			m_vrmlTextBox.Location = new Point(3, 56);
			m_vrmlTextBox.Name = "m_vrmlTextBox";
			m_vrmlTextBox.Size = new Size(326, 325);
			m_vrmlTextBox.TabIndex = 1;
			m_vrmlTextBox.Text = "";
			m_panelFlipObjectPart.Advanced3DBorder = false;
			m_panelFlipObjectPart.BackColorGradient = Color.White;
			m_panelFlipObjectPart.BottomBorder = false;
			m_panelFlipObjectPart.Controls.Add(m_flipObjectPartCheckBox);
			m_panelFlipObjectPart.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_panelFlipObjectPart.Dock = DockStyle.Top;
			m_panelFlipObjectPart.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_panelFlipObjectPart.IgnoreSkin = false;
			m_panelFlipObjectPart.IsCurrent = false;
			m_panelFlipObjectPart.Location = new Point(0, 248);
			m_panelFlipObjectPart.Name = "m_panelFlipObjectPart";
			m_panelFlipObjectPart.NeedPaintDeepness = false;
			m_panelFlipObjectPart.Size = new Size(340, 30);
			m_panelFlipObjectPart.TabIndex = 0;
			m_panelFlipObjectPart.TopBorder = false;
			m_panelFlipObjectPart.UseGradient = false;
			m_panelForObjectPart3d.Advanced3DBorder = false;
			m_panelForObjectPart3d.BackColorGradient = Color.White;
			m_panelForObjectPart3d.BottomBorder = false;
			m_panelForObjectPart3d.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_panelForObjectPart3d.Dock = DockStyle.Top;
			m_panelForObjectPart3d.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_panelForObjectPart3d.IgnoreSkin = false;
			m_panelForObjectPart3d.IsCurrent = false;
			m_panelForObjectPart3d.Location = new Point(0, 0);
			m_panelForObjectPart3d.Name = "m_panelForObjectPart3d";
			m_panelForObjectPart3d.NeedPaintDeepness = false;
			m_panelForObjectPart3d.Size = new Size(340, 248);
			m_panelForObjectPart3d.TabIndex = 0;
			m_panelForObjectPart3d.TopBorder = false;
			m_panelForObjectPart3d.UseGradient = false;
			m_bottomPanel.Advanced3DBorder = false;
			m_bottomPanel.BackColorGradient = Color.White;
			m_bottomPanel.BottomBorder = false;
			m_bottomPanel.Controls.Add(m_buttonCancel);
			m_bottomPanel.Controls.Add(m_buttonOk);
			m_bottomPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_bottomPanel.Dock = DockStyle.Bottom;
			m_bottomPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_bottomPanel.IgnoreSkin = false;
			m_bottomPanel.IsCurrent = false;
			m_bottomPanel.Location = new Point(0, 691);
			m_bottomPanel.Name = "m_bottomPanel";
			m_bottomPanel.NeedPaintDeepness = false;
			m_bottomPanel.Size = new Size(1282, 84);
			m_bottomPanel.TabIndex = 2;
			m_bottomPanel.TopBorder = false;
			m_bottomPanel.UseGradient = false;
			m_buttonCancel.ActiveTextColor = false;
			m_buttonCancel.AdvancedMode = false;
			m_buttonCancel.AutoCheck = false;
			m_buttonCancel.AutoScaleIcon = false;
			m_buttonCancel.BackColor = Color.Transparent;
			m_buttonCancel.BackColorGradient = Color.White;
			m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonCancel.BorderStyleLeft = BorderStyles.None;
			m_buttonCancel.BorderStyleRight = BorderStyles.None;
			m_buttonCancel.BottomColorGradient = Color.Empty;
			m_buttonCancel.Checked = false;
			m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonCancel.Description = "";
			m_buttonCancel.DisabledIcon = null;
			m_buttonCancel.Dock = DockStyle.Right;
			m_buttonCancel.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_buttonCancel.Icon = null;
			m_buttonCancel.IconMouseDown = null;
			m_buttonCancel.IconMouseOver = null;
			m_buttonCancel.Id = null;
			m_buttonCancel.IgnoreSkin = false;
			m_buttonCancel.Location = new Point(1134, 0);
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.OneLine = false;
			m_buttonCancel.Orientation = Orientation.Horizontal;
			m_buttonCancel.ShowDialogIndicator = false;
			m_buttonCancel.ShowMenuIndicator = false;
			m_buttonCancel.ShowSettingsIndicator = false;
			m_buttonCancel.Size = new Size(74, 84);
			m_buttonCancel.Style = ButtonStyles.Style7;
			m_buttonCancel.TabIndex = 1;
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.TextAntiAlias = false;
			m_buttonCancel.TextOffset = 0;
			m_buttonCancel.UseOverline = false;
			m_buttonCancel.UseRightLine = false;
			m_buttonCancel.UseVisualStyleBackColor = false;
			m_buttonCancel.Click += new EventHandler(OnCancelClick);
			m_buttonOk.ActiveTextColor = false;
			m_buttonOk.AdvancedMode = false;
			m_buttonOk.AutoCheck = false;
			m_buttonOk.AutoScaleIcon = false;
			m_buttonOk.BackColor = Color.Transparent;
			m_buttonOk.BackColorGradient = Color.White;
			m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonOk.BorderStyleLeft = BorderStyles.None;
			m_buttonOk.BorderStyleRight = BorderStyles.None;
			m_buttonOk.BottomColorGradient = Color.Empty;
			m_buttonOk.Checked = false;
			m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonOk.Description = "";
			m_buttonOk.DialogResult = DialogResult.OK;
			m_buttonOk.DisabledIcon = null;
			m_buttonOk.Dock = DockStyle.Right;
			m_buttonOk.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_buttonOk.Icon = null;
			m_buttonOk.IconMouseDown = null;
			m_buttonOk.IconMouseOver = null;
			m_buttonOk.Id = null;
			m_buttonOk.IgnoreSkin = false;
			m_buttonOk.Location = new Point(1208, 0);
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.OneLine = false;
			m_buttonOk.Orientation = Orientation.Horizontal;
			m_buttonOk.ShowDialogIndicator = false;
			m_buttonOk.ShowMenuIndicator = false;
			m_buttonOk.ShowSettingsIndicator = false;
			m_buttonOk.Size = new Size(74, 84);
			m_buttonOk.Style = ButtonStyles.Style7;
			m_buttonOk.TabIndex = 0;
			m_buttonOk.Text = "OK";
			m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
			m_buttonOk.TextAntiAlias = false;
			m_buttonOk.TextOffset = 0;
			m_buttonOk.UseOverline = false;
			m_buttonOk.UseRightLine = false;
			m_buttonOk.UseVisualStyleBackColor = false;
			m_buttonOk.Click += new EventHandler(OnOkClick);
			splitter1.Location = new Point(340, 0);
			splitter1.Name = "splitter1";
			splitter1.Size = new Size(3, 691);
			splitter1.TabIndex = 3;
			splitter1.TabStop = false;
			splitter2.Dock = DockStyle.Right;
			splitter2.Location = new Point(1000, 0);
			splitter2.Name = "splitter2";
			splitter2.Size = new Size(3, 691);
			splitter2.TabIndex = 4;
			splitter2.TabStop = false;
			advancedPanel3.Advanced3DBorder = false;
			advancedPanel3.BackColorGradient = Color.White;
			advancedPanel3.BottomBorder = false;
			advancedPanel3.Controls.Add(m_showInViewerButton);
			advancedPanel3.Controls.Add(m_saveVRMLButton);
			advancedPanel3.DarkShadeColor = Color.FromArgb(168, 155, 140);
			advancedPanel3.Dock = DockStyle.Top;
			advancedPanel3.ForeColorGradient = Color.FromArgb(233, 229, 224);
			advancedPanel3.IgnoreSkin = false;
			advancedPanel3.IsCurrent = false;
			advancedPanel3.Location = new Point(3, 3);
			advancedPanel3.Name = "advancedPanel3";
			advancedPanel3.NeedPaintDeepness = false;
			advancedPanel3.Size = new Size(326, 53);
			advancedPanel3.TabIndex = 2;
			advancedPanel3.TopBorder = false;
			advancedPanel3.UseGradient = false;
			m_saveVRMLButton.ActiveTextColor = false;
			m_saveVRMLButton.AdvancedMode = false;
			m_saveVRMLButton.AutoCheck = false;
			m_saveVRMLButton.AutoScaleIcon = false;
			m_saveVRMLButton.BackColorGradient = Color.White;
			m_saveVRMLButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_saveVRMLButton.BorderStyleLeft = BorderStyles.None;
			m_saveVRMLButton.BorderStyleRight = BorderStyles.None;
			m_saveVRMLButton.BottomColorGradient = Color.Empty;
			m_saveVRMLButton.Checked = false;
			m_saveVRMLButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_saveVRMLButton.Description = "";
			m_saveVRMLButton.DisabledIcon = null;
			m_saveVRMLButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_saveVRMLButton.Icon = null;
			m_saveVRMLButton.IconMouseDown = null;
			m_saveVRMLButton.IconMouseOver = null;
			m_saveVRMLButton.Id = null;
			m_saveVRMLButton.IgnoreSkin = false;
			m_saveVRMLButton.Location = new Point(10, 10);
			m_saveVRMLButton.Name = "m_saveVRMLButton";
			m_saveVRMLButton.OneLine = false;
			m_saveVRMLButton.Orientation = Orientation.Horizontal;
			m_saveVRMLButton.ShowDialogIndicator = false;
			m_saveVRMLButton.ShowMenuIndicator = false;
			m_saveVRMLButton.ShowSettingsIndicator = false;
			m_saveVRMLButton.Size = new Size(112, 33);
			m_saveVRMLButton.Style = ButtonStyles.Style8;
			m_saveVRMLButton.TabIndex = 19;
			m_saveVRMLButton.Text = "Save VRML";
			m_saveVRMLButton.TextAntiAlias = false;
			m_saveVRMLButton.TextOffset = 0;
			m_saveVRMLButton.UseOverline = false;
			m_saveVRMLButton.UseRightLine = false;
			m_saveVRMLButton.UseVisualStyleBackColor = true;
			m_saveVRMLButton.Click += new EventHandler(OnSaveVrmlClick);
			m_showInViewerButton.ActiveTextColor = false;
			m_showInViewerButton.AdvancedMode = false;
			m_showInViewerButton.AutoCheck = false;
			m_showInViewerButton.AutoScaleIcon = false;
			m_showInViewerButton.BackColorGradient = Color.White;
			m_showInViewerButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_showInViewerButton.BorderStyleLeft = BorderStyles.None;
			m_showInViewerButton.BorderStyleRight = BorderStyles.None;
			m_showInViewerButton.BottomColorGradient = Color.Empty;
			m_showInViewerButton.Checked = false;
			m_showInViewerButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_showInViewerButton.Description = "";
			m_showInViewerButton.DisabledIcon = null;
			m_showInViewerButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_showInViewerButton.Icon = null;
			m_showInViewerButton.IconMouseDown = null;
			m_showInViewerButton.IconMouseOver = null;
			m_showInViewerButton.Id = null;
			m_showInViewerButton.IgnoreSkin = false;
			m_showInViewerButton.Location = new Point(144, 10);
			m_showInViewerButton.Name = "m_showInViewerButton";
			m_showInViewerButton.OneLine = false;
			m_showInViewerButton.Orientation = Orientation.Horizontal;
			m_showInViewerButton.ShowDialogIndicator = false;
			m_showInViewerButton.ShowMenuIndicator = false;
			m_showInViewerButton.ShowSettingsIndicator = false;
			m_showInViewerButton.Size = new Size(112, 33);
			m_showInViewerButton.Style = ButtonStyles.Style8;
			m_showInViewerButton.TabIndex = 20;
			m_showInViewerButton.Text = "Show in viewer";
			m_showInViewerButton.TextAntiAlias = false;
			m_showInViewerButton.TextOffset = 0;
			m_showInViewerButton.UseOverline = false;
			m_showInViewerButton.UseRightLine = false;
			m_showInViewerButton.UseVisualStyleBackColor = true;
			m_showInViewerButton.Click += new EventHandler(OnShowInViewerClick);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(233, 229, 224);
			ClientSize = new Size(1282, 775);
			Controls.Add(m_objectPanel);
			Controls.Add(splitter2);
			Controls.Add(m_listObjectPartPanel);
			Controls.Add(splitter1);
			Controls.Add(m_objectPartPanel);
			Controls.Add(m_bottomPanel);
			Name = "ModifyDrametroObjectPartForm";
			Text = "Drametro Object Part Form";
			m_listObjectPartPanel.ResumeLayout(false);
			advancedPanel2.ResumeLayout(false);
			advancedPanel2.PerformLayout();
			advancedPanel1.ResumeLayout(false);
			m_objectPartPanel.ResumeLayout(false);
			m_tabControl.ResumeLayout(false);
			m_materialTabPage.ResumeLayout(false);
			m_autoApplyListsGroupBox.ResumeLayout(false);
			m_autoApplyListsGroupBox.PerformLayout();
			m_materialParametersGroupBox.ResumeLayout(false);
			m_materialParametersGroupBox.PerformLayout();
			m_vrmlTabPage.ResumeLayout(false);
			m_panelFlipObjectPart.ResumeLayout(false);
			m_panelFlipObjectPart.PerformLayout();
			m_bottomPanel.ResumeLayout(false);
			advancedPanel3.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
