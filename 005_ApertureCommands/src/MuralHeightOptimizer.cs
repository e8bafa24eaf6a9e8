/*
 * Changes the height of murals flagged for height optimization so that the mural top falls on a
 * tile joint of the tiling on its faces. The height can grow or shrink. After it grows, the new
 * height can be reduced again so it stays below back-face regions on connected surfaces.
 * FilterFaces is the entry point. It changes each flagged mural directly and invalidates its tile
 * layout, and it never returns faces. The static helpers share no state. They read from and write
 * to the mural that is passed in.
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
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace ApertureCommands
{
	/// <summary>
	/// Face filter with priority 5. It always reports itself active, has no state to reset, and
	/// returns null from both filter methods.
	/// </summary>
	public class MuralHeightOptimizer : IFaceFilter
	{
		private bool m_settingActive;

		public List<ConstructionFace> FilterFaces(Room room, List<ConstructionFace> faces, List<Region> paramRegions = null)
		{
			foreach (Mural item in room.Murals)
			{
				if (item.OptimizeHeight)
				{
					OptimalizedMuralHeight(item);
					// The tile layout is invalidated even when the height stays the same, for
					// example for a bevelled mural.
					ChangeManager.Invalidate(item, ChangeAspect.TilesLayout);
				}
			}
			return null;
		}

		public List<ConstructionFace> SelectFaces(Room room, List<ConstructionFace> faces)
		{
			return null;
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

		public override string ToString()
		{
			return CommandsStrings.MURAL_HEIGHT_OPTIMIZATION_ALGORITHM;
		}

		public int Priority
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Works on one mural at a time. Bevelled murals are left unchanged. Only the first tiled
		/// region that lies close enough to the top can change the height, and once the height
		/// differs from the original, the remaining faces are skipped.
		/// </summary>
		private static void OptimalizedMuralHeight(Mural m)
		{
			if (m.TopBevelAngle != 0 || m.BottomBevelAngle != 0)
			{
				return;
			}
			double originalMuralHeight = m.Height;
			foreach (ConstructionFace face in m.Faces)
			{
				if (m.Height != originalMuralHeight)
				{
					break;
				}
				// Works on the master region's hierarchy, so a face whose main region is a slave
				// is handled through its master.
				foreach (Region semiRegion in (face.Surface.MainRegion.IsMaster ? face.Surface.MainRegion : face.Surface.MainRegion.MasterRegion).RegionsInHiererhy)
				{
					if (semiRegion is TiledRegion)
					{
						TiledRegion tiledRegion = semiRegion as TiledRegion;
						Rectangle2D bottomTileRect = tiledRegion.Area.GetBounds();
						// Regions less than 10 units tall are ignored.
						if (bottomTileRect.Height < 10)
						{
							continue;
						}
						if (bottomTileRect.MaxY > m.Height)
						{
							bottomTileRect.Height = m.Height - bottomTileRect.MinY;
						}
						System.Drawing.SizeF tileSise = tiledRegion.TilingSchema.TileSize(tiledRegion.JointSettings);
						// A region counts only when its top lies within 2.1 outer joints of the
						// original mural top, so lower tiled bands do not decide the height.
						if (Math.Abs(bottomTileRect.MaxY - originalMuralHeight) < tiledRegion.JointSettings.CalculateOuterJoint(tiledRegion.TilingSchema.MainTile) * 2.1)
						{
							// This is the tile edge grid. For example, with a start Y of 100 and a
							// tile height of 200, the grid gives 0. Edges at 0 or below MinY step
							// up to 200, and with MaxY 950 the edge advances to 1000, so
							// deltaHeight is 50. Both loops use <=, so the result is always
							// strictly above MaxY.
							double tileBorder = (tiledRegion.StartingPoint.Y + tileSise.Height / 2) % tileSise.Height;
							while (tileBorder <= bottomTileRect.MinY)
							{
								tileBorder += tileSise.Height;
							}
							while (tileBorder <= bottomTileRect.MaxY)
							{
								tileBorder += tileSise.Height;
							}
							double deltaHeight = tileBorder - bottomTileRect.MaxY;
							bool posible = true;
							double muralBottomCutLimitation = CalcBottomCutLimitationBySinitaryObject(m, tileSise.Height);
							// When the next edge is more than half a tile above the top, the code
							// first tries the edge below. For example, MaxY 1020 gives edge 1200
							// and delta 180, so the height changes by 180 - 200 = -20. That lower
							// edge is used only if it stays at or above the bottom limit.
							if (deltaHeight > (tileSise.Height / 2D))
							{
								double newMuralHeight = m.Height + deltaHeight - tileSise.Height;
								if (newMuralHeight >= muralBottomCutLimitation)
								{
									m.Height = newMuralHeight;
								}
								else if (deltaHeight < 300 && (m.Room == null || ((m.Height + deltaHeight) <= (m.Room.Height - m.GlobalMountingHeight))))
								{
									m.Height += deltaHeight;
								}
								else
								{
									posible = false;
								}
							}
							else
							{
								m.Height += deltaHeight;

							}
							if (posible)
							{
								// After a successful change, one outer joint is added so the joint
								// above the last tile row is kept.
								m.Height += tiledRegion.JointSettings.CalculateOuterJoint(tiledRegion.TilingSchema.MainTile);
							}
							break;
						}
					}
				}
			}
			// This step only runs when the mural grew. It limits the growth so it stays below
			// back-face regions on opposite or connected surfaces.
			if (originalMuralHeight < m.Height)
			{
				double newHeight = m.Height;
				SideFaceConnector connector = m.Connector as SideFaceConnector;
				if (connector == null)
				{
					return;
				}
				ConstructionFace mainFace = connector.Face;
				// The mural counts as standing on its base wall when its location lies within 10
				// units of the main face's line.
				bool baseWall = new Line2D(mainFace.GlobalStartPoint, mainFace.GlobalEndPoint).GetDistanceFromPoint(m.Location.ToPointXY()) < 10;
				Vector2D mainDirection = mainFace.GlobalDirection;
				foreach (ConstructionFace cf in m.Faces)
				{
					MainRegion baseMR = cf.Surface.MainRegion.IsMaster ? cf.Surface.MainRegion : cf.Surface.MainRegion.MasterRegion;
					if (baseMR.Connections.Count == 0)
					{
						// A face with no connections is checked against the main face's surface
						// only when it faces directly opposite the main face on a base wall (dot
						// product about -1), or when its region is fully connected.
						if (!(baseWall && Math.Abs((mainDirection * cf.GlobalDirection) + 1) < 0.001) && !baseMR.IsFullConnected())
							continue;

						newHeight = CalcSpaceForBackLayer(cf, mainFace.Surface, m.Height, m.GlobalMountingHeight, newHeight);
					}
					else
					{
						foreach (Region semiRegion in baseMR.Connections)
						{
							ConnectionRegion connRegion = semiRegion as ConnectionRegion;
							if (connRegion != null)
							{
								Surface oppositeSurface = connRegion.Opposite.Surface;
								newHeight = CalcSpaceForBackLayer(cf, oppositeSurface, m.Height, m.GlobalMountingHeight, newHeight);
							}
						}
					}
					// The result is clamped so this step never goes below the original height and
					// only ever lowers the mural.
					if (newHeight < originalMuralHeight)
					{
						newHeight = originalMuralHeight;
					}
					if (newHeight < m.Height)
					{
						m.Height = newHeight;
					}
				}
			}
		}

		/// <summary>
		/// The minimum height after a downward cut starts at one tile height. It rises to the top
		/// of any connected sanitary object of the matching subcategory, measured from the mural's
		/// base.
		/// </summary>
		private static double CalcBottomCutLimitationBySinitaryObject(Mural m, double tileSizeHeight)
		{
			List<RoomElement> cElements = ConnectorUtil.GetConnectedElements(m);
			double calcLimit = tileSizeHeight;
			foreach (RoomElement e in cElements)
			{
				if (e is RoomObject && (e as RoomObject).SanitaryObject != null)
				{
					SanitaryObjectType soType = (e as RoomObject).SanitaryObject.GetObjectType();
					// This compares and stores the object top relative to the mural base.
					if (soType != null && (int)soType.SubCategory.Type == 503000 && calcLimit < e.GlobalMountingHeight + e.Height - m.GlobalMountingHeight)
					{
						calcLimit = e.GlobalMountingHeight + e.Height - m.GlobalMountingHeight;
					}
				}
			}
			return calcLimit;
		}

		/// <summary>
		/// Does nothing if the opposite face has no half apertures. Otherwise it builds a
		/// horizontal segment on the base face's plane at mural height, inset 10 units from each
		/// end, and projects both ends onto the opposite surface for the overload below.
		/// </summary>
		private static double CalcSpaceForBackLayer(ConstructionFace baseCf, Surface oppositeFace, double muralHeight, double muralMounting, double newHeight)
		{
			if (oppositeFace.Face.HalfsApertures.Count == 0)
			{
				return newHeight;
			}
			PlaneSurface oppPlaneSurface = baseCf.Surface as PlaneSurface;

			double faceLength = baseCf.Length;
			Point3D startPoint = oppPlaneSurface.GlobalPlane.BasePoint + 10 * oppPlaneSurface.GlobalPlane.OrtX + muralHeight * Vector3D.OrtZ;
			Point3D endPoint = startPoint + (faceLength - 20) * oppPlaneSurface.GlobalPlane.OrtX;

			Point2D startPointXY = oppositeFace.Project(startPoint);
			Point2D endPointXY = oppositeFace.Project(endPoint);

			return CalcSpaceForBackLayer(newHeight, oppositeFace, startPointXY, endPointXY, muralMounting);
		}

		/// <summary>
		/// Here delta is the height candidate and muralHeight holds the mural's mounting height.
		/// Back-face regions whose bottom is below 500, or below the mounting height, are skipped.
		/// A region that contains either projected end lowers delta to the distance from the
		/// mounting height up to that region's bottom.
		/// </summary>
		private static double CalcSpaceForBackLayer(double delta, Surface oppositeFace, Point2D startPointXY, Point2D endPoitXY, double muralHeight)
		{
			foreach (Region conRegion in oppositeFace.MainRegion.Connections)
			{
				ConnectionRegion dConRegion = conRegion as ConnectionRegion;
				if (dConRegion != null && dConRegion.Opposite.Surface.Type == SurfaceType.BackFace)
				{
					Area backFaceArea = dConRegion.Area;
					Rectangle2D r2d = backFaceArea.GetBounds();
					Point2D botLeftCorner = new Point2D(r2d.MinX, r2d.MinY);
					if (botLeftCorner.Y < 500)
					{
						continue;
					}
					if (backFaceArea.Contains(startPointXY) || backFaceArea.Contains(endPoitXY))
					{
						Point3D local3D = oppositeFace.TransformTo3D(botLeftCorner);
						if (local3D.Z < muralHeight)
						{
							continue;
						}
						double less = local3D.Z - muralHeight;
						if (less < delta)
						{
							delta = less;
						}
					}
				}
			}
			return delta;
		}

		public bool IsActive
		{
			get
			{
				return true;
			}
		}

		public void Reset()
		{
		}
	}
}
