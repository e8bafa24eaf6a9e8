using System.Drawing;
using System.Windows.Forms;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Which edge line a button draws on its side.
    /// </summary>
    public enum BorderStyles
    {
        Border,
        SeparatorDark,
        SeparatorLight,
        None
    }

    /// <summary>
    /// The wizard's button: a standard button that shows its Icon above the text. The other icons,
    /// colours and borders of the skinned button are kept as set by the designer; the standard
    /// button look is drawn.
    /// </summary>
    public class AdvancedButton : Button
    {
        private Icon m_icon;

        public AdvancedButton()
        {
            TextImageRelation = TextImageRelation.ImageAboveText;
        }

        public Icon Icon
        {
            get
            {
                return m_icon;
            }
            set
            {
                m_icon = value;
                Image = value == null ? null : value.ToBitmap();
            }
        }

        public Icon DisabledIcon { get; set; }

        public Icon IconMouseOver { get; set; }

        public Icon IconMouseDown { get; set; }

        public bool AdvancedMode { get; set; }

        public bool AutoCheck { get; set; }

        public Color BackColorGradient { get; set; }

        public Color ForeColorGradient { get; set; }

        public Color BottomColorGradient { get; set; }

        public Color DarkShadeColor { get; set; }

        public BorderStyles BorderStyleLeft { get; set; }

        public BorderStyles BorderStyleRight { get; set; }

        public string Description { get; set; }

        public Orientation Orientation { get; set; }

        public int TextOffset { get; set; }
    }
}
