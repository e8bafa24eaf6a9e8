namespace Priteza.JALRILIO.Portals
{
    using GalmeRel;

    /// <summary>Portal build properties.</summary>
    public struct BuildProperties
    {
        /// <summary>Index of a viewport.</summary>
        public int ViewportIndex;

        /// <summary>Scene bounds.</summary>
        public BoundingSphere SceneBounds;

        /// <summary>Entitis bounds.</summary>
        public BoundingSphere[] EntitiesBounds;

        /// <summary>Entitis bounding boxes.</summary>
        public BoundingBoxN<Float3>[] EntitiesBBoxes;

        /// <summary>Max plane reflection level.</summary>
        public int MaxPlaneReflectionLevel;

        /// <summary>Minimal first level plane reflection pass per level 1.</summary>
        public float MinPlaneReflectionPassPerLevel1;

        /// <summary>Minimal first level plane reflection pass per level 2.</summary>
        public float MinPlaneReflectionPassPerLevel2;

        /// <summary>Minimal first level plane glossiness pass per level 1.</summary>
        public float MinPlaneGlossinessPassPerLevel1;

        /// <summary>Minimal first level plane glossiness pass per level 2.</summary>
        public float MinPlaneGlossinessPassPerLevel2;
    }
}
