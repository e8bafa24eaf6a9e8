/*
 * Wraps one ProjectInfo for display in the online project list, copying its name and preview URL
 * and loading a thumbnail from that URL on first read.
 */
using System;
using Priteza.Utils.WPF;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.WelcomeScreen.OnlineProjects
{
    class OnlineProjectItem
    {
        public OnlineProjectItem(ProjectInfo projectInfo)
        {
            Name = projectInfo.Name;
            ImageUrl = projectInfo.PreviewUrl;
            ProjectInfo = projectInfo;
        }

        public string Name { get; private set; }

        private System.Windows.Media.ImageSource m_cachedImage;
        public System.Windows.Media.ImageSource Thumbnail
        {
            get
            {
                // The cache is set only after the URL has been accepted, so placeholder results
                // are never cached and each read after a failure tries the URL again.
                if (m_cachedImage != null)
                    return m_cachedImage;

                System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();

                if (!string.IsNullOrEmpty(ImageUrl))
                {
                    try
                    {
                        image.BeginInit();
                        image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.Default;
                        // The URL must be absolute. A relative or malformed string makes the Uri
                        // constructor throw, which lands in the catch and yields a 1x1 placeholder
                        // bitmap.
                        image.UriSource = new Uri(ImageUrl, UriKind.Absolute);
                        image.EndInit();
                        m_cachedImage = image;
                    }
                    catch (Exception)
                    {
                        System.Drawing.Image img = new System.Drawing.Bitmap(1, 1);
                        return img.ToImageSource();
                    }
                }
                else
                {
                    System.Drawing.Image img = new System.Drawing.Bitmap(1, 1);
                    return img.ToImageSource();
                }
                return image;
            }
        }

        public string ImageUrl { get; private set; }

        public ProjectInfo ProjectInfo { get; set; }
    }
}
