using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiling;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Describes a skirting region
	/// </summary>
	[Serializable]
	public sealed class SkirtingRegion : TiledRegion
	{
	    /// <summary>
		/// Public constructor. It sets tilingSchema and jointWidth.
		/// </summary>
		/// <param name="schema">TilingSchema</param>
		/// <param name="settings">Inner and Outer settings</param>
		public SkirtingRegion(TilingSchema schema, JointSettings settings)
            : base(schema, settings)
		{
		}

        /// <summary>
        /// Special constructor to deserialize object.
        /// </summary>
        public SkirtingRegion(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Each deep copy goes through the private copy constructor so the copy stays a
		/// SkirtingRegion.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SkirtingRegion(this, mapDict);
		}

		/// <summary>
		/// No fields of its own, so the base copy constructor copies everything.
		/// </summary>
		private SkirtingRegion(SkirtingRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
		}
    }
}
