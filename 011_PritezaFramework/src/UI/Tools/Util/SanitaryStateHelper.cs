/*
 * Builds a SanitaryTemplateXMLData snapshot of a room's sanitary layout: walls in connected order,
 * sanitary objects, decorations, murals, shower drain groups, doors and openings, and the dominant
 * tiles. CreateTemplateData is the entry point. It registers every wall face in a shared faceData
 * dictionary and gives each kept mural an id, then runs the collectors in a fixed order. Each
 * collector locates its element's face through FindNearestFace and stores positions relative to
 * that face's segment, adding mural faces to faceData on first use. Murals must be collected
 * before sanitary objects, and apertures before the walls are sorted, because each later step uses
 * the earlier step's result.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.XmlSerializers.SanitaryLayout;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;


namespace Priteza.Framework.UI.Tools.Util
{
	internal class SanitaryStateHelper
	{
		/// <summary>
		/// Returns null when no room is passed and Get.CurRoom is null, or when the room has no
		/// wall faces; otherwise returns the filled template.
		/// </summary>
		internal static SanitaryTemplateXMLData CreateTemplateData(Room room = null)
		{
			if (room == null)
			{
				room = Get.CurRoom;
			}
			if (room == null || room.WallFaces == null || room.WallFaces.Count == 0)
			{
				return null;
			}
			List<WallObjectTemplateProperties> walls = new List<WallObjectTemplateProperties>();
			List<SanitaryObjectTemplateProperties> sanitary = new List<SanitaryObjectTemplateProperties>();
			List<SanitaryObjectTemplateProperties> decorations = new List<SanitaryObjectTemplateProperties>();
			List<MuralObjectTemplateProperties> murals = new List<MuralObjectTemplateProperties>();
			List<ShowerObjectTemplateProperties> showers = new List<ShowerObjectTemplateProperties>();
			Dictionary<ConstructionFace, SanitaryTemplateFaceData> faceData = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();
			// Candidate list for every FindNearestFace call: all wall faces, plus the faces of
			// each mural kept by FilterMurals.
			List<ConstructionFace> faces = new List<ConstructionFace>();
			foreach (ConstructionFace constructionFace in room.WallFaces)
			{
				// Wall faces get construction id 0 and face index -1; mural faces get their
				// mural's id and their index in that mural's Faces list.
				faceData.Add(constructionFace, new SanitaryTemplateFaceData(constructionFace, 0, -1));
				faces.Add(constructionFace);
			}
			Dictionary<Mural, int> muralIds = new Dictionary<Mural, int>();
			// Ids start at 1 so that 0 stays the wall-face construction id; three kept murals get
			// 1, 2 and 3 in FilterMurals order.
			int muralId = 1;
			foreach (Mural mural in FilterMurals(room.Murals))
			{
				muralIds.Add(mural, muralId++);
				faces.AddRange(mural.Faces);
			}
			List<ShowerDrainGroup> showerGroups = new List<ShowerDrainGroup>();
			List<RoomObject> sanitaryObjects = new List<RoomObject>();
			// Shower drains that are the DrainObject of their ShowerDrainGroup go to showerGroups;
			// other qualifying sanitary objects go to sanitaryObjects.
			CollectSanitaryObjects(room.RoomObjects, sanitaryObjects, showerGroups);
			// Must run before CollectSanitary, which uses the returned object-to-mural map to
			// exclude an object's own mural faces and to back-fill SaniMuralRoomObjId.
			Dictionary<RoomObject, MuralObjectTemplateProperties> muralsByObject = CollectMurals(faceData, murals, muralIds, faces, sanitaryObjects);
			CollectSanitary(faceData, sanitary, sanitaryObjects, faces, muralIds, muralsByObject);
			CollectDecorations(room, faceData, decorations, faces, muralIds);
			// Runs before the walls are sorted because the returned wall owns the last Opening
			// aperture seen, and that wall decides the start face.
			Wall openingWall = CollectApertures(room.Level, faceData, faces, muralIds);
			CollectShowers(faceData, showers, showerGroups, faces, muralIds);
			// Defaults to the room's first wall face and is replaced by whichever side of the
			// opening wall lies in this room. If neither side does, the default stays. The cast
			// requires every entry in WallFaces to be a WallFace.
			WallFace startFace = (WallFace)room.WallFaces[0];
			if (openingWall != null)
			{
				if (openingWall.BackFace.Room == room)
				{
					startFace = openingWall.BackFace;
				}
				else if (openingWall.FrontFace.Room == room)
				{
					startFace = openingWall.FrontFace;
				}
			}
			List<WallFace> sortedFaces = SortWallFaces(startFace, room);
			int wallId = 1;
			// Grows into the bounding rectangle of every sorted wall segment's endpoints, starting
			// from the first segment.
			Rectangle2D roomBounds = null;
			foreach (WallFace wallFace in sortedFaces)
			{
				Segment2D segment2D = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
				if (roomBounds == null)
				{
					roomBounds = new Rectangle2D(segment2D.P1, segment2D.P2);
				}
				else
				{
					roomBounds.Add(segment2D.P1);
					roomBounds.Add(segment2D.P2);
				}
				// Wall ids follow the chain order from SortWallFaces, so id 1 is always the start
				// face.
				walls.Add(new WallObjectTemplateProperties(wallId++, segment2D, wallFace.Wall.Thickness));
			}
			SanitaryTemplateXMLData sanitaryTemplateXMLData = new SanitaryTemplateXMLData();
			List<SanitaryTemplateFaceData> faceDataList = new List<SanitaryTemplateFaceData>();
			// faceData now also holds the faces added by the collectors, including mural faces and
			// any aperture faces outside this room.
			foreach (KeyValuePair<ConstructionFace, SanitaryTemplateFaceData> keyValuePair in faceData)
			{
				faceDataList.Add(keyValuePair.Value);
			}
			(Tile, Tile, Tile) tiles = GetRoomTiles(room);
			// GetRoomTiles returns (main, accent, floor), so Item2 is the accent tile and Item3
			// the floor tile.
			sanitaryTemplateXMLData.FaceData = faceDataList;
			sanitaryTemplateXMLData.Walls = walls;
			sanitaryTemplateXMLData.Sanitary = sanitary;
			sanitaryTemplateXMLData.Decorations = decorations;
			sanitaryTemplateXMLData.Murals = murals;
			sanitaryTemplateXMLData.ShowerGroups = showers;
			sanitaryTemplateXMLData.RoomBounds = roomBounds;
			sanitaryTemplateXMLData.MainTile = tiles.Item1;
			sanitaryTemplateXMLData.FloorTile = tiles.Item3;
			sanitaryTemplateXMLData.AccentTile = tiles.Item2;
			return sanitaryTemplateXMLData;
		}

		private static void CollectSanitaryObjects(RoomObjectCollection roomObjects, List<RoomObject> sanitaryObjects, List<ShowerDrainGroup> showerGroups)
		{
			// MaleUrinal and BathTub are added to the enabled list, so both are collected whatever
			// SanitarySet reports.
			List<SanitarySubCategoryTypes> enabledSanitarySubCategoryTypes = SanitarySet.GetEnabledSanitarySubCategoryTypes();
			enabledSanitarySubCategoryTypes.Add(SanitarySubCategoryTypes.MaleUrinal);
			enabledSanitarySubCategoryTypes.Add(SanitarySubCategoryTypes.BathTub);
			foreach (RoomObject roomObject in roomObjects)
			{
				ISanitary sanitaryObject = roomObject.SanitaryObject;
				if (sanitaryObject != null)
				{
					SanitaryObjectType objectType = sanitaryObject.GetObjectType();
					if (objectType != null && objectType.SubCategory != null)
					{
						// A drain that is its group's DrainObject stands for the whole shower
						// group and skips the normal subcategory check. A grouped drain that is
						// not the DrainObject falls through to that check.
						if (roomObject.Group != null && objectType.SubCategory.Type == SanitarySubCategoryTypes.ShowerDrain)
						{
							ShowerDrainGroup showerDrainGroup = roomObject.Group as ShowerDrainGroup;
							if (showerDrainGroup != null && showerDrainGroup.DrainObject == roomObject)
							{
								showerGroups.Add(showerDrainGroup);
								continue;
							}
						}
						if (!enabledSanitarySubCategoryTypes.Contains(objectType.SubCategory.Type))
						{
							// Objects of types that are not enabled are still kept when their
							// description matches one of these four cabinet or mirror
							// descriptions.
							if (objectType.Description == FrameworkStrings.WASHBASIN_CABINET_SET || objectType.Description == FrameworkStrings.LOWER_CUPBOARDS_WITH_SINK_MOUNTED || objectType.Description == FrameworkStrings.MIRROR_CABINET || objectType.Description == FrameworkStrings.MIRROR_CABINET_WITH_3_DOORS)
							{
								sanitaryObjects.Add(roomObject);
							}
						}
						else
						{
							sanitaryObjects.Add(roomObject);
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps every SanitaryMural. A plain mural is kept only if it is mounted between 0 and
		/// 2000, is at least 30 tall, and is not excluded by ConnectorsHelper. For a grouped
		/// SanitaryMural with foot space enabled, one group mural stacked directly beneath it is
		/// marked as foot space. That mural is then dropped from the result, or skipped when it is
		/// met later.
		/// </summary>
		private static List<Mural> FilterMurals(List<Mural> murals)
		{
			List<Mural> footSpaceMurals = new List<Mural>();
			double minHeight = 30.0;
			double maxMountingHeight = 2000.0;
			List<Mural> result = new List<Mural>();
			foreach (Mural mural in murals)
			{
				if (!footSpaceMurals.Contains(mural))
				{
					if (mural is SanitaryMural)
					{
						result.Add(mural);
						if (mural.Group != null)
						{
							SanitaryMural sanitaryMural = (SanitaryMural)mural;
							if (sanitaryMural.EnabledFootSpace)
							{
								foreach (Mural groupMural in sanitaryMural.Group.Murals)
								{
									// Stacking test: the group mural's top must be within 1 of
									// this mural's base. A mural at 0 with height 150 under one
									// mounted at 150 gives |0 + 150 - 150| = 0, so it qualifies.
									if (groupMural != mural && Math.Abs(groupMural.GlobalMountingHeight + groupMural.Height - mural.GlobalMountingHeight) <= 1.0)
									{
										Area shapeOnGround = groupMural.GetShapeOnGround();
										double fullArea = shapeOnGround.CalculateArea();
										// Intersect changes shapeOnGround in place, so fullArea
										// has to be read first. The difference is the part of the
										// lower footprint outside the upper one, and at most 10
										// counts as fully covered.
										shapeOnGround.Intersect(mural.GetShapeOnGround());
										double commonArea = shapeOnGround.CalculateArea();
										if (Math.Abs(fullArea - commonArea) <= 10.0)
										{
											footSpaceMurals.Add(groupMural);
											if (result.Contains(groupMural))
											{
												result.Remove(groupMural);
												// Only the first qualifying group mural is handled
												// for each sanitary mural.
												break;
											}
											break;
										}
									}
								}
							}
						}
					}
					else if (mural.GlobalMountingHeight >= 0.0 && mural.Height >= minHeight && mural.GlobalMountingHeight <= maxMountingHeight && !ConnectorsHelper.IsExcludedMural(mural))
					{
						result.Add(mural);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Murals with no matching face go to the top-level murals list with global coordinates.
		/// Matched murals are stored only in their face's Murals list, using face-relative
		/// coordinates. Each SanitaryMural is then linked to one collected room object through its
		/// immurement parent, else its group, else footprint containment; the first match wins.
		/// </summary>
		private static Dictionary<RoomObject, MuralObjectTemplateProperties> CollectMurals(Dictionary<ConstructionFace, SanitaryTemplateFaceData> faceData, List<MuralObjectTemplateProperties> murals, Dictionary<Mural, int> muralIds, List<ConstructionFace> faces, List<RoomObject> roomObjects)
		{
			Dictionary<RoomObject, MuralObjectTemplateProperties> muralsByObject = new Dictionary<RoomObject, MuralObjectTemplateProperties>();
			foreach (KeyValuePair<Mural, int> keyValuePair in muralIds)
			{
				MuralObjectTemplateProperties muralObjectTemplateProperties = null;
				(ConstructionFace, Segment2D, double) match = FindNearestFace(keyValuePair.Key, faces, null, false);
				if (match.Item1 == null)
				{
					muralObjectTemplateProperties = new MuralObjectTemplateProperties(keyValuePair.Key, keyValuePair.Value, keyValuePair.Key.GlobalConnector.Location, match.Item2, null)
					{
						Angle = match.Item3
					};
					murals.Add(muralObjectTemplateProperties);
				}
				else
				{
					// Every wall face was registered up front, so a face missing here came from a
					// kept mural's Faces list. The muralIds indexer needs that mural to have an
					// id.
					if (!faceData.ContainsKey(match.Item1))
					{
						Mural mural = match.Item1.Construction as Mural;
						int constructionId = 0;
						int faceIndex = -1;
						if (mural != null)
						{
							constructionId = muralIds[mural];
							faceIndex = mural.Faces.IndexOf(match.Item1);
						}
						faceData.Add(match.Item1, new SanitaryTemplateFaceData(match.Item1, constructionId, faceIndex));
					}
					SanitaryTemplateFaceData sanitaryTemplateFaceData = faceData[match.Item1];
					Point2D pt = keyValuePair.Key.GlobalConnector.Location.ToPointXY();
					Point2D point2D = sanitaryTemplateFaceData.Segment.Project(pt);
					// Signed distance along the face from segment P1 to the connector's
					// projection. For segment (0,0)-(100,0) and connector (40,25), the projection
					// is (40,0), giving actualDistance 40 and localDistance 25. For connector
					// (-10,5), the projection vector opposes the segment, giving -10.
					double actualDistance = (new Vector2D(sanitaryTemplateFaceData.Segment.P1, point2D) * sanitaryTemplateFaceData.Segment.Vector < 0.0 ? -1 : 1) * sanitaryTemplateFaceData.Segment.P1.Distance(point2D);
					double localDistance = pt.Distance(point2D);
					Segment2D segment = sanitaryTemplateFaceData.Segment;
					// Z is stored relative to the mounting height of the face's construction, not
					// as a global height.
					muralObjectTemplateProperties = new MuralObjectTemplateProperties(keyValuePair.Key, keyValuePair.Value, new Point3D(actualDistance, localDistance, keyValuePair.Key.GlobalConnector.Location.Z - sanitaryTemplateFaceData.Face.Construction.GlobalMountingHeight), match.Item2, segment);
					muralObjectTemplateProperties.Angle = match.Item3;
					// Copies the face's construction id and face index, which are 0 and -1 for
					// wall faces.
					muralObjectTemplateProperties.MuralID = sanitaryTemplateFaceData.ConstructionID;
					muralObjectTemplateProperties.MuralFaceID = sanitaryTemplateFaceData.FaceId;
					faceData[match.Item1].Murals.Add(muralObjectTemplateProperties);
				}
				if (muralObjectTemplateProperties != null && keyValuePair.Key is SanitaryMural)
				{
					SanitaryMural sanitaryMural = (SanitaryMural)keyValuePair.Key;
					if (sanitaryMural.SanitaryImmurementParent != null)
					{
						// Each room object can be linked to at most one mural; Dictionary.Add
						// throws if a second mural resolves to the same object.
						muralsByObject.Add(sanitaryMural.SanitaryImmurementParent, muralObjectTemplateProperties);
					}
					else if (sanitaryMural.Group != null)
					{
						foreach (RoomObject groupObject in sanitaryMural.Group.RoomObjects)
						{
							// Only group members that are among the collected sanitary objects are
							// linked, and the first one found wins.
							if (roomObjects.Contains(groupObject))
							{
								muralsByObject.Add(groupObject, muralObjectTemplateProperties);
								break;
							}
						}
					}
					else
					{
						Area shapeOnGround = keyValuePair.Key.GetShapeOnGround();
						foreach (RoomObject roomObject in roomObjects)
						{
							// Fallback link: the first collected object whose ground-footprint
							// bounds centre lies inside this mural's footprint.
							if (shapeOnGround.Contains(roomObject.GetShapeOnGround().GetBounds().Center))
							{
								muralsByObject.Add(roomObject, muralObjectTemplateProperties);
								break;
							}
						}
					}
				}
			}
			return muralsByObject;
		}

		private static void CollectSanitary(Dictionary<ConstructionFace, SanitaryTemplateFaceData> faceData, List<SanitaryObjectTemplateProperties> sanitary, List<RoomObject> roomObjects, List<ConstructionFace> faces, Dictionary<Mural, int> muralIds, Dictionary<RoomObject, MuralObjectTemplateProperties> muralsByObject)
		{
			int objectId = 1;
			foreach (RoomObject roomObject in roomObjects)
			{
				// The object's own mural is passed as excludedMural so its faces cannot be chosen
				// as the object's nearest face.
				Mural mural = muralsByObject.ContainsKey(roomObject) ? muralsByObject[roomObject].Mural : null;
				(ConstructionFace, Segment2D, double) match = FindNearestFace(roomObject, faces, mural, false);
				if (match.Item1 == null)
				{
					// Unattached and attached objects draw from one counter, so sanitary ids are
					// consecutive across both cases.
					SanitaryObjectTemplateProperties sanitaryObjectTemplateProperties = new SanitaryObjectTemplateProperties(roomObject, objectId++, roomObject.GlobalConnector.Location, match.Item2, null);
					sanitaryObjectTemplateProperties.Angle = match.Item3;
					sanitary.Add(sanitaryObjectTemplateProperties);
				}
				else
				{
					if (!faceData.ContainsKey(match.Item1))
					{
						Mural faceMural = match.Item1.Construction as Mural;
						int constructionId = 0;
						int faceIndex = -1;
						if (faceMural != null)
						{
							constructionId = muralIds[faceMural];
							faceIndex = faceMural.Faces.IndexOf(match.Item1);
						}
						faceData.Add(match.Item1, new SanitaryTemplateFaceData(match.Item1, constructionId, faceIndex));
					}
					SanitaryTemplateFaceData sanitaryTemplateFaceData = faceData[match.Item1];
					Point2D pt = roomObject.GlobalConnector.Location.ToPointXY();
					Point2D point2D = sanitaryTemplateFaceData.Segment.Project(pt);
					double actualDistance = (new Vector2D(sanitaryTemplateFaceData.Segment.P1, point2D) * sanitaryTemplateFaceData.Segment.Vector < 0.0 ? -1 : 1) * sanitaryTemplateFaceData.Segment.P1.Distance(point2D);
					double distance = pt.Distance(point2D);
					// The distance is negated when the step from the connector onto the face
					// points along the negated face normal, so objects on opposite sides of the
					// face get opposite signs.
					Vector2D inwardNormal = -match.Item1.Normal;
					if (new Vector2D(pt, point2D) * inwardNormal > 0.0)
					{
						distance *= -1.0;
					}
					// Objects within 30 on the positive side, and not backed by a mural, are
					// snapped flush to 0. For example, 12 becomes 0, while 45 and -5 stay as they
					// are. An object with a mural at 12 also keeps 12.
					double localDistance = (distance > 0.0 && distance < 30.0 && !muralsByObject.ContainsKey(roomObject)) ? 0.0 : distance;
					SanitaryObjectTemplateProperties sanitaryObjectTemplateProperties2 = new SanitaryObjectTemplateProperties(roomObject, objectId++, new Point3D(actualDistance, localDistance, roomObject.GlobalConnector.Location.Z), match.Item2, sanitaryTemplateFaceData.Segment);
					sanitaryObjectTemplateProperties2.Angle = match.Item3;
					sanitaryObjectTemplateProperties2.MuralID = sanitaryTemplateFaceData.ConstructionID;
					sanitaryObjectTemplateProperties2.MuralFaceID = sanitaryTemplateFaceData.FaceId;
					faceData[match.Item1].RoomObjects.Add(sanitaryObjectTemplateProperties2);
				}
				if (muralsByObject.ContainsKey(roomObject))
				{
					// objectId was already incremented when this object's properties were created,
					// so objectId - 1 is this object's id.
					muralsByObject[roomObject].SaniMuralRoomObjId = objectId - 1;
				}
			}
		}

		/// <summary>
		/// Scans every room object, not only the collected sanitary ones. It keeps the Furniture
		/// category, plus the Base category only for SinkMixtures and PipeSupports. Objects without
		/// a subcategory or category are skipped. Decoration ids use their own counter starting at
		/// 1.
		/// </summary>
		private static void CollectDecorations(Room room, Dictionary<ConstructionFace, SanitaryTemplateFaceData> faceData, List<SanitaryObjectTemplateProperties> decorations, List<ConstructionFace> faces, Dictionary<Mural, int> muralIds)
		{
			int objectId = 1;
			foreach (RoomObject roomObject in room.RoomObjects)
			{
				ISanitary sanitaryObject = roomObject.SanitaryObject;
				if (sanitaryObject != null)
				{
					SanitaryObjectType objectType = sanitaryObject.GetObjectType();
					if (objectType != null)
					{
						if (objectType.SubCategory?.Category != null)
						{
							SanitaryCategoryTypes type = objectType.SubCategory.Category.Type;
							if (objectType.SubCategory.Category.Type != SanitaryCategoryTypes.Furniture)
							{
								if (type != SanitaryCategoryTypes.Base)
								{
									continue;
								}
								SanitarySubCategoryTypes subCategoryType = objectType.SubCategory.Type;
								if (subCategoryType != SanitarySubCategoryTypes.SinkMixtures && subCategoryType != SanitarySubCategoryTypes.PipeSupports)
								{
									continue;
								}
							}
							(ConstructionFace, Segment2D, double) match = FindNearestFace(roomObject, faces, null, true);
							if (match.Item1 == null)
							{
								SanitaryObjectTemplateProperties sanitaryObjectTemplateProperties = new SanitaryObjectTemplateProperties(roomObject, objectId++, roomObject.GlobalConnector.Location, match.Item2, null);
								sanitaryObjectTemplateProperties.Angle = match.Item3;
								decorations.Add(sanitaryObjectTemplateProperties);
							}
							else
							{
								if (!faceData.ContainsKey(match.Item1))
								{
									Mural mural = match.Item1.Construction as Mural;
									int constructionId = 0;
									int faceIndex = -1;
									if (mural != null)
									{
										constructionId = muralIds[mural];
										faceIndex = mural.Faces.IndexOf(match.Item1);
									}
									faceData.Add(match.Item1, new SanitaryTemplateFaceData(match.Item1, constructionId, faceIndex));
								}
								SanitaryTemplateFaceData sanitaryTemplateFaceData = faceData[match.Item1];
								Point2D pt = roomObject.GlobalConnector.Location.ToPointXY();
								Point2D point2D = sanitaryTemplateFaceData.Segment.Project(pt);
								double actualDistance = (new Vector2D(sanitaryTemplateFaceData.Segment.P1, point2D) * sanitaryTemplateFaceData.Segment.Vector < 0.0 ? -1 : 1) * sanitaryTemplateFaceData.Segment.P1.Distance(point2D);
								double distance = pt.Distance(point2D);
								// The side is taken from the face segment's own normal rather than
								// the face's Normal property used for sanitary objects.
								Vector2D inwardNormal = -sanitaryTemplateFaceData.Segment.Vector.Normal();
								if (new Vector2D(pt, point2D) * inwardNormal > 0.0)
								{
									distance *= -1.0;
								}
								// The flush-snap threshold is 20 here, with no mural condition: 15
								// becomes 0, while 20 and -3 stay as they are.
								double localDistance = (distance > 0.0 && distance < 20.0) ? 0.0 : distance;
								SanitaryObjectTemplateProperties sanitaryObjectTemplateProperties2 = new SanitaryObjectTemplateProperties(roomObject, objectId++, new Point3D(actualDistance, localDistance, roomObject.GlobalConnector.Location.Z), match.Item2, sanitaryTemplateFaceData.Segment);
								sanitaryObjectTemplateProperties2.Angle = match.Item3;
								sanitaryObjectTemplateProperties2.MuralID = sanitaryTemplateFaceData.ConstructionID;
								sanitaryObjectTemplateProperties2.MuralFaceID = sanitaryTemplateFaceData.FaceId;
								faceData[match.Item1].Decorations.Add(sanitaryObjectTemplateProperties2);
							}
						}
					}
				}
			}
		}

		private static void CollectShowers(Dictionary<ConstructionFace, SanitaryTemplateFaceData> faceData, List<ShowerObjectTemplateProperties> showers, List<ShowerDrainGroup> showerGroups, List<ConstructionFace> faces, Dictionary<Mural, int> muralIds)
		{
			int showerId = 1;
			foreach (ShowerDrainGroup showerDrainGroup in showerGroups)
			{
				(ConstructionFace, Segment2D, double) match = FindNearestFace(showerDrainGroup.CutObject, faces, null, false);
				if (match.Item1 == null)
				{
					ShowerObjectTemplateProperties showerObjectTemplateProperties = new ShowerObjectTemplateProperties(showerDrainGroup.GetProperties(), showerId++, showerDrainGroup.CutObject.GlobalConnector.Location, match.Item2, null);
					showerObjectTemplateProperties.Angle = match.Item3;
					showers.Add(showerObjectTemplateProperties);
				}
				else
				{
					if (!faceData.ContainsKey(match.Item1))
					{
						Mural mural = match.Item1.Construction as Mural;
						int constructionId = 0;
						int faceIndex = -1;
						if (mural != null)
						{
							constructionId = muralIds[mural];
							faceIndex = mural.Faces.IndexOf(match.Item1);
						}
						faceData.Add(match.Item1, new SanitaryTemplateFaceData(match.Item1, constructionId, faceIndex));
					}
					SanitaryTemplateFaceData sanitaryTemplateFaceData = faceData[match.Item1];
					Point2D pt = showerDrainGroup.CutObject.GlobalConnector.Location.ToPointXY();
					Point2D point2D = sanitaryTemplateFaceData.Segment.Project(pt);
					double actualDistance = (new Vector2D(sanitaryTemplateFaceData.Segment.P1, point2D) * sanitaryTemplateFaceData.Segment.Vector < 0.0 ? -1 : 1) * sanitaryTemplateFaceData.Segment.P1.Distance(point2D);
					double distance = pt.Distance(point2D);
					// The distance is unsigned, so any shower within 30 of its face is snapped
					// flush: 25 becomes 0, while 31 stays.
					double localDistance = (distance < 30.0) ? 0.0 : distance;
					ShowerObjectTemplateProperties showerObjectTemplateProperties2 = new ShowerObjectTemplateProperties(showerDrainGroup.GetProperties(), showerId++, new Point3D(actualDistance, localDistance, showerDrainGroup.CutObject.GlobalConnector.Location.Z), match.Item2, sanitaryTemplateFaceData.Segment);
					showerObjectTemplateProperties2.Angle = match.Item3;
					showerObjectTemplateProperties2.MuralID = sanitaryTemplateFaceData.ConstructionID;
					showerObjectTemplateProperties2.MuralFaceID = sanitaryTemplateFaceData.FaceId;
					faceData[match.Item1].Showers.Add(showerObjectTemplateProperties2);
				}
			}
		}

		/// <summary>
		/// Collects vertical doors and openings from the whole level. Apertures in murals dropped
		/// by FilterMurals are skipped. Faces from other rooms can be added to faceData here. The
		/// returned wall is the owner of the last Opening processed, so later openings overwrite
		/// earlier ones.
		/// </summary>
		private static Wall CollectApertures(Level level, Dictionary<ConstructionFace, SanitaryTemplateFaceData> faceData, List<ConstructionFace> faces, Dictionary<Mural, int> muralIds)
		{
			Wall result = null;
			int apertureId = 1;
			foreach (Aperture aperture in level.Apertures)
			{
				if (aperture.OpeningType == OpeningType.Door || aperture.OpeningType == OpeningType.Opening)
				{
					if (!aperture.IsHorizontal())
					{
						IAperturable owner = aperture.Owner;
						if (owner is Mural && !muralIds.ContainsKey((Mural)owner))
						{
							continue;
						}
						if (aperture.OpeningType == OpeningType.Opening && owner is Wall)
						{
							result = (Wall)owner;
						}
						// The back half's face is preferred, and the front half's face is used
						// only when the back has none.
						ConstructionFace constructionFace = aperture.BackHalf?.Face;
						if (constructionFace == null)
						{
							constructionFace = aperture.FrontHalf?.Face;
						}
						ConstructionFace apertureFace = constructionFace;
						if (apertureFace != null)
						{
							Plane basePlane = aperture.BasePlane;
							// The aperture runs along the base plane's X axis. With Distance 50
							// and Width 90, it spans 50 to 140 from the base point.
							Point3D startPoint = basePlane.BasePoint + aperture.Distance * basePlane.OrtX;
							Point3D endPoint = startPoint + aperture.Width * basePlane.OrtX;
							// When both halves have faces and the back face runs against OrtX, the
							// front face is used, so the record sits on the face whose direction
							// matches the plane's X axis.
							if (aperture.BackHalf?.Face != null && aperture.FrontHalf?.Face != null && apertureFace.GlobalDirection * new Vector2D(basePlane.OrtX.X, basePlane.OrtX.Y) < 0.0)
							{
								apertureFace = aperture.FrontHalf.Face;
							}
							if (!faceData.ContainsKey(apertureFace))
							{
								Mural mural = apertureFace.Construction as Mural;
								int constructionId = 0;
								int faceIndex = -1;
								if (mural != null)
								{
									constructionId = muralIds[mural];
									faceIndex = mural.Faces.IndexOf(apertureFace);
								}
								faceData.Add(apertureFace, new SanitaryTemplateFaceData(apertureFace, constructionId, faceIndex));
							}
							SanitaryTemplateFaceData sanitaryTemplateFaceData = faceData[apertureFace];
							Segment2D segment = sanitaryTemplateFaceData.Segment;
							Point2D projectedStart = segment.Project(startPoint.ToPointXY());
							Point2D projectedEnd = segment.Project(endPoint.ToPointXY());
							Segment2D segment2D = new Segment2D(projectedStart, projectedEnd);
							// The projected span is flipped to run the same way as the face
							// segment. For face (0,0)-(400,0), projected (300,0)-(210,0) becomes
							// (210,0)-(300,0), giving a distance of 210.
							if (segment2D.Vector * segment.Vector < 0.0)
							{
								segment2D = new Segment2D(projectedEnd, projectedStart);
							}
							double distance = segment.P1.Distance(segment2D.P1);
							// The offset from the face is always 0, and Z is the aperture's own
							// MountingHeight.
							ApertureObjectTemplateProperties apertureObjectTemplateProperties = new ApertureObjectTemplateProperties(aperture, apertureId++, new Point3D(distance, 0.0, aperture.MountingHeight), segment2D, segment);
							apertureObjectTemplateProperties.MuralID = sanitaryTemplateFaceData.ConstructionID;
							apertureObjectTemplateProperties.MuralFaceID = sanitaryTemplateFaceData.FaceId;
							faceData[apertureFace].Apertures.Add(apertureObjectTemplateProperties);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Orders faces into connected runs by matching endpoints within a tolerance of 1. It first
		/// grows forward from startFace. When no successor is found, it grows backward from the
		/// chain head. When that also fails, the chain goes to the result and a new chain starts
		/// from remaining[0], which is only ever grown backward. For A(0→1), B(1→2), C(2→0)
		/// starting at B, the result is B, C, A.
		/// </summary>
		private static List<WallFace> SortWallFaces(WallFace startFace, Room room)
		{
			List<WallFace> result = new List<WallFace>();
			List<WallFace> remaining = new List<WallFace>();
			foreach (ConstructionFace constructionFace in room.WallFaces)
			{
				remaining.Add((WallFace)constructionFace);
			}
			remaining.Remove(startFace);
			List<WallFace> chain = new List<WallFace>();
			chain.Add(startFace);
			while (remaining.Count > 0)
			{
				// previousFace is unchanged after the scan when no face starts where the current
				// face ends.
				WallFace previousFace = startFace;
				for (int i = 0; i < remaining.Count; i++)
				{
					if (startFace.EndPoint.Equals(remaining[i].StartPoint, 1.0))
					{
						chain.Add(remaining[i]);
						startFace = remaining[i];
						remaining.RemoveAt(i);
						break;
					}
				}
				if (previousFace == startFace && remaining.Count > 0)
				{
					startFace = chain[0];
					while (remaining.Count > 0)
					{
						previousFace = startFace;
						for (int j = 0; j < remaining.Count; j++)
						{
							if (startFace.StartPoint.Equals(remaining[j].EndPoint, 1.0))
							{
								// Matching faces are prepended, so the chain stays in start-to-end
								// order as it grows backward.
								chain.Insert(0, remaining[j]);
								startFace = remaining[j];
								remaining.RemoveAt(j);
								break;
							}
						}
						if (previousFace == startFace)
						{
							result.AddRange(chain);
							// chain becomes null when the last face has been consumed, which is
							// why the final append checks for null.
							chain = null;
							if (remaining.Count > 0)
							{
								startFace = remaining[0];
								chain = new List<WallFace>();
								chain.Add(startFace);
								remaining.RemoveAt(0);
							}
						}
					}
				}
			}
			if (chain != null && chain.Count > 0)
			{
				result.AddRange(chain);
			}
			return result;
		}

		/// <summary>
		/// Returns the chosen face, the element's span projected onto it, and an angle in degrees.
		/// A side-face connection to a candidate face is tried first. Then faces are scanned: for
		/// non-decoration matches, the first suitably aligned face within 500 is returned at once;
		/// otherwise the nearest candidate under 1500 is used. When nothing matches, the face is
		/// null and the element's own span and connector rotation are returned.
		/// </summary>
		private static (ConstructionFace, Segment2D, double) FindNearestFace(RoomElement element, List<ConstructionFace> faces, Mural excludedMural = null, bool isDecoration = false)
		{
			double maxDistance = 500.0;
			double maxAngle = 30.0;
			Point2D startPoint = element.GlobalConnector.Location.ToPointXY();
			// The element's width axis runs from its connector to the local point (Width, 0)
			// transformed to global coordinates.
			Point2D endPoint = element.GetMatrix2D().Transform(new Point2D(element.Width, 0.0));
			SideFaceConnector sideFaceConnector = element.Connector as SideFaceConnector;
			if (sideFaceConnector != null && sideFaceConnector.Face != null && !double.IsNaN(sideFaceConnector.Face.Length) && faces.Contains(sideFaceConnector.Face))
			{
				// RoomObjects are judged by their own Angle and other elements by the connector's
				// RotationZ. This shortcut still returns element.Angle.
				double angle = ((element is RoomObject) ? element.Angle : sideFaceConnector.RotationZ);
				double maxOffset = isDecoration ? maxDistance : 100.0;
				// Decorations pass at any angle with Location.Y up to 500; other elements need
				// |angle| < 30 and Location.Y up to 100.
				if (isDecoration || Math.Abs(angle) < maxAngle)
				{
					if (element.Location.Y <= maxOffset)
					{
						return new ValueTuple<ConstructionFace, Segment2D, double>(sideFaceConnector.Face, new Segment2D(startPoint, endPoint), element.Angle);
					}
				}
				// Accepts angles within 1 degree of a multiple of 90. Because C# % keeps the sign,
				// 90 gives 0, 179.5 gives 89.5 (0.5 from 90), and -270.4 gives -0.4; all three
				// pass.
				if (Math.Abs(angle % 90.0) < 1.0 || Math.Abs(Math.Abs(angle % 90.0) - 90.0) < 1.0)
				{
					if (element.Location.Y < element.Width + 10.0)
					{
						// For right-angled elements, the returned span runs along the element's
						// depth: from the connector to the local point (0, Thickness), both
						// projected onto the face line.
						Point2D depthPoint = element.GetMatrix2D().Transform(new Point2D(0.0, element.Thickness));
						StreightLine2D streightLine2D = new Segment2D(sideFaceConnector.Face.GlobalStartPoint, sideFaceConnector.Face.GlobalEndPoint);
						startPoint = streightLine2D.Project(startPoint);
						endPoint = streightLine2D.Project(depthPoint);
						return new ValueTuple<ConstructionFace, Segment2D, double>(sideFaceConnector.Face, new Segment2D(startPoint, endPoint), sideFaceConnector.RotationZ);
					}
				}
			}
			ConstructionFace result = null;
			Vector2D direction = new Vector2D(startPoint, endPoint);
			direction.Normalize();
			double nearestDistance = 1500.0;
			foreach (ConstructionFace constructionFace in faces)
			{
				// Skips the element's own faces, faces of a mural attached through a FaceConnector
				// to a face of the element, and faces of excludedMural.
				if (constructionFace.Construction != element)
				{
					Mural mural = constructionFace.Construction as Mural;
					if (mural != null)
					{
						FaceConnector faceConnector = mural.Connector as FaceConnector;
						if ((faceConnector != null && faceConnector.Face.Construction == element) || (excludedMural != null && excludedMural.Faces.Contains(constructionFace)))
						{
							continue;
						}
					}
					Construction construction = constructionFace.Construction;
					double globalMountingHeight = construction.GlobalMountingHeight;
					// The height ranges must overlap. An element at 0 with height 800 never
					// matches a construction mounted at 900, since 900 ≤ 800 fails.
					if (globalMountingHeight <= element.GlobalMountingHeight + element.Height && globalMountingHeight + construction.Height >= element.GlobalMountingHeight)
					{
						Vector2D globalDirection = constructionFace.GlobalDirection;
						// GetAngle's radian result is converted to degrees so it can be compared
						// with maxAngle.
						double faceAngle = globalDirection.GetAngle(direction) * 180.0 / 3.141592653589793;
						if (element.Connector is FreeObjectConnector)
						{
							if (!(constructionFace.Construction is Mural))
							{
								Segment2D segment2D = new Segment2D(constructionFace.GlobalStartPoint, constructionFace.GlobalEndPoint);
								// Free-standing elements accept faces running either way within 30
								// degrees, and decorations accept any angle. The non-short-circuit
								// | evaluates both operands.
								if (((direction * globalDirection < 0.0 && Math.Abs(faceAngle - 180.0) < maxAngle) || (direction * globalDirection > 0.0 && Math.Abs(faceAngle) < maxAngle)) | isDecoration)
								{
									Point2D projectedStart = segment2D.Project(startPoint);
									double distance = projectedStart.Distance(startPoint);
									if (distance < maxDistance)
									{
										Point2D projectedEnd = segment2D.Project(endPoint);
										// Decorations at a truncated multiple of 90 degrees keep
										// scanning for the nearest face instead of taking the
										// first match.
										if (isDecoration && Math.Abs((int)faceAngle % 90) < 1)
										{
											if (distance < nearestDistance)
											{
												result = constructionFace;
												nearestDistance = distance;
											}
										}
										else
										{
											return new ValueTuple<ConstructionFace, Segment2D, double>(constructionFace, new Segment2D(projectedStart, projectedEnd), faceAngle);
										}
									}
									if (distance < nearestDistance)
									{
										result = constructionFace;
										nearestDistance = distance;
									}
								}
								else if (Math.Abs(direction * globalDirection) < 0.001 && Math.Abs(Math.Abs(faceAngle) - 90.0) < 5.0)
								{
									Point2D projectedStart = segment2D.Project(startPoint);
									double distance = projectedStart.Distance(startPoint);
									if (distance < nearestDistance)
									{
										result = constructionFace;
										nearestDistance = distance;
									}
								}
							}
						}
						else if (direction * globalDirection > 0.0 && Math.Abs(faceAngle) < maxAngle)
						{
							Segment2D faceSegment = new Segment2D(constructionFace.GlobalStartPoint, constructionFace.GlobalEndPoint);
							Point2D projectedStart = faceSegment.Project(startPoint);
							double distance = projectedStart.Distance(startPoint);
							if (distance < maxDistance)
							{
								Point2D projectedEnd = faceSegment.Project(endPoint);
								return new ValueTuple<ConstructionFace, Segment2D, double>(constructionFace, new Segment2D(projectedStart, projectedEnd), faceAngle);
							}
							if (distance < nearestDistance)
							{
								result = constructionFace;
								nearestDistance = distance;
							}
						}
					}
				}
			}
			if (result != null)
			{
				Segment2D resultSegment = new Segment2D(result.GlobalStartPoint, result.GlobalEndPoint);
				Point2D resultStart = resultSegment.Project(startPoint);
				Point2D resultEnd = resultSegment.Project(endPoint);
				Vector2D resultDirection = result.GlobalDirection;
				double resultAngle = resultDirection.GetAngle(direction) * 180.0 / 3.141592653589793;
				// The int cast truncates, so 90.7 and 0.9 both count as right angles, while 45
				// does not. For right angles, the end point becomes the projected depth point.
				if (Math.Abs((int)resultAngle % 90) < 1)
				{
					resultEnd = resultSegment.Project(element.GetMatrix2D().Transform(new Point2D(0.0, element.Thickness)));
				}
				return new ValueTuple<ConstructionFace, Segment2D, double>(result, new Segment2D(resultStart, resultEnd), resultAngle);
			}
			return new ValueTuple<ConstructionFace, Segment2D, double>(null, new Segment2D(startPoint, endPoint), element.GlobalConnector.RotationZ);
		}

		/// <summary>
		/// The floor tile is the main tile of the floor's biggest tiled region. Over floor and wall
		/// surfaces whose main region is a master, region areas are summed per tile id. Regions
		/// with one of the five accent allocations are summed separately. The largest sum wins in
		/// each group. Tiles are reloaded from TileDBManager by id.
		/// </summary>
		private static (Tile, Tile, Tile) GetRoomTiles(Room room)
		{
			Tile mainTile = null;
			Tile accentTile = null;
			Tile floorTile = null;
			if (room == null)
			{
				return new ValueTuple<Tile, Tile, Tile>(mainTile, accentTile, floorTile);
			}
			// room.Floor and its Surface are dereferenced without a null check.
			TiledRegion tiledRegion = room.Floor.Surface.GetBiggestTiledRegion();
			if (tiledRegion != null && tiledRegion.TilingSchema != null)
			{
				floorTile = tiledRegion.TilingSchema.MainTile;
			}
			List<RegionAllocationTypes> accentAllocations = new List<RegionAllocationTypes>
			{
				RegionAllocationTypes.WASHBASIN,
				RegionAllocationTypes.WASHBASIN_CHRISTIAN_SET,
				RegionAllocationTypes.WC1BASE_LEFT,
				RegionAllocationTypes.WC1BASE_RIGHT,
				RegionAllocationTypes.BELOW_BY_THE_WASHBASIN
			};
			Dictionary<uint, double> mainAreas = new Dictionary<uint, double>();
			Dictionary<uint, double> accentAreas = new Dictionary<uint, double>();
			foreach (Surface surface in room.AllSurfaces)
			{
				if (surface.Type == SurfaceType.Floor || surface.Type == SurfaceType.Wall)
				{
					if (surface.MainRegion.IsMaster)
					{
						// The cast requires a master main region to be a ContainerRegion.
						foreach (Region region in ((ContainerRegion)surface.MainRegion).RegionsInHiererhy)
						{
							TiledRegion regionTiled = region as TiledRegion;
							if (regionTiled != null && region.Area != null)
							{
								Tile tile = regionTiled.TilingSchema?.MainTile;
								if (tile != null)
								{
									if (accentAllocations.Contains(regionTiled.AllocationType))
									{
										if (accentAreas.ContainsKey(tile.TileID))
										{
											accentAreas[tile.TileID] += region.Area.CalculateArea();
										}
										else
										{
											accentAreas.Add(tile.TileID, region.Area.CalculateArea());
										}
									}
									else if (mainAreas.ContainsKey(tile.TileID))
									{
										mainAreas[tile.TileID] += region.Area.CalculateArea();
									}
									else
									{
										mainAreas.Add(tile.TileID, region.Area.CalculateArea());
									}
								}
							}
						}
					}
				}
			}
			double largestArea = 0.0;
			foreach (KeyValuePair<uint, double> keyValuePair in mainAreas)
			{
				// A strict greater-than keeps the first tile on ties, and an area of 0 is never
				// chosen, leaving the tile null.
				if (keyValuePair.Value > largestArea)
				{
					largestArea = keyValuePair.Value;
					mainTile = TileDBManager.Instance.GetTileByID(keyValuePair.Key);
				}
			}
			largestArea = 0.0;
			// The main tile is dropped from the accent candidates only when another accent tile
			// exists. Accent areas {A: 2.0, B: 1.5} with main A give accent B, while {A: 2.0}
			// alone gives accent A, the same as the main tile.
			if (accentAreas.Count > 1 && mainTile != null && accentAreas.ContainsKey(mainTile.TileID))
			{
				accentAreas.Remove(mainTile.TileID);
			}
			foreach (KeyValuePair<uint, double> keyValuePair2 in accentAreas)
			{
				if (keyValuePair2.Value > largestArea)
				{
					largestArea = keyValuePair2.Value;
					accentTile = TileDBManager.Instance.GetTileByID(keyValuePair2.Key);
				}
			}
			return new ValueTuple<Tile, Tile, Tile>(mainTile, accentTile, floorTile);
		}
	}
}
