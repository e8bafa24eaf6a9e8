/*
 * Places sanitary ware in a room from the layout manager's current layout parameters and bundles
 * the resulting commands into one cumulative command. ExecuteOnRoom may first ask the layout
 * manager to update for the room, then stops if no current parameters exist. Otherwise it combines
 * the placement built by BuildLayoutCommand with a command that clears the room contents, and adds
 * a refresh step for the effective room. BuildLayoutCommand takes the combinations either from
 * stored layout data or from the layout calculator after applying the layout, places each
 * combination and the helper objects, and then runs tiling and edge follow-ups for the current
 * room.
 */
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class AutoPlaceSanitaryWareCommand : RoomLayoutCommandBase
    {
        /// <summary>
        /// Set by the constructor. When true, the first ExecuteOnRoom call updates the layout
        /// manager for the room and then clears the flag, so later calls on the same instance skip
        /// the update.
        /// </summary>
        private bool _applyToPrimaryLayout;
        /// <summary>
        /// created new command
        /// </summary>
        /// <param name="applyLayout"> true, if layout should be applied </param>
        public AutoPlaceSanitaryWareCommand(bool applyLayout)
            : base(CommandsStrings.PLACE_AUTO_SANITARY_WARE)
        {
            _applyToPrimaryLayout = applyLayout;
        }

        /// <summary>
        /// Builds the room-clearing command under the name "Clean room". ExecuteOnRoom obtains it
        /// before the new placement is computed and adds it after the placing command.
        /// </summary>
        private static Command DeleteObjectForPlaceAutoSanWare(Room room)
        {
            return new RoomContentsCommand("Clean room", false, false).BuildRoomCommand(room);
        }
        /// <summary>
        /// perform command
        /// </summary>
        /// <param name="room"> room for command </param>
        public override Command ExecuteOnRoom(Room room)
        {
            if (room == null) return DoNothing;
            // This flag decides two things: whether a missing layout is reported to the user, and
            // whether the refresh step is added.
            bool activeRoom = room == EffectiveRoom;
            if (_applyToPrimaryLayout)
            {
                Get.SaniSelector.LayoutManager.UpdateIfNecessary(room);
                _applyToPrimaryLayout = false;
            }


            // This check runs after the optional update, so that update may have supplied the
            // parameters.
            if (Get.SaniSelector.LayoutManager.CurrentParameters == null)
            {
                if (activeRoom)
                    PritezaMessageBox.Show(
                        CommandsStrings.NO_LAYOUT_VARIANTS_FOR_ROOM);
                return DoNothing;
            }

            // The order inside this command is placing first, then removal, then, for the
            // effective room, the refresh.
            CumulativeCommand cumulative = new CumulativeCommand(CommandsStrings.PLACE_AUTO_SANITARY_WARE);
            //remove old sanitare ware from room
            Command removeOldSanWare = DeleteObjectForPlaceAutoSanWare(room);
            //create and place new sanitare ware
            ChangeManager.PerformUpdate();
            CumulativeCommand placing = BuildLayoutCommand(room, Get.SaniSelector.LayoutManager.CurrentParameters);
            cumulative.Add(placing);
            cumulative.Add(removeOldSanWare);

            // For a room other than the effective one the placing and removal commands are
            // returned without the refresh.
            if (activeRoom)
            {
                RefreshRoomCommand lastCommand = new RefreshRoomCommand("!");
                cumulative.Add(lastCommand);
                ChangeManager.PerformUpdate();
                ChangeManager.Invalidate(room.Floor, ChangeAspect.Select | ChangeAspect.Selectable);
            }
            return cumulative;
        }

        /// <summary>
        /// Results of the commands performed here are inserted into cc. If the layout cannot be
        /// applied, cc is returned empty. When parameters carry neither layout data nor
        /// combinations, the layout manager's current parameters are used instead.
        /// </summary>
        public static CumulativeCommand BuildLayoutCommand(Room room, LayoutParameters parameters)
        {
            if (parameters.LayoutData == null && parameters.Combinations.Count == 0)
            {
                parameters = Get.SaniSelector.LayoutManager.CurrentParameters;
            }

            // When LayoutData is present, isApplied is true without calling the calculator.
            // Otherwise ApplyLayout is called here and, if it returns false, it is tried once more
            // below. A second failure returns the empty command.
            bool isApplied = (parameters.LayoutData != null)
                || Get.SaniSelector.LayoutManager.LayoutCalculator.ApplyLayout(room, parameters, true, false);
            CumulativeCommand cc = new CumulativeCommand(string.Empty);
            if (!isApplied)
            {
                if (!Get.SaniSelector.LayoutManager.LayoutCalculator.ApplyLayout(room, parameters,
                    true, false))
                {
                    return cc;
                }
            }

            // Stored layout data supplies its own combinations. Without it, the combinations
            // computed by the calculator's ApplyLayout call are used.
            foreach (ObjectCombination combination in (parameters.LayoutData != null)
                ? parameters.LayoutData.Combinations
                : Get.SaniSelector.LayoutManager.LayoutCalculator.Combinations)
            {
                if (combination.BaseGroup != null)
                {
                    PlaceSanitaryCombinationCommand placeCombination = new PlaceSanitaryCombinationCommand(room, combination.SearchPoint, combination.PlacePoint, combination);
                    cc.Insert(placeCombination.Perform());
                }
                else
                if (combination.MainObjects.Where(a => a.SanitaryObject != null).Where(a => a.SanitaryObject.ExistInDatabase()).Any())
                {
                    ObjectCombination combCopy = combination.Copy(combination.SaniSet);
                    // If the copy has no main objects, the original's main objects are added to
                    // it. These are the same RoomObject instances, so clearing their connectors
                    // below also affects the original combination.
                    if (combCopy.MainObjects.Count == 0)
                    {
                        combCopy.MainObjects.AddRange(combination.MainObjects);
                        foreach (RoomObject ro in combCopy.MainObjects)
                            ro.Connector = null;
                    }

                    // Every room object of the copy is replaced through
                    // ReplaceSanitaryObjectCommand2 before the copy is placed at the original's
                    // search and place points.
                    foreach (RoomObject ro in combCopy.RoomObjects)
                        cc.Insert(new ReplaceSanitaryObjectCommand2(ro).RunDoCommand());

                    PlaceSanitaryCombinationCommand placeCombination = new PlaceSanitaryCombinationCommand(room, combination.SearchPoint, combination.PlacePoint, combCopy);
                    cc.Insert(placeCombination.Perform());
                }
            }

            if (parameters != null)
            {
                // For each helper tuple, Item3 locates the connector, and Item2 with Item1's
                // default mounting height forms a 3D point. That point is transformed by the
                // inverse of the connector's matrix before it becomes the connector location. A
                // new object from Item1's sanitary object is then added at that connector.
                foreach (var helpObject in parameters.HelperObjects)
                {
                    AbstractConnector connector = PlacementCommand.FindConnectorAt(room, helpObject.Item3, false);
                    double mountingHeight = helpObject.Item1.GetDefaultMountingHeight();
                    connector.Location = connector.Matrix.Inverse.Transform(
                        new Point3D(helpObject.Item2, mountingHeight));
                    RoomObject ro = new RoomObject(helpObject.Item1.SanitaryObject, true);
                    AddRoomObjectCommand addCommand =
                        new AddRoomObjectCommand(ro, connector);
                    cc.Insert(addCommand.InvokeWithUndo(true));
                }
            }

            // The follow-up steps run only when the room is the current room.
            if (room == Get.CurRoom)
            {
                ChangeManager.PerformUpdate();
                // Tiling optimization always runs here for the current room. Example: with
                // AutocreateEdges on, AutoOptimizeTiling on and default edge type Z2, it runs a
                // second time, undoably, after the edges are updated.
                cc.Insert(new OptimizeTilingCommand().ExecuteCommand());
                // auto edges settings
                if (Get.PritezaSettings.CurrentUserSettings.AutocreateEdges)
                {
                    // edges
                    Command edgesCommand = AutoEdgeCommand.UpdateEdges();
                    if (edgesCommand != null)
                        cc.Insert(edgesCommand.InvokeWithUndo(true));

                    if (Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling)
                    {
                        EdgeTypes edgeType = Get.PritezaSettings.CurrentUserSettings.DefaultEdgeType;
                        if (edgeType == EdgeTypes.Z1
                            || edgeType == EdgeTypes.Z2)
                        {
                            // optimize tiling
                            cc.Insert(new OptimizeTilingCommand().InvokeWithUndo(true));
                        }
                    }
                }
                // The view points are updated after all inserted commands have run.
                Get.DocumentManager.PerformUpdateViewPointsEvent();
            }
            return cc;
        }
    }
}
