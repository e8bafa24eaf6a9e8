using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// Abstract base for the backbone classes in the DM aggregation structure.
	/// </summary>
	[Serializable]
    public abstract class AbstractChild: DeepCloneable, ISerializable
    {
        #region Cloning support
        /// <summary>
        /// Detaches the parent pointer for the lifetime of a using block so that serializing a
        /// subtree does not pull in the whole tree through its parents.
        /// </summary>
        private class ParentRemover : IDisposable
        {
            private readonly AbstractChild m_obj;
            private readonly AbstractChild m_parent;
            #region Constructor ParentRemover
            public ParentRemover(AbstractChild obj)
            {
                m_obj = obj;
                // We have to remove the parent pointer for the serialization, since otherwise the whole tree will be loaded (dependencies through parent pointers)
                m_parent = RemoveParentForSerialization(m_obj);
            }
            #endregion !! Constructor ParentRemover !!

            #region IDisposable interface implementation
            void IDisposable.Dispose()
            {
                // Restore the parent pointer (in case it was removed earlier)
                RestoreParentAfterSerialization(m_obj, m_parent);
            }
            #endregion !! IDisposable interface implementation !!
        }

        private static AbstractChild RemoveParentForSerialization(AbstractChild itemForSerialization)
        {
            AbstractChild parent = itemForSerialization.Parent;
            itemForSerialization.m_parent = null;
            return parent;
        }

        private static void RestoreParentAfterSerialization(AbstractChild itemForSerialization, AbstractChild oldParent)
        {
            itemForSerialization.m_parent = oldParent;
        }

        protected IDisposable GetParentRemoverInternal()
        {
            return new ParentRemover(this);
        }
        #endregion !! Cloning support !!

        #region !! Data members !!
        [NonSerialized]
        protected int m_internalID;
        /// <summary>
        /// Shared, unsynchronized counter; every construction path takes a fresh internal ID from
        /// it.
        /// </summary>
        protected static int s_internalIDCount = 0;
        /// <summary>
        /// Members of the container. This must be a reference type
        /// </summary>
        private readonly AbstractChildCollection m_children = new AbstractChildCollection();
        private bool m_visible = true;
        private int m_id;
        private AbstractChild m_parent;
        [NonSerialized]
        private bool m_separateSerialization;
        #endregion !! Data members !!

        #region !! ID !!
        protected AbstractChild()
        {
            m_id = 0;
            m_internalID = s_internalIDCount++;
        }

		internal void SetID(int id)
		{
			m_id = id;
        }

        internal void SetIDsInternal(int id, int internalID)
        {
            m_id = id;
            m_internalID = internalID;
        }

        /// <summary>
        /// Relabels the item with a new ID; use with caution!
        /// </summary>
        /// <param name="id"></param>
        public void SetID_(int id)
        {
            m_id = id;
        }

        /// <summary>
        /// Resets the ID of the item; use with caution!
        /// </summary>
        public void ResetID()
        {
            m_id = 0;
        }

        #endregion !! ID !!

        #region !! AbstractChild, !!
        /// <summary>
        /// The base constructor already drew an internal ID, so this overwrites it and uses up a
        /// second number.
        /// </summary>
        protected AbstractChild(AbstractChild parent) : this()
        {
            SetParent(parent);
            m_internalID = s_internalIDCount++;
		}
		#endregion

		#region !! Parent !!
		/// <summary>
		/// Returns the parent in the tree (i.e. the owner)
		/// </summary>
		[Browsable(false)]
		public AbstractChild Parent
		{
			get
			{
                return m_parent;
			}
		}

        /// <summary>
        /// Keeps both sides of the link in step: the old parent's child list loses this item and
        /// the new parent's gains it, each firing its hook only if membership really changed.
        /// </summary>
        public void SetParent(AbstractChild value)
        {
            if (m_parent != null && m_parent.Children.Contains(this))
            {
                m_parent.Children.Remove(this);
                OnRemove();
            }
            m_parent = value;
            if (value != null && !value.Children.Contains(this))
            {
                value.Children.Add(this);
                OnAdd();
            }
        }

        /// <summary>
        /// Sets the pointer without touching any child list, so the parent may not list this item.
        /// </summary>
        protected void SetParentSilent(AbstractChild value)
        {
            m_parent = value;
        }
		#endregion

        #region !! ToString !!
        public override string ToString()
        {
            return string.Format("! {0} {1} ({2})", GetType().Name, ID, InternalID);
        }
        #endregion

        #region !! virtuals !!
        protected virtual void OnRemove() { }
        protected virtual void OnAdd() { }
        public virtual void Update() { }
        #endregion

        #region !! Tree properties !!
		/// <summary>
		/// Return the meber collection
		/// </summary>
		protected AbstractChildCollection Children
		{
			get
			{
				return m_children;
			}
        }

        public AbstractChildCollection GetChildren()
        {
            return Children;
        }
		#endregion

		#region !! Visible !!
		/// <summary>
		/// This determines whether the object is visible in the world
		/// </summary>
		[Browsable(false)]
        public virtual bool Visible
		{
			get
			{
				return m_visible;
			}
            set
            {
                // Only a real change notifies the updater, so repeated equal assignments cause no
                // updates.
                if (m_visible != value)
                {
                    m_visible = value;
                    Updator.VisibilityChanged(this);
                }
            }
		}
        #endregion !! Visible !!

        #region !! IDs !!
        /// <summary>
        /// The identifier that is unique within document (the Document's unique ID)
        /// </summary>
        public int ID
        {
            get
            {
                return m_id;
            }
        }


        /// <summary>
        /// The identifier that is unique within application lifetime (not the document)
        /// </summary>
        public int InternalID
        {
            get { return m_internalID; }
        }
        #endregion !! IDs !!

        #region !! SeparateSerialization !!
        /// <summary>
        /// When set, the parent and the children are left out of the serialized data of the object.
        /// </summary>
        public bool SeparateSerialization
        {
            get { return m_separateSerialization; }
            set { m_separateSerialization = value; }
        }
        #endregion

        #region !! LimitedSerializtion !!
        public static bool LimitedSerialization
        {
            get;
            set;
        }
        #endregion
        #region !! RemoveLostObjectsInternal, GetAllItemsInTree !!
        /// <exclude />
        protected void RemoveLostObjects(List<AbstractChild> safeObjects)
        {
            RemoveLostObjects(safeObjects, null);
        }

        /// <exclude />
        protected void RemoveLostObjects(List<AbstractChild> safeObjects, Type filterType)
        {
        }

        /// <exclude />
        public List<AbstractChild> GetAllItemsInTree()
        {
            // Collects this item and all descendants depth first, parent before children; null
            // children are skipped.
            List<AbstractChild> lof = new List<AbstractChild>();
            lof.Add(this);
            foreach (AbstractChild child in Children.Where(child => child != null))
            {
                lof.AddRange(child.GetAllItemsInTree());
            }
            return lof;
        }
        #endregion !! RemoveLostObjectsInternal !!

        #region !! Serialization - Memberwise cloning !!
        #region !! Serialization - Memberwise cloning - Deserialization Ctor !!
        /// <summary>
        /// Reads entries by name so missing fields keep their defaults and unknown ones are
        /// ignored.
        /// </summary>
        protected AbstractChild(SerializationInfo info, StreamingContext context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "m_children":
                        {
                            AbstractChildCollection result = entry.Value as AbstractChildCollection;
                            if (result != null)
                            {
                                m_children = result;
                                continue;
                            }
                        }
                        {   // OBSOLETE
                            // Older data stored children as an ArrayList; any other type throws an
                            // invalid cast here.
                            ArrayList arr = (ArrayList)entry.Value;
                            m_children = new AbstractChildCollection(arr);
                            continue;
                        }

                    case "m_visible":
                        m_visible = (bool)entry.Value;
                        continue;
                    case "m_id":
                        m_id = ((int)(entry.Value));
                        continue;
                    case "m_parent":
                        m_parent = (AbstractChild)entry.Value;
                        continue;
                    default:
                        continue;
                }
            }
            // Internal IDs are never restored from data; each deserialized object gets a new one.
            m_internalID = s_internalIDCount++;
        }
        #endregion

        #region !! Serialization - Memberwise cloning - GetObjectData !!
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Case: If the self-contained serialization "stub" of the owner is being actually serialized,
            // we need to manually remove the serialization pointer to the owner to prevent serializing the whole owner tree.
            // To be removed with the original OwnedCollectionHelper support.
            if (LimitedSerialization && Parent is DocumentsOwner)
            {
                // ok
            }
            else
            {
                info.AddValue("m_parent", SeparateSerialization ? null : m_parent);
            }
            // Separate serialization writes an empty child list and a null parent, not the real
            // ones.
            info.AddValue("m_children", SeparateSerialization ? new AbstractChildCollection() : m_children);
            info.AddValue("m_visible", m_visible);

            info.AddValue("m_id", m_id);
        }
        #endregion

        #region Deserialization callbacks
        /// <summary>
        /// This method is called, after the objects have been deserialized and we need to complete the settings
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
        }
        #endregion !! Deserialization callbacks !!
        #endregion !! Serialization - Memberwise cloning !!

        #region !! Clonning code !!
        public static IEnumerable<FieldInfo> GetAllFields(Type t)
        {
            if (t == null)
                return Enumerable.Empty<FieldInfo>();

            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic |
                                 BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            // Walks up the base types because DeclaredOnly returns only the fields of each level
            // itself.
            return t.GetFields(flags).Union(GetAllFields(t.BaseType));
        }

        protected static bool m_copyEdges = true;
        public static bool CopyEdges
        {
            get { return m_copyEdges; }
        }

        protected static bool CloneChildConnectors = true;
        protected AbstractChild(AbstractChild srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            m_id = srcObj.ID;
            m_internalID = s_internalIDCount++;
            m_visible = srcObj.Visible;
            // We make the copy of the children smart, by making a copy here
            foreach (AbstractChild child in new List<AbstractChild>(srcObj.Children))
            {
                // Edges and corner edges are left out of the clone when edge copying is turned
                // off.
                if (!m_copyEdges && (child is Edge || child is CornerEdge))
                    continue;

                if (child != null)
                {
                    if ((child as Mural) != null)
                    {
                        (child as Mural).m_cloneConnetor = CloneChildConnectors;
                    }
                    if ((child as RoomObject) != null)
                    {
                        (child as RoomObject).m_performConnectorClone = CloneChildConnectors;
                    }
                    Children.Add((AbstractChild)child.DeepClone(mapDict));
                }

            }
            // We should not clone the "wall" structure and others. 
            if (!(srcObj.Parent is LandArea) && !(srcObj.Parent is DocumentsOwner))
            {
                m_parent = srcObj.Parent != null ? (AbstractChild)srcObj.Parent.DeepClone(mapDict) : null;
            }
        }
        #endregion !! Cloning code !!
    }
}
