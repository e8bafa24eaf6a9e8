using System.Collections.Generic;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Edges
{
	/// <summary>
	/// Edge Material variety. This class is not currently safe to put on a list.
	/// </summary>
	public class EdgeMaterialVariation
	{
		/// <summary>
		/// Empty Constructor
		/// </summary>
		public EdgeMaterialVariation()
		{
		}

		/// <summary>
		/// Constructor that builds itself out of an actual edge.
		/// </summary>
		/// <param name="edgeObject"></param>
		public EdgeMaterialVariation(EdgeObject edgeObject)
		{
			Material = edgeObject.EMaterial;
			if (edgeObject.EMaterial2 != null)
			{
				MaterialID2 = edgeObject.EMaterial2.EMaterialID;
			}
			LightColor = edgeObject.LightColorName;
		}

		public EMaterial Material { get; set; }

		public uint? MaterialID2 { get; set; }

		public string LightColor { get; set; }

	}

	public sealed class TransitionEdge : AbstractChild
	{
		/// <summary>
		/// The clone copies no state from the source; it is always a new empty instance.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new TransitionEdge();
		}
	}
}
