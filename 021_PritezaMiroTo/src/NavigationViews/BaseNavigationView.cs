/*
 * Mini-map shown beside the main architect view: it draws the current level scaled to fit and
 * overlays the area the master view currently shows. GetMasterView finds that master through the
 * main form and subscribes to its scale, mouse-up and scroll events, so the overlay follows it. It
 * is called lazily from the drawing and mouse handlers. Dragging inside the overlay, or pressing
 * arrow or WASD keys, scrolls the master, with movement converted between the two views' units. A
 * change of the current face, room, wall, mural, aperture or dormer only triggers a redraw.
 */
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;

using Point = System.Drawing.Point;
using Priteza.Framework.Skin;
using System.Windows.Forms;
using System;
using Priteza.Datamodel.Architect.RoofDormers;

namespace Priteza.MiroTo.NavigationViews
{
    public class BaseNavigationView : PritezaView
    {
        /// <summary>
        /// Skin cursors: the first shows while hovering over the overlay, the second once a drag
        /// has started inside it.
        /// </summary>
        private Cursor mHandCursor;
        private Cursor mHandClickedCursor;

        public BaseNavigationView()
        {
            // The Graphic2D property below casts to LevelGraphic2D, so this must be assigned
            // before anything draws.
            Graphic2D = new LevelGraphic2D();

            // Navigation drawing without highlight; auto-scale with centering and no grid, so the
            // whole level fits the control.
            Graphic2D.NavigationMode = true;
            Graphic2D.HighlightMode = false;

            AutoScale = true;
            CenteringView = true;
            EnableDrawGrid = false;

            Updator.CurFace.Change += PritezaView_CurFace_Change;
            Updator.CurRoom.Change += PritezaView_CurFace_Change;
            Updator.CurWall.Change += PritezaView_CurFace_Change;
            Updator.CurMural.Change += PritezaView_CurFace_Change;
            Updator.CurAperture.Change += PritezaView_CurFace_Change;
            Updator.CurRoofDormer.Change += PritezaView_CurFace_Change;

            this.KeyDown += BaseNavigationView_KeyDown;
            this.MouseDown += BaseNavigationView_MouseDown;
            this.MouseUp += BaseNavigationView_MouseUp;
            this.MouseMove += BaseNavigationView_MouseMove;

            mHandCursor = Get.SkinManager.GetCursorById("Hand_Translate.cur");
            mHandClickedCursor = Get.SkinManager.GetCursorById("Hand_Translate_.cur");
        }

        #region Hand Panning

        /// <summary>
        /// Set by a mouse-down inside the overlay and cleared on the next mouse-up; only while it
        /// is set do left-button moves scroll the master.
        /// </summary>
        private bool mHandPanning;

        /// <summary>
        /// Scroll amount carried between moves, in master-view pixels, so slow drags are not lost
        /// to integer truncation.
        /// </summary>
        private double mhandPanningStoredX = 0;
        private double mhandPanningStoredY = 0;

        /// <summary>
        /// Last mouse position, updated on every move; each move's pixel delta is measured from it.
        /// </summary>
        private Point mOldLocation;

