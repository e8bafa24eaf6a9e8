/*
 * Declares a settable Color and a Render call that takes a Direct3D9 device.
 */
using System.Drawing;
using SlimDX.Direct3D9;

namespace VeltaZa.Scene.Primitives
{
    public interface IPrimitive
    {
        Color Color { get; set; }

        void Render(Device device);
    }
}
