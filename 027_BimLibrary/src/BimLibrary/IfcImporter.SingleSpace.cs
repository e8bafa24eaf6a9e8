/*
 * Gathers the model objects that belong to one space for import: the walls around it, doors and
 * windows on its outline, optionally furniture and fixtures, and optionally slabs and walls kept
 * as murals. ImportSingleSpace drives the whole flow. It builds the space outline from
 * WallLinesUsingSpaceData, so that list must be filled before the call. It narrows storey walls by
 * height, 2D overlap and duplicate removal, then hands them to GetWallsInsideSpace. It also writes
 * shared state: ProjectBildingCenter, Elevation, m_murals and m_isImportHappensThroughSpace.
 */
using BimImport;
using BimImport.Import;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;


namespace BimLibrary
{
	public partial class IfcImporter : IDisposable
	{
		#region Space
		
		/// <summary>
		/// Returns a mixed ArrayList: chosen walls first, then filtered objects, then doors and
		/// windows, so callers must check each item's type.
		/// </summary>
		private ArrayList ImportSingleSpace(IIfcSpace ifcSpace, bool isImportObjects, bool isImportMurals)
		{
			// Only the XY centre of this box is used later, as the reference point for deciding
			// which of two overlapping parallel walls to drop.
			XbimRect3D spaceBoundingBox = GetBoundingBox(ifcSpace, false).Inflate(205d);
			Point2D spaceBoundingBoxCenter = IfcGeometry.ToPoint3D(spaceBoundingBox.Centroid()).ToPointXY();
			(double spaceMaxZ, double spaceMinZ) = GetZLimitsOfObject(ifcSpace);

			// The outline comes from the imported wall lines, not the space's own shape; an empty
			// WallLinesUsingSpaceData gives an empty outline, so no door, window or mural can then
			// match it.
			Line2DCollection spaceLines = new Line2DCollection(WallLinesUsingSpaceData.Select(item => item.InnerLine));
			GeneralPath spaceGeneralPath = spaceLines.ToGeneralPath(true);

			double spaceHeight = Math.Abs(spaceMaxZ - spaceMinZ);
			// Walls must overlap at least 85% of the space height, e.g. a 3000 high space needs
			// 2550.
			double PrecentageZFactor = spaceHeight * 0.85;

			List<IIfcWall> allWalls = m_ifcModel.Instances.OfType<IIfcWall>().ToList();
			List<IIfcWall> InternalWalls = new List<IIfcWall>();
			List<IIfcWall> wallsByLevel = new List<IIfcWall>();

			List<IIfcObject> mepObjs = new List<IIfcObject>();

			//Calculating project buildings center:
			IIfcBuildingStorey buildingStorey = (ifcSpace as IIfcObjectDefinition)
					?.Decomposes
					?.Select(r => r.RelatingObject)
					?.OfType<IIfcBuildingStorey>()
					?.FirstOrDefault();
			// The building centre and storey elevation are set only when the space hangs under a
			// storey, and the elevation only when the storey gives one. Otherwise they keep their
			// previous values.
			if (buildingStorey != null)
			{
				XbimRect3D buildingBoundingBoxRaw = GetBoundingBoxOfProject();
				ProjectBildingCenter = new Point3D(
					(buildingBoundingBoxRaw.Min.X + buildingBoundingBoxRaw.Max.X) / 2 * globalScale,
					(buildingBoundingBoxRaw.Min.Y + buildingBoundingBoxRaw.Max.Y) / 2 * globalScale,
					(buildingBoundingBoxRaw.Min.Z + buildingBoundingBoxRaw.Max.Z) / 2 * globalScale);
				if (buildingStorey.Elevation.HasValue)
					Elevation = (double)buildingStorey.Elevation.Value;
			}


			// Only the first containment relationship of the storey is read; elements held in any
			// later one are ignored.
			IEnumerable<IIfcProduct> elements = buildingStorey?.ContainsElements
				?.FirstOrDefault()
				?.RelatedElements;
			//property of storey was null
			if (elements is null)
			{
				// With no storey elements, every wall in the model becomes a candidate and relies
				// on the later Z and 2D box filters alone.
				InternalWalls.AddRange(allWalls);
				allWalls.Clear();
			}
			else
			{
				if (isImportMurals)
				{
					List<IIfcObject> buildingItems = new List<IIfcObject>();
					buildingItems.AddRange(elements.OfType<IIfcSlab>());
					buildingItems.AddRange(elements.OfType<IIfcWall>());
					foreach (var element in buildingItems)
					{
						var (maxPoint, minPoint) = GetExtremumPoints(element);
						if (maxPoint.IsNaN() || minPoint.IsNaN())
							continue;
						double zLength = IfcGeometry.GetZLengthInContainer(spaceMaxZ, spaceMinZ, GetZLimitsOfObject(element).Item1, GetZLimitsOfObject(element).Item2);
						// Despite the name, this is true when either extreme point lies within 50
						// of the outline.
						bool isMinPointIsInsideSpace = spaceGeneralPath.GetDistanceFromPoint(minPoint.ToPointXY()) < 50 ||
							spaceGeneralPath.GetDistanceFromPoint(maxPoint.ToPointXY()) < 50;

						if (zLength > 0 && isMinPointIsInsideSpace)
						{
							m_murals.Add(element);
						}
					}
				}

				InternalWalls.AddRange(elements.OfType<IIfcWall>());
			}

			ArrayList walls = new ArrayList();
			// Any exception in this block is swallowed and leaves walls as the empty list, so the
			// result then holds only objects, doors and windows.
			try
			{
				foreach (var ifcWall in InternalWalls)
				{
					var (wallMaxZ, wallMinZ) = GetZLimitsOfObject(ifcWall);
					double wallZLength = IfcGeometry.GetZLengthInContainer(
						spaceMaxZ,
						spaceMinZ,
						wallMaxZ,
						wallMinZ);
					if (wallZLength >= PrecentageZFactor)
					{
						wallsByLevel.Add(ifcWall);
					}
				}

				// Space bounding box
				Point3D[] points3D = GetProductShapePoints(GetProductShapes(ifcSpace, true), double.NaN).ToArray();
				IEnumerable<Point2D> pointsXY = points3D.Select(x => x.ToPointXY());
				IEnumerable<Point2D> pointsDistinct = pointsXY.Distinct();
				BoundingBox2D spaceBoundingBox2D = IfcGeometry.GetBoundingBox2D(pointsDistinct);

				wallsByLevel = wallsByLevel.Where(x =>
				{
					Point3D[] wallPoints3D = GetProductShapePoints(GetProductShapes(x, true), double.NaN).ToArray();
					IEnumerable<Point2D> wallPointsXY = wallPoints3D.Select(y => y.ToPointXY());
					IEnumerable<Point2D> wallPointsDistinct = wallPointsXY.Distinct();
					BoundingBox2D boundingBox2D = IfcGeometry.GetBoundingBox2D(wallPointsDistinct);
					// A wall stays if its 2D box touches the space box at all, not only if it lies
					// fully inside.
					return spaceBoundingBox2D.Contains(boundingBox2D) || spaceBoundingBox2D.Intersects(boundingBox2D);
				}).ToList();

				// Drops one of each pair of parallel walls whose boxes, each enlarged by 50,
				// overlap, keeping the one nearer the space centre.
				List<IIfcWall> sameWallsToRemove = new List<IIfcWall>();
				foreach (var item in wallsByLevel)
				{
					if (!sameWallsToRemove.Contains(item))
					{
						var vectorItem = new Vector2D(GetDirection(item).X, GetDirection(item).Y);
						var point3DsItem = GetProductShapePoints(GetProductShapes(item, true), double.NaN);
						var point2DItems = point3DsItem.Select(x => x.ToPointXY());
						var itemBoundingBox = IfcGeometry.GetBoundingBox2D(point2DItems);
						itemBoundingBox.Enlarge(50);
						// Parallel means the same or the exact opposite XY direction, as judged by
						// Vector2D equality; walls already marked are skipped.
						var matchingWalls = wallsByLevel.Where(x => x != item
						&& !sameWallsToRemove.Contains(x)
						&& (vectorItem == new Vector2D(GetDirection(x).X, GetDirection(x).Y)
						|| vectorItem == -new Vector2D(GetDirection(x).X, GetDirection(x).Y)))
						.ToList();
						foreach (var matchItem in matchingWalls)
						{
							var point3DsMatch = GetProductShapePoints(GetProductShapes(matchItem, true), double.NaN);
							var point2DMatch = point3DsMatch.Select(x => x.ToPointXY());
							var matchBoundingBox = IfcGeometry.GetBoundingBox2D(point2DMatch);
							matchBoundingBox.Enlarge(50);

							if (itemBoundingBox.Intersects(matchBoundingBox))
							{
								// The wall whose box centre is farther from the space centre is
								// removed; on a tie the match is removed. E.g. distances 1200 for
								// item and 900 for match remove item.
								var objectRemove = spaceBoundingBoxCenter.Distance(itemBoundingBox.Center) > spaceBoundingBoxCenter.Distance(matchBoundingBox.Center)
									? item
									: matchItem;
								sameWallsToRemove.Add(objectRemove);
								if (objectRemove == item)
								{
									// Once the current wall is removed it is compared no further.
									break;
								}

							}

						}

					}
				}
				wallsByLevel.RemoveAll(x => sameWallsToRemove.Contains(x));

				// May set m_isImportHappensThroughSpace as a side effect.
				walls = GetWallsInsideSpace(ifcSpace, wallsByLevel);

			}
			catch (Exception)
			{

			}

			// Doors and windows come from the whole model, not the storey, so only the Z and
			// outline tests below tie them to this space.
			mepObjs.AddRange(m_ifcModel.Instances.OfType<IIfcDoor>());
			mepObjs.AddRange(m_ifcModel.Instances.OfType<IIfcWindow>());

			IEnumerable<IIfcObject> filtered = mepObjs?
				.Select(item => new { item, objectGlobalPosition = GetGlobalPosition(item) })
				.Where(x =>
				{

					var zLength = IfcGeometry.GetZLengthInContainer(
						spaceMaxZ,
						spaceMinZ,
						GetZLimitsOfObject(x.item).Item1,
						GetZLimitsOfObject(x.item).Item2);
					var overlapsZ = zLength >= 200;
					// Needs a Z overlap of at least 200 and a global position within 50 of an
					// outline line or on it.
					return overlapsZ && spaceLines.Any(line => line.GetDistanceFromPoint(new Point2D(x.objectGlobalPosition.X, x.objectGlobalPosition.Y)) < 50 || line.Contains(x.objectGlobalPosition.X, x.objectGlobalPosition.Y));
				}).Select(x => x.item).ToList();
			List<IIfcObject> buildingElements = new List<IIfcObject>(filtered);

			List<IIfcObject> buildingItemsByLevel = new List<IIfcObject>();
			if (isImportObjects)
			{
				buildingItemsByLevel.AddRange(m_ifcModel.Instances.OfType<IIfcBuildingElementProxy>());
				buildingItemsByLevel.AddRange(m_ifcModel.Instances.OfType<IIfcFurniture>());
				buildingItemsByLevel.AddRange(m_ifcModel.Instances.OfType<IIfcFlowTerminal>());
				buildingItemsByLevel.AddRange(m_ifcModel.Instances.OfType<IIfcFlowController>());
				// Furniture is excluded here because IIfcFurniture is itself a furnishing element
				// in IFC4, and it was added above.
				buildingItemsByLevel.AddRange(m_ifcModel.Instances.OfType<IIfcFurnishingElement>().Where(x => !(x is IIfcFurniture)));

				var volSpace = GetBoundingBox(ifcSpace, false).Volume;

				buildingItemsByLevel = buildingItemsByLevel.Where(elem =>
				{
					// if elem doesn't have a shape - filter element
					if (!GetProductShapes((IIfcProduct)elem, true).Any())
					{
						return false;
					}
					var volElem = GetBoundingBox(elem, false).Volume;
					// Drops elements whose box is at least as large as the space's, such as a
					// proxy spanning the whole building.
					if (volElem >= volSpace)
					{
						return false;
					}
					return true;
				}
				).ToList();
			}

			var spaceArea = new Area(spaceGeneralPath);
			// Runs even when objects are not imported; the list is then empty.
			buildingItemsByLevel = FilterBuildingElements(spaceMaxZ, spaceMinZ, spaceGeneralPath, buildingItemsByLevel,spaceArea);

			walls.AddRange(buildingItemsByLevel);
			walls.AddRange(buildingElements);
			return walls;

		}
		/// <summary>
		/// Keeps elements with a Z overlap above 5 whose global position is inside the outline or
		/// within 100 of the area or the outline; only the position point is tested, not the full
		/// shape.
		/// </summary>
		private List<IIfcObject> FilterBuildingElements(
			double spaceMaxZ,
			double spaceMinZ,
			GeneralPath spaceGeneralPath,
			List<IIfcObject> buildingElements,
			Area spaceArea)
		{
			buildingElements = buildingElements
				.Select(item => new { item, objectGlobalPosition = GetGlobalPosition(item) })
				.Where(t =>
				{
					var zLength = IfcGeometry.GetZLengthInContainer(
						spaceMaxZ,
						spaceMinZ,
						GetZLimitsOfObject(t.item).Item1,
						GetZLimitsOfObject(t.item).Item2);
					var insideSpace = spaceGeneralPath.Contains(t.objectGlobalPosition.X, t.objectGlobalPosition.Y);
					var distanceFromSpace = spaceArea.GetDistanceFromPoint(new Point2D(t.objectGlobalPosition.X, t.objectGlobalPosition.Y));
					var distanceFromSpace2 = spaceGeneralPath.GetDistanceFromPoint(new Point2D(t.objectGlobalPosition.X, t.objectGlobalPosition.Y));
					return zLength > 5 && (insideSpace || distanceFromSpace <= 100 || distanceFromSpace2 <= 100);
				}).Select(t => t.item).ToList();
			return buildingElements;
		}