        private void BaseNavigationView_MouseMove(object sender, MouseEventArgs e)
        {
            // Without the left button only the cursor changes, to show whether a press would start
            // a drag.
            if (e.Button != MouseButtons.Left)
            {
                if (IsInPanRectangle(e.Location))
                    Cursor = mHandCursor;
                else
                    Cursor = Cursors.Default;
            }

            if ((e.Button == MouseButtons.Left) && (mHandPanning))
            {
                PritezaView targetView = GetMasterView();
                if (targetView != null)
                {
                    // Mini-map pixels divided by UnitScale give model units, and multiplied by the
                    // master scale they give master pixels. Example: UnitScale 0.5 and master
                    // scale 2 give unitScale 0.25, so a 5-pixel drag becomes 20 master pixels,
                    // negative when dragging right.
                    double unitScale = UnitScale / targetView.GetScale();
                    double deltaX = (mOldLocation.X - e.X) / unitScale;
                    deltaX += mhandPanningStoredX;
                    // Keeps the part lost by the int cast, which truncates toward zero: 31.4
                    // stores 0.4 and -31.4 stores -0.4.
                    mhandPanningStoredX = deltaX - (int)deltaX;

                    double deltaY = (mOldLocation.Y - e.Y) / unitScale;
                    deltaY += mhandPanningStoredY;
                    mhandPanningStoredY = deltaY - (int)deltaY;

                    // Below the 30-pixel step on both axes nothing scrolls and the whole delta is
                    // stored, so small moves add up: three moves of 12 accumulate 12, then 24,
                    // then 36, which scrolls 36.
                    if ((Math.Abs(deltaX) < mScrollStep) && (Math.Abs(deltaY) < mScrollStep))
                    {
                        mhandPanningStoredX = deltaX;
                        mhandPanningStoredY = deltaY;
                    }
                    else
                    {
                        targetView.ScrollView((int)deltaX, (int)deltaY);
                        // Repaints the view that owns the tool manager, so the overlay follows the
                        // new scroll position.
                        ToolManager.View.Invalidate();
                    }
                }
            }
            mOldLocation = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Tests whether a point in this control's pixels lies inside the master's visible area,
        /// using the same rectangle that DrawFrontLayer draws.
        /// </summary>
        private bool IsInPanRectangle(Point location)
        {
            PritezaView targetView = GetMasterView();
            if (targetView != null)
            {
                double targetUnitScale = targetView.GetScale();
                Rectangle2D targetArea = targetView.GetArea();
                // A scrolled master has a negative DisplayRectangle.Left. Negating it and dividing
                // by the scale gives the scrolled distance in model units, which is then added to
                // the area origin.
                double x = -targetView.DisplayRectangle.Left / targetUnitScale + targetArea.X;
                double y = -targetView.DisplayRectangle.Top / targetUnitScale + targetArea.Y;
                double width = targetView.ClientSize.Width / targetUnitScale;
                double height = targetView.ClientSize.Height / targetUnitScale;
                Rectangle2D targetRect = new Rectangle2D(x, y, width, height);
                // Maps control pixels linearly onto Graphic2D.Area. For example, an area 2000
                // units wide in a 200-pixel control puts x=50 at 500 units past Area.X.
                double localX = Graphic2D.Area.Width / Width * location.X;
                double localY = Graphic2D.Area.Height / Height * location.Y;
                return targetRect.Contains(Graphic2D.Area.X + localX, Graphic2D.Area.Y + localY);
            }
            // With no master, in output mode or under a non-architect view, there is no overlay to
            // grab.
            return false;
        }

        private void BaseNavigationView_MouseUp(object sender, MouseEventArgs e)
        {
            if (IsInPanRectangle(e.Location))
                Cursor = mHandCursor;
            else
                Cursor = Cursors.Default;

            // When a drag ends, the master gets one final repaint.
            if (mHandPanning)
            {
                PritezaView targetView = GetMasterView();
                if (targetView != null)
                {
                    targetView.Invalidate();
                }
            }

            mHandPanning = false;
        }

        private void BaseNavigationView_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag starts only inside the overlay; a press elsewhere leaves panning off.
            if (IsInPanRectangle(e.Location))
            {
                Cursor = mHandClickedCursor;
                mHandPanning = true;
            }
        }

        /// <summary>
        /// Step in pixels used for key scrolling, as the minimum drag scroll, and as the
        /// master-scroll redraw threshold.
        /// </summary>
        private const int mScrollStep = 30;

        /// <summary>
        /// A new current floor, room, wall, mural, aperture or dormer is drawn highlighted, so the
        /// mini-map is redrawn.
        /// </summary>
        private void PritezaView_CurFace_Change()
        {
            Invalidate();
        }

        private void BaseNavigationView_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            int x = 0, y = 0;

