/*
 * A serializable list of tiling rules that adds nothing to the generic list except a constructor.
 */
using System;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	/// <summary>
	/// Collection of TilingRules.
	/// </summary>
	[Serializable]
	public sealed class TilingRuleCollection : System.Collections.Generic.List<TilingRule>
	{
		public TilingRuleCollection()
		{
		}
	}
}
