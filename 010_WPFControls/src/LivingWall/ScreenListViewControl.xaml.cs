/*
 * Keeps a list of screens in which one item is main and one is selected, and keeps the derived
 * state in step with them: names, context menu visibility, each item's check box activity and the
 * shared main check box. Fill must run before any handler, since every handler walks m_items.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Framework;

namespace WPFControls.LivingWall
{
	public partial class ScreenListViewControl:UserControl
	{
		ObservableCollection<ScreenListViewItem> m_items;

		public ScreenListViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Cleared only while UpdateCheckBoxMain sets IsChecked, so that setting it from code does
		/// not make M_checkBoxMain_Checked reassign the main screen.
		/// </summary>
		bool m_reactOnChecked = true;

		public void Fill(ObservableCollection<ScreenListViewItem> items)
		{
			m_items = items;
			UpdateContextMenuVisibility();
			UpdateCheckBoxMain();
			UpdateNames();
			UpdateItemCheckBoxIsEnabled();
			m_listViewMain.ItemsSource = items;
		}

		/// <summary>
		/// The main screen's check box stays active only while some other screen is enabled. With
		/// screen B enabled it is active; with every other screen disabled it is not. With no main
		/// item, all check boxes stay active.
		/// </summary>
		void UpdateItemCheckBoxIsEnabled()
		{
			ScreenListViewItem mainScreen = null;
			bool otherScreenIsEnabled = false;

			foreach (ScreenListViewItem item in m_items)
			{
				item.IsEnabledCheckBoxActive = true;
				if (item.IsMain)
				{
					mainScreen = item;
				}
				else if (item.IsEnabled)
				{
					otherScreenIsEnabled = true;
				}
			}
			if (mainScreen==null)
			{
				return;
			}
			mainScreen.IsEnabledCheckBoxActive = otherScreenIsEnabled;
		}

		void UpdateNames()
		{
			foreach (ScreenListViewItem item in m_items)
			{
				if (item.IsMain)
				{
					item.Name = string.Format("{0} ({1})", item.ScreenName, FrameworkStrings.MAIN);
				}
				else
				{
					item.Name = item.ScreenName;
				}
			}
		}

		void UpdateCheckBoxMain()
		{
			ScreenListViewItem selectedScreen = null;
			foreach (ScreenListViewItem item in m_items)
			{
				// If several items are selected the last one wins; with none, the check box is
				// left as it was.
				if (item.IsSelected)
				{
					selectedScreen = item;
				}
			}
			if (selectedScreen==null)
			{
				return;
			}
			m_reactOnChecked = false;
			m_checkBoxMain.IsChecked = selectedScreen.IsMain;
			m_reactOnChecked = true;

			// A screen that is already main, or is not enabled, cannot be made main through this
			// check box.
			if (selectedScreen.IsMain || !selectedScreen.IsEnabled)
			{
				m_checkBoxMain.IsEnabled = false;
			}
			else
			{
				m_checkBoxMain.IsEnabled = true;
			}
		}

		private void OnComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}

		#region SelectItem
		private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Clicks on the row's combo box or check boxes leave the selection alone.
			if(e.Source is ComboBox || e.Source is ComboBoxItem || e.Source is CheckBox)
			{
				return;
			}
			foreach (ScreenListViewItem item in m_items)
			{
				item.IsSelected = false;
			}
			FrameworkElement fe = sender as FrameworkElement;
			if (fe != null)
			{
				ScreenListViewItem borderedItem = fe.DataContext as ScreenListViewItem;
				if (borderedItem != null)
				{
					borderedItem.IsSelected = true;
				}				
			}
			UpdateCheckBoxMain();
		}
		#endregion SelectItem
		#region SetMainScreen

		/// <summary>
		/// Updates visibility for context menu
		/// </summary>
		private void UpdateContextMenuVisibility()
		{
			foreach (ScreenListViewItem item in m_items)
			{
				item.MainScreenVisibility = (item.IsMain) ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		#endregion SetMainScreen

		/// <summary>
		/// Returns the collection given to Fill, including the changes this control made to its
		/// items.
		/// </summary>
		public ObservableCollection<ScreenListViewItem> GetItems()
		{
			return m_items;
		}

		private void M_checkBoxMain_Checked(object sender, RoutedEventArgs e)
		{
			if (m_reactOnChecked == false)
			{
				return;
			}

			// Every item takes IsMain from IsSelected, so the selected item becomes the single
			// main one and all others lose it.
			foreach (ScreenListViewItem item in m_items)
			{
				item.IsMain = item.IsSelected;
			}
			UpdateContextMenuVisibility();
			UpdateCheckBoxMain();
			UpdateNames();
		}

		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			ScreenListViewItem modelItem = null;
			FrameworkElement fe = sender as FrameworkElement;
			if (fe != null)
			{
				modelItem = fe.DataContext as ScreenListViewItem;
			}
			if (modelItem == null)
			{
				return;
			}
			// A toggled main screen hands main over to the first other enabled screen, if there is one.
			if (modelItem.IsMain)
			{
				// The first other enabled item in list order is taken.
				ScreenListViewItem changeItem = null;
				foreach (ScreenListViewItem item in m_items)
				{
					if (item != modelItem && item.IsEnabled)
					{
						changeItem = item;
						break;
					}
				}
				if (changeItem != null)
				{
					modelItem.IsMain = false;
					changeItem.IsMain = true;
					UpdateContextMenuVisibility();
					UpdateCheckBoxMain();
					UpdateNames();
				}
			}
			// These refreshes run in every case, recomputing check box states from the items'
			// current values.
			UpdateItemCheckBoxIsEnabled();
			UpdateCheckBoxMain();
		}
	}
}
