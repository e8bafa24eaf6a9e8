/*
 * Builds a snapshot of the current room and level and writes it to a file as indented JSON. The
 * snapshot holds the bounding box, enabled viewpoints with the tags of the objects they hide,
 * walls, roof bevels, ceiling-attached objects, lights and sun. ExportSceneInfoToJsonFile is the
 * entry point, and GetSceneInfo fills one SceneInformation by calling each collector in turn. The
 * collectors read shared document state through Get (CurRoom, CurLevel, Document) rather than
 * through parameters. Only the bounding box and the viewpoints receive the scale factor. The
 * optional object map and light-material list let hidden objects and per-object lights refer to
 * tags of exported geometry.
 */
using GltfExporter.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D;
using Priteza.Framework;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Geom3D.Objects3d;
using Math = System.Math;

namespace GltfExporter
{
    public class GltfSceneInfoExporter
    {
        /// <summary>
        /// Overwrites any existing file at path. With a null map, hidden objects are named only
        /// through RoomHelper.GenerateTagName; with a null light list, no room-object lights are
        /// added.
        /// </summary>
        public static void ExportSceneInfoToJsonFile(string path, float scaleDownKoef = 1 , Dictionary<Priteza.Datamodel.Common.AbstractChild, Object3DGroup> map = null ,
            List<LightMaterialObject3D> lightMaterialObject3Ds = null)
        {
            var info = GetSceneInfo(scaleDownKoef,map,lightMaterialObject3Ds);
            File.WriteAllText(path, JsonConvert.SerializeObject(info, Formatting.Indented));
        }
        /// <summary>
        /// Needs a current room and a current level with a ceiling, because Get.CurLevel.Ceil is
        /// dereferenced without a null check.
        /// </summary>
        static SceneInformation GetSceneInfo(float scaleDownKoef ,Dictionary<Priteza.Datamodel.Common.AbstractChild, Object3DGroup> mapExportObjects, List<LightMaterialObject3D> lightMaterialObject3Ds = null)
        {
            var sceneInformation = new SceneInformation();

            sceneInformation.PriteZaVersion = ProductVersionInfo.ProductVersion;
            // The bounding box and the viewpoints are built with the scale factor; the ceiling
            // height and the wall, bevel and light data below are not passed it.
            sceneInformation.SceneBoundingBox = new SceneBoundingBox(RoomHelper.GetBoundingBox(), scaleDownKoef);
            sceneInformation.Viewpoints = GetSceneAllEnabledViewpoints(scaleDownKoef,mapExportObjects);
            sceneInformation.ScaleDownKoef = scaleDownKoef;
            sceneInformation.CeilingHeight = Get.CurLevel.Ceil.MountingHeight;
            sceneInformation.CeilingName = Get.CurLevel.Ceil.GetType().Name;
            sceneInformation.RoomCentroid = RoomHelper.CalculateRoomCentroid(Get.CurRoom);
            sceneInformation.WallInfos = GetWallsInfo();
            sceneInformation.RoofBevelInfos = GetRoofBevelsInfo();
            sceneInformation.CeilingConnectedObjects = GetCeilingConnectedObjectsList();
            sceneInformation.LightInfos = GetLightsInfo(lightMaterialObject3Ds);
            sceneInformation.SunInfo = GetSunInfo();

            return sceneInformation;
        }

        /// <summary>
        /// Keeps the current room's viewpoints for which ViewpointsUtil.IsViewpointEnabled is true,
        /// in their original order, and pairs each with the tags of the objects it hides.
        /// </summary>
        private static List<SceneViewpoint> GetSceneAllEnabledViewpoints(float scaleDownKoef,Dictionary<Priteza.Datamodel.Common.AbstractChild, Object3DGroup> map)
        {
            List<SceneViewpoint> sceneViewpoints = new List<SceneViewpoint>();
            foreach (var viewpoint in ViewpointsUtil.GetAllViewpoints(Get.CurRoom).ToArray().Where(ViewpointsUtil.IsViewpointEnabled).ToList())
            {
                List<string> names = GetHiddenObjNamesForViewpoint(viewpoint, map);
                sceneViewpoints.Add(new SceneViewpoint(viewpoint, scaleDownKoef, names));
            }
            return sceneViewpoints;
        }

