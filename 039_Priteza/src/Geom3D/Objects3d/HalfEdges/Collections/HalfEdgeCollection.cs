/*
 * A serializable List of HalfEdge that adds no members of its own.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D.Objects3d.HalfEdges.Collections
{
	[Serializable]
	public class HalfEdgeCollection : List<HalfEdge>
	{
		public HalfEdgeCollection()
		{
		}
	}
}
