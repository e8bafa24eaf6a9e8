/*
 * Wraps a Direct3D 9 cube texture together with its position, static flag, background colour and
 * edge length. It keeps the base holder's texture in step with the cube texture, and a disposed
 * holder is treated as failed.
 */
using SlimDX.Direct3D9;
using GalmeRel;

namespace VeltaZa.Scene
{
    /// <summary>
    /// Класс, который хранит указатель на CubeTexture
    /// </summary>
    public class CubeTextureHolder : BaseTextureHolder
    {

        private CubeTexture m_cubeTexture;
        public CubeTexture CubeTexture
        {
            get { return m_cubeTexture; }
            set
            {
                // Both references are written here, so the base holder and this typed field always
                // point at the same texture.
                m_cubeTexture = value;
                this.BaseTexture = value;
            }
        }

        public Float3 Position { get; set; }

        public bool IsStatic { get; set; }

        public bool IsFailed { get; set; }

        public Float4 BackgroundColor { get; set; }

        public int EdgeLenght { get; set; }

        public static CubeTextureHolder FailHolder
        {
            // Builds a fresh instance on every call, with no texture, an empty name and an edge
            // length of -1.
            get { return new CubeTextureHolder() {EdgeLenght = -1 , IsFailed = true }; }
        }

        public CubeTextureHolder() : this(null, string.Empty)
        {
            
        }

        public CubeTextureHolder(CubeTexture texture, string name)
            :base (texture, name)
        {
            this.CubeTexture = texture;
            
        }

        public override void Dispose()
        {
            base.Dispose();
            IsFailed = true;
        }

    }

}
