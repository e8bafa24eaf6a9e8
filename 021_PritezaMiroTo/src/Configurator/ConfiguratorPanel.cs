/*
 * Shows the database objects of one DatabaseType in a DatabaseObjectListView, under a header
 * button that carries the group caption. The caller sets the type with FillByDbType, which picks a
 * brand. Init wires the list view once and applies item sizes, and Fill or UpdateObjectsView loads
 * the brand's objects. Dragging the header splitter raises WidthChanged and resizes the panel,
 * while any resize of the panel puts the splitter back at its right edge. List selection is
 * forwarded through SelectionChanged, and clicks on empty list space restore the previous
 * selection without raising that event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.MiroTo.BasketBrowser;

namespace Priteza.MiroTo.Configurator
{
	public class ConfiguratorPanel : UserControl
	{
		public delegate void SelectionChangedHandler(IDatabaseObject item, DatabaseTypes databaseType);

		public delegate void WidthChangedHandler(int width, DatabaseTypes databaseType);

		/// <summary>
		/// True only while RecalculatePanels moves the splitter, so that Splitter_Moved ignores the
		/// move instead of treating it as a user drag.
		/// </summary>
		private bool m_complexResize = false;

		/// <summary>
		/// When false, the splitter is pushed to the full width and drags do not resize the panel.
		/// </summary>
		private bool m_needUseSplitter = true;

		/// <summary>
		/// Cleared by UpdateSelection around a reselect so that SelectionChanged is not raised for
		/// it.
		/// </summary>
		private bool m_needSelectionChangedRise = true;

		/// <summary>
		/// Last non-null list selection; restored after a mouse up on empty list space.
		/// </summary>
		private IDatabaseObject m_selectedItem;

		/// <summary>
		/// Brand whose objects are loaded; while null, Fill does nothing.
		/// </summary>
		private IDatabaseBrand m_brand;

		private string m_groupCaption;

		private IContainer components;

		private AdvancedPanel m_topPanel;

		private AdvancedPanel m_buttonsPanel;

		private AdvancedPanel m_mainPanel;

		private DatabaseObjectListView m_databaseObjectListView;

		private AdvancedPanel m_fakeScrollbarPanel;

		private SplitContainer m_splitContainer;

		private AdvancedButton m_topButton;

		private const int GWL_STYLE = -16;

		private const int WS_VSCROLL = 2097152;

		private const int WS_HSCROLL = 1048576;

		/// <summary>
		/// Called with the style index, this returns the window's style bits.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		public bool IsInitialized
		{
			get;
			private set;
		}

		public event SelectionChangedHandler SelectionChanged;

		public event WidthChangedHandler WidthChanged;

		public DatabaseTypes DatabaseType
		{
			get;
			private set;
		}

		public ConfiguratorPanel()
		{
			InitializeComponent();
			// The fake scrollbar panel takes the width of the system vertical scroll bar.
			m_fakeScrollbarPanel.Width = SystemInformation.VerticalScrollBarWidth;
			SizeChanged += OnPanelSizeChanged;
		}

		private void OnPanelSizeChanged(object sender, EventArgs e)
		{
			RecalculatePanels();
		}

		internal void SetNeedUseSplitter(bool state)
		{
			m_needUseSplitter = state;
			RecalculatePanels();
		}

		/// <summary>
		/// Keeps the splitter at the panel's right edge, leaving a DPI-compensated 2-pixel grip
		/// when the splitter is in use. For example, a width of 200 with a compensated value of 2
		/// gives a distance of 198.
		/// </summary>
		private void RecalculatePanels()
		{
			m_complexResize = true;
			if (m_needUseSplitter)
			{
				m_splitContainer.SplitterDistance = base.Width - DpiCompensateHelper.CompensateDpi(2);
			}
			else
			{
				m_splitContainer.SplitterDistance = base.Width;
			}
			m_complexResize = false;
		}

		/// <summary>
		/// Reverses RecalculatePanels: the new width is the splitter distance plus the same
		/// compensated margin. Listeners get the width before it is applied. Setting base.Width
		/// raises SizeChanged, and that runs RecalculatePanels under m_complexResize, so this
		/// handler does not loop.
		/// </summary>
		private void Splitter_Moved(object sender, SplitterEventArgs e)
		{
			if (!m_complexResize && m_needUseSplitter)
			{
				Cursor.Current = Cursors.Default;
				this.WidthChanged?.Invoke(m_splitContainer.SplitterDistance + DpiCompensateHelper.CompensateDpi(2), DatabaseType);
				base.Width = m_splitContainer.SplitterDistance + DpiCompensateHelper.CompensateDpi(2);
			}
		}

		/// <summary>
		/// Within five compensated pixels of the right edge the normal cursor is shown; elsewhere
		/// the split cursor is shown.
		/// </summary>
		private void Splitter_Moving(object sender, SplitterCancelEventArgs e)
		{
			if (e.MouseCursorX > m_splitContainer.Width - DpiCompensateHelper.CompensateDpi(5))
			{
				Cursor.Current = Cursors.Default;
			}
			else if (Cursor.Current != Cursors.VSplit)
			{
				Cursor.Current = Cursors.VSplit;
			}
		}

		public void InitSkinResources()
		{
			m_splitContainer.BackColor = ColorSchema.PanelBackgroundColor;
			m_buttonsPanel.BackColor = ColorSchema.PanelBackgroundColor;
			Framework.Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
		}

		private void m_topButton_MouseEnter(object sender, EventArgs e)
		{
			// While the pointer is over the top button, the split container takes the header
			// separator color; it reverts on leave.
			m_splitContainer.BackColor = ColorSchema.HeaderSeparatorColor;
		}

		private void m_topButton_MouseLeave(object sender, EventArgs e)
		{
			m_splitContainer.BackColor = ColorSchema.PanelBackgroundColor;
		}

		/// <summary>
		/// Reads the style with index -16 (GWL_STYLE) and tests bit 0x200000, the WS_VSCROLL flag.
		/// </summary>
		public static bool IsVerticalScrollBarVisible(IntPtr Handle)
		{
			int Style = GetWindowLong(Handle, -16);
			return (Style & 0x200000) != 0;
		}

		/// <summary>
		/// Handles both client-area and non-client-area leave. The fake panel appears only when the
		/// list shows a vertical scroll bar and the cursor is outside the list's client rectangle.
		/// </summary>
		private void m_databaseObjectListView_ListViewMouseLeave(object sender, EventArgs e)
		{
			if (!IsVerticalScrollBarVisible((sender as ListViewEx).Handle))
			{
				return;
			}
			if (HasMouse())
			{
				return;
			}
			m_fakeScrollbarPanel.Visible = true;
		}

		private void m_databaseObjectListView_ListViewEmptySpaceMouseUp(object sender, EventArgs e)
		{
			UpdateSelection();
		}

		/// <summary>
		/// Reselects the remembered item with SelectionChanged suppressed; does nothing if no item
		/// has been remembered.
		/// </summary>
		private void UpdateSelection()
		{
			if (m_selectedItem != null)
			{
				m_needSelectionChangedRise = false;
				m_databaseObjectListView.SelectDatabaseObject(m_selectedItem);
				m_needSelectionChangedRise = true;
			}
		}

		/// <summary>
		/// Records the selection at mouse down so that the following mouse up can restore it
		/// through UpdateSelection.
		/// </summary>
		private void m_databaseObjectListView_ListViewEmptySpaceMouseDown(object sender, EventArgs e)
		{
			m_selectedItem = m_databaseObjectListView.SelectedItem;
		}

		private bool HasMouse()
		{
			return m_databaseObjectListView.ClientRectangle.Contains(m_databaseObjectListView.PointToClient(Cursor.Position));
		}

		private void m_databaseObjectListView_ListViewMouseEnter(object sender, EventArgs e)
		{
			m_fakeScrollbarPanel.Visible = false;
		}

		/// <summary>
		/// The size step runs when auto width is off or when updateItemSize is set. The stored size
		/// for the type comes first, with the basket browser settings as fallback; an empty size
		/// changes nothing. The cast to ConfiguratorColumns maps by numeric value. Setup guarded by
		/// IsInitialized runs once, so the handlers are never subscribed twice. The brand is
		/// created here only if FillByDbType has not set one already.
		/// </summary>
		internal void Init(bool updateItemSize = false)
		{
			if (!ModuleProperties.Instance.ConfiguratorAutoWidth || updateItemSize)
			{
				Size itemSize = ConfiguratorPropertyHelper.GetListItemSize((ConfiguratorColumns)DatabaseType);
				if (itemSize.IsEmpty)
				{
					Dictionary<DatabaseTypes, BasketBrowserSettings> mapDBSettings = SystemDialogController.Instance.BasketBrowserControl.MapDBSettings;
					if (mapDBSettings.ContainsKey(DatabaseType))
					{
						itemSize = mapDBSettings[DatabaseType].ListItemSize;
					}
				}
				if (!itemSize.IsEmpty)
				{
					if (!m_databaseObjectListView.MapDatabaseTypeToListViewSize.ContainsKey(DatabaseType))
					{
						m_databaseObjectListView.MapDatabaseTypeToListViewSize.Add(DatabaseType, itemSize);
					}
					m_databaseObjectListView.MapDatabaseTypeToListViewSize[DatabaseType] = itemSize;
				}
			}
			if (!IsInitialized)
			{
				IsInitialized = true;
				m_databaseObjectListView.SetPanelToolBarVisibility(false);
				m_databaseObjectListView.InitControl(false);
				m_databaseObjectListView.SideBrowserMode = false;
				m_databaseObjectListView.ReactOnMouseClick = false;
				m_databaseObjectListView.SelectedIndexChanged += m_databaseObjectListView_SelectedIndexChanged;
				m_databaseObjectListView.ListItemSizeChanged += OnDatabaseViewDpiChanged;
				if (m_brand == null)
				{
					m_brand = CreateActualBrand();
				}
			}
		}

		/// <summary>
		/// Sets context menu
		/// </summary>
		public void SetContextMenu(ContextMenuStrip contextMenu)
		{
			m_databaseObjectListView.SetContextMenu(contextMenu);
		}

		/// <summary>
		/// Creates actual dtabase brand depending on the current <see cref="DatabaseType"/>
		/// </summary>		
		private IDatabaseBrand CreateActualBrand()
		{
			if (DatabaseType == DatabaseTypes.Layout)
			{
				return new UltimateLayoutDatabaseBrand("sanitary_layout", "Default");
			}
			List<IDatabaseBrand> databaseBrands = CommonDatabaseManager.Instance.GetDatabaseBrands(DatabaseType);
			foreach (IDatabaseBrand brand in databaseBrands)
			{
				switch (DatabaseType)
				{
					case DatabaseTypes.Sanitary:
						if (brand.ID == "favoritesSanitarySet_id")
						{
							return brand;
						}
						break;
					case DatabaseTypes.Furniture:
						if (brand.ID == "favoritesArmatureSet_id")
						{
							return brand;
						}
						break;
					case DatabaseTypes.Accessory:
						if (brand.ID == "favoritesAccessorySet_id")
						{
							return brand;
						}
						break;
				}
			}
			if (databaseBrands != null && databaseBrands.Count > 0)
			{
				return databaseBrands[0];
			}
			return null;
		}

		/// <summary>
		/// Stores the list's current item size for this type, which is the value Init reads back
		/// later. It then reselects the remembered item.
		/// </summary>
		private void OnDatabaseViewDpiChanged(object sender, EventArgs e)
		{
			if (m_databaseObjectListView.MapDatabaseTypeToListViewSize.ContainsKey(DatabaseType))
			{
				ConfiguratorPropertyHelper.SetListItemSize((ConfiguratorColumns)DatabaseType, m_databaseObjectListView.MapDatabaseTypeToListViewSize[DatabaseType]);
			}
			UpdateSelection();
		}

		/// <summary>
		/// Always loads the private set; does nothing until a brand exists.
		/// </summary>
		public void Fill(bool forceUpdate = false, bool updateSize = false)
		{
			if (m_brand != null)
			{
				FillList(m_brand, true, forceUpdate, updateSize);
			}
		}

		/// <summary>
		/// Sets the database type of the panel objects
		/// </summary>		
		internal void FillByDbType(DatabaseTypes dbType)
		{
			DatabaseType = dbType;
			m_brand = CreateActualBrand();
		}

		/// <summary>
		/// A null selection does not overwrite m_selectedItem, but the event is still raised with
		/// null unless suppressed.
		/// </summary>
		private void m_databaseObjectListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_databaseObjectListView.SelectedItem != null)
			{
				m_selectedItem = m_databaseObjectListView.SelectedItem;
			}
			if (m_needSelectionChangedRise)
			{
				this.SelectionChanged?.Invoke(m_databaseObjectListView.SelectedItem, DatabaseType);
			}
		}

		internal void SetGroupCaption(string caption)
		{
			m_groupCaption = caption;
			m_topButton.Text = m_groupCaption;
		}

		/// <summary>
		/// Item size is refreshed when requested, and always when auto width is off.
		/// </summary>
		private void FillList(IDatabaseBrand brand, bool isPrivate = true, bool forceUpdate = false, bool updateSize = false)
		{
			m_databaseObjectListView.SuspendLayout();
			m_databaseObjectListView.Fill(brand, isPrivate, forceUpdate, updateSize || !ModuleProperties.Instance.ConfiguratorAutoWidth);
			m_databaseObjectListView.ResumeLayout();
		}

		/// <summary>
		/// Unlike Fill, creates the brand if it is missing and always forces a reload.
		/// </summary>
		public void UpdateObjectsView()
		{
			if (m_brand == null)
			{
				m_brand = CreateActualBrand();
			}
			if (m_brand != null)
			{
				FillList(m_brand, true, forceUpdate: true);
			}
		}

		internal bool TryUpdateSaniLayout()
		{
			return m_databaseObjectListView.RunSaniLayoutUpdate();
		}

		internal void SetRoomCopy(Room room)
		{
			m_databaseObjectListView.RoomCopy = room;
		}

		public IDatabaseObject GetSelectedItem()
		{
			return m_databaseObjectListView.SelectedItem;
		}

		internal void SetMenu(ContextMenuStrip menu)
		{
			m_topButton.ContextMenuStrip = menu;
		}

		/// <summary>
		/// Looks only at the first object. Returns false if the list is empty or that object is not
		/// a sanitary layout; otherwise assigns the layout and selects the object.
		/// </summary>
		internal bool ApplyLayoutParameters(LayoutParameters layoutParameters)
		{
			List<IDatabaseObject> databaseObjects = m_databaseObjectListView.GetDatabaseObjects();
			if (databaseObjects == null || databaseObjects.Count == 0)
			{
				return false;
			}
			if (!(databaseObjects[0] is SanitaryLayoutDatabaseObject sanitaryLayoutDatabaseObject))
			{
				return false;
			}
			sanitaryLayoutDatabaseObject.Layout = layoutParameters;
			m_databaseObjectListView.SelectDatabaseObject(databaseObjects[0]);
			return true;
		}

		/// <summary>
		/// Selects the first tile-optimization item whose Tag has an equal StartingPoint and
		/// CutCoeff. With no match, the selection stays as it was.
		/// </summary>
		internal void SelectOptimalizationListItem(ApertureCommands.TilingStartPoint optimizationParams)
		{
			List<IDatabaseObject> databaseObjects = m_databaseObjectListView.GetDatabaseObjects();
			foreach (IDatabaseObject item in databaseObjects)
			{
				if (!((item as TileOptimizationDatabaseObject)?.Tag is ApertureCommands.TilingStartPoint tileOptimizationDatabaseObject) || tileOptimizationDatabaseObject.StartingPoint != optimizationParams.StartingPoint || tileOptimizationDatabaseObject.CutCoeff != optimizationParams.CutCoeff)
				{
					continue;
				}
				m_databaseObjectListView.SelectDatabaseObject(item);
				break;
			}
		}

		internal void ApplyPlacementAfterUpdate()
		{
			m_databaseObjectListView.UpdateListViewItems();
		}

		/// <summary>
		/// Square thumbnails use the panel width minus the fake scrollbar width minus a compensated
		/// 20, with a floor of a compensated 20. For example, 200 − 17 − 20 gives 163. For a floor
		/// wider than tall, the height is scaled by the bounds ratio: 163 × 2/4 gives 81 after
		/// truncation.
		/// </summary>
		internal void AdjustThumbsSizeForMovementMode()
		{
			int scrollBarWidth = DpiCompensateHelper.CompensateDpi(20);
			int newItemSize = base.Width - m_fakeScrollbarPanel.Width - scrollBarWidth;
			if (newItemSize < DpiCompensateHelper.CompensateDpi(20))
			{
				newItemSize = DpiCompensateHelper.CompensateDpi(20);
			}
			Size thumbSize = new Size(newItemSize, newItemSize);
			if (DatabaseType == DatabaseTypes.Floor)
			{
				Rectangle2D bounds = Framework.Get.CurRoom.Floor.Surface.MainRegion.Area.GetBounds();
				if (bounds.Width > bounds.Height)
				{
					int height = (int)((double)newItemSize * (bounds.Height / bounds.Width));
					thumbSize = new Size(newItemSize, height);
				}
			}
			m_databaseObjectListView.SetListItemSize(thumbSize);
		}

		/// <summary>
		/// Sets size for thumbnails depending on current <see cref="DatabaseType"/>
		/// </summary>
		internal void ApplyThumbsSizeForCurrentDb()
		{
			Size listViewItemSize = ConfiguratorPropertyHelper.GetListItemSize((ConfiguratorColumns)DatabaseType);
			if (listViewItemSize.IsEmpty)
			{
				Dictionary<DatabaseTypes, BasketBrowserSettings> mapDBSettings = SystemDialogController.Instance.BasketBrowserControl.MapDBSettings;
				if (mapDBSettings.ContainsKey(DatabaseType))
				{
					listViewItemSize = mapDBSettings[DatabaseType].ListItemSize;
				}

			}
			if (!listViewItemSize.IsEmpty)
			{
				m_databaseObjectListView.SetListItemSize(listViewItemSize);
			}
		}

		internal void SelectProductInGallery(LayoutParameters layoutParameters)
		{
			List<IDatabaseObject> databaseObjects = m_databaseObjectListView.GetDatabaseObjects();
			foreach (IDatabaseObject item in databaseObjects)
			{
				// The cast to object makes this a reference comparison, so only the same
				// LayoutParameters instance matches.
				if (item is SanitaryLayoutDatabaseObject layoutObject && (object)layoutObject.Layout == layoutParameters)
				{
					m_databaseObjectListView.SelectDatabaseObject(item);
					break;
				}
			}
		}

		/// <summary>
		/// Appends the seconds rounded to two places; for example, 1.2345 s gives "Caption (1.23)".
		/// </summary>
		internal void ShowButtonInformation(TimeSpan calculationTime)
		{
			m_topButton.Text = m_groupCaption + " (" + Math.Round(calculationTime.TotalSeconds, 2) + ")";
		}

		internal void ResetButtonText()
		{
			m_topButton.Text = m_groupCaption;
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
		/// The top panel holds the split container, whose Panel1 holds the button panel and header
		/// button. The filling main panel holds the list and the fake scrollbar docked right.
		/// Panel2MinSize 0 lets the splitter reach the right edge. Init later overwrites the list's
		/// ReactOnMouseClick and SideBrowserMode.
		/// </summary>
		private void InitializeComponent()
		{
			m_topPanel = new AdvancedPanel();
			m_buttonsPanel = new AdvancedPanel();
			m_topButton = new AdvancedButton();
			m_mainPanel = new AdvancedPanel();
			m_databaseObjectListView = new DatabaseObjectListView();
			m_fakeScrollbarPanel = new AdvancedPanel();
			m_splitContainer = new SplitContainer();
			m_topPanel.SuspendLayout();
			m_buttonsPanel.SuspendLayout();
			m_mainPanel.SuspendLayout();
			((ISupportInitialize)m_splitContainer).BeginInit();
			m_splitContainer.Panel1.SuspendLayout();
			m_splitContainer.Panel2.SuspendLayout();
			m_splitContainer.SuspendLayout();
			SuspendLayout();
			// 
			// m_topPanel
			// 
			m_topPanel.Advanced3DBorder = false;
			m_topPanel.BackColorGradient = Color.White;
			m_topPanel.BottomBorder = false;
			m_topPanel.Controls.Add(m_splitContainer);
			m_topPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_topPanel.Dock = DockStyle.Top;
			m_topPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_topPanel.IgnoreSkin = false;
			m_topPanel.IsCurrent = false;
			m_topPanel.Location = new Point(0, 0);
			m_topPanel.Name = "m_topPanel";
			m_topPanel.NeedPaintDeepness = false;
			m_topPanel.Size = new Size(200, 42);
			m_topPanel.TabIndex = 5;
			m_topPanel.TopBorder = false;
			m_topPanel.UseGradient = false;
			// 
			// m_buttonsPanel
			// 
			m_buttonsPanel.Advanced3DBorder = false;
			m_buttonsPanel.BackColorGradient = Color.White;
			m_buttonsPanel.BottomBorder = false;
			m_buttonsPanel.Controls.Add(m_topButton);
			m_buttonsPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonsPanel.Dock = DockStyle.Top;
			m_buttonsPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonsPanel.IgnoreSkin = false;
			m_buttonsPanel.IsCurrent = false;
			m_buttonsPanel.Location = new Point(0, 0);
			m_buttonsPanel.Name = "m_buttonsPanel";
			m_buttonsPanel.NeedPaintDeepness = false;
			m_buttonsPanel.Size = new Size(200, 42);
			m_buttonsPanel.TabIndex = 5;
			m_buttonsPanel.TopBorder = false;
			m_buttonsPanel.UseGradient = false;
			// 
			// m_splitContainer
			// 
			m_splitContainer.Location = new Point(0, 0);
			m_splitContainer.Name = "m_splitContainer";
			m_splitContainer.Size = new Size(500, 42);
			m_splitContainer.Panel1.Controls.Add(m_buttonsPanel);
			m_splitContainer.Panel1.Name = "m_splitContainerPanel1";
			m_splitContainer.Panel2.Name = "m_splitContainerPanel2";
			m_splitContainer.Panel2MinSize = 0;
			m_splitContainer.SplitterDistance = 300;
			m_splitContainer.TabIndex = 2;
			m_splitContainer.SplitterMoving += Splitter_Moving;
			m_splitContainer.SplitterMoved += Splitter_Moved;
			// 
			// m_topButton
			// 
			m_topButton.ActiveTextColor = false;
			m_topButton.AdvancedMode = false;
			m_topButton.AutoCheck = false;
			m_topButton.AutoScaleIcon = false;
			m_topButton.BackColor = Color.Transparent;
			m_topButton.BackColorGradient = Color.White;
			m_topButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_topButton.BorderStyleLeft = BorderStyles.None;
			m_topButton.BorderStyleRight = BorderStyles.None;
			m_topButton.BottomColorGradient = Color.Empty;
			m_topButton.Checked = false;
			m_topButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_topButton.Description = "";
			m_topButton.DisabledIcon = null;
			m_topButton.Dock = DockStyle.Top;
			m_topButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_topButton.Icon = null;
			m_topButton.IconMouseDown = null;
			m_topButton.IconMouseOver = null;
			m_topButton.Id = null;
			m_topButton.IgnoreSkin = false;
			m_topButton.Location = new Point(0, 0);
			m_topButton.Name = "m_topButton";
			m_topButton.Orientation = Orientation.Horizontal;
			m_topButton.ShowDialogIndicator = false;
			m_topButton.ShowMenuIndicator = false;
			m_topButton.ShowSettingsIndicator = false;
			m_topButton.Size = new Size(200, 42);
			m_topButton.Style = ButtonStyles.Normal;
			m_topButton.TabIndex = 1;
			m_topButton.TextAlign = ContentAlignment.BottomCenter;
			m_topButton.TextAntiAlias = false;
			m_topButton.TextOffset = 0;
			m_topButton.UseOverline = false;
			m_topButton.UseRightLine = false;
			m_topButton.UseVisualStyleBackColor = true;
			m_topButton.MouseEnter += m_topButton_MouseEnter;
			m_topButton.MouseLeave += m_topButton_MouseLeave;
			// 
			// m_mainPanel
			// 
			m_mainPanel.Advanced3DBorder = false;
			m_mainPanel.BackColorGradient = Color.White;
			m_mainPanel.BottomBorder = false;
			m_mainPanel.Controls.Add(m_fakeScrollbarPanel);
			m_mainPanel.Controls.Add(m_databaseObjectListView);
			m_mainPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_mainPanel.Dock = DockStyle.Fill;
			m_mainPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_mainPanel.IgnoreSkin = false;
			m_mainPanel.IsCurrent = false;
			m_mainPanel.Location = new Point(0, 42);
			m_mainPanel.Name = "m_mainPanel";
			m_mainPanel.NeedPaintDeepness = false;
			m_mainPanel.Size = new Size(200, 684);
			m_mainPanel.TabIndex = 6;
			m_mainPanel.TopBorder = false;
			m_mainPanel.UseGradient = false;
			// 
			// m_databaseObjectListView
			// 
			m_databaseObjectListView.AllowDrop = true;
			m_databaseObjectListView.BackColor = Color.White;
			m_databaseObjectListView.Dock = DockStyle.Fill;
			m_databaseObjectListView.Location = new Point(0, 0);
			m_databaseObjectListView.Name = "m_databaseObjectListView";
			m_databaseObjectListView.ReactOnMouseClick = true;
			m_databaseObjectListView.SideBrowserMode = true;
			m_databaseObjectListView.Size = new Size(200, 684);
			m_databaseObjectListView.TabIndex = 1;
			m_databaseObjectListView.ListViewMouseEnter += m_databaseObjectListView_ListViewMouseEnter;
			m_databaseObjectListView.ListViewMouseLeave += m_databaseObjectListView_ListViewMouseLeave;
			m_databaseObjectListView.ListViewNCAreaMouseLeave += m_databaseObjectListView_ListViewMouseLeave;
			m_databaseObjectListView.ListViewEmptySpaceMouseUp += m_databaseObjectListView_ListViewEmptySpaceMouseUp;
			m_databaseObjectListView.ListViewEmptySpaceMouseDown += m_databaseObjectListView_ListViewEmptySpaceMouseDown;
			// 
			// m_fakeScrollbarPanel
			// 
			m_fakeScrollbarPanel.Advanced3DBorder = false;
			m_fakeScrollbarPanel.BackColorGradient = Color.White;
			m_fakeScrollbarPanel.BottomBorder = false;
			m_fakeScrollbarPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_fakeScrollbarPanel.Dock = DockStyle.Right;
			m_fakeScrollbarPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_fakeScrollbarPanel.IgnoreSkin = false;
			m_fakeScrollbarPanel.IsCurrent = false;
			m_fakeScrollbarPanel.Location = new Point(162, 0);
			m_fakeScrollbarPanel.Name = "m_fakeScrollbarPanel";
			m_fakeScrollbarPanel.NeedPaintDeepness = false;
			m_fakeScrollbarPanel.Size = new Size(38, 684);
			m_fakeScrollbarPanel.TabIndex = 2;
			m_fakeScrollbarPanel.TopBorder = false;
			m_fakeScrollbarPanel.UseGradient = false;
			// 
			// ConfiguratorPanel
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_mainPanel);
			Controls.Add(m_topPanel);
			Name = "ConfiguratorPanel";
			Size = new Size(200, 800);
			m_topPanel.ResumeLayout(false);
			m_buttonsPanel.ResumeLayout(false);
			m_mainPanel.ResumeLayout(false);
			m_splitContainer.Panel1.ResumeLayout(false);
			m_splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)m_splitContainer).EndInit();
			m_splitContainer.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
