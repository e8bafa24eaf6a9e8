/*
 * Wraps a BaseCamera and passes its render view, position, direction, up vector, angle of view and
 * matrix calculations straight through. When VelocityInfo is set, it also multiplies the camera's
 * projection matrix by that viewport's offset matrix. zNear and zFar are returned unchanged.
 */
using GalmeRel;

using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Scene
{
    public class CameraInfoProvider
    {
        private readonly BaseCamera m_camera;

        public RenderView RenderView
        {
            get { return m_camera.RenderView; }
        }

        public Float3 Position
        {
            get { return m_camera.Position;}
        }

        public Float3 Direction
        {
            get { return m_camera.Direction; }
        }
        public Float3 Up
        {
            get { return m_camera.Up; }
        }

        public IVelocityInfo VelocityInfo { get; set; }

        public CameraInfoProvider(BaseCamera camera)
        {
            m_camera = camera;
        }

        public void CalculateViewMatrix(int viewportIndex, out Float4x4 view)
        {
            m_camera.CalculateViewMatrix(viewportIndex, out view);
        }

        public float AngleOfView
        {
            get { return m_camera.AngleOfView; }
        }

        public void CalculateProjectionMatrixNearFarPlanes(int viewportIndex, BoundingSphere sceneBounds, out Float4x4 proj, out float zNear, out float zFar)
        {
            m_camera.CalculateProjectionMatrixNearFarPlanes(viewportIndex,
                sceneBounds, out proj, out zNear, out zFar);

            if (VelocityInfo != null)
            {
                // OffsetMatrix is indexed by viewport, so it must hold an entry for every
                // viewportIndex passed in. proj * jittering applies the offset after the camera's
                // projection, the same left-to-right order as view * proj in the cameras.
                Float4x4 jittering = VelocityInfo.OffsetMatrix[viewportIndex];
                proj = proj * jittering;
            }
    }
    }
}
