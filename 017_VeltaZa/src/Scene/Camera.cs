#region Using Statements
using System;
using System.Collections.Generic;
using GalmeRel;
#endregion
namespace VeltaZa.Scene {
    /// <summary>
    /// A simple FPS style camera.
    ///x = -y
    ///z =  x
    ///y =  z
    /// </summary>
    public class Camera {
        #region Constants and Fields

        /// <summary>
        /// Just under pi/2, so tilt never reaches straight up or down, where forward and up would
        /// become parallel and the side vector from their cross product would vanish.
        /// </summary>
        private float m_minTilt = -1.5707953f;
        private float m_maxTilt = 1.5707953f;

        // Projection info
        private float m_AngleOfView = 0.7853982f;
        private ProjectionType m_projection = ProjectionType.Perspective;
        /// <summary>
        /// Only read for orthogonal projection: true selects the left-handed ortho matrix, false
        /// the right-handed one.
        /// </summary>
        private bool m_reversed = true;
        private float m_aspectRatio = 1f;

        // Internal stuff
        private readonly Stack<LockData> m_lockData = new Stack<LockData>();

        #endregion

        #region Constructors

        /// <summary>
        /// constructor.
        /// </summary>
        public Camera() {
            // Leaves m_needUpdateProjection false, so ProjectionMatrix returns identity until a
            // projection setter (AngleOfView, Near, Far, AspectRatio, Offset, Width, Height,
            // Projection, Reversed) marks it dirty.
            ResetView();
            m_projectionMatrix = Float4x4.Identity;
        }
        #endregion

        /// <summary>
        /// Отличается от стандартного Clone, тем что он использует поверхностное копированние.
        /// </summary>
        public Camera Clone() {
            // Shallow copy: the clone shares the lock stack, so Lock or Unlock on either camera
            // pushes or pops entries the other will see.
            return (Camera)MemberwiseClone();
        }

        #region Properties

        /// <summary>
        /// Gets a value that determine whether the camera is locked.
        /// </summary>
        public bool IsLocked { get; private set; }

        /// <summary>
        /// Gets or sets the position of the camera.
        /// </summary>
        /// <value>The position.</value>
        public Float3 Position {
            set {
                m_position = value;
                m_needUpdateView = true;
            }
            get { return m_position; }
        }

        /// <summary>
        /// Gets the direction
        /// </summary>
        /// <value>The direction.</value>
        public Float3 Direction {
            get { return m_forward; }
        }

        /// <summary>
        /// Gets the up vector.
        /// </summary>
        /// <value>The up vector.</value>
        public Float3 UpVector {
            get { return m_up; }
        }

        /// <summary>
        /// Gets the view matrix.
        /// </summary>
        /// <value>The view matrix.</value>
        public Float4x4 ViewMatrix {
            get {
                // While locked, the cached matrix set by Lock is returned and the dirty flag stays
                // set, so pending movement is applied on the first read after the last Unlock.
                if (IsLocked == false && m_needUpdateView) {
                    UpdateView();
                    m_needUpdateView = false;
                }
                return m_viewMatrix;
            }
        }

        /// <summary>
        /// Gets the projection matrix.
        /// </summary>
        /// <value>The projection matrix.</value>
        public Float4x4 ProjectionMatrix {
            get {
                if (IsLocked == false && m_needUpdateProjection) {
                    UpdateProjection();
                    m_needUpdateProjection = false;
                }
                return m_projectionMatrix;
            }
        }

        /// <summary>
        /// Gets or sets the x component of the Position vector.
        /// </summary>
        /// <value>The x.</value>
        public float X {
            get { return m_position.X; }
            set {
                m_needUpdateView = true;
                m_position = new Float3(value, m_position.Y, m_position.Z);
            }

        }

        /// <summary>
        /// Gets or sets the y component of the Position vector.
        /// </summary>
        /// <value>The y.</value>
        public float Y {
            get { return m_position.Y; }
            set {
                m_needUpdateView = true;
                m_position = new Float3(m_position.X, value, m_position.Z);
            }

        }

