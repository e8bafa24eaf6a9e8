/*
 * Wraps a Direct3D9 2D texture and records at construction its top-level width and height, whether
 * it has an alpha channel, and whether its name contains _bh16.
 */
using SlimDX.Direct3D9;
using GalmeRel;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering;

namespace VeltaZa.Scene
{
    public class Texture2DHolder : BaseTextureHolder
    {

        #region Variables

        private readonly Texture m_texture2D;

        #endregion

        #region Constructors

        public Texture2DHolder(Texture texture, string name, bool hasAlphaChannel) :
            base(texture, name)
        {
            m_texture2D = texture;
            // With a null texture every property keeps its default: zero dimensions and both flags
            // false. The Contains test is case-sensitive.
            if (m_texture2D != null)
            {
                SurfaceDescription desc = m_texture2D.GetLevelDescription(0);
                Dimensions = new Float2(desc.Width, desc.Height);
                HasAlphaChannel = hasAlphaChannel;
                IsBh16 = Name.Contains("_bh16");
            }
        }

        #endregion

        #region Properties

        public Float2 Dimensions
        {
            get;
            private set;
        }

        /// <summary>
        /// The underling Texture2D
        /// </summary>
        public Texture Texture
        {
            get { return m_texture2D; }
        }

        public bool HasAlphaChannel
        {
            get;
            private set;
        }

        public bool IsBh16
        {
            get;
            private set;
        }

        #endregion
    }
}
