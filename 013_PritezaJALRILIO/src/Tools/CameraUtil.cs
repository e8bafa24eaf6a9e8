/*
 * Static helpers that move and turn a BaseCamera by writing its Position, Direction and Up
 * directly. Translations step along the camera's own axes, along the horizontal parts of those
 * axes, or along world Y. Rotations turn about Up, about world Y, or about the side axis
 * Cross(Direction, Up), and changes in tilt are clamped using GetTilt. Orbiting around a pivot
 * goes through RotateAroundPoint, which works in a spherical frame whose polar axis is world Y.
 * The orientation is then turned by the same angle.
 */
using System;
using Priteza.JALRILIO.Scene;
using GalmeRel;

namespace Priteza.JALRILIO.Tools
{
    public static class CameraUtil
    {
        /// <summary>
        /// Just under ±π/2 (π/2 ≈ 1.5707963), so tilt stops short of straight up or straight down.
        /// </summary>
        private const float MIN_TILT = -1.5707953f;
        private const float MAX_TILT = 1.5707953f;

        public static void Forward(BaseCamera camera, float stepValue)
        {
            camera.Position += stepValue * camera.Direction;
        }

        public static void Move(BaseCamera camera, Float3 direction, float distance)
        {
            camera.Position += distance*direction;
        }

        public static void ForwardHorizontal(BaseCamera camera, float stepValue)
        {
            // Y is dropped and the rest renormalized, so the step is a full stepValue horizontally
            // at any pitch. Direction (0.6, 0.8, 0) becomes (1, 0, 0), and step 5 adds 5 to X.
            Float3 flatDirection = new Float3(camera.Direction.X, 0, camera.Direction.Z);
            flatDirection = flatDirection.Normalize();
            Float3 move = new Float3(stepValue*flatDirection.X, 0, stepValue*flatDirection.Z);
            camera.Position += move;
        }

        public static void Up(BaseCamera camera, float stepValue)
        {
            camera.Position += stepValue*camera.Up;
        }

        public static void UpVertical(BaseCamera camera, float stepValue)
        {
            // Uses world Y, unlike Up, which steps along the camera's own Up vector.
            camera.Position = new Float3(camera.Position.X, camera.Position.Y + stepValue, camera.Position.Z);
        }

        public static void Left(BaseCamera camera, float stepValue)
        {
            Float3 sideAxis = Float3.Cross(camera.Direction, camera.Up);
            // Don't need to normalize Direction and Up because they are alwasys normalized.
            camera.Position -= stepValue * sideAxis;
        }

        public static void LeftHorizontal(BaseCamera camera, float stepValue)
        {
            Float3 sideAxis = Float3.Cross(camera.Direction, camera.Up);
            // Y is dropped without renormalizing, so on a rolled camera the step is shorter. A
            // side axis of (0.8, 0.6, 0) moves X by only 0.8 * stepValue.
            Float3 move = new Float3(stepValue *sideAxis.X, 0, stepValue *sideAxis.Z);
            // Don't need to normalize Direction and Up because they are alwasys normalized.
            camera.Position -= move;
        }

        public static void RotateLeft(BaseCamera camera, float angle)
        {
            // Rotating about Up leaves Up unchanged, so only Direction is updated.
            Float4x4 matrix = Float4x4.RotationAxis(camera.Up, angle);
            camera.Direction = Float3.TransformNormal(camera.Direction, matrix);
        }

        public static void RotateUp(BaseCamera camera, float angle)
        {
            float tilt = GetTilt(camera);
            float resultingTilt = tilt + angle;
            // Tilt 1.5 with angle 0.2 gives 1.7, over the limit. The angle shrinks to 0.2 - (1.7 -
            // 1.5707953) ≈ 0.0708, so the tilt lands exactly on MAX_TILT.
            if (resultingTilt > MAX_TILT)
            {
                angle -= (resultingTilt - MAX_TILT);
            }
            else if (resultingTilt < MIN_TILT)
            {
                angle -= (resultingTilt - MIN_TILT);
            }

            Float3 sideAxis = Float3.Cross(camera.Direction, camera.Up);
            // Turning about the side axis changes pitch, so Direction and Up are both rotated to
            // stay perpendicular.
            Float4x4 matrix = Float4x4.RotationAxis(sideAxis, angle);
            camera.Direction = Float3.TransformNormal(camera.Direction, matrix);
            camera.Up = Float3.TransformNormal(camera.Up, matrix);
        }

