/*
 * Replaces a shower drain group with a changed version as one undoable step. When the change needs
 * no rebuild, it only copies the metal profile setting onto the existing group. RequiresRebuild
 * compares the two groups' sizes, counts, properties and drain IDs. For a rebuild, DoCommand
 * places the new group where the old cut object was, carries each old mural's tiling fill region
 * over to the new mural found by FindMatchingMural, and sets the drain height from the old tile
 * thickness. It then runs the old group's removal and a ShowerDrainGroupCommand for the new group,
 * which takes over the old group's ID.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class ChangeShowerDrainGroupCommand : PlacementCommand
    {
        /// <summary>
        /// Holds the new group's cut object, drain object and a snapshot of its murals, captured on
        /// the first rebuild run. Once set, a later run skips the no-rebuild check and goes
        /// straight to the rebuild.
        /// </summary>
        private Tuple<RoomObject, RoomObject, List<Mural>> _oldObjects;

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        public ChangeShowerDrainGroupCommand(
            ShowerDrainGroup prevGroup,
            ShowerDrainGroup newGroup)
            : base(CommandsStrings.TRANSFORM_ROOM_OBJECT)
        {
            PrevGroup = prevGroup;
            NewGroup = newGroup;
        }

        /// <summary>
        /// A connector passed here keeps its X and Y in DoCommand, but its Z is still reset to the
        /// mounting height.
        /// </summary>
        public ChangeShowerDrainGroupCommand(
            ShowerDrainGroup prevGroup,
            ShowerDrainGroup newGroup, AbstractConnector connector) // connector overrides
            : this(prevGroup, newGroup)
        {
            Connector = connector;
        }

        private ShowerDrainGroup PrevGroup { get; set; }
        private ShowerDrainGroup NewGroup { get; set; }
        private AbstractConnector Connector { get; set; }

        /// <summary>
        /// Performs the command.
        /// </summary>
        protected override Command DoCommand()
        {
            if (_oldObjects == null)
            {
                // CutObject is checked first because RequiresRebuild reads PrevGroup.CutObject
                // without a null check.
                if (PrevGroup.CutObject != null && !RequiresRebuild())
                {
                    if (PrevGroup.UseMetalProfile != NewGroup.UseMetalProfile)
                    {
                        PrevGroup.UseMetalProfile = NewGroup.UseMetalProfile;
                        // The helper murals are regenerated for the new profile setting and marked
                        // as moved so dependent views refresh; returning DoNothing leaves no undo
                        // entry for this path.
                        PrevGroup.UpdateHelperMurals();

                        foreach (var m in PrevGroup.GetHelperMurals())
                        {
                            ChangeManager.Invalidate(m, ChangeAspect.Moved);
                        }
                    }

                    return DoNothing;
                }

                var floorFinishingMurals = new List<Mural>();
                // A separate list, so the snapshot does not share the collection object behind
                // NewGroup.Murals.
                floorFinishingMurals.AddRange(NewGroup.Murals);
                _oldObjects = new Tuple<RoomObject, RoomObject, List<Mural>>(NewGroup.CutObject, NewGroup.DrainObject, floorFinishingMurals);
            }
            var shift = 0d;
            var prevProperties = PrevGroup.GetProperties();
            // A negative Z shift of the old group is kept only when the new group has fewer than
            // three helper murals; otherwise the height starts from zero shift.
            if (prevProperties.ShiftZ < 0 && NewGroup.GetHelperMurals().Count < 3)
            {
                shift = prevProperties.ShiftZ;
            }

            //set the same connector, in case the user did not move the object
            if (Connector == null)
            {
                Connector = PrevGroup.CutObject.Connector.Copy();

                // Shift location and change z-Coordinate if needed
                Connector.Location -= new Vector3D(NewGroup.Shift, 0);
                // Only Z is replaced: for example, ShiftZ -2 with a default mounting height of 5
                // gives Z = 3.
                Connector.Location = new Point3D(Connector.Location.X, Connector.Location.Y, shift + NewGroup.GetDefaultMountingHeight());

                Connector.RotationZ = PrevGroup.CutObject.Angle;
            }
            else
            {
                Connector.Location = new Point3D(Connector.Location.X, Connector.Location.Y, shift + NewGroup.GetDefaultMountingHeight());
            }

            var undoCommand = new UndoCumulativeCommand(this);
            var command = new CumulativeCommand("edit");

            // The ID is read before the old group is removed, so it can be moved onto the new
            // group at the end.
            var id = PrevGroup.ID;
            var prevMurals = PrevGroup.MainMurals;

            TiledRegion prevRegion = null;
            var prevSurface = PrevGroup.GetMainSurface();

            if (prevSurface != null)
            {
                // This region is the fallback fill for new murals that have no orientation match
                // among the old main murals.
                prevRegion = ShowerTilingCommand.GetTiledRegionFromSurface(prevSurface);
            }

            // The cut object's Z rotation is converted from degrees to radians for
            // FindMatchingMural; for example, 90 becomes about 1.5708.
            var binderAngle = PrevGroup.CutObject.GlobalConnector.RotationZ * Math.PI / 180;

            // Copy fill regions
            foreach (var mural in NewGroup.MainMurals)
            {
                Mural prevMural = FindMatchingMural(mural, prevMurals, binderAngle);

                if (prevMural != null)
                {
                    mural.TopFace.Surface.MainRegion.FillRegion = prevMural.TopFace.Surface.MainRegion.FillRegion.Clone();
                }
                else if (prevRegion != null)
                {
                    mural.TopFace.Surface.MainRegion.FillRegion = prevRegion.Clone();
                }
            }

            // Set right height for drain object
            var P = NewGroup.DrainObject.GlobalConnector.Location;
            // Without a tiled region or main tile, a thickness of 0 is passed on for the drain
            // height.
            var thickness = prevRegion?.TilingSchema?.MainTile == null ? 0f : prevRegion.TilingSchema.MainTile.Thickness;

            NewGroup.DrainObject.GlobalConnector.Location = new Point3D(P.X, P.Y, NewGroup.GetDrainObjectGlobalMountingHeight(thickness));

            command.Add(new RemoveGroupCommand(PrevGroup));

            // The ShowerDrainGroupCommand overload chosen depends on whether the new group has
            // children; only the childless case passes the saved old objects.
            if (NewGroup.Children.Count == 0)
            {
                command.Add(
                    new ShowerDrainGroupCommand(NewGroup, Connector, _oldObjects, true));
            }
            else
            {
                command.Add(
                    new ShowerDrainGroupCommand(NewGroup, Connector, true));
            }
            undoCommand.Add(command.InvokeWithUndo(true));

            // The ID and current-group assignment come after the commands run, so they apply to
            // the group as added to the room.
            NewGroup.SetID_(id);
            EffectiveRoom.CurrentGroupObject = NewGroup;
            return undoCommand;
        }

        private bool RequiresRebuild()
        {
            // The same 0.1 tolerance is used for every numeric comparison. A width change from
            // 80.0 to 80.05 differs by 0.05, needs no rebuild, and so only syncs the metal
            // profile; counts, slope counts and drain IDs must match exactly.
            var cm = 0.1;
            if (Math.Abs(PrevGroup.CutObject.Width - NewGroup.CutObject.Width) > cm)
            {
                return true;
            }

            if (Math.Abs(PrevGroup.CutObject.Thickness - NewGroup.CutObject.Thickness) > cm)
            {
                return true;
            }

            if (PrevGroup.Children.Count != NewGroup.Children.Count
                || PrevGroup.SlopesCount != NewGroup.SlopesCount)
            {
                return true;
            }

            var prevProperties = PrevGroup.GetProperties();
            var newProperties = NewGroup.GetProperties();

            if (Math.Abs(prevProperties.DistanceX - newProperties.DistanceX) > cm)
            {
                return true;
            }

            if (Math.Abs(prevProperties.DistanceY - newProperties.DistanceY) > cm)
            {
                return true;
            }

            if (Math.Abs(prevProperties.SlopeHeightPercentage - newProperties.SlopeHeightPercentage) > cm)
            {
                return true;
            }

            if (prevProperties.DrainID != newProperties.DrainID
                || prevProperties.DrainBrandID != newProperties.DrainBrandID)
            {
                return true;
            }

            if (Math.Abs(prevProperties.Height - newProperties.Height) > cm)
            {
                return true;
            }

            return false;
        }

        public static Mural FindMatchingMural(Mural newMural, List<Mural> prevMurals, double binderAngle)
        {
            Mural prevMural = null;
            // The mural's X direction in world space is rotated back by the cut object's angle. A
            // previous mural pointing the same way within 0.001 is taken as its counterpart, and
            // null is returned if none matches.
            var newMuralVector = newMural.GlobalConnector.Matrix.Transform(Vector3D.OrtX);
            var oldMuralVector = Matrix4D.BuildRotationZ(-binderAngle).Transform(newMuralVector);
            foreach (var p in prevMurals)
            {
                if (p.GlobalConnector.Matrix.Transform(Vector3D.OrtX).Equals(oldMuralVector, 0.001))
                {
                    return p;
                }
            }
            return prevMural;
        }
    }
}
