/*
 * A region is one node in a tree of 2D areas. It caches a computed Area and rebuilds it on demand:
 * from its own FullArea when it has no parent, or by asking its ContainerRegion parent to compute
 * the areas of its children. Changing FullArea either drops the cache or reports the change to the
 * parent. Parent links are set and cleared through SetParentRegion and RemoveParentRegion, which
 * notify the parent and raise ParentChanged. Serialization keeps only the parent, FullArea and the
 * hidden flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using Priteza.Geom2D.Shapes;

using Priteza.Geom3D.Objects3d;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Regions
{
	[Serializable]
	public abstract class Region : DeepCloneable, ISerializable
	{
		#region Static

		public static double LARGE_DISTANCE = 1.0E+7;

		#endregion

		#region Fields

		/// <summary>
		/// Cached computed area. Null means invalid, and the next read of Area recomputes it
		/// through OnValidateArea.
		/// </summary>
		private Area m_area;
		private Area m_fullArea;
		private ContainerRegion m_ParentRegion;
		/// <summary>
		/// Shared by every Region in the process and advanced by InitNewID, so IDs start again at
		/// zero in each run and are never carried through serialization or cloning.
		/// </summary>
		private static int m_internalIDCounter;
		private bool m_isHidden;

		#endregion

		#region #=Constructors
		protected Region()
		{
			InitNewID();
		}
		#endregion

		#region #=Public properties
		public Area Area
		{
			get
			{
				return GetArea();
			}
		}
		#endregion

		#region #=Public methods

		protected Area GetArea()
		{
			ValidateArea();
			return m_area;
		}

		/// <summary>
		/// The invalidation hooks run only when an area was already cached; storing into an invalid
		/// region skips OnInvalidateArea.
		/// </summary>
		public void SetArea(Area area)
		{
			if (IsAreaValid)
				InvalidateArea();
			m_area = area;
		}

		public void InvalidateArea()
		{
			m_area = null;
			OnInvalidateArea();
			RegisterInvalidatedRegionInUpdator();
		}

		protected virtual void OnInvalidateArea()
		{
		}

		internal bool IsAreaValid
		{
			get
			{
				return m_area != null;
			}
		}

		private void ValidateArea()
		{
			if (!IsAreaValid)
				OnValidateArea();
		}

		/// <summary>
		/// A root region with no FullArea gets an empty one written straight to the field, so
		/// OnSetFullArea does not fire. The cache holds a clone, so edits to the cache leave
		/// FullArea untouched.
		/// </summary>
		protected virtual void OnValidateArea()
		{
			if (ParentRegion == null)
			{
				if (FullArea == null)
					m_fullArea = new Area();

				SetArea(FullArea.Clone());
			}
			else
			{
				// The parent is expected to assign this region's area through SetArea. If it did
				// not, a copy of the parent's own area is used, and reading it validates the
				// parent in turn.
				ParentRegion.CalculateChildrenArea();
				if (!IsAreaValid)
				{
					m_area = (Area)ParentRegion.Area.Clone();
				}
			}
		}

		public Area FullArea
		{
			get
			{
				return m_fullArea;
			}
			set
			{
				// The getter hands out the live object, so code that edits it in place must call
				// OnSetFullArea itself, as Transform does.
				Area oldArea = m_fullArea;
				m_fullArea = value;
				OnSetFullArea(oldArea, value);
			}
		}

		private void OnSetFullArea(Area oldArea, Area newArea)
		{
			if (ParentRegion == null)
			{
				InvalidateArea();
			}
			else
			{
				ParentRegion.ChildFullAreaChanged(this, oldArea, newArea);
			}
		}

		// Parent Region:
		public event EventHandler ParentChanged;

		public ContainerRegion ParentRegion
		{
			get
			{
				return m_ParentRegion;
			}
		}

		public void _SetParentRegionInternal(ContainerRegion region)
		{
			m_ParentRegion = region;
		}

		public void SetParentRegion(ContainerRegion container)
		{
			m_ParentRegion = container;
			// The field is set before ChildAdded so the container already sees itself as the
			// parent; container must not be null.
			ParentRegion.ChildAdded(this);

			// Raise parent changed
			var evt = ParentChanged;
			if (evt != null)
				evt(this, EventArgs.Empty);
		}

		internal void RemoveParentRegion()
		{
			// ChildRemoving runs while the link still exists. The cached area, which came from the
			// parent, is then dropped before the link is cleared.
			ParentRegion.ChildRemoving(this);
			FreeExtraMemory();
			m_ParentRegion = null;

			// Raise parent changed
			var evt = ParentChanged;
			if (evt != null)
				evt(this, EventArgs.Empty);
		}

		// id:
		public int InternalID { get; private set; }

		private void InitNewID()
		{
			InternalID = m_internalIDCounter++;
		}
		#endregion

		#region #=Overrided methods
		public override string ToString()
		{
			return string.Format("{0}; ", InternalID) + this.GetType().Name + "; Area:"
				 + (((this.Area == null) ? "NULL" : this.Area.GetBounds().ToString()) + "; FullArea:")
				 + (((this.FullArea == null) ? "NULL" : this.FullArea.GetBounds().ToString()) + ", Parent:")
				 + ((this.ParentRegion == null) ? "NULL" : this.ParentRegion.InternalID.ToString());
		}
		#endregion

		#region # Private member functions
		public MainRegion GetMainRegion()
		{
			return this.MainRegion;
		}

		protected MainRegion MainRegion
		{
			get
			{
				// Walks up the parents until it finds a MainRegion; a chain that ends without one
				// throws a NullReferenceException.
				return (this as MainRegion) ?? this.ParentRegion.MainRegion;
			}
		}

		public bool IsHidden
		{
			get { return m_isHidden; }
			set {
				if (IsHidden != value)
                {
					m_isHidden = value;
					if (ParentRegion != null)
						ParentRegion.ChildVisibilityChanged(this);
				}
			}
		}

		public virtual Region Clone()
		{
			Region clone = (Region)this.MemberwiseClone();
			// The copy is detached, has no cached area, and gets its own FullArea copy and a new
			// ID. Other reference fields stay shared unless a subclass overrides this.
			clone.m_ParentRegion = null;
			clone.m_area = null;
			clone.m_fullArea = this.FullArea == null ? null : this.FullArea.Clone();
			clone.InitNewID();
			return clone;
		}

		public virtual Surface Surface
		{
			get
			{
				return ParentRegion == null ? null : ParentRegion.Surface;
			}
		}

		public virtual void MadeCurrent()
		{
			if (ParentRegion is FilledRegion filledParent)
			{
				filledParent.InnerCurrentRegion = this;
				filledParent.MadeCurrentChain();
			}
		}

		protected virtual void OnFreeExtraMemory()
		{
			m_area = null;
		}

		public void FreeExtraMemory()
		{
			OnFreeExtraMemory();
		}

		public bool IsFillRegion
		{
			get
			{
				return (ParentRegion as FilledRegion)?.FillRegion == this;
			}
		}

		public virtual void GetMaterials(HashSet<Material> result)
		{
		}

		public HashSet<Material> GetMaterials()
		{
			HashSet<Material> result = new HashSet<Material>();
			GetMaterials(result);
			return result;
		}

		#endregion

		#region Region updator vars and methods
		protected void RegisterInvalidatedRegionInUpdator()
		{
		}
		#endregion

		#region #=Serialization
		protected Region(SerializationInfo info, StreamingContext context)
		{
			// Accept both the current and the older name of the parent field
			SerializationInfoEnumerator elementsEnumerator = info.GetEnumerator();
			while (elementsEnumerator.MoveNext())
			{
				SerializationEntry element = elementsEnumerator.Current;
				// The first entry with either name wins; if neither exists, the region has no
				// parent. A missing m_fullArea or m_isHidden entry makes the reads below throw.
				if ((element.Name == "m_ParentRegion") || (element.Name == "m_containerRegion"))
				{
					m_ParentRegion = (ContainerRegion)element.Value;
					break;
				}
			}

			m_fullArea = (Area)info.GetValue("m_fullArea", typeof(Area));
			m_isHidden = info.GetBoolean("m_isHidden");
			InitNewID();
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_ParentRegion", m_ParentRegion);
			info.AddValue("m_fullArea", m_fullArea);
			info.AddValue("m_isHidden", m_isHidden);
		}
		#endregion

		protected virtual void OnValidate()
		{
		}

		public virtual bool IsValid()
		{
			if (IsFillRegion && IsHidden)
				return false;

			return true;
		}

		public virtual void Transform(AffineTransform matrix)
		{
			if (FullArea != null)
			{
				// FullArea is changed in place, so the old shape is cloned first for the parent
				// notification. Without a FullArea, the computed area (validated by the getter) is
				// transformed instead.
				Area oldArea = FullArea.Clone();
				FullArea.Transform(matrix);
				OnSetFullArea(oldArea, FullArea);
			}
			else
				this.Area.Transform(matrix);
		}


		#region Equal override

		public bool Equals(Region region)
		{
			if (region == null)
				return false;

			// Only the runtime type and style data are compared, never geometry: ConnectionRegion
			// pairs always match, tiled regions compare schema and joints, and textured ones
			// compare materials.
			if (GetType() != region.GetType())
				return false;

			if (this is ConnectionRegion && region is ConnectionRegion)
				return true;

			if (this is TiledRegion currentTiledRegion)
			{
				if (!currentTiledRegion.TilingSchema.EqualSchema(((TiledRegion)region).TilingSchema))
					return false;

				if (!currentTiledRegion.JointSettings.Equals(((TiledRegion)region).JointSettings))
					return false;

			}

			if (this is TexturedRegion currentTexturedRegion &&
				!currentTexturedRegion.Material.Equals(((TexturedRegion)region).Material))
				return false;

			return true;
		}

		#endregion

		public T GetParentOfType<T>()
			where T : ContainerRegion
		{
			if (ParentRegion == null || ParentRegion is MainRegion)
				return null;

			// Matches the exact runtime type only, and the climb stops below a MainRegion, so
			// asking for MainRegion returns null.
			if (ParentRegion.GetType() == typeof(T))
				return (T)ParentRegion;


			return ParentRegion.GetParentOfType<T>();
		}

		#region DeepClone()
		protected Region(Region srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			m_area = srcObj.m_area == null ? null : srcObj.m_area.Clone();
			m_fullArea = srcObj.m_fullArea == null ? null : srcObj.m_fullArea.Clone();
			m_isHidden = srcObj.m_isHidden;
			m_ParentRegion = srcObj.m_ParentRegion == null
				? null
				: (ContainerRegion)srcObj.m_ParentRegion.DeepClone(mapDict);
			InitNewID();
		}
		#endregion
	}

}
