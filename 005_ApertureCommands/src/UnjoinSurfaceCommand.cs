/*
 * Unjoins a surface by invoking SetSurfaceJoinCommand with false for the surface found under the
 * cursor, falling back to the surface of the current visible face. It is always available, but
 * enabled only in a non-3D view with a valid cursor. That surface's main region must also be
 * non-master, or a master that has slaves.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public class UnjoinSurfaceCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                if (View == null)
                {
                    return false;
                }

                if (View.RepresentedViewMode == Priteza.Framework.UI.ViewModes.ViewMode3D)
                {
                    return false;
                }

                if (View.RepresentedViewMode == Priteza.Framework.UI.ViewModes.ViewModePerspective3D)
                {
                    return false;
                }

                if (CursorPosition.IsNaN())
                {
                    return false;
                }

                ConstructionFace myFace = Priteza.Framework.Get.CurrentVisibleFace;
                if (myFace == null || myFace.Surface == null)
                {
                    return false;
                }

                Surface targeSurface = FindSurfaceUnderCursor();
                if (targeSurface == null)
                {
                    return false;
                }

                // A non-master main region enables the command at once; a master with zero slaves
                // disables it.
                if (!targeSurface.MainRegion.IsMaster)
                {
                    return true;
                }

                if (targeSurface.MainRegion.Slaves.Count == 0)
                {
                    return false;
                }
                
                return true;
            }
        }

        public override bool IsAvailable => true;

        protected override void OnInitialize()
        {
            new SetSurfaceJoinCommand(CommandsStrings.UNJOIN_SURFACE, GetTargetSurface(), false).Invoke(true);
        }

        private Surface GetTargetSurface()
        {
            Surface result = Priteza.Framework.Get.CurrentVisibleFace.Surface;

            if (CursorPosition.IsNaN())
            {
                return result;
            }

            // A master without slaves is returned as is, with no search under the cursor.
            if (result.MainRegion.IsMaster && result.MainRegion.Slaves.Count == 0)
            {
                return result;
            }

            // If the cursor search finds nothing, the current face's surface is used.
            return FindSurfaceUnderCursor() ?? result;
        }

        private  Surface FindSurfaceUnderCursor()
        {
            Surface myCurrentSurface = Priteza.Framework.Get.CurrentVisibleFace.Surface;

            foreach (RegionInView regionInView in View.RegionsInView)
            {
                // The cursor is mapped into the region's own coordinates by the inverse of its
                // view matrix before any containment test.
                Priteza.Geom2D.Point2D newPoint = regionInView.Matrix.CreateInverse().Transform(CursorPosition);

                // The first region in view whose area holds the point decides the result. Its own
                // surface wins if the main region's full area holds the point. Otherwise the
                // result is the first slave whose full area, projected onto the current surface,
                // holds it.
                if (regionInView.Region.Area.Contains(newPoint))
                {
                    if (regionInView.Region.Surface.MainRegion.FullArea.Contains(newPoint))
                    {
                        return regionInView.Region.Surface;
                    }

                    foreach (MainRegion sr in regionInView.Region.Surface.MainRegion.Slaves)
                    {
                        if (myCurrentSurface.Project(sr.Surface.MainRegion.FullArea, sr.Surface, true).Contains(newPoint))
                        {
                            return sr.Surface;
                        }
                    }
                }
            }

            return null;
        }
    }
}
