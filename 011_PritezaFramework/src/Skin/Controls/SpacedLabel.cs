/*
 * A label that draws its text itself, line by line, with a fixed extra gap between lines. Setting
 * Text also splits it into m_singleLineArray, and painting, GetHeight and GetWidth all work from
 * that array. Line height is the measured height of "X" in the label's font plus Spacing. Lines
 * are drawn in the skin font color. Only the three center alignments are centered horizontally;
 * every other alignment starts at the left edge.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    using System.Drawing;

    /// <summary>
    /// Special label than can produce line spacing
    /// </summary>
    public class SpacedLabel : Label
    {
        #region Fields (2) 
        /// <summary>
        /// Starts empty, so OnPaint and the size helpers work before Text is first set.
        /// </summary>
        private string[] m_singleLineArray = new string[0];

        /// <summary>
        /// Gets or sets the additional spacing surrounding the string.
        /// </summary>
        public float Spacing { get; set; }

        #endregion Fields 

        #region Constructors (1) 

        public SpacedLabel()
        {
        }
        #endregion Constructors 
        #region Methods (4) 

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gfx = e.Graphics;
            Rectangle rect = this.ClientRectangle;

            float stringHeight = gfx.MeasureString("X", this.Font).Height;
            stringHeight += this.Spacing;

            using(Brush b = new SolidBrush(ColorSchema.FontColor))
            {
                for(int i = 0; i < m_singleLineArray.Length; i++)
                {
                    int athwartCoord = rect.Left;
                    int alongCoord = (int)(rect.Top + i * stringHeight);

                    if(this.TextAlign == ContentAlignment.MiddleCenter || this.TextAlign == ContentAlignment.TopCenter ||
                     this.TextAlign == ContentAlignment.BottomCenter)
                    {
                        int textWidth = (int)gfx.MeasureString(m_singleLineArray[i], this.Font).Width;
                        // Centering uses the client width. For example, a 120 pixel wide line in a
                        // 200 pixel wide label starts at x = 40.
                        athwartCoord = (rect.Width - textWidth) / 2;
                    }

                    gfx.DrawString(m_singleLineArray[i], this.Font, b, athwartCoord, alongCoord);
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Carriage returns are dropped and empty entries removed. For example,
                // "a\r\n\r\nb" becomes two lines, "a" and "b", so blank lines take no vertical
                // space.
                m_singleLineArray = (value ?? "").Replace("\r", "").Split(new char[] { '\n' },
                                                                                        System.StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// Gets the height which is sufficient to fully draw the lines regarding the spacing.
        /// </summary>
        public int GetHeight()
        {
            // With no lines, the current Height is returned unchanged.
            int height = this.Height;
            if(m_singleLineArray.Length > 0)
            {
                float stringHeight;
                using(Graphics gfx = this.CreateGraphics())
                {
                    stringHeight = gfx.MeasureString("X", this.Font).Height;
                }

                height = 0;

                for(int i = 0; i < m_singleLineArray.Length; i++)
                {
                    // Each line's height is truncated on its own. For example, 15.6 plus Spacing 3
                    // gives 18.6, which becomes 18 per line, or 54 for three lines.
                    height += (int)(stringHeight + this.Spacing);
                }
            }

            return height;
        }

        /// <summary>
        /// Gets the width regarding all the lines.
        /// </summary>
        public int GetWidth()
        {
            // Returns the widest measured line, or the current Width when there are no lines.
            int width = this.Width;
            if(m_singleLineArray.Length > 0)
            {
                using(Graphics gfx = this.CreateGraphics())
                {
                    width = (int)gfx.MeasureString(m_singleLineArray[0], this.Font).Width;
                    for(int i = 1; i < m_singleLineArray.Length; i++)
                    {
                        if(width < (int)gfx.MeasureString(m_singleLineArray[i], this.Font).Width)
                        {
                            width = (int)gfx.MeasureString(m_singleLineArray[i], this.Font).Width;
                        }
                    }
                }
            }

            return width;
        }
        #endregion Methods 
    }
}
