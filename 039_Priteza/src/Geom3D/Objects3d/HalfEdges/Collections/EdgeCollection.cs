/*
 * A typed list of Edge built on CollectionBase. Every member goes straight to InnerList, so
 * CollectionBase's OnInsert, OnRemove and OnValidate hooks are never raised. Add returns the new
 * index, and Remove drops the first equal item or does nothing.
 */
using System;

namespace Priteza.Geom3D.Objects3d.HalfEdges.Collections
{
	[Serializable]
	public class EdgeCollection : System.Collections.CollectionBase
	{
		// Constructors
		public EdgeCollection()
		{
		}

		// Default Indexer
		public virtual Objects3d.HalfEdges.Edge this[int index]
		{
			get { return (Objects3d.HalfEdges.Edge)InnerList[index]; }
			set { InnerList[index] = value; }
		}

		// Strongly typed methods and properties
		public virtual int Add(Objects3d.HalfEdges.Edge value)
		{
			return InnerList.Add(value);
		}

		public virtual bool Contains(Objects3d.HalfEdges.Edge item)
		{
			return InnerList.Contains(item);
		}

		public virtual void Insert(int index, Objects3d.HalfEdges.Edge value)
		{
			InnerList.Insert(index, value);
		}
		
		public virtual void Remove(Objects3d.HalfEdges.Edge obj)
		{
			InnerList.Remove(obj);
		}
	}
}
