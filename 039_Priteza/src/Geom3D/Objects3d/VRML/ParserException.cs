using System;

namespace Priteza.Geom3D.Objects3d.VRML
{
	/// <summary>
	/// Thrown by parser when VRML file error.
	/// </summary>
	public class ParserException : Exception
	{
		/// <summary>
		/// Constructor with message describing error. 
		/// </summary>
		public ParserException(string message) : base(message)
		{
		}
	}
}
