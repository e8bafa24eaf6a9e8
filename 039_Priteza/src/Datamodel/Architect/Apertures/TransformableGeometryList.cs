using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
	/// <summary>
	/// List of transformable geometries that detaches each item from its owner when it leaves
	/// through Clear, Remove or RemoveAt. These hide rather than override the List methods, so a
	/// call made through a List&lt;TransformableGeometry&gt; reference skips the detaching.
	/// </summary>
	[Serializable]
	public class TransformableGeometryList : List<TransformableGeometry>
	{
		public void Clear()
		{
			foreach (TransformableGeometry item in this)
			{
				if (item.Parent != null)
				{
					item.SetParent(null);
				}
			}
			base.Clear();
		}
		public bool Remove(TransformableGeometry item)
		{
			// The parent is cleared even if the item is not in the list.
			item.SetParent(null);
			return base.Remove(item);
		}
		public void RemoveAt(int index)
		{
			this[index].SetParent(null);
			base.RemoveAt(index);
		}
		/// <summary>
		/// Bulk removal throws so that no item can leave without being detached.
		/// </summary>
		public void RemoveRange(int index, int count)
		{
			// though it makes no sense in this context this may make the list useless or at least unusable for some applications
			throw new NotImplementedException("Do not use this method please. Use Remove(item) instead.");
		}
		public int RemoveAll(Predicate<TransformableGeometry> match)
		{
			// though it makes no sense in this context this may make the list useless or at least unusable for some applications
			throw new NotImplementedException("Do not use this method please. Use Remove(item) instead.");
		}
	}
}
