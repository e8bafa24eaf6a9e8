/*
 * Shows an ordered list of property items that the user reorders with per-row move-up and
 * move-down controls or by dragging one row onto another. SetCollection must be called before any
 * handler runs, because every handler reads the shared collection field. Each reorder goes through
 * ObservableCollection.Move, so the bound ListView updates itself, and is followed by SetOrder to
 * renumber the rows. Dragging spans three handlers: the button-down records the start point, the
 * move starts the drag once the pointer has gone far enough, and the drop moves an item using the
 * index recorded when the drag started.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Priteza.MiroTo.Configurator
{
  public partial class ConfiguratorPropertyView : UserControl
  {
    private ObservableCollection<ConfiguratorPropertyItem> _observableCollection;
    private Point _point;
    /// <summary>
    /// Selected index captured when a drag starts; -1 means no pending drag. The drop handler uses
    /// it as the source position and then resets it.
    /// </summary>
    private int _previousDragedSelectedIndex = -1;

    public ConfiguratorPropertyView()
    {
      InitializeComponent();
    }

    internal void SetCollection(ObservableCollection<ConfiguratorPropertyItem> collection)
    {
      _observableCollection = collection;
      // Numbering runs before binding, so the first render already shows the 1-based positions.
      SetOrder();
      _listView.ItemsSource = (IEnumerable) _observableCollection;
    }

    private void _btnMoveDown_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (!(sender is FrameworkElement frameworkElement) || !(frameworkElement.DataContext is ConfiguratorPropertyItem dataContext))
        return;
      dataContext.IsMouseover = false;
      int index = _observableCollection.IndexOf(dataContext);
      // The last item has no row below it, so it stays put; e.g. with 3 items, index 2 gives 3 <=
      // 3 and returns.
      if (_observableCollection.Count <= index + 1)
        return;
      _observableCollection.Move(index, index + 1);
      SetOrder();
    }

    internal ObservableCollection<ConfiguratorPropertyItem> GetCollection()
    {
      return _observableCollection;
    }

    private void _btnMoveUp_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (!(sender is FrameworkElement frameworkElement) || !(frameworkElement.DataContext is ConfiguratorPropertyItem dataContext))
        return;
      dataContext.IsMouseover = false;
      int index = _observableCollection.IndexOf(dataContext);
      // The first item cannot move any higher.
      if (index == 0)
        return;
      _observableCollection.Move(index, index - 1);
      SetOrder();
    }

    private void SetOrder()
    {
      // Writes each item's 1-based position as its Number text; e.g. after the item at index 2
      // moves up to index 1, the three items read "1", "2", "3" again in their new order.
      for (int index = 0; index < _observableCollection.Count; ++index)
        _observableCollection[index].Number = (index + 1).ToString();
    }

    private void OnMouseEnterMoveUp(object sender, MouseEventArgs e)
    {
      if (!(sender is FrameworkElement frameworkElement) || !(frameworkElement.DataContext is ConfiguratorPropertyItem dataContext))
        return;
      // The hover state lives on the data item rather than on the control.
      dataContext.IsMouseover = true;
    }

    private void OnMouseLeaveMoveUp(object sender, MouseEventArgs e)
    {
      if (!(sender is FrameworkElement frameworkElement) || !(frameworkElement.DataContext is ConfiguratorPropertyItem dataContext))
        return;
      dataContext.IsMouseover = false;
    }

    private void _listView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Position relative to the root (null argument), the same reference MouseMove uses, so the
      // two points can be subtracted.
      _point = e.GetPosition((IInputElement) null);
    }

    /// <summary>
    /// Walks up the visual tree, starting with the element itself, and returns the first element of
    /// type T, or null once the root is passed without a match; this maps the element under the
    /// pointer, often something nested inside a row, to its ListViewItem.
    /// </summary>
    private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
    {
      do
      {
        if ((object) current is T)
          return (T) (object) current;
        current = VisualTreeHelper.GetParent(current);
      }
      while (current != null);
      return default (T);
    }

    private void _listView_MouseMove(object sender, MouseEventArgs e)
    {
      Point position = e.GetPosition((IInputElement) null);
      Vector vector = _point - position;
      // Returns unless the left button is held, the pointer has moved beyond the system drag
      // threshold on at least one axis, and it is over a row bound to a ConfiguratorPropertyItem;
      // e.g. with a threshold of 4 on both axes, a movement of 3 by 2 starts nothing, while 5 by 0
      // starts a drag.
      if (e.LeftButton != MouseButtonState.Pressed || Math.Abs(vector.X) <= SystemParameters.MinimumHorizontalDragDistance && Math.Abs(vector.Y) <= SystemParameters.MinimumVerticalDragDistance || !(sender is ListView listView) || !(ConfiguratorPropertyView.FindAncestor<ListViewItem>((DependencyObject) e.OriginalSource) is ListViewItem original) || !(listView.ItemContainerGenerator.ItemFromContainer((DependencyObject) original) is ConfiguratorPropertyItem data))
        return;
      _previousDragedSelectedIndex = _listView.SelectedIndex;
      DataObject dataObject = new DataObject("WorkItem", (object) data);
      // DoDragDrop runs the drag loop and returns only after the drop or the cancel.
      DragDrop.DoDragDrop((DependencyObject) original, (object) dataObject, DragDropEffects.Copy | DragDropEffects.Move);
    }

    private void ListViewWorkItem_DragEnter(object sender, DragEventArgs e)
    {
      // Refuses drops that carry no "WorkItem" data or that are raised from another element, so
      // only drags within this list are accepted.
      if (!e.Data.GetDataPresent("WorkItem") || sender != e.Source)
        e.Effects = DragDropEffects.None;
    }

    private void ListViewWorkItem_Drop(object sender, DragEventArgs e)
    {
      int newIndex = -1;
      if (e.Data.GetDataPresent("WorkItem") && sender == e.Source)
      {
        ListView listView = sender as ListView;
        // A drop on empty space below the rows finds no ListViewItem; nothing moves and the
        // recorded index stays set.
        if (!(ConfiguratorPropertyView.FindAncestor<ListViewItem>((DependencyObject) e.OriginalSource) is ListViewItem original))
        {
          e.Effects = DragDropEffects.None;
        }
        else
        {
          ConfiguratorPropertyItem sourceItem = listView.ItemContainerGenerator.ItemFromContainer((DependencyObject) original) as ConfiguratorPropertyItem;
          e.Effects = DragDropEffects.Move;
          newIndex = _observableCollection.IndexOf(sourceItem);
          // Moves the item at the index recorded at drag start to the position of the row under
          // the pointer; if either index is negative, the collection is left unchanged.
          if (_previousDragedSelectedIndex >= 0 && newIndex >= 0)
            _observableCollection.Move(_previousDragedSelectedIndex, newIndex);
          _previousDragedSelectedIndex = -1;
          SetOrder();
        }
      }
    }
  }
}
