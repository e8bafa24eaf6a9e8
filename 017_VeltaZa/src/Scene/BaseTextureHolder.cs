/*
 * Wraps a Direct3D base texture with a display name and a process-wide ID, and disposes the
 * texture when the holder is disposed.
 */
using System;
using SlimDX.Direct3D9;

namespace VeltaZa.Scene
{
    public class BaseTextureHolder : IDisposable
    {
        #region Fields

        private static int s_idCounter;

        #endregion

        #region Properties

        /// <summary>
        /// Each holder takes the next value of the shared static counter, starting at 0.
        /// </summary>
        private readonly int m_id = s_idCounter++;

        public int ID
        {
            get { return m_id; }
        }

        public string Name { get; protected set; }

        public BaseTexture BaseTexture { get; protected set; }

        public bool IsLocked { get; set; }

        #endregion

        #region Methods

        public BaseTextureHolder(BaseTexture texture, string name)
        {
            BaseTexture = texture;
            Name = name;
        }

        public virtual void Dispose()
        {
            // Skips a texture that is null or already disposed, so calling Dispose twice does not
            // dispose it again.
            if (BaseTexture != null && !BaseTexture.Disposed)
                BaseTexture.Dispose();
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
