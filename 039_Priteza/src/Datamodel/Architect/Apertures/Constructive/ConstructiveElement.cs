/*
 * Models one node in a tree of parts that make up an aperture, such as frames, profiles, glass,
 * sealant and handles, and provides the behaviour shared by every concrete element type. Each node
 * links up to its ParentAperture and optional ParentElement and down to its ChildElements.
 * Placement is relative: GetPlane and GetBBox start from the parent's result and apply this node's
 * Layout, so the ParentAperture or parent chain must be set before either is called. Geometry
 * building, copying, enabling and size-change notifications all recurse down ChildElements.
 * Elements whose DestinationOrientation names a side are kept only when that side matches the
 * aperture's HingesDirection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public abstract class ConstructiveElement : DeepCloneable, ISerializable
    {
        /// <summary>
        /// Process-wide counter shared by all instances; every constructor increments it before
        /// reading it, so the first element gets id 2. It is not serialized.
        /// </summary>
        private static int m_startingID = 1;
        /// <summary>
        /// Per-instance id used only by ToString and GetHashCode. Deserialized or cloned elements
        /// get a fresh value, so it does not survive a copy.
        /// </summary>
        private readonly int m_randomID;
        protected ConstructiveElement()
        {
            m_startingID++;
            m_randomID = m_startingID;
            ChildElements = new List<ConstructiveElement>();
        }

        protected ConstructiveElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
        {
            ChildElements = new List<ConstructiveElement>();
            ParentAperture = parentAperture;
            ParentElement = parentElement;
            m_startingID++;
            m_randomID = m_startingID;
        }

        public ConstructiveElement ParentElement { get; private set; }

        public List<ConstructiveElement> ChildElements { get; private set; }

        public ConstructiveAperture ParentAperture { get; protected set; }

        public ElementLayout Layout { get; private set; }

        public TransformOrientation DestinationOrientation { get; private set; }

        /// <summary>
        /// Backing field for Enabled. SetEnabled and the serialization and cloning constructors
        /// write it directly, which bypasses the setter's recursion.
        /// </summary>
        private bool m_enabled = true;
        /// <summary>
        /// Setting this cascades the same value to every descendant. Use SetEnabled(value, false)
        /// to change only this node.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                m_enabled = value;

                foreach (ConstructiveElement childElement in ChildElements)
                {
                    childElement.Enabled = m_enabled;
                }
            }
        }

        public bool IsTransformable { get; private set; }

        public virtual bool InterchangableCopyParameters
        {
            get { return false; }
        }

        public MaterialDestination MaterialDestination { get; set; }

        public abstract ConstructiveElementType ElementType { get; }
        public abstract Dictionary<MaterialDestination, Material> GetMaterials(); 

        public abstract void AssignMaterial(MaterialDestination materialDestination, Material material);
        public abstract IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall();
        public abstract IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor();

        /// <summary>
        /// The base plane comes from the parent element's GetPlane when there is one, so shifts add
        /// up down the tree. Otherwise it is a clone of the aperture's BasePlane, or a default
        /// Plane when that is null. It is then shifted along its normal. Example: ShiftNormalRel 50
        /// with aperture Thickness 60 gives 30, and ShiftNormalAbs 5 brings the shift to 35. Layout
        /// and ParentAperture must be set first.
        /// </summary>
        public Plane GetPlane()
        {
            Plane resPlane = ParentElement !=null?ParentElement.GetPlane():ParentAperture.BasePlane!=null?ParentAperture.BasePlane.Clone():new Plane();
            double relShift = Layout.ShiftNormalRel * ParentAperture.Thickness/100;
            double realShift = Layout.ShiftNormalAbs + relShift;
            if (resPlane != null )
            {
                resPlane.Shift(realShift);
            }
            return resPlane;
        }

        /// <summary>
        /// Starts from the parent element's GetChildBBox for this node, or from a clone of the
        /// aperture shape's bounds. It is reduced by EdgeShiftAll, and then the relative (percent
        /// of the reduced box) plus absolute shifts and sizes are applied. With Right hinges on a
        /// top-level element the box is mirrored from the far edges. Example: reduced box X 0,
        /// width 1000, ShiftXRel 10, ShiftXAbs 5 and WidthRel 50 give a shift of 105 and a width of
        /// 500. Left hinges place it at X 105; Right hinges place it at 1000 − 105 − 500 = 395.
        /// </summary>
        public Rectangle2D GetBBox()
        {
            Rectangle2D resBBox = ParentElement != null
                ? ParentElement.GetChildBBox(this)
                : ParentAperture.Shape.GetBounds().Clone();
            if (resBBox != null)
            {
                resBBox = resBBox.Reduce(Layout.EdgeShiftAll);
                Rectangle2D parentRect = resBBox.Clone();
                double realShiftX = parentRect.Width * Layout.ShiftXRel/100 + Layout.ShiftXAbs;
                double realShiftY = parentRect.Height * Layout.ShiftYRel/100 + Layout.ShiftYAbs;
                double realWidth = Layout.WidthRel*parentRect.Width/ 100 + Layout.WidthAbs;
                double realHeight = Layout.HeightRel * parentRect.Height / 100 + Layout.HeightAbs;
                if (ParentElement != null)
                {
                    return new Rectangle2D(parentRect.X + realShiftX, parentRect.Y + realShiftY, realWidth, realHeight);
                }
                if (ParentAperture.HingesDirection == HingesDirections.Left)
                {
                    return new Rectangle2D(parentRect.X + realShiftX, parentRect.Y + realShiftY, realWidth, realHeight);
                }
                if (ParentAperture.HingesDirection == HingesDirections.Right)
                {
                    // For the Y axis, the mirrored position is clamped so the box never starts
                    // below the parent's MinY.
                    return new Rectangle2D(parentRect.MaxX - realShiftX - realWidth, Math.Max(parentRect.MaxY - realShiftY - realHeight, parentRect.MinY),
                        realWidth, realHeight);
                }
                return new Rectangle2D(parentRect.X + realShiftX, parentRect.Y + realShiftY, realWidth, realHeight);
            }
            return resBBox;
        }

        public void SetLayout(ElementLayout layout)
        {
            Layout = layout;
        }

        public override string ToString()
        {
            return ElementType + ": " + m_randomID;
        }

        /// <summary>
        /// Unlike the Enabled setter, this can leave children untouched; with setChildren true it
        /// recurses with the same flag.
        /// </summary>
        public void SetEnabled(bool value, bool setChildren)
        {
            m_enabled = value;
            if (setChildren)
            {
                foreach (ConstructiveElement childElement in ChildElements)
                {
                    childElement.SetEnabled(value, setChildren);
                }
            }
        }

        public void SetIsTransformable(bool value)
        {
            IsTransformable = value;
        }

        /// <summary>
        /// Matching ignores case. Null, whitespace or any text other than "left" or "right" resets
        /// the orientation to Undefined, so a bad value never throws.
        /// </summary>
        public void SetDestinationOrientation(string destinationOrientation)
        {
            if (string.IsNullOrWhiteSpace(destinationOrientation))
            {
                DestinationOrientation = TransformOrientation.Undefined;
                return;
            }
            switch (destinationOrientation.ToLowerInvariant())
            {
                case "left":
                    DestinationOrientation = TransformOrientation.Left;
                    break;
                case "right":
                    DestinationOrientation = TransformOrientation.Right;
                    break;
                default:
                    DestinationOrientation = TransformOrientation.Undefined;
                    break;
            }
        }

        /// <summary>
        /// Reassigns the aperture for this whole subtree, for example after moving the element to
        /// another aperture.
        /// </summary>
        public void SetParentAperture(ConstructiveAperture aperture)
        {
            ParentAperture = aperture;
            if (ChildElements != null)
            {
                foreach (ConstructiveElement childElement in ChildElements)
                {
                    childElement.SetParentAperture(aperture);
                }
            }
        }

        public void AddChildElement(ConstructiveElement element)
        {
            if (ChildElements == null)
            {
                ChildElements = new List<ConstructiveElement>();
            }
            ChildElements.Add(element);
        }

        /// <summary>
        /// Sets this node's parent, then re-points every direct child at this node. Each child does
        /// the same for its own children, so the links across the subtree become consistent.
        /// </summary>
        public void SetParentElement(ConstructiveElement element)
        {
            ParentElement = element;
            foreach (ConstructiveElement childElement in ChildElements)
            {
                childElement.SetParentElement(this);
            }
        }

        /// <summary>
        /// Depth-first search of all descendants, not only direct children. A non-matching child is
        /// still searched below. The result is in pre-order.
        /// </summary>
        public List<T> GetChildElementsOfType<T>() where T : ConstructiveElement
        {
            List<T> resElements = new List<T>();
            foreach (ConstructiveElement element in ChildElements)
            {
                T compareElement = element as T;
                // The cast to object forces a reference null check, so the overloaded == below,
                // which calls Equals, is not used.
                if ((object)compareElement != null)
                {
                    resElements.Add(compareElement);
                }
                resElements.AddRange(element.GetChildElementsOfType<T>());
            }
            return resElements;
        }

        /// <summary>
        /// Same pre-order traversal as the generic overload, but it matches on the sample's
        /// ElementType rather than on its CLR type.
        /// </summary>
        public List<ConstructiveElement> GetChildElementsOfType(ConstructiveElement sampleElement)
        {
            List<ConstructiveElement> resElements = new List<ConstructiveElement>();
            ConstructiveElementType elementType = sampleElement.ElementType;
            foreach (ConstructiveElement element in ChildElements)
            {
                if (element.ElementType == elementType)
                {
                    resElements.Add(element);
                }
                resElements.AddRange(element.GetChildElementsOfType(sampleElement));
            }
            return resElements;
        }

        public void DeleteChildElementsOfType(ConstructiveElementType eType)
        {
            // Only direct children are removed. Stepping i back after RemoveAt keeps the index on
            // the item that shifted into the removed slot, so adjacent matches are not skipped.
            for (int i = 0; i < ChildElements.Count; i++)
            {
                if (ChildElements[i].ElementType == eType)
                {
                    ChildElements.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Flattens the subtree in pre-order, keeping a child only when its DestinationOrientation
        /// is Undefined or matches this node's ParentAperture.HingesDirection. A rejected child
        /// drops its whole subtree. Unlike GetChildElementsOfType, this ignores Enabled.
        /// </summary>
        public List<ConstructiveElement> GetAllChildElements()
        {
            List<ConstructiveElement> childElements = new List<ConstructiveElement>();
            foreach (ConstructiveElement childElement in ChildElements)
            {
                if (childElement.DestinationOrientation != TransformOrientation.Left || ParentAperture.HingesDirection==HingesDirections.Left)
                {
                    if (childElement.DestinationOrientation != TransformOrientation.Right ||
                        ParentAperture.HingesDirection == HingesDirections.Right)
                    {
                        childElements.Add(childElement);
                        childElements.AddRange(childElement.GetAllChildElements());
                    }
                }
            }
            return childElements;
        }

        /// <summary>
        /// Returns an empty group for a disabled element or one with no ParentAperture. Otherwise
        /// it holds this node's Construct output plus each hinge-appropriate child's own
        /// ConstructGeometry result, nested recursively. Each child checks against its own
        /// ParentAperture.
        /// </summary>
        public Object3D ConstructGeometry()
        {
            Object3DGroup group = new Object3DGroup();
            if (Enabled==false || ParentAperture==null)
            {
                return group;
            }
            if (Enabled)
            {
                group.Children.Add(Construct());

                if (ChildElements != null)
                {
                    foreach (ConstructiveElement childElement in ChildElements)
                    {
                        if (childElement.AppropriateHingesPosition())
                        {
                            group.Children.Add(childElement.ConstructGeometry());
                        }
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// Builds a fresh instance through ConstructiveElementConstructor from ElementType, so only
        /// types that the factory knows can be copied. Transformations are copied against the new
        /// element. Children are copied recursively with the new element as their parent.
        /// Subclasses extend this to copy their own fields.
        /// </summary>
        public virtual ConstructiveElement Copy(ConstructiveAperture newParentAperture,
            ConstructiveElement newParentElement)
        {
            ConstructiveElement resElement = ConstructiveElementConstructor.Construct(ElementType, newParentAperture, newParentElement);
            resElement.SetEnabled(Enabled, true);
            resElement.IsTransformable = IsTransformable;
            if (Transformations!=null)
            {
                foreach (ElementTransformation transformation in Transformations)
                {
                    if (transformation != null)
                    {
                        resElement.AddTransformation(transformation.Copy(resElement));
                    }
                }
            }
            resElement.DestinationOrientation = DestinationOrientation;
            resElement.MaterialDestination = MaterialDestination;
            resElement.Layout = Layout;
            foreach (ConstructiveElement childElement in ChildElements)
            {
                resElement.AddChildElement(childElement.Copy(newParentAperture, resElement));
            }
            return resElement;
        }

        /// <summary>
        /// Does nothing unless both elements share an ElementType. The target takes this node's
        /// Enabled value. Descendant lists of both trees are then paired by pre-order position, and
        /// each pair of equal type receives a recursive CopyParameters from this side. Pairing
        /// stops when the target has fewer descendants. duplIDs ensures the pairing pass runs once
        /// per distinct child type.
        /// </summary>
        public virtual void CopyParameters(ConstructiveElement element)
        {
            if (ElementType != element.ElementType)
            {
                return;
            }
            element.Enabled = Enabled;
            List<ConstructiveElementType> duplIDs = new List<ConstructiveElementType>();
            foreach (ConstructiveElement childElement in ChildElements)
            {
                ConstructiveElementType eType = childElement.ElementType;
                if (duplIDs.Contains(eType))
                {
                    continue;
                }
                List<ConstructiveElement> mainElements = GetChildElementsOfType<ConstructiveElement>();
                List<ConstructiveElement> theseElements = element.GetChildElementsOfType<ConstructiveElement>();
                for (int i = 0; i < mainElements.Count; i++)
                {
                    if (theseElements.Count < i + 1)
                    {
                        break;
                    }
                    if (mainElements[i].ElementType == theseElements[i].ElementType)
                    {
                        mainElements[i].CopyParameters(theseElements[i]);
                    }
                }
                duplIDs.Add(eType);
            }
        }

        /// <summary>
        /// Produces this node's own geometry without children; concrete element types override it.
        /// </summary>
        protected virtual Object3D Construct()
        {
            throw new NotImplementedException();
        }

        public Object3D GetSingleGeometry()
        {
            return Construct();
        }

        /// <summary>
        /// Unlike ConstructGeometry, this checks hinge placement against this node's ParentAperture
        /// for both itself and its direct children. It does not skip the call when ParentAperture
        /// is null.
        /// </summary>
        public Object3DGroup GetGeometryWithChildren()
        {
            Object3DGroup group = new Object3DGroup();
            if (Enabled)
            {
                if (AppropriateHingesPosition(this))
                {
                    group.Children.Add(Construct());
                }
                foreach (ConstructiveElement childElement in ChildElements)
                {
                    if (AppropriateHingesPosition(childElement))
                    {
                        group.Children.Add(childElement.GetGeometryWithChildren());
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// Undefined orientation always passes. Left or Right passes only when it equals the
        /// aperture's HingesDirection. Example: a Right-oriented handle is dropped from an aperture
        /// hinged Left.
        /// </summary>
        private bool AppropriateHingesPosition(ConstructiveElement element)
        {
            if (element.DestinationOrientation == TransformOrientation.Undefined)
            {
                return true;
            }
            if (ParentAperture.HingesDirection == HingesDirections.Left &&
                element.DestinationOrientation == TransformOrientation.Left)
            {
                return true;
            }
            if (ParentAperture.HingesDirection == HingesDirections.Right &&
                element.DestinationOrientation == TransformOrientation.Right)
            {
                return true;
            }
            return false;
        }

        internal bool AppropriateHingesPosition()
        {
            return AppropriateHingesPosition(this);
        }

        public virtual Plane GetChildBasePlane(ConstructiveElement element)
        {
            throw new NotImplementedException();
        }

        public virtual Rectangle2D GetChildBBox(ConstructiveElement element)
        {
            return GetBBox();
        }

        protected virtual void OnSizeChanged()
        {
        }

        /// <summary>
        /// Runs this node's OnSizeChanged hook before notifying each child, so parents update
        /// before the children that measure from them. The three handlers below follow the same
        /// order.
        /// </summary>
        public void OnWidthChanged()
        {
            OnSizeChanged();
            foreach (ConstructiveElement childElement in ChildElements)
            {
                childElement.OnWidthChanged();
            }
        }

        public void OnHeightChanged()
        {
            OnSizeChanged();
            foreach (ConstructiveElement childElement in ChildElements)
            {
                childElement.OnHeightChanged();
            }
        }

        public void OnMountingHeightChanged()
        {
            OnSizeChanged();
            foreach (ConstructiveElement childElement in ChildElements)
            {
                childElement.OnMountingHeightChanged();
            }
        }

        public void OnDistanceChanged()
        {
            OnSizeChanged();
            foreach (ConstructiveElement childElement in ChildElements)
            {
                childElement.OnDistanceChanged();
            }
        }

        /// <summary>
        /// Reference-equal operands, including two nulls, are equal. A single null is unequal.
        /// Otherwise the result comes from Equals.
        /// </summary>
        public static bool operator ==(ConstructiveElement a, ConstructiveElement b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null))
            {
                return false;
            }
            if (ReferenceEquals(b, null))
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(ConstructiveElement a, ConstructiveElement b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Elements are equal when they have the same runtime type, ElementType, Enabled value and
        /// material values compared pairwise in GetMaterials' enumeration order. Children, layout
        /// and parents are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            ConstructiveElement bElement = (ConstructiveElement) obj;
            if (bElement.ElementType != ElementType)
            {
                return false;
            }
            if (bElement.Enabled != Enabled)
            {
                return false;
            }
            List<Material> aMaterials = new List<Material>(bElement.GetMaterials().Values);
            List<Material> bMaterials = new List<Material>(GetMaterials().Values);
            if (aMaterials.Count != bMaterials.Count)
            {
                return false;
            }
            bool result = aMaterials.Where((t, i) => !t.Equals(bMaterials[i])).Any();

            return result==false;
        }

        /// <summary>
        /// Built from the per-instance id and the parent's hash, recursing up the ParentElement
        /// chain.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = m_randomID;
                hashCode = (hashCode*397) ^ (ParentElement != null ? ParentElement.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Gathers this node's material values and those of every descendant, including disabled
        /// ones, with no filtering by hinge side.
        /// </summary>
        public MaterialCollection GetUsedMaterials()
        {
            MaterialCollection materials = new MaterialCollection(GetMaterials().Values);
            foreach (ConstructiveElement childElement in ChildElements)
            {
                materials.AddRange(childElement.GetUsedMaterials());
            }
            return materials;
        }

        public List<ElementTransformation> Transformations { get; private set; }

        /// <summary>
        /// The list is created lazily, so Transformations stays null until the first add unless set
        /// by deserialization or cloning.
        /// </summary>
        public void AddTransformation(ElementTransformation transform)
        {
            if (Transformations == null)
            {
                Transformations = new List<ElementTransformation>();
            }
            Transformations.Add(transform);
        }

        public bool IsTransformableInHierarchy()
        {
            return IsTransformableInHierarchy(this);
        }

        /// <summary>
        /// Walks up the ParentElement chain and returns true at the first element marked
        /// IsTransformable; it returns false at the root.
        /// </summary>
        private bool IsTransformableInHierarchy(ConstructiveElement element)
        {
            if (element==null)
            {
                return false;
            }
            if (element.IsTransformable)
            {
                return true;
            }
            return IsTransformableInHierarchy(element.ParentElement);
        }

        #region Serialization
        /// <summary>
        /// Reads the entries written by GetObjectData. When there is no "Transformations" entry, a
        /// single "Transformation" value is read and wrapped in a one-item list.
        /// DestinationOrientation and MaterialDestination fall back to Undefined when they are
        /// absent.
        /// </summary>
        protected ConstructiveElement(SerializationInfo info, StreamingContext context)
        {
            m_startingID++;
            m_randomID = m_startingID;
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_enabled = info.GetBoolean("Enabled");
            ParentAperture = (ConstructiveAperture)info.GetValue("ParentAperture", typeof(ConstructiveAperture));
            ParentElement = (ConstructiveElement)info.GetValue("ParentElement", typeof(ConstructiveElement));
            ChildElements = (List<ConstructiveElement>)info.GetValue("ChildElements", typeof(List<ConstructiveElement>));
            IsTransformable = info.GetBoolean("IsTransformable");
            Layout = (ElementLayout)info.GetValue("Layout", typeof(ElementLayout));
            if (infoEx.ContainsEntry("Transformations"))
            {
                Transformations = infoEx.GetValue("Transformations", new List<ElementTransformation>());
            }
            else
            {
                Transformations = new List<ElementTransformation>
               {
                   (ElementTransformation)info.GetValue("Transformation", typeof (ElementTransformation))
               };
            }
            
            DestinationOrientation = infoEx.GetValue("DestinationOrientation", TransformOrientation.Undefined);
            MaterialDestination = infoEx.GetValue("MaterialDestination", MaterialDestination.Undefined);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Enabled", Enabled);
            info.AddValue("ParentAperture", ParentAperture);
            info.AddValue("ChildElements", ChildElements);
            info.AddValue("ParentElement", ParentElement);
            info.AddValue("IsTransformable", IsTransformable);
            info.AddValue("Layout", Layout);
            info.AddValue("Transformations", Transformations);
            info.AddValue("DestinationOrientation", DestinationOrientation);
            info.AddValue("MaterialDestination", MaterialDestination);
        }
        #endregion

        #region Cloning
        /// <summary>
        /// Clones children through DeepClone and the parent links through CopyIfNotNull, passing
        /// the same mapDict to every call. A null Transformations list stays null. Layout, flags
        /// and orientation are assigned directly.
        /// </summary>
        protected ConstructiveElement(ConstructiveElement s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_startingID++;
            m_randomID = m_startingID;
            m_enabled = s.m_enabled;
            ChildElements = new List<ConstructiveElement>(s.ChildElements.Count);
            foreach (ConstructiveElement childElement in s.ChildElements)
            {
                ChildElements.Add((ConstructiveElement)childElement.DeepClone(mapDict));
            }
            ParentAperture = CopyIfNotNull(s.ParentAperture, mapDict);
            ParentElement = CopyIfNotNull(s.ParentElement, mapDict);
            IsTransformable = s.IsTransformable;
            Layout = s.Layout;
            if (s.Transformations != null)
            {
                Transformations = new List<ElementTransformation>();
                foreach (ElementTransformation transformation in s.Transformations)
                {
                    Transformations.Add(CopyIfNotNull(transformation, mapDict));
                }
            }
            DestinationOrientation = s.DestinationOrientation;
            MaterialDestination = s.MaterialDestination;
        }
        #endregion
    }
}
