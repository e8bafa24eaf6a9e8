using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureCommands
{
	/// <summary>
	/// Command that deletes the filled region.
	/// </summary>
	internal class RegionFillCommand : UndoCommand
	{
		private Region _dividType1;

		private Region _dividType2;

		private FilledRegion _filledRegion;

		private List<Tuple<RoomObject, Point3D>> _movedOnlyRoomObject;

		/// <summary>
		/// Constructor that takes a command, the divid types and the filled region.
		/// </summary>
		/// <param name="parent">Command: the command that passes.</param>
		/// <param name="dividType1">DividType: the different options of dividing.</param>
		/// <param name="dividType2">DividType: the different options of dividing.</param>
		/// <param name="filledRegion">FilledRegion: the region to be deleted.</param>
		public RegionFillCommand(Command parent, Region dividType1, Region dividType2,
		                         FilledRegion filledRegion,
		                         List<Tuple<RoomObject, Point3D>> movedOnlyRoomObject = null)
			: base(parent)
		{
			_dividType2 = dividType2;
			_dividType1 = dividType1;
			_filledRegion = filledRegion;
			_movedOnlyRoomObject = movedOnlyRoomObject;
		}

		/// <summary>
		/// Deletes the filled region, or goes back to a previous command.
		/// </summary>
		/// <returns>Command: either the current command, or not executed.</returns>
		protected override Command DoCommand()
		{
			// Merges the filled region back: the second region is replaced by the first and the
			// filled region is removed, so the filled region is gone before the current region is
			// reset below.
			RegionReplacer.ReplaceFillRegion(_dividType2, _dividType1, _filledRegion, false);

			// Only these two parents leave the active region pointing at a region that no longer
			// exists, so only they reset it.
			if (this.Command is FloorBoardCommand || this.Command is WallRegionTileCommand)
			{
				//set active region to divideType1
				RegionCommands.CurrentRegion = _dividType1;
			}

			// Null means no room objects were moved only, so nothing is put back and the shower
			// sides stay as they are.
			if (_movedOnlyRoomObject != null)
			{
				foreach (Tuple<RoomObject, Point3D> tuple in _movedOnlyRoomObject)
				{
					// Each object goes back to the location stored with it; the stored point is
					// written as is.
					tuple.Item1.Location = tuple.Item2;
					ChangeManager.Invalidate(tuple.Item1, ChangeAspect.Positions);
				}
				// Shower sides depend on the object positions just restored, so they are updated
				// after the loop.
				TileRegionCommand.UpdateShowerSides(_filledRegion?.Surface);
			}

			// This dereferences the filled region without a null check, so a filled region is
			// required even though the call above tolerates null.
			ChangeManager.Invalidate(_filledRegion.Surface, ChangeAspect.Regions);

			return base.DoCommand();
		}
	}
}
