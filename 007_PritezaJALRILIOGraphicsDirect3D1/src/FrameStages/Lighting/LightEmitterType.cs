namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Emitter kinds of <see cref="LightShaderStruct.type"/>, by the light type codes the shader
    /// understands.
    /// </summary>
    public static class LightEmitterType
    {
        public const uint PointLight = LightShaderStruct.LIGHT_TYPE_POINT;
        public const uint SpotLight = LightShaderStruct.LIGHT_TYPE_SPOT;
        public const uint DirectionalLight = LightShaderStruct.LIGHT_TYPE_DIRECTIONAL;
        public const uint SpotLightIES = LightShaderStruct.LIGHT_TYPE_IES_DIRECTIONAL;
        public const uint PointLightIES = LightShaderStruct.LIGHT_TYPE_IES_OMNIDIRECTIONAL;
        public const uint SphereAreaLight = LightShaderStruct.LIGHT_TYPE_POINT_RECESSED;
    }
}
