/*
 * Retiles every surface of a shower drain group with one schema and one set of joint settings.
 * These come from a given floor tiled region, from the current room's floor, or from the current
 * tiling schema. Each surface's fill is replaced by a new tiled region whose grid angle follows
 * the base grid angle, corrected by how far the surface's X axis turns from the base plane's X
 * axis. When there is a drain and existing tiling is not preserved, the grid starts at the drain.
 * A drain also has its mounting height reset from the main tile's thickness, and the helper murals
 * are updated.
 */
namespace ApertureCommands
{
    using System;

    using DralaVan;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiling;
    using Priteza.Geom3D;
    using static Priteza.Framework.Get;


    public partial class ShowerTilingCommand : Command
    {
        /// <summary>
        /// When true, the new regions keep their default starting point and are not anchored at the
        /// drain.
        /// </summary>
        public bool PreserveExisting;

        private ShowerTilingCommand(String description, ShowerDrainGroup shower, Boolean preserveImperfectTiling)
            : base(description)
        {
            ShowerGroup = shower ?? throw new ArgumentNullException("shower");
            this.PreserveExisting = preserveImperfectTiling;
        }

        public ShowerTilingCommand(String description, ShowerDrainGroup shower, TiledRegion floorTiledRegion, Boolean preserveImperfectTiling = false)
            : this(description, shower, preserveImperfectTiling)
        {
            BaseTiledRegion = floorTiledRegion ?? throw new ArgumentNullException("floorTiledRegion");
        }

        /// <summary>
        /// With fromCurrentFloor set, the base region comes from the room floor and may be null, in
        /// which case DoCommand finds no schema and does nothing. Otherwise the current tiling
        /// schema is used and BaseTiledRegion stays null.
        /// </summary>
        public ShowerTilingCommand(String description, ShowerDrainGroup shower, Boolean fromCurrentFloor, Boolean preserveImperfectTiling = false)
            : this(description, shower, preserveImperfectTiling)
        {
            if (fromCurrentFloor)
                BaseTiledRegion = CreateCurrentFloorRegion();
            else TilingSchema = TileSelector.CurrentTilingSchema;
        }

        protected TilingSchema TilingSchema
        {
            get; private set;
        }

        protected ShowerDrainGroup ShowerGroup
        {
            get; private set;
        }

        protected TiledRegion BaseTiledRegion
        {
            get; private set;
        }

        protected override Command DoCommand()
        {
            // An explicitly set schema takes priority over the base region's schema.
            TilingSchema tilingSchema = TilingSchema ?? BaseTiledRegion?.TilingSchema;
            if (tilingSchema == null)
                return Command.DoNothing;

            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);

            // Create joint settings
            JointSettings jointSettings = 
                CreateJointSettingsToOneMuralSurface();
            // Without a base region the grid angle defaults to 180 degrees. Otherwise the base
            // region's angle is converted from radians to degrees.
            Double acRot = (BaseTiledRegion == null) ? 180 : BaseTiledRegion.TileGridAngle * 180 / Math.PI;
            // The reference axis is the global X axis unless the base region lies on a plane
            // surface, in which case that plane's X axis is used.
            Vector3D vect = Vector3D.OrtX;
            if (BaseTiledRegion != null)
            {
                if (BaseTiledRegion.Surface is PlaneSurface ps)
                    vect = ps.GlobalPlane.OrtX;
            }
            // The outer joint is computed once from the main tile, before the settings are cloned
            // per surface, so every clone carries it.
            jointSettings.CalculateOuterJoint(tilingSchema.MainTile);