        /// <summary>
        /// Gets or sets the z component of the Position vector.
        /// </summary>
        /// <value>The z.</value>
        public float Z {
            get { return m_position.Z; }
            set {
                m_needUpdateView = true;
                m_position = new Float3(m_position.X, m_position.Y, value);
            }
        }

        /// <summary>
        /// Gets or sets the min Tilt of the camera
        /// </summary>
        /// <value>The min tilt.</value>
        public float MinTilt {
            get { return m_minTilt; }
            set { m_minTilt = value; }
        }

        /// <summary>
        /// Gets or sets the max Tilt of the camera
        /// </summary>
        /// <value>The max tilt.</value>
        public float MaxTilt {
            get { return m_maxTilt; }
            set { m_maxTilt = value; }
        }

        float m_screenAngle;

        public float ScreenAngle {
            get { return m_screenAngle; }
            set { m_screenAngle = value; }
        }

        /// <summary>
        /// Gets or sets the angle of the camera's 'Field Of View'.
        /// This must be in the range (0, Math.PI). The value represents
        /// the angle when the camera is directly facing into the screen.
        /// </summary>
        /// <value>The angle of view.</value>
        public float AngleOfView {
            set {
                m_needUpdateProjection = true;
                m_AngleOfView = value;
            }
            get { return m_AngleOfView; }
        }

        /// <summary>
        /// Gets the angle of view horizontal.
        /// </summary>
        public float AngleOfViewHorizontal {
            get {
                // Converts the vertical field of view to the horizontal one through the tangents,
                // e.g. pi/4 with aspect 2 gives 2*atan(2*0.414) ~= 1.39 rad.
                return (float)(2 * Math.Atan(AspectRatio * Math.Tan(AngleOfView / 2)));
            }
        }

        /// <summary>
        /// Gets or sets the near clipping plane.
        /// </summary>
        /// <value>The near.</value>
        public float Near {
            set {
                m_needUpdateProjection = true;
                m_Near = value;
            }
            get { return m_Near; }
        }

        /// <summary>
        /// Gets or sets the far clipping plane.
        /// </summary>
        /// <value>The far.</value>
        public float Far {
            set {
                m_needUpdateProjection = true;
                m_Far = value;
            }
            get { return m_Far; }
        }

        /// <summary>
        /// Gets or sets the width of the camera when using orthogonal projection.
        /// </summary>
        /// <value>The width.</value>
        public float Width {
            // Marks the projection dirty so the new width applies on the next read.
            set { m_width = value; m_needUpdateProjection = true; }
            get { return m_width; }
        }

        /// <summary>
        /// Gets or sets the height of the camera when using orthogonal projection.
        /// </summary>
        /// <value>The height.</value>
        public float Height {
            set { m_height = value; m_needUpdateProjection = true; }
            get { return m_height; }
        }

        /// <summary>
        /// Gets or sets the type of projection the camera should use.
        /// </summary>
        /// <value>The projection.</value>
        public ProjectionType Projection {
            // Marks the projection dirty so switching type rebuilds the matrix on the next read.
            set { m_projection = value; m_needUpdateProjection = true; }
            get { return m_projection; }
        }

        /// <summary>
        /// Gets or sets a value whether the clip-space bounds are reversed.
        /// </summary>
        /// <value>The reversed.</value>
        public bool Reversed {
            set { m_reversed = value; m_needUpdateProjection = true; }
            get { return m_reversed; }
        }

        /// <summary>
        /// Gets or sets the aspect ratio.
        /// </summary>
        /// <value>The aspect ratio.</value>
        public float AspectRatio {
            set {
                m_needUpdateProjection = true;
                m_aspectRatio = value;
            }
            get { return m_aspectRatio; }
        }

        /// <summary>
        /// Gets or sets the offset when using perspective projection.
        /// </summary>
        /// <value>The offset.</value>
        public float Offset {
            set {
                m_offset = value;
                m_needUpdateProjection = true;
            }
            get { return m_offset; }
        }

        /// <summary>
        /// Gets or sets camera forward vector.
        /// </summary>
        /// <value>The forward.</value>
        public Float3 CameraForward {
            set {
                m_forward = value;
                m_needUpdateView = true;
            }
            get {
                return m_forward;
            }
        }

