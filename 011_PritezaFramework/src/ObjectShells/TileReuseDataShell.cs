/*
 * Wraps TileReuseData for the change handling framework without reacting to changes: Update is
 * empty, and GetSimilarObjects, GetSimilarRoomsCore and GetDependEdges return null. The name is
 * "TileReuse " plus the data's ID, e.g. ID 3 gives "TileReuse 3".
 */
namespace Priteza.Framework.ObjectShells
{
	#region Imports

using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Framework.ModuleCommunications;

	#endregion

	internal class TileReuseDataShell : Priteza.Framework.ObjectShells.ObjectShell
	{
		private TileReuseData _reuseData;

		#region Constructors

		/// <summary>
		/// Null is rejected so GetName and the Document getter can read the reuse data directly.
		/// </summary>
		public TileReuseDataShell(TileReuseData reuseData)
		{
			if (reuseData == null)
			{
				throw new ArgumentNullException("reuseData");
			}
			_reuseData = reuseData;
		}

		#endregion

		#region Properties

		public TileReuseData ReuseData
		{
			get { return _reuseData; }
		}

		#endregion

		#region Overrode Methods

		public override void Update(ChangeAspect aspect)
		{
		}

		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			return null;
		}

		internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return null;
		}

		public override int GetUpdatePriority()
		{
			return 5;
		}

		public override string GetName()
		{
			return "TileReuse " + _reuseData.ID;
		}

		/// <summary>
		/// The parent is cast with "as", so reuse data whose parent is not a Document, or that has
		/// no parent, reports a null document.
		/// </summary>
		public override Priteza.Datamodel.Document.Document Document
		{
			get { return _reuseData.Parent as Priteza.Datamodel.Document.Document; }
		}

		public override Priteza.Datamodel.Architect.Edges.EdgeCollection GetDependEdges(Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
		{
			return null;
		}

		#endregion
	}
}
