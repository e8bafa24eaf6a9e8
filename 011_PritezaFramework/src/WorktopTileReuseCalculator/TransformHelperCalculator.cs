/*
 * Builds 2D affine transforms that lay wall, mural and countertop regions flat in a common frame,
 * and uses them to continue one tiled region's pattern across neighbouring regions that share its
 * tile. FollowTilePictureHorizontally and FollowTilePictureVertically walk outward from a starting
 * region in two directions. At each step they call a search that scans the current room's wall
 * faces and mural surfaces for an unused region whose edge meets the current seam. A usedRegions
 * list, shared by all steps of one walk, keeps a region placed in one chain from being picked
 * again. Each neighbour's transform is shifted by the accumulated widths, inverted, and used to
 * set its grid angle and starting point; countertop textures instead get a rotated material and
 * map offset. Surfaces are invalidated one by one and ChangeManager.PerformUpdate runs once at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Get = Priteza.Framework.Get;
using Region = Priteza.Datamodel.Regions.Region;
using Line2D = Priteza.Geom2D.Shapes.Line2D;
using Point = System.Drawing.Point;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
	using Math = System.Math;

	/// <summary>
	/// Has no fields; all members are static, so state between calls travels only through the
	/// usedRegions lists that callers pass in.
	/// </summary>
	public class TransformHelperCalculator
	{
		/// <summary>
		/// Returns a transform that moves the region's area into a frame whose bounding box starts
		/// at the origin, with Y flipped; a null region gets an identity transform. Each
		/// PreConcatenate adds a step applied after those already in the transform, in the same
		/// order as the area itself is transformed.
		/// </summary>
		internal static AffineTransform CreateRegionTransform(Region region, double rotationAngle)
		{
			AffineTransform result;
			if (region == null)
			{
				result = new AffineTransform();
			}
			else
			{
				Rectangle2D bounds = region.Area.GetBounds();
				// An angle under 0.001 radians takes the short path: flip Y, then shift so the
				// bounds' top-left corner lands on the origin. Example: bounds X=10, Y=20, W=100,
				// H=50 send (10,70) to (0,0) and (110,20) to (100,50).
				if (Math.Abs(rotationAngle) < 0.001)
				{
					AffineTransform t = AffineTransform.GetScaleInstance(1.0, -1.0);
					t.PreConcatenate(AffineTransform.GetTranslateInstance(-bounds.X, bounds.Y + bounds.Height));
					// Back and front faces are also mirrored in X and shifted by the width, so in
					// the example (10,70) goes to (100,0) and the right edge goes to x=0.
					if (region.Surface.Face.Type == ConstructionFaceType.BackSide || region.Surface.Face.Type == ConstructionFaceType.FrontSide)
					{
						t.PreConcatenate(AffineTransform.GetScaleInstance(-1.0, 1.0));
						t.PreConcatenate(AffineTransform.GetTranslateInstance(bounds.Width, 0.0));
						region.Area.CreateTransformedArea(t);
					}

					result = t;
				}
				else
				{
					// With a real rotation the bounds are first moved to the origin.
					// finalTransform is the same object as translate, so every later
					// PreConcatenate extends both.
					AffineTransform translate = AffineTransform.GetTranslateInstance(-bounds.X, -bounds.Y);
					AffineTransform finalTransform = translate;
					Area area = region.Area.CreateTransformedArea(translate);
					// Only vertical free murals get the X mirror here. The area is recomputed from
					// the original with the combined transform, so the rotation that follows
					// starts from the mirrored shape.
					if (region.Surface.Construction is VerticalFreeMural)
					{
						if (region.Surface.Face.Type == ConstructionFaceType.BackSide || region.Surface.Face.Type == ConstructionFaceType.FrontSide)
						{
							finalTransform.PreConcatenate(AffineTransform.GetScaleInstance(-1.0, 1.0));
							finalTransform.PreConcatenate(AffineTransform.GetTranslateInstance(bounds.Width, 0.0));
							area = region.Area.CreateTransformedArea(finalTransform);
						}
					}

					AffineTransform rotate = AffineTransform.GetRotateInstance(rotationAngle);
					area = area.CreateTransformedArea(rotate);
					finalTransform.PreConcatenate(rotate);
					AffineTransform flip = AffineTransform.GetScaleInstance(1.0, -1.0);
					Area transformed = area.CreateTransformedArea(flip);
					finalTransform.PreConcatenate(flip);
					// Bounds are measured after rotation and flip, because the rotated shape no
					// longer starts at the origin in general. The last translation moves its new
					// minimum corner back to (0,0).
					bounds = transformed.GetBounds();
					AffineTransform translate2 = AffineTransform.GetTranslateInstance(-bounds.X, -bounds.Y);
					transformed.CreateTransformedArea(translate2);
					finalTransform.PreConcatenate(translate2);
					result = finalTransform;
				}
			}

			return result;
		}

		/// <summary>
		/// Rotates the area by the angle GetAngle reports between the X axis (negated unless
		/// inverseAngle is set) and the line's direction, and leaves the rotated bounding box
		/// starting at the origin. keepTranslation adds a Y flip inside the original height (y
		/// becomes height − y) before the rotation.
		/// </summary>
		internal static AffineTransform CreateLineAlignedTransform(Line2D line, Area area, bool keepTranslation = false, bool inverseAngle = false)
		{
			double rotationAngle = ((double)(inverseAngle ? 1 : (-1)) * Vector2D.OrtX).GetAngle(line.GetVector(false));
			Rectangle2D bounds = area.GetBounds();
			AffineTransform translate = AffineTransform.GetTranslateInstance(-bounds.X, -bounds.Y);
			AffineTransform finalTransform = translate;
			Area area2 = area.CreateTransformedArea(translate);
			if (keepTranslation)
			{
				finalTransform.PreConcatenate(AffineTransform.GetScaleInstance(1.0, -1.0));
				finalTransform.PreConcatenate(AffineTransform.GetTranslateInstance(0.0, bounds.Height));
			}

			// The rotation follows the optional flip. The bounds of the rotated area decide the
			// last translation, so the result's bounding box starts at the origin.
			AffineTransform rotate = AffineTransform.GetRotateInstance(rotationAngle);
			Area transformed = area2.CreateTransformedArea(rotate);
			finalTransform.PreConcatenate(rotate);
			bounds = transformed.GetBounds();
			AffineTransform translate2 = AffineTransform.GetTranslateInstance(-bounds.X, -bounds.Y);
			transformed.CreateTransformedArea(translate2);
			finalTransform.PreConcatenate(translate2);
			area.CreateTransformedArea(finalTransform);
			return finalTransform;
		}

		/// <summary>
		/// Searches the current room's murals mounted below the line for a wall surface facing
		/// along the line's horizontal normal. Inside it, it looks for a tiled region with a level
		/// edge lying on the line, and stops at the first such edge.
		/// </summary>
		internal static void FindAlignedWorktopRegion(StreightLine3D line, bool isRegular)
		{
			// The line is reduced to its XY projection. tile is the projection's unit direction,
			// and tmv is the horizontal normal that a matching wall plane must point along.
			Segment2D reglinetmp = new Segment2D(line.P1.ToPointXY(), line.P2.ToPointXY());
			Vector2D tile = reglinetmp.GetNormalizedVector();
			var normalVectorX = -tile.Normal();
			var tmv = new Vector3D(normalVectorX, 0);
			double lineHeight = line.P1.Z;
			using (List<Mural>.Enumerator enumerator = Get.CurRoom.Murals.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Mural mural = enumerator.Current;
					// Murals mounted at or above the line's height, taken from P1 only, are
					// skipped.
					if (!(mural.GlobalMountingHeight >= lineHeight))
					{
						using (IEnumerator<Surface> surfaceEnumerator = mural.AllSurfaces.GetEnumerator())
						{
							while (surfaceEnumerator.MoveNext())
							{
								Surface surface = surfaceEnumerator.Current;
								PlaneSurface plane = surface as PlaneSurface;
								// A plane matches when the dot product of its global normal with
								// tmv is within 0.001 of 1, that is, when it faces the same way as
								// the line's normal.
								bool plm = plane != null && plane.Type == SurfaceType.Wall && Math.Abs(plane.GlobalPlane.Normal * tmv - 1.0) < 0.001;
								if (plm)
								{
									// A main region that is not master ends the scan of all of
									// this mural's surfaces, not just the current one.
									bool masterRegion = !plane.MainRegion.IsMaster;
									if (masterRegion)
									{
										break;
									}

									foreach (Region region in ((ContainerRegion)plane.MainRegion).RegionsInHiererhy)
									{
										TiledRegion tiledRegion = region as TiledRegion;
										if (tiledRegion != null)
										{
											AreaTools.RemoveSmallSegments(tiledRegion.Area, 2);
											// Outline edges are lifted into 3D on the wall plane.
											// ConvertLinesTo3D keeps their order, so index i below
											// names the same edge in tiledLines and in lines.
											var tiledLines = ShapeTools.CreateLinesFromShape(tiledRegion.Area, new AffineTransform(), 3.0);
											List<StreightLine3D> lines = ConvertLinesTo3D(tiledLines, plane);
											for (int i = 0; i < lines.Count; i++)
											{
												StreightLine3D line3 = lines[i];
												// An edge qualifies only if both endpoints are
												// within 0.1 of the line's height and both project
												// onto the line within a distance of 1.0.
												bool height = Math.Abs(line3.P1.Z - lineHeight) > 0.1;
												if (!height)
												{
													bool height2 = Math.Abs(line3.P2.Z - lineHeight) > 0.1;
													if (!height2)
													{
														Segment2D lineSegment = new Segment2D(line3.P1.ToPointXY(), line3.P2.ToPointXY());
														Point2D l2tebot = reglinetmp.Project(lineSegment.P1);
														bool prjh = l2tebot.Distance(lineSegment.P1) > 1.0;
														if (!prjh)
														{
															Point2D l2toph = reglinetmp.Project(lineSegment.P2);
															bool prjh2 = l2toph.Distance(lineSegment.P2) > 1.0;
															if (!prjh2)
															{
																// The projected endpoints are swapped when needed so
																// that l2tebot comes first along tile.
																if (new Vector2D(l2tebot, l2toph) * tile < 0.0)
																{
																	Point2D tmpPoint = l2tebot;
																	l2tebot = l2toph;
																	l2toph = tmpPoint;
																}

																// These two tests reject edges whose projected span
																// ends before P1 or starts after P2, leaving only
																// spans that overlap the line.
																if (!(tile * new Vector2D(reglinetmp.P1, l2toph) < 0.0))
																{
																	if (!(tile * new Vector2D(reglinetmp.P2, l2tebot) > 0.0))
																	{
																		Vector2D ortX = Vector2D.OrtX;
																		// The grid angle is taken from the matching 2D edge,
																		// measured from the X axis, and is used to lay the
																		// region flat.
																		double baseAngle = ortX.GetAngle(((List<Priteza.Geom2D.Shapes.Line2D>)tiledLines)[i].GetVector(false));
																		AffineTransform finalTransform = TransformHelperCalculator.CreateRegionTransform(tiledRegion, baseAngle);
																		Priteza.Geom2D.Shapes.Area temporaryArea = (Priteza.Geom2D.Shapes.Area)tiledRegion.Area.Copy();
																		temporaryArea.Transform(finalTransform);
																		BaseWorktopRegion newRegion = new BaseWorktopRegion(tiledRegion, temporaryArea, lines, null);
																		newRegion.Transform = finalTransform;
																		newRegion.OriginTransform = new AffineTransform(finalTransform);
																		Line2D lineBase = new Line2D(l2tebot, l2toph);
																		return;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds, on a wall surface other than the given one, the first unused tiled region with a
		/// non-horizontal edge whose P1 lies within 1.0 of the line's P1 in XY. It marks that
		/// region used and returns it with a transform built for rotationAngle, the edge's Z range
		/// and the edge itself. A null line, or no match, yields (null, 0, 0, null).
		/// </summary>
		internal static (BaseWorktopRegion, double, double, StreightLine3D) GetConnectedWorktopRegion(StreightLine3D line, PlaneSurface surface, double rotationAngle, List<TiledRegion> usedRegions)
		{
			BaseWorktopRegion newRegion;
			double minHeight;
			double maxHeight;
			StreightLine3D resultLine;
			if (line == null)
			{
				newRegion = null;
				minHeight = 0.0;
				maxHeight = 0.0;
				resultLine = null;
				return (newRegion, minHeight, maxHeight, resultLine);
			}

			Segment2D reglinetmp = new Segment2D(surface.Project(line.P1), surface.Project(line.P2));
			var tile = new Vector3D(-reglinetmp.GetNormalizedVector().Normal(), 0);
			double lineMinHeight = Math.Min(line.P1.Z, line.P2.Z);
			double lineMaxHeight = Math.Max(line.P1.Z, line.P2.Z);
			Point2D lineStart = line.P1.ToPointXY();
			using (List<Mural>.Enumerator muralEnumerator = Get.CurRoom.Murals.GetEnumerator())
			{
				while (muralEnumerator.MoveNext())
				{
					Mural mural = muralEnumerator.Current;
					// A mural is considered only if its span, from mounting height to mounting
					// height plus height, overlaps the line's Z range. A mural mounted exactly at
					// the top end counts as outside; one whose top touches the bottom end counts
					// as inside.
					if (!(mural.GlobalMountingHeight >= lineMaxHeight))
					{
						if (!(mural.GlobalMountingHeight + mural.Height < lineMinHeight))
						{
							using (IEnumerator<Surface> surfaceEnumerator = mural.AllSurfaces.GetEnumerator())
							{
								while (surfaceEnumerator.MoveNext())
								{
									Surface plane = surfaceEnumerator.Current;
									if (plane != surface)
									{
										PlaneSurface item = plane as PlaneSurface;
										if (item != null && item.Type == SurfaceType.Wall && item.MainRegion.IsMaster)
										{
											foreach (Region region in ((ContainerRegion)item.MainRegion).RegionsInHiererhy)
											{
												TiledRegion tiledRegion = region as TiledRegion;
												if (tiledRegion != null)
												{
													if (!(usedRegions.Contains(tiledRegion)))
													{
														// The outline is simplified with a threshold of 2
														// before its lines are built and lifted onto the
														// candidate surface.
														List<StreightLine3D> lines = ConvertLinesTo3D(ShapeTools.CreateLinesFromShape(AreaTools.RemoveSmallSegments(tiledRegion.Area, 2), new AffineTransform(), 3.0), item);
														for (int i = 0; i < lines.Count; i++)
														{
															StreightLine3D line2 = lines[i];
															if (!(Math.Abs(line2.P1.Z - line2.P2.Z) < 0.1))
															{
																if (lineStart.Distance(line2.P1.ToPointXY()) <= 1.0)
																{
																	// The region is recorded before returning, so later
																	// calls that share the list skip it.
																	usedRegions.Add(tiledRegion);
																	AffineTransform finalTransform = TransformHelperCalculator.CreateRegionTransform(tiledRegion, rotationAngle);
																	Priteza.Geom2D.Shapes.Area temporaryArea = (Priteza.Geom2D.Shapes.Area)tiledRegion.Area.Copy();
																	temporaryArea.Transform(finalTransform);
																	BaseWorktopRegion neRegion = new BaseWorktopRegion(tiledRegion, temporaryArea, lines, null);
																	neRegion.Transform = finalTransform;
																	neRegion.OriginTransform = new AffineTransform(finalTransform);
																	double minH = Math.Min(line2.P1.Z, line2.P2.Z);
																	double maxH = Math.Max(line2.P1.Z, line2.P2.Z);
																	return (neRegion, minH, maxH, line2);
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			newRegion = null;
			minHeight = 0.0;
			maxHeight = 0.0;
			resultLine = null;
			return (newRegion, minHeight, maxHeight, resultLine);
		}

		/// <summary>
		/// Turns the last of the area's separate pieces (or the whole area if it does not split)
		/// into a closed chain of edges. For points p0..p3 the result is p0→p1, p1→p2, p2→p3,
		/// p3→p0. With isBottom it is p1→p0, p0→p3, p3→p2, p2→p1: every edge reversed and the chain
		/// walked backwards starting from p1.
		/// </summary>
		internal static Line2DCollection CreateOrderedLines(Area area, bool isBottom)
		{
			List<Area> separateAreas = AreaTools.SeparateArea(area);
			Point2DCollection points = ShapeTools.CreatePointsFromShape(AreaTools.RemoveSmallSegments((separateAreas == null || separateAreas.Count == 0) ? area : separateAreas[separateAreas.Count - 1], 0.5), true);
			Line2DCollection line2DCollection = new Line2DCollection();
			for (int j = 1; j < points.Count; j++)
			{
				Line2D baseline = (isBottom ? new Line2D(points[j], points[j - 1]) : new Line2D(points[j - 1], points[j]));
				if (isBottom)
				{
					((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).Insert(0, baseline);
				}
				else
				{
					((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).Add(baseline);
				}
			}

			// The closing edge is added last. With isBottom it is first inserted at the front,
			// then the chain's last edge is moved round to the front, which gives the order shown
			// above. At least one point is needed, because points[0] is read unconditionally.
			Line2D lineFirstLast = (isBottom ? new Line2D(points[0], points[points.Count - 1]) : new Line2D(points[points.Count - 1], points[0]));
			if (isBottom)
			{
				line2DCollection.Insert(0, lineFirstLast);
				lineFirstLast = line2DCollection[((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).Count - 1];
				((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).RemoveAt(((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).Count - 1);
				((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).Insert(0, lineFirstLast);
			}
			else
			{
				((List<Priteza.Geom2D.Shapes.Line2D>)line2DCollection).Add(lineFirstLast);
			}

			return line2DCollection;
		}

		/// <summary>
		/// Lifts each 2D edge into 3D through the surface's TransformTo3D, giving one output per
		/// input in the same order. Callers rely on this when they index both lists with the same
		/// i.
		/// </summary>
		internal static List<StreightLine3D> ConvertLinesTo3D(Line2DCollection resultLines, Surface plane)
		{
			List<StreightLine3D> lines = new List<StreightLine3D>();
			foreach (Priteza.Geom2D.Shapes.Line2D line2D in resultLines)
			{
				Point2D start = line2D.GetP1();
				Point2D end = line2D.GetP2();
				Point3D start3D = plane.TransformTo3D(start);
				Point3D end3D = plane.TransformTo3D(end);
				StreightLine3D line = new StreightLine3D(start3D, end3D);
				lines.Add(line);
			}

			return lines;
		}

		/// <summary>
		/// Continues a tiled region's pattern across side-by-side regions that use the same main
		/// tile. It walks one chain from the region's MaxX edge and another from its MinX edge, and
		/// lays the neighbours out in one strip by shifting each transform by the accumulated
		/// widths. It then sets each neighbour's grid angle and starting point. A null region does
		/// nothing.
		/// </summary>
		public static void FollowTilePictureHorizontally(TiledRegion tiledRegion)
		{
			if (tiledRegion != null)
			{
				List<TiledRegion> usedRegions = new List<TiledRegion>();
				List<(TiledRegion, double, double, double, AffineTransform)> connectedLeft = new List<(TiledRegion, double, double, double, AffineTransform)>();
				List<(TiledRegion, double, double, double, AffineTransform)> connectedRigth = new List<(TiledRegion, double, double, double, AffineTransform)>();
				List<double> allH = new List<double>();
				List<double> allMaxH = new List<double>();
				Rectangle2D bounds = tiledRegion.Area.GetBounds();
				double angle = tiledRegion.TileGridAngle;
				var t2 = new Point2D(bounds.MaxX, bounds.MaxY);
				var t3 = new Point2D(bounds.MaxX, bounds.MinY);
				// The MaxX edge, taken from its MinY to its MaxY corner in 3D, is the seam the
				// first search starts from. Its lower and higher Z give the starting region's
				// height range.
				Point3D leftPoint = tiledRegion.Surface.TransformTo3D(t3);
				Point3D rightPoint = tiledRegion.Surface.TransformTo3D(t2);
				double minHeight = Math.Min(leftPoint.Z, rightPoint.Z);
				double maxHeight = Math.Max(leftPoint.Z, rightPoint.Z);
				usedRegions.Add(tiledRegion);
				// The starting region keeps its own unrotated frame from CreateRegionTransform;
				// its starting point is read in that frame further down.
				AffineTransform iniTransform = TransformHelperCalculator.CreateRegionTransform(tiledRegion, 0.0);
				allH.Add(minHeight);
				allMaxH.Add(maxHeight);
				StreightLine3D line = new StreightLine3D(leftPoint, rightPoint);
				TiledRegion cur = tiledRegion;
				Tile tile = tiledRegion.TilingSchema.MainTile;
				// Each step looks for an unused region whose non-horizontal edge starts near the
				// current seam's P1, then hands on that region's MaxX edge, from its MaxY to its
				// MinY corner, as the next seam. A null result ends the chain.
				while (cur != null)
				{
					var conn = TransformHelperCalculator.GetConnectedVerticalRegions(tile, line, cur.Surface, 0.0, usedRegions);
					cur = conn.Item1;
					if (conn.Item1 == null)
					{
						break;
					}

					var bounds2 = cur.Area.GetBounds();
					var ut1 = new Point2D(bounds2.MaxX, bounds2.MaxY);
					var ut2_ = new Point2D(bounds2.MaxX, bounds2.MinY);
					Point3D fp2 = cur.Surface.TransformTo3D(ut1);
					Point3D fp3 = cur.Surface.TransformTo3D(ut2_);
					line = new StreightLine3D(fp2, fp3);
					allH.Add(conn.Item2);
					allMaxH.Add(conn.Item3);
					connectedLeft.Add(conn);
				}

				// The second chain starts from the MinX edge, ordered from the MaxY corner to the
				// MinY corner. After that, each found region hands on its own MinX edge from MinY
				// to MaxY.
				cur = tiledRegion;
				Point2D top3 = new Point2D(bounds.MinX, bounds.MaxY);
				Point2D bottom3 = new Point2D(bounds.MinX, bounds.MinY);
				leftPoint = tiledRegion.Surface.TransformTo3D(bottom3);
				rightPoint = tiledRegion.Surface.TransformTo3D(top3);
				line = new StreightLine3D(rightPoint, leftPoint);
				while (cur != null)
				{
					var conn = TransformHelperCalculator.GetConnectedVerticalRegions(tile, line, cur.Surface, 0.0, usedRegions);
					cur = conn.Item1;
					if (conn.Item1 == null)
					{
						break;
					}

					var bounds3 = cur.Area.GetBounds();
					var top_start = new Point2D(bounds3.MinX, bounds3.MaxY);
					var bottom_start = new Point2D(bounds3.MinX, bounds3.MinY);
					Point3D topPoint = cur.Surface.TransformTo3D(top_start);
					line = new StreightLine3D(cur.Surface.TransformTo3D(bottom_start), topPoint);
					allH.Add(conn.Item2);
					allMaxH.Add(conn.Item3);
					connectedRigth.Add(conn);
				}

				allH.Sort();
				// third is half a tile. positionVector is the starting point's offset from that
				// half-tile point in the starting region's frame, and it is reused unchanged for
				// every neighbour.
				var third = new Point2D(tile.Width / 2f, tile.Height / 2f);
				Point2D poss = iniTransform.Transform(tiledRegion.StartingPoint);
				double x = poss.X - third.X;
				double y = poss.Y - third.Y;
				var positionVector = new Vector2D(x, y);
				double width = bounds.Width;
				// First-chain neighbours are placed at positive x. Each transform is shifted by
				// the width laid out so far, starting with this region's own width, and vertically
				// by this region's top edge height allMaxH[0] minus the neighbour's. Example: with
				// this region 100 wide and neighbours 60 and 40 wide, the neighbours go to x=100
				// and x=160.
				foreach ((TiledRegion, double, double, double, AffineTransform) neighbour in connectedLeft)
				{
					TiledRegion neighbourRegion = neighbour.Item1;
					var transl = AffineTransform.GetTranslateInstance(width, allMaxH[0] - neighbour.Item3);
					neighbour.Item5.PreConcatenate(transl);
					width += neighbour.Item4;
					// The inverse maps strip coordinates into the neighbour's own coordinates, so
					// the shared half-tile point and offset are expressed there. The grid angle is
					// the starting angle minus the angle GetAngle reports for the neighbour
					// transform's image of the X axis.
					var toRegion = neighbour.Item5.Inverse;
					var startingPoint = toRegion.Transform(third) + toRegion.Transform(positionVector);
					var regionOrtX = neighbour.Item5.Transform(Vector2D.OrtX);
					var baseAngle = Vector2D.OrtX.GetAngle(regionOrtX);
					baseAngle = -baseAngle;
					neighbourRegion.TileGridAngle = baseAngle + angle;
					neighbourRegion.StartingPoint = startingPoint;
					ChangeManager.Invalidate(neighbourRegion.Surface, ChangeAspect.Refresh);
				}

				// Second-chain neighbours go to negative x. The width is subtracted before
				// translating, so a 50-wide neighbour sits at x=−50 and the next one further left
				// by its own width.
				width = 0.0;
				foreach ((TiledRegion, double, double, double, AffineTransform) neighbour in connectedRigth)
				{
					width -= neighbour.Item4;
					TiledRegion neighbourRegion = neighbour.Item1;
					var translate = AffineTransform.GetTranslateInstance(width, allMaxH[0] - neighbour.Item3);
					neighbour.Item5.PreConcatenate(translate);
					var toRegion = neighbour.Item5.Inverse;
					var startingPoint = toRegion.Transform(third) + toRegion.Transform(positionVector);
					var regionOrtX = neighbour.Item5.Transform(Vector2D.OrtX);
					var baseAngle = Vector2D.OrtX.GetAngle(regionOrtX);
					baseAngle = -baseAngle;
					neighbourRegion.TileGridAngle = baseAngle + angle;
					neighbourRegion.StartingPoint = startingPoint;
					ChangeManager.Invalidate(neighbourRegion.Surface, ChangeAspect.Refresh);
				}

				// The loops only invalidate surfaces; this single PerformUpdate applies all the
				// changes together.
				ChangeManager.PerformUpdate();
			}
		}

		/// <summary>
		/// Finds the first unused tiled region with the same main tile ID whose non-horizontal edge
		/// starts close to the seam's P1 in XY, and marks it used. It returns that region with the
		/// edge's Z range, its area's bounds width and a transform from CreateRegionTransform with
		/// angl. A null seam, or no match, gives (null, 0, 0, 0, null).
		/// </summary>
		public static (TiledRegion, double, double, double, AffineTransform) GetConnectedVerticalRegions(Priteza.Datamodel.Tiles.Tile tile, StreightLine3D line3D, Surface surface, double angl, List<TiledRegion> usedRegions)
		{
			TiledRegion tiledRegion;
			double minHeight;
			double maxHeight;
			double width;
			AffineTransform transform;
			if (line3D == null)
			{
				tiledRegion = null;
				minHeight = 0.0;
				maxHeight = 0.0;
				width = 0.0;
				transform = null;
				return (tiledRegion, minHeight, maxHeight, width, transform);
			}

			double min = Math.Min(line3D.P1.Z, line3D.P2.Z);
			double max = Math.Max(line3D.P1.Z, line3D.P2.Z);
			List<ConstructionFace> faces = new List<ConstructionFace>();
			// Every room wall face is a candidate, whatever its height. Mural surfaces other than
			// the given one are added only when they are walls with a master main region and their
			// mural overlaps the seam's Z range.
			faces.AddRange(Get.CurRoom.WallFaces);
			foreach (Mural mural in Get.CurRoom.Murals)
			{
				if (!(mural.GlobalMountingHeight >= max))
				{
					if (!(mural.GlobalMountingHeight + mural.Height < min))
					{
						foreach (Surface muralSurface in mural.AllSurfaces)
						{
							if (muralSurface != surface)
							{
								if (muralSurface.Type == SurfaceType.Wall && muralSurface.MainRegion.IsMaster)
								{
									faces.Add(muralSurface.Face);
								}
							}
						}
					}
				}
			}

			Point2D lineStart = line3D.P1.ToPointXY();
			foreach (ConstructionFace face in faces)
			{
				// The face's main region is cast to ContainerRegion; the cast throws for any other
				// kind of region.
				foreach (Region region in ((ContainerRegion)face.Surface.MainRegion).RegionsInHiererhy)
				{
					TiledRegion sameTileRegion = region as TiledRegion;
					// Regions without a tiling schema or main tile compare as null and are
					// skipped, and so are regions already used.
					if (sameTileRegion != null && !usedRegions.Contains(sameTileRegion) && sameTileRegion.TilingSchema?.MainTile?.TileID == tile.TileID)
					{
						List<StreightLine3D> lines = ConvertLinesTo3D(ShapeTools.CreateLinesFromShape(AreaTools.RemoveSmallSegments(sameTileRegion.Area, 2), new AffineTransform(), 3.0), face.Surface);
						for (int i = 0; i < lines.Count; i++)
						{
							StreightLine3D line = lines[i];
							if (!(Math.Abs(line.P1.Z - line.P2.Z) < 0.1))
							{
								// The XY tolerance grows with tile thickness: a thickness of 10
								// allows 10 × 1.42 + 1 = 15.2 between the seam start and the
								// edge's P1.
								if (lineStart.Distance(line.P1.ToPointXY()) <= tile.Thickness * 1.42 + 1.0)
								{
									usedRegions.Add(sameTileRegion);
									AffineTransform finalTransform = TransformHelperCalculator.CreateRegionTransform(sameTileRegion, angl);
									((Priteza.Geom2D.Shapes.Area)sameTileRegion.Area.Copy()).Transform(finalTransform);
									double lineMinHeight = Math.Min(line.P1.Z, line.P2.Z);
									double lineMaxHeight = Math.Max(line.P1.Z, line.P2.Z);
									return (sameTileRegion, lineMinHeight, lineMaxHeight, sameTileRegion.Area.GetBounds().Width, finalTransform);
								}
							}
						}
					}
				}
			}

			tiledRegion = null;
			minHeight = 0.0;
			maxHeight = 0.0;
			width = 0.0;
			transform = null;
			return (tiledRegion, minHeight, maxHeight, width, transform);
		}

		/// <summary>
		/// Continues a tiled region's pattern to regions above and below it across horizontal
		/// seams, including countertop textures that use the same tile. One chain starts from one
		/// horizontal edge with isBottom true, and the other from the opposite edge with isBottom
		/// false. Each found region supplies its opposite edge as the next seam. Neighbours are
		/// stacked above or below the region; each gets a grid angle and starting point, or for
		/// textured countertops a rotated material and map offset.
		/// </summary>
		public static void FollowTilePictureVertically(TiledRegion tiledRegion)
		{
			if (tiledRegion != null)
			{
				List<VisibleRegion> usedRegions = new List<VisibleRegion>();
				List<(VisibleRegion region, Line2D line, double minH, double maxH, StreightLine3D line3D, double width, AffineTransform affineT)> connectedTop = new List<(VisibleRegion, Line2D, double, double, StreightLine3D, double, AffineTransform)>();
				List<(VisibleRegion region, Line2D line, double minH, double maxH, StreightLine3D line3D, double width, AffineTransform affineT)> connectedBottom = new List<(VisibleRegion, Line2D, double, double, StreightLine3D, double, AffineTransform)>();
				Rectangle2D bounds = tiledRegion.Area.GetBounds();
				// Regions on MuralVertical surfaces are treated as back walls. Their angle is π
				// minus the stored grid angle, and their frame comes from
				// CreateLineAlignedTransform along the MaxY edge, flipped when the surface is
				// reversed.
				bool isBackWall = tiledRegion.Surface.Type == SurfaceType.MuralVertical;
				double angle = (isBackWall ? (Math.PI - tiledRegion.TileGridAngle) : tiledRegion.TileGridAngle);
				var top4 = new Point2D(bounds.MaxX, bounds.MaxY);
				var bottom4 = new Point2D(bounds.MaxX, bounds.MinY);
				var top5 = new Point2D(bounds.MinX, bounds.MaxY);
				var bottom5 = new Point2D(bounds.MinX, bounds.MinY);
				Point3D topLeftPoint = tiledRegion.Surface.TransformTo3D(bottom4);
				Point3D topRightPoint = tiledRegion.Surface.TransformTo3D(top4);
				Point3D bottomLeftnPoint = tiledRegion.Surface.TransformTo3D(bottom5);
				Point3D bottomRightPoint = tiledRegion.Surface.TransformTo3D(top5);
				usedRegions.Add(tiledRegion);
				AffineTransform iniTransform = (isBackWall ? TransformHelperCalculator.CreateLineAlignedTransform(new Line2D(top4, top5), tiledRegion.Area, tiledRegion.Surface.Reversed) : TransformHelperCalculator.CreateRegionTransform(tiledRegion, 0.0));
				Tile tile = tiledRegion.TilingSchema.MainTile;
				// isTurned is true when the angle in degrees is within 1 of 90 modulo 180. Abs
				// covers C#'s negative remainder, so −90° also counts. At 0° third2 is
				// (tile.Width/2, tile.Height/2); at 90° the two halves swap.
				bool isTurned = Math.Abs(Math.Abs(angle * 180.0 / Math.PI % 180.0) - 90.0) < 1.0;
				double tileWidth = (isTurned ? ((double)tile.Width) : ((double)tile.Height));
				double tileHeight = (isTurned ? ((double)tile.Height) : ((double)tile.Width));
				var third2 = new Point2D(tileHeight / 2.0, tileWidth / 2.0);
				Point2D poss2 = iniTransform.Transform(tiledRegion.StartingPoint);
				// x2 and y2 are the negated offset of the starting point from the half-tile point
				// in the region's frame; they shift every neighbour below.
				double x2 = -(poss2.X - third2.X);
				double y2 = -(poss2.Y - third2.Y);
				// The first seam is the MaxY edge for back walls and the MinY edge otherwise, both
				// running from MinX to MaxX. vterem keeps this first seam's XY direction as the
				// reference that both chains measure offsets against.
				StreightLine3D line = (isBackWall ? new StreightLine3D(bottomRightPoint, topRightPoint) : new StreightLine3D(bottomLeftnPoint, topLeftPoint));
				VisibleRegion cur = tiledRegion;
				double xBottom = 0.0;
				var vterem = new Vector2D(line.P1.ToPointXY(), line.P2.ToPointXY());
				// Each step passes the offset reached so far (xBottom) and gets the next seam as
				// Item5. When the found region has no opposite edge, the chain stops after
				// recording that region. In this chain the next offset is Item3 + Item4.
				while (cur != null)
				{
					var conn = TransformHelperCalculator.GetConnectedRegionsVertically(tile, xBottom, line, cur.Surface, vterem, usedRegions, true);
					cur = conn.Item1;
					if (conn.Item1 == null)
					{
						break;
					}

					line = conn.Item5;
					connectedTop.Add(conn);
					if (line == null)
					{
						cur = null;
					}

					xBottom = conn.Item3 + conn.Item4;
				}

				cur = tiledRegion;
				// The second chain starts from the opposite edge (MinY for back walls, MaxY
				// reversed otherwise) with isBottom false, and it carries only Item3 forward.
				line = (isBackWall ? new StreightLine3D(bottomLeftnPoint, topLeftPoint) : new StreightLine3D(topRightPoint, bottomRightPoint));
				xBottom = 0.0;
				while (cur != null)
				{
					var conn2 = TransformHelperCalculator.GetConnectedRegionsVertically(tile, xBottom, line, cur.Surface, vterem, usedRegions, false);
					cur = conn2.Item1;
					if (conn2.Item1 == null)
					{
						break;
					}

					line = conn2.Item5;
					connectedBottom.Add(conn2);
					if (line == null)
					{
						cur = null;
					}

					xBottom = conn2.Item3;
				}

				var positionVector = new Vector2D(x2, y2);
				// First-chain neighbours are stacked upward from the region's height plus y2, and
				// shifted along the seam by their offset plus x2. Each width then raises the next.
				// Example: height 60, y2 = −5 and widths 40 and 30 place the neighbours at y=55
				// and y=95.
				double topHeight = bounds.Height + y2;
				foreach (var neighbour in connectedTop)
				{
					VisibleRegion curRegion = neighbour.region;
					var transl = AffineTransform.GetTranslateInstance(neighbour.minH + x2, topHeight);
					neighbour.affineT.PreConcatenate(transl);
					topHeight += neighbour.width;
					var toRegion = neighbour.affineT.Inverse;
					// The starting point is the half-tile point mapped back into the neighbour's
					// own frame, and CalculateTileAngle gives the neighbour's grid angle.
					var startingPoint = toRegion.Transform(third2);
					double baseAngle = TransformHelperCalculator.CalculateTileAngle(neighbour.region, toRegion, angle, false);
					if (curRegion is TiledRegion)
					{
						TiledRegion tiledNeighbour = (TiledRegion)curRegion;
						tiledNeighbour.TileGridAngle = baseAngle;
						tiledNeighbour.StartingPoint = startingPoint;
					}
					else
					{
						// For a textured region the countertop material is rotated by the negated
						// angle, and the map translation is the strip origin mapped into the
						// region. The countertop is invalidated for resize in addition to the
						// surface refresh.
						if (curRegion is TexturedRegion)
						{
							Point2D mapOffset = toRegion.Transform(Point2D.Zero);
							AdvancedCounterTopMural countertop = curRegion.Surface.Construction as AdvancedCounterTopMural;
							TransformHelperCalculator.RotateMaterial(countertop, -baseAngle, tile);
							countertop.MapTranslationX = mapOffset.X;
							countertop.MapTranslationY = mapOffset.Y;
							ChangeManager.Invalidate(countertop, ChangeAspect.Resize);
						}
					}

					ChangeManager.Invalidate(curRegion.Surface, ChangeAspect.Refresh);
				}

				// Second-chain neighbours are stacked downward from y2, with each width subtracted
				// before translating, so a 40-wide neighbour with y2 = −5 sits at y=−45.
				topHeight = y2;
				foreach (var neighbour in connectedBottom)
				{
					topHeight -= neighbour.width;
					VisibleRegion curRegion = neighbour.region;
					var translate = AffineTransform.GetTranslateInstance(neighbour.minH + x2, topHeight);
					neighbour.affineT.PreConcatenate(translate);
					var toRegion = neighbour.affineT.Inverse;
					var startingPoint = toRegion.Transform(third2);
					double baseAngle = TransformHelperCalculator.CalculateTileAngle(neighbour.region, toRegion, angle, false);
					if (curRegion is TiledRegion)
					{
						TiledRegion tiledNeighbour = (TiledRegion)curRegion;
						tiledNeighbour.TileGridAngle = baseAngle;
						tiledNeighbour.StartingPoint = startingPoint;
					}
					else
					{
						if (curRegion is TexturedRegion)
						{
							Point2D mapOffset = toRegion.Transform(Point2D.Zero);
							AdvancedCounterTopMural countertop = curRegion.Surface.Construction as AdvancedCounterTopMural;
							TransformHelperCalculator.RotateMaterial(countertop, -baseAngle, tile);
							countertop.MapTranslationX = mapOffset.X;
							countertop.MapTranslationY = mapOffset.Y;
							ChangeManager.Invalidate(countertop, ChangeAspect.Resize);
						}
					}

					ChangeManager.Invalidate(curRegion.Surface, ChangeAspect.Refresh);
				}

				ChangeManager.PerformUpdate();
			}
		}

		/// <summary>
		/// Looks across a horizontal seam for a tiled region with the same main tile, or a
		/// countertop textured region using that tile, whose level edge is parallel to the seam,
		/// overlaps it and lies close to it. It returns the region, that edge in face coordinates,
		/// the offset along the seam plus dx0, a side offset when isBottom, the opposite edge as
		/// the next seam, the distance across, and the region's transform. Tiled matches return at
		/// once; textured ones are collected and narrowed to one.
		/// </summary>
		public static (VisibleRegion region, Line2D line, double minH, double maxH, StreightLine3D line3D, double width, AffineTransform affineT) GetConnectedRegionsVertically(Priteza.Datamodel.Tiles.Tile tile, double dx0, StreightLine3D line3D, Surface surface, Vector2D direction, List<VisibleRegion> usedRegions, bool isBottom)
		{
			VisibleRegion visibleRegion;
			Line2D regionLine;
			double minHeight;
			double maxHeight;
			StreightLine3D connectedLine3D;
			double width;
			AffineTransform affineTransform;
			if (line3D == null)
			{
				visibleRegion = null;
				regionLine = null;
				minHeight = 0.0;
				maxHeight = 0.0;
				connectedLine3D = null;
				width = 0.0;
				affineTransform = null;
				return (visibleRegion, regionLine, minHeight, maxHeight, connectedLine3D, width, affineTransform);
			}

			// range is the tolerance used by the height and level checks below. A null seam or a
			// non-planar surface returns an all-empty tuple.
			double range = 3.0;
			double min = Math.Min(line3D.P1.Z, line3D.P2.Z);
			double max = Math.Max(line3D.P1.Z, line3D.P2.Z);
			bool isCounterTop = surface.Construction is AdvancedCounterTopMural;
			List<ConstructionFace> faces = new List<ConstructionFace>();
			faces.AddRange(Get.CurRoom.WallFaces);
			PlaneSurface basePlane = surface as PlaneSurface;
			if (basePlane == null)
			{
				visibleRegion = null;
				regionLine = null;
				minHeight = 0.0;
				maxHeight = 0.0;
				connectedLine3D = null;
				width = 0.0;
				affineTransform = null;
				return (visibleRegion, regionLine, minHeight, maxHeight, connectedLine3D, width, affineTransform);
			}

			Vector3D baseNormal = basePlane.GlobalPlane.Normal;
			foreach (Mural mural in Get.CurRoom.Murals)
			{
				// A mural counts when its vertical span, widened by tile thickness plus range on
				// each side, reaches the seam's Z range.
				if (!(mural.GlobalMountingHeight > max + tile.Thickness + range))
				{
					if (!(mural.GlobalMountingHeight + mural.Height + tile.Thickness < min - range))
					{
						foreach (Surface muralSurface in mural.AllSurfaces)
						{
							if (muralSurface != surface)
							{
								bool type = muralSurface.Type == SurfaceType.Wall || muralSurface.Type == SurfaceType.MuralVertical;
								if (type)
								{
									// Countertop surfaces are skipped when the search starts from
									// a countertop; otherwise they are kept only when their normal
									// is +Z within 0.001.
									if (mural is AdvancedCounterTopMural)
									{
										if (isCounterTop)
										{
											continue;
										}

										PlaneSurface checkedPlane = muralSurface as PlaneSurface;
										if (checkedPlane == null)
										{
											continue;
										}

										Vector3D checkedNormal = checkedPlane.GlobalPlane.Normal;
										if (!checkedNormal.Equals(Vector3D.OrtZ, 0.001))
										{
											continue;
										}
									}

									if (muralSurface.MainRegion.IsMaster && muralSurface is PlaneSurface)
									{
										// Surfaces facing exactly opposite the base plane, with a
										// dot product within 0.001 of −1, are left out.
										bool both = Math.Abs(baseNormal * ((PlaneSurface)muralSurface).GlobalPlane.Normal + 1.0) < 0.001;
										if (!both)
										{
											faces.Add(muralSurface.Face);
										}
									}
								}
							}
						}
					}
				}
			}

			Point2D seamStart = line3D.P1.ToPointXY();
			Point2D seamEnd = line3D.P2.ToPointXY();
			Vector2D vector2D = new Vector2D(seamStart, seamEnd);
			vector2D.Normalize();
			List<(VisibleRegion, Line2D, double, double, StreightLine3D, double, AffineTransform)> allConnected = new List<(VisibleRegion, Line2D, double, double, StreightLine3D, double, AffineTransform)>();
			foreach (ConstructionFace face in faces)
			{
				AdvancedCounterTopMural countertop = face.Construction as AdvancedCounterTopMural;
				foreach (Region region in ((ContainerRegion)face.Surface.MainRegion).RegionsInHiererhy)
				{
					Priteza.Geom2D.Shapes.Area regionArea = null;
					TiledRegion simpleTiled = null;
					TexturedRegion advancedTextured = null;
					List<StreightLine3D> lines;
					if (countertop != null)
					{
						advancedTextured = region as TexturedRegion;
						if (advancedTextured == null || advancedTextured.Area == null || usedRegions.Contains(advancedTextured))
						{
							continue;
						}

						// Textured pieces with an area under 10 are ignored, and the countertop
						// must carry a texture tile ID equal to the tile's ID.
						if (advancedTextured.Area.CalculateArea() < 10.0)
						{
							continue;
						}

						uint? textureTileID = countertop.TextureTileID;
						if (textureTileID.HasValue)
						{
							TileDBManager.Instance.GetTileByID(countertop.TextureTileID.Value);
						}

						textureTileID = countertop.TextureTileID;
						if (!textureTileID.HasValue)
						{
							continue;
						}

						textureTileID = countertop.TextureTileID;
						uint? tileID = tile.TileID;
						if (!((textureTileID.GetValueOrDefault() == tileID.GetValueOrDefault()) & textureTileID.HasValue))
						{
							continue;
						}

						regionArea = advancedTextured.Area;
					}
					else
					{
						simpleTiled = region as TiledRegion;
						if (simpleTiled == null || usedRegions.Contains(simpleTiled) || simpleTiled.TilingSchema?.MainTile?.TileID != tile.TileID)
						{
							continue;
						}

						Priteza.Geom2D.Shapes.Area temparea = simpleTiled.Area;
						regionArea = AreaTools.RemoveSmallSegments(temparea, 2.0);
					}

					if (regionArea != null)
					{
						lines = TransformHelperCalculator.ConvertLinesTo3D(ShapeTools.CreateLinesFromShape(regionArea, new AffineTransform(), 3.0), face.Surface);
						for (int i = 0; i < lines.Count; i++)
						{
							StreightLine3D line = lines[i];
							// The edge must be nearly level (end heights within range of each
							// other), at the seam's height within thickness plus range, and
							// parallel or antiparallel to the seam with |cos| within 0.01 of 1.
							if (!(Math.Abs(line.P1.Z - line.P2.Z) > range))
							{
								double seamHeight = line3D.P1.Z;
								double edgeHeight = line.P1.Z;
								if (!(Math.Abs(seamHeight - edgeHeight) > tile.Thickness + range))
								{
									Point2D edgeStart = line.P1.ToPointXY();
									Point2D edgeEnd = line.P2.ToPointXY();
									Vector2D edgeDirection = new Vector2D(edgeStart, edgeEnd);
									edgeDirection.Normalize();
									double sc = vector2D * edgeDirection;
									if (!(Math.Abs(Math.Abs(sc) - 1.0) > 0.01))
									{
										bool antiparallel = sc < 0.0;
										// These two tests discard edges lying wholly past the
										// seam, measured along the seam direction: an antiparallel
										// edge whose end is beyond the seam end, or a parallel
										// edge whose end is before the seam start.
										if (!antiparallel || !(vector2D * new Vector2D(seamEnd, edgeEnd) > 0.0))
										{
											if (antiparallel || !(vector2D * new Vector2D(edgeEnd, seamStart) > 0.0))
											{
												// Finally, the edge start must lie within thickness
												// + 1 of the seam line, for example within 21 for a
												// tile 20 thick.
												Point2D projected = (new Line2D(seamStart, seamEnd)).GetProjection(edgeStart);
												if (!(projected.Distance(edgeStart) > tile.Thickness + 1f))
												{
													if (simpleTiled != null)
													{
														usedRegions.Add(simpleTiled);
													}

													if (advancedTextured != null)
													{
														usedRegions.Add(advancedTextured);
													}

													// vLine is the edge in the face's 2D coordinates.
													// Back-wall faces are aligned to it, with the angle
													// inverted for the second chain; other faces use the
													// unrotated region transform.
													Line2D vLine = new Line2D(face.Surface.Project(line.P1), face.Surface.Project(line.P2));
													AffineTransform finalTransform = new AffineTransform();
													if (face.Surface.Type == SurfaceType.MuralVertical)
													{
														finalTransform = TransformHelperCalculator.CreateLineAlignedTransform(vLine, regionArea, face.Surface.Reversed, !isBottom);
													}
													else if (simpleTiled != null)
													{
														finalTransform = TransformHelperCalculator.CreateRegionTransform(simpleTiled, 0.0);
													}
													else if (advancedTextured != null)
													{
														finalTransform = TransformHelperCalculator.CreateRegionTransform(advancedTextured, 0.0);
													}

													((Priteza.Geom2D.Shapes.Area)regionArea.Copy()).Transform(finalTransform);
													// min_topH is the signed distance from the seam
													// start to the edge's first point along the seam,
													// which is edgeEnd when the edge is antiparallel.
													// Example: for a seam from (0,0) to (100,0), a point
													// at (30,0) gives 30, and a point at (−30,0) gives
													// −30.
													Point2D curPoint = (antiparallel ? edgeEnd : edgeStart);
													double min_topH = Math.Sign(vector2D * new Vector2D(seamStart, curPoint)) * seamStart.Distance(curPoint);
													double jwidth = 0.0;
													Point2D minusPoint = (antiparallel ? edgeStart : edgeEnd);
													double max_hihgH = Math.Sign(vector2D * new Vector2D(seamEnd, minusPoint)) * seamEnd.Distance(minusPoint);
													// When the seam runs against the reference
													// direction, the two offsets are swapped with a sign
													// change, so offsets stay measured along the first
													// seam's direction. dx0 then adds the offset carried
													// over from earlier steps.
													if (vector2D * direction < 0.0)
													{
														double tmpD = min_topH;
														min_topH = -max_hihgH;
														max_hihgH = tmpD;
													}

													max_hihgH += dx0;
													min_topH += dx0;
													StreightLine3D opLine = null;
													// The opposite edge is the first other edge that is
													// level (end heights within 0.1) and whose unit
													// direction is antiparallel to this edge. It becomes
													// the next seam, or null when there is none.
													for (int j = 0; j < lines.Count; j++)
													{
														if (j != i)
														{
															double otherHeight = lines[j].P1.Z;
															if (Math.Abs(otherHeight - lines[j].P2.Z) <= 0.1)
															{
																Point2D otherStart = lines[j].P1.ToPointXY();
																if (Math.Abs(new Line2D(otherStart, lines[j].P2.ToPointXY()).GetVector(true) * edgeDirection + 1.0) < 0.01)
																{
																	opLine = lines[j];
																	break;
																}
															}
														}
													}

													(double point_2, double point_3) tmpSide = TransformHelperCalculator.CalculateRegionWidths(regionArea, opLine, line.P1, vector2D, curPoint, minusPoint, isBottom);
													// The first value is the distance across to the
													// opposite edge. For the second chain the side
													// offset is subtracted from min_topH; for the first
													// chain it is returned separately.
													var point_ = tmpSide.Item1;
													if (!isBottom)
													{
														min_topH -= tmpSide.point_3;
													}
													else
													{
														jwidth = tmpSide.point_3;
													}

													// Tiled matches return immediately. Textured ones
													// are collected, because one countertop can offer
													// several candidates.
													if (simpleTiled != null)
													{
														return (simpleTiled, vLine, min_topH, jwidth, opLine, point_, finalTransform);
													}

													allConnected.Add((advancedTextured, vLine, min_topH, jwidth, opLine, point_, finalTransform));
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			bool noConnected = allConnected.Count == 0;
			if (noConnected)
			{
				visibleRegion = null;
				regionLine = null;
				minHeight = 0.0;
				maxHeight = 0.0;
				connectedLine3D = null;
				width = 0.0;
				affineTransform = null;
				return (visibleRegion, regionLine, minHeight, maxHeight, connectedLine3D, width, affineTransform);
			}

			bool singleConnected = allConnected.Count == 1;
			if (singleConnected)
			{
				return allConnected[0];
			}

			// With several textured candidates, the one with the longest edge (the first on ties)
			// is kept, and the others are removed from usedRegions again so later searches can
			// still find them. If every edge has zero length none is chosen, and the first
			// candidate is returned with all of them left marked used.
			VisibleRegion parallelVisibleRegion = null;
			double maxDiagonaDis = 0.0;
			using (List<(VisibleRegion, Line2D, double, double, StreightLine3D, double, AffineTransform)>.Enumerator connectedEnumerator = allConnected.GetEnumerator())
			{
				while (connectedEnumerator.MoveNext())
				{
					var parallelRegionToKeep = connectedEnumerator.Current;
					double parallelLineLegth = parallelRegionToKeep.Item2.GetP1().Distance(parallelRegionToKeep.Item2.GetP2());
					if (parallelLineLegth > maxDiagonaDis)
					{
						parallelVisibleRegion = parallelRegionToKeep.Item1;
						maxDiagonaDis = parallelLineLegth;
					}
				}
			}

			bool loha = parallelVisibleRegion != null;
			if (loha)
			{
				for (int tmp = allConnected.Count - 1; tmp >= 0; tmp--)
				{
					if (allConnected[tmp].Item1 != parallelVisibleRegion)
					{
						bool value = usedRegions.Contains(allConnected[tmp].Item1);
						if (value)
						{
							usedRegions.Remove(allConnected[tmp].Item1);
						}

						allConnected.RemoveAt(tmp);
					}
				}
			}

			return allConnected[0];
		}

		/// <summary>
		/// Returns the distance across the region from the matched edge to its opposite edge, and
		/// an offset along the seam. Without an opposite edge the first value is the area's bounds
		/// height and the offset is 0.
		/// </summary>
		private static (double, double) CalculateRegionWidths(Priteza.Geom2D.Shapes.Area area, StreightLine3D line3D, Point3D pointToFindHeight, Vector2D dirVector, Point2D curPoint, Point2D minusPoint, bool isBottom)
		{
			double width = ((Priteza.Geom2D.Shapes.RectangularShape)area.GetBounds()).Height;
			double jwidth = 0.0;
			if (line3D != null)
			{
				// If the opposite edge shares an XY endpoint with the point (within 0.01), only
				// the Z difference counts; otherwise the point's distance to that 3D line is used.
				bool height = line3D.P1.ToPointXY().Equals(pointToFindHeight.ToPointXY(), 0.01);
				if (height)
				{
					width = Math.Abs(line3D.P1.Z - pointToFindHeight.Z);
				}
				else
				{
					bool height2 = line3D.P2.ToPointXY().Equals(pointToFindHeight.ToPointXY(), 0.01);
					if (height2)
					{
						width = Math.Abs(line3D.P2.Z - pointToFindHeight.Z);
					}
					else
					{
						width = line3D.Distance(pointToFindHeight);
					}
				}

				// Both edges are oriented along dirVector, and the opposite edge's ends are
				// projected onto the matched edge. Example: with dirVector (1,0), matched edge
				// (0,0)–(100,0) and opposite edge (10,60)–(90,60), the start offset is +10 (used
				// when isBottom) and the end offset is −10.
				var vector2D = new Line2D(curPoint, minusPoint);
				if (dirVector * new Vector2D(curPoint, minusPoint) < 0.0)
				{
					vector2D = new Line2D(minusPoint, curPoint);
				}

				var line3DPoint = new Line2D(line3D.P1.ToPointXY(), line3D.P2.ToPointXY());
				if (line3DPoint.GetVector(false) * vector2D.GetVector(false) < 0.0)
				{
					line3DPoint = new Line2D(line3DPoint.GetP2(), line3DPoint.GetP1());
				}

				Point2D p1 = vector2D.GetProjection(line3DPoint.GetP1());
				Point2D p2 = vector2D.GetProjection(line3DPoint.GetP2());
				double cw = vector2D.GetP1().Distance(p1) * (double)Math.Sign(dirVector * new Vector2D(vector2D.GetP1(), p1));
				double jw = minusPoint.Distance(p2) * (double)Math.Sign(dirVector * new Vector2D(minusPoint, p2));
				jwidth = (isBottom ? cw : jw);
			}

			return (width, jwidth);
		}

		/// <summary>
		/// Gives a neighbour's grid angle from its strip-to-region transform. No region returns
		/// angle unchanged; a non-planar surface gives 0. A plane facing +Z (within 0.001) uses
		/// CalculateHorizontalTileAngle, plus π when forBottom. Any other plane gives angle minus
		/// the angle GetAngle reports from the X axis to its transformed image; for example, angle
		/// 0.2 with 0.5 reported gives −0.3.
		/// </summary>
		internal static double CalculateTileAngle(VisibleRegion region, AffineTransform finalT, double angle, bool forBottom)
		{
			double final = 0.0;
			double result;
			if (region == null)
			{
				result = angle;
			}
			else
			{
				PlaneSurface plane = region.Surface as PlaneSurface;
				if (plane == null)
				{
					result = final;
				}
				else
				{
					if (plane.GlobalPlane.Normal.Equals(Vector3D.OrtZ, 0.001))
					{
						final = TransformHelperCalculator.CalculateHorizontalTileAngle(region, finalT, plane, angle);
						if (forBottom)
						{
							final += Math.PI;
						}
					}
					else
					{
						var angle2 = finalT.Transform(Vector2D.OrtX);
						var ortX = Vector2D.OrtX;
						double baseAngle = ortX.GetAngle(angle2);
						baseAngle = -baseAngle;
						final = baseAngle + angle;
					}

					result = final;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the negated transform angle plus π − toKeepAngle, with the π dropped for
		/// countertop constructions. Example: a transform angle of 0 and toKeepAngle 0.3 give −0.3
		/// on a countertop and π − 0.3 elsewhere. A null region gives 0.
		/// </summary>
		private static double CalculateHorizontalTileAngle(VisibleRegion table, AffineTransform finalTransform, PlaneSurface plane, double toKeepAngle)
		{
			double result;
			if (table == null)
			{
				result = 0.0;
			}
			else
			{
				if (table.ConstructionShape != null && table != ((FilledRegion)plane.MainRegion).FillRegion)
				{
					Rectangle2D bounds = table.GetConstructionShapeBounds();
					Rectangle2D bounds2 = (table.FullArea ?? table.Area).GetBounds();
					if (Math.Abs(bounds2.Width - bounds.Width) > 1.0 || Math.Abs(bounds2.Height - bounds.Height) > 1.0)
					{
						((RoomElement)plane.Construction).GetMatrix2D().Transform(Vector2D.OrtX);
					}
				}

				var vtr = finalTransform.Transform(Vector2D.OrtX);
				var ortX = Vector2D.OrtX;
				double baseAngle = -ortX.GetAngle(vtr);
				double angle = ((!(table.Surface.Construction is AdvancedCounterTopMural)) ? 180.0 : 0.0) * Math.PI / 180.0;
				double innerAngle = angle - toKeepAngle;
				result = baseAngle + innerAngle;
			}

			return result;
		}

		/// <summary>
		/// Gives a countertop a copy of its tile's material, or a default one, with the diffuse map
		/// rotated, and stores the angle and map size. The tile is looked up from the countertop's
		/// texture tile ID and falls back to mainTile; the fallback's ID is stored only when the
		/// countertop had none. With no tile at all, nothing changes.
		/// </summary>
		public static void RotateMaterial(AdvancedCounterTopMural countertop, double angle, Priteza.Datamodel.Tiles.Tile mainTile = null)
		{
			Priteza.Datamodel.Tiles.Tile tile = null;
			if (countertop.TextureTileID != null)
			{
				tile = Get.TileDBManager.GetTileByID(countertop.TextureTileID.Value);
			}

			bool applyInside = false;
			if (tile == null)
			{
				tile = mainTile;
				if (countertop.TextureTileID == null)
				{
					countertop.TextureTileID = ((tile != null) ? new uint?(tile.TileID) : null);
				}

				applyInside = true;
			}
			else
			{
				if (countertop.TextureTileID != null)
				{
					applyInside = true;
				}
			}

			if (tile != null)
			{
				// The angle arrives in radians and is stored in degrees; the image is rotated by
				// its negative.
				angle = angle / Math.PI * 180.0;
				Priteza.Datamodel.Materials.Material material = null;
				if (tile.AdvancedMaterial == null)
				{
					material = Get.MaterialsManager.CreateDefaultMaterialForTile(tile);
				}
				else
				{
					material = tile.AdvancedMaterial.Copy();
				}

				if (material != null)
				{
					countertop.TextureTileAngle = angle;
					TransformHelperCalculator.RotateDiffuseMap(material, -angle);
					double mapWidth = material.TextureSize.Width;
					double mapHeight = material.TextureSize.Height;
					if (applyInside)
					{
						// The map size follows the tile, with width and height swapped on quarter
						// turns: at 90°, 270° or −90° the map height becomes the tile width.
						bool quarterTurn = Math.Abs(Math.Abs(angle % 180.0) - 90.0) < 1.0;
						mapHeight = (quarterTurn ? ((double)tile.Width) : ((double)tile.Height));
						mapWidth = (quarterTurn ? ((double)tile.Height) : ((double)tile.Width));
					}

					countertop.MapHeight = mapHeight;
					countertop.MapWidth = mapWidth;
					countertop.Material = material;
				}
			}
		}

		/// <summary>
		/// Replaces the material's diffuse map with a rotated JPEG copy and sets TextureSize to the
		/// rotated canvas. Any exception is swallowed. Both assignments come after the image work,
		/// so a failure while decoding, rotating or encoding leaves the material as it was.
		/// </summary>
		private static void RotateDiffuseMap(Priteza.Datamodel.Materials.Material material, double baseAngle = 90.0)
		{
			try
			{
				ITextureSource rotatedMap;
				SizeF rotatedSize;
				using (Image image = ImageUtil.GetImageFromEncodedStream(material.DiffuseMap.GetStream()))
				{
					Bitmap rotatedImage = TransformHelperCalculator.RotateImage(image, baseAngle);
					rotatedMap = new MemoryTextureSource(ImageUtil.GetMemoryStreamFromImage(rotatedImage, ImageFormat.Jpeg));
					rotatedSize = new SizeF(rotatedImage.Width, rotatedImage.Height);
				}

				material.DiffuseMap = rotatedMap;
				material.TextureSize = rotatedSize;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Draws the image rotated by angle_ degrees on a white canvas just large enough to hold
		/// it. It uses the three-point DrawImage overload, which places the image's upper-left,
		/// upper-right and lower-left corners.
		/// </summary>
		private static Bitmap RotateImage(Image image, double angle_)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			double imageWidth = image.Width;
			double imageHeight = (double)image.Height;
			double radians = angle_ * Math.PI / 180.0;
			// The angle is brought to a non-negative value, so the quadrant checks below can
			// assume radians ≥ 0.
			while (radians < 0.0)
			{
				radians += 6.2831853071795862;
			}

			double bottomOffset;
			double rightOffset;
			double leftOffset;
			double topOffset;
			// The offsets are the rotated corners' distances along the canvas edges. Whether width
			// or height feeds each offset depends on whether the angle lies in the first/third or
			// the second/fourth quarter turn.
			if ((radians >= 0.0 && radians < 1.5707963267948966) || (radians >= Math.PI && radians < 4.7123889803846897))
			{
				bottomOffset = Math.Abs(Math.Cos(radians)) * imageWidth;
				rightOffset = Math.Abs(Math.Sin(radians)) * imageWidth;
				leftOffset = Math.Abs(Math.Cos(radians)) * imageHeight;
				topOffset = 0.0 + Math.Abs(Math.Sin(radians)) * imageHeight;
			}
			else
			{
				bottomOffset = Math.Abs(Math.Sin(radians)) * imageHeight;
				rightOffset = Math.Abs(Math.Cos(radians)) * imageHeight;
				leftOffset = Math.Abs(Math.Sin(radians)) * imageWidth;
				topOffset = Math.Abs(Math.Cos(radians)) * imageWidth;
			}

			// Example: a 100×50 image at 30° gives offsets 86.6, 50, 43.3 and 25, and so a 112×94
			// canvas after rounding up.
			double canvasWidthExact = bottomOffset + topOffset;
			double canvasHeightExact = leftOffset + rightOffset;
			int canvasWidth = (int)Math.Ceiling(canvasWidthExact);
			int canvasHeight = (int)Math.Ceiling(canvasHeightExact);
			Bitmap result = new Bitmap(canvasWidth, canvasHeight);
			using (Graphics graphics = Graphics.FromImage(result))
			{
				Point[] dp;
				// Each branch lists where the upper-left, upper-right and lower-left corners go;
				// at 30° these are (25,0), (112,50) and (0,43). Values are truncated to int, and
				// the last branch takes every angle from 3π/2 upward.
				if (radians >= 0.0 && radians < 1.5707963267948966)
				{
					dp = new Point[]
					{
						new Point((int)topOffset, 0),
						new Point(canvasWidth, (int)rightOffset),
						new Point(0, (int)leftOffset)
					};
				}
				else
				{
					if (radians >= 1.5707963267948966 && radians < Math.PI)
					{
						dp = new Point[]
						{
							new Point(canvasWidth, (int)rightOffset),
							new Point((int)bottomOffset, canvasHeight),
							new Point((int)topOffset, 0)
						};
					}
					else
					{
						if (radians >= Math.PI && radians < 4.7123889803846897)
						{
							dp = new Point[]
							{
								new Point((int)bottomOffset, canvasHeight),
								new Point(0, (int)leftOffset),
								new Point(canvasWidth, (int)rightOffset)
							};
						}
						else
						{
							dp = new Point[]
							{
								new Point(0, (int)leftOffset),
								new Point((int)topOffset, 0),
								new Point((int)bottomOffset, canvasHeight)
							};
						}
					}
				}

				// The white fill shows in the canvas corners that the rotated image does not
				// cover.
				Brush brush = new SolidBrush(System.Drawing.Color.White);
				Rectangle imageBounds = new Rectangle(0, 0, canvasWidth, canvasHeight);
				graphics.FillRectangle(brush, imageBounds);
				graphics.DrawImage(image, dp);
				brush.Dispose();
				graphics.Dispose();
			}

			return result;
		}
	}
}
