/*
 * Wraps one tile composition for the list view with three thumbnail slots, a selection flag and a
 * regeneration flag. Property changes go through SetValue from the INPCItem base with the property
 * name. Each thumbnail getter fills an empty slot lazily from the current project folder's
 * "preview.jpg". If that file is missing or unreadable, it caches a 1×1 bitmap, so the slot never
 * stays null once read. SetImages later overwrites the slots with the generated previews.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;

namespace WPFControls.TileComposition
{
    public class TileCompositionListViewtem : Utils.INPCItem
    {
        public TilingComposition Composition { get; private set; }

        public TileCompositionListViewtem(TilingComposition item)
        {
            Composition = item;
            // The name is copied once at construction, and the list view's UpdateItem matches
            // previews by this copy.
            Name = item.Name;
            IsSelected = false;
        }

        public string FilePath { get; }
        public bool IsCurrentProject { get; }
        public string Name { get; private set; }
        ImageSource m_cachedImage1;
        ImageSource m_cachedImage2;
        ImageSource m_cachedImage3;

        public ImageSource Thumbnail1
        {
            // The file is loaded only on the first read or after the cache is cleared; later reads
            // return the cached source. The same is true for Thumbnail2 and Thumbnail3, which all
            // read the same file.
            get
            {
                if (m_cachedImage1 != null)
                {
                    return m_cachedImage1;
                }

                Image lowResPreview = null;
                lowResPreview = GetCurrentProjectPreview(Path.Combine(Get.DocumentManager.CurrentProjectFolder, "preview.jpg"));
                if (lowResPreview == null)
                {
                    lowResPreview = new Bitmap(1, 1);
                }

                m_cachedImage1 = lowResPreview.ToImageSource();
                return m_cachedImage1;
            }

            // Assigning null clears the cache, so the next read loads the file again.
            set { SetValue(ref m_cachedImage1, value, "Thumbnail1");}
        }

        public ImageSource Thumbnail2
        {
            get
            {
                if (m_cachedImage2 != null)
                {
                    return m_cachedImage2;
                }

                Image lowResPreview = null;
                lowResPreview = GetCurrentProjectPreview(Path.Combine(Get.DocumentManager.CurrentProjectFolder, "preview.jpg"));
                if (lowResPreview == null)
                {
                    lowResPreview = new Bitmap(1, 1);
                }

                m_cachedImage2 = lowResPreview.ToImageSource();
                return m_cachedImage2;
            }
            set { SetValue(ref m_cachedImage2, value, "Thumbnail2"); }
        }

        public ImageSource Thumbnail3
        {
            get
            {
                if (m_cachedImage3 != null)
                {
                    return m_cachedImage3;
                }

                Image lowResPreview = null;
                lowResPreview = GetCurrentProjectPreview(Path.Combine(Get.DocumentManager.CurrentProjectFolder, "preview.jpg"));
                if (lowResPreview == null)
                {
                    lowResPreview = new Bitmap(1, 1);
                }

                m_cachedImage3 = lowResPreview.ToImageSource();
                return m_cachedImage3;
            }
            set { SetValue(ref m_cachedImage3, value, "Thumbnail3"); }
        }

        /// <summary>
        /// Fills slots in order from the first three images. A shorter list leaves the remaining
        /// slots as they were, extra images are ignored, and a null list changes nothing.
        /// </summary>
        public void SetImages(List<Image> images)
        {
            if (images == null) return;
            if (images.Count > 0)
            {
                Thumbnail1 = images[0].ToImageSource();
            }

            if (images.Count > 1)
            { 
                Thumbnail2 = images[1].ToImageSource();
            }

            if (images.Count > 2)
            {
                Thumbnail3 = images[2].ToImageSource();
            }
        }

        /// <summary>
        /// Returns null when the file is missing, when ImageUtil reports a failed read, or on any
        /// exception, so callers only need to handle null.
        /// </summary>
        public Image GetCurrentProjectPreview(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return null;
                }

                Image image;
                if (!ImageUtil.TryReadImageFromFile(fileName, out image, true))
                {
                    return null;
                }

                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        bool m_isSelected;
        public bool IsSelected
        {
            get { return m_isSelected; }
            set { SetValue(ref m_isSelected, value, nameof(IsSelected)); }
        }
        private bool m_regeneratePreview;

        /// <summary>
        /// Set to true by the list view's SetNeedUpdateImage and cleared by UpdateItem when new
        /// images are applied.
        /// </summary>
        public bool RegeneratePreview
        {
            get => m_regeneratePreview;
            set => SetValue(ref m_regeneratePreview, value, nameof(RegeneratePreview));
        }
    }
}
