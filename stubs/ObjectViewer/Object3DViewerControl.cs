// Stand-in for ObjectViewer.Object3DViewerControl, the product's 3D preview control (it renders
// through the 3D engine, which is not part of this tree): only the members 031_Priteza, 032 and 021 call. It
// keeps the shown object and the camera settings but draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace ObjectViewer
{
    public class Object3DViewerControl : IObject3DViewer
    {
        public enum NavigationModes
        {
            Orbit,
            Walk
        }

        public enum BackgroundColors
        {
            Default,
            TransparentObjectPreview
        }

        public Object3DViewerControl(bool useGrid)
        {
            UseGrid = useGrid;
        }

        public bool UseGrid { get; }

        public NavigationModes NavigationMode { get; private set; }

        public void AddObject3D(Object3D object3D)
        {
            ShowObject(object3D);
        }

        /// <summary>The object last handed to ShowObject, without any grid around it.</summary>
        protected Object3D originalObject3D;

        public Object3D OriginalObject3D
        {
            get { return originalObject3D; }
            set { originalObject3D = value; }
        }

        /// <summary>The grid model that derived viewers place under the object.</summary>
        public Object3D GridObject3D { get; set; }

        protected bool isInitialized;

        /// <summary>The engine's object receiver for this view.</summary>
        private AbstractWrapperObjectAccepter m_viewAdapter;

        protected void Initialize()
        {
            m_viewAdapter = new PreviewObjectAccepter();
            isInitialized = true;
        }

        public AbstractWrapperObjectAccepter GetViewAdapter()
        {
            if (!isInitialized)
            {
                Initialize();
            }
            return m_viewAdapter;
        }

        protected AbstractWrapperObjectAccepter Wrapper3DEngine()
        {
            return GetViewAdapter();
        }

        public float HorizontalAngle { get; private set; }

        public float VerticalAngle { get; private set; }

        public override void ShowObject(Object3D object3D)
        {
            Object3D = object3D;
            Invalidate();
        }

        public override void Reset()
        {
            HorizontalAngle = 0;
            VerticalAngle = 0;
        }

        public override void Reset(float horizontalAngle, float verticalAngle)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
        }

        public override void Reset(float horizontalAngle, float verticalAngle, float distance)
        {
            Reset(horizontalAngle, verticalAngle);
            CameraDistance = distance;
        }

        /// <summary>Angles in radians around the vertical and horizontal axes, and the distance.</summary>
        public void SetCameraPosition(float horizontalAngle, float verticalAngle, float distance)
        {
            Reset(horizontalAngle, verticalAngle, distance);
        }

        public Operations AllowedOperations { get; set; }

        /// <summary>Shows the object (null clears the view).</summary>
        public void SetData(Object3D object3D)
        {
            ShowObject(object3D);
        }

        public delegate void PickObjectEvent(object picked);

        /// <summary>Raised for the object a click picks; nothing is drawn here, so nothing is picked.</summary>
        public event PickObjectEvent PickObject;

        /// <summary>Picture of the view, width x height pixels: the background colour, nothing drawn.</summary>
        public Bitmap TakeScreenShot(int width, int height, int horizontalScale, int verticalScale)
        {
            return Viewer3D.Snapshot(width, height);
        }

        public void SetNavigationMode(NavigationModes mode)
        {
            NavigationMode = mode;
        }

        public Camera Camera { get; } = new Camera();

        /// <summary>The view's opening (field of view) setting.</summary>
        public float f3DView { get; set; }

        public ProjectionMode ProjectionType { get; set; }

        public float ClipVolumeDepth { get; set; }

        public ViewMode Mode
        {
            get { return CurrentViewMode; }
            set { SetViewMode(value); }
        }

        /// <summary>Shows the object (null clears the view).</summary>
        public void SetRoot(Object3D object3D)
        {
            ShowObject(object3D);
        }

        /// <summary>The object drawn at the point; nothing is drawn, so there is none.</summary>
        public object GetObjectAt(int x, int y, List<Type> ignoredTypes)
        {
            return null;
        }

        private Viewer3DAdapter m_viewer3D;

        /// <summary>The view's render adapter: its settings and pictures of the (empty) view.</summary>
        public Viewer3DAdapter Viewer3D => m_viewer3D ?? (m_viewer3D = new Viewer3DAdapter(this));

        /// <summary>The engine's scene is never missing here (nothing is rendered).</summary>
        public bool IsSceneGraphNull()
        {
            return false;
        }
    }
}
