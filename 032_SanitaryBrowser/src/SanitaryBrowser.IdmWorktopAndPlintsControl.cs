/*
 * Shows the room carcase items in one WPF list hosted in a WinForms tab page, where the user
 * assigns a sanitary object from the basket browser to each row. An assignment starts from a drop
 * or from the row's action button, and both use the first object selected in the basket. Both
 * validation and the registry assignment take the item's CarcaseShapeNumber, so an object must
 * also fit the row's carcase shape. A default page and list are created but the page is removed at
 * construction, and the default list gets no handlers.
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
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo;
using WPFControls.IDM;

namespace SanitaryBrowser
{
	public partial class IdmWorktopAndPlintsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by OnItemActionButtonClick to the row that was clicked, before the assignment runs.
		/// </summary>
		private IDMEquipmentListViewItem m_selectedItem;

		private IContainer components;

		private AdvancedTabControl m_tabControl;

		private TabPage m_tabPageItemsInProject;

		private ElementHost m_elementHostListProjectItem;

		private IDMListViewControl m_listViewProjectItems;

		private TabPage m_tabPageDefaultItems;

		private ElementHost m_elementHostListViewDefault;

		private IDMListViewControl m_listViewDefault;

		private SeparatedGroupBox m_groupBox;

		public IdmWorktopAndPlintsControl()
		{
			InitializeComponent();
			
			// Together with the fixed SizeMode from InitializeComponent, a 1x1 item size
			// practically hides the tab headers.
			this.m_tabControl.ItemSize = new Size(1, 1);

			Priteza.Framework.Get.EditionManager.EditionLoadedEvent += new EditionLoadedDelegate(OnEditionLoaded);
			this.m_listViewProjectItems.DockToLeft();
			this.m_listViewProjectItems.ActionButtonClick += new EventHandler<IDMEquipmentListViewItem>(OnItemActionButtonClick);

			this.m_listViewProjectItems.DropItem += new IDMListViewControl.ListViewDropHandler(OnItemDrop);
			this.m_listViewProjectItems.Margin = new System.Windows.Thickness(40, 0, 0, 0);
			// The default page is taken out of the tab control, and its list view never receives
			// handlers or items in this class.
			this.m_tabControl.TabPages.Remove(m_tabPageDefaultItems);
			this.m_tabControl.DrawTabItemButton = false;
		}
		/// <summary>
		/// This only reacts to drag data carrying the SanitaryDatabaseObject format, and then uses
		/// the first entry of the basket selection rather than the dragged payload. An empty
		/// selection, or a first entry of another type, leaves the item unchanged.
		/// </summary>
		private void OnItemDrop(IDMEquipmentListViewItem item, System.Windows.DragEventArgs e)
		{
			if ((e.Data != null) && (e.Data.GetDataPresent(typeof(SanitaryDatabaseObject).ToString())))
			{
				List<IDatabaseObject> selectedItems = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems();
				if (selectedItems.Count > 0)
				{
					SanitaryDatabaseObject sanitaryObject = selectedItems[0] as SanitaryDatabaseObject;
					if (sanitaryObject != null)
					{
						this.AssignSanitary(item, sanitaryObject.SanitaryObject);

					}
				}
			}
		}

		/// <summary>
		/// "Change": the item takes the first object selected in the basket, as a drop does.
		/// </summary>
		private void OnItemActionButtonClick(object sender, IDMEquipmentListViewItem item)
		{
			m_selectedItem = item;
			SanitaryDatabaseObject sanitaryObject = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems().FirstOrDefault() as SanitaryDatabaseObject;
			if (m_selectedItem != null && sanitaryObject != null)
			{
				this.AssignSanitary(m_selectedItem, sanitaryObject.SanitaryObject);
			}
		}

		/// <summary>
		/// The item's CarcaseShapeNumber goes to the registry so that the assignment is tied to
		/// that shape. IDMObject is set before the preview load because LoadPreviewImage reads it
		/// back from the item.
		/// </summary>
		private void AssignSanitary(IDMEquipmentListViewItem item, ISanitary sanitary)
		{
			if (!this.ValidateSanitary(sanitary, item))
			{
				return;
			}
			item.IDMObject = sanitary;
			SanitaryRegistry.Instance.AssignSanitary(item, sanitary, item.CarcaseShapeNumber);
			item.Thumbnail = SanitaryRegistry.LoadPreviewImage(item.IDMObject, item.IDMTypeKey, item.IDMEquipmentTypes?.FirstOrDefault());
			this.m_listViewProjectItems.RefreshItem(item);
		}

		/// <summary>
		/// The carcase shape number takes part in matching, so an object that fits the type key can
		/// still be rejected for a different shape.
		/// </summary>
		private bool ValidateSanitary(ISanitary sanitary, IDMEquipmentListViewItem item)
		{
			if (!SanitaryRegistry.MatchesSanitary(sanitary, item.IDMTypeKey, item.IDMEquipmentTypes, item.CarcaseShapeNumber))
			{
				PritezaMessageBox.Show(this, FrameworkStrings.YOU_HAVE_CHOSEN_AN_INAPPROPRIATE_OBJECT, PritezaMessageBoxTypes.Warning);
				return false;
			}
			return true;
		}
		private void OnEditionLoaded()
		{
			this.InitStringResources();
		}

		/// <summary>
		/// Only the project list view is refreshed, because the default list is not shown.
		/// </summary>
		private void InitStringResources()
		{
			this.m_listViewProjectItems.InitStringResources();

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// This replaces the list with fresh room carcase items from SanitaryRegistry and selects
		/// the project page.
		/// </summary>
		public void LoadItems()
		{
			ObservableCollection<IDMEquipmentListViewItem> items = SanitaryRegistry.Instance.CreateRoomCarcaseItems();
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

		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_tabControl = new AdvancedTabControl();
			this.m_tabPageItemsInProject = new TabPage();
			this.m_elementHostListProjectItem = new ElementHost();
			this.m_listViewProjectItems = new IDMListViewControl();
			this.m_tabPageDefaultItems = new TabPage();
			this.m_elementHostListViewDefault = new ElementHost();
			this.m_listViewDefault = new IDMListViewControl();
			this.m_groupBox = new SeparatedGroupBox(this.components);
			this.m_tabControl.SuspendLayout();
			this.m_tabPageItemsInProject.SuspendLayout();
			this.m_tabPageDefaultItems.SuspendLayout();
			base.SuspendLayout();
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
			base.AutoScaleDimensions = new SizeF(12f, 25f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.Controls.Add(this.m_tabControl);
			base.Name = "IDMWorktopAndPlintsControl";
			base.Size = new Size(1182, 624);
			this.m_tabControl.ResumeLayout(false);
			this.m_tabPageItemsInProject.ResumeLayout(false);
			this.m_tabPageDefaultItems.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
