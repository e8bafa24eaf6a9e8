/*
 * Shows one Object3D in a WinForms control through a LightingViewAdapter, with a camera that
 * circles the middle of the object's box. AbstractViewer3D holds the view distance, quality and
 * camera. PickableViewer creates the adapter's device on first use, on the first Adapter access or
 * the first camera change, and after that hands the camera to the adapter on every change.
 * SetObject3D and left-button drags both end in SetViewAngles, which turns angles in degrees and a
 * distance into a camera position. A quick left click becomes a pick and is raised through
 * PickObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Exceptions;
using Priteza.Framework.Skin;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace Viewer3D
{
    public abstract partial class AbstractViewer3D : ObjectViewer.IObject3DViewer
    {
        /// <summary>
        /// Default orbit distance. ResetView and the two-angle SetViewAngles pass the literal 900
        /// rather than this field, so they set it back to 900.
        /// </summary>
        private float m_ViewDistance = 900f;
        private RenderQuality m_Quality = RenderQuality.High;

        protected AbstractViewer3D()
        {
        }

        public abstract void ResetView();

        public abstract void SetViewAngles(float vertAngle, float horzAngle);

        public abstract void SetViewAngles(float vertAngle, float horzAngle, float distance);

        public abstract void SetObject3D(Object3D object3D);

        public float ViewDistance
        {
            get => this.m_ViewDistance;
            set => this.m_ViewDistance = value;
        }

        public RenderQuality Quality
        {
            get => this.m_Quality;
            set => this.m_Quality = value;
        }

        public Camera Camera { get; protected set; }

        /// <summary>
        /// Because of [Flags], Ultra (5) and Maximum (6) carry the same bits as Low|High and
        /// Medium|High. A bit test such as HasFlag(High) is therefore true for High, Ultra and
        /// Maximum alike.
        /// </summary>
        [Flags]
        public enum RenderQuality
        {
            None = 0,
            Low = 1,
            Medium = 2,
            High = 4,
            Ultra = 5,
            Maximum = 6,
        }
    }

    public partial class PickableViewer : AbstractViewer3D
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in the constructor but tied to this control only by InitializeViewer. Dispose
        /// frees it only if that has happened.
        /// </summary>
        private readonly LightingViewAdapter viewControl;
        private int lastX;
        private int lastY;
        private Matrix4D lastViewport;
        /// <summary>
        /// Set only after the adapter initialized without throwing. A failed creation leaves it
        /// false, so the next Adapter access or camera change tries again.
        /// </summary>
        protected bool isInitialized;
        /// <summary>
        /// Time of the last mouse press, which Object3DViewer_MouseUp uses to tell a click from a
        /// drag.
        /// </summary>
        private DateTime lastDateTime;
        /// <summary>
        /// Orbit angles in degrees. SetViewAngles keeps the vertical one between -89 and 89.
        /// </summary>
        private float viewVertAngle;
        private float viewHorzAngle;

        /// <summary>
        /// Reading the property creates the device on first use, so a creation failure surfaces
        /// here as Device3DCreationFail.
        /// </summary>
        public LightingViewAdapter Adapter
        {
            get
            {
                if (!this.isInitialized)
                    this.InitializeViewer();
                return this.viewControl;
            }
        }

        public bool IsReady { get; }

        public Matrix4D Transform
        {
            get => this.lastViewport;
            protected set => this.lastViewport = value;
        }

        public PickableViewer(bool advanced = false)
        {
            this.InitializeComponent();
            // Opaque together with AllPaintingInWmPaint means WinForms paints no background, so
            // the adapter draws the whole surface.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.viewControl = new LightingViewAdapter(advanced);
            // 0.2617993950843811 radians is π/12, a 15 degree angle of view, the same as
            // GroupObjectViewer's camera.
            this.Camera = new Camera()
            {
                AngleOfView = 0.2617993950843811
            };
            // Every camera change, including the ones SetViewAngles makes, reaches
            // CameraView_CameraViewChanged, which hands the camera to the adapter.
            this.Camera.CameraViewChanged += new EventHandler(this.CameraView_CameraViewChanged);
            // This subscribes to a global event, so the skin manager holds a reference to the
            // control until Dispose unsubscribes it.
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.SkinManager_SkinThemeChanged);
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            this.UpdateBGColor();
        }

        private void UpdateBGColor()
        {
            this.viewControl.BackgroundColor = ColorSchema.Object3DViewerBackgroundColor;
            this.viewControl.InvalidateState();
            this.viewControl.UpdateState();
        }

        public event PickableViewer.PickEventHandler PickObject;

        private object PickedObject { get; set; }

        protected void InitializeViewer()
        {
            try
            {
                this.viewControl.Initialize(this);
            }
            catch (Exception ex)
            {
                throw new Device3DCreationFail("Object3DViewer cannot be created", ex);
            }
            // The flag is raised before ResetView and SetObject3D. Both reach SetViewAngles and
            // Adapter, which would otherwise call InitializeViewer again without end.
            this.isInitialized = true;
            this.ResetView();
            // The view starts empty, and with no box left this also aims the camera at the origin.
            this.SetObject3D(null);
            this.viewControl.BackgroundColor = ColorSchema.Object3DViewerBackgroundColor;
        }

        public void CreateDemoShape()
        {
            // Builds a union of an ellipse, a square and two small circles, minus a rectangle. The
            // result is swept a quarter turn (π/2) about the plane through the origin and shown in
            // a single pink material.
            Area area = new Area((Shape) new Ellipse2D(-150.0, 80.0, 300.0, 200.0));
            area.Add(new Area(0.0, 0.0, 100.0, 100.0));
            area.Add(new Area((Shape) new Ellipse2D(90.0, 90.0, 20.0, 20.0)));
            area.Add(new Area((Shape) new Ellipse2D(90.0, -10.0, 20.0, 20.0)));
            area.Subtract(new Area(-150.0, 0.0, 150.0, 300.0));
            IndexedFaceSet indexedFaceSet = ExtrudeAndRotateMaker.ExtrudeAndRotate(new Plane(Point3D.Zero, Vector3D.OrtZ, Vector3D.OrtX, true), 1.5707963267948966, 18, area);
            this.SetObject3D(new MaterialObejct3D(new Priteza.Datamodel.Materials.Material(Color.HotPink), (Geometry3D) indexedFaceSet));
        }

        public void ShowGroupObject(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject)
        {
            // The cast throws InvalidCastException for a group object that is not a RoomElement.
            Object3D object3D = RoomGeometryBuilder.BuildRoomGroup((Priteza.Datamodel.Architect.RoomElement) groupObject);
            this.SetObject3D(object3D);
        }

        public void RotateCamera(float fraction)
        {
            // Moves the camera directly and leaves viewVertAngle and viewHorzAngle untouched. The
            // next drag or SetObject3D therefore places the camera from those stored angles again.
            this.Camera.RotateHorizontal(fraction);
        }

        public override void ResetView()
        {
            this.SetViewAngles(0.0f, 0.0f);
        }

        public override void SetViewAngles(float vertAngle, float horzAngle)
        {
            this.SetViewAngles(vertAngle, horzAngle, 900f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching from the global skin event lets the skin manager drop its reference to
                // this control.
                Get.SkinManager.SkinThemeChanged -= new EventHandler(this.SkinManager_SkinThemeChanged);
                if (this.viewControl.IsInitialized)
                    this.viewControl.Dispose();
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
            this.MouseUp += new MouseEventHandler(this.Object3DViewer_MouseUp);
            this.Resize += new EventHandler(this.Object3DViewer_Resize);
        }

        private void Object3DViewer_MouseUp(object sender, MouseEventArgs e)
        {
            TimeSpan timeSpan = DateTime.Now.Subtract(this.lastDateTime);
            // A pick needs the left button, a seconds part of zero, and at most 400 in the
            // milliseconds part of the time since the press. For example, 0.25 s picks, while 0.6
            // s or 1.1 s does not.
            if (e.Button != MouseButtons.Left || timeSpan.Seconds != 0 || timeSpan.Milliseconds > 400)
                return;
            // An empty type list skips no type.
            this.PickedObject = this.OnPickObject(e.X, e.Y, new List<Type>());
            if (this.PickObject != null)
            {
                try
                {
                    this.Cursor = Cursors.Hand;
                    this.PickObject(this.PickedObject);
                }
                finally
                {
                    // The hand cursor stays for at least 50 ms on the UI thread. The default
                    // cursor comes back even if a handler throws.
                    Thread.Sleep(50);
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void Object3DViewer_Resize(object sender, EventArgs e)
        {
            if (!this.Visible || this.Object3D == null)
                return;
            this.Invalidate();
        }

        private void CameraView_CameraViewChanged(object sender, EventArgs args)
        {
            // InitializeViewer also moves the camera, which re-enters this handler. Because the
            // flag is already set by then, that inner call only hands over the camera.
            if (!this.isInitialized)
                this.InitializeViewer();
            ((AbstractWrapperObjectAccepter) this.viewControl).SetCamera(this.Camera);
        }

        /// <summary>
        /// The camera circles the middle of the object's box: vertAngle degrees above the horizon,
        /// horzAngle degrees around the Z axis, distance away, looking at the middle.
        /// </summary>
        public override void SetViewAngles(float vertAngle, float horzAngle, float distance)
        {
            // The device is created first: its initialization resets the view, which would
            // otherwise undo these angles when the camera change below creates it.
            if (!this.isInitialized)
                this.InitializeViewer();
            this.ViewDistance = distance;
            // Example: a drag asking for 120 degrees is held at 89, so the camera never reaches a
            // point straight above or below the target.
            this.viewVertAngle = Math.Max(-89f, Math.Min(89f, vertAngle));
            this.viewHorzAngle = horzAngle;
            BoundingBox box = this.Object3D?.CalculateBoundingBox();
            // With no object, or an empty box, the camera circles the origin.
            Point3D target = box == null || box.IsEmpty ? Point3D.Zero : box.CenterPoint;
            double vertical = this.viewVertAngle * Math.PI / 180.0;
            double horizontal = this.viewHorzAngle * Math.PI / 180.0;
            // With both angles at 0 the offset is (0, distance, 0), which puts the camera on the
            // +Y side of the target. A horizontal angle of 90 moves it to the +X side, and a
            // positive vertical angle lifts it along +Z.
            this.Camera.Location = target + new Vector3D(Math.Cos(vertical) * Math.Sin(horizontal), Math.Cos(vertical) * Math.Cos(horizontal), Math.Sin(vertical)) * distance;
            this.Camera.LookAt(target);
        }

        /// <summary>
        /// Shows the object (null empties the view) and aims the camera at it from the current angles.
        /// </summary>
        public override void SetObject3D(Object3D object3D)
        {
            // The adapter is taken first: creating the device empties the view (SetObject3D(null)).
            LightingViewAdapter adapter = this.Adapter;
            // The object is stored before the re-aim below, so SetViewAngles centres on the new
            // object's box.
            this.Object3D = object3D;
            adapter.ShowObject3D(object3D);
            this.SetViewAngles(this.viewVertAngle, this.viewHorzAngle, this.ViewDistance);
        }

        private void Object3DViewer_BackColorChanged(object sender, EventArgs e)
        {
            // The adapter draws with this control's BackColor, so the view only has to be redrawn.
            if (!this.isInitialized)
                return;
            this.viewControl.InvalidateState();
            this.viewControl.UpdateState();
        }

        private void Object3DViewer_MouseDown(object sender, MouseEventArgs e)
        {
            // Start of a drag, and of a click that Object3DViewer_MouseUp may take as a pick.
            this.lastX = e.X;
            this.lastY = e.Y;
            this.lastDateTime = DateTime.Now;
        }

        private void Object3DViewer_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the left button turns the view half a degree per pixel.
            if (e.Button != MouseButtons.Left)
                return;
            // Example: a move of 6 px right and 4 px down changes the horizontal angle by -3 and
            // the vertical angle by +2 degrees. The stored position is updated afterwards, so each
            // move counts only its own step.
            this.SetViewAngles(this.viewVertAngle + (e.Y - this.lastY) * 0.5f, this.viewHorzAngle - (e.X - this.lastX) * 0.5f, this.ViewDistance);
            this.lastX = e.X;
            this.lastY = e.Y;
        }

        /// <summary>
        /// The nearest object under the point, skipping the given types (none when empty).
        /// </summary>
        private object OnPickObject(int x, int y, List<Type> unexpectedTypes)
        {
            return this.Adapter.Pick(x, y, true, null, unexpectedTypes);
        }

        public delegate void PickEventHandler(object pickedObject);
    }
}
