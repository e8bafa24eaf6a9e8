/*
 * A two-viewport stereo camera. Viewports 0 and 1 differ only in eye position, shifted by
 * DepthAmount along plus and minus Cross(Direction, Up), and both eyes look along Direction. The
 * projection fits near and far from the center Position, not from either eye, and applies the same
 * Offset term as PerspectiveCamera. Any viewport index other than 0 or 1 throws.
 */
using System;
using GalmeRel;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Scene
{
    public class StereoscopicCamera : BaseCamera
    {
        public override float MinNearDistance
        {
            get { return 50.0f; }
        }

        public override float MaxFarDistance
        {
            get { return 1.5E+6f; }
        }

        public float Offset { get; set; }

        public bool IsHorizontal { get; set; }

        public bool KeepAspectRatio { get; set; }

        public float DepthAmount { get; set; }

        public StereoscopicCamera(RenderView renderView) : base(renderView)
        {
            IsHorizontal = true;
            // DepthAmount is the distance of each eye from Position along the side axis.
            DepthAmount = 18f;
        }

        public override void CalculateViewMatrix(int viewportIndex, out Float4x4 view)
        {
            if (viewportIndex != 0 && viewportIndex != 1) throw new ArgumentOutOfRangeException("viewportIndex");
            // The side axis is not normalized here, so each eye's shift is DepthAmount times the
            // length of this cross product.
            Float3 relativeRight = Float3.Cross(Direction, Up);
            Float3 positionChased;
            switch (viewportIndex)
            {
                case 0:
                    positionChased = Position + DepthAmount * relativeRight;
                    break;

                case 1:
                    // Eye 1 sits at -DepthAmount, so the eyes are 2 * DepthAmount apart and
                    // centered on Position.
                    positionChased = Position - DepthAmount * relativeRight;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            Float3 target = positionChased + Direction;
            view = Float4x4.LookAtLH(positionChased, target, Up);
        }

        public override void CalculateProjectionMatrixNearFarPlanes(int viewportIndex,
            BoundingSphere sceneBounds, out Float4x4 proj, out float zNear, out float zFar)
        {
            if (viewportIndex != 0 && viewportIndex != 1) throw new ArgumentOutOfRangeException("viewportIndex");
            int viewportWidth = RenderView.Info.Viewports[viewportIndex].Width;
            int viewportHeight = RenderView.Info.Viewports[viewportIndex].Height;
            
            // For a 1920 by 1080 viewport: KeepAspectRatio gives 1.778, horizontal gives 960 /
            // 1080 ≈ 0.889, and vertical gives 1920 / 540 ≈ 3.556.
            float aspectRatio = KeepAspectRatio ? (float) viewportWidth/viewportHeight
                : IsHorizontal ? (viewportWidth/2f)/viewportHeight : viewportWidth/(viewportHeight/2f);

            // Measured from Position, so both eyes get identical near and far planes.
            zNear = MathF.Max(Float3.Distance(Position, sceneBounds.Center) - sceneBounds.Radius, MinNearDistance);
            zFar = MathF.Min(Float3.Distance(Position, sceneBounds.Center) + sceneBounds.Radius, MaxFarDistance);
            Float4x4.PerspectiveFovLH(AngleOfView, aspectRatio, zNear, zFar, out proj);
            proj.M32 = -Offset * 2f * MinNearDistance * MathF.Tan(AngleOfView / 2f);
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
