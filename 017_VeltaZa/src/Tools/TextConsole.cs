/*
 * Draws lines of text on screen with a Direct3D 9 sprite and font, laid out like a console: Write
 * draws at Location, and WriteLine moves Location down by LineHeight. It follows the IResource
 * lifecycle. Initialize creates the font and sprite, OnUnloadContent and OnLoadContent release and
 * restore them around a device loss, and Dispose frees them. Drawing calls go between Begin and
 * End. Changing the font name, size or weight marks the font dirty, so the next Write rebuilds it.
 */
using System.Drawing;
using SlimDX.Direct3D9;
using Font = SlimDX.Direct3D9.Font;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;

namespace VeltaZa.Tools
{
    /// <summary>
    /// Used to show texts in 3D space.
    /// </summary>
    public sealed class TextConsole : IResource
    {
        private GraphicsDeviceManager m_manager;
        private Sprite m_sprite;
        private Font m_font;
        private string m_fontName;
        private int m_fontSize;
        private FontWeight m_fontWeight;
        /// <summary>
        /// Set by the font property setters when a value actually changes, and cleared when
        /// CreateFont rebuilds the font.
        /// </summary>
        private bool m_dirty;

        #region Fields

        /// <summary>
        /// Position of the text
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// Color of the text
        /// </summary>
        public GalmeRel.Float4 ForegroundColor { get; set; }

        /// <summary>
        /// Line height
        /// </summary>
        public int LineHeight { get; set; }

        /// <summary>
        /// Font name
        /// </summary>
        public string FontName
        {
            get { return m_fontName; }
            set
            {
                // Returning early on an unchanged value avoids rebuilding the font for nothing.
                if (m_fontName == value) return;
                m_fontName = value;
                m_dirty = true;
            }
        }

        /// <summary>
        /// Font size
        /// </summary>
        public int FontSize
        {
            get { return m_fontSize; }
            set
            {
                if (m_fontSize == value) return;
                m_fontSize = value;
                m_dirty = true;
            }
        }

        /// <summary>
        /// Font weight
        /// </summary>
        public FontWeight FontWeight
        {
            get { return m_fontWeight; }
            set
            {
                if (m_fontWeight == value) return;
                m_fontWeight = value;
                m_dirty = true;
            }
        }

        #endregion

        #region Constractor

        /// <summary>
        /// Creates a new instance of <code>TextConsole</code>.
        /// </summary>
        public TextConsole()
        {
            // These assignments go through the setters, so m_dirty is already true before
            // Initialize; the CreateFont call in Initialize clears it.
            FontSize = 15;
            LineHeight = 15;
            FontWeight = FontWeight.Bold;
            FontName = "Arial";
            // ToSlimDXColor4 reads W as alpha, so this value is opaque white.
            ForegroundColor = new GalmeRel.Float4(1, 1, 1, 1);
        }

        #endregion

        #region IResource Members


        /// <summary>
        /// Called to initialize and prepare this resource for use.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            // Must run before any Write, Begin or End, because those use the device, font and
            // sprite set up here.
            m_manager = graphicsDeviceManager;
            CreateFont();
            m_sprite = new Sprite(m_manager.Direct3D9.Device);
        }


        /// <summary>
        /// Called by the system upon initialize, restore or activate device.
        /// </summary>
        public void OnLoadContent()
        {
            // The font and sprite hold device-dependent resources that have to be recreated after
            // a device reset.
            m_font.OnResetDevice();
            m_sprite.OnResetDevice();
        }

        /// <summary>
        /// Called by the system upon lost the device.
        /// </summary>
        public void OnUnloadContent()
        {
            // Releases those resources so the device can be reset; OnLoadContent restores them
            // afterwards.
            m_font.OnLostDevice();
            m_sprite.OnLostDevice();
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        public void Dispose()
        {
            m_font.Dispose();
            m_sprite.Dispose();
            m_font = null;
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the specified string to the console.
        /// </summary>
        /// <param name="text">The value to write.</param>
        public void Write(string text)
        {
            // Rebuilds the font on the first draw after a property change, so several changes in a
            // row cost only one rebuild.
            if (m_dirty)
                CreateFont();
            // Write does not move Location; only WriteLine does, so two Write calls in a row draw
            // over each other.
            m_font.DrawString(m_sprite, text, Location.X, Location.Y, ForegroundColor.ToSlimDXColor4());
        }

        /// <summary>
        /// Writes the current line terminator to the text console.
        /// </summary>
        public void WriteLine()
        {
            // Keeps X and moves down one line. For example, Y = 10 with LineHeight 15 becomes 25.
            Location = new Point(Location.X, Location.Y + LineHeight);
        }

        /// <summary>
        /// Writes the text representation of the specified object, followed by the
        /// current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="text">The value to write.</param>
        public void WriteLine(string text)
        {
            Write(text);
            WriteLine();
        }

        /// <summary>
        /// Prepare device for text writing.
        /// </summary>
        public void Begin()
        {
            // Alpha blending lets the color's alpha take effect, and SortTexture groups the queued
            // draws by texture.
            m_sprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortTexture);
        }

        /// <summary>
        /// Stops prepareing device for text writing.
        /// </summary>
        public void End()
        {
            m_sprite.End();
        }

        #endregion

        #region Private Methods

        private void CreateFont()
        {
            // The old font is disposed first so its device resources are freed before the
            // replacement is created.
            if (m_font != null) m_font.Dispose();
            m_dirty = false;
            // FontSize is the character height and a width of 0 lets the width follow from it.
            // This needs m_manager, so it works only after Initialize.
            m_font = new Font(m_manager.Direct3D9.Device, FontSize, 0, FontWeight, 0
                              , false, CharacterSet.Default, Precision.TrueType, FontQuality.ClearTypeNatural,
                              PitchAndFamily.Default, FontName);
        }

        #endregion
    }
}
