/*
 * Holds one light's parameters as public fields: position, direction, color, attenuation, screen
 * bounds, cone angles, IES table range and falloff, with type codes 1 to 6 for the type field.
 * Each Setup method writes only the fields for one light kind and leaves the rest as they were, so
 * the caller sets the common fields and type itself. Because this is a struct, calling a Setup
 * method on a copy leaves the original unchanged.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    using GalmeRel;

    public struct LightShaderStruct
    {
        public const uint LIGHT_TYPE_POINT = 1U;
        public const uint LIGHT_TYPE_SPOT = 2U;
        public const uint LIGHT_TYPE_DIRECTIONAL = 3U;
        public const uint LIGHT_TYPE_IES_DIRECTIONAL = 4U;
        public const uint LIGHT_TYPE_IES_OMNIDIRECTIONAL = 5U;
        public const uint LIGHT_TYPE_POINT_RECESSED = 6U;

        public Float3 position;
        public float attenuationRadius;
        public Float3 direction;
        public uint type;
        public Float3 color;
        public int smIndex;
        public Float4 bounds; //float2 screen space bounds, float depth - min, float depth - max
        public float cosInnerConeAngle;
        public float cosOuterConeAngle;
        public float lumen; //equal 0 if light Explicit light with radius, greater else
        public uint iesOffset;
        public uint iesNumberCandelas;
        public float minRoughness;
        public Float2 distanceFadeMAD;
        public float sourceRadius;
        public float sourceLength;
        public float falloffExponent;
        public bool inverseSquaredFalloff;
        public Float2 dummyLight;

        /// <summary>
        /// Point and directional setup are identical and write only lumen.
        /// </summary>
        public void SetupPointLightParameters(float _lumen)
        {
            lumen = _lumen;
        }

        /// <summary>
        /// Spot setup stores cone angles as cosines, so the caller passes cos of each angle, not
        /// the angle.
        /// </summary>
        public void SetupSpotLightParameters(float _lumen, float cosInnerConeAngleParam, float cosOuterConeAngleParam)
        {
            lumen = _lumen;
            cosInnerConeAngle = cosInnerConeAngleParam;
            cosOuterConeAngle = cosOuterConeAngleParam;
        }

        public void SetupDirectionalLightParameters(float _lumen)
        {
            lumen = _lumen;
        }

        /// <summary>
        /// IES directional setup writes the cone cosines and the IES range but leaves lumen as it
        /// was.
        /// </summary>
        public void SetupDirectionalIesLightParameters(uint offset, uint numberCandelas, float cosInnerConeAngleParam, float cosOuterConeAngleParam)
        {
            cosInnerConeAngle = cosInnerConeAngleParam;
            cosOuterConeAngle = cosOuterConeAngleParam;
            iesOffset = offset;
            iesNumberCandelas = numberCandelas;
        }

        public void SetupOmnidirectionalIesLightParameters(uint offset, uint numberCandelas)
        {
            iesOffset = offset;
            iesNumberCandelas = numberCandelas;
        }
    }
}
