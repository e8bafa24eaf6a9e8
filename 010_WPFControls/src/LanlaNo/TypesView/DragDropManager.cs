using System.Windows;
using System.Windows.Controls;
using WPFControls.ObjectTypesViewer;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Drag and Drop manager
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public sealed class DragDropManager
    {
        /// <summary>
        /// Created on first use of Instance; the check is not locked, so it assumes access from the
        /// UI thread only.
        /// </summary>
        private static DragDropManager m_instance= null;

        /// <summary>
        /// Singleton static instance
        /// </summary>
        public static DragDropManager Instance
        {
            get 
            {
                return m_instance ?? (m_instance = new DragDropManager()); 
            }
        }

        // Handles drag handling behavior for the consumer
        public void StartDragHandler(Point position, SaniObject saniObject)
        {
            // Without an object and its sanitary there is nothing to drag, so no drag operation is
            // started.
            if (saniObject == null)
                return;

            var sanitary = saniObject.Sanitary;
            if (sanitary == null)
                return;

            // The drag carries the sanitary as data with the Link effect; the drop target must
            // accept Link to receive it.
            Priteza.Framework.Skin.Controls.PictureDragDrop.DoDragDrop(saniObject.ImageFileName, sanitary, System.Windows.Forms.DragDropEffects.Link);
        }

        // Drag over handling for the container
        public void DragOverHandler(object sender, DragEventArgs e, UIElement container)
        {

        }

        // Handles drop events for the container
        // When the drop event fires, this method takes the passed drag data (custom type), and adds it to the current ListBox.
        public void DropHandler(object sender, DragEventArgs e, UIElement container)
        {
            // The sender must be a ListBox; any other sender throws an invalid cast here.
            ListBox listBox = (ListBox)sender;
            object data = e.Data.GetData(typeof(TypeObject));
            listBox.Items.Add(data);
        }

    }

}
