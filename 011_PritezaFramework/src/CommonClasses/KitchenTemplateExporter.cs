/*
 * Builds kitchen-template data from the cabinets, equipment and panels of the current room.
 * CreateKitchenTemplateData sorts each room object that has IDM data into base, wall, tall,
 * equipment or panel lists. Each cabinet becomes a front-edge segment, snapped onto a nearby wall
 * by CreateCabinetProperties, and its brand is counted. GroupCabinets and FindNeighbour chain
 * touching cabinets into runs, and SortGroupsByWall, FindPreviousLine and FindNextLine order those
 * runs wall by wall. Cabinet segments are shifted so the lowest X and Y of their endpoints becomes
 * the origin, and panels are built last so they can carry the ID of an adjacent base cabinet.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.XmlSerializers;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using GalmeRel;
using Priteza.Utils;

namespace CommonClasses
{
	/// <summary>
	/// Stateless helper: every member is static, and all working data lives in locals of
	/// CreateKitchenTemplateData and is passed down explicitly.
	/// </summary>
	internal class KitchenTemplateExporter
	{
		/// <summary>
		/// Equipment whose brand name, upper-cased, equals this constant is recorded under this
		/// constant instead of its BrandID.
		/// </summary>
		private const string DefaultBrandName = "PRITEZA DEFAULT";

		/// <summary>
		/// Returns null when there is no current room; otherwise returns the grouped, shifted
		/// cabinets, equipment with brand, panels and the most frequent cabinet brand.
		/// </summary>
		internal static KitchenTemplateXMLData CreateKitchenTemplateData()
		{
			Room room = Get.CurRoom;
			if (room == null)
			{
				return null;
			}
			List<KitchenTemplateObjectProperties> baseCabinets = new List<KitchenTemplateObjectProperties>();
			List<KitchenTemplateObjectProperties> wallCabinets = new List<KitchenTemplateObjectProperties>();
			List<RoomObject> panelObjects = new List<RoomObject>();
			List<KitchenTemplateObjectProperties> panels = new List<KitchenTemplateObjectProperties>();
			// Each equipment item is stored as its IDM object paired with the brand string chosen
			// below.
			List<ValueTuple<IDMObject, string>> equipment = new List<ValueTuple<IDMObject, string>>();
			// Cabinet IDs start at 1, so CreatePanelProperties can use 0 to mean that no cabinet
			// matched.
			int nextId = 1;
			bool hasWallCabinets = false;
			bool hasBaseCabinets = false;
			// Counts base, wall and tall cabinets per BrandID; equipment and panels are not
			// counted.
			Dictionary<string, int> brandCounts = new Dictionary<string, int>();
			// Collects both endpoints of every cabinet segment, including ones dropped later, to
			// find the shared reference point.
			Point2DCollection point2DCollection = new Point2DCollection();
			foreach (RoomObject roomObject in room.RoomObjects)
			{
				IDMObjectData idmobjectData = (roomObject.SanitaryObject != null) ? roomObject.SanitaryObject.GetIDMObjectData() : null;
				if (idmobjectData != null)
				{
					IDMObject idmobject = idmobjectData.IDMObject;
					// Tall cabinets are tested first. The same properties instance goes into both
					// lists but sets neither flag, so tall cabinets alone never make wall or base
					// cabinets count as present.
					if (idmobject.BaseType == IDMTypeKeys.TallCabinet)
					{
						KitchenTemplateObjectProperties tallProps = KitchenTemplateExporter.CreateCabinetProperties(roomObject, nextId++);
						baseCabinets.Add(tallProps);
						wallCabinets.Add(tallProps);
						point2DCollection.Add(tallProps.Segment.P1);
						point2DCollection.Add(tallProps.Segment.P2);
						string brandID = roomObject.SanitaryObject.BrandID;
						if (brandCounts.ContainsKey(brandID))
						{
							brandCounts[brandID] = brandCounts[brandID] + 1;
						}
						else
						{
							brandCounts.Add(brandID, 1);
						}
					}
					else if (KitchenTemplateExporter.IsBaseCabinet(idmobject))
					{
						hasBaseCabinets = true;
						KitchenTemplateObjectProperties baseProps = KitchenTemplateExporter.CreateCabinetProperties(roomObject, nextId++);
						baseCabinets.Add(baseProps);
						point2DCollection.Add(baseProps.Segment.P1);
						point2DCollection.Add(baseProps.Segment.P2);
						string brandID = roomObject.SanitaryObject.BrandID;
						if (brandCounts.ContainsKey(brandID))
						{
							brandCounts[brandID] = brandCounts[brandID] + 1;
						}
						else
						{
							brandCounts.Add(brandID, 1);
						}
					}
					else if (KitchenTemplateExporter.IsWallCabinet(idmobject))
					{
						hasWallCabinets = true;
						KitchenTemplateObjectProperties wallProps = KitchenTemplateExporter.CreateCabinetProperties(roomObject, nextId++);
						wallCabinets.Add(wallProps);
						point2DCollection.Add(wallProps.Segment.P1);
						point2DCollection.Add(wallProps.Segment.P2);
						string brandID = roomObject.SanitaryObject.BrandID;
						if (brandCounts.ContainsKey(brandID))
						{
							brandCounts[brandID] = brandCounts[brandID] + 1;
						}
						else
						{
							brandCounts.Add(brandID, 1);
						}
					}
					else if (KitchenTemplateExporter.IsEquipment(idmobject))
					{
						// Order of the else-if chain matters: a general accessory that
						// IsBaseCabinet accepts (filler or end panel) never reaches IsPanel.
						string brand = roomObject.SanitaryObject.BrandID;
						if (roomObject.SanitaryObject.BrandName.ToUpperInvariant() == DefaultBrandName)
						{
							brand = DefaultBrandName;
						}
						equipment.Add(new ValueTuple<IDMObject, string>(idmobject, brand));
					}
					else if (KitchenTemplateExporter.IsPanel(idmobject))
					{
						// Panels are only collected here; their properties need the finished
						// cabinet lists and reference point, so they are built after grouping.
						panelObjects.Add(roomObject);
					}
				}
			}
			// With wall cabinets but no real base cabinets, the base list holds only tall
			// cabinets, so it is emptied and those cabinets stay only in the wall list.
			if (!hasBaseCabinets && hasWallCabinets)
			{
				baseCabinets.Clear();
			}
			// Without real wall cabinets, the tall cabinets are dropped from the wall list and
			// kept only in the base list.
			if (!hasWallCabinets)
			{
				wallCabinets.Clear();
			}
			// Reference point is the lower-left corner of the bounding box of all cabinet
			// endpoints, e.g. endpoints (1200,300) and (2400,900) give (1200,300).
			double minX = point2DCollection.GetMinX();
			double minY = point2DCollection.GetMinY();
			Point2D localReferencePoint = new Point2D(minX, minY);
			List<List<KitchenTemplateObjectProperties>> baseGroups = KitchenTemplateExporter.GroupCabinets(baseCabinets);
			List<List<KitchenTemplateObjectProperties>> wallGroups = KitchenTemplateExporter.GroupCabinets(wallCabinets);
			KitchenTemplateExporter.MoveToReferencePoint(baseGroups, localReferencePoint, true);
			// A tall cabinet is the same instance in both lists. It is shifted with the base
			// groups, so the wall pass moves tall cabinets only when there are no base groups,
			// preventing a double shift.
			KitchenTemplateExporter.MoveToReferencePoint(wallGroups, localReferencePoint, baseGroups.Count == 0);
			foreach (RoomObject panelObject in panelObjects)
			{
				panels.Add(KitchenTemplateExporter.CreatePanelProperties(panelObject, baseCabinets, wallCabinets, localReferencePoint));
			}
			// Picks the brand with the highest count. A tie keeps the brand met first in
			// dictionary enumeration, and with no cabinets the main brand stays the empty string.
			int bestCount = 0;
			string mainBrand = string.Empty;
			foreach (KeyValuePair<string, int> brandCount in brandCounts)
			{
				if (brandCount.Value > bestCount)
				{
					mainBrand = brandCount.Key;
					bestCount = brandCount.Value;
				}
			}
			return new KitchenTemplateXMLData(mainBrand)
			{
				BaseCabinets = baseGroups,
				WallCabinets = wallGroups,
				EquipmentIDM = equipment,
				Panels = panels
			};
		}

		/// <summary>
		/// Subtracts refPoint from the cabinet segment and, when set, its wall line. When
		/// includeBorders is false, tall cabinets are left unchanged.
		/// </summary>
		private static void MoveToReferencePoint(List<List<KitchenTemplateObjectProperties>> _WallCabinetsStructureList, Point2D refPoint, bool includeBorders)
		{
			Vector2D shift = -new Vector2D(refPoint.X, refPoint.Y);
			foreach (List<KitchenTemplateObjectProperties> group in _WallCabinetsStructureList)
			{
				foreach (KitchenTemplateObjectProperties cabProps in group)
				{
					if (cabProps.IdmObject.BaseType != IDMTypeKeys.TallCabinet || includeBorders)
					{
						cabProps.Segment.P1 += shift;
						cabProps.Segment.P2 += shift;
						if (cabProps.Line != null)
						{
							cabProps.Line.P1 += shift;
							cabProps.Line.P2 += shift;
						}
					}
				}
			}
		}

		/// <summary>
		/// Base cabinets include tall cabinets, plus general accessories whose equipment types
		/// contain BaseFiller or BaseEndPanel.
		/// </summary>
		private static bool IsBaseCabinet(IDMObject idmObj)
		{
			IDMTypeKeys baseType = idmObj.BaseType;
			if (baseType == IDMTypeKeys.BaseCabinet || baseType == IDMTypeKeys.TallCabinet)
			{
				return true;
			}
			if (baseType == IDMTypeKeys.GeneralAccesories)
			{
				if (idmObj.EquipmentTypes.Contains(IDMEquipmentTypes.BaseFiller))
				{
					return true;
				}
				return idmObj.EquipmentTypes.Contains(IDMEquipmentTypes.BaseEndPanel);
			}
			return false;
		}

		/// <summary>
		/// Panels are general accessories whose order number, upper-cased, is exactly "FVQ".
		/// </summary>
		private static bool IsPanel(IDMObject idmObj)
		{
			return idmObj.BaseType == IDMTypeKeys.GeneralAccesories && idmObj.OrderNumber.ToUpperInvariant() == "FVQ";
		}

		private static bool IsWallCabinet(IDMObject idmObj)
		{
			IDMTypeKeys baseType = idmObj.BaseType;
			return baseType == IDMTypeKeys.WallCabinet || baseType == IDMTypeKeys.WorktopTopCabinet;
		}

		/// <summary>
		/// Objects that are not IDMEquipmentProxy count as equipment when they have the Appliance
		/// equipment type. Proxies count only for gas, electrical or chimney base types.
		/// </summary>
		private static bool IsEquipment(IDMObject idmObj)
		{
			if (idmObj == null)
			{
				return false;
			}
			if (!(idmObj is IDMEquipmentProxy))
			{
				return idmObj.HasEquipment(IDMEquipmentTypes.Appliance);
			}
			return idmObj.BaseType == IDMTypeKeys.GasAppliance || (idmObj.BaseType == IDMTypeKeys.ElectricalAppliance || idmObj.BaseType == IDMTypeKeys.Chimney);
		}

		/// <summary>
		/// Builds the cabinet's front edge from its connector location to its local point (Width,
		/// 0), then tries to snap that edge onto a wall. Line is the wall segment used, or null
		/// when no snap happened.
		/// </summary>
		private static KitchenTemplateObjectProperties CreateCabinetProperties(RoomObject ro, int id)
		{
			// Snap only when the cabinet start lies closer than this to the wall, e.g. 150 away
			// snaps, 500 does not.
			double wallSnapDistance = 400.0;
			Point2D ptStart = ro.GlobalConnector.Location.ToPointXY();
			Point2D ptEnd = ro.GetMatrix2D().Transform(new Point2D(ro.Width, 0.0));
			FaceConnector faceConnector = ro.Connector as FaceConnector;
			Segment2D cabinetLine = null;
			// Snapping needs a face connector with a face of defined length; otherwise the raw
			// segment is kept and Line stays null.
			if (faceConnector != null && faceConnector.Face != null && !double.IsNaN(faceConnector.Face.Length))
			{
				Segment2D wallPoints = new Segment2D(faceConnector.Face.GlobalStartPoint, faceConnector.Face.GlobalEndPoint);
				Point2D startOnFace = wallPoints.Project(ptStart);
				// With almost no Z rotation relative to its face, the cabinet snaps to that face.
				// Otherwise a room wall running in the cabinet's direction is searched for.
				if (Math.Abs(faceConnector.RotationZ) < 1.0)
				{
					if (startOnFace.Distance(ptStart) < wallSnapDistance)
					{
						ptStart = startOnFace;
						ptEnd = wallPoints.Project(ptEnd);
						cabinetLine = wallPoints;
					}
				}
				else
				{
					Vector2D cabinetDirection = new Vector2D(ptStart, ptEnd);
					cabinetDirection.Normalize();
					foreach (ConstructionFace constructionFace in ro.Room.WallFaces)
					{
						Vector2D globalDirection = constructionFace.GlobalDirection;
						// A wall qualifies when the dot product of the cabinet direction and the
						// wall direction is within 0.01 of 1, i.e. the two run the same way. The
						// first qualifying wall within snap distance wins.
						if (Math.Abs(cabinetDirection * globalDirection - 1.0) < 0.01)
						{
							Segment2D wallSegment = new Segment2D(constructionFace.GlobalStartPoint, constructionFace.GlobalEndPoint);
							Point2D startOnWall = wallSegment.Project(ptStart);
							if (startOnWall.Distance(ptStart) < wallSnapDistance)
							{
								ptStart = startOnWall;
								ptEnd = wallSegment.Project(ptEnd);
								cabinetLine = wallSegment;
								break;
							}
						}
					}
				}
			}
			return new KitchenTemplateObjectProperties(ro, id, new Segment2D(ptStart, ptEnd), cabinetLine, null);
		}

		/// <summary>
		/// Panel segment is the front edge shifted by refPoint. The ID is that of a base cabinet
		/// whose connector sits at the panel's back-left corner, or else at its back-right corner
		/// with perpendicular segments. It is 0 when none matches.
		/// </summary>
		private static KitchenTemplateObjectProperties CreatePanelProperties(RoomObject ro, List<KitchenTemplateObjectProperties> _BaseCabsProps, List<KitchenTemplateObjectProperties> _WallCabsProps, Point2D refPoint)
		{
			Vector2D shift = -new Vector2D(refPoint.X, refPoint.Y);
			AffineTransform matrix2D = ro.GetMatrix2D();
			Point2D frontLeft = ro.GlobalConnector.Location.ToPointXY();
			Point2D backLeft = matrix2D.Transform(new Point2D(0.0, ro.Thickness));
			Point2D frontRight = matrix2D.Transform(new Point2D(ro.Width, 0.0));
			Point2D backRight = matrix2D.Transform(new Point2D(ro.Width, ro.Thickness));
			double z = ro.GlobalConnector.Location.Z;
			// Cabinet connector locations used in the matching below are unshifted global
			// positions, so they are compared with unshifted panel corners.
			int id = 0;
			Segment2D panelSegment = new Segment2D(frontLeft + shift, frontRight + shift);
			foreach (KitchenTemplateObjectProperties cabProps in _BaseCabsProps)
			{
				// Corner within 3.0 in plan and connector heights no more than 200.0 apart.
				if (backLeft.Equals(cabProps.RoomObject.GlobalConnector.Location.ToPointXY(), 3.0) && !(Math.Abs(z - cabProps.RoomObject.GlobalConnector.Location.Z) > 200.0))
				{
					id = cabProps.ID;
					break;
				}
			}
			if (id == 0)
			{
				foreach (KitchenTemplateObjectProperties cabProps in _BaseCabsProps)
				{
					// Back-right matches also need the panel and cabinet segments to be
					// perpendicular (dot product under 0.001). Shifting does not change segment
					// vectors, so comparing shifted segments is valid here.
					if (backRight.Equals(cabProps.RoomObject.GlobalConnector.Location.ToPointXY(), 3.0) && !(Math.Abs(z - cabProps.RoomObject.GlobalConnector.Location.Z) > 200.0) && Math.Abs(panelSegment.Vector * cabProps.Segment.Vector) < 0.001)
					{
						id = cabProps.ID;
						break;
					}
				}
			}
			return new KitchenTemplateObjectProperties(ro, id, panelSegment, null, null)
			{
				Height = ro.Height
			};
		}

		/// <summary>
		/// For each cabinet not yet used, walks backwards through previous neighbours, inserting
		/// each at the front, then forwards from the start, appending each. This yields one ordered
		/// run per chain.
		/// </summary>
		private static List<List<KitchenTemplateObjectProperties>> GroupCabinets(List<KitchenTemplateObjectProperties> _CabsProps)
		{
			List<RoomObject> usedObjects = new List<RoomObject>();
			List<List<KitchenTemplateObjectProperties>> groups = new List<List<KitchenTemplateObjectProperties>>();
			foreach (KitchenTemplateObjectProperties startProps in _CabsProps)
			{
				if (!usedObjects.Contains(startProps.RoomObject))
				{
					List<KitchenTemplateObjectProperties> group = new List<KitchenTemplateObjectProperties>();
					group.Add(startProps);
					KitchenTemplateObjectProperties currentProps = startProps;
					// Each neighbour found is marked used, which keeps it out of later searches.
					// The walk stops when no new neighbour is found or it comes back to the start
					// cabinet.
					do
					{
						KitchenTemplateObjectProperties cabProps = KitchenTemplateExporter.FindNeighbour(currentProps, _CabsProps, usedObjects, true);
						if (cabProps != null && !usedObjects.Contains(cabProps.RoomObject))
						{
							group.Insert(0, cabProps);
							usedObjects.Add(cabProps.RoomObject);
							currentProps = cabProps;
						}
						else
						{
							currentProps = null;
						}
					}
					while (currentProps != null && currentProps != startProps);
					currentProps = startProps;
					do
					{
						KitchenTemplateObjectProperties cabProps = KitchenTemplateExporter.FindNeighbour(currentProps, _CabsProps, usedObjects, false);
						if (cabProps != null && !usedObjects.Contains(cabProps.RoomObject))
						{
							group.Add(cabProps);
							usedObjects.Add(cabProps.RoomObject);
							currentProps = cabProps;
						}
						else
						{
							currentProps = null;
						}
					}
					while (currentProps != null && currentProps != startProps);
					groups.Add(group);
				}
			}
			// Runs are returned in wall order rather than in the order of the room's objects.
			return KitchenTemplateExporter.SortGroupsByWall(groups);
		}

		/// <summary>
		/// Buckets runs by their wall line and sorts each bucket by X. It then joins buckets into
		/// chains of walls that meet end to start, and appends runs without a wall line last.
		/// </summary>
		private static List<List<KitchenTemplateObjectProperties>> SortGroupsByWall(List<List<KitchenTemplateObjectProperties>> cabsProps)
		{
			Dictionary<Segment2D, List<List<KitchenTemplateObjectProperties>>> groupsByWall = new Dictionary<Segment2D, List<List<KitchenTemplateObjectProperties>>>();
			List<List<KitchenTemplateObjectProperties>> groupsWithoutLine = new List<List<KitchenTemplateObjectProperties>>();
			foreach (List<KitchenTemplateObjectProperties> group in cabsProps)
			{
				Segment2D groupLine = KitchenTemplateExporter.GetGroupLine(group);
				if (groupLine == null)
				{
					groupsWithoutLine.Add(group);
				}
				else
				{
					bool newWall = true;
					foreach (KeyValuePair<Segment2D, List<List<KitchenTemplateObjectProperties>>> wallGroups in groupsByWall)
					{
						// Two wall lines count as the same wall when both endpoints match within
						// 1.0.
						if (groupLine.P1.Equals(wallGroups.Key.P1, 1.0))
						{
							if (groupLine.P2.Equals(wallGroups.Key.P2, 1.0))
							{
								newWall = false;
								wallGroups.Value.Add(group);
								break;
							}
						}
					}
					if (newWall)
					{
						groupsByWall.Add(groupLine, new List<List<KitchenTemplateObjectProperties>>
						{
							group
						});
					}
				}
			}
			foreach (KeyValuePair<Segment2D, List<List<KitchenTemplateObjectProperties>>> wallGroups in groupsByWall)
			{
				KitchenTemplateExporter.SortGroupsByX(wallGroups.Value);
			}
			List<List<KitchenTemplateObjectProperties>> sortedGroups = new List<List<KitchenTemplateObjectProperties>>();
			List<Segment2D> wallLines = new List<Segment2D>();
			wallLines.AddRange(groupsByWall.Keys);
			// Tracks walls already placed in a chain, so each wall's runs are emitted by only one
			// chain.
			List<Segment2D> chainedLines = new List<Segment2D>();
			foreach (Segment2D wallLine in wallLines)
			{
				if (!chainedLines.Contains(wallLine))
				{
					chainedLines.Add(wallLine);
					List<List<KitchenTemplateObjectProperties>> chainGroups = new List<List<KitchenTemplateObjectProperties>>();
					chainGroups.AddRange(groupsByWall[wallLine]);
					Segment2D currentLine = wallLine;
					// Counting steps up to the number of walls ends the walk even if the walls
					// form a closed loop.
					int steps = 0;
					do
					{
						Segment2D previousLine = KitchenTemplateExporter.FindPreviousLine(currentLine, wallLines);
						if (previousLine != null && !ReferenceEquals(previousLine, wallLine))
						{
							// Runs on earlier walls are inserted at the front, so the chain reads
							// from its first wall to its last.
							chainGroups.InsertRange(0, groupsByWall[previousLine]);
							chainedLines.Add(previousLine);
						}
						currentLine = previousLine;
						steps++;
					}
					while (currentLine != null && !ReferenceEquals(currentLine, wallLine) && steps < groupsByWall.Count);
					currentLine = wallLine;
					steps = 0;
					do
					{
						Segment2D nextLine = KitchenTemplateExporter.FindNextLine(currentLine, wallLines);
						if (nextLine != null && !ReferenceEquals(nextLine, wallLine))
						{
							chainGroups.AddRange(groupsByWall[nextLine]);
							chainedLines.Add(nextLine);
						}
						currentLine = nextLine;
						steps++;
					}
					while (currentLine != null && !ReferenceEquals(currentLine, wallLine) && steps < groupsByWall.Count);
					sortedGroups.AddRange(chainGroups);
				}
			}
			// Runs whose cabinets were never snapped to a wall come after all wall chains.
			sortedGroups.AddRange(groupsWithoutLine);
			return sortedGroups;
		}

		/// <summary>
		/// Returns the first non-null Line among the run's cabinets, or null if none was snapped to
		/// a wall.
		/// </summary>
		private static Segment2D GetGroupLine(List<KitchenTemplateObjectProperties> cabsProps)
		{
			foreach (KitchenTemplateObjectProperties cabProps in cabsProps)
			{
				if (cabProps.Line != null)
				{
					return cabProps.Line;
				}
			}
			return null;
		}

		private static void BuildLines(List<KitchenTemplateObjectProperties> cabsProps)
		{
			if (!(cabsProps == null || cabsProps.Count == 0))
			{
				int chainStart = -1;
				if (cabsProps[0].Line == null)
				{
					cabsProps[0].Line = new Segment2D(cabsProps[0].Segment);
					chainStart = 0;
				}
				for (int i = 1; i < cabsProps.Count; i++)
				{
					if (cabsProps[i].Line != null)
					{
						chainStart = -1;
					}
					else
					{
						if (Math.Abs(cabsProps[i].Direction * cabsProps[i - 1].Direction - 1.0) < 0.01)
						{
							// Within a run, the line starts at the run's first P1. Each new entry
							// then pushes P2 of every earlier line in the run out to its own end.
							Point2D p = (chainStart < 0) ? cabsProps[i].Segment.P1 : cabsProps[chainStart].Segment.P1;
							cabsProps[i].Line = new Segment2D(p, cabsProps[i].Segment.P2);
							if (chainStart >= 0)
							{
								for (int j = chainStart; j < i; j++)
								{
									cabsProps[j].Line.P2 = cabsProps[i].Segment.P2;
								}
							}
							else
							{
								chainStart = i;
							}
						}
						else
						{
							chainStart = i;
							cabsProps[i].Line = new Segment2D(cabsProps[i].Segment);
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds a cabinet whose opposite end touches this one within 25.0: a cabinet ending at its
		/// P1 when prev is true, or starting at its P2 otherwise. The first match in list order is
		/// returned.
		/// </summary>
		private static KitchenTemplateObjectProperties FindNeighbour(KitchenTemplateObjectProperties cabProps, List<KitchenTemplateObjectProperties> cabsPropList, List<RoomObject> skipROList, bool prev)
		{
			double dist_ = 25.0;
			bool corner = KitchenTemplateExporter.IsCornerCabinet(cabProps.IdmObject);
			Point2D searchPoint = prev ? cabProps.Segment.P1 : cabProps.Segment.P2;
			if (corner)
			{
				// On a corner cabinet, the handing decides which end joins around the corner. That
				// end's search point is moved back by the cabinet's thickness, against the segment
				// normal.
				bool rightHanded = KitchenTemplateExporter.IsRightHanded(cabProps.IdmObject);
				if (prev && !rightHanded || (!prev && rightHanded))
				{
					Vector2D back = -cabProps.Segment.Normal;
					searchPoint += cabProps.RoomObject.Thickness * back;
				}
			}
			foreach (KitchenTemplateObjectProperties candidate in cabsPropList)
			{
				if (!(candidate == cabProps || skipROList.Contains(candidate.RoomObject)))
				{
					if (prev)
					{
						if (candidate.Segment.P2.Equals(searchPoint, dist_))
						{
							return candidate;
						}
						// The same rule applies to the candidate: a right-handed corner candidate
						// is also tried with its end moved back by its thickness.
						if (KitchenTemplateExporter.IsCornerCabinet(candidate.IdmObject))
						{
							if (KitchenTemplateExporter.IsRightHanded(candidate.IdmObject))
							{
								if ((candidate.Segment.P2 - candidate.RoomObject.Thickness * candidate.Segment.Normal).Equals(searchPoint, dist_))
								{
									return candidate;
								}
							}
						}
					}
					else
					{
						if (candidate.Segment.P1.Equals(searchPoint, dist_))
						{
							return candidate;
						}
						// For the forward search, only a corner candidate that is not right-handed
						// is tried with its P1 moved back by its thickness.
						if (KitchenTemplateExporter.IsCornerCabinet(candidate.IdmObject) && !KitchenTemplateExporter.IsRightHanded(candidate.IdmObject))
						{
							if ((candidate.Segment.P1 - candidate.RoomObject.Thickness * candidate.Segment.Normal).Equals(searchPoint, dist_))
							{
								return candidate;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Orders runs by the X of their first cabinet's start point; runs from GroupCabinets
		/// always hold at least one cabinet.
		/// </summary>
		private static void SortGroupsByX(List<List<KitchenTemplateObjectProperties>> CabsProps)
		{
			CabsProps.Sort((List<KitchenTemplateObjectProperties> grp1, List<KitchenTemplateObjectProperties> grp2) => grp1[0].Segment.P1.X.CompareTo(grp2[0].Segment.P1.X));
		}

		/// <summary>
		/// Returns the first other segment that ends within 1.0 of seg.P1. It also accepts one
		/// whose end projects within 1.0 onto seg and lies on the far side of seg.P1 from seg.P2.
		/// Candidates are compared by reference, so seg itself is skipped.
		/// </summary>
		private static Segment2D FindPreviousLine(Segment2D seg, List<Segment2D> cupboardPoints)
		{
			Point2D p = seg.P1;
			Segment2D wallLine = new Segment2D(seg.P1, seg.P2);
			foreach (Segment2D candidate in cupboardPoints)
			{
				if (!ReferenceEquals(candidate, seg))
				{
					if (candidate.P2.Equals(p, 1.0))
					{
						return candidate;
					}
					Point2D x = wallLine.Project(candidate.P2);
					if (x.Distance(candidate.P2) < 1.0 && new Vector2D(p, x) * new Vector2D(p, seg.P2) < 0.0)
					{
						return candidate;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Mirrors FindPreviousLine: a segment starting within 1.0 of seg.P2, or one whose start
		/// projects onto seg and lies beyond P2 in seg's direction.
		/// </summary>
		private static Segment2D FindNextLine(Segment2D seg, List<Segment2D> cupboardPoints)
		{
			Point2D p = seg.P2;
			Segment2D wallLine = new Segment2D(seg.P1, seg.P2);
			foreach (Segment2D candidate in cupboardPoints)
			{
				if (!ReferenceEquals(candidate, seg))
				{
					if (candidate.P1.Equals(p, 1.0))
					{
						return candidate;
					}
					Point2D x = wallLine.Project(candidate.P1);
					if (x.Distance(candidate.P1) < 1.0 && new Vector2D(p, x) * new Vector2D(seg.P1, seg.P2) > 0.0)
					{
						return candidate;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Null, or carcase shape number "18", counts as not right-handed; otherwise the handing
		/// type decides.
		/// </summary>
		private static bool IsRightHanded(IDMObject idmObj)
		{
			if (idmObj == null)
			{
				return false;
			}
			if (idmObj.CarcaseShapeNumber == "18")
			{
				return false;
			}
			return idmObj.LeftRightHandingType == IDMLeftRightHandingTypes.Right;
		}

		/// <summary>
		/// Carcase shape numbers "27", "20" and "18" count as corner cabinets; any other value does
		/// not.
		/// </summary>
		private static bool IsCornerCabinet(IDMObject idmObj)
		{
			if (idmObj.CarcaseShapeNumber == "27")
			{
				return true;
			}
			if (idmObj.CarcaseShapeNumber == "20")
			{
				return true;
			}
			if (idmObj.CarcaseShapeNumber == "18")
			{
				return true;
			}
			return false;
		}
	}
}
