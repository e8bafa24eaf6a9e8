/*
 * Models a window opening: it builds the 3D geometry of the frames, connectors, filling, cross
 * beams and up to two handles, and the 2D schematic pieces shown in wall and floor views. The
 * outer frame and connectors go into the aperture's own geometry group. The inner frame, cross
 * beams, handles and filling are wrapped together in a single RotatableGeometry. That part's angle
 * limits come from the handle position, hinge side and opening direction, and its last angle is
 * kept across rebuilds. Wall, floor and transformable-floor schematics are cached in three lists,
 * which Update and UpdateSchematic clear. For copying, serialization and deep cloning, this class
 * adds only the handle texture name and the handle-enabled flag; handle objects and the center
 * plane are rebuilt instead of stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D.Objects3d;
using Plane = Priteza.Geom3D.Plane;
using Point3D = Priteza.Geom3D.Point3D;
using Vector3D = Priteza.Geom3D.Vector3D;


namespace Priteza.Datamodel.Architect.Apertures
{

    /// <summary>
    /// Serialization goes through the GetObjectData override and the serialization constructor, so
    /// only the values they name are written by this class.
    /// </summary>
    [Serializable]
    public class WindowAperture : StandardAperture
    {

        /// <summary>
        /// The handles are not stored; ConstructHandlesGeometry recreates them each time the
        /// rotatable part is rebuilt.
        /// </summary>
        [NonSerialized]
        private WindowHandle m_windowHandle1;
        [NonSerialized]
        private WindowHandle m_windowHandle2;

        /// <summary>
        /// Default texture name for the handles. ConstructGeometry also applies it to the
        /// connectors.
        /// </summary>
        private string m_handlesTexture = "enviromentMaps\\light_chr.jpg";
        private bool m_windowHandleEnabled = true;
        /// <summary>
        /// Derived from BasePlane by CalculateCenterPlane and never serialized.
        /// </summary>
        [NonSerialized]
        private Plane m_centerPlane;

        /// <summary>
        /// Windows start with the Outside opening direction. Handle offsets and angle limits depend
        /// on this value.
        /// </summary>
        protected WindowAperture(Geom2D.Shapes.Shape shape)
            : base(shape, OpeningDirections.Outside)
        {
        }

        /// <summary>
        /// Two windows count as equal here when all five texture names match exactly
        /// (case-sensitive). Geometry and flags are not compared by this method.
        /// </summary>
        protected override bool EqualsInternal(Aperture aperture)
        {
            WindowAperture window = aperture as WindowAperture;
            if (window == null)
                return false;
            if (window.FillingTextureName != FillingTextureName)
                return false;
            if (window.HandlesTexture != HandlesTexture)
                return false;
            if (window.InnerFrameTextureName != InnerFrameTextureName)
                return false;
            if (window.OuterFrameTextureName != OuterFrameTextureName)
                return false;
            if (window.SillTextureName != SillTextureName)
                return false;

            return true;
        }

        /// <summary>
        /// A single main material exists only when the inner and outer frame textures agree,
        /// ignoring case. Otherwise null is returned. For example, "Oak.jpg" and "oak.jpg" yield
        /// one material built from the inner frame name.
        /// </summary>
        public override Material GetMainMaterial()
        {
            if (string.Compare(InnerFrameTextureName, OuterFrameTextureName, StringComparison.OrdinalIgnoreCase) != 0)
                return null;

            return new Material(new OldVersionFileTextureSource(InnerFrameTextureName));
        }

        /// <summary>
        /// Applies one texture to the inner frame, outer frame and sill. The filling and handle
        /// textures are left as they are, so GetMainMaterial afterwards returns this texture.
        /// </summary>
        public override void SetMainMaterial(Material material)
        {
            string fileName = material.TextureFileName;
            InnerFrameTextureName = fileName;
            OuterFrameTextureName = fileName;
            SillTextureName = fileName;
        }

        public override double MinSize => Convert.ToDouble(ApertureConstructor.MinimumWindowWidth);

        public override OpeningType OpeningType => OpeningType.Window;

        /// <summary>
        /// Cached floor-view schematic of the static parts. It is null until first requested and
        /// reset by Update and UpdateSchematic.
        /// </summary>
        private List<ApertureSchematicPresentation> CachedSchematicPresentationOnFloor { get; set; }

        private List<ApertureSchematicPresentation> CachedTransformableSchematicPresentationOnFloor { get; set; }

        /// <summary>
        /// Lists one material for each of the five texture names, including duplicates when several
        /// parts share a texture.
        /// </summary>
        public override MaterialCollection GetUsedMaterials()
        {
            return new MaterialCollection
            {
                new Material(new OldVersionFileTextureSource(HandlesTexture)),
                new Material(new OldVersionFileTextureSource(SillTextureName)),
                new Material(new OldVersionFileTextureSource(FillingTextureName)),
                new Material(new OldVersionFileTextureSource(InnerFrameTextureName)),
                new Material(new OldVersionFileTextureSource(OuterFrameTextureName))
            };
        }

        public string HandlesTexture
        {
            get { return m_handlesTexture; }
            set
            {
                m_handlesTexture = value;
            }
        }

        /// <summary>
        /// Turning handles on or off also turns the connectors on or off. This affects
        /// ConstructGeometry, the wall schematic and GetTransformableParts.
        /// </summary>
        public bool WindowHandleEnabled
        {
            get { return m_windowHandleEnabled; }
            set
            {
                m_windowHandleEnabled = value;
                ConnectorsEnabled = value;
            }
        }

        public WindowHandle WindowHandle1
        {
            get { return m_windowHandle1; }
            set { m_windowHandle1 = value; }
        }

        public WindowHandle WindowHandle2
        {
            get { return m_windowHandle2; }
            set { m_windowHandle2 = value; }
        }


        protected Plane CenterPlane
        {
            get { return m_centerPlane; }
            private set { m_centerPlane = value; }
        }

        /// <summary>
        /// Moves a clone of BasePlane along its normal: back by half the Thickness, then forward by
        /// Depth. For example, Thickness 300 and Depth 100 give a net shift of -50 along the
        /// normal.
        /// </summary>
        protected void CalculateCenterPlane()
        {
            CenterPlane = BasePlane.Clone();
            CenterPlane.BasePoint -= CenterPlane.Normal * (Thickness / 2);
            CenterPlane.BasePoint += CenterPlane.Normal * Depth;
        }

        /// <summary>
        /// Clears both handles before rebuilding them. A missing BasePlane therefore leaves no
        /// handles, and a null handle plane leaves that handle null.
        /// </summary>
        protected virtual void ConstructHandlesGeometry()
        {
            CalculateCenterPlane();
            WindowHandle1 = null;
            WindowHandle2 = null;
            Plane basePlane = BasePlane;
            if (basePlane == null)
                return;
            // Each calculator receives its own clone, because the calculators move the plane's
            // base point in place.
            Plane plane1 = CalculateHandlePlane1(basePlane.Clone());
            Plane plane2 = CalculateHandlePlane2(basePlane.Clone());

            if (plane1 != null)
            {
                WindowHandle1 = new WindowHandle(plane1, HandlesTexture, OpeningDirection, HandlePosition,
                                                 HingesDirection, ApertureConstructor.DefaultWindowHandle);
                WindowHandle1.SetIsTransformable(true);
            }
            if (plane2 != null)
            {
                WindowHandle2 = new WindowHandle(plane2, HandlesTexture, OpeningDirection, HandlePosition,
                                                 HingesDirection, ApertureConstructor.DefaultWindowHandle);
                WindowHandle2.SetIsTransformable(true);
            }
        }

        /// <summary>
        /// Places the first handle in the base plane's coordinates. X comes from the handle
        /// position, Y from GetHandleHeight, and Z is a normal offset that depends on the opening
        /// side.
        /// </summary>
        protected virtual Plane CalculateHandlePlane1(Plane basePlane)
        {
            Vector3D planeOrt = basePlane.OrtX;
            double yCoord = GetHandleHeight();

            double distToEdge = 0;
            double dist1 = OuterFrameEnable ? OuterFrameWidth : 0;
            double dist2 = InnerFrameEnable ? InnerFrameWidth : 0;

            // The edge distance measures to the middle of the inner frame on the hinge side. For
            // example, an outer frame width of 60, an inner frame width of 40 and Width 1000 with
            // right hinges give 1000 - 60 - 20 = 920.
            if (HingesDirection == HingesDirections.Left)
                distToEdge = dist1 + dist2 / 2;
            else if (HingesDirection == HingesDirections.Right)
                distToEdge = Width - dist1 - dist2 / 2;

            // A left handle sits at MinX plus that edge distance. A bottom handle sits 10 units
            // right of the shape's center X. For any other position, X is not shifted.
            if (HandlePosition == WindowHandlePositions.Left)
                basePlane.BasePoint += planeOrt * (Shape.GetBounds().MinX + distToEdge);
            else if (HandlePosition == WindowHandlePositions.Bottom)
                basePlane.BasePoint += planeOrt * (Shape.GetBounds().CenterX + 10);

            basePlane.BasePoint += basePlane.OrtY * yCoord;
            // On a RoomCeil owner, the complement of OpeningDirection is tested. With an outer
            // frame thickness of 70 and an inner frame thickness of 60, Inside gives -35 + 30 + 24
            // = 19 and the other side gives 35 + 30 + 24 = 89.
            double zCoord = (Owner is RoomCeil ? ~OpeningDirection : OpeningDirection) == OpeningDirections.Inside ?
            -OuterFrameThickness / 2 + InnerFrameThickness / 2 + 24 :
            OuterFrameThickness / 2 + InnerFrameThickness / 2 + 24;
            basePlane.BasePoint += basePlane.Normal * zCoord;
            return basePlane;
        }

        /// <summary>
        /// A left handle is at half the Height above MinY. A bottom handle sits in the middle of
        /// the lower inner frame: MinY + 60 + 20 for frame widths 60 and 40. Other positions return
        /// NaN.
        /// </summary>
        protected virtual double GetHandleHeight()
        {
            double minY = Shape.GetBounds().MinY;
            if (HandlePosition == WindowHandlePositions.Left)
                return minY + Height / 2;
            if (HandlePosition == WindowHandlePositions.Bottom)
                return minY
                    + (OuterFrameEnable ? OuterFrameWidth : 0)
                    + (InnerFrameEnable ? InnerFrameWidth / 2 : 0);
            return double.NaN;
        }

        /// <summary>
        /// Returns null, so by default only one handle is built.
        /// </summary>
        protected virtual Plane CalculateHandlePlane2(Plane basePlane)
        {
            return null;
        }

        /// <summary>
        /// Without a BasePlane nothing is built, and the previous geometry is kept. Only the static
        /// parts are placed in this group; the moving sash lives in TransformableParts.
        /// </summary>
        public override void ConstructGeometry()
        {
            if (BasePlane == null)
                return;

            ConstructsElements();

            Object3DGroup group = new Object3DGroup();

            if (OuterFrameEnable)
                group.Children.Add(OuterFrame.ConstructGeometry());
            if (InnerFrameEnable && ConnectorsEnabled && Connectors != null && Connectors.Count > 0)
            {
                foreach (ApertureConnector connector in Connectors)
                {
                    // Connectors take the handle texture, replacing any texture they had.
                    connector.TextureName = HandlesTexture;
                    group.Children.Add(connector.ConstructGeometry());
                }
            }

            // The rotatable part is created here only when none exists yet. It starts from a NaN
            // angle, which GetTransformableParts treats as 0. After that, it is refreshed by
            // UpdateTransformableParts.
            if (TransformableParts.Count == 0)
            {
                Point3D connectorPoint = Point3D.NaN;
                if (Connectors != null && Connectors.Count > 0)
                    connectorPoint = Connectors[0].GetBasePoint();
                List<double> prevAngles = new List<double>(1) { double.NaN };
                UpdateTransformableParts(connectorPoint, prevAngles);
            }

            SetGeometry(group);
        }

        private List<ApertureSchematicPresentation> CachedSchematicPresentationOnWall { get; set; }

        /// <summary>
        /// Only drops the cached schematics. The next Get…Schematic call rebuilds them from the
        /// current parameters.
        /// </summary>
        public override void UpdateSchematic()
        {
            CachedSchematicPresentationOnWall = null;
            CachedSchematicPresentationOnFloor = null;
            CachedTransformableSchematicPresentationOnFloor = null;
        }

        /// <summary>
        /// Builds the wall view from the outside in. Outer frame borders are added first, then the
        /// shape shrinks by OuterFrameWidth for the filling and inner frame. Connectors and handles
        /// are added last.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicGeometryOnWall()
        {
            if (CachedSchematicPresentationOnWall != null)
                return CachedSchematicPresentationOnWall;

            List<ApertureSchematicPresentation> list = new List<ApertureSchematicPresentation>();
            if (Shape == null)
                return list;

            // Works on a normalized clone so that Shape itself is not changed by normalizing and
            // scaling.
            Area shape = Shape.Clone();
            shape.Normalize();

            if (OuterFrameEnable)
            {
                Material outerMaterial = new Material(TextureSourceFactory.Application(OuterFrameTextureName));
                SingleBorderCollection borders = ComplexBorder.CalculateBorder(shape, -OuterFrameWidth, false);
                foreach (SingleBorder border in borders)
                {
                    // Each border piece's angle is taken from the direction toward the next
                    // border's start point.
                    var borderVect = borders.GetNext(border).StartingPoint - border.StartingPoint;
                    double angle = borderVect.GetAngle(Vector2D.OrtX);
                    // RotationAngle converts the border angle plus a quarter turn to degrees. A
                    // border running along +X (angle 0) gets 90.
                    list.Add(new ApertureSchematicPresentation(ElementType.Frame, border.Shape, outerMaterial, false)
                    {
                        RotationAngle = (float)(((angle + Math.PI / 2) * 180) / Math.PI)
                    });
                }

                // The remaining opening is the shape inset by the outer frame width. The filling
                // and inner frame are drawn inside it.
                shape = ShapeScaler.ScaleShapeProtected(shape, -OuterFrameWidth, true);
            }
            if (InnerFrameEnable && ConnectorsEnabled && Connectors != null)
            {
                foreach (ApertureConnector connector in Connectors)
                    list.AddRange(connector.GetSchematicPresentationOnWall());
            }
            if (FillingEnable)
            {
                Material fillingMaterial = new Material(TextureSourceFactory.Application(FillingTextureName));
                list.Add(new ApertureSchematicPresentation(ElementType.Window, shape, fillingMaterial, true));
            }

            if (InnerFrameEnable)
                list.AddRange(GetInnerFrameSchematic(shape));

            if (WindowHandleEnabled)
            {
                if (WindowHandle1 != null)
                {
                    // Handles are linked to this aperture before their wall presentation is
                    // requested.
                    WindowHandle1.SetParentAperture(this);
                    list.AddRange(WindowHandle1.GetSchematicPresentationOnWall());
                }
                if (WindowHandle2 != null)
                {
                    WindowHandle2.SetParentAperture(this);
                    list.AddRange(WindowHandle2.GetSchematicPresentationOnWall());
                }
            }

            CachedSchematicPresentationOnWall = list;
            return list;
        }

        /// <summary>
        /// Projects the static parts onto the XY plane through the origin and merges them into one
        /// path, returned as a single Window presentation with no material.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicGeometryOnFloor()
        {
            if (CachedSchematicPresentationOnFloor != null)
                return CachedSchematicPresentationOnFloor;

            Plane p = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            List<ApertureSchematicPresentation> list = new List<ApertureSchematicPresentation>();
            if (Shape == null)
                return list;

            GeneralPath windowPath = new GeneralPath();

            if (OuterFrameEnable)
            {
                GeneralPath outerFrame = OuterFrame.GetSingleGeometry().BuildProjection(p);
                windowPath.Append(outerFrame, false);
            }
            if (InnerFrameEnable)
            {
                GeneralPath innerFrame = InnerFrame.GetSingleGeometry().BuildProjection(p);
                windowPath.Append(innerFrame, false);
            }
            if (WindowHandleEnabled)
            {
                // Handles that are part of a transformable hierarchy are skipped here. They appear
                // in the transformable floor schematic instead.
                if (WindowHandle1 != null && !WindowHandle1.IsTransformableInHierarchy())
                {
                    GeneralPath handleAperture1 = WindowHandle1.GetSingleGeometry().BuildProjection(p);
                    windowPath.Append(handleAperture1, false);
                }
                if (WindowHandle2 != null && !WindowHandle2.IsTransformableInHierarchy())
                {
                    GeneralPath handleAperture2 = WindowHandle2.GetSingleGeometry().BuildProjection(p);
                    windowPath.Append(handleAperture2, false);
                }
            }

            list.Add(new ApertureSchematicPresentation(ElementType.Window, windowPath, null, true));

            CachedSchematicPresentationOnFloor = list;
            return list;
        }

        /// <summary>
        /// Projects each transformable part at its current pose. The part's matrix is applied and
        /// compiled before projecting, then its inverse is compiled after, so the geometry is not
        /// left in the transformed pose.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetTransformableSchematicGeometryOnFloor()
        {
            if (CachedTransformableSchematicPresentationOnFloor != null)
                return CachedTransformableSchematicPresentationOnFloor;

            List<ApertureSchematicPresentation> list = new List<ApertureSchematicPresentation>();
            Plane p = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            foreach (TransformableGeometry part in TransformableParts)
            {
                Geom3D.Matrix4D matrix = part.GetMatrix();
                part.Geometry.Transform = matrix;
                part.Geometry.CompileTransform();
                GeneralPath path = part.Geometry.BuildProjection(p);
                // Each piece uses GetMainMaterial, which is null when the inner and outer frame
                // textures differ.
                list.Add(new ApertureSchematicPresentation(ElementType.Unknown, path, GetMainMaterial(), false));
                part.Geometry.Transform = matrix.Inverse;
                part.Geometry.CompileTransform();
            }
            CachedTransformableSchematicPresentationOnFloor = list;
            return list;
        }

        /// <summary>
        /// Inner frame borders are built the same way as the outer ones. The shape is then inset by
        /// InnerFrameWidth, and cross beams, when enabled, are laid out inside that smaller area.
        /// </summary>
        protected virtual List<ApertureSchematicPresentation> GetInnerFrameSchematic(Area shape)
        {
            List<ApertureSchematicPresentation> schematicList = new List<ApertureSchematicPresentation>();
            Material innerMaterial = new Material(TextureSourceFactory.Application(InnerFrameTextureName));
            SingleBorderCollection innerBorders = ComplexBorder.CalculateBorder(shape, -InnerFrameWidth, false);
            foreach (SingleBorder border in innerBorders)
            {
                var borderVect = innerBorders.GetNext(border).StartingPoint - border.StartingPoint;
                double angle = borderVect.GetAngle(Vector2D.OrtX);
                schematicList.Add(new ApertureSchematicPresentation(ElementType.Frame, border.Shape, innerMaterial, false)
                {
                    RotationAngle = (float)(((angle + Math.PI / 2) * 180) / Math.PI)
                });
            }
            shape = ShapeScaler.ScaleShapeProtected(shape, -InnerFrameWidth, true);
            if (CrossBeamsEnable)
            {
                // These cross beams exist only for the wall presentation, so a default plane and a
                // zero origin are enough.
                CrossBeams cross = new CrossBeams(shape, new Plane(), Point3D.Zero, 0)
                {
                    TextureName = InnerFrameTextureName,
                    HorizontalBeamCount = HorizontalBeamCount,
                    HorizontalBeamThickness = HorizontalBeamThickness,
                    HorizontalBeamWidth = HorizontalBeamWidth,
                    VerticalBeamCount = VerticalBeamCount,
                    VerticalBeamThickness = VerticalBeamThickness,
                    VerticalBeamWidth = VerticalBeamWidth,
                };
                schematicList.AddRange(cross.GetSchematicPresentationOnWall());
            }

            return schematicList;
        }

        /// <summary>
        /// Rebuilds the connectors first, because the rotation pivot and axis are read from them.
        /// The current angle of each existing part is kept so a rebuild does not snap the sash
        /// shut.
        /// </summary>
        public override void UpdateTransformableParts()
        {
            if (BasePlane == null)
                return;
            if (Shape == null)
                return;
            ConstructConnectors();
            Point3D connectorPoint = Connectors != null && Connectors.Count > 0 ? Connectors[0].GetBasePoint() : Point3D.NaN;
            List<double> prevAngles = new List<double>();
            if (TransformableParts.Count == 0)
                prevAngles.Add(double.NaN);
            else
                prevAngles.AddRange(from RotatableGeometry part in TransformableParts
                                    select part.Angle);
            UpdateTransformableParts(connectorPoint, prevAngles);
        }

        /// <summary>
        /// Moves the current parts into RemovedTransformableParts before replacing them, so the old
        /// parts stay reachable after the list is cleared.
        /// </summary>
        protected void UpdateTransformableParts(Point3D connectorPoint, List<double> prevAngles)
        {
            RemovedTransformableParts.AddRange(TransformableParts);
            TransformableParts.Clear();
            TransformableParts.AddRange(GetTransformableParts(connectorPoint, prevAngles));
        }

        /// <summary>
        /// Groups every moving element into one RotatableGeometry. Handles and cross beams are
        /// included only when the inner frame is enabled.
        /// </summary>
        protected virtual List<TransformableGeometry> GetTransformableParts(Point3D connectorPoint, List<double> previousAngles)
        {
            Object3DGroup windowGroup = new Object3DGroup();
            ConstructsElements();
            if (InnerFrameEnable)
                windowGroup.Children.Add(InnerFrame.ConstructGeometry());
            if (InnerFrameEnable && CrossBeamsEnable)
                windowGroup.Children.Add(GetCrossBeamsGeometry());
            if (InnerFrameEnable && WindowHandleEnabled)
            {
                // Recreates the handles from the current texture, direction and position before
                // their geometry is added.
                ConstructHandlesGeometry();

                if (WindowHandle1 != null)
                    windowGroup.Children.Add(WindowHandle1.ConstructGeometry());
                if (WindowHandle2 != null)
                    windowGroup.Children.Add(WindowHandle2.ConstructGeometry());
            }

            if (FillingEnable)
                windowGroup.Children.Add(FrameFilling.ConstructGeometry());

            double prevAngle = 0;
            // Only the first previous angle is used. NaN, or an empty list, starts the sash at 0.
            if (previousAngles.Count > 0)
                prevAngle = double.IsNaN(previousAngles[0]) ? 0 : previousAngles[0];
            double minAngle;
            double maxAngle;
            GetMinMaxAngle(out minAngle, out maxAngle);
            // Closing points are requested only when handles and both frames are enabled.
            bool calculateClosePoints = (WindowHandleEnabled && InnerFrameEnable && OuterFrameEnable);
            Vector3D absoluteRotateVector = GetRotateVector();
            List<TransformableGeometry> parts = new List<TransformableGeometry>()
            {
                    new RotatableGeometry(this, windowGroup, minAngle, maxAngle, prevAngle, connectorPoint, absoluteRotateVector, calculateClosePoints, Width, HingesDirection)
            };
            // The new part takes the aperture's visibility.
            parts[0].Visible = Visible;
            return parts;
        }

        /// <summary>
        /// The rotation axis is defined only when there are exactly two connectors. Otherwise NaN
        /// is returned.
        /// </summary>
        protected virtual Vector3D GetRotateVector()
        {
            Vector3D rotateVector = Vector3D.NaN;
            if (Connectors != null && Connectors.Count == 2)
            {
                Point3D connector1 = Connectors[0].GetBasePoint();
                Point3D connector2 = Connectors[1].GetBasePoint();
                // Coincident connectors fall back to the plane's Y axis. Otherwise the axis runs
                // from the lower connector to the higher one in Z.
                if (connector1 == connector2)
                    rotateVector = BasePlane.OrtY;
                else if (connector2.Z < connector1.Z)
                    rotateVector = connector1 - connector2;
                else
                    rotateVector = connector2 - connector1;

                rotateVector.Normalize();
                // A bottom handle reverses the axis direction.
                if (HandlePosition == WindowHandlePositions.Bottom)
                    rotateVector *= -1;
            }

            return rotateVector;
        }

        /// <summary>
        /// Opening limits are ±100 degrees, with one bound at 0. For example, a left handle with
        /// left hinges opening Inside gives [-100, 0], and with right hinges gives [0, 100].
        /// Unsupported handle positions or hinge sides throw.
        /// </summary>
        protected virtual void GetMinMaxAngle(out double minAngle, out double maxAngle)
        {
            if (HandlePosition == WindowHandlePositions.Left)
            {
                if (HingesDirection == HingesDirections.Left)
                {
                    minAngle = OpeningDirection == OpeningDirections.Inside ? -100.0 : 0.0;
                    maxAngle = OpeningDirection == OpeningDirections.Inside ? 0.0 : 100.0;
                }
                else if (HingesDirection == HingesDirections.Right)
                {
                    minAngle = OpeningDirection == OpeningDirections.Inside ? 0.0 : -100.0;
                    maxAngle = OpeningDirection == OpeningDirections.Inside ? 100.0 : 0.0;
                }
                else
                    throw new NotImplementedException("unknown hinges direction");
                return;
            }

            if (HandlePosition == WindowHandlePositions.Bottom)
            {
                // A bottom handle ignores the hinge side. Only the opening direction picks the
                // sign.
                minAngle = OpeningDirection == OpeningDirections.Inside ? -100.0 : 0.0;
                maxAngle = OpeningDirection == OpeningDirections.Inside ? 0.0 : 100.0;
                return;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// A partial update keeps the existing transformable parts. The cached schematics are
        /// always cleared.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!PartialUpdate)
                UpdateTransformableParts();
            CachedSchematicPresentationOnWall = null;
            CachedSchematicPresentationOnFloor = null;
            CachedTransformableSchematicPresentationOnFloor = null;
        }

        /// <summary>
        /// Only the two fields this class adds are copied here; the rest comes from base.Copy.
        /// </summary>
        public override Aperture Copy()
        {
            WindowAperture copy = (WindowAperture)base.Copy();
            copy.m_handlesTexture = m_handlesTexture;
            copy.m_windowHandleEnabled = m_windowHandleEnabled;
            return copy;
        }

        /// <summary>
        /// Writes this window's handle texture and handle flag into the given aperture. A
        /// non-window argument receives only the base parameters.
        /// </summary>
        public override void CopyParameters(Aperture aperture)
        {
            base.CopyParameters(aperture);
            WindowAperture windowAperture = aperture as WindowAperture;
            if (windowAperture == null)
                return;
            windowAperture.m_handlesTexture = m_handlesTexture;
            windowAperture.m_windowHandleEnabled = m_windowHandleEnabled;
        }

        /// <summary>
        /// Returns null when the element has not been created, instead of building it.
        /// </summary>
        public override Object3D GetOuterFrameGeometry()
        {
            return OuterFrame == null ? null : OuterFrame.ConstructGeometry();
        }

        public virtual Object3D GetInnerFrameGeometry()
        {
            return InnerFrame == null ? null : InnerFrame.ConstructGeometry();
        }

        public virtual Object3D GetCrossBeamsGeometry()
        {
            return CrossBeams == null ? null : CrossBeams.ConstructGeometry();
        }

        public virtual Object3D GetFillingGeometry()
        {
            return FrameFilling == null ? null : FrameFilling.ConstructGeometry();
        }

        /// <summary>
        /// Handles that are currently null are left out. An empty group is returned when there are
        /// none.
        /// </summary>
        public virtual Object3D GetHandlesGeometry()
        {
            Object3DGroup group = new Object3DGroup();
            if (WindowHandle1 != null)
                group.Children.Add(WindowHandle1.ConstructGeometry());
            if (WindowHandle2 != null)
                group.Children.Add(WindowHandle2.ConstructGeometry());
            return group;
        }

        #region Serialization

#pragma warning disable 628
        /// <summary>
        /// The key names must match those written by GetObjectData.
        /// </summary>
        protected WindowAperture(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_handlesTexture = info.GetString("m_handlesTexture");
            m_windowHandleEnabled = info.GetBoolean("m_windowHandleEnabled");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_handlesTexture", m_handlesTexture);
            info.AddValue("m_windowHandleEnabled", m_windowHandleEnabled);
        }
#pragma warning restore 628

        #endregion

        #region Deep Clone

        /// <summary>
        /// mapDict is passed to the base so that shared objects are cloned only once.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new WindowAperture(this, mapDict);
        }

        protected WindowAperture(WindowAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_handlesTexture = s.m_handlesTexture;
            m_windowHandleEnabled = s.m_windowHandleEnabled;
        }

        #endregion

    }

}
