namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing
{
    /// <summary>Constant buffer registers (b#) of the anti-aliasing pixel shaders.</summary>
    public enum PS_CBUFFER_SLOTS
    {
        TEMPORAL_CONSTS = 0,
        FXAA_CONSTS = 1,
    }

    /// <summary>Sampler registers (s#) of the anti-aliasing pixel shaders.</summary>
    public enum PS_SAMPLERS
    {
        ANISOTROPIC_WRAP = 3,
    }
}
