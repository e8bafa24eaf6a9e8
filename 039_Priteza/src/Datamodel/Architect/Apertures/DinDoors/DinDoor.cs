/*
 * Models a door sized from a DIN specification table and builds its 3D parts from that table.
 * InitializeElements creates a frame, which carries a sill and a platband as children, and a leaf
 * with inner and outer handles, and stores them as Elements[0] and Elements[1]. UpdateElements
 * relies on that order when the shape is resized: it first resyncs the table to the new bounds,
 * then moves the frame and the leaf. GetTransformableParts turns the leaf into a rotatable part
 * whose angle limits follow the opening and hinge directions. Copy, serialization and deep cloning
 * each carry the table along.
 */
namespace Priteza.Datamodel.Architect.Apertures.DinDoors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Architect.Apertures.Elements;
    using global::Priteza.Datamodel.Common;
    using global::Priteza.Datamodel.Details.Common;
    using global::Priteza.Datamodel.Util;
    using global::Priteza.Geom2D.Shapes;
    using global::Priteza.Geom3D;
    using global::Priteza.Geom3D.Objects3d;

    [Serializable]
    public class DinDoor : DoorAperture, IDoor
    {
        #region Constructors (3) 

        /// <summary>
        /// The table must be non-null. Its outer leaf width and height become the base aperture
        /// size before the table is stored, so the aperture starts at the table's dimensions.
        /// </summary>
        public DinDoor(DoorDinTable specificationTable, OpeningDirections openingDirection)
            : base(specificationTable.OuterDoorLeafWidth, specificationTable.OuterDoorLeafHeight, openingDirection)
        {
            this.SpecificationTable = specificationTable;
        }

        #endregion Constructors 

        #region Properties (2) 

        public DoorDinTable SpecificationTable { get; private set; }

        /// <summary>
        /// Derived on every read from the table's DinNorm, so resizing to another norm in
        /// UpdateElements changes the reported type. A norm outside the four listed ones throws
        /// NotImplementedException.
        /// </summary>
        public override ApertureTypes Type
        {
            get { return GetDoorType(); } 
        }

        #endregion Properties 

        #region Methods (13) 

        // Private Methods (6) 

        private ApertureTypes GetDoorType()
        {
            switch (this.SpecificationTable.DinNorm)
            {
                case DoorDinNorm.Din610:
                    return ApertureTypes.DinDoor610;
                case DoorDinNorm.Din735:
                    return ApertureTypes.DinDoor735;
                case DoorDinNorm.Din860:
                    return ApertureTypes.DinDoor860;
                case DoorDinNorm.Din985:
                    return ApertureTypes.DinDoor985;
            }
            // Reached for DoorDinNorm.none or any other value, which the Type getter passes
            // straight on to its callers.
            throw new NotImplementedException("unknown type");
        }

        protected override bool InitializeElements()
        {
            // Clearing first keeps repeated initialization from stacking duplicate frames and
            // leaves. On the early false return below the list stays empty, which UpdateElements
            // treats as nothing to update.
            this.Elements.Clear();
            Plane center = this.GetCenterPlane();
            if (center == null)
            {
                return false;
            }

            // The frame is built first because the platband attaches to it as a child and the leaf
            // takes its base plane from the frame's middle plane. Only frame and leaf are added to
            // Elements, and UpdateElements expects them at index 0 and 1.
            var doorFrame = this.InitializeDoorFrame(center);
            this.InitializePlatband(doorFrame);
            var doorLeaf = this.InitializeDoorleaf(doorFrame);

            this.Elements.Add(doorFrame);
            this.Elements.Add(doorLeaf);
            return true;
        }

        public override void UpdateElements()
        {
            if (this.Elements.Count == 0)
            {
                return;
            }

            if (this.BasePlane == null)
            {
                return;
            }

            // Re-derives the table from the current shape, rounding the bounds only for the norm
            // lookup. For example, 860.3 x 1984.6 rounds to 860 x 1985 and snaps the table to
            // Din860 with an exact 860 width. By contrast, 900.4 x 1985 matches no norm and is
            // stored unrounded as a custom size.
            var bBox = this.Shape.GetBounds();

            var din = DoorDinTable.GetDinNorm(Math.Round(bBox.Width), Math.Round(bBox.Height));
            if (din == DoorDinNorm.none)
            {
                this.SpecificationTable.SetSize(bBox.Width, bBox.Height);
            }
            else
            {
                this.SpecificationTable.SetSize(din);
            }

            // The table is updated before this point because the leaf box below is computed from
            // its inner leaf size. The frame gets the full shape bounds.
            var frame = (DoorFrame)this.Elements[0];
            frame.SetBasePlane(this.GetCenterPlane());
            frame.SetBoundingBox(bBox);

            // The leaf is optional here, so a door whose Elements hold only the frame is still
            // resized.
            if (this.Elements.Count > 1)
            {
                var doorleaf = (Doorleaf)this.Elements[1];
                doorleaf.SetBasePlane(frame.GetMiddlePlane());
                var leafBbox = this.GetDoorLeafBoundingBox();
                doorleaf.SetBoundingBox(leafBbox);
            }
        }

        /// <summary>
        /// Only the first location point and the first previous angle are used. An unset angle
        /// (NaN) starts the leaf at 0.
        /// </summary>
        protected override TransformableGeometry[] GetTransformableParts(Rectangle2D bbox1, Point3DCollection locationPoints, List<double> prevAngles)
        {
            if (locationPoints == null)
            {
                throw new ArgumentNullException("locationPoints");
            }

            if (locationPoints.Count == 0)
            {
                throw new ArgumentOutOfRangeException("locationPoints", "Connection points weren't set.");
            }
            if (prevAngles == null)
            {
                throw new ArgumentNullException("prevAngles");
            }

            if (prevAngles.Count == 0)
            {
                throw new ArgumentOutOfRangeException("prevAngles", "Previous angle wasn't specified.");
            }

            Point3D connectionPoint = locationPoints[0];
            double prevAngle = prevAngles[0];

            double ang1 = double.IsNaN(prevAngle) ? 0 : prevAngle;

            double min;
            double max;
            // The allowed range is one-sided and mirrors with both settings. Inside opening with
            // left hinges allows MinRotationAngle..0, and inside with right hinges allows
            // 0..MaxRotationAngle. Outside opening swaps the two.
            if (this.OpeningDirection == OpeningDirections.Inside)
            {
                min = this.HingesDirection == HingesDirections.Left ? RotatableGeometry.MinRotationAngle : 0;
                max = this.HingesDirection == HingesDirections.Left ? 0 : RotatableGeometry.MaxRotationAngle;
            }
            else
            {
                min = this.HingesDirection == HingesDirections.Left ? 0 : RotatableGeometry.MinRotationAngle;
                max = this.HingesDirection == HingesDirections.Left ? RotatableGeometry.MaxRotationAngle : 0;
            }

            // A bottom handle position swings the leaf about the X axis; any other position swings
            // it about the Z axis.
            var hingesRotationAxis = this.HandlePosition == WindowHandlePositions.Bottom ? Vector3D.OrtX : Vector3D.OrtZ;

            var isTransformableAllowed = this.IsPartsTransformationAllowed();

            var objToRotate = this.GetTransformableGeometries();
            // Anything other than exactly one rotatable geometry yields an empty array, so no part
            // is rotated.
            if (objToRotate.Count != 1)
            {
                return new TransformableGeometry[0];
            }

            var door = new RotatableGeometry(this, objToRotate[0], min, max, ang1, connectionPoint, hingesRotationAxis, isTransformableAllowed, this.Width, this.HingesDirection)
                {
                    Visible = this.Visible
                };

            // InitializeDoorleaf sets this flag on the leaf, and the first flagged element is
            // linked to the rotatable part. With none flagged, the part has no aperture element.
            var doorleafs = this.Elements.Where(d => d.IsTransformable).ToList();
            if (doorleafs.Count > 0)
            {
                door.ApertureElement = doorleafs[0];
            }

            return new[] { door };
        }

        protected override Point3DCollection GetConnectionPoints()
        {
            // Uses the first Hinges element's connection position. Without hinges, a single
            // default-constructed point is returned, so the collection is never empty.
            var hinge = this.GetElementsOfType<Hinges>().FirstOrDefault();
            if (hinge == null)
            {
                return new Point3DCollection{ new Point3D() };
            }

            var point = hinge.GetConnectionPosition();

            return new Point3DCollection { point };
        }

        private DoorFrame InitializeDoorFrame(Plane plane)
        {
            var doorFrameRect = this.Shape.GetBounds();
            var doorFrame = new DoorFrame(this, null, doorFrameRect, plane, this.SpecificationTable.FrameWidth, this.SpecificationTable.FrameLedgeWidth, this.SpecificationTable.FrameLedgeDepth);

            var doorSill = new DoorSill(this, doorFrame);
            doorFrame.AddChildElement(doorSill);
            return doorFrame;
        }

        /// <summary>
        /// The leaf is centred horizontally and shares the outer box's Y. For a Din860 box 860
        /// wide, the inner width is 860 - 2*13 = 834, so X = outBox.X + (860 - 834)/2 = outBox.X +
        /// 13. The height 1985 - 13 = 1972 loses its 13 only on the side away from Y.
        /// </summary>
        private Rectangle2D GetDoorLeafBoundingBox()
        {
            var outBox = this.Shape.GetBounds();
            var doorleafBbox = new Rectangle2D();
            doorleafBbox.Width = this.SpecificationTable.GetInnerDoorLeafWidth();
            doorleafBbox.Height = this.SpecificationTable.GetInnerDoorLeafHeight();
            doorleafBbox.X = outBox.X + (outBox.Width-doorleafBbox.Width)/2;
            doorleafBbox.Y = outBox.Y;
            return doorleafBbox;
        }

        private void InitializePlatband(DoorFrame doorFrame)
        {
            var platband = new Platband(this, doorFrame, this.SpecificationTable.PlatbandWidth, this.SpecificationTable.PlatbandThickness, this.SpecificationTable.PlatbandParentOverlapping);
            doorFrame.AddChildElement(platband);
        }

        private Doorleaf InitializeDoorleaf(DoorFrame doorFrame)
        {
            var doorMiddle = doorFrame.GetMiddlePlane();
            var apertureBBox = this.GetDoorLeafBoundingBox();

            // Both leaf faces reuse the table's platband thickness, and the same pair of values is
            // passed to both handles.
            var thicknessOut = this.SpecificationTable.PlatbandThickness;
            var thicknessIn = thicknessOut;

            var doorleaf = new Doorleaf(this, apertureBBox, doorMiddle, thicknessOut, thicknessIn, this.SpecificationTable.LeafWidthEnlargement, 0, false, true, false);

            var handle = new DoorHandle(this, doorleaf, HandlePositions.Inner, thicknessOut, thicknessIn);
            var handle2 = new DoorHandle(this, doorleaf, HandlePositions.Outer, thicknessOut, thicknessIn);
            doorleaf.AddChildElement(handle);
            doorleaf.AddChildElement(handle2);

            // Marking the leaf transformable is what lets GetTransformableParts find it and attach
            // it to the rotatable part.
            doorleaf.SetIsTransformable(true);
            return doorleaf;
        }

        #endregion Methods 

        #region Overrides of Aperture

        /// <summary>
        /// After the base copy, pushes this door's platband thickness, platband width and frame
        /// width into the target's table, but only when the target is also a DinDoor. The target's
        /// norm and size are left as they are.
        /// </summary>
        public override void CopyParameters(Aperture aperture)
        {
            base.CopyParameters(aperture);
            var din = aperture as DinDoor;
            if (din == null)
            {
                return;
            }
            din.SpecificationTable.PlatbandThickness = this.SpecificationTable.PlatbandThickness;
            din.SpecificationTable.PlatbandWidth = this.SpecificationTable.PlatbandWidth;
            din.SpecificationTable.FrameWidth = this.SpecificationTable.FrameWidth;
        }

        public override Aperture Copy()
        {
            var newAperture = (DinDoor)base.Copy();
            // Replaces the table with an independent copy, so later SetSize calls on either door
            // do not change the other.
            newAperture.SpecificationTable = this.SpecificationTable.Copy();

            return newAperture;
        }

        #region Serialization

        /// <summary>
        /// Reads the table under the same key that GetObjectData writes; renaming the key on one
        /// side only breaks loading of stored doors.
        /// </summary>
        protected DinDoor(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            var myInfo = new SerializationInfoEx(info);
            this.SpecificationTable = myInfo.GetValue<DoorDinTable>("SpecificationTable");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SpecificationTable", this.SpecificationTable);
        }

        #endregion

        #region Overrides of Aperture

        public override OpeningType OpeningType
        {
            get { return OpeningType.Door; }
        }

        #endregion

        #region DeepCloneable
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new DinDoor(this, mapDict);
        }

        /// <summary>
        /// Deep clones the table instead of sharing it, matching what Copy does.
        /// </summary>
        public DinDoor(DinDoor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.SpecificationTable = (DoorDinTable)s.SpecificationTable.DeepClone();
        }

        #endregion
        #endregion
    }
}
