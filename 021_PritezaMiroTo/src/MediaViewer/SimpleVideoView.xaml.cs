/*
 * Shows the picture belonging to a video, a .jpg with the same base name in the same folder, under
 * a skin-themed play icon, and opens the video itself when the picture is clicked.
 * SetSelectedMaterial stores the path and loads the picture; Image_MouseDown later uses the stored
 * path. Skin images load on the first Loaded event and reload when the skin theme changes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using static Priteza.Framework.Get;
using Priteza.Utils;
using Priteza.Utils.WPF;
using WPFControls.Utils;


namespace Priteza.MiroTo.MediaViewer
{
    /// <summary>
    /// Interaction logic for SimpleVideoView.xaml
    /// </summary>
    public partial class SimpleVideoView : UserControl
    {
        public SimpleVideoView()
        {
            InitializeComponent();
            Loaded += MediaListView_Loaded;
        }
        string m_currentImgPath;
        bool m_freshLoaded = false;

        private void MediaListView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree; the flag makes the
            // images load and the theme handler subscribe only once.
            if (m_freshLoaded) return;
            m_freshLoaded = true;
            FillSkinImages();
            SkinManager.SkinThemeChanged += OnSkinChanged;
        }

        private void OnSkinChanged(object sender, EventArgs e)
        {
            FillSkinImages();
        }

        /// <summary>
        /// Run again on each skin theme change so the play icon follows the theme.
        /// </summary>
        private void FillSkinImages()
        {
            m_playImg.Source = SkinManager.GetImageById(@"MediaViewer\Play.png").ToImageSource();
        }

        internal void SetSelectedMaterial(string material)
        {
            m_currentImgPath = material;
            // For "C:\m\clip.mp4" this gives "C:\m\clip.jpg"; a missing picture shows a 1x1 blank.
            string folderPath = System.IO.Path.GetDirectoryName(m_currentImgPath) + @"\" + System.IO.Path.GetFileNameWithoutExtension(m_currentImgPath) + ".jpg";
            MainImage.Source = ToImageSource(folderPath);
        }

        /// <summary>
        /// A missing or unreadable file yields a 1x1 blank; OnLoad reads the file fully during
        /// EndInit so it is not kept open.
        /// </summary>
        private ImageSource ToImageSource(string path)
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
            catch (Exception ex)  //__Return empty image
            {
                System.Drawing.Image img = new Bitmap(1, 1);
                retVal = img.ToImageSource();
            }
            return retVal;
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // File.Exists returns false for a null path, so a click before any selection does
            // nothing; otherwise the video path itself, not its picture, goes to Process.Start.
            if (!File.Exists(m_currentImgPath)) return;
            System.Diagnostics.Process.Start(m_currentImgPath);
        }
    }
}
