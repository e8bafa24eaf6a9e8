using System;

namespace VeltaZa.Scene.Settings
{
    /// <summary>
    /// Flags combine with |. None is zero, and All sets every bit below the sign bit, so it also
    /// covers members added later.
    /// </summary>
    [Flags]
    public enum Reflection
    {
        None = 0x0,

        // Summary:
        //     Stencil mirror effect
        //     Must by enabled with support of effects
        StencilMirror = 0x1,

        // Summary:
        //     Chrome effect
        //     Must by enabled with support of effects
        Chrome = 0x2,

        // Summary:
        //     Ceramics effect
        //     Must by enabled with support of effects
        Ceramics = 0x4,

        // Summary:
        //     Glossiness effect
        //     Must by enabled with support of effects
        Glossiness = 0x8,

        All = 0x7fffffff
    }
}
