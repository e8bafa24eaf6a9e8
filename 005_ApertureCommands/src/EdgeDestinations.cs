/*
 * Builds a command that removes the edge profiles in one scope and places new ones along the tiled
 * corners of a room. The scope is the whole room, one mural or one aperture. BuildCommand runs the
 * removal, updates the model, then walks each eligible plane surface's tiled outline. For each
 * outline part it gathers the plane surfaces meeting at both endpoints, and when each end has at
 * least three it hands the two corners to the private overload. That overload validates the
 * corners, measures the tiled run along the corner line through DetectWallThickness and
 * GetSegments, may swap the profile for a better-fitting height, and appends an
 * EdgeBetweenCornersCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Datamodel.Common;

namespace ApertureCommands
{
	public sealed class EdgeDestinations : RoomCommand
	{
		/// <summary>
		/// Set only by the aperture constructor; read by BuildCommand and CanPlaceEdge when the
		/// scope is Aperture.
		/// </summary>
		private readonly Aperture mAperture;
		/// <summary>
		/// Set only by the mural constructor; read by BuildCommand and CanPlaceEdge when the scope
		/// is Mural.
		/// </summary>
		private readonly Mural mMural;
		/// <summary>
		/// Profile to place. When null, corners are checked with the overlap conditions instead of
		/// the profile conditions, and a null edge object is passed to EdgeBetweenCornersCommand.
		/// </summary>
		private readonly EdgeObject mAlternativEdge;
		private readonly EdgeDestination mType;
		/// <summary>
		/// Threshold of 1.0 used twice: a tile thickness below it skips the height search in
		/// GetPertinentEdge, and a measured wallThickness below it drops the corner pair.
		/// </summary>
		private const double MIN_HEIGHT_ALTERNATIV_SEARCH=1.0;
		/// <summary>
		/// Passed unchanged to every EdgeBetweenCornersCommand.
		/// </summary>
		private bool mCheckMinWidth;
		/// <summary>
		/// When set, room connections are refreshed after the old edges are removed and before
		/// corners are searched; it has to be set before BuildCommand runs.
		/// </summary>
		public bool CheckPerimeterChanges;
		/// <summary>
		/// Enables the height search in GetPertinentEdge; when false the given profile is returned
		/// unchanged.
		/// </summary>
		public bool SearchForBestEdge;


		/// <summary>
		/// The All scope uses this constructor directly; the mural and aperture constructors chain
		/// here and then store their target.
		/// </summary>
		public EdgeDestinations(EdgeDestination t, EdgeObject edge, bool checkMinWidth)
		{
			Description = CommandsStrings.PLACE_EDGES_TO_ROOM;

			mAlternativEdge = edge;
			mType = t;

			this.mCheckMinWidth = checkMinWidth;
		}


		public EdgeDestinations(Mural mural, EdgeObject edge, bool checkMinWidth)
			: this(EdgeDestination.Mural, edge, checkMinWidth)
		{
			mMural = mural;
		}

		/// <summary>
		/// Apertures destination
		/// </summary>
		public EdgeDestinations(Aperture ap, EdgeObject edge, bool checkMinWidth)
			: this(EdgeDestination.Aperture, edge, checkMinWidth)
		{
			mAperture = ap;
		}


		/// <summary>
		/// Returns Command.DoNothing for a null room. The removal is run and inserted first, and
		/// the model update is called before the corner scan, so placements are searched after the
		/// old edges are gone; removal and placements end up in one CumulativeCommand in that
		/// order.
		/// </summary>
		public override Command BuildCommand(Room room)
		{
			if (room == null)
				return Command.DoNothing;
			

			// For the All scope the removal is based on the room from Get.CurRoom, not on the room
			// argument.
			AbstractChild baseChild = Get.CurRoom;
			if (mType == EdgeDestination.Mural)
				baseChild = mMural;
			else if (mType == EdgeDestination.Aperture)
				baseChild = mAperture;

			CumulativeCommand cmd = new CumulativeCommand(Description);
            cmd.Insert(new RemoveEdgesCommand(mType, baseChild).Run());
			
			ChangeManager.PerformUpdate();

			if (CheckPerimeterChanges)
				DataModelUpdator.UpdateAllRoomConnections(room);

			this.PlaceEdgesInBothSides(room, cmd);

			return cmd;
		}

		/// <summary>
		/// Handles one outline part whose two ends each touch three plane surfaces. It adds nothing
		/// if either end, after sorting, lacks exactly three surfaces, if a corner fails the
		/// normals check, if the profile or overlap conditions fail, or if the measured run is NaN
		/// or shorter than MIN_HEIGHT_ALTERNATIV_SEARCH.
		/// </summary>
		private void PlaceEdgesInBothSides(Room room, CumulativeCommand commands, DestinationInformation di1, DestinationInformation di2, double appliedTilingThickness)
		{
            List<PlaneSurface> surfs1 = di1.PlaneSurfaces();
            List<PlaneSurface> surfs2 = di2.PlaneSurfaces();

			EdgeTools.SortCornersSurfaces(surfs1, surfs2);
			if ((surfs1.Count != 3) || (surfs2.Count !=3))
				return;
			if (!EdgeTools.CheckNormalsEquality(surfs1))
				return;
			if (!EdgeTools.CheckNormalsEquality(surfs2))
				return;

			double wallThickness = System.Double.NaN;
			double profileOverlapping = System.Double.NaN;
			EdgeObject edgeObj = null;

			if (mAlternativEdge != null)
			{
				// The profile must be flagged for both High and Low destinations; a profile with
				// only one of them is rejected.
				if((mAlternativEdge.ProfileDestination & (EdgeProfileDestinations.High|EdgeProfileDestinations.Low)) != (EdgeProfileDestinations.High | EdgeProfileDestinations.Low))
					return;
				if (!EdgeTools.CheckProfileConditions(surfs1, surfs2, EdgeProfileDestinations.High | EdgeProfileDestinations.Low))
					return;
				// Only computed when a profile was supplied; otherwise edgeObj stays null.
				edgeObj = GetPertinentEdge(appliedTilingThickness);
			}
			else
			{
				if (!EdgeTools.CheckOverlapConditions(surfs1,surfs2))
					return;
			}
			
			//We look for the right side to look for the profile overlaping and wall thickness
			DetectWallThickness(surfs1, surfs2, di1.P1, di2.P1, out wallThickness, out profileOverlapping);

			if (double.IsNaN(profileOverlapping) || double.IsNaN(wallThickness))
				return;
			// Example: a tiled run of 0.5 along the corner line is below the 1.0 threshold and
			// produces no edge.
			if(wallThickness<MIN_HEIGHT_ALTERNATIV_SEARCH)
				return;

			// The corner edges are looked up with the surface order left by SortCornersSurfaces.
			CornerEdge s1 = room.EdgeManager.GetCornerEdge(surfs1[0], surfs1[1], surfs1[2]);
			CornerEdge s2 = room.EdgeManager.GetCornerEdge(surfs2[0], surfs2[1], surfs2[2]);


			commands.Insert(
				new EdgeBetweenCornersCommand(s1, s2, edgeObj, profileOverlapping, wallThickness, mCheckMinWidth).Run());
		}

		/// <summary>
		/// Picks the profile height closest to the tile thickness among the stored heights for the
		/// same series, base material and shape. A height within 0.4 of the thickness is taken at
		/// once if an edge object exists for it. Otherwise the nearest height above the thickness
		/// is kept in lowerHeigth and the nearest below in upperHeigth; the closer wins, ties go to
		/// lowerHeigth, and a failed lookup tries the other. Falls back to mAlternativEdge when
		/// nothing is found.
		/// </summary>
		private EdgeObject GetPertinentEdge(double appliedTilingThickness)
		{
			if (SearchForBestEdge == false) 
				return mAlternativEdge;

			if (appliedTilingThickness < MIN_HEIGHT_ALTERNATIV_SEARCH || mAlternativEdge == null)
				return mAlternativEdge;

			EdgeObject alternative = null;
			// Comprobamos que hay posibles para el corte con el espesor de corrección de la pared
			System.Collections.ArrayList HeigthsEdge = Priteza.Framework.Get.EdgeDBManager.GetHeigthsEdge(new EdgeConfiguration()
			{
				SerieID = mAlternativEdge.Series.SeriesID,
				BaseMaterialID = mAlternativEdge.EMaterial.EBaseMaterial.EBaseMaterialID,
				ShapeID = mAlternativEdge.Shape.EShapeID,
			});
			// Zero means no candidate on that side, which is why the later checks test for > 0.
			double lowerHeigth = 0.0;
			double upperHeigth = 0.0;
			// dist is thickness minus height, so a negative value means a taller height. Keeping
			// the largest negative dist finds the smallest height above the thickness; keeping the
			// smallest positive dist finds the largest height below it.
			double absMinDistDownward = double.MinValue;
			double absMinDistUpward = double.MaxValue;
			for (int i = 0; i < HeigthsEdge.Count; i++)
			{
				double curHeigth = (double)HeigthsEdge[i];
				double dist = appliedTilingThickness - curHeigth;
                // Example: thickness 10 with stored heights 8, 12 and 15 gives dists 2, -2 and -5.
                // None is within 0.4, so upperHeigth becomes 8 and lowerHeigth 12, since the -5 of
                // 15 loses to -2.
                if (Math.Abs(dist) < 0.4)
				{
					alternative = Priteza.Framework.Get.EdgeDBManager.GetEdgeObject(mAlternativEdge.Series, mAlternativEdge.Shape, mAlternativEdge.Shape2, new Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation(mAlternativEdge), curHeigth);
					// If no edge exists for a near height the loop goes on, but that height is not
					// recorded as a candidate either.
					if (alternative != null)
						break;
				}
				else
				{
					if (dist < 0 && absMinDistDownward < dist)
					{
						absMinDistDownward = dist;
						lowerHeigth = curHeigth;
					}
					else if (dist > 0 && absMinDistUpward > dist)
					{
						absMinDistUpward = dist;
						upperHeigth = curHeigth;
					}
				}
			}
			if (alternative == null)
			{

				if (lowerHeigth > 0)
				{
					if (upperHeigth > 0)
					{
						// Continuing the example, 2 <= 2, so the tie picks 12. If the chosen
						// height equals the current profile's height, the current profile is kept
						// without a lookup.
						double chosenHeigth = -absMinDistDownward <= absMinDistUpward ? lowerHeigth : upperHeigth;
						if (chosenHeigth == mAlternativEdge.EHeigth)
							alternative = mAlternativEdge;
						else
							alternative = Priteza.Framework.Get.EdgeDBManager.GetEdgeObject(mAlternativEdge.Series, mAlternativEdge.Shape, mAlternativEdge.Shape2, new Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation(mAlternativEdge), chosenHeigth);
						// Only a failed lookup reaches here; the other candidate height is tried
						// once.
						if (alternative == null)
							alternative = Priteza.Framework.Get.EdgeDBManager.GetEdgeObject(mAlternativEdge.Series, mAlternativEdge.Shape, mAlternativEdge.Shape2, new Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation(mAlternativEdge), chosenHeigth == lowerHeigth ? upperHeigth : lowerHeigth);

					}
					else if (lowerHeigth != mAlternativEdge.EHeigth)
						alternative = Priteza.Framework.Get.EdgeDBManager.GetEdgeObject(mAlternativEdge.Series, mAlternativEdge.Shape, mAlternativEdge.Shape2, new Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation(mAlternativEdge), lowerHeigth);
				}
				else if (upperHeigth > 0 && upperHeigth != mAlternativEdge.EHeigth)
					alternative = Priteza.Framework.Get.EdgeDBManager.GetEdgeObject(mAlternativEdge.Series, mAlternativEdge.Shape, mAlternativEdge.Shape2, new Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation(mAlternativEdge), upperHeigth);
			}
			if (alternative == null)
				alternative = mAlternativEdge;
			return alternative;
		}

		/// <summary>
		/// Fills the last two variabled with the distansce from de edge corner location and the start and end
		/// of the shared surfaces line
		/// </summary>
		public static void DetectWallThickness(List<PlaneSurface> surfs1, List<PlaneSurface> surfs2, Point3D point2, Point3D point3, out double wallThickness, out double profileOverlapping)
		{
			// Measures along the corner line from point2 towards point3. Both outputs stay NaN if
			// the two common surfaces are not found, if either side is a textured region with no
			// cosmetic regions, or if either side yields no tiled segments. The caller in this
			// class treats NaN as no edge.
			profileOverlapping = Double.NaN;
			wallThickness = Double.NaN;

			PlaneSurface ps1, ps2;
			EdgeTools.DetectCommonSurfaces(surfs1, surfs2, out ps1, out ps2);

			// 2019/03/12   (revision 9.426) Era necesario cambiar esto porque mural puede 
			// no estar asignado directamente y el exterior de las plantillas da null
			if (ps1 == null || ps2 == null)
				return;
			// Non-master regions are replaced by their master region's surface, so the tiling read
			// below comes from the master.
			if(!ps1.MainRegion.IsMaster)
				ps1 = (PlaneSurface)ps1.MainRegion.MasterRegion.Surface;

			if(!ps2.MainRegion.IsMaster)
				ps2 = (PlaneSurface)ps2.MainRegion.MasterRegion.Surface;

			if (ps1.MainRegion.CosmeticRegions.Count == 0 && ps1.MainRegion.FillRegion is TexturedRegion)
				return;
			if (ps2.MainRegion.CosmeticRegions.Count == 0 && ps2.MainRegion.FillRegion is TexturedRegion)
				return;

			// The 3D corner points are projected into each surface's own 2D frame so GetSegments
			// can compare them with region outlines.
			Segment2D seg1 = new Segment2D(ps1.Project(point2), ps1.Project(point3));
			Segment2D seg2 = new Segment2D(ps2.Project(point2), ps2.Project(point3));

			List<Segment2D> segs1 = GetSegments(ps1, seg1);
			List<Segment2D> segs2 = GetSegments(ps2, seg2);

			if (segs1.Count == 0 || segs2.Count == 0)
				return;

			List<StreightLine3D> lines1 = new List<StreightLine3D>();
			foreach(Segment2D seg in segs1)
				lines1.Add(new StreightLine3D(ps1.TransformTo3D(seg.P1), ps1.TransformTo3D(seg.P2)));

			List<StreightLine3D> lines2 = new List<StreightLine3D>();
			foreach (Segment2D seg in segs2)
				lines2.Add(new StreightLine3D(ps2.TransformTo3D(seg.P1), ps2.TransformTo3D(seg.P2)));

			Vector3D iniDir = new Vector3D(point2, point3);

			// test is 0 when the first tiled segment starts behind point2 relative to point3,
			// which forces profileOverlapping to 0 through the Min.
			int test1 = (new Vector3D(point2, lines1[0].P1) * iniDir) < 0 ? 0:1;
			int test2 = (new Vector3D(point2, lines2[0].P1) * iniDir) < 0 ? 0:1;

			// Example: point2 at the origin, point3 100 along the line, one side tiled from 5 to
			// 95 and the other from 3 to 97. This gives profileOverlapping = min(5, 3) = 3 and
			// wallThickness = max(95, 97) - 3 = 94.
			profileOverlapping = Math.Min(test1 * point2.Distance(lines1[0].P1), test2 * point2.Distance(lines2[0].P1));
			wallThickness = Math.Max(point2.Distance(lines1[lines1.Count - 1].P2), point2.Distance(lines2[lines2.Count -1].P2)) - profileOverlapping;

		}

		/// <summary>
		/// Collects, as ordered 2D pieces of segment2D, the parts of the line covered by the
		/// surface's tiled regions. Wall tile boards contribute every non-empty board region plus
		/// cosmetic regions, flattening free borders and nested boards one level. Floor tile boards
		/// use their own fill and cosmetic regions. Any other surface uses its main fill and
		/// cosmetic regions, flattening free borders one level.
		/// </summary>
		public static List<Segment2D> GetSegments(PlaneSurface ps, Segment2D segment2D)
		{
			List<Segment2D> ret = new List<Segment2D>();

			WallTileBoardRegion wreg = ps.MainRegion.FillRegion as WallTileBoardRegion;
			if (wreg != null)
			{
				foreach (Region reg2 in wreg.WallTileBoard.AllRegions)
				{
					if (reg2.Area != null && !reg2.Area.IsEmpty())
						GetSegments(reg2, segment2D, ret);
				}
				foreach (Region reg in ps.MainRegion.CosmeticRegions)
				{
					FreeBorderRegion freeReg = reg as FreeBorderRegion;
					if (freeReg != null)
					{
						foreach (Region reg2 in freeReg.CosmeticRegions)
							GetSegments(reg2, segment2D, ret);
					}
					else if (reg is WallTileBoardRegion)
					{
						foreach (Region reg2 in ((WallTileBoardRegion)reg).WallTileBoard.AllRegions)
						{
							if (reg2.Area != null && !reg2.Area.IsEmpty())
								GetSegments(reg2, segment2D, ret);
						}
					}
					else
						GetSegments(reg, segment2D, ret);
				}
				// Only the wall-board path substitutes the full segment, so an empty result from
				// the other paths makes DetectWallThickness return NaN.
				if (ret.Count == 0)
					ret.Add(segment2D);

				return ret;
			}

			FloorTileBoardRegion flreg = ps.MainRegion.FillRegion as FloorTileBoardRegion;
			if (flreg != null)
			{
				GetSegments(flreg.FillRegion, segment2D, ret);
				foreach (Region reg in flreg.CosmeticRegions)
					GetSegments(reg, segment2D, ret);
				return ret;
			}


			GetSegments(ps.MainRegion.FillRegion, segment2D, ret);

			foreach (Region reg in ps.MainRegion.CosmeticRegions)
			{
				FreeBorderRegion freeReg = reg as FreeBorderRegion;
				if (freeReg != null)
				{
					foreach (Region reg2 in freeReg.CosmeticRegions)
						GetSegments(reg2, segment2D, ret);
				}
				else
					GetSegments(reg, segment2D, ret);
			}

			return ret;
		}

		/// <summary>
		/// Adds to ret the parts of reg's outline that lie along segment2D. It keeps ret ordered by
		/// distance from segment2D.P1 and joins pieces whose ends meet within tol/2; non-tiled
		/// regions add nothing.
		/// </summary>
		public static void GetSegments(Region reg, Segment2D segment2D, List<Segment2D> ret)
		{
			if (!(reg is TiledRegion))
				return;
			Tile tile = ((TiledRegion)reg).TilingSchema?.MainTile;
			// Example: tiles 0.8 thick give a tolerance of 1.8, so outline points up to 1.8 off
			// the line still count and joins within 0.9 are merged.
			double tol = tile == null ? 10 : tile.Thickness + 1;

			Vector2D dirOrig = new Vector2D(segment2D.P1, segment2D.P2);
			List<Shape> shapes = ShapeTools.GetSeparatedShapes(reg.Area);
			double originalLenght = segment2D.P1.Distance(segment2D.P2);
			foreach (Shape shape in shapes)
			{
				ShapePart gon = shape as ShapePart;
				if (gon != null)
				{
					Point2D ip1 = gon.GetP1();
					Point2D ip2 = gon.GetP2();
					if (ip1.IsNaN() || ip2.IsNaN())
						continue;

					// Both outline ends must lie within tol of the line; they are then snapped
					// onto it, and pieces that collapse to a point within 1 are skipped.
					Point2D p1 = segment2D.Project(ip1);
					if (p1.IsNaN())
						continue;
					if (p1.Distance(ip1) > tol)
                        continue;
                    ip1 = p1;
					p1 = segment2D.Project(ip2);
					if (p1.Distance(ip2) > tol)
						continue;
					ip2 = p1;

					if (ip1.Equals(ip2, 1))
						continue;

					Vector2D dir1 = new Vector2D(ip1, ip2);
					double dot = dir1 * dirOrig;

                    // Pieces are oriented like segment2D, so later distance comparisons measure
                    // starts and ends in the same direction.
                    Segment2D seg2D = dot > 0 ? new Segment2D(ip1, ip2) : new Segment2D(ip2, ip1);
					if (ret.Count == 0)
						ret.Add(seg2D);
					else
					{
						double distToP1 = seg2D.P1.Distance(segment2D.P1);
						double distToP2 = seg2D.P2.Distance(segment2D.P1);
						// A piece covering the whole segment within 1 at both ends, or ending
						// beyond its length, replaces everything gathered so far with the full
						// segment.
						if ((Math.Abs(distToP1) < 1 && Math.Abs(originalLenght - distToP2) < 1)
							|| (originalLenght < distToP2))
						{
							ret.Clear();
							seg2D.P1 = segment2D.P1;
							seg2D.P2 = segment2D.P2;
							ret.Add(seg2D);
						}
						else
						{
							// Insertamos añadiéndolo a uno existente o añadiendo uno nuevo.
							for (int i = 0; i < ret.Count; i++)
							{
								// distToP is how far ret[i] starts from segment2D.P1; comparing it
								// with distToP2 tells whether the new piece ends at, before or
								// after that start.
								double distToP = segment2D.P1.Distance(ret[i].P1);
								// The new piece ends where ret[i] starts, so ret[i] is extended
								// backwards to the piece's start and may then be merged with
								// ret[i-1].
								if (Math.Abs(distToP2 - distToP) < tol / 2)
								{
									ret[i].P1 = seg2D.P1;

									// When the preceding entry passes the tolerance test against
									// distToP1 it is absorbed: ret[i] takes its start and the
									// preceding entry is removed.
									if (i > 0 && Math.Abs(distToP1 - ret[i - 1].P2.Distance(seg2D.P1)) < tol / 2)
									{
										ret[i].P1 = ret[i - 1].P1;
										ret.RemoveAt(i - 1);
									}
									break;
								}
								else if (distToP2 - distToP < 0)
								{
									// The piece ends before ret[i] starts, so it is inserted in
									// front to keep the order; for example, a piece 0..5 goes
									// before 10..70.
									ret.Insert(i, seg2D);
									break;
								}
								else
								{
									// Pieces ending past ret[i]'s start are only handled at the
									// last entry: they extend it when its end meets the piece's
									// start, and are otherwise appended unless they end at the
									// same point.
									if (i == ret.Count - 1)
									{
										// Example with tol 2 on (0,0)-(100,0): ret holds 10..40
										// and 40.5..70 arrives. Its end 70 is past 10, and 40
										// differs from distToP1 = 40.5 by 0.5, so ret[0] becomes
										// 10..70.
										if (Math.Abs(ret[i].P2.Distance(segment2D.P1) - distToP1) < tol / 2)
											ret[i].P2 = seg2D.P2;
										else if (!ret[i].P2.Equals(seg2D.P2, 1))
											ret.Add(seg2D);

									}
								}

							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds corner pairs for the scope. Each plane surface that can hold an edge and lies in
		/// the scope has its tiled area split into outline parts. For each part's 3D endpoints,
		/// every other plane surface is tested: the endpoint projected onto it must land within 1
		/// of the original point and within 1 of that surface's region outline.
		/// </summary>
		private void PlaceEdgesInBothSides(Room room, CumulativeCommand commands)
		{
            Point2D nearest1 = default(Point2D), nearest2 = default(Point2D);
			// Recorremos todas las superficies para detectar las que pertenecen
			// al contorno 
			foreach (Surface surface in room.AllSurfaces)
			{
				if (!CanContainEdge(surface))
					continue;
				if (!CanPlaceEdge(surface))
					continue;

				PlaneSurface ps = surface as PlaneSurface;
				if (ps == null)
					continue;

				// Obtenemos las intersecciones de todas las regiones de la superficie
				// con el plano normal al tiling
				List<Shape> shapes = ShapeTools.GetSeparatedShapes(GetArea(ps));
				// Surfaces of the same mural are accepted even if CanContainEdge rejects them, as
				// long as they are not beveled. When their main region is fully connected, the
				// full area is used for them.
				bool isMural = surface.Construction is Mural;
                foreach (Shape shape in shapes)
				{
					ShapePart gon = shape as ShapePart;
					if (gon == null)
						continue;


                    Point2D p1_2D = gon.GetP1();
					Point2D p2_2D = gon.GetP2();

					Point3D p1_3D = ps.TransformTo3D(p1_2D);
					Point3D p2_3D = ps.TransformTo3D(p2_2D);

                    // Preguntaremos por todas las superficies que inciden en este 
                    // segmento.
					List<PlaneSurface> faces1 = new List<PlaneSurface>();
					List<PlaneSurface> faces2 = new List<PlaneSurface>();
					foreach (Surface surface2 in room.AllSurfaces)
					{
						if (surface == surface2)
							continue;

						PlaneSurface ps2 = surface2 as PlaneSurface;
						if (ps2 == null)
							continue;

						if (isMural && surface.Construction == surface2.Construction)
						{
							if (surface2.Face.IsTopSideBeveled || surface2.Face.IsBottomSideBeveled)
								continue;
						}
						else if (!CanContainEdge(surface2))
							continue;

						Point2D proj1 = ps2.Project(p1_3D);
						Point2D proj2 = ps2.Project(p2_3D);

						Point3D p1 = ps2.TransformTo3D(proj1);
						Point3D p2 = ps2.TransformTo3D(proj2);
                        Area area;
                        if ((isMural && surface.Construction == surface2.Construction && (ps2.MainRegion.IsFullConnected())))
                        {
					        area = ps2.MainRegion.FullArea;
                        }
                        else
                        {
                            area = EdgeTools.GetMainRegionCompleteArea(ps2.MainRegion);
                        }
						ShapeTools.FindNearestShape(area, proj1, null, out nearest1);
						ShapeTools.FindNearestShape(area, proj2, null, out nearest2);


						double dist1 = nearest1.DistanceSqr(proj1);
						double dist2 = nearest2.DistanceSqr(proj2);

						// DistanceSqr below 1 means a distance below 1; a NaN nearest point, where
						// no shape was found, never counts.
						bool isInContour1 = !nearest1.IsNaN() && dist1 < 1;
						bool isInContour2 = !nearest2.IsNaN() && dist2 < 1;

						double dist3 = p1_3D.Distance(p1);
						double dist4 = p2_3D.Distance(p2);
						if (isInContour1 && dist3 < 1)
							faces1.Add(ps2);
						if (isInContour2 && dist4 < 1)
							faces2.Add(ps2);
					}
					faces1.Insert(0, ps);
					faces2.Insert(0, ps);

                    // si hay mas de 3 superficies seleccionadas, primero orderno
                    // las que sen de la misma construcción al principio, pues como mucho puede haber 3 aunque sean mas.
                    EdgeTools.CheckEdgeSurfaces(faces1, surface.Construction);
                    EdgeTools.CheckEdgeSurfaces(faces2, surface.Construction);

					// With more than three faces at an end, only faces also present at the other
					// end are kept, in reverse order. If fewer than three are shared, faces of the
					// source surface's construction are appended first, then the rest. faces2 is
					// trimmed against the already trimmed faces1.
					if (faces1.Count >= 3 && faces2.Count >= 3)
					{
                        if (faces1.Count > 3)
                        {
                            List<PlaneSurface> newFaces1 = new List<PlaneSurface>();
                            List<PlaneSurface> remain = new List<PlaneSurface>();
                            foreach (PlaneSurface s in faces1)
                            {
                                if (faces2.Contains(s))
                                    newFaces1.Insert(0, s);
                                else
                                    remain.Add(s);
                            }
                            faces1 = newFaces1;

                            if (faces1.Count < 3)
                            {
                                for (int i = remain.Count - 1; i >= 0; i--)
                                {
                                    if (remain[i].Construction == surface.Construction)
                                    {
										faces1.Add(remain[i]);
										remain.RemoveAt(i);
                                    }
								}
                                faces1.AddRange(remain);

                            }
                        }
                        if (faces2.Count > 3)
                        {
                            List<PlaneSurface> newFaces2 = new List<PlaneSurface>();
                            List<PlaneSurface> remain = new List<PlaneSurface>();
                            foreach (PlaneSurface s in faces2)
                            {
                                if (faces1.Contains(s))
                                    newFaces2.Insert(0, s);
                                else
                                    remain.Add(s);
                            }
                            faces2 = newFaces2;

                            if (faces2.Count < 3)
                            {
                                for (int i = remain.Count - 1; i >= 0; i--)
                                {
                                    if (remain[i].Construction == surface.Construction)
                                    {
										faces2.Add(remain[i]);
										remain.RemoveAt(i);
                                    }
								}
                                faces2.AddRange(remain);
                            }
						}

						// Each corner takes the first three faces of its list. The source
						// surface's tile thickness drives the height search in GetPertinentEdge.
						DestinationInformation di1 = new DestinationInformation(p1_3D, faces1[0], faces1[1], faces1[2]);
						DestinationInformation di2 = new DestinationInformation(p2_3D, faces2[0], faces2[1], faces2[2]);

                        this.PlaceEdgesInBothSides(room, commands, di1, di2, surface.FillRegionTilesThickness);
					}
				}
			}
		}

		/// <summary>
		/// A surface cannot hold an edge if it is an aperture surface, has a beveled top or bottom
		/// side, or has a fully connected main region. The exception to the last rule is a
		/// non-master region of a HalfAperture whose master region exists and is not fully
		/// connected.
		/// </summary>
		internal static bool CanContainEdge(Surface s)
		{
			if((s.Type == SurfaceType.SquareAperture) || (s.Type == SurfaceType.RoundAperture))
				return false;
			if (s.Face.IsTopSideBeveled || s.Face.IsBottomSideBeveled)
				return false;
			if(s.MainRegion.IsFullConnected())
			{
				//Si es el constrction mismo es un hueco, debe permitir conexiones
				if(s.Construction is HalfAperture && s.MainRegion.IsMaster==false)
				{
					if (s.MainRegion.MasterRegion == null || s.MainRegion.MasterRegion.IsFullConnected())
						return false;
				}
				else
					return false;
			}
			return true;
		}

		/// <summary>
		/// Restricts corner sources to the scope: any surface for All, the mural's surfaces for
		/// Mural, and the surfaces of every half of the aperture for Aperture. Surfaces are
		/// compared by reference.
		/// </summary>
		private bool CanPlaceEdge(Surface surface)
		{
			if (mType == EdgeDestination.All)
				return true;
			if (mType == EdgeDestination.Mural)
				return mMural.AllSurfaces.Cast<Surface>().Any(q => q == surface);
			if (mType == EdgeDestination.Aperture)
			{
				foreach (HalfAperture half in mAperture.Halfs)
				{
					foreach (Surface sur in half.AllSurfaces)
					{
						if (sur == surface)
							return true;
					}
				}
				return false;
			}
			return false;
		}
		
		/// <summary>
		/// Returns the fill area of the regions in the current tiling schema
		/// </summary>
		private static Area GetArea(Surface s)
		{
			// Outline used for the source surface in PlaceEdgesInBothSides; the same call is used
			// there for other surfaces unless a mural's full area applies.
			return EdgeTools.GetMainRegionCompleteArea(s.MainRegion);
		}

        /// <summary>
        /// Información sobre el destino de un edge, contiene punto y planos
        /// </summary>
        struct DestinationInformation
		{
			/// <summary>
			/// Holds one corner: the endpoint of an outline part and the three plane surfaces
			/// meeting there, in the order they were chosen.
			/// </summary>
			readonly Point3D point;
			readonly PlaneSurface ps1, ps2, ps3;
			public DestinationInformation(Point3D p,PlaneSurface s1, PlaneSurface s2, PlaneSurface s3)
			{
				point = p;
				ps1 = s1;
				ps2 = s2;
				ps3 = s3;
			}
			public Point3D P1 { get { return point; } }
			public PlaneSurface Plane1 { get { return ps1; } }
			public PlaneSurface Plane2 { get { return ps2; } }
			public PlaneSurface Plane3 { get { return ps3; } }

            public List<PlaneSurface> PlaneSurfaces()
            {
				List<PlaneSurface> surfs1 = new List<PlaneSurface>(3);
				surfs1.Add(ps1);
				surfs1.Add(ps2);
				surfs1.Add(ps3);
				return surfs1;
			}

			/// <summary>
			/// Equality ignores the point and the surface order: each surface of this corner must
			/// appear among the other's three.
			/// </summary>
			public override bool Equals(object obj)
			{
				DestinationInformation d = (DestinationInformation)obj;
			
				bool t1 = ps1 == d.ps1 || ps1 == d.ps2 || ps1 == d.ps3;
				bool t2 = ps2 == d.ps1 || ps2 == d.ps2 || ps2 == d.ps3;
				bool t3 = ps3 == d.ps1 || ps3 == d.ps2 || ps3 == d.ps3;
				return t1 && t2 && t3;
			}

			/// <summary>
			/// Sums the face IDs, so the hash does not depend on surface order, matching Equals.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = 0;
				hash += ps1.Face.ID;
				hash += ps2.Face.ID;
				hash += ps3.Face.ID;
				return hash;
			}	

			public override string ToString()
			{
				return this.point.ToString();
			}
		}

		/// <summary>
		/// Selects the scope of both removal and placement; All covers the whole room.
		/// </summary>
		public enum EdgeDestination
		{
			All,
			Mural,
			Aperture
		};
    }
}
