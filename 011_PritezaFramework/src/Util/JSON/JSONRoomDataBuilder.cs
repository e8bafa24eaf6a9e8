/*
 * Turns a room-planning document into a JSON tree and writes it to a file encoded by
 * IDMManufacturerDBManager. ReadFromFile decodes such a file with the same manager and parses the
 * text back into a JObject. CreateData walks the land area's buildings, levels and rooms. For each
 * room it gathers walls, roofs, roof dormers, murals, apertures, sanitary room objects, shower
 * drain groups and tile areas through static Create and Write helpers, each building or filling
 * the JSON for one kind of model object. The mural pass must run before the room object pass,
 * because it fills the sanitary-mural and cut-out lists that CreateRoomObject checks.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.IO;
using Priteza.Framework.DB.IDM;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;

namespace Priteza.Framework.Util.JSON
{
	/// <summary>
	/// Builds and saves the JSON room export. Save and CreateData are instance methods, reached
	/// through the lazily created Instance, and all helpers they use are static.
	/// </summary>
	public class JSONRoomDataBuilder
	{
		/// <summary>
		/// Key names of the JSON tree. This key holds the export format's own version, fixed at
		/// "0.1" in CreateData, as opposed to DOCUMENT_VERSION, which copies the document's
		/// version.
		/// </summary>
		public const string VERSION = "version";

		public const string ID = "id";
		public const string DOCUMENT_VERSION = "document_version";
		public const string LAND_AREA = "land_area";
		public const string BUILDINGS = "buildings";
		public const string LEVELS = "levels";

		/// <summary>
		/// Keys inside a level and a room; each room key except HEIGHT and WALLS is written only
		/// when its array is not empty.
		/// </summary>
		public const string FLOOR_HEIGHT = "floor_height";
		public const string CEIL_HEIGHT = "ceil_height";
		public const string ROOMS = "rooms";
		public const string WALLS = "walls";
		public const string ROOFS = "roofs";
		public const string ROOF_DORMERS = "roofDormers";
		public const string MURALS = "murals";
		public const string DOORS = "doors";
		public const string WINDOWS = "windows";
		public const string NICHES = "niches";
		public const string HOLES = "holes";
		public const string ROOM_OBJECTS = "room_objects";
		public const string SHOWER_DRAIN_GROUPS = "shower_drain_groups";

		/// <summary>
		/// Keys of the per-room tile arrays, whose entries each hold a summed area and a tile
		/// description.
		/// </summary>
		public const string FLOOR_TILES = "floor_tiles";
		public const string WALL_TILES = "wall_tiles";

		/// <summary>
		/// Property keys shared by walls, apertures, objects, murals, face shapes and drains; X, Y
		/// and Z are also the literal strings used for point coordinates.
		/// </summary>
		public const string HEIGHT = "height";
		public const string START = "start";
		public const string END = "end";
		public const string THICKNESS = "thickness";
		public const string WIDTH = "width";
		public const string DEPTH = "depth";
		public const string SIZE = "size";
		public const string X = "x";
		public const string Y = "y";
		public const string Z = "z";
		public const string MOUNTING_HEIGHT = "mounting_height";
		public const string CENTER_LOCATION = "center_location";
		public const string TYPE = "type";
		public const string OPENING_DIRECTION = "opening_direction";
		public const string HINGES_DIRECTION = "hinges_direction";
		public const string FILE_NAME = "file_name";
		public const string ORDER_NUMBER = "order_number";
		public const string BRAND_ID = "brand_id";
		public const string LOCATION = "location";
		public const string ANGLE = "angle";
		public const string CONNECTOR_TYPE = "connector_type";
		public const string TYPE_ID = "type_id";
		public const string OBJECT_ID = "object_id";
		public const string DATABASE_TYPE = "database_type";
		public const string HAS_CUTUOT = "has_cutout";
		public const string HAS_SANI_MURAL = "has_sani_mural";
		public const string AREA = "area";
		public const string TILE = "tile";
		public const string FACES = "faces";
		public const string POINT = "point";
		public const string EXTENT = "extent";
		public const string CTRL_PT1 = "ctrl_pt1";
		public const string CTRL_PT2 = "ctrl_pt2";
		public const string IS_HORIZONTAL = "is_horizontal";
		public const string DRAIN = "drain";
		public const string SLOPES_COUNT = "slopes_count";
		public const string SLOPE_HEIGHT_PERCENTAGE = "slope_height_percentage";
		public const string USE_METAL_PROFILE = "use_metal_profile";

		/// <summary>
		/// Values written as strings under CONNECTOR_TYPE. GetConnectorType picks one from the
		/// runtime type of an object's connector.
		/// </summary>
		public enum ConnectorTypes
		{
			WallFace,
			MuralFace,
			SideFace,
			TopFace,
			Corner,
			Socket,
			Ceiling,
			ObjectFree,
			CONTACT_ANALYZER
		}

		/// <summary>
		/// Values written as strings under a mural's TYPE; CreateData chooses one from the mural's
		/// runtime type.
		/// </summary>
		public enum MuralTypes
		{
			Standard,
			Column,
			Corner,
			Free,
			RoofCornerStandard,
			RoofCornerTriangular,
			NONE,
			ROOF_NEED,
			ROOF_SWALE
		}

		/// <summary>
		/// Values written as strings under TYPE for each face part that CreateFaces emits.
		/// </summary>
		public enum ShapePartTypes
		{
			Line2D,
			Arc2D,
			CubicCurve2D,
			QuadCurve2D
		}

		/// <summary>
		/// Extension that ReadFromFile demands before it opens a file. Save writes to whatever path
		/// it is given.
		/// </summary>
		public static readonly string FileExtension = ".vjb";

		/// <summary>
		/// Backing field of Instance, set on the first read of that property.
		/// </summary>
		private static JSONRoomDataBuilder sm_instance;

		public static JSONRoomDataBuilder Instance
		{
			get
			{
				if (sm_instance == null)
				{
					sm_instance = new JSONRoomDataBuilder();
				}
				return sm_instance;
			}
		}

		/// <summary>
		/// Returns null, rather than throwing, both when the extension check fails (after showing a
		/// message box) and when opening, decoding or parsing throws.
		/// </summary>
		public static JObject ReadFromFile(string filename)
		{
			try
			{
				if (!filename.EndsWith(FileExtension))
				{
					Priteza.Framework.UI.PritezaMessageBox.Show("Wrong extension");
					return null;
				}

				FileInfo fileInfo = new FileInfo(filename);
				using (FileStream fs = File.OpenRead(filename))
				{
					using (Stream stream = IDMManufacturerDBManager.DecodeStreamFromFileFromBIN(fs))
					{
						// Reading starts at position 0 of the decoded stream whatever position the
						// decoder left it at, so ReadToEnd returns the whole text.
						stream.Seek(0, SeekOrigin.Begin);
						using (StreamReader sr = new StreamReader(stream))
						{
							return JsonConvert.DeserializeObject<JObject>(sr.ReadToEnd());
						}
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Builds the JSON with CreateData, writes it as compact text to a temporary file, then
		/// re-reads that file into memory and hands it to the encoder that writes filePath. Any
		/// existing file at filePath is deleted before the encoder runs.
		/// </summary>
		public void Save(string filePath, Priteza.Datamodel.Document.Document doc)
		{
			JObject jObject = CreateData(doc);
			var s = JsonConvert.SerializeObject(jObject, Formatting.None);

			// The temp folder is made when missing, as the other writers into it do: the program's start
			// makes none, and its exit deletes it.
			Directory.CreateDirectory(Priteza.Framework.Get.PritezaSettings.TempPath);
			// A random name only: GetTempFileName would leave an empty file in the system temp folder.
			string tmp_path = Path.Combine(Priteza.Framework.Get.PritezaSettings.TempPath, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
			File.WriteAllText(tmp_path, JsonConvert.SerializeObject(jObject, Formatting.None));

			// The target is removed first, so the encoded output does not land on top of an older
			// file's content.
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}
			using (FileStream fileStream = File.OpenRead(tmp_path))
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					fileStream.CopyTo(memoryStream);
					IDMManufacturerDBManager.WriteAndEncodeStreamInFile(memoryStream, filePath);
				}
			}
			// The temporary file is deleted only when encoding returns normally; an exception on
			// the way leaves it in the temp folder.
			File.Delete(tmp_path);
		}

		/// <summary>
		/// Produces the full tree: version and project name at the top, then land_area → buildings
		/// → levels → rooms. Each level carries its floor and ceiling mounting heights, and each
		/// room carries the level's height.
		/// </summary>
		public JObject CreateData(Priteza.Datamodel.Document.Document doc)
		{
			JObject jObject = new JObject();
			jObject.Add(VERSION, "0.1");
			jObject.Add(DOCUMENT_VERSION, doc.DocumentVersion.ToString());
			jObject.Add("project_name", Path.GetFileName(doc.FileName));

			JObject land_area = new JObject();
			JArray js_buildings = new JArray();

			foreach (Building building in doc.LandArea.Buildings)
			{
				JArray js_levels = new JArray();
				foreach (Level level in building.Levels)
				{
					JObject js_level = new JObject();
					// Level heights are written before the rooms, so they come first in the level
					// object.
					WriteLevelHeights(js_level, level);
					JArray js_rooms = new JArray();

					foreach (Room room in level.Rooms)
					{
						// Per-room collectors. Wall faces, the floor face and mural faces all add
						// to the same door, window, niche and hole arrays, so a room's apertures
						// end up in one set of lists.
						JArray js_walls = new JArray();
						JArray js_roofs = new JArray();
						JArray js_roof_dormers = new JArray();
						JArray js_doors = new JArray();
						JArray js_windows = new JArray();
						JArray js_niches = new JArray();
						JArray js_holes = new JArray();

						// Only faces that really are WallFace are exported; other construction
						// faces in WallFaces are skipped, with their apertures too.
						foreach (ConstructionFace constructionFace in room.WallFaces)
						{
							// write walls
							WallFace wallFace = constructionFace as WallFace;
							if (wallFace != null)
							{
								js_walls.Add(CreateWallFace(wallFace));
								// A roof and its dormers are written once per wall face whose wall
								// has an available roof bevel. The face's global direction is
								// passed on so each dormer's centre can be shifted along the wall.
								if (wallFace.Wall.RoofBevel.IsAvailable)
								{
									// write roofs
									js_roofs.Add(CreateRoof(wallFace.Wall));

									// write roof dormers

									Vector2D direction = wallFace.GlobalDirection;
									foreach (RoofDormer roofDormer in wallFace.Wall.RoofBevel.RoofDormers)
									{
										js_roof_dormers.Add(CreateRoofDormer(roofDormer, direction));
									}
								}
								WriteApertures(wallFace, js_doors, js_windows, js_niches, js_holes);
							}
						}

						// Floor apertures can only become niches or holes, since
						// WriteFaceApertures never produces doors or windows.
						WriteFaceApertures(room.Floor.Face, js_niches, js_holes);
						JObject js_room = new JObject();
						// The room height is the level height, the same for every room on the
						// level.
						js_room.Add(HEIGHT, RoundLength(level.Height));
						js_room.Add(WALLS, js_walls);

						if (js_roofs.Count > 0)
						{
							js_room.Add(ROOFS, js_roofs);
						}
						if (js_roof_dormers.Count > 0)
						{
							js_room.Add(ROOF_DORMERS, js_roof_dormers);
						}

						// write murals
						JArray js_murals = new JArray();
						List<RoomObject> sanitaryMuralRoomObjects = new List<RoomObject>();
						List<RoomObject> cutoutsRoomObjects = new List<RoomObject>();
						// A mural is skipped when it belongs to a shower drain group or is a
						// VerticalMural or ConceptBoardMural. The others may first add room
						// objects to the cut-out and sanitary-mural lists, and are then written by
						// type.
						foreach (Mural mural in room.Murals)
						{
							if (mural.Group is ShowerDrainGroup) continue;
							if (mural is VerticalMural) continue;
							if (mural is ConceptBoardMural) continue;

							// A roof corner mural is added here with its own type. It then still
							// passes through the cut-out check and the type chain below, where an
							// unmatched type reaches the continue and its apertures are not
							// written.
							if (mural is RoofCornerMural)
							{
								RoofCornerMural roofCornerMural = (RoofCornerMural)mural;
								MuralTypes muralType = MuralTypes.RoofCornerStandard;
								if (roofCornerMural.RoofType == RoofCornerTypes.Triangular)
								{
									muralType = MuralTypes.RoofCornerTriangular;
								}
								js_murals.Add(CreateMural(mural, muralType));
							}

							// check for sanitary mural
							PlaneSurface planeSurface = mural.TopFace.Surface as PlaneSurface;
							// Only a flat top face whose normal equals +Z within 1e-3 is searched
							// for connected room objects.
							if (planeSurface != null && planeSurface.GlobalPlane.Normal.Equals(Vector3D.OrtZ, 1e-3))
							{
								foreach (Region region in planeSurface.MainRegion.Connections)
								{
									ConnectionRegion connectionRegion = region as ConnectionRegion;
									if (connectionRegion != null)
									{
										// A plain connection region counts only when the surface
										// on its opposite side belongs to a half aperture of a
										// RoomObjectHole with a room object; that object is marked
										// as having a cut-out.
										HalfAperture halfAperture = connectionRegion.Opposite?.Surface?.Construction as HalfAperture;
										if (halfAperture == null) continue;
										if (!(halfAperture.Aperture is RoomObjectHole)) continue;
										RoomObject roomObject = ((RoomObjectHole)halfAperture.Aperture).RoomObject;
										if (roomObject == null) continue;
										cutoutsRoomObjects.Add(roomObject);
										continue;
									}
									RoomObjectConnectionRegion roomObjectConnectionRegion = region as RoomObjectConnectionRegion;
									// An object connected directly to the top face is marked as a
									// cut-out too, and also as having a sanitary mural when this
									// mural is a SanitaryMural.
									if (roomObjectConnectionRegion != null && roomObjectConnectionRegion.RoomObject != null)
									{
										cutoutsRoomObjects.Add(roomObjectConnectionRegion.RoomObject);
										if (mural is SanitaryMural)
										{
											sanitaryMuralRoomObjects.Add(roomObjectConnectionRegion.RoomObject);
										}
									}
								}
							}

							// Counter-top murals feed the cut-out list above but are not written
							// themselves.
							if (mural is CounterTopMural) continue;

							// The first matching type decides the mural type. Any mural matching
							// none of the four types is not written and its apertures are ignored.
							if (mural is StandardMural)
							{
								js_murals.Add(CreateMural(mural, MuralTypes.Standard));
							}
							else if (mural is ColumnMural)
							{
								js_murals.Add(CreateMural(mural, MuralTypes.Column));
							}
							else if (mural is CornerMural)
							{
								js_murals.Add(CreateMural(mural, MuralTypes.Corner));
							}
							else if (mural is FreeMural)
							{
								js_murals.Add(CreateMural(mural, MuralTypes.Free));
							}
							else continue;

							// Apertures in every side face and in the top face of an exported
							// mural join the room's arrays.
							foreach (ConstructionFace constructionFace in mural.Faces)
							{
								WriteApertures(constructionFace, js_doors, js_windows, js_niches, js_holes);
							}
							WriteFaceApertures(mural.TopFace, js_niches, js_holes);
						}
						if (js_murals.Count > 0)
						{
							js_room.Add(MURALS, js_murals);
						}

						if (js_doors.Count > 0)
						{
							js_room.Add(DOORS, js_doors);
						}
						if (js_windows.Count > 0)
						{
							js_room.Add(WINDOWS, js_windows);
						}
						if (js_niches.Count > 0)
						{
							js_room.Add(NICHES, js_niches);
						}
						if (js_holes.Count > 0)
						{
							js_room.Add(HOLES, js_holes);
						}

						// room objects
						JArray js_room_objects = new JArray();
						List<ShowerDrainGroup> showerDrainGroups = new List<ShowerDrainGroup>();
						// Only objects with a sanitary object are exported. Members of a shower
						// drain group are replaced by their group, which is written in the
						// shower_drain_groups array instead of room_objects.
						foreach (RoomObject roomObject in room.RoomObjects)
						{
							if (roomObject.SanitaryObject == null) continue;
							if (roomObject.Group is ShowerDrainGroup)
							{
								showerDrainGroups.Add((ShowerDrainGroup)(roomObject.Group));
								continue;
							}
							// The two lists were filled by the mural loop above, so the
							// has_sani_mural and has_cutout flags are correct only because the
							// murals run first.
							js_room_objects.Add(CreateRoomObject(roomObject, sanitaryMuralRoomObjects, cutoutsRoomObjects));
						}
						if (js_room_objects.Count > 0)
						{
							js_room.Add(ROOM_OBJECTS, js_room_objects);
						}

						// shower drain groups
						if (showerDrainGroups.Count > 0)
						{
							JArray js_shower_drain_groups = new JArray();
							foreach (ShowerDrainGroup showerDrainGroup in showerDrainGroups)
							{
								js_shower_drain_groups.Add(CreateShowerDrainGroup(showerDrainGroup));
							}
							js_room.Add(SHOWER_DRAIN_GROUPS, js_shower_drain_groups);
						}

						// CountTiles returns the floor array first and the wall array second.
						var roomTiles = CountTiles(room);
						JArray floorTiles = roomTiles.Item1;
						JArray wallTiles = roomTiles.Item2;
						if (floorTiles.Count > 0)
						{
							js_room.Add(FLOOR_TILES, floorTiles);
						}
						if (wallTiles.Count > 0)
						{
							js_room.Add(WALL_TILES, wallTiles);
						}
						js_rooms.Add(js_room);
					}
					js_level.Add(ROOMS, js_rooms);
					js_levels.Add(js_level);
				}
				JObject js_building = new JObject();
				js_building.Add(LEVELS, js_levels);
				js_buildings.Add(js_building);
			}
			land_area.Add(BUILDINGS, js_buildings);
			jObject.Add(LAND_AREA, land_area);
			return jObject;
		}

		/// <summary>
		/// Collects niches and holes from a face that holds no doors or windows, such as a floor or
		/// a mural top face. A null face writes nothing, and holes whose half aperture is less than
		/// 1 high are left out.
		/// </summary>
		private static void WriteFaceApertures(Priteza.Datamodel.Architect.ConstructionFace face, JArray niches, JArray holes)
		{
			if (face == null) { return; }
			foreach (HalfAperture ha in face.HalfsApertures)
			{
				if (ha.Aperture is Hollow)
				{
					JObject jo = CreateHollow((Hollow)ha.Aperture, ha);
					// Null results are not added, so every entry written is an object.
					if (jo != null) niches.Add(jo);
				}
				else if (ha.Aperture is Hole && ha.Height >= 1)
				{
					JObject jo = CreateHole((Hole)ha.Aperture, ha);
					if (jo != null) holes.Add(jo);
				}
			}
		}

		/// <summary>
		/// Sorts a wall-like face's half apertures into doors, windows, niches and holes. Only half
		/// apertures whose base plane X axis, projected to XY, gives a product of 1 within 1e-5
		/// with the face's global direction are used.
		/// </summary>
		private static void WriteApertures(ConstructionFace constructionFace, JArray doors, JArray windows, JArray niches, JArray holes)
		{
			var baseNormal = constructionFace.GlobalDirection;
			foreach (HalfAperture ha in constructionFace.HalfsApertures)
			{
				var aperture_normal = new Vector2D(ha.BasePlane.OrtX.X, ha.BasePlane.OrtX.Y);
				var aperture = ha.Aperture;

				// For unit vectors this keeps a half aperture pointing the same way as the face:
				// face direction (1,0) with OrtX (1,0) gives 1 and is kept, while OrtX (-1,0)
				// gives -1 and is skipped.
				if (Math.Abs(baseNormal * aperture_normal - 1) > 0.00001) continue;

				// The order of the checks decides the bucket. Constructive apertures whose type is
				// neither door nor window are dropped.
				if (aperture is DoorAperture)
				{
					doors.Add(CreateDoor((DoorAperture)aperture));
				}
				else if (aperture is ConstructiveAperture)
				{
					ConstructiveAperture constructiveAperture = aperture as ConstructiveAperture;
					if (constructiveAperture.Type == ApertureTypes.ConstructivDoor)
					{
						doors.Add(CreateDoor((ConstructiveAperture)aperture));
					}
					else if (constructiveAperture.Type == ApertureTypes.ConstructivWindow)
					{
						windows.Add(CreateWindow(constructiveAperture));
					}
				}
				else if (aperture is WindowAperture)
				{
					windows.Add(CreateWindow((WindowAperture)aperture));
				}
				else if (aperture is Hollow)
				{
					niches.Add(CreateHollow((Hollow)aperture, ha));
				}
				else if (aperture is Hole)
				{
					holes.Add(CreateHole((Hole)aperture, ha));
				}
			}
		}

		/// <summary>
		/// Both values are mounting heights written without rounding.
		/// </summary>
		private static void WriteLevelHeights(JObject jo_level, Level level)
		{
			jo_level.Add(FLOOR_HEIGHT, level.Floor.MountingHeight);
			jo_level.Add(CEIL_HEIGHT, level.Ceil.MountingHeight);
		}

		/// <summary>
		/// The wall's start and end points, thickness and height are rounded to two decimals.
		/// </summary>
		private static JObject CreateWallFace(WallFace walllFace)
		{
			JObject jo_wallfance = new JObject();
			jo_wallfance.Add(ID, walllFace.ID);
			JProperty startX = new JProperty("x", RoundLength(walllFace.StartPoint.X));
			JProperty startY = new JProperty("y", RoundLength(walllFace.StartPoint.Y));
			jo_wallfance.Add(START, new JObject(startX, startY));
			JProperty endX = new JProperty("x", RoundLength(walllFace.EndPoint.X));
			JProperty endY = new JProperty("y", RoundLength(walllFace.EndPoint.Y));
			jo_wallfance.Add(END, new JObject(endX, endY));
			jo_wallfance.Add(THICKNESS, RoundLength(walllFace.Wall.Thickness));
			double wall_height = walllFace.Wall.Height;
			// Under a roof bevel the written height is the bevel's mounting height plus 0.01, not
			// the wall height; a bevel at 240 gives 240.01.
			if (walllFace.Wall.RoofBevel.IsAvailable)
			{
				wall_height = walllFace.Wall.RoofBevel.MountingHeight + 0.01;
			}
			jo_wallfance.Add(HEIGHT, RoundLength(wall_height));
			return jo_wallfance;
		}

		/// <summary>
		/// Describes a roof bevel through its wall: it uses the wall's start and end, the bevel's
		/// mounting height and its angle converted to degrees, for example π/4 becomes 45.0.
		/// </summary>
		private static JObject CreateRoof(Wall wall)
		{
			RoofBevel roofBevel = wall.RoofBevel;
			JObject jo_wallfance = new JObject();
			jo_wallfance.Add(ID, roofBevel.ID);
			JProperty startX = new JProperty("x", RoundLength(wall.StartPoint.X));
			JProperty startY = new JProperty("y", RoundLength(wall.StartPoint.Y));
			jo_wallfance.Add(START, new JObject(startX, startY));
			JProperty endX = new JProperty("x", RoundLength(wall.EndPoint.X));
			JProperty endY = new JProperty("y", RoundLength(wall.EndPoint.Y));
			jo_wallfance.Add(END, new JObject(endX, endY));
			jo_wallfance.Add(MOUNTING_HEIGHT, RoundLength(roofBevel.MountingHeight));
			jo_wallfance.Add(ANGLE, ToDegrees(roofBevel.Angle));
			return jo_wallfance;
		}

		/// <summary>
		/// The dormer's centre is its connector location in XY moved half its width along the wall
		/// face direction. Location (100, 0), width 80 and direction (1, 0) give (140, 0).
		/// </summary>
		private static JObject CreateRoofDormer(RoofDormer roofDormer, Vector2D direction)
		{
			JObject jo_roof_dormer = new JObject();
			jo_roof_dormer.Add(ID, roofDormer.ID);
			jo_roof_dormer.Add(TYPE, GetRoofDormerType(roofDormer).ToString());
			Point2D centerLocation = roofDormer.GlobalConnector.Location.ToPointXY() + roofDormer.Width / 2 * direction;
			JProperty centerLocationX = new JProperty("x", RoundLength(centerLocation.X));
			JProperty centerLocationY = new JProperty("y", RoundLength(centerLocation.Y));
			jo_roof_dormer.Add(CENTER_LOCATION, new JObject(centerLocationX, centerLocationY));
			// DistanceY of the dormer is written as its mounting height.
			jo_roof_dormer.Add(MOUNTING_HEIGHT, RoundLength(roofDormer.DistanceY));
			jo_roof_dormer.Add(WIDTH, RoundLength(roofDormer.Width));
			jo_roof_dormer.Add(HEIGHT, RoundLength(roofDormer.Height));
			return jo_roof_dormer;
		}

		/// <summary>
		/// Returns the type of the first constructor class that matches, in the order shown, and
		/// Other when none matches.
		/// </summary>
		private static RoofDormerTypes GetRoofDormerType(RoofDormer roofDormer)
		{
			if (roofDormer.Constructor is TriangularConstructor) { return RoofDormerTypes.Triangular; }
			else if (roofDormer.Constructor is SpanConstructor) { return RoofDormerTypes.Span; }
			else if (roofDormer.Constructor is HippedConstructor) { return RoofDormerTypes.Hipped; }
			else if (roofDormer.Constructor is GableConstructor) { return RoofDormerTypes.Gable; }
			else if (roofDormer.Constructor is TopRoundedConstructor) { return RoofDormerTypes.TopRounded; }
			else if (roofDormer.Constructor is RoofDelimiterConstructor) { return RoofDormerTypes.RoofDelimiter; }
			else { return RoofDormerTypes.Other; }
		}

		private static JObject CreateDoor(DoorAperture doorAperture)
		{
			JObject jo_door = CreateAperture(doorAperture);
			jo_door.Add(OPENING_DIRECTION, doorAperture.OpeningDirection.ToString());
			jo_door.Add(HINGES_DIRECTION, doorAperture.HingesDirection.ToString());
			return jo_door;
		}
		/// <summary>
		/// Same as the DoorAperture form, plus the constructive aperture's original file name.
		/// </summary>
		private static JObject CreateDoor(ConstructiveAperture constructiveAperture)
		{
			JObject jo_door = CreateAperture(constructiveAperture);
			jo_door.Add(OPENING_DIRECTION, constructiveAperture.OpeningDirection.ToString());
			jo_door.Add(HINGES_DIRECTION, constructiveAperture.HingesDirection.ToString());

			jo_door.Add(FILE_NAME, constructiveAperture.OriginalFileName);
			return jo_door;
		}

		/// <summary>
		/// Writes the fields common to doors and windows. The centre is base point + (distance +
		/// width/2)·OrtX + normal·(depth + frame thickness/2); only X and Y go into
		/// center_location, and Z plus the aperture's mounting height becomes mounting_height.
		/// </summary>
		private static JObject CreateAperture(Aperture aperture)
		{
			JObject jo_door = new JObject();
			jo_door.Add(ID, aperture.ID);
			jo_door.Add(TYPE, aperture.Type.ToString());
			// Example: base (0,0,0), OrtX (1,0,0), normal (0,1,0), distance 50, width 90, depth
			// 10, frame 6 give centre (95, 13, 0).
			Point3D centerLocation = aperture.BasePlane.BasePoint + (aperture.Distance + aperture.Width / 2) * aperture.BasePlane.OrtX +
						   aperture.BasePlane.Normal * (aperture.Depth + aperture.FrameThickness / 2);
			JProperty centerLocationX = new JProperty("x", RoundLength(centerLocation.X));
			JProperty centerLocationY = new JProperty("y", RoundLength(centerLocation.Y));

			jo_door.Add(CENTER_LOCATION, new JObject(centerLocationX, centerLocationY));
			jo_door.Add(MOUNTING_HEIGHT, RoundLength(centerLocation.Z + aperture.MountingHeight));
			jo_door.Add(WIDTH, RoundLength(aperture.Width));
			jo_door.Add(HEIGHT, RoundLength(aperture.Height));
			return jo_door;
		}

		private static JObject CreateWindow(WindowAperture windowAperture)
		{
			JObject jo_window = CreateAperture(windowAperture);
			jo_window.Add(DEPTH, windowAperture.Depth);
			jo_window.Add(OPENING_DIRECTION, windowAperture.OpeningDirection.ToString());
			jo_window.Add(HINGES_DIRECTION, windowAperture.HingesDirection.ToString());
			return jo_window;
		}
		/// <summary>
		/// Same as the WindowAperture form, plus the constructive aperture's original file name.
		/// </summary>
		private static JObject CreateWindow(ConstructiveAperture constructiveAperture)
		{
			JObject jo_window = CreateAperture(constructiveAperture);
			jo_window.Add(DEPTH, constructiveAperture.Depth);
			jo_window.Add(OPENING_DIRECTION, constructiveAperture.OpeningDirection.ToString());
			jo_window.Add(HINGES_DIRECTION, constructiveAperture.HingesDirection.ToString());

			jo_window.Add(FILE_NAME, constructiveAperture.OriginalFileName);

			return jo_window;
		}

		/// <summary>
		/// Only a FreeHollow passes its half aperture's faces on, so other niches get no faces key.
		/// Depth is appended after the common opening fields.
		/// </summary>
		private static JObject CreateHollow(Hollow hollow, HalfAperture ha)
		{
			Priteza.Datamodel.Architect.FaceCollection faces = null;
			if (hollow is FreeHollow) { faces = ha.Faces; }
			JObject jo_hollow = CreateOpening(hollow, faces);
			jo_hollow.Add(DEPTH, RoundLength(hollow.Depth));
			return jo_hollow;
		}

		/// <summary>
		/// Holes always pass their half aperture's faces; CreateOpening writes them only when there
		/// are any.
		/// </summary>
		private static JObject CreateHole(Hole hole, HalfAperture ha)
		{
			return CreateOpening(hole, ha.Faces);
		}

		/// <summary>
		/// Shared writer for niches and holes. A horizontal opening's centre moves along OrtY by
		/// mounting height + height/2, and its mounting height is the Z of base point +
		/// depth·normal. A vertical one uses the same centre and height rule as CreateAperture.
		/// </summary>
		private static JObject CreateOpening(Aperture aperture, Priteza.Datamodel.Architect.FaceCollection faces)
		{
			JObject jo_hole = new JObject();
			jo_hole.Add(ID, aperture.ID);
			jo_hole.Add(TYPE, aperture.Type.ToString());
			bool isHorizontal = aperture.IsHorizontal();
			Point3D centerLocation = aperture.BasePlane.BasePoint + (aperture.Distance + aperture.Width / 2) * aperture.BasePlane.OrtX;
			if (isHorizontal) { centerLocation = centerLocation + (aperture.MountingHeight + aperture.Height / 2) * aperture.BasePlane.OrtY; }
			else { centerLocation = centerLocation + aperture.BasePlane.Normal * (aperture.Depth + aperture.FrameThickness / 2); }
			JProperty centerLocationX = new JProperty("x", RoundLength(centerLocation.X));
			JProperty centerLocationY = new JProperty("y", RoundLength(centerLocation.Y));

			jo_hole.Add(CENTER_LOCATION, new JObject(centerLocationX, centerLocationY));
			double mountingHeight = isHorizontal ? (aperture.BasePlane.BasePoint + aperture.Depth * aperture.BasePlane.Normal).Z : centerLocation.Z + aperture.MountingHeight;
			jo_hole.Add(MOUNTING_HEIGHT, RoundLength(mountingHeight));
			jo_hole.Add(WIDTH, RoundLength(aperture.Width));
			jo_hole.Add(HEIGHT, RoundLength(aperture.Height));
			jo_hole.Add(IS_HORIZONTAL, isHorizontal);

			if (faces != null && faces.Count > 0)
			{
				// Face coordinates are written as they stand, without the move to the origin used
				// for free murals.
				JArray js_faces = CreateFaces(aperture.Shape, faces, false);
				jo_hole.Add(FACES, js_faces);
			}
			return jo_hole;
		}

		/// <summary>
		/// Writes position, rotation, connector kind, size and database identity of a sanitary room
		/// object. The two lists come from CreateData's mural pass.
		/// </summary>
		private static JObject CreateRoomObject(RoomObject roomObject, List<RoomObject> sanitaryMuralRoomObjects, List<RoomObject> cutoutsRoomObjects)
		{
			JObject jObject = new JObject();
			jObject.Add(ID, roomObject.ID);

			Point3D location = roomObject.GlobalConnector.Location;
			JProperty locationX = new JProperty("x", RoundLength(location.X));
			JProperty locationY = new JProperty("y", RoundLength(location.Y));
			JProperty locationZ = new JProperty("z", RoundLength(location.Z));
			jObject.Add(LOCATION, new JObject(locationX, locationY, locationZ));

			// RotationZ is rounded to one decimal with no unit conversion, unlike the roof angle,
			// which goes through ToDegrees.
			jObject.Add(ANGLE, RoundAngle(roomObject.GlobalConnector.RotationZ));
			jObject.Add(CONNECTOR_TYPE, GetConnectorType(roomObject.Connector).ToString());

			JProperty sizeX = new JProperty(WIDTH, RoundLength(roomObject.Width));
			JProperty sizeY = new JProperty(THICKNESS, RoundLength(roomObject.Thickness));
			JProperty sizeZ = new JProperty(HEIGHT, RoundLength(roomObject.Height));

			jObject.Add(SIZE, new JObject(sizeX, sizeY, sizeZ));

			jObject.Add(TYPE_ID, roomObject.SanitaryObject.GetObjectTypeID());
			jObject.Add(BRAND_ID, roomObject.SanitaryObject.BrandID);
			jObject.Add(OBJECT_ID, roomObject.SanitaryObject.ObjectID);
			jObject.Add(DATABASE_TYPE, roomObject.SanitaryObject.DatabaseType.ToString());
			// Each flag is written only when true, so a missing key means false.
			if (sanitaryMuralRoomObjects.Contains(roomObject))
			{
				jObject.Add(HAS_SANI_MURAL, true);
			}
			if (cutoutsRoomObjects.Contains(roomObject))
			{
				jObject.Add(HAS_CUTUOT, true);
			}

			return jObject;
		}

		/// <summary>
		/// Tests connector types in a fixed order, and the first match wins. A side-face connector
		/// is further split by what its face is, and any connector matching no branch is reported
		/// as SideFace.
		/// </summary>
		private static ConnectorTypes GetConnectorType(AbstractConnector abstractConnector)
		{
			if (abstractConnector is TopFaceConnector) { return ConnectorTypes.TopFace; }
			else if (abstractConnector is CornerConnector) { return ConnectorTypes.Corner; }
			else if (abstractConnector is SocketConnector) { return ConnectorTypes.Socket; }
			else if (abstractConnector is CeilingConnector) { return ConnectorTypes.Ceiling; }
			else if (abstractConnector is FreeObjectConnector) { return ConnectorTypes.ObjectFree; }
			else if (abstractConnector is SideFaceConnector)
			{
				SideFaceConnector sideFaceConnector = abstractConnector as SideFaceConnector;
				if (sideFaceConnector.Face is WallFace) { return ConnectorTypes.WallFace; }
				else if (sideFaceConnector.Face.Construction is Mural) { return ConnectorTypes.MuralFace; }
				else { return ConnectorTypes.SideFace; }
			}
			return ConnectorTypes.SideFace;
		}

		/// <summary>
		/// Writes the same location, angle, connector and size layout as CreateRoomObject. A
		/// FreeMural also gets its outline faces, shifted so the shape's bounds start at the
		/// origin.
		/// </summary>
		private static JObject CreateMural(Mural mural, MuralTypes muralType)
		{
			JObject jObject = new JObject();
			jObject.Add(ID, mural.ID);
			jObject.Add(TYPE, muralType.ToString());

			Point3D location = mural.GlobalConnector.Location;
			JProperty locationX = new JProperty("x", RoundLength(location.X));
			JProperty locationY = new JProperty("y", RoundLength(location.Y));
			JProperty locationZ = new JProperty("z", RoundLength(location.Z));
			jObject.Add(LOCATION, new JObject(locationX, locationY, locationZ));

			jObject.Add(ANGLE, RoundAngle(mural.GlobalConnector.RotationZ));
			jObject.Add(CONNECTOR_TYPE, GetConnectorType(mural.Connector).ToString());

			JProperty sizeX = new JProperty(WIDTH, RoundLength(mural.Width));
			JProperty sizeY = new JProperty(THICKNESS, RoundLength(mural.Thickness));
			JProperty sizeZ = new JProperty(HEIGHT, RoundLength(mural.Height));
			jObject.Add(SIZE, new JObject(sizeX, sizeY, sizeZ));

			if (mural is FreeMural)
			{
				FreeMural freeMural = (FreeMural)mural;
				JArray js_faces = CreateFaces(freeMural.Shape, freeMural.Faces, true);
				jObject.Add(FACES, js_faces);
			}
			return jObject;
		}

		/// <summary>
		/// With moveToZero the shape parts are moved so the bounds start at the origin, for example
		/// bounds at (120, 40) move every part by (-120, -40). The face shapes are moved back after
		/// they are written.
		/// </summary>
		private static JArray CreateFaces(Shape shape, Priteza.Datamodel.Architect.FaceCollection faces, bool moveToZero)
		{
			// Without moveToZero both vectors stay zero, and no shape is moved.
			Vector2D move = Vector2D.Zero;
			Vector2D moveBack = Vector2D.Zero;
			if (moveToZero)
			{
				var r = shape.GetBounds();
				move = new Vector2D(-r.X, -r.Y);
				moveBack = new Vector2D(r.X, r.Y);
			}
			JArray js_faces = new JArray();
			foreach (var constructionFace in faces)
			{
				// Faces whose shape is not a ShapePart are left out of the array.
				var facesShape = constructionFace.Shape as Priteza.Geom2D.Shapes.ShapePart;
				if (facesShape != null)
				{
					if (moveToZero)
					{
						facesShape.MoveToVector(move);
					}

					if (facesShape is Arc2D)
					{
						Arc2D arc2D = (Arc2D)facesShape;
						JObject jo_shapePart = new JObject();
						jo_shapePart.Add(TYPE, ShapePartTypes.Arc2D.ToString());
						jo_shapePart.Add(POINT, new JObject(new JProperty("x", RoundLength(arc2D.X)), new JProperty("y", RoundLength(arc2D.Y))));
						jo_shapePart.Add(WIDTH, RoundLength(arc2D.Width));
						jo_shapePart.Add(HEIGHT, RoundLength(arc2D.Height));
						// Arc start and extent are written as stored, without rounding or unit
						// conversion.
						jo_shapePart.Add(START, arc2D.Start);
						jo_shapePart.Add(EXTENT, arc2D.Extent);
						js_faces.Add(jo_shapePart);

					}
					else if (facesShape is CubicCurve2D)
					{
						CubicCurve2D cubicCurve2D = (CubicCurve2D)facesShape;
						JObject jo_shapePart = new JObject();
						jo_shapePart.Add(TYPE, ShapePartTypes.CubicCurve2D.ToString());
						jo_shapePart.Add(START, new JObject(new JProperty("x", RoundLength(cubicCurve2D.X1)), new JProperty("y", RoundLength(cubicCurve2D.Y1))));
						jo_shapePart.Add(END, new JObject(new JProperty("x", RoundLength(cubicCurve2D.X2)), new JProperty("y", RoundLength(cubicCurve2D.Y2))));
						jo_shapePart.Add(CTRL_PT1, new JObject(new JProperty("x", RoundLength(cubicCurve2D.CtrlX1)), new JProperty("y", RoundLength(cubicCurve2D.CtrlY1))));
						jo_shapePart.Add(CTRL_PT2, new JObject(new JProperty("x", RoundLength(cubicCurve2D.CtrlX2)), new JProperty("y", RoundLength(cubicCurve2D.CtrlY2))));
						js_faces.Add(jo_shapePart);
					}
					else if (facesShape is QuadCurve2D)
					{
						QuadCurve2D quadCurve2D = (QuadCurve2D)facesShape;
						JObject jo_shapePart = new JObject();
						jo_shapePart.Add(TYPE, ShapePartTypes.QuadCurve2D.ToString());
						jo_shapePart.Add(START, new JObject(new JProperty("x", RoundLength(quadCurve2D.X1)), new JProperty("y", RoundLength(quadCurve2D.Y1))));
						jo_shapePart.Add(END, new JObject(new JProperty("x", RoundLength(quadCurve2D.X2)), new JProperty("y", RoundLength(quadCurve2D.Y2))));
						jo_shapePart.Add(CTRL_PT1, new JObject(new JProperty("x", RoundLength(quadCurve2D.CtrlX)), new JProperty("y", RoundLength(quadCurve2D.CtrlY))));
						js_faces.Add(jo_shapePart);
					}
					else
					{
						JObject jo_line = new JObject();
						Point2D startFace = facesShape.GetP1();
						Point2D endFace = facesShape.GetP2();
						jo_line.Add(TYPE, ShapePartTypes.Line2D.ToString());
						jo_line.Add(START, new JObject(new JProperty("x", RoundLength(startFace.X)), new JProperty("y", RoundLength(startFace.Y))));
						jo_line.Add(END, new JObject(new JProperty("x", RoundLength(endFace.X)), new JProperty("y", RoundLength(endFace.Y))));
						js_faces.Add(jo_line);
					}
					if (moveToZero)
					{
						facesShape.MoveToVector(moveBack);
					}
				}
			}
			return js_faces;
		}

		/// <summary>
		/// Returns null when the group has no drain object or the drain has no sanitary object.
		/// Otherwise it writes the group's placement, its size (width and thickness only), the
		/// drain's identity and offsets, and the slope settings.
		/// </summary>
		private static JObject CreateShowerDrainGroup(ShowerDrainGroup showerDrainGroup)
		{
			var drainObject = showerDrainGroup.DrainObject?.SanitaryObject;
			if (drainObject == null) return null;
			JObject jo_sdg = new JObject();
			jo_sdg.Add(ID, showerDrainGroup.ID);

			var sdgProperties = showerDrainGroup.GetProperties();

			Point3D location = showerDrainGroup.GlobalConnector.Location;
			JProperty locationX = new JProperty("x", RoundLength(location.X));
			JProperty locationY = new JProperty("y", RoundLength(location.Y));
			JProperty locationZ = new JProperty("z", RoundLength(location.Z));
			jo_sdg.Add(LOCATION, new JObject(locationX, locationY, locationZ));

			jo_sdg.Add(ANGLE, RoundAngle(showerDrainGroup.GlobalConnector.RotationZ));
			jo_sdg.Add(CONNECTOR_TYPE, GetConnectorType(showerDrainGroup.Connector).ToString());

			JProperty sizeX = new JProperty(WIDTH, RoundLength(sdgProperties.Width));
			JProperty sizeY = new JProperty(THICKNESS, RoundLength(sdgProperties.Thickness));
			jo_sdg.Add(SIZE, new JObject(sizeX, sizeY));

			JObject jo_drain = new JObject();
			jo_drain.Add(OBJECT_ID, sdgProperties.DrainID);
			jo_drain.Add(BRAND_ID, sdgProperties.DrainBrandID);
			jo_drain.Add(DATABASE_TYPE, drainObject.DatabaseType.ToString());
			jo_drain.Add(X, RoundLength(sdgProperties.DistanceX));
			jo_drain.Add(Y, RoundLength(sdgProperties.DistanceY));
			// A NaN drain width means none was given, so the key is left out.
			if (!Double.IsNaN(sdgProperties.DrainWidth))
			{
				jo_drain.Add(WIDTH, sdgProperties.DrainWidth);
			}
			jo_sdg.Add(DRAIN, jo_drain);

			jo_sdg.Add(SLOPES_COUNT, sdgProperties.SlopesCount);
			jo_sdg.Add(SLOPE_HEIGHT_PERCENTAGE, RoundLength(sdgProperties.SlopeHeightPercentage));
			jo_sdg.Add(USE_METAL_PROFILE, sdgProperties.UseMetalProfile);

			return jo_sdg;
		}

		/// <summary>
		/// A tile is identified by its tile ID, order number and brand ID.
		/// </summary>
		private static JObject CreateTile(Tile tile)
		{
			JObject jo_tile = new JObject();
			jo_tile.Add(ID, tile.TileID);
			jo_tile.Add(ORDER_NUMBER, tile.OrderNumber);
			jo_tile.Add(BRAND_ID, tile.Brand.BrandID);
			return jo_tile;
		}

		/// <summary>
		/// Sums tiled area per tile ID, separately for floor and wall use. Floor takes horizontal
		/// surfaces, slope surfaces of shower drain groups and other plane slope surfaces whose
		/// base point lies below Z 200. Wall takes vertical surfaces and top surfaces that end
		/// above Z 200. Other surfaces are ignored.
		/// </summary>
		private static (JArray, JArray) CountTiles(Room room)
		{
			Dictionary<uint, double> floor_areas = new Dictionary<uint, double>();
			Dictionary<uint, double> wall_areas = new Dictionary<uint, double>();
			Dictionary<uint, Tile> tiles = new Dictionary<uint, Tile>();
			foreach (Surface surface in room.AllSurfaces)
			{
				bool isShowerdraingroupSurface = surface.Type == SurfaceType.SlopeSurface && surface.Construction?.Group is ShowerDrainGroup;
				bool isNearFloorSlopeSurface = false;

				if (!isShowerdraingroupSurface && surface.Type == SurfaceType.SlopeSurface && surface is PlaneSurface)
				{
					if ((surface as PlaneSurface).GlobalPlane.BasePoint.Z < 200)
					{
						isNearFloorSlopeSurface = true;
					}
				}
				// A top surface counts as wall when its construction's connector Z plus height
				// exceeds 200: Z 90 with height 120 reaches 210 and is counted, while Z 90 with
				// height 100 reaches 190 and is not.
				bool isHighTopSurface = surface.Type == SurfaceType.TopSurface && surface.Construction.GlobalConnector.Location.Z + surface.Construction.Height > 200;
				foreach (Region region in surface.MainRegion.RegionsInHiererhy)
				{
					TiledRegion tiledRegion = region as TiledRegion;
					if (tiledRegion != null)
					{
						foreach (Priteza.Datamodel.Regions.TileRegion tileRegion in tiledRegion.TileRegions)
						{
							// Regions with no area or an area below 1e-5 add nothing, and their
							// tile is not recorded.
							if (tileRegion.Area == null || tileRegion.Area.CalculateArea() < 1e-5) continue;
							uint tileID = tileRegion.Tile.TileID;
							// The floor test runs first, so a surface that meets both tests is
							// counted only as floor.
							if (surface.Type == SurfaceType.HorizontalSurface || isShowerdraingroupSurface || isNearFloorSlopeSurface)
							{
								// floor or shower drain group tiles
								if (!tiles.ContainsKey(tileID))
								{
									tiles.Add(tileID, tileRegion.Tile);
								}
								if (!floor_areas.ContainsKey(tileID))
								{
									floor_areas.Add(tileID, tileRegion.Area.CalculateArea());
								}
								else
								{
									floor_areas[tileID] += tileRegion.Area.CalculateArea();
								}
							}
							else if (surface.Type == SurfaceType.VerticalSurface || isHighTopSurface)
							{
								// wall tiles
								if (!tiles.ContainsKey(tileID))
								{
									tiles.Add(tileID, tileRegion.Tile);
								}
								if (!wall_areas.ContainsKey(tileID))
								{
									wall_areas.Add(tileID, tileRegion.Area.CalculateArea());
								}
								else
								{
									wall_areas[tileID] += tileRegion.Area.CalculateArea();
								}
							}
						}
					}
				}
			}
			JArray floorTiles = CreateTileAreas(floor_areas, tiles);
			JArray wallTiles = CreateTileAreas(wall_areas, tiles);
			return (floorTiles, wallTiles);
		}

		/// <summary>
		/// Emits one entry per summed tile ID, each holding the area (rounded to two decimals) and
		/// the tile description. The output follows the dictionary's enumeration order.
		/// </summary>
		private static JArray CreateTileAreas(Dictionary<uint, double> tile_areas, Dictionary<uint, Tile> tile_objects)
		{

			JArray tiles = new JArray();
			foreach (KeyValuePair<uint, double> pair in tile_areas)
			{
				uint tile_key = pair.Key;
				double area = pair.Value;
				// Every ID that CountTiles sums was also put into the tile map, so this check
				// passes for its input.
				if (tile_objects.ContainsKey(tile_key))
				{
					Tile tile = tile_objects[tile_key];
					JObject jo_tile_area = new JObject();
					jo_tile_area.Add(AREA, RoundLength(area));
					jo_tile_area.Add(TILE, CreateTile(tile));
					tiles.Add(jo_tile_area);
				}
			}
			return tiles;
		}

		/// <summary>
		/// Math.Round defaults to round-half-to-even, so 2.125 becomes 2.12, not 2.13.
		/// </summary>
		private static double RoundLength(double value)
		{
			return Math.Round(value, 2);
		}
		/// <summary>
		/// One decimal, half-to-even: 0.25 becomes 0.2.
		/// </summary>
		private static double RoundAngle(double value)
		{
			return Math.Round(value, 1);
		}

		/// <summary>
		/// Converts to degrees rounded to one decimal: π/2 gives 90.0 and 1 radian gives 57.3.
		/// </summary>
		private static double ToDegrees(double radians)
		{
			return Math.Round(180 * radians / Math.PI, 1);
		}
	}
}
