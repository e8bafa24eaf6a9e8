/*
 * Builds a free hollow from a set of selected faces and inserts it into the construction under the
 * click, returning an undoable compound command. The faces become shapes merged into one area, and
 * the area's lower-left bounds give the initial distance and mounting height in the visible face's
 * coordinates. These values are then adjusted for the actual owner: lowered by the wall height for
 * roof bevels and dormers, shifted by the target face's centre when its opposite face connects
 * back to the visible construction, or recomputed by projection otherwise. The aperture is created
 * once and kept, and CreateAperture is virtual so subclasses can supply another aperture type.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;


namespace ApertureCommands
{
    public class CreateHollowFromFacesCommand : ApertureCommand
    {
        /// <summary>
        /// Faces that together outline the hollow.
        /// </summary>
        private readonly LightFaceCollection faces;
        private          Aperture            newAperture;
        /// <summary>
        /// Click point in the visible face's coordinates; it is used only to choose the target
        /// face.
        /// </summary>
        protected        Point2D             ClickPoint;
        /// <summary>
        /// Visible face stored on first execution so a repeated run reuses it.
        /// </summary>
        private          ConstructionFace    constructionFace;

        public CreateHollowFromFacesCommand(LightFaceCollection _faces, Point2D _clickPoint) : base(CommandsStrings.CREATE_APERTURE)
        {
            faces = _faces;
            ClickPoint = _clickPoint;
        }

        protected override Command DoCommand()
        {
            ConstructionFace      visibleCFace = constructionFace;
            Aperture              prewAperture;
            UndoCumulativeCommand resCommand;

            if (visibleCFace == null)
            {
                if (CurrentLevel != null && CurrentLevel.CurrentRoom != null)
                {
                    visibleCFace = CurrentLevel.CurrentRoom.CurrentVisibleFace;
                }

                if (visibleCFace == null)
                {
                    return Command.DoNothing;
                }

                constructionFace = visibleCFace;
            }

            IAperturable owner = visibleCFace.Construction as IAperturable;
            if (owner == null)
            {
                return Command.DoNothing;
            }

            // Falls back to the visible face when no other target is found.
            ConstructionFace targetFace = CreateApertureCommand.FindTargetFace(visibleCFace, ClickPoint) ?? visibleCFace;
            owner = targetFace.Construction as IAperturable;
            if (owner == null)
            {
                return Command.DoNothing;
            }

            int oppFaceI = owner.GetOppositeFace(targetFace.Index);
            prewAperture = CurrentLevel.CurrentAperture;

            List<Shape> shapes = FacesHelper.PrepareFacesShapes(faces);
            Area apertureArea = ShapeTools.GetAreaFromFaces(shapes);
            // Offsets are taken from the unnormalized area, before NormalizeShapes runs.
            double mountingHeight = apertureArea.GetBounds().MinY;
            double distance = apertureArea.GetBounds().MinX;

            if (owner is RoofBevel)
            {
                Wall wall = ((WallFace)visibleCFace).Wall;
                mountingHeight -= wall.Height;
            }
            else if (owner is RoofDormer dormer)
            {
                Wall wall = ((WallFace)visibleCFace).Wall;
                mountingHeight -= wall.Height;
                distance -= dormer.DistanceX;
            }
            else if (visibleCFace.Construction != owner)
            {
                ConstructionFace curOppFace = oppFaceI < 0 ? null : owner.AllFaces[oppFaceI];
                bool isConnected = false;

                // Counts as connected when any connection region of the target's opposite face has
                // an opposite whose construction is the visible face's construction.
                if (curOppFace?.Surface.MainRegion.Connections != null && curOppFace.Surface.MainRegion.Connections.Count > 0)
                {
                    foreach (ConnectionRegion connection in curOppFace.Surface.MainRegion.Connections)
                    {
                        if (connection.Opposite != null && connection.Opposite.Surface.Construction == visibleCFace.Surface.Construction)
                        {
                            isConnected = true;
                            break;
                        }
                    }
                }

                if (isConnected)
                {
                    Point2D center = visibleCFace.Surface.Project(targetFace.Surface.CenterPoint);
                    Area targetArea = targetFace.Surface.MainRegion.FullArea;
                    Rectangle2D targetBounds = targetArea == null ? Rectangle2D.Empty : targetArea.GetBounds();
                    // E.g. a projected centre Y of 2.0 on a target 2.4 high lowers the mounting
                    // height by 2.0 - 1.2 = 0.8.
                    mountingHeight -= center.Y - targetBounds.Height / 2;
                    distance -= center.X - targetBounds.Width / 2;
                }
                else
                {
                    // Without a connection, the area is projected from the visible surface onto
                    // the target surface and both offsets are replaced by its bounds.
                    Area projectedArea = targetFace.Surface.Project(apertureArea, visibleCFace.Surface, true);
                    mountingHeight = projectedArea.GetBounds().MinY;
                    distance = projectedArea.GetBounds().MinX;
                }
            }

            FacesHelper.NormalizeShapes(shapes);

            // Created only once, so re-execution reinserts the same aperture object.
            if (newAperture == null)
            {
                newAperture = CreateAperture(shapes);
            }

            Aperture hollow = newAperture;
            hollow.SetOwner(owner, oppFaceI, targetFace.Index);
            hollow.MountingHeight = mountingHeight;
            hollow.Distance = distance;

            RegisterAperture(hollow);
            MaterialsHelper.SetDefaultApertureHalfSurfaceMaterial(hollow);

            CurrentLevel.CurrentAperture = hollow;
            ChangeManager.Invalidate(hollow, ChangeAspect.Geometry);

            resCommand = new UndoCumulativeCommand(this);

            resCommand.Insert(new DetachApertureCommand(this, CurrentLevel, hollow, prewAperture, false));

            resCommand.Insert(new CreatePortalLightCommand(hollow).Perform());

            return resCommand;
        }

        /// <summary>
        /// Returns a vertical free hollow with the user's default hollow depth.
        /// </summary>
        protected virtual Aperture CreateAperture(List<Shape> shapes)
        {
            return new FreeHollow(shapes, Get.PritezaSettings.CurrentUserSettings.HollowDepth, SurfaceOrientationType.Vertical);
        }
    }
}
