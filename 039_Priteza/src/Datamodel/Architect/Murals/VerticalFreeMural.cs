using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Murals
{
	/// <summary>
	/// Vertical mural class supports free form on the XY plane. 
	/// Also it could has any thickness, however it is vertical (normal to the XY plane).
	/// </summary>
	[Serializable]
	public class VerticalFreeMural : VerticalMural
	{
		#region Constructors

		/// <summary>
		/// Faces come from the given shapes; thickness and caps are set up by VerticalMural.
		/// </summary>
		public VerticalFreeMural(List<Shape> facesShapes, bool inverted)
			: base(facesShapes, inverted)
		{
		}
		#endregion
		#region Supporting Serialization
		protected VerticalFreeMural(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		#endregion

		#region API Overrides
		/// <summary>
		/// Disconnects the source before copying; the clone constructor restores it.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			DisconnectMural();
			return new VerticalFreeMural(this, mapDict);
		}
		/// <summary>
		/// Restores the source connections once the whole chain of base constructors has run.
		/// </summary>
		protected VerticalFreeMural(VerticalFreeMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			srcObj.RestoreMuralConnections();
		}
		#endregion
	}
}
