/*
 * Moves the roof selection forward or backward and removes a roof bevel. Position is kept in
 * Get.CurRoofUIElement, which may be a bevel, a dormer or a corner mural, together with the
 * level's CurrentWall. Going forward visits a bevel, then its dormers built by
 * RoofDelimiterConstructor, then walls along Walls.Next until one has an available bevel or a
 * corner mural; going backward mirrors this order. Selecting a dormer or mural returns that
 * command's own InvokeWithUndo result, and only the wall-to-wall step returns the cumulative
 * batch. Removal collects its undo steps in one batch and ends by moving the selection forward.
 */
using System;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using DWall = Priteza.Datamodel.Architect.Wall;
using DRoofs = Priteza.Datamodel.Architect.RoofBevel;

namespace ApertureCommands
{
    /// <summary>
    /// Zaznacza kolejny element skosu dachowego.
    /// </summary>
    public class SelectNextRoofDormerCommand : RoofBevelCommandBase
    {
        public SelectNextRoofDormerCommand(string s) : base(s)
        {
            Considerable = false;
        }

        /// <summary>
        /// Wykonuje przeniesienie do nastepnego skosu dachowego.
        /// </summary>
        public override Command BuildCommand(Level receiver)
        {
            // Navigation starts from the current wall; without one there is nothing to move from.
            if (receiver.CurrentWall == null) return DoNothing;
            UndoCumulativeCommand createCommand = new UndoCumulativeCommand(this);
            createCommand.Considerable = false;
            DWall switchFrom = receiver.CurrentWall;
            // The deselect undo goes first into the batch, but the batch is returned only on the
            // wall-to-wall path; the dormer and mural branches return their own command instead.
            createCommand.Add(new DeselectCommand(string.Empty).BuildCommand(receiver));
            DWall nextWall;
            RoofCornerMural nextRoofCorner;
            // From a bevel, the next element is its first dormer built by
            // RoofDelimiterConstructor; dormers with other constructors are skipped.
            if (Get.CurRoofUIElement is DRoofs)
            {
                foreach (RoofDormer roofDormer in ((DRoofs)Get.CurRoofUIElement).RoofDormers)
                {
                    if (roofDormer.Constructor is RoofDelimiterConstructor)
                    {
                        Get.CurRoofUIElement = roofDormer;
                        return (new SelectDormerCommand(base.Description, roofDormer)).InvokeWithUndo(true);
                    }
                }
            }
            else if (Get.CurRoofUIElement is RoofDormer)
            {
                RoofDormer currentClimnsy = (RoofDormer)Get.CurRoofUIElement;
                // Starting at IndexOf + 1 continues after the current dormer in its bevel's list.
                // When no later delimiter dormer exists, control falls through to the wall scan.
                for (int i = currentClimnsy.RoofBevel.RoofDormers.IndexOf(currentClimnsy) + 1; i < currentClimnsy.RoofBevel.RoofDormers.Count; i++)
                {
                    if (currentClimnsy.RoofBevel.RoofDormers[i].Constructor is RoofDelimiterConstructor)
                    {
                        Get.CurRoofUIElement = currentClimnsy.RoofBevel.RoofDormers[i];
                        return (new SelectDormerCommand(base.Description, currentClimnsy.RoofBevel.RoofDormers[i])).InvokeWithUndo(true);
                    }
                }
            }
            nextWall = receiver.CurrentWall;
            nextRoofCorner = null;
            // Takes up to Count + 1 steps along Walls.Next from the current wall. The loop stops
            // at the first wall with an available bevel, and a wall without one but with a corner
            // mural is selected at once.
            for (int i = 0; i <= receiver.Walls.Count; i++)
            {
                nextWall = receiver.Walls.Next(nextWall) as DWall;
                if (nextWall != null)
                {
                    if (nextWall.RoofBevel.IsAvailable) break;
                    nextRoofCorner = ApertureUtilities.FindRoofCornerMural(nextWall);
                    if (nextRoofCorner != null)
                    {
                        Get.CurRoofUIElement = nextRoofCorner;
                        return (new PlaceMuralCommand(nextRoofCorner, false)).InvokeWithUndo(true);
                    }
                }
            }
            // No wall found, or landing back on the current wall, leaves the selection unchanged
            // and records no undo.
            if (nextWall == null || (!nextWall.RoofBevel.IsAvailable && nextRoofCorner == null)) return DoNothing;
            if (receiver.CurrentWall == nextWall) return DoNothing;
            // The bevel of the new wall becomes the UI element, and the ReselectWallCommand undo
            // restores the wall saved in switchFrom.
            receiver.CurrentWall = nextWall;
            Get.CurRoofUIElement = nextWall.RoofBevel;
            createCommand.Add(new ReselectWallCommand(null, receiver, switchFrom));
            return createCommand;
        }
    }

    /// <summary>
    /// Zaznacza poprzednią ścianę z zamontowanym skosem dachowym.
    /// </summary>
    public class SelectPreviousRoofDormerCommand : RoofBevelCommandBase
    {
        public SelectPreviousRoofDormerCommand(string s) : base(s)
        {
            Considerable = false;
        }

