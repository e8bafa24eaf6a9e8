/*
 * Nine watermark positions with display texts. Each MultilanguageString Id equals the member's
 * implicit value, from TopLeft at 0 to Center at 8.
 */
using Priteza.Framework.Skin;

namespace Priteza.Framework.Util
{
    public enum WatermarkPositions
    {
        [MultilanguageString(Id = 0, Text = "TopLeft")]
        TopLeft,
        [MultilanguageString(Id = 1, Text = "TopRight")]
        TopRight,
        /// <summary>
        /// TopMiddle is 2, placed after TopRight, so the values do not run left to right along a
        /// row and give no grid order.
        /// </summary>
        [MultilanguageString(Id = 2, Text = "TopMiddle")]
        TopMiddle,
        [MultilanguageString(Id = 3, Text = "BottomLeft")]
        BottomLeft,
        [MultilanguageString(Id = 4, Text = "BottomRight")]
        BottomRight,
        [MultilanguageString(Id = 5, Text = "BottomMiddle")]
        BottomMiddle,
        [MultilanguageString(Id = 6, Text = "MiddleLeft")]
        MiddleLeft,
        [MultilanguageString(Id = 7, Text = "MiddleRight")]
        MiddleRight,
        [MultilanguageString(Id = 8, Text = "Center")]
        Center
    }
}
