/*
 * A perspective camera with a single viewport. The view matrix is a left-handed look-at from
 * Position toward Position + Direction. The projection uses AngleOfView and the viewport's aspect
 * ratio. Near and far are fitted to the scene bounding sphere and clamped to MIN_NEAR_DISTANCE and
 * MAX_FAR_DISTANCE. Offset then overwrites M32 of the projection. The protected overload takes an
 * explicit aspect ratio so subclasses can supply their own, as the offscreen tiled camera does.
 */
using System;

namespace Priteza.JALRILIO.Scene
{
    using GalmeRel;
    using Priteza.JALRILIO.Views;

    public class PerspectiveCamera : BaseCamera
    {
        public const float MIN_NEAR_DISTANCE = 50.0f;

        public const float MAX_FAR_DISTANCE = 1.5E+6f;

        public override float MinNearDistance
        {
            get { return MIN_NEAR_DISTANCE; }
        }

        public override float MaxFarDistance
        {
            get { return MAX_FAR_DISTANCE; }
        }

        public float Offset { get; set; }

        public PerspectiveCamera(RenderView renderView) : base(renderView) {}

        public override void CalculateViewMatrix(int viewportIndex, out Float4x4 view)
        {
            if (viewportIndex != 0) throw new ArgumentOutOfRangeException("viewportIndex");
            Float3 target = Position + Direction;
            view = Float4x4.LookAtLH(Position, target, Up);
        }

        public override void CalculateProjectionMatrixNearFarPlanes(int viewportIndex, BoundingSphere sceneBounds, out Float4x4 proj, out float zNear, out float zFar)
        {
            if (viewportIndex != 0) throw new ArgumentOutOfRangeException("viewportIndex");
            // A 1920 by 1080 viewport gives 1.777…; a zero height gives an infinite or NaN ratio,
            // since float division does not throw.
            int viewportWidth = RenderView.Info.Viewports[viewportIndex].Width;
            int viewportHeight = RenderView.Info.Viewports[viewportIndex].Height;
            float aspectRatio = (float)viewportWidth / viewportHeight;
            CalculateProjectionMatrixNearFarPlanes(sceneBounds, aspectRatio, out proj, out zNear, out zFar);
        }

        /// <summary>
        /// Shared by the viewport overload and OffscreenPerspectiveTiledCamera, which adds tile
        /// scaling afterwards and so relies on this order of steps.
        /// </summary>
        protected void CalculateProjectionMatrixNearFarPlanes(BoundingSphere sceneBounds, float aspectRatio, out Float4x4 proj, out float zNear, out float zFar)
        {
            // Camera 500 from the center of a sphere with radius 100: near = 400, far = 600. With
            // the camera inside the sphere, near falls back to 50. The far plane never exceeds
            // 1.5e6.
            zNear = MathF.Max(Float3.Distance(Position, sceneBounds.Center) - sceneBounds.Radius, MinNearDistance);
            zFar = MathF.Min(Float3.Distance(Position, sceneBounds.Center) + sceneBounds.Radius, MaxFarDistance);
            Float4x4.PerspectiveFovLH(AngleOfView, aspectRatio, zNear, zFar, out proj);
            // Overwrites whatever PerspectiveFovLH put in M32. It scales with MinNearDistance, not
            // the fitted zNear. Offset 0.1 at AngleOfView π/2 gives M32 = -0.1 * 2 * 50 * tan(π/4)
            // = -10.
            proj.M32 = -Offset * 2f * MinNearDistance * MathF.Tan(AngleOfView / 2f);
        } 

        /// <summary>
        /// Repeats the steps of the two calculation methods inline instead of calling them. An edit
        /// to either of those needs the same edit here, or this string stops matching the matrices
        /// actually used.
        /// </summary>
        public override string GetViewProjectionMatrixString(int viewportIndex, BoundingSphere sceneBounds)
        {
            if (viewportIndex != 0) throw new ArgumentOutOfRangeException("viewportIndex");
            int viewportWidth = RenderView.Info.Viewports[viewportIndex].Width;
            int viewportHeight = RenderView.Info.Viewports[viewportIndex].Height;
            float aspectRatio = (float)viewportWidth / viewportHeight;
            
            Float4x4 proj;
            var zNear = MathF.Max(Float3.Distance(Position, sceneBounds.Center) - sceneBounds.Radius, MinNearDistance);
            var zFar = MathF.Min(Float3.Distance(Position, sceneBounds.Center) + sceneBounds.Radius, MaxFarDistance);
            Float4x4.PerspectiveFovLH(AngleOfView, aspectRatio, zNear, zFar, out proj);
            proj.M32 = -Offset * 2f * MinNearDistance * MathF.Tan(AngleOfView / 2f);

            Float3 target = Position + Direction;
            Float4x4 view = Float4x4.LookAtLH(Position, target, Up);
            var transformMatr = view * proj;

            // The sixteen elements print row by row, M11 to M44, one per line between the BEGIN
            // and END markers. Commas become dots, so a culture with decimal commas still prints
            // "0.5".
            return string.Format("---- CalculateViewMatrixBEGIN ----\n {0:R},\n {1:R},\n {2:R},\n {3:R},\n {4:R},\n {5:R},\n {6:R},\n {7:R},\n {8:R},\n {9:R},\n {10:R},\n {11:R},\n {12:R},\n {13:R},\n {14:R},\n {15:R}\n ---- CalculateViewMatrixEND----",
                transformMatr.M11.ToString().Replace(",", "."),
                transformMatr.M12.ToString().Replace(",", "."),
                transformMatr.M13.ToString().Replace(",", "."),
                transformMatr.M14.ToString().Replace(",", "."),
                transformMatr.M21.ToString().Replace(",", "."),
                transformMatr.M22.ToString().Replace(",", "."),
                transformMatr.M23.ToString().Replace(",", "."),
                transformMatr.M24.ToString().Replace(",", "."),
                transformMatr.M31.ToString().Replace(",", "."),
                transformMatr.M32.ToString().Replace(",", "."),
                transformMatr.M33.ToString().Replace(",", "."),
                transformMatr.M34.ToString().Replace(",", "."),
                transformMatr.M41.ToString().Replace(",", "."),
                transformMatr.M42.ToString().Replace(",", "."),
                transformMatr.M43.ToString().Replace(",", "."),
                transformMatr.M44.ToString().Replace(",", "."));
        }

    }
}
