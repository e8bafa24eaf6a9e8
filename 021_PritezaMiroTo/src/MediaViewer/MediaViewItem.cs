/*
 * One entry of the media list: a name and path, selection and picture flags, a thumbnail filled in
 * later, and a panorama icon shared by all entries. Setters pass their property name to the
 * inherited SetValue. Equality uses name and path, and the hash code combines the same two values
 * so the two stay consistent.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using WPFControls.Utils;
using System.Windows.Media;
using static Priteza.Framework.Get;
using Priteza.Utils.WPF;
using Priteza.MiroTo.ProjectBrowser;


namespace Priteza.MiroTo.MediaViewer
{
    public class MediaViewItem : INPCItem
    {
        private bool m_isSelectedItem = false;
        private bool m_isImage = false;
        /// <summary>
        /// Static: loaded from the skin by the first constructor and shared by every item; setting
        /// PanoramaImage changes it for all items, though the setter runs on only one.
        /// </summary>
        private static ImageSource m_panoramaImage;
        private ImageSource m_thumbnail;

        public MediaViewItem(string name, string path)
        {
            Name = name;
            Path = path;
            // Set once from the path at construction; it changes afterwards only through its
            // setter.
            IsImage = MediaDataProcessor.IsPicture(path);
            if (m_panoramaImage == null)
            {
                m_panoramaImage = SkinManager.GetImageById(@"Main\Panorama.png").ToImageSource();
            }
        }

        public string Name
        {
            get; private set;
        }

        public string Path
        {
            get; private set;
        }

        public bool IsSelectedItem
        {
            get => m_isSelectedItem;

            set
            {
                SetValue(ref m_isSelectedItem, value, nameof(IsSelectedItem));
            }
        }

        public ImageSource Thumbnail
        {
            get
            {
                // Until a thumbnail is set, each read returns a new 1x1 blank rather than null.
                var retVal = GetThumbnail();
                return retVal;
            }

            set
            {
                SetValue(ref m_thumbnail, value, nameof(Thumbnail));
            }
        }

        private ImageSource GetThumbnail()
        {
            if (m_thumbnail == null)
            {
                return new Bitmap(1, 1).ToImageSource();
            }
            return m_thumbnail;
        }

        public override bool Equals(object obj)
        {
            var mvObj = obj as MediaViewItem;
            return (mvObj != null) && (Name == mvObj.Name) && (Path == mvObj.Path);
        }

        public bool IsImage
        {
            get => m_isImage;

            set
            {
                SetValue(ref m_isImage, value, nameof(IsImage));
            }
        }

        public ImageSource PanoramaImage
        {
            get => m_panoramaImage;

            set
            {
                SetValue(ref m_panoramaImage, value, nameof(PanoramaImage));
            }
        }

        /// <summary>
        /// Combines the hashes of Name and Path, the fields Equals compares, so equal items hash
        /// alike; EqualityComparer gives 0 for a null string.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 193482316;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Path);
            return hashCode;
        }
    }
}
