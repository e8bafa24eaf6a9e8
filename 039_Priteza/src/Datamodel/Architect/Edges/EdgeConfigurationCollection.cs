/*
 * A plain list of edge configurations.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.Edges
{
	public class EdgeConfigurationCollection : List<EdgeConfiguration>
	{}
}
