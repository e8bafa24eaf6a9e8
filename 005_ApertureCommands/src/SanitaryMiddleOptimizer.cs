/*
 * Moves the tile grid on faces that carry room objects so that the objects' centres line up with a
 * tile edge. It keeps whichever of two half-tile offsets cuts fewer tiles. Each object's centre is
 * projected onto the face, and the position shared by the most objects is chosen. FilterFaces
 * checks wall faces and SelectFaces checks mural faces, and both skip faces that are already in
 * the caller's list. The face list, the parameter regions and the changed-face list are instance
 * state, so calls must not overlap. SelectFaces reuses the parameter regions from the last
 * FilterFaces call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Connectors;

namespace ApertureCommands
{
	public sealed class SanitaryMiddleOptimizer : IFaceFilter
	{
		private bool m_settingActive;
		private List<ConstructionFace> facesList;
		private readonly List<ConstructionFace> changedFacesList = new List<ConstructionFace>();
		private readonly List<Region> paramRegionsList = new List<Region>();
		/// <summary>
		/// distTol is the tolerance for treating an X distance as a whole number of tiles.
		/// finishTol is the share of objects that must agree before the grid is moved.
		/// </summary>
		private const double distTol = 0.0001;
		private const double finishTol = 0.3;

		/// <summary>
		/// The returned list is the internal changedFacesList, which is cleared on the next call,
		/// so callers should copy it. The caller's faces list is kept by reference, not copied.
		/// </summary>
		public List<ConstructionFace> FilterFaces(Room room, List<ConstructionFace> faces, List<Region> paramRegions = null)
		{
			facesList = faces;
			this.paramRegionsList.Clear();
			if (paramRegions != null)
				this.paramRegionsList.AddRange(paramRegions);
			changedFacesList.Clear();

			if (room == null)
				return null;
			if (room.RoomObjects.Count == 0)
				return null;
			foreach (WallFace item in room.WallFaces)
				FindBestFenceFit(room, item);
			return changedFacesList;
		}

		public List<ConstructionFace> SelectFaces(Room room, List<ConstructionFace> faces)
		{
			facesList = faces;
			changedFacesList.Clear();

			if (room == null)
				return null;
			if (room.RoomObjects.Count == 0)
				return null;

			//Get Walls
			foreach (Mural m in room.Murals)
				foreach (ConstructionFace cf in m.Faces)
					FindBestFenceFit(room, cf);

			return changedFacesList;
		}

		/// <summary>
		/// Nothing changes if the tile size is unknown or the width check fails. The region's
		/// starting point is changed only for testing and then put back, and the chosen X is
		/// applied through AlignRegionsAndNeighbours. Shifted regions are recorded in
		/// xChangedRegions.
		/// </summary>
		private static void SetCutStartingPoint(TiledRegion tileRegion, double oldStartX, List<Region> xChangedRegions = null)
		{
			double tileWidth, tileHeight;
			if (!TiledRegionTools.TryGetTileSize(tileRegion, out tileWidth, out tileHeight))
				return;
			if (!TiledRegionTools.IsTileWiderThan(tileRegion, tileWidth, true))
				return;
			Point2D oldSP = tileRegion.StartingPoint;
			tileRegion.StartingPoint = new Point2D(oldStartX, tileRegion.StartingPoint.Y);

			int cutCount = SanitaryMiddleOptimizer.FindCutCount(tileRegion);
			//try new cut
			tileRegion.StartingPoint = new Point2D(oldStartX + tileWidth / 2, tileRegion.StartingPoint.Y);
			// The half-tile shift is kept unless it cuts more tiles. On a tie, the shifted
			// position wins.
			if (SanitaryMiddleOptimizer.FindCutCount(tileRegion) > cutCount)
				tileRegion.StartingPoint = new Point2D(oldStartX, tileRegion.StartingPoint.Y);

			Point2D newSP = tileRegion.StartingPoint;
			tileRegion.StartingPoint = oldSP;
			TiledRegionTools.AlignRegionsAndNeighbours(tileRegion, tileWidth, newSP.X, true, true, xChangedRegions);
		}

		/// <summary>
		/// A tile counts as cut when its area differs from the full tile area by more than half.
		/// For example, a 600×300 tile (180000) with a piece of 80000 differs by 100000 &gt; 90000,
		/// so it is cut.
		/// </summary>
		private static int FindCutCount(TiledRegion tileRegion)
		{
			int count = 0;
			foreach (TileRegion tr in tileRegion.TileRegions)
			{
				//Test cut
				double area = tr.Area.CalculateArea();
				double trueArea = tr.Tile.Width * tr.Tile.Height;
				if (Math.Abs(trueArea - area) > trueArea / 2)
					count++;
			}
			return count;
		}

		/// <summary>
		/// Only objects attached through a SideFaceConnector to this exact face are returned.
		/// </summary>
		private static List<RoomObject> FindRoomObjects(Room room, ConstructionFace baseCF)
		{
			List<RoomObject> dg = new List<RoomObject>();
			foreach (RoomObject ro in room.RoomObjects)
			{
				SideFaceConnector cons = ro.Connector as SideFaceConnector;
				if (cons != null && cons.Face == baseCF)
				{
					dg.Add(ro);
				}
			}
			return dg;
		}

		private void FindBestFenceFit(Room r, ConstructionFace cf)
		{
			if (facesList.Contains(cf))
				return;
			List<RoomObject> roomObjects = FindRoomObjects(r, cf);
			if (roomObjects.Count == 0)
				return;

			// NaN is passed on unchanged. The parameter regions come from the last FilterFaces
			// call.
			TiledRegion cfTR = TiledRegionTools.TiledRegionOfFace(cf, this.paramRegionsList, double.NaN);
			if (cfTR == null)
				return;
			double tileWidth, tileHeight;
			if (!TiledRegionTools.TryGetTileSize(cfTR, out tileWidth, out tileHeight))
				return;

			double findX = 0;
			int maxEvaluation = 0;
			for (int i=0;i<roomObjects.Count;i++)
			{
				RoomObject rEle = roomObjects[i];
				if (rEle.Angle != 0)
					continue;
				Point2D local2D = rEle.GetShapeOnGround().GetBounds().Center;
				Point3D local3D = r.Floor.Surface.TransformTo3D(local2D);
				Point2D onCF = cf.Surface.Project(local3D);

				// Each object votes for itself. Others add a vote when their X distance is a whole
				// number of tile widths, within distTol. For example, with a tile width of 600, X
				// values 300, 900 and 1250 give the first object 2 votes. On ties the earlier
				// object keeps the lead.
				int votesCount = 1;
				for (int j = 0; j < roomObjects.Count; j++)
				{
					if (i == j)
						continue;
					RoomObject ro2 = roomObjects[j];
					if (ro2.Angle != 0)
						continue;
					local2D = ro2.GetShapeOnGround().GetBounds().Center;
					local3D = r.Floor.Surface.TransformTo3D(local2D);
					Point2D local2 = cf.Surface.Project(local3D);
					double diffX = Math.Abs(local2.X - onCF.X) % tileWidth;
					if (diffX < distTol || Math.Abs(tileWidth - diffX) < distTol)
						votesCount++;
				}
				if (votesCount > maxEvaluation)
				{
					maxEvaluation = votesCount;
					findX = onCF.X;
				}
			}
			// The ratio is taken over all attached objects, rotated ones included. In the example,
			// 2/3 > 0.3, so the grid aligns at 300. A single unrotated object always passes. If
			// every object is rotated, the count is 0 and nothing changes.
			if ((double)maxEvaluation / roomObjects.Count > finishTol)
			{
				SanitaryMiddleOptimizer.SetCutStartingPoint(cfTR, findX, paramRegionsList);
				AddChangedFace(cf);
			}
		}

		public int Priority
		{
			get { return 4; }
		}

		private void AddChangedFace(ConstructionFace cf)
		{
			if (!changedFacesList.Contains(cf))
			{
				changedFacesList.Add(cf);
			}
		}

		public override string ToString()
		{
			return CommandsStrings.SANITARY_MIDDLE_ALGORITHM;
		}

		public bool Enabled
		{
			get
			{
				return m_settingActive;
			}
			set
			{
				m_settingActive = value;
			}
		}
		public void Reset()
		{
			facesList?.Clear();
			changedFacesList?.Clear();
			paramRegionsList?.Clear();
		}

		/// <summary>
		/// Priority is 4, and the filter always reports itself inactive.
		/// </summary>
		public bool IsActive
		{
			get { return false; }
		}
	}
}
