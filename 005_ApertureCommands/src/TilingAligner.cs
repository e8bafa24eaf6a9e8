/*
 * Moves the starting points of tiled regions into a tile that lies fully inside the region. This
 * is done for the whole current level, for one container, or for the tilings of a shower drain.
 * For the drain, each tiling first gets the floor's grid angle and starting point projected onto
 * its own plane. All paths go through MoveStartToTileCenter, which does nothing when the starting
 * point is already inside the region.
 */
using System;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom3D;

namespace ApertureCommands
{
	internal class TilingAligner
	{
		public static void AlignAllTilings()
		{
			// With no current level there is nothing to align. Surfaces without a main region are
			// skipped.
			if (Get.CurLevel == null)
				return;
			foreach (Room r in Get.CurLevel.Rooms)
			{
				foreach (Surface s in r.AllSurfaces)
				{
					if (s.MainRegion == null)
						continue;
					foreach (Region region in s.MainRegion.RegionsInHiererhy)
					{
						TiledRegion tr = region as TiledRegion;
						if (tr != null)
							MoveStartToTileCenter(tr);
					}
				}

			}
		}

		public static void AlignRegionTiles(ContainerRegion cont)
		{
			foreach (Region region in cont.RegionsInHiererhy)
			{
				TiledRegion tr = region as TiledRegion;
				if (tr != null)
					MoveStartToTileCenter(tr);
			}
		}

		/// <summary>
		/// Returns true only if it moved the point. Only simple and checkerboard schemas are
		/// handled. The first tile region whose centre lies in its own area is used, and for a
		/// checkerboard that tile must also have the schema's first tile ID. A simple schema falls
		/// back to the first tile region's centre even when that centre lies outside. The point is
		/// set through SetStartingPointSilent.
		/// </summary>
		public static bool MoveStartToTileCenter(TiledRegion reg)
		{
			Point2D sp = reg.StartingPoint;
			if (reg.Area.Contains(sp))
				return false;
			if (reg.TilingSchema.Tiles.Count == 0)
				return false;
			bool isSimple = reg.TilingSchema is SimpleSchema;
			bool isCheckerboard = reg.TilingSchema is CheckboardSchema;
			if (!isSimple && !isCheckerboard)
				return false;



			uint archTil = reg.TilingSchema.Tiles[0].TileID;

			foreach (TileRegion tr in reg.TileRegions)
			{
				if (tr.Area.Contains(tr.TileCenter))
				{
					if (isSimple)
					{
						reg.SetStartingPointSilent(tr.TileCenter);
						return true;
					}
					else if (isCheckerboard && tr.Tile.TileID == archTil)
					{
						reg.SetStartingPointSilent(tr.TileCenter);
						return true;
					}
				}
			}
			if (reg.TileRegions.Count > 0 && isSimple)
			{
				reg.SetStartingPointSilent(reg.TileRegions[0].TileCenter);
				return true;
			}
			return false;
		}

		public static void AlignShowerDrainTiles(Room r, ShowerDrainGroup drain)
		{
			if (drain == null)
				return;
			if (r == null || r.Floor == null)
				return;
			PlaneSurface floorSurf = r.Floor.Surface;
			if (floorSurf == null || floorSurf.MainRegion?.FillRegion == null)
				return;
			TiledRegion floorRegion = null;
			// The floor tiling is read either directly or from inside a FloorTileBoardRegion. Any
			// other fill leaves the drain untouched.
			if (floorSurf.MainRegion.FillRegion is TiledRegion)
				floorRegion = floorSurf.MainRegion.FillRegion as TiledRegion;
			else if (floorSurf.MainRegion.FillRegion is FloorTileBoardRegion)
				floorRegion = (floorSurf.MainRegion.FillRegion as FloorTileBoardRegion).FillRegion as TiledRegion;
			if (floorRegion == null)
				return;
			double ddgAngle = floorRegion.TileGridAngle * 180 / Math.PI;
			Point3D floorSP = new Point3D(floorRegion.StartingPoint, 0);
			foreach (Surface s in drain.GetSurfaces())
			{
				PlaneSurface ps = s as PlaneSurface;
				if (ps == null)
					continue;
				foreach (Region region in ps.MainRegion.RegionsInHiererhy)
				{
					TiledRegion tr = region as TiledRegion;
					if (tr != null)
					{
						// The drain grid angle is the floor angle minus the angle between the two
						// surfaces' X axes, in degrees. C# % keeps the sign, so -30 stays -30
						// rather than becoming 330.
						double grA = -floorSurf.GlobalPlane.OrtX.GetAngle(ps.GlobalPlane.OrtX) * 180 / Math.PI + ddgAngle;
						grA = grA % 360;
						tr.TileGridAngle = grA * Math.PI / 180;
						// The projected floor starting point keeps the drain grid in line with the
						// floor grid. MoveStartToTileCenter then moves it only if it lands outside
						// the drain region.
						tr.StartingPoint = ps.Project(floorSP);
						MoveStartToTileCenter(tr);
					}
				}
			}
		}
	}
}
