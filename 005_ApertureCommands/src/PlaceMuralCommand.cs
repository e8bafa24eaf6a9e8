/*
 * Selects a mural or room object, either from a pick point, a given mural, or a list of elements,
 * and returns an undo entry that restores the previous current mural and face. DoCommand chooses
 * between plain selection and reference or list selection, then flushes pending changes. Each
 * constructor leaves the fields it does not take at their defaults, and those defaults steer the
 * choice between the two paths.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class PlaceMuralCommand : PlacementCommand
    {
        private readonly Point2D pick;
        private readonly Mural mural;
        private readonly List<RoomElement> selectElements;
        private readonly bool selectReference;

        public PlaceMuralCommand(Point2D pick) : base(string.Empty)
        {
            this.pick = pick;
            Considerable = false;
        }

        public PlaceMuralCommand(Point2D pick, bool selectReference) : this(pick)
        {
            this.selectReference = selectReference;
        }

        public PlaceMuralCommand(Mural mural) : base(string.Empty)
        {
            this.mural = mural;
            Considerable = false;
        }


        public PlaceMuralCommand(Mural mural, bool selectReference) : base(string.Empty)
        {
            this.mural = mural;
            this.selectReference = selectReference;
            Considerable = false;
        }

        public PlaceMuralCommand(List<RoomElement> selectElements) : base(string.Empty)
        {
            this.selectElements = selectElements;
            Considerable = false;
        }
        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return DoNothing;
            }

            // The plain path runs only when no element list was given and selectReference is
            // false. The reference path handles both other cases.
            Command command = selectElements == null && !selectReference ? SelectObjectCommand() : SelectReferenceObjectCommand();

            // Runs after either path, so the selection invalidations made during it are applied
            // before returning.
            ChangeManager.PerformUpdate();

            return command;
        }

        private Command SelectObjectCommand()
        {
            // A given mural takes priority, so FindMuralAt is not called when the mural
            // constructor was used.
            var candidateMural = mural ?? FindMuralAt(EffectiveRoom, pick);
            RoomObject newCandidateObject = null;

            if (candidateMural == null)
            {
                newCandidateObject = FindRoomObjectAt(EffectiveRoom, pick, double.NaN);
                if (newCandidateObject == null)
                {
                    // When nothing is hit, explorer mode falls back to editing the current work
                    // object, and nothing is returned for undo.
                    if (Get.UIManager.ExplorerMode == ExplorerModeStates.On)
                    {
                        EditCurrentWorkObject();
                    }
                    return DoNothing;
                }
            }

            if (EffectiveRoom.RoomObjects.Selected.Count > 0
                || EffectiveRoom.Murals.Selected.Count > 0
                || EffectiveRoom.GroupObjects.Selected.Count > 0)
            {
                // Existing selections in any of the three lists are cleared directly. This
                // clearing is not part of the returned undo entry.
                new SelectRoomElementsCommand(new List<RoomElement>()).Perform();
            }

            // Captured before the current mural changes, so the undo entry restores them.
            var lastMural = EffectiveRoom.CurrentMural;
            var lastFace = EffectiveRoom.CurrentFace;

            if (newCandidateObject is not null)
            {
                SetCurrentRoomObject(newCandidateObject);
                ChangeManager.Invalidate(newCandidateObject, ChangeAspect.Selection);
            }
            else
            {
                SetCurrentMural(candidateMural);
                // A grouped mural makes its group's parent face current only while the explorer is
                // active.
                if (candidateMural.Group != null && Get.UIManager.ExplorerActivated())
                {
                    EffectiveRoom.SetParentFaceAsCurrent(candidateMural.Group);
                }
                else
                {
                    EffectiveRoom.SetParentFaceAsCurrent(candidateMural);
                }
                ChangeManager.Invalidate(candidateMural, ChangeAspect.Selection);
            }

            // A picked room object leaves candidateMural null, so the mural panel opens only for a
            // mural that is not in a shower drain group.
            if (Get.UIManager.WorkMode == WorkModes.Room
                && candidateMural is not null
                && candidateMural.Group is not ShowerDrainGroup)
            {
                Get.ViewPanelManager.ShowViewPanel(@"FUNCPANEL/ROOM/MURAL");
            }

            UndoCumulativeCommand cummulativeCmd = new UndoCumulativeCommand(this);
            cummulativeCmd.Insert(new SetCurrentMuralAndFaceCommand(this, lastMural, lastFace));
            cummulativeCmd.Insert(CreatePlacementCommand());

            return cummulativeCmd;
        }

        private Command SelectReferenceObjectCommand()
        {
            if (selectReference)
            {
                // The pick is tried first. When nothing is hit there, or the pick is zero, the
                // mural given to the constructor is used instead, and DoNothing results if that is
                // null too.
                RoomElement refElement = FindElementAt(EffectiveRoom, pick, double.NaN);
                if (refElement == null || pick == Point2D.Zero)
                {
                    refElement = mural;
                }
                if (refElement == null)
                {
                    return DoNothing;
                }

                return new SelectElementCommand3(refElement).Perform();
            }

            // Reached only when selectReference is false, which means the element list was given.
            return new SelectRoomElementsCommand(selectElements).Perform();

        }
    }
}
