// ObjectViewer.Object3DViewerControl, the program's 3D preview control by the name its callers (031,
// 032, 021) use: 015's PickableViewer, which shows the object through the 3D engine, with the members
// those callers use besides.
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using VeltaZa.Exporter;

namespace ObjectViewer
{
    public class Object3DViewerControl : global::Viewer3D.PickableViewer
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

        public Object3DViewerControl(bool advanced) : base(advanced)
        {
        }

        public NavigationModes NavigationMode { get; private set; }

        public void SetNavigationMode(NavigationModes mode)
        {
            NavigationMode = mode;
        }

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

        protected void Initialize()
        {
            InitializeViewer();
        }

        /// <summary>The engine's view that shows this control's object.</summary>
        public AbstractWrapperObjectAccepter GetViewAdapter()
        {
            return Adapter;
        }

        protected AbstractWrapperObjectAccepter Wrapper3DEngine()
        {
            return Adapter;
        }

        /// <summary>The engine's view, its settings and pictures.</summary>
        public ViewAdapter Viewer3D => Adapter;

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

        /// <summary>Shows the object (null clears the view).</summary>
        public void SetRoot(Object3D object3D)
        {
            ShowObject(object3D);
        }

        /// <summary>Picture of the view, width x height pixels, each pixel of horizontalScale x verticalScale samples; null if the engine gives none.</summary>
        public Bitmap TakeScreenShot(int width, int height, int horizontalScale, int verticalScale)
        {
            Bitmap bitmap;
            return Adapter.GetBitmap(width, height, horizontalScale, verticalScale, out bitmap) ? bitmap : null;
        }

        /// <summary>The camera's distance from the object.</summary>
        public float f3DView
        {
            get { return ViewDistance; }
            set { SetCameraDistance(value); }
        }

        public ProjectionMode ProjectionType { get; set; }

        public float ClipVolumeDepth { get; set; }

        public ViewMode Mode
        {
            get { return CurrentViewMode; }
            set { SetViewMode(value); }
        }

        /// <summary>The nearest object drawn at the point, skipping the given types.</summary>
        public object GetObjectAt(int x, int y, List<Type> ignoredTypes)
        {
            return Adapter.Pick(x, y, true, null, ignoredTypes);
        }

        /// <summary>True while the engine has no scene for this control (its device is not created).</summary>
        public bool IsSceneGraphNull()
        {
            return !isInitialized;
        }
    }
}
