/*
 * Navigation panel that draws the current level and, on top of it, the global camera, using
 * Navigation3DGraphic2D and Navigation3DTool. It listens to document Updator events: visibility
 * changes cause a hard redraw, and updates that include a Camera set a pending-refresh flag. The
 * pending refresh is done with Resize when Refresh or UpdateAll runs, or on application idle while
 * the view is current. Mouse down and up also start and stop a fast 3D render mode when the 3D
 * scene is shown and the user setting allows it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Priteza.MiroTo.NavigationViews
{
	using System.Runtime.Remoting.Metadata.W3cXsd2001;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Document;
	using Priteza.Framework;
	using Priteza.Framework.ModuleCommunications;
	using Priteza.Framework.UI;
	using Priteza.Framework.UI.Graphics;
	using Priteza.Framework.UI.Tools;
	using Priteza.Framework.Util;
	using Priteza.Geom2D;
	using Priteza.Geom2D.Shapes;
	using Priteza.Geom3D;
	using Priteza.DralaVan;

    /// <summary>
    /// The navigation view shows the current level together with the 3D camera and lets the user move and rotate the camera.
    /// </summary>
    [XmlSerializeType("Navigation3DView", SerializeApp.SynoTo)]
    public class Navigation3DView : BaseNavigationView
    {
        /// <summary>
        /// Pending-refresh flag. It starts true, so the first Refresh, UpdateAll or idle tick while
        /// current performs one Resize.
        /// </summary>
        bool _refresh = true;

        public Navigation3DView()
        {
            // The tool is built without a tool manager and handed to the DefaultToolManager
            // created here.
            ToolManager = new DefaultToolManager(this, new Navigation3DTool(null), null);
            Graphic2D = new Navigation3DGraphic2D();
            EnableDrawGrid = true;
            GridDensity = 1000;
            EnableDrawGrid = false;
            AutoScale = true;
            Updator.VisibilityUpdate += new UpdatorHandler(OnVisibilityUpdate);
            Priteza.Datamodel.Document.Updator.Update += Updator_AfterUpdate;

            //by design cursor rendering is time costly activity which can cause performance drop in some cases.
            //because of that we use application idle for rendering purposes. In most cases application 
            //will be iddle. The downside is that when user performs operation cursor will feel lag.
            //this is more acceptable behaviour than to have performance drop.
            Application.Idle += new EventHandler(Application_Idle);
        }

        /// <summary>
        /// Gets or sets the 2D graphic engine.
        /// </summary>
        public Navigation3DGraphic2D Graphic2D
        {
            get { return (Navigation3DGraphic2D)base.Graphic2D; }
            set { base.Graphic2D = value; }
        }

        /// <summary>
        /// Returns the pie of proyection of camera.
        /// </summary>
        public Priteza.Geom2D.Shapes.Polygon CameraProjection
        {
            // Null until DrawCamera has run at least once.
            get { return Graphic2D.CameraProjection; }
        }

        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();
            Level level = Get.CurLevel;
            if (level != null)
            {
                Graphic2D.DrawLevel(level);
            }
        }

        protected override void DrawFrontLayer()
        {
            Camera camera = Get.Camera;
            // The camera is drawn over the level and before the base front layer.
            if (camera != null)
                Graphic2D.DrawCamera(camera, this.ClientSize);
            base.DrawFrontLayer();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // fast rendering
            if (Get.UIManager.ViewMode == ViewModes.Scene3d && Get.PritezaSettings.CurrentUserSettings.Is3DCameraNavigationFastRenderingModeEnabled)
                Get.OperationManager.Execute("View3D::void StartFastMode()");
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // fast rendering
            if (Get.UIManager.ViewMode == ViewModes.Scene3d && Get.PritezaSettings.CurrentUserSettings.Is3DCameraNavigationFastRenderingModeEnabled)
                Get.OperationManager.Execute("View3D::void StopFastMode()");
            base.OnMouseUp(e);
        }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                // Level bounds widened to include the camera XY, then enlarged by 1000. Null when
                // there is no level or it has no bounds.
                Level level = Get.CurLevel;
                if (level != null)
                {
                    Rectangle2D r = level.BoundingRectangle;
                    if (r == null)
                        return null;
                    Camera c = Get.Camera;
                    if (c != null)
                    {
                        Priteza.Geom3D.Point3D cr = c.Location;
                        r.Add(new Priteza.Geom2D.Point2D(cr.X, cr.Y));
                    }
                    r.Enlarge(1000);
                    return r;
                }

                return null;
            }
        }

        public override ViewModes RepresentedViewMode
        {
            get
            {
                // A flag combination, so the view counts for both the horizontal plan and the 3D
                // scene modes.
                return ViewModes.HorizontalView | ViewModes.Scene3d;
            }
        }

        protected override bool ShowWaitCursorOnUpdate
        {
            get { return false; }
        }


        private void OnVisibilityUpdate(ArrayList ams)
        {
            // Hidden views and offscreen drawing passes are skipped.
            if (!Visible || Priteza.Datamodel.Document.Updator.IsOffscreenDrawing)
                return;
            HardInvalidate();
        }

        private bool Refresh3d
        {
            get { return _refresh; }
            // Assigning the current value does nothing. Setting true refreshes at once only when
            // the parent panel is current; otherwise it stays pending. Setting false simply clears
            // the flag.
            set
            {
                if (_refresh != value)
                {
                    if (value)
                    {
                        if (ParentViewPanel != null && ParentViewPanel.IsCurrent)
                            Refresh3dTrue();
                        else
                            _refresh = true;
                    }
                    else
                        _refresh = false;
                }
            }
        }

        private void Refresh3dTrue()
        {
            // Clears the flag before Resize, so a pending refresh is used up once.
            Refresh3d = false;
            Resize();
        }

        // --------- Updator event ---------

        void Updator_AfterUpdate(ArrayList objectsToUpdate)
        {
            if (!Visible || Priteza.Datamodel.Document.Updator.IsOffscreenDrawing)
                return;

            if (objectsToUpdate == null)
                return;
            // The first Camera in the batch is enough to mark a refresh; other objects are
            // ignored.
            foreach (object obj in objectsToUpdate)
            {
                if (obj is Camera)
                {
                    Refresh3d = true;
                    return;
                }
            }
        }

        public override void Refresh(ViewRefreshTypes refreshType)
        {
            base.Refresh(refreshType);
            // Runs a pending camera refresh after the base refresh.
            if (Refresh3d)
                Refresh3dTrue();
        }

        public override void UpdateAll()
        {
            base.UpdateAll();
            if (Refresh3d)
                Refresh3dTrue();
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Only the current view runs pending refreshes on idle.
            if (IsCurrent && Refresh3d)
                Refresh3dTrue();
        }

    }
}
