using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.MiroTo.BasketBrowser;
using BrightIdeasSoftware;
using System.Globalization;

namespace SanitaryBrowser
{
	public class GeoVariationListViewControl : UserControl
	{
		/// <summary>
		/// This 150 by 150 list serves as the large icon list, despite its name.
		/// </summary>
		private ImageList m_smallImageList = new ImageList() { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(150, 150)), ColorDepth = ColorDepth.Depth32Bit };
		public EventHandler<Geometrie> GeometrySelected;

		private DrametroDependentObjectsListControl m_objectDependencesView;

		private bool SupportDependendObjects { get; set; } = true;

		private bool init = false;

		private IContainer components;
		private Panel m_panelTop;
		private AdvancedButton m_ButtonDependedObjects;
		private AdvancedButton m_buttonDelete;
		private AdvancedButton m_buttonEdit;
		private AdvancedButton m_buttonCerate;
		private AdvancedComboBox m_comboBoxViewMode;
		private Label m_labelViewMode;
		private SearchObjectTextBoxControl m_textBoxQuickSearch;
		private Label m_labelQuickSearch;
		private TreeListView m_treeListView;
		private Splitter m_splitterRight;
		private Panel m_panelRight;

		public GeoVariationListViewControl()
		{
			InitializeComponent();
			m_textBoxQuickSearch.TextChanged += OnQuickSearchChanged;
			m_comboBoxViewMode.SelectedIndexChanged += OnViewIndexChanged;
			m_ButtonDependedObjects.Click += ItemDependenciesClicked;
		}

		private DrametroDatabase CurrDatabase { get; set; }

		/// <summary>
		/// Property um die Quick Suche kurzfristig zu sperren.
		/// </summary>
		public bool DissableQuickSearch { get; private set; }

