/*
 * Tracks one render view's frame lifecycle across threads using two manual-reset events. Both
 * start signalled, OnRenderingDispatched resets them, and OnFrameBuildEnd and OnFrameRenderEnd set
 * them again, so WaitUntilBuilding and WaitFrame block until those points. OnFrameBuildBegin hands
 * out a sequential frame index and a fresh cancellation token, then advances time through
 * UpdateTime. UpdateTime measures FPS, clamps the elapsed time and drives the scene's
 * interpolators, either once per call or in fixed steps. OnFrameRenderBegin and OnFrameRenderEnd
 * must alternate, because a non-null render token marks a frame in flight. CancelFrame cancels
 * whichever tokens are current.
 */
namespace Priteza.JALRILIO.Views
{
    using System;
    using System.Threading;
    using Profiling;
    using Core;
    using Graphics;
    using Scene;

    /// <summary>Represents rendering view (mutlithreading nature).
    /// <para/>
    /// This class is multithreading safe.
    /// </summary>
    public sealed class RenderView : IDisposable
    {
        #region Fields

        /// <summary>
        /// Represents the identifier counter.
        /// </summary>
        private static int s_idCounter;

        /// <summary>
        /// Represents the frame index counter.
        /// </summary>
        private ulong m_frameIndexCounter;

        /// <summary>
        /// Represents the total engine time.
        /// </summary>
        private System.TimeSpan m_totalEngineTime;
        /// <summary>
        /// In fixed-step mode, holds the leftover time, always less than one target step, that is
        /// carried from one UpdateTime call to the next.
        /// </summary>
        private TimeSpan m_accumulatedElapsedEngineTime;
        /// <summary>
        /// Engine time added by the most recent UpdateTime call; it is zero when a fixed-step call
        /// ran no step.
        /// </summary>
        private TimeSpan m_lastFrameElapsedEngineTime;
        /// <summary>
        /// Real time summed across UpdateTime calls; only the forced-zero branch resets it.
        /// </summary>
        private TimeSpan m_lastFrameElapsedRealTime;
        /// <summary>
        /// 166667 ticks of 100 ns each is 16.6667 ms, about 1/60 s.
        /// </summary>
        private TimeSpan m_targetElapsedTime = TimeSpan.FromTicks(166667); // 60fps
        private readonly RenderViewClock m_clock = new RenderViewClock();
        /// <summary>
        /// When true, the next UpdateTime call zeroes the elapsed time and then clears the flag, so
        /// it applies to one call only.
        /// </summary>
        private bool m_forceElapsedTimeToZero;
        /// <summary>
        /// Fixed-step only: true while the second counter below is under 20. A single slow update
        /// is not enough to set it. Example: a first multi-step update copies int.MaxValue into the
        /// second counter, and after 5 single-step updates the first counter is 5. A second
        /// multi-step update then copies that 5 into the second counter, which marks the view as
        /// slow until 15 more single-step updates bring it to 20.
        /// </summary>
        private bool m_drawRunningSlowly;
        /// <summary>
        /// Single-step updates since the last multi-step update. int.MaxValue means there has been
        /// none, and increments stop there so the counter cannot overflow.
        /// </summary>
        private int m_updatesSinceRunningSlowly1 = int.MaxValue;
        /// <summary>
        /// Holds the first counter's value at the most recent multi-step update, and is then
        /// incremented the same way.
        /// </summary>
        private int m_updatesSinceRunningSlowly2 = int.MaxValue;
        /// <summary>
        /// Represents the maximum elapsed time.
        /// </summary>
        private readonly TimeSpan m_maximumElapsedTime = TimeSpan.FromMilliseconds(500.0);
        /// <summary>
        /// Represents the last update frame.
        /// </summary>
        private long m_lastUpdateFrame;
        /// <summary>
        /// Represents the last update time.
        /// </summary>
        private float m_lastUpdateTime;

