/*
 * A two-tab panel that shows the objects depending on one selected Drametro element: a database
 * name, variation property, geometry, assembly or material. Each Show method resets the objects
 * list, asks SanitaryHelpers for the matching objects in the given database, writes their count
 * into the Objects tab caption and shows them. ShowByName and ShowMaterial also set the Variations
 * tab caption, but only ShowMaterial fills the variation list. ShowPoint leaves both tabs
 * unchanged.
 */
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;

using System.Collections.Generic;
using System.Windows.Forms;

namespace SanitaryBrowser
{
	public class DrametroDependentObjectsListControl : UserControl
	{
		public DrametroDependentObjectsListControl()
		{
			InitializeComponent();

			// At 96 DPI the designer's ItemSize of 160x36 stays; at any other DPI it is replaced
			// with a compensated 100x22.
			if (this.DeviceDpi != 96)
			{
				m_tabControlPropertiesRight.ItemSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(100, 22));
			}
		}

		#region Impelement

		/// <summary>
		/// The Variations caption counts the dictionary's objects, not their variations, and the
		/// variation list is not refilled here, so it keeps what an earlier call showed.
		/// </summary>
		public void ShowByName(IDrametroDB db, string name)
		{
			// Each Show method calls InitializeControls before ShowObjects, so the list is reset
			// on every call.
			m_drametroObjectsListViewControl.InitializeControls();
			List< Priteza.Datamodel.Architect.SanitaryObjects.ISanitary > objs = SanitaryHelpers.GetObjectsBySchemaId(db, name);
			m_tabPageDependentObjects.Text = "Objects (" + objs.Count + ")";
			m_drametroObjectsListViewControl.ShowObjects(objs);

			Dictionary<DrametroObject, List<HatVariation>> vars = SanitaryHelpers.GetSchemaVariationsByObject(db, name);
			m_tabPageVariation.Text = "Variations (" + vars.Count + ")";

		}

		public void ShowPoint(IDrametroDB db, Priteza.Datamodel.Drametro.Geo.PunktTyp punkt)
		{
		}

		/// <summary>
		/// Only the Objects tab is updated here; the Variations caption and list keep their earlier
		/// values.
		/// </summary>
		public void ShowVariationProperty(IDrametroDB db, VariationProperty property)
		{
			m_drametroObjectsListViewControl.InitializeControls();
			List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> objs = SanitaryHelpers.GetObjectsByVariationProperty(db, property);
			m_tabPageDependentObjects.Text = "Objects (" + objs.Count + ")";
			m_drametroObjectsListViewControl.ShowObjects(objs);
		}

		public void ShowGeometry(IDrametroDB db, Priteza.Datamodel.Drametro.Geo.Geometrie geometry)
		{
			m_drametroObjectsListViewControl.InitializeControls();
			List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> objs = SanitaryHelpers.GetObjectsWithGeometry(db, geometry);
			m_tabPageDependentObjects.Text = "Objects (" + objs.Count + ")";
			m_drametroObjectsListViewControl.ShowObjects(objs);

		}

		public void ShowAssembly(IDrametroDB db, Priteza.Datamodel.Drametro.Geo.Baugruppe part)
		{
			m_drametroObjectsListViewControl.InitializeControls();
			List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> objs = SanitaryHelpers.GetObjectsInAssembly(db, part);
			m_tabPageDependentObjects.Text = "Objects (" + objs.Count + ")";
			m_drametroObjectsListViewControl.ShowObjects(objs);
		}


