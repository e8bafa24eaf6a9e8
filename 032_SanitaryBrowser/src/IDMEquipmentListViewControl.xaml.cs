/*
 * Code-behind for a WPF list of equipment items that shows each item's brand, order number,
 * description and size and lets the user pick one item or drop data onto one. SetItems binds a
 * collection to the list and keeps the same reference in the items field, which the mouse-down
 * handler walks to keep a single item selected. Hover handlers toggle each item's action button,
 * and a click on it raises ActionButtonClick with that item. For drag and drop, the drag-over
 * handler accepts only one named data format, and the drop handler hit-tests the pointer to find
 * the item under it before raising DropItem.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace SanitaryBrowser
{
    public partial class EquipmentListView
    {
        private ObservableCollection<WPFControls.IDM.IDMEquipmentListViewItem> items =
            new ObservableCollection<WPFControls.IDM.IDMEquipmentListViewItem>();

        public EquipmentListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each key is removed before it is added again, so calling this repeatedly replaces the
        /// label text instead of adding a key that already exists.
        /// </summary>
        public void UpdateResourceLabels()
        {
            Resources.Remove("m_brand");
            Resources.Remove("m_buttonText");
            Resources.Add("m_brand", Priteza.Framework.FrameworkStrings.BRAND + ": ");
            Resources.Add("m_buttonText", Priteza.Framework.FrameworkStrings.CHANGE);
            Resources.Remove("m_orderNumber");
            Resources.Add("m_orderNumber", Priteza.Framework.FrameworkStrings.ORDER_NUMBER + ": ");
            Resources.Remove("m_description");
            Resources.Add("m_description", Priteza.Framework.FrameworkStrings.DESCRIPTION + ": ");
        }

        internal delegate void ItemDropHandler(WPFControls.IDM.IDMEquipmentListViewItem item, DragEventArgs e);

        internal event ItemDropHandler DropItem;

        /// <summary>
        /// The empty label is hidden first and shown only when the source is null or has zero
        /// items, so a non-empty source always clears an earlier "no items" message.
        /// </summary>
        internal void SetItems(ObservableCollection<WPFControls.IDM.IDMEquipmentListViewItem> dataSource)
        {
            items = dataSource;
            this.EquipmentList.ItemsSource = dataSource;
            this.EmptyLabel.Visibility = Visibility.Hidden;
            if (dataSource == null || dataSource.Count == 0)
            {
                this.EmptyLabel.Content = Priteza.Framework.FrameworkStrings.NO_AVAILABLE_ITEMS;
                this.EmptyLabel.Visibility = Visibility.Visible;
            }
        }

        internal void PopulateItem(WPFControls.IDM.IDMEquipmentListViewItem item)
        {
            if (item != null)
            {
                item.Brand = item.IDMObject.BrandName;
                item.OrderNumber = item.IDMObject.OrderNumber;
                // Line breaks become spaces so the description reads on one line; "A\r\nB" turns
                // into "A  B" with two spaces.
                item.Description = item.IDMObject.Description.Replace("\n", " ").Replace("\r", " ");
                if (item.IDMObject is Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.
                    IDMObjectData idmObject)
                {
                    // Width, thickness and height are joined in that order, so 600, 20 and 800
                    // give "600 x 20 x 800".
                    item.Size = idmObject.IDMObject.GetCarcaseWidth() +
                                " x " + idmObject.IDMObject.GetCarcaseThickness() +
                                " x " + idmObject.IDMObject.GetCarcaseHeight();
                }

                item.IsSelectedItem = true;
            }
        }

        /// <summary>
        /// Every item in the bound collection is deselected before the clicked one is selected, so
        /// at most one item stays selected after a click.
        /// </summary>
        private void OnItemPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            foreach (WPFControls.IDM.IDMEquipmentListViewItem equipment in items)
            {
                equipment.IsSelectedItem = false;
            }

            var data = (WPFControls.IDM.IDMEquipmentListViewItem)element.DataContext;
            data.IsSelectedItem = true;
        }

        private void OnItemMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            // Each handler casts the element's DataContext to a list item and sets its
            // action-button flag, true on enter and false on leave.
            var data = (WPFControls.IDM.IDMEquipmentListViewItem)element.DataContext;
            data.ShowActionButton = true;
        }

        private void OnItemMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            var data = (WPFControls.IDM.IDMEquipmentListViewItem)element.DataContext;
            data.ShowActionButton = false;
        }

        internal event EventHandler<WPFControls.IDM.IDMEquipmentListViewItem> ActionButtonClick;

        private void OnActionButtonClick(object sender, RoutedEventArgs e)
        {
            // The item comes from the button's DataContext; it is null when that context is not a
            // list item.
            ActionButtonClick?.Invoke(sender, ((FrameworkElement)sender)?.DataContext as
                                                  WPFControls.IDM.IDMEquipmentListViewItem);
        }

        private void OnEquipmentListDragOver(object sender, DragEventArgs e)
        {
            bool dataPresent = false;
            if (e.Data != null)
            {
                dataPresent = e.Data.GetDataPresent("Priteza.Datamodel.Priteza.Datamodel.Database." +
                                                    "SanitaryDatabaseObject");
            }

            // Only data in this exact format gets the Link effect; any other payload, or no data
            // at all, is refused with None.
            e.Effects = dataPresent ? DragDropEffects.Link : DragDropEffects.None;
        }

        private void OnEquipmentListDrop(object sender, DragEventArgs e)
        {
            // The hit test finds the deepest visual at the drop point, and its inherited
            // DataContext gives the item under it; drops over blank space or non-item elements
            // raise nothing.
            Point dropPoint = e.GetPosition(this);
            var result = VisualTreeHelper.HitTest(this, dropPoint);
            var uiElement = result.VisualHit as FrameworkElement;
            if (uiElement != null)
            {
                var uiEquipment = uiElement.DataContext as WPFControls.IDM.IDMEquipmentListViewItem;
                if (uiEquipment != null)
                {
                    DropItem?.Invoke(uiEquipment, e);
                }
            }
        }
    }
}
