/*
 * Holds the bindable state of one screen row. Every property except ScreenName, LWViewType and
 * Screen stores its value through the base SetValue with its property name. ScreenListViewControl
 * derives Name, MainScreenVisibility and IsEnabledCheckBoxActive from the other values.
 */
using System.Windows;
using System.Windows.Media;
using Priteza.Framework;
using WPFControls.Utils;

namespace WPFControls.LivingWall
{
	public class ScreenListViewItem : INPCItem
	{
		/// <summary>
		/// New items start enabled, with an active enabled check box.
		/// </summary>
		private bool m_isEnabled = true;
		private bool m_isEnabledCheckBoxActive = true;

		public string ScreenName { get; set; }

		/// <summary>
		/// Reads and writes the same field as SelectedIndex, so the view type is the selected index
		/// cast to LWViewTypes and the two never disagree.
		/// </summary>
		public LWViewTypes LWViewType
		{
			get 
			{
				return (LWViewTypes)m_selectedIndex;
			}
			set
			{
				m_selectedIndex = (int)value;
			}
		}

		private string m_name;
		public string Name
		{
			get { return m_name; }
			set { SetValue(ref m_name, value, "Name"); }
		}

		private Visibility m_mainScreenVisibility;
		public Visibility MainScreenVisibility
		{
			get { return m_mainScreenVisibility; }
			set { SetValue(ref m_mainScreenVisibility, value, "MainScreenVisibility"); }
		}

		private int m_selectedIndex;
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set { SetValue(ref m_selectedIndex, value, "SelectedIndex"); }
		}

		private ImageSource m_thumbnail;
		public ImageSource Thumbnail
		{
			get { return m_thumbnail; }
			set { SetValue(ref m_thumbnail, value, "Thumbnail"); }
		}

		private bool m_isMain;
		public bool IsMain
		{
			get { return m_isMain; }
			set { SetValue(ref m_isMain, value, "IsMain"); }
		}

		private bool m_isSelected;
		public bool IsSelected
		{
			get { return m_isSelected; }
			set { SetValue(ref m_isSelected, value, "IsSelected"); }
		}

		public bool IsEnabled
		{
			get { return m_isEnabled; }
			set { SetValue(ref m_isEnabled, value, "IsEnabled"); }
		}

		public bool IsEnabledCheckBoxActive
		{
			get { return m_isEnabledCheckBoxActive; }
			set { SetValue(ref m_isEnabledCheckBoxActive, value, "IsEnabledCheckBoxActive"); }
		}

		public System.Windows.Forms.Screen Screen { get; set; }
	}
}
