/*
 * Base class for scripted scenarios, giving them static wrappers over operation-manager calls, UI
 * messages and the tile and object databases. With these, a scenario can switch modes and views,
 * fetch tiles and boards, load 3D or database room objects, apply viewpoints and add regions. The
 * loaders fall back to a clone of RoomObject.InvalidObject3D rather than returning null. AddRegion
 * is an instance method because it goes through InvokeCommand.
 */
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Messages;
using Priteza.Framework;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using System.IO;

namespace ApertureCommands
{
    public abstract class ScenarioHelpers : UndoableOperation
    {
        /// <summary>
        /// Returns a clone of the placeholder when the file is missing or when the import result is
        /// not an Object3D.
        /// </summary>
        private static Object3D LoadObject3D(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return RoomObject.InvalidObject3D.Clone();
            }
            Object3D object3D = Get.OperationManager.Execute("Object3D ImportVRMLObject(string fileName)", fileName) as Object3D;
            if ((object)object3D == null)
            {
                object3D = RoomObject.InvalidObject3D.Clone();
            }
            return object3D;
        }

        /// <summary>
        /// The rotation matrix is compiled into the loaded object, and a clone of that object is
        /// wrapped in a RoomObject whose DeepClone is returned.
        /// </summary>
        protected static RoomObject LoadRotatedRoomObject(string objFilePath, double objRotationAngle)
        {
            Object3D object3D = LoadObject3D(objFilePath);
            Matrix4D matrix = new Matrix4D(objRotationAngle);
            object3D.CompileTransform(matrix);
            return (RoomObject)new RoomObject(object3D.Clone(), null).DeepClone();
        }

        /// <summary>
        /// Unknown databases or keys give a RoomObject around the placeholder, not null.
        /// </summary>
        protected static RoomObject LoadDrametroRoomObject(string dbName, string objectKey)
        {
            DrametroObject drametroObject = FindDrametroObject(dbName, objectKey);
            if ((object)drametroObject == null)
            {
                return new RoomObject(RoomObject.InvalidObject3D.Clone(), null);
            }
            return new RoomObject(drametroObject);
        }

        /// <summary>
        /// ARMap is checked before ASMap, so a key present in both resolves to the ARMap entry. A
        /// missing database or key returns null.
        /// </summary>
        protected static DrametroObject FindDrametroObject(string dbName, string objectKey)
        {
            if (!DrametroDBManager.Instance.ContainsDB(dbName))
            {
                return null;
            }
            IDrametroDB drametroDB = DrametroDBManager.Instance[dbName];
            SceneObject sceneObject = null;
            if (drametroDB.ARMap.Contains(objectKey))
            {
                sceneObject = drametroDB.ARMap[objectKey];
            }
            if ((object)sceneObject == null && drametroDB.ASMap.Contains(objectKey))
            {
                sceneObject = drametroDB.ASMap[objectKey];
            }
            if ((object)sceneObject == null)
            {
                return null;
            }
            return sceneObject.CreateDrametroObject();
        }

        protected static void ChangeUIMode(WorkModes workMode)
        {
            // Sent as an urgent message with a null first argument.
            Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(null, workMode));
        }

        protected static void ChangeViewMode2(ViewModes viewMode)
        {
            // Runs by signature string, passing the view mode as the operation argument.
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", viewMode);
        }

        protected static void ApplyViewpoint(Viewpoint viewpoint)
        {
            Room curRoom = Get.CurRoom;
            if (curRoom == null)
            {
                return;
            }
            // An AutoViewpoint is recreated for the current room before activation. Afterwards an
            // update is fired and the main form refreshed.
            if (viewpoint is AutoViewpoint autoViewpoint)
            {
                autoViewpoint.Recreate(curRoom);
            }
            ViewpointManager.Instance.ActivateViewpoint(viewpoint, curRoom);
            Updator.FireUpdate();
            UndoableOperation.RefreshMainForm2();
        }

        protected static Tile GetTileById(uint tileId)
        {
            return Get.TileDBManager.GetTileByID(tileId);
        }

        protected static WallTileBoard GetWallTileBoard2(int first, int second)
        {
            // The `as` cast gives null if the operation returns anything other than a
            // WallTileBoard, and the same holds for the floor variant below.
            return Get.OperationManager.Execute("Tile TilingFunctionality::GetWallTileBoard(int, int)", first, second) as WallTileBoard;
        }

        protected static FloorTileBoard GetFloorTileBoard2(int first, int second)
        {
            return Get.OperationManager.Execute("Tile TilingFunctionality::GetFloorTileBoard(int, int)", first, second) as FloorTileBoard;
        }

        protected Region AddRegion(Shape shape, ViewModes viewMode, RegionTypes regionType)
        {
            // Splits edges over the shape's area using the view's inter-region distance, then
            // returns whatever RegionCommands.CurrentRegion is after the command.
            InvokeCommand(new SplitEdgesCommand(new Area(shape), viewMode, RegionInViewShell.GetDistanceBetweenRegions(viewMode), regionType));
            return RegionCommands.CurrentRegion;
        }
    }
}