		/// <summary>
		/// Chooses walls one of two ways. When every imported line is parallel to some selected
		/// wall and there are no more walls than lines, walls are matched to lines. Otherwise walls
		/// are kept by intersection with the space footprint.
		/// </summary>
		private ArrayList GetWallsInsideSpace(IIfcSpace ifcSpace, List<IIfcWall> selectedWallsByLevel)
		{
			ArrayList result = new ArrayList();

			IEnumerable<Vector2D> directionsFromWalls = selectedWallsByLevel.Select(x => new Vector2D(IfcGeometry.ToPoint3D(GetDirection(x)).GetVector().X, IfcGeometry.ToPoint3D(GetDirection(x)).GetVector().Y));
			List<Vector2D> directionsFromImportedWalls = WallLinesUsingSpaceData.Select(x => x.InnerLine.GetVector(true)).ToList();

			// Direction matching uses exact equality of Vector2D, including the negated vector.
			// With no imported lines All is true, so this branch runs only if no walls are
			// selected either.
			bool isAllDirectionForWallsContainedInDirections = directionsFromImportedWalls.All(x => directionsFromWalls.Contains(x) || directionsFromWalls.Contains(-x));

			if(isAllDirectionForWallsContainedInDirections && WallLinesUsingSpaceData.Count >=selectedWallsByLevel.Count)
			{
				m_isImportHappensThroughSpace = true;
				List<List<IIfcWall>> wallsBySpaceWalls = new List<List<IIfcWall>>();
				foreach (var importedWall in WallLinesUsingSpaceData)
				{
					List<IIfcWall> wallsForWall = new List<IIfcWall>();
					// For each line, a wall qualifies when both line endpoints lie within 100 of
					// its outline. The distance sum of the walls added may only fall or stay the
					// same.
					var lenghtInTolerance = double.MaxValue;
					foreach (var innerWall in selectedWallsByLevel)
					{
						GeneralPath gWall = GetObjectsLines(innerWall).ToGeneralPath(true);
						var p1Distance = gWall.GetDistanceFromPoint(importedWall.InnerLine.GetP1());
						var p2Distance = gWall.GetDistanceFromPoint(importedWall.InnerLine.GetP2());
						if (p1Distance <= 100
							&& p2Distance <= 100)
						{
							// E.g. sums of 40, then 30, then 60 add the first two and stop at the
							// third, skipping any walls after it.
							if (lenghtInTolerance < p1Distance + p2Distance)
							{
								break;
							}
							wallsForWall.Add(innerWall);
							lenghtInTolerance = p1Distance + p2Distance;
						}
					}
					wallsBySpaceWalls.Add(wallsForWall);
				}

				// A wall matched by several lines appears once per match in the result.
				result.AddRange(wallsBySpaceWalls.SelectMany(x => x).ToArray());
			}

			else
			{
				// Falls back to footprint tests: the wall's lines cross the space's lines, or its
				// bounds centre lies inside the space outline.
				m_isImportHappensThroughSpace = false;
				foreach (IIfcWall wall in selectedWallsByLevel)
				{
					Line2DCollection wallFloor = GetObjectsLines(wall);
					Line2DCollection spaceFloor = GetObjectsLines(ifcSpace);
					
					if (IfcGeometry.IsObjectsIntersects(wallFloor, spaceFloor)
						|| spaceFloor.ToGeneralPath(true).Contains(wallFloor.GetBounds().Center))
					{
						result.Add(wall);
					}
				}
			}

			return result;
		}
		#endregion

