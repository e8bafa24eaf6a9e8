/*
 * Wraps a TileRegion for the change handling framework as a passive object whose queries return
 * empty collections rather than null: no similar objects, rooms or dependent edges. Update does
 * nothing, the document is the current global one, and the name is the region's ToString text.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class TileRegionShell : ObjectShell
	{
		private TileRegion _tileRegion;

		#region Constructors

		/// <summary>
		/// Null is rejected because GetName calls ToString on the stored region.
		/// </summary>
		public TileRegionShell(TileRegion tileRegion)
		{
			if(tileRegion == null)
			{
				throw new ArgumentNullException("tileRegion");
			}
			_tileRegion = tileRegion;
		}

		#endregion

		#region Overrode Methods

		public override void Update(ChangeAspect aspect)
		{
		}

		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			return new ChangedObjectList();
		}

		internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return new RoomCollection();
		}

		public override int GetUpdatePriority()
		{
			return 1;
		}

		public override string GetName()
		{
			return _tileRegion.ToString();
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return Get.Document; }
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion
	}
}
