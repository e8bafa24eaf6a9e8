/*
 * Turns the view around the object on a WinForms timer, which ticks on the UI thread. Each tick
 * raises FrameStart, advances a horizontal angle and a vertical angle that swings between about
 * ±30 degrees, passes both to SetViewAngles, then raises FrameEnd. StartAnimation and
 * StopAnimation set the suspended flag, which lets a mouse press pause the timer and the release
 * resume it.
 */
using System;
using System.Windows.Forms;

namespace Viewer3D
{
    public partial class SpinningObject3DViewer : PickableViewer
    {
        private readonly Timer tmr;
        /// <summary>
        /// True between StartAnimation and StopAnimation. While it is set, a mouse press stops the
        /// timer and the release restarts it.
        /// </summary>
        private bool suspended;
        private bool spin3D;
        private double speedHorizontal;
        private double speedVertical;
        /// <summary>
        /// Direction of the vertical swing: true adds SpeedVertical each tick, false subtracts it.
        /// </summary>
        private bool incrementAngle;
        private int interval;

        public event EventHandler FrameStart;
        public event EventHandler FrameEnd;

        public double SpeedHorizontal
        {
            get => this.speedHorizontal;
            set => this.speedHorizontal = value;
        }

        public double SpeedVertical
        {
            get => this.speedVertical;
            set => this.speedVertical = value;
        }

        private bool IncrementAngle
        {
            get => this.incrementAngle;
            set => this.incrementAngle = value;
        }

        private double AngleRotateVertical { get; set; }

        public double InternalScale { get; set; }
        
        private double AngleRotateHorizontal { get; set; }

        public bool DisableVerticalAnimation { get; set; }

        /// <summary>
        /// Milliseconds between frames. The setter passes the value straight to the timer; the
        /// constructor uses 35.
        /// </summary>
        public int FrameInterval
        {
          get => this.interval;
          set
          {
            this.interval = value;
            this.tmr.Interval = this.interval;
          }
        }
        public SpinningObject3DViewer(bool advanced = false)
            : base(advanced)
        {
            this.AngleRotateVertical = 0.0;
            this.speedHorizontal = 5.0;
            this.speedVertical = 2.0;
            this.incrementAngle = true;
            this.AngleRotateHorizontal = 5.0;
            this.tmr = new Timer();
            this.tmr.Tick += new EventHandler(this.OnAnimationTick);
            this.FrameInterval = 35;
        }

        public void StartAnimation()
        {
            this.tmr.Start();
            this.suspended = true;
        }

        public void StopAnimation()
        {
            this.tmr.Stop();
            this.suspended = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!this.suspended)
                return;
            // Pausing stops ticks from moving the camera during a drag. Ticks use their own angles
            // rather than the dragged ones, so the spin resumes from where it paused.
            this.tmr.Stop();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!this.suspended)
                return;
            this.tmr.Start();
        }

        public void ResetAngles()
        {
            this.AngleRotateVertical = 0.0;
            this.AngleRotateHorizontal = 5.0;
        }

        /// <summary>
        /// Only stores the scale and the distance. The new distance takes effect from the next
        /// tick.
        /// </summary>
        public void OnAnimationTick(double scale, float h)
        {
            this.InternalScale = scale;
            this.ViewDistance = h;
        }

        /// <summary>
        /// One frame: the view turns SpeedHorizontal degrees around the object and, unless
        /// DisableVerticalAnimation, SpeedVertical degrees up or down, swinging back at 30 degrees.
        /// </summary>
        private void OnAnimationTick(object sender, EventArgs e)
        {
            this.FrameStart?.Invoke(this, EventArgs.Empty);
            this.AngleRotateHorizontal += this.speedHorizontal;
            if (!this.DisableVerticalAnimation)
            {
                this.AngleRotateVertical += this.IncrementAngle ? this.speedVertical : -this.speedVertical;
                // Example with a speed of 2 starting from 0: the angle runs 2, 4, … 30, turns
                // downward, runs to -30 and turns up again. A speed that steps past 30 overshoots
                // it by less than one step.
                if (Math.Abs(this.AngleRotateVertical) >= 30.0)
                    this.IncrementAngle = this.AngleRotateVertical < 0.0;
            }
            this.SetViewAngles((float)this.AngleRotateVertical, (float)this.AngleRotateHorizontal, this.ViewDistance);
            this.FrameEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
