/*
 * Makes a room element current or selects it, and provides lookups that find which mural or
 * connected face lies under a 2D point on a face. DoCommand returns nothing to undo when there is
 * no effective room; otherwise the constructor flag chooses between selecting the element through
 * SelectElementCommand3 and making it the current mural or room object. The current-element path
 * clears other selections and sets the element current. In explorer mode it also moves the current
 * face to the mural's group or the mural, and it returns an undo that restores the previous
 * current mural. Both lookups share the same surface-projection test.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Select room element command
    /// </summary>
    public class SelectElementCommand2 : PlacementCommand
    {
        #region Private members

        /// <summary>
        /// Not readonly because an element without a parent is replaced by the current mural.
        /// </summary>
        private RoomElement element;
        /// <summary>
        /// True chooses selection; false makes the element current.
        /// </summary>
        private readonly bool selectElement;

        #endregion

        #region Constructors

        /// <summary>
        /// Create select room element command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="roomElement">mural or room object to edit</param>
        /// <param name="editElement">true to select the element</param>
        public SelectElementCommand2(string description, RoomElement roomElement, bool editElement) : base(description)
        {
            element = roomElement;
            selectElement = editElement;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }

            if (selectElement)
            {
                return SelectElement();
            }
            else
            {
                return SetCurrentElement();
            }
        }

        private Command SetCurrentElement()
        {
            // With no element, explorer mode only edits the current work object, and nothing is
            // undone.
            if (element == null)
            {
                if (Get.UIManager.ExplorerMode == ExplorerModeStates.On)
                {
                    EditCurrentWorkObject();
                }
                return DoNothing;
            }

            // An element with no parent falls back to the room's current mural.
            if (element.Parent == null)
            {
                element = Get.CurMural;
            }

            Mural mural = element as Mural;
            RoomObject roomObject = null;

            // An element that is neither a mural nor a room object ends the command with no
            // change.
            if (mural == null)
            {
                roomObject = element as RoomObject;
                if (roomObject == null)
                {
                    return DoNothing;
                }
            }

            // Any selected room object, mural or group object triggers a selection with an empty
            // list before the element is made current.
            if (EffectiveRoom.RoomObjects.Selected.Count > 0 ||
                EffectiveRoom.Murals.Selected.Count > 0 ||
                EffectiveRoom.GroupObjects.Selected.Count > 0)
            {
                //unselecting all but currently edited object
                new SelectRoomElementsCommand(new System.Collections.Generic.List<RoomElement>()).Perform();
            }

            // Recorded before the change, so the undo can make it current again.
            Mural prevMural = EffectiveRoom.CurrentMural;

            if (roomObject != null)
            {
                SetCurrentRoomObject(roomObject);
            }
            else
            {
                SetCurrentMural(mural);
                if (Get.UIManager.ExplorerActivated())
                {
                    // In explorer mode the parent face is taken from the mural's group when it has
                    // one, otherwise from the mural.
                    if (mural.Group != null)
                    {
                        EffectiveRoom.SetParentFaceAsCurrent(mural.Group);
                    }
                    else
                    {
                        EffectiveRoom.SetParentFaceAsCurrent(mural);
                    }
                }
            }

            // The undo takes the same form for room objects and murals.
            return new SetCurrentMuralAndFaceCommand(this, prevMural, null);
        }

        private Command SelectElement()
        {
            if (element == null)
            {
                return DoNothing;
            }

            // Selection is delegated, and its result is returned as this command's undo.
            return new SelectElementCommand3(element).Perform();
        }

        #endregion

        #region Static help methods

        /// <summary>
        /// Get mural by face point
        /// </summary>
        /// <param name="face">face</param>
        /// <param name="point">point position</param>
        /// <returns>mural</returns>
        protected Mural FindMuralOnFace(ConstructionFace face, Point2D point)
        {
            // Only faces with a plane surface are searched; any other surface gives null.
            if (!(face.Surface is PlaneSurface))
            {
                return null;
            }

            // First pass: a mural matches when it owns a surface connected to the face and that
            // surface's full area, projected onto the face, contains the point. The first match in
            // surface-then-mural order is returned.
            foreach (Surface surface in face.GetAllConnectionSurfaces())
            {
                foreach (Mural mural in Get.CurRoom.Murals)
                {
                    if (mural.ContainsSurface(surface))
                    {
                        if (face.Surface.Project(surface.MainRegion.FullArea, surface, true).Contains(point))
                        {
                            return mural;
                        }
                    }
                }
            }

            // Second pass, reached only when the first finds nothing: the nearest murals are
            // tested by their shape on the face.
            foreach (var mural in RoomShell.GetNearestMurals(face))
            {
                MuralOnFaceEx mof = new MuralOnFaceEx(mural, face);
                if (mof.ShapeOnFace.Contains(point))
                {
                    return mof.Mural;
                }
            }
            return null;
        }

        /// <summary>
        /// Get room face by face point
        /// </summary>
        /// <param name="face">face</param>
        /// <param name="point">point position</param>
        /// <returns>room face</returns>
        public static ConstructionFace FindConnectedFace(ConstructionFace face, Point2D point)
        {
            // Same test as the first pass of FindMuralOnFace, but it returns the connected
            // surface's face and has no plane-surface check.
            foreach (Surface surface in face.GetAllConnectionSurfaces())
            {
                foreach (Mural mural in Get.CurRoom.Murals)
                {
                    if (mural.ContainsSurface(surface))
                    {
                        if (face.Surface.Project(surface.MainRegion.FullArea, surface, true).Contains(point))
                        {
                            return surface.Face;
                        }
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