        public static void RotateLeftHorizontal(BaseCamera camera, float angle)
        {
            Float4x4 matrix;
            Float3 v = new Float3(0, 1, 0);
            // Turns about world Y whatever the camera's tilt or roll. Both vectors are rotated so
            // they keep their relation to each other.
            Float4x4.RotationAxis(ref v, angle, out matrix);
            camera.Direction = Float3.TransformNormal(camera.Direction, matrix);
            camera.Up = Float3.TransformNormal(camera.Up, matrix);
        }

        public static void RotateAroundPointSagittal(BaseCamera camera, Float3 around, float angle, float minY)
        {
            // Same tilt clamp as RotateUp, applied before the orbit so that position and
            // orientation use the same angle.
            float tilt = GetTilt(camera);
            float resultingTilt = tilt + angle;
            if (resultingTilt > MAX_TILT)
            {
                angle -= (resultingTilt - MAX_TILT);
            }
            else if (resultingTilt < MIN_TILT)
            {
                angle -= (resultingTilt - MIN_TILT);
            }

            Float3 camDir = camera.Direction;
            Float3 camPos = camera.Position;
            // Works in the (X, -Z) plane, the same horizontal axes RotateAroundPoint uses after
            // its axis swap.
            Float2 rayOrigin = new Float2(camPos.X, -camPos.Z);
            Float2 targetPoint = new Float2(around.X, -around.Z);

            Float2 sagNorm = new Float2(-camDir.X, camDir.Z); // Make sure you sagNorm is really orthogonal to Up vector
            sagNorm = sagNorm.Normalize();
            Float2 a = Float2.Subtract(targetPoint, rayOrigin);
            float ca = Float2.Dot(sagNorm, a);
            // The pivot moves to the point on the camera's horizontal viewing line nearest to it,
            // keeping its height. Camera at the origin facing +Z, pivot at (3, y, 10): a = (3,
            // -10), ca = -10, new pivot (0, y, 10). A negative ca means the pivot lies ahead of
            // the camera.
            Float2 center = rayOrigin + sagNorm * ca;
            around = new Float3(center.X, around.Y, -center.Y);

            double orbitRadius;
            Float3 newPosition;
            // The sign of ca picks the direction of the polar-angle change: +angle for a pivot
            // ahead of the camera, -angle for one behind it.
            if (ca < 0)
            {
                newPosition = RotateAroundPoint(camera, around, 0, angle, out orbitRadius);
            }
            else
            {
                newPosition = RotateAroundPoint(camera, around, 0, -angle, out orbitRadius);
            }

            // A camera sitting on the pivot gives r = 0, so 0/0 turns into NaN. The camera is then
            // left unchanged.
            if (newPosition.IsNan())
                return;

            bool limited = false;
            if (newPosition.Y < minY)
            {
                limited = true;
                // myAngle is the difference between the polar angles of the overshooting point and
                // of height minY at the same radius. Taking it out of angle makes the second orbit
                // stop at minY.
                float myAngle = (float)(Math.Acos((newPosition.Y - around.Y) / orbitRadius) - Math.Acos((minY - around.Y) / orbitRadius));
                angle -= ca < 0 ? myAngle : -myAngle;
            }

            if (limited)
            {
                newPosition = RotateAroundPoint(camera, around, 0, ca < 0 ? angle : -angle, out orbitRadius);
            }

            camera.Position = newPosition;

            Float3 sideAxis = Float3.Cross(camera.Direction, camera.Up);
            // The orientation turns by the same angle the orbit finally used, possibly the
            // minY-limited one. No further tilt clamp is applied here.
            Float4x4 matrix = Float4x4.RotationAxis(sideAxis, angle);
            camera.Direction = Float3.TransformNormal(camera.Direction, matrix);
            camera.Up = Float3.TransformNormal(camera.Up, matrix);
        }

        public static void RotateAroundPointHorizontal(BaseCamera camera, Float3 around, float angle)
        {
            Float4x4 matrix;
            Float3 v = new Float3(0, 1, 0);
            // Yaw about world Y, matching deltaPhi in RotateAroundPoint, whose polar axis is world
            // Y.
            Float4x4.RotationAxis(ref v, angle, out matrix);
            camera.Direction = Float3.TransformNormal(camera.Direction, matrix);
            camera.Up = Float3.TransformNormal(camera.Up, matrix);

            double temporarary;
            Float3 newPosition = RotateAroundPoint(camera, around, angle, 0, out temporarary);
            camera.Position = newPosition;
        }

