/*
 * Computes snap targets for placing a tiled region's starting point or aligning it with sanitary
 * objects, and answers cursor queries by returning the best target within a snap distance. Either
 * public constructor records the region data and calls SetFields. SetFields fills the shared lists
 * of lines and points in view coordinates, and their order matters: later steps read lists that
 * earlier steps filled. FindSnapPoint then walks these lists in a fixed priority order. When a
 * pivot line matches, it also tries to align the tile with tile corners on adjoining surfaces.
 * That sets _snapPoint3D and the adjoining-region lines, which callers read afterwards through the
 * getters.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.TileSnapping;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Point3D = Priteza.Geom3D.Point3D;
using Vector3D = Priteza.Geom3D.Vector3D;
using Region = Priteza.Datamodel.Regions.Region;

#endregion

namespace ApertureCommands
{
	public sealed class TiledRegionSnapper : SnappingObject
	{
		#region Ctor

		/// <summary>
		/// Pivot-based constructor: _region stays null here, so the region used by the Sanitary
		/// paths is unavailable and the pivot drives the pivot lines.
		/// </summary>
		public TiledRegionSnapper(Point2D pivot, Rectangle2D bounds, AffineTransform affTransform, TiledRegion mergedRegion, StateKind perfomSnappingModeType, ICollection regionsInView, Point2DCollection sourcePointsList) : this(affTransform)
		{
			_startPoint = Point2D.NaN;
			_tiledRegion = mergedRegion;
			_origPivot = pivot;
			_performSnappingModeType = perfomSnappingModeType;
			_surface = mergedRegion.Surface;
			_regionsInView = regionsInView;
			SetFields(bounds, sourcePointsList);
		}

		/// <summary>
		/// Region-based constructor: _origPivot keeps its default value, and the pivot is taken
		/// from the region's bounds in Sanitary mode instead.
		/// </summary>
		public TiledRegionSnapper(Region region, TiledRegion mergedRegion, Rectangle2D bounds, AffineTransform affTransform, StateKind perfomSnappingModeType, ICollection regionsInView, Point2DCollection sourcePointsList) : this(affTransform)
		{
			_region = region;
			_tiledRegion = mergedRegion;
			_performSnappingModeType = perfomSnappingModeType;
			_regionsInView = regionsInView;
			_surface = _region.Surface;
			SetFields(bounds, sourcePointsList);
		}

		/// <summary>
		/// Shared initialisation; it runs before either public constructor body, so _snapLines
		/// exists before any calculation.
		/// </summary>
		private TiledRegionSnapper(AffineTransform affTransform)
		{
			_snapLines = new List<Tuple<Line2D, Color>>();
			_affTransform = affTransform;
		}

		/// <summary>
		/// Modes other than Tile and Sanitary compute nothing, which leaves the line and point
		/// lists empty and _alignmentPoints, _alignmentPointsTuple and _startingPoints null. Order
		/// rule: intersection points need both _centerLines and _allLines. In Sanitary mode the
		/// tile bounds lines must exist before CalculateVerticalLines, because on walls it calls
		/// GetNextTiledRegionLine, which reads _tileBoundsLines[0]. Starting points come last
		/// because they are appended to _intersectionPoints.
		/// </summary>
		private void SetFields(Rectangle2D bounds, Point2DCollection sourcePointsList)
		{
			if (_performSnappingModeType == StateKind.Tile)
			{
				CalculateVerticalLines(bounds);
				CalculateSanitaryCenterLinesFish(bounds);
				CalculateHorizontalLines();

				CalculateIntersectionPoints(sourcePointsList);

				CalculateAlignmentPoints();
				CalculateTileSnapPoints();

				CalculateStartingPoints();
			}
			else if (_performSnappingModeType == StateKind.Sanitary)
			{
				CalculateHorizontalLines();
				CalculateVerticalLines(bounds);
				CalculateSanitaryCenterLinesFish(bounds);

				CalculateIntersectionPoints(sourcePointsList);
				CalculateAlignmentPoints();
				CalculateTileSnapPoints();

				CalculateStartingPoints();
			}
		}

		#endregion Ctor

		#region Private members

		/// <summary>
		/// Distance in view units below which a perpendicular intersection point is dropped as
		/// being too close to an existing source point.
		/// </summary>
		private const int MIN_DIST_TO_SOURCE_POINTS = 50;

		private readonly ICollection _regionsInView;
		/// <summary>
		/// Guide segments drawn when the cursor snaps to a floor sanitary alignment point; AddLines
		/// rebuilds the list and FindSnapPoint clears it.
		/// </summary>
		private readonly List<Tuple<Line2D, Color>> _snapLines;
		/// <summary>
		/// The two pivot lines from CalculateVerticalLines, in view coordinates: the rotated
		/// Y-direction line first, then the crossing line.
		/// </summary>
		private readonly List<Line2D> _allLines = new List<Line2D>();
		private readonly List<Line2D> _centerLines = new List<Line2D>();
		private readonly Line2DCollection _tileBoundsLines = new Line2DCollection();
		/// <summary>
		/// First-priority snap candidates: the pivot crossing, center-line crossings, perpendicular
		/// tile centers and shower drain starting points.
		/// </summary>
		private readonly List<Point2D> _intersectionPoints = new List<Point2D>();
		private readonly TiledRegion _tiledRegion;
		private readonly Region _region;
		private readonly Surface _surface;
		private readonly AffineTransform _affTransform;
		private readonly Point2D _origPivot;
		private readonly StateKind _performSnappingModeType;
		private Point2D _startPoint;
		private List<Point2D> _alignmentPoints;
		private List<Tuple<Point2D, Point2D, Point2D>> _alignmentPointsTuple;
		private List<Tuple<Point2D, TiledRegion.StartingPointPosition>> _startingPoints;
		/// <summary>
		/// Tile snap points on adjoining surfaces, keyed by 3D points rounded to whole units, each
		/// mapped to its view point on this surface and its source region.
		/// </summary>
		private readonly Dictionary<Point3D, Tuple<Point2D, TiledRegion>> _snapPointsDictionary = new Dictionary<Point3D, Tuple<Point2D, TiledRegion>>();
		/// <summary>
		/// Tile snap positions remembered across FindSnapPoint calls, keyed by their projection
		/// onto a pivot line; ResetSnappedObjects does not clear this.
		/// </summary>
		private readonly Dictionary<Point2D, Line2D> _prevTileSniplines = new Dictionary<Point2D, Line2D>();
		/// <summary>
		/// Adjoining-region guide lines built by CalculateMultipleSnap; Dictionary.Add requires
		/// each line key to be distinct.
		/// </summary>
		private readonly Dictionary<Line2D, Region> _snappedLines = new Dictionary<Line2D, Region>();
		private Point3D _snapPoint3D;

		#endregion Private members

		public Tuple<Line2D, Color> SnappingLine { get; private set; }

		private void CalculateVerticalLines(Rectangle2D bounds)
		{
			// Tile mode pivots on the given point, while Sanitary mode pivots on the center of the
			// region's bounding box; the result is then moved into view coordinates.
			Point2D verticalPivot = _performSnappingModeType == StateKind.Tile ? _origPivot : _region.Area.GetBounds().Center;
			Point2D pivot = _affTransform.Transform(verticalPivot);

			Line2D vertLine;
			// dirX runs along the Y axis through the pivot; in Tile mode it is rotated by grid
			// angle plus tile angle so it follows the tile rows.
			var dirX = _performSnappingModeType == StateKind.Tile ? new Line2D(pivot, Vector2D.OrtY.Rotate(_tiledRegion.TileGridAngle + _tiledRegion.TilingSchema.TileAngle)) : new Line2D(pivot, Vector2D.OrtY);

			if (_performSnappingModeType == StateKind.Sanitary)
			{
				if (_surface.Construction is RoomFloor)
				{
					// On a floor in Sanitary mode the crossing line is simply horizontal through
					// the pivot.
					vertLine = new Line2D(pivot, Vector2D.OrtX);
				}
				else 
				{
					// On walls the crossing line is lifted to the first tile row. GetExtendedPoint
					// gives the Y of the lowest tile boundary edge at the pivot's X, and half the
					// tile size measured along that edge is added in +Y. For example, an edge at Y
					// 0 and a size of 200 put the line at Y 100.
					var tiledRegionLine = GetNextTiledRegionLine(dirX);
					var extendedPoint = GetExtendedPoint(pivot, tiledRegionLine);
					var sizeToLine = TileSnappingHelper.Instance.GetAppropriateTileSizeToLine(_tiledRegion, _surface, tiledRegionLine, false);
					vertLine = new Line2D(extendedPoint + Vector2D.OrtY * sizeToLine / 2, Vector2D.OrtX);
				}
			}
			else
			{
				vertLine = new Line2D(pivot, Vector2D.OrtX.Rotate(_tiledRegion.TileGridAngle + _tiledRegion.TilingSchema.TileAngle));
			}

			// The crossing of the two lines becomes the start point, which FindSnapPoint accepts
			// within 1.1 times the snap distance. It is also the first entry of
			// _intersectionPoints.
			_startPoint = dirX.CalculateCrossPoint(vertLine);
			_intersectionPoints.Add(_startPoint);
			// Copies are extended to the visible bounds; when extension yields NaN, such as when a
			// line misses the rectangle, the unextended line is kept.
			var tempHor = new Line2D(vertLine.GetP1(), vertLine.GetP2());
			tempHor = ShapeTools.ExtendLineToFitRectangle(tempHor, bounds);

			if (!tempHor.IsNaN())
				vertLine = tempHor;

			var tempVert = new Line2D(dirX.GetP1(), dirX.GetP2());
			tempVert = ShapeTools.ExtendLineToFitRectangle(tempVert, bounds);
			if (!tempVert.IsNaN())
				dirX = tempVert;

			_allLines.Add(dirX);
			_allLines.Add(vertLine);
		}

		/// <summary>
		/// Re-extends each pivot line in place for new bounds, again keeping the old line when
		/// extension gives NaN. It returns the live list, so callers see later changes.
		/// </summary>
		public List<Line2D> ExtendBoundaryLines(Rectangle2D bounds)
		{
			for (int i = 0; i < _allLines.Count; i++)
			{
				var line = new Line2D(_allLines[i].GetP1(), _allLines[i].GetP2());
				line = ShapeTools.ExtendLineToFitRectangle(line, bounds);
				if (!line.IsNaN())
					_allLines[i] = line;
			}

			return _allLines;
		}

		private void CalculateSanitaryCenterLinesFish(Rectangle2D bounds)
		{
			// Tile mode takes center lines from the tiled region, while Sanitary mode takes them
			// from the plain region.
			var region = _performSnappingModeType == StateKind.Tile ? (Region)_tiledRegion : _region;
			_centerLines.AddRange(FaceUtil.GetSanitaryCenterLines(region, bounds, _affTransform));
		}

		private void CalculateHorizontalLines()
		{
			// The outline of the laid tiles is split into straight segments in view coordinates;
			// these are the edges that tile sides snap to.
			Shape tileBoundPath = _tiledRegion.CalculateTilesArea();
			_tileBoundsLines.AddRange(ShapeTools.CreateLinesFromShape(tileBoundPath, _affTransform, 1));
		}

		/// <summary>
		/// Unlike ExtendBoundaryLines, each result is stored even when extension gives NaN; the
		/// live list is returned.
		/// </summary>
		public List<Line2D> ExtendCenterLines(Rectangle2D bounds)
		{
			for (int i = 0; i < _centerLines.Count; i++)
			{
				_centerLines[i] = ShapeTools.ExtendLineToFitRectangle(_centerLines[i], bounds);
			}

			return _centerLines;
		}

		private void CalculateIntersectionPoints(Point2DCollection sourcePointsList)
		{
			// The angle test is an exact floating-point remainder check, so only grid angles whose
			// remainder by pi/2 is exactly zero, such as 0, add center-line crossings. Crossings
			// outside the region's area are dropped.
			if (_tiledRegion.TileGridAngle % (Math.PI / 2) == 0)
			{
				var normalIntersectPoints = TileSnappingHelper.Instance.GetIntersectionPoints(_centerLines, _allLines).Where(p => _tiledRegion.Area.Contains(p)).ToList();
				_intersectionPoints.AddRange(normalIntersectPoints);
			}

			// Perpendicular tile centers are added only in Tile mode.
			if (_performSnappingModeType == StateKind.Tile)
			{
				_intersectionPoints.AddRange(SetPerpendicularIntersectionPoints(sourcePointsList));
			}
		}

		public List<Point2D> GetSnapPoints()
		{
			return _intersectionPoints;
		}

		/// <summary>
		/// For each pivot line and each tile bounds edge parallel to it, projects the region's
		/// starting point onto the edge. When the projection lies on the edge, it steps back toward
		/// the start by half a tile plus the outside extra joint, which gives the center of the
		/// tile touching that edge. Example: tile size 300 and extra joint 2 give a step of 152
		/// from the edge.
		/// </summary>
		private List<Point2D> SetPerpendicularIntersectionPoints(Point2DCollection sourcePointsList)
		{
			var pList = new List<Point2D>();
			var start = _tiledRegion.StartingPoint;
			start = _affTransform.Transform(start);

			foreach (var verticalLine in _allLines)
			{
				foreach (var horizontalLine in _tileBoundsLines)
				{
					if (ShapeTools.AreLinesParallel(verticalLine, horizontalLine))
					{
						// possible offset by half tile width
						var tileWidth = TileSnappingHelper.Instance.GetAppropriateTileSizeToLine(_tiledRegion, _surface, horizontalLine, false);

						// try to locate intersection point
						var horPoint = horizontalLine.GetProjection(start);

						// if found
						if (horizontalLine.IsPointBelongToLine(horPoint))
						{
							var directionVector = new Vector2D(horPoint, start);
							directionVector.Normalize();

							var insideCorrectionValue = _surface?.JointSettings == null ? 0 : _surface.JointSettings.OutsideExtraJoint;
							var halfTileAlong = tileWidth / 2 + insideCorrectionValue;
							var newPoint = horPoint + directionVector * halfTileAlong;

							// A candidate within MIN_DIST_TO_SOURCE_POINTS of any source point is
							// skipped; with an empty source list the check is skipped entirely.
							if (sourcePointsList.Any())
							{
								var nearestPointFromSource = LineTools.GetNearestPoint(newPoint, sourcePointsList);
								if (newPoint.Distance(nearestPointFromSource) < MIN_DIST_TO_SOURCE_POINTS)
								{
									continue;
								}
							}

							// Only points inside the region's area are kept, and each point is
							// added once.
							if (_tiledRegion.Area.Contains(newPoint) && !pList.Contains(newPoint))
							{
								pList.Add(newPoint);
							}
						}
					}
				}
			}

			return pList;
		}

		/// <summary>
		/// Returns the list computed in SetFields, which is null for modes that compute nothing.
		/// </summary>
		public List<Tuple<Point2D, TiledRegion.StartingPointPosition>> GetStartingPoints()
		{
			return _startingPoints;
		}

		private void CalculateStartingPoints()
		{
			// Shower drain starting points join the first-priority snap candidates, so they win
			// over alignment points and lines.
			_startingPoints = CalculateFloorStartingPoints();
			foreach (var startingPoint in _startingPoints)
			{
				_intersectionPoints.Add(startingPoint.Item1);
			}
		}

		private List<Tuple<Point2D, TiledRegion.StartingPointPosition>> CalculateFloorStartingPoints()
		{
			// Only floors get starting points, and these are taken from the shower drain groups of
			// the surface's room.
			if (!(_surface.Construction is RoomFloor))
				return new List<Tuple<Point2D, TiledRegion.StartingPointPosition>>();
			
			return GetShowerDrainStartingPoints(_surface.Room, _tiledRegion);
		}

		/// <summary>
		/// Static entry that reads the tile angle, schema and joints from an existing tiled region.
		/// </summary>
		public static List<Tuple<Point2D, TiledRegion.StartingPointPosition>> GetStartingPointsOfRoom(Room room, TiledRegion faceTiledRegion)
		{
			return GetShowerDrainStartingPoints(room, faceTiledRegion);
		}

		/// <summary>
		/// Static entry for callers that have a tile angle and schema but no tiled region yet.
		/// </summary>
		public static List<Tuple<Point2D, TiledRegion.StartingPointPosition>> CalculateStartingPoints(Room room, double tileAngle, TilingSchema tilingSchema, JointSettings jointSettings)
		{
			return GetShowerDrainStartingPoints(room, tileAngle, tilingSchema, jointSettings);
		}

		private static List<Tuple<Point2D, TiledRegion.StartingPointPosition>> GetShowerDrainStartingPoints(Room room, TiledRegion faceTiledRegion)
		{
			if (room == null || faceTiledRegion == null)
			{
				return new List<Tuple<Point2D, TiledRegion.StartingPointPosition>>();
			}

			// The effective tile angle is the grid angle plus the schema's own tile angle, which
			// matches the rotation used for the pivot lines.
			return GetShowerDrainStartingPoints(room, faceTiledRegion.TileGridAngle + faceTiledRegion.TilingSchema.TileAngle, faceTiledRegion.TilingSchema, faceTiledRegion.JointSettings);
		}

		/// <summary>
		/// For each shower drain group on a construction, builds the drain wall's 2D line from the
		/// wall's local origin to local (width, 0), with unit direction and normal. Five candidate
		/// tile positions come from it, but only when the tile axes are parallel or perpendicular
		/// to that wall. Groups without a main surface or construction are skipped, and a null room
		/// gives an empty list.
		/// </summary>
		private static List<Tuple<Point2D, TiledRegion.StartingPointPosition>> GetShowerDrainStartingPoints(Room room, double tileAngle, TilingSchema tilingSchema, JointSettings jointSettings)
		{
			var result = new List<Tuple<Point2D, TiledRegion.StartingPointPosition>>();

			if (room == null)
			{
				return result;
			}

			foreach (var groupObject in room.GroupObjects)
			{
				var showerDrainGroup = groupObject as ShowerDrainGroup;
				if (showerDrainGroup == null)
				{
					continue;
				}

				Surface mainSurface = showerDrainGroup.GetMainSurface();

				if (mainSurface == null || mainSurface.Construction == null)
				{
					continue;
				}

				var wall = mainSurface.Construction;
				AffineTransform transfrom2D = wall.GetMatrix2D();

				Point2D startPoint2DPosition = transfrom2D.Transform(Point2D.Zero);
				Point2D endPoint2DPosition = transfrom2D.Transform(new Point2D(wall.Width, 0));

				var unitX = Vector2D.OrtX;

				Vector2D wallDirection = new Vector2D(startPoint2DPosition, endPoint2DPosition);
				wallDirection.Normalize();
				Vector2D wallNormal = wallDirection.Normal();

				// tile is parallel with wall
				double dotProduct = Math.Abs((unitX.Rotate(tileAngle) * wallDirection));
				bool isParallel = Math.Abs(dotProduct - 1) < 0.001;
				bool isNormal = dotProduct < 0.001;
				if (isParallel || isNormal)
				{
					var tileSize = tilingSchema.TileSize(jointSettings);
					// For perpendicular tiles, width and height swap so that correctTileWidth is
					// always the tile extent along the wall.
					var correctTileWidth = isParallel ? tileSize.Width : tileSize.Height;
					var correctTileHeight = isParallel ? tileSize.Height : tileSize.Width;

					// All points sit half a tile off the wall along its normal, at the tile's
					// center. For a wall from (0,0) to (2000,0) with a 300 by 600 parallel tile:
					// the middle point is at X 1000, the side points at X 1150 and 850, and the
					// end points at X 150 and 1850, each offset 300 along the normal.
					var middlePoint = Point2D.GetMiddlePoint(startPoint2DPosition, endPoint2DPosition) + wallNormal * correctTileHeight / 2;
					var rightPoint = middlePoint + wallDirection * correctTileWidth / 2;
					var leftPoint = middlePoint - wallDirection * correctTileWidth / 2;
					var tRightPoint = startPoint2DPosition + (wallDirection * correctTileWidth / 2) + (wallNormal * correctTileHeight / 2);
					var tLeftPoint = endPoint2DPosition - (wallDirection * correctTileWidth / 2) + (wallNormal * correctTileHeight / 2);

					result.Add(new Tuple<Point2D, TiledRegion.StartingPointPosition>(middlePoint, TiledRegion.StartingPointPosition.Center));
					result.Add(new Tuple<Point2D, TiledRegion.StartingPointPosition>(rightPoint, TiledRegion.StartingPointPosition.RightTile));
					result.Add(new Tuple<Point2D, TiledRegion.StartingPointPosition>(leftPoint, TiledRegion.StartingPointPosition.RightTile));
					result.Add(new Tuple<Point2D, TiledRegion.StartingPointPosition>(tRightPoint, TiledRegion.StartingPointPosition.RightTiles));
					result.Add(new Tuple<Point2D, TiledRegion.StartingPointPosition>(tLeftPoint, TiledRegion.StartingPointPosition.LeftTiles));
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the point with projection's X on the infinite line through the edge's endpoints,
		/// found by linear interpolation. Example: edge (0,100)-(200,300) and X 50 give Y 150.
		/// </summary>
		private Point2D GetExtendedPoint(Point2D projection, Line2D horizontalLine)
		{
			var result = new Point2D();

			result.X = projection.X;
			result.Y = (projection.X - horizontalLine.X1) * (horizontalLine.Y2 - horizontalLine.Y1) / (horizontalLine.X2 - horizontalLine.X1) + horizontalLine.Y1;
			
			return result;
		}
		
		/// <summary>
		/// Finds the lowest vertex, meaning smallest Y, among non-empty tile bounds edges, starting
		/// from the first edge's P1. The argument does not influence the result, and
		/// _tileBoundsLines must already be filled.
		/// </summary>
		private Line2D GetNextTiledRegionLine(Line2D line)
		{
			var getArbitraryPointinRegion = _tileBoundsLines[0].GetP1();

			foreach (var tileBorderLine in _tileBoundsLines.Where(p => p.Length > 0))
			{
				Point2D p1 = tileBorderLine.GetP1();
				Point2D p2 = tileBorderLine.GetP2();
				if (p1.Y < getArbitraryPointinRegion.Y)
				{
					getArbitraryPointinRegion = p1;
				}

				if (p2.Y < getArbitraryPointinRegion.Y)
				{
					getArbitraryPointinRegion = p2;
				}
			}

			// The touching edges are those with the lowest vertex at either end. candidateMin
			// stays the far end of the first such edge, so the result is the last touching edge
			// whose far end is lower than that one, or the first touching edge otherwise.
			var allLinesOnSameY = _tileBoundsLines.Where(p => p.Length > 0).Where(p => p.GetP1() == getArbitraryPointinRegion || p.GetP2() == getArbitraryPointinRegion).ToList();
			var candidateMinLength = allLinesOnSameY[0];
			var candidateMin = allLinesOnSameY[0].GetP1() == getArbitraryPointinRegion ? allLinesOnSameY[0].GetP2() :  allLinesOnSameY[0].GetP1() ;

			foreach (var line1 in allLinesOnSameY)
			{
				var candidatePoint = line1.GetP1() == getArbitraryPointinRegion ? line1.GetP2() : line1.GetP1();
				if (candidatePoint.Y < candidateMin.Y)
				{
					candidateMinLength = line1;
				}
			}

			return candidateMinLength;
		}

		/// <summary>
		/// Returns the alignment points from CalculateAlignmentPoints; FindSnapPoint checks these
		/// second, after the intersection points.
		/// </summary>
		public List<Point2D> GetCornerPoints()
		{
			return _alignmentPoints;
		}

		private void CalculateAlignmentPoints()
		{
			_alignmentPoints = CalculateSanitaryIntersectionPoints();
		}

		private List<Point2D> CalculateSanitaryIntersectionPoints()
		{
			// The tuple list is renewed for each calculation so AddLines only matches crossings
			// from the current alignment points. Walls and murals use the wall rule and floors the
			// floor rule; any other construction gets no alignment points.
			_alignmentPointsTuple = new List<Tuple<Point2D, Point2D, Point2D>>();

			if (_surface.Construction is Wall || _surface.Construction is Mural)
				return CalculateSanitaryIntersectionPointsForWall();

			if (_surface.Construction is RoomFloor)
				return CalculateSanitaryIntersectionPointsForFloor();

			return new List<Point2D>();
		}

		private List<Point2D> CalculateSanitaryIntersectionPointsForFloor()
		{
			List<Point2D> intersectPoints = new List<Point2D>();
			List<ObjectPlacement> sanitaryBasesInfo = new List<ObjectPlacement>();

			// Scans the objects of the current global room, not _surface.Room. Only bidets, WCs,
			// washbasins and urinals count, and only those mounted through a face connector on a
			// non-curved face.
			foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
			{
				ISanitary sanitaryObject = roomObject.SanitaryObject;
				if (sanitaryObject == null)
				{
					continue;
				}

				if (!SanitaryObjectTypeManager.Instance.IsBidet(sanitaryObject) &&
					!SanitaryObjectTypeManager.Instance.IsWC(sanitaryObject) &&
					!SanitaryObjectTypeManager.Instance.IsWashbasin(sanitaryObject) &&
					!SanitaryObjectTypeManager.Instance.IsUrinal(sanitaryObject))
				{
					continue;
				}

				FaceConnector faceConnector = roomObject.Connector as FaceConnector;
				if (faceConnector == null || faceConnector.Face.Surface is CurvedSurface)
				{
					continue;
				}

				Point2D origRoomObjFacePoint;
				var roomPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
				// The object's middle-right face point, joint included, is taken to global 3D. It
				// is pushed onto the face surface and lifted back to 3D, then flattened onto the z
				// = 0 room plane.
				origRoomObjFacePoint = roomObject.GetUserLocationPoint(RoomElement.UserLocationTypes.MiddleRightFaceIncludeJoint);

				var origRoomObjFace3D = new Point3D(origRoomObjFacePoint, 0);
				var globRoomObjFace3DPoint = roomObject.GlobalMatrix.Transform(origRoomObjFace3D);

				var globFaceCenter = faceConnector.Face.Surface.Project(globRoomObjFace3DPoint);
				var globFace3DCenterPoint = faceConnector.Face.Surface.TransformTo3D(globFaceCenter);

				var globFaceOnRoomPlane = roomPlane.Project(globFace3DCenterPoint);

				var faceLine2D = new Line2D(faceConnector.Face.GlobalStartPoint, faceConnector.Face.GlobalEndPoint);
				// The tile bounds edge nearest to the object's face line is taken, and the
				// object's point is projected onto it.
				var fishLine = LineTools.GetNearestLine(faceLine2D, _tileBoundsLines);

				var p = fishLine.GetProjection(globFaceOnRoomPlane);

				var faceNormal = faceConnector.Face.Normal * -1;
				faceNormal.Normalize();

				Vector3D normal = faceConnector.Face.Surface.GetNormalAt(globFaceOnRoomPlane);
				normal.Normalize();
				// The face normal computed just above is replaced by the surface normal at the
				// point, flattened to 2D.
				faceNormal = new Vector2D(normal.X, normal.Y);

				var sizeToLine = TileSnappingHelper.Instance.GetAppropriateTileSizeToLine(_tiledRegion, _surface, faceLine2D, false);
				// Stepping half a tile along the normal gives the center of the tile in front of
				// the object. Left and right points lie half a tile to either side along the face
				// direction.
				var protoTileAheadBasicPoint = p + faceNormal * sizeToLine / 2;

				var directionVector = new Vector2D(faceConnector.Face.GlobalStartPoint, faceConnector.Face.GlobalEndPoint);
				directionVector.Normalize();

				var leftPoint = protoTileAheadBasicPoint + directionVector * sizeToLine / 2;
				var rightPoint = protoTileAheadBasicPoint - directionVector * sizeToLine / 2;

				intersectPoints.Add(leftPoint);
				intersectPoints.Add(rightPoint);

				// Only objects rotated by a multiple of 90 degrees, within 0.01, take part in the
				// cross-object alignment below. All qualifying objects still add their own three
				// points.
				if (Math.Abs(roomObject.GlobalConnector.RotationZ % 90) <= 0.01)
				{
					sanitaryBasesInfo.Add(new ObjectPlacement(roomObject, faceNormal, protoTileAheadBasicPoint, leftPoint, rightPoint));
				}

				intersectPoints.Add(protoTileAheadBasicPoint);
			}

			intersectPoints.AddRange(CalculateSetOfIntersectionPoints(sanitaryBasesInfo));
			return intersectPoints;
		}

		/// <summary>
		/// Every qualifying object is crossed with every other. Resulting points are kept once each
		/// and only when inside the region's area, while _alignmentPointsTuple keeps every crossing
		/// found.
		/// </summary>
		private List<Point2D> CalculateSetOfIntersectionPoints(List<ObjectPlacement> sanitaryBasesInfo)
		{
			List<Point2D> sanitaryIntersecPoints = new List<Point2D>();
			foreach (ObjectPlacement sanitaryBaseSetInfo in sanitaryBasesInfo)
			{
				var intersectionPoints = CalculateIntersectionPoints(sanitaryBasesInfo, sanitaryBaseSetInfo);
				foreach (var intersectionPoint in intersectionPoints)
				{
					if (!sanitaryIntersecPoints.Contains(intersectionPoint) && _tiledRegion.Area.Contains(intersectionPoint))
					{
						sanitaryIntersecPoints.Add(intersectionPoint);
					}
				}
			}

			return sanitaryIntersecPoints;
		}

		private List<Point2D> CalculateIntersectionPoints(List<ObjectPlacement> sanitaryBasesInfo, ObjectPlacement sanitaryBaseSetInfo)
		{
			var intersectionPoints = new List<Point2D>();
			var rightPoint = sanitaryBaseSetInfo.RightPoint;
			var leftPoint = sanitaryBaseSetInfo.LeftPoint;
			var centerPoint = sanitaryBaseSetInfo.CenterPoint;

			// Lines through the right, left and center points run along each object's facing
			// direction and are enlarged by 2000 so that objects far apart can still cross.
			var rightExtendedLine = new Line2D(rightPoint, sanitaryBaseSetInfo.Direction);
			rightExtendedLine.Enlarge(2000);
			var leftExtendedLine = new Line2D(leftPoint, sanitaryBaseSetInfo.Direction);
			leftExtendedLine.Enlarge(2000);
			var centerExtendedLine = new Line2D(centerPoint, sanitaryBaseSetInfo.Direction);
			centerExtendedLine.Enlarge(2000);

			foreach (var comparedSanBaseSetInfo in sanitaryBasesInfo)
			{
				// An object is not crossed with itself.
				if (comparedSanBaseSetInfo.RoomObject == sanitaryBaseSetInfo.RoomObject)
					continue;

				var comparingRightPoint = comparedSanBaseSetInfo.RightPoint;
				var comparingLeftPoint = comparedSanBaseSetInfo.LeftPoint;
				var comparingCenterPoint = comparedSanBaseSetInfo.CenterPoint;

				var comparingExtendedLineRight = new Line2D(comparingRightPoint, comparedSanBaseSetInfo.Direction);
				comparingExtendedLineRight.Enlarge(2000);
				var comparingExtendedLineLeft = new Line2D(comparingLeftPoint, comparedSanBaseSetInfo.Direction);
				comparingExtendedLineLeft.Enlarge(2000);
				var comparingExtendedLineCenter = new Line2D(comparingCenterPoint, comparedSanBaseSetInfo.Direction);
				comparingExtendedLineCenter.Enlarge(2000);

				// crosspoints
				var rightRightIntersection = rightExtendedLine.CalculateCrossPoint(comparingExtendedLineRight);
				var rightLeftIntersection = rightExtendedLine.CalculateCrossPoint(comparingExtendedLineLeft);
				var leftRightIntersection = leftExtendedLine.CalculateCrossPoint(comparingExtendedLineRight);
				var leftLeftIntersection = leftExtendedLine.CalculateCrossPoint(comparingExtendedLineLeft);
				var centerCenterIntersection = centerExtendedLine.CalculateCrossPoint(comparingExtendedLineCenter);

				// NaN crossings are dropped; CalculateCrossPoint gives these, for example, for
				// objects facing the same way. Each kept crossing is stored with its two source
				// points so AddLines can draw both guide segments.
				if (!rightRightIntersection.IsNaN())
				{
					_alignmentPointsTuple.Add(new Tuple<Point2D, Point2D, Point2D>(rightRightIntersection, rightPoint, comparingRightPoint));
					intersectionPoints.Add(rightRightIntersection);
				}
				if (!rightLeftIntersection.IsNaN())
				{
					_alignmentPointsTuple.Add(new Tuple<Point2D, Point2D, Point2D>(rightLeftIntersection, rightPoint, comparingLeftPoint));
					intersectionPoints.Add(rightLeftIntersection);
				}
				if (!leftRightIntersection.IsNaN())
				{
					_alignmentPointsTuple.Add(new Tuple<Point2D, Point2D, Point2D>(leftRightIntersection, leftPoint, comparingRightPoint));
					intersectionPoints.Add(leftRightIntersection);
				}
				if (!leftLeftIntersection.IsNaN())
				{
					_alignmentPointsTuple.Add(new Tuple<Point2D, Point2D, Point2D>(leftLeftIntersection, leftPoint, comparingLeftPoint));
					intersectionPoints.Add(leftLeftIntersection);
				}
				if (!centerCenterIntersection.IsNaN())
				{
					_alignmentPointsTuple.Add(new Tuple<Point2D, Point2D, Point2D>(centerCenterIntersection, centerPoint, comparingCenterPoint));
					intersectionPoints.Add(centerCenterIntersection);
				}
			}

			return intersectionPoints;
		}

		private List<Point2D> CalculateSanitaryIntersectionPointsForWall()
		{
			var alignPoints = new List<Point2D>();
			// The region's starting point is moved into view coordinates and then projected onto
			// each center line.
			var mandatoryPoint = _tiledRegion.StartingPoint;

			mandatoryPoint = _affTransform.Transform(mandatoryPoint);
			foreach (var centerMileLine in _centerLines)
			{
				var projection = centerMileLine.GetProjection(mandatoryPoint);

				var verticalSnapLine = GetNextTiledRegionLine(centerMileLine);
				// Takes the Y of the lowest tile edge at the projection's X and lifts it by half
				// the tile size measured along that edge, placing the point at the center of the
				// first tile row under the center line.
				var p = GetExtendedPoint(projection, verticalSnapLine);

				var sizeToLine = TileSnappingHelper.Instance.GetAppropriateTileSizeToLine(_tiledRegion, _surface, verticalSnapLine, false);
				var point = p + Vector2D.OrtY * sizeToLine / 2;

				alignPoints.Add(point);
				// Side points are offset by half of the other tile dimension. Example: a 200 by
				// 400 tile with sizeToLine 200, equal to Width, gives offsets of plus and minus
				// 200 along X.
				if (_tiledRegion.TileSize.Width == sizeToLine)
				{
					alignPoints.Add(point + Vector2D.OrtX * _tiledRegion.TileSize.Height / 2);
					alignPoints.Add(point - Vector2D.OrtX * _tiledRegion.TileSize.Height / 2);
				}
				else
				{
					alignPoints.Add(point + Vector2D.OrtX * _tiledRegion.TileSize.Width / 2);
					alignPoints.Add(point - Vector2D.OrtX * _tiledRegion.TileSize.Width / 2);
				}
			}
			return alignPoints;
		}

		private void CalculateTileSnapPoints()
		{
			// Adjoining tile corners are only collected when this region's combined grid and tile
			// angle is an exact multiple of pi/2.
			if ((_tiledRegion.TileGridAngle + _tiledRegion.TilingSchema.TileAngle) % (Math.PI / 2) != 0)
				return;

			List<Surface> surfaces = EdgeTools.GetSurfaces(Get.CurRoom, _surface);
			Point3D globalStart = _surface.TransformTo3D(_tiledRegion.StartingPoint);

			foreach (Surface surface in surfaces)
			{
				foreach (Region region in ((ContainerRegion)surface.MainRegion).RegionsInHiererhy)
				{
					var tiledRegion = region as TiledRegion;
					// Skips regions on this same surface, regions without tiles, column and free
					// murals, and regions whose own tiling is rotated off the right angles.
					if (tiledRegion == null || tiledRegion.Surface == _surface || tiledRegion.TileRegions.Count == 0 || tiledRegion.TilingSchema.Tiles.Count == 0)
						continue;

					if (region.Surface.Construction is ColumnMural || region.Surface.Construction is FreeMural)
						continue;

					if ((tiledRegion.TileGridAngle + tiledRegion.TilingSchema.TileAngle) % (Math.PI / 2) != 0)
						continue;

					// a floor takes snap points only from walls standing at right angles
					if (_surface.Construction is RoomFloor && region.Surface.Construction is Wall && Math.Round(((Wall)region.Surface.Construction).GlobalAngle, MidpointRounding.ToEven) % 90 != 0)
						continue;

					// Keeps only tile points that share a rounded X or a rounded Y with this
					// region's starting point projected onto that surface, so only corners in line
					// with the start remain.
					Point2DCollection tilePoints = TileTools.GetTiledRegionSnapObjects(tiledRegion, new AffineTransform(), false, true, false, false).Points;
					Point2D projectedStart = region.Surface.Project(globalStart);
					double startX = Math.Round(projectedStart.X, MidpointRounding.ToEven);
					double startY = Math.Round(projectedStart.Y, MidpointRounding.ToEven);

					for (int i = 0; i < tilePoints.Count; i++)
					{
						double tileX = Math.Round(tilePoints[i].X, MidpointRounding.ToEven);
						double tileY = Math.Round(tilePoints[i].Y, MidpointRounding.ToEven);
						if (Math.Abs(tileX - startX) > 1e-06 && Math.Abs(tileY - startY) > 1e-06)
							continue;

						Point3D point3D = region.Surface.TransformTo3D(tilePoints[i]);
						// A corner is kept only when it lies on this surface's plane: projecting
						// it and lifting it back must move it by no more than 1e-06.
						if (_tiledRegion != null)
						{
							Point2D onSurface = _surface.Project(point3D);
							Point3D onSurface3D = _surface.TransformTo3D(onSurface);
							if (point3D.Distance(onSurface3D) > 1e-06)
								continue;
						}

						// Whole-unit rounding gives stable keys; CalculateMultipleSnap rounds its
						// probe point the same way before looking it up.
						point3D = new Point3D(Math.Round(point3D.X, MidpointRounding.ToEven), Math.Round(point3D.Y, MidpointRounding.ToEven), Math.Round(point3D.Z, MidpointRounding.ToEven));

						Point2D viewPoint;
						if (_affTransform != null)
						{
							viewPoint = _surface.Project(point3D);
							viewPoint = _affTransform.Transform(viewPoint);
						}
						else
						{
							viewPoint = tiledRegion.Surface.Project(point3D);
						}

						// Duplicates are found by comparing coordinates, so a corner shared by
						// several regions keeps the first region seen.
						bool exists = false;
						foreach (Point3D key in _snapPointsDictionary.Keys)
						{
							if (key.X.Equals(point3D.X) && key.Y.Equals(point3D.Y) && key.Z.Equals(point3D.Z))
							{
								exists = true;
								break;
							}
						}

						if (!exists)
						{
							_snapPointsDictionary.Add(point3D, new Tuple<Point2D, TiledRegion>(viewPoint, tiledRegion));
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a new list of the view points on each call.
		/// </summary>
		public List<Point2D> GetTileSnapPoints()
		{
			return _snapPointsDictionary.Select(p => p.Value.Item1).ToList();
		}

		public Dictionary<Point3D, Tuple<Point2D, TiledRegion>> GetPointTileMap()
		{
			return _snapPointsDictionary;
		}

		/// <summary>
		/// Clears only the outputs of the last query; the remembered tile positions in
		/// _prevTileSniplines are kept.
		/// </summary>
		public override void ResetSnappedObjects()
		{
			_snapLines.Clear();
			_snapPoint3D = Point3D.NaN;
			_snappedLines.Clear();
		}

		public List<Tuple<Line2D, Color>> GetSnappingLines()
		{
			return _snapLines;
		}

		public Point3D GetSnapped3DPoint()
		{
			return _snapPoint3D;
		}

		/// <summary>
		/// Delegates to FindSnapPoint and reports no snap entity.
		/// </summary>
		public override Point2D Transform(Point2D p, double snapDistance, out SnapEntity snapEntity)
		{
			snapEntity = null;

			return this.FindSnapPoint(p, snapDistance);
		}

		private void AddLines(Point2D start)
		{
			_snapLines.Clear();

			// Only floor alignment crossings have tuples, so wall alignment points draw no guide
			// lines.
			var p = _alignmentPointsTuple.FirstOrDefault(t => t.Item1 == start);

			if (p != null)
			{
				var l1 = new Line2D(p.Item1, p.Item2);
				var l2 = new Line2D(p.Item1, p.Item3);
				_snapLines.Add(new Tuple<Line2D, Color>(l1, ColorSchema.TileToSaniSnapColor));
				_snapLines.Add(new Tuple<Line2D, Color>(l2, ColorSchema.TileToSaniSnapColor));
			}
		}

		/// <summary>
		/// Tries the candidates in priority order and returns the first hit, or NaN when nothing is
		/// within snapDistance. Each call resets the guide lines and SnappingLine, and it returns
		/// NaN at once for a region without a parent or with an empty area.
		/// </summary>
		public Point2D FindSnapPoint(Point2D p, double snapDistance)
		{
			Point2D retValue;
			Line2D retLine;

			_snappedLines.Clear();
			_snapLines.Clear();
			SnappingLine = new Tuple<Line2D, Color>(Line2D.Empty, Color.Empty);

			if (_tiledRegion?.ParentRegion == null)
			{
				return Point2D.NaN;
			}
			if (_tiledRegion != null && _tiledRegion.Area.IsEmpty())
			{
				return Point2D.NaN;
			}

			double minDistance = double.MaxValue;
			Point2D pointToSnap = Point2D.NaN;

			// nearest to given point
			foreach (Point2D pIntersection in _intersectionPoints)
			{
				var distance = pIntersection.Distance(p);
				if (distance <= snapDistance && distance <= minDistance)
				{
					pointToSnap = pIntersection;
					minDistance = distance;
				}
			}

			if (!pointToSnap.IsNaN()) return pointToSnap;

			double minSanitaryDistance = double.MaxValue;
			Point2D pointSanitary = Point2D.NaN;

			// nearest to given point
			foreach (Point2D pSanitary in _alignmentPoints)
			{
				var distance = pSanitary.Distance(p);
				if (distance <= snapDistance && distance < minSanitaryDistance)
				{
					pointSanitary = pSanitary;
					minSanitaryDistance = distance;
				}
			}

			if (!pointSanitary.IsNaN())
			{
				AddLines(pointSanitary);
				return pointSanitary;
			}

			// The start point gets a 10 percent larger radius, for example 11 when snapDistance is
			// 10.
			if (!_startPoint.IsNaN() && _startPoint.Distance(p) <= snapDistance * 1.1)
			{
				return _startPoint;
			}

			Point2D alignPoint;

			// boundary lines snapping
			var vlsSnapping = GetPreviousLinesSnapping(p, snapDistance, out retValue, out retLine);
			if (vlsSnapping)
			{
				SnappingLine = new Tuple<Line2D, Color>(retLine, ColorSchema.SnappingColor);
				if (GetLineSnapping(p, snapDistance, retLine, retValue, out alignPoint))
				{
					retValue = alignPoint;
					return retValue;
				}
				return retValue;
			}

			// Reuses tile positions remembered from earlier tile snaps.
			foreach (var previousSnappedLine in _prevTileSniplines)
			{
				var projectedPoint = previousSnappedLine.Key;
				if (projectedPoint.Distance(p) <= snapDistance)
				{
					return projectedPoint;
				}
			}

			// center lines snapping
			var hlsSnapping = GetHorizontalLineSanitarySnapping(p, snapDistance, out retValue, out retLine);
			if (hlsSnapping)
			{
				SnappingLine = new Tuple<Line2D, Color>(retLine, ColorSchema.TileToSaniSnapColor);
				return retValue;
			}

			// tile snapping
			var tileSnapping = TileSnappingHelper.Instance.SnapTileSideToLine(p, _tiledRegion, _surface, _affTransform, _centerLines, out retValue, out retLine);
			if (tileSnapping)
			{
				foreach (var line in _allLines)
				{
					// build an intersection
					if (!ShapeTools.AreLinesParallel(line, retLine))
					{
						var alignedPoint = line.GetProjection(retValue);

						if (!_prevTileSniplines.ContainsKey(alignedPoint))
						{
							_prevTileSniplines.Add(alignedPoint, retLine);
						}
					}
				}

				SnappingLine = new Tuple<Line2D, Color>(retLine, ColorSchema.TileToSaniSnapColor);
				return retValue;
			}

			// tile snapping
			Point2D value2 = default(Point2D);
			Line2D snapLine2 = default(Line2D);
			// As a last resort the tile side snaps to the tile bounds edges.
			var value = TileSnappingHelper.Instance.SnapTileSideToLine(p, _tiledRegion, _surface, _affTransform, _tileBoundsLines, out value2, out snapLine2);
			if (value)
			{
				return value2;
			}

			return Point2D.NaN;
		}

		/// <summary>
		/// Returns the projection onto the first pivot line, in list order, whose projection lies
		/// within snapDistance.
		/// </summary>
		private bool GetPreviousLinesSnapping(Point2D p, double snapDistance, out Point2D retValue, out Line2D retLine)
		{
			retValue = Point2D.NaN;
			retLine = Line2D.Empty;

			foreach (var prevSnappedLine in _allLines)
			{
				var projectedPoint = prevSnappedLine.GetProjection(p);
				if (!projectedPoint.IsNaN() && projectedPoint.Distance(p) <= snapDistance)
				{
					retLine = prevSnappedLine;
					retValue = projectedPoint;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Applies only to grid angles whose remainder by pi/2 is exactly zero. A phantom tile
		/// centered on the cursor in surface coordinates is compared with the stored corners of
		/// adjoining regions. When one of its two lower corners comes within snapDistance of such a
		/// corner, the result is shifted by half a tile so the tile edge meets that corner.
		/// </summary>
		private bool GetLineSnapping(Point2D p, double snapDistance, Line2D lineToSnap, Point2D projectedPoint, out Point2D retValue)
		{
			retValue = Point2D.NaN;
			_snapPoint3D = Point3D.NaN;
			if (_tiledRegion.TileGridAngle % (Math.PI / 2) == 0)
			{
				var ab = new Vector2D(lineToSnap.GetP1(), lineToSnap.GetP2());
				ab.Normalize();

				var p3d1 = _surface.TransformTo3D(lineToSnap.GetP1());
				var p3d2 = _surface.TransformTo3D(lineToSnap.GetP2());
				var lineTo3D = new Vector3D(p3d1, p3d2);
				lineTo3D.Normalize();

				var point = _affTransform.Inverse.Transform(p);
				var tilePhantomSize = _tiledRegion.SizeOfRotatedTileWithJoints;

				// Both phantom corners lie at Y minus half the height, at X minus and plus half
				// the width of the rotated tile with joints.
				var tileBasicX = point.X - tilePhantomSize.Width / 2;
				var tileBasicY = point.Y - tilePhantomSize.Height / 2;
				var tileBasicPoint = new Point2D(tileBasicX, tileBasicY);

				var tileTopRightX = point.X + tilePhantomSize.Width / 2;
				var tileTopRightY = point.Y - tilePhantomSize.Height / 2;
				var tileTopRight = new Point2D(tileTopRightX, tileTopRightY);

				foreach (var prevSnappedPoint in _snapPointsDictionary)
				{
					var previousSurface = prevSnappedPoint.Value.Item2?.Surface;
					if (previousSurface == null || previousSurface.Face == null)
						continue;

					var prevSurfaceDirection = previousSurface.Face.GlobalDirection;
					// The direction from the first to the last stored key of the same adjoining
					// region must be parallel to the snapped line in 3D, meaning its rounded dot
					// product is plus or minus 1.
					var temp = _snapPointsDictionary.Where(p2 => p2.Value.Item2 == prevSnappedPoint.Value.Item2).Select(v => v.Key).ToList();
					var vectorAlongWallFromAnotherSurface = new Vector3D(temp.First(), temp.Last());
					vectorAlongWallFromAnotherSurface.Normalize();

					if (Math.Abs(Math.Abs(Math.Round(vectorAlongWallFromAnotherSurface * lineTo3D, MidpointRounding.ToEven)) - 1) != 0)
						continue;

					// to prevent snap from wall to wall along normal vector and vice versa
					if (_surface.Construction is Wall)
					{
						if (previousSurface.Construction is Wall && Math.Abs(lineTo3D.Z - 0) < 1e-06)
							continue;
						if (previousSurface.Construction is RoomFloor && Math.Abs(lineTo3D.Z - 0) > 1e-06)
							continue;
					}
					else if (_surface.Construction is RoomFloor && Math.Abs(new Vector2D(lineTo3D.X, lineTo3D.Y) * prevSurfaceDirection) < 1e-06)
					{
						continue;
					}

					// Both phantom corners and the stored corner are projected onto the adjoining
					// surface and moved into view coordinates, so the distances are measured in
					// view units.
					var tempBasicPoint = _surface.TransformTo3D(tileBasicPoint);
					var tileBasicPointPrevEntitiy = previousSurface.Project(tempBasicPoint);
					var tempRightPoint = _surface.TransformTo3D(tileTopRight);
					var tileTopRightPointPrevEntitiy = previousSurface.Project(tempRightPoint);
					var prevSnappedPointPixel = previousSurface.Project(prevSnappedPoint.Key);

					prevSnappedPointPixel = _affTransform.Transform(prevSnappedPointPixel);
					tileBasicPointPrevEntitiy = _affTransform.Transform(tileBasicPointPrevEntitiy);
					tileTopRightPointPrevEntitiy = _affTransform.Transform(tileTopRightPointPrevEntitiy);

					var distance  = tileBasicPointPrevEntitiy.Distance(prevSnappedPointPixel);
					var distance1 = tileTopRightPointPrevEntitiy.Distance(prevSnappedPointPixel);

					// previous snapped point is near to actual tile origin basic point
					if (distance < snapDistance || distance1 < snapDistance)
					{
						Point2D point2D3 = _surface.Project(prevSnappedPoint.Key);
						point2D3 = _affTransform.Transform(point2D3);

						Point2D point2D4 = Point2D.NaN;
						Region wallRegion;

						if (distance < snapDistance || distance1 < snapDistance)
						{
							var right = distance1 < snapDistance && !distance.Equals(distance1);

							// seems to go to another wall, but not on corner
							if (_surface.Construction is Wall && previousSurface.Construction is Wall)
							{
								// Wall to wall: X comes from the projected point and Y from the
								// corner, each moved by the half tile along the line's direction.
								point2D4 = new Point2D(projectedPoint.X + Math.Abs(tilePhantomSize.Width / 2 * ab.X), point2D3.Y + Math.Abs(tilePhantomSize.Height / 2 * ab.Y));
							}
							else if (CheckRegionSurfaceCorrectness(previousSurface.Construction, _surface.Construction))
							{
								// For a horizontal line the X offset is half the tile width, and
								// its sign is chosen in steps. The rounded X of the 3D line gives
								// the first sign, a wall direction with mixed-sign components
								// flips it, a right-corner match forces it negative, and a
								// negative offset is made positive when the corner's X is smaller
								// than the offset.
								if (ab.Y.Equals(0))
								{
									var wall = _surface.Construction as Wall;
									Vector2D wallDirection = Vector2D.NaN;
									if (wall != null)
									{
										wallDirection = wall.Direction;
										wallDirection.Normalize();
									}

									var x1 = Math.Round(lineTo3D.X, MidpointRounding.ToEven);
									var offsetPointAlongX = Math.Abs(tilePhantomSize.Width / 2 * ab.X);
									offsetPointAlongX *= x1.Equals(0) ? -1 : x1.Equals(1) ? 1 : -1;
									if (!wallDirection.IsNaN())
									{
										if (wallDirection.X < 0 && wallDirection.Y >= 0 || wallDirection.X >= 0 && wallDirection.Y < 0)
										{
											offsetPointAlongX *= -1;
										}
									}

									if (right && offsetPointAlongX > 0)
									{
										offsetPointAlongX *= -1;
									}

									if (point2D3.X < Math.Abs(offsetPointAlongX) && offsetPointAlongX < 0)
									{
										offsetPointAlongX *= -1;
									}

									point2D4 = new Point2D(point2D3.X + offsetPointAlongX, projectedPoint.Y + Math.Abs(tilePhantomSize.Height / 2 * ab.Y));

									point = _affTransform.Transform(point);
									// If the result lands more than snapDistance from the cursor
									// in X, it is mirrored to the other side. Example: an offset
									// of 150 moves X back by 300.
									if (Math.Abs(point2D4.X - point.X) > snapDistance)
									{
										point2D4.X -= (offsetPointAlongX * 2);
									}
								}
								else
								{
									point2D4 = new Point2D(projectedPoint.X + Math.Abs(tilePhantomSize.Width / 2 * ab.X), point2D3.Y + Math.Abs(tilePhantomSize.Height / 2 * ab.Y));
								}
							}
						}

						if (!point2D4.IsNaN())
						{
							// The matched 3D corner is published through GetSnapped3DPoint, and
							// the adjoining guide lines are rebuilt for it.
							retValue = point2D4;
							_snapPoint3D = prevSnappedPoint.Key;
							wallRegion = _performSnappingModeType == StateKind.Tile ? _tiledRegion : _region;
							if (wallRegion.Surface == null)
							{
								return false;
							}

							CalculateMultipleSnap(prevSnappedPoint.Key, wallRegion, prevSnappedPoint.Value.Item2, lineToSnap);
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns true for these pairs of first and second construction: floor or mural with wall
		/// or mural; anything with floor or ceiling; wall with mural; and wall, floor or
		/// HalfAperture with HalfAperture.
		/// </summary>
		private bool CheckRegionSurfaceCorrectness(Construction construction1, Construction construction2)
		{
			if ((!(construction1 is RoomFloor) && !(construction1 is Mural)) || (!(construction2 is Wall) && !(construction2 is Mural)))
			{
				if ((!(construction2 is RoomFloor) && !(construction2 is RoomCeil)) && (!(construction2 is Mural) || !(construction1 is Wall)))
				{
					if ((!(construction2 is HalfAperture) || !(construction1 is Wall)))
					{
						if ((!(construction2 is HalfAperture) || !(construction1 is RoomFloor)))
						{
							return construction2 is HalfAperture && construction1 is HalfAperture;
						}
					}
				}
			}

			return true;
		}

		public List<Line2D> GetAdjoiningLines()
		{
			// Builds a new list of the adjoining guide lines on each call.
			return _snappedLines.Select(c => c.Key).ToList();
		}

		public Dictionary<Line2D, Region> GetAdjoiningRegions()
		{
			return _snappedLines;
		}

		/// <summary>
		/// Adds a guide line at the matched corner for this region, and also for the adjoining
		/// region unless either lies on a floor. It then probes one tile size further along the
		/// line from the corner toward the start, and adds lines there as well when that rounded
		/// point is a stored corner.
		/// </summary>
		private void CalculateMultipleSnap(Point3D prevSnappedPoint, Region thisRegion, TiledRegion previousRegion, Line2D lineToSnap)
		{
			_snappedLines.Clear();
			bool addLinesForPreviousSnappedTiledRegion = true;

			if (thisRegion.Surface.Construction is RoomFloor || previousRegion.Surface.Construction is RoomFloor)
			{
				addLinesForPreviousSnappedTiledRegion = false;
			}

			this.AddMultipleSnapLine(prevSnappedPoint, thisRegion, lineToSnap, thisRegion);
			if (addLinesForPreviousSnappedTiledRegion)
			{
				this.AddMultipleSnapLine(prevSnappedPoint, previousRegion, lineToSnap, thisRegion);
			}

			Point3D globalStart = _surface.TransformTo3D(_tiledRegion.StartingPoint);
			Point2D correspondingPoint = previousRegion.Surface.Project(globalStart);
			Point3D correspondingPoint3D = previousRegion.Surface.TransformTo3D(correspondingPoint);
			Vector3D vectorAlongWall = new Vector3D(prevSnappedPoint, correspondingPoint3D);
			vectorAlongWall.Normalize();

			var sizeToLine = TileSnappingHelper.Instance.GetTileRegionAppropriateSize(_tiledRegion, _surface, previousRegion, prevSnappedPoint);
			if (sizeToLine > 0)
			{
				Point3D p = prevSnappedPoint + vectorAlongWall * sizeToLine;
				p = new Point3D(Math.Round(p.X), Math.Round(p.Y), Math.Round(p.Z));
				if (_snapPointsDictionary.ContainsKey(p))
				{
					this.AddMultipleSnapLine(p, thisRegion, lineToSnap, thisRegion);
					if (addLinesForPreviousSnappedTiledRegion)
					{
						this.AddMultipleSnapLine(p, previousRegion, lineToSnap, thisRegion);
					}
				}
			}
		}

		/// <summary>
		/// Uses the view matrix of the view holding the region, or an identity transform when no
		/// view holds it.
		/// </summary>
		private void AddMultipleSnapLine(Point3D p3d, Region region, Line2D lineToSnap, Region thisRegion)
		{
			var affineTransform = new AffineTransform();
			var regionInView = GetRegionInView(region);
			if (regionInView != null)
			{
				affineTransform = regionInView.Matrix;
			}

			Line2D snapLine = TileSnappingHelper.Instance.GetAdjoiningRegionSnappingLine(p3d, region.Surface, region.Area, lineToSnap, thisRegion, affineTransform);
			_snappedLines.Add(snapLine, region);
		}

		/// <summary>
		/// Returns the projection onto the first center line, in list order, that lies within
		/// snapDistance.
		/// </summary>
		private bool GetHorizontalLineSanitarySnapping(Point2D p, double snapDistance, out Point2D retValue, out Line2D retLine)
		{
			retValue = Point2D.NaN;
			retLine = Line2D.Empty;
			foreach (var prevSnappedLine in _centerLines)
			{
				var projectedPoint = prevSnappedLine.GetProjection(p);
				if (!projectedPoint.IsNaN() && projectedPoint.Distance(p) <= snapDistance)
				{
					retValue = projectedPoint;
					retLine = prevSnappedLine;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Every item of _regionsInView must be a RegionInView whose region is a ContainerRegion,
		/// because both casts throw otherwise.
		/// </summary>
		private RegionInView GetRegionInView(Region searchedRegion)
		{
			foreach (RegionInView regionInView in _regionsInView)
			{
				foreach (Region region3 in ((ContainerRegion)regionInView.Region).RegionsInHiererhy)
				{
					if (region3 == searchedRegion)
					{
						return regionInView;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Line snapping is not provided: it returns NaN, no snap entity, no supported snap modes
		/// and no intersection points.
		/// </summary>
		public override Vector3D SnapLines(Line2DCollection lines, double snapDistance, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
		{
			snapEntity = null;

			return Vector3D.NaN;
		}

		public override ToolSnapModes SupportedSnapModes
		{
			get { return ToolSnapModes.none; }
		}

		public override Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance)
		{
			return null;
		}
	}
}
