/*
 * Wraps one roof construction for display in the roof list. It holds the construction, a display
 * name read from it once in the constructor, and a thumbnail; selection and thumbnail changes go
 * through the base class's SetValue.
 */
using System;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using WPFControls.Utils;

namespace WPFControls.Explorers.RoofExplorer
{
    public class RoofItem : INPCItem, IDisposable
    {
        private bool m_isSelected;
        private ImageSource m_thumbnail;

        public RoofItem(Construction sourceType, ImageSource thumbnail)
        {
            SourceType = sourceType;
            Name = Get.GetObjectName(sourceType);
            Thumbnail = thumbnail;
        }

        public Construction SourceType { get; set; }

        public string Name { get; set; }

        public bool IsSelectedItem
        {
            get { return m_isSelected; }
            set
            {
                SetValue(ref m_isSelected, value);
            }
        }

        public ImageSource Thumbnail
        {
            get { return m_thumbnail; }
            set
            {
                SetValue(ref m_thumbnail, value);
            }
        }

        /// <summary>
        /// Releases the construction and the image; Thumbnail is cleared through its setter, so it
        /// passes through SetValue.
        /// </summary>
        public void Dispose()
        {
            SourceType = null;
            Thumbnail = null;
        }
    }
}