        private static Float3 RotateAroundPoint(BaseCamera camera, Float3 around, float deltaPhi, float deltaTheta,
            out double r)
        {
            Float3 position = camera.Position;

            // Maps world (X, Y, Z) to (X, -Z, Y) so world Y becomes the polar axis. The mapping at
            // the end, (x, z, -y), undoes it exactly.
            around = new Float3(around.X, -around.Z, around.Y);
            position = new Float3(position.X, -position.Z, position.Y);

            Float3 temp = new Float3(position.X - around.X, position.Y - around.Y, position.Z - around.Z);
            // The radius is returned because RotateAroundPointSagittal needs it for its minY
            // limit.
            r = Math.Sqrt(temp.X*temp.X + temp.Y*temp.Y + temp.Z*temp.Z);
            double theta = Math.Acos(temp.Z/r);
            double phi = Math.Atan2(temp.Y, temp.X);
            phi += deltaPhi;
            theta += deltaTheta;
            // A polar angle driven past the pole is reflected back and the azimuth turned by π,
            // which carries the point over the top. Theta 0.1 with delta -0.3 gives -0.2, which
            // becomes 0.2 with phi + π.
            if (theta < 0)
            {
                theta = -theta;
                phi += Math.PI;
            }
            temp = new Float3((float) (r*Math.Sin(theta)*Math.Cos(phi)), (float) (r*Math.Sin(theta)*Math.Sin(phi)),
                (float) (r*Math.Cos(theta)));
            temp += around;
            temp = new Float3(temp.X, temp.Z, -temp.Y);

            return temp;
        }

        public static float GetTilt(BaseCamera camera)
        {
            float tilt;
            // Up.Y is clamped to ±1 first because rounding can push it slightly outside acos's
            // domain. Up (0, 1, 0) gives 0. A camera pitched down 30° has Up.Y ≈ 0.866, which
            // gives 0.5236, negated to -0.5236 because Direction.Y is negative.
            if (camera.Up.Y <= -1)
            {
                tilt = (float)Math.PI;
            }
            else if (camera.Up.Y >= 1)
            {
                tilt = 0;
            }
            else
            {
                tilt = (float)Math.Acos(camera.Up.Y);
            }

            if (camera.Direction.Y < 0)
            {
                tilt = -tilt;
            }

            return tilt;
        }

        public static float GetPan(BaseCamera camera)
        {
            float tilt = GetTilt(camera);
            Float3 sideAxis = Float3.Cross(camera.Direction, camera.Up);
            Float4x4 matrix;
            // Undoes the tilt about the side axis, leaving Direction level, then measures its
            // angle from +Z. A level camera facing (1, 0, 0) gives acos(0) = π/2.
            Float4x4.RotationAxis(ref sideAxis, -tilt, out matrix);
            Float3 newDir = Float3.TransformNormal(camera.Direction, matrix);
            float pan;
            if (newDir.Z <= -1)
            {
                pan = (float)Math.PI;
            }
            else if (newDir.Z >= 1)
            {
                pan = 0;
            }
            else
            {
                pan = (float)Math.Acos(newDir.Z);
            }

            // Positive X on an upright camera keeps the sign; an upside-down camera, with Up.Y <
            // 0, flips it.
            if (camera.Direction.X * camera.Up.Y < 0)
            {
                pan = -pan;
            }

            return pan;
        }

        public static void Reset(BaseCamera camera)
        {
            camera.Position = new Float3(0, 0, 0);
            camera.Direction = new Float3(0, 0, 1);
            camera.Up = new Float3(0, 1, 0);
        }

        public static void SetOffet(BaseCamera camera, float offset)
        {
            // Only PerspectiveCamera and its subclasses are affected. StereoscopicCamera derives
            // from BaseCamera, so its Offset is not reached here.
            PerspectiveCamera cam = camera as PerspectiveCamera;
            if (cam != null)
                cam.Offset = offset;
        }

        public static float GetOffet(BaseCamera camera)
        {
            PerspectiveCamera cam = camera as PerspectiveCamera;
            // Any other camera type reads as 0.
            if (cam != null)
                return cam.Offset;
            return 0;
        }

        public static bool AreViewportsEqual(Rectangle[] left, Rectangle[] right)
        {
            // A null array on either side returns false, even when both are null. Otherwise
            // lengths must match and elements are compared pairwise in order.
            if (left == null)
            {
                return false;
            }
            if (right == null)
            {
                return false;
            }
            if (left.Length != right.Length)
            {
                return false;
            }
            for (int i = 0; i < left.Length; i++)
            {
                if (!left[i].Equals(right[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