		#region Wall


		/// <summary>
		/// Builds a rough 2D line for a window or door from its global position and opening size.
		/// Any other object gives Line2D.Empty.
		/// </summary>
		private Line2D GetObjectLine<T>(T ifcObject)
			where T : IIfcObject
		{
			Line2D line = new Line2D();
			Size size = Size.Empty;
			switch (ifcObject)
			{
				case IIfcWindow ifcWindow:
					size = GetOpeningSize(ifcWindow);
					XbimPoint3D windowGlobalPos = GetGlobalPosition(ifcWindow);
					// The window's end point shifts X by the width and Y by the height, giving a
					// diagonal across the opening size.
					line = new Line2D(
						new Point2D(windowGlobalPos.X, windowGlobalPos.Y),
						new Point2D(windowGlobalPos.X + size.Width, windowGlobalPos.Y + size.Height));
					return line;
				case IIfcDoor ifcDoor:
					size = GetOpeningSize(ifcDoor);

					XbimPoint3D doorGlobalPos = GetGlobalPosition(ifcDoor);
					XbimVector3D direction = new XbimVector3D(1, 0, 0);
					// The door line always runs along +X by the opening width, whatever the door's
					// rotation. E.g. (1000,2000) with width 900 ends at (1900,2000).
					XbimPoint3D doorEndPoint = doorGlobalPos + direction * (double)size.Width;
					line = new Line2D(
						new Point2D(doorGlobalPos.X, doorGlobalPos.Y),
						new Point2D(doorEndPoint.X, doorEndPoint.Y));
					return line;
				default:
					break;
			}

			return Line2D.Empty;
		}

		/// <summary>
		/// Returns the other walls, matched by GlobalId, whose 2D lines intersect the given wall's.
		/// The given wall's lines are rebuilt for every comparison.
		/// </summary>
		private List<IIfcElement> GetIntersectedWalls(IEnumerable<IIfcWall> ifcWalls, IIfcWall ifcWall)
		{
			IEnumerable<IIfcWall> filteredWalls = ifcWalls.Where(x => x.GlobalId != ifcWall.GlobalId);
			List<IIfcElement> intersectedWalls = new List<IIfcElement>();

			intersectedWalls.AddRange(filteredWalls.Where(item => IfcGeometry.IsObjectsIntersects(GetObjectsLines(ifcWall), GetObjectsLines(item))));
			return intersectedWalls;
		}

		#endregion
	}
}