		public void ShowMaterial(IDrametroDB db, Priteza.Datamodel.Drametro.Geo.Material material)
		{
			m_drametroObjectsListViewControl.InitializeControls();
			List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> objs = SanitaryHelpers.GetObjectsByMaterial(db, material);
			m_tabPageDependentObjects.Text = "Objects (" + objs.Count + ")";
			m_drametroObjectsListViewControl.ShowObjects(objs);

			// The caption counts the items, e.g. five items give "Variations (5)".
			List<Priteza.Datamodel.Drametro.Var.VariationPropertyItem> items = SanitaryHelpers.GetMaterialVariationItems(db, material);
			m_tabPageVariation.Text = "Variations (" + items.Count + ")";

			// Wraps db in a new DrametroDatabase because the variation list takes the wrapper type
			// rather than IDrametroDB.
			m_drametroVariationItemsListControl.SetDatabase(new Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase(db), items);
		}


		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_drametroObjectsListViewControl = new DrametroObjectsListViewControl();
			this.m_tabControlPropertiesRight = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabPageDependentObjects = new System.Windows.Forms.TabPage();
			this.m_splitterTopSelectedGeometryPart = new System.Windows.Forms.Splitter();
			this.m_tabPageVariation = new System.Windows.Forms.TabPage();
			this.m_drametroVariationItemsListControl = new DrametroVariationItemsListView();
			this.m_tabControlPropertiesRight.SuspendLayout();
			this.m_tabPageDependentObjects.SuspendLayout();
			this.m_tabPageVariation.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_drametroObjectsListViewControl
			// 
			this.m_drametroObjectsListViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroObjectsListViewControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroObjectsListViewControl.Name = "m_drametroObjectsListViewControl";
			this.m_drametroObjectsListViewControl.ShowActionButtons = true;
			this.m_drametroObjectsListViewControl.Size = new System.Drawing.Size(719, 1266);
			this.m_drametroObjectsListViewControl.TabIndex = 4;
			// 
			// m_tabControlPropertiesRight
			// 
			this.m_tabControlPropertiesRight.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
			this.m_tabControlPropertiesRight.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlPropertiesRight.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlPropertiesRight.BoldFont = true;
			this.m_tabControlPropertiesRight.ControlColor = System.Drawing.SystemColors.Control;
			this.m_tabControlPropertiesRight.Controls.Add(this.m_tabPageDependentObjects);
			this.m_tabControlPropertiesRight.Controls.Add(this.m_tabPageVariation);
			this.m_tabControlPropertiesRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlPropertiesRight.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlPropertiesRight.DrawTabItemButton = true;
			this.m_tabControlPropertiesRight.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControlPropertiesRight.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControlPropertiesRight.HotTrack = true;
			this.m_tabControlPropertiesRight.ItemSize = new System.Drawing.Size(160, 36);
			this.m_tabControlPropertiesRight.LeftActiveLine = false;
			this.m_tabControlPropertiesRight.LeftBorder = false;
			this.m_tabControlPropertiesRight.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControlPropertiesRight.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControlPropertiesRight.Location = new System.Drawing.Point(0, 0);
			this.m_tabControlPropertiesRight.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlPropertiesRight.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControlPropertiesRight.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControlPropertiesRight.Multiline = true;
			this.m_tabControlPropertiesRight.Name = "m_tabControlPropertiesRight";
			this.m_tabControlPropertiesRight.Padding = new System.Drawing.Point(6, 8);
			this.m_tabControlPropertiesRight.SelectedIndex = 0;
			this.m_tabControlPropertiesRight.Size = new System.Drawing.Size(727, 1310);
			this.m_tabControlPropertiesRight.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlPropertiesRight.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Normal;
			this.m_tabControlPropertiesRight.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControlPropertiesRight.TabIndex = 152;
			this.m_tabControlPropertiesRight.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			// 
			// m_tabPageDependentObjects
			// 
			this.m_tabPageDependentObjects.Controls.Add(this.m_splitterTopSelectedGeometryPart);
			this.m_tabPageDependentObjects.Controls.Add(this.m_drametroObjectsListViewControl);
			this.m_tabPageDependentObjects.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageDependentObjects.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageDependentObjects.Name = "m_tabPageDependentObjects";
			this.m_tabPageDependentObjects.Size = new System.Drawing.Size(719, 1266);
			this.m_tabPageDependentObjects.TabIndex = 0;
			this.m_tabPageDependentObjects.Text = "Objects";
			this.m_tabPageDependentObjects.UseVisualStyleBackColor = true;
			// 
			// m_splitterTopSelectedGeometryPart
			// 
			this.m_splitterTopSelectedGeometryPart.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_splitterTopSelectedGeometryPart.Location = new System.Drawing.Point(0, 0);
			this.m_splitterTopSelectedGeometryPart.Margin = new System.Windows.Forms.Padding(4);
			this.m_splitterTopSelectedGeometryPart.Name = "m_splitterTopSelectedGeometryPart";
			this.m_splitterTopSelectedGeometryPart.Size = new System.Drawing.Size(719, 4);
			this.m_splitterTopSelectedGeometryPart.TabIndex = 152;
			this.m_splitterTopSelectedGeometryPart.TabStop = false;
			// 
			// m_tabPageVariation
			// 
			this.m_tabPageVariation.Controls.Add(this.m_drametroVariationItemsListControl);
			this.m_tabPageVariation.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageVariation.Margin = new System.Windows.Forms.Padding(4);
			this.m_tabPageVariation.Name = "m_tabPageVariation";
			this.m_tabPageVariation.Size = new System.Drawing.Size(719, 1266);
			this.m_tabPageVariation.TabIndex = 1;
			this.m_tabPageVariation.Text = "Variations";
			this.m_tabPageVariation.UseVisualStyleBackColor = true;
			// 
			// m_drametroVariationItemsListControl
			// 
			this.m_drametroVariationItemsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_drametroVariationItemsListControl.Location = new System.Drawing.Point(0, 0);
			this.m_drametroVariationItemsListControl.Name = "m_drametroVariationItemsListControl";
			this.m_drametroVariationItemsListControl.Size = new System.Drawing.Size(719, 1266);
			this.m_drametroVariationItemsListControl.TabIndex = 0;
			// 
			// DrametroDependentObjectsListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tabControlPropertiesRight);
			this.Name = "DrametroDependentObjectsListControl";
			this.Size = new System.Drawing.Size(727, 1310);
			this.m_tabControlPropertiesRight.ResumeLayout(false);
			this.m_tabPageDependentObjects.ResumeLayout(false);
			this.m_tabPageVariation.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;
		private DrametroObjectsListViewControl m_drametroObjectsListViewControl;
		private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlPropertiesRight;
		private System.Windows.Forms.TabPage m_tabPageDependentObjects;
		private System.Windows.Forms.Splitter m_splitterTopSelectedGeometryPart;
		private System.Windows.Forms.TabPage m_tabPageVariation;
		private DrametroVariationItemsListView m_drametroVariationItemsListControl;

		#endregion
	}
}
