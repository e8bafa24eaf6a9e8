using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using SlimDX;
using VeltaZa.Core.Components;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using ComponentCollection = VeltaZa.Core.Components.ComponentCollection;
using ResultCode = SlimDX.Direct3D9.ResultCode;

namespace VeltaZa.Core
{
    [CLSCompliant(false)]
    public abstract class Engine : IDisposable
    {

        private readonly EngineClock m_clock = new EngineClock();
        private readonly EngineTime m_engineTime = new EngineTime();

        // While updating, the engine is making sure that game state is isolated and
        // represents a fixed point in time, drawing can happen on any state duration
        private TimeSpan m_totalEngineTime = TimeSpan.Zero;
        private TimeSpan m_accumulatedElapsedEngineTime = TimeSpan.Zero;
        private TimeSpan m_lastFrameElapsedEngineTime = TimeSpan.Zero;

        // The game time elapsed since the last call to Draw
        private TimeSpan m_lastFrameElapsedRealTime = TimeSpan.Zero;
        private bool m_forceElapsedTimeToZero;
        private bool m_drawRunningSlowly;

        private readonly TimeSpan m_maximumElapsedTime = TimeSpan.FromMilliseconds(500.0);
        /// <summary>
        /// Int32.MaxValue means no multi-step frame has been seen recently; see the check in Loop.
        /// </summary>
        private int m_updatesSinceRunningSlowly1 = Int32.MaxValue;
        private int m_updatesSinceRunningSlowly2 = Int32.MaxValue;

        private long m_lastUpdateFrame;
        private float m_lastUpdateTime;
        
        #region Private members

        /// <summary>
        /// The amount of time to sleep if the game is in inactive.
        /// </summary>
        private TimeSpan m_inactiveSleepTime = TimeSpan.FromMilliseconds(20.0);

        /// <summary>
        /// The amount of time in between calls to Update when IsFixedTimeStep is true.
        /// </summary>
        private TimeSpan m_targetElapsedTime = TimeSpan.FromTicks(166667); // 60fps

        #endregion


        /// <summary>
        /// Occurs when the game component is disposed.
        /// </summary>
        public event EventHandler Disposed;


        /// <summary>
        /// Occurs when the game becomes the active application.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Occurs when the game is suspended or could not render because the application is
        /// not visible.
        /// </summary>
        public event EventHandler Deactivated;

        /// <summary>
        /// Occurs when the game is closing.
        /// </summary>
        public event EventHandler Exiting;


        /// <summary>
        /// Occurs when a new frame is about to start.
        /// </summary>
        public event CancelEventHandler FrameStart;

        /// <summary>
        /// Occurs when a new frame has ended.
        /// </summary>
        public event EventHandler FrameEnd;



        #region Public properties

