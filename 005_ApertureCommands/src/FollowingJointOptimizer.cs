/*
 * Sets up a room command that runs the following-joint face filter in two passes and returns a
 * command built from the tiled-region starting points. The starting points are recorded before
 * either pass runs. Faces returned by the filter pass go into the list that the selection pass
 * receives.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureCommands
{
	public class FollowingJointOptimizer : RoomBoardCommand
	{
		public FollowingJointOptimizer()
			: base(CommandsStrings.FOLLOWING_JOINT_ALGORITHM)
		{ }

		public override Command BuildRoomCommand(Room room)
		{
			// The starting point of every tiled region is recorded before the algorithm can move
			// any of them, and this snapshot is what the returned command carries.
			Dictionary<TiledRegion, Point2D> sPoints = OptimizeTilingCommand.CollectTiledRegionPoints(room);
			List<ConstructionFace> cfList = new List<ConstructionFace>();
			List<Region> notShowRegions = null;
			// The first pass gets an empty face list and no parameter regions, so no face is
			// excluded up front. A null result adds nothing.
			List<ConstructionFace> cfa = new FollowingJointAlgorithm().FilterFaces(room, cfList, notShowRegions);
			if (cfa != null)
			{
				cfList.AddRange(cfa);
			}
			// A fresh algorithm instance runs the selection pass. It receives the faces returned
			// by the filter pass, so it can skip faces that were already handled.
			cfa = new FollowingJointAlgorithm().SelectFaces(room, cfList);
			if (cfa != null)
			{
				cfList.AddRange(cfa);
			}
			return new RestoreStartingPointsCommand(this, sPoints);

		}
	}
}
