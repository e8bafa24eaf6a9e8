/*
 * Groups regions that share one region material, owner and UV transform. Regions starts empty, and
 * callers fill it through the list because only the property setter is private.
 */
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Geom2D.Shapes;
using System.Collections.Generic;

namespace Priteza.Framework.Materials.MaterialsInfo
{
    internal class TexturedMaterialOnRegionInfo : ModelMaterialObejctInfo
    {
        public TexturedMaterialOnRegionInfo(RegionMaterial material, MaterialOwner materialOwner, AffineTransform regionUVTransform)
        {
            Material = material;
            MaterialOwner = materialOwner;
            RegionUVTransform = regionUVTransform;
            Regions = new List<Region>();
        }

        public RegionMaterial Material { get; private set; }

        public List<Region> Regions { get; private set; }

        public AffineTransform RegionUVTransform { get; private set; }
    }
}
