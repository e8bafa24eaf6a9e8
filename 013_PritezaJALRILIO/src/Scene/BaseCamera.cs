using GalmeRel;

namespace Priteza.JALRILIO.Scene
{
    //updates in each frame
    /// <summary>
    /// Abstract class representing a frame's camera.
    /// </summary>
    public abstract class BaseCamera
    {
        /// <summary>
        /// Radians; no range is enforced by the setter.
        /// </summary>
        private float m_angleOfView;

        /// <summary>
        /// Gets the minimum distance of the near plane that this camera can compute.
        /// </summary>
        public abstract float MinNearDistance { get; }
        /// <summary>
        /// Gets the maximum distance of the far plane that this camera can compute.
        /// </summary>
        public abstract float MaxFarDistance { get; }


        /// <summary>
        /// Calculates the view matrix for this instance.
        /// </summary>
        /// <param name="viewportIndex">The index of the viewport to which the view matrix refers.</param>
        /// <param name="view">When this method completes, contains the view matrix as a <see cref="Float4x4"/>.</param>
        public abstract void CalculateViewMatrix(int viewportIndex, out Float4x4 view);

        /// <summary>
        /// Calculates the projection matrix for this instance.
        /// </summary>
        /// <param name="viewportIndex">The index of the viewport to which the projection matrix refers.</param>
        /// <param name="sceneBounds">A bounding sphere representing the scene.</param>
        /// <param name="proj">When the method completes, contains the projection matrix as a <see cref="Float4x4"/>.</param>
        /// <param name="zNear">When the method completes, contains the near plane's distance.</param>
        /// <param name="zFar">When the method completes, contains the far plane's distance.</param>
        public abstract void CalculateProjectionMatrixNearFarPlanes(int viewportIndex, BoundingSphere sceneBounds, out Float4x4 proj, out float zNear, out float zFar);

        /// <summary>
        /// Issue the String represenation for the current camera/viewport
        /// deliver a list representin the cameras view parameters as string values in row major conversions.
        /// </summary>
        /// <param name="viewportIndex">The current <see cref="Priteza.JALRILIO.Device.RenderViewport"/> id.</param>
        /// <param name="sceneBounds">The BoupndingSphere of the current <see cref="SceneEntity"/>.</param>
        /// <returns>The string representation as a string separating and actually splitting into new lines with <b>'/n/r'</b>.</returns>
        public abstract string GetViewProjectionMatrixString(int viewportIndex, BoundingSphere sceneBounds);

        /// <summary>
        /// Formats a view-projection matrix row by row in the form of <see cref="GetViewProjectionMatrixString"/>.
        /// </summary>
        /// <param name="viewProjection">The view-projection matrix.</param>
        /// <returns>The matrix as text, one element a line.</returns>
        protected static string FormatViewProjectionMatrix(Float4x4 viewProjection)
        {
            var elements = new[]
            {
                viewProjection.M11, viewProjection.M12, viewProjection.M13, viewProjection.M14,
                viewProjection.M21, viewProjection.M22, viewProjection.M23, viewProjection.M24,
                viewProjection.M31, viewProjection.M32, viewProjection.M33, viewProjection.M34,
                viewProjection.M41, viewProjection.M42, viewProjection.M43, viewProjection.M44
            };
            return "---- CalculateViewMatrixBEGIN ----\n " + string.Join(",\n ", System.Array.ConvertAll(elements, e => e.ToString().Replace(",", "."))) + "\n ---- CalculateViewMatrixEND----";
        }

        /// <summary>
        /// Gets the render view to which the camera instance is associated with.
        /// </summary>
        public Views.RenderView RenderView { get; }

        /// <summary>
        /// Gets or sets the camera's position.
        /// </summary>
        public Float3 Position { get; set; }

        /// <summary>
        /// Gets or sets the camera's direction.
        /// </summary>
        public Float3 Direction { get; set; }

        /// <summary>
        /// Gets or sets the camera's up vector.
        /// </summary>
        public Float3 Up { get; set; }

        /// <summary>
        /// Gets or sets the camera's angle of view in radians.
        /// </summary>
        public float AngleOfView
        {
            get
            {
                return m_angleOfView;
            }
            set
            {
                m_angleOfView = value;
            }
        }

        /// <summary>
        /// Gets whether or not the current camera is based on class <see cref="Priteza.JALRILIO.Scene.VrCamera"/>.
        /// </summary>
        /// <returns><b>True</b> if the <see cref="Priteza.JALRILIO.Scene.BaseCamera"/> is stereoscopic, <b>false</b> otherwise.</returns>
        public virtual bool IsVR()
        { return false; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCamera"/> class.
        /// </summary>
        /// <param name="renderView">The <see cref="Priteza.JALRILIO.Views.RenderView"/> instance that creates this camera.</param>
        protected BaseCamera(Views.RenderView renderView)
        {
            // Defaults: camera at the origin looking down +Z with +Y up and a 45-degree (PI/4)
            // angle of view.
            RenderView = renderView;
            Position = Float3.Zero;
            Direction = Float3.UnitZ;
            Up = Float3.UnitY;
            AngleOfView = (float)System.Math.PI / 4;
        }

        /// <summary>
        /// Orients the camera according to the specified ground tilt and pan values.
        /// </summary>
        /// <param name="tilt">The new tilt angle in radians.</param>
        /// <param name="pan">The new pan angle in radians.</param>
        public void SetSetOrientationByTiltAndPan(float tilt, float pan)
        {
            // Orientation is rebuilt from the fixed default basis each time, so earlier Direction
            // and Up values are discarded, not rotated further.
            var initialForward = new Float3(0, 0, 1);
            var initialUp = new Float3(0, 1, 0);

            // Rotating about -X makes a positive tilt raise a +Z forward vector.
            var tiltAxis = new Float3(-1, 0, 0);
            var tiltMatrix = Float4x4.RotationAxis(tiltAxis, tilt);
            var panAxis = new Float3(0, 1, 0);
            var panMatrix = Float4x4.RotationAxis(panAxis, pan);

            // Row-vector convention: the tilt is applied first and then the pan about world Y, so
            // the pan axis stays vertical.
            var rotation = tiltMatrix * panMatrix;
            // Position and AngleOfView are not changed by this method.
            this.Direction = Float3.TransformNormal(initialForward, rotation).Normalize();
            this.Up = Float3.TransformNormal(initialUp, rotation).Normalize();
        }

        /// <summary>
        /// Assigns the properites of another instance to this one.
        /// </summary>
        /// <param name="other">The instance from which the properties are taken.</param>
        public void AssignBaseProperties(BaseCamera other)
        {
            // Copies only the base fields; RenderView and subclass state are kept.
            this.Position = other.Position;
            this.Up = other.Up;
            this.Direction = other.Direction;
            this.AngleOfView = other.AngleOfView;
        }
    }
}
