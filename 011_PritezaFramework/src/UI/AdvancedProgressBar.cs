/*
 * Owner-drawn WinForms progress bar that paints its own background and fill and runs its own
 * marquee animation. In continuous and blocks styles it draws a bar whose width is proportional to
 * Value. In marquee style it slides a chunk from left to right, driven by a private Timer that the
 * Style, MarqueeAnimationSpeed and visibility handlers start and that Timer_Tick advances. The
 * fill colour comes first from OverridedProgressBarColor, then from the skin's ColorSchema when
 * UseColorSchema is on, and otherwise from ProgressBarColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI {
    public class AdvancedProgressBar : ProgressBar {
        /// <summary>
        /// At the default 100 ms interval this moves the chunk 50 pixels per second.
        /// </summary>
        const int MOVE_STEP = 5;
        const int ANIMATION_INTERVAL = 100;

        private SolidBrush progressBarBrush;
        private SolidBrush whiteBrush;
        private Timer timer;
        /// <summary>
        /// Left edge of the marquee chunk in client pixels; it is negative while the chunk is
        /// entering from the left.
        /// </summary>
        private int marqueePosition = 0;
        private bool useColorSchema = false;
        private SolidBrush overridedProgressBarColor = null;

        /// <summary>
        /// Inset trimmed from the client width and height before the fill is drawn; the constructor
        /// replaces these field defaults with DPI-compensated values.
        /// </summary>
        private int borderOfset = 4;
        private int contentOfset = 2;
        private int rectWidth = 10;
        private int borderWidth = 2;

        private Color color = Color.Orange;

        public AdvancedProgressBar() {
            // UserPaint routes all drawing through OnPaint, the buffering styles reduce flicker
            // from the frequent marquee repaints, and ResizeRedraw repaints on every resize
            // because the fill width depends on Width.
            SetStyle( ControlStyles.UserPaint, true );
            SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
            SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            SetStyle( ControlStyles.ResizeRedraw, true );

            progressBarBrush = new SolidBrush( Color.Orange );
            whiteBrush = new SolidBrush( Color.White );

            // The timer is created stopped and only starts once Style becomes Marquee.
            timer = new Timer();
            timer.Interval = ANIMATION_INTERVAL;
            timer.Tick += Timer_Tick;

            borderOfset = DpiCompensateHelper.CompensateDpi( 2 );
            contentOfset = DpiCompensateHelper.CompensateDpi( 1 );
            rectWidth = DpiCompensateHelper.CompensateDpi( 5 );
            borderWidth = DpiCompensateHelper.CompensateDpi( 1 );
        }

        public int BorderOfset {
            get { return borderOfset; }
            set { borderOfset = value; }
        }

        public int ContentOfset {
            get { return contentOfset; }
            set { contentOfset = value; }
        }

        private int CalculateChunkWidth() {
            // Matches the chunk width OnPaint uses: a third of the width less borderOfset, at
            // least 1. For example, Width 100 and borderOfset 4 give 32.
            return Math.Max( 1, ( Width - borderOfset ) / 3 );
        }

        private void Timer_Tick( object sender, EventArgs e ) {
            // Ticks can still arrive while the control is hidden or being torn down; skipping them
            // avoids invalidating a control that has no handle.
            if (Visible && IsHandleCreated && !IsDisposed) {
                marqueePosition += MOVE_STEP;
                int chunkWidth = CalculateChunkWidth();
                // Once the chunk's left edge passes the right side, the chunk restarts fully
                // off-screen on the left. With Width 100 and a 32-pixel chunk, the position climbs
                // in steps of 5 and, after exceeding 100, jumps back to -32.
                if (marqueePosition > Width) {
                    marqueePosition = -chunkWidth;
                }
                Invalidate();
            }
        }

        public bool UseColorSchema {
            get { return useColorSchema; }
            set {
                if (useColorSchema != value) {
                    useColorSchema = value;
                    Invalidate();
                }
            }
        }

        public Color ProgressBarColor {
            get { return color; }
            set {
                if (color != value) {
                    color = value;
                    // The shared brush is recoloured in place, so OnPaint never needs to build a
                    // new one.
                    progressBarBrush.Color = color;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When overridden and actively set, forces the use of this brush
        /// and ignores the value of UseColorSchema or ProgressBarColor,
        /// however when set to null, it falls back to the default
        /// </summary>
        public SolidBrush OverridedProgressBarColor {
            get { return overridedProgressBarColor; }
            set {
                overridedProgressBarColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hides ProgressBar.Value. Out-of-range values are clamped to Minimum..Maximum instead of
        /// rejected, and every assignment restarts the marquee chunk off the left edge, even when
        /// the value does not change.
        /// </summary>
        public new int Value {
            get { return base.Value; }
            set {
                value = Math.Max( this.Minimum, Math.Min( this.Maximum, value ) );
                marqueePosition = -CalculateChunkWidth();
                if (base.Value != value) {
                    base.Value = value;
                    Invalidate();
                }
            }
        }

        public new ProgressBarStyle Style {
            get { return base.Style; }
            set {
                if (base.Style != value) {
                    base.Style = value;
                    // The marquee is animated by the private timer. MarqueeAnimationSpeed becomes
                    // its interval when it is positive; otherwise the current interval is kept.
                    if (value == ProgressBarStyle.Marquee) {
                        marqueePosition = marqueePosition = -CalculateChunkWidth();
                        if (MarqueeAnimationSpeed > 0) {
                            timer.Interval = MarqueeAnimationSpeed;
                        }
                        if (!timer.Enabled) {
                            timer.Start();
                        }
                    } else {
                        // Leaving marquee style stops the timer, so no further ticks invalidate
                        // the bar.
                        timer.Stop();
                    }
                    Invalidate();
                }
            }
        }

        public new int MarqueeAnimationSpeed {
            get { return base.MarqueeAnimationSpeed; }
            set {
                base.MarqueeAnimationSpeed = value;
                // Only positive speeds are copied, because Timer.Interval rejects zero or negative
                // values; the null check covers calls after Dispose has cleared the timer.
                if (value > 0 && timer != null) {
                    timer.Interval = value;
                    if (Style == ProgressBarStyle.Marquee && !timer.Enabled) {
                        marqueePosition = -CalculateChunkWidth();
                        timer.Start();
                    }
                }
            }
        }

        protected override void OnVisibleChanged( EventArgs e ) {
            base.OnVisibleChanged( e );
            // Becoming visible restarts the chunk at the left, and the timer is only started here
            // when a positive speed is set.
            if (Visible && Style == ProgressBarStyle.Marquee) {
                marqueePosition = marqueePosition = -CalculateChunkWidth();
                if (!timer.Enabled && MarqueeAnimationSpeed > 0) {
                    timer.Start();
                }
            }
        }

        protected override void OnPaint( PaintEventArgs e ) {
            if (e == null || progressBarBrush == null) return;

            // Background: the skin's context menu colour when UseColorSchema is on, otherwise the
            // themed bar when visual styles are available, otherwise a classic sunken 3D frame.
            if (useColorSchema) {
                if (whiteBrush.Color != ColorSchema.ContextMenuBackground) {
                    whiteBrush.Color = ColorSchema.ContextMenuBackground;
                }
                e.Graphics.FillRectangle( whiteBrush, ClientRectangle );
            } else if (ProgressBarRenderer.IsSupported) {
                ProgressBarRenderer.DrawHorizontalBar( e.Graphics, ClientRectangle );
            } else {
                e.Graphics.FillRectangle( SystemBrushes.Control, ClientRectangle );
                ControlPaint.DrawBorder3D( e.Graphics, this.ClientRectangle, Border3DStyle.SunkenOuter );
            }

            Rectangle rect = ClientRectangle;
            rect.Width -= borderOfset;
            rect.Height -= borderOfset;

            // Nothing is drawn when the control is smaller than the border inset.
            if (rect.Width <= 0 || rect.Height <= 0) return;

            // With the colour schema on, each paint overwrites the brush with the skin's active
            // colour, which replaces ProgressBarColor.
            if (useColorSchema && progressBarBrush.Color != ColorSchema.ActiveControlColor) {
                progressBarBrush.Color = ColorSchema.ActiveControlColor;
            }

            SolidBrush currentBrush = progressBarBrush;
            // A non-null override wins over both the schema and ProgressBarColor; this control
            // never disposes it.
            if (overridedProgressBarColor != null) {
                currentBrush = overridedProgressBarColor;
            }

            if (Style == ProgressBarStyle.Marquee) {
                int chunkWidth = rect.Width / 3;
                if (chunkWidth < 1) chunkWidth = 1;

                // The clip keeps the chunk inside the content area while marqueePosition is
                // negative or past the right edge; the clip is reset before the region is
                // disposed.
                using (Region clipRegion = new Region( new Rectangle( contentOfset, contentOfset, rect.Width, rect.Height ) )) {
                    e.Graphics.Clip = clipRegion;
                    e.Graphics.FillRectangle( currentBrush, marqueePosition, contentOfset, chunkWidth, rect.Height );
                    e.Graphics.ResetClip();
                }
            } else {
                // Equal bounds would divide by zero, so no fill is drawn.
                if (Maximum == Minimum) return;

                // The fill width is the fraction of the range reached. For example, Minimum 0,
                // Maximum 200, Value 50 and a content width of 100 give ratio 0.25 and a 25-pixel
                // fill.
                double ratio = ( double ) ( Value - Minimum ) / ( Maximum - Minimum );
                int progressWidth = ( int ) ( rect.Width * ratio );

                if (progressWidth <= 0) return;

                e.Graphics.FillRectangle( currentBrush, contentOfset, contentOfset, progressWidth, rect.Height );
            }
        }

        protected override void Dispose( bool disposing ) {
            // The timer is stopped and unhooked before disposal, then nulled, which the null check
            // in MarqueeAnimationSpeed relies on.
            if (disposing) {
                if (timer != null) {
                    timer.Stop();
                    timer.Tick -= Timer_Tick;
                    timer.Dispose();
                    timer = null;
                }
                if (progressBarBrush != null) {
                    progressBarBrush.Dispose();
                    progressBarBrush = null;
                }
            }
            base.Dispose( disposing );
        }
    }
}
