/*
 * Holds a room's corner edges with selection tracking, and marks the updator's selected and
 * current corner-edge entries stale when either changes.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect.Edges
{
	[Serializable()]
	public sealed class CornerEdgeCollection : MultiselectCollection<CornerEdge>
	{
		public CornerEdgeCollection()
		{

		}

		internal CornerEdgeCollection(Room room)
			: base(room)
		{
		}

		protected override void OnSelChange()
		{
			Document.Updator.SelCornerEdge.Invalidate();
		}

		protected override void OnCurrentChange()
		{
			Document.Updator.CurCornerEdge.Invalidate();
		}

		#region serialize/deserialize
		/// <summary>
		/// The class adds no fields, so deserialization is left to the base collection.
		/// </summary>
		private CornerEdgeCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
	}
}
