// The list of the program and its add-ons in MiroTo's activation form (ActivationCodeFormNew): one
// row a program item with its logo, name and activation state image. The first commit lacks it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Priteza.Framework.Forms;

namespace WPFControls.ActivationCodeListView
{
    /// <summary>
    /// Row model for the list. Name, ProgramItem and Logo are fixed at construction; only
    /// StateThumbnail can change afterwards, and it alone raises PropertyChanged, so the state
    /// image in a row already on screen follows each new assignment.
    /// </summary>
    public class ActivationCodeListViewItem : INotifyPropertyChanged
    {
        private ImageSource stateThumbnail;

        public ActivationCodeListViewItem(string name, ProgramItem programItem, ImageSource logo)
        {
            Name = name;
            ProgramItem = programItem;
            Logo = logo;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }

        public ProgramItem ProgramItem { get; }

        public ImageSource Logo { get; }

        /// <summary>The activated / not activated image the form sets after each check.</summary>
        public ImageSource StateThumbnail
        {
            get { return stateThumbnail; }
            set
            {
                stateThumbnail = value;
                // The event fires on every set, even when the same image is assigned again; with
                // no subscriber the null-conditional call does nothing.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StateThumbnail)));
            }
        }
    }

    /// <summary>
    /// Wraps a single ListBox. Rows are drawn by the template built in code, and every lookup reads
    /// the collection handed to SetItems.
    /// </summary>
    public class ActivationCodeListView : UserControl
    {
        private readonly ListBox list = new ListBox();

        public ActivationCodeListView()
        {
            list.ItemTemplate = CreateItemTemplate();
            // Forwards each ListBox selection change as a parameterless event, so handlers call
            // GetSelectedProgramItem to learn which row is now selected.
            list.SelectionChanged += (sender, e) => SelectionChanged?.Invoke();
            Content = list;
        }

        /// <summary>Raised when the user or SelectItemByID selects another row.</summary>
        public event Action SelectionChanged;

        public void SetItems(ObservableCollection<ActivationCodeListViewItem> items)
        {
            // The collection is bound rather than copied, so rows added to it or removed from it
            // later show up in the list.
            list.ItemsSource = items;
        }

        public List<ProgramItem> GetProgramItems()
        {
            // Returns a new list in display order; before SetItems is called it is empty.
            return Items.Select(item => item.ProgramItem).ToList();
        }

        public ProgramItem GetSelectedProgramItem()
        {
            // Null when no row is selected.
            return (list.SelectedItem as ActivationCodeListViewItem)?.ProgramItem;
        }

        public ActivationCodeListViewItem GetItemByID(uint id)
        {
            // Returns the first row whose program item has the id, or null. With duplicate ids the
            // earlier row wins, and every call scans all rows.
            return Items.FirstOrDefault(item => item.ProgramItem.ID == id);
        }

        /// <summary>Selects the row of the program item with the id; returns its item, or null.</summary>
        public ProgramItem SelectItemByID(uint id)
        {
            ActivationCodeListViewItem item = GetItemByID(id);
            // An unknown id sets SelectedItem to null, which clears the current selection instead
            // of keeping it.
            list.SelectedItem = item;
            return item?.ProgramItem;
        }

        private IEnumerable<ActivationCodeListViewItem> Items
        {
            // Falls back to an empty sequence while nothing has been set, so the lookups above
            // return null or an empty list instead of failing.
            get { return (list.ItemsSource as IEnumerable<ActivationCodeListViewItem>) ?? Enumerable.Empty<ActivationCodeListViewItem>(); }
        }

        private static DataTemplate CreateItemTemplate()
        {
            // Each row is a horizontal panel: a 32 by 32 logo, the name centred with 6 pixels on
            // either side, and a 16 by 16 state image. The bindings take their property names from
            // the item class through nameof, so renaming a property there keeps them in step.
            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            row.AppendChild(CreateImage(nameof(ActivationCodeListViewItem.Logo), 32));
            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding(nameof(ActivationCodeListViewItem.Name)));
            name.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            name.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 6, 0));
            row.AppendChild(name);
            row.AppendChild(CreateImage(nameof(ActivationCodeListViewItem.StateThumbnail), 16));
            return new DataTemplate { VisualTree = row };
        }

        private static FrameworkElementFactory CreateImage(string path, double size)
        {
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding(path));
            image.SetValue(FrameworkElement.WidthProperty, size);
            image.SetValue(FrameworkElement.HeightProperty, size);
            return image;
        }
    }
}
