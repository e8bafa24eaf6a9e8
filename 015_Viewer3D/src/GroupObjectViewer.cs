/*
 * Shows a GroupObject in a WinForms control. The group is given to a LevelWrapper, which sends its
 * geometry to a GroupObjectViewAdapter, and camera changes also pass through the wrapper's
 * SetCamera. The adapter's device is created once the window handle exists. SetGroupObject
 * replaces the content and records the group's box but does not move the camera; SetView uses that
 * box to place the camera at a distance that frames the whole group. In interactive mode, a
 * left-button drag changes tilt and pan through SetView.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using VeltaZa.Exporter;

namespace Viewer3D
{
    public partial class GroupObjectViewer : UserControl
    {
        private IContainer components;
        private readonly GroupObjectViewAdapter viewControl;
        private readonly LevelWrapper m_LevelWrapper;
        private GroupObject m_GroupObject;
        private int lastX;
        private int lastY;
        /// <summary>
        /// Backs TileGenerationEnabled. The value is kept even when no level wrapper exists.
        /// </summary>
        private bool m_EnableObstructingObjectShadow;

        public GroupObjectViewAdapter ViewAdapter => this.viewControl;

        public LevelWrapper Level => this.m_LevelWrapper;

        public GroupObject Group => this.m_GroupObject;

        public bool IsInteractive
        {
            get => this.m_IsInteractive;
            set => this.m_IsInteractive = value;
        }

        public Camera Camera { get; private set; }

        public BoundingBox Bounds => this.m_BoundingBox;

        public TileDisplayMode TileMode
        {
            get => this.m_TileMode;
            set => this.m_TileMode = value;
        }

        public float Scale
        {
            get => this.m_Scale;
            set => this.m_Scale = value;
        }

        /// <summary>
        /// Only two flags change. Enabling clears TilesGenerationDisabled and sets
        /// UseTilesGenerationAlgorightm2; disabling does the reverse. All other TileGenerationMode
        /// bits are kept.
        /// </summary>
        public bool TileGenerationEnabled
        {
            get
            {
                return this.m_EnableObstructingObjectShadow;
            }
            set
            {
                this.m_EnableObstructingObjectShadow = value;
                if (this.m_LevelWrapper == null)
                    return;
                if (this.m_EnableObstructingObjectShadow)
                {
                    this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode = this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode & ~TileGenerationMode.TilesGenerationDisabled;
                    this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode = this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode | TileGenerationMode.UseTilesGenerationAlgorightm2;
                }
                else
                {
                    this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode = this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode & ~TileGenerationMode.UseTilesGenerationAlgorightm2;
                    this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode = this.m_LevelWrapper.SurfaceProcessor.TileGenerationMode | TileGenerationMode.TilesGenerationDisabled;
                }
            }
        }

        private bool m_IsInteractive;
        private BoundingBox m_BoundingBox;
        private TileDisplayMode m_TileMode;
        private float m_Scale;
        /// <summary>
        /// The last distance factor given to SetView, which mouse drags reuse. The default of 1.2
        /// matches SetDefaultView.
        /// </summary>
        private double m_DistanceFactor = 1.2;

        /// <summary>
        /// The adapter shows the level wrapper's geometry of the group; the camera has a 15 degree
        /// angle of view, as the adapter's own.
        /// </summary>
        public GroupObjectViewer(bool advancedGraphics = false)
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.viewControl = new GroupObjectViewAdapter(advancedGraphics);
            // The level wrapper's output goes straight to the adapter.
            this.m_LevelWrapper = new LevelWrapper() { Acceptor = this.viewControl };
            this.Camera = new Camera() { AngleOfView = Math.PI / 12 };
            this.Camera.CameraViewChanged += new EventHandler(this.CameraView_CameraViewChanged);
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.SkinManager_SkinThemeChanged);
        }

        /// <summary>
        /// The device needs the window, so the adapter starts once the handle exists.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A control's handle can be created more than once, so the device is created only the
            // first time.
            if (((VeltaZa.Exporter.ViewAdapter)this.viewControl).IsInitialized)
                return;
            ((VeltaZa.Exporter.ViewAdapter)this.viewControl).Initialize(this);
            // The background and the camera are applied only now that the device exists.
            this.UpdateBGColor();
            ((DataModelWrapper)this.m_LevelWrapper).SetCamera(this.Camera);
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            this.UpdateBGColor();
        }

        private void UpdateBGColor()
        {
            ((VeltaZa.Exporter.ViewAdapter)this.viewControl).BackgroundColor = ColorSchema.Object3DViewerBackgroundColor;
            ((VeltaZa.Exporter.ViewAdapter)this.viewControl).InvalidateState();
            ((VeltaZa.Exporter.ViewAdapter)this.viewControl).UpdateState();
        }

        public void SetDefaultView()
        {
            // A tilt of π/6 and a pan of -π/6 (30 degrees each), at 1.2 times the framing
            // distance.
            this.SetView(0.5235987755982988, -0.5235987755982988, 1.2);
        }

        public void SetGroupObject(GroupObject groupObject)
        {
            ((DataModelWrapper)this.m_LevelWrapper).RemoveAll();
            this.m_GroupObject = groupObject;
            if (groupObject == null)
                return;
            this.m_BoundingBox = groupObject.GetBoundingBox();
            this.m_LevelWrapper.ProcessGroupObject(groupObject);
        }

        /// <summary>
        /// Looks at the middle of the group from tilt and pan (radians), distanceFactor times the
        /// distance at which the group's largest size fills the angle of view.
        /// </summary>
        public void SetView(double tilt, double pan, double distanceFactor)
        {
            this.m_DistanceFactor = distanceFactor;
            BoundingBox box = this.m_BoundingBox;
            bool empty = box == null || box.IsEmpty;
            Point3D target = empty ? Point3D.Zero : box.CenterPoint;
            // An empty box is framed as if it were 1000 units across, centred on the origin.
            double size = empty ? 1000.0 : box.MaxSize;
            Vector3D up, forward;
            Camera.CalculateUpForward(tilt, pan, out up, out forward);
            // Example: MaxSize 1000, factor 1.2 and the π/12 angle of view give 1.2 × 1000 / 2 /
            // tan(π/24) ≈ 600 / 0.1317 ≈ 4557 units. The camera sits that far behind the target
            // along forward, so it faces the target once tilt and pan are set.
            this.Camera.Location = target - forward * (distanceFactor * size / 2.0 / Math.Tan(this.Camera.AngleOfView / 2.0));
            this.Camera.Tilt = tilt;
            this.Camera.Pan = pan;
        }

        private void Object3DViewer_BackColorChanged(object sender, EventArgs e)
        {
            // The adapter draws with this control's BackColor, so the view only has to be redrawn.
            if (!((VeltaZa.Exporter.ViewAdapter)this.viewControl).IsInitialized)
                return;
            ((VeltaZa.Exporter.ViewAdapter)this.viewControl).InvalidateState();
            ((VeltaZa.Exporter.ViewAdapter)this.viewControl).UpdateState();
        }

        private void Object3DViewer_MouseDown(object sender, MouseEventArgs e)
        {
            this.lastX = e.X;
            this.lastY = e.Y;
        }

        private void Object3DViewer_MouseMove(object sender, MouseEventArgs e)
        {
            // In interactive mode dragging with the left button turns the view 0.01 radian per pixel.
            if (!this.m_IsInteractive || e.Button != MouseButtons.Left)
                return;
            // Example: a drag of 50 px to the right lowers pan by 0.5 radian. Tilt has no limit
            // here.
            this.SetView(this.Camera.Tilt + (e.Y - this.lastY) * 0.01, this.Camera.Pan - (e.X - this.lastX) * 0.01, this.m_DistanceFactor);
            this.lastX = e.X;
            this.lastY = e.Y;
        }

        private void CameraView_CameraViewChanged(object sender, EventArgs args)
        {
            ((DataModelWrapper)this.m_LevelWrapper).SetCamera(this.Camera);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The adapter is disposed only if OnHandleCreated initialized it.
                if (((VeltaZa.Exporter.ViewAdapter)this.viewControl).IsInitialized)
                    ((VeltaZa.Exporter.ViewAdapter)this.viewControl).Dispose();
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.Name = "Object3DViewer";
            this.Size = new Size(304, 264);
            this.BackColorChanged += new EventHandler(this.Object3DViewer_BackColorChanged);
            this.MouseMove += new MouseEventHandler(this.Object3DViewer_MouseMove);
            this.MouseDown += new MouseEventHandler(this.Object3DViewer_MouseDown);
        }
        
        /// <summary>
        /// Because of [Flags], Wireframe (5) and Combined (6) carry the bits of Tiles|Shaded and
        /// Outlines|Shaded, so a bit test on Shaded is true for both.
        /// </summary>
        [Flags]
        public enum TileDisplayMode
        {
            None = 0,
            Tiles = 1,
            Outlines = 2,
            Shaded = 4,
            Wireframe = 5,
            Combined = 6,
        }
    }
}
