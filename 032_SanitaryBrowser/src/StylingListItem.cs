/*
 * Wraps a styling's display name and image path as a landing-grid item whose image is decoded from
 * that path on demand through ImageUtil.
 */
using Priteza.Framework.Util;
using WPFControls.LandingControl;

namespace SanitaryBrowser
{
    public class StylingListItem : SeriesLandingListItem
    {
        string m_imagePath;

        public StylingListItem(string name, string imagePath)
        {
            Name = name;
            m_imagePath = imagePath;
        }

        public override System.Drawing.Image LoadImage()
        {
            return ImageUtil.DecodeVsJpeg(m_imagePath, true);
        }
    }
}
