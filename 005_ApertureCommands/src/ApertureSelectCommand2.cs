/*
 * Changes which apertures are selected and which one is current. The target is found by a point
 * hit-test, given directly, or supplied as a whole list that is handed to a selection restore. In
 * single mode, a plain select replaces the selection; append mode toggles the target in or out.
 * The returned cumulative undo always ends with a placement command. Before that, when an aperture
 * was current, it also holds a command that restores the earlier current aperture, or one that
 * repeats the toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class ApertureSelectCommand2 : ApertureCommand
    {
        private readonly bool _append;
        private readonly List<Aperture> _aperturesToSelect;
        private readonly Aperture _aperture;

        public ApertureSelectCommand2(Point2D pCurrentPoint, bool pAppend = false)
            : base(string.Empty)
        {
            Considerable = false;
            Point = pCurrentPoint;
            _append = pAppend;
        }

        /// <summary>
        /// Chains to the single-aperture constructor, then sets the append flag, which that
        /// constructor leaves false.
        /// </summary>
        public ApertureSelectCommand2(Aperture pAperture, bool pAppend) : this(pAperture)
        {
            _append = pAppend;
        }

        public ApertureSelectCommand2(Aperture pAperture)
            : base(string.Empty)
        {
            Considerable = false;
            _aperture = pAperture;
        }

        public ApertureSelectCommand2(List<Aperture> pApertures)
            : base(string.Empty)
        {
            if (pApertures == null)
            {
                // Rejects a null list; an empty list is accepted and passed on to the restore.
                throw new ArgumentNullException(@"aperturesToSelect");
            }
            Considerable = false;
            _aperturesToSelect = pApertures;
        }

        protected Point2D Point { get; set; }

        protected override Command DoCommand()
        {
            // With no list given, the single-aperture path runs, using either the given aperture
            // or the one hit at Point.
            if (_aperturesToSelect == null)
            {
                return SelectAperture();
            }

            return SelectApertures();
        }

        private Command SelectAperture()
        {
            var anAperture = _aperture ?? FindApertureAt(CurrentLevel, Point);
            // No hit, or an aperture of undefined type, leaves the selection unchanged.
            if (anAperture == null || anAperture.Type == ApertureTypes.Undefined)
            {
                return DoNothing;
            }

            var currentAperture = CurrentLevel.CurrentAperture;

            // Re-selecting the aperture that is already current, with its owner and faces also
            // current, does nothing, but only while the level holds fewer than two apertures.
            if (IsCurrentSelection(anAperture) && CurrentLevel.Apertures.Count < 2)
            {
                return DoNothing;
            }

            var reselect = true;

            if (!_append)
            {
                CurrentLevel.Apertures.DeselectAll();
            }
            else
            {
                // In append mode with an empty selection, the current aperture is first added, so
                // appending a second aperture yields both.
                if (CurrentLevel.Apertures.Selected.Count == 0)
                {
                    if (CurrentLevel.CurrentAperture != null)
                    {
                        CurrentLevel.Apertures.Select(CurrentLevel.CurrentAperture);
                    }
                }

                // Appending an aperture that is already selected removes it, and the current
                // aperture stays unchanged.
                if (CurrentLevel.Apertures.Selected.Contains(anAperture))
                {
                    CurrentLevel.Apertures.Deselect(anAperture);
                    reselect = false;
                }
                else
                {
                    CurrentLevel.Apertures.Select(anAperture);
                }
            }

            if (reselect)
            {
                CurrentLevel.CurrentAperture = anAperture;
                CurrentLevel.SetParentObjectAsCurrent(anAperture);
            }

            ChangeManager.Invalidate(anAperture, ChangeAspect.Selection);
            // The undo is assembled here. When no aperture was current before, the placement
            // command is its only content.
            var cm = new UndoCumulativeCommand(this);
            if (currentAperture != null)
            {
                if (reselect)
                {
                    cm.Insert(new SetCurrentApertureCommand(this, CurrentLevel, currentAperture, true));
                }
                else
                {
                    // After a toggle-off, the undo repeats a point selection with the same append
                    // flag instead of restoring the current aperture.
                    cm.Insert(new ApertureSelectCommand2(Point, _append));
                }
            }

            cm.Insert(PlacementCommand.CreatePlacementCommand());

            return cm;
        }
        private Command SelectApertures()
        {
            return new RestoreSelectionCommand(_aperturesToSelect).Execute();
        }

        public static Aperture FindApertureAt(Level level, Point2D pPoint2D)
        {
            // Returns the first aperture whose ground shape contains the point, so with
            // overlapping shapes the level's order decides.
            return level.Apertures.FirstOrDefault(a => a.ShapeOnGround.Contains(pPoint2D));
        }

        /// <summary>
        /// True only when the aperture is current and its owner state matches. For a wall, that
        /// wall and the rooms' faces must be current; for a mural, its room's current mural and
        /// face must match. Other owners need only the aperture to be current.
        /// </summary>
        private bool IsCurrentSelection(Aperture pAperture)
        {
            if (CurrentLevel.CurrentAperture != pAperture)
            {
                return false;
            }
            var frontWall = pAperture.FrontAperturableFace;
            var backWall = pAperture.BackAperturableFace;

            if (pAperture.Owner is Wall)
            {
                var wall = pAperture.Owner as Wall;
                if (CurrentLevel.CurrentWall != wall)
                {
                    return false;
                }

                Room roomBack = null;
                if (backWall != null)
                {
                    roomBack = backWall.Room;
                }

                // A missing face or room on either side is skipped, not treated as a mismatch.
                if (roomBack != null && roomBack.CurrentFace != backWall)
                {
                    return false;
                }

                Room roomFront = null;
                if (frontWall != null)
                {
                    roomFront = frontWall.Room;
                }

                if (roomFront != null && roomFront.CurrentFace != frontWall)
                {
                    return false;
                }
            }
            else if (pAperture.Owner is Priteza.Datamodel.Architect.Murals.Mural)
            {
                var mural = pAperture.Owner as Priteza.Datamodel.Architect.Murals.Mural;
                var murRoom = mural.Room;

                if (murRoom.CurrentMural != mural || murRoom.CurrentFace != backWall)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
