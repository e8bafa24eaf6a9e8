using System;
using CommandsCore;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;
using QuickRoom;

namespace App.Apertures
{
    /// <summary>
    /// The quick room half of the module: the room shown in the quick room dialog goes into the
    /// current level.
    /// </summary>
    public partial class LevelEditorModule
    {
        /// <summary>
        /// The room shown in the dialog goes into the current level.
        /// </summary>
        private static void OnQuickRoomDialogClosed(object sender, EventArgs e)
        {
            BuildQuickRoom(ViewInstances.BrushCatalogInstance.CurrentLevel);
        }

        /// <summary>
        /// Builds the walls of the room in the current level as one undo step: the level's walls
        /// go and the room's walls are drawn one after the other; of a closed room the last wall
        /// is left to the knot join, as the room builder closes its rooms. An empty room leaves
        /// the level as it is.
        /// </summary>
        private static void BuildQuickRoom(Level room)
        {
            if (room == null || room.Walls.Count == 0)
                return;

            new BuildQuickRoomCommand(CommandsStrings.BUILD_QUICK_ROOM, room).Execute();
        }

        /// <summary>
        /// The room of the quick room database object: "draw walls" starts the wall tool, a room
        /// shape is built in the current level as the dialog would build it.
        /// </summary>
        private static object CreateQuickRoom(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is string))
                return null;
            string roomName = (string)args[0];

            if (roomName == FrameworkStrings.DRAW_WALLS)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.DrawWalls);
                return null;
            }

            // The room is laid out as the dialog's preview lays it out, without the dialog.
            using (RoomDesignView view = new RoomDesignView())
            {
                view.CreateRoom(roomName);
                BuildQuickRoom(view.Level);
            }
            return null;
        }
    }
}
