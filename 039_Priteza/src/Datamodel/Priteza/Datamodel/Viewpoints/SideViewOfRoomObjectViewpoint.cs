/*
 * Computes a viewpoint that shows a group of room objects from in front of and to the side of the
 * group. The group's combined bounding box is built once, on first use, and drives every distance,
 * height and look-at point. Recreate first checks whether the given camera already sees every box
 * corner and stands near the ideal spot. If so, it copies the camera. Otherwise it computes a
 * position and a look-at point, moves the camera there so LookAt derives the orientation, copies
 * that pose and restores the camera from a clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalmeRel;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Priteza.Datamodel.Viewpoints
{
    public class SideViewOfRoomObjectViewpoint : global::Priteza.Datamodel.Viewpoints.AutoViewpointEx
    {
        #region Fields

        /// <summary>
        /// This is the caller's list itself, not a copy, and the box cached from it is not rebuilt
        /// if the list changes later.
        /// </summary>
        private List<RoomObject> m_roomObjectsOfGroup;
        private readonly Camera m_camera;
        private BoundingBox m_groupOfRoomObjectsBoundingBox;
        private double m_DistanceCoeff;

        private const int MaxEyeHeight = 1400;
        private const int MinEyeHeight = 1000;
        #endregion

        #region Properties
        /// <summary>
        /// The box is built lazily on first access and then reused for the life of the instance; an
        /// empty group yields the box as newly constructed.
        /// </summary>
        private BoundingBox GroupOfRoomObjectsBoundingBox
        {
            get
            {
                if (m_groupOfRoomObjectsBoundingBox == null)
                {
                    m_groupOfRoomObjectsBoundingBox = GetBoundingForGroupOfRoomObjects(m_roomObjectsOfGroup);
                }
                return m_groupOfRoomObjectsBoundingBox;
            }
        }

        /// <summary>
        /// The coefficient is 1.5 when the group is at least MaxEyeHeight (1400) tall and 2
        /// otherwise; it multiplies the viewing distance.
        /// </summary>
        private double DistanceCoeff
        {
            get
            {
                if (GroupOfRoomObjectsBoundingBox.SizeZ >= MaxEyeHeight)
                {
                    m_DistanceCoeff = 1.5;
                }
                else
                {
                    m_DistanceCoeff = 2;
                }
                return m_DistanceCoeff;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SideViewOfRoomObjectViewpoint"/> class.
        /// </summary>
        public SideViewOfRoomObjectViewpoint(List<RoomObject> roomObjectsOfGroup, Camera camera)
            : base("SideViewOfRoomObject")
        {
            if (roomObjectsOfGroup == null)
            {
                throw new ArgumentNullException("roomObject");
            }

            m_roomObjectsOfGroup = roomObjectsOfGroup;
            m_camera = camera;
        }

        public override bool IsEnabled(global::Priteza.Datamodel.Architect.Room room)
        {
            return false;
        }

        private BoundingBox GetBoundingForGroupOfRoomObjects(List<RoomObject> roomObjectsOfGroup)
        {
            BoundingBox bounding = new BoundingBox();
            foreach (RoomObject roomObject in roomObjectsOfGroup)
            {
                bounding.Add(roomObject.GetBoundingBox());
            }
            return bounding;
        }

        public override void Recreate(global::Priteza.Datamodel.Architect.Room room)
        {
            // Prefers the first object that has transformable geometry and falls back to the first
            // object; its connector decides how the side direction is found.
            RoomObject roomObject =
                 m_roomObjectsOfGroup.Where(s => s.GetTransformableGeometries().Any()).ToList().FirstOrDefault();
            if (roomObject == null)
            {
                roomObject = m_roomObjectsOfGroup.FirstOrDefault();
            }
            // When the camera already frames the whole group from near the ideal spot, its pose is
            // copied unchanged.
            if (IsCameraNearToViewpoint())
            {
                Assign(m_camera);
            }
            else
            {
                global::Priteza.Geom3D.Point3D cameraLookAtToShowRoomObject = GetCameraLookAtToShowRoomObject(roomObject, MaxEyeHeight);

                global::Priteza.Geom3D.Point3D cameraPostionToShowRoomObject = GetCameraPostionToShowRoomObject(roomObject, m_camera, MaxEyeHeight,
                                                                                    MinEyeHeight, DistanceCoeff);

                // The camera is shared with the caller, so it is cloned before being moved and
                // restored only after Assign has copied the temporary pose; reordering these steps
                // would leave the caller's camera moved or copy the wrong pose.
                Camera cameraClone = m_camera.Clone();

                m_camera.Location = cameraPostionToShowRoomObject;
                m_camera.LookAt(cameraLookAtToShowRoomObject);
                Assign(m_camera);

                m_camera.Assign(cameraClone);
            }
        }

        /// <summary>
        /// Определяет, не стоит ли камера в идеальной точке для объекта и видит ли камера его на 100%
        /// </summary>
        public bool IsCameraNearToViewpoint()
        {
            RoomObject roomObject =
                m_roomObjectsOfGroup.Where(s => s.GetTransformableGeometries().Any()).ToList().FirstOrDefault();
            if (roomObject == null)
            {
                roomObject = m_roomObjectsOfGroup.FirstOrDefault();
            }
            // Both tests must pass: every box corner lies inside the current frustum, and the
            // camera is within tolerance of the ideal spot.
            if (IsCameraCanObserveRoomObject() &&
                    IsCameraNearToViewpointLocation(roomObject, m_camera, DistanceCoeff))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests each corner of the group's box, converted to single precision, against the camera
        /// frustum and returns false at the first corner outside it.
        /// </summary>
        public bool IsCameraCanObserveRoomObject()
        {
            Frustum frustum = GetCameraFrustum();
            float[] distances = null;
            List<Float3> testPoints = GroupOfRoomObjectsBoundingBox.CornerPoints.Select(s => new Float3((float)s.X, (float)s.Y, (float)s.Z)).ToList();
            foreach (var point in testPoints)
            {
                if (!frustum.IsPointInside(point, out distances))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Определяет, не стоит ли камера в точке с которой хорошо видно объект (в точке, которую мы вычисляем в методе "GetCameraPostionToShowRoomObject")
        /// </summary>
        public bool IsCameraNearToViewpointLocation(RoomObject roomObject, Camera camera, double distanceCoeff)
        {
            SideFaceConnector connector;
            if ((connector = roomObject.Connector as SideFaceConnector) != null)
            {
                double distanceFromCenterXToCamera = GetDistanceFromCenterXToCamera(roomObject, camera, distanceCoeff);

                Vector3D forwardVector = GetRoomObjectForwardVector(roomObject, connector);

                // The ideal spot lies straight in front of the group's center at the viewing
                // distance, without the sideways shift that Recreate adds.
                Point3D idealCameraLocation = GroupOfRoomObjectsBoundingBox.CenterPoint + forwardVector * distanceFromCenterXToCamera;

                // The tolerance equals the viewing distance itself, so any camera within that
                // radius of the ideal spot counts as near; objects without a side-face connector
                // always return false.
                double distanceEpsilon = distanceFromCenterXToCamera;

                if (camera.Location.Distance(idealCameraLocation) <= distanceEpsilon)
                {
                    return true;
                }
            }
            return false;
        }

        global::Priteza.Geom3D.Point3D GetCameraLookAtToShowRoomObject(RoomObject roomObject, int maxEyeHeight)
        {
            global::Priteza.Geom3D.Point3D cameraLookAt = new global::Priteza.Geom3D.Point3D();
            cameraLookAt.X = GroupOfRoomObjectsBoundingBox.CenterPoint.X;
            cameraLookAt.Y = GroupOfRoomObjectsBoundingBox.CenterPoint.Y;

            // The look-at point is centered on the box in X and Y. Its height is 1400 for groups
            // at least that tall and the box's top otherwise.
            if (GroupOfRoomObjectsBoundingBox.SizeZ >= maxEyeHeight)
            {
                cameraLookAt.Z = maxEyeHeight;
            }
            else if (GroupOfRoomObjectsBoundingBox.SizeZ < maxEyeHeight)
            {
                cameraLookAt.Z = GroupOfRoomObjectsBoundingBox.MaxZ;
            }
            return cameraLookAt;
        }

        global::Priteza.Geom3D.Point3D GetCameraPostionToShowRoomObject(RoomObject roomObject, Camera camera, int maxEyeHeight,
                                                int minObjectHeight, double distanceCoeff)
        {
            global::Priteza.Geom3D.Point3D cameraPosition = new global::Priteza.Geom3D.Point3D();
            if (roomObject != null)
            {
                //расстояние от центра Х до позиции камеры
                var distanceFromCenterXToCamera = GetDistanceFromCenterXToCamera(roomObject, camera, distanceCoeff);

                //отклонение камеры на Х от цента объекта по оси Y
                var offsetY = GroupOfRoomObjectsBoundingBox.SizeY * 1.3;

                // The sideways shift is 1.3 times the group's Y size; for example, 1000 gives
                // 1300.
                SideFaceConnector connector;
                if ((connector = roomObject.Connector as SideFaceConnector) != null)
                {
                    Vector3D forwardVector = GetRoomObjectForwardVector(roomObject, connector);
                    Vector3D rightVector = GetRightVector(forwardVector) * offsetY;

                    // With a side-face connector, the camera goes forward from the box center by
                    // the viewing distance and then sideways by the shift; only X and Y are taken.
                    global::Priteza.Geom3D.Point3D tempCameraPosition = GroupOfRoomObjectsBoundingBox.CenterPoint + forwardVector * distanceFromCenterXToCamera;
                    tempCameraPosition = tempCameraPosition + rightVector;

                    cameraPosition.X = tempCameraPosition.X;
                    cameraPosition.Y = tempCameraPosition.Y;
                }
                //объекты без коннекторов (напр. RoomObjectDuplicate)
                else
                {
                    // Without a connector, the distance is added along +X and the shift along +Y.
                    cameraPosition.X = GroupOfRoomObjectsBoundingBox.CenterPoint.X + distanceFromCenterXToCamera;
                    cameraPosition.Y = GroupOfRoomObjectsBoundingBox.CenterPoint.Y + offsetY;
                }
                // The height is 1400 when the group is taller than MinEyeHeight (1000), and 1.8
                // times the group's height otherwise; for example, 600 gives 1080. A null object
                // leaves the returned point at its default.
                if (GroupOfRoomObjectsBoundingBox.SizeZ > minObjectHeight)
                {
                    cameraPosition.Z = maxEyeHeight;
                }
                else
                {
                    cameraPosition.Z = GroupOfRoomObjectsBoundingBox.SizeZ + GroupOfRoomObjectsBoundingBox.SizeZ * 0.8;
                }
            }
            return cameraPosition;
        }

        global::Priteza.Geom3D.Vector3D GetRoomObjectForwardVector(RoomObject roomObject, SideFaceConnector connector)
        {
            // The face normal is rotated by the object's angle, converted from degrees, and then
            // negated; the result is flat, with zero Z.
            var vector = -1d * (connector.Face.Normal.Rotate(MathF.DegreesToRadians((float)roomObject.Angle)));
            return new global::Priteza.Geom3D.Vector3D(vector, 0);
        }

        double GetDistanceFromCenterXToCamera(RoomObject roomObject, Camera camera, double distanceCoeff)
        {
            // The distance fits the larger of width and height into the angle of view, adds half
            // the width and multiplies by the coefficient. For example, SizeX 2000, SizeZ 900 and
            // angle π/3 give (1000 / tan(π/6) + 1000) × 2 ≈ (1732 + 1000) × 2 = 5464.
            return (Math.Max(GroupOfRoomObjectsBoundingBox.SizeZ, GroupOfRoomObjectsBoundingBox.SizeX) / 2f / Math.Tan((float)camera.AngleOfView / 2f) +
                    GroupOfRoomObjectsBoundingBox.SizeX / 2f) * distanceCoeff;
        }

        Vector3D GetRightVector(Vector3D forwardVector)
        {
            Vector3D vecUp = new Vector3D(0, 0, 1);
            // Up × forward gives a horizontal perpendicular; for example, forward (1,0,0) yields
            // (0,1,0).
            Vector3D rightVector = global::Priteza.Geom3D.Vector3D.Cross(vecUp, forwardVector);
            rightVector.Normalize();
            return rightVector;
        }

        /// <summary>
        /// Builds camera frustum.
        /// </summary>
        private Frustum GetCameraFrustum()
        {
            var angle = m_camera.AngleOfView;
            // The aspect ratio is fixed at 1, so the test frustum is as wide as it is tall
            // whatever the viewport.
            var k = 1f;
            Float4x4 projectionMatrix;
            Float4x4.PerspectiveFovLH((float)angle, k, m_camera.Near, m_camera.Far, out projectionMatrix);
            Float4x4 viewMatrix;
            var eye = new Float3((float)m_camera.Location.X, (float)m_camera.Location.Y, (float)m_camera.Location.Z);
            Vector3D cameraUp, cameraView;

            // Forward and up come from the camera's tilt and pan, and the look-at target is one
            // unit along forward from the eye.
            Camera.CalculateUpForward(m_camera.Tilt, m_camera.Pan, out cameraUp, out cameraView);
            var forward = new Float3((float)cameraView.X, (float)cameraView.Y, (float)cameraView.Z);
            var up = new Float3((float)cameraUp.X, (float)cameraUp.Y, (float)cameraUp.Z);
            var at = eye + forward;

            Float4x4.LookAtLH(ref eye, ref at, ref up, out viewMatrix);
            return Frustum.FromViewProjection(ref viewMatrix, ref projectionMatrix);
        }
    }
}
