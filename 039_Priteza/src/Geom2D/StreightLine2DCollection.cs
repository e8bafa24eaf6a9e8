/*
 * Typed list of StreightLine2D with only a parameterless constructor.
 */
using System.Collections.Generic;

namespace Priteza.Geom2D
{
	public class StreightLine2DCollection : List<StreightLine2D>
	{
		#region Constructors
		public StreightLine2DCollection()
		{
		}
		#endregion
	}
}
