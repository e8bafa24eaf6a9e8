/*
 * Popup panel of checkable items, one per 3D drawing layer flag, arranged in a sanitary group and
 * a tile group. Each item's Tag holds its layer flag. Show binds the items to the settings: an
 * item is shown only if its flag is available and checked only if its flag is active. The panel
 * then sizes itself to its visible items and is placed so that its bottom-right corner sits at the
 * given screen point. When the user toggles an item, the new state is written back to
 * Settings.View3DDrawingConfiguration. Icons are loaded on the first load and reloaded whenever
 * the skin theme changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls
{
	public class DrawingLayers3DControl : UserControl
	{
		/// <summary>
		/// Item lists for each group, taken once in the constructor so that BindKeys can walk them
		/// on every Show.
		/// </summary>
		private readonly List<AdvancedItemControl> groupBoxSanitaryLayersItems;
		private readonly List<AdvancedItemControl> groupBoxTileLayersItems;
		/// <summary>
		/// True while UpdateEvents sets Checked, so that OnItem_CheckedChanged does not write those
		/// programmatic changes back to the settings.
		/// </summary>
		private bool initialization;
		private IContainer m_components;
		private SeparatedGroupBox m_groupBoxSanitaryLayers;
		private AdvancedItemControl m_itemSanitaryAccessArea;
		private SeparatedGroupBox m_groupBoxTileLayers;
		private AdvancedItemControl m_itemRegionOutline;
		private AdvancedItemControl m_itemTileCutsOutline;
		private AdvancedItemControl m_itemTileCuts;
		private AdvancedItemControl m_itemTechnicalRegions;
		private AdvancedItemControl m_itemTileStartingPoint;
		private AdvancedItemControl m_itemTileGrid;
		private AdvancedItemControl m_itemUndoDoubleside;
		private AdvancedItemControl m_itemSanitary;
		private AdvancedItemControl m_itemNormals;
		private AdvancedItemControl m_itemWireframe;
		private AdvancedItemControl m_itemTileTexture;
		/// <summary>
		/// Cleared after the first OnLoad so that the skin-theme subscription is made only once.
		/// </summary>
		private bool m_bNotTranslated = true;

		public DrawingLayers3DControl()
		{
			// This must run first, because the Tag assignments and GetSubControls below read the
			// controls it creates.
			this.InitializeComponent();
			this.UpdateDataBinding();
			this.groupBoxSanitaryLayersItems = GetSubControls(this.m_groupBoxSanitaryLayers);
			this.groupBoxTileLayersItems = GetSubControls(this.m_groupBoxTileLayers);
			Settings.View3DDrawingConfiguration.SettingChanged += this.OnView3DDrawingConfiguration_SettingChanged;
		}

		/// <summary>
		/// Stores each item's layer flag in its Tag; DrawingLayersControl_BindKey and
		/// OnItem_CheckedChanged both cast Tag back to DrawingLayer3DTypes.
		/// </summary>
		private void UpdateDataBinding()
		{
			this.m_itemSanitaryAccessArea.Tag = DrawingLayer3DTypes.SanitaryAccessibilityArea;
			this.m_itemSanitary.Tag = DrawingLayer3DTypes.Sanitary;
			this.m_itemNormals.Tag = DrawingLayer3DTypes.Normals;
			this.m_itemWireframe.Tag = DrawingLayer3DTypes.Wireframe;
			this.m_itemUndoDoubleside.Tag = DrawingLayer3DTypes.UndoDoubleside;
			this.m_itemRegionOutline.Tag = DrawingLayer3DTypes.RegionsOutline;
			this.m_itemTechnicalRegions.Tag = DrawingLayer3DTypes.TechnicalRegion;
			this.m_itemTileGrid.Tag = DrawingLayer3DTypes.TileGrid;
			this.m_itemTileCuts.Tag = DrawingLayer3DTypes.TileCuts;
			this.m_itemTileCutsOutline.Tag = DrawingLayer3DTypes.TileCutsOutline;
			this.m_itemTileStartingPoint.Tag = DrawingLayer3DTypes.TileStartpoints;
			this.m_itemTileTexture.Tag = DrawingLayer3DTypes.TileTexture;
			this.m_itemNormals.Tag = DrawingLayer3DTypes.Normals;
			this.m_itemWireframe.Tag = DrawingLayer3DTypes.Wireframe;
		}

		private void UpdateDataBinding1()
		{
			// Calls the handler directly so icons are loaded now, then subscribes for later theme
			// changes.
			this.OnSkinManager_SkinThemeChanged(null, null);
			Get.SkinManager.SkinThemeChanged += this.OnSkinManager_SkinThemeChanged;
		}

		/// <summary>
		/// Only eight items get icons here; the normals, wireframe, undo-doubleside and
		/// technical-regions items keep the null Icon set in InitializeComponent.
		/// </summary>
		private void OnSkinManager_SkinThemeChanged(object sender, EventArgs args)
		{
			this.m_itemTileGrid.Icon = Get.SkinManager.GetIconById("Main\\ShowTileGrid.ico", 24);
			this.m_itemTileCuts.Icon = Get.SkinManager.GetIconById("Tiling\\paintFilled.ico", 24);
			this.m_itemTileCutsOutline.Icon = Get.SkinManager.GetIconById("Tiling\\tileOutline.ico", 24);
			this.m_itemTileStartingPoint.Icon = Get.SkinManager.GetIconById("Tiling\\PaintStartingPoint.ico", 24);
			this.m_itemRegionOutline.Icon = Get.SkinManager.GetIconById("Main\\ShowRegions.ico", 24);
			this.m_itemSanitaryAccessArea.Icon = Get.SkinManager.GetIconById("Main\\AccessibilityArea.ico", 24);
			this.m_itemSanitary.Icon = Get.SkinManager.GetIconById("Sanitary\\SanitaryTexture.ico", 24);
			this.m_itemTileTexture.Icon = Get.SkinManager.GetIconById("Tiling\\paintTextured.ico", 24);
		}

		protected override void OnLoad(EventArgs e)
		{
			if (this.m_bNotTranslated)
			{
				this.UpdateDataBinding1();
				this.m_bNotTranslated = false;
			}
			base.OnLoad(e);
		}

		private static List<AdvancedItemControl> GetSubControls(GroupBox group)
		{
			List<AdvancedItemControl> controls = new List<AdvancedItemControl>();
			// Only direct children that are AdvancedItemControl are taken, in the group's Controls
			// order.
			foreach (Control control in group.Controls)
			{
				AdvancedItemControl item = control as AdvancedItemControl;
				if (item != null)
				{
					controls.Add(item);
				}
			}
			return controls;
		}

		public void Show(System.Drawing.Point locationOnScreen)
		{
			Form activeForm = Form.ActiveForm;
			// The panel is hosted by the owner of the active form, or by the active form itself;
			// with no active form it returns without showing.
			Parent = activeForm?.Owner ?? activeForm;
			if (Parent == null)
			{
				return;
			}

			// The shared property controls are given the same parent and the settings buttons of
			// the sanitary and accessible-area items.
			Forms.CommonForms.Sanitary3DPropertiesControl.SetParent(this.Parent);
			Forms.CommonForms.Sanitary3DPropertiesControl.SetShowButton(this.m_itemSanitary.SettingsButton);
			Forms.CommonForms.AccessibleAreaPropertiesControl.SetParent(this.Parent);
			Forms.CommonForms.AccessibleAreaPropertiesControl.SetShowButton(this.m_itemSanitaryAccessArea.SettingsButton);

			// Megjelenítés és pozícionálás
			SendToBack();
			this.Visible = true;
			// Binding runs before positioning because it sets Height, which the location
			// calculation below uses.
			this.UpdateEvents(Settings.View3DDrawingConfiguration.GetAvailableDrawing3DLayers(), Settings.View3DDrawingConfiguration.GetActiveDrawingLayers3DTypes());
			// For example, with a screen point of (800, 600) and a size of 200x300, the top-left
			// corner goes to screen (600, 300), converted to parent client coordinates.
			this.Location = this.Parent.PointToClient(new System.Drawing.Point(locationOnScreen.X - this.Width, locationOnScreen.Y - this.Height));
			Get.OperationManager.Execute("void RoomEditor::HideVariationsPanel()");
			BringToFront();
			this.Show();
			this.Focus();
		}

		private void UpdateEvents(DrawingLayer3DTypes availableDrawings, DrawingLayer3DTypes currentValues)
		{
			// With no available layers, the panel is hidden and collapsed to zero height without
			// binding any items.
			if (availableDrawings == DrawingLayer3DTypes.None)
			{
				this.Visible = false;
				this.Height = 0;
				return;
			}
			this.initialization = true;
			DrawingLayers3DControl.BindKeys(this.m_groupBoxSanitaryLayers, this.groupBoxSanitaryLayersItems, availableDrawings, currentValues);
			DrawingLayers3DControl.BindKeys(this.m_groupBoxTileLayers, this.groupBoxTileLayersItems, availableDrawings, currentValues);
			this.UpdateSanitaryCaption();
			this.m_itemSanitary.SettingsButton.Enabled = this.m_itemSanitary.Checked;
			this.m_itemSanitaryAccessArea.SettingsButton.Enabled = this.m_itemSanitaryAccessArea.Checked;
			// The panel's height is the sum of its visible groups; for example, a group with two
			// visible 40-pixel items (100) plus a group with three (140) gives 240.
			int height = this.Controls.Cast<Control>().Where(x => x.Visible).Select(x => x.Height).Sum();
			this.Height = height;
			this.initialization = false;
		}

		private void UpdateSanitaryCaption()
		{
			string text = FrameworkStrings.SANITARY;
			float transparency = Settings.View3DDrawingConfiguration.GetSanitaryTransparency();
			// For example, a transparency of 0.25 gives 75 and the caption "Sanitary (75%)", while
			// a transparency of 1 gives 0 and leaves the caption without a suffix.
			double value = Math.Round((100.0f - (transparency * 100.0f)), 1);
			if (value > 0)
			{
				text += $" ({value}%)";
			}
			this.m_itemSanitary.Text = text;
		}

		private static void BindKeys(GroupBox group3DSettings, List<AdvancedItemControl> itemControls, DrawingLayer3DTypes availableDrawings, DrawingLayer3DTypes currentValues)
		{
			group3DSettings.BringToFront();
			group3DSettings.Visible = true;
			// Walking backwards and bringing each item to the front leaves the items in their list
			// order at the front of the group's z-order.
			for (int i = itemControls.Count - 1; i >= 0; i--)
			{
				if (itemControls[i].Tag != null)
				{
					DrawingLayersControl_BindKey(availableDrawings, currentValues, itemControls[i]);
				}
			}
			int height = group3DSettings.Controls.Cast<Control>().Where(x => x.Visible).Select(x => x.Height).Sum();
			// A group with no visible items is hidden; otherwise it is sized to its visible items
			// plus 20 pixels.
			if (height == 0)
			{
				group3DSettings.Visible = false;
			}
			else
			{
				group3DSettings.Height = height + 20;
			}
		}

		private static void DrawingLayersControl_BindKey(DrawingLayer3DTypes availableDrawings, DrawingLayer3DTypes currentValues, AdvancedItemControl m_itemSanitary)
		{
			DrawingLayer3DTypes drawingType = (DrawingLayer3DTypes)m_itemSanitary.Tag;
			m_itemSanitary.BringToFront();
			// An item is visible only if every bit of its flag is available, and checked only if
			// every bit is active.
			m_itemSanitary.Visible = (availableDrawings & drawingType) == drawingType;
			m_itemSanitary.Checked = (currentValues & drawingType) == drawingType;
		}

		private void OnItem_CheckedChanged(object sender, EventArgs e)
		{
			if (this.initialization)
			{
				return;
			}
			AdvancedItemControl item = (AdvancedItemControl)sender;
			DrawingLayer3DTypes drawingType = (DrawingLayer3DTypes)item.Tag;
			// The items are compared by reference to decide which settings button to enable or
			// disable.
			if ((object)item == (object)this.m_itemSanitary)
			{
				this.m_itemSanitary.SettingsButton.Enabled = item.Checked;
			}
			else if ((object)item == (object)this.m_itemSanitaryAccessArea)
			{
				this.m_itemSanitaryAccessArea.SettingsButton.Enabled = item.Checked;
			}
			// For the Sanitary flag, this can raise SettingChanged, which refreshes the caption.
			Settings.View3DDrawingConfiguration.SetActiveDrawingLayer3D(drawingType, item.Checked);
		}

		public void OnView3DDrawingConfiguration_SettingChanged(DrawingLayer3DTypes type, bool enabled)
		{
			// Only a Sanitary change refreshes anything, because only that item's caption shows a
			// value taken from the settings.
			if (type == DrawingLayer3DTypes.Sanitary)
			{
				this.UpdateSanitaryCaption();
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// When the panel hides, it also hides the shared property controls it opened.
			if (!this.Visible)
			{
				Forms.CommonForms.Sanitary3DPropertiesControl.Hide();
				Forms.CommonForms.AccessibleAreaPropertiesControl.Hide();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.m_components != null)
			{
				this.m_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds both groups and their 40-pixel items, all docked to the top, and wires every
		/// item's CheckedChanged to OnItem_CheckedChanged; the sanitary group is placed above the
		/// tile group.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_components = new Container();
			this.m_groupBoxTileLayers = new SeparatedGroupBox(this.m_components);
			this.m_itemTileTexture = new AdvancedItemControl();
			this.m_itemRegionOutline = new AdvancedItemControl();
			this.m_itemTileCutsOutline = new AdvancedItemControl();
			this.m_itemTileCuts = new AdvancedItemControl();
			this.m_itemTechnicalRegions = new AdvancedItemControl();
			this.m_itemTileStartingPoint = new AdvancedItemControl();
			this.m_itemTileGrid = new AdvancedItemControl();
			this.m_groupBoxSanitaryLayers = new SeparatedGroupBox(this.m_components);
			this.m_itemUndoDoubleside = new AdvancedItemControl();
			this.m_itemWireframe = new AdvancedItemControl();
			this.m_itemNormals = new AdvancedItemControl();
			this.m_itemSanitaryAccessArea = new AdvancedItemControl();
			this.m_itemSanitary = new AdvancedItemControl();
			this.m_groupBoxTileLayers.SuspendLayout();
			this.m_groupBoxSanitaryLayers.SuspendLayout();
			this.SuspendLayout();
			//
			// m_groupBoxTileLayers
			//
			this.m_groupBoxTileLayers.BoldHeader = true;
			this.m_groupBoxTileLayers.BottomBorderImage = null;
			this.m_groupBoxTileLayers.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileTexture);
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemTechnicalRegions);
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemRegionOutline);
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileCutsOutline);
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileCuts);
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileStartingPoint);
			this.m_groupBoxTileLayers.Controls.Add(this.m_itemTileGrid);
			this.m_groupBoxTileLayers.Dock = DockStyle.Top;
			this.m_groupBoxTileLayers.DrawLeftLine = true;
			this.m_groupBoxTileLayers.Location = new System.Drawing.Point(0, 217);
			this.m_groupBoxTileLayers.Margin = new Padding(0);
			this.m_groupBoxTileLayers.Name = "m_groupBoxTileLayers";
			this.m_groupBoxTileLayers.Padding = new Padding(2, 0, 2, 0);
			this.m_groupBoxTileLayers.Size = new System.Drawing.Size(200, 260);
			this.m_groupBoxTileLayers.TabIndex = 5;
			this.m_groupBoxTileLayers.TabStop = false;
			this.m_groupBoxTileLayers.TextLocationX = 16;
			this.m_groupBoxTileLayers.TopBorderImage = null;
			this.m_groupBoxTileLayers.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
			//
			// m_itemTileTexture
			//
			this.m_itemTileTexture.Checked = false;
			this.m_itemTileTexture.Dock = DockStyle.Top;
			this.m_itemTileTexture.Icon = null;
			this.m_itemTileTexture.Location = new System.Drawing.Point(2, 210);
			this.m_itemTileTexture.Name = "m_itemTileTexture";
			this.m_itemTileTexture.Size = new System.Drawing.Size(196, 40);
			this.m_itemTileTexture.TabIndex = 6;
			this.m_itemTileTexture.Text = "Tile texture";
			this.m_itemTileTexture.VisibleSettingsButton = false;
			this.m_itemTileTexture.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemRegionOutline
			//
			this.m_itemRegionOutline.Checked = false;
			this.m_itemRegionOutline.Dock = DockStyle.Top;
			this.m_itemRegionOutline.Icon = null;
			this.m_itemRegionOutline.Location = new System.Drawing.Point(2, 170);
			this.m_itemRegionOutline.Name = "m_itemRegionOutline";
			this.m_itemRegionOutline.Size = new System.Drawing.Size(196, 40);
			this.m_itemRegionOutline.TabIndex = 0;
			this.m_itemRegionOutline.Text = "Regions outline";
			this.m_itemRegionOutline.VisibleSettingsButton = false;
			this.m_itemRegionOutline.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemTileCutsOutline
			//
			this.m_itemTileCutsOutline.Checked = false;
			this.m_itemTileCutsOutline.Dock = DockStyle.Top;
			this.m_itemTileCutsOutline.Icon = null;
			this.m_itemTileCutsOutline.Location = new System.Drawing.Point(2, 130);
			this.m_itemTileCutsOutline.Name = "m_itemTileCutsOutline";
			this.m_itemTileCutsOutline.Size = new System.Drawing.Size(196, 40);
			this.m_itemTileCutsOutline.TabIndex = 4;
			this.m_itemTileCutsOutline.Text = "Tile cuts outline";
			this.m_itemTileCutsOutline.VisibleSettingsButton = false;
			this.m_itemTileCutsOutline.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemTileCuts
			//
			this.m_itemTileCuts.Checked = false;
			this.m_itemTileCuts.Dock = DockStyle.Top;
			this.m_itemTileCuts.Icon = null;
			this.m_itemTileCuts.Location = new System.Drawing.Point(2, 90);
			this.m_itemTileCuts.Name = "m_itemTileCuts";
			this.m_itemTileCuts.Size = new System.Drawing.Size(196, 40);
			this.m_itemTileCuts.TabIndex = 4;
			this.m_itemTileCuts.Text = "Tile cuts";
			this.m_itemTileCuts.VisibleSettingsButton = false;
			this.m_itemTileCuts.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemTechnicalRegions
			//
			this.m_itemTechnicalRegions.Checked = false;
			this.m_itemTechnicalRegions.Dock = DockStyle.Top;
			this.m_itemTechnicalRegions.Icon = null;
			this.m_itemTechnicalRegions.Location = new System.Drawing.Point(2, 90);
			this.m_itemTechnicalRegions.Name = "m_itemTechnicalRegions";
			this.m_itemTechnicalRegions.Size = new System.Drawing.Size(196, 40);
			this.m_itemTechnicalRegions.TabIndex = 4;
			this.m_itemTechnicalRegions.Text = "Technical regions";
			this.m_itemTechnicalRegions.VisibleSettingsButton = false;
			this.m_itemTechnicalRegions.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemTileStartingPoint
			//
			this.m_itemTileStartingPoint.Checked = false;
			this.m_itemTileStartingPoint.Dock = DockStyle.Top;
			this.m_itemTileStartingPoint.Icon = null;
			this.m_itemTileStartingPoint.Location = new System.Drawing.Point(2, 50);
			this.m_itemTileStartingPoint.Name = "m_itemTileStartingPoint";
			this.m_itemTileStartingPoint.Size = new System.Drawing.Size(196, 40);
			this.m_itemTileStartingPoint.TabIndex = 5;
			this.m_itemTileStartingPoint.Text = "Starting points of all tile regions";
			this.m_itemTileStartingPoint.VisibleSettingsButton = false;
			this.m_itemTileStartingPoint.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemTileGrid
			//
			this.m_itemTileGrid.Checked = false;
			this.m_itemTileGrid.Dock = DockStyle.Top;
			this.m_itemTileGrid.Icon = null;
			this.m_itemTileGrid.Location = new System.Drawing.Point(2, 10);
			this.m_itemTileGrid.Name = "m_itemTileGrid";
			this.m_itemTileGrid.Size = new System.Drawing.Size(196, 40);
			this.m_itemTileGrid.TabIndex = 2;
			this.m_itemTileGrid.Text = "Tile grid";
			this.m_itemTileGrid.VisibleSettingsButton = false;
			this.m_itemTileGrid.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_groupBoxSanitaryLayers
			//
			this.m_groupBoxSanitaryLayers.BoldHeader = true;
			this.m_groupBoxSanitaryLayers.BottomBorderImage = null;
			this.m_groupBoxSanitaryLayers.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
			this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemUndoDoubleside);
			this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemWireframe);
			this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemNormals);
			this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemSanitaryAccessArea);
			this.m_groupBoxSanitaryLayers.Controls.Add(this.m_itemSanitary);
			this.m_groupBoxSanitaryLayers.Dock = DockStyle.Top;
			this.m_groupBoxSanitaryLayers.DrawLeftLine = true;
			this.m_groupBoxSanitaryLayers.Location = new System.Drawing.Point(0, 0);
			this.m_groupBoxSanitaryLayers.Margin = new Padding(0);
			this.m_groupBoxSanitaryLayers.Name = "m_groupBoxSanitaryLayers";
			this.m_groupBoxSanitaryLayers.Padding = new Padding(2, 0, 2, 0);
			this.m_groupBoxSanitaryLayers.Size = new System.Drawing.Size(200, 217);
			this.m_groupBoxSanitaryLayers.TabIndex = 4;
			this.m_groupBoxSanitaryLayers.TabStop = false;
			this.m_groupBoxSanitaryLayers.TextLocationX = 16;
			this.m_groupBoxSanitaryLayers.TopBorderImage = null;
			this.m_groupBoxSanitaryLayers.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
			//
			// m_itemUndoDoubleside
			//
			this.m_itemUndoDoubleside.Checked = false;
			this.m_itemUndoDoubleside.Dock = DockStyle.Top;
			this.m_itemUndoDoubleside.Icon = null;
			this.m_itemUndoDoubleside.Location = new System.Drawing.Point(2, 170);
			this.m_itemUndoDoubleside.Name = "m_itemUndoDoubleside";
			this.m_itemUndoDoubleside.Size = new System.Drawing.Size(196, 40);
			this.m_itemUndoDoubleside.TabIndex = 4;
			this.m_itemUndoDoubleside.Text = "Undo Doubleside";
			this.m_itemUndoDoubleside.VisibleSettingsButton = false;
			this.m_itemUndoDoubleside.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemWireframe
			//
			this.m_itemWireframe.Checked = false;
			this.m_itemWireframe.Dock = DockStyle.Top;
			this.m_itemWireframe.Icon = null;
			this.m_itemWireframe.Location = new System.Drawing.Point(2, 130);
			this.m_itemWireframe.Name = "m_itemWireframe";
			this.m_itemWireframe.Size = new System.Drawing.Size(196, 40);
			this.m_itemWireframe.TabIndex = 5;
			this.m_itemWireframe.Text = "Wireframe";
			this.m_itemWireframe.VisibleSettingsButton = false;
			this.m_itemWireframe.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemNormals
			//
			this.m_itemNormals.Checked = false;
			this.m_itemNormals.Dock = DockStyle.Top;
			this.m_itemNormals.Icon = null;
			this.m_itemNormals.Location = new System.Drawing.Point(2, 90);
			this.m_itemNormals.Name = "m_itemNormals";
			this.m_itemNormals.Size = new System.Drawing.Size(196, 40);
			this.m_itemNormals.TabIndex = 4;
			this.m_itemNormals.Text = "Normals";
			this.m_itemNormals.VisibleSettingsButton = false;
			this.m_itemNormals.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemSanitaryAccessArea
			//
			this.m_itemSanitaryAccessArea.Checked = false;
			this.m_itemSanitaryAccessArea.Dock = DockStyle.Top;
			this.m_itemSanitaryAccessArea.Icon = null;
			this.m_itemSanitaryAccessArea.Location = new System.Drawing.Point(2, 50);
			this.m_itemSanitaryAccessArea.Name = "m_itemSanitaryAccessArea";
			this.m_itemSanitaryAccessArea.Size = new System.Drawing.Size(196, 40);
			this.m_itemSanitaryAccessArea.TabIndex = 2;
			this.m_itemSanitaryAccessArea.Text = "Sanitary accessible area";
			this.m_itemSanitaryAccessArea.VisibleSettingsButton = false;
			this.m_itemSanitaryAccessArea.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// m_itemSanitary
			//
			this.m_itemSanitary.Checked = false;
			this.m_itemSanitary.Dock = DockStyle.Top;
			this.m_itemSanitary.Icon = null;
			this.m_itemSanitary.Location = new System.Drawing.Point(2, 10);
			this.m_itemSanitary.Name = "m_itemSanitary";
			this.m_itemSanitary.Size = new System.Drawing.Size(196, 40);
			this.m_itemSanitary.TabIndex = 3;
			this.m_itemSanitary.Text = "Sanitary";
			this.m_itemSanitary.VisibleSettingsButton = false;
			this.m_itemSanitary.CheckedChanged += new EventHandler(this.OnItem_CheckedChanged);
			//
			// DrawingLayers3DControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_groupBoxTileLayers);
			this.Controls.Add(this.m_groupBoxSanitaryLayers);
			this.Name = "DrawingLayers3DControl";
			this.Size = new System.Drawing.Size(200, 440);
			this.m_groupBoxTileLayers.ResumeLayout(false);
			this.m_groupBoxSanitaryLayers.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