        /// <summary>
        /// Set for the duration of frame building and null otherwise, so CancelFrame only reaches a
        /// build that is in progress.
        /// </summary>
        private FrameCancellationToken m_frameBuildCancellationToken;
        /// <summary>
        /// Non-null exactly between OnFrameRenderBegin and OnFrameRenderEnd; both methods use this
        /// to enforce strict alternation.
        /// </summary>
        private FrameCancellationToken m_frameRenderCancellationToken;
        /// <summary>
        /// Both events are created signalled, so waits return at once and IsRendering is false
        /// before any frame is dispatched.
        /// </summary>
        private readonly ManualResetEventSlim m_buildingCompletedResetEvent;
        private readonly ManualResetEventSlim m_renderigCompletedResetEvent;
        #endregion Fields

        #region Properties

        /// <summary>Gets the identifier.</summary>
        public int ID { get; private set; }

        /// <summary>Gets the information about the rendering.</summary>
        /// <value>The rendering view information.</value>
        public IRenderViewInfo Info { get; internal set; }

        /// <summary>Gets the resources.</summary>
        public RenderViewResources Resources { get; internal set; }

        /// <summary>
        /// Gets or sets if the game is to update at a fixed time step.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is fixed time step; otherwise, <c>false</c>.
        /// </value>
        public bool IsFixedTimeStep { get; set; }


        /// <summary>Gets the time.</summary>
        /// <value>The time.</value>
        public RenderViewTime Time { get; }

