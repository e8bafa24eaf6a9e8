/*
 * Rotates a panorama viewport through a storyboard whose first child animates the vertical
 * rotation (about X) and whose second animates the horizontal one (about Y). Three animated modes
 * reuse those two children: an endless spin from mouse input, one-shot 90-degree turns from arrow
 * keys, and an idle sequence that levels the view and then, on Completed, spins endlessly.
 * Dragging instead writes quaternions straight into the caller's Transform3DGroup, tracking Phi
 * and Theta in degrees. m_isAutoRot marks that the storyboard may own the rotation, so the next
 * drag first takes over the current orientation. IdleChanged reports each switch between moving
 * and idle.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

using CommonClasses;
using DralaVan;
using System.Windows.Controls;


using Priteza.Framework;
using Priteza.Utils.WPF;
using Media3D = System.Windows.Media.Media3D;
namespace Priteza.WPF.PanoramaViewer.Helpers
{
    internal class RotatorHelper
    {
        internal class IdleEventArgs : EventArgs
        {
            public bool IsIdle { get; set; }
        }

        /// <summary>
        /// A public delegate field rather than an event; OnIdleChanged checks it for null before
        /// invoking.
        /// </summary>
        public EventHandler<IdleEventArgs> IdleChanged;

        readonly Storyboard m_rot;
        readonly Viewport3D m_panoramaViewPort;

        bool m_isAutoRot;

        internal RotatorHelper(Storyboard rot, Viewport3D panorama)
        {
            m_rot = rot;
            m_panoramaViewPort = panorama;
        }

        protected double Phi { get; set; }

        protected double Theta { get; set; }

        private Rotation3DAnimation UpRotation
        {
            get
            {
                return (Rotation3DAnimation)m_rot.Children[0];
            }
            set
            {
                m_rot.Children[0] = value;
            }
        }

        private Rotation3DAnimation LeftRotation
        {
            get
            {
                return (Rotation3DAnimation)m_rot.Children[1];
            }
            set
            {
                m_rot.Children[1] = value;
            }
        }



        /// <summary>
        /// Only the four arrow keys start a rotation; any other key is ignored.
        /// </summary>
        internal void StartKeyboardAnimation(Key key)
        {
            switch (key)
            {
                case Key.Left:
                case Key.Right:
                case Key.Up:
                case Key.Down:
                    {
                        RotateByKey(key);
                        break;
                    }
            }
        }

        internal void StartMouseAnimation(double theta, double phi, bool isRepeatForever, Media3D.Transform3DGroup rotGroup)
        {
            if (!isRepeatForever)
            {
                DragRotate(theta, phi, rotGroup);
            }
            else
            {
                m_isAutoRot = true;
                // Both children repeat forever, each pass adding phi about X and -theta about Y.
                // Completed is unhooked so that an earlier IdlePanoramaBegin cannot restart its
                // idle spin, and To is cleared so that By takes effect.
                m_rot.Children[0].RepeatBehavior = m_rot.Children[1].RepeatBehavior = RepeatBehavior.Forever;
                m_rot.Completed -= RotatorHelper_Completed;
                UpRotation.To = null;
                LeftRotation.To = null;
                UpRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(1, 0, 0), phi);
                LeftRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(0, 1, 0), -theta);
                // Begin is controllable on the viewport, which lets Pause and Remove on the same
                // viewport act on it later.
                m_rot.Begin(m_panoramaViewPort, HandoffBehavior.SnapshotAndReplace, true);
            }
            OnIdleChanged(false);
        }

        private void DragRotate(double dx, double dy, Media3D.Transform3DGroup rotGroup)
        {
            // The first drag after an animation reads the current rotations, removes the
            // storyboard, writes those rotations back and rebuilds Phi and Theta from them; the dx
            // and dy of that call are not applied.
            if (m_isAutoRot)
            {
                Media3D.QuaternionRotation3D vertical = (Media3D.QuaternionRotation3D)((Media3D.RotateTransform3D)rotGroup.Children[0]).Rotation;
                Media3D.QuaternionRotation3D horizontal = (Media3D.QuaternionRotation3D)((Media3D.RotateTransform3D)rotGroup.Children[1]).Rotation;
                m_rot.Remove(m_panoramaViewPort);

                ((Media3D.RotateTransform3D)rotGroup.Children[0]).Rotation = vertical;
                ((Media3D.RotateTransform3D)rotGroup.Children[1]).Rotation = horizontal;

                // Quaternion.Angle is non-negative, so the sign comes from the axis: horizontal
                // rotation is stored as -Theta about +Y, and vertical rotation as +Phi about +X.
                Phi = vertical.Quaternion.Angle;
                Theta = horizontal.Quaternion.Angle;

                double x = vertical.Quaternion.Axis.X;

                if (horizontal.Quaternion.Axis.Y > 0)
                {
                    Theta = -Theta;
                }

                if (x < 0)
                {
                    Phi = -Phi;
                }

                m_isAutoRot = false;
            }
            else
            {
                Phi += dy / 100.0;
                Theta += dx / 100.0;

                // Clamps with a bounce back. With Phi at 89.5 and dy at 100, Phi becomes 90.5, is
                // set to 90, then drops by 100/45 ≈ 2.22 to about 87.78. The negative side mirrors
                // this.
                if (Phi > 90 || Phi < -90)
                {
                    Phi = Phi > 90 ? 90 : -90;
                    Phi -= dy / 45.0;
                }

                ((Media3D.RotateTransform3D)rotGroup.Children[0]).Rotation = new Media3D.QuaternionRotation3D(new Media3D.Quaternion(new Media3D.Vector3D(1, 0, 0), Phi));
                ((Media3D.RotateTransform3D)rotGroup.Children[1]).Rotation = new Media3D.QuaternionRotation3D(new Media3D.Quaternion(new Media3D.Vector3D(0, 1, 0), -Theta));
            }
        }

        internal void PauseAnimation()
        {
            OnIdleChanged(true);
            m_rot.Pause(m_panoramaViewPort);
        }


        internal Media3D.Quaternion StopOnCeilOrFloor(Media3D.Quaternion quat)
        {
            // For a rotation purely about X, the quaternion's X component is the sine of half the
            // angle, so beyond ±0.707 the tilt passes roughly 90 degrees. Only while auto-rotating
            // is the vertical animation stopped and 89 degrees on that side returned; otherwise
            // the input is returned unchanged.
            if (quat.X > 0.707 || quat.X < -0.707)
            {
                if (m_isAutoRot)
                {
                    StopVerticalRotation();
                    int multyply = quat.X > 0.707 ? 1 : -1;
                    OnIdleChanged(true);
                    return new Media3D.Quaternion(new Media3D.Vector3D(1, 0, 0), 89 * multyply);
                }
            }
            return quat;

        }

        internal void IdlePanoramaBegin()
        {
            // Animates both rotations to a zero angle once, which levels the view;
            // RotatorHelper_Completed then switches to the endless spin.
            m_isAutoRot = true;
            UpRotation.By = null;
            LeftRotation.By = null;
            RepeatBehavior behavior = new RepeatBehavior(1);
            UpRotation.RepeatBehavior = LeftRotation.RepeatBehavior = behavior;
            m_rot.Completed += RotatorHelper_Completed;

            UpRotation.To = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(1, 0, 0), 0);
            LeftRotation.To = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(0, 1, 0), 0);

            m_rot.Begin(m_panoramaViewPort, HandoffBehavior.SnapshotAndReplace, true);
            OnIdleChanged(false);
        }

        private void RotateByKey(Key key)
        {
            double dx = 0;
            double dy = 0;
            m_isAutoRot = true;

            switch (key)
            {
                case Key.Up:
                    dy = 90;
                    dx = 0;
                    break;
                case Key.Down:
                    dy = -90;
                    dx = 0;
                    break;
                case Key.Left:
                    dy = 0;
                    dx = 90;
                    break;
                case Key.Right:
                    dy = 0;
                    dx = -90;
                    break;
                default:
                    break;
            }
            OnIdleChanged(false);

            // Same setup as the endless mouse spin but with a single pass: Up gives +90 about X,
            // Down gives -90, Left gives +90 about Y and Right gives -90.
            m_rot.Completed -= RotatorHelper_Completed;
            UpRotation.To = null;
            LeftRotation.To = null;
            UpRotation.RepeatBehavior = LeftRotation.RepeatBehavior = new RepeatBehavior(1);
            UpRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(1, 0, 0), dy);
            LeftRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(0, 1, 0), dx);

            m_rot.Begin(m_panoramaViewPort, HandoffBehavior.SnapshotAndReplace, true);
        }

        private void StopVerticalRotation()
        {
            UpRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(1, 0, 0), 0);

            m_rot.Begin(m_panoramaViewPort, HandoffBehavior.SnapshotAndReplace, true);

        }

        private void OnIdleChanged(bool isIdle)
        {
            var args = new IdleEventArgs { IsIdle = isIdle };
            if (IdleChanged != null)
            {
                IdleChanged(this, args);
            }
        }

        void RotatorHelper_Completed(object sender, EventArgs e)
        {
            // Unhooks itself so later completions do not restart the spin, then starts an endless
            // turn of -90 degrees about Y per pass with no vertical change.
            m_rot.Completed -= RotatorHelper_Completed;
            UpRotation.To = null;
            LeftRotation.To = null;

            RepeatBehavior behavior = RepeatBehavior.Forever;
            UpRotation.RepeatBehavior = LeftRotation.RepeatBehavior = behavior;

            UpRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(1, 0, 0), 0);
            LeftRotation.By = new Media3D.AxisAngleRotation3D(new Media3D.Vector3D(0, 1, 0), -90);

            m_rot.Begin(m_panoramaViewPort, HandoffBehavior.SnapshotAndReplace, true);
        }
    }
}
