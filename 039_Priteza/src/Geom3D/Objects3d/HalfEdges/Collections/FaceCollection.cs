/*
 * The same typed CollectionBase wrapper, here for Face. It adds CopyTo, which copies through the
 * List view starting at index 0. MeshBuilder uses it to fill a face array sized to Count; a
 * shorter target array makes the copy throw.
 */
using System;

namespace Priteza.Geom3D.Objects3d.HalfEdges.Collections
{
	[Serializable]
	public class FaceCollection : System.Collections.CollectionBase
	{
		// Constructors
		public FaceCollection()
		{
		}

		// Default Indexer
		public virtual Objects3d.HalfEdges.Face this[int index]
		{
			get { return (Objects3d.HalfEdges.Face)InnerList[index]; }
			set { InnerList[index] = value; }
		}

		// Strongly typed methods and properties
		public virtual int Add(Objects3d.HalfEdges.Face value)
		{
			return InnerList.Add(value);
		}

		public virtual bool Contains(Objects3d.HalfEdges.Face item)
		{
			return InnerList.Contains(item);
		}

		public virtual void Insert(int index, Objects3d.HalfEdges.Face value)
		{
			InnerList.Insert(index, value);
		}
		
		public virtual void Remove(Objects3d.HalfEdges.Face obj)
		{
			InnerList.Remove(obj);
		}

		public void CopyTo(Array array)
		{
			List.CopyTo(array, 0);
		}
	}
}
