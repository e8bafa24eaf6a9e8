namespace Priteza.JALRILIO.Core
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Priteza.JALRILIO.Graphics;
    using Priteza.JALRILIO.Profiling;
    using Priteza.JALRILIO.Scene;
    using Priteza.JALRILIO.Views;

    /// <summary>Engine application interface.</summary>
    public sealed class Evdanor : IDisposable
    {
        #region Public members

        /// <summary>Initialization information.</summary>
        private readonly InitInfo m_initInfo;

        /// <summary>Gets or sets time period of inactive sleep.</summary>
        public TimeSpan InactiveSleepTime
        {
            get
            {
                return m_inactiveSleepTime;
            }

            set
            {
                // Zero is allowed; only negative periods are rejected.
                if (value < TimeSpan.Zero)
                {
                    throw new ArgumentOutOfRangeException("value", "Inactive sleep time cannot be less than zero.");
                }

                m_inactiveSleepTime = value;
            }
        }

        /// <summary>Occurs when application window has gained focus.</summary>
        public event EventHandler Activated;

        /// <summary>Occurs when application window has lost focus.</summary>
        public event EventHandler Deactivated;

        /// <summary>Occurs when the engine is shutdowning.</summary>
        public event EventHandler Shutdowning;

        #endregion
        #region Private stuff

        /// <summary>True if engine is initialized.</summary>
        public static bool IsInitialized
        {
            get
            {
                return s_instance != null;
            }
        }

        /// <summary>Instance singleton.</summary>
        private static Evdanor s_instance;

        /// <summary>Gets engine instance.</summary>
        public static Evdanor Instance
        {
            get
            {
                // Throws until Initialize has completed successfully.
                if (!IsInitialized)
                {
                    throw new InvalidOperationException("Evdanor isn't initialized.");
                }

                return s_instance;
            }
        }

        private bool m_isActive;

        /// <summary>Initializes a new instance of the <see cref="Evdanor"/> class.</summary>
        /// <param name="initInfo">Initialization information.</param>
        /// <exception cref="System.ArgumentException">Invalid render system name.</exception>
        /// <exception cref="ApplicationException">Some exceptions.</exception>
        public Evdanor(InitInfo initInfo)
        {
            ValidateInitInfo(initInfo);
            m_initInfo = initInfo;
            try
            {
                ThreadsSynchronizer = new ThreadsSynchronizationController(
                                        OnThreadsSynchronizer_BuildCallback,
                                        OnThreadsSynchronizer_RenderMasterCallback,
                                        OnThreadsSynchronizer_RenderSlaveCallback);

                // The resolved type needs a public constructor that takes RenderFeatures, since
                // Activator passes that single argument.
                var rsType = Type.GetType(initInfo.RenderSystems[initInfo.InitialRenderSystemIndex]);
                // Unknown names get past validation as null, so they are rejected here.
                if (rsType == null)
                {
                    throw new ArgumentException("Unexpected type of render system.", "initInfo");
                }

                // Instanciate render system
                RenderSystem = (RenderSystem)Activator.CreateInstance(rsType, initInfo.InitialRenderFeatures);

                // Initialize view manager
                RenderViewManager = new RenderViewManager();

                Plugins = new PluginsContainer(RenderSystem);

                // Start rendering
                ThreadsSynchronizer.ResumeRendering();
            }
            catch
            {
                // Dispose requires Shutdown first.
                if (ThreadsSynchronizer.IsRenderingSuspended)
                    ThreadsSynchronizer.ResumeRendering();
                ThreadsSynchronizer.Shutdown();
                ThreadsSynchronizer.Dispose();
                if (RenderSystem != null)
                {
                    RenderSystem.Dispose();
                }

                // Rethrown after cleanup, so Initialize leaves the singleton unset.
                throw;
            }
        }

        /// <summary>Called when scene should be captured into frame.</summary>
        /// <param name="scene">Scene.</param>
        /// <param name="camera">Camera.</param>
        /// <param name="frameIndex">Index of a frame.</param>
        /// <param name="profilingSession">Profile session associated with resultant frame.</param>
        /// <param name="cancellationToken">Cancellation token. Can be used to cancel frame bulding process. Can be null.</param>
        /// <returns>Scene frame.</returns>
        Frame OnThreadsSynchronizer_BuildCallback(Scene scene, BaseCamera camera, ulong frameIndex, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken)
        {
            // Throws unless called on the frame builder thread.
            ThreadsSynchronizer.EnsureFrameBuilderThread();
            return RenderSystem.Capture(scene, camera, frameIndex, profilingSession, cancellationToken);
        }

        /// <summary>Called when master rendering thread should render passed frame.</summary>
        /// <param name="frame">Scene frame.</param>
        void OnThreadsSynchronizer_RenderMasterCallback(Frame frame)
        {
            ThreadsSynchronizer.EnsureFrameRenderMasterThread();
            RenderSystem.RenderMaster(frame);
        }

        /// <summary>Called when slave rendering thread should render passed frame.</summary>
        /// <param name="frame">Scene frame.</param>
        /// <param name="slaveIndex">Index of slave rendering thread.</param>
        void OnThreadsSynchronizer_RenderSlaveCallback(Frame frame, int slaveIndex)
        {
            // Each slave index has its own thread; the call must come from the one matching
            // slaveIndex.
            ThreadsSynchronizer.EnsureFrameRenderSlaveThread(slaveIndex);
            RenderSystem.RenderSlave(frame, slaveIndex);
        }

        /// <summary>Validates initialization information.</summary>
        /// <param name="initInfo">Initialization information.</param>
        /// <exception cref="System.ApplicationException">
        ///     One or more render systems should be specified.<para />
        ///     InitialRenderSystemIndex should be in [0, RenderSystemNames.Length).<para />
        ///     Invalid render system name.
        /// </exception>
        /// <exception cref="ApplicationException">Some exceptions.</exception>
        static void ValidateInitInfo(InitInfo initInfo)
        {
            // A null or empty list is rejected.
            if (initInfo.RenderSystems == null || !(initInfo.RenderSystems.Count > 0))
            {
                throw new ApplicationException("Unable to initialize Evdanor. Reason: at least one render system name should be passed.");
            }

            // The index must be in [0, RenderSystems.Count).
            if (initInfo.InitialRenderSystemIndex < 0 || !(initInfo.InitialRenderSystemIndex < initInfo.RenderSystems.Count))
            {
                throw new ApplicationException("Unable to initialize Evdanor. Reason: invalid default render system index.");
            }

            foreach (var rsName in initInfo.RenderSystems)
            {
                try
                {
                    // Type.GetType returns null for an unknown type, so this loop rejects only
                    // names it throws on; unknown types are caught when the type is resolved
                    // during construction.
                    Type.GetType(rsName);
                }
                catch (Exception exc)
                {
                    throw new ApplicationException("Unable to initialize Evdanor. Reason: invalid name of render system " + rsName + ".", exc);
                }
            }
        }
        #endregion
        #region Application thread stuff
        #region Initialization

        /// <summary>Initializes engine.</summary>
        /// <param name="initInfo">Initialization information.</param>
        /// <exception cref="System.ArgumentException">Invalid render system name.</exception>
        /// <exception cref="ApplicationException">Some exceptions.</exception>
        public static void Initialize(InitInfo initInfo)
        {
            try
            {
                // A failure to enable visual styles is ignored and does not stop initialization.
                Application.EnableVisualStyles();
            }
            catch (Exception)
            {
            }

            // The singleton is set only if the constructor completes.
            s_instance = new Evdanor(initInfo);
        }

        #endregion
        #region Query, manipulation

        public ThreadsSynchronizationController ThreadsSynchronizer { get; }

        /// <summary>Gets current render system.</summary>
        public RenderSystem RenderSystem { get; private set; }

        /// <summary>
        /// Changes current render system.
        /// </summary>
        /// <param name="renderSystemName">Name of new current render system.</param>
        /// <param name="renderFeatures">Render features.</param>
        /// <remarks>
        /// throws ArgumentException if renderSystem is not supported.
        /// throws Exception in case of internal errors (shaders compilation errors, for example).
        /// </remarks>
        public void ChangeRenderSystem(string renderSystemName, RenderFeatures renderFeatures)
        {
            // Names are compared as exact strings against the configured list.
            if (m_initInfo.RenderSystems.All((rsn) => rsn != renderSystemName))
            {
                throw new ArgumentException("Render system is not supported!", "renderSystemName");
            }

            // This early return only matches when the configured name is the assembly-qualified
            // name; any shorter form recreates the current system.
            if (renderSystemName == RenderSystem.GetType().AssemblyQualifiedName)
            {
                return;
            }

            // Rendering threads stay suspended for the whole swap, so no callback reaches a
            // disposed or null RenderSystem.
            using (new ThreadsSuspendResumeSession(true))
            {
                // Views and plugins unload before the old system is disposed and reload only after
                // a new one exists.
                RenderViewManager.OnUnloadContent();
                Plugins.Unload();
                try
                {
                    try
                    {
                        RenderSystem.Dispose();
                        RenderSystem = null;
                        // On failure the initial render system from the init info is recreated,
                        // not the one just disposed.
                        RenderSystem = (RenderSystem)Activator.CreateInstance(Type.GetType(renderSystemName), renderFeatures);
                    }
                    catch
                    {
                        // try to restore initial render system
                        RenderSystem = (RenderSystem)Activator.CreateInstance(Type.GetType(m_initInfo.RenderSystems[m_initInfo.InitialRenderSystemIndex]), m_initInfo.InitialRenderFeatures);
                        // The original error is rethrown even when the restore worked, so callers
                        // see a failure while the engine runs on the initial render system.
                        throw;
                    }
                }
                finally
                {
                    // RenderSystem is null here only when both the new system and the restore
                    // failed; views and plugins then stay unloaded.
                    if (RenderSystem != null)
                    {
                        RenderViewManager.OnLoadContent();
                        Plugins.Load(RenderSystem);
                    }
                }
            }
        }

        /// <summary>Gets render view manager.</summary>
        public RenderViewManager RenderViewManager { get; }

        public PluginsContainer Plugins { get; }

        /// <summary>
        /// Draws scene.
        /// </summary>
        /// <param name="scene">Scene to draw.</param>
        /// <param name="camera">Scene camera.</param>
        /// <param name="waitUntilRendering">if true method wait until scene will <see cref="RenderSystem"/> will finish rendering current frame.</param>
        /// <exception cref="ApplicationException">Wrong thread.</exception>
        /// <exception cref="ArgumentException">Camera render view isn't active.</exception>
        public void DrawScene(Scene scene, BaseCamera camera, bool waitUntilRendering)
        {
            ThreadsSynchronizer.EnsureApplicationThread();
            // While rendering is suspended, for example during a render system change, the call
            // returns without drawing or raising an error.
            if (ThreadsSynchronizer.IsRenderingSuspended)
            {
                return;
            }

            // The camera's render view must be registered with RenderViewManager first.
            if (!RenderViewManager.IsRegistered(camera.RenderView))
            {
                throw new ArgumentException("Render view of passed camera is not registered!", "camera");
            }

            ThreadsSynchronizer.DispatchSceneRendering(scene, camera, waitUntilRendering);
        }

        #endregion
        #region Application messages processing

        /// <summary>True if engine is shutdowned.</summary>
        public bool IsShuttingDown { get; private set; }

        /// <summary>True if application window is active.</summary>
        public bool IsActive
        {
            get
            {
                return m_isActive;
            }

            // Activated or Deactivated is raised on every set, even when the value is unchanged.
            set
            {
                m_isActive = value;
                if (m_isActive)
                    OnActivated(EventArgs.Empty);
                else
                    OnDeactivated(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 20 ms unless changed through InactiveSleepTime.
        /// </summary>
        TimeSpan m_inactiveSleepTime = TimeSpan.FromMilliseconds(20);

        /// <summary>
        /// Shutdowns <see cref="Evdanor"/>.
        /// </summary>
        public void Shutdown()
        {
            // Threads are shut down before Shutdowning is raised, and handlers still see
            // IsShuttingDown as false.
            ThreadsSynchronizer.Shutdown();
            OnShutdowning(EventArgs.Empty);
            IsShuttingDown = true;
        }

        void OnActivated(EventArgs e)
        {
            Activated?.Invoke(this, e);
        }

        void OnDeactivated(EventArgs e)
        {
            Deactivated?.Invoke(this, e);
        }

        void OnShutdowning(EventArgs e)
        {
            Shutdowning?.Invoke(this, e);
        }
        #endregion
        #endregion
        #region Dispose pattern

        public void Dispose()
        {
            // Plugins are cleared first, then threads stop before the render system they call is
            // disposed.
            Plugins.Clear();
            ThreadsSynchronizer.Dispose();
            RenderSystem.Dispose();
            // Afterwards IsInitialized is false and Instance throws.
            s_instance = null;
        }
        #endregion
    }
}
