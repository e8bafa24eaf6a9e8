/*
 * Holds the per-entity data the lighting stage draws from. This covers identity, material scalars
 * and texture maps, cube-map and plane-reflection settings, parallax parameters, a transform and a
 * mesh. Name, DatamodelName and Index are set only by the constructor. Everything else is a public
 * mutable field that callers fill in after construction. The forward lighting effect reads Index
 * to look up the render set's visibility flags and reads WireFrame and MaterialDoublesided to
 * choose a rasterizer state. For each draw it also calls GetMaterialShaderStruct, which packs the
 * material scalars into the shader-side struct.
 */
using System.Diagnostics;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    [DebuggerDisplay("Name:{Name} C:{Diffuse} Tx:{DiffuseMap} O:{IsOpaque} M:{HasCubeMapReflection} PR:{HasPlaneReflection} DName:{DatamodelName}")]
    public sealed class DrawingEntity
    {
        public string Name { get; }
        public string DatamodelName { get; }

        /// <summary>
        /// Used as a position in the render set's VisibilityFlags. An Index past the end of that
        /// array means the entity is treated as visible.
        /// </summary>
        public int Index { get; private set; }
        public int LinkedObjectID { get; set; }
        public bool IsOpaque;
        public bool IsAlphaTest;
        public bool IsCastShadows;
        public bool HasPlaneReflection;
        public int PlaneReflectionSetIndex;
        public bool HasCubeMapReflection;
        public bool IsCubeMapLocal;
        public bool MetalMode;
        public bool WireFrame;
        public bool MaterialDoublesided;
        public string MaterialDescription;
        public int CubeMapIndex;
        public Float3 CubeMapPosition;
        public uint CubeMapProxyGeometryType;
        public Float4 CubeMapProxyGeometryData1;
        public Float4 CubeMapProxyGeometryData2;
        public Float4x4 Transform;
        public MeshResource Mesh;
        public Float4 Diffuse;
        public float Ambient;
        public float Emissive;
        public Texture2DResource DiffuseMap;
        public Texture2DResource NormalMap;
        public Texture2DResource ReflectionMap;
        public Texture2DResource GlossinessMap;
        public Texture2DResource StaticCubemap;
        public float Transparency;
        public float Reflectivity;
        public float Brdf0Degree;
        public float Brdf90Degree;
        public float BrdfCurve;
        public float Glossiness;
        public bool GenerateSphereMapTexcoords;
        public float HightMapFactor;
        public float Specular;
        public bool Vxgi_UsedWithVoxelization;
        public float ParallaxFactor;
        public int ParallaxLODThreshold;
        public int ParallaxMinSamples;
        public int ParallaxMaxSamples;

        public DrawingEntity(string name, string dataModelName, int index)
        {
            Name = name;
            DatamodelName = dataModelName;
            Index = index;
            // IsOpaque is the only field given a non-default value here. Every other flag starts
            // false, numbers start at zero and references start null.
            IsOpaque = true;
        }

        public MaterialShaderStruct GetMaterialShaderStruct()
        {
            // Opacity is the complement of Transparency, for example 0.25 transparency gives 0.75
            // opacity. Textures, reflection settings and parallax settings are not part of this
            // struct.
            MaterialShaderStruct res = new MaterialShaderStruct()
            {
                diffuse = Diffuse.RGB(),
                ambient = Ambient,
                emissive = Emissive,
                opacity = 1.0f - Transparency,
                reflectivity = Reflectivity,
                brdf0Degree = Brdf0Degree,
                brdf90Degree = Brdf90Degree,
                brdfCurve = BrdfCurve,
                glossiness = Glossiness,
                specular = Specular,
            };
            // When MetalMode is off, metalMode keeps the struct's default of zero.
            if (MetalMode) res.metalMode = 1.0f;
            return res;
        }
    }
}
