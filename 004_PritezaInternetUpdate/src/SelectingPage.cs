/*
 * Drives a wizard page that lists the update items available to the customer in a checkbox list,
 * grouped by item type. Each time the page is activated it authenticates, loads all items, filters
 * them and fills the list. Checking rows updates a size summary and tells the host whether the
 * next page may be enabled. GetData then hands the checked items on. The UpdateControlsMode flag
 * mutes check recalculation while the list is being refilled. The public prompt lists and
 * IgnoreTypes narrow what is shown and what starts checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

using Priteza.ItemProcessor;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using ErrorManager = Priteza.Framework.Diagnostics.ErrorManager;

namespace Priteza.InternetUpdate
{
	/// <summary>
	/// A page hosted by an EmbeddedPage container; all state lives in the list view rows, whose Tag
	/// holds the LocalUpdateItem behind each row.
	/// </summary>
	public class SelectingPage : EmbeddedPage
	{
		/// <summary>
		/// Groups are built in TranslateResources; GetItemGroup finds them again by their Name, not
		/// by field.
		/// </summary>
		private ListViewGroup m_listViewGroup1;
		private ListViewGroup m_listViewGroup2;
		private ListViewGroup m_listViewGroup3;
		private ListViewGroup m_listViewGroup4;
		private ListViewGroup m_listViewGroupSanitaryAdditonalData;
		private ListViewGroup m_listViewGroupMaterials;
		private ListViewSortManager m_sortedManager;

		/// <summary>
		/// Every item from the last load, before any filtering, so the "total" part of the size
		/// label also counts rows that were hidden.
		/// </summary>
		private List<LocalUpdateItem> m_cachedItems = new List<LocalUpdateItem>();

		/// <summary>
		/// Item types never shown; when Tile and Sani are both listed, a lone remaining row is
		/// checked automatically.
		/// </summary>
		private List<VersionType> m_ignoreTypes = new List<VersionType>();
		/// <summary>
		/// When non-empty, only items with these names are shown, and each shown one starts
		/// checked.
		/// </summary>
		public List<string>  PromptUpdateItemNames = new List<string>();
		/// <summary>
		/// When non-empty, only items with these IDs are shown and pre-checked, and the next page
		/// is enabled straight after loading.
		/// </summary>
		public List<long>  PromptUpdateItemIDs = new List<long>();

		/// <summary>
		/// True only while ShowItems refills the list, so the ItemChecked handler skips
		/// recalculating for every added row.
		/// </summary>
		bool UpdateControlsMode;

		private IContainer components;
		private Label m_labelMessage;
		private ListView m_listViewUpdates;
		private ColumnHeader m_columnHeaderVersion;
		private ColumnHeader m_columnHeaderSize;
		private ColumnHeader m_columnHeaderDescription;
		private ContextMenuStrip m_contextMenuUpdatesList;
		private ToolStripMenuItem m_menuItemSelectAll;
		private ToolStripMenuItem m_menuItemSelectNone;
		private Label m_labelTotalSize;
		private ToolStripMenuItem m_menuItemRefresh;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem m_menuItemIgnoreItem;
		private Button m_buttonSelectNone;
		private Button m_buttonSelectAll;
		private Button m_buttonSelectOnlyTiles;
		private Button m_buttonSelectOnlySanitary;
		private ToolStripMenuItem m_menuItemSelectOnlyTiles;
		private ToolStripMenuItem m_menuItemSelectOnlySanitary;
		private Label m_labelLoading;

		public SelectingPage()
		{
			InitializeComponent();

			TranslateResources();
		}

		void TranslateResources()
		{
			// The group Name values must match the keys used in GetItemGroup exactly, including
			// the "SanitaryAdditonalData" spelling.
			m_listViewGroup1 = new ListViewGroup("Applications", HorizontalAlignment.Left);
			m_listViewGroup2 = new ListViewGroup("Tiles", HorizontalAlignment.Left);
			m_listViewGroup3 = new ListViewGroup("Sanitary", HorizontalAlignment.Left);
			m_listViewGroupSanitaryAdditonalData = new ListViewGroup("Sanitary Additonal Data", HorizontalAlignment.Left);
			m_listViewGroupMaterials = new ListViewGroup("Materials", HorizontalAlignment.Left);
			m_listViewGroup4 = new ListViewGroup("Others", HorizontalAlignment.Left);

			m_listViewGroup1.Name = "Applications";
			m_listViewGroup2.Name = "Tiles";
			m_listViewGroup3.Name = "Sanitary";
			m_listViewGroupSanitaryAdditonalData.Name = "SanitaryAdditonalData";
			m_listViewGroupMaterials.Name = "Materials";
			m_listViewGroup4.Name = "Others";

			m_listViewGroup1.Header = IUResourceManager.Instance.GetString("Applications");
			m_listViewGroup2.Header = IUResourceManager.Instance.GetString("Tiles");
			m_listViewGroup3.Header = IUResourceManager.Instance.GetString("Sanitary");
			m_listViewGroup4.Header = IUResourceManager.Instance.GetString("Others");
			m_listViewGroupSanitaryAdditonalData.Header = IUResourceManager.Instance.GetString("SanitaryAdditonalInfo");
			m_listViewGroupMaterials.Header = IUResourceManager.Instance.GetString("Materials");

			// The order of this array is the order in which the groups appear in the list.
			m_listViewUpdates.Groups.AddRange(new ListViewGroup[] { m_listViewGroup1, m_listViewGroup2, m_listViewGroup3, m_listViewGroupSanitaryAdditonalData, m_listViewGroupMaterials, m_listViewGroup4 });

			m_labelTotalSize.Text = String.Empty;

			m_labelMessage.Text = IUResourceManager.Instance.GetString("WaitForConnecting");

			m_columnHeaderDescription.Text = IUResourceManager.Instance.GetString("Description");
			m_columnHeaderVersion.Text = IUResourceManager.Instance.GetString("Version");
			m_columnHeaderSize.Text = IUResourceManager.Instance.GetString("Size");
			m_menuItemSelectAll.Text = IUResourceManager.Instance.GetString("SelectAll");
			m_menuItemSelectNone.Text = IUResourceManager.Instance.GetString("SelectNone");
			m_menuItemRefresh.Text = IUResourceManager.Instance.GetString("Refresh");

			m_buttonSelectAll.Text = IUResourceManager.Instance.GetString("SelectAll");
			m_buttonSelectNone.Text = IUResourceManager.Instance.GetString("SelectNone");
			m_buttonSelectOnlyTiles.Text = IUResourceManager.Instance.GetString("SelectOnlyTiles");
			m_buttonSelectOnlySanitary.Text = IUResourceManager.Instance.GetString("SelectOnlySanitary");


			// Set up after the columns exist; sorting starts on the description column, ascending.
			InitSordedManager(m_listViewUpdates);
			SortedManager.SortEnabled = true;

		}

		private void InitSordedManager(ListView list)
		{
			// One sorter type per column, in column order: description and version compare as
			// text, size as Int32.
			SortedManager = new ListViewSortManager(list, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewInt32Sort) }, 0, SortOrder.Ascending);
		}

		ListViewSortManager SortedManager
		{
			get
			{
				return m_sortedManager;
			}
			set
			{
				m_sortedManager = value;
			}
		}


		/// <summary>
		/// Every activation reloads from the source, so returning to this page discards earlier
		/// checks.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			LoadAvailableUpdates();
		}

		void LoadAvailableUpdates()
		{
			// The wait cursor is restored when the using block ends, including after an error.
			using (new WaitCursor())
			{
				m_labelMessage.Text = IUResourceManager.Instance.GetString("WaitForConnecting");
				m_labelTotalSize.Text = String.Empty;
				m_labelLoading.Text = IUResourceManager.Instance.GetString("Loading") + " ...";
				m_labelLoading.Visible = true;

				try
				{
					CustomerInfo customerInfo = ItemManagerEx.GetCustomerInfo();
					VersionInfo productVersion = ItemManagerEx.GetVersionInfo();
					// A null result means authentication succeeded.
					AuthenticationError authenticationError = ItemManagerEx.Authentication(customerInfo, productVersion);

					bool checkTemporaryLicense = false;
					// A failed authentication is reported and shown, but loading still goes on,
					// with checkTemporaryLicense passed as true.
					if (authenticationError != null)
					{
						string msg = TranslateErrorMessage(authenticationError);
						ErrorManager.Report("SelectingPage::LoadAvailableUpdates", msg, true, true);
						MessageBox.Show(FindForm(), msg, IUResourceManager.Instance.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

						checkTemporaryLicense = true;
					}

					List<LocalUpdateItem> items = ItemManagerEx.LoadAllItems(VersionManager.GetVersions(), checkTemporaryLicense);
					ShowItems(items);
				}
				catch (Exception ex)
				{
					ErrorManager.Report("SelectingPage::LoadAvailableUpdates", ex);

					string msg = ex.Message;
					// Long messages are cut for the dialog: a 400-character message becomes its
					// first 255 characters plus " ...", while one of 280 characters is shown
					// whole.
					if (msg.Length > 300)
					{
						msg = msg.Substring(0, 255) + " ...";
					}
					MessageBox.Show(this.FindForm(), msg, IUResourceManager.Instance.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// Hides the loading overlay whether or not the load threw.
					m_labelLoading.Visible = false;
				}

				// Runs after both success and failure; if the load threw before ShowItems, the
				// rows from the previous load are still present and counted.
				if (m_listViewUpdates.Items.Count == 0)
				{
					m_labelMessage.Text = IUResourceManager.Instance.GetString("NoAvailableUpdates");
				}
				else
				{
					m_labelMessage.Text = IUResourceManager.Instance.GetString("SelectAvailableUpdates");
				}
			}

		}
		/// <summary>
		/// Collects the Tag of each checked row, in list order; the `as` cast adds null for a row
		/// whose Tag is not a LocalUpdateItem.
		/// </summary>
		private List<LocalUpdateItem> GetCheckedItems()
		{
			List<LocalUpdateItem> list = new List<LocalUpdateItem>();

			foreach (ListViewItem item in m_listViewUpdates.Items)
			{
				if (item.Checked)
				{
					LocalUpdateItem localItem = item.Tag as LocalUpdateItem;
					list.Add(localItem);
				}
			}
			return list;
		}

		/// <summary>
		/// Counts displayed rows only, unlike CachedItems, which also holds the filtered-out items.
		/// </summary>
		private int GetCountItems()
		{
			return m_listViewUpdates.Items.Count;
		}

		private List<LocalUpdateItem> CachedItems
		{
			get
			{
				return m_cachedItems;
			}
			set
			{
				m_cachedItems = value;
			}
		}

		public List<VersionType> IgnoreTypes
		{
			get
			{
				return m_ignoreTypes;
			}
		}

		/// <summary>
		/// Threshold for UpdateDate: items dated after it show their date in the version column,
		/// and all others show their version number.
		/// </summary>
		static readonly DateTime m_dummyUpdateDateForSaniDatabases = new DateTime(2000, 1, 1);

		/// <summary>
		/// Rebuilds the list from items. Filters run in this order: unknown type, IgnoreTypes, the
		/// persistent IgnoreList, prompt names, prompt IDs, then the sanitary-database check for
		/// additional-info items.
		/// </summary>
		void ShowItems(List<LocalUpdateItem> items)
		{
			// Cached before filtering, so the size totals cover every loaded item.
			CachedItems = items;

			UpdateControlsMode = true;

			m_listViewUpdates.Items.Clear();

			// Get the instaled version info of sanitary databases.
			List<VersionInfo> versionInfoSanitaryDatabases = VersionManager.GetVersionInfoOfSanitaryDatabases();
			// Get the instaled version info of all other items displayed.
			List<VersionInfo> versionInfo = (from item in items
											 select new VersionInfo(
												  ((UpdateItem)item).Name
												, ((UpdateItem)item).Version
												, ((UpdateItem)item).Type
												, ((UpdateItem)item).BrandID))
												.ToList();

			foreach (LocalUpdateItem item in items)
			{
				if (((UpdateItem)item).Type == VersionType.Unknown)
				{
					continue;
				}
				if (IgnoreTypes.Contains(((UpdateItem)item).Type))
				{
					continue;
				}
				if (IgnoreList.Instance.Contains(item))
				{
					continue;
				}
				if (PromptUpdateItemNames.Count > 0)
				{
					// Show only items from prompt.
					if (!PromptUpdateItemNames.Contains(((UpdateItem)item).Name))
					{
						continue;
					}
				}
				if (PromptUpdateItemIDs.Count > 0)
				{
					// Show only items from prompt.
					if (!PromptUpdateItemIDs.Contains(((UpdateItem)item).ID))
					{
						continue;
					}
				}
				// Additional check for sanitary additional data.
				if (((UpdateItem)item).Type == VersionType.SaniAdditionalInfo)
				{
					// Compare the version info of sanitary databases, because the Sanitary database installation is facultative.
					// If the sanitary databases is not installed it doesn't make any sense to add the additinal data.
					// The additional data can be updated only with the presence of the sanitary databases.
					if (!ExistsItem(VersionType.Sani, ((UpdateItem)item).Name, versionInfoSanitaryDatabases))
					{
						// Search in all other items displayed.
						if (!ExistsItem(VersionType.Sani, ((UpdateItem)item).Name, versionInfo))
						{
							continue;
						}
					}
				}

				// Items with a size of zero or less get an empty size cell instead of a formatted
				// value.
				string strSize = String.Empty;
				if (((UpdateItem)item).Size > 0)
				{
					strSize = UpdateItem.SizeToString(((UpdateItem)item).Size);
				}

				string strVersion = ((UpdateItem)item).Version.ToString();
				// Example: an item whose UpdateDate is later than the threshold shows "yyyy-MM-dd"
				// text in place of its version number.
				if (((UpdateItem)item).UpdateDate > m_dummyUpdateDateForSaniDatabases)
				{
					strVersion = ((UpdateItem)item).UpdateDate.ToString("yyyy-MM-dd");
				}

				// Cell order matches the column order: description, version, size.
				ListViewItem lvi = new ListViewItem(new string[]{((UpdateItem)item).GetDescription(), strVersion, strSize});
				lvi.Tag = item;
				lvi.Group = GetItemGroup(item);
				if (PromptUpdateItemNames.Contains(((UpdateItem)item).Name))
				{
					lvi.Checked = true;
				}
				if (PromptUpdateItemIDs.Contains(((UpdateItem)item).ID))
				{
					lvi.Checked = true;
				}
				m_listViewUpdates.Items.Add(lvi);
			}

			// after filling the listview save the credentials
			SaveCredentials(items);

			// Cleared before the calls below, so OnListViewUpdates_ItemsChanged does its work
			// instead of returning early.
			UpdateControlsMode = false;

			// check items inside prompts
			if (PromptUpdateItemIDs.Count > 0)
			{
				// Prompt-ID runs refresh the size label and enable the next page, then return
				// before the single-row rule.
				OnListViewUpdates_ItemsChanged();
				this.PerformEnableNextPageEvent(true, true);
				return;
			}

			// if there is only one item than check it and click next
			if (m_listViewUpdates.Items.Count == 1 && IgnoreTypes.Contains(VersionType.Tile) && IgnoreTypes.Contains(VersionType.Sani) )
			{
				// With tiles and sanitary both ignored and exactly one row left, that row is
				// checked and the next page is enabled without user action.
				m_listViewUpdates.Items[0].Checked = true;
				OnListViewUpdates_ItemsChanged();
				this.PerformEnableNextPageEvent(true, true);
			}
			else
			{
				// Otherwise the summary label is filled only if some row was pre-checked, for
				// example by prompt names; if not, it stays empty until the user checks a row.
				if (m_listViewUpdates.CheckedItems.Count > 0)
				{
					OnListViewUpdates_ItemsChanged();
				}
			}
		}

		/// <summary>
		/// Maps the item's type to a group by Name; any type without a case goes to "Others".
		/// </summary>
		ListViewGroup GetItemGroup(LocalUpdateItem item)
		{
			switch (((UpdateItem)item).Type)
			{
				case VersionType.Application:
					return m_listViewUpdates.Groups["Applications"];
				case VersionType.Tile:
					return m_listViewUpdates.Groups["Tiles"];
				case VersionType.Sani:
					return m_listViewUpdates.Groups["Sanitary"];
				case VersionType.SaniAdditionalInfo:
					return m_listViewUpdates.Groups["SanitaryAdditonalData"];
				case VersionType.Material: 
					return m_listViewUpdates.Groups["Materials"];
				default:
					return m_listViewUpdates.Groups["Others"];
			}
		}

		/// <summary>
		/// ItemChecked fires after the check state has changed, so GetCheckedItems already sees the
		/// new state.
		/// </summary>
		private void OnListViewUpdates_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			OnListViewUpdates_ItemsChanged();
		}

		/// <summary>
		/// Recomputes the next-page state and the summary. Example: 2 of 5 rows checked, sized 10
		/// and 30 out of 100 loaded, gives the sizes of 40 and 100, then "in 2 / 5 files".
		/// </summary>
		private void OnListViewUpdates_ItemsChanged()
		{
			if (UpdateControlsMode)
			{
				return;
			}

			List<LocalUpdateItem> checkedItems = GetCheckedItems();
			this.PerformEnableNextPageEvent(checkedItems.Count > 0, false);

			string strSelectedSize = UpdateItem.SizeToString(CalculateTotalSize(checkedItems));
			string strTotalSize = UpdateItem.SizeToString(CalculateTotalSize(CachedItems));
			m_labelTotalSize.Text = strSelectedSize + " / " + strTotalSize + " " + IUResourceManager.Instance.GetString("in_") + " " + checkedItems.Count + " / " + GetCountItems() + " " + IUResourceManager.Instance.GetString("files");
		}

		/// <summary>
		/// Plain sum of Size; an empty list yields 0.
		/// </summary>
		static long CalculateTotalSize(List<LocalUpdateItem> items)
		{
			long totalSize = 0;
			foreach (LocalUpdateItem item in items)
			{
				totalSize += ((UpdateItem)item).Size;
			}

			return totalSize;
		}

		/// <summary>
		/// The checked items handed to the next wizard step; each call builds a new list from the
		/// current checks.
		/// </summary>
		public override object GetData()
		{
			return GetCheckedItems();
		}

		private void OnMenuItemSelectAll_Click(object sender, EventArgs e)
		{
			CheckListItems(true);
		}

		private void OnMenuItemSelectNone_Click(object sender, EventArgs e)
		{
			CheckListItems(false);
		}

		/// <summary>
		/// Each assignment raises ItemCheck, which can force rows without a URL back to unchecked,
		/// so "select all" may leave some rows clear.
		/// </summary>
		void CheckListItems(bool check)
		{
			foreach (ListViewItem item in m_listViewUpdates.Items)
			{
				item.Checked = check;
			}
		}

		void CheckListItems(VersionType versionType)
		{
			List<VersionType> list = new List<VersionType>();
			list.Add(versionType);
			CheckListItems(list);
		}

		/// <summary>
		/// Checks rows whose type is in versionTypes and unchecks every other row; rows without a
		/// LocalUpdateItem tag are left as they are.
		/// </summary>
		void CheckListItems(List<VersionType> versionTypes)
		{
			foreach (ListViewItem item in m_listViewUpdates.Items)
			{
				LocalUpdateItem locaItem = item.Tag as LocalUpdateItem;
				if (locaItem != null)
				{
					item.Checked = versionTypes.Contains(((UpdateItem)locaItem).Type);
				}
			}
		}

		/// <summary>
		/// Sets only the first row of the given type whose name matches, ignoring case, then stops.
		/// </summary>
		void CheckListItem(VersionType versionType, string itemName, bool ischecked)
		{
			foreach (ListViewItem item in m_listViewUpdates.Items)
			{
				LocalUpdateItem locaItem = item.Tag as LocalUpdateItem;
				if (locaItem != null && ((UpdateItem)locaItem).Type == versionType 
					&& !String.IsNullOrEmpty(((UpdateItem)locaItem).Name) 
					&& ((UpdateItem)locaItem).Name.ToLowerInvariant() == itemName.ToLowerInvariant())
				{
					item.Checked = ischecked;
					return;
				}
			}
		}

		/// <summary>
		/// Case-insensitive lookup by type and name; null entries are skipped, and an empty list
		/// returns false.
		/// </summary>
		bool ExistsItem(VersionType versionType, string itemName, List<VersionInfo> clientItems)
		{
			foreach (VersionInfo item in clientItems)
			{
				if (item != null && item.Type == versionType 
					&& item.Name.ToLowerInvariant() == itemName.ToLowerInvariant())
				{
					return true;
				}
			}
			return false;
		}

		void OnMenuItemReload_Click(object sender, EventArgs e)
		{
			LoadAvailableUpdates();
		}


		/// <summary>
		/// Builds a multi-line message for three known error types. Two of them run String.Format,
		/// so their resource texts may hold a {0} filled with the quoted product name.
		/// EndSupportDate appends the error date and is not formatted. Any other type returns its
		/// enum name.
		/// </summary>
		static string TranslateErrorMessage(AuthenticationError error)
		{
			string msg = "";
			string productName = "\"" + ProductVersionInfo.ProductName + "\"";

			switch (error.Type)
			{
				case AuthenticationErrorType.AuthenticationFailed:
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM1") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM2") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM3") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM4") + " ";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedMEMail");
					msg = String.Format(msg, productName);
					return msg;

				case AuthenticationErrorType.EndSupportDate:
					msg += IUResourceManager.Instance.GetString("EndSupportDate") + " - " + error.Date + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM2") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM3") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM4") + " ";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedMEMail");
					return msg;

				case AuthenticationErrorType.ProductNotRegistered:
					msg += IUResourceManager.Instance.GetString("ProductNotRegistered") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM2") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM3") + "\n";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedM4") + " ";
					msg += IUResourceManager.Instance.GetString("AuthenticationFailedMEMail");
					msg = String.Format(msg, productName);
					return msg;

			}

			return error.Type.ToString();
		}

		/// <summary>
		/// Splits at the first tab: "user\tpa\tss" gives userName "user" and password "pa\tss".
		/// Without a tab both outputs are empty and the result is false.
		/// </summary>
		public static bool ParseCredentials(string str, out string userName, out string password)
		{
			userName = "";
			password = "";

			int tabIndex = str.IndexOf('\t');
			if (tabIndex < 0)
				return false;

			userName = str.Substring(0, tabIndex);
			password = str.Remove(0, tabIndex + 1);

			return true;
		}

		/// <summary>
		/// Clears the shared credential first, so a previous one never survives a load. It then
		/// looks for the first item whose Name is three tab characters and parses that item's URL
		/// as user and password.
		/// </summary>
		public static void SaveCredentials(List<LocalUpdateItem> items)
		{
			InternetUpdateDialog.Credential = null;

			if (items == null)
				return;

			if (items.Count == 0)
				return;

			LocalUpdateItem item = null;

			foreach (LocalUpdateItem i in items)
			{
				if (((UpdateItem)i).Name == "\t\t\t")
				{
					item = i;
					break;
				}
			}

			if (item == null)
				return;

			string userName;
			string password;

			if (!ParseCredentials(((UpdateItem)item).URL, out userName, out password))
				return;

			InternetUpdateDialog.Credential = new NetworkCredential(userName, password);
		}

		/// <summary>
		/// ItemCheck fires before the change, and e.NewValue is the pending state. Rows with a null
		/// or empty URL are forced to stay unchecked. Toggling a sanitary database row toggles the
		/// additional-info row of the same name to match.
		/// </summary>
		private void OnListViewUpdates_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			LocalUpdateItem locaItem = (LocalUpdateItem)(m_listViewUpdates.Items[e.Index].Tag);
			if (((UpdateItem)locaItem).URL == null || ((UpdateItem)locaItem).URL == string.Empty)
			{
				e.NewValue = CheckState.Unchecked;
			}
			if (locaItem != null && !string.IsNullOrEmpty(((UpdateItem)locaItem).Name) && ((UpdateItem)locaItem).Type == VersionType.Sani)
			{
				//Check the SanitaryAdditionalData automatically if SanitaryDabases is checked.
				bool isChecked = !m_listViewUpdates.Items[e.Index].Checked;
				CheckListItem(VersionType.SaniAdditionalInfo, ((UpdateItem)locaItem).Name, isChecked);
			}
		}

		/// <summary>
		/// Only tile and sanitary items can be ignored. They join the persistent IgnoreList, so
		/// later ShowItems calls skip them, and their row is removed at once.
		/// </summary>
		void OnMenuItemIgnoreItem_Click(object sender, EventArgs e)
		{
			ListViewItem item = GetSelectedItem();
			LocalUpdateItem localItem = GetUpdateItem(item);

			if (localItem != null)
			{
				if (EnableIgnoreItem(localItem))
				{
					IgnoreList.Instance.Add(localItem);
					m_listViewUpdates.Items.Remove(item);

					OnListViewUpdates_ItemsChanged();
				}
			}
		}

		/// <summary>
		/// Shows the ignore entry only when the selected row is a tile or sanitary item, putting
		/// its name into the text when the resource contains {0}.
		/// </summary>
		void OnContextMenuUpdatesList_Opening(object sender, CancelEventArgs e)
		{
			LocalUpdateItem localItem = GetUpdateItem(GetSelectedItem());

			if (localItem != null)
			{
				if (EnableIgnoreItem(localItem))
				{
					m_menuItemIgnoreItem.Visible = true;
					
					string text = IUResourceManager.Instance.GetString("IgnoreItem");
					if (text != null && text.Contains("{0}"))
					{
						text = String.Format(text, ((UpdateItem)localItem).Name);
					}
					m_menuItemIgnoreItem.Text = text;

					return;
				}
			}

			m_menuItemIgnoreItem.Visible = false;
		}

		/// <summary>
		/// True only for Tile and Sani items; null yields false.
		/// </summary>
		static bool EnableIgnoreItem(LocalUpdateItem item)
		{
			if (item == null)
			{
				return false;
			}

			if (((UpdateItem)item).Type == VersionType.Tile || ((UpdateItem)item).Type == VersionType.Sani)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// MultiSelect is off, so at most one row is selected; returns null when none is.
		/// </summary>
		ListViewItem GetSelectedItem()
		{
			if (m_listViewUpdates.SelectedItems == null || m_listViewUpdates.SelectedItems.Count == 0)
			{
				return null;
			}

			return m_listViewUpdates.SelectedItems[0];
		}

		/// <summary>
		/// A direct cast, so a non-LocalUpdateItem Tag throws instead of yielding null.
		/// </summary>
		static LocalUpdateItem GetUpdateItem(ListViewItem item)
		{
			if (item == null)
			{
				return null;
			}

			return (LocalUpdateItem)item.Tag;
		}

		private void OnButtonSelectAll_Click(object sender, EventArgs e)
		{
			CheckListItems(true);
		}

		private void OnButtonSelectNone_Click(object sender, EventArgs e)
		{
			CheckListItems(false);
		}

		private void OnButtonSelectOnlyTiles_Click(object sender, EventArgs e)
		{
			CheckListItems(VersionType.Tile);
		}

		/// <summary>
		/// Sanitary selection also covers additional-info rows, while the tiles button checks tile
		/// rows only.
		/// </summary>
		private void OnButtonOnlySelectSanitary_Click(object sender, EventArgs e)
		{
			List<VersionType> list = new List<VersionType>();
			list.Add(VersionType.Sani);
			list.Add(VersionType.SaniAdditionalInfo);
			CheckListItems(list);
		}

		/// <summary>
		/// Empty handler, still wired to Resize in InitializeComponent.
		/// </summary>
		private void OnSelectingPage_Resize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer container that owns the context menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the handlers. Menu entries reuse the button handlers, F5
		/// reloads and Delete ignores the selected item. The placeholder texts set here are
		/// replaced by TranslateResources.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_contextMenuUpdatesList = new ContextMenuStrip(this.components);
			this.m_menuItemSelectAll = new ToolStripMenuItem();
			this.m_menuItemSelectNone = new ToolStripMenuItem();
			this.m_menuItemSelectOnlyTiles = new ToolStripMenuItem();
			this.m_menuItemSelectOnlySanitary = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripSeparator();
			this.m_menuItemRefresh = new ToolStripMenuItem();
			this.toolStripMenuItem2 = new ToolStripSeparator();
			this.m_menuItemIgnoreItem = new ToolStripMenuItem();
			this.m_labelLoading = new Label();
			this.m_buttonSelectOnlyTiles = new Button();
			this.m_buttonSelectOnlySanitary = new Button();
			this.m_buttonSelectAll = new Button();
			this.m_listViewUpdates = new ListView();
			this.m_columnHeaderDescription = new ColumnHeader();
			this.m_columnHeaderVersion = new ColumnHeader();
			this.m_columnHeaderSize = new ColumnHeader();
			this.m_labelMessage = new Label();
			this.m_labelTotalSize = new Label();
			this.m_buttonSelectNone = new Button();
			this.m_contextMenuUpdatesList.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_contextMenuUpdatesList
			// 
			this.m_contextMenuUpdatesList.Items.AddRange(new ToolStripItem[] {
				this.m_menuItemSelectAll,
				this.m_menuItemSelectNone,
				this.m_menuItemSelectOnlyTiles,
				this.m_menuItemSelectOnlySanitary,
				this.toolStripMenuItem1,
				this.m_menuItemRefresh,
				this.toolStripMenuItem2,
				this.m_menuItemIgnoreItem});
			this.m_contextMenuUpdatesList.Name = "m_contextMenuUpdatesList";
			this.m_contextMenuUpdatesList.Size = new Size(190, 148);
			this.m_contextMenuUpdatesList.Opening += new CancelEventHandler(this.OnContextMenuUpdatesList_Opening);
			// 
			// m_menuItemSelectAll
			// 
			this.m_menuItemSelectAll.Name = "m_menuItemSelectAll";
			this.m_menuItemSelectAll.Size = new Size(189, 22);
			this.m_menuItemSelectAll.Text = "Select all";
			this.m_menuItemSelectAll.Click += new EventHandler(this.OnMenuItemSelectAll_Click);
			// 
			// m_menuItemSelectNone
			// 
			this.m_menuItemSelectNone.Name = "m_menuItemSelectNone";
			this.m_menuItemSelectNone.Size = new Size(189, 22);
			this.m_menuItemSelectNone.Text = "Select none";
			this.m_menuItemSelectNone.Click += new EventHandler(this.OnMenuItemSelectNone_Click);
			// 
			// m_menuItemSelectOnlyTiles
			// 
			this.m_menuItemSelectOnlyTiles.Name = "m_menuItemSelectOnlyTiles";
			this.m_menuItemSelectOnlyTiles.Size = new Size(189, 22);
			this.m_menuItemSelectOnlyTiles.Text = "Select only tiles";
			this.m_menuItemSelectOnlyTiles.Click += new EventHandler(this.OnButtonSelectOnlyTiles_Click);
			// 
			// m_menuItemSelectOnlySanitary
			// 
			this.m_menuItemSelectOnlySanitary.Name = "m_menuItemSelectOnlySanitary";
			this.m_menuItemSelectOnlySanitary.Size = new Size(189, 22);
			this.m_menuItemSelectOnlySanitary.Text = "Select only sanitary";
			this.m_menuItemSelectOnlySanitary.Click += new EventHandler(this.OnButtonOnlySelectSanitary_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(186, 6);
			// 
			// m_menuItemRefresh
			// 
			this.m_menuItemRefresh.Name = "m_menuItemRefresh";
			this.m_menuItemRefresh.ShortcutKeys = Keys.F5;
			this.m_menuItemRefresh.Size = new Size(189, 22);
			this.m_menuItemRefresh.Text = "Refresh";
			this.m_menuItemRefresh.Click += new EventHandler(this.OnMenuItemReload_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new Size(186, 6);
			// 
			// m_menuItemIgnoreItem
			// 
			this.m_menuItemIgnoreItem.Name = "m_menuItemIgnoreItem";
			this.m_menuItemIgnoreItem.ShortcutKeys = Keys.Delete;
			this.m_menuItemIgnoreItem.Size = new Size(189, 22);
			this.m_menuItemIgnoreItem.Text = "Add to Ignore list";
			this.m_menuItemIgnoreItem.Click += new EventHandler(this.OnMenuItemIgnoreItem_Click);
			// 
			// m_labelLoading
			// 
			this.m_labelLoading.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_labelLoading.BackColor = Color.White;
			this.m_labelLoading.Font = new Font("Microsoft Sans Serif", 17F, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.m_labelLoading.Location = new Point(143, 146);
			this.m_labelLoading.Name = "m_labelLoading";
			this.m_labelLoading.Size = new Size(442, 96);
			this.m_labelLoading.TabIndex = 12;
			this.m_labelLoading.Text = "Loading ...";
			this.m_labelLoading.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// m_buttonSelectOnlyTiles
			// 
			this.m_buttonSelectOnlyTiles.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_buttonSelectOnlyTiles.FlatStyle = FlatStyle.Popup;
			this.m_buttonSelectOnlyTiles.Location = new Point(422, 409);
			this.m_buttonSelectOnlyTiles.Name = "m_buttonSelectOnlyTiles";
			this.m_buttonSelectOnlyTiles.Size = new Size(139, 26);
			this.m_buttonSelectOnlyTiles.TabIndex = 11;
			this.m_buttonSelectOnlyTiles.Text = "Only Tiles";
			this.m_buttonSelectOnlyTiles.UseVisualStyleBackColor = true;
			this.m_buttonSelectOnlyTiles.Click += new EventHandler(this.OnButtonSelectOnlyTiles_Click);
			// 
			// m_buttonSelectOnlySanitary
			// 
			this.m_buttonSelectOnlySanitary.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_buttonSelectOnlySanitary.FlatStyle = FlatStyle.Popup;
			this.m_buttonSelectOnlySanitary.Location = new Point(567, 409);
			this.m_buttonSelectOnlySanitary.Name = "m_buttonSelectOnlySanitary";
			this.m_buttonSelectOnlySanitary.Size = new Size(136, 26);
			this.m_buttonSelectOnlySanitary.TabIndex = 10;
			this.m_buttonSelectOnlySanitary.Text = "Only Sanitary";
			this.m_buttonSelectOnlySanitary.UseVisualStyleBackColor = true;
			this.m_buttonSelectOnlySanitary.Click += new EventHandler(this.OnButtonOnlySelectSanitary_Click);
			// 
			// m_buttonSelectAll
			// 
			this.m_buttonSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_buttonSelectAll.FlatStyle = FlatStyle.Popup;
			this.m_buttonSelectAll.Location = new Point(3, 409);
			this.m_buttonSelectAll.Name = "m_buttonSelectAll";
			this.m_buttonSelectAll.Size = new Size(268, 26);
			this.m_buttonSelectAll.TabIndex = 9;
			this.m_buttonSelectAll.Text = "Select All";
			this.m_buttonSelectAll.UseVisualStyleBackColor = true;
			this.m_buttonSelectAll.Click += new EventHandler(this.OnButtonSelectAll_Click);
			// 
			// m_listViewUpdates
			// 
			this.m_listViewUpdates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_listViewUpdates.CheckBoxes = true;
			this.m_listViewUpdates.Columns.AddRange(new ColumnHeader[] {
				this.m_columnHeaderDescription,
				this.m_columnHeaderVersion,
				this.m_columnHeaderSize});
			this.m_listViewUpdates.ContextMenuStrip = this.m_contextMenuUpdatesList;
			this.m_listViewUpdates.GridLines = true;
			this.m_listViewUpdates.HideSelection = false;
			this.m_listViewUpdates.Location = new Point(3, 3);
			this.m_listViewUpdates.MultiSelect = false;
			this.m_listViewUpdates.Name = "m_listViewUpdates";
			this.m_listViewUpdates.Size = new Size(700, 403);
			this.m_listViewUpdates.Sorting = SortOrder.Ascending;
			this.m_listViewUpdates.TabIndex = 7;
			this.m_listViewUpdates.UseCompatibleStateImageBehavior = false;
			this.m_listViewUpdates.View = View.Details;
			this.m_listViewUpdates.ItemCheck += new ItemCheckEventHandler(this.OnListViewUpdates_ItemCheck);
			this.m_listViewUpdates.ItemChecked += new ItemCheckedEventHandler(this.OnListViewUpdates_ItemChecked);
			// 
			// m_columnHeaderDescription
			// 
			this.m_columnHeaderDescription.Text = "Description";
			this.m_columnHeaderDescription.Width = 299;
			// 
			// m_columnHeaderVersion
			// 
			this.m_columnHeaderVersion.Text = "Version";
			this.m_columnHeaderVersion.Width = 143;
			// 
			// m_columnHeaderSize
			// 
			this.m_columnHeaderSize.Text = "Size";
			this.m_columnHeaderSize.Width = 97;
			// 
			// m_labelMessage
			// 
			this.m_labelMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_labelMessage.ForeColor = Color.Blue;
			this.m_labelMessage.Location = new Point(3, 436);
			this.m_labelMessage.Name = "m_labelMessage";
			this.m_labelMessage.Size = new Size(490, 35);
			this.m_labelMessage.TabIndex = 6;
			this.m_labelMessage.Text = "Message";
			this.m_labelMessage.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_labelTotalSize
			// 
			this.m_labelTotalSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_labelTotalSize.Location = new Point(499, 436);
			this.m_labelTotalSize.Name = "m_labelTotalSize";
			this.m_labelTotalSize.Size = new Size(204, 35);
			this.m_labelTotalSize.TabIndex = 8;
			this.m_labelTotalSize.Text = "Total size: 100 MB";
			this.m_labelTotalSize.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_buttonSelectNone
			// 
			this.m_buttonSelectNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_buttonSelectNone.FlatStyle = FlatStyle.Popup;
			this.m_buttonSelectNone.Location = new Point(277, 409);
			this.m_buttonSelectNone.Name = "m_buttonSelectNone";
			this.m_buttonSelectNone.Size = new Size(139, 26);
			this.m_buttonSelectNone.TabIndex = 9;
			this.m_buttonSelectNone.Text = "Select None";
			this.m_buttonSelectNone.UseVisualStyleBackColor = true;
			this.m_buttonSelectNone.Click += new EventHandler(this.OnButtonSelectNone_Click);
			// 
			// SelectingPage
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(this.m_buttonSelectOnlyTiles);
			this.Controls.Add(this.m_labelLoading);
			this.Controls.Add(this.m_buttonSelectOnlySanitary);
			this.Controls.Add(this.m_buttonSelectAll);
			this.Controls.Add(this.m_listViewUpdates);
			this.Controls.Add(this.m_labelMessage);
			this.Controls.Add(this.m_labelTotalSize);
			this.Controls.Add(this.m_buttonSelectNone);
			this.Name = "SelectingPage";
			this.Size = new Size(706, 473);
			this.Resize += new EventHandler(this.OnSelectingPage_Resize);
			this.m_contextMenuUpdatesList.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
