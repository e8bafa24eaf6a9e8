using System;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Sorts a ListView by the clicked column, with one sort helper type (see ListViewSortLogic)
	/// per column in column order. A click on the sorted column reverses the order.
	/// </summary>
	public class ListViewSortManager
	{
		public ListViewSortManager(ListView list, Type[] comparers, int column, SortOrder order)
		{
			m_list = list;
			m_comparers = comparers;
			m_column = column;
			m_order = order;
		}

		/// <summary>
		/// While enabled the list is sorted, and resorted on a column click.
		/// </summary>
		public bool SortEnabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (m_enabled)
				{
					m_list.ColumnClick += OnColumnClick;
					Sort(m_column, m_order);
				}
				else
				{
					m_list.ColumnClick -= OnColumnClick;
					m_list.ListViewItemSorter = null;
				}
			}
		}

		public void Sort(int column, SortOrder order)
		{
			if (column < 0 || column >= m_comparers.Length || order == SortOrder.None)
				return;
			m_column = column;
			m_order = order;
			m_list.ListViewItemSorter = (System.Collections.IComparer)Activator.CreateInstance(m_comparers[column], column, order == SortOrder.Ascending);
			m_list.Sort();
		}

		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			Sort(e.Column, e.Column == m_column && m_order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
		}

		private ListView m_list;
		private Type[] m_comparers;
		private int m_column;
		private SortOrder m_order;
		private bool m_enabled;
	}
}
