/*
 * Shows a list of sanitary equipment rows and lets the host change the layout, react to a row's
 * action button and accept dragged database objects dropped onto a row. Each row is an
 * `IDMEquipmentListViewItem` that raises change notifications through `SetValue`, so edits to its
 * properties reach the bound view. The control stores its layout and label values under resource
 * keys and replaces them by removing and re-adding each key. `SetSmallMode` records the
 * apply-button mode that `InitStringResources` later reads. `Fill` hands the host's collection to
 * the list, and `RefreshItem` and clicks use that same collection to keep a single row marked
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Utils.WPF;
using UserControl = System.Windows.Controls.UserControl;

namespace WPFControls.IDM
{
    /// <summary>
    /// One row of the list; its public setters go through `SetValue` from `INPCItem`, which is what
    /// lets a bound view see the new values.
    /// </summary>
    public class IDMEquipmentListViewItem : Utils.INPCItem
    {
        private string m_name;
        private string m_brand;
        private string m_orderNumber;
        private string m_description;
        private string m_size;
        private ImageSource m_thumbnail;
        private bool m_showActionButton;
        private bool m_isSelected;

        public IDMEquipmentListViewItem()
        {
        }

        /// <summary>
        /// Source object that `RefreshItem` reads brand, order number, description and carcase
        /// sizes from.
        /// </summary>
        public ISanitary IDMObject { get; set; }
        public object Tag { get; set; }

        public List<IDMEquipmentTypes> IDMEquipmentTypes { get; set; }

        public IDMTypeKeys IDMTypeKey { get; set; }

        public string CarcaseShapeNumber { get; set; }

        public string Name
        {
            get => m_name;
            set => SetValue(ref m_name, value);
        }

        public string Brand { get => m_brand; set => SetValue(ref m_brand, value); }

        public string OrderNumber { get => m_orderNumber; set => SetValue(ref m_orderNumber, value); }

        public string Description
        {
            get => m_description;
            set => SetValue(ref m_description, value);
        }

        public string Size
        {
            get => m_size;
            set => SetValue(ref m_size, value);
        }

        public ImageSource Thumbnail
        {
            get => m_thumbnail;
            set => SetValue(ref m_thumbnail, value);
        }

        /// <summary>
        /// Switched on by `OnItem_MouseEnter` and off by `OnItem_MouseLeave` for the row under the
        /// pointer.
        /// </summary>
        public bool ShowActionButton
        {
            get => m_showActionButton;
            set => SetValue(ref m_showActionButton, value);
        }

        /// <summary>
        /// The control clears this flag on every item in its collection before setting it on one,
        /// in both `RefreshItem` and `OnViewMain_OnPreviewMouseDown`.
        /// </summary>
        public bool IsSelectedItem
        {
            get => m_isSelected;
            set => SetValue(ref m_isSelected, value, nameof(IsSelectedItem));
        }
    }

    public partial class IDMListViewControl : UserControl
    {
        /// <summary>
        /// Set by `SetSmallMode` and read by `InitStringResources`, so calling
        /// `InitStringResources` after `SetSmallMode(true)` keeps the button text as APPLY.
        /// </summary>
        private bool m_applyButton;
        /// <summary>
        /// Starts empty, so the selection loops do nothing before `Fill` is called. `Fill` then
        /// replaces it with the caller's own collection instance.
        /// </summary>
        private ObservableCollection<IDMEquipmentListViewItem> m_items = new ObservableCollection<IDMEquipmentListViewItem>();

        public IDMListViewControl()
        {
            InitializeComponent();

            // Each key is removed before `Add` so its value is replaced rather than added a second
            // time. The defaults give the wide layout: width 700, main button, description and
            // first brand box shown, second brand box and second button collapsed until
            // `SetSmallMode` changes them.
            Resources.Remove("m_itemWidth");
            Resources.Add("m_itemWidth", 700D);

            Resources.Remove("m_buttonVisibility");
            Resources.Add("m_buttonVisibility", Visibility.Visible);

            Resources.Remove("m_textBoxDescriptionVisibility");
            Resources.Add("m_textBoxDescriptionVisibility", Visibility.Visible);

            Resources.Remove("m_brandTextBoxVisibility");
            Resources.Add("m_brandTextBoxVisibility", Visibility.Visible);

            Resources.Remove("m_brandTextBoxVisibility2");
            Resources.Add("m_brandTextBoxVisibility2", Visibility.Collapsed);

            Resources.Remove("m_button2Visibility");
            Resources.Add("m_button2Visibility", Visibility.Collapsed);
        }

        public void DockToLeft()
        {
            m_listViewMain.HorizontalAlignment = HorizontalAlignment.Left;
        }

        public IEnumerable<IDMEquipmentListViewItem> Items => m_items;

        /// <summary>
        /// Label values get a trailing ": ". The button text is first set to CHANGE and then
        /// replaced with APPLY only when `SetSmallMode(true)` ran earlier.
        /// </summary>
        public void InitStringResources()
        {
            Resources.Remove("m_brand");
            Resources.Add("m_brand", FrameworkStrings.BRAND + ": ");
            Resources.Remove("m_buttonText");
            Resources.Add("m_buttonText", FrameworkStrings.CHANGE);

            if (m_applyButton)
            {
                Resources.Remove("m_buttonText");
                Resources.Add("m_buttonText", FrameworkStrings.APPLY);
            }

            Resources.Remove("m_orderNumber");
            Resources.Add("m_orderNumber", FrameworkStrings.ORDER_NUMBER + ": ");

            Resources.Remove("m_description");
            Resources.Add("m_description", FrameworkStrings.DESCRIPTION + ": ");

            Resources.Remove("m_size");
            Resources.Add("m_size", FrameworkStrings.SIZE + ": ");
        }

        /// <summary>
        /// The no-elements label is hidden first and shown again only for a null or empty
        /// collection. Because `ItemsSource` is the same `ObservableCollection`, items the caller
        /// adds later appear in the list.
        /// </summary>
        public void Fill(ObservableCollection<IDMEquipmentListViewItem> items)
        {
            m_items = items;
            m_listViewMain.ItemsSource = items;

            m_labelNoElements.Visibility = Visibility.Hidden;
            if (items == null || items.Count == 0)
            {
                m_labelNoElements.Content = FrameworkStrings.NO_AVAILABLE_ITEMS;
                m_labelNoElements.Visibility = Visibility.Visible;
            }
        }

        private void MyText_TargetUpdated(object sender, DataTransferEventArgs e)
        {
        }

        /// <summary>
        /// Copies the display fields from the row's `IDMObject` and then makes this row the only
        /// selected one in the collection; a null item is ignored.
        /// </summary>
        public void RefreshItem(IDMEquipmentListViewItem item)
        {
            if (item != null)
            {
                item.Brand = item.IDMObject?.BrandName;
                item.OrderNumber = item.IDMObject?.OrderNumber;
                // The null-conditionals cover a missing IDMObject and a missing Description; either
                // leaves Description null.
                item.Description = item.IDMObject?.Description?.Replace("\n", " ")
                    .Replace("\r", " ");
                // Size is filled only for `IDMObjectData` and otherwise keeps its previous value.
                // For example, width 60.04, thickness 45.67 and height 80.0 give "60 x 45.7 x 80",
                // using the current culture's decimal separator.
                if (item.IDMObject is Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData data)
                {
                    item.Size =
                        Math.Round(data.IDMObject.GetCarcaseWidth(),
                                   1) + " x " +
                        Math.Round(data.IDMObject.GetCarcaseThickness(),
                                   1) + " x " +
                        Math.Round(data.IDMObject.GetCarcaseHeight(),
                                   1);
                }

                // Clears every other row first, so the row set below ends up as the only selected
                // one.
                foreach (IDMEquipmentListViewItem equipmentListViewItem in m_items)
                {
                    equipmentListViewItem.IsSelectedItem = false;
                }

                item.IsSelectedItem = true;
            }
        }

        /// <summary>
        /// Runs as a preview event, before the list's own mouse handling. The sender is the element
        /// the handler is attached to, and its `DataContext` is the row that becomes the only
        /// selected one.
        /// </summary>
        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is FrameworkElement source))
            {
                return;
            }

            foreach (IDMEquipmentListViewItem equipmentListViewItem in m_items)
            {
                equipmentListViewItem.IsSelectedItem = false;
            }

            ((IDMEquipmentListViewItem) source.DataContext).IsSelectedItem = true;
        }

        private void OnItem_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!(sender is FrameworkElement source))
            {
                return;
            }

            ((IDMEquipmentListViewItem) source.DataContext).ShowActionButton = true;
        }

        private void OnItem_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!(sender is FrameworkElement source))
            {
                return;
            }

            ((IDMEquipmentListViewItem) source.DataContext).ShowActionButton = false;
        }

        /// <summary>
        /// Replaces the row width; a later `SetSmallMode` call overwrites it with 325.
        /// </summary>
        public void SetWidth(double width)
        {
            Resources.Remove("m_itemWidth");
            Resources.Add("m_itemWidth", width);
        }

        /// <summary>
        /// Switches to the compact layout: width 325, main button and description collapsed, second
        /// button shown. With `applyButton`, it also sets the button text to APPLY and swaps which
        /// brand box is visible. Calling it with false does not revert values set by an earlier
        /// true call.
        /// </summary>
        public void SetSmallMode(bool applyButton = false)
        {
            Resources.Remove("m_buttonVisibility");
            Resources.Add("m_buttonVisibility", Visibility.Collapsed);

            Resources.Remove("m_itemWidth");
            Resources.Add("m_itemWidth", 325D);

            Resources.Remove("m_textBoxDescriptionVisibility");
            Resources.Add("m_textBoxDescriptionVisibility", Visibility.Collapsed);

            Resources.Remove("m_button2Visibility");
            Resources.Add("m_button2Visibility", Visibility.Visible);

            m_applyButton = applyButton;
            if (m_applyButton)
            {
                Resources.Remove("m_buttonText");
                Resources.Add("m_buttonText", FrameworkStrings.APPLY);

                Resources.Remove("m_brandTextBoxVisibility");
                Resources.Add("m_brandTextBoxVisibility", Visibility.Collapsed);

                Resources.Remove("m_brandTextBoxVisibility2");
                Resources.Add("m_brandTextBoxVisibility2", Visibility.Visible);
            }
        }

        /// <summary>
        /// Raised by a row's action button; the sender is the button, and the item is null when the
        /// button's `DataContext` is not a row.
        /// </summary>
        public event EventHandler<IDMEquipmentListViewItem> ActionButtonClick;

        private void OnActionButton_Click(object sender, RoutedEventArgs e)
        {
            ActionButtonClick?.Invoke(sender, ((FrameworkElement) sender)?.DataContext as IDMEquipmentListViewItem);
        }

        /// <summary>
        /// Offers a link effect only when the dragged data carries the named database-object
        /// format; anything else shows no drop effect.
        /// </summary>
        private void OnListViewMain_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data != null && e.Data.GetDataPresent("Priteza.Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseObject"))
            {
                e.Effects = DragDropEffects.Link;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        public delegate void ListViewDropHandler(IDMEquipmentListViewItem item, DragEventArgs e);

        public event ListViewDropHandler DropItem;

        /// <summary>
        /// Hit-tests the drop point to find the deepest visual under it, whose `DataContext` is
        /// normally inherited from its row. A drop that lands outside any row raises nothing.
        /// </summary>
        private void OnListViewMain_Drop(object sender, DragEventArgs e)
        {
            Point pt = e.GetPosition(this);

            FrameworkElement hitResult = VisualTreeHelper.HitTest(this, pt)
                .VisualHit as FrameworkElement;

            if (hitResult != null && hitResult.DataContext is IDMEquipmentListViewItem)
            {
                DropItem?.Invoke(hitResult.DataContext as IDMEquipmentListViewItem, e);
            }
        }
    }
}