            foreach (Surface surface in this.ShowerGroup.GetSurfaces())
            {
                // These casts require each shower surface to be a PlaneSurface whose main region
                // is a FilledRegion; any other kind throws InvalidCastException.
                Region oldRegion = ((FilledRegion)(surface.MainRegion)).FillRegion;

                ((FilledRegion)(surface.MainRegion)).FillRegion = new TiledRegion(tilingSchema.Clone(), jointSettings.Clone());
                TiledRegion newRegion = (TiledRegion)(((FilledRegion)(surface.MainRegion)).FillRegion);

                PlaneSurface ps = (PlaneSurface)surface;

                // Example: a base angle of π/2 gives acRot = 90; a surface whose X axis is at π/2
                // to vect gets -90 + 90 = 0. The % 360 keeps the magnitude below 360, but the
                // result can still be negative.
                Double surfaceRotation = -vect.GetAngle(ps.GlobalPlane.OrtX) * 180 / Math.PI + acRot;
                surfaceRotation = surfaceRotation % 360;

                newRegion.TileGridAngle = surfaceRotation * Math.PI / 180;
                TileFullSurface(ps, newRegion, PreserveExisting, ShowerGroup);
                ChangeManager.Invalidate(surface, ChangeAspect.Visual);

                // The replaced region and the new one are handed to this command, so the swap
                // becomes part of the returned undo chain.
                TiledRegionCommandBase cmd = new TiledRegionCommandBase(this, oldRegion, newRegion, surface.MainRegion, true, null);
                undoCommand.Insert(cmd);
            }

            if(ShowerGroup.DrainObject != null)
            {
                // The drain's height is computed from the main tile's thickness, so it follows the
                // tile laid by this command.
                Double height = ShowerGroup.GetDrainObjectGlobalMountingHeight(tilingSchema.MainTile.Thickness);
                undoCommand.Insert(new SetMountingHeightCommand(
                    CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT,
                    ShowerGroup.DrainObject,
                    height, true, true).InvokeWithUndo(true));
                ShowerGroup.UpdateHelperMurals();
            }
            return undoCommand;
        }

        /// <summary>
        /// Lays the tiling of the face's new fill region from the shower's drain: its starting point
        /// is the centre of the drain seen on the face, so the tiles of all the shower faces meet at
        /// the drain. Kept as it falls when the imperfect tiling is to be preserved or there is no
        /// drain.
        /// </summary>
        private static void TileFullSurface(PlaneSurface surface, TiledRegion region, bool preserveExisting, ShowerDrainGroup group)
        {
            if (preserveExisting || group.DrainObject == null)
            {
                return;
            }
            region.StartingPoint = surface.Project(group.DrainObject.GetBoundingBox().CenterPoint);
        }

        private JointSettings CreateJointSettingsToOneMuralSurface()
        {
            JointSettings js = null;
            if (BaseTiledRegion != null)
            {
                js = BaseTiledRegion.JointSettings.Clone();
            } else
            {
                js = JointSelector.CreateJointSettings();
                js.Grout = JointSelector.CurrentFloorJointColor.Clone();
            }

            // Outside joints are kept only for groups with three or more slopes.
            if(ShowerGroup.SlopesCount < 3)
            {
                js.OutsideJointKoef = 0;
                js.OutsideExtraJoint = 0;
            }
            // Joints toward the floor, the walls and the murals are always zeroed, whatever the
            // source settings held.
            js.ToFloorJoint = 0;
            js.ToWallJoint = 0;
            js.ToMuralJoint = 0;
            return js;
        }

        /// <summary>
        /// Returns null when there is no current room, floor or floor surface.
        /// </summary>
        public static TiledRegion CreateCurrentFloorRegion()
        {
            PlaneSurface floorSurface = CurRoom?.Floor?.Surface;
            if (floorSurface == null)
                return null;
            return GetTiledRegionFromSurface(floorSurface);
        }

        /// <summary>
        /// Accepts a fill that is a TiledRegion directly, or one held inside a
        /// FloorTileBoardRegion; any other fill gives null.
        /// </summary>
        public static TiledRegion GetTiledRegionFromSurface(Surface floor)
        {
            if (floor == null)
                return null;
            if (floor.MainRegion == null)
                return null;
            
            if (floor.MainRegion.FillRegion is TiledRegion tiledRegion)
                return tiledRegion;
            
            if (floor.MainRegion.FillRegion is FloorTileBoardRegion ftbr)
                return ftbr.FillRegion as TiledRegion;
            
            return null;
        }
    }
}
