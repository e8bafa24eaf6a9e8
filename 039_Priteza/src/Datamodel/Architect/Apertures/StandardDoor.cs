/*
 * Models a door as two aperture elements: a frame that carries a platband, a sight window and a
 * sill, and a leaf that carries inner and outer handles. InitializeElements adds the frame first
 * and the leaf second. UpdateElements relies on that order: it passes the aperture's center plane
 * and shape bounds to the frame, then the frame's middle plane and inner bounds to the leaf.
 * GetTransformableParts wraps the single transformable geometry in a rotatable one whose angle
 * range follows the opening and hinge directions. An object whose serialized data holds an
 * m_handleTextureName entry is flagged when it is deserialized, and it is repaired on the next
 * ConstructGeometry call, before the base geometry is built.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

#endregion

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public sealed class StandardDoor : DoorAperture, IDoor
    {
        #region Constructors

        public StandardDoor(double width, double height, OpeningDirections openingDirection)
            : base(width, height, openingDirection)
        {
        }

        #endregion

        #region Implementation of IChildableModel<Aperture,AperturesContainer>

        public override ApertureTypes Type
        {
            get { return ApertureTypes.StandardDoor; }
        }

        /// <summary>
        /// Repositions existing elements only. It does nothing until InitializeElements has filled
        /// the list and a base plane exists. The frame must be updated before the leaf, because the
        /// leaf reads its plane and box from the frame.
        /// </summary>
        public override void UpdateElements()
        {
            // Set elements' parameters

            if (Elements.Count == 0)
                return;

            if (BasePlane == null)
                return;

            // Index 0 is the frame and index 1 is the leaf, as added by InitializeElements. Any
            // other order would make these casts throw.
            var doorFrame = (DoorFrame)Elements[0];
            doorFrame.SetBasePlane(GetCenterPlane());
            doorFrame.SetBoundingBox(Shape.GetBounds());

            var doorleaf = (Doorleaf)Elements[1];
            doorleaf.SetBasePlane(doorFrame.GetMiddlePlane());
            doorleaf.SetBoundingBox(doorFrame.GetInnerBoundingBox());
        }

        /// <summary>
        /// Rebuilds the element list from scratch. It returns false and leaves the list empty when
        /// no center plane can be derived, so callers must check the result.
        /// </summary>
        protected override bool InitializeElements()
        {
            Elements.Clear();
            var bbox = Shape.GetBounds();
            var centerPlane = GetCenterPlane();

            if (centerPlane == null)
                return false;

            // The frame is built first because the leaf takes its middle plane and inner bounding
            // box from it.
            var doorFrame = InitializeDoorFrame(bbox, centerPlane);
            var doorleaf = InitializeDoorleaf(doorFrame);

            Elements.Add(doorFrame);
            Elements.Add(doorleaf);

            return true;
        }

        /// <summary>
        /// The leaf fills the frame's inner box on the frame's middle plane. Both handles hang from
        /// the leaf as its children.
        /// </summary>
        private Doorleaf InitializeDoorleaf(DoorFrame doorFrame)
        {
            var middlePlane = doorFrame.GetMiddlePlane();
            var innerBbox = doorFrame.GetInnerBoundingBox();

            var doorleaf = new Doorleaf(this, null, innerBbox, middlePlane, 15, 15);

            // Create handles
            const double topOffset = 15;
            const double bottomOffset = 15;

            var innerHandle = new DoorHandle(this, doorleaf, HandlePositions.Inner, topOffset, bottomOffset);
            var outerHandle = new DoorHandle(this, doorleaf, HandlePositions.Outer, topOffset, bottomOffset);
            doorleaf.AddChildElement(innerHandle);
            doorleaf.AddChildElement(outerHandle);

            // The leaf is the only element marked transformable. GetTransformableParts finds it by
            // this flag and ties the rotation to it.
            doorleaf.SetIsTransformable(true);
            return doorleaf;
        }

        /// <summary>
        /// The frame spans the whole shape bounds on the given plane. It owns a platband, a sight
        /// window created enabled, and a sill as children.
        /// </summary>
        private DoorFrame InitializeDoorFrame(Rectangle2D bbox, Plane plane)
        {
            var doorFrame = new DoorFrame(this, null, bbox, plane);
            var platband = new Platband(this, doorFrame, 40, 10, 15);
            const bool windowEnable = true;
            var sightWindow = new SightWindow(this, doorFrame, windowEnable);
            var doorSill = new DoorSill(this, doorFrame);

            doorFrame.AddChildElement(platband);
            doorFrame.AddChildElement(sightWindow);
            doorFrame.AddChildElement(doorSill);

            return doorFrame;
        }

        protected override void ConstructsElements()
        {
            //don't call base, not yet constructed
        }

        /// <summary>
        /// Rejects null or empty point and angle lists. Only the first entry of each list is used.
        /// </summary>
        protected override TransformableGeometry[] GetTransformableParts(Rectangle2D bbox1,
            Point3DCollection locationPoints, List<double> prevAngles)
        {
            if (locationPoints == null)
                throw new ArgumentNullException("locationPoints");

            if (locationPoints.Count == 0)
                throw new ArgumentOutOfRangeException("locationPoints", "Connection points weren't set.");

            if (prevAngles == null)
                throw new ArgumentNullException("prevAngles");

            if (prevAngles.Count == 0)
                throw new ArgumentOutOfRangeException("prevAngles", "Previous angle wasn't specified.");

            // The point were doorleaf will be connected to
            var connectionPoint = locationPoints[0];

            //explicit become double.NaN sometimes in more complicated geometry case
            var nullPrevAngle = prevAngles[0];
            // A NaN start angle is treated as 0, so the leaf starts in its closed position instead
            // of propagating NaN into the rotation.
            var nullPrevAngleNominal = Double.IsNaN(nullPrevAngle) ? 0 : nullPrevAngle;

            // Get angle interval
            double angleStart, angleEnd;
            // For Inside, left hinges give [MinRotationAngle, 0] and right hinges give [0,
            // MaxRotationAngle]. For outward opening these are swapped: left gives [0,
            // MaxRotationAngle] and right gives [MinRotationAngle, 0].
            if (OpeningDirection == OpeningDirections.Inside)
            {
                angleStart = HingesDirection == HingesDirections.Left
                    ? RotatableGeometry.MinRotationAngle
                    : 0;

                angleEnd = HingesDirection == HingesDirections.Left
                    ? 0
                    : RotatableGeometry.MaxRotationAngle;
            }
            else
            {
                angleStart = HingesDirection == HingesDirections.Left
                    ? 0
                    : RotatableGeometry.MinRotationAngle;

                angleEnd = HingesDirection == HingesDirections.Left
                    ? RotatableGeometry.MaxRotationAngle
                    : 0;
            }

            // The rotation axis is X when the handle position is Bottom and Z otherwise.
            var rotationDirection = HandlePosition == WindowHandlePositions.Bottom
                ? Vector3D.OrtX
                : Vector3D.OrtZ;

            var isPartsTransformationAllowed = IsPartsTransformationAllowed();

            var transformableGeometries = GetTransformableGeometries();
            // With zero, or with two or more, transformable geometries no rotation is produced and
            // the result is an empty array.
            if (transformableGeometries.Count != 1)
                return new TransformableGeometry[] { };

            // create result
            var rotatableGeometry = new RotatableGeometry(this,
                transformableGeometries[0], angleStart, angleEnd,
                nullPrevAngleNominal,
                connectionPoint, rotationDirection,
                isPartsTransformationAllowed, Width, HingesDirection) {Visible = Visible};

            //associate with doorleaf aperture element
            var doorleaves = Elements.Where(d => d.IsTransformable).ToList();
            // If no element is marked transformable, ApertureElement stays unset.
            if (doorleaves.Count > 0)
                rotatableGeometry.ApertureElement = doorleaves[0];

            return new TransformableGeometry[] {rotatableGeometry};
        }

        /// <summary>
        /// Uses the first Hinges element's connection position. Without hinges it falls back to a
        /// default-constructed point, so the returned collection always holds exactly one point.
        /// </summary>
        protected override Point3DCollection GetConnectionPoints()
        {
            var hinge = GetElementsOfType<Hinges>().FirstOrDefault();
            if (hinge == null)
                return new Point3DCollection { new Point3D() };

            var point3D = hinge.GetConnectionPosition();
            return new Point3DCollection() { point3D };
        }

        /// <summary>
        /// Parts may move only when at least one Hinges element exists and the first one is
        /// enabled.
        /// </summary>
        protected override bool IsPartsTransformationAllowed()
        {
            var hinges = GetElementsOfType<Hinges>();
            return hinges.Count > 0 && hinges[0].Enabled;
        }

        #endregion

        #region Implementation of IDoor

        public override OpeningType OpeningType
        {
            get { return OpeningType.Door; }
        }

        #endregion

        #region Implementation of IGeometry

        /// <summary>
        /// The repair runs once. The flag is cleared before the work, so later calls skip it.
        /// Elements are rebuilt before the fix-up because the fix-up writes materials and settings
        /// onto them.
        /// </summary>
        public override void ConstructGeometry()
        {
            if (m_needToBeFixedAfterDeserialization)
            {
                m_needToBeFixedAfterDeserialization = false;

                InitializeElements();
                FixElementsAfterDeserialization(m_serializationInfo);
            }

            base.ConstructGeometry();
        }

        #endregion

        #region Serialization

        // ReSharper disable once UnusedMember.Local - serialization constructor
        private StandardDoor(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The info is kept so that the later repair can read entries that the base constructor
            // does not consume.
            bool isOldVersionDeserialized = IsOldVersionDeserialized(info);
            if (isOldVersionDeserialized)
            {
                m_needToBeFixedAfterDeserialization = true;
                m_serializationInfo = info;
            }
        }

        private void FixElementsAfterDeserialization(SerializationInfo info)
        {
            // we have to change the enumerations because in a previous version they had different values
            OpeningDirection = (OpeningDirections)~(int)OpeningDirection;
            // The bitwise complement maps, for example, 0 to -1 and 1 to -2. Running it twice
            // would restore the values, which is why the one-time flag matters.
            HingesDirection = (HingesDirections)~(int)HingesDirection;

            // A single material instance is shared by every leaf, so each pass through the loop
            // sets the transparency on that same object.
            var doorMaterial = new Material(TextureSourceFactory.Application(FillingTextureName));
            foreach (var doorLeaf in GetElementsOfType<Doorleaf>())
            {
                doorLeaf.Material = doorMaterial;
                // Converts a byte-style opacity into transparency. For example, 255 gives 0 and 0
                // gives 1, and 128 gives about 0.498.
                doorLeaf.Material.Transparency = 1 - (FillingTransparency / 255.0f);
            }

            foreach (var doorPlatband in GetElementsOfType<Platband>())
                doorPlatband.Material = new Material(TextureSourceFactory.Application(InnerFrameTextureName));

            foreach (var doorDoorFrame in GetElementsOfType<DoorFrame>())
                doorDoorFrame.Material = new Material(TextureSourceFactory.Application(InnerFrameTextureName));

            // These defaults apply unless all four top-window entries exist: disabled, no texture,
            // transparency 0 and height 100.
            var topWindowEnabled = false;
            var topWindowTextureName = String.Empty;
            var topWindowFillingTransparency = 0;
            double topWindowHeight = 100;
            var serializationInfoEx = new SerializationInfoEx(info);
            if (serializationInfoEx.ContainsEntry("m_topWindowEnabled") && serializationInfoEx.ContainsEntry("m_topWindowTextureName") &&
        serializationInfoEx.ContainsEntry("m_topWindowFillingTransparency") && serializationInfoEx.ContainsEntry("m_topWindowHeight"))
            {
                // use current values if exist
                topWindowEnabled = info.GetBoolean("m_topWindowEnabled");
                topWindowTextureName = info.GetString("m_topWindowTextureName");
                topWindowFillingTransparency = info.GetInt32("m_topWindowFillingTransparency");
                topWindowHeight = info.GetDouble("m_topWindowHeight");
            }

            foreach (var sightWindow in GetElementsOfType<SightWindow>())
            {
                sightWindow.SetEnabled(topWindowEnabled, true);

                // An empty texture name leaves the sight window's existing window material
                // untouched.
                if (!String.IsNullOrEmpty(topWindowTextureName))
                    sightWindow.WindowMaterial = new Material(TextureSourceFactory.Application(topWindowTextureName));

                sightWindow.WindowTransparency = topWindowFillingTransparency;
                sightWindow.Height = topWindowHeight;

                sightWindow.FrameMaterial = new Material(TextureSourceFactory.Application(InnerFrameTextureName));
                sightWindow.ProfileMaterial = new Material(TextureSourceFactory.Application(InnerFrameTextureName));
            }

            // The handle defaults are enabled, with no texture and no model file, unless all three
            // handle entries are present.
            var doorHandleEnabled = true;
            var doorHandleTextureName = String.Empty;
            var doorHandleFileName = String.Empty;
            if (serializationInfoEx.ContainsEntry("m_handlesEnabled") && serializationInfoEx.ContainsEntry("m_handleTextureName") &&
                serializationInfoEx.ContainsEntry("m_handleFileName"))
            {
                doorHandleEnabled = info.GetBoolean("m_handlesEnabled");
                doorHandleTextureName = info.GetString("m_handleTextureName");
                doorHandleFileName = info.GetString("m_handleFileName");
            }

            foreach (var doorHandle in GetElementsOfType<DoorHandle>())
            {
                doorHandle.SetEnabled(doorHandleEnabled, true);
                doorHandle.ConstructGeometry();
                if (!String.IsNullOrEmpty(doorHandleTextureName))
                    doorHandle.Material.DiffuseMap = TextureSourceFactory.Application(doorHandleTextureName);
                if (!String.IsNullOrEmpty(doorHandleFileName))
                    doorHandle.HandleFileName = doorHandleFileName;
            }

            // Hinges take the handle texture only when a non-empty one was read. Otherwise they
            // keep their current material.
            if (!String.IsNullOrEmpty(doorHandleTextureName))
                foreach (var doorHinges in GetElementsOfType<Hinges>())
                    doorHinges.Material = new Material(TextureSourceFactory.Application(doorHandleTextureName));

            // The sill takes its texture, height and enabled state from the aperture's own sill
            // properties.
            foreach (var doorSill in GetElementsOfType<DoorSill>())
            {
                doorSill.Material = new Material(TextureSourceFactory.Application(SillTextureName));
                doorSill.Height = SillHeight;
                doorSill.SetEnabled(SillEnabled, true);
            }
        }

        /// <summary>
        /// Data counts as old when it contains the m_handleTextureName entry. The same key is later
        /// read for the handle texture.
        /// </summary>
        private static bool IsOldVersionDeserialized(SerializationInfo info)
        {
            var serializationInfoEx = new SerializationInfoEx(info);
            return serializationInfoEx.ContainsEntry("m_handleTextureName");
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Cloning goes through the private copy constructor, passing the map of already cloned
            // objects on to the base.
            return new StandardDoor(this, mapDict);
        }

        private StandardDoor(StandardDoor s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
        }

        /// <summary>
        /// Set only by the serialization constructor, and cleared by ConstructGeometry once the
        /// repair has run.
        /// </summary>
        private bool m_needToBeFixedAfterDeserialization;
        /// <summary>
        /// Holds the deserialization data only for the deferred repair. It stays null for objects
        /// built any other way.
        /// </summary>
        private readonly SerializationInfo m_serializationInfo;

        #endregion
    }
}
