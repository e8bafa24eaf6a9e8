/*
 * Creates a shower drain group from its cut object, drain object and murals, and may tile the
 * surface around it. A group with no members is rebuilt from a saved tuple of these parts;
 * otherwise the group's global location and rotation are derived from the connector. Placement is
 * handed to CreateGroupCommand2, and the returned cumulative command also holds any tiling command
 * that was run. The static helpers find a surface's tiled region and decide which region a
 * ShowerTilingCommand should tile, based on where the cut object's centre lies.
 */
using System;
using System.Collections.Generic;

namespace ApertureCommands
{
    public sealed class ShowerDrainGroupCommand : GroupCommandBase
    {
        private Priteza.Datamodel.Architect.Connectors.AbstractConnector connector;
        /// <summary>
        /// Saved parts of the group: cut object, drain object and murals. The public constructor
        /// copies the mural list into a new list, so later changes to group.Murals do not alter it.
        /// </summary>
        private Tuple<Priteza.Datamodel.Architect.RoomObject, Priteza.Datamodel.Architect.RoomObject, List<Priteza.Datamodel.Architect.Murals.Mural>> shower;
        /// <summary>
        /// When true, the group's surfaces may be auto-optimized, and no tile mural command is
        /// created.
        /// </summary>
        private bool instantiate;

        public ShowerDrainGroupCommand(Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup group, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector, bool instantiate = false) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
        {
            this.Group = group;
            this.connector = connector;
            List<Priteza.Datamodel.Architect.Murals.Mural> list = new List<Priteza.Datamodel.Architect.Murals.Mural>();
            list.AddRange(group.Murals);
            this.shower = new Tuple<Priteza.Datamodel.Architect.RoomObject, Priteza.Datamodel.Architect.RoomObject, List<Priteza.Datamodel.Architect.Murals.Mural>>(group.CutObject, group.DrainObject, list);
            this.instantiate = instantiate;
        }

        internal ShowerDrainGroupCommand(Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup group, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector, Tuple<Priteza.Datamodel.Architect.RoomObject, Priteza.Datamodel.Architect.RoomObject, List<Priteza.Datamodel.Architect.Murals.Mural>> shower, bool instantiate = false) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
        {
            this.Group = group;
            this.connector = connector;
            this.shower = shower;
            this.instantiate = instantiate;
        }

