/*
 * Imports a room description read from a JSON file into the current document by replaying editing
 * commands and utility calls. ProcessJSON walks land_area, then buildings, levels and rooms,
 * adjusting or adding levels, and hands each room's arrays of walls, roofs, dormers, murals,
 * doors, windows, niches, holes, objects and shower drain groups to one handler each. The handlers
 * share no fields; they work through the document's current level, room and selection, so a later
 * handler finds the faces, murals and connectors an earlier one created. GetData and
 * ProcessJSONShapes turn the common location, size and outline keys into values the handlers test
 * before building anything.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.Util.JSON;
using Priteza.Framework.XmlSerializers.SanitaryLayout;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands {
    /// <summary>
    /// Every member is static and reaches the document through Priteza.Framework.Get, so the import
    /// always lands in whatever document, level and room are current when each handler runs.
    /// </summary>
    public class JsonRoomImporter {
        /// <summary>
        /// Reads the file and descends through the JSON tree. A null result from ReadFromFile shows
        /// the unsupported-or-corrupted message, and a missing land_area or buildings key ends the
        /// import without adding anything.
        /// </summary>
        public static void ProcessJSON(string filename) {
            var obj = JSONRoomDataBuilder.ReadFromFile(filename);
            
            if (obj is null) {
                PritezaMessageBox.Show(FrameworkStrings.FILE_NOT_SUPPORTED_OR_CORRUPTED);
                return;
            }
            
            var document = Priteza.Framework.Get.Document;
            
            if (!(obj.GetValue("land_area") is JObject land_area))
                return;
            
            var buildings = land_area.GetValue("buildings");
            if (buildings is null)
                return;
            
            // Buildings are imported in order into the same document, and each room is placed on
            // whatever level is current at that moment.
            foreach (JObject building in buildings) {
                var levels = building.GetValue("levels");
                if (levels is null)
                    return;
    
                // Counts levels so that the first level reuses the level already in the document
                // and only later levels create new ones.
                int levelIndex = 0;    
                foreach (JObject level in levels) {
                    var current_level = document.CurrentLevel;
                    
                    var floor_height = (double?)level.GetValue("floor_height");
                    var ceil_height = (double?)level.GetValue("ceil_height");
                    // Example: with ceil_height 250 on the first level, the current level's height
                    // becomes 250. A second level with floor_height 250 and ceil_height 500
                    // becomes a new Level that is added and made current, so its rooms are drawn
                    // on it.
                    if (levelIndex == 0 && ceil_height.HasValue) {
                        document.CurrentLevel.Height = (double)ceil_height;
                    } else if (levelIndex > 0 && ceil_height.HasValue && floor_height.HasValue) {
                        current_level = new Level(floor_height.Value, ceil_height.Value);
                        document.CurrentBuilding.Levels.Add(current_level);
                        document.CurrentBuilding.Levels.Current = current_level;
                    }
                    
                    // A level without rooms still creates or adjusts its level but adds nothing to
                    // it.
                    var rooms = level.GetValue("rooms");
                    if (!(rooms is null)) {
                        foreach (JObject room in rooms) {
                            // Each room's height overwrites the current level height again, so the
                            // last room read on a level decides that level's final height.
                            var height = double.Parse(room.GetValue("height").ToString());
                            document.CurrentLevel.Height = height;
                            
                            // Handler order matters. Walls come first because the roof, aperture,
                            // niche, hole and connector searches all look at the room's wall
                            // faces. Murals come before apertures, niches, holes and objects,
                            // which look for mural faces, mural tops or a mural above an object.
                            ProcessJSON_walls(room.GetValue("walls") as JArray);                            
                            ProcessJSON_roofs(room.GetValue("roofs") as JArray);
                            ProcessJSON_roofs_dormers(room.GetValue("roofDormers") as JArray);
                            ProcessJSON_murals(room.GetValue("murals") as JArray);
                            // Doors and windows share one handler; the type key of each entry
                            // picks the aperture kind.
                            ProcessJSON_apertures(room.GetValue("doors") as JArray);
                            ProcessJSON_apertures(room.GetValue("windows") as JArray);
                            ProcessJSON_hollows(room.GetValue("niches") as JArray);
                            ProcessJSON_holes(room.GetValue("holes") as JArray);
                            ProcessJSON_objects(room.GetValue("room_objects") as JArray);
                            ProcessJSON_showerDrains(room.GetValue("shower_drain_groups") as JArray);
                        }
                        levelIndex++;
                    }
                }
            }
            
            // Runs once after every building is imported, clearing the command processor's stacks
            // filled by the many Invoke calls above.
            Priteza.Framework.Command.Command.Processor.ClearStacks();
        }
        
        /// <summary>
        /// Creates one wall per entry from its start and end points, then normalizes the imported
        /// geometry and connects knots. An entry missing start, end or any coordinate is skipped.
        /// Thickness is optional and is applied by a separate command.
        /// </summary>
        private static void ProcessJSON_walls(JArray walls) {
            if (walls is null) return;
            
            foreach (JObject wall in walls) {                
                var start = wall.GetValue("start") as JObject;
                var end = wall.GetValue("end") as JObject;        
                if (!(start is null) && !(end is null)) {
            
                    var start_x = (double?)start.GetValue("x");
                    var start_y = (double?)start.GetValue("y");
                    if (start_x is null || start_y is null)
                        continue;
                    
                    var sp = new Point2D((double)start_x, (double)start_y);
    
                    var end_x = (double?)end.GetValue("x");
                    var end_y = (double?)end.GetValue("y");
                    if (end_x is null || end_y is null)
                        continue;
                    
                    var ep = new Point2D((double)end_x, (double)end_y);
    
                    var thickness = (double?)wall.GetValue("thickness");
    
                    // SetWallThickness is invoked right after its wall's create command, before
                    // the next wall is created.
                    var ical = new WallCreateCommand(FrameworkStrings.DRAW_WALLS, sp, ep);
                    ical.Invoke(true);
                    if (thickness != null) {
                        var tcmd = new SetWallThickness(CommandsStrings.SET_WALL_THICKNESS, (double)thickness);
                        tcmd.Invoke(true);
                    }
    
                }
            }
            
            // Normalization runs once after all walls, even when every entry was skipped, and
            // before the knots are deselected, selected and connected.
            ImportCommands.CreateNormalizeImportCommand(true).Invoke(true);
            Priteza.Framework.Get.CurLevel.Knots.DeselectAll();
            // Selects only the last knot before connecting; with an empty knot list nothing is
            // selected.
            if (Priteza.Framework.Get.CurLevel.Knots.Count > 0)
                Priteza.Framework.Get.CurLevel.Knots.Select(
                    Priteza.Framework.Get.CurLevel.Knots[Priteza.Framework.Get.CurLevel.Knots.Count - 1]);                    
            new ConnectKnotsCommand("Connect wallKnot").Invoke(true);   
        }
        
        /// <summary>
        /// Places one mural per entry. It chooses a subclass from type, applies sizes, and
        /// positions the mural at the JSON location and angle. It then finds a connector and runs
        /// CreateMuralFromConnectorCommand. Entries without a usable location are skipped.
        /// </summary>
        private static void ProcessJSON_murals(JArray murals) {
            if (murals is null) return;
            
            foreach (JObject mural in murals) {
                JSONData mural_data = GetData(mural);            
                if (mural_data.Location.IsNaN()) continue;
                
                JSONRoomDataBuilder.MuralTypes type = JSONRoomDataBuilder.MuralTypes.NONE;
                var ty = mural.GetValue("type");
                // Enum.TryParse stores the enum's default in type when it fails, so an
                // unrecognised name is reset to NONE explicitly. A missing key keeps NONE, which
                // ends up as a StandardMural.
                if (!(ty is null) && !Enum.TryParse(ty.ToString(), out type))
                    type = JSONRoomDataBuilder.MuralTypes.NONE;
                    
                var angle = (double?)mural.GetValue("angle");
                
                Priteza.Datamodel.Architect.Murals.Mural m = null;
                if (type == JSONRoomDataBuilder.MuralTypes.Column) {
                    m = new ColumnMural();
                } else if (type == JSONRoomDataBuilder.MuralTypes.Corner) {
                    m = new CornerMural();
                }
                else if (type == JSONRoomDataBuilder.MuralTypes.Free)
                {
                    var faces = mural.GetValue("faces") as JArray;
                    
                    // A Free mural needs an outline of at least two valid parts; otherwise shapes
                    // is null and the mural falls back to a StandardMural below.
                    var shapes = ProcessJSONShapes(faces);
                    if (!(faces is null) && !(shapes is null))
                        m = new FreeMural(shapes, false);
                } else if (type == JSONRoomDataBuilder.MuralTypes.ROOF_NEED) {
                    m = new RoofCornerMural(RoofCornerTypes.Need);
                } else if (type == JSONRoomDataBuilder.MuralTypes.ROOF_SWALE) {
                    m = new RoofCornerMural(RoofCornerTypes.Swale);
                } 
                
                if (m is null) {
                    m = new StandardMural();
                }
                
                // Zero means GetData found no size key, so only positive sizes replace the mural's
                // own defaults.
                if (mural_data.Width > 0)
                    m.Width = mural_data.Width;
                if (mural_data.Depth > 0)
                    m.Thickness = mural_data.Depth;
                if (mural_data.Height > 0)
                    m.Height = mural_data.Height;
                    
                var isCorner = (type == JSONRoomDataBuilder.MuralTypes.Corner);
                // Corner murals are updated after sizing and before the connector location and
                // rotation are set.
                if (isCorner) m.Update();
                
                m.GlobalConnector.Location = new Point3D(mural_data.Location, mural_data.MountingHeight);
                // Angles in the JSON are degrees. They are stored as given on the connector and
                // converted to radians only for the direction vector below.
                m.GlobalConnector.RotationZ = (angle is null) ? 0 : (double)angle;
                   
                var no_angle = isCorner || m is RoofCornerMural;  
                var s = m.GlobalConnector.Location.ToPointXY();   
                var dir = (angle is null) ? 
                    Vector2D.OrtX : 
                    Vector2D.OrtX.Rotate((double)angle * Math.PI / 180.0);
                // p is the point half a width along the mural's rotated x-direction from its
                // location, used for the nearest-connector searches. For angle 0 and width 60 at
                // (100, 200), p is (130, 200).
                var p = s + (m.Width / 2.0) * dir;   
                
                // Unrecognised connector names reset to CONTACT_ANALYZER, which selects neither
                // special search below and leaves only the corner lookup and the fallback.
                var conn_type = JSONRoomDataBuilder.ConnectorTypes.CONTACT_ANALYZER;
                var cto = mural.GetValue("connector_type");
                if (!(cto is null) && !Enum.TryParse(cto.ToString(), out conn_type)) 
                    conn_type = JSONRoomDataBuilder.ConnectorTypes.CONTACT_ANALYZER;
                
                var room = Priteza.Framework.Get.CurRoom;                
                AbstractConnector conn = null;
                // Corner and roof-corner murals first look for a corner connector at the location
                // itself. An explicit WallFace or TopFace type replaces that result, and a null
                // result from any path falls back to the nearest connector without tops.
                if (no_angle) {
                    conn = PlacementCommand.FindCornerConnectorAt(s);
                }
                if (conn_type == JSONRoomDataBuilder.ConnectorTypes.WallFace) {
                    conn = GetNearestConnectorWallFace(room, p);
                } else if (conn_type == JSONRoomDataBuilder.ConnectorTypes.TopFace) {
                    conn = ConnectorUtil.GetNearestTopConnector(room, p, m.GlobalConnector.Location.Z);
                }
                if (conn is null) {
                    conn = ConnectorUtil.GetNearestConnectorWithoutTops(room, p, 
                        false, true);
                }
                
                m.Connector = conn;
                // The connector takes the mural's location. Its rotation is copied only for murals
                // other than corner and roof-corner ones.
                m.Connector.Location = m.Location;
                if (!no_angle)
                    m.Connector.RotationZ = m.Angle;
                
                var amcmd = new CreateMuralFromConnectorCommand(m, conn);
                amcmd.Invoke(true);
            }
        }
        
        /// <summary>
        /// Builds a door or window per entry with ApertureConstructor, applies sizes and opening
        /// and hinge directions, then inserts it into the wall or mural face found near its
        /// location. Entries without a location or without a matching face are skipped.
        /// </summary>
        private static void ProcessJSON_apertures(JArray apertures)
        {            
            if (apertures is null) return;
            
            foreach (JObject aperture in apertures)
            {
                var data = GetData(aperture);            
                if (data.Location.IsNaN()) continue;
                
                var type = ApertureTypes.Custom;                
                var ty = aperture.GetValue("type");
                // Needed because a failed TryParse leaves the enum default in type, not Custom; a
                // missing key keeps Custom.
                if (!(ty is null) && !Enum.TryParse(ty.ToString(), out type))
                    type = ApertureTypes.Custom;
                
                var fname = aperture.GetValue("file_name");
                Priteza.Datamodel.Architect.Apertures.Aperture t = 
                    new ApertureConstructor(type, (fname is null) ? string.Empty : fname.ToString()).Construct(null);
                    
                // s is the aperture centre on the floor plan. It is used both to find the face and
                // to position the aperture along it.
                var s = data.Location;                
                // A missing direction key casts to a null string, which fails to parse and falls
                // back to the default direction.
                if (!System.Enum.TryParse((string)aperture.GetValue("opening_direction"), out 
                OpeningDirections opening_direction)) opening_direction = OpeningDirections.Left;
                if (!System.Enum.TryParse((string)aperture.GetValue("hinges_direction"), out 
                HingesDirections hinges_direction)) hinges_direction = HingesDirections.Up;
                
                if (data.Width > 0) t.Width = data.Width;
                if (data.Height > 0) t.Height = data.Height;
                // Constructive types are cast to ConstructiveAperture and every other type to
                // StandardAperture, so the constructor's result for each type must be one of those
                // two classes.
                if (type == ApertureTypes.ConstructiveDoor || type == ApertureTypes.ConstructiveWindow) {
                    var ad = (ConstructiveAperture)t;
                    ad.OpeningDirection = opening_direction;
                    ad.HingesDirection = hinges_direction;
                } else {
                    var ad = (StandardAperture)t;
                    ad.OpeningDirection = opening_direction;
                    ad.HingesDirection = hinges_direction;
                }               
                
                // hd is the aperture's vertical middle, used to pick a mural face whose height
                // range contains it when no wall face lies close enough. Example: mounting height
                // 90 and height 120 give hd 150.
                var hd = data.MountingHeight + data.Height / 2.0;
                var cf = GetWallFace(s, hd);      
                 
                if (cf is null)
                    continue;
                
                ApertureUtilities.AddAperture(t, cf, s);
                // The JSON location is the aperture's centre, while SetApertureDistance takes the
                // distance from the face start to the aperture's near edge. A centre 150 from the
                // start with width 80 gives 110.
                ApertureUtilities.SetApertureDistance(cf.GlobalStartPoint.Distance(s) - (data.Width / 2.0));
                ApertureUtilities.SetApertureMountingHeight(data.MountingHeight);
            }
        }
        
        /// <summary>
        /// Adds niches. Vertical ones become a Hollow or FreeHollow on a wall or mural face;
        /// horizontal ones become a horizontal hollow on the construction of the floor face or a
        /// mural top. Negative sizes fall back to the ApertureConstructor defaults.
        /// </summary>
        private static void ProcessJSON_hollows(JArray hollows)
        {            
            if (hollows is null) return;
            
            foreach (JObject hollow in hollows)
            {
                var data = GetData(hollow);            
                if (data.Location.IsNaN()) continue;
                
                var s = data.Location;
                var width = (data.Width < 0) ? ApertureConstructor.DefaultHollowWidth : data.Width;
                var depth = (data.Depth < 0) ? ApertureConstructor.DefaultHollowDepth : data.Depth;
                var height = (data.Height < 0) ? ApertureConstructor.DefaultHollowHeight : data.Height;
                
                Hollow t = null;
                // The outline is parsed for every niche but only used when the faces yield at
                // least two valid parts.
                var faces = hollow.GetValue("faces") as JArray;
                var parts = ProcessJSONShapes(faces);

                var is_horizontal = (bool?)hollow.GetValue("is_horizontal");
                // Only vertical niches build t: a FreeHollow when an outline exists, otherwise a
                // rectangular Hollow of the defaulted width, height and depth.
                if (is_horizontal is null || !(bool)is_horizontal) {
                    if (!(parts is null))
                        t = new FreeHollow(parts, depth, 
                            SurfaceOrientationType.Normal);
                    if (t is null)
                        t = new Hollow(width, height, depth);
                }
                
                Priteza.Datamodel.Architect.ConstructionFace c = null;
                
                var mh = data.MountingHeight;
                // Horizontal niches look up a face by mounting height. Below 0.1 this is the room
                // floor; otherwise it is a mural whose top lies at that height under the location.
                if (!(is_horizontal is null) && (bool)is_horizontal) {
                    c = GetWallFace(mh, s, false);
                }
                else {
                    var hd = data.MountingHeight + height / 2.0;
                    c = GetWallFace(s, hd);
                }
                
                if (!(c is null)) {
                    if (!(is_horizontal is null) && (bool)is_horizontal) {
                        // A horizontal niche with fewer than two valid faces is skipped.
                        if (parts is null)
                            continue;
                        var lightFaces = new LightFaceCollection();
                        foreach (var p in parts)
                            lightFaces.Add(new LightFace(p));
                        // The outline parts are passed as light faces together with the found
                        // face's construction. The depth is then set separately from the raw JSON
                        // depth.
                        ApertureUtilities.AddHorizontalHollow(lightFaces, c.Construction);                    
                        ApertureUtilities.SetHollowDepth(data.Depth);
                    } else {
                        t.MountingHeight = mh;
                        ApertureUtilities.AddAperture(t, c, s);
                        // Same centre-to-edge conversion as for apertures, using the defaulted
                        // width.
                        ApertureUtilities.SetApertureDistance(c.GlobalStartPoint.Distance(s) - (width / 2.0));
                        ApertureUtilities.SetApertureMountingHeight(mh);
                    }
                }
            }
        }
        
        /// <summary>
        /// Finds a horizontal face at height h containing p. It returns the floor face when h is
        /// under 0.1 and is_horizontal is false. Otherwise it returns the top face of the first
        /// room mural whose top height is within 0.1 of h and whose ground outline contains p, or
        /// null when none matches. Example: a mural mounted at 20 with height 80 matches h 100.
        /// </summary>
        private static Priteza.Datamodel.Architect.ConstructionFace GetWallFace(double h, Point2D p, bool is_horizontal) {
            if (!is_horizontal && h < 0.1)
                return Priteza.Framework.Get.CurRoom.Floor.Face;
            
            foreach (var m in Priteza.Framework.Get.CurRoom.Murals) {
                if (Math.Abs((m.GlobalMountingHeight + m.Height) - h) < 0.1 && m.GetShapeOnGround().Contains(p)) {
                    return m.TopFace;
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Adds holes, which unlike niches always need an outline of at least two valid parts; an
        /// entry whose faces fail ProcessJSONShapes is skipped entirely. Horizontal holes go into a
        /// mural top, and vertical ones become a Hole aperture on a wall or mural face.
        /// </summary>
        private static void ProcessJSON_holes(JArray holes)
        {            
            if (holes is null) return;
            
            foreach (JObject hole in holes)
            {
                var data = GetData(hole);            
                if (data.Location.IsNaN()) continue;
                
                var s = data.Location;
                var parts = ProcessJSONShapes(hole.GetValue("faces") as JArray);
                if (!(parts is null)) {
                    
                    var is_horizontal = (bool?)hole.GetValue("is_horizontal");

                    var width = (data.Width < 0) ? ApertureConstructor.DefaultHollowWidth : data.Width;
                    var height = (data.Height < 0) ? ApertureConstructor.DefaultHollowHeight : data.Height;
                    
                    Priteza.Datamodel.Architect.ConstructionFace cf = null;
                    
                    var mh = data.MountingHeight;
                    if (!(is_horizontal is null) && (bool)is_horizontal) {
                        // Passing true skips the floor branch of GetWallFace, so a horizontal hole
                        // can only be placed on a mural top at its mounting height.
                        cf = GetWallFace(mh, s, true);
                    } else {
                        var hd = data.MountingHeight + height / 2.0;
                        cf = GetWallFace(s, hd);
                    }
                    
                    if (!(cf is null)) {
                        if (!(is_horizontal is null) && 
                            (bool)is_horizontal) {
                            var lightFaces = new LightFaceCollection();
                            foreach (var p in parts)
                                lightFaces.Add(new LightFace(p));
                            // Only a mural TopFace reaches this branch, since GetWallFace called
                            // with true never returns the floor face.
                            ApertureUtilities.AddHorizontalHole(lightFaces, 
                                (Priteza.Datamodel.Architect.Murals.Mural)cf.Construction);                    
                            ApertureUtilities.SetHollowDepth(data.Depth);
                        } else {
                            // Vertical holes keep the parsed outline and carry their mounting
                            // height into the aperture before it is inserted.
                            var apertureHole = new Priteza.Datamodel.Architect.Apertures.Hole(
                                parts, SurfaceOrientationType.Normal) { MountingHeight = mh };
                            ApertureUtilities.AddAperture(apertureHole, cf, s);
                            ApertureUtilities.SetApertureDistance(cf.GlobalStartPoint.Distance(s) - (width / 2.0));
                            ApertureUtilities.SetApertureMountingHeight(data.MountingHeight);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the first room wall face whose segment lies within 1.0 of s, at any height. Only
        /// if none does, it returns the first face within 1.0 of s of a mural whose vertical span
        /// strictly contains h, or null. Example: a mural mounted at 0 with height 100 is searched
        /// for h 50 but not for h 100.
        /// </summary>
        private static Priteza.Datamodel.Architect.ConstructionFace GetWallFace(Point2D s, double h) {
            foreach (var cf in Priteza.Framework.Get.CurRoom.WallFaces) {
                if (new Segment2D(cf.GlobalStartPoint, cf.GlobalEndPoint).Distance(s) < 1.0) {
                    return cf;
                }
            }
            
            foreach (var mural in Priteza.Framework.Get.CurRoom.Murals) {
                var bottom = mural.GlobalMountingHeight;
                var top = bottom + mural.Height;
                if (h > bottom && h < top) {
                    foreach (var cf in mural.Faces) {
                        if (new Segment2D(cf.GlobalStartPoint, cf.GlobalEndPoint).Distance(s) < 1.0) {
                            return cf;
                        }
                    }
                }                
            }
            
            return null;
        }
        
        /// <summary>
        /// Places room objects in two passes. Socket-connected objects are deferred until every
        /// other object in the array has been added, so the socket search in ProcessObject sees the
        /// room with those objects already placed.
        /// </summary>
        private static void ProcessJSON_objects(JArray objects)
        {            
            if (objects is null) return;
            
            Priteza.Datamodel.Architect.Room room = Priteza.Framework.Get.CurRoom; 
            
            List<JObject> socketObjects = new List<JObject>();                       
            foreach (JObject obj in objects)
            {
                // The same connector_type parsing is repeated in ProcessObject; here it only sorts
                // entries into the two passes.
                var connType = JSONRoomDataBuilder.ConnectorTypes.CONTACT_ANALYZER;
                var ctype = obj.GetValue("connector_type");
                if (!(ctype is null) && !Enum.TryParse(ctype.ToString(), out connType))
                    connType = JSONRoomDataBuilder.ConnectorTypes.CONTACT_ANALYZER;
                
                if (connType == JSONRoomDataBuilder.ConnectorTypes.Socket) {
                    socketObjects.Add(obj);
                } else {
                    ProcessObject(room, obj);
                }
            }
             
            foreach (var obj in socketObjects)
                ProcessObject(room, obj);
        }              
        
        /// <summary>
        /// Looks up the catalogue item from brand_id, object_id, an optional type_id and
        /// database_type. It then sizes and positions a RoomObject, chooses a connector and runs
        /// AddRoomObjectCommand. Entries without a location, without either id, or whose item is
        /// not found add nothing.
        /// </summary>
        private static void ProcessObject(Priteza.Datamodel.Architect.Room room, JObject obj)
        {            
            var data = GetData(obj);            
            if (data.Location.IsNaN()) return;
            
            var brand_id = obj.GetValue("brand_id");
            var object_id = obj.GetValue("object_id");
            if (brand_id is null || object_id is null)
                return;
                    
            var type_id = (uint?)obj.GetValue("type_id");
                     
            var brandId = brand_id.ToString();
            var itemId = object_id.ToString();
            
            var angleD = (double?)obj.GetValue("angle");
            
            var connType = JSONRoomDataBuilder.ConnectorTypes.CONTACT_ANALYZER;            
            var ctype = obj.GetValue("connector_type");
            if (!(ctype is null) && !Enum.TryParse(ctype.ToString(), out connType))
                connType = JSONRoomDataBuilder.ConnectorTypes.CONTACT_ANALYZER;
            
            // Missing and unknown database names both fall back to MAIN.
            var databaseType = SanitaryDatabaseTypes.MAIN;            
            var dbtype = obj.GetValue("database_type");
            if (!(dbtype is null) && !Enum.TryParse(dbtype.ToString(), out databaseType))
                databaseType = SanitaryDatabaseTypes.MAIN;
            
            ISanitary item = SanitaryLayoutXmlSerializer.FindObject(databaseType, brandId, itemId, 
                (type_id.HasValue) ? (uint)type_id : 0);
            
            if (!(item is null)) {
                var cut_out = (bool?)obj.GetValue("has_cutout");
                bool hasCutOut = cut_out ?? false;
                
                var ro = new RoomObject(item);
                // JSON sizes override the catalogue sizes only when positive and more than 1 away
                // from them. With a catalogue width of 600, a JSON width of 600.5 keeps 600 and
                // 620 sets 620.
                if (data.Width > 0 && Math.Abs(ro.Width - data.Width) > 1)
                    ro.Width = data.Width;
                if (data.Depth > 0 && Math.Abs(ro.Thickness - data.Depth) > 1)
                    ro.Thickness = data.Depth;
                if (data.Height > 0 && Math.Abs(ro.Height - data.Height) > 1)
                    ro.Height = data.Height;
                
                var s = data.Location;                
                ro.GlobalConnector.Location = new Point3D(s, data.MountingHeight);
                ro.GlobalConnector.RotationZ = (angleD is null) ? 0 : (double)angleD;

                var moveDir = (angleD is null) ? 
                    Vector2D.OrtX : 
                    Vector2D.OrtX.Rotate((double)angleD * Math.PI / 180.0);
                
                // Same half-width probe point as for murals, along the object's rotated
                // x-direction.
                var p = s + (ro.Width / 2.0) * moveDir;         
                
                AbstractConnector conn = null;
                if (connType == JSONRoomDataBuilder.ConnectorTypes.Ceiling) {
                    conn = new CeilingConnector(Priteza.Framework.Get.CurRoom.Ceil.Surface.Face);
                } else if (connType == JSONRoomDataBuilder.ConnectorTypes.WallFace) {
                    conn = GetNearestConnectorWallFace(room, p);
                } else if (connType == JSONRoomDataBuilder.ConnectorTypes.TopFace) {
                    conn = ConnectorUtil.GetNearestTopConnector(room, p, ro.GlobalConnector.RotationZ);
                } else if (connType == JSONRoomDataBuilder.ConnectorTypes.Socket && !(ro.Pin is null)) {
                    // The pin's location is taken in the object's frame, with X along moveDir and
                    // Y subtracted along its normal. This gives the world point that must fall
                    // inside a socket's ground shape.
                    var movDirPar = moveDir.Normal();
                    var point = s + (ro.Pin.Location.X * moveDir) - (ro.Pin.Location.Y * movDirPar);
                    // The first available socket containing that point wins. Objects without a pin
                    // skip this branch entirely.
                    foreach (var socket in ConnectorUtil.GetAvailableSockets(room, ro.Pin)) {
                        var shape = ConnectorUtil.GetShapeOnGround(socket);
                        if (shape.Contains(point)) {
                            conn = new SocketConnector(socket);
                            break;
                        }
                    }
                }
                
                // Every connector type that found nothing, including Socket with no containing
                // socket, falls back to the nearest connector without tops.
                if (conn is null)
                    conn = ConnectorUtil.GetNearestConnectorWithoutTops(room, 
                        p, false, true);
                
                ro.Connector = conn;
                
                ro.Connector.Location = ro.Location;                
                ro.Connector.RotationZ = ro.Angle; 
                
                var aocmd = new AddRoomObjectCommand(ro, conn);
                aocmd.Invoke(true);
                
                // The cut-out runs after the object is added. It goes up to the ceiling when no
                // mural is found above the object.
                if (hasCutOut) {
                    if (!(PlacementCommand.FindMuralAboveObject(ro) is null))
                        MuralSizing.MakeCutOut();
                    else
                        MuralSizing.MakeCutOutUpToCeiling();
                }
            }
        }
    
        /// <summary>
        /// Adds shower drain groups whose drain item is found in the catalogue and which have a
        /// connector near their location. The group's size comes from GetData, while the drain's
        /// offsets and width come from the nested drain object.
        /// </summary>
        private static void ProcessJSON_showerDrains(JArray showerDrainGroups)
        {            
            if (showerDrainGroups is null) return;
            
            foreach (JObject showerDrainGroup in showerDrainGroups)
            {
                var data = GetData(showerDrainGroup);            
                if (data.Location.IsNaN()) continue;
                
                var angle = (double?)showerDrainGroup.GetValue("angle");
                
                ISanitary drain = null;  
                var showerDrain = showerDrainGroup.GetValue("drain") as JObject;
                if (!(showerDrain is null)) {
                    var brand_id = showerDrain.GetValue("brand_id");
                    var object_id = showerDrain.GetValue("object_id");                
                    if (!(brand_id is null) && !(object_id is null)) {
                        var brandId = brand_id.ToString();
                        var itemId = object_id.ToString();
                        
                        var databaseType = SanitaryDatabaseTypes.MAIN;            
                        var dbtype = showerDrain.GetValue("database_type");
                        if (!(dbtype is null) && !Enum.TryParse(dbtype.ToString(), out databaseType))
                            databaseType = SanitaryDatabaseTypes.MAIN;
                        
                        // The drain lookup never reads a type_id and always passes 0.
                        drain = SanitaryLayoutXmlSerializer.FindObject(databaseType, brandId, itemId, 0);
                    }
                }
            
                var s = data.Location;
                var moveDir = (angle is null) ? 
                    Vector2D.OrtX : 
                    Vector2D.OrtX.Rotate((double)angle * Math.PI / 180.0);
                
                // Probe point half the group width along its rotated x-direction. The connector
                // search below also receives the smaller of the group's width and depth.
                var p = s + (data.Width / 2.0) * moveDir;      
                                
                var driverWall = ConnectorUtil.GetNearestConnectorForShowerDrainSystem(
                    Priteza.Framework.Get.CurRoom, p, Math.Min(data.Width, data.Depth), true);
                    
                // drain is non-null only when showerDrain exists, so the GetValue calls on
                // showerDrain below always have an object.
                if (!(driverWall is null) && !(drain is null)) {
                    var ro = new RoomObject(drain);
                    
                    var wd = (double?)showerDrain.GetValue("width");
                    // A missing or non-positive drain width stays NaN in width, which goes to the
                    // properties, while w falls back to the drain item's own width for centring.
                    var width = (wd.HasValue && wd.Value > 0) ? wd.Value :
                        double.NaN;                    
                    var w = double.IsNaN(width) ? drain.Width : width;
                    
                    var xd = (double?)showerDrain.GetValue("x");
                    var yd = (double?)showerDrain.GetValue("y");
                    // Missing offsets centre the drain in the group: a group width of 900 and a
                    // drain width of 100 give dx 400, and a depth of 900 and a thickness of 100
                    // give dy 400.
                    var dx = (xd is null || double.IsNaN((double)xd)) ? 
                        (data.Width - w) / 2.0 : (double)xd;
                    var dy = (yd is null || double.IsNaN((double)yd)) ? 
                        (data.Depth - drain.Thickness) / 2.0 : (double)yd;                    
                    
                    var sc = (int?)showerDrainGroup.GetValue("slopes_count");
                    // Defaults are 4 slopes and a slope height percentage of 2.0.
                    var slopes_count = (sc is null) ? 4 : (int)sc;
                    var sph = (double?)showerDrainGroup.GetValue("slope_height_percentage");
                    var sh = (sph is null || double.IsNaN((double)sph)) ? 
                        2.0 : (double)sph;
                    
                    ShowerDrainGroup sdg = new ShowerDrainGroup(
                        new ShowerDrainGroupProperties(drain, data.Width, data.Depth, 
                        dx, dy, sh, width) { SlopesCount = slopes_count });
                    
                    // The world point at the mounting height is mapped through the inverse of the
                    // connector's matrix, giving the location in the connector's own frame.
                    driverWall.Location = driverWall.Matrix.Inverse.Transform(
                        new Point3D(s, data.MountingHeight));

                    // Rotation is adjusted after the location is set; a missing angle counts as 0.
                    AdjustConnector(angle ?? 0.0, driverWall);
                    
                    ShowerDrainGroupCommand addShowerDrain = 
                        new ShowerDrainGroupCommand(sdg, driverWall, false);
                    addShowerDrain.Invoke(true);
                }
            }
        }

        /// <summary>
        /// Turns the JSON angle in degrees into the connector's RotationZ. The X axis rotated by
        /// minus the angle about Z is the target direction, and the angle between it and the
        /// connector's transformed X axis becomes RotationZ in degrees.
        /// </summary>
        private static void AdjustConnector(double angle, AbstractConnector driverWall) {
            // Example: angle 90 gives a = π/2, so v is the X axis turned by −90° about Z.
            var a = angle * Math.PI / 180;
            
            var v = Matrix4D.BuildRotation(Vector3D.OrtZ, -a).Transform(Vector3D.OrtX);
            
            var b = driverWall.Matrix.Transform(Vector3D.OrtX).GetAngle(v);
            driverWall.RotationZ = (b * 180 / Math.PI);                    
        }

        /// <summary>
        /// Linear scan for the wall face whose segment is closest to p. The first face wins ties,
        /// and a room without wall faces yields null so callers use their fallback.
        /// </summary>
        private static AbstractConnector GetNearestConnectorWallFace(Priteza.Datamodel.Architect.Room room, Point2D p) {
            double minDist = double.MaxValue;
            Priteza.Datamodel.Architect.ConstructionFace nearestFace = null;

            foreach (var face in room.WallFaces) {
                var sl = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
                double dist = sl.Distance(p);
                if (dist < minDist) {
                    minDist = dist;
                    nearestFace = face;
                }
            }
            if (nearestFace is null) 
                return null;

            return new SideFaceConnector(nearestFace);
        }
        
        /// <summary>
        /// Applies a roof to each wall whose face runs from the JSON start to the JSON end. Points
        /// are compared with Equals using 1 as its second argument, and direction counts, so a face
        /// running end to start does not match. A missing mounting_height or angle is passed as
        /// NaN.
        /// </summary>
        private static void ProcessJSON_roofs(JArray roofs) {
            if (roofs is null) return;
            
            foreach (JObject roof in roofs)
            {
                var start = roof.GetValue("start") as JObject;
                var end = roof.GetValue("end") as JObject;        
                if (!(start is null) && !(end is null)) {
            
                    var start_x = (double?)start.GetValue("x");
                    var start_y = (double?)start.GetValue("y");
                    if (start_x is null || start_y is null)
                        continue;
                    
                    var sp = new Point2D((double)start_x, (double)start_y);
    
                    var end_x = (double?)end.GetValue("x");
                    var end_y = (double?)end.GetValue("y");
                    if (end_x is null || end_y is null)
                        continue;
                    
                    var ep = new Point2D((double)end_x, (double)end_y);
                    
                    foreach (var wallFace in Priteza.Framework.Get.CurRoom.WallFaces) {
                        if (wallFace is WallFace wf) {
                            if (wf.GlobalStartPoint.Equals(sp, 1)) {
                                if (wf.GlobalEndPoint.Equals(ep, 1)) {
                                    var mounting_height = (double?)roof.GetValue("mounting_height");
                                    var height_H = (mounting_height is null) ?
                                        double.NaN : (double)mounting_height;
                                    
                                    // The angle is converted from degrees to radians: 30 becomes
                                    // about 0.5236.
                                    var angle = (double?)roof.GetValue("angle");
                                    var angle_angles = (angle is null) ?
                                        double.NaN : (double)angle * Math.PI / 180;
                                    
                                    var wall = wf.Wall;
                                    ApertureUtilities.SetWallRoof(wall, height_H, angle_angles);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Creates a roof dormer of the given type (Constructive by default) at each location, then
        /// adjusts the dormer that is current afterwards. Width and height are set only when
        /// positive and more than 1 away from the dormer's values.
        /// </summary>
        private static void ProcessJSON_roofs_dormers(JArray dormers)
        {            
            if (dormers is null) return;
            
            foreach (JObject dormer in dormers)
            {
                var data = GetData(dormer);            
                if (data.Location.IsNaN()) continue;
    
                var type = RoofDormerTypes.Constructive;
                var ty = dormer.GetValue("type");
                if (!(ty is null) &&
                    !Enum.TryParse(ty.ToString(), out type))
                    type = RoofDormerTypes.Constructive;
                    
                ApertureUtilities.CreateRoofDormer(type, data.Location);
                
                // current_dormer keeps the reference read right after creation, and every
                // comparison below uses it.
                var current_dormer = Priteza.Framework.Get.CurRoofDormer;
                if (data.Width > 0 && Math.Abs(current_dormer.Width - data.Width) > 1) {
                    // Shifting DistanceX by half the width change keeps the dormer centred: a
                    // width of 120 reduced to 100 gives diffX 20 and moves DistanceX by 10.
                    var diffX = current_dormer.Width - data.Width;
                    ApertureUtilities.SetRoofDormerWidth(data.Width);
                    if (Math.Abs(diffX) > 1)
                        ApertureUtilities.SetRoofDormerDistanceX(Priteza.Framework.Get.CurRoofDormer.DistanceX + diffX / 2.0);
                }
                if (data.Height > 0 && Math.Abs(current_dormer.Height - data.Height) > 1) {
                    ApertureUtilities.SetRoofDormerHeight(data.Height);
                }
                // Mounting height has no positivity check, so a 0 from GetData is applied too when
                // the dormer's mounting height differs from it by more than 1.
                if (Math.Abs(current_dormer.MountingHeight - data.MountingHeight) > 1) {
                    ApertureUtilities.SetRoofDormerMountingHeight(data.MountingHeight);
                }
            }
        }
        
        /// <summary>
        /// Collects the id, location, mounting height and sizes shared by all element types. The
        /// location object supplies x, y, and z as the mounting height; without it, center_location
        /// supplies x and y and mounting_height supplies the height. A missing id becomes 0 and
        /// missing sizes 0.0, and callers skip any entry whose Location is Point2D.NaN.
        /// </summary>
        private static JSONData GetData(JObject obj) {
            var id = (int?)obj.GetValue("id");
            JSONData data = new JSONData((!(id is null)) ? (int)id : 0);
    
            JObject ctr = obj.GetValue("location") as JObject;
            if (!(ctr is null)) {
                var center_x = (double?)ctr.GetValue("x");
                var center_y = (double?)ctr.GetValue("y");
                var center_z = (double?)ctr.GetValue("z");
                
                // Partial coordinates do not count: an x without a y gives Point2D.NaN.
                data.Location = (center_x is null || center_y is null) ? Point2D.NaN : 
                    new Point2D((double)center_x, (double)center_y);
                data.MountingHeight = (center_z is null) ? 0.0 : (double)center_z;
            } else {
                ctr = obj.GetValue("center_location") as JObject;
                if (ctr is null) {
                    data.Location = Point2D.NaN;
                } else {
                    var center_x = (double?)ctr.GetValue("x");
                    var center_y = (double?)ctr.GetValue("y");
                      
                    data.Location = (center_x is null || center_y is null) ? Point2D.NaN : 
                        new Point2D((double)center_x, (double)center_y);
                }            
                
                var mountingHeight = (double?)obj.GetValue("mounting_height");
                data.MountingHeight = (mountingHeight is null) ? 0.0 : (double)mountingHeight;
            }
    
            // A size object may give depth as thickness or depth, with thickness preferred, and
            // falls back to the entry's own height key. Without a size object, all three sizes
            // come from the top-level width, depth and height keys.
            var size = obj.GetValue("size") as JObject;
            if (!(size is null)) {
                var width = (double?)size.GetValue("width");
                var depth = (double?)size.GetValue("thickness");
                if (depth is null)
                    depth = (double?)size.GetValue("depth");
                var height = (double?)size.GetValue("height");
                if (height is null)
                    height = (double?)obj.GetValue("height");
                                   
                data.Width = (width is null) ? 0.0 : (double)width;
                data.Depth = (depth is null) ? 0.0 : (double)depth;
                data.Height = (height is null) ? 0.0 : (double)height;
            } else {
                var width = (double?)obj.GetValue("width");
                var depth = (double?)obj.GetValue("depth");
                var height = (double?)obj.GetValue("height");
                                   
                data.Width = (width is null) ? 0.0 : (double)width;
                data.Depth = (depth is null) ? 0.0 : (double)depth;
                data.Height = (height is null) ? 0.0 : (double)height;
            }
            
            return data;
        }
        
        /// <summary>
        /// Converts a faces array into outline parts of type Arc2D, CubicCurve2D, QuadCurve2D or
        /// Line2D, defaulting to Line2D when the type is missing or unknown. It returns null for a
        /// null array, for any face missing a needed key, and for fewer than two parts, so a single
        /// line never forms an outline.
        /// </summary>
        private static List<Shape> ProcessJSONShapes(JArray faces) {
            if (faces is null) return null;
            
            List<Shape> parts = new List<Shape>();
            foreach (JObject face in faces)
            {                
                var type = JSONRoomDataBuilder.ShapePartTypes.Line2D;
                var shpType = face.GetValue("type");
                if (!(shpType is null) && !Enum.TryParse(shpType.ToString(), out type))
                    type = JSONRoomDataBuilder.ShapePartTypes.Line2D;
                
                Priteza.Geom2D.Shapes.Shape shape = null;
                if (type == JSONRoomDataBuilder.ShapePartTypes.Arc2D) {
                    var pt = face.GetValue("point") as JObject;
                    if (!(pt is null)) {
                        var ptx = (double?)pt.GetValue("x");
                        var pty = (double?)pt.GetValue("y");
                        var width = (double?)face.GetValue("width");
                        var height = (double?)face.GetValue("height");
                        var start = (double?)face.GetValue("start");
                        var extent = (double?)face.GetValue("extent");
                        if (!(ptx is null) && !(pty is null) && !(width is null) && 
                            !(height is null) && !(start is null) && !(extent is null)) 
                        {
                            // Arc values go to Arc2D in the order point x and y, width, height,
                            // start and extent, always as an open arc.
                            shape = new Arc2D((double)ptx, (double)pty, 
                                (double)width, (double)height, 
                                (double)start, (double)extent, 
                                Arc2DType.Open);
                        }
                    }
                } else if (type == JSONRoomDataBuilder.ShapePartTypes.CubicCurve2D) {
                    var s = face.GetValue("start") as JObject;
                    var c1 = face.GetValue("ctrl_pt1") as JObject;
                    var c2 = face.GetValue("ctrl_pt2") as JObject;
                    var e = face.GetValue("end") as JObject;
                    if (!(s is null) && !(c1 is null) && !(c2 is null) && !(e is null)) {
                        var sx = (double?)s.GetValue("x");
                        var sy = (double?)s.GetValue("y");
                        var c1x = (double?)c1.GetValue("x");
                        var c1y = (double?)c1.GetValue("y");
                        var c2x = (double?)c2.GetValue("x");
                        var c2y = (double?)c2.GetValue("y");
                        var ex = (double?)e.GetValue("x");
                        var ey = (double?)e.GetValue("y");                        
                        if (!(sx is null) && !(sy is null) && !(c1x is null) && !(c1y is null) && 
                            !(c2x is null) && !(c2y is null) && !(ex is null) && !(ey is null)) 
                        {
                            shape = new CubicCurve2D(
                                new Point2D((double)sx, (double)sy), 
                                new Point2D((double)c1x, (double)c1y), 
                                new Point2D((double)c2x, (double)c2y), 
                                new Point2D((double)ex, (double)ey));
                        }
                    }
                } else if (type == JSONRoomDataBuilder.ShapePartTypes.QuadCurve2D) {
                    var s = face.GetValue("start") as JObject;
                    var c1 = face.GetValue("ctrl_pt1") as JObject;
                    var e = face.GetValue("end") as JObject;
                    if (!(s is null) && !(c1 is null) && !(e is null)) {
                        var sx = (double?)s.GetValue("x");
                        var sy = (double?)s.GetValue("y");
                        var c1x = (double?)c1.GetValue("x");
                        var c1y = (double?)c1.GetValue("y");
                        var ex = (double?)e.GetValue("x");
                        var ey = (double?)e.GetValue("y");                        
                        if (!(sx is null) && !(sy is null) && !(c1x is null) && !(c1y is null) && 
                            !(ex is null) && !(ey is null)) 
                        {
                            shape = new QuadCurve2D(
                                new Point2D((double)sx, (double)sy), 
                                new Point2D((double)c1x, (double)c1y), 
                                new Point2D((double)ex, (double)ey));
                        }
                    }
                } else if (type == JSONRoomDataBuilder.ShapePartTypes.Line2D) {
                    var s = face.GetValue("start") as JObject;
                    var e = face.GetValue("end") as JObject;
                    if (!(s is null) && !(e is null)) {
                        var sx = (double?)s.GetValue("x");
                        var sy = (double?)s.GetValue("y");
                        var ex = (double?)e.GetValue("x");
                        var ey = (double?)e.GetValue("y");                        
                        if (!(sx is null) && !(sy is null) && 
                            !(ex is null) && !(ey is null)) 
                        {
                            shape = new Line2D(
                                new Point2D((double)sx, (double)sy), 
                                new Point2D((double)ex, (double)ey));
                        }
                    }
                }
                
                // One incomplete face discards the whole outline instead of leaving a gap in it.
                if (shape is null)
                    return null;

                parts.Add(shape);
            }
            
            if (parts.Count <= 1)
                return null;
            
            return parts;
        }
        
        /// <summary>
        /// Plain holder filled by GetData. Sizes of 0 mean the key was absent, and a NaN Location
        /// means the entry is skipped.
        /// </summary>
        private class JSONData {
            public JSONData(int id) {
                Id = id;
            }
            
            public int Id { get; }
            
            public double Width { get; set; }
            
            public double Height { get; set; }
            
            public double Depth { get; set; }
            
            public Point2D Location { get; set; }
            
            public double MountingHeight { get; set; }
        }
    }
}