            // Arrow keys and WASD each give one fixed step on one axis. Left/A and Up/W pass
            // positive values to ScrollView; Right/D and Down/S pass negative ones.
            if ((key == Keys.Left) || (key == Keys.A))
                x = mScrollStep;
            else if ((key == Keys.Right) || (key == Keys.D))
                x = -mScrollStep;
            else if ((key == Keys.Up) || (key == Keys.W))
                y = mScrollStep;
            else if ((key == Keys.Down) || (key == Keys.S))
                y = -mScrollStep;

            // Any other key leaves both values at zero and is ignored.
            if ((x != 0) || (y != 0))
            {
                PritezaView targetView = GetMasterView();
                if (targetView != null)
                {
                    targetView.ScrollView(x, y);
                    ToolManager.View.Invalidate();
                }
            }
        }
        #endregion

        /// <summary>
        /// Hides the base property to expose LevelGraphic2D; because the getter casts, m_graphic2D
        /// must hold a LevelGraphic2D.
        /// </summary>
        public new LevelGraphic2D Graphic2D
        {
            get => (LevelGraphic2D)m_graphic2D;
            set => m_graphic2D = value;
        }

        protected override void DrawSelection()
        {
            Graphic2D.DrawSelection();
        }

        /// <summary>
        /// The current level's bounding rectangle with padding, or null when there is no level or
        /// no bounds.
        /// </summary>
        public override Rectangle2D MercenaryArea
        {
            get
            {
                Level level = Get.CurLevel;
                if (level == null)
                    return null;
                Rectangle2D area = level.BoundingRectangle;
                if (area == null)
                    return null;

                // The scroll bars receive a copy of the rectangle before the padding is applied.
                UpdateMercenaryAreaOfScrollBars(area.Clone() as Rectangle2D);
                // Adds 200 units on every side: 0,0,1000,500 becomes -200,-200,1400,900.
                double offset = 200;
                area.X -= offset;
                area.Y -= offset;
                area.Width += offset * 2;
                area.Height += offset * 2;
                return area;
            }
        }

        public override ViewModes RepresentedViewMode => ViewModes.ObjectMode | ViewModes.LevelMode;

        public override double MaxViewSize => 1000000;
        protected override bool UseGlobalTools => false;

        /// <summary>
        /// Walls only need a repaint. Apertures, murals, room objects, construction faces, roof
        /// bevels and dormers need the view recreated. Anything else causes no refresh.
        /// </summary>
        public override ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            if (obj is Wall)
                return ViewRefreshTypes.Repaint;
            if (obj is Aperture)
                return ViewRefreshTypes.Recreate;
            if (obj is Mural)
                return ViewRefreshTypes.Recreate;
            if (obj is RoomObject)
                return ViewRefreshTypes.Recreate;
            if (obj is ConstructionFace)
                return ViewRefreshTypes.Recreate;
            if (obj is RoofBevel)
                return ViewRefreshTypes.Recreate;
            if (obj is RoofDormer)
                return ViewRefreshTypes.Recreate;

