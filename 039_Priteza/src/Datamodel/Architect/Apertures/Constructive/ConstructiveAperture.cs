/*
 * Models a wall opening, a window or a door, built from a tree of constructive elements. The
 * static elements become one compiled geometry group, while elements marked transformable become
 * separate TransformableParts. The hinges direction decides which left- or right-oriented elements
 * and transformations are used at all. Update() clears the cached 2D schematics, refreshes the
 * depth and, unless a partial update is running, rebuilds the moving parts while keeping their
 * parameters by position. Copying, deep cloning and serialization each carry the element list, the
 * direction fields and the descriptive properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Design;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using System.Runtime.Serialization;
using System.Security;
using System.ComponentModel;
using Priteza.Datamodel.Util;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;


namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    /// <summary>
    /// A window or door made of constructive elements. The geometry, schematics, equality and
    /// parameter copying all see the elements only after the hinges-direction filter.
    /// </summary>
    [Serializable]
    public class ConstructiveAperture : Aperture, ISupportTransformableParts, ISupportSchematicPresentation, ICloneable
    {
        /// <summary>
        /// Fixed at construction, or restored by deserialization or deep cloning. Every Window/Door
        /// branch in this class reads it through OpeningType.
        /// </summary>
        private readonly OpeningType m_openingType;
        /// <summary>
        /// The top-level elements only. Child elements are reached through GetAllChildElements or
        /// GetChildElementsOfType.
        /// </summary>
        private readonly List<ConstructiveElement> m_elements = new List<ConstructiveElement>();
        /// <summary>
        /// The moving geometry built from the transformable elements. It is filled and replaced by
        /// UpdateTransformableParts and emptied when the owner changes.
        /// </summary>
        private readonly TransformableGeometryList m_transformableParts = new TransformableGeometryList();
        /// <summary>
        /// Parts replaced by UpdateTransformableParts or dropped in OnSetOwner are kept here
        /// instead of being discarded. Nothing in this class ever clears this list.
        /// </summary>
        private readonly List<TransformableGeometry> m_removedTransformableParts = new List<TransformableGeometry>();

        /// <summary>
        /// The category name for CategoryAttribute, which groups the two direction properties in a
        /// property grid.
        /// </summary>
        private const string STANDARD_SETTINGS = "Standard settings";
        private OpeningDirections m_openingDirection = OpeningDirections.Inside;
        private HingesDirections m_hingesDirection = HingesDirections.Left;

        /// <summary>
        /// The width and height become the rectangular base shape. A null depth falls back to
        /// ApertureConstructor.DefaultWindowDepth, even for doors, whose depth UpdateDepth later
        /// replaces once an owner exists.
        /// </summary>
        public ConstructiveAperture(OpeningType openingType, double width, double height, double? depth) : base(new Rectangle2D(width, height))
        {
            m_openingType = openingType;
            Destination = ApertureDestination.Wall;
            Depth = depth ?? ApertureConstructor.DefaultWindowDepth;
        }

        public string OriginalFileName { get; set; }

        public string Description { get; set; }

        public override OpeningType OpeningType
        {
            get { return m_openingType; }
        }

        public ApertureDestination Destination { get; set; }

        public DepthCalculation DepthCalculation { get; set; }

        /// <summary>
        /// A door counts as a balcony door when its OriginalFileName contains "balcony" in any
        /// letter case. For doors this needs OriginalFileName to be non-null, since it is
        /// lowercased before the check.
        /// </summary>
        public bool IsBalconyDoor()
        {
            return OpeningType == OpeningType.Door && OriginalFileName.ToLower().Contains("balcony");
        }

        /// <summary>
        /// Any opening type other than Door, including values besides Window, reports
        /// ConstructiveWindow.
        /// </summary>
        public override ApertureTypes Type
        {
            get
            {
                if (OpeningType == OpeningType.Window)
                {
                    return ApertureTypes.ConstructiveWindow;
                }

                if (OpeningType == OpeningType.Door)
                {
                    return ApertureTypes.ConstructiveDoor;
                }

                return ApertureTypes.ConstructiveWindow;
            }
        }

        public bool CanChangeHinges { get; set; }

        /// <summary>
        /// The plane is derived from the owner's back-half face. It is null when the face has no
        /// construction, when its endpoints are NaN, or when an axis cannot be normalized. Every
        /// call builds a fresh plane.
        /// </summary>
        public override Plane BasePlane
        {
            get
            {
                // An explicitly set work plane takes precedence over any face-derived plane.
                if (m_workPlane != null)
                {
                    return m_workPlane;
                }

                if (BackHalf == null || BackHalf.Face == null || BackHalf.Face.Surface == null)
                {
                    return base.BasePlane;
                }

                if (BackHalf.Face.Construction == null)
                {
                    return null;
                }

                if (BackHalf.Face.GlobalStartPoint.IsNaN() || BackHalf.Face.GlobalEndPoint.IsNaN())
                {
                    return null;
                }

                Plane facePlane;
                // Planar faces use their global plane. Faces shaped as an Arc2D use the back
                // half's top plane, flipped. Any other surface throws.
                var surface = BackHalf.Face.Surface as PlaneSurface;
                if (surface != null)
                {
                    facePlane = surface.GlobalPlane.Clone();
                }
                else if (BackHalf.Face.Shape is Arc2D)
                {
                    facePlane = BackHalf.TopPlane.Clone();
                    facePlane.Reverse();
                }
                else
                {
                    throw new NotImplementedException();
                }

                // Owner is dereferenced here, so this path needs an owner whenever the back half
                // has a face surface.
                if (Owner.Reversed)
                {
                    facePlane.Reverse();
                    facePlane.Reversed = true;
                }

                // Windows and balcony doors are offset by Depth along the normal. Other doors stay
                // on the face. For example, a normal of (0,1,0) with a Depth of 0.2 moves the base
                // point by -0.2 in Y for Inside and by +0.2 for Outside. Any other
                // DepthCalculation value leaves it on the face.
                if (OpeningType != OpeningType.Door || IsBalconyDoor())
                {
                    switch (DepthCalculation)
                    {
                        case DepthCalculation.Inside:
                            facePlane.BasePoint -= (facePlane.Normal * Depth);
                        break;
                    case DepthCalculation.Outside:
                            facePlane.BasePoint += (facePlane.Normal * Depth);
                            break;
                    }
                }

                if (!facePlane.OrtX.Normalize())
                {
                    return null;
                }

                if (!facePlane.OrtY.Normalize())
                {
                    return null;
                }

                // A clone is returned, so callers such as GetCenterPlane can shift it freely.
                return facePlane.Clone();
            }
        }


        public List<ConstructiveElement> Elements
        {
            get { return m_elements; }
        }

        /// <summary>
        /// Only static elements go into the compiled group, and only if they suit the current
        /// hinges position. Transformable elements reach the model separately through
        /// TransformableParts.
        /// </summary>
        public override void ConstructGeometry()
        {
            // The profiler starts only when there are elements. The early return below keeps End()
            // paired with Start().
            if (Elements.Count > 0)
            {
                DMTimeProfiler.Start("Constructive.ConstructGeometry()");
            }
            if (Elements.Count == 0)
            {
                SetGeometry(new Object3DGroup());
                return;
            }

            Object3DGroup obj3DGroup = new Object3DGroup();
            foreach (var element in Elements)
            {
                if (!element.IsTransformable && element.AppropriateHingesPosition())
                {
                    obj3DGroup.Children.Add(element.ConstructGeometry());
                }
            }
            SetGeometry(obj3DGroup);
            DMTimeProfiler.End();
        }

        /// <summary>
        /// Returns true here. ReinitializeElements ignores the returned value.
        /// </summary>
        protected virtual bool InitializeElements()
        {
            return true;
        }

        public void ReinitializeElements()
        {
            InitializeElements();
        }

        /// <summary>
        /// Matches by CLR type. Each matching top-level element is followed by its matching
        /// descendants. Unlike GetAllElementsWithChildren, there is no hinges-direction filter.
        /// </summary>
        public List<T> GetElementsOfType<T>() where T : ConstructiveElement
        {
            var list = new List<T>();
            foreach (var element in Elements)
            {
                var me = element as T;
                if (me != null) list.Add(me);

                list.AddRange(element.GetChildElementsOfType<T>());
            }
            return list;
        }

        /// <summary>
        /// Matches on the sample's ElementType value rather than its CLR type, across top-level
        /// elements and their descendants.
        /// </summary>
        public List<ConstructiveElement> GetElementsOfType(ConstructiveElement sampleElement)
        {
            var elementType = sampleElement.ElementType;
            var list = new List<ConstructiveElement>();
            foreach (var element in Elements)
            {
                if (element.ElementType == elementType) list.Add(element);
                list.AddRange(element.GetChildElementsOfType(sampleElement));
            }

            return list;
        }

        public TransformableGeometryList TransformableParts
        {
            get
            {
                if (m_transformableParts == null)
                {
                    ConstructGeometry();
                }

                return m_transformableParts;
            }
        }

        public List<TransformableGeometry> RemovedTransformableParts
        {
            get { return m_removedTransformableParts; }
        }

        /// <summary>
        /// Setting visibility also pushes the value onto every current transformable part, so the
        /// moving parts hide or show along with the aperture.
        /// </summary>
        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;

                foreach (var transformableGeometry in TransformableParts)
                {
                    transformableGeometry.Visible = value;
                }
            }
        }

        /// <summary>
        /// Needs both a base plane and a shape, and otherwise does nothing. The first fill simply
        /// adds the freshly built parts.
        /// </summary>
        public void UpdateTransformableParts()
        {
            if (BasePlane == null || Shape == null) return;

            if (TransformableParts.Count == 0)
            {
                TransformableParts.AddRange(GetTransformableParts());
                return;
            }

            // Existing parameters pass to the new parts by index, up to the shorter list. For
            // example, with 3 old parts and 2 new ones, parts 0 and 1 get copied parameters and
            // old part 2 is only moved to RemovedTransformableParts.
            var updatedTransformableParts = new List<TransformableGeometry>(GetTransformableParts());
            for (var i = 0; i < updatedTransformableParts.Count && i < TransformableParts.Count; ++i)
            {
                TransformableParts[i].CopyParametersTo(updatedTransformableParts[i]);
            }

            RemovedTransformableParts.AddRange(TransformableParts);
            TransformableParts.Clear();
            TransformableParts.AddRange(updatedTransformableParts);
        }

        /// <summary>
        /// An element oriented Left is used only with left hinges, and one oriented Right only with
        /// right hinges. Other orientations always pass. Elements without transformations give
        /// nothing.
        /// </summary>
        protected virtual IEnumerable<TransformableGeometry> GetTransformableParts()
        {
            var res = new List<TransformableGeometry>();
            foreach (var element in Elements.Where(element => element.IsTransformable))
            {
                if(element.DestinationOrientation!=TransformOrientation.Left || HingesDirection == HingesDirections.Left) 
                if (element.DestinationOrientation != TransformOrientation.Right || HingesDirection == HingesDirections.Right)
                if (element.Transformations != null && element.Transformations.Count != 0)
                {
                    // A single transformation is taken whatever its orientation. With several,
                    // only those matching the hinges direction are taken. For example, right
                    // hinges with Left and Right transformations give only the Right part.
                    if (element.Transformations.Count == 1)
                        res.Add(element.Transformations[0].GetTransformablePart());
                    else
                        foreach(ElementTransformation transformation in element.Transformations)
                        {
                            if (HingesDirection == HingesDirections.Left
                                && transformation.Orientation == TransformOrientation.Left
                                || HingesDirection == HingesDirections.Right
                                && transformation.Orientation == TransformOrientation.Right)
                            {
                                res.Add(transformation.GetTransformablePart());
                            }
                        }
                }
            }
            return res;
        }


        /// <summary>
        /// Uses the same orientation filter as GetTransformableParts. Each transformable element's
        /// geometry is wrapped in its own group, one group per element.
        /// </summary>
        protected IEnumerable<Object3DGroup> GetTransformableGeometries()
        {
            List<Object3DGroup> res = new List<Object3DGroup>();
            foreach (var element in Elements)
            {
                if(element.DestinationOrientation!=TransformOrientation.Left || HingesDirection == HingesDirections.Left)
                    if (element.DestinationOrientation != TransformOrientation.Right || HingesDirection == HingesDirections.Right)
                if (element.IsTransformable)
                {
                    Object3DGroup newGroup = new Object3DGroup();
                    newGroup.Children.Add(element.ConstructGeometry());
                    res.Add(newGroup);
                }
            }
            return res;


        }

        private void OnSetOpeningDirection()
        {
            RestoreTransformableInitialState();
        }

        private void OnSetHingesDirection()
        {
            RestoreTransformableInitialState();
        }

        /// <summary>
        /// A direction change resets every moving part to its initial state, whatever transform was
        /// applied before.
        /// </summary>
        private void RestoreTransformableInitialState()
        {
            foreach (var part in TransformableParts)
            {
                part.RestoreInitialState();
            }
        }

        /// <summary>
        /// The default is a single connection point at the origin.
        /// </summary>
        protected virtual Point3DCollection GetConnectionPoints()
        {
            return new Point3DCollection(){Point3D.Zero};
        }

        /// <summary>
        /// This and the three overrides below notify only the top-level elements of the dimension
        /// change.
        /// </summary>
        protected override void OnSetWidth()
        {
            foreach (var element in Elements)
            {
                element.OnWidthChanged();
            }
        }

        protected override void OnSetHeight()
        {
            foreach (var element in Elements)
            {
                element.OnHeightChanged();
            }
        }

        protected override void OnSetMountingHeight()
        {
            foreach (var element in Elements)
            {
                element.OnMountingHeightChanged();
            }
        }

        protected override void OnSetDistance()
        {
            foreach (var element in Elements)
            {
                element.OnDistanceChanged();
            }
        }

        /// <summary>
        /// Collects materials from the top-level elements only, in element order.
        /// </summary>
        public override MaterialCollection GetUsedMaterials()
        {
            var res = new MaterialCollection();
            foreach (var element in Elements)
            {
                res.AddRange(element.GetUsedMaterials());
            }

            return res;
        }

        /// <summary>
        /// Schematic caches are cleared before anything else, so the next schematic request
        /// rebuilds from the current elements. A PartialUpdate keeps the existing moving parts
        /// untouched.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateSchematic();
            UpdateDepth();
            if (!PartialUpdate)
            {
                UpdateTransformableParts();
            }
        }

        /// <summary>
        /// Balcony doors keep their own depth. Other doors take the owner's aperture thickness once
        /// an owner is set. Windows are never changed here.
        /// </summary>
        private void UpdateDepth()
        {
            if (IsBalconyDoor())
            {
                return;
            }

            if (Owner != null && OpeningType == OpeningType.Door)
            {
                Depth = Owner.GetApertureThickness(this);
            }
        }

        [Category(STANDARD_SETTINGS)]
        public OpeningDirections OpeningDirection
        {
            get { return m_openingDirection; }
            // Assigning the value, even an unchanged one, resets all transformable parts.
            set
            {
                m_openingDirection = value;
                OnSetOpeningDirection();
            }
        }

        [Category(STANDARD_SETTINGS)]
        public HingesDirections HingesDirection
        {
            get { return m_hingesDirection; }
            // Assigning the value, even an unchanged one, resets all transformable parts. It also
            // changes which oriented elements the filtering methods return.
            set
            {
                m_hingesDirection = value;
                OnSetHingesDirection();
            }
        }

        /// <summary>
        /// Moves back by half of Thickness, then forward by Depth. For example, with a Thickness of
        /// 0.4 and a Depth of 0.1 the net shift is -0.2 + 0.1 = -0.1 along the normal. BasePlane is
        /// recomputed on each access.
        /// </summary>
        public Plane GetCenterPlane()
        {
            if (BasePlane == null)
            {
                return null;
            }

            Plane centerPlane = BasePlane.Clone();
            centerPlane.BasePoint -= centerPlane.Normal * (Thickness / 2);
            centerPlane.BasePoint += centerPlane.Normal * Depth;
            return centerPlane;
        }

        /// <summary>
        /// Combines the static compiled geometry with each transformable part's geometry in a
        /// single group.
        /// </summary>
        public override Object3D GetFullGeometry()
        {
            Object3DGroup obj3d = new Object3DGroup();
            obj3d.Children.Add(Object3D);
            foreach (var part in TransformableParts)
            {
                obj3d.Children.Add(part.Geometry);
            }
            return obj3d;
        }

        /// <summary>
        /// The quick check compares top-level counts. The full check compares the filtered,
        /// flattened element lists pairwise by index, so the element order matters.
        /// </summary>
        protected override bool EqualsInternal(Aperture aperture)
        {
            var constructiveAperture = aperture as ConstructiveAperture;
            if (constructiveAperture == null)
            {
                return false;
            }

            if (constructiveAperture.Elements.Count != Elements.Count)
            {
                return false;
            }

            List<ConstructiveElement> elements = GetAllElementsWithChildren();
            List<ConstructiveElement> otherElements = constructiveAperture.GetAllElementsWithChildren();
            if (elements.Count != otherElements.Count)
            {
                return false;
            }

            return !elements.Where((t, i) => !t.Equals(otherElements[i])).Any();
        }

        /// <summary>
        /// Parts built for the previous owner are moved to the removed list. The next
        /// UpdateTransformableParts then builds them again from scratch.
        /// </summary>
        protected override void OnSetOwner()
        {
            base.OnSetOwner();
            RemovedTransformableParts.AddRange(TransformableParts);
            TransformableParts.Clear();
        }

        /// <summary>
        /// These three caches mean "rebuild" when they are null, and UpdateSchematic resets all of
        /// them. The getters return the cached list itself, so changes a caller makes to it stay in
        /// the cache.
        /// </summary>
        private List<ApertureSchematicPresentation> CachedSchematicPresentationOnWall { get; set; }

        private List<ApertureSchematicPresentation> CachedSchematicPresentationOnFloor { get; set; }

        private List<ApertureSchematicPresentation> CachedTransformableSchematicPresentationOnFloor { get; set; }

        public List<ApertureSchematicPresentation> GetSchematicGeometryOnWall()
        {
            if (CachedSchematicPresentationOnWall != null)
            {
                return CachedSchematicPresentationOnWall;
            }

            var result = new List<ApertureSchematicPresentation>();
            foreach (var element in GetAllElementsWithChildren())
            {
                var presentation = element.GetSchematicPresentationOnWall();
                result.AddRange(presentation);
            }

            CachedSchematicPresentationOnWall = result;
            return result;
        }

        /// <summary>
        /// Leaves out the element types from GetConstructiveElementsToSkip and anything
        /// transformable anywhere in its hierarchy. Moving pieces are drawn by
        /// GetTransformableSchematicGeometryOnFloor instead.
        /// </summary>
        public List<ApertureSchematicPresentation> GetSchematicGeometryOnFloor()
        {
            if (CachedSchematicPresentationOnFloor != null)
            {
                return CachedSchematicPresentationOnFloor;
            }

            var result = new List<ApertureSchematicPresentation>();
            var constructiveElementsToSkip = GetConstructiveElementsToSkip();
            foreach (var element in GetAllElementsWithChildren())
            {
                if (!constructiveElementsToSkip.Contains(element.ElementType) && !element.IsTransformableInHierarchy())
                {
                    result.AddRange(element.GetSchematicPresentationOnFloor());
                }
            }

            CachedSchematicPresentationOnFloor = result;
            return result;
        }

        public List<ApertureSchematicPresentation> GetTransformableSchematicGeometryOnFloor()
        {
            if (CachedTransformableSchematicPresentationOnFloor != null)
            {
                return CachedTransformableSchematicPresentationOnFloor;
            }

            var result = new List<ApertureSchematicPresentation>();
            // This is the XY plane through the origin, onto which each part is projected in its
            // transformed position.
            var plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            foreach (TransformableGeometry transformation in TransformableParts)
            {
                // Each part's matrix is applied and compiled before projection. Afterwards the
                // inverse matrix is assigned and compiled.
                var matrix = transformation.GetMatrix();
                transformation.Geometry.Transform = matrix;
                transformation.Geometry.CompileTransform();
                var projection = transformation.Geometry.BuildProjection(plane);
                result.Add(new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.Unknown, projection, null, false));
                transformation.Geometry.Transform = matrix.Inverse;
                transformation.Geometry.CompileTransform();
            }

            // Non-handle transformable elements also add their own floor schematics on top of the
            // projected parts.
            foreach (var element in GetAllElementsWithChildren())
            {
                if (element.ElementType != ConstructiveElementType.Handle && element.IsTransformable)
                {
                    result.Add(SchematicsHelper.GetTransformableElementSchematics(element, SchematicOrientation.Floor));
                }
            }            

            CachedTransformableSchematicPresentationOnFloor = result;            
            return result;
        }

        /// <summary>
        /// The outline is the bounding box of all floor schematic shapes, joined with
        /// ShapeOnGround.
        /// </summary>
        public override Area GetOutlineShape()
        {
            var path = new GeneralPath();
            foreach (var item in GetSchematicGeometryOnFloor())
            {
                path.Append(new GeneralPath(item.Shape), false);
            }

            var area = new Area(path.GetBounds());
            area.Add(ShapeOnGround);
            return new Area(area);
        }

        /// <summary>
        /// A new list is built on each call. SingleProfile is skipped only for windows, so doors
        /// still draw it on the floor.
        /// </summary>
        private List<ConstructiveElementType> GetConstructiveElementsToSkip()
        {
            var result = new List<ConstructiveElementType>();
            result.Add(ConstructiveElementType.Glass);
            result.Add(ConstructiveElementType.RubberSealant);
            result.Add(ConstructiveElementType.HorizontalProfile);
            result.Add(ConstructiveElementType.ProfileFrame);
            if (this.Type == ApertureTypes.ConstructiveWindow)
            {
                result.Add(ConstructiveElementType.SingleProfile);
            }

            return result;
        }


        public void UpdateSchematic()
        {
            CachedSchematicPresentationOnWall = null;
            CachedSchematicPresentationOnFloor = null;
            CachedTransformableSchematicPresentationOnFloor = null;
        }

        /// <summary>
        /// The elements are rebuilt with the copy as their owner and a null parent. Directions are
        /// assigned to the fields directly, so the setters' part reset does not run on the copy.
        /// </summary>
        public override Aperture Copy()
        {
            var newElement = (ConstructiveAperture)base.Copy();

            newElement.Elements.Clear();
            foreach (var element in Elements)
            {
                var newConElement = element.Copy(newElement, null);
                newElement.Elements.Add(newConElement);
            }

            newElement.Description = Description;
            newElement.CanChangeHinges = CanChangeHinges;
            newElement.m_hingesDirection = m_hingesDirection;
            newElement.m_openingDirection = m_openingDirection;
            newElement.OriginalFileName = OriginalFileName;
            return newElement;
        }

        protected override string ApertureFileName
        {
            get
            {
                return OriginalFileName;
            }
        }

        /// <summary>
        /// Values flow from this aperture into the argument. Hinges are copied only when the target
        /// allows hinge changes. This happens before the target's elements are flattened, so that
        /// flattening uses the new direction.
        /// </summary>
        public override void CopyParameters(Aperture aperture)
        {
            base.CopyParameters(aperture);
            var conAperture = aperture as ConstructiveAperture;
            if (conAperture == null) return;

            if (conAperture.CanChangeHinges)
            {
                conAperture.HingesDirection = HingesDirection;
            }

            var thisElements = GetAllElementsWithChildren();
            var otherElements = conAperture.GetAllElementsWithChildren();

            // Only the first element of each type in this aperture acts as a source. For example,
            // if this has two Glass elements and the target has three, the first Glass copies to
            // all three targets and the second is skipped.
            var copiedTypes = new List<ConstructiveElementType>();
            foreach (var element in thisElements)
            {
                if (copiedTypes.Contains(element.ElementType))
                {
                    continue;
                }

                copiedTypes.Add(element.ElementType);

                foreach (var otherElement in otherElements)
                {
                    if (otherElement.ElementType == element.ElementType)
                    {
                        element.CopyParameters(otherElement);
                    }
                }
                    
            }
        }

        /// <summary>
        /// The orientation filter applies only to top-level elements. Every descendant of an
        /// included element is added without filtering, directly after its parent.
        /// </summary>
        public List<ConstructiveElement> GetAllElementsWithChildren()
        {
            List<ConstructiveElement> result = new List<ConstructiveElement>();
            foreach (var element in Elements)
            {
                if (element.DestinationOrientation != TransformOrientation.Left || HingesDirection == HingesDirections.Left)
                    if (element.DestinationOrientation != TransformOrientation.Right || HingesDirection == HingesDirections.Right)
                    {
                        result.Add(element);
                        result.AddRange(element.GetAllChildElements());
                    }
            }
            return result;
        }

        #region ICloneable Members

        /// <summary>
        /// Returns Copy(), not DeepClone.
        /// </summary>
        public object Clone()
        {
            return Copy();
        }

        #endregion

        #region  Serialization

        /// <summary>
        /// Конструктор, используемый при сериализации
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ConstructiveAperture(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
            // These four keys must be present. The optional values below fall back to defaults
            // through SerializationInfoEx. The fields are assigned directly, so no part reset runs
            // during deserialization.
            m_hingesDirection = (HingesDirections)info.GetValue("m_hingesDirection", typeof(HingesDirections));
            m_openingDirection = (OpeningDirections)info.GetValue("m_openingDirection", typeof(OpeningDirections));
            m_openingType = (OpeningType)info.GetValue("m_openingType", typeof(OpeningType));
            m_elements = (List<ConstructiveElement>)info.GetValue("m_elements", typeof(List<ConstructiveElement>));
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            OriginalFileName = infoEx.GetValue("OriginalFileName", string.Empty);
            CanChangeHinges = infoEx.GetValue("CanChangeHinges", false);
            Description = infoEx.GetValue("Description", string.Empty);
            m_transformableParts = infoEx.GetValue("m_transformableParts", new TransformableGeometryList());
        }

        /// <summary>
        /// Метод сериализации
        /// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // Writes the same keys that the serialization constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("Description", Description);
            info.AddValue("m_hingesDirection", m_hingesDirection);
            info.AddValue("m_openingDirection", m_openingDirection);
            info.AddValue("m_openingType", m_openingType);
            info.AddValue("m_elements", m_elements);
            info.AddValue("OriginalFileName", OriginalFileName);
            info.AddValue("CanChangeHinges", CanChangeHinges);
            info.AddValue("m_transformableParts", m_transformableParts);
        }

        #endregion

        #region DeepCloneable Members

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ConstructiveAperture(this, mapDict);
        }

        /// <summary>
        /// The same mapDict is passed to every element and part clone. Shared references are
        /// therefore resolved through one mapping during the deep clone.
        /// </summary>
        protected ConstructiveAperture(ConstructiveAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            Description = s.Description; 
            CanChangeHinges = s.CanChangeHinges;
            OriginalFileName = s.OriginalFileName;

            m_hingesDirection = s.m_hingesDirection;
            m_openingDirection = s.m_openingDirection;
            m_openingType = s.m_openingType;

            m_elements = new List<ConstructiveElement>();
            foreach (var element in s.m_elements)
            {
                m_elements.Add((ConstructiveElement)element.DeepClone(mapDict));
            }

            m_transformableParts = new TransformableGeometryList();
            foreach (var transformableGeometry in s.m_transformableParts)
            {
                m_transformableParts.Add((global::Priteza.Geom3D.Objects3d.TransformableGeometry)transformableGeometry.DeepClone(mapDict));
            }
        }

        #endregion
    }

}
