/*
 * Forms the base of a tree of aperture elements, where each element keeps a list of child
 * elements, a parent element and a parent aperture. Most operations are recursive walks over that
 * tree: enabling, finding elements by type, building grouped 3D geometry, copying, gathering
 * materials and passing size-change notifications down. Concrete elements supply their own
 * ElementType, geometry, materials, child planes and bounding boxes, and schematic projections. A
 * static counter gives every new instance its own ID, including instances made by deserialization
 * and deep cloning, and that ID drives ToString, Equals and GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
	[Serializable]
	public abstract class ApertureElement : DeepCloneable, ISerializable
	{
		/// <summary>
		/// Shared by all instances; each constructor increments it before reading it, so the first
		/// element gets ID 2, the next 3, and so on.
		/// </summary>
		private static int m_startingID = 1;
		private bool m_enabled = true;
		private bool m_isTransformable = false;

		/// <summary>
		/// Never copied from another element: copies, deserialized elements and deep clones each
		/// receive a fresh value from the counter.
		/// </summary>
		private readonly int m_randomID;
		
		protected ApertureElement()
		{
			m_startingID++;
			m_randomID = m_startingID;
		}
		
		protected ApertureElement(StandardAperture parentAperture, ApertureElement parentElement)
		{
			ChildElements = new List<ApertureElement>();
			ParentAperture = parentAperture;
			ParentElement = parentElement;
			m_startingID++;
			m_randomID = m_startingID;
		}

		public abstract List<ApertureSchematicPresentation> GetSchematicPresentationOnWall();

		public abstract List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor();

		public override string ToString()
		{
			return ElementType + ": " + m_randomID;
		}

		/// <summary>
		/// With setChildren true the same call runs down the whole subtree; with false only this
		/// element changes.
		/// </summary>
		public void SetEnabled(bool value, bool setChildren)
		{
			m_enabled = value;
			if (setChildren)
			{
				foreach (var element in ChildElements)
				{
					element.SetEnabled(value, setChildren);
				}
			}
		}

		public bool Enabled
		{
			get { return m_enabled; }
		}

		public bool IsTransformable
		{
			get { return m_isTransformable; }
			// The private setter is still reachable from Copy, CopyParameters and deserialization,
			// which set it on other instances of this class.
			private set { m_isTransformable = value; }
		}

		public void SetIsTransformable(bool value)
		{
			m_isTransformable = value;
		}

		/// <summary>
		/// The base getter throws, so every concrete element must override it; ToString, Copy,
		/// CopyParameters, type searches and == all read it.
		/// </summary>
		public virtual ElementType ElementType
		{
			get
			{
				throw new NotImplementedException("Element must return its own type.");
			}
		}

		public ApertureElement ParentElement { get; private set; }

		public List<ApertureElement> ChildElements { get; private set; }

		public StandardAperture ParentAperture { get; protected set; }
		public string TextureName { get; set; }
		
		public TextureMappingInfo TextureMappingInfo
		{
			get; set;
		}

		/// <summary>
		/// Pushes the same aperture to every descendant; a null child list simply ends the walk.
		/// </summary>
		public void SetParentAperture(StandardAperture aperture)
		{
			ParentAperture = aperture;
			if (ChildElements != null)
				foreach (var element in ChildElements)
				{
					element.SetParentAperture(aperture);
				}
		}

		/// <summary>
		/// Does not set the new child's ParentElement, so callers such as Copy do that first; the
		/// list is created here when it is still null.
		/// </summary>
		public void AddChildElement(ApertureElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (ChildElements == null) { ChildElements = new List<ApertureElement>(); }
			ChildElements.Add(element);
		}

		/// <summary>
		/// Re-points each direct child at this element, and that call in turn re-points the
		/// grandchildren, so the whole subtree stays linked.
		/// </summary>
		public void SetParentElement(ApertureElement element)
		{
			ParentElement = element;
			foreach (var childElement in ChildElements)
			{
				childElement.SetParentElement(this);
			}
		}

		/// <summary>
		/// Depth-first pre-order over all descendants, not including this element; an element that
		/// matches is still searched below.
		/// </summary>
		public List<T> GetChildElementsOfType<T>()
			where T : ApertureElement
		{
			List<T> rVal = new List<T>();
			foreach (ApertureElement element in ChildElements)
			{
				if (element as T != null) { rVal.Add(element as T); }
				rVal.AddRange(element.GetChildElementsOfType<T>());
			}
			return rVal;
		}

		/// <summary>
		/// Same walk as the generic version, but matching on the sample's ElementType; the sample
		/// does not need to belong to this tree.
		/// </summary>
		public List<ApertureElement> GetChildElementsOfType(ApertureElement sampleElement)
		{
			List<ApertureElement> rVal = new List<ApertureElement>();
			var elementType = sampleElement.ElementType;
			foreach (ApertureElement element in ChildElements)
			{
				if (element.ElementType == elementType) { rVal.Add(element); }
				rVal.AddRange(element.GetChildElementsOfType(sampleElement));
			}
			return rVal;
		}

		public bool IsTransformableInHierarchy()
		{
			return IsTransformableInHierarchy(this);
		}

		/// <summary>
		/// Climbs the ParentElement chain and returns true as soon as this element or any ancestor
		/// is flagged, false at the top.
		/// </summary>
		private bool IsTransformableInHierarchy(ApertureElement element)
		{
			if (element == null) { return false; }
			if (element.IsTransformable) { return true; }
			return IsTransformableInHierarchy(element.ParentElement);
		}

		/// <summary>
		/// Removes only direct children of that type, together with their subtrees; stepping i back
		/// keeps the element that shifted into the freed slot. For [A, X, X, B] removing X, index 1
		/// is checked twice and the result is [A, B].
		/// </summary>
		public void DeleteChildElementsOfType(ElementType eType)
		{
			for (int i = 0; i < ChildElements.Count; i++)
			{
				if (ChildElements[i].ElementType == eType)
				{
					ChildElements.RemoveAt(i);
					i--;
				}
			}
		}

		public List<ApertureElement> GetAllChildElements()
		{
			List<ApertureElement> rVal = new List<ApertureElement>();
			foreach (ApertureElement element in ChildElements)
			{
				rVal.Add(element);
				rVal.AddRange(element.GetAllChildElements());
			}
			return rVal;
		}

		/// <summary>
		/// A disabled element returns an empty group and builds none of its children; otherwise the
		/// group holds its own geometry plus one nested group per child.
		/// </summary>
		public Object3D ConstructGeometry()
		{
			var rVal = new Object3DGroup();

			if (!Enabled)
			{
				return rVal;
			}

			rVal.Children.Add(Construct());

			if (ChildElements != null)
			{
				foreach (var element in ChildElements)
				{
					rVal.Children.Add(element.ConstructGeometry());
				}
			}

			return rVal;
		}

		/// <summary>
		/// The new element comes from ApertureElementConstructor keyed by ElementType, with the
		/// same parent aperture and parent element; children are copied recursively and re-parented
		/// to the copy, while TextureMappingInfo is shared by reference.
		/// </summary>
		public virtual ApertureElement Copy()
		{
			var rVal = ApertureElementConstructor.Construct(this.ElementType, ParentAperture, ParentElement);
			(rVal).SetEnabled(Enabled, true);
			rVal.IsTransformable = IsTransformable;
			rVal.TextureName = TextureName;
			rVal.TextureMappingInfo = TextureMappingInfo;
			foreach (ApertureElement element in ChildElements)
			{
				var newChild = element.Copy();
				newChild.SetParentElement(rVal);
				newChild.SetParentAperture(ParentAperture);
				rVal.AddChildElement(newChild);
			}
			return rVal;
		}

		/// <summary>
		/// Does nothing when the types differ. DoorWindow children are skipped. Each distinct child
		/// type pairs the descendants of that type in both trees by index.
		/// </summary>
		public virtual void CopyParameters(ApertureElement element)
		{
			if (ElementType != element.ElementType) { return; }
			element.SetEnabled(Enabled, true);
			element.IsTransformable = IsTransformable;
			element.TextureName = TextureName;
			element.TextureMappingInfo = TextureMappingInfo;
			// Because GetChildElementsOfType already collects every descendant of a type, each
			// type is handled once; for two Leaf children the first triggers pairing of both and
			// the second is skipped.
			List<ElementType> existingElements = new List<ElementType>();
			foreach (ApertureElement childElement in ChildElements)
			{
				var elementType = childElement.ElementType;
				if (elementType == ElementType.DoorWindow) { continue; }
				if (existingElements.Contains(elementType)) { continue; }
				var myElements = GetChildElementsOfType(childElement);
				var hisElements = element.GetChildElementsOfType(childElement);
                // Pairs by index only up to the shorter list, so lists of 3 and 2 copy just the
                // first two pairs.
                for (int i = 0; i < Math.Min(myElements.Count, hisElements.Count); i++)
				{
					myElements[i].CopyParameters(hisElements[i]);
				}
				existingElements.Add(elementType);
			}
		}

		public virtual bool InterchangableCopyParameters
		{
			get { return false; }
		}
		
		/// <summary>
		/// The base throws, so ConstructGeometry and GetSingleGeometry require an override.
		/// </summary>
		protected virtual Object3D Construct()
		{
			throw new NotImplementedException();
		}

		#region GetGeometry

		/// <summary>
		/// Returns only this element's own geometry, ignoring Enabled and children.
		/// </summary>
		public Object3D GetSingleGeometry()
		{
			return Construct();
		}

		public virtual Plane GetChildBasePlane(ApertureElement element)
		{
			throw new NotImplementedException();
		}

		public virtual RectangularShape GetChildBBox(ApertureElement element)
		{
			throw new NotImplementedException();
		}

		protected virtual void OnSizeChanged()
		{ }

		#endregion GetGeometry

		/// <summary>
		/// Each element runs its own OnSizeChanged before its children, so a parent always updates
		/// first.
		/// </summary>
		public void OnWidthChanged()
		{
			OnSizeChanged();
			foreach (ApertureElement childElement in ChildElements)
			{
				childElement.OnWidthChanged();
			}
		}

		public void OnHeightChanged()
		{
			OnSizeChanged();
			foreach (ApertureElement childElement in ChildElements)
			{
				childElement.OnHeightChanged();
			}
		}

		public void OnMountingHeightChanged()
		{
			OnSizeChanged();
			foreach (ApertureElement childElement in ChildElements)
			{
				childElement.OnMountingHeightChanged();
			}
		}

		public void OnDistanceChanged()
		{
			OnSizeChanged();
			foreach (ApertureElement childElement in ChildElements)
			{
				childElement.OnDistanceChanged();
			}
		}

		/// <summary>
		/// Structural comparison: type, Enabled state and materials compared pairwise with Equals;
		/// children, texture and ID are not compared, unlike Equals, which compares IDs.
		/// </summary>
		public static bool operator == (ApertureElement a, ApertureElement b)
		{
			if (ReferenceEquals(a, b)) { return true; }
			if (((object)a == null) || ((object)b == null)) { return false; }
			if (a.ElementType != b.ElementType) { return false; }
			if (a.Enabled != b.Enabled) { return false; }
			var aMaterials = a.GetElementMaterials();
			var bMaterials = b.GetElementMaterials();
			if (aMaterials.Length != bMaterials.Length) { return false; }
			return !aMaterials.Where((t, i) => !t.Equals(bMaterials[i])).Any();
		}

		public static bool operator != (ApertureElement a, ApertureElement b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Because IDs are unique per instance, two separately built elements differ here even when
		/// == reports them equal.
		/// </summary>
		protected bool Equals(ApertureElement other)
		{
			return m_randomID == other.m_randomID && m_enabled.Equals(other.m_enabled) && m_isTransformable.Equals(other.m_isTransformable) && string.Equals(TextureName, other.TextureName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) { return false; }
			if (ReferenceEquals(this, obj)) { return true; }
			if (obj.GetType() != this.GetType()) { return false; }
			return Equals((ApertureElement)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Mixes in the parent's hash, which in turn includes every ancestor's ID.
				return (m_randomID * 397) ^ (ParentElement != null ? ParentElement.GetHashCode() : 0);
			}
		}

		/// <summary>
		/// Own materials first, then each descendant's, in pre-order.
		/// </summary>
		public MaterialCollection GetUsedMaterials()
		{
			var rVal = new MaterialCollection();
			rVal.AddRange(GetElementMaterials());
			foreach (ApertureElement element in ChildElements)
			{
				rVal.AddRange(element.GetUsedMaterials());
			}
			return rVal;
		}

		protected virtual Material[] GetElementMaterials()
		{
			return new Material[0];
		}

        #region csrialization
        /// <summary>
        /// Takes a fresh ID instead of a stored one; TextureMappingInfo is read through
        /// SerializationInfoEx with null passed as the fallback value.
        /// </summary>
        protected ApertureElement(SerializationInfo info, StreamingContext context)
        {
            m_startingID++;
            m_randomID = m_startingID;
            m_enabled = info.GetBoolean("Enabled");
            ChildElements = (List<ApertureElement>)info.GetValue("ChildElements", typeof(List<ApertureElement>));
            ParentElement = (ApertureElement)info.GetValue("ParentElement", typeof(ApertureElement));
            IsTransformable = info.GetBoolean("IsTransformable");
            var infoEx = new SerializationInfoEx(info);
            TextureMappingInfo = infoEx.GetValue("TextureMappingInfo", (TextureMappingInfo)null);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {            
            info.AddValue("Enabled", Enabled);
            info.AddValue("ChildElements", ChildElements);
            info.AddValue("ParentElement", ParentElement);
            info.AddValue("IsTransformable", IsTransformable);
            info.AddValue("TextureMappingInfo", TextureMappingInfo);
        }
        #endregion csrialization

        #region DeepClone
        /// <summary>
        /// Children and the parent references go through the same mapDict, so each shared object
        /// maps to a single clone.
        /// </summary>
        protected ApertureElement(ApertureElement s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_startingID++;
            m_randomID = m_startingID;
            m_enabled = s.m_enabled;
            ChildElements = new List<ApertureElement>(s.ChildElements.Count);
            foreach (var childElement in s.ChildElements)
            {
                ChildElements.Add((ApertureElement)childElement.DeepClone(mapDict));
            }
            ParentElement = CopyIfNotNull(s.ParentElement, mapDict);
            m_isTransformable = s.m_isTransformable;
            TextureName = s.TextureName;
            TextureMappingInfo = s.TextureMappingInfo;
            ParentAperture = CopyIfNotNull(s.ParentAperture, mapDict);
        }

        #endregion
    }
}