		private void InitImageList()
		{
			ImageList imgList = new ImageList() { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(28, 28)), ColorDepth = ColorDepth.Depth32Bit };
			try
			{
				imgList.Images.Add(Get.SkinManager.GetImageById(@"LanlaNo\plsNode.png"));
				imgList.Images.Add(Get.SkinManager.GetImageById(@"LanlaNo\wgsNode.png"));
				imgList.Images.Add((Image)Get.SkinManager.GetIconById(@"Main\AnimationNext.ico", 22).ToBitmap());
				imgList.Images.Add((Image)Get.SkinManager.GetIconById(@"Menu\ClusterRendering.ico", 22).ToBitmap());
				Bitmap bitmap = ImageUtil.AddPaddingToImage((Image)Get.SkinManager.GetIconById(@"Modifiers\Modify.ico", 22).ToBitmap(), 4);
				imgList.Images.Add(bitmap);
			}
			catch { }
			m_treeListView.SmallImageList = imgList;
			m_treeListView.LargeImageList = m_smallImageList;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				// Skipping in the designer avoids skin manager lookups that need the running
				// application.
				if (!DesignMode)
				{
					LoadControl();
				}
			}
			catch { }
		}

		public void LoadControl()
		{
			// LoadControl can be called both directly and from OnLoad; the flag makes the second
			// call a no-op so the dependency view is not added twice.
			if (init)
			{
				return;
			}
			InitImageList();
			InsertIcons();
			if (SupportDependendObjects)
			{
				m_objectDependencesView = new DrametroDependentObjectsListControl();
				m_panelRight.Controls.Add(m_objectDependencesView);
				m_objectDependencesView.Dock = DockStyle.Fill;
			}
			init = true;
		}

		private void InsertIcons()
		{
			m_buttonCerate.Icon = Get.SkinManager.GetIconById(@"Main\AddTemplate.ico", 32);
			m_buttonDelete.Icon = Get.SkinManager.GetIconById(@"Main\Delete.ico", 32);
			m_buttonEdit.Icon = Get.SkinManager.GetIconById(@"Main\EditFile_24.ico", 32);
			m_ButtonDependedObjects.Icon = Get.SkinManager.GetIconById(@"RoomEditor\Objects_Library.ico", 24);
		}

		///<summary>
		///Initialisiert ein BrightIdeas-TreeListView, um Varianten für ein bestimmtes CommonObjekt darzustellen.
		///</summary>
		private void InitTreeListView()
		{
			// Every row is expected to be a VariationNode; another model type would throw here,
			// unlike the null-tolerant aspect getters.
			m_treeListView.CanExpandGetter = _ => (_ as VariationNode).Children.Count > 0;
			m_treeListView.ChildrenGetter = _ => (_ as VariationNode).Children;

			// Spalte Description hinzufügen.
			OLVColumn c1 = new OLVColumn("Description", "Description")
			{ // Gibt die Aspekte zurück (hier, Rückgabe des Textes für die Beschreibung des Objektes).
				AspectGetter = _ => (_ as VariationNode)?.Description,
				Width = DpiCompensateHelper.CompensateDpi(370),
				CellPadding = new Rectangle(5, 5, 5, 5)
			};

			OLVColumn c2 = new OLVColumn("ID", "Variation_ID")
			{
				AspectGetter = _ => (_ as VariationNode)?.VariationId,
				Width = DpiCompensateHelper.CompensateDpi(86)
			};
			c1.ImageGetter = delegate (object x)
			{
				VariationNode geoVariation = x as VariationNode;
				// The returned numbers are indices into the small image list built in
				// InitImageList: 2 is the animation icon, 4 the padded modify icon, 0 the first
				// node image.
				if (geoVariation?.GeoVariation.Type == "INT")
				{
					return 2;
				}
				else if ((geoVariation?.GeoVariation.Type == "BR" ||
					geoVariation?.GeoVariation.Type == "HO" ||
					geoVariation?.GeoVariation.Type == "DP"))
				{
					return 4;
				}
				return 0;
			};

			// Spalte Type hinzufügen.
			OLVColumn c3 = new OLVColumn("VarType", "VarType")
			{// Gibt die Aspekte zurück (hier, Rückgabe des Typs der Variante).
				AspectGetter = _ => (_ as VariationNode)?.Type,
				Width = DpiCompensateHelper.CompensateDpi(100)
			};

			OLVColumn c4 = new OLVColumn("TransformationType", "Transformation")
			{
				Width = DpiCompensateHelper.CompensateDpi(260),
				AspectGetter = _ => (_ as VariationNode)?.TransformationType
			};

			OLVColumn c5 = new OLVColumn("VarVersion", "VarVersion")
			{// Gibt die Aspekte zurück (hier, Rückgabe der Version).
				Width = DpiCompensateHelper.CompensateDpi(100),
				AspectGetter = _ => (_ as VariationNode)?.Version
			};

			OLVColumn c6 = new OLVColumn("VarAuswahl", "VarAuswahl")
			{// Gibt die Aspekte zurück (hier, Auswahl des Objektes).
				Width = DpiCompensateHelper.CompensateDpi(100),
				AspectGetter = _ => (_ as VariationNode)?.VarSelection
			};

			// Spalte aus ColumnHeader Array löschen.
			m_treeListView.Columns.Clear();
			// TreeListView bekommt eine neue Spalte zugeordnet.
			m_treeListView.Columns.Add(c2);
			m_treeListView.Columns.Add(c1);
			m_treeListView.Columns.Add(c3);
			m_treeListView.Columns.Add(c4);
			m_treeListView.Columns.Add(c5);
			m_treeListView.Columns.Add(c6);
		}

		public void SetDatabase(ISanitaryDatabase db)
		{
			// Clearing runs before the new database is stored, with the quick search suppressed,
			// so the empty text does not trigger a refresh against the previous database.
			ClearQuickSearch();
			DrametroDatabase drametroCtrl = db as DrametroDatabase;
			CurrDatabase = drametroCtrl;

			if (drametroCtrl == null)
			{
				m_treeListView.Clear();
				return;
			}

			CurrDatabase.DrametroDb.LoadDatabase();
			InitTreeListView();

			List<GeoVariation> variations = CurrDatabase.DrametroDb.GeoVariations.Values.ToList();

			PopulateVariations(variations);
		}

		private void OnVariationChanged()
		{
			if (CurrDatabase == null)
				return;

			List<GeoVariation> variations = CurrDatabase.DrametroDb.GeoVariations.Values.ToList();
			PopulateVariations(variations);
		}

		public void PopulateVariations(List<GeoVariation> variations)
		{
			// Liste aller möglichen CommonObjekt-Varianten.
			List<VariationNode> modelList = new List<VariationNode>();

			// Für das ausgewählte Objekt werden die möglichen Varianten abgefragt und ein CommonObject-Variations-Objekt erstellt.
			foreach (GeoVariation var in variations)
			{
				// The filter text is lower-cased with the invariant culture, but the fields below
				// use the current culture, so under some cultures a match can depend on the
				// letters involved.
				string text = m_textBoxQuickSearch.Text.ToLower(CultureInfo.InvariantCulture).Trim();
				// Schnellsuche Filter TextBox. 
				if (!string.IsNullOrEmpty(text))
				{
					bool desc = var.Description != null && var.Description.ToLower().Contains(text);
					bool version = var.VarVersion != null && var.VarVersion.ToLower().Contains(text);
					bool auswahl = var.VarAuswahl != null && var.VarAuswahl.ToLower().Contains(text);
					// Variation_ID is compared as its plain string form, so searching "12" also
					// matches IDs 112 or 1203.
					bool id = var.Variation_ID.ToString().Contains(text);
					bool type = var.Type.ToString().ToLower().Contains(text);

					// A variation is kept when any one of the five fields contains the text; null
					// Description, VarVersion or VarAuswahl count as no match rather than
					// throwing.
					if (!desc && !version && !auswahl && !id && !type)
						continue;
				}

				VariationNode data = new VariationNode(var);
				modelList.Add(data);
			}

			// Assigning Roots replaces the whole model list, so every search rebuilds all nodes
			// from the database values.
			m_treeListView.Roots = modelList;
		}

		private void OnViewIndexChanged(object sender, EventArgs e)
		{
			ApplyViewMode(m_treeListView, (ComboBox)sender);
			// Reassigning HotItemStyle to itself makes the list reapply the hot item decoration
			// after the view change.
			if (m_treeListView.UseTranslucentHotItem)
				m_treeListView.HotItemStyle = m_treeListView.HotItemStyle;
			m_treeListView.UseTranslucentSelection = m_treeListView.UseTranslucentHotItem;
			m_treeListView.Invalidate();
		}

		public void ApplyViewMode(ObjectListView olv, ComboBox combo)
		{
			// Index 3 is the tile view; the combo box only offers two entries, so with the shown
			// items this branch and the switch only reach Details or LargeIcon.
			if (combo.SelectedIndex == 3)
			{
				if (olv.CheckBoxes)
				{
					PritezaMessageBox.Show("Microsoft says that Tile view can't have checkboxes, so CheckBoxes have been turned off on this list.");
					olv.CheckBoxes = false;
				}
			}
			switch (combo.SelectedIndex)
			{
				case 0:
					olv.View = System.Windows.Forms.View.Details;
					break;

				case 1:
					olv.View = System.Windows.Forms.View.LargeIcon;
					break;
			}
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			// Rows built by PopulateVariations are VariationNode instances; the event fires only
			// when the selected object is a GeometryNode.
			GeometryNode mod = m_treeListView.SelectedObject as GeometryNode;
			if (mod != null)
			{
				GeometrySelected?.Invoke(this, mod.Geometrie);
			}

			if (m_ButtonDependedObjects.Checked)
			{
				// With the dependency panel open the side view is refreshed even when nothing
				// matched, passing a null geometry.
				m_objectDependencesView?.ShowGeometry(CurrDatabase.DrametroDb, mod?.Geometrie);
				m_treeListView.Focus();
			}
		}

		private void OnRegisterObjectFromGlobal(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
#if OTHER_VERSION // the preview builder of another version (geometry references, rendered previews) is not in the commit
				foreach (var item in CurrDatabase.DrametroDb.MapGeometry)
				{
					PreviewBuilder.UpdateGeometrieReference(item.Value, CurrDatabase.DrametroDb);
				}
#endif
			}
		}

		private void ItemDependenciesClicked(object sender, EventArgs e)
		{
			// AutoCheck is off on this button, so the checked state is toggled by hand and the
			// panel and splitter follow it.
			m_ButtonDependedObjects.Checked = !m_ButtonDependedObjects.Checked;
			m_panelRight.Visible = m_ButtonDependedObjects.Checked;
			m_splitterRight.Visible = m_ButtonDependedObjects.Checked;
		}

		private void OnQuickSearchChanged(object sender, EventArgs e)
		{
			if (DissableQuickSearch)
				return;

			using (new WaitCursor())
			{
				ChangeQuickSearch();
				// Focus goes back to the search box after rebuilding, so typing continues while
				// the list refreshes.
				m_textBoxQuickSearch.Focus();
			}
		}

		private void ChangeQuickSearch()
		{
			OnVariationChanged();
		}

		private void ClearQuickSearch()
		{
			try
			{
				// The flag stays set only for the duration of the Text assignment; the finally
				// resets it even if a TextChanged handler throws.
				DissableQuickSearch = true;
				m_textBoxQuickSearch.Text = "";
			}
			finally
			{
				DissableQuickSearch = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_panelTop = new Panel();
			this.m_ButtonDependedObjects = new AdvancedButton();
			this.m_buttonDelete = new AdvancedButton();
			this.m_buttonEdit = new AdvancedButton();
			this.m_buttonCerate = new AdvancedButton();
			this.m_comboBoxViewMode = new AdvancedComboBox();
			this.m_labelViewMode = new Label();
			this.m_textBoxQuickSearch = new SearchObjectTextBoxControl();
			this.m_labelQuickSearch = new Label();
			this.m_treeListView = new TreeListView();
			this.m_splitterRight = new Splitter();
			this.m_panelRight = new Panel();
			this.m_panelTop.SuspendLayout();
			((ISupportInitialize)(this.m_treeListView)).BeginInit();
			this.SuspendLayout();
			// 
			// m_panelTop
			// 
			this.m_panelTop.Controls.Add(this.m_ButtonDependedObjects);
			this.m_panelTop.Controls.Add(this.m_buttonDelete);
			this.m_panelTop.Controls.Add(this.m_buttonEdit);
			this.m_panelTop.Controls.Add(this.m_buttonCerate);
			this.m_panelTop.Controls.Add(this.m_comboBoxViewMode);
			this.m_panelTop.Controls.Add(this.m_labelViewMode);
			this.m_panelTop.Controls.Add(this.m_textBoxQuickSearch);
			this.m_panelTop.Controls.Add(this.m_labelQuickSearch);
			this.m_panelTop.Dock = DockStyle.Top;
			this.m_panelTop.Location = new Point(0, 0);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new Size(2072, 108);
			this.m_panelTop.TabIndex = 3;
			// 
			// m_ButtonDependedObjects
			// 
			this.m_ButtonDependedObjects.ActiveTextColor = false;
			this.m_ButtonDependedObjects.AdvancedMode = false;
			this.m_ButtonDependedObjects.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_ButtonDependedObjects.AutoCheck = false;
			this.m_ButtonDependedObjects.AutoScaleIcon = false;
			this.m_ButtonDependedObjects.BackColor = Color.Transparent;
			this.m_ButtonDependedObjects.BackColorGradient = Color.White;
			this.m_ButtonDependedObjects.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_ButtonDependedObjects.BorderStyleLeft = BorderStyles.None;
			this.m_ButtonDependedObjects.BorderStyleRight = BorderStyles.None;
			this.m_ButtonDependedObjects.BottomColorGradient = Color.Empty;
			this.m_ButtonDependedObjects.Checked = false;
			this.m_ButtonDependedObjects.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_ButtonDependedObjects.Description = "";
			this.m_ButtonDependedObjects.DialogResult = DialogResult.No;
			this.m_ButtonDependedObjects.DisabledIcon = null;
			this.m_ButtonDependedObjects.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_ButtonDependedObjects.Icon = null;
			this.m_ButtonDependedObjects.IconID = null;
			this.m_ButtonDependedObjects.IconMouseDown = null;
			this.m_ButtonDependedObjects.IconMouseOver = null;
			this.m_ButtonDependedObjects.Id = null;
			this.m_ButtonDependedObjects.IgnoreSkin = false;
			this.m_ButtonDependedObjects.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_ButtonDependedObjects.Location = new Point(1848, 16);
			this.m_ButtonDependedObjects.Margin = new Padding(6);
			this.m_ButtonDependedObjects.Name = "m_ButtonDependedObjects";
			this.m_ButtonDependedObjects.OneLine = false;
			this.m_ButtonDependedObjects.Orientation = Orientation.Horizontal;
			this.m_ButtonDependedObjects.ShowDialogIndicator = false;
			this.m_ButtonDependedObjects.ShowMenuIndicator = false;
			this.m_ButtonDependedObjects.ShowSettingsIndicator = false;
			this.m_ButtonDependedObjects.Size = new Size(208, 83);
			this.m_ButtonDependedObjects.Style = ButtonStyles.Normal;
			this.m_ButtonDependedObjects.TabIndex = 59;
			this.m_ButtonDependedObjects.Text = "Dependent objects";
			this.m_ButtonDependedObjects.TextAlign = ContentAlignment.MiddleRight;
			this.m_ButtonDependedObjects.TextAntiAlias = false;
			this.m_ButtonDependedObjects.TextLineAlignment = StringAlignment.Center;
			this.m_ButtonDependedObjects.TextOffset = 0;
			this.m_ButtonDependedObjects.UseOverline = false;
			this.m_ButtonDependedObjects.UseRightLine = false;
			this.m_ButtonDependedObjects.UseVisualStyleBackColor = false;
			// 
			// m_buttonDelete
			// 
			this.m_buttonDelete.ActiveTextColor = false;
			this.m_buttonDelete.AdvancedMode = false;
			this.m_buttonDelete.AutoCheck = false;
			this.m_buttonDelete.AutoScaleIcon = false;
			this.m_buttonDelete.BackColor = Color.Transparent;
			this.m_buttonDelete.BackColorGradient = Color.White;
			this.m_buttonDelete.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonDelete.BorderStyleLeft = BorderStyles.None;
			this.m_buttonDelete.BorderStyleRight = BorderStyles.None;
			this.m_buttonDelete.BottomColorGradient = Color.Empty;
			this.m_buttonDelete.Checked = false;
			this.m_buttonDelete.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonDelete.Description = "";
			this.m_buttonDelete.DialogResult = DialogResult.No;
			this.m_buttonDelete.DisabledIcon = null;
			this.m_buttonDelete.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonDelete.Icon = null;
			this.m_buttonDelete.IconID = null;
			this.m_buttonDelete.IconMouseDown = null;
			this.m_buttonDelete.IconMouseOver = null;
			this.m_buttonDelete.Id = null;
			this.m_buttonDelete.IgnoreSkin = false;
			this.m_buttonDelete.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonDelete.Location = new Point(998, 16);
			this.m_buttonDelete.Margin = new Padding(6);
			this.m_buttonDelete.Name = "m_buttonDelete";
			this.m_buttonDelete.OneLine = false;
			this.m_buttonDelete.Orientation = Orientation.Horizontal;
			this.m_buttonDelete.ShowDialogIndicator = false;
			this.m_buttonDelete.ShowMenuIndicator = false;
			this.m_buttonDelete.ShowSettingsIndicator = false;
			this.m_buttonDelete.Size = new Size(182, 76);
			this.m_buttonDelete.Style = ButtonStyles.Normal;
			this.m_buttonDelete.TabIndex = 58;
			this.m_buttonDelete.Text = "Delete";
			this.m_buttonDelete.TextAlign = ContentAlignment.MiddleRight;
			this.m_buttonDelete.TextAntiAlias = false;
			this.m_buttonDelete.TextLineAlignment = StringAlignment.Center;
			this.m_buttonDelete.TextOffset = 0;
			this.m_buttonDelete.UseOverline = false;
			this.m_buttonDelete.UseRightLine = false;
			this.m_buttonDelete.UseVisualStyleBackColor = false;
			this.m_buttonDelete.Visible = false;
			// 
			// m_buttonEdit
			// 
			this.m_buttonEdit.ActiveTextColor = false;
			this.m_buttonEdit.AdvancedMode = false;
			this.m_buttonEdit.AutoCheck = false;
			this.m_buttonEdit.AutoScaleIcon = false;
			this.m_buttonEdit.BackColor = Color.Transparent;
			this.m_buttonEdit.BackColorGradient = Color.White;
			this.m_buttonEdit.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonEdit.BorderStyleLeft = BorderStyles.None;
			this.m_buttonEdit.BorderStyleRight = BorderStyles.None;
			this.m_buttonEdit.BottomColorGradient = Color.Empty;
			this.m_buttonEdit.Checked = false;
			this.m_buttonEdit.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonEdit.Description = "";
			this.m_buttonEdit.DialogResult = DialogResult.No;
			this.m_buttonEdit.DisabledIcon = null;
			this.m_buttonEdit.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonEdit.Icon = null;
			this.m_buttonEdit.IconID = null;
			this.m_buttonEdit.IconMouseDown = null;
			this.m_buttonEdit.IconMouseOver = null;
			this.m_buttonEdit.Id = null;
			this.m_buttonEdit.IgnoreSkin = false;
			this.m_buttonEdit.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonEdit.Location = new Point(806, 16);
			this.m_buttonEdit.Margin = new Padding(6);
			this.m_buttonEdit.Name = "m_buttonEdit";
			this.m_buttonEdit.OneLine = false;
			this.m_buttonEdit.Orientation = Orientation.Horizontal;
			this.m_buttonEdit.ShowDialogIndicator = false;
			this.m_buttonEdit.ShowMenuIndicator = false;
			this.m_buttonEdit.ShowSettingsIndicator = false;
			this.m_buttonEdit.Size = new Size(182, 76);
			this.m_buttonEdit.Style = ButtonStyles.Normal;
			this.m_buttonEdit.TabIndex = 57;
			this.m_buttonEdit.Text = "Edit";
			this.m_buttonEdit.TextAlign = ContentAlignment.MiddleRight;
			this.m_buttonEdit.TextAntiAlias = false;
			this.m_buttonEdit.TextLineAlignment = StringAlignment.Center;
			this.m_buttonEdit.TextOffset = 0;
			this.m_buttonEdit.UseOverline = false;
			this.m_buttonEdit.UseRightLine = false;
			this.m_buttonEdit.UseVisualStyleBackColor = false;
			this.m_buttonEdit.Visible = false;
			// 
			// m_buttonCerate
			// 
			this.m_buttonCerate.ActiveTextColor = false;
			this.m_buttonCerate.AdvancedMode = false;
			this.m_buttonCerate.AutoCheck = false;
			this.m_buttonCerate.AutoScaleIcon = false;
			this.m_buttonCerate.BackColor = Color.Transparent;
			this.m_buttonCerate.BackColorGradient = Color.White;
			this.m_buttonCerate.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonCerate.BorderStyleLeft = BorderStyles.None;
			this.m_buttonCerate.BorderStyleRight = BorderStyles.None;
			this.m_buttonCerate.BottomColorGradient = Color.Empty;
			this.m_buttonCerate.Checked = false;
			this.m_buttonCerate.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonCerate.Description = "";
			this.m_buttonCerate.DialogResult = DialogResult.No;
			this.m_buttonCerate.DisabledIcon = null;
			this.m_buttonCerate.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonCerate.Icon = null;
			this.m_buttonCerate.IconID = null;
			this.m_buttonCerate.IconMouseDown = null;
			this.m_buttonCerate.IconMouseOver = null;
			this.m_buttonCerate.Id = null;
			this.m_buttonCerate.IgnoreSkin = false;
			this.m_buttonCerate.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonCerate.Location = new Point(610, 16);
			this.m_buttonCerate.Margin = new Padding(6);
			this.m_buttonCerate.Name = "m_buttonCerate";
			this.m_buttonCerate.OneLine = false;
			this.m_buttonCerate.Orientation = Orientation.Horizontal;
			this.m_buttonCerate.ShowDialogIndicator = false;
			this.m_buttonCerate.ShowMenuIndicator = false;
			this.m_buttonCerate.ShowSettingsIndicator = false;
			this.m_buttonCerate.Size = new Size(182, 76);
			this.m_buttonCerate.Style = ButtonStyles.Normal;
			this.m_buttonCerate.TabIndex = 56;
			this.m_buttonCerate.Text = "Add ";
			this.m_buttonCerate.TextAlign = ContentAlignment.MiddleRight;
			this.m_buttonCerate.TextAntiAlias = false;
			this.m_buttonCerate.TextLineAlignment = StringAlignment.Center;
			this.m_buttonCerate.TextOffset = 0;
			this.m_buttonCerate.UseOverline = false;
			this.m_buttonCerate.UseRightLine = false;
			this.m_buttonCerate.UseVisualStyleBackColor = false;
			this.m_buttonCerate.Visible = false;
			// 
			// m_comboBoxViewMode
			// 
			this.m_comboBoxViewMode.BackColor = Color.FromArgb(215, 215, 215);
			this.m_comboBoxViewMode.DrawMode = DrawMode.OwnerDrawVariable;
			this.m_comboBoxViewMode.DrawText = true;
			this.m_comboBoxViewMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxViewMode.FlatStyle = FlatStyle.Flat;
			this.m_comboBoxViewMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxViewMode.FormattingEnabled = true;
			this.m_comboBoxViewMode.ItemImageShift = 0;
			this.m_comboBoxViewMode.Items.AddRange(new object[] {
			"Details",
			"Large Icon"});
			this.m_comboBoxViewMode.ItemTextShift = 0F;
			this.m_comboBoxViewMode.Location = new Point(341, 53);
			this.m_comboBoxViewMode.Margin = new Padding(4);
			this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
			this.m_comboBoxViewMode.Size = new Size(219, 33);
			this.m_comboBoxViewMode.TabIndex = 54;
			// 
			// m_labelViewMode
			// 
			this.m_labelViewMode.Location = new Point(341, 9);
			this.m_labelViewMode.Margin = new Padding(4, 0, 4, 0);
			this.m_labelViewMode.Name = "m_labelViewMode";
			this.m_labelViewMode.Size = new Size(206, 34);
			this.m_labelViewMode.TabIndex = 53;
			this.m_labelViewMode.Text = "View :";
			this.m_labelViewMode.TextAlign = ContentAlignment.BottomLeft;
			// 
			// m_textBoxQuickSearch
			// 
			this.m_textBoxQuickSearch.BackColor = Color.FromArgb(215, 215, 215);
			this.m_textBoxQuickSearch.BackgroundImageLayout = ImageLayout.None;
			this.m_textBoxQuickSearch.Location = new Point(23, 53);
			this.m_textBoxQuickSearch.Margin = new Padding(12);
			this.m_textBoxQuickSearch.MinimumSize = new Size(200, 38);
			this.m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
			this.m_textBoxQuickSearch.Size = new Size(263, 38);
			this.m_textBoxQuickSearch.TabIndex = 49;
			// 
			// m_labelQuickSearch
			// 
			this.m_labelQuickSearch.Location = new Point(25, 17);
			this.m_labelQuickSearch.Margin = new Padding(6, 0, 6, 0);
			this.m_labelQuickSearch.Name = "m_labelQuickSearch";
			this.m_labelQuickSearch.Size = new Size(261, 31);
			this.m_labelQuickSearch.TabIndex = 50;
			this.m_labelQuickSearch.Text = "Search:";
			this.m_labelQuickSearch.TextAlign = ContentAlignment.BottomLeft;
			// 
			// m_treeListView
			// 
			this.m_treeListView.Dock = DockStyle.Fill;
			this.m_treeListView.Font = new Font("Microsoft Sans Serif", 10.125F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_treeListView.FullRowSelect = true;
			this.m_treeListView.HideSelection = false;
			this.m_treeListView.Location = new Point(0, 108);
			this.m_treeListView.Name = "m_treeListView";
			this.m_treeListView.ShowGroups = false;
			this.m_treeListView.Size = new Size(1508, 1021);
			this.m_treeListView.TabIndex = 6;
			this.m_treeListView.UseCompatibleStateImageBehavior = false;
			this.m_treeListView.UseHotItem = true;
			this.m_treeListView.View = System.Windows.Forms.View.Details;
			this.m_treeListView.VirtualMode = true;
			// 
			// m_splitterRight
			// 
			this.m_splitterRight.Dock = DockStyle.Right;
			this.m_splitterRight.Location = new Point(1508, 108);
			this.m_splitterRight.Name = "m_splitterRight";
			this.m_splitterRight.Size = new Size(4, 1021);
			this.m_splitterRight.TabIndex = 8;
			this.m_splitterRight.TabStop = false;
			this.m_splitterRight.Visible = false;
			// 
			// m_panelRight
			// 
			this.m_panelRight.Dock = DockStyle.Right;
			this.m_panelRight.Location = new Point(1512, 108);
			this.m_panelRight.Name = "m_panelRight";
			this.m_panelRight.Size = new Size(560, 1021);
			this.m_panelRight.TabIndex = 7;
			this.m_panelRight.Visible = false;
			// 
			// GeoVariationListViewControl
			// 
			this.AutoScaleDimensions = new SizeF(12F, 25F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_treeListView);
			this.Controls.Add(this.m_splitterRight);
			this.Controls.Add(this.m_panelRight);
			this.Controls.Add(this.m_panelTop);
			this.Name = "DrametroGeoVariationListViewControl";
			this.Size = new Size(2072, 1129);
			this.m_panelTop.ResumeLayout(false);
			((ISupportInitialize)(this.m_treeListView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
