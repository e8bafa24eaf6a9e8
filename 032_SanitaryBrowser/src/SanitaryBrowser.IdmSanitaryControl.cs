/*
 * Shows the room's sink and fitting items in a list where the user assigns a sanitary object from
 * the basket browser to each row. The list is a WPF control hosted inside a WinForms tab page.
 * LoadItems fills the project list from SanitaryRegistry. An assignment starts from a drop or from
 * the row's action button, and both take the first object selected in the basket. The assignment
 * is checked with SanitaryRegistry.MatchesSanitary, and a mismatch shows a warning and changes
 * nothing. A second, default list follows the same path but stores its choice through
 * IDMDefaultEquipmentsManager, and its tab page is removed at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo;
using WPFControls.IDM;

namespace SanitaryBrowser
{
	public partial class IdmSanitaryControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by the action-button handlers to the row that was clicked, before the assignment
		/// runs.
		/// </summary>
		private IDMEquipmentListViewItem m_defaultItem;
		private IDMEquipmentListViewItem m_projectItem;

		private IContainer components;

		private TabPage m_tabPageDefaultItems;

		private ElementHost m_elementHostListViewDefault;

		private IDMListViewControl m_listViewDefault;

		private TabPage m_tabPageItemsInProject;

		private ElementHost m_elementHostListProjectItem;

		private IDMListViewControl m_listViewProjectItems;

		private AdvancedTabControl m_tabControl;

		private SeparatedGroupBox m_groupBox;

		public IdmSanitaryControl()
		{
			InitializeComponent();
			// InitializeComponent sets the tab size to 160x36 with fixed SizeMode. Shrinking it to
			// 1x1 here leaves the tab headers practically invisible, so the control shows a single
			// page.
			this.m_tabControl.ItemSize = new Size(1, 1);

			Priteza.Framework.Get.EditionManager.EditionLoadedEvent += new EditionLoadedDelegate(OnEditionLoaded);

			this.m_listViewProjectItems.ActionButtonClick += new EventHandler<IDMEquipmentListViewItem>(OnProjectItemActionButtonClick);

			this.m_listViewDefault.ActionButtonClick += new EventHandler<IDMEquipmentListViewItem>(OnDefaultItemActionButtonClick);


			// The list views are WPF controls, which is why the margin below takes a WPF Thickness
			// and not a WinForms Padding.
			this.m_listViewProjectItems.DockToLeft();

			this.m_listViewProjectItems.DropItem += new IDMListViewControl.ListViewDropHandler(OnProjectItemDrop);

			this.m_listViewDefault.DropItem += new IDMListViewControl.ListViewDropHandler(OnDefaultItemDrop);

			this.m_listViewProjectItems.Margin = new System.Windows.Thickness(40, 0, 0, 0);

			// The default page is removed from the tab control but still exists, and its list view
			// keeps its drop and button handlers.
			this.m_tabControl.TabPages.Remove(m_tabPageDefaultItems);

			this.m_tabControl.DrawTabItemButton = false;
		}
		/// <summary>
		/// This acts only when the drag data has a format named after the full type name of
		/// SanitaryDatabaseObject. It then ignores the dragged payload and reads the basket's
		/// current selection. For example, with three objects selected, only the object at index 0
		/// is used, and if that object is not a SanitaryDatabaseObject nothing happens.
		/// </summary>
		private void OnDefaultItemDrop(IDMEquipmentListViewItem item, System.Windows.DragEventArgs e)
		{
			if ((e.Data != null) && (e.Data.GetDataPresent(typeof(SanitaryDatabaseObject).ToString())))
			{
				List<IDatabaseObject> selectedItems = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems();
				if (selectedItems.Count > 0)
				{
					SanitaryDatabaseObject sanitaryObject = selectedItems[0] as SanitaryDatabaseObject;
					if (sanitaryObject != null)
					{
						this.AssignDefaultItemSanitary(item, sanitaryObject.SanitaryObject);
					}
				}
			}
		}
		/// <summary>
		/// This follows the same checks as OnDefaultItemDrop but routes the object to the
		/// project-item assignment.
		/// </summary>
		private void OnProjectItemDrop(IDMEquipmentListViewItem item, System.Windows.DragEventArgs e)
		{
			if ((e.Data != null) && (e.Data.GetDataPresent(typeof(SanitaryDatabaseObject).ToString())))
			{
				List<IDatabaseObject> selectedItems = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems();
				if (selectedItems.Count > 0)
				{
					SanitaryDatabaseObject sanitaryObject = selectedItems[0] as SanitaryDatabaseObject;
					if (sanitaryObject != null)
					{
						this.AssignProjectItemSanitary(item, sanitaryObject.SanitaryObject);
					}

				}
			}
		}

		/// <summary>
		/// "Change": the item takes the first object selected in the basket, as a drop does.
		/// </summary>
		private void OnProjectItemActionButtonClick(object sender, IDMEquipmentListViewItem item)
		{
			m_projectItem = item;
			SanitaryDatabaseObject sanitaryObject = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems().FirstOrDefault() as SanitaryDatabaseObject;
			if (m_projectItem != null && sanitaryObject != null)
			{
				this.AssignProjectItemSanitary(m_projectItem, sanitaryObject.SanitaryObject);
			}
		}

		private void OnDefaultItemActionButtonClick(object sender, IDMEquipmentListViewItem item)
		{
			m_defaultItem = item;
			SanitaryDatabaseObject sanitaryObject = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems().FirstOrDefault() as SanitaryDatabaseObject;
			if (m_defaultItem != null && sanitaryObject != null)
			{
				this.AssignDefaultItemSanitary(m_defaultItem, sanitaryObject.SanitaryObject);
			}
		}

		/// <summary>
		/// Validation comes first, so a rejected object leaves the item untouched. IDMObject must
		/// be set before the thumbnail is loaded, because LoadPreviewImage reads item.IDMObject.
		/// Null is passed where the worktop control passes the carcase shape number.
		/// </summary>
		private void AssignProjectItemSanitary(IDMEquipmentListViewItem item, ISanitary sanitary)
		{
			if (!this.ValidateSanitary(sanitary, item))
			{
				return;
			}
			item.IDMObject = sanitary;
			SanitaryRegistry.Instance.AssignSanitary(item, sanitary, null);
			// When IDMEquipmentTypes is null or empty, a null equipment type is passed to the
			// preview loader.
			item.Thumbnail = SanitaryRegistry.LoadPreviewImage(item.IDMObject, item.IDMTypeKey, item.IDMEquipmentTypes?.FirstOrDefault());
			this.m_listViewProjectItems.RefreshItem(item);
		}

		private void AssignDefaultItemSanitary(IDMEquipmentListViewItem item, ISanitary sanitary)
		{
			if (!this.ValidateSanitary(sanitary, item))
			{
				return;
			}
			item.IDMObject = sanitary;
			// A default item records its choice under its IDMTypeKey in the defaults manager
			// instead of in SanitaryRegistry.
			IDMDefaultEquipmentsManager.Instance.SetSelectedSanitary(item.IDMTypeKey, sanitary);
			item.Thumbnail = SanitaryRegistry.LoadPreviewImage(item.IDMObject, item.IDMTypeKey, item.IDMEquipmentTypes?.FirstOrDefault());
			this.m_listViewDefault.RefreshItem(item);
		}

		/// <summary>
		/// This returns false only after showing a warning box owned by this control. Null fills
		/// the matcher's last argument.
		/// </summary>
		private bool ValidateSanitary(ISanitary sanitary, IDMEquipmentListViewItem item)
		{
			if (!SanitaryRegistry.MatchesSanitary(sanitary, item.IDMTypeKey, item.IDMEquipmentTypes, null))
			{
				PritezaMessageBox.Show(this, FrameworkStrings.YOU_HAVE_CHOSEN_AN_INAPPROPRIATE_OBJECT, PritezaMessageBoxTypes.Warning);
				return false;
			}
			return true;
		}
		/// <summary>
		/// This refreshes the texts of both list views, including the one on the removed default
		/// page.
		/// </summary>
		private void OnEditionLoaded()
		{
			this.InitStringResources();
		}

		private void InitStringResources()
		{
			this.m_listViewDefault.InitStringResources();
			this.m_listViewProjectItems.InitStringResources();

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// This replaces the project list with a fresh set of room sink and fitting items and makes
		/// the project page the selected tab.
		/// </summary>
		public void LoadItems()
		{
			ObservableCollection<IDMEquipmentListViewItem> items = SanitaryRegistry.Instance.CreateRoomSinkAndFittingItems();
			this.m_listViewProjectItems.Fill(items);
			this.m_tabControl.SelectedTab = this.m_tabPageItemsInProject;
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
		/// The project page gets its host before its top-docked group box. With that order, the
		/// group box takes its 67-pixel strip at the top and the host fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_tabPageDefaultItems = new TabPage();
			this.m_elementHostListViewDefault = new ElementHost();
			this.m_listViewDefault = new IDMListViewControl();
			this.m_tabPageItemsInProject = new TabPage();
			this.m_elementHostListProjectItem = new ElementHost();
			this.m_listViewProjectItems = new IDMListViewControl();
			this.m_tabControl = new AdvancedTabControl();
			this.m_groupBox = new SeparatedGroupBox(this.components);
			this.m_tabPageDefaultItems.SuspendLayout();
			this.m_tabPageItemsInProject.SuspendLayout();
			this.m_tabControl.SuspendLayout();
			base.SuspendLayout();
			this.m_tabPageDefaultItems.Controls.Add(this.m_elementHostListViewDefault);
			this.m_tabPageDefaultItems.Location = new Point(4, 40);
			this.m_tabPageDefaultItems.Name = "m_tabPageDefaultItems";
			this.m_tabPageDefaultItems.Size = new Size(1174, 580);
			this.m_tabPageDefaultItems.TabIndex = 4;
			this.m_tabPageDefaultItems.Text = "Default";
			this.m_tabPageDefaultItems.UseVisualStyleBackColor = true;
			this.m_elementHostListViewDefault.Dock = DockStyle.Fill;
			this.m_elementHostListViewDefault.Location = new Point(0, 0);
			this.m_elementHostListViewDefault.Name = "m_elementHostListViewDefault";
			this.m_elementHostListViewDefault.Size = new Size(1174, 580);
			this.m_elementHostListViewDefault.TabIndex = 0;
			this.m_elementHostListViewDefault.Text = "elementHost1";
			this.m_elementHostListViewDefault.Child = this.m_listViewDefault;
			this.m_tabPageItemsInProject.Controls.Add(this.m_elementHostListProjectItem);
			this.m_tabPageItemsInProject.Controls.Add(this.m_groupBox);
			this.m_tabPageItemsInProject.Location = new Point(4, 40);
			this.m_tabPageItemsInProject.Name = "m_tabPageItemsInProject";
			this.m_tabPageItemsInProject.Size = new Size(1174, 580);
			this.m_tabPageItemsInProject.TabIndex = 3;
			this.m_tabPageItemsInProject.Text = "Items in the project ";
			this.m_tabPageItemsInProject.UseVisualStyleBackColor = true;
			this.m_groupBox.BackColor = Color.FromArgb(250, 250, 250);
			this.m_groupBox.BoldHeader = true;
			this.m_groupBox.BottomBorderImage = null;
			this.m_groupBox.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBox.Checked = false;
			this.m_groupBox.Dock = DockStyle.Top;
			this.m_groupBox.DrawLeftLine = false;
			this.m_groupBox.Location = new Point(0, 0);
			this.m_groupBox.Margin = new Padding(6);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Padding = new Padding(6);
			this.m_groupBox.Size = new Size(492, 67);
			this.m_groupBox.TabIndex = 1;
			this.m_groupBox.TabStop = false;
			this.m_groupBox.Text = "Items in the project";
			this.m_groupBox.TextLocationX = 32;
			this.m_groupBox.TextLocationY = 20;
			this.m_groupBox.TopBorderImage = null;
			this.m_groupBox.TopBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBox.VisibleCheckbox = false;
			this.m_elementHostListProjectItem.Dock = DockStyle.Fill;
			this.m_elementHostListProjectItem.Location = new Point(0, 67);
			this.m_elementHostListProjectItem.Name = "m_elementHostListProjectItem";
			this.m_elementHostListProjectItem.Size = new Size(1174, 580);
			this.m_elementHostListProjectItem.TabIndex = 0;
			this.m_elementHostListProjectItem.Text = "elementHost1";
			this.m_elementHostListProjectItem.Child = this.m_listViewProjectItems;
			this.m_tabControl.ActiveBackgroundColor = Color.FromArgb(250, 250, 250);
			this.m_tabControl.BackColorGradient = Color.Silver;
			this.m_tabControl.BackColorGradientSelected = Color.LightGray;
			this.m_tabControl.BoldFont = true;
			this.m_tabControl.ControlColor = Color.FromArgb(250, 250, 250);
			this.m_tabControl.Controls.Add(this.m_tabPageItemsInProject);
			this.m_tabControl.Controls.Add(this.m_tabPageDefaultItems);
			this.m_tabControl.Dock = DockStyle.Fill;
			this.m_tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.m_tabControl.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_tabControl.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			this.m_tabControl.HotTrack = true;
			this.m_tabControl.ItemSize = new Size(160, 36);
			this.m_tabControl.LeftActiveLine = false;
			this.m_tabControl.LeftBorder = false;
			this.m_tabControl.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
			this.m_tabControl.LineStatusColor = Color.FromArgb(213, 213, 213);
			this.m_tabControl.Location = new Point(0, 0);
			this.m_tabControl.Margin = new Padding(0);
			this.m_tabControl.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
			this.m_tabControl.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
			this.m_tabControl.Multiline = true;
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.Padding = new Point(6, 8);
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new Size(1182, 624);
			this.m_tabControl.SizeMode = TabSizeMode.Fixed;
			this.m_tabControl.Style = AdvancedTabControlStyle.Default;
			this.m_tabControl.TabButtonBackColor = Color.FromArgb(235, 235, 235);
			this.m_tabControl.TabIndex = 8;
			this.m_tabControl.TextColor = Color.FromArgb(0, 0, 0);
			base.AutoScaleDimensions = new SizeF(12f, 25f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.Controls.Add(this.m_tabControl);
			base.Name = "IDMSanitaryControl";
			base.Size = new Size(1182, 624);
			this.m_tabPageDefaultItems.ResumeLayout(false);
			this.m_tabPageItemsInProject.ResumeLayout(false);
			this.m_tabControl.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
