using System;
using System.Drawing;
using System.Windows.Forms;


namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Customer pictures of the dialog: the photo box shows one picture of CustomerImages at a
    /// time, at CurrentRoomInShowIndex; the add, remove, previous and next buttons edit and page
    /// that list.
    /// </summary>
    public partial class CustomerInfoDialog
    {
        /// <summary>
        /// Starts each Initialize before the first picture; InitializeCustomerImages moves to it.
        /// </summary>
        private void SetInitRoomInShow()
        {
            CurrentRoomInShowIndex = -1;
        }

        private void InitializeCustomerImages()
        {
            if (CurrentRoomInShowIndex < 0 && CustomerImages.Count > 0)
            {
                CurrentRoomInShowIndex = 0;
            }
            ShowCurrentCustomerImage();
        }

        private void ShowCurrentCustomerImage()
        {
            bool hasImage = CurrentRoomInShowIndex >= 0 && CurrentRoomInShowIndex < CustomerImages.Count;
            m_pictureBoxPhoto.Image = hasImage ? CustomerImages[CurrentRoomInShowIndex] : null;
            m_buttonPrevImage.Enabled = CustomerImages.Count > 1;
            m_buttonNextImage.Enabled = CustomerImages.Count > 1;
            // Removing follows the add button, which Initialize disables when the dialog is read-only.
            m_buttonRemoveImage.Enabled = hasImage && m_buttonAddImage.Enabled;
        }

        private void OnNextImageButtonClicked()
        {
            if (CustomerImages.Count == 0)
                return;
            CurrentRoomInShowIndex = (CurrentRoomInShowIndex + 1) % CustomerImages.Count;
            ShowCurrentCustomerImage();
        }

        private void OnPreviousImageButtonClicked()
        {
            if (CustomerImages.Count == 0)
                return;
            CurrentRoomInShowIndex = (CurrentRoomInShowIndex - 1 + CustomerImages.Count) % CustomerImages.Count;
            ShowCurrentCustomerImage();
        }

        private void OnRemoveImageButtonClicked()
        {
            if (CurrentRoomInShowIndex < 0 || CurrentRoomInShowIndex >= CustomerImages.Count)
                return;
            CustomerImages.RemoveAt(CurrentRoomInShowIndex);
            // The picture after the removed one moves into its place; removing the last one steps back.
            if (CurrentRoomInShowIndex >= CustomerImages.Count)
                CurrentRoomInShowIndex = CustomerImages.Count - 1;
            ShowCurrentCustomerImage();
        }

        /// <summary>
        /// An empty photo box asks for a picture, as the add button does; otherwise it pages on.
        /// </summary>
        private void OnPictureboxClick(object sender, EventArgs e)
        {
            if (CustomerImages.Count == 0)
            {
                if (m_buttonAddImage.Enabled)
                    OnButtonAddClick(sender, e);
                return;
            }
            OnNextImageButtonClicked();
        }

        private void OnButtonAddClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = ControlsStrings.IMAGE_FILES + "|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                CustomerImages.Add(Image.FromFile(dialog.FileName));
            }
            CurrentRoomInShowIndex = CustomerImages.Count - 1;
            ShowCurrentCustomerImage();
        }
    }
}
