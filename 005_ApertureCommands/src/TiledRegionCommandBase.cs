/*
 * Holds state shared by tiled-region commands: the active source region, a tiled region, a filled
 * region, a fill-region flag and an optional list of room objects with positions. Subclasses reach
 * this state through protected properties.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Geom3D;

namespace ApertureCommands
{
	/// <summary>
	/// Command that changes the types of the regions divided into two.
	/// </summary>
	internal class TiledRegionCommandBase : UndoCommand
	{
		protected Region sourceRegion;
		protected TiledRegion tiledRegion;
		protected FilledRegion filledRegion;
		private List<Tuple<RoomObject, Point3D>> movedOnlyRoomObject;

		public TiledRegionCommandBase(Command parent, Region active, TiledRegion tiledRegion,
		                              FilledRegion filledRegion,
		                              bool isFillRegion = false,
		                              List<Tuple<RoomObject, Point3D>> movedOnlyRoomObject = null)
			: base(parent)
		{
			sourceRegion = active;
			// The active region's extra memory is freed as soon as the command is constructed.
			active.FreeExtraMemory();
			this.tiledRegion = tiledRegion;
			this.filledRegion = filledRegion;
			IsFillRegion = isFillRegion;
			this.movedOnlyRoomObject = movedOnlyRoomObject;
		}

		protected Region Region => sourceRegion;
		protected TiledRegion TiledRegion => tiledRegion;
		protected FilledRegion FilledRegion => filledRegion;
		private bool IsFillRegion { get; }
	}
}