        private Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup Group { get; set; }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // Stays NaN when the group is rebuilt from the saved parts. It marks whether the group
            // was placed from the connector, which later sets the CreateGroupCommand2 flag and
            // decides whether tiling is tried.
            Priteza.Geom3D.Point3D point3D = Priteza.Geom3D.Point3D.NaN;
            this.Group.Connector = this.connector;
            // Members are restored only into an empty group, and each gets its own connector copy
            // holding that member's current location and angle.
            if (this.Group.Children.Count == 0 && this.shower != null)
            {
                this.Group.SetChildren(this.shower.Item1, this.shower.Item2, this.shower.Item3);
                foreach (Priteza.Datamodel.Architect.RoomElement roomElement in this.Group.Children)
                {
                    roomElement.Connector = this.connector.Copy();
                    roomElement.Connector.Location = roomElement.Location;
                    roomElement.Connector.RotationZ = roomElement.Angle;
                }
            }
            else
            {
                // The global position is the connector location transformed by the connector's
                // matrix.
                point3D = this.connector.Matrix.Transform(this.connector.Location);
                this.Group.GlobalConnector.Location = point3D;
                // The connector's X axis is carried into the global frame and turned about Z by
                // minus the connector's RotationZ in radians. The group's rotation becomes the
                // angle between its own global X axis and that vector, converted back to degrees.
                double num = this.connector.RotationZ * 3.141592653589793 / 180.0;
                Priteza.Geom3D.Vector3D vector3D = this.connector.Matrix.Transform(Priteza.Geom3D.Vector3D.OrtX);
                Priteza.Geom3D.Vector3D vector3D2 = Priteza.Geom3D.Matrix4D.BuildRotation(Priteza.Geom3D.Vector3D.OrtZ, -num).Transform(vector3D);
                num = this.Group.GlobalConnector.OrtX.GetAngle(vector3D2);
                this.Group.GlobalConnector.RotationZ = num * 180.0 / 3.141592653589793;
            }
            this.Group.UpdateHelperMurals();
            Priteza.Framework.Command.UndoCumulativeCommand undoCumulativeCommand = new Priteza.Framework.Command.UndoCumulativeCommand(this);
            // The third argument is true only when the group was placed from the connector.
            undoCumulativeCommand.Add(new CreateGroupCommand2(this.Group, this.connector, !point3D.IsNaN()).InvokeWithUndo(true));
            if (this.instantiate)
            {
                // Auto-optimization also needs the user setting; without it an instantiated group
                // gets no tiling step at all.
                if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling)
                {
                    foreach (Priteza.Datamodel.Architect.Surface surface in this.Group.GetSurfaces())
                    {
                        TileOptimizer.Instance.OptimizeSurface(surface);
                    }
                }
            }
            else if (!point3D.IsNaN())
            {
                // The tiling command is added only when one is actually produced, that is, not
                // DoNothing.
                Priteza.Framework.Command.Command command = ShowerDrainGroupCommand.CreateTileMuralCommand(this.Group);
                if (command != Priteza.Framework.Command.Command.DoNothing)
                {
                    undoCumulativeCommand.Add(command.InvokeWithUndo(true));
                }
            }
            // The cut object always cuts out the filling of murals; the drain object does so only
            // when IsDrainObjectToBeCut says so.
            this.Group.CutObject.CutOutFillingInMurals = true;
            this.Group.DrainObject.CutOutFillingInMurals = Priteza.Datamodel.Regions.RoomObjectConnectionRegion.IsDrainObjectToBeCut(this.Group.DrainObject);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurRoom.Floor.Surface, Priteza.Framework.ModuleCommunications.ChangeAspect.Material);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(this.Group, Priteza.Framework.ModuleCommunications.ChangeAspect.Shape);
            return undoCumulativeCommand;
        }

        /// <summary>
        /// Returns null when there is no current room, floor or floor surface.
        /// </summary>
        public static Priteza.Datamodel.Regions.TiledRegion GetFloorTiledRegion()
        {
            Priteza.Datamodel.Architect.PlaneSurface planeSurface;
            if (Priteza.Framework.Get.CurRoom == null)
            {
                planeSurface = null;
            }
            else
            {
                Priteza.Datamodel.Architect.RoomFloor floor = Priteza.Framework.Get.CurRoom.Floor;
                planeSurface = ((floor != null) ? floor.Surface : null);
            }
            Priteza.Datamodel.Architect.PlaneSurface surface = planeSurface;
            if (surface == null)
            {
                return null;
            }
            return ShowerDrainGroupCommand.GetTiledRegion(surface);
        }

        /// <summary>
        /// A tiled main fill is returned directly, and a floor tile board fill is looked through to
        /// its own fill. Any other fill, or a missing surface or main region, gives null.
        /// </summary>
        public static Priteza.Datamodel.Regions.TiledRegion GetTiledRegion(Priteza.Datamodel.Architect.Surface surface)
        {
            if (surface == null || surface.MainRegion == null)
            {
                return null;
            }
            Priteza.Datamodel.Regions.TiledRegion tiledRegion = ((surface.MainRegion.FillRegion != null) ? (surface.MainRegion.FillRegion as Priteza.Datamodel.Regions.TiledRegion) : null);
            if (tiledRegion != null)
            {
                return tiledRegion;
            }
            Priteza.Datamodel.Regions.FloorTileBoardRegion floorTileBoardRegion = surface.MainRegion.FillRegion as Priteza.Datamodel.Regions.FloorTileBoardRegion;
            if (floorTileBoardRegion != null)
            {
                return floorTileBoardRegion.FillRegion as Priteza.Datamodel.Regions.TiledRegion;
            }
            return null;
        }

        /// <summary>
        /// Chooses what to tile from the centre of the bounds of the cut object's ground shape.
        /// </summary>
        public static Priteza.Framework.Command.Command CreateTileMuralCommand(Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup showerDrain)
        {
            if (showerDrain == null || showerDrain.Room == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            Priteza.Geom2D.Point2D center = showerDrain.CutObject.GetShapeOnGround().GetBounds().Center;
            bool flag = false;
            Priteza.Datamodel.Architect.Surface surface = showerDrain.Room.Floor.Surface;
            Priteza.Datamodel.Architect.Surface surface2 = null;
            // A top-face connector whose face has a surface moves the search from the room floor
            // to that surface.
            if (showerDrain.Connector is Priteza.Datamodel.Architect.Connectors.TopFaceConnector)
            {
                Priteza.Datamodel.Architect.Connectors.FaceConnector faceConnector = showerDrain.Connector as Priteza.Datamodel.Architect.Connectors.FaceConnector;
                surface2 = ((faceConnector != null && faceConnector.Face != null) ? faceConnector.Face.Surface : null);
                if (surface2 != null)
                {
                    surface = surface2;
                }
            }
            // The first cosmetic region that contains the centre and is tiled is returned at once;
            // a containing region that is not tiled only sets flag and the scan continues.
            foreach (Priteza.Datamodel.Regions.Region region in surface.MainRegion.CosmeticRegions)
            {
                if (region.FullArea != null && region.FullArea.Contains(center))
                {
                    flag = true;
                    Priteza.Datamodel.Regions.TiledRegion tiledRegion = region as Priteza.Datamodel.Regions.TiledRegion;
                    if (tiledRegion != null)
                    {
                        return new ShowerTilingCommand(DralaVan.CommandsStrings.TILE_MURAL_GROUP, showerDrain, tiledRegion, true);
                    }
                }
            }
            // The centre lay in a cosmetic region but none of those was tiled, so nothing is done.
            if (flag)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            // On a face surface a command is made only when its main fill is a tiled region; on
            // the floor the overload with two boolean flags is used instead.
            if (surface2 != null)
            {
                Priteza.Datamodel.Regions.TiledRegion tiledRegion2 = ((surface2.MainRegion != null) ? (surface2.MainRegion.FillRegion as Priteza.Datamodel.Regions.TiledRegion) : null);
                if (tiledRegion2 != null)
                {
                    return new ShowerTilingCommand(DralaVan.CommandsStrings.TILE_MURAL_GROUP, showerDrain, tiledRegion2, true);
                }
                return Priteza.Framework.Command.Command.DoNothing;
            }
            else
            {
                return new ShowerTilingCommand(DralaVan.CommandsStrings.TILE_MURAL_GROUP, showerDrain, true, true);
            }
        }
    }
}
