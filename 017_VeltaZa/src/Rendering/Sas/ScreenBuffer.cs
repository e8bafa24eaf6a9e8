/*
 * Groups a named texture, its surface and an effect handle so they can be released together. The
 * constructor tags the texture with the name. Dispose releases the texture, then the surface only
 * when it is not already disposed, then the handle.
 */
using System;
using SlimDX;
using SlimDX.Direct3D9;

namespace VeltaZa.Rendering.Sas
{
    public class ScreenBuffer : IDisposable
    {
        public string Name { get; private set; }

        public Texture Texture { get; private set; }
        public Surface Surface { get; private set; }
        public EffectHandle Handle { get; private set; }

        public ScreenBuffer(string name, Texture texture, Surface surface, EffectHandle handle)
        {
            Name = name;
            Texture = texture;
            Texture.Tag = Name;
            Surface = surface;
            Handle = handle;
        }

        public void Dispose()
        {
            Texture.Dispose();
            if (!Surface.Disposed)
                Surface.Dispose();
            Handle.Dispose();
        }
    }
}
