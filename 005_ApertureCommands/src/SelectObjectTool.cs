/*
 * A floor-plan selection tool that adds picking of room objects, murals, groups and dimensions
 * under the cursor on top of face selection. When an operation ends, OnEndOperation picks a path
 * from modifier keys and state: Alt cycles through stacked objects, pending back objects are
 * selected as a set, and otherwise face selection, dimension editing or a point selection runs.
 * GetBackgroundObject is the shared hit test, and both OnEndOperation and IsSelectedObjectInPoint
 * call it, so its cursor reset and on-demand dimension building also happen during those checks.
 * The text box hooks move the current object or pass on a clamped angular value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// This class provides 'Select Object Tool' functionality.
    /// </summary>
    public class SelectObjectTool : FaceSelectTool
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="toManage">Object to Manage.</param>
        public SelectObjectTool(ToolManager toManage)
            : base(toManage)
        {
        }

        /// <summary>
        /// Runs one selection path, then finishes through the base call, either at the bottom or in
        /// the early return.
        /// </summary>
        protected override void OnEndOperation()
        {
            // Read once, so that the face shortcut and the final point selection see the same
            // Control state.
            bool bKeyControlState = ToolEventArgs.Control;

            // Alt takes priority over back objects and selects the next stacked object under the
            // original cursor position, passing null when nothing is hit there.
            if (ToolEventArgs.Alt)
            {
                (new PointerSelectCommand(GetObjectAtPoint(ToolEventArgs.OriginalCursorPosition))).Invoke(true);
            }
            else if (ToolManager.BackObjects.Count > 0)
            {
                (new PointerSelectCommand(new List<RoomElement>(ToolManager.BackObjects.Cast<RoomElement>()))).Invoke(true);
            }
            else
            {
                // A click on a construction face can skip the general path only when the click is
                // off the current selection.
                if (!IsSelectedObjectInPoint(ToolEventArgs.OriginalCursorPosition))
                {
                    // With Control held this shortcut is skipped, so a Control-click on a face
                    // falls through to the general path below.
                    if (!bKeyControlState && GetBackgroundObject(ToolEventArgs.OriginalCursorPosition) is ConstructionFace)
                    {
                        // The result of face selection is ignored here, and the early return means
                        // no pointer selection follows.
                        ProcessFaceSelection();
                        base.OnEndOperation();
                        return;
                    }
                }

                // Face selection gets the first chance. Dimension editing or point selection runs
                // only when it returns false.
                if (!ProcessFaceSelection())
                {
                    // While a dimension is being edited, the click opens its editor instead of
                    // selecting.
                    if (EditingDimension != null)
                    {
                        ShowDimensionEditor(EditingDimension);
                    }
                    else
                    {
                        (new PointerSelectCommand(ToolEventArgs.OriginalCursorPosition, View.GetScale(), bKeyControlState)).Invoke(true);
                    }
                }
            }
            base.OnEndOperation();
        }

        /// <summary>
        /// Editing can start only on the current object. Impacts test their scale-dependent
        /// outline, objects whose light sits in a container refuse, and all others test their plain
        /// ground shape.
        /// </summary>
        public override bool IsReadyForStartEdit(Point2D p)
        {
            RoomObject currentRoomObject = Get.CurRoomObject;

            Impact impact = currentRoomObject as Impact;
            if (impact != null)
            {
                return impact.GetShapeOnGroundEx(View.GetScale()).Contains(p);
            }

            if (currentRoomObject.GetRoomObjectLight()?.Container != null)
            {
                return false;
            }

            return currentRoomObject.GetShapeOnGround().Contains(p);
        }

        /// <summary>
        /// Searches in a fixed priority: room objects (plus murals when something is selected),
        /// then the base hit test, then murals, then the current object's dimensions. The first
        /// match wins.
        /// </summary>
        protected override object GetBackgroundObject(Point2D p)
        {
            // Every hit test resets the cursor, including the ones made from
            // IsSelectedObjectInPoint.
            this.View.Cursor = Cursors.Default;

            var room = Get.CurRoom;

            if (room != null)
            {
                // While a selection exists, a hit on a grouped element resolves to its root group,
                // so clicking any member addresses the whole group.
                if (Get.CurRoom.GetSelectedElements().Any())
                {
                    foreach (RoomObject ro in RoomShell.GetReverseSortedRoomObjects(room))
                    {
                        if (ro.Hidden)
                        {
                            continue;
                        }

                        if (ro.GetShapeOnGround().Contains(p))
                        {
                            if (ro.Group != null)
                            {
                                return ro.GetRootParentGroup();
                            }
                            return ro;
                        }

                        // An impact hit only through its extended outline is returned itself,
                        // never its group.
                        Impact impact = ro as Impact;
                        if (impact != null && impact.GetShapeOnGroundEx(View.GetScale()).Contains(p))
                        {
                            return ro;
                        }
                    }

                    foreach (Mural mural in RoomShell.GetReverseSortedMurals(room))
                    {
                        if (mural.Hidden)
                        {
                            continue;
                        }

                        if (mural.GetShapeOnGround().Contains(p))
                        {
                            if (mural.Group != null)
                            {
                                return mural.GetRootParentGroup();
                            }
                            return mural;
                        }
                    }
                }
                else
                {
                    // Without a selection, room objects are returned as they are and never
                    // promoted to their group. Murals wait until after the base hit test.
                    foreach (RoomObject ro in RoomShell.GetReverseSortedRoomObjects(room))
                    {
                        if (ro.Hidden)
                        {
                            continue;
                        }

                        if (ro.GetShapeOnGround().Contains(p))
                        {
                            return ro;
                        }
                        Impact impact = ro as Impact;

                        if (impact != null && impact.GetShapeOnGroundEx(View.GetScale()).Contains(p))
                        {
                            return ro;
                        }
                    }
                }
            }

            var rObj = base.GetBackgroundObject(p);

            // A base hit wins over murals and dimensions. With no room there is nothing further to
            // search.
            if (rObj != null || room == null)
            {
                return rObj;
            }

            // This is also reached when a selection exists, so in that case murals get a second
            // pass here without group resolution.
            foreach (Mural mural in RoomShell.GetReverseSortedMurals(room))
            {
                if (mural.Hidden)
                {
                    continue;
                }

                if (mural.GetShapeOnGround().Contains(p))
                {
                    return mural;
                }
            }

            var curObj = Get.CurRoomObject;
            if (curObj != null)
            {
                // Distance dimensions are built on demand the first time the current object is
                // hit-tested without them.
                if (curObj.Dimensions == null)
                {
                    Priteza.Framework.DraftElements.AssociatedModeShells.DimensionsBuilder.UpdateDistanceDimensionsOnFloor(
                        curObj);
                }

                // Returns whatever GetEditingDimension finds at the point among the current
                // object's dimensions.
                return GetEditingDimension(curObj.Dimensions, p);
            }

            return null;
        }

        /// <summary>
        /// True when the point hits a selected element or the current object's own outline. False
        /// when there is no current object.
        /// </summary>
        public override bool IsSelectedObjectInPoint(Point2D p)
        {
            RoomObject curRObject = Get.CurRoomObject;
            if (curRObject == null)
            {
                return false;
            }

            List<RoomElement> selectedElements = Get.CurRoom.GetSelectedElements();
            if (selectedElements.Any())
            {
                // Uses the full hit test, so a grouped member counts as selected when its root
                // group is in the selection.
                RoomElement rElement = GetBackgroundObject(p) as RoomElement;

                if (rElement != null && selectedElements.Contains(rElement))
                {
                    return true;
                }
            }

            // Falls back to the current object, using the scale-dependent outline for impacts, as
            // IsReadyForStartEdit does.
            Impact impact = curRObject as Impact;
            if (impact != null)
            {
                return impact.GetShapeOnGroundEx(View.GetScale()).Contains(p);
            }
            else
            {
                return curRObject.GetShapeOnGround().Contains(p);
            }
        }

        /// <summary>
        /// Gets the topmost object that is located in a specified point.
        /// </summary>
        /// <param name="point">Point coordinates.</param>
        /// <returns>Room object.</returns>
        private static RoomObject GetObjectAtPoint(Point2D point)
        {
            var room = Get.CurRoom;

            if (room == null)
            {
                return null;
            }

            List<RoomObject> roomObjects = new List<RoomObject>(RoomShell.GetReverseSortedRoomObjects(room));
            // Gets the next object after the current one in the list if the current one is under the point.
            RoomObject currentObject = Get.CurRoomObject;

            if (currentObject != null && currentObject.GetShapeOnGround().Contains(point))
            {
                // Cycling example: with A, B and C stacked under the point in list order and B
                // current, the loop returns C. With C current it finds nothing, and the fallback
                // below returns A again.
                for (int i = roomObjects.IndexOf(currentObject) + 1; i < roomObjects.Count; i++)
                {
                    if (roomObjects[i].Hidden)
                    {
                        continue;
                    }

                    if (roomObjects[i].GetShapeOnGround().Contains(point))
                    {
                        return roomObjects[i];
                    }
                }
            }

            // Takes first matching element else - null
            return roomObjects.FirstOrDefault(roomObject => !roomObject.Hidden && roomObject.GetShapeOnGround().Contains(point));
        }

        public override void Draw(Graphic2D g)
        {
            base.Draw(g);

            if (!View.Selection.IsEmpty())
            {
                // Several back objects are highlighted whatever their types. A single one is
                // highlighted only when it is a RoomElement.
                if (ToolManager.BackObjects.Count > 1)
                {
                    ((LevelGraphic2D)g).HighlightSelectedRoomElements(ToolManager.BackObjects);
                }
                else if (ToolManager.BackObjects.Count == 1 && ToolManager.BackObjects[0] is RoomElement)
                {
                    ((LevelGraphic2D)g).HighlightSelectedRoomElements(ToolManager.BackObjects);
                }
            }
        }

        protected override void SetNewDistanceFromTextBox(Priteza.Geom3D.Vector3D shift)
        {
            // A NaN shift carries no usable distance, so nothing moves.
            if (Priteza.Geom3D.Vector3D.IsNaN(shift))
            {
                return;
            }

            // Moves only the current object, as a single command in the current work mode.
            new TranslateElementsCommand(FrameworkStrings.SET_DISTANCE, new List<RoomElement>()
                {
                    Get.CurRoomObject
                }, shift, Get.UIManager.WorkMode, true).Invoke(true);
        }

        /// <summary>
        /// Only angular measurements are applied. Other size types are ignored.
        /// </summary>
        protected override void SetObjectSizeFromTextBox(double size,
            Priteza.Datamodel.DraftElements.Dimensions.SimpleDimension.MeasurementTypes sizeType)
        {
            if (sizeType ==
                Priteza.Datamodel.DraftElements.Dimensions.SimpleDimension.MeasurementTypes.MeasurementTypes_Angular)
            {
                // The value is clamped to the range 1 to 100000 before use: 0.5 becomes 1 and
                // 250000 becomes 100000.
                SanitaryCategoryResolver.SetRotationObject(
                    System.Math.Min(100000d, System.Math.Max(size, 1d)));
            }
        }
    }
}
