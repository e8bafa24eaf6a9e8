using System;
using System.Windows.Forms;
using SlimDX;
using SlimDX.Direct3D9;
using Settings = VeltaZa.Core.DeviceSettings.DeviceSettings;

namespace VeltaZa.Core.Rendering
{
    /// <summary>
    /// Creates and resets the engine's Direct3D 9 device and drives the engine's content through
    /// it: the first device initializes the content, every device (re)load loads it, and a reset
    /// or replacement unloads it first.
    /// </summary>
    public class GraphicsDeviceManager : IDisposable
    {
        private readonly Engine m_engine;

        private Direct3D m_direct3D;

        private bool m_contentInitialized;

        public GraphicsDeviceManager(Engine engine)
        {
            if (engine == null)
                throw new ArgumentNullException("engine");

            m_engine = engine;
        }

        /// <summary>
        /// The manager of the current device; null until <see cref="ChangeDevice"/> has created one.
        /// </summary>
        public Direct3D9Manager Direct3D9 { get; private set; }

        /// <summary>
        /// The settings the current device was made with, with open sizes and formats filled in.
        /// </summary>
        public Settings CurrentSettings { get; private set; }

        /// <summary>
        /// The adapter, device type and creation flags of the current device, for display.
        /// </summary>
        public string DeviceInformation
        {
            get
            {
                if (CurrentSettings == null)
                    return "no device";

                return string.Format("adapter {0}, {1}, {2}", CurrentSettings.AdapterOrdinal, CurrentSettings.DeviceType, CurrentSettings.Direct3D9.CreationFlags);
            }
        }

        /// <summary>
        /// The back buffer and depth buffer of the current device, for display.
        /// </summary>
        public string DeviceStatistics
        {
            get
            {
                if (CurrentSettings == null)
                    return "no device";

                return string.Format("{0}x{1} {2}, depth {3}, {4}", CurrentSettings.BackBufferWidth, CurrentSettings.BackBufferHeight,
                    CurrentSettings.BackBufferFormat, CurrentSettings.DepthStencilFormat, CurrentSettings.MultisampleType);
            }
        }

        /// <summary>
        /// Whether the device can present now: it exists and is not lost. A lost device that can
        /// be reset again is reset with the current settings.
        /// </summary>
        public bool CheckDevice()
        {
            if (Direct3D9 == null || Direct3D9.Device == null)
                return false;

            Result result = Direct3D9.Device.TestCooperativeLevel();
            if (result.IsSuccess)
                return true;

            if (result == SlimDX.Direct3D9.ResultCode.DeviceNotReset)
            {
                ChangeDevice(CurrentSettings);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets the current device when the new settings keep its adapter, device type and
        /// window; otherwise creates a new device. Throws when no device can be had with them,
        /// and then the current settings stay as they were.
        /// </summary>
        public void ChangeDevice(Settings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            Settings newSettings = settings.Clone();
            CompleteSettings(newSettings);

            bool canReset = Direct3D9 != null && Direct3D9.Device != null && CurrentSettings != null
                && CurrentSettings.AdapterOrdinal == newSettings.AdapterOrdinal
                && CurrentSettings.DeviceType == newSettings.DeviceType
                && CurrentSettings.DeviceControl == newSettings.DeviceControl
                && CurrentSettings.Direct3D9.CreationFlags == newSettings.Direct3D9.CreationFlags;

            if (canReset)
            {
                UnloadContent();
                Direct3D9.Device.Reset(newSettings.Direct3D9.PresentParameters);
                CurrentSettings = newSettings;
                LoadContent();
                return;
            }

            ReleaseDevice();

            if (m_direct3D == null)
                m_direct3D = new Direct3D();

            var device = new Device(m_direct3D, newSettings.AdapterOrdinal, newSettings.DeviceType, newSettings.DeviceControl,
                newSettings.Direct3D9.CreationFlags, newSettings.Direct3D9.PresentParameters);

            CurrentSettings = newSettings;
            Direct3D9 = new Direct3D9Manager { Device = device };
            Direct3D9.Initialize(this);

            if (!m_contentInitialized)
            {
                m_contentInitialized = true;
                m_engine.InitializeContent();
            }

            LoadContent();
        }

        public void Dispose()
        {
            ReleaseDevice();

            if (m_direct3D != null)
            {
                m_direct3D.Dispose();
                m_direct3D = null;
            }
        }

        private void LoadContent()
        {
            Direct3D9.OnLoadContent();
            m_engine.OnLoadContent();
        }

        private void UnloadContent()
        {
            m_engine.OnUnloadContent();
            Direct3D9.OnUnloadContent();
        }

        private void ReleaseDevice()
        {
            if (Direct3D9 == null)
                return;

            if (Direct3D9.Device != null)
            {
                UnloadContent();
                Direct3D9.Device.Dispose();
            }

            Direct3D9.Dispose();
            Direct3D9 = null;
        }

        /// <summary>
        /// Fills the open values: the back buffer takes the window's client size, a 32-bit
        /// format and a 24-bit depth with stencil; then builds the present parameters.
        /// </summary>
        private static void CompleteSettings(Settings settings)
        {
            if (settings.BackBufferWidth <= 0 || settings.BackBufferHeight <= 0)
            {
                Control control = settings.DeviceControl != IntPtr.Zero ? Control.FromHandle(settings.DeviceControl) : null;
                settings.BackBufferWidth = control != null ? Math.Max(1, control.ClientSize.Width) : 1;
                settings.BackBufferHeight = control != null ? Math.Max(1, control.ClientSize.Height) : 1;
            }

            if (settings.BackBufferFormat == Format.Unknown)
                settings.BackBufferFormat = Format.X8R8G8B8;

            if (settings.DepthStencilFormat == Format.Unknown)
                settings.DepthStencilFormat = Format.D24S8;

            CreateFlags flags = CreateFlags.HardwareVertexProcessing;
            if (settings.Multithreaded)
                flags |= CreateFlags.Multithreaded;
            if (settings.FpuPreserve)
                flags |= CreateFlags.FpuPreserve;
            settings.Direct3D9.CreationFlags = flags;

            PresentParameters presentParameters = settings.Direct3D9.PresentParameters;
            presentParameters.BackBufferWidth = settings.BackBufferWidth;
            presentParameters.BackBufferHeight = settings.BackBufferHeight;
            presentParameters.BackBufferFormat = settings.BackBufferFormat;
            presentParameters.BackBufferCount = settings.BackBufferCount;
            presentParameters.DeviceWindowHandle = settings.DeviceControl;
            presentParameters.Windowed = settings.Windowed;
            presentParameters.EnableAutoDepthStencil = settings.EnableAutoDepthStencil;
            presentParameters.AutoDepthStencilFormat = settings.DepthStencilFormat;
            presentParameters.Multisample = settings.MultisampleType;
            presentParameters.MultisampleQuality = settings.MultisampleQuality;
            presentParameters.PresentationInterval = settings.EnableVSync ? PresentInterval.One : PresentInterval.Immediate;
        }
    }
}