        /// <summary>
        /// Names each invisible object by RoomHelper.GenerateTagName first; objects that still have
        /// no name are dropped, so the list can be shorter than the invisible set.
        /// </summary>
        private static List<string> GetHiddenObjNamesForViewpoint(Viewpoint viewpoint, Dictionary<Priteza.Datamodel.Common.AbstractChild, Object3DGroup> map)
        {
            List<string> names = new List<string>();

            foreach (var obj in viewpoint.GetInvisibleObjects(Get.CurRoom).Cast<Priteza.Datamodel.Common.AbstractChild>().ToList())
            {
                string tag = RoomHelper.GenerateTagName(obj);
                // The map is consulted only when no tag was generated and a map was given.
                if (string.IsNullOrEmpty(tag) && map != null)
                {
                    // Matches on InternalID rather than on the key reference, scanning the whole
                    // map once per object; with no match the default pair has a null Key, which
                    // the next check tests.
                    var mapObj = map.FirstOrDefault(w => w.Key.InternalID == obj.InternalID);
                    if (mapObj.Key != null)
                    {
                        tag = mapObj.Value.Tag.ToString();
                    }
                }
                if (!string.IsNullOrEmpty(tag))
                {
                    names.Add(tag);
                }
            }
            return names;
        }

        /// <summary>
        /// Names take the form type name plus ID, so a wall of type X with ID 3 becomes "X3" and
        /// its front face "X3_" plus the generated face name. WallConnectedObjects is always an
        /// empty array.
        /// </summary>
        private static List<WallInfo> GetWallsInfo()
        {
            List<WallInfo> wallInfos = new List<WallInfo>();
            foreach (var wall in Get.CurLevel.Walls)
            {
                WallInfo wallInfo = new WallInfo
                {
                    Name = $"{wall.GetType().Name}{wall.ID}",
                    FrontFaceName = $"{wall.GetType().Name}{wall.ID}_{RoomHelper.GenerateName(wall.FrontFace)}",
                    WallConnectedObjects = new string[0],
                    Normal = RoomHelper.GetNormal(wall)
                };
                wallInfos.Add(wallInfo);
            }
            return wallInfos;
        }

        private static List<LightInfo> GetLightsInfo(List<LightMaterialObject3D> lightMaterialObject3Ds)
        {
            var lightInfos = new List<LightInfo>();

            // Takes lights from the document but skips RoomObjectLight instances; lights attached
            // to room objects come instead from the light-material list appended at the end.
            foreach (var light in Get.Document.Lights)
            {
                if (light is RoomObjectLight) continue;

                var lightInfo = new LightInfo
                {
                    ID = light.ID.ToString(),
                    Name = $"{light.GetType().Name}{light.ID}",
                    LightType = light.GetType().Name,
                    IntensityLumen = light.IntensityLumen,
                    Radius = light.Radius,
                    Color = light.Color,
                    SourceRadius = light.SourceRadius,
                    Location = light.GlobalConnector.Location,
                    IsEnabled = light.IsEnabled
                };

                // Only spot lights get a direction and an IES map id (an empty string when none),
                // and Cutoff fills both Angle and ConeAngle.
                if (light is SpotLight spotLight)
                {
                    lightInfo.Direction = spotLight.Direction;
                    lightInfo.Angle = spotLight.Cutoff;
                    lightInfo.ConeAngle = spotLight.Cutoff;
                    lightInfo.IesMap = spotLight.IesMap != null ? spotLight.IesMap.UniqueId : string.Empty;
                }

                lightInfos.Add(lightInfo);
            }
            lightInfos.AddRange(CreateRoomObjectLights(lightMaterialObject3Ds));
            return lightInfos;
        }

