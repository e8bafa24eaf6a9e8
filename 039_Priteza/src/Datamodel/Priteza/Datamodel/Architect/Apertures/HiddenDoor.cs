/*
 * A concealed door aperture made of two elements: a door frame at index 0 and a door leaf at index
 * 1 that carries inner and outer handles. InitializeElements builds them, and UpdateElements
 * refits them to the current shape in the same order, because the leaf takes its plane and box
 * from the frame. GetTransformableParts turns the single movable geometry into one
 * RotatableGeometry, with its angle range chosen from the opening and hinge directions. Data in
 * the older format, recognised by a handle-texture key, is kept at deserialization and repaired at
 * the first ConstructGeometry: elements are rebuilt, then directions, materials and handle
 * settings are reapplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public sealed class HiddenDoor : DoorAperture, IDoor
    {
        /// <summary>
        /// Set only by the deserialization constructor and cleared at the first ConstructGeometry,
        /// so the repair runs once.
        /// </summary>
        private bool m_needToBeFixedAfterDeserialization;

        /// <summary>
        /// Keeps the deserialization data so the deferred repair can still read the old handle
        /// entries.
        /// </summary>
        private readonly SerializationInfo m_serializationInfo;

        public HiddenDoor(double width, double height, OpeningDirections openingDirection)
            : base(width, height, openingDirection)
        {
        }

        public override ApertureTypes Type
        {
            get
            {
                return ApertureTypes.HiddenDoor;
            }
        }

        /// <summary>
        /// Depends on the element order InitializeElements sets up: frame first, leaf second.
        /// </summary>
        public override void UpdateElements()
        {
            if (Elements.Count == 0)
                return;

            if (BasePlane == null) return;

            var doorFrame = (DoorFrame)Elements[0];
            // The frame must be refitted first, because the leaf reads the frame's updated middle
            // plane and inner bounding box.
            doorFrame.SetBasePlane(GetCenterPlane());
            doorFrame.SetBoundingBox(Shape.GetBounds());

            var doorLeaf = (Doorleaf)Elements[1];
            doorLeaf.SetBasePlane(doorFrame.GetMiddlePlane());
            doorLeaf.SetBoundingBox(doorFrame.GetInnerBoundingBox());
        }

        /// <summary>
        /// Clears the list before anything else. If there is no center plane, it returns false and
        /// leaves the aperture with no elements.
        /// </summary>
        protected override bool InitializeElements()
        {
            Elements.Clear();

            Rectangle2D bbox = Shape.GetBounds();
            Plane plane = GetCenterPlane();
            if (plane == null) return false;
            var doorFrame = InitializeDoorFrame(bbox, plane);
            var doorLeaf = InitializeDoorleaf(doorFrame);

            Elements.Add(doorFrame);
            Elements.Add(doorLeaf);

            return true;
        }

        private Doorleaf InitializeDoorleaf(DoorFrame doorFrame)
        {
            Plane doorFramePlane = doorFrame.GetMiddlePlane();
            Rectangle2D innerBbox = doorFrame.GetInnerBoundingBox();
            // The leaf width is two units less than the frame ledge width.
            double width = ApertureConstructor.HiddenDoorFrameLedgeWidth - 2.0;
            var doorLeaf = new Doorleaf(this, innerBbox, doorFramePlane, 15, 15, width, -15, false, true, true);
            var innerHandle = new DoorHandle(this, doorLeaf, HandlePositions.Inner, 15, 15);
            var outerHandle = new DoorHandle(this, doorLeaf, HandlePositions.Outer, 15, 15);
            doorLeaf.AddChildElement(innerHandle);
            doorLeaf.AddChildElement(outerHandle);
            // Marking the leaf transformable makes it the element that GetTransformableParts
            // attaches to the rotatable geometry.
            doorLeaf.SetIsTransformable(true);

            return doorLeaf;
        }

        /// <summary>
        /// The frame's size comes from the HiddenDoorFrame constants in ApertureConstructor.
        /// </summary>
        private DoorFrame InitializeDoorFrame(Rectangle2D bbox, Plane plane)
        {
            return new DoorFrame(this, null, bbox, plane, ApertureConstructor.HiddenDoorFrameWidth,
                 ApertureConstructor.HiddenDoorFrameLedgeWidth, ApertureConstructor.HiddenDoorFrameLedgeDepth);
        }

        protected override void ConstructsElements()
        {
        }
        /// <summary>
        /// Получение геометрий створки окна, подлежащих вращению. Также формирует набор вращателей, коими перечисленные створки будут вращаться.
        /// </summary>
        /// <param name="bbox1">Ограничивающий прямоугольник окна</param>
        /// <param name="locationPoints">Устанавливает коллекцию центров, относительно которых будет производиться вращение окна при изменении его ориентации.</param>
        /// <param name="prevAngles">Коллекция углов вращения элементов окна.</param>
        protected override TransformableGeometry[] GetTransformableParts(Rectangle2D bbox1, Point3DCollection locationPoints, List<double> prevAngles)
        {
            // The method needs at least one location point and one previous angle. It uses only
            // the first of each.
            if (locationPoints == null)
                throw new ArgumentNullException("locationPoints");

            if (locationPoints.Count == 0)
                throw new ArgumentOutOfRangeException("locationPoints", "Connection points weren't set.");

            if (prevAngles == null)
                throw new ArgumentNullException("prevAngles");

            if (prevAngles.Count == 0)
                throw new ArgumentOutOfRangeException("prevAngles", "Previous angle wasn't specified.");

            Point3D location = locationPoints[0];
            var prevAngle = prevAngles[0];

            // A NaN previous angle is treated as 0.
            double prevAngle1 = double.IsNaN(prevAngle) ? 0 : prevAngle;

            // Inside with left hinges gives Min to 0, and inside with right hinges gives 0 to Max.
            // Outside reverses this: left gives 0 to Max and right gives Min to 0.
            double angle1 = 0, angle2 = 0;
            if (OpeningDirection == OpeningDirections.Inside)
            {
                angle1 = HingesDirection == HingesDirections.Left ? RotatableGeometry.MinRotationAngle : 0;
                angle2 = HingesDirection == HingesDirections.Left ? 0 : RotatableGeometry.MaxRotationAngle;
            }
            else
            {
                angle1 = HingesDirection == HingesDirections.Left ? 0 : RotatableGeometry.MinRotationAngle;
                angle2 = HingesDirection == HingesDirections.Left ? RotatableGeometry.MaxRotationAngle : 0;
            }

            // A bottom handle means rotation about the X axis. Any other handle position rotates
            // about Z.
            var axis = HandlePosition == WindowHandlePositions.Bottom ? Vector3D.OrtX : Vector3D.OrtZ;

            // Sets the initialized flag passed to RotatableGeometry: true only when a hinge
            // element exists and the first one is enabled.
            bool isInitialized = IsPartsTransformationAllowed();
            var movableGeometries = GetTransformableGeometries();
            // Anything other than exactly one movable geometry produces an empty array.
            if (movableGeometries.Count != 1)
            {
                return new TransformableGeometry[0];
            }
            // The door's full Width is used as the movable length, and the aperture's visibility
            // is copied.
            var rGeom = new RotatableGeometry(this, movableGeometries[0], angle1, angle2, prevAngle1, location, axis,
                           isInitialized, Width, HingesDirection) { Visible = Visible };
            var list = Elements.Where(d => d.IsTransformable).ToList();
            if (list.Count > 0)
                rGeom.ApertureElement = list[0];

            return new TransformableGeometry[1] { rGeom };
        }

        /// <summary>
        /// Uses the first Hinges element. When there is none, it still returns one default point,
        /// so GetTransformableParts's empty-collection check does not throw.
        /// </summary>
        protected override Point3DCollection GetConnectionPoints()
        {
            var hinges = GetElementsOfType<Hinges>().FirstOrDefault();
            if (hinges == null)
                return new Point3DCollection{default(Point3D)};

            Point3D hingesPoint = hinges.GetConnectionPosition();
            return new Point3DCollection { hingesPoint };
        }

        protected override bool IsPartsTransformationAllowed()
        {
            var hinges = GetElementsOfType<Hinges>();
            return hinges.Count > 0 && hinges[0].Enabled;
        }

        public override OpeningType OpeningType
        {
            get { return OpeningType.Door; }
        }

        /// <summary>
        /// The repair runs before base.ConstructGeometry so the base build works from the rebuilt
        /// and restyled elements.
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

        /// <summary>
        /// For current-format data nothing is deferred. The flag stays false and the info is not
        /// kept.
        /// </summary>
        private HiddenDoor(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (IsOldVersionDeserialized(info))
            {
                m_needToBeFixedAfterDeserialization = true;
                m_serializationInfo = info;
            }
        }

        private void FixElementsAfterDeserialization(SerializationInfo info)
        {
            // Both direction enums are replaced by their bitwise complement before the elements
            // are restyled.
            OpeningDirection = ~OpeningDirection;
            HingesDirection = ~HingesDirection;

            // All leaves are given the same Material instance. Transparency is 1 -
            // FillingTransparency / 255, so 255 gives 0 and 0 gives 1.
            Material fillingMaterial = new Material(TextureSourceFactory.Application(FillingTextureName));
            foreach (var doorLeaf in GetElementsOfType<Doorleaf>())
            {
                doorLeaf.Material = fillingMaterial;
                doorLeaf.Material.Transparency = 1f - FillingTransparency / 255f;
            }

            // Platband Material
            foreach (var platband in GetElementsOfType<Platband>())
            {
                // Unlike the leaves, each platband and each frame gets its own new Material built
                // from the inner frame texture.
                platband.Material = new Material(TextureSourceFactory.Application(InnerFrameTextureName));
            }
            // Framework
            foreach (var frame in GetElementsOfType<DoorFrame>())
            {
                frame.Material = new Material(TextureSourceFactory.Application(InnerFrameTextureName));
            }
            var serializationInfoEx = new SerializationInfoEx(info);
            bool handlesEnabled = true;
            String textureName = String.Empty, fileName = String.Empty;
            // The old handle values are used only when all three entries are present. Otherwise
            // handles stay enabled and both names stay empty.
            if (serializationInfoEx.ContainsEntry("m_handlesEnabled") &&
                serializationInfoEx.ContainsEntry("m_handleTextureName") &&
                serializationInfoEx.ContainsEntry("m_handleFileName"))
            {
                handlesEnabled = info.GetBoolean("m_handlesEnabled");
                textureName = info.GetString("m_handleTextureName");
                fileName = info.GetString("m_handleFileName");
            }

            // Handles
            foreach (var handle in GetElementsOfType<DoorHandle>())
            {
                // The handle geometry is rebuilt before its texture and file name are set. An
                // empty name leaves the existing value unchanged.
                handle.SetEnabled(handlesEnabled, true);
                handle.ConstructGeometry();
                if (!String.IsNullOrEmpty(textureName))
                {
                    handle.Material.DiffuseMap = TextureSourceFactory.Application(textureName);
                }

                if (!String.IsNullOrEmpty(fileName))
                {
                    handle.HandleFileName = fileName;
                }
            }
            // Hinges take the same texture name as the handles, each with its own new Material.
            if (!String.IsNullOrEmpty(textureName))
            {
                foreach (Hinges hinges in GetElementsOfType<Hinges>())
                {
                    hinges.Material = new Material(TextureSourceFactory.Application(textureName));
                }
            }
        }

        /// <summary>
        /// The m_handleTextureName entry alone marks the older format.
        /// </summary>
        private static bool IsOldVersionDeserialized(SerializationInfo info)
        {
            var dataHolder = new SerializationInfoEx(info);
            return dataHolder.ContainsEntry("m_handleTextureName");
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new HiddenDoor(this, mapDict);
        }

        private HiddenDoor(HiddenDoor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }
    }
}
