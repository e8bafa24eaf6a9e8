/*
 * Holds one Direct3D9 font, which FontManager.CreateFont returns.
 */
using SlimDX.Direct3D9;

namespace VeltaZa.Rendering
{
    public class FontHolder
    {
        public Font Font { get; private set; }


        public FontHolder(Font font)
        {
            Font = font;
        }

    }
}
