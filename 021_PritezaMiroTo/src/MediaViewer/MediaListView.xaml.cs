/*
 * Shows a horizontally scrolled list of media files with thumbnails and reports the file the user
 * clicks through SelectedItemChanged. SetMediaFiles replaces the whole list and AddMediaFile
 * inserts one entry ahead of an existing one; both pass the affected items to GenerateThumbnails,
 * which loads images on a BackgroundWorker and stores them on each MediaViewItem. m_mediaFiles is
 * the collection bound to MaterialsList, and entries are looked up by path. A selection requested
 * before the control is loaded is kept in m_keepMaterial and applied by the Loaded handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Priteza.Framework.Forms.MaterialAssistant;
using static Priteza.Framework.Get;
using Priteza.Framework.Panorama;
using Priteza.Utils.WPF;
using Priteza.MiroTo.ProjectBrowser;
using WPFControls.Utils;


namespace Priteza.MiroTo.MediaViewer
{
    /// <summary>
    /// Interaction logic for MediaListView.xaml
    /// </summary>
    public partial class MediaListView : UserControl
    {
        public MediaListView()
        {
            InitializeComponent();
        }

        private readonly ObservableCollection<MediaViewItem> m_mediaFiles = new ObservableCollection<MediaViewItem>();

        /// <summary>
        /// Updated only by clicks, not by SetSelectedMaterial; the == test in the click handler is
        /// reference equality, because MediaViewItem overrides Equals but not the operator.
        /// </summary>
        private MediaViewItem m_selectedItem;
        public delegate void SelectedItemChangedDelegate(string imagePath);

        public event SelectedItemChangedDelegate SelectedItemChanged;

        private void TopicListView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left) return;
            var selected = GetItemFromMouseEvent(e);
            if (selected == null) return;
            // Clicking the item that was clicked last raises nothing again.
            if (m_selectedItem == selected) return;
            m_selectedItem = selected;
            SelectedItemChanged?.Invoke(selected.Path);
        }

        private MediaViewItem GetItemFromMouseEvent(MouseButtonEventArgs e)
        {
            // Hit-tests at the click point and walks up the visual tree to the enclosing
            // ListViewItem; returns null if there is none or its content is not a MediaViewItem.
            var position = e.GetPosition(this);
            var hit = VisualTreeHelper.HitTest(this, position);
            var parent = hit.VisualHit;
            while (parent != null)
            {
                if (parent is ListViewItem) break;
                parent = VisualTreeHelper.GetParent(parent);
            }
            var item = parent as ListViewItem;
            return item?.Content as MediaViewItem;
        }

        internal void SetMediaFiles(ArrayList mediaFiles)
        {
            m_mediaFiles.Clear();
            // foreach casts each ArrayList element to string, so a non-string element throws
            // InvalidCastException.
            foreach (string mediaFile in mediaFiles)
            {
                m_mediaFiles.Add(new MediaViewItem(Path.GetFileNameWithoutExtension(mediaFile), mediaFile));
            }
            // Dispatcher.Invoke runs the block at Background priority and waits for it; binding
            // and thumbnail generation start only after the collection has been rebuilt.
            this.Dispatcher.Invoke(DispatcherPriority.Background, (Action)delegate
            {
                MaterialsList.ItemsSource = m_mediaFiles;
                GenerateThumbnails(m_mediaFiles);
            });
        }

        internal void AddMediaFile(string recentItem, string newItem)
        {
            var item = GetItemFromPath(recentItem);
            if (item == null) return;
            var itemToAdd = new MediaViewItem(Path.GetFileNameWithoutExtension(newItem), newItem);
            // IndexOf finds the recentItem entry through Equals (name and path), so the new file
            // lands just ahead of it; an unknown recentItem adds nothing.
            m_mediaFiles.Insert(m_mediaFiles.IndexOf(item), itemToAdd);
            this.Dispatcher.Invoke(DispatcherPriority.Background, (Action)delegate
            {
                // Only the new item needs a thumbnail; the others keep theirs.
                GenerateThumbnails(new ObservableCollection<MediaViewItem> { itemToAdd });
            });
        }

        private MediaViewItem GetItemFromPath(string itemPath)
        {
            foreach (var mediaViewItem in m_mediaFiles)
            {
                if (mediaViewItem.Path == itemPath) return mediaViewItem;
            }
            return null;
        }


        /// <summary>
        /// Generates thumbnails for the given media files in the background.
        /// </summary>
        /// <param name="mediaFiles"></param>
        private void GenerateThumbnails(ObservableCollection<MediaViewItem> mediaFiles)
        {
            // The worker iterates this copy, so later changes to the collection do not affect the
            // running loop.
            var items = mediaFiles.ToList();
            var worker = new BackgroundWorker();
            worker.DoWork += delegate
            {
                foreach (MediaViewItem mediaItem in items)
                {
                    ImageSource thumbnail = null;
                    // Entries with no path or a missing file keep the placeholder thumbnail.
                    if (string.IsNullOrEmpty(mediaItem.Path) || !File.Exists(mediaItem.Path)) continue;
                    // The type checks are not exclusive: a later matching check replaces the
                    // thumbnail an earlier one produced.
                    if (MediaDataProcessor.IsPanorama(mediaItem.Path))
                    {
                        try
                        {
                            using (PanoramaFile panorama = PanoramaFile.FromFile(mediaItem.Path))
                            {
                                // Panorama previews are rendered at 160 by 112 pixels; a file that
                                // fails to load gets the skin's not-found image instead.
                                thumbnail = PanoramaImageGenerator.CreatePanoramaPreviewImage(panorama, new System.Drawing.Size(160, 112), false).ToImageSource();
                            }
                        }
                        catch (Exception)
                        {
                            thumbnail = SkinManager.GetImageById("NothingFound.png").ToImageSource();
                        }
                    }
                    if (MediaDataProcessor.IsVideo(mediaItem.Path))
                    {
                        // Videos use a picture beside them with the same base name:
                        // "C:\m\clip.mp4" looks for "C:\m\clip.jpg", and a missing one gives a 1x1
                        // blank.
                        string thumbnailPath = Path.GetDirectoryName(mediaItem.Path) + @"\" + Path.GetFileNameWithoutExtension(mediaItem.Path) + ".jpg";
                        thumbnail = ToImageSource(thumbnailPath);
                    }
                    if (MediaDataProcessor.IsPicture(mediaItem.Path))
                    {
                        thumbnail = ToImageSource(mediaItem.Path);
                    }
                    if (thumbnail == null) continue;
                    // The image is created on the worker thread; freezing it lets the UI thread
                    // use it.
                    thumbnail.Freeze();
                    mediaItem.Thumbnail = thumbnail;
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns a 1x1 blank when the file is missing or cannot be read. OnLoad reads the whole
        /// file during EndInit, so the file is not kept open afterwards.
        /// </summary>
        private static ImageSource ToImageSource(string path)
        {
            ImageSource retVal;
            try
            {
                if (!File.Exists(path))  //__Return empty image
                {
                    System.Drawing.Image img = new Bitmap(1, 1);
                    return img.ToImageSource();
                }
                BitmapImage imgThumbnail = new BitmapImage();
                imgThumbnail.BeginInit();
                imgThumbnail.CacheOption = BitmapCacheOption.OnLoad;
                imgThumbnail.UriSource = new Uri(path, UriKind.Absolute);
                imgThumbnail.EndInit();
                retVal = imgThumbnail;
            }
            catch (Exception)  //__Return empty image
            {
                System.Drawing.Image img = new Bitmap(1, 1);
                retVal = img.ToImageSource();
            }
            return retVal;
        }

        /// <summary>
        /// Turns wheel motion into horizontal scrolling of the list's inner ScrollViewer: six line
        /// steps left for a positive Delta, six right otherwise, including zero.
        /// </summary>
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = sender as ListBox;
            var scrollViewer1 = GetChildrenOfType<ScrollViewer>(scrollViewer).FirstOrDefault();

            if (scrollViewer1 == null) return;
            if (e.Delta > 0)
            {
                scrollViewer1.LineLeft();
                scrollViewer1.LineLeft();
                scrollViewer1.LineLeft();
                scrollViewer1.LineLeft();
                scrollViewer1.LineLeft();
                scrollViewer1.LineLeft();
            }
            else
            {
                scrollViewer1.LineRight();
                scrollViewer1.LineRight();
                scrollViewer1.LineRight();
                scrollViewer1.LineRight();
                scrollViewer1.LineRight();
                scrollViewer1.LineRight();
            }
            // Stops the event from going on to further handlers.
            e.Handled = true;
        }

        /// <summary>
        /// Depth-first walk that yields each match before its descendants; OnMouseWheel takes only
        /// the first one found.
        /// </summary>
        private static IEnumerable<T> GetChildrenOfType<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                if (child is T)
                    yield return (T)child;

                foreach (T childOfChild in GetChildrenOfType<T>(child))
                    yield return childOfChild;
            }
        }

        string m_keepMaterial;

        /// <summary>
        /// Remembers the path so the Loaded handler can apply it when the control is not yet
        /// loaded.
        /// </summary>
        internal void SetSelectedMaterial(string material)
        {
            m_keepMaterial = material;
            if (!IsLoaded) return;
            DoSetSelectedMaterial(material);
        }

        private void DoSetSelectedMaterial(string material)
        {
            // Every item is visited: the one with the matching path is selected and scrolled into
            // view, all others are cleared; an unmatched path leaves nothing selected.
            foreach (var item in m_mediaFiles)
            {
                if (item.Path == material)
                {
                    item.IsSelectedItem = true;
                    MaterialsList.SelectedItem = item;
                    MaterialsList.ScrollIntoView(MaterialsList.SelectedItem);
                }
                else
                {
                    item.IsSelectedItem = false;
                }
            }
        }

        private void MediaListView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Nothing to restore when no selection was requested before loading.
            if (string.IsNullOrEmpty(m_keepMaterial)) return;
            DoSetSelectedMaterial(m_keepMaterial);
        }
    }
}
