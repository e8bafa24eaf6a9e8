/*
 * Elevation-mode mini-map that draws the current room and, in output mode, the current output
 * elevation's projection line. Its tool manager pairs a free tool with a projection-line tool
 * whose snapping uses the current level's contour, supplied by NavigationElevationViewSnapping
 * below. It repaints when the current draft element changes. It refreshes a single object for
 * OutputElevationData and leaves other types to the base rules. The unit scale is recomputed
 * before every back-layer draw.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;

namespace Priteza.MiroTo.NavigationViews
{
    public class ElevationNavigationView : BaseNavigationView
    {
        public ElevationNavigationView() : base()
        {
            FreeTool freeTool  = new FreeTool();
            // The elevation's projection line is edited with the drag tool of the output elevations.
            ApertureCommands.EditProjectionLineTool lineTool = new ApertureCommands.EditProjectionLineTool(null);
            // Snapping runs against the current level's contour; see
            // NavigationElevationViewSnapping.
            lineTool.Snapping = new NavigationElevationViewSnapping(this);

            ToolManager = new DefaultToolManager(this, freeTool, lineTool);
            // Only the room projection-points layer is drawn.
            Graphic2D.ActiveDrawingLayers = new DrawingLayers(new System.Collections.Generic.HashSet<DrawingLayersTypes>() { DrawingLayersTypes.ProjectionPointsRoom });
            Updator.CurDraftElement.Change += ObjectChanged;
        }

        public override Framework.ModuleCommunications.ViewRefreshTypes GetRefreshType(object obj, Framework.ModuleCommunications.ChangeAspect aspect)
        {
            if (obj is OutputElevationData)
                return Framework.ModuleCommunications.ViewRefreshTypes.Object;
            return base.GetRefreshType(obj, aspect);
        }

        public override void SetUnitScale()
        {
            // The view's own unit scale: the one that fits its area in the client rectangle.
            base.SetUnitScale();
        }

        private void ObjectChanged()
        {
            Invalidate();
        }

        protected override void DrawBackLayer()
        {
            // Recomputed on every draw, so the room is drawn at the scale for the current size.
            SetUnitScale();
            base.DrawBackLayer();
            Room room = Get.CurRoom;
            if (room != null)
                Graphic2D.DrawRoom(room);
        }

        protected override void DrawFrontLayer()
        {
            base.DrawFrontLayer();
            // GetMasterView returns null in output mode, so the base draws no master rectangle
            // there and the elevation line is drawn instead.
            if (PritezaView.OutputMode)
            {
                OutputElevationData elevation = DraftElementManager.GetCurrentOutputElevationData();
                if (elevation == null)
                    return;

                System.Drawing.Color boundaryColor = Framework.Skin.ColorSchema.SelectedObjectColor;

                if (elevation.Segments.Count > 0)
                using (System.Drawing.Pen boundaryPen = new System.Drawing.Pen(boundaryColor, 3))
                {
                    // Each segment is drawn solid. From the second segment on, the gap from the
                    // previous segment's end to this one's start is drawn dashed, so three
                    // segments give three solid lines and two dashed connectors.
                    for (int i = 0; i < elevation.Segments.Count; i++)
                    {
                        Graphic2D.DrawLine(boundaryPen, elevation.Segments[i].P1, elevation.Segments[i].P2);
                        if (i > 0)
                        {
                            // The dash style is reset to solid straight away, so the next segment
                            // is drawn solid.
                            boundaryPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            Graphic2D.DrawLine(boundaryPen, elevation.Segments[i - 1].P2, elevation.Segments[i].P1);
                            boundaryPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        }
                    }

                    // Knots mark the first segment's start (flag true) and the last segment's end
                    // (flag false), each with the elevation name and direction.
                    var direction = elevation.GetDirection();
                    ((PritezaGraphic2D)Graphic2D).DrawProjectionLineKnot(boundaryColor, elevation.Segments[0].P1, elevation.Name, true, direction);
                    ((PritezaGraphic2D)Graphic2D).DrawProjectionLineKnot(boundaryColor, elevation.Segments[elevation.Segments.Count - 1].P2, elevation.Name, false, direction);
                }
            }
        }

       /// <summary>
       /// Replaces the base modes rather than adding to them, unlike the aperture and mural views.
       /// </summary>
       public override ViewModes RepresentedViewMode => ViewModes.ElevationMode;
    }

    public class NavigationElevationViewSnapping : PritezaSnapping
    {
        public NavigationElevationViewSnapping(PritezaView view) : base(view)
        {
        }

        /// <summary>
        /// An empty contour is used when there is no current level.
        /// </summary>
        protected override void SetContour()
        {
            SetContour(Framework.Get.CurLevel != null ? Contours.GetLevelContour(Framework.Get.CurLevel) : Contour.Empty);
        }
    }
}
