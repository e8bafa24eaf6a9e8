/*
 * Bundles a construction face with a 2D segment and an area, plus two aperture lists that callers
 * fill after construction. Deep cloning goes through DeepCloneHelper into the protected copy
 * constructor, which hands one map dictionary to every nested copy.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Auxiliary
{
    public class FaceProjectionData : DeepCloneable
    {
        /// <summary>
        /// Both lists start empty and are never reassigned, so callers fill them with Add.
        /// </summary>
        public List<ApertureOnFace> AperturesOnFace { get; } = new List<ApertureOnFace>();

        public List<Transformed2DObject> AperturesOnFaceEx { get; } = new List<Transformed2DObject>();

        public FaceProjectionData(ConstructionFace face, StreightLine2D faceSector, Area area)
        {
            this.Face = face;
            this.FaceSegment = faceSector;
            this.Area = area;
        }

        public ConstructionFace Face { get; }

        public StreightLine2D FaceSegment { get; }

        public Area Area { get; }

        /// <summary>
        /// Passes the same map dictionary on, so every nested copy shares one mapping.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FaceProjectionData(this, mapDict);
        }

        protected FaceProjectionData(FaceProjectionData source, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(source, mapDict)
        {
            this.Face = CopyIfNotNull(source.Face, mapDict);
            this.FaceSegment = CopyIfNotNull(source.FaceSegment, mapDict);
            this.Area = CopyIfNotNull(source.Area, mapDict);

            // The lists are get-only, so clones are added rather than assigned, each cast back to
            // its list's type.
            foreach (var aperture in source.AperturesOnFace)
            {
                AperturesOnFace.Add((ApertureOnFace)aperture.DeepClone(mapDict));
            }

            foreach (var apertureEx in source.AperturesOnFaceEx)
            {
                AperturesOnFaceEx.Add((Transformed2DObject)apertureEx.DeepClone(mapDict));
            }
        }
    }
}
