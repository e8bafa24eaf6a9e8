/*
 * Visible region tagged with a technical type and a single thickness, starting out with a default
 * texture building material. Thickness is returned for any point, and the copy constructor carries
 * type and thickness into deep clones. Both values round-trip through serialization under the keys
 * "TechnicalType" and "Thickness".
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class TechnicalRegion: VisibleRegion
    {
        public TechnicalRegion(TechnicalRegionTypes technicalType)
        {
            TechnicalType = technicalType;
            BuildingMaterial = Materials.BuildingMaterialConstructor.ConstructDefaultTextureBuildingMaterial();
        }

        public TechnicalRegionTypes TechnicalType { get; set; }

        /// <summary>
        /// Defaults to 0 until set. GetThickness ignores its point, so the region has one uniform
        /// thickness.
        /// </summary>
        public double Thickness { get; set; }

        public override double GetThickness(Point2D point)
        {
            return Thickness;
        }

        public bool InsideInstallation
        {
            get
            {
                // Plumbing regions count as inside an installation regardless of their surface.
                // Otherwise the null-conditional chain yields false when Surface or Construction
                // is null.
                if (TechnicalType == TechnicalRegionTypes.Plumbing)
                    return true;

                if (Surface?.Construction?.Group is Architect.GroupObjects.ShowerDrainGroup)
                    return true;

                return false;
            }
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TechnicalRegion(this, mapDict);
        }

        protected TechnicalRegion(TechnicalRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            TechnicalType = srcObj.TechnicalType;
            Thickness = srcObj.Thickness;
        }

        protected TechnicalRegion(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Electrical and 0.0 are passed as the default arguments to the GetValue helpers.
            TechnicalType = info.GetValue("TechnicalType", TechnicalRegionTypes.Electrical);
            Thickness = new SerializationInfoEx(info).GetValue("Thickness", 0.0);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("TechnicalType", TechnicalType);
            info.AddValue("Thickness", Thickness);
        }
    }
}