        /// <summary>
        /// Wykonuje przeniesienie do poprzedniego skosu dachowego.
        /// </summary>
        public override Command BuildCommand(Level receiver)
        {
            if (receiver.CurrentWall == null) return DoNothing;
            UndoCumulativeCommand createCommand = new UndoCumulativeCommand(this);
            createCommand.Considerable = false;
            DWall switchFrom = receiver.CurrentWall;
            createCommand.Add(new DeselectCommand(string.Empty).BuildCommand(receiver));
            DWall nextWall;
            RoofCornerMural nextRoofCorner;
            // Going back from a dormer first tries earlier delimiter dormers in the same bevel. If
            // none remains, the selection returns to the owning bevel.
            if (Get.CurRoofUIElement is RoofDormer)
            {
                RoofDormer currentClimnsy = (RoofDormer)Get.CurRoofUIElement;
                for (int i = currentClimnsy.RoofBevel.RoofDormers.IndexOf(currentClimnsy) - 1; i >= 0; i--)
                {
                    if (currentClimnsy.RoofBevel.RoofDormers[i].Constructor is RoofDelimiterConstructor)
                    {
                        Get.CurRoofUIElement = currentClimnsy.RoofBevel.RoofDormers[i];
                        return (new SelectDormerCommand(base.Description, currentClimnsy.RoofBevel.RoofDormers[i])).InvokeWithUndo(true);
                    }
                }
                // The owning bevel and its wall are selected without a wall scan, and the wall is
                // invalidated with Update.
                Get.CurRoofUIElement = currentClimnsy.RoofBevel;
                ChangeManager.Invalidate(currentClimnsy.RoofBevel.Wall, ChangeAspect.Update);
                receiver.CurrentWall = currentClimnsy.RoofBevel.Wall;
                createCommand.Add(new ReselectWallCommand(null, receiver, switchFrom));
                return createCommand;
            }
            nextWall = receiver.CurrentWall;
            nextRoofCorner = null;
            for (int i = 0; i <= receiver.Walls.Count; i++)
            {
                // Same scan as the forward command, but along Walls.Prev.
                nextWall = receiver.Walls.Prev(nextWall) as DWall;
                if (nextWall != null)
                {
                    if (nextWall.RoofBevel.IsAvailable) break;
                    nextRoofCorner = ApertureUtilities.FindRoofCornerMural(nextWall);
                    if (nextRoofCorner != null)
                    {
                        Get.CurRoofUIElement = nextRoofCorner;
                        return (new PlaceMuralCommand(nextRoofCorner, false)).InvokeWithUndo(true);
                    }
                }
            }
            if (nextWall == null || (!nextWall.RoofBevel.IsAvailable && nextRoofCorner == null)) return DoNothing;
            if (receiver.CurrentWall == nextWall) return DoNothing;
            // Entering a bevel backward lands on its last delimiter dormer, so backward travel
            // visits elements in the reverse of the forward order.
            for (int i = nextWall.RoofBevel.RoofDormers.Count - 1; i >= 0; i--)
            {
                if (nextWall.RoofBevel.RoofDormers[i].Constructor is RoofDelimiterConstructor)
                {
                    Get.CurRoofUIElement = nextWall.RoofBevel.RoofDormers[i];
                    return (new SelectDormerCommand(base.Description, nextWall.RoofBevel.RoofDormers[i])).InvokeWithUndo(true);
                }
            }
            Get.CurRoofUIElement = nextWall.RoofBevel;
            receiver.CurrentWall = nextWall;
            createCommand.Add(new ReselectWallCommand(null, receiver, switchFrom));
            return createCommand;
        }
    }

    /// <summary>
    /// Usuwa skos dachowy z podanej ściany.
    /// </summary>
    internal class RemoveRoofBevelCommand : RoofBevelCommandBase
    {
        /// <summary>
        /// Set only by the internal constructor; when null, the current wall's bevel is removed.
        /// </summary>
        private DRoofs roof;

        public RemoveRoofBevelCommand(string s) : base(s) { }

        internal RemoveRoofBevelCommand(DRoofs r) : base(string.Empty)
        {
            roof = r;
        }

        /// <summary>
        /// Tworzy polecenie kasująće skos dachowy.
        /// </summary>
        /// <returns>
        /// Polecenie kasująće skos dachowy.
        /// </returns>
        public Command PerformRemoval()
        {
            return base.DoCommand();
        }

        /// <summary>
        /// Tworzy polecenie kasująće skos dachowy.
        /// </summary>
        /// <param name="receiver">
        /// Poziom, na ktorym zostanie utworzone polecenie.
        /// </param>
        /// <returns>
        /// Polecenie kasująće skos dachowy.
        /// </returns>
        public override Command BuildCommand(Level receiver)
        {
            // Needs both a level and a current wall; otherwise there is nothing to remove.
            if (receiver == null) return DoNothing;
            DRoofs roofBevel = roof;
            DWall wall = receiver.CurrentWall;
            if (wall == null) return DoNothing;
            if (roofBevel == null) roofBevel = wall.RoofBevel;
            // A section that is not there is not removed, so no undo re-adds a phantom section.
            if (!roofBevel.IsAvailable) return DoNothing;
            // Surfaces are disconnected before the undo steps are built.
            roofBevel.DisconectSurfaces();
            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);
            // The bottom-face surface reset, edge removal, bevel removal and forward selection
            // each add their undo step to one cumulative command.
            undoCommand.Insert(RoomSurfaceCommand.BuildSurfaceCommand(roofBevel.BottomFace.Surface, false));
            undoCommand.Insert(PlacementCommand.CreateRemoveEdgesCommand(roofBevel));
            undoCommand.Insert(RoofBevelCommandBase.RemoveRoofBevel(null, roofBevel.Wall));
            undoCommand.Insert(new SelectNextRoofDormerCommand("!").InvokeWithUndo(true));
            ChangeManager.Invalidate(roofBevel, ChangeAspect.Delete);
            return undoCommand;
        }
    }
}
