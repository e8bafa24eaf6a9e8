/*
 * Commands that change the grout, joint widths, grid angle and tiling schema of tiled regions,
 * built on the framework's Command pattern. In each one, DoCommand applies the change and returns
 * a new command that reverses it. ApplyGroutCommand walks the current room's surfaces and runs
 * SetGroutCommand directly on every tiled region it finds, collecting the returned inverses into
 * one undoable group. TileJointCommand, TileGridAngleCommand and TilingSchemaCommand act on an
 * explicit region or, when none is given, on RegionCommands.CurrentRegion. They remember what they
 * replaced and report the change on the region's surface through ChangeManager.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Modules;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;

using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Sets one grout on every tiled region of a chosen group of surfaces in the current room; the
    /// source value picks the walls pass or the floor pass.
    /// </summary>
    class ApplyGroutCommand : Command
    {
        ToggleKind source;
        Grout grout;

        public ApplyGroutCommand(string description, ToggleKind source, Grout grout) : base(description)
        {
            this.source = source;
            this.grout = grout;
        }

        protected override Command DoCommand()
        {
            if (Get.CurRoom == null)
                return Command.DoNothing;

            // Each SetGroutCommand runs at once and its inverse is inserted here, so undoing this
            // one command restores every region's previous grout. For a source other than the two
            // handled below, this empty group is returned.
            UndoCumulativeCommand commands = new UndoCumulativeCommand(this);
            if (source == ToggleKind.Walls)
            {
                foreach (Surface surface in Get.CurRoom.AllSurfaces)
                {
                    // Floors are left to the FloorAndCeilings branch.
                    if (surface.Type == SurfaceType.Floor)
                        continue;
                    // A shower ceiling whose construction belongs to a ShowerDrainGroup is skipped
                    // in the walls pass.
                    if (surface.Type == SurfaceType.ShowerCeiling && surface.Construction.Group is ShowerDrainGroup)
                        continue;
                    // Surfaces of an aperture owned by the room's floor are skipped here; the
                    // floor pass reaches floor apertures through the floor face's half-apertures.
                    Aperture aperture = surface.Face?.Construction?.Parent as Aperture;
                    if (aperture != null)
                        if (aperture.Owner == Get.CurRoom.Floor)
                            continue;
                    // Every region in the main region's hierarchy is checked, nested ones
                    // included, and only tiled ones are changed.
                    foreach (Region region in surface.MainRegion.RegionsInHiererhy)
                    {
                        if (region is TiledRegion)
                        {
                            commands.Insert(new SetGroutCommand("!", (TiledRegion)region, this.grout).ExecuteSingle());
                        }
                    }
                }
            }
            else if (source == ToggleKind.FloorAndCeilings)
            {
                // Floor pass order: the tiled regions of the floor surface, then the shower drain
                // groups, then the surfaces of apertures cut into the floor face.
                foreach (Region region in ((Surface)Get.CurRoom.Floor.Surface).MainRegion.RegionsInHiererhy)
                {
                    if (region is TiledRegion)
                    {
                        commands.Insert(new SetGroutCommand("!", (TiledRegion)region, this.grout).ExecuteSingle());
                    }
                }
                // Shower group changes are gathered separately and run with undo as one command,
                // which is added only when AutoEdgeCommand.TileGroup produced at least one step.
                CumulativeCommand groupCommands = new CumulativeCommand("TileGroup");
                foreach (ShowerDrainGroup showerGroup in AutoEdgeCommand.GetGroups(false))
                {
                    AutoEdgeCommand.TileGroup(groupCommands, showerGroup, grout);
                }

                if (groupCommands.Commands.Count > 0)
                {
                    commands.Insert(groupCommands.InvokeWithUndo(true));
                }
                foreach (HalfAperture aperture in Get.CurRoom.Floor.Face.HalfsApertures)
                {
                    foreach (Surface surface in aperture.AllSurfaces)
                    {
                        foreach (Region region in surface.MainRegion.RegionsInHiererhy)
                        {
                            if (region is TiledRegion)
                            {
                                commands.Insert(new SetGroutCommand("!", (TiledRegion)region, this.grout).ExecuteSingle());
                            }
                        }
                    }
                }
            }
            return commands;
        }
    }
    /// <summary>
    /// Replaces the grout of one tiled region; its inverse is another SetGroutCommand carrying the
    /// grout that was there before.
    /// </summary>
    class SetGroutCommand : Command
    {
        TiledRegion reg;
        Grout grout;

        public SetGroutCommand(string description, TiledRegion reg, Grout grout) : base(description)
        {
            this.reg = reg;
            this.grout = grout;
        }

        protected override Command DoCommand()
        {
            // A null region or a null grout makes the command do nothing.
            if (reg == null)
                return Command.DoNothing;
            if (grout == null)
                return DoNothing;

            // A region without its own grout is recorded as Grout.DefaultGrout, so the inverse
            // never holds null and is not stopped by the check above.
            Grout prevGrout = reg.JointSettings.Grout ?? Grout.DefaultGrout;
            reg.JointSettings.Grout = grout;
            // The joint material's Ambient parameter is set to 0.45 on every run, undo included.
            reg.JointSettings.Material.SetParameter("Ambient", 0.45f);
            ChangeManager.Invalidate(reg.Surface, ChangeAspect.StartingPoint);

            return new SetGroutCommand(Description, reg, prevGrout);
        }

        /// <summary>
        /// Lets ApplyGroutCommand run the change at once and keep the returned inverse for its own
        /// undo group.
        /// </summary>
        public Command ExecuteSingle() => DoCommand();
    }

        /// <summary>
        /// Sets the inner and outer joint widths of a tiled region, and its grout when one is
        /// given. The constructors without a region leave it null, so the region is resolved when
        /// the command runs.
        /// </summary>
        class TileJointCommand : Command
    {
        double jointSize;
        double extraOuterJointSize;
        Grout grout;
        TiledRegion region;
        
        public TileJointCommand(string description, double jointSize, double extraOuterJointSize) : this(description, jointSize, extraOuterJointSize, null)
        { }

        public TileJointCommand(string description, TiledRegion region, double jointSize, double extraOuterJointSize) : this(description, region, jointSize, extraOuterJointSize, null)
        { }

        public TileJointCommand(string description, double jointSize, double extraOuterJointSize, Grout grout) : this(description, null, jointSize, extraOuterJointSize, grout)
        { }

        public TileJointCommand(string description, TiledRegion region, double jointSize, double extraOuterJointSize, Grout grout) : base(description)
        {
            this.jointSize = jointSize;
            this.extraOuterJointSize = extraOuterJointSize;
            this.grout = grout;
            this.region = region;
        }

        protected override Command DoCommand()
        {
            Region selectedRegion = region ?? RegionCommands.CurrentRegion;
            if (selectedRegion == null)
                return Command.DoNothing;

            TiledRegion tiledRegion = selectedRegion as TiledRegion;
            if (tiledRegion == null)
                return Command.DoNothing;
            // The resolved region is stored, so the inverse and any rerun of this instance act on
            // the same region even if the selection changes.
            region = tiledRegion;

            ModuleSchema tilingSchema = tiledRegion.TilingSchema as ModuleSchema;
            // Previous inner joint: the module's own joint size for module-based schemas,
            // otherwise the value JointSettings computes from the main tile. The outer joint is
            // always computed from the main tile. Both become the sizes of the inverse command.
            double prevJointsize = tilingSchema?.TileModule.JointSize ?? tiledRegion.JointSettings.CalculateInnerJoint(tiledRegion.TilingSchema.MainTile);
            double prevOuterJointSize = tiledRegion.JointSettings.CalculateOuterJoint(tiledRegion.TilingSchema.MainTile);

            // Module-based schemas keep the joint in the tile module, so the module is updated and
            // invalidated; other schemas take the width from the region's joint settings.
            if (tilingSchema != null)
            {
                Vector2D vector1Temp = default(Vector2D), vector2Temp = default(Vector2D);
                tilingSchema.TileModule.SetJoint(this.jointSize);
                tilingSchema.TileModule.InvalidateElements();
                tilingSchema.TileModule.InvalidateShape();
                // Modules that are not free shaped get Vector1 and Vector2 solved again from the
                // updated module and written back.
                if (tilingSchema.TileModule.IsFreeShaped() == false)
                {
                    TileModuleTools.SolveModule(tilingSchema.TileModule, out vector1Temp, out vector2Temp);
                    tilingSchema.TileModule.Vector1 = vector1Temp;
                    tilingSchema.TileModule.Vector2 = vector2Temp;
                }
            }
            else
            {
                // The coefficient is cleared and the requested width is stored as the extra joint;
                // the outer joint below is set the same way for every kind of schema.
                tiledRegion.JointSettings.InsideJointKoef = 0;
                tiledRegion.JointSettings.InsideExtraJoint = this.jointSize;
            }
            tiledRegion.JointSettings.OutsideJointKoef = 0;
            tiledRegion.JointSettings.OutsideExtraJoint = this.extraOuterJointSize;

            // Grout changes only when one was given, so the constructors without a grout leave it
            // as it is.
            if (this.grout != null)
            {
                tiledRegion.JointSettings.Grout = this.grout;
                tiledRegion.JointSettings.Material.SetParameter("Ambient", 0.45f);
            }

            tiledRegion.InvalidateTiles();

            ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.TilingSchema);

            // The inverse restores the two joint widths recorded above on the same region.
            return new TileJointCommand(Description, region, prevJointsize, prevOuterJointSize);
        }

        
    }

    /// <summary>
    /// Sets the tile grid angle of a tiled region, and of the matching floor tile board section
    /// when the region belongs to one.
    /// </summary>
    class TileGridAngleCommand : Command
    {
        Region region;
        double newAngle;

        public TileGridAngleCommand( string description, Region region, double angle) : base( description)
        {
            this.region = region;
            this.newAngle = angle;
        }

        public TileGridAngleCommand(string description, double angle):this(description, null, angle)
        {
            this.newAngle = angle;
        }

        protected override Command DoCommand()
        {
            // A missing region is taken from the current selection once and kept, so later runs
            // use the same region.
            if (region == null)
                region = RegionCommands.CurrentRegion;
            Region selectedRegion = region;
            if (selectedRegion == null)
                return Command.DoNothing;

            TiledRegion tiledRegion = selectedRegion as TiledRegion;
            if (tiledRegion == null)
                return Command.DoNothing;

            double oldAngle = tiledRegion.TileGridAngle;
            tiledRegion.TileGridAngle = newAngle;
            // When the region sits in a FloorTileBoardRegion, the section whose region is this one
            // gets the same angle; the loop stops at the first match.
            FloorTileBoardRegion fbrr = tiledRegion.ParentRegion as FloorTileBoardRegion; // inform FloorTileBoard
            if (fbrr != null)
            {
                foreach (FloorTileBoardSection s in fbrr.FloorTileBoard.AllSections)
                {
                    if (s.SectionRegion == tiledRegion)
                    {
                        s.TileGridAngle = newAngle;
                        break;
                    }
                }
            }
            ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.StartingPoint);
            return new TileGridAngleCommand(Description, selectedRegion, oldAngle);
        }

        internal Command Execute() => DoCommand();
    }

    /// <summary>
    /// Puts a copy of a tiling schema onto a tiled region.
    /// </summary>
    class TilingSchemaCommand : Command
    {
        protected TilingSchema schema;
        readonly TiledRegion tiledRegion;
        public TilingSchemaCommand(string description, TilingSchema tilingSchema): base(description)
        {
            // The given schema is cloned when the command is built, so the command holds its own
            // instance rather than the caller's.
            this.schema = tilingSchema.Clone();
        }

        public TilingSchemaCommand(string description, TilingSchema tilingSchema, TiledRegion region):this(description, tilingSchema)
        {
            this.tiledRegion = region;
        }

        protected TilingSchema Schema => schema;

        protected override Command DoCommand()
        {
            // The as operator binds tighter than ??, so the stored region is used first, otherwise
            // the current region cast to TiledRegion; a non-tiled selection gives null.
            TiledRegion tiledRegion = this.tiledRegion ?? RegionCommands.CurrentRegion as TiledRegion;
            if (tiledRegion == null)
                return Command.DoNothing;

            TilingSchema oldTilingSchema = tiledRegion.TilingSchema;
            tiledRegion.TilingSchema = Schema;
            ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.StartingPoint);
            // The inverse SetTilingSchemaCommand receives this command, the region and the schema
            // that was replaced.
            return new SetTilingSchemaCommand(this, tiledRegion, oldTilingSchema);
        }
    }
}
