/*
 * Clears a wall face through an undoable command. The face is the one picked by the last
 * mouse-down in the view or, failing that, the current visible face. It is offered when the face
 * belongs to a Wall and has cosmetic regions or any tiled region in its hierarchy, and enabled
 * only in the wall view mode.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public partial class WallFaceCommand : RegionCommandBase2
    {
        /// <summary>
        /// Set by the constructor or by a mouse-down that hits a region; when null, the current
        /// visible face is used.
        /// </summary>
        private ConstructionFace selectedFace;

        public WallFaceCommand()
        {
            Title = DralaVan.CommandsStrings.DELETE_ALL_SURFACE_REGIONS;
        }

        public WallFaceCommand(ConstructionFace face) : this()
        {
            selectedFace = face;
        }

        public override void OnMouseDown(PritezaView view, Point2D point, object args)
        {
            base.OnMouseDown(view, point, args);

            // A click with no view or a NaN point leaves the previous face unchanged, and so does
            // a click that hits no region.
            if (view != null && !point.IsNaN())
            {
                SelectFaceAt(view, point);
            }
        }

        private void SelectFaceAt(PritezaView view, Point2D point)
        {
            RegionInView currentRiv;
            Region currentRegion = RegionHelpers.FindRegionAtPointWithView(point, view.RegionsInView, false, out currentRiv);
            if (currentRegion != null)
            {
                selectedFace = currentRegion.Surface.Face;
            }
        }

        /// <summary>
        /// Clears the wall face: its regions and borders go and its tiling gives way to the plain
        /// default surface, with undo.
        /// </summary>
        protected override void OnInitialize()
        {
            ConstructionFace face = selectedFace ?? CurrentVisibleFace;
            if (face?.Surface != null)
            {
                new ClearFaceCommand(face.Surface).Invoke(true);
            }
        }

        private sealed class ClearFaceCommand : Priteza.Framework.Command.Command
        {
            private readonly Surface surface;

            public ClearFaceCommand(Surface surface)
                : base(DralaVan.CommandsStrings.DELETE_ALL_SURFACE_REGIONS)
            {
                this.surface = surface;
            }

            protected override Priteza.Framework.Command.Command DoCommand()
            {
                // The command returned by BuildSurfaceCommand is handed back as the undo step, and
                // the regions are invalidated only after it has run.
                Priteza.Framework.Command.Command undo = RoomSurfaceCommand.BuildSurfaceCommand(surface, true);
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(surface, Priteza.Framework.ModuleCommunications.ChangeAspect.Regions);
                return undo;
            }
        }

        /// <summary>
        /// Short-circuiting means the view mode is read only after View is known to be non-null.
        /// </summary>
        public override bool IsEnabled => IsAvailable && View != null &&
                                    View.RepresentedViewMode == Priteza.Framework.UI.ViewModes.ViewModeWall;

        public override bool IsAvailable
        {
            get
            {
                ConstructionFace face = selectedFace ?? Priteza.Framework.Get.CurrentVisibleFace;

                if (face == null || face.Surface == null)
                {
                    return false;
                }

                if (!(face.Surface.Construction is Wall))
                {
                    return false;
                }

                // With no cosmetic regions, the face still qualifies if any region in its
                // hierarchy is a TiledRegion.
                if (!face.Surface.MainRegion.CosmeticRegions.Any())
                {
                    return face.Surface.MainRegion.RegionsInHiererhy.Any(r => r is TiledRegion);
                }

                return true;
            }
        }
    }
}
