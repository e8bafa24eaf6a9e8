/*
 * Hosts a LightingViewAdapter with planar, cube-map and matte reflections and shadows switched on.
 * Camera changes reach the adapter through a DataModelWrapper. The adapter's device is created on
 * the first Adapter access and takes this control's BackColor.
 */
using System;
using Priteza.Framework.Exceptions;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace Viewer3D
{
    internal class Viewer3DHost : System.Windows.Forms.UserControl
    {
        private DataModelWrapper DataModelWrapper;
        private bool initialized;
        private readonly LightingViewAdapter viewControl;
        private Object3D object3D;
        /// <summary>
        /// Only stored; no code in this class reads it.
        /// </summary>
        private BoundingBox m_BoundingBox;

        public LightingViewAdapter Adapter
        {
            get
            {
                if (!this.initialized)
                    this.InitializeAdapter();
                return this.viewControl;
            }
        }

        public Object3D CurrentObject => this.object3D;

        public Camera Camera { get; private set; }

        public BoundingBox Bounds
        {
            get => this.m_BoundingBox;
            set => this.m_BoundingBox = value;
        }

        public Viewer3DHost()
        {
            this.viewControl = new LightingViewAdapter(true);
            var properties = this.viewControl.Properties;
            properties.IsPlanarReflectionEnabled = true;
            properties.IsCubeMapReflectionEnabled = true;
            properties.IsMatteReflectionEnabled = true;
            properties.AreShadowsEnabled = true;
            this.viewControl.Properties = properties;
            this.DataModelWrapper = new DataModelWrapper()
            {
                Acceptor = this.viewControl
            };
            this.Camera = new Camera();
            // Every camera change is handed to the adapter through the wrapper.
            this.Camera.CameraViewChanged += (EventHandler)((sender, args) => this.DataModelWrapper.SetCamera(this.Camera));
        }

        protected void InitializeAdapter()
        {
            try
            {
                this.viewControl.Initialize(this);
            }
            catch (Exception ex)
            {
                throw new Device3DCreationFail("Object3DViewer cannot be created", ex);
            }
            // Set only after success, so after a Device3DCreationFail the next Adapter access
            // tries again.
            this.initialized = true;
            // The background is copied from BackColor only once, when the device is created.
            this.viewControl.BackgroundColor = this.BackColor;
        }
    }
}
