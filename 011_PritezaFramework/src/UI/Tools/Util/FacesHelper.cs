/*
 * Holds static helpers for the 2D editing tools that turn plan geometry into construction faces
 * and back. They pick the construction face nearest a point and build light constructions from
 * borders or shape lists. They carry face identities over to a rebuilt construction and list the
 * apertures that no longer fit a reshaped mural. Shape lists are shifted so their bounds start at
 * the origin and turned to a counterclockwise ring before they become faces. The methods share no
 * state; only FindNearestFace reads the current room through Get.CurRoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;

namespace Priteza.Framework.UI.Tools.Util
{
	public static class FacesHelper
	{
		/// <summary>
		/// Returns the face closest to p within minDistance, or null when there is no current room
		/// or no face is close enough. Faces whose parent is an aperture half, one of the listed
		/// mural kinds or a roof dormer are skipped.
		/// </summary>
		public static ConstructionFace FindNearestFace(Point2D p, double minDistance)
		{
			Room curRoom = Get.CurRoom;
			if (curRoom is null)
			{
				return null;
			}
			double nearestDistance = double.MaxValue;
			ConstructionFace nearestFace = null;
			foreach (ConstructionFace face in curRoom.Faces)
			{
				if (face.Parent is HalfAperture || face.Parent is VerticalMural || face.Parent is GeometryMural || face.Parent is RoofCornerMural || face.Parent is RoofDormer)
				{
					continue;
				}
				double distance;
				// A face that is not a line counts only if it is a wall face shaped as an arc.
				if (!(face.Shape is Line2D))
				{
					if (!(face is WallFace wallFace))
					{
						continue;
					}
					Arc2D arc2D = wallFace.Shape as Arc2D;
					if (arc2D is null)
					{
						continue;
					}
					Vector2D pointVector = new Vector2D(arc2D.Center, p);
					Vector2D startVector = new Vector2D(arc2D.Center, arc2D.GetStartPoint());
					// The angle from the arc start to p is in degrees, with its sign matched to
					// the sweep direction. p is accepted only inside the sweep: for extent 90, an
					// angle of 45 passes, while -10 or 120 is skipped.
					double angle = ((arc2D.Extent > 0.0) ? (0.0 - pointVector.GetAngle(startVector)) : startVector.GetAngle(pointVector)) * 180.0 / Math.PI;
					if (!(angle * arc2D.Extent >= 0.0) || !(Math.Abs(angle) < Math.Abs(arc2D.Extent)))
					{
						continue;
					}
					// The distance to the arc is the gap between the radius and the distance of p
					// from the centre.
					distance = Math.Abs(arc2D.Radius - arc2D.Center.Distance(p));
				}
				else
				{
					distance = new Line2D(face.GlobalStartPoint, face.GlobalEndPoint).PtSegDist(p);
				}
				if (distance > minDistance)
				{
					continue;
				}
				// On a near tie within 0.001, the face is dropped when p lies inside the current
				// nearest face's ground shape. Otherwise it still needs a strictly smaller
				// distance to win.
				if (Math.Abs(distance - nearestDistance) < 0.001)
				{
					if (nearestFace is not null && ((RoomElement)nearestFace.Construction).GetShapeOnGround().Contains(p))
					{
						continue;
					}
				}
				if (distance < nearestDistance)
				{
					nearestDistance = distance;
					nearestFace = face;
				}
			}
			return nearestFace;
		}

		/// <summary>
		/// A straight border made of exactly two lines gives two opposite faces that span the whole
		/// parent region along the border line. Any other border gives one face per segment of its
		/// path.
		/// </summary>
		public static LightConstruction CreateBorderConstruction(FreeBorderRegion border)
		{
			if (border is StraightBorder straightBorder)
			{
				Line2DCollection lines = ShapeTools.CreateLinesFromShape(border.BorderPath);
				if (lines.Count != 2)
				{
					return GetFacesFrom(border.BorderPath);
				}
				Area area = straightBorder.ParentRegion.Area;
				Line2D line2D = lines[0];
				// The line is stretched far enough to cross the region outline, and the two
				// farthest crossings give the full chord.
				line2D.Enlarge(100000.0);
				Point2D firstPoint = default(Point2D);
				Point2D secondPoint = default(Point2D);
				ShapeTools.SearchMostDistantPoints(ShapeTools.GetIntersectionPoints(area, line2D), out firstPoint, out secondPoint);
				LightConstruction lightConstruction = new LightConstruction();
				Vector2D borderNormal = BorderCalculator.CalculateBorderNormal(straightBorder);
				borderNormal.Normalize();
				Vector2D lineNormal = new Line2D(firstPoint, secondPoint).GetNormal(true);
				// The chord normal is flipped for left-created borders. When it points against the
				// border normal, the face order is swapped, so the first face always runs the same
				// way relative to the border normal.
				if (straightBorder.CreatingType == Priteza.Geom2D.Shapes.BorderTools.CreatingTypes.Left)
				{
					lineNormal *= -1.0;
				}
				if (borderNormal * lineNormal < 0.0)
				{
					lightConstruction.Faces.Add(new LightFace(secondPoint, firstPoint));
					lightConstruction.Faces.Add(new LightFace(firstPoint, secondPoint));
				}
				else
				{
					lightConstruction.Faces.Add(new LightFace(firstPoint, secondPoint));
					lightConstruction.Faces.Add(new LightFace(secondPoint, firstPoint));
				}
				return lightConstruction;
			}
			return GetFacesFrom(border.BorderPath);
		}

		/// <summary>
		/// Copies the InternalID and face of each previous face onto the new face at the same
		/// position. Nothing is copied when the counts differ, and copying stops at the first
		/// position where the shape types differ.
		/// </summary>
		public static void ApplyOriginalIndices(LightConstruction newConstruction, List<ConstructionFace> prevFaces)
		{
			if (newConstruction.Faces.Count != prevFaces.Count)
			{
				return;
			}
			// With four faces, the new list is rotated by one when its first face has the other
			// long or short role. For example, new lengths 2,4,2,4 against previous 4,2,4,2 become
			// 4,2,4,2.
			if (prevFaces.Count == 4)
			{
				bool prevFirstLonger = prevFaces[0].Length > prevFaces[1].Length;
				bool newFirstLonger = newConstruction.Faces[0].Length > newConstruction.Faces[1].Length;
				if (prevFirstLonger != newFirstLonger)
				{
					LightFace firstFace = newConstruction.Faces[0];
					newConstruction.Faces.RemoveAt(0);
					newConstruction.Faces.Add(firstFace);
				}
			}
			for (int i = 0; i < newConstruction.Faces.Count; i++)
			{
				if (newConstruction.Faces[i].Shape.GetType() != prevFaces[i].Shape.GetType())
				{
					break;
				}
				newConstruction.Faces[i].SetOriginalIndex(prevFaces[i].InternalID);
				newConstruction.Faces[i].SetOriginalFace(prevFaces[i]);
			}
		}

		/// <summary>
		/// Lists the apertures whose host faces are shorter than the aperture width, are no longer
		/// among the mural's faces by InternalID, or are not each other's opposite.
		/// </summary>
		public static List<Aperture> GetAperturesToRemoveAfterTransformation(FreeOutlinedMural mural)
		{
			List<Aperture> list = new List<Aperture>();
			foreach (Aperture aperture in mural.Apertures)
			{
				ConstructionFace frontFace = aperture.FrontHalf?.Face;
				ConstructionFace backFace = aperture.BackHalf?.Face;
				if ((frontFace is not null && frontFace.Length < aperture.Width) || (backFace is not null && backFace.Length < aperture.Width))
				{
					list.Add(aperture);
					continue;
				}
				// A missing half counts as found, so only an existing face that has vanished marks
				// the aperture.
				bool frontFound = frontFace is null;
				bool backFound = backFace is null;
				foreach (ConstructionFace face in mural.Faces)
				{
					if (frontFace is not null && frontFace.InternalID == face.InternalID)
					{
						frontFound = true;
					}
					if (backFace is not null && backFace.InternalID == face.InternalID)
					{
						backFound = true;
					}
				}
				if (!frontFound || !backFound)
				{
					list.Add(aperture);
					continue;
				}
				if (frontFace is not null)
				{
					int oppositeFace = mural.GetOppositeFace(frontFace.Index);
					if (oppositeFace == -1)
					{
						list.Add(aperture);
					}
					if (backFace is not null && backFace.Index != oppositeFace)
					{
						list.Add(aperture);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Moves the area and every ShapePart in the list, which changes the caller's shapes, so
		/// that the bounds' minimum corner sits at the origin. Location keeps that corner: a
		/// minimum of (50,20) gives a translation of (-50,-20) and a Location of (50,20). Passing
		/// totalBounds lets several constructions share one origin.
		/// </summary>
		public static LightConstruction BuildConstructionFromShapes(List<Shape> shapes, Rectangle2D totalBounds = null)
		{
			Area areaFromFaces = ShapeTools.GetAreaFromFaces(shapes);
			Rectangle2D rectangle2D = totalBounds ?? areaFromFaces.GetBounds();
			Vector2D translation = new Vector2D(0.0 - rectangle2D.MinX, 0.0 - rectangle2D.MinY);
			areaFromFaces.Transform(AffineTransform.GetTranslateInstance(translation));
			foreach (Shape shape in shapes)
			{
				if (shape is ShapePart shapePart)
				{
					shapePart.MoveToVector(translation);
				}
			}
			LightConstruction lightConstruction = new LightConstruction(areaFromFaces);
			foreach (Shape shape in shapes)
			{
				lightConstruction.Faces.Add(new LightFace(shape));
			}
			lightConstruction.Location = rectangle2D.Min;
			return lightConstruction;
		}

		/// <summary>
		/// Returns copies of the face shapes. A clockwise ring has its list order and each shape
		/// reversed so it runs counterclockwise, and an unknown direction leaves the copies as they
		/// are.
		/// </summary>
		public static List<Shape> PrepareFacesShapes(LightFaceCollection faces)
		{
			List<Shape> list = faces.Select((LightFace f) => (Shape)((ICloneableShape)f.Shape).Copy()).ToList();
			Directions ringBypassDirection = GetRingBypassDirection(faces);
			if (ringBypassDirection == Directions.Unknown)
			{
				return list;
			}
			if (ringBypassDirection == Directions.Clockwise)
			{
				list.Reverse();
				foreach (Shape shape in list)
				{
					if (shape is Line2D line2D)
					{
						Point2D start = line2D.GetP1();
						Point2D end = line2D.GetP2();
						line2D.SetLine(end, start);
						continue;
					}
					if (shape is Arc2D arc2D)
					{
						// An arc is reversed by starting at its old end angle and negating the
						// extent: start 0 with extent 90 becomes start 90 with extent -90.
						arc2D.SetAngleStart(arc2D.Start + arc2D.Extent);
						arc2D.SetAngleExtent(0.0 - arc2D.Extent);
					}
				}
			}
			return list;
		}

		private static Directions GetRingBypassDirection(IEnumerable<LightFace> faces)
		{
			GeneralPath generalPath = new GeneralPath();
			foreach (LightFace face in faces)
			{
				generalPath.Append(face.Shape, true);
			}
			generalPath.ClosePath();
			// The closed path is turned into rings with a tolerance of 10, and anything other than
			// exactly one ring gives Unknown.
			RingCollection ringCollection = RingTools.ShapeToRingCollection(generalPath, 10.0);
			if (ringCollection.Count != 1)
			{
				return Directions.Unknown;
			}
			return DirectionCalculator.GetRingBypassDirection(ringCollection[0].Points);
		}

		/// <summary>
		/// Makes one face per line segment of the shape and drops segments shorter than 1e-5.
		/// </summary>
		public static LightConstruction GetFacesFrom(Shape shape)
		{
			LightConstruction lightConstruction = new LightConstruction(shape);
			foreach (Line2D line in ShapeTools.CreateLinesFromShape(shape, null, 1.0))
			{
				if (!(Math.Abs(line.Length - 0.0) < 1E-05))
				{
					lightConstruction.Faces.Add(new LightFace(line.GetP1(), line.GetP2()));
				}
			}
			return lightConstruction;
		}

		/// <summary>
		/// Applies the same origin shift as BuildConstructionFromShapes, but only to ShapePart
		/// shapes and in place, without building a construction.
		/// </summary>
		public static void NormalizeShapes(List<Shape> shapes)
		{
			Rectangle2D rectangle2D = ShapeTools.GetAreaFromFaces(shapes).GetBounds();
			Vector2D translation = new Vector2D(0.0 - rectangle2D.MinX, 0.0 - rectangle2D.MinY);
			foreach (Shape shape in shapes)
			{
				if (shape is ShapePart shapePart)
				{
					shapePart.MoveToVector(translation);
				}
			}
		}

		/// <summary>
		/// Collects the wall's apertures plus those of roof dormers whose mounting height lies
		/// within 1 of zero.
		/// </summary>
		public static ApertureCollection GetAperturesIncludingRoof(Wall wall)
		{
			ApertureCollection apertureCollection = new ApertureCollection();
			foreach (Aperture aperture in wall.Apertures)
			{
				apertureCollection.Add(aperture);
			}
			if (wall.RoofBevel.IsAvailable)
			{
				foreach (RoofDormer dormer in wall.RoofBevel.RoofDormers)
				{
					if (!(Math.Abs(dormer.MountingHeight) > 1.0))
					{
						apertureCollection.AddRange(dormer.Apertures);
					}
				}
			}
			return apertureCollection;
		}

		/// <summary>
		/// Picks a straight wall for angle display. It returns null for no level, no current wall,
		/// more than two selected walls, or any arc wall involved, which is one whose Radius is not
		/// NaN.
		/// </summary>
		public static Wall GetWallToShowAngle(Level level)
		{
			if (level is null)
			{
				return null;
			}
			Wall wall = level.CurrentWall;
			if (wall is null || level.Walls.Selected.Count > 2)
			{
				return null;
			}
			if (!double.IsNaN(wall.Radius))
			{
				return null;
			}
			int count = level.Walls.Selected.Count;
			if (count > 0 && count <= 2)
			{
				Wall firstSelected = level.Walls.Selected.ElementAt(0);
				// With one selected wall, the current wall is the partner unless it is that same
				// wall; with two, the second selected wall is the partner.
				Wall secondWall = ((count == 1) ? ((wall != firstSelected) ? wall : null) : level.Walls.Selected.ElementAt(1));
				if (secondWall is not null)
				{
					if (!double.IsNaN(firstSelected.Radius) || !double.IsNaN(secondWall.Radius))
					{
						return null;
					}
					// The pair must share a knot. The first wall is used if the partner joins it
					// at its start knot, the partner is used at its end knot, and otherwise the
					// result is null.
					if (firstSelected.StartKnot.Walls.Contains(secondWall))
					{
						wall = firstSelected;
					}
					else
					{
						if (!firstSelected.EndKnot.Walls.Contains(secondWall))
						{
							return null;
						}
						wall = secondWall;
					}
				}
			}
			if (level.Knots.Current is not null)
			{
				WallKnot wallKnot = level.Knots.Current;
				// When fewer than two walls are selected and the current knot is the wall's end
				// knot, a knot joining exactly two walls switches to the other wall, and null is
				// returned if that wall is an arc.
				if (count < 2 && wallKnot == wall.EndKnot)
				{
					if (wallKnot.Walls.Count != 2)
					{
						return wall;
					}
					wall = ((wall == wallKnot.Walls[0]) ? wallKnot.Walls[1] : wallKnot.Walls[0]);
					if (!double.IsNaN(wall.Radius))
					{
						return null;
					}
				}
			}
			return wall;
		}

		/// <summary>
		/// The point is shifted down by the wall height into the bevel's frame. The result is the
		/// first dormer owning a bottom-face connection surface whose projected area contains the
		/// point, or null.
		/// </summary>
		public static RoofDormer GetRoofDormerOnRoofBevel(RoofBevel roofBevel, Point2D p)
		{
			Point2D localPoint = p;
			double wallHeight = roofBevel.Wall.Height;
			localPoint.Y -= wallHeight;
			foreach (Surface surface in roofBevel.BottomFace.GetAllConnectionSurfaces())
			{
				foreach (RoofDormer dormer in roofBevel.RoofDormers)
				{
					if (dormer.ContainsSurface(surface) && roofBevel.BottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true).Contains(localPoint))
					{
						return dormer;
					}
				}
			}
			return null;
		}
	}
}
