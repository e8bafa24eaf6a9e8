/*
 * Holds the undoable commands that edit regions on surfaces. They delete a region from its
 * parent's fill or from its cosmetic or technical list, set the document's kitchen backsplash
 * flag, and reshape a region while adjusting its tile grid. They also step the selection forward
 * or backward through visible regions, move a cosmetic region to the front of its parent's list,
 * and select regions by a point or by reference. Each DoCommand changes the model and returns a
 * command built from the earlier state, or DoNothing when it changes nothing. Several commands
 * work on the shared current region, read through Get.CurRegion, RegionCommands.CurrentRegion or a
 * room's CurrentRegion. TransformRegionCommand ends by running MoveRegionToTopCommand, which acts
 * on that current region and not on the region it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;

namespace ApertureCommands
{
    #region DeleteRegionCommand2

    /// <summary>
    /// Removes a region through CreateDeleteCommand, which chooses between board delegation, border
    /// deletion, removing a fill and removing a list entry.
    /// </summary>
    internal class DeleteRegionCommand2 : RegionCommandBase3
    {
        /// <summary>
        /// Static, so every constructor overwrites one value shared by all instances, and each
        /// later call of CreateDeleteCommand sees the value from the most recent construction.
        /// </summary>
        private static bool _force;
        private bool _ignoreProperties;
        protected Region targetRegion;
        public DeleteRegionCommand2(Region region, bool force = false, bool ignoreProperties = false) : base(CommandsStrings.DELETE_REGION)
        {
            TargetRegion = region;
            _force = force;
            _ignoreProperties = ignoreProperties;
        }

        protected override Command DoCommand()
        {
            // Passes false for skipBorderHandling, so a free-border region or parent goes through
            // the DeleteBorderCommand path.
            return CreateDeleteCommand(this, TargetRegion, false, false, _ignoreProperties);
        }

        protected Region TargetRegion
        {
            get { return targetRegion; }
            set { targetRegion = value; }
        }

        /// <summary>
        /// Lets internal callers run DoCommand directly and receive its returned undo command.
        /// </summary>
        internal Command Execute()
        {
            return DoCommand();
        }

        /// <summary>
        /// Returns DoNothing, a border-deletion command, the result of DeleteRegionCommand3, a bare
        /// RegionReferenceCommand, or an UndoCumulativeCommand that puts that reference command
        /// together with border and relocation steps.
        /// </summary>
        internal static Command CreateDeleteCommand(RegionCommandBase3 command, Region region, bool skipBorderHandling,
          bool borderFlag = false, bool ignoreProperties = false)
        {
            if (region == null)
                return DoNothing;
            // The room is resolved here so the current-region refreshes and the later Get.CurRoom
            // comparison refer to the region's own room when it has one.
            Room room = region.Surface?.Room ?? Get.CurRoom;
            // The area is taken before removal because object relocation further down still needs
            // the deleted region's outline.
            Priteza.Geom2D.Shapes.Area area = region.Area ?? region.FullArea;
            WallTileBoardRegion board = region.GetParentOfType<WallTileBoardRegion>();
            // Any region inside a wall tile board is handed entirely to DeleteRegionCommand3,
            // which skips all the logic below.
            if (board != null)
                return new DeleteRegionCommand3(region, ignoreProperties).InvokeWithUndo(true);
            FilledRegion parent = region.ParentRegion as FilledRegion;
            // Only a region whose parent is a FilledRegion can be removed, so a region without
            // such a parent is left in place.
            if (parent == null)
                return DoNothing;
            if (!skipBorderHandling)
            {
                // When either the region or its parent is a free border, that border is selected
                // first and then deleted with DeleteBorderCommand, and both steps are returned as
                // one cumulative command.
                if (parent is FreeBorderRegion || region is FreeBorderRegion)
                {
                    CumulativeCommand borderCommand = new CumulativeCommand(string.Empty);
                    borderCommand.Insert(new SelectRegionCommand(parent is FreeBorderRegion ? parent : region).GetSelectCommand());
                    borderCommand.Insert(new DeleteBorderCommand(string.Empty, borderFlag).Perform());
                    return borderCommand;
                }
            }

            TexturedRegion emptyRegion = new TexturedRegion();
            // Climbs upward while the region is its parent's fill, so a fill with nothing visible
            // beside it takes its container with it. Example: deleting B, the fill of A, where A
            // has no non-empty cosmetic region and is not the main region, makes A the region to
            // delete and A's parent the new parent. The climb stops at a MainRegion or at a parent
            // with any non-empty cosmetic region.
            while (parent.FillRegion == region)
            {
                if (parent is MainRegion)
                    break;
                if (parent.CosmeticRegions.Any(r => !r.Area.IsEmpty()))
                    break;
                region = parent;
                parent = region.ParentRegion as FilledRegion;
            }

            // After the climb, isFill decides whether the parent's fill is swapped out or an entry
            // is removed from a list.
            bool isFill = parent.FillRegion == region;
            int index = -1;
            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(command);
            RegionReferenceCommand undo;
            if (isFill)
            {
                TexturedRegion textured = parent.FillRegion as TexturedRegion;
                if (textured != null)
                {
                    Material material = textured.Material;
                    // A fill whose material exists but has no texture is kept unless the static
                    // _force flag is set.
                    if (material != null && !material.HasTexture && !_force)
                        return DoNothing;
                }

                // Deleting a whole tile board also removes edge borders that belong to the board.
                // These are found on edges whose left and right side are both this surface, and
                // their removal commands go into the combined undo.
                if (region is WallTileBoardRegion)
                {
                    if (parent.Surface?.Room != null)
                    {
                        Surface surface = parent.Surface;
                        // Iterating from the end keeps the remaining indexes valid should a border
                        // removal shrink the edge list.
                        for (int i = surface.Room.EdgeManager.Edges.Count - 1; i >= 0; i--)
                        {
                            Edge edge = surface.Room.EdgeManager.Edges[i];
                            if (edge.Profile != null && edge.Left == surface && edge.Left == edge.Right)
                            {
                                PlaneEdgeProfile profile = edge.Profile as PlaneEdgeProfile;
                                if (profile != null && profile.EdgeBorder != null && profile.EdgeBorder.ParentRegion == region)
                                    undoCommand.Insert(new RemoveBorderCommand(profile.EdgeBorder).InvokeWithUndo(true));
                            }
                        }
                    }
                }

                // The fill is replaced by a new empty TexturedRegion and is not set to null.
                parent.FillRegion = emptyRegion;
                // Assigning CurrentRegion to itself runs its setter again after the structure has
                // changed.
                if (room.CurrentRegion != null)
                    room.CurrentRegion = room.CurrentRegion;
            }
            else
            {
                bool isTechnical = region is TechnicalRegion;
                // Technical regions live on the main region and not on the immediate parent. The
                // index is kept so that RegionReferenceCommand can put the region back in the same
                // position.
                index = isTechnical
                  ? parent.GetMainRegion().TechnicalRegions.IndexOf(region)
                  : parent.CosmeticRegions.IndexOf(region);
                // A region found in neither list is left untouched.
                if (index == -1)
                    return DoNothing;
                if (room.CurrentRegion != null)
                    room.CurrentRegion = room.CurrentRegion;
                if (isTechnical)
                    parent.GetMainRegion().TechnicalRegions.Remove(region);
                else
                    parent.CosmeticRegions.Remove(region);
                if (room.CurrentRegion != null)
                    room.CurrentRegion = room.CurrentRegion;
            }

            // When border-removal steps were collected, the region undo joins them. Otherwise the
            // plain reference command is returned alone unless objects are relocated below.
            undo = new RegionReferenceCommand(command, region, parent, isFill, index);
            if (undoCommand.Commands.Count > 0)
                undoCommand.Insert(undo);
            // Shower sides of the parent's surface are recomputed after every removal that reaches
            // this point.
            TileRegionCommand.UpdateShowerSides(parent?.Surface);
            // Objects are only moved when ignoreProperties is set and the region's room is the
            // current room.
            if (ignoreProperties && Get.CurRoom == room)
            {
                // The tile thickness comes from the region itself, or from a board's fill when the
                // region is a wall tile board.
                TiledRegion tiledRegion = region as TiledRegion;
                if (tiledRegion == null)
                {
                    board = region as WallTileBoardRegion;
                    if (board != null)
                        tiledRegion = board.FillRegion as TiledRegion;
                }

                if (tiledRegion != null)
                {
                    float thickness = tiledRegion.TilingSchema.MainTile.Thickness;
                    List<Tuple<RoomObject, Priteza.Geom3D.Point3D>> moved =
                      TileRegionCommand.RelocateObjectsOnSurface(parent.Surface, area, 0f, thickness);
                    if (moved != null)
                    {
                        // Makes sure the region's reference command is the first entry before
                        // location commands are added.
                        if (undoCommand.Commands.Count == 0)
                            undoCommand.Insert(undo);
                        foreach (Tuple<RoomObject, Priteza.Geom3D.Point3D> item in moved)
                            undoCommand.Add(new SetElementLocationCommand("!", (RoomElement)item.Item1, item.Item2));
                    }
                }
            }

            ChangeManager.Invalidate(parent.Surface, ChangeAspect.Regions);
            // The combined command is returned only when it gathered steps. Otherwise the bare
            // reference command is returned.
            if (undoCommand.Commands.Count > 0)
                return undoCommand;
            return undo;
        }
    }

    #endregion

    #region ToggleKitchenBacksplashCommand

    /// <summary>
    /// Sets the document's CreateKitchenBacksplashRegion flag and returns a new instance holding
    /// the prior value, so running that result sets the flag back.
    /// </summary>
    internal class ToggleKitchenBacksplashCommand : Command
    {
        private readonly bool _value;
        public ToggleKitchenBacksplashCommand(bool value) : base("Set property")
        {
            _value = value;
        }

        protected override Command DoCommand()
        {
            var old = Get.Document.CreateKitchenBacksplashRegion;
            Get.Document.CreateKitchenBacksplashRegion = _value;
            return new ToggleKitchenBacksplashCommand(old);
        }
    }

    #endregion

    #region TransformRegionCommand

    /// <summary>
    /// Gives a region a new full area and optional construction shape, and shifts and rotates the
    /// tile grid of tiled regions. The restore command goes first in the combined undo, and it is
    /// followed by the undo of each sub-command in the order run.
    /// </summary>
    internal class TransformRegionCommand : Command
    {
        #region Variables

        private readonly Priteza.Geom2D.Shapes.Area _newFullArea;
        /// <summary>
        /// Rotation in degrees; DoCommand converts it to radians before adding it to the grid
        /// angle.
        /// </summary>
        private readonly double _ang;
        /// <summary>
        /// Given to StartingPointCommand as the shift of the tile starting point.
        /// </summary>
        private readonly Priteza.Geom2D.Vector2D _translation;
        private readonly LightConstruction _newConstructionShape;
        private readonly Region _region;

        #endregion

        #region Constructors

        public TransformRegionCommand(string commandName, Region region, Priteza.Geom2D.Shapes.Area area,
          double ang, Priteza.Geom2D.Vector2D translation, LightConstruction newConstructionShape)
            : base(commandName)
        {
            _newFullArea = area;
            _ang = ang;
            _translation = translation;
            _newConstructionShape = newConstructionShape;
            _region = region;
        }

        #endregion

        #region Command  realization

        protected override Command DoCommand()
        {
            // A null region given at construction means the command acts on
            // RegionCommands.CurrentRegion.
            var region = _region ?? RegionCommands.CurrentRegion;
            if (region == null)
                return DoNothing;
            VisibleRegion visibleRegion = region as VisibleRegion;
            // Cloned before the new area is assigned so that RestoreAreaCommand gets the area as
            // it was before.
            Priteza.Geom2D.Shapes.Area baseArea = region.FullArea.Clone();
            RegionConstruction oldConstType = null;
            if (visibleRegion != null)
            {
                // The saved construction is built from the region's current full area, with faces
                // copied from any existing construction shape.
                oldConstType =
                  new RegionConstruction(visibleRegion.FullArea ?? baseArea);
                if (visibleRegion.ConstructionShape != null)
                    oldConstType.SetFaces(visibleRegion.ConstructionShape);
                if (oldConstType == null)
                    oldConstType = new RegionConstruction(visibleRegion.FullArea ?? baseArea);
            }

            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);
            // Inserted first so that restoring the area and construction comes before the undo of
            // the later sub-commands.
            undoCommand.Insert(new RestoreAreaCommand(this, region, baseArea, oldConstType));
            region.FullArea = _newFullArea.Clone();
            if (visibleRegion != null)
            {
                if (_newConstructionShape != null)
                    visibleRegion.ConstructionShape = _newConstructionShape.GetConstruction();
                // Reshaping a threshold region turns the document's kitchen backsplash flag off,
                // and that change can also be undone.
                if (visibleRegion.AllocationType
                  == RegionAllocationTypes.ThresholdRegion)
                {
                    undoCommand.Insert(new ToggleKitchenBacksplashCommand(false).InvokeWithUndo());
                }
            }

            TiledRegion tiledRegion = region as TiledRegion;
            if (tiledRegion != null)
            {
                // Execute returns the undo for the starting-point change, and that undo is added
                // to the combined command.
                undoCommand.Insert(new StartingPointCommand("", _translation, false, null).Execute());
                if (_ang != 0)
                {
                    // Adds the rotation to the current grid angle. Example: a grid angle of 0.5
                    // radians and _ang of 90 give 0.5 + π/2 ≈ 2.0708.
                    double angle = tiledRegion.TileGridAngle + _ang * Math.PI / 180;
                    undoCommand.Insert(new TileGridAngleCommand("", angle).Execute());
                }
            }

            region.Surface.Invalidate();

            // Technical regions are not reordered. Other regions trigger MoveRegionToTopCommand on
            // whatever region is current.
            if (!(region is TechnicalRegion))
                undoCommand.Insert(new MoveRegionToTopCommand(CommandsStrings.MOVE_REGION_TO_TOP)
                  .InvokeWithUndo());

            ChangeManager.Invalidate(region.Surface, ChangeAspect.Geometry | ChangeAspect.TileConstruction | ChangeAspect.Structure);
            return undoCommand;
        }

        #endregion
    }

    #endregion // TransformRegionCommand

    #region SelectNextRegionCommand

    /// <summary>
    /// Moves the current region to the next visible region for the view mode and wraps at the end.
    /// It returns SelectRegionCommand2 with the old region so the selection can be restored.
    /// </summary>
    internal class SelectNextRegionCommand : RegionCommandBase3
    {
        private readonly ViewModes _viewMode;
        public SelectNextRegionCommand(string text, ViewModes viewMode) : base(text)
        {
            _viewMode = viewMode;
            Considerable = false;
        }

        protected override Command DoCommand()
        {
            var oldreg = Get.CurRegion;
            var regs = RegionHelpers.GetVisibleRegions(_viewMode);
            Region reg = GetNext(regs, oldreg);
            // When the list is empty, or holds one region that is not current, GetNext returns the
            // current region, so nothing changes.
            if (reg == oldreg)
                return DoNothing;
            Get.CurRegion = reg;

            return new SelectRegionCommand2(this, oldreg);
        }

        /// <summary>
        /// A current region missing from a list of two or more jumps to the first entry. Example
        /// with 3 regions: index 2 becomes 3, and 3 minus 3 wraps to 0.
        /// </summary>
        private Region GetNext(List<Region> regions, Region curReg)
        {
            int allRegion = regions.Count;
            if (!regions.Contains(curReg))
            {
                if (allRegion > 1)
                {
                    return regions[0];
                }

                return curReg;
            }

            int curIndx = regions.IndexOf(curReg);
            ++curIndx;
            if (curIndx >= allRegion)
                curIndx -= allRegion;
            return regions[curIndx];
        }
    }

    #endregion // SelectNextRegionCommand

    #region SelectPreviousRegionCommand

    /// <summary>
    /// Same as SelectNextRegionCommand, but it steps backward through the visible regions.
    /// </summary>
    internal class SelectPreviousRegionCommand : RegionCommandBase3
    {
        private readonly ViewModes _viewMode;
        public SelectPreviousRegionCommand(string text, ViewModes viewMode) : base(text)
        {
            _viewMode = viewMode;
            Considerable = false;
        }

        protected override Command DoCommand()
        {
            var oldreg = Get.CurRegion;
            var regs = RegionHelpers.GetVisibleRegions(_viewMode);
            Region reg = GetPrevious(regs, oldreg);
            if (reg == oldreg)
                return DoNothing;
            Get.CurRegion = reg;
            return new SelectRegionCommand2(this, oldreg);
        }

        /// <summary>
        /// Example with 3 regions: index 0 becomes -1, and -1 plus 3 wraps to 2. A current region
        /// missing from a list of two or more still goes to the first entry.
        /// </summary>
        private Region GetPrevious(List<Region> regions, Region curReg)
        {
            int allRegion = regions.Count;
            if (!regions.Contains(curReg))
            {
                if (allRegion > 1)
                {
                    return regions[0];
                }

                return curReg;
            }

            int curIndx = regions.IndexOf(curReg);
            --curIndx;
            if (curIndx < 0)
                curIndx += allRegion;
            return regions[curIndx];
        }
    }

    #endregion // SelectPreviousRegionCommand

    #region MoveRegionToTopCommand

    /// <summary>
    /// Moves the current region to index 0 of its parent's cosmetic list. It returns
    /// MoveCosmeticRegionCommand holding the old index, so the region can go back there.
    /// </summary>
    internal class MoveRegionToTopCommand : RegionCommandBase3
    {
        public MoveRegionToTopCommand(string text) : base(text)
        {
        }

        protected override Command DoCommand()
        {
            Region tmpreg = RegionCommands.CurrentRegion;
            if (tmpreg == null)
                return DoNothing;
            Region reg = null;
            // A region inside a free border is not moved on its own; the border that contains it
            // is moved.
            if (tmpreg.ParentRegion is FreeBorderRegion)
            {
                reg = tmpreg.ParentRegion;
            }

            if (reg == null)
            {
                reg = tmpreg;
            }

            FilledRegion filledRegion = reg.ParentRegion as FilledRegion;
            if (filledRegion == null)
                return DoNothing;
            // A fill is not in the cosmetic list, so it cannot be reordered.
            if (reg == filledRegion.FillRegion)
                return DoNothing;
            int i = filledRegion.CosmeticRegions.IndexOf(reg);
            if (i == -1)
                return DoNothing;
            // A region already at index 0 needs no change.
            if (i == 0)
                return DoNothing;
            filledRegion.CosmeticRegions.RemoveAt(i);
            filledRegion.CosmeticRegions.Insert(0, reg);
            // The moved region becomes current, which may be the border and not the region that
            // was current before.
            RegionCommands.CurrentRegion = reg;
            MoveCosmeticRegionCommand res = new MoveCosmeticRegionCommand(this, filledRegion, i);
            ChangeManager.Invalidate(filledRegion.Surface, ChangeAspect.Structure);
            return res;
        }
    }

    #endregion

    #region RegionCommandBase3

    /// <summary>
    /// Base for region commands, with helpers that find the view entry showing a region.
    /// </summary>
    public abstract class RegionCommandBase3 : Command
    {
        protected RegionCommandBase3(string text) : base(text)
        {
        }

        /// <summary>
        /// A null region, or one without a surface, gives null. ViewModes.None becomes the UI's
        /// current view mode, and MultiView becomes a mode chosen from the surface type. Among the
        /// regions in that view, the first entry whose container hierarchy includes the region is
        /// returned, or null if none does.
        /// </summary>
        public static RegionInView FindRegionInView(VisibleRegion region, ViewModes viewMode = ViewModes.None)
        {
            if (region?.Surface == null)
                return null;
            if (viewMode == ViewModes.None)
                viewMode = Get.UIManager.ViewMode;
            if (viewMode == ViewModes.MultiView)
                viewMode = GetViewMode(region);

            return
              RegionHelpers.GetRegionsInViewOf(viewMode, RegionInViewShell.GetDistanceBetweenRegions(viewMode), region)
              .SelectMany(x => ((ContainerRegion)x.Region).RegionsInHiererhy,
                (x, b) =>
                new
                {
                    regionInView = x,
                    region = b
                }
                )
              .Where(x => x.region == region)
              .Select(x => x.regionInView)
              .FirstOrDefault();
        }

        /// <summary>
        /// Maps a surface type to the view mode that shows it. Any type not listed gives MultiView.
        /// </summary>
        protected static ViewModes GetViewMode(VisibleRegion reg)
        {
            switch (reg.Surface.Type)
            {
                case SurfaceType.Planogram:
                    return ViewModes.PlanogramView;
                case SurfaceType.Aisle:
                case SurfaceType.BaseAisle:
                case SurfaceType.TopAisle:
                    return ViewModes.Plane;
                case SurfaceType.RoomFloor:
                    return ViewModes.RoomView;
                case SurfaceType.CustomSurface:
                    return ViewModes.FacadeView;
                case SurfaceType.GlassWindow:
                case SurfaceType.GlassDoor:
                    return ViewModes.GlassView;
                case SurfaceType.Inner:
                    return ViewModes.GlassFillView;
                case SurfaceType.Threshold:
                    return ViewModes.GlassFramesView;
                default:
                    return ViewModes.MultiView;
            }
        }
    }

    #endregion // RegionCommandBase3

    #region SelectRegionCommand

    /// <summary>
    /// Selects a region either by hit-testing a point in a view or by reference, and the reference
    /// mode can add to or remove from a multi-selection. Every path that changes anything returns
    /// SelectRegionCommand2 with the room's earlier current region.
    /// </summary>
    internal class SelectRegionCommand : RegionCommandBase3
    {
        private const string commandText = "INTERNAL:: SelectRegionCommand";
        private readonly ViewModes viewMode;
        private readonly Region desireRegion;
        private readonly Priteza.Geom2D.Point2D point;
        private readonly double tolerance;
        private bool Multiselection { get; set; }
        public bool CanSelectBorders { get; set; }
        /// <summary>
        /// Filled from RegionCommands.GetSelectedRegions in multi-selection mode. set and unset
        /// keep this list and each region's Selected flag in step.
        /// </summary>
        private List<Region> _current;

        public SelectRegionCommand(ViewModes viewMode, Priteza.Geom2D.Point2D point, double tolerance)
          : base(commandText)
        {
            Considerable = false;
            CanSelectBorders = false;
            this.viewMode = viewMode;
            this.point = point;
            this.tolerance = tolerance;
        }

        public SelectRegionCommand(Region desireRegion, bool multiSelection)
          : base(commandText)
        {
            Considerable = false;
            Multiselection = multiSelection;
            CanSelectBorders = false;
            this.desireRegion = desireRegion;
        }

        public SelectRegionCommand(Region desireRegion)
          : this(desireRegion, false)
        {
            Considerable = false;
            CanSelectBorders = false;
            this.desireRegion = desireRegion;
        }

        public Region TargetRegion => desireRegion;

        protected override Command DoCommand()
        {
            // The room comes from the desired region's surface when possible, and otherwise from
            // the current room.
            Room room = null;
            if (desireRegion != null)
                room = desireRegion.Surface?.Room;
            if (room == null)
                room = Get.CurRoom;

            Region oldRegion = room.CurrentRegion;
            if (desireRegion == null)
            {
                // Only the point constructor leaves desireRegion null, and it still needs a real
                // view mode to hit-test against.
                if (viewMode == ViewModes.None)
                    return DoNothing;
                List<RegionInView> reg = RegionHelpers.GetRegionsInView(viewMode, tolerance);
                // No hit, or a hit on the region that is already current, means no change.
                if (!MakeSelection(point, reg, CanSelectBorders))
                    return DoNothing;
            }
            else
            {
                // A region without a parent cannot be selected.
                if (desireRegion.ParentRegion == null)
                    return DoNothing;
                VisibleRegion visibleRegion = desireRegion as VisibleRegion;
                if (Multiselection)
                {
                    if (visibleRegion != null)
                    {
                        _current = RegionCommands.GetSelectedRegions();

                        // With nothing selected yet, the previously current region, if visible, is
                        // selected along with the new one.
                        if (_current.Count == 0)
                        {
                            VisibleRegion curVisibleRegion = oldRegion as VisibleRegion;
                            if (curVisibleRegion != null)
                                set(curVisibleRegion);
                            set(visibleRegion);
                            room.CurrentRegion = visibleRegion;
                        }
                        else if (_current.Contains(visibleRegion) && _current.Count > 1)
                        {
                            unset(visibleRegion);
                            room.CurrentRegion = _current.Last();
                        }
                        else
                        {
                            // Any other case adds the region if it is missing and makes it
                            // current, including choosing the only selected region again.
                            if (!_current.Contains(visibleRegion))
                            {
                                set(visibleRegion);
                            }

                            room.CurrentRegion = visibleRegion;
                        }
                    }
                }
                else
                {
                    if (desireRegion != null && desireRegion.Surface != null)
                    {
                        // In single selection, the room is taken from the main region's surface.
                        // The selection is cleared on every surface's main region in that room
                        // before the new current region is set.
                        Room r = desireRegion.GetMainRegion().Surface.Room;
                        if (r != null)
                        {
                            foreach (Surface surf in r.AllSurfaces)
                            {
                                surf.MainRegion.ClearSelection();
                            }

                            r.CurrentRegion = desireRegion;
                        }
                    }
                }
            }

            return new SelectRegionCommand2(this, oldRegion);
        }

        private void set(VisibleRegion region)
        {
            _current.Add(region);
            region.Selected = true;
        }

        private void unset(VisibleRegion region)
        {
            _current.Remove(region);
            region.Selected = false;
        }

        /// <summary>
        /// Finds the region at the point through RegionHelpers and makes it current. Returns true
        /// only when that region differs from the previous current region.
        /// </summary>
        private static bool MakeSelection(Priteza.Geom2D.Point2D point, List<RegionInView> regions, bool CanSelectBorders)
        {
            Region reg = RegionHelpers.FindRegionAtPoint(point, regions, CanSelectBorders);
            if (reg != null)
            {
                if (reg != RegionCommands.CurrentRegion)
                {
                    RegionCommands.CurrentRegion = reg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs DoCommand directly. CreateDeleteCommand uses this to select a border before
        /// deleting it.
        /// </summary>
        public Command GetSelectCommand()
        {
            return DoCommand();
        }
    }
    #endregion //SelectRegionCommand
}