            return ViewRefreshTypes.none;
        }

        public override bool EnableDraftElementTools => false;

        private PritezaView mMasterView;
        private Point mSaveAutoScrollPosition;

        /// <summary>
        /// Returns the main form's current view only when its mode equals ArchitectMode exactly,
        /// and null otherwise; in output mode it always returns null.
        /// </summary>
        public new PritezaView GetMasterView()
        {
            if (PritezaView.OutputMode)
                return null;

            MainPritezaForm mainForm = TopLevelControl as MainPritezaForm;

            // When the view is hosted in a separate NavigationPanelForm, the main form is taken
            // from the current edition instead.
            if (mainForm == null && TopLevelControl is NavigationPanelForm)
                mainForm = Get.EditionManager.CurrentEdtion.MainForm as MainPritezaForm;

            if (mainForm == null)
                return null;

            PritezaView masterView = mainForm.GetCurrentView() as PritezaView;
            if ((masterView == null) || (masterView.RepresentedViewMode != ViewModes.ArchitectMode))
                return null;

            // Switching masters moves the subscriptions: the old master stops, and the new one
            // starts, invalidating this view on scale change, mouse-up and scroll.
            if (masterView != mMasterView)
            {
                if (mMasterView != null)
                {
                    mMasterView.ScaleChanged -= Invalidate;
                    mMasterView.MouseUp -= MasterView_MouseUp;
                    mMasterView.Scroll -= MasterView_Scroll;
                }
                mMasterView = masterView;
                mMasterView.ScaleChanged += Invalidate;
                mMasterView.MouseUp += MasterView_MouseUp;
                mMasterView.Scroll += MasterView_Scroll;
            }

            return masterView;
        }

        protected override void DrawFrontLayer()
        {
            Level lvl = Get.CurLevel;
            // Without walls on the current level, this layer draws nothing, not even the base
            // front layer.
            if (lvl == null || lvl.Walls == null || lvl.Walls.Count == 0)
                return;
   
            base.DrawFrontLayer();
            PritezaView targetView = GetMasterView();
            if (targetView != null)
            {
                // This is the same visible-area rectangle that IsInPanRectangle computes, drawn
                // dashed over an almost transparent fill.
                double targetUnitScale = targetView.GetScale();
                Rectangle2D targetArea = targetView.GetArea();
                double x = -targetView.DisplayRectangle.Left / targetUnitScale + targetArea.X;
                double y = -targetView.DisplayRectangle.Top / targetUnitScale + targetArea.Y;
                double width = targetView.ClientSize.Width / targetUnitScale;
                double height = targetView.ClientSize.Height / targetUnitScale;
                
                System.Drawing.Pen height_pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(255, ColorSchema.SelectedObjectColor));
                height_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                height_pen.Width = 2;

                System.Drawing.SolidBrush height_brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(10, ColorSchema.SelectedObjectColor));
                Rectangle2D targetRect = new Rectangle2D(x, y, width, height);
                Graphic2D.DrawShape(targetRect, height_pen, height_brush);

                height_pen.Color = System.Drawing.Color.FromArgb(255, ColorSchema.SelectedObjectColor);
                height_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                height_pen.Width = 1;
                // The centre marker is 12 pixels across, because lengths divided by UnitScale stay
                // the same size on screen at any mini-map zoom. The centre is truncated to whole
                // units before the 6-pixel offset.
                Ellipse2D center = new Ellipse2D((int)(x + width / 2) - 6 / UnitScale, (int)(y + height / 2) - 6 / UnitScale, 12 / UnitScale, 12 / UnitScale);

                height_brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, ColorSchema.SelectedObjectColor));
                height_pen.Color = System.Drawing.Color.FromArgb(200, ColorSchema.SelectedObjectColor);

                Graphic2D.DrawShape(center, height_pen, height_brush);
                height_brush.Dispose();
                height_pen.Dispose();
            }
        }

        /// <summary>
        /// Redraws only after the master's scroll position has moved more than 30 pixels on an axis
        /// since the last redraw. The stored position updates only at that point, so a slow scroll
        /// still adds up to a redraw.
        /// </summary>
        private void MasterView_Scroll(object sender, ScrollEventArgs e)
        {
            if (!(sender is ViewEx scrollView))
                return;
            System.Drawing.Point autoScrollPosition = scrollView.AutoScrollPosition;
            if (Math.Abs(mSaveAutoScrollPosition.X - autoScrollPosition.X) > mScrollStep
                || Math.Abs(mSaveAutoScrollPosition.Y - autoScrollPosition.Y) > mScrollStep)
            {
                mSaveAutoScrollPosition = autoScrollPosition;
                Invalidate();
            } 
        }

        private void MasterView_MouseUp(object sender, MouseEventArgs e)
        {
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Refits the whole level to the new client size after each resize.
            FitToAll();
        }
    }
}
