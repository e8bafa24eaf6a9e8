/*
 * Holds a bump map texture through Texture2DHolder, passing false as the base's third argument,
 * and keeps the supplied parallax factor as BumpFactor.
 */
using SlimDX.Direct3D9;

namespace VeltaZa.Scene
{
    public class BumpMapHolder : Texture2DHolder
    {
        #region Properties

        public float BumpFactor { get; private set; }

        #endregion

        #region Methods

        public BumpMapHolder(Texture texture, string name, float parallaxFactor)
            : base(texture, name, false)
        {
            BumpFactor = parallaxFactor;
        }

        #endregion
    }
}