        /// <summary>
        /// Gets or sets the target elapsed time between individual updates when <see cref="IsFixedTimeStep" /> is set to true.
        /// </summary>
        /// <value>The target elapsed time.</value>
        /// <exception cref="ArgumentOutOfRangeException">value;Target elapsed time must be greater than zero.</exception>
        public TimeSpan TargetElapsedTime
        {
            // The getter returns the field unchanged.
            get => m_targetElapsedTime;
            set
            {
                // A zero value would make the division and modulo in UpdateTime fail, so only
                // positive values are accepted.
                if (value <= TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException("value", "Target elapsed time must be greater than zero.");
                m_targetElapsedTime = value;
            }
        }
        /// <summary>Gets the profiler.</summary>
        /// <value>The profiler.</value>
        public FrameProfiler Profiler { get; }

        /// <summary>
        /// Sum of the refining steps requested by the DrawingEffect master render items of the last
        /// frame whose rendering ended; it is recomputed from zero at each render end.
        /// </summary>
        public int NumberRequestedRefiningSteps { get; private set; }

        /// <summary>Gets a value indicating whether this instance is rendering.</summary>
        /// <value>
        /// <see langword="true"/> if this instance is rendering; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsRendering => !m_renderigCompletedResetEvent.IsSet;

        /// <summary>
        /// Set only by Dispose.
        /// </summary>
        public bool IsDisposed { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="RenderView"/> class.</summary>
        /// <param name="info">The info.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="profiler">The profiler.</param>
        public RenderView(IRenderViewInfo info, RenderViewResources resources, FrameProfiler profiler)
        {
            // IDs come from one static counter shared by all views, starting at 1 and rising with
            // each new instance.
            ID = ++s_idCounter;
            Info = info;
            Resources = resources;
            Profiler = profiler;
            Time = new RenderViewTime();

            // Starting signalled lets WaitFrame and WaitUntilBuilding return immediately for a
            // view that has never been dispatched.
            m_buildingCompletedResetEvent = new ManualResetEventSlim(true);
            m_renderigCompletedResetEvent = new ManualResetEventSlim(true);
        }
        #endregion Constructor

        /// <summary>
        /// Resets both events in one batch, so IsRendering turns true and both wait methods block
        /// until the matching end callback signals again.
        /// </summary>
        internal void OnRenderingDispatched()
        {
            using( var batch = new ThreadIsolatedOperationBatch( $"{nameof(RenderView)}::{nameof(OnRenderingDispatched)}" ) )
            {
                Evdanor.Instance.ThreadsSynchronizer.ResetEvent( m_buildingCompletedResetEvent, "m_buildingCompletedResetEvent", batch );
                Evdanor.Instance.ThreadsSynchronizer.ResetEvent( m_renderigCompletedResetEvent, "m_renderigCompletedResetEvent", batch );
            }
        }

        /// <summary>
        /// The frame index is post-incremented, so the first frame gets 0. Time is advanced before
        /// the new token replaces the previous build token, and this method does not cancel the
        /// previous token.
        /// </summary>
        internal void OnFrameBuildBegin( Scene scene, out ulong frameIndex, out FrameCancellationToken cancellationToken )
        {
            Evdanor.Instance.ThreadsSynchronizer.EnsureFrameBuilderThread();

            frameIndex = this.m_frameIndexCounter++;
            UpdateTime( scene );

            //update the cancellation token
            m_frameBuildCancellationToken = cancellationToken = new FrameCancellationToken();
        }

        /// <summary>
        /// Clears the build token before signalling, so a CancelFrame issued after building has
        /// finished no longer affects the finished build.
        /// </summary>
        internal void OnFrameBuildEnd()
        {
            Evdanor.Instance.ThreadsSynchronizer.EnsureFrameBuilderThread();

            m_frameBuildCancellationToken = null;
            
            using( var batch = new ThreadIsolatedOperationBatch( $"{nameof(RenderView)}::{nameof(OnFrameBuildEnd)}" ) )
            {
                Evdanor.Instance.ThreadsSynchronizer.SetEvent( m_buildingCompletedResetEvent, "m_buildingCompletedResetEvent", batch );
            }
        }

        /// <summary>
        /// Throws when the previous frame's render has not ended yet, which keeps begin and end
        /// paired. The frame's own token becomes the one that CancelFrame uses.
        /// </summary>
        internal void OnFrameRenderBegin( Frame frame )
        {
            Evdanor.Instance.ThreadsSynchronizer.EnsureFrameBuilderThread();

            if( m_frameRenderCancellationToken != null )
            {
                throw new InvalidOperationException();
            }

            this.Resources.FrameBuffer.OnBeginRender( frame.Index );
            this.m_frameRenderCancellationToken = frame.CancellationToken;
        }

        /// <summary>
        /// A null frame returns immediately, without touching the events, the token or the refining
        /// count.
        /// </summary>
        internal void OnFrameRenderEnd( Frame frame )
        {
            if( frame == null )
                return;

            Evdanor.Instance.ThreadsSynchronizer.EnsureFrameRenderMasterThread();

            // Throws when no render was begun, which is the mirror of the check in
            // OnFrameRenderBegin.
            if( m_frameRenderCancellationToken == null )
            {
                throw new InvalidOperationException();
            }

            // Passes the frame's token so the frame buffer can tell a cancelled frame from a
            // completed one.
            this.Resources.FrameBuffer.OnEndRender( frame.Index, frame.CancellationToken );

            using( var batch = new ThreadIsolatedOperationBatch( $"{nameof(RenderView)}::{nameof(OnFrameRenderEnd)}" ) )
            {
                // Wakes WaitFrame callers, after which this method clears the token and recomputes
                // the refining count.
                Evdanor.Instance.ThreadsSynchronizer.SetEvent( m_renderigCompletedResetEvent, "m_renderigCompletedResetEvent", batch );
            }
            this.m_frameRenderCancellationToken = null;

            // Only master render items that are DrawingEffect instances contribute; other items
            // are skipped.
            this.NumberRequestedRefiningSteps = 0;
            foreach( var renderItem in frame.MasterRenderItems )
            {
                if( renderItem is DrawingEffect drawingEffect )
                {
                    this.NumberRequestedRefiningSteps += drawingEffect.NumberRequestedRefiningSteps;
                }
            }
        }
        /// <summary>Updates the time.</summary>
        /// <param name="scene">Scene.</param>
        private void UpdateTime( Scene scene )
        {
            // FPS is frames counted since the last measurement divided by the seconds since then,
            // recomputed only once more than one second has passed. For example, 90 frames over
            // 1.5 s gives 60. These reads use the clock before this call steps it.
            this.m_lastUpdateFrame++;
            if( (float) this.m_clock.CurrentTime.TotalSeconds - this.m_lastUpdateTime > 1f )
            {
                this.Time.FramesPerSecond = this.m_lastUpdateFrame / (float) ( this.m_clock.CurrentTime.TotalSeconds - this.m_lastUpdateTime );
                this.m_lastUpdateTime = (float) this.m_clock.CurrentTime.TotalSeconds;
                this.m_lastUpdateFrame = 0L;
            }

            // After the step, CurrentTime and ElapsedTime reflect this call.
            this.m_clock.Step();

            this.Time.TotalRealTime = (float) this.m_clock.CurrentTime.TotalSeconds;
            this.Time.ElapsedRealTime = (float) this.m_clock.ElapsedTime.TotalSeconds;

            this.m_lastFrameElapsedRealTime += this.m_clock.ElapsedTime;

            // A negative adjusted elapsed time is clamped to zero so engine time never runs
            // backwards.
            var elapsedTimeFrame = this.m_clock.ElapsedAdjustedTime;
            if( elapsedTimeFrame < TimeSpan.Zero )
                elapsedTimeFrame = TimeSpan.Zero;

            if( this.m_forceElapsedTimeToZero )
            {
                this.Time.ElapsedRealTime = 0.0f;
                this.m_lastFrameElapsedRealTime = elapsedTimeFrame = TimeSpan.Zero;
                this.m_forceElapsedTimeToZero = false;
            }

            // The 500 ms cap limits how much engine time one call can add after a stall. In
            // fixed-step mode at 60 fps this means at most 30 steps, because 5,000,000 ticks plus
            // a remainder of under 166,667 ticks, divided by 166,667, stays below 31.
            if( elapsedTimeFrame > this.m_maximumElapsedTime )
                elapsedTimeFrame = this.m_maximumElapsedTime;

            if( this.IsFixedTimeStep )
            {
                this.m_accumulatedElapsedEngineTime += elapsedTimeFrame;
                // Example: 40 ms accumulated is 400,000 ticks, which gives 2 steps at 166,667
                // ticks each, and the remaining 66,666 ticks (about 6.7 ms) are carried to the
                // next call.
                long stepCount = this.m_accumulatedElapsedEngineTime.Ticks / this.TargetElapsedTime.Ticks;
                this.m_accumulatedElapsedEngineTime = TimeSpan.FromTicks( this.m_accumulatedElapsedEngineTime.Ticks % this.TargetElapsedTime.Ticks );
                this.m_lastFrameElapsedEngineTime = TimeSpan.Zero;
                // When no whole step has accumulated, the scene is not updated and the engine
                // fields of Time keep their previous values.
                if( stepCount == 0L )
                    return;
                var elapsedEngineTime = this.TargetElapsedTime;
                if( stepCount > 1L )
                {
                    this.m_updatesSinceRunningSlowly2 = this.m_updatesSinceRunningSlowly1;
                    this.m_updatesSinceRunningSlowly1 = 0;
                }
                else
                {
                    if( this.m_updatesSinceRunningSlowly1 < int.MaxValue )
                        ++this.m_updatesSinceRunningSlowly1;
                    if( this.m_updatesSinceRunningSlowly2 < int.MaxValue )
                        ++this.m_updatesSinceRunningSlowly2;
                }
                this.m_drawRunningSlowly = this.m_updatesSinceRunningSlowly2 < 20;
                // The loop stops early during shutdown. The skipped steps are lost, because the
                // accumulator has already been reduced.
                while( stepCount > 0L && !Evdanor.Instance.IsShuttingDown )
                {
                    --stepCount;
                    // The finally block advances engine time even when the scene update throws;
                    // the exception then leaves UpdateTime and the remaining steps do not run.
                    try
                    {
                        this.Time.ElapsedEngineTime = (float) elapsedEngineTime.TotalSeconds;
                        // The total is read before this step is added, so the scene sees engine
                        // time as of the start of the step.
                        this.Time.TotalEngineTime = (float) this.m_totalEngineTime.TotalSeconds;
                        this.Time.IsRunningSlowly = this.m_drawRunningSlowly;
                        scene.UpdateInterpolatorsAndTriggers( this.Time );
                    }
                    finally
                    {
                        this.m_lastFrameElapsedEngineTime += elapsedEngineTime;
                        this.m_totalEngineTime += elapsedEngineTime;
                    }
                }
            }
            else
            {
                // Variable-step mode resets the slow-update tracking, so switching back to fixed
                // step starts with no slow history.
                this.m_drawRunningSlowly = false;
                this.m_updatesSinceRunningSlowly1 = int.MaxValue;
                this.m_updatesSinceRunningSlowly2 = int.MaxValue;

                try
                {
                    // The scene receives the frame time after the zero floor and the 500 ms cap
                    // have been applied.
                    this.Time.ElapsedEngineTime = (float) elapsedTimeFrame.TotalSeconds;
                    this.m_lastFrameElapsedEngineTime = elapsedTimeFrame;
                    this.Time.TotalEngineTime = (float) this.m_totalEngineTime.TotalSeconds;
                    this.Time.IsRunningSlowly = false;
                    scene.UpdateInterpolatorsAndTriggers( this.Time );
                }
                finally
                {
                    this.m_totalEngineTime += elapsedTimeFrame;
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Must run on the application thread. The resources are disposed and nulled first, and
            // then both events.
            Evdanor.Instance.ThreadsSynchronizer.EnsureApplicationThread();

            this.Resources.Dispose();
            this.Resources = null;
            m_renderigCompletedResetEvent.Dispose();
            m_buildingCompletedResetEvent.Dispose();
            IsDisposed = true;
        }

        /// <summary>Copies the rendered frame to a bitmap.
        /// <para/>
        /// Waits for the current frame to complete rendering first.
        /// </summary>
        /// <param name="bmp">The bmp.</param>
        public void CopyToBitmap( System.Drawing.Bitmap bmp )
        {
            // Blocks until rendering has ended before copying, so the bitmap receives a completed
            // frame.
            this.WaitFrame();

            using( new ThreadsSuspendResumeSession( true ) )
            {
                this.Resources.FrameBuffer.CopyToBitmap( bmp );
            }
        }

        /// <summary>Waits until frame's complete building.
        /// <para/>
        /// Returns immediately if rendering is halted.
        /// </summary>
        public void WaitUntilBuilding()
        {
            // Blocks until OnFrameBuildEnd signals; the event is already signalled if no building
            // was dispatched since it was last set.
            using( var batch = new ThreadIsolatedOperationBatch( $"{nameof(RenderView)}::{nameof(WaitUntilBuilding)}" ) )
            {
                Evdanor.Instance.ThreadsSynchronizer.WaitForEvent( m_buildingCompletedResetEvent, "m_buildingCompletedResetEvent", batch );
            }
        }

        /// <summary>Waits until frame's complete renderig.
        /// <para/>
        /// Returns immediately if rendering is halted.
        /// </summary>
        public void WaitFrame()
        {
            // Blocks until OnFrameRenderEnd signals, or returns at once when no render is pending.
            using( var batch = new ThreadIsolatedOperationBatch( $"{nameof(RenderView)}::{nameof(WaitFrame)}" ) )
            {
                Evdanor.Instance.ThreadsSynchronizer.WaitForEvent( m_renderigCompletedResetEvent, "m_renderigCompletedResetEvent", batch );
            }
        }

        /// <summary>Sends a command to cancel the frame.</summary>
        public void CancelFrame()
        {
            // Each token is null when its phase is not running, so the call does nothing for a
            // phase that is idle.
            m_frameBuildCancellationToken?.Cancel();
            m_frameRenderCancellationToken?.Cancel();
        }
    }
}