        /// <summary>
        /// Gets or sets the amount of time to sleep if the game is inactive.
        /// </summary>
        public TimeSpan InactiveSleepTime
        {
            get { return m_inactiveSleepTime; }
            set
            {
                // Zero is allowed.
                if (value < TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException("value", "Inactive sleep time cannot be less than zero.");
                m_inactiveSleepTime = value;
            }
        }


        /// <summary>
        /// Gets or sets the time between calls to Update when IsFixedTimeStep is true.
        /// </summary>
        public TimeSpan TargetElapsedTime
        {
            get { return m_targetElapsedTime; }
            set
            {
                // Must be positive, because Loop divides tick counts by it.
                if (value <= TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException("value", "Target elapsed time must be greater than zero.");
                m_targetElapsedTime = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether to use fixed time steps when
        /// calling Update.
        /// </summary>
        public bool IsFixedTimeStep { get; set; }


        /// <summary>
        /// Gets a value indicating whether this instance is shutting down.
        /// </summary>
        public bool IsExiting { get; protected set; }


        /// <summary>
        /// Gets the resources.
        /// </summary>
        public ResourceCollection<IResource> Resources { get; private set; }

        /// <summary>
        /// Gets the components.
        /// </summary>
        public ComponentCollection Components { get; private set; }

        public Collection<Interpolator> Interpolators { get; private set; }

        

        public Collection<Trigger> Triggers { get; private set; }

        private Window3DWrapper m_window = null;
        public Window3DWrapper Window
        {
            get
            {
                // The wrapper is resolved from the host's forms on first access. Its events drive
                // IsActive and m_clock.
                if (m_window == null)
                {
                    m_window = Window3DWrapper.GetMainForm();
                    m_window.ApplicationActivated += Window_ApplicationActivated;
                    m_window.ApplicationDeactivated += Window_ApplicationDeactivated;
                    m_window.Suspend += Window_Suspend;
                    m_window.Resume += Window_Resume;
                }
                return m_window;
            }
            set
            {
                // Handlers are moved off the previous wrapper so that it no longer drives this
                // engine.
                if (m_window != null)
                {
                    m_window.ApplicationActivated -= Window_ApplicationActivated;
                    m_window.ApplicationDeactivated -= Window_ApplicationDeactivated;
                    m_window.Suspend -= Window_Suspend;
                    m_window.Resume -= Window_Resume;
                }

                m_window = value;

                m_window.ApplicationActivated += Window_ApplicationActivated;
                m_window.ApplicationDeactivated += Window_ApplicationDeactivated;
                m_window.Suspend += Window_Suspend;
                m_window.Resume += Window_Resume;
            }
        }

        /// <summary>
        /// Guards SubscribeIdle and UnsubscribeIdle so that repeated calls add or remove the static
        /// Idle handler only once.
        /// </summary>
        private bool m_isIdleSubscrubed;

        /// <summary>
        /// Gets the graphics device manager associated with the game.
        /// </summary>
        public GraphicsDeviceManager GraphicsDeviceManager { get; private set; }

        /// <summary>
        /// Gets a value indicated whether the game is the activated application.
        /// </summary>
        public bool IsActive { get; private set; }




        #endregion


        static Engine()
        {
            // Process-wide SlimDX settings, applied once before the first Engine is created.
            // Failed results throw, except device-lost and still-drawing, which pass without an
            // exception.
            Configuration.ThrowOnError = true;
            Configuration.AddResultWatch(ResultCode.DeviceLost, ResultWatchFlags.AlwaysIgnore);
            Configuration.AddResultWatch(ResultCode.WasStillDrawing, ResultWatchFlags.AlwaysIgnore);


            Configuration.DetectDoubleDispose = false;
            Configuration.EnableObjectTracking = false;
            try
            {
                // Failures are ignored so that the engine can still start.
                Application.EnableVisualStyles();
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Initializes a new instance of <see cref="Engine"/> class.
        /// </summary>
        protected Engine()
        {
            IsFixedTimeStep = true;

            this.Resources = new ResourceCollection<IResource>();
            this.Components = new ComponentCollection();
            this.Interpolators = new Collection<Interpolator>();
            this.Triggers = new Collection<Trigger>();
            this.GraphicsDeviceManager = new GraphicsDeviceManager(this);

            this.m_engineTime.ElapsedEngineTime = 0f;
            this.m_engineTime.ElapsedRealTime = 0f;
            this.m_engineTime.TotalEngineTime = (float)this.m_totalEngineTime.TotalSeconds;
            this.m_engineTime.TotalRealTime = (float)this.m_clock.CurrentTime.TotalSeconds;
            this.m_engineTime.IsRunningSlowly = false;

            // ApplicationExit is a static event, so this subscription keeps the engine reachable
            // until the application ends. It is the only source of the Exiting event.
            Application.ApplicationExit += OnApplicationExit;

            // Application_Idle does nothing here; derived classes override it.
            SubscribeIdle();
        }


        public EngineTime Time
        {
            get { return m_engineTime; }
        }


        /// <summary>
        /// Releases the resources used by this <see cref="Engine"/>.
        /// </summary>
        public virtual void Dispose()
        {
            if (GraphicsDeviceManager != null)
                GraphicsDeviceManager.Dispose();

            // Cleared so that a second Dispose does not dispose the manager again. Disposed is
            // still raised on every call.
            GraphicsDeviceManager = null;

            if (Disposed != null)
                Disposed(this, EventArgs.Empty);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the current instance of <see cref="Engine"/>.
        /// </summary>
        public virtual void Exit()
        {
            // IsExiting makes Loop and DrawFrame return at once and stops any remaining fixed
            // steps. Exiting is not raised here.
            UnsubscribeIdle();

            this.IsExiting = true;
        }


        /// <summary>
        /// Called during application execution to update the state of the <see cref="Engine"/>
        /// and render a frame.
        /// </summary>
        /// <remarks>
        /// Nothing happens if the engine is exiting or a loop is already running.
        /// With fixed time steps, <see cref="OnUpdate"/> is called once for every elapsed
        /// <see cref="TargetElapsedTime"/>; otherwise it is called once. Afterwards
        /// <see cref="DrawFrame"/> is called and the frame rate is updated.
        /// </remarks>
        public virtual void Loop()
        {
            if (this.IsExiting)
            {
                return;
            }
            // Loop is not re-entrant, so a nested call returns at once. The flag is cleared in
            // finally so that an exception does not block later calls.
            if (this.m_isInLoop)
            {
                return;
            }
            
            try
            {
                this.m_isInLoop = true;
                this.m_clock.Step();
                this.m_engineTime.TotalRealTime = (float)this.m_clock.CurrentTime.TotalSeconds;
                this.m_engineTime.ElapsedRealTime = (float)this.m_clock.ElapsedTime.TotalSeconds;
                this.m_lastFrameElapsedRealTime += this.m_clock.ElapsedTime;
                var elapsedAdjustedTime = this.m_clock.ElapsedAdjustedTime;
                // A negative adjusted elapsed time counts as zero, so the accumulator never
                // shrinks.
                if (elapsedAdjustedTime < TimeSpan.Zero)
                {
                    elapsedAdjustedTime = TimeSpan.Zero;
                }
                // Set by ResetElapsedTime and consumed by this one call. The time since the
                // previous call is dropped from both engine and real elapsed values. TotalRealTime
                // was already updated above.
                if (this.m_forceElapsedTimeToZero)
                {
                    this.m_engineTime.ElapsedRealTime = 0f;
                    this.m_lastFrameElapsedRealTime = elapsedAdjustedTime = TimeSpan.Zero;
                    this.m_forceElapsedTimeToZero = false;
                }
                // The cap bounds catch-up after a stall. With the default target, 500 ms is
                // 5000000 ticks, which is 29 whole steps. Adding a carried remainder of under one
                // step, a single call runs at most 30 steps.
                if (elapsedAdjustedTime > this.m_maximumElapsedTime)
                {
                    elapsedAdjustedTime = this.m_maximumElapsedTime;
                }
                if (IsFixedTimeStep)
                {
                    this.m_accumulatedElapsedEngineTime += elapsedAdjustedTime;
                    // Whole steps are taken out of the accumulator and the remainder is carried.
                    // With the 166667-tick target, 400000 accumulated ticks give 2 steps and leave
                    // 66666 ticks for the next call.
                    long numTimesStepToPerform = this.m_accumulatedElapsedEngineTime.Ticks / TargetElapsedTime.Ticks;
                    this.m_accumulatedElapsedEngineTime = TimeSpan.FromTicks(this.m_accumulatedElapsedEngineTime.Ticks % TargetElapsedTime.Ticks);
                    // This is rebuilt from the steps below and reported to OnRender by DrawFrame.
                    this.m_lastFrameElapsedEngineTime = TimeSpan.Zero;
                    // With less than one step accumulated, the call returns without drawing or
                    // counting a frame. m_lastFrameElapsedRealTime keeps growing, so the next
                    // drawn frame also reports the real time of these calls.
                    if (numTimesStepToPerform == 0L)
                    {
                        return;
                    }
                    var targetElapsedTime = TargetElapsedTime;
                    if (numTimesStepToPerform > 1L)
                    {
                        this.m_updatesSinceRunningSlowly2 = this.m_updatesSinceRunningSlowly1;
                        this.m_updatesSinceRunningSlowly1 = 0;
                    }
                    else
                    {
                        // The increments stop at Int32.MaxValue so a long run of single-step
                        // frames cannot wrap to a negative count, which would read as slow.
                        if (this.m_updatesSinceRunningSlowly1 < Int32.MaxValue)
                        {
                            this.m_updatesSinceRunningSlowly1++;
                        }
                        if (this.m_updatesSinceRunningSlowly2 < Int32.MaxValue)
                        {
                            this.m_updatesSinceRunningSlowly2++;
                        }
                    }
                    // IsRunningSlowly holds while m_updatesSinceRunningSlowly2 is below 20. On a
                    // multi-step frame that counter takes the number of single-step frames since
                    // the previous multi-step frame, then keeps counting up. For example, a
                    // multi-step frame, 5 single-step frames, then another multi-step frame gives
                    // 5, so the flag stays set through the next 14 single-step frames. A
                    // multi-step frame after 20 or more single-step frames leaves it clear.
                    this.m_drawRunningSlowly = this.m_updatesSinceRunningSlowly2 < 20;
                    // Exit called from inside OnUpdate stops the remaining steps. Their time is
                    // dropped, not carried over.
                    while (numTimesStepToPerform > 0L && !this.IsExiting)
                    {
                        numTimesStepToPerform -= 1L;
                        try
                        {
                            // Each fixed step reports exactly TargetElapsedTime as elapsed,
                            // whatever the real time was. TotalEngineTime is the value from before
                            // this step.
                            this.m_engineTime.ElapsedEngineTime = (float)targetElapsedTime.TotalSeconds;
                            this.m_engineTime.TotalEngineTime = (float)this.m_totalEngineTime.TotalSeconds;
                            this.m_engineTime.IsRunningSlowly = this.m_drawRunningSlowly;
                            this.OnUpdate(this.m_engineTime);
                        }
                        finally
                        {
                            // Time advances in finally, so a step whose OnUpdate throws still
                            // counts before the exception leaves Loop.
                            this.m_lastFrameElapsedEngineTime += targetElapsedTime;
                            this.m_totalEngineTime += targetElapsedTime;
                        }
                    }
                }
                else
                {
                    // Variable steps are never reported as slow, and the counters are reset so
                    // that a later switch to fixed steps starts clear.
                    this.m_drawRunningSlowly = false;
                    this.m_updatesSinceRunningSlowly1 = Int32.MaxValue;
                    this.m_updatesSinceRunningSlowly2 = Int32.MaxValue;
                    if (!this.IsExiting)
                    {
                        try
                        {
                            // OnUpdate sees TotalEngineTime from before this frame. The frame's
                            // time is added afterwards and reaches OnRender through DrawFrame.
                            this.m_engineTime.ElapsedEngineTime = (float)elapsedAdjustedTime.TotalSeconds;
                            this.m_lastFrameElapsedEngineTime = elapsedAdjustedTime;
                            this.m_engineTime.TotalEngineTime = (float)this.m_totalEngineTime.TotalSeconds;
                            this.m_engineTime.IsRunningSlowly = false;
                            this.OnUpdate(this.m_engineTime);
                        }
                        finally
                        {
                            this.m_totalEngineTime += elapsedAdjustedTime;
                        }
                    }
                }
                // DrawFrame runs even when Exit was requested during the updates, and it returns
                // early itself when IsExiting is set.
                DrawFrame();
                this.m_lastUpdateFrame++;
                // The frame rate is the frame count divided by the time since the last
                // measurement, refreshed once more than a second has passed; for example, 75
                // frames over 1.25 s gives 60. Calls that return before this point are not
                // counted, but calls where DrawFrame skips rendering are.
                if ((float)this.m_clock.CurrentTime.TotalSeconds - this.m_lastUpdateTime > 1f)
                {
                    this.m_engineTime.FramesPerSecond = (float)this.m_lastUpdateFrame / (float)(this.m_clock.CurrentTime.TotalSeconds - (double)this.m_lastUpdateTime);
                    this.m_lastUpdateTime = (float)this.m_clock.CurrentTime.TotalSeconds;
                    this.m_lastUpdateFrame = 0L;
                }
            }
            finally
            {
                this.m_isInLoop = false;
            }
        }

        private bool m_isInLoop = false;

        /// <summary>
        /// Resets the elapsed time counter.
        /// </summary>

        public void ResetElapsedTime()
        {
            // The next Loop call drops the time since the previous one, so a long pause does not
            // cause a burst of catch-up steps. The slow-running state is cleared as well.
            this.m_forceElapsedTimeToZero = true;
            this.m_updatesSinceRunningSlowly1 = Int32.MaxValue;
            this.m_updatesSinceRunningSlowly2 = Int32.MaxValue;
        }

        /// <summary>
        /// Updates the state of this <see cref="Engine"/>, its components and triggers.
        /// </summary>
        /// <param name="engineTime">The basic representation of time in engine</param>
        /// <remarks>
        ///     This method does not render! It only updates <see cref="Components"/> data.<br/>
        ///     To render components, use <see cref="OnRender"/> method.
        /// </remarks>
        /// <seealso cref="OnRender"/>
        /// <seealso cref="DrawFrame"/>
        protected virtual void OnUpdate(EngineTime engineTime)
        {
            // Triggers are walked from the end so that RemoveAt does not shift triggers not yet
            // visited.
            for (int index = Triggers.Count - 1; index >= 0; index--)
            {
                var trigger = Triggers[index];

                // A trigger with a predicate fires as soon as the predicate holds. While the
                // predicate is false, the timer below still applies. A non-repeating trigger is
                // removed when it fires.
                if (trigger.ActivationPredicate != null && trigger.ActivationPredicate())
                {
                    trigger.Activate();
                    if (!trigger.Repeat)
                        Triggers.RemoveAt(index);
                }
                else if (trigger.StartTime == 0)
                {
                    // A StartTime of 0 means not started, so the first update records the start
                    // and does not fire. On the very first update TotalEngineTime is 0, so the
                    // start is recorded again on the next update.
                    trigger.StartTime = engineTime.TotalEngineTime;
                }
                else if (engineTime.TotalEngineTime - trigger.StartTime > trigger.Duration)
                {
                    // Fires on the first update where strictly more than Duration has passed.
                    // Repeating triggers restart from the current time, so lateness past Duration
                    // is not carried into the next period.
                    trigger.Activate();

                    if (!trigger.Repeat)
                        Triggers.RemoveAt(index);
                    else
                        trigger.StartTime = engineTime.TotalEngineTime;
                }
            }

            // Finished interpolators are removed without a final Update. They are walked backwards
            // for the same reason as triggers.
            for (int index = Interpolators.Count - 1; index >= 0; index--)
            {
                var interpolator = Interpolators[index];

                if (interpolator.IsFinished)
                    Interpolators.RemoveAt(index);
                else
                    interpolator.Update();
            }

            // Components update last, so they see changes made by triggers and interpolators in
            // this step.
            Components.Update(engineTime);
        }


        /// <summary>
        /// Called when the <see cref="Engine"/> should render itself.
        /// </summary>
        /// <param name="engineTime">
        ///     The basic representation of time in engine
        /// </param>
        /// <remarks>
        ///     This method renders all <see cref="Components"/>.
        /// </remarks>
        protected virtual void OnRender(EngineTime engineTime)
        {
            
            Components.OnRender();
        }



        /// <summary>
        /// Prepares the drawing for given component.
        /// </summary>
        /// <param name="component">The component which should be prepared</param>
        protected virtual void PrepareComponentDrawing(System.ComponentModel.Component component)
        {

        }

        /// <summary>
        /// Restores the drawing state for given component.
        /// </summary>
        /// <param name="component">The component which should be restored</param>
        protected virtual void RestoreComponentDrawing(System.ComponentModel.Component component)
        {

        }


        /// <summary>
        /// Loads the resources.
        /// </summary>
        protected internal virtual void InitializeContent()
        {
            Resources.Initialize(GraphicsDeviceManager);
        }


        /// <summary>
        /// Called when unmanaged resources needs to be loaded.
        /// </summary>
        protected internal virtual void OnLoadContent()
        {
            Resources.OnLoadContent();
        }

        /// <summary>
        /// Called when unmanaged resources needs to be unloaded.
        /// </summary>
        protected internal virtual void OnUnloadContent()
        {
            Resources.OnUnloadContent();
        }

        /// <summary>
        /// Releases the unmanaged resources used by this component.
        /// </summary>
        protected internal virtual void Dispose(bool disposing)
        {
            Resources.Dispose();
        }


        /// <summary>
        /// Raises the <see cref="Activated"/> event.
        /// </summary>
        /// <param name="e">Event argument with information aboout the event.</param>
        /// <remarks>This event is raised when the application becomes active.</remarks>
        protected virtual void OnActivated(EventArgs e)
        {
            if (Activated != null)
                Activated(this, e);
        }


        /// <summary>
        /// Raises the <see cref="Deactivated"/> event.
        /// </summary>
        /// <param name="e"> Event argument with information aboout the event.</param>
        /// <remarks>This event is raised when the game becomes deactivated.</remarks>
        protected virtual void OnDeactivated(EventArgs e)
        {
            if (Deactivated != null)
                Deactivated(this, e);
        }


        /// <summary>
        /// Raises the <see cref="Exiting"/> event.
        /// </summary>
        /// <param name="e"> Event argument with information aboout the event.</param>
        /// <remarks>This event is raised when the game is closing</remarks>
        protected virtual void OnExiting(EventArgs e)
        {
            if (Exiting != null)
                Exiting(this, e);
        }


        /// <summary>
        /// Raises the <see cref="FrameStart"/> event.
        /// </summary>
        /// <param name="e"> Event argument with information aboout the event.</param>
        /// <remarks>This event is raised when the new frame is about to start</remarks>
        protected virtual void OnFrameStart(CancelEventArgs e)
        {
            if (FrameStart != null)
                FrameStart(this, e);
        }


        /// <summary>
        /// Raises the <see cref="FrameEnd"/> event.
        /// </summary>
        /// <param name="e"> Event argument with information aboout the event.</param>
        /// <remarks>This event is raised when the new frame ends</remarks>
        protected virtual void OnFrameEnd(EventArgs e)
        {
            if (FrameEnd != null)
                FrameEnd(this, e);
        }


        /// <summary>
        /// Invokes the <see cref="OnFrameStart"/> method and if not canceled, invokes
        /// <see cref="OnRender"/> method. At the end calls the <see cref="OnFrameEnd"/> method.
        /// </summary>
        /// <seealso cref="OnRender"/>
        public   void DrawFrame()
        {
            // The finally clears the per-frame totals on every call, including frames skipped for
            // exiting, minimizing or cancellation, so time from a skipped frame is never reported
            // to a later one.
            try
            {
                if (IsExiting)
                    return;

                // Reading Window creates the wrapper and hooks up its handlers on first use.
                if (Window.IsMinimized)
                    return;

                var args = new CancelEventArgs();
                OnFrameStart(args);

                if (args.Cancel)
                    return;

                // These overwrite the per-step values set for OnUpdate with totals for the whole
                // frame. ElapsedEngineTime is the sum of all steps run in the current Loop call.
                m_engineTime.TotalRealTime = (float)this.m_clock.CurrentTime.TotalSeconds;
                m_engineTime.ElapsedRealTime = (float)this.m_lastFrameElapsedRealTime.TotalSeconds;
                m_engineTime.TotalEngineTime = (float)this.m_totalEngineTime.TotalSeconds;
                m_engineTime.ElapsedEngineTime = (float)this.m_lastFrameElapsedEngineTime.TotalSeconds;
                m_engineTime.IsRunningSlowly = this.m_drawRunningSlowly;

                OnRender(m_engineTime);
                OnFrameEnd(EventArgs.Empty);
            }
            finally
            {
                this.m_lastFrameElapsedEngineTime = TimeSpan.Zero;
                this.m_lastFrameElapsedRealTime = TimeSpan.Zero;
            }
        }


        protected  void SubscribeIdle()
        {
            if (!m_isIdleSubscrubed)
            {
                m_isIdleSubscrubed = true;
                Application.Idle += Application_Idle;
            }

        }


        protected  void UnsubscribeIdle()
        {
            if (m_isIdleSubscrubed)
            {
                Application.Idle -= Application_Idle;
                m_isIdleSubscrubed = false;
            }
        }


        /// <summary>
        /// Called when Idle event of main application has been fired
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected virtual void Application_Idle(object sender, EventArgs e)
        {

        }

        private void Window_ApplicationDeactivated(object sender, EventArgs e)
        {
            // Deactivated is raised only when the state changes, so repeated form events do not
            // fire it twice.
            if (IsActive)
            {
                IsActive = false;
                OnDeactivated(EventArgs.Empty);
            }
        }

        private void Window_ApplicationActivated(object sender, EventArgs e)
        {
            // Same change-only rule as for deactivation. IsActive starts false, so the first
            // activation is always raised.
            if (!IsActive)
            {
                IsActive = true;
                OnActivated(EventArgs.Empty);
            }
        }

        private void Window_Resume(object sender, EventArgs e)
        {
            // Forwarded from the wrapper's Resume, which is raised at the end of a resize drag and
            // when the window leaves the minimized state.
            this.m_clock.Resume();
        }

        private void Window_Suspend(object sender, EventArgs e)
        {
            // Forwarded from the wrapper's Suspend, which is raised at the start of a resize drag
            // and on minimizing.
            this.m_clock.Suspend();
        }




        private void OnApplicationExit(object sender, EventArgs e)
        {
            OnExiting(e);
        }
    }
}
