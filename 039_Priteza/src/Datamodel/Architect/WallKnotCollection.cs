/*
 * Holds a level's wall knots and invalidates the document updater's selected-knot and current-knot
 * entries when those change. Unlike WallCollection, it leaves Current as the base defines it.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect
{
	/// <summary>
	/// Summary description for WallKnotCollection.
	/// </summary>
	[Serializable()]
	public sealed class WallKnotCollection : MultiselectCollection<WallKnot>
	{
		public WallKnotCollection()
		{
		}

		internal WallKnotCollection( Level level ) : base(level)
		{}

		protected override void OnSelChange()
		{
			// Reaches the updater through the base collection's Document.
			Document.Updator.SelWallKnot.Invalidate();
		}

		protected override void OnCurrentChange()
		{
			Document.Updator.CurWallKnot.Invalidate();
		}

		#region Serialization
		#region BinarySerialization

		private WallKnotCollection( SerializationInfo info, StreamingContext context ) : base(info, context)
		{}

		#endregion // BinarySerialization
		#endregion // Serialization
	}
}
