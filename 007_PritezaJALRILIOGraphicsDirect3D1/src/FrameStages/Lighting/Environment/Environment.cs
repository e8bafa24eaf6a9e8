/*
 * Describes the scene background. It holds its type, a texture and a mesh with bounds, and sky
 * parameters such as haze, horizon, sun disk and glow. It also holds colors, a yaw and an array of
 * projection matrices.
 */
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment
{
    public struct Environment
    {
        public EnvironmentType EnvironmentType;
        public Texture2DResource Texture;
        public float HorizonHeight;
        public Float4 GroundColor;
        public float Haze;
        public float HorizonBlur;
        public float Multiplier;
        public Float4 NightColor;
        public float RedBlueShift;
        public Float4 RgbUnitConversion;
        public float Saturation;
        public Float3 SunDirection;
        public float SunDiskIntensity;
        public float SunDiskScale;
        public float SunGlowIntensity;
        public MeshResource Mesh;
        public BoundingSphere MeshBounds;
        public float Yaw;
        public Float4x4[] ProjectionMatrices;
    }
}
