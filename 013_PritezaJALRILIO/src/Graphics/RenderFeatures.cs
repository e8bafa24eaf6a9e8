namespace Priteza.JALRILIO.Graphics
{
    using System;

    /// <summary>Render features.</summary>
    [Flags]
    public enum RenderFeatures
    {
        /// <summary>Indicates of there no render features enabled.</summary>
        None = 0,

        /// <summary>Indicates if lighting is enabled.</summary>
        Lighting = 1 << 0,

        /// <summary>Indicates if plane reflection effect is enables.</summary>
        PlaneReflection = Lighting | (1 << 4),

        /// <summary>Indicates if cube reflections effect is enables.</summary>
        ReflectionProbes = Lighting | (1 << 5),

        /// <summary>Indicates if screen space reflections effect is enables.</summary>
        ScreenSpaceReflection = Lighting | (1 << 6),

        /// <summary>Indicates if shadows effect is enables.</summary>
        ShadowMaps = Lighting | (1 << 7),

        /// <summary>Indicates if Ambient Occlusion is enables.</summary>
        AmbientOcclusion = Lighting | (1 << 8),

        /// <summary>Indicates if Depth of Field effect is enables.</summary>
        ReflectinDOF = Lighting | (1 << 9),

        /// <summary>Indicates if support of high dynamical range rendering.</summary>
        HDR = Lighting | (1 << 10),

        /// <summary>Indicates if Global Illumination effect is enables.</summary>
        GI = Lighting | (1 << 11),

        /// <summary>Indicates if post process effect is enables.</summary>
        PostProcess = (1 << 1),

        /// <summary>Indicates if Graphical User Interface effect is enables.</summary>
        Gui = (1 << 2),

        /// <summary>Indicates if console is enables.</summary>
        Console = Gui | (1 << 3),

        /// <summary>Default rendering features.</summary>
        Default = Lighting | PostProcess | Gui | PlaneReflection | ReflectionProbes | ScreenSpaceReflection | ShadowMaps | AmbientOcclusion | ReflectinDOF | HDR
    }
}
