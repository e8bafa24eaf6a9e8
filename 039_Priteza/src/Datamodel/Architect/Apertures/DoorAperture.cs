using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Abstract class for door apertures
    /// </summary>
    public abstract class DoorAperture : StandardAperture, IDeserializationCallback
    {
        private readonly List<ApertureElement> m_elements = new List<ApertureElement>();

        /// <summary>
        /// Initializes element list
        /// </summary>
        /// <returns>returns true if initialization is done</returns>
        protected abstract bool InitializeElements();

        /// <summary>
        /// Updates element list accordingly with door parameters
        /// </summary>
        public abstract void UpdateElements();

        /// <summary>
        /// Constructs transformable parts (e.g. doorleaf)
        /// </summary>
        /// <param name="bbox">door bounding box</param>
        /// <param name="connectionPoints">connection point of doorleaf (it's location)</param>
        /// <param name="previousAngles">angles of doorleafs (from previous position)</param>
        /// <returns>list of transformable parts</returns>
        protected abstract TransformableGeometry[] GetTransformableParts(Rectangle2D bbox, Point3DCollection connectionPoints, List<double> previousAngles);

        /// <summary>
        /// Return list of connection points between door parts
        /// </summary>
        /// <returns>connection points</returns>
        protected abstract Point3DCollection GetConnectionPoints();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="width">Door width</param>
        /// <param name="height">Door height</param>
        /// <param name="openingDirection">Opening direction</param>
        protected DoorAperture(double width, double height, OpeningDirections openingDirection)
            : base(new Rectangle2D(width, height), OpeningDirections.Outside)
        {
            Depth = 0;
            OpeningDirection = openingDirection;
        }

        /// <summary>
        /// Compares two apertures based on theirs elements
        /// </summary>
        /// <param name="aperture">Input aperture</param>
        /// <returns>True if apertures are equal</returns>
        protected override bool EqualsInternal(Aperture aperture)
        {
            DoorAperture doorAperture = aperture as DoorAperture;
            if (doorAperture == null)
                return false;

            // check for element compability
            List<ApertureElement> elements1 = GetAllElements();
            List<ApertureElement> elements2 = doorAperture.GetAllElements();
            // Elements are compared index by index over this door's flattened tree, so equality
            // depends on element order as well as content.
            if (elements1.Count != elements2.Count)
                return false;
            for (int i = 0; i < elements1.Count; i++)
            {
                ApertureElement element1 = elements1[i];
                ApertureElement element2 = elements2[i];
                if (element1 != element2)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets material used for this door
        /// </summary>
        /// <returns>Material if uniform; otherwise null</returns>
        public override Material GetMainMaterial()
        {
            List<DoorFrame> doorFrames = GetElementsOfType<DoorFrame>();
            List<Doorleaf> doorLeafs = GetElementsOfType<Doorleaf>();

            Material material = null;
            foreach (DoorFrame doorFrame in doorFrames)
            {
                // Elements without a material are skipped and do not make the result non-uniform;
                // if none has a material, null is returned.
                if (doorFrame.Material == null)
                    continue;
                if (material == null)
                    material = doorFrame.Material;
                else if (string.Compare(material.TextureFileName, doorFrame.Material.TextureFileName, StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
            }

            foreach (Doorleaf doorLeaf in doorLeafs)
            {
                if (doorLeaf.Material == null)
                    continue;
                if (material == null)
                    material = doorLeaf.Material;
                else if (string.Compare(material.TextureFileName, doorLeaf.Material.TextureFileName, StringComparison.OrdinalIgnoreCase) != 0)
                    return null;
            }

            return material;
        }

        /// <summary>
        /// Sets the material as main material, e.g. doorleaf material
        /// </summary>
        /// <param name="material">Material that will be used</param>
        public override void SetMainMaterial(Material material)
        {
            List<DoorFrame> doorFrames = GetElementsOfType<DoorFrame>();
            foreach (DoorFrame doorFrame in doorFrames)
                doorFrame.Material = material.Copy();

            List<Doorleaf> doorLeafs = GetElementsOfType<Doorleaf>();
            foreach (Doorleaf doorLeaf in doorLeafs)
                doorLeaf.Material = material.Copy();

            List<DoorSill> doorSills = GetElementsOfType<DoorSill>();
            foreach (DoorSill doorSill in doorSills)
                doorSill.Material = material.Copy();

            List<Platband> platbands = GetElementsOfType<Platband>();
            foreach (Platband platband in platbands)
                platband.Material = material.Copy();

            List<DoorWindow> doorWindows = GetElementsOfType<DoorWindow>();
            foreach (DoorWindow doorWindow in doorWindows)
                doorWindow.ProfileMaterial = material.Copy();

            List<SightWindow> sightWindows = GetElementsOfType<SightWindow>();
            foreach (SightWindow sightWindow in sightWindows)
            {
                sightWindow.FrameMaterial = material.Copy();
                sightWindow.ProfileMaterial = material.Copy();
            }
        }


        /// <summary>
        /// Gets flag specifying whether pieces around aperture should be constructed
        /// </summary>
        public override bool CreateSides
        {
            // Wall side pieces are built only when the door has no frame anywhere in its element
            // tree.
            get { return GetElementsOfType<DoorFrame>().Count == 0; }
        }

        public override double MinSize
        {
            get
            {
                return Convert.ToDouble(ApertureConstructor.MinimumDoorWidth);
            }
        }

        /// <summary>
        /// List of elements that constuct door
        /// </summary>
        /// <remarks>Element's order is important for local saving/opening. When adding element to the list
        /// it should not break enum order.</remarks>
        public List<ApertureElement> Elements
        {
            get { return m_elements; }
        }

        /// <summary>
        /// Constructs door geometry
        /// Call this method when any parameter is changed
        /// </summary>
        public override void ConstructGeometry()
        {
            DMTimeProfiler.Start("DoorAperture.ConstructGeometry()");

            // Elements are created lazily on the first geometry build; if a subclass cannot
            // initialize them, no geometry is set.
            if (Elements.Count == 0)
                if (!InitializeElements())
                    return;

            UpdateElements();

            Object3DGroup group = new Object3DGroup();
            foreach (ApertureElement element in Elements)
            {
                // Transformable parts such as leaves are left out of the static group; they are
                // built separately so they can be rotated.
                if (!element.IsTransformable)
                    group.Children.Add(element.ConstructGeometry());
            }

            SetGeometry(group);

            DMTimeProfiler.End();
        }

        /// <summary>
        /// Gets / sets cached geometry
        /// </summary>
        protected Object3D CachedGeometry { get; set; }

        /// <summary>
        /// Gets transformable geometry
        /// </summary>
        protected List<Object3DGroup> GetTransformableGeometries()
        {
            List<Object3DGroup> list = new List<Object3DGroup>();
            foreach (ApertureElement element in Elements)
            {
                if (!element.IsTransformable)
                    continue;

                Object3D obj = element.ConstructGeometry();
                Object3DGroup group = new Object3DGroup();
                group.Children.Add(obj);
                list.Add(group);
            }

            return list;
        }

        /// <summary>
        /// Returns element of given type from tree
        /// </summary>
        /// <typeparam name="T">Type of element to return</typeparam>
        /// <returns>Returns list of elements of given type</returns>
        public List<T> GetElementsOfType<T>() where T : ApertureElement
        {
            List<T> result = new List<T>();
            foreach (ApertureElement element in Elements)
            {
                T elementEnity = element as T;
                if (elementEnity != null)
                    result.Add(elementEnity);

                // Child matches are added after their parent, so the result lists elements
                // depth-first in Elements order.
                result.AddRange(element.GetChildElementsOfType<T>());
            }

            return result;
        }

        /// <summary>
        /// Gets all elements of given type as a subtree
        /// </summary>
        /// <param name="sampleElement">Head element</param>
        /// <returns>Re-bounded list</returns>
        public List<ApertureElement> GetElementsOfType(ApertureElement sampleElement)
        {
            ElementType type = sampleElement.ElementType;

            List<ApertureElement> result = new List<ApertureElement>();
            foreach (ApertureElement element in Elements)
            {
                // Top-level elements are matched by ElementType only, while children are matched
                // through the sample element itself.
                if (element.ElementType == type)
                    result.Add(element);

                result.AddRange(element.GetChildElementsOfType(sampleElement));
            }

            return result;
        }

        /// <summary>
        /// Returns all elements for this door
        /// </summary>
        /// <returns>Returns list of all door elements</returns>
        public List<ApertureElement> GetAllElements()
        {
            List<ApertureElement> result = new List<ApertureElement>();
            foreach (ApertureElement element in Elements)
            {
                result.Add(element);
                // The flattened order is parent followed by its children, the same order
                // EqualsInternal relies on.
                result.AddRange(element.GetAllChildElements());
            }

            return result;
        }

        /// <summary>
        /// Gets center plane for door as a whole
        /// </summary>
        /// <returns>Center plane; null if not constructed</returns>
        public Plane GetCenterPlane()
        {
            if (BasePlane == null)
                return null;
            Plane centerPlane = BasePlane.Clone();
            // The offset sign flips the center plane to the other side of the base plane. It is +1
            // only when Depth is below Thickness by more than 0.1, otherwise -1. Example: Depth 0
            // with Thickness 20 gives +1, so the base point moves half the thickness (10) against
            // the normal.
            int offsetSign = Depth < Convert.ToDouble(Thickness) && Math.Abs(Depth - Thickness) > 0.1 ? 1 : -1;
            centerPlane.BasePoint -= offsetSign * centerPlane.Normal * (Thickness / 2);
            return centerPlane;
        }

        /// <summary>
        /// Gets used materials for this aperture (for material sharing when opening apertures)
        /// </summary>
        /// <returns>Materials used in aperture definition</returns>
        public override MaterialCollection GetUsedMaterials()
        {
            MaterialCollection materials = new MaterialCollection();
            foreach (ApertureElement element in Elements)
                materials.AddRange(element.GetUsedMaterials());

            return materials;
        }

        /// <summary>
        /// Returns list of non-solid shapes of this aperture
        /// (e.g. door windows shapes)
        /// </summary>
        /// <returns>List of shapes</returns>
        public override List<Shape> GetTransparentShapes()
        {
            List<Shape> shapes = new List<Shape>();
            foreach (DoorFrame frame in GetElementsOfType<DoorFrame>())
            {
                List<DoorWindow> doorWindows = frame.GetChildElementsOfType<DoorWindow>();
                if (doorWindows.Count > 0)
                    shapes.AddRange(((IEnumerable)doorWindows).Cast<DoorWindow>()
                        .Where(window => window.Enabled).Select(window => window.GetWindowShape()));
            }

            foreach (Doorleaf doorLeaf in GetElementsOfType<Doorleaf>())
            {
                List<DoorWindow> doorWindows = doorLeaf.GetChildElementsOfType<DoorWindow>();
                if (doorWindows.Count > 0)
                    shapes.AddRange(((IEnumerable)doorWindows).Cast<DoorWindow>().Select(window => window.GetWindowShape()));
            }

            return shapes;
        }

        /// <summary>
        /// Updates door position and geometry
        /// </summary>
        public override void Update()
        {
            // Depth is refreshed before the base update so the base update sees the new value.
            UpdateDepth();

            base.Update();

            // During a partial update, elements and swing parts are not rebuilt, but the cached
            // drawings are still discarded below.
            if (!PartialUpdate)
            {
                UpdateElements();
                UpdateTransformableParts();
            }

            // Cached drawings depend on position and geometry, so they are cleared after every
            // update.
            CachedSchematicPresentationOnWall = null;
            CachedSchematicPresentationOnFloor = null;
            CachedTransformableSchematicPresentationOnFloor = null;
        }

        /// <summary>
        /// Updates geometry depth
        /// </summary>
        protected virtual void UpdateDepth()
        {
            double depth = CalculateDepth();
            // A NaN result leaves Depth unchanged rather than overwriting it.
            if (!double.IsNaN(depth))
                Depth = depth;
        }

        /// <summary>
        /// Calculates depth for current aperture
        /// </summary>
        /// <returns>New depth value</returns>
        private double CalculateDepth()
        {
            // The && binds tighter than ||, so an enabled sill alone is enough to enter this
            // branch, even when the owner is not a wall.
            if (IsSillAvailable() || (OpeningDirection == OpeningDirections.Inside) && Owner is Wall)
            {
                // in this case wall's side is used as a pivot for calculation; that means aperture can be constructed outside the wall
                Wall wall = Owner as Wall;
                if (wall != null && wall.Radius < 0)
                {
                    double wallRadius = Math.Abs(wall.Radius);
                    // This is the sagitta of a chord of length Width on a circle of radius
                    // |Radius|, i.e. how far the arc bulges from the straight opening. Example:
                    // radius 500 and width 600 give 500 - sqrt(250000 - 90000) = 500 - 400 = 100.
                    return wallRadius - Math.Sqrt(wallRadius * wallRadius - Width * Width / 4);
                }

                return 0;
            }

            Wall arcWall = Owner as Wall;
            // Negative Radius marks an arc wall here; the full wall thickness is used as depth
            // instead of asking the owner.
            if (arcWall != null && arcWall.Radius < 0)
            {
                // skip depth calculation for arc elements
                return arcWall.Thickness;
            }

            // applicable for all elements

            if (Owner != null)
                return Owner.GetApertureThickness(this);

            // NaN tells UpdateDepth to keep the current Depth when there is no owner to measure
            // against.
            return double.NaN;
        }

        /// <summary>
        /// Returns true if sill is enabled
        /// </summary>
        /// <returns>Sill enabled flag</returns>
        protected bool IsSillAvailable()
        {
            List<DoorSill> sills = GetElementsOfType<DoorSill>();
            return sills.Count > 0 && sills[0].Enabled;
        }

        /// <summary>
        /// This method is called when door width has changed
        /// </summary>
        protected override void OnSetWidth()
        {
            UpdateElements();

            foreach (ApertureElement element in Elements)
                element.OnWidthChanged();

            // Only a width change affects depth, because the arc depth formula uses Width.
            UpdateDepth();
        }

        /// <summary>
        /// This method is called when door height has changed
        /// </summary>
        protected override void OnSetHeight()
        {
            UpdateElements();

            foreach (ApertureElement element in Elements)
                element.OnHeightChanged();
        }

        /// <summary>
        /// This method is called when door mounting height has been changed
        /// </summary>
        protected override void OnSetMountingHeight()
        {
            UpdateElements();

            foreach (ApertureElement element in Elements)
                element.OnMountingHeightChanged();
        }

        /// <summary>
        /// This method is called when door distance has been changed
        /// </summary>
        protected override void OnSetDistance()
        {
            UpdateElements();

            foreach (ApertureElement element in Elements)
                element.OnDistanceChanged();
        }

        /// <summary>
        /// Updates transformable parts
        /// </summary>
        public override void UpdateTransformableParts()
        {
            base.UpdateTransformableParts();

            if (BasePlane == null || Shape == null)
                return;

            Rectangle2D bbox = Shape.GetBounds();

            Point3DCollection location = GetConnectionPoints();
            List<double> prevAngles = new List<double>();
            // With no existing parts, one NaN angle is passed so the subclass can tell there is no
            // previous angle; otherwise the current angles are kept so the leaves stay open as
            // they were. This assumes every existing part is a RotatableGeometry.
            if (TransformableParts.Count == 0)
                prevAngles.Add(double.NaN);
            else
                prevAngles.AddRange(((IEnumerable)TransformableParts).Cast<RotatableGeometry>().Select(part => part.Angle));

            UpdateTransformableParts(bbox, location, prevAngles);
        }

        /// <summary>
        /// Updates transformable parts
        /// </summary>
        /// <param name="bbox">Bounding Box</param>
        /// <param name="location">Connection points</param>
        /// <param name="prevAngles">Angles of parts</param>
        private void UpdateTransformableParts(Rectangle2D bbox, Point3DCollection location, List<double> prevAngles)
        {
            // Old parts are kept in RemovedTransformableParts before the list is replaced.
            RemovedTransformableParts.AddRange(TransformableParts);
            TransformableParts.Clear();
            TransformableParts.AddRange(GetTransformableParts(bbox, location, prevAngles));
        }

        /// <summary>
        /// Returns true if parts rotation is allowed
        /// </summary>
        /// <returns>True if parts rotation is allowed</returns>
        protected virtual bool IsPartsTransformationAllowed()
        {
            return true;
        }

        /// <summary>
        /// Gets door frame width (sill, platband, super-sill)
        /// </summary>
        public override double FrameThickness
        {
            get
            {
                return 0;
            }
        }


        /// <summary>
        /// Cached schematic presentation onto wall3d
        /// </summary>
        private List<ApertureSchematicPresentation> CachedSchematicPresentationOnWall { get; set; }

        /// <summary>
        /// Cached schematic presentation onto floor 3d
        /// </summary>
        private List<ApertureSchematicPresentation> CachedSchematicPresentationOnFloor { get; set; }

        /// <summary>
        /// Cached transformable geometry
        /// </summary>
        private List<ApertureSchematicPresentation> CachedTransformableSchematicPresentationOnFloor { get; set; }

        /// <summary>
        /// Updates aperture schematic represenation
        /// </summary>
        public override void UpdateSchematic()
        {
            CachedSchematicPresentationOnWall = null;
            CachedSchematicPresentationOnFloor = null;
            CachedTransformableSchematicPresentationOnFloor = null;
        }

        /// <summary>
        /// Returns schematic representation of aperture of given calculation step
        /// </summary>            
        /// <returns>Schematic representation</returns>
        public override List<ApertureSchematicPresentation> GetSchematicGeometryOnWall()
        {
            if (CachedSchematicPresentationOnWall != null)
                return CachedSchematicPresentationOnWall;
            List<ApertureSchematicPresentation> presentation = new List<ApertureSchematicPresentation>();

            foreach (ApertureElement element in GetAllElements())
                if (element.Enabled)
                    presentation.AddRange(element.GetSchematicPresentationOnWall());


            // хак, если была отрисована ручка и дверь вскрывается внутрь (и дверь толще стены), то ручка отображается неправильно.
            foreach (ApertureSchematicPresentation present in presentation)
            {
                if (present.ElementType == ElementType.DoorHandle)
                {
                    presentation.Remove(present);
                    presentation.Add(present);
                    break;
                }
            }

            CachedSchematicPresentationOnWall = presentation;
            return presentation;
        }

        /// <summary>
        /// Returns schematic representation of aperture of given calculation step
        /// </summary>            
        /// <returns>Schematic representation</returns>
        public override List<ApertureSchematicPresentation> GetSchematicGeometryOnFloor()
        {
            if (CachedSchematicPresentationOnFloor != null)
                return CachedSchematicPresentationOnFloor;

            List<ApertureSchematicPresentation> presentation = new List<ApertureSchematicPresentation>();
            foreach (ApertureElement element in GetAllElements())
            {
                if (!element.Enabled)
                    continue;
                // Parts under a transformable element are drawn by the transformable presentation
                // instead, so they are not drawn twice.
                if (element.IsTransformableInHierarchy())
                    continue;

                switch (element.ElementType)
                {
                    // These small fittings are not drawn in the floor plan.
                    case ElementType.Hinges:
                    case ElementType.Crossbeams:
                    case ElementType.DoorHandle:
                    case ElementType.DoorLock:
                        continue;
                    default:
                        presentation.AddRange(element.GetSchematicPresentationOnFloor());
                        break;
                }
            }


            CachedSchematicPresentationOnFloor = presentation;
            return presentation;
        }
        
        /// <summary>
        /// door's outline shape
        /// </summary>
        public override Area GetOutlineShape()
        {
            // aperture's shape is a rect
            // let's start from shapes of presentations set
            GeneralPath accumulatedPath = new GeneralPath();
            List<ApertureSchematicPresentation> apertureSchematicPresentation = GetSchematicGeometryOnFloor();
            foreach (var schematicPresentation in apertureSchematicPresentation)
                accumulatedPath.Append(new GeneralPath(schematicPresentation.Shape), false);

            // now we have a 0-based outline. let's find it's bbox and we are done here
            Rectangle2D outShape = accumulatedPath.GetBounds();
            return new Area(outShape);
        }

        /// <summary>
        /// Returns schematic representation of transformabled parts (e.g. doorleaf)
        /// </summary>
        /// <returns>Schematic representation</returns>
        public override List<ApertureSchematicPresentation> GetTransformableSchematicGeometryOnFloor()
        {
            if (CachedTransformableSchematicPresentationOnFloor != null)
                return CachedTransformableSchematicPresentationOnFloor;

            List<ApertureSchematicPresentation> presentation = new List<ApertureSchematicPresentation>();
            Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            foreach (TransformableGeometry part in TransformableParts)
            {
                // The swing transform is applied only to take the projection and is then undone
                // with the inverse, so the stored geometry returns to its untransformed state.
                Matrix4D matrix = part.GetMatrix();
                part.Geometry.Transform = matrix;
                part.Geometry.CompileTransform();

                GeneralPath path = part.Geometry.BuildProjection(plane);
                presentation.Add(new ApertureSchematicPresentation(ElementType.Unknown, path, GetMainMaterial(), false));

                part.Geometry.Transform = matrix.Inverse;
                part.Geometry.CompileTransform();
            }

            CachedTransformableSchematicPresentationOnFloor = presentation;

            return presentation;
        }

        public override List<Tuple<Point2D, Point2D, Point2D, Point2D, double>> GetOpeningContourPoints()
        {
            List<Tuple<Point2D, Point2D, Point2D, Point2D, double>> value = new List<Tuple<Point2D, Point2D, Point2D, Point2D, double>>();

            Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);

            List<Hinges> hingesList = GetElementsOfType<Hinges>();
            // With no hinges, or disabled hinges, no swing arc is produced.
            if (hingesList.Count == 0 || !hingesList[0].Enabled)
                return value;

            Point2D a = plane.Project(hingesList[0].Point);

            List<Doorleaf> doorleafList = GetElementsOfType<Doorleaf>();

            Vector2D outerDirVec;
            if (HingesDirection == HingesDirections.Left)
                outerDirVec = OuterStartPoint - OuterEndPoint;
            else
                outerDirVec = OuterEndPoint - OuterStartPoint;
            outerDirVec.Normalize();

            // Both leaves of a double door swing together, so the arc radius covers twice one leaf
            // width.
            double doorleafWidth = doorleafList[0].InnerWidth;

            if (this is DoubleDoor)
                doorleafWidth *= 2;

            // The arc radius is measured from the hinge center: half the hinge diameter plus the
            // leaf width.
            Point2D endPoint = a + (hingesList[0].Diameter / 2 + doorleafWidth) * outerDirVec;

            // orientation of the door
            double multiplier = 1;
            // The two flips cancel out: an outside opening with left hinges gives +1, just like an
            // inside opening with right hinges.
            if (OpeningDirection == OpeningDirections.Outside)
                multiplier *= -1;
            if (HingesDirection == HingesDirections.Left)
                multiplier *= -1;

            Point2D midPoint = endPoint;

            double[] angles = GetTransformablePartAngles();
            // An extra arc point is computed only when the first leaf opens past 90 degrees;
            // otherwise it is NaN. Degrees are converted to radians for Rotate.
            Point2D arcPoint = (angles.Length == 0 || angles[0] <= 90)
                ? Point2D.NaN
                : a + new Vector2D(a, midPoint).Rotate(angles[0] * Math.PI / 180 * -multiplier);

            // midPoint is the radius vector turned by a normal, giving the quarter-swing direction
            // on the side set by multiplier.
            midPoint = a + (endPoint - a).Normal() * multiplier;

            value.Add(new Tuple<Point2D, Point2D, Point2D, Point2D, double>(a, endPoint, midPoint, arcPoint, multiplier));
            return value;
        }

        /// <summary>
        /// Gets copy of aperture
        /// </summary>
        /// <returns>New aperture</returns>
        public override Aperture Copy()
        {
            DoorAperture aperture = (DoorAperture)base.Copy();
            foreach (ApertureElement element in Elements)
            {
                ApertureElement copy = element.Copy();
                // Copied elements are attached to the new aperture and made top level, so they do
                // not point back to the source door.
                copy.SetParentAperture(aperture);
                copy.SetParentElement(null);
                aperture.Elements.Add(copy);
            }

            return aperture;
        }

        /// <summary>
        /// Copies all parameters from another aperture
        /// </summary>
        /// <param name="aperture">Aperture to copy parameters from</param>
        public override void CopyParameters(Aperture aperture)
        {
            base.CopyParameters(aperture);

            DoorAperture apt = aperture as DoorAperture;
            if (apt == null)
                return;

            List<ElementType> types = new List<ElementType>();
            foreach (ApertureElement element in Elements)
            {
                ElementType type = element.ElementType;
                // Each element type is handled once, since GetElementsOfType already gathers every
                // element of that type across the tree.
                if (types.Contains(type))
                    continue;

                List<ApertureElement> sourceList = GetElementsOfType(element);
                List<ApertureElement> destList = apt.GetElementsOfType(element);

                for (int i = 0; i < sourceList.Count; i++)
                {
                    ApertureElement element1 = sourceList[i];
                    // Interchangeable elements copy their parameters to every destination of the
                    // type, not just the one at the same index.
                    if (element1.InterchangableCopyParameters)
                    {
                        foreach (var source in destList)
                            element1.CopyParameters(source);
                        continue;
                    }

                    // Extra source elements that have no matching destination are ignored.
                    if (destList.Count < i + 1)
                        break;

                    sourceList[i].CopyParameters(destList[i]);
                }

                types.Add(type);
            }

            // The target's elements are relinked to it as top-level elements after copying.
            apt.Elements.ForEach(element =>
            {
                element.SetParentAperture(apt);
                element.SetParentElement(null);
            });
        }

        /// <summary>
        /// Constructor needed for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected DoorAperture(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            try
            {
                if (infoEx.ContainsEntry("Elements"))
                {
                    m_elements = (List<ApertureElement>)info.GetValue("Elements", typeof(List<ApertureElement>));
                    // Null entries from stored data are removed; the index steps back so the
                    // element that shifts into the slot is not skipped.
                    for (int i = 0; i < m_elements.Count; i++)
                    {
                        if (m_elements[i] == null)
                        {
                            m_elements.RemoveAt(i);
                            i--;
                        }
                    }
                    foreach (ApertureElement element in m_elements)
                        element.SetParentAperture(this);
                }
                else
                    m_elements = new List<ApertureElement>();
            }
            catch (SerializationException)
            {
                m_elements = new List<ApertureElement>();
            }
        }

        /// <summary>
        /// Gets object data for serialization purposes
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Elements are stored in list order, which the Elements remarks say must be kept for
            // saving and opening.
            info.AddValue("Elements", Elements);
        }

        /// <summary>
        /// Deserialization callback
        /// </summary>
        /// <param name="sender">Sender Object</param>
        public void OnDeserialization(Object sender)
        {
            try
            {
                // Swing parts are not stored, so they are rebuilt once the whole object graph has
                // been deserialized. Failures are only logged so that loading can go on.
                UpdateTransformableParts();
            }
            catch (Exception exc)
            {
                Console.WriteLine("-- Error updating transformable parts after deserialization : " + exc);
            }
        }

        /// <summary>
        /// Constructor needed for cloning/copying
        /// </summary>
        /// <param name="s">Source object</param>
        /// <param name="mapDict">Cloning mapping</param>
        protected DoorAperture(DoorAperture s,
                                  IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_elements = new List<ApertureElement>();
            foreach (ApertureElement element in s.m_elements)
                m_elements.Add((ApertureElement)element.DeepClone(mapDict));
        }
    }
}
