/*
 * A horizontal hole for pipe shafts whose faces are clipped after each base update, first by roof
 * bevels over the shaft and then by the room ceiling. The constructor marks the top and bottom
 * surfaces of each existing half as not joinable. RoofCut collects the faces of both halves and
 * picks the room's wall bevels that overlap the hole's ground shape and do not start above the
 * mural's top. It cuts every face by each picked bevel's bottom plane, unless any overlapping
 * bevel has a dormer over the hole. The ceiling cut always follows.
 */
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures
{
    [System.Serializable]
    public sealed class PipeShaftHole : Hole
    {
        public PipeShaftHole(List<Shape> shapes) : base(shapes, SurfaceOrientationType.Horizontal)
        {
            if (BackHalf != null)
            {
                if (BackHalf.TopFace != null) BackHalf.TopFace.Surface.CanJoin = false;
                if (BackHalf.BottomFace != null) BackHalf.BottomFace.Surface.CanJoin = false;
            }

            if (FrontHalf != null)
            {
                if (FrontHalf.TopFace != null) FrontHalf.TopFace.Surface.CanJoin = false;
                if (FrontHalf.BottomFace != null) FrontHalf.BottomFace.Surface.CanJoin = false;
            }
        }

        public override ApertureTypes Type => ApertureTypes.PipeShaftHole;

        public override double MinSize => 100;

        public override void Update()
        {
            // The base update runs first, so RoofCut works on the faces as they stand after it.
            base.Update();
            RoofCut();
        }

        private void RoofCut()
        {
            var mural = Parent as PipeShaftMural;
            var room = mural?.Room;
            // A hole whose parent is not a PipeShaftMural, or whose mural has no room, gets
            // neither a roof cut nor a ceiling cut.
            if (room == null) return;
            var faces = new FaceCollection();
            if (BackHalf != null) faces.AddRange(BackHalf.AllFaces);
            if (FrontHalf != null) faces.AddRange(FrontHalf.AllFaces);

            bool cutDormer = false;
            var bevels = new List<RoofBevel>();
            foreach (ConstructionFace provider in room.WallFaces)
            {
                // Each wall face of the room is cast to WallFace, and any other type throws
                // InvalidCastException.
                var wall = (WallFace) provider;
                if (!wall.Wall.RoofBevel.IsAvailable) continue;
                var bevel = wall.Wall.RoofBevel;
                // Bevels that start above the mural's top are skipped. With mounting height 2000
                // and height 1000, a bevel at 3200 is ignored and one at 2800 is kept.
                if (bevel.MountingHeight > mural.GlobalMountingHeight + mural.Height) continue;
                // The clone is intersected in place, so ShapeOnGround itself stays unchanged.
                var shape = ShapeOnGround.Clone();
                shape.Intersect(bevel.GetShapeOnGround());
                if (shape.IsEmpty()) continue;
                 if (IsUnderRoofDormer(bevel))
                {
                    cutDormer = true;
                }
                // Once any overlapping bevel has a dormer over the hole, the flag stays set. No
                // bevel cuts the faces then, including bevels collected earlier.
                if (cutDormer) continue;
                bevels.Add(bevel);
            }
            if (!cutDormer)
            { 
            foreach (RoofBevel bevel in bevels)
            {
                foreach (ConstructionFace face in faces)
                {
                    face.Surface.Cut(bevel.BottomPlane, bevel.BottomPlane.Reversed, Directions.Clockwise);
                }
            }
            }
            foreach (ConstructionFace face in faces)
            {
                // The ceiling cut runs whether or not the bevels cut the faces.
                face.Surface.Cut(room.Ceil.LightPlane, room.Ceil.Surface.Reversed, Directions.Clockwise);
            }
        }

        private bool IsUnderRoofDormer(RoofBevel bevel)
        {
            // A missing or empty ground shape counts as not being under a dormer.
            var gron = ShapeOnGround;
            if ((gron == null) || (gron.IsEmpty())) return false;
            foreach (RoofDormer dormer in bevel.RoofDormers)
            {
                var shape = gron.Clone();
                shape.Intersect(dormer.GetShapeOnGround());
                if (!shape.IsEmpty()) return true;
            }
            return false;

        }

 
        #region backwards compatibility

        protected PipeShaftHole(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new PipeShaftHole(this, mapDict);
        }

        private PipeShaftHole(PipeShaftHole s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        #endregion
    }
}