        /// <summary>
        /// Turns each LightMaterialObject3D into a LightInfo whose LightType is the fixed text
        /// "RoomObjectLight" and whose ID comes from InternalID. The location is light.Location as
        /// stored, with no matrix applied here.
        /// </summary>
        private static List<LightInfo> CreateRoomObjectLights(List<LightMaterialObject3D> lightMaterialObject3Ds)
        {
            var lightInfos = new List<LightInfo>();
            if (lightMaterialObject3Ds == null) return lightInfos;

            foreach (var lightMaterial3D in lightMaterialObject3Ds)
            {
                var light = lightMaterial3D.ObjectLight;

                var lightInfo = new LightInfo
                {
                    ID = lightMaterial3D.InternalID.ToString(),
                    Name = $"{light.GetType().Name}{lightMaterial3D.InternalID}",
                    LightType = "RoomObjectLight",
                    RoomObjectLightType = light.PrimitiveType.ToString(),
                    IntensityLumen = light.IntensityLumen,
                    Radius = light.Radius,
                    Color = light.Color,
                    SourceRadius = light.SourceRadius,
                    Location = light.Location,
                    IsEnabled = light.IsEnabled,
                    Direction = light.Direction,
                    Angle = light.Cutoff,
                    ConeAngle = light.Cutoff,
                    IesMap = light.IesMap != null ? light.IesMap.UniqueId : string.Empty,
                    Roll = light.Roll
                };

                // The geometry part ID falls back to the text of GetHashCode when Tag is null, and
                // RoomObjectID then defaults to that same part ID unless Tag2 is set.
                string geomPartLightTag = lightMaterial3D.GetHashCode().ToString();
                if (lightMaterial3D.Tag != null)
                {
                    geomPartLightTag = lightMaterial3D.Tag.ToString();
                }
                lightInfo.RoomObjectGeometryPartID = geomPartLightTag;

                lightInfo.RoomObjectID = lightInfo.RoomObjectGeometryPartID;
                if (lightMaterial3D.Tag2 != null)
                {
                    lightInfo.RoomObjectID = lightMaterial3D.Tag2.ToString();
                }
                lightInfos.Add(lightInfo);
            }

            return lightInfos;
        }

        /// <summary>
        /// Builds light entries straight from a RoomObjectLight. Each light's location is mapped
        /// through the room object's connector matrix, RoomObjectID comes from
        /// RoomHelper.GenerateName, and IesMap uses the map's Name rather than its UniqueId.
        /// </summary>
        private static List<LightInfo> CreateRoomObjectLights2(RoomObjectLight roomObjectLight)
        {
            var lightInfos = new List<LightInfo>();
            var lightMaterial3Ds = roomObjectLight.GetLights();
            foreach (var lightMaterial3D in lightMaterial3Ds)
            {
                var light = lightMaterial3D.ObjectLight;
                // Compiles the room object's transform before its connector matrix is read; this
                // runs once per light, inside the loop.
                roomObjectLight.RoomObject.Object3D.CompileTransform();
                var transformed = roomObjectLight.RoomObject.Connector.Matrix.Transform(light.Location);

                var lightInfo = new LightInfo
                {
                    ID = lightMaterial3D.ID.ToString(),
                    Name = $"{light.GetType().Name}{lightMaterial3D.ID}",
                    LightType = roomObjectLight.GetType().Name.ToString(),
                    RoomObjectLightType = light.PrimitiveType.ToString(),
                    IntensityLumen = light.IntensityLumen,
                    Radius = light.Radius,
                    Color = light.Color,
                    SourceRadius = light.SourceRadius,
                    Location = transformed,
                    IsEnabled = light.IsEnabled,
                    Direction = light.Direction,
                    Angle = light.Cutoff,
                    ConeAngle = light.Cutoff,
                    IesMap = light.IesMap != null ? light.IesMap.Name : string.Empty,
                    Roll = light.Roll
                };
                lightInfo.RoomObjectID = RoomHelper.GenerateName(roomObjectLight.RoomObject);
                string geomPartLightTag = lightMaterial3D.GetHashCode().ToString();
                if (lightMaterial3D.Tag != null)
                {
                    geomPartLightTag = lightMaterial3D.Tag.ToString();
                }
                lightInfo.RoomObjectGeometryPartID = geomPartLightTag;
                lightInfos.Add(lightInfo);
            }

            return lightInfos;
        }

