/*
 * Holds five tile overlay images, fetched from the skin manager by id under the TileDBBrowser
 * folder and cached in static fields. Each property getter checks only its own field. When that
 * field is null, the getter calls InitResources, which reloads all five images through the private
 * setters. So the first read of any one property fills every field, and a later read of a property
 * whose image came back null reloads all five again.
 */
using System.Drawing;
using System.Linq;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// Class to handle all the ImageList Tile Resources such as the info image lazy loader
    /// </summary>
    public static class ImageListViewItemTileResources
    {
        #region Variables
        public static Image m_infoImage;
        public static Image m_MT_Image;
        internal static Image m_HQ_Image;
        public static Image m_TilePatternImage;
        public static Image m_TilePatternMissingImage;
        #endregion
        #region Public Methods
        /// <summary>
        /// Reassigns all five images on each call, replacing any earlier references. It can be
        /// called up front to load eagerly, or it runs from whichever getter first finds its field
        /// null.
        /// </summary>
        public static void InitResources()
        {
            InfoImage = Get.SkinManager.GetImageById(@"TileDBBrowser\Info.png");
            MT_Image = Get.SkinManager.GetImageById(@"TileDBBrowser\MT.png");
            HQ_Image = Get.SkinManager.GetImageById(@"TileDBBrowser\HQ.png");
            TilePatternImage = Get.SkinManager.GetImageById(@"TileDBBrowser\TilePattern.png");
            TilePatternMissingImage = Get.SkinManager.GetImageById(@"TileDBBrowser\TilePattern_Missing.png");
        }
        #endregion
        #region Properties
        #region InfoImage
        /// <summary>
        /// This property lazy loads the info image from SkinManager
        /// </summary>
        public static Image InfoImage
        {
            get
            {
                // The null check is the only cache test, so setting the field to null from outside
                // makes the next read reload all five images. The fields are not private, so
                // outside code can do this.
                if (m_infoImage == null)//lazy initialization
                {
                    InitResources();
                }
                return m_infoImage;
            }
            private set
            {
                m_infoImage = value;
            }
        }
        //MT_Image
        public static Image MT_Image
        {
            get
            {
                if (m_MT_Image == null) //lazy initialization
                {
                    InitResources();
                }
                return m_MT_Image;
            }
            private set
            {
                m_MT_Image = value;
            }
        }
        /// <summary>
        /// Its backing field is internal rather than public, but it loads and caches the same way
        /// as the other four.
        /// </summary>
        public static Image HQ_Image
        {
            get
            {
                if (m_HQ_Image == null) //lazy initialization
                {
                    InitResources();
                }
                return m_HQ_Image;
            }
            private set
            {
                m_HQ_Image = value;
            }
        }
        //TilePattern
        public static Image TilePatternImage
        {
            get
            {
                if (m_TilePatternImage == null) //lazy initialization
                {
                    InitResources();
                }
                return m_TilePatternImage;
            }
            private set
            {
                m_TilePatternImage = value;
            }
        }
        //TilePatternMissing
        public static Image TilePatternMissingImage
        {
            get
            {
                if (m_TilePatternMissingImage == null) //lazy initialization
                {
                    InitResources();
                }
                return m_TilePatternMissingImage;
            }
            private set
            {
                m_TilePatternMissingImage = value;
            }
        }
        #endregion
        #endregion
    }
}
