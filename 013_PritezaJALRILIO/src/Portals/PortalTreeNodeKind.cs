namespace Priteza.JALRILIO.Portals
{
    /// <summary>Represents tree node kind.</summary>
    public enum PortalTreeNodeKind
    {
        /// <summary>Unknown node type.</summary>
        Unknown,

        /// <summary>Corresponds to camera.</summary>
        Camera,

        /// <summary>Corresponds to plane reflection map of level 1.</summary>
        PlaneReflectionLevel1,

        /// <summary>Corresponds to plane reflection map of level 2.</summary>
        PlaneReflectionLevel2,

        /// <summary>Corresponds to cube reflection map</summary>
        CubeReflectionMap,

        /// <summary>Corresponds to cube reflection map +x-th face</summary>
        CubeReflectionMapFacePositiveX,

        /// <summary>Corresponds to cube reflection map -x-th face</summary>
        CubeReflectionMapFaceNegativeX,

        /// <summary>Corresponds to cube reflection map +y-th face</summary>
        CubeReflectionMapFacePositiveY,

        /// <summary>Corresponds to cube reflection map -y-th face</summary>
        CubeReflectionMapFaceNegativeY,

        /// <summary>Corresponds to cube reflection map +z-th face</summary>
        CubeReflectionMapFacePositiveZ,

        /// <summary>Corresponds to cube reflection map -z-th face</summary>
        CubeReflectionMapFaceNegativeZ,

        /// <summary>Directional light source kind.</summary>
        DirectionalLightSource,

        /// <summary>Omnidirectional light source kind.</summary>
        OmnidirectionalLightSource,

        /// <summary>Each face of omnidirectional light source kind.</summary>
        OmnidirectionalLightSourceFace
    }
}
