/*
 * Fits the current aperture to a set of default properties: mounting height, height, distance
 * along the face and, on flat faces, width. DoCommand picks a half and a face, then snapshots the
 * half's current placement on that face. It converts the defaults into aperture values using
 * ComputeOffset's shift between the face and the half's shape, and moves a dependent window sill
 * along. It returns a new ApertureFitCommand2 built from the snapshot, which re-fits the aperture
 * to its former placement.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.Linq;
using Priteza.Framework.Util;
using DralaVan;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class ApertureFitCommand2 : ApertureCommand
    {
        private AbstractTransformable DefaultProperties
        {
            get;
            set;
        }

        public ApertureFitCommand2(string description, AbstractTransformable defaultProperties)
            : base(description)
        {
            DefaultProperties = defaultProperties;
        }

        protected override Command DoCommand()
        {
            HalfAperture fixedHalf = Get.CurHalfAperture;

            ConstructionFace fixedFace = Get.CurrentVisibleFace;

            // With no current half, an aperture on a roof bevel is fitted from its back half
            // against the bevel's bottom face. Otherwise there is nothing to fit and no undo is
            // returned.
            if (fixedHalf == null)
            {
                Aperture aperture = Get.CurAperture;

                RoofBevel roofBevel = aperture.Owner as RoofBevel;

                if (roofBevel != null)
                {
                    fixedFace = roofBevel.BottomFace;

                    fixedHalf = aperture.BackHalf;
                }
            }
            if (fixedHalf == null)
            {
                return null;
            }
            Aperture fixedAperture = fixedHalf.Aperture;

            Construction construction = fixedAperture.Parent as Construction;
            // If the chosen face is not one of the owning construction's faces, the half's own
            // face is used instead; a parent that is not a Construction keeps the chosen face.
            if (construction != null && !construction.Faces.Contains(fixedFace))
            {
                fixedFace = fixedHalf.Face;
            }

            // Taken before any property changes and loaded into a Transformed2DObject, which
            // becomes the defaults of the returned command.
            ApertureOnFace apertureOnFace = ApertureOnFace.CreateApertureOnFace(fixedHalf, fixedFace);

            Transformed2DObject defaultApertureOnFace = new Transformed2DObject(new Area());

            defaultApertureOnFace.Set(apertureOnFace);

            Point2D positionDifferenceOfSurface = ComputeOffset(fixedFace, fixedHalf);

            bool surfaceIsPalne = fixedFace.Surface is PlaneSurface;

            // Only front and back halves are resized and moved; any other half gets just the
            // rendering invalidation and the snapshot command.
            if (fixedHalf.IsFrontHalf || fixedHalf.IsBackHalf)
            {
                // The default Y is measured from the half's shape, so the surface offset is
                // subtracted; for example, Location.Y 1.1 with offset Y 0.1 gives a mounting
                // height of 1.0.
                double topDifference = DefaultProperties.Location.Y - positionDifferenceOfSurface.Y;

                WindowSillMural windowSillMural = null;

                if (Priteza.Framework.Util.ApertureTypeHelper.IsWindow(fixedAperture.Type))
                {
                    windowSillMural = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(fixedAperture);

                    if (windowSillMural != null)
                    {
                        // Shifts the sill by the same change as the aperture's mounting height,
                        // keeping their gap: sill 0.85, old height 0.9 and new height 1.0 give a
                        // sill at 0.95. This has to run before MountingHeight is overwritten.
                        windowSillMural.MountingHeight += topDifference - fixedAperture.MountingHeight;
                    }
                }

                fixedAperture.MountingHeight = topDifference;

                fixedAperture.Height = DefaultProperties.Thickness;

                // Back halves measure from the left using the offset; front halves mirror the
                // distance across the half's face. For example, face length 5.0, width 1.2 and
                // Location.X 0.8 give a distance of 3.0.
                fixedAperture.Distance = fixedHalf.IsBackHalf
                                             ? DefaultProperties.Location.X - positionDifferenceOfSurface.X
                                             : fixedHalf.Face.Length - DefaultProperties.Width - DefaultProperties.Location.X;

                // Width is only taken over on plane surfaces, where ComputeOffset also yields a
                // non-zero offset.
                if (surfaceIsPalne)
                {
                    fixedAperture.Width = DefaultProperties.Width;
                }

                if (windowSillMural != null)
                {
                    windowSillMural.UpdatePosition(fixedAperture);

                    ChangeManager.Invalidate(windowSillMural, ChangeAspect.RoomRendering);
                }
            }
            ChangeManager.Invalidate(fixedAperture, ChangeAspect.RoomRendering);

            return new ApertureFitCommand2(string.Empty, defaultApertureOnFace);
        }

        /// <summary>
        /// Returns the offset between the projected bounds of the first connection surface that
        /// belongs to the half and the half's shape bounds, as min-corner differences. For example,
        /// surface min (0.3, 0.1) and shape min (0.2, 0.0) give (0.1, 0.1). Non-plane faces, and
        /// faces with no such surface, give Point2D.Zero.
        /// </summary>
        public static Point2D ComputeOffset(ConstructionFace fixedFace, HalfAperture fixedHalf)
        {
            if (!(fixedFace.Surface is PlaneSurface))
            {
                return Point2D.Zero;
            }

            foreach (Surface currentFixedFaceSurface in fixedFace.GetAllConnectionSurfaces())
            {
                if (fixedHalf.ContainsSurface(currentFixedFaceSurface))
                {
                    Rectangle2D currentFixedSurfaceBounds = fixedFace.Surface.Project(currentFixedFaceSurface.MainRegion.FullArea, currentFixedFaceSurface, true).GetBounds();

                    Rectangle2D fixedHalfShapeBounds = fixedHalf.Shape.GetBounds();

                    if (fixedHalf.IsFrontHalf)
                    {
                        return new Point2D(
                            currentFixedSurfaceBounds.MinX - fixedHalfShapeBounds.MinX,
                            currentFixedSurfaceBounds.MinY - fixedHalfShapeBounds.MinY);
                    }

                    if (fixedHalf.IsBackHalf)
                    {
                        return new Point2D(
                            currentFixedSurfaceBounds.MinX - fixedHalfShapeBounds.MinX,
                            currentFixedSurfaceBounds.MinY - fixedHalfShapeBounds.MinY);
                    }
                }
            }

            return Point2D.Zero;
        }
    }
}
