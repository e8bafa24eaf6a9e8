/*
 * An exception type that adds nothing to System.Exception and sets no message.
 */
using System;

namespace Priteza.Geom3D.Objects3d.HalfEdges
{
	public class MeshBuilderException : System.Exception
	{
		public MeshBuilderException()
		{
		}
	}
}
