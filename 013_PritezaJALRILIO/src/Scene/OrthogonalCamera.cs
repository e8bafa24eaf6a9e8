/*
 * An orthographic camera with a single viewport, whose view volume measures OrthogonalWidth by
 * OrthogonalHeight. Near and Far start as NaN, meaning automatic. In that case the near and far
 * planes are fitted to the scene sphere and clamped to MinNearDistance and MaxFarDistance. A
 * number set in either property is used as given. IsReversed, true by default, picks the
 * left-handed ortho builder over the right-handed one.
 */
using System;

namespace Priteza.JALRILIO.Scene
{
    using GalmeRel;
    using Priteza.JALRILIO.Views;

    public class OrthogonalCamera : BaseCamera
    {
        public override float MinNearDistance
        {
            get { return 50.0f; }
        }

        public override float MaxFarDistance
        {
            get { return 1.5E+6f; }
        }

        /// <summary>
        /// Passed straight to the ortho builder as the volume size in view space; both default to
        /// 1.
        /// </summary>
        public int OrthogonalWidth { get; set; }
        
        public int OrthogonalHeight { get; set; }

        public float Near { get; set; }
        
        public float Far { get; set; }

        public bool IsReversed { get; set; }

        public OrthogonalCamera(RenderView renderView) : base(renderView)
        {
            IsReversed = true;
            OrthogonalWidth = 1;
            OrthogonalHeight = 1;
            // NaN marks "not set" and is tested with float.IsNaN, because NaN never compares equal
            // to itself.
            Near = float.NaN;
            Far = float.NaN;
        }

        public override void CalculateViewMatrix(int viewportIndex, out Float4x4 view)
        {
            // Only viewport 0 exists; any other index throws.
            if (viewportIndex != 0) throw new ArgumentOutOfRangeException("viewportIndex");
            Float3 target = Position + Direction;
            view = Float4x4.LookAtLH(Position, target, Up);
        }

        public override void CalculateProjectionMatrixNearFarPlanes(int viewportIndex, BoundingSphere sceneBounds, out Float4x4 projectMatrix, out float zNear, out float zFar)
        {
            if (viewportIndex != 0) throw new ArgumentOutOfRangeException("viewportIndex");

            // Camera 1000 from the sphere center with radius 200: auto near = max(800, 50) = 800,
            // auto far = min(1200, 1.5e6) = 1200. With the camera inside the sphere, near drops to
            // 50.
            zNear = float.IsNaN(Near) ? Math.Max(Float3.Distance(Position, sceneBounds.Center) - sceneBounds.Radius, MinNearDistance) : Near;
            zFar = float.IsNaN(Far) ? Math.Min(Float3.Distance(Position, sceneBounds.Center) + sceneBounds.Radius, MaxFarDistance) : Far;

            if (IsReversed) Float4x4.OrthoLH(OrthogonalWidth, OrthogonalHeight, zNear, zFar, out projectMatrix);
            else Float4x4.OrthoRH(OrthogonalWidth, OrthogonalHeight, zNear, zFar, out projectMatrix);
        }

        /// <summary>
        /// Formats view * projection of the viewport as <see cref="BaseCamera.FormatViewProjectionMatrix"/> does.
        /// </summary>
        public override string GetViewProjectionMatrixString(int viewportIndex, BoundingSphere sceneBounds)
        {
            CalculateViewMatrix(viewportIndex, out Float4x4 view);
            // Near and far are discarded; only view * proj is formatted.
            CalculateProjectionMatrixNearFarPlanes(viewportIndex, sceneBounds, out Float4x4 proj, out _, out _);
            return FormatViewProjectionMatrix(view * proj);
        }
    }
}
