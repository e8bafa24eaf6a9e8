/*
 * Builds the room-board command that starts the tile optimizer for one aperture, one mural or the
 * whole room. Before optimizing, it records the starting point of every tiled region in the room.
 * Each path returns a RestoreStartingPointsCommand that holds those recorded points. The region
 * and surface helpers call the optimizer directly and record nothing.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class OptimizeTilingCommand : RoomBoardCommand
	{
		public OptimizeTilingCommand() : base("Optimize tiling") { }

		/// <summary>
		/// At most one of these is set, by the matching constructor. BuildRoomCommand checks the
		/// aperture first.
		/// </summary>
		private HalfAperture aperture = null;
		private Mural mural = null;

		public OptimizeTilingCommand(HalfAperture aperture) : this()
		{
			this.aperture = aperture;
		}
		public OptimizeTilingCommand(Mural mural) : this()
		{
			this.mural = mural;
		}

		public override Command BuildRoomCommand(Room room)
		{
			if (this.aperture != null)
				return CreateApertureCommand(this.aperture, room);
			if (this.mural != null)
				return CreateMuralCommand(this.mural);
			Dictionary<TiledRegion, Point2D> sPoints = CollectTiledRegionPoints(room);

			TileOptimizer.Instance.OptimizeRoom(room);
			return new RestoreStartingPointsCommand(this, sPoints);
		}

		/// <summary>
		/// The mural must belong to a room, because the snapshot is taken over that whole room. A
		/// mural without a room raises the same ArgumentNullException as a null mural.
		/// </summary>
		public Command CreateMuralCommand(Mural mural)
		{
			if (mural == null || mural.Room == null)
				throw new ArgumentNullException("mural");

			Dictionary<TiledRegion, Point2D> sPoints = CollectTiledRegionPoints(mural.Room);
			TileOptimizer.Instance.OptimizeMural(mural);

			return new RestoreStartingPointsCommand(this, sPoints);
		}

		/// <summary>
		/// The snapshot covers the whole room, not only regions near the aperture.
		/// </summary>
		public Command CreateApertureCommand(HalfAperture aperture, Room room)
		{
			if (aperture == null || room == null)
				throw new ArgumentNullException("aperture");

			Dictionary<TiledRegion, Point2D> sPoints = CollectTiledRegionPoints(room);
			TileOptimizer.Instance.OptimizeAperture(aperture, room);
			return new RestoreStartingPointsCommand(this, sPoints);
		}

		/// <summary>
		/// Regions without a surface are skipped. No starting points are recorded, so nothing is
		/// returned to restore them.
		/// </summary>
		public void ApplyRegionChange(Region region)
		{
			if (region == null || region.Surface == null)
				return;
			TileOptimizer.Instance.OptimizeRegion(region);
		}

		public void ApplySurfaceChange(Surface surface)
		{
			if (surface == null)
				return;
			TileOptimizer.Instance.OptimizeSurface(surface);
		}

		/// <summary>
		/// Each tiled region is stored once with its current starting point. A region reached again
		/// through another surface keeps the first entry, which prevents duplicate-key exceptions.
		/// </summary>
		internal static Dictionary<TiledRegion, Point2D> CollectTiledRegionPoints(Room r)
		{
			Dictionary<TiledRegion, Point2D> result = new Dictionary<TiledRegion, Point2D>();
			foreach (Surface s in r.AllSurfaces)
			{
				foreach (Region region in s.MainRegion.RegionsInHiererhy)
				{
					TiledRegion tr = region as TiledRegion;
					if (tr != null && !result.ContainsKey(tr))
						result.Add(tr, tr.StartingPoint);
				}
			}
			return result;
		}

		/// <summary>
		/// Public wrapper around the base class's DoCommand.
		/// </summary>
		public Command ExecuteCommand()
		{
			return DoCommand();
		}
	}
}