        /// <summary>
        /// Gets or sets the up vector.
        /// </summary>
        /// <value>The up of the camera.</value>
        public Float3 CameraUp {
            set {
                m_up = value;
                m_needUpdateView = true;
            }
            get {
                return m_up;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// resets the camera view.
        /// </summary>
        public void ResetView() {
            m_viewMatrix = Float4x4.Identity;
            m_position = new Float3(0, 0, 0);
            m_forward = new Float3(0, 0, 1);
            m_up = new Float3(0, 1, 0);
            // The view matrix is set to identity here rather than rebuilt, so it differs from
            // LookAt at the origin until the next movement marks it dirty.
            m_needUpdateView = false;
        }

        /// <summary>
        /// Moves the camera forward by a specified amount.
        /// </summary>
        /// <param name="stepValue">The step value.</param>
        public void Forward(float stepValue) {
            m_position += stepValue * m_forward;
            m_needUpdateView = true;
        }

        /// <summary>
        /// Moves the camera in a specific direction
        /// </summary>
        /// <param name="direction">
        /// The direction to move.
        /// </param>
        /// <param name="distance">
        /// The distance to move.
        /// </param>
        public void Move(Float3 direction, float distance) {
            m_position += distance * direction;
            m_needUpdateView = true;
        }

        /// <summary>
        /// Moves the camera forward horizontal by specified amount.
        /// </summary>
        /// <param name="stepValue">The step value.</param>
        public void ForwardHorizontal(float stepValue) {
            // Projects forward onto the ground plane; when forward points straight up or down this
            // vector is zero and normalizing it has no direction.
            Float3 movingVector = new Float3(m_forward.X, 0, m_forward.Z);
            movingVector = movingVector.Normalize();

            Float3 stepValueVector = new Float3(stepValue * movingVector.X, 0, stepValue * movingVector.Z);

            m_position += stepValueVector;
            m_needUpdateView = true;
        }

        /// <summary>
        /// Moves the camera up by a specified amount.
        /// </summary>
        /// <param name="stepValue">The step value.</param>
        public void Up(float stepValue) {
            m_position += stepValue * m_up;
            m_needUpdateView = true;
        }

        /// <summary>
        /// Moves the camera up vertical by specified amount.
        /// </summary>
        /// <param name="stepValue">The step value.</param>
        public void UpVertical(float stepValue) {
            m_position = new Float3(m_position.X, m_position.Y + stepValue, m_position.Z);
            m_needUpdateView = true;
        }

        /// <summary>
        /// Moves the camera sideway by a specified amount.
        /// </summary>
        /// <param name="stepValue">The step value.</param>
        public void Left(float stepValue) {
            Float3 sideVector = Float3.Cross(m_forward, m_up);
            m_position -= stepValue * sideVector;
            m_needUpdateView = true;
        }

        /// <summary>
        /// Moves the camera sideway horizontal by a specified amount.
        /// </summary>
        /// <param name="stepValue">The step value.</param>
        public void LeftHorizontal(float stepValue) {
            Float3 sideVector = Float3.Cross(m_forward, m_up);
            // Drops the Y part of the side vector without renormalizing, so a rolled camera steps
            // less than stepValue.
            Float3 horisontalSideVector = new Float3(stepValue * sideVector.X, 0, stepValue * sideVector.Z);
            m_position -= horisontalSideVector;
            m_needUpdateView = true;
        }

        /// <summary>
        /// Rotates the camera around its up vector by a specified angle
        /// </summary>
        /// <param name="angle">The angle.</param>
        public void RotateLeft(float angle) {
            Float4x4 m;
            // Turns about the camera's own up vector; only forward changes, up is kept as is.
            Float4x4.RotationAxis(ref m_up, angle, out m);
            m_forward = Float3.TransformNormal(m_forward, m);
            m_needUpdateView = true;
        }

        /// <summary>
        /// Updates the projection matrix.
        /// </summary>
        private void UpdateProjection() {
            switch (Projection) {
                case ProjectionType.Orthogonal:
                    if (Reversed)
                        Float4x4.OrthoLH(Width, Height, Near, Far, out m_projectionMatrix);
                    else
                        Float4x4.OrthoRH(Width, Height, Near, Far, out m_projectionMatrix);
                    break;
                case ProjectionType.Perspective:
                    Float4x4.PerspectiveFovLH(AngleOfView, AspectRatio, Near, Far, out m_projectionMatrix);
                    // Shifts the projection horizontally by Offset, scaled by the near-plane
                    // half-height 2*Near*tan(fov/2)/2 times two; with Offset 0 the matrix is the
                    // plain perspective one.
                    m_projectionMatrix.M32 = (float)(-Offset * 2 * Near * Math.Tan(AngleOfView / 2));
                    break;
                default:
                    throw new InvalidOperationException("Unsupported projection type");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the view matrix.
        /// </summary>
        private void UpdateView() {
            Float3 target = m_position + m_forward;
            Float4x4.LookAtLH(ref m_position, ref target, ref m_up, out m_viewMatrix);
        }
        #endregion

        #region ROTATING BY TWO MEHODS
        /// <summary>
        /// Rotates the camera around its up vector by a specified angle.
        /// </summary>
        /// <param name="angle">The angle.</param>
        public void RotateUp(float angle) {
            // Clamps the rotation so tilt stays within MinTilt..MaxTilt, e.g. tilt 1.4, angle 0.3,
            // max 1.57 gives angle 0.17.
            float newTilt = GetTilt() + angle;
            if (newTilt > MaxTilt) {
                angle -= (newTilt - MaxTilt);
            }
            else if (newTilt < MinTilt) {
                angle -= (newTilt - MinTilt);
            }
            // Axis is the camera's side vector, so forward and up turn together and stay
            // perpendicular.
            Float4x4 m = Float4x4.RotationAxis(Float3.Cross(m_forward, m_up), angle);
            m_forward = Float3.TransformNormal(m_forward, m);
            m_up = Float3.TransformNormal(m_up, m);
            m_needUpdateView = true;
        }

        /// <summary>
        /// Rotates the camera sideway by a specified angle.
        /// </summary>
        /// <param name="angle">The angle.</param>
        public void RotateLeftHorizontal(float angle) {
            Float4x4 m;
            Float3 up = new Float3(0, 1, 0);
            // Turns about world Y rather than the camera's up, so pan stays level even when the
            // camera is tilted.
            Float4x4.RotationAxis(ref up, angle, out m);

            m_forward = Float3.TransformNormal(m_forward, m);
            m_up = Float3.TransformNormal(m_up, m);
            m_needUpdateView = true;
        }

        /// <summary>
        /// Rotates around a point around.
        /// </summary>
        /// <param name="around">The around.</param>
        /// <param name="angle">The angle value.</param>
        public void RotateAroundPointSagittal(Float3 around, float angle, float minY) {
            float newTilt = GetTilt() + angle;
            if (newTilt > MaxTilt) {
                angle -= (newTilt - MaxTilt);
            }
            else if (newTilt < MinTilt) {
                angle -= (newTilt - MinTilt);
            }
            // RHS в LHS
            Float3 forward = m_forward;
            Float3 pos = m_position;
            // Works in the ground plane with Z negated to switch handedness, finding the point on
            // the view line nearest to around.
            Float2 fromVector = new Float2(-forward.X, forward.Z);
            fromVector = fromVector.Normalize();
            Float2 atPoint = new Float2(pos.X, -pos.Z);
            Float2 aroundVector = Float2.Subtract(new Float2(around.X, -around.Z), atPoint);
            float dot = Float2.Dot(fromVector, aroundVector);
            // The pivot is moved onto the camera's horizontal view line so the orbit stays in the
            // vertical plane the camera looks along.
            Float2 actualAround = atPoint + fromVector * dot;

            around = new Float3(actualAround.X, around.Y, -actualAround.Y);
            double r;
            Float3 pos1;
            // The sign of dot tells whether the pivot lies ahead of or behind the camera, which
            // flips the direction of the theta change.
            if (dot < 0) {
                pos1 = RotateAroundPoint(m_position, around, 0, angle, out r);
            }
            else {
                pos1 = RotateAroundPoint(m_position, around, 0, -angle, out r);
            }

            bool alter = false;
            if (pos1.Y < minY) {
                alter = true;
                // Reduces the angle by the polar-angle difference between the computed height and
                // minY, so the recomputed position lands at minY.
                double angle1 = Math.Acos((pos1.Y - around.Y) / r) - Math.Acos((minY - around.Y) / r);
                angle -= (dot < 0) ? (float)(angle1) : -(float)(angle1);
            }
            if (alter) {
                // Recomputed with the same sign that was used in the first pass.
                pos1 = RotateAroundPoint(m_position, around, 0, (dot < 0) ? angle : -angle, out r);
            }
            m_position = pos1;

            Float4x4 m = Float4x4.RotationAxis(Float3.Cross(m_forward, m_up), angle);
            m_forward = Float3.TransformNormal(m_forward, m);
            m_up = Float3.TransformNormal(m_up, m);
            m_needUpdateView = true;
        }

        /// <summary>
        /// Rotates around a point around.
        /// </summary>
        /// <param name="around">The around.</param>
        /// <param name="angle">The angle value.</param>
        public void RotateAroundPointHorizontal(Float3 around, float angle) {
            Float4x4 m;
            Float3 up = new Float3(0, 1, 0);
            Float4x4.RotationAxis(ref up, angle, out m);
            m_forward = Float3.TransformNormal(m_forward, m);
            m_up = Float3.TransformNormal(m_up, m);

            double d;
            Float3 pos = RotateAroundPoint(m_position, around, angle, 0, out d);
            m_position = pos;
            m_needUpdateView = true;
        }

        /// <param name="around"> Around point in RHS </param>
        private static Float3 RotateAroundPoint(Float3 point, Float3 around, float deltaPhi, float deltaTheta,
            out double r) {
            // Swaps to a Z-up frame (y -> -z, z -> y) so theta is measured from the vertical; the
            // result is swapped back below.
            around = new Float3(around.X, -around.Z, around.Y);
            point = new Float3(point.X, -point.Z, point.Y);
            Float3 r1 = new Float3(point.X - around.X, point.Y - around.Y, point.Z - around.Z);
            // If point equals around, r is 0 and the division below gives NaN.
            r = Math.Sqrt(r1.X * r1.X + r1.Y * r1.Y + r1.Z * r1.Z);
            double theta = Math.Acos(r1.Z / r);
            double phi = Math.Atan2(r1.Y, r1.X);
            phi += deltaPhi;
            theta += deltaTheta;
            // A negative polar angle means the point passed over the pole; reflect it and turn phi
            // by pi to stay on the same great circle.
            if (theta < 0) {
                theta = -theta;
                phi += Math.PI;
            }
            r1 = new Float3((float)(r * Math.Sin(theta) * Math.Cos(phi)),
                (float)(r * Math.Sin(theta) * Math.Sin(phi)), (float)(r * Math.Cos(theta)));
            r1 += around;
            r1 = new Float3(r1.X, r1.Z, -r1.Y);
            return r1;
        }
        #endregion

        /// <summary>
        /// Rotates the camera around its forward vector by the screen angle.
        /// </summary>
        public void RotateScreen() {
            Float4x4 m;
            // Rotates by the full ScreenAngle each call, so repeated calls accumulate the roll.
            Float4x4.RotationAxis(ref m_forward, m_screenAngle, out m);
            m_forward = Float3.TransformNormal(m_forward, m);
            m_up = Float3.TransformNormal(m_up, m);
            m_needUpdateView = true;
        }

        /// <summary>
        /// Gets the tilt of the camera.
        /// Where the tilt represents a rotation along the camera's right vector.
        /// </summary>
        /// <returns>The tilt of the camera.</returns>
        public float GetTilt() {
            float result;
            // Clamps up.Y to [-1, 1] so Acos never gets a value drifted past the domain by
            // rounding.
            if (m_up.Y <= -1.0f) {
                result = (float)Math.PI;
            }
            else if (m_up.Y >= 1.0f) {
                result = 0.0f;
            }
            else {
                result = (float)Math.Acos(m_up.Y);
            }

            // we subtract the tilt value if y componant is smaller 
            // because we use the up vector for this calculation (which is perpendicular to the groundplane)
            if (m_forward.Y < 0.0f) {
                result = -result;
            }

            return result;
        }

        /// <summary>
        /// Get the pan of the camera.
        /// Where the pan represents a rotation along the camera's up vector.
        /// </summary>
        /// <returns>The pan of the camera.</returns>
        public float GetPan() {
            float tilt = GetTilt();
            Float3 t = Float3.Cross(m_forward, m_up);

            // Rotate the forward vector back to where the tilt is 0;
            Float4x4 rotate;
            // Undoes the tilt first so the pan can be read from forward.Z alone.
            Float4x4.RotationAxis(ref t, -tilt, out rotate);
            Float3 forward = Float3.TransformNormal(m_forward, rotate);

            float result;
            if (forward.Z <= -1.0f) {
                result = (float)Math.PI;
            }
            else if (forward.Z >= 1.0f) {
                result = 0.0f;
            }
            else {
                result = (float)Math.Acos(forward.Z);
            }

            // Here we check to see if a component of the forward is greater then zero
            // because we use the up vector, this will only work where the up axis is allong that axis
            // and the pan rotation is along the other axis.
            if (m_forward.X * m_up.Y < 0.0f) {
                result = -result;
            }

            return result;
        }

        /// <summary>
        /// Locks the specified view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="projection">The projection.</param>
        public void Lock(ref Float4x4 view, ref Float4x4 projection) {
            // Saves the previous state so nested Lock calls unwind in order through matching
            // Unlock calls.
            m_lockData.Push(new LockData(IsLocked, m_viewMatrix, m_projectionMatrix));

            // lock
            IsLocked = true;
            m_viewMatrix = view;
            m_projectionMatrix = projection;
        }

        /// <summary>
        /// Unlocks this instance.
        /// </summary>
        public void Unlock() {
            // Each Unlock must match one Lock; with no entry left this throws before Pop.
            if (IsLocked == false) {
                throw new InvalidOperationException("Camera must be locked before unlock will be performed.");
            }

            LockData lockData = m_lockData.Pop();

            // Restores the saved matrices, not ones rebuilt from the current position; changes
            // made while locked appear once a dirty matrix is read while unlocked.
            IsLocked = lockData.WasLockedBefore;
            m_viewMatrix = lockData.ViewMatrix;
            m_projectionMatrix = lockData.ProjectionMatrix;
        }
        #region Private members

        #region Constants and Fields
        // Camera info
        private Float3 m_position;
        private Float3 m_forward;
        private Float3 m_up;
        private Float4x4 m_viewMatrix;
        private bool m_needUpdateView;
        private Float4x4 m_projectionMatrix;
        private bool m_needUpdateProjection;
        private float m_Near;
        private float m_Far;
        private float m_width;
        private float m_height;
        private float m_offset;
        #endregion

        /// <summary>
        /// Container class used as a custom stack entry.
        /// </summary>
        private class LockData {
            /// <summary>
            /// Gets a value indicating whether was locked before.
            /// </summary>
            public bool WasLockedBefore { get; private set; }

            /// <summary>
            /// Gets the view matrix.
            /// </summary>
            public Float4x4 ViewMatrix { get; private set; }

            /// <summary>
            /// Gets the projection matrix.
            /// </summary>
            public Float4x4 ProjectionMatrix { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="LockData"/> class.
            /// </summary>
            /// <param name="wasLockedBefore">if set to <c>true</c> [was locked before].</param>
            /// <param name="viewMatrix">The view matrix.</param>
            /// <param name="projectionMatrix">The projection matrix.</param>
            public LockData(bool wasLockedBefore, Float4x4 viewMatrix, Float4x4 projectionMatrix) {
                WasLockedBefore = wasLockedBefore;
                ViewMatrix = viewMatrix;
                ProjectionMatrix = projectionMatrix;
            }
        }

        #endregion
        #region Public Types

        /// <summary>
        /// Different supported projection types
        /// </summary>
        public enum ProjectionType {
            /// <summary>
            /// Orthogonal projection
            /// </summary>
            Orthogonal,

            /// <summary>
            /// Perspective projection
            /// </summary>
            Perspective
        } ;

        #endregion
    }
}
