/*
 * Holds material records for the parts of a model. RoomObjectMaterialInfo pairs a material with
 * the fixed RoomObject owner. Object3DMaterialInfo links a material to a parent of any type and to
 * the 3D parts using it. TexturedMaterialInfo adds the surface area and UV transform for a region
 * material.
 */
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using System.Collections.Generic;

namespace Priteza.Framework.Materials.MaterialsInfo
{
    internal class RoomObjectMaterialInfo : ModelMaterialObejctInfo
    {
        public RoomObjectMaterialInfo(Material material)
        {
            Material = material;
            // The owner is fixed here rather than taken as an argument, so every instance reports
            // RoomObject.
            MaterialOwner = MaterialOwner.RoomObject;
        }

        public Material Material { get; private set; }
    }
}

namespace Priteza.Framework.Materials.MaterialsInfo
{
    public class Object3DMaterialInfo<T> : MaterialInfo
    {
        public Object3DMaterialInfo(Datamodel.Materials.Material material, MaterialOwner materialOwner, T parent, MaterialObejct3D objectPart) : base(material, materialOwner)
        {
            Parent = parent;
            // The list starts with the constructor's part. Only the property setter is private, so
            // callers can still add more parts that share the same material.
            ObjectParts = new List<MaterialObejct3D> { objectPart };
        }

        public List<MaterialObejct3D> ObjectParts { get; private set; }

        public T Parent { get; set; }
    }

    public class TexturedMaterialInfo : MaterialInfo
    {
        /// <summary>
        /// The region material is passed on to the base constructor as the material, and only area
        /// and UV transform are stored here.
        /// </summary>
        public TexturedMaterialInfo(RegionMaterial regionMaterial, MaterialOwner materialOwner, double area, AffineTransform uVTransform) : base(regionMaterial, materialOwner)
        {
            Area = area;
            UVTransform = uVTransform;
        }

        public double Area { get; private set; }

        public AffineTransform UVTransform { get; private set; }
    }
}
