/*
 * Option enumerations for the renderer settings, such as debug view, filter type, jitter pattern,
 * rendering technique, shadow technique and quality, reflection blending and specular tracing
 * filter.
 */
namespace VeltaZa.Exporter.EvdaNor
{
    public enum DebugMode
    {
        NoDebugRendering,
        ALLOCATION_MAP,
        OPACITY_TEXTURE,
        EMITTANCE_TEXTURE,
        IRRADIANCE_TEXTURE,
        VoxelizationOutput
    }

    public enum DilationModes
    {
        CenterAverate,
        DilateNearestDepth,
        DilateGreatestVelocity
    }

    public enum FilterTypes
    {
        Box,
        Triangle,
        Gaussian,
        BlackmanHarris,
        Smoothstep,
        BSpline,
        CatmullRom,
        Mitchell,
        GeneralizedCubic,
        Sinc
    }

    public enum FxaaPreset
    {
        Three,
        Five
    }
    
    /// <summary>
    /// Flag values start at 2: None is 2, PM1 is 4, PM2 is 8, and PM1AndPM2 is their union, 12. A
    /// value of 0 therefore matches no named member.
    /// </summary>
    [System.Flags]
    public enum GIplaneMirrorLevel
    {
        None = 1 << 1,
        PM1= 1 << 2,
        PM2 = 1 << 3,
        PM1AndPM2 = PM1 | PM2
    }
    
    public enum HbaoResolutionModes
    {
        HALF_RES_AO,
        FULL_RES_AO
    }
    
    public enum JitterModes
    {
        None,
        Uniform2x,
        Hammersley4x,
        Hammersley8x,
        Hammersley16x
    }

    public enum NeighborhoodClampModes
    {
        Disabled,
        RGB_Clamp,
        RGB_Clip,
        Variance_Clip,
    }
    
    public enum RenderingTechnique
    {
        Defered,
        DeferedPlus,
        Forward
    }
   
    /// <summary>
    /// Ultra is set explicitly to 4, so the values are 0, 1, 2 and 4, and 3 has no name.
    /// </summary>
    public enum ShadowPoissonQuality
    {
        Low,
        Average,
        High,
        Ultra=4
    }

    public enum ShadowTechniqueType
    {
        Hard,
        PCF,
        PCSS
    }
    
    public enum ReflectionBlendingType
    {
        Simple,
        SATBoxLQ,
        SATBoxMQ,
        SATBoxHQ,
        Bokeh
    }
    
    public enum SpecularTracingFilter
    {
        FILTER_NONE,
        FILTER_TEMPORAL,
        FILTER_SIMPLE
    }
}