        private static SunInfo GetSunInfo()
        {
            SunInfo sunInfo = new SunInfo();
            // Without a document or a sun, the SunInfo keeps its default values.
            if (Get.Document?.Sun != null)
            {
                sunInfo.Brightness = Get.Document.Sun.BrightnessMultiplier;
                sunInfo.Azimuth = Get.Document.Sun.Azimuth;
                sunInfo.Altitude = Get.Document.Sun.Altitude;
                sunInfo.IsEnabled = Get.Document.Sun.Visible;
            }
            return sunInfo;
        }

        private static List<RoofBevelInfo> GetRoofBevelsInfo()
        {
            List<RoofBevelInfo> roofBevelInfos = new List<RoofBevelInfo>();
            foreach (var wall in Get.CurLevel.Walls)
            {
                // Only walls whose roof bevel reports IsAvailable add an entry, so the list can be
                // shorter than the wall list.
                if (wall.RoofBevel.IsAvailable)
                {
                    var roofBevel = wall.RoofBevel;
                    RoofBevelInfo roofBevelInfo = new RoofBevelInfo
                    {
                        Name = $"{roofBevel.GetType().Name}{roofBevel.ID}",
                        TopFaceName = $"{roofBevel.GetType().Name}{roofBevel.ID}_{RoomHelper.GenerateName(roofBevel.TopFace)}",
                        BottomFaceName = $"{roofBevel.GetType().Name}{roofBevel.ID}_{RoomHelper.GenerateName(roofBevel.BottomFace)}",
                        Normal = RoomHelper.GetNormal(roofBevel)
                    };
                    roofBevelInfos.Add(roofBevelInfo);
                }
            }

            return roofBevelInfos;
        }

        private static List<string> GetCeilingConnectedObjectsList()
        {
            List<string> ceilingConnectedObjects = new List<string>();
            // Murals come first, then the room objects that are attached to the ceiling.
            ceilingConnectedObjects.AddRange(CreateMuralsBeneathCeilingIdList(Get.CurRoom));
            ceilingConnectedObjects.AddRange(CreateRoomObjectsOnCeilingList(Get.CurRoom));
            return ceilingConnectedObjects;
        }

        /// <summary>
        /// Keeps visible room objects whose connector is a CeilingConnector on a face of this same
        /// room; the null-conditional lets a connector without a face fall through as not matching.
        /// </summary>
        private static List<string> CreateRoomObjectsOnCeilingList(Room room)
        {
            var ceilingRoomObjectsIDs = new List<string>();
            foreach (var roomObj in room.RoomObjects)
            {
                if (roomObj.Hidden) continue;
                var ceilingConnector = roomObj.Connector as CeilingConnector;

                if (ceilingConnector != null && ceilingConnector.Face?.Room == room)
                {
                    ceilingRoomObjectsIDs.Add(RoomHelper.GenerateName(roomObj));
                }
            }
            return ceilingRoomObjectsIDs;
        }

        private static List<string> CreateMuralsBeneathCeilingIdList(Room room)
        {
            var muralsBeneathCeilingIDs = new List<string>();
            foreach (var wallObj in room.Murals)
            {
                // Skips hidden murals and those too far below the ceiling. With a room height of
                // 2500 and a setting of 300, a mural mounted at 2300 (gap 200) is kept, but one at
                // 2100 (gap 400) is skipped.
                if (wallObj.Hidden || (room.Height - wallObj.GlobalMountingHeight > Get.PritezaSettings.CurrentUserSettings.DistanceToCeilingForHidingObjects)) continue;
                var faceConnector = wallObj.Connector as FaceConnector;
                // Only face-connected murals count; corner connectors, roof-corner murals and
                // vertical murals are excluded.
                if (faceConnector == null || faceConnector is CornerConnector || wallObj is RoofCornerMural || wallObj is VerticalMural) continue;

                // Uses the same type name plus ID form as the wall names.
                muralsBeneathCeilingIDs.Add($"{wallObj.GetType().Name}{wallObj.ID}");
            }
            return muralsBeneathCeilingIDs;
        }
    }
}
