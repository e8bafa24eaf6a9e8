using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Util;
using WPFControls.Utils;
using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Interaction logic for TypesListBox.xaml
    /// </summary>
    [NotObfuscate]
    public partial class TypesListBox : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each zoom step changes all sizes by 20% of their current value.
        /// </summary>
        const double m_zoomScale = 0.2;
        public static DependencyProperty TopBorderWidthProperty = DependencyProperty.Register("TopBorderWidth", typeof(double), typeof(TypesListBox), new PropertyMetadata(130.0));
        public static DependencyProperty TopBorderHeightProperty = DependencyProperty.Register("TopBorderHeight", typeof(double), typeof(TypesListBox), new PropertyMetadata(150.0));
        public static DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(TypesListBox), new PropertyMetadata(100.0));
        public static DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(TypesListBox), new PropertyMetadata(100.0));
        /// <summary>
        /// NaN marks that no press is in progress; MouseUpHandler resets it.
        /// </summary>
        private Point m_mousePoint = new Point(double.NaN, double.NaN);

        public TypesListBox()
        {
            InitializeComponent();
        }

        public int ItemsCount
        {
            get
            {
                return m_listBox.Items.Count;
            }
        }

        /// <summary>
        /// Get/Set top border width
        /// </summary>
        private double TopBorderWidth
        {
            get { return (double)GetValue(TopBorderWidthProperty); }
            set { SetValue(TopBorderWidthProperty, value); }
        }

        /// <summary>
        /// Get/Set top border height
        /// </summary>
        private double TopBorderHeight
        {
            get { return (double)GetValue(TopBorderHeightProperty); }
            set { SetValue(TopBorderHeightProperty, value); }
        }

        /// <summary>
        /// Get/Set image width
        /// </summary>
        private double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        /// <summary>
        /// Get/Set image height
        /// </summary>
        private double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        /// <summary>
        /// Makes the current image bigger
        /// </summary>
        public void ZoomIn()
        {
            // Zooming in scales by 1.2 and zooming out by 0.8, so one in then one out gives 0.96
            // of the start: 100 becomes 120 and then 96.
            TopBorderWidth += TopBorderWidth * m_zoomScale;
            TopBorderHeight += TopBorderHeight * m_zoomScale;
            ImageWidth += ImageWidth * m_zoomScale;
            ImageHeight += ImageHeight * m_zoomScale;
        }

        /// <summary>
        /// Makes the current image smaller
        /// </summary>
        public void ZoomOut()
        {
            // Repeated zoom out only shrinks toward zero and never reaches it or goes negative.
            TopBorderWidth -= TopBorderWidth * m_zoomScale;
            TopBorderHeight -= TopBorderHeight * m_zoomScale;
            ImageWidth -= ImageWidth * m_zoomScale;
            ImageHeight -= ImageHeight * m_zoomScale;
        }
        private Point MouseDownPoint
        {
            get
            {
                return m_mousePoint;
            }
            set
            {
                m_mousePoint = value;
            }
        }
       
        /// <summary>
        /// Handle left mouse down
        /// </summary>
        private void MouseDownHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Selection happens on preview mouse down so the item is selected before any drag
            // begins.
            var p = e.GetPosition(this);
            // If clicked along ListBoxItems (images and figure), select it
            var o = ListUtils.GetDataFromListBox(m_listBox, p);
            var sanitaryObject = o as TypeObject;
            if (sanitaryObject == null)
                return;
            // Container is null for items that are virtualized or not yet generated, and then
            // nothing is selected.
            var item = m_listBox.ItemContainerGenerator.ContainerFromItem(sanitaryObject) as ListBoxItem;
            if (item == null)
                return;
            item.IsSelected = true;
            MouseDownPoint = e.GetPosition(this);
        }

        /// <summary>
        /// Handle mouse move so that it does not interfere when making a drag and drop
        /// </summary>
        private void MouseMoveHandler(object sender, System.Windows.Input.MouseEventArgs e)
        {
            
        }

        private void MouseUpHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MouseDownPoint = new Point(double.NaN, double.NaN);
        }

        /// <summary>
        /// Notify parent about item selection
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Fires only for a TypeObject; clearing the selection raises no notification.
            var typeObject = m_listBox.SelectedItem as TypeObject;
            if (typeObject == null)
                return;
            // Notify parent about selection
            if (OnObjectSelected != null)
                OnObjectSelected(this, typeObject);
        }

		public delegate void ObjectSelectedHandler(TypesListBox listBox, TypeObject typeObject);
		public event ObjectSelectedHandler OnObjectSelected;

        /// <summary>
        /// Finds specified object in the list and updates the list UI
        /// </summary>
        /// <param name="sanitary">Object to search for</param>
        /// <returns>Returns true if found, otherwise false</returns>
        public bool FindSanitaryObject(ISanitary sanitary)
        {
            if (sanitary == null)
                return false;            
            // Uninitialized objects are never matched, even if an equal one is in the list.
            if (!sanitary.IsInitialized())
                return false;
            // search in the list for the specified object
            foreach (TypeObject typeObject in m_listBox.Items)
            {
                if (typeObject.Sanitary == null)
                    continue;
                if (!sanitary.EqualsObjectID(typeObject.Sanitary))
                    continue;
                // Setting SelectedItem also raises OnObjectSelected through OnSelectionChanged.
                m_listBox.SelectedItem = typeObject;     
                m_listBox.ScrollIntoView(typeObject);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if there is an item under the mouse, otherwise false
        /// </summary>
        public bool IsItemPicked(MouseButtonEventArgs e)
        {            
            // Positions are taken relative to the list itself, unlike MouseDownHandler which uses
            // this control.
            var objectDown = ListUtils.GetDataFromListBox(m_listBox, e.GetPosition(m_listBox));
            return objectDown != null;
        }

        /// <summary>
        /// Returns currently selected sanitary. 
        /// </summary>
        /// <returns>Returns null if no item has been selected</returns>
        public ISanitary GetSelectedItem()
        {
            var typeObject = m_listBox.SelectedItem as TypeObject;
            if (typeObject == null)
                return null;
            return typeObject.Sanitary;
        }

        public TypeObject GetSelectedTypeObject()
        {
            return m_listBox.SelectedItem as TypeObject;
        }

        /// <summary>
        /// Clears the selection in the list
        /// </summary>
        public void ClearSelection()
        {
            // Raises no OnObjectSelected, because the new selection is not a TypeObject.
            m_listBox.SelectedItem = null;
        }

        private void OnRightMouseButtonPressed(object sender, MouseButtonEventArgs e)
        {
            if (RightMouseButtonPressed != null)
                RightMouseButtonPressed(sender, e);
        }
        internal event MouseButtonEventHandler RightMouseButtonPressed;

        /// <summary>
        /// Highlights and scrolls to the specified sanitary object
        /// </summary>
        /// <param name="sanitary">Object to select</param>
        /// <returns>Returns true if object has been located successfully, or false</returns>
        public bool SelectObject(ISanitary sanitary)
        {
            foreach (TypeObject typeObject in m_listBox.Items)
            {
                // Unlike FindSanitaryObject, a null or uninitialized sanitary is passed straight
                // to EqualsObjectID.
                if (typeObject.Sanitary == null || !typeObject.Sanitary.EqualsObjectID(sanitary))
                    continue;
                // With no generated container, for example an item scrolled out under
                // virtualization, it is neither selected nor scrolled to, yet true is still
                // returned.
                var item = m_listBox.ItemContainerGenerator.ContainerFromItem(typeObject) as ListBoxItem;
                if (item == null)
                    return true; // just selection changed
                item.IsSelected = true;
                m_listBox.ScrollIntoView(item);
                return true;
            }
            return false;
        }
    }
}
