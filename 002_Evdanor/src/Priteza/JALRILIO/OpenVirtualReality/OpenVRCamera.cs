/*
 * Supplies per-eye view and projection matrices for a headset. Each view matrix combines the
 * engine camera's flattened position and OpenVRCore.InitialRotation with the inverse of that eye's
 * tracked pose. View matrices are cached until InvalidateMatrix, which OpenVRCore calls after each
 * submitted frame. Projections come from the runtime for near and far planes fitted to the scene
 * bounds, are cached per bounds, and are cleared by the same call.
 */
using Valve.VR;
using Priteza.JALRILIO.OpenVirtualReality;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using Float4x4 = GalmeRel.Float4x4;
using System.Collections.Generic;
using GalmeRel;

namespace Priteza.JALRILIO.OpenVirtualReality
{
    public class OpenVRCamera : BaseCamera
    {
        private readonly OpenVRCore _openVrCore;
        private Float4x4 _view_l;
        private Float4x4 _view_r;

        public override bool IsVR()
        {
            return true;
        }

        public override float MinNearDistance { get; } = 50.0f;

        public override float MaxFarDistance { get; } = 1.5e+6f;

        /// <summary>
        /// The fitted planes depend on Position, which can change between frames, so
        /// InvalidateMatrix empties this cache together with the view matrices.
        /// </summary>
        private readonly Dictionary<BoundingSphere, OptimalProjectionParameters> _optimalProjectionParameters =
          new Dictionary<BoundingSphere, OptimalProjectionParameters>();

        public OpenVRCamera(RenderView renderView, OpenVRCore openVrCore) : base(renderView)
        {
            _openVrCore = openVrCore;
        }

        /// <summary>
        /// Index 1 selects the right eye and every other index the left; both eyes are rebuilt
        /// together while the flag is set.
        /// </summary>
        public override void CalculateViewMatrix(int viewportIndex, out Float4x4 view)
        {
            if (InvalidateViewMatrix)
            {
                CalculateMatrix();
            }

            view = viewportIndex == 1 ? _view_r : _view_l;
        }

        public override void CalculateProjectionMatrixNearFarPlanes(int viewportIndex, BoundingSphere sceneBounds,
          out Float4x4 proj, out float zNear, out float zFar)
        {
            OptimalProjectionParameters projectionParameters = null;
            if (!_optimalProjectionParameters.ContainsKey(sceneBounds))
            {
                projectionParameters = CalculateOptimalProjectionParameters(sceneBounds);
                _optimalProjectionParameters.Add(sceneBounds, projectionParameters);
            }
            else
            {
                projectionParameters = _optimalProjectionParameters[sceneBounds];
            }

            zNear = projectionParameters.zNear;
            zFar = projectionParameters.zFar;

            // Here index 0 selects the left eye and every other index the right.
            if (viewportIndex == 0)
            {
                proj = projectionParameters.m_leftProj;
            }
            else
            {
                proj = projectionParameters.m_rightProj;
            }
        }

        /// <summary>
        /// Formats view * projection of the eye's viewport as <see cref="BaseCamera.FormatViewProjectionMatrix"/> does.
        /// </summary>
        public override string GetViewProjectionMatrixString(int viewportIndex, BoundingSphere sceneBounds)
        {
            CalculateViewMatrix(viewportIndex, out Float4x4 view);
            CalculateProjectionMatrixNearFarPlanes(viewportIndex, sceneBounds, out Float4x4 proj, out _, out _);
            return FormatViewProjectionMatrix(view * proj);
        }

        /// <summary>
        /// The planes hug the bounding sphere as seen from Position, clamped to MinNearDistance and
        /// MaxFarDistance. At 1000 units from the centre with radius 300, zNear = 700 and zFar =
        /// 1300. From inside the sphere, at 100 units, zNear falls back to 50.
        /// </summary>
        private OptimalProjectionParameters CalculateOptimalProjectionParameters(BoundingSphere sceneBounds)
        {
            float zNear = MathF.Max(Float3.Distance(Position, sceneBounds.Center) - sceneBounds.Radius,
              MinNearDistance);
            float zFar = MathF.Min(Float3.Distance(Position, sceneBounds.Center) + sceneBounds.Radius, MaxFarDistance);
            return new OptimalProjectionParameters()
            {
                m_leftProj = _openVrCore.GetHMDMatrixProjectionEye(EVREye.Eye_Left, zNear, zFar),
                m_rightProj = _openVrCore.GetHMDMatrixProjectionEye(EVREye.Eye_Right, zNear, zFar),
                zNear = zNear,
                zFar = zFar
            };
        }

        public void InvalidateMatrix()
        {
            InvalidateViewMatrix = true;
            _optimalProjectionParameters.Clear();
        }

        private bool InvalidateViewMatrix { get; set; }

        public void CalculateMatrix()
        {
            EVREye _eye = EVREye.Eye_Left;
            _view_l = CalculateViewMatrix(_eye);
            _eye = EVREye.Eye_Right;
            _view_r = CalculateViewMatrix(_eye);
            InvalidateViewMatrix = false;
        }

        /// <summary>
        /// Builds a neutral view looking along +X from Position with its Y set to 0, turned by
        /// InitialRotation, then multiplies it by the inverse of the tracked eye pose. As a result,
        /// height and head orientation come only from tracking.
        /// </summary>
        private Float4x4 CalculateViewMatrix(EVREye eye)
        {
            Float4x4 view = _openVrCore.GetHMDViewEyeMatrix(eye);

            Float3 oldPos = Position;
            Position = new Float3(Position.X, 0, Position.Z);

            Float3 newViewDir = Position + Float3.UnitX; // Осматриваемая точка - вперед по X.
            Float4x4 neutralView = Float4x4.LookAtLH(Position, newViewDir, Float3.UnitY) * _openVrCore.InitialRotation;

            // Position is restored at once, so the flattening never shows outside this method.
            Position = oldPos;

            view.Invert();
            return neutralView * view;
        }

        /// <summary>
        /// One cached result per scene bounds: both eye projections and the planes they were built
        /// with.
        /// </summary>
        private class OptimalProjectionParameters
        {
            public Float4x4 m_leftProj;
            public Float4x4 m_rightProj;
            public float zNear;
            public float zFar;
        }
    }
}
