using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuickRoom
{
    public partial class QuickRoomDialog
    {
        /// <summary>
        /// Opens the tab that holds the room and selects its entry in the gallery; the selection
        /// builds the room in the preview, once (an entry already selected is built again here). A
        /// name that is in neither gallery changes nothing.
        /// </summary>
        public void SelectRoom(string room_name)
        {
            SelectTabByRoomName(room_name);
            ListViewItem item = CurListView.Items[room_name];
            if (item != null && item.Selected)
            {
                ShowRoom(room_name);
            }
            else if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Adds one room shape to the gallery being filled, with the image under the room name;
        /// the name is both the key and the text of the entry.
        /// </summary>
        private void AddRoomImage(string room_name, Image item_image)
        {
            ListView listView = CurListView;
            listView.LargeImageList.Images.Add(room_name, item_image);
            listView.Items.Add(room_name, room_name, room_name);
        }

        /// <summary>
        /// Building the preview follows the gallery selection.
        /// </summary>
        private void OnListViewRooms_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView listView = sender as ListView;
            if (listView != null && listView.SelectedItems.Count > 0)
            {
                ShowRoom(listView.SelectedItems[0].Name);
            }
        }
    }
}
