using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFControls.Explorers
{
	/// <summary>
	/// Lets the user reorder a list view by dragging one of its items onto another: the dragged
	/// item is moved to the target's place in the ObservableCollection the view shows. A drag starts
	/// only while CanInitiateDrag is set, so a scroll bar drag does not move items.
	/// </summary>
	public class ListViewDragDropManager<T> where T : class
	{
		private readonly ListView m_listView;
		private Point m_startPoint;
		private T m_pressedItem;

		public ListViewDragDropManager(ListView listView)
		{
			m_listView = listView;
			CanInitiateDrag = true;

			m_listView.AllowDrop = true;
			m_listView.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
			m_listView.PreviewMouseMove += OnPreviewMouseMove;
			m_listView.Drop += OnDrop;
		}

		public bool CanInitiateDrag { get; set; }

		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			m_startPoint = e.GetPosition(m_listView);
			m_pressedItem = ItemUnder(e.OriginalSource as DependencyObject);
		}

		private void OnPreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (!CanInitiateDrag || m_pressedItem == null || e.LeftButton != MouseButtonState.Pressed)
				return;

			Vector moved = m_startPoint - e.GetPosition(m_listView);
			if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance &&
			    System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
				return;

			T dragged = m_pressedItem;
			m_pressedItem = null;
			DragDrop.DoDragDrop(m_listView, new DataObject(typeof(T), dragged), DragDropEffects.Move);
		}

		private void OnDrop(object sender, DragEventArgs e)
		{
			ObservableCollection<T> items = m_listView.ItemsSource as ObservableCollection<T>;
			T dragged = e.Data.GetData(typeof(T)) as T;
			T target = ItemUnder(e.OriginalSource as DependencyObject);
			if (items == null || dragged == null || target == null || ReferenceEquals(dragged, target))
				return;

			int oldIndex = items.IndexOf(dragged);
			int newIndex = items.IndexOf(target);
			if (oldIndex < 0 || newIndex < 0)
				return;

			items.Move(oldIndex, newIndex);
			e.Effects = DragDropEffects.Move;
			e.Handled = true;
		}

		private T ItemUnder(DependencyObject element)
		{
			while (element != null && !(element is ListViewItem))
			{
				element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
			}

			return element == null ? null : m_listView.ItemContainerGenerator.ItemFromContainer(element) as T;
		}
	}
}
