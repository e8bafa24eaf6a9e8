/*
 * Navigation view for wall editing. It shows a 2D plan of the current level, with pan/zoom/rotate
 * as the default tool and a tool for editing wall projection lines. While PanZoomRotateTool
 * reports Control down, the front layer draws the current wall face's projection line.
 * GetWallLevationSegement computes that line by shifting the face parallel to itself by its
 * projection distance.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace Priteza.MiroTo.NavigationViews
{
    public class WallNavigationView : BaseNavigationView
    {
        public WallNavigationView()
        {
            Tool defaultTool = new PanZoomRotateTool();
            ToolManager = new DefaultToolManager(this, defaultTool, new ApertureCommands.EditWallProjectionLineTool(null));
        }

        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();
            Level level = Get.CurLevel;
            if (level != null)
                Graphic2D.DrawLevel(level);
        }

        protected override void DrawFrontLayer()
        {
            base.DrawFrontLayer();
            // The line is drawn only while Control is down, and only when a document and a current
            // wall face exist.
            if (!PanZoomRotateTool.IsControlDown) return;
            Segment2D wallLevation = GetWallLevationSegement();
            if (wallLevation == null) return;
            Color color = ColorSchema.SelectedObjectColor;
            using (Pen objectPen = new Pen(color, 3))
            {
                Graphic2D.DrawLine(objectPen, wallLevation.P1, wallLevation.P2);

                // Both knots share one direction, the reverse of the segment's vector normalized
                // to unit length; the boolean argument differs between the two ends.
                Vector2D normVector = -wallLevation.Vector;
                normVector.Normalize();
                Graphic2D.DrawProjectionLineKnot(color, wallLevation.P2, string.Empty, true, normVector);
                Graphic2D.DrawProjectionLineKnot(color, wallLevation.P1, string.Empty, false, normVector);
            }


            // The label shows the distance from the projection line to the face's start point.
            Graphic2D.DrawWallProjectionLineText(color, wallLevation, wallLevation.Distance(Get.CurWallFace.GlobalStartPoint));
        }

        /// <summary>
        /// Cached segment reused across calls: its endpoints are overwritten rather than a new
        /// segment allocated, so a held reference follows later updates.
        /// </summary>
        Segment2D m_wallLevationSegment = null;

        private Segment2D GetWallLevationSegement()
        {
            if (Get.Document == null)
            {
                return null;
            }

            WallFace face = Get.CurWallFace;
            if (face == null)
            {
                return null;
            }                

            Segment2D wall = new Segment2D(face.GlobalEndPoint, face.GlobalStartPoint);
            Vector2D wallNormVector = wall.Vector.Normal();
            wallNormVector.Normalize();

            double projectionDistance = Get.CurWallFace == null || Get.CurWallFace.ProjectionDistance < 0 ? Get.PritezaSettings.CurrentUserSettings.RoomObjectsWallProjectionDistance : Get.CurWallFace.ProjectionDistance;
            // Both ends move along the unit normal by the projection distance. A stored distance
            // of 1500 shifts the face 1500 units sideways, while a negative one falls back to the
            // user default.
            wall = new Segment2D(wall.P1 + projectionDistance * wallNormVector, wall.P2 + projectionDistance * wallNormVector);
            
            if (m_wallLevationSegment == null)
            {
                m_wallLevationSegment = wall;
            }
            else
            {
                m_wallLevationSegment.P1 = wall.P1;
                m_wallLevationSegment.P2 = wall.P2;
            }
            return m_wallLevationSegment;
        }


        /// <summary>
        /// Adds the WallEditor flag to whatever modes the base view reports.
        /// </summary>
        public override ViewModes RepresentedViewMode => (base.RepresentedViewMode | ViewModes.WallEditor);
    }
}
