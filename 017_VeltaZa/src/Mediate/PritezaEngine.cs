/*
 * Runs the single Direct3D9 engine instance behind all control adapters. It creates the device
 * against a render form, owns the texture, effect and font managers, and chooses an antialiasing
 * level from the multisample types the current adapter supports. Instance creates the engine
 * lazily, and Initialize must run once before the device-dependent members are used. Initialize
 * also enumerates the multisample list that SafeReset and Fallback trim as device changes fail.
 * DrawScene points the update and render overrides at one adapter for a single loop pass, and
 * idle-time looping proceeds only when some adapter is not in the Skip state.
 */
using System;
using System.Collections.Generic;
using SlimDX;
using SlimDX.Direct3D9;
using VeltaZa.Core;
using VeltaZa.Core.DeviceSettings;
using VeltaZa.Core.Enumeration;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering;
using VeltaZa.Tools;
using Control = System.Windows.Forms.Control;
using RenderForm = SlimDX.Windows.RenderForm;

namespace VeltaZa.Mediate
{
    public class PritezaEngine : Engine
    {
        #region Fields

        /// <summary>
        /// Kept in enumeration order for the current device settings; SafeReset and Fallback remove
        /// entries from the end, so a failure persists for later resets.
        /// </summary>
        private List<MultisampleType> m_availableMultisampleTypes;

        /// <summary>
        /// Non-null only during DrawScene; while set, OnUpdate and OnRender go to this adapter
        /// instead of the base engine.
        /// </summary>
        private ControlAdapter m_adapterToRender;

        private RenderForm m_renderForm;

        private ImageQuality m_imageQuality;

        private static PritezaEngine s_instance;

        #endregion

        #region Properties

        public bool IsInitialized { get; private set; }

        public Device Device
        {
            get { return GraphicsDeviceManager.Direct3D9.Device; }
        }

        public TextureManager TextureManager { get; private set; }

        public EffectManager EffectManager { get; private set; }

        public FontManager FontManager { get; private set; }

        public ControlAdapterCollection ControlAdapters { get; private set; }

        public ImageQuality ImageQuality
        {
            get { return m_imageQuality; }
            // Changing quality resets the device with the new antialiasing level once Initialize
            // has run, because SafeReset reads the multisample list; Initialize applies it otherwise.
            set
            {
                if (m_imageQuality != value)
                {
                    m_imageQuality = value;

                    if (s_instance != null && s_instance.IsInitialized)
                        s_instance.SafeReset();
                }
            }
        }

        public static PritezaEngine Instance
        {
            // Created on first access; Dispose clears it so the next access builds a fresh,
            // uninitialized engine.
            get { return s_instance ?? (s_instance = new PritezaEngine()); }
        }

        public int MaxTextureWidth
        {
            get
            {
                // The device does not exist before Initialize, so its capabilities cannot be read.
                if (!IsInitialized)
                    throw new InvalidOperationException();

                return Device.Capabilities.MaxTextureWidth;
            }
        }

        public int MaxTextureHeight
        {
            get
            {
                if (!IsInitialized)
                    throw new InvalidOperationException();

                return Device.Capabilities.MaxTextureHeight;
            }
        }

        public int DepthBits
        {
            get { return Util.GetDepthBits(GraphicsDeviceManager.CurrentSettings.DepthStencilFormat); }
        }

        public int BackBufferWidth
        {
            get { return GraphicsDeviceManager.CurrentSettings.BackBufferWidth; }
        }

        public int BackBufferHeight
        {
            get { return GraphicsDeviceManager.CurrentSettings.BackBufferHeight; }
        }

        #endregion

        #region Methods

        private PritezaEngine()
        {
            IsFixedTimeStep = false;
        }

        public void Initialize()
        {
            if (IsInitialized)
                throw new InvalidOperationException();

            // The render form supplies the device window handle; adapters draw through their own
            // swap chains.
            m_renderForm = new RenderForm();

            DeviceSettings deviceSettings = new DeviceSettings
            {
                DeviceVersion = DeviceVersion.Direct3D9,
                DeviceControl = m_renderForm.Handle,
                Windowed = true,
                EnableAutoDepthStencil = false,
                Multithreaded = false,
                FpuPreserve = true,
                MultisampleType = MultisampleType.None,
                Multiviewed = true,
                EnableVSync = true,
                BackBufferCount = 0
            };

            // The device starts without multisampling; SafeReset below applies ImageQuality once
            // the multisample list exists.
            GraphicsDeviceManager.ChangeDevice(deviceSettings);

            ControlAdapters = new ControlAdapterCollection(this);

            // Set before SafeReset so later ImageQuality changes also reset the device.
            IsInitialized = true;

            m_availableMultisampleTypes = GetPossibleMultisampleTypes();

            SafeReset();
        }

        public void DrawScene(ControlAdapter controlAdapter)
        {
            // A Dynamic adapter keeps drawing; any other state becomes a one-shot Render, which
            // the adapter turns back to Skip after its frame.
            if (controlAdapter.State != RenderLoopState.Dynamic)
                controlAdapter.State = RenderLoopState.Render;

            try
            {
                m_adapterToRender = controlAdapter;
                Loop();
            }
            finally
            {
                // Cleared in finally, so later loop passes fall back to the base update and render
                // even if drawing throws.
                m_adapterToRender = null;
            }
        }

        protected internal override void InitializeContent()
        {
            base.InitializeContent();

            TextureManager = new TextureManager(GraphicsDeviceManager);
            EffectManager = new EffectManager();
            EffectManager.Initialize(GraphicsDeviceManager);
            FontManager = new FontManager();
            FontManager.Initialize(GraphicsDeviceManager);
        }

        protected override void OnRender(EngineTime engineTime)
        {
            if (m_adapterToRender == null)
            {
                base.OnRender(engineTime);
                return;
            }

            m_adapterToRender.OnRender();
        }

        protected override void OnUpdate(EngineTime engineTime)
        {
            if (m_adapterToRender == null)
            {
                base.OnUpdate(engineTime);
                return;
            }

            m_adapterToRender.OnUpdate(engineTime);
        }

        protected internal override void OnLoadContent()
        {
            base.OnLoadContent();

            EffectManager.OnLoadContent();
            TextureManager.OnLoadContent(Device);
            FontManager.OnLoadContent();
        }

        protected internal override void OnUnloadContent()
        {
            base.OnUnloadContent();

            EffectManager.OnUnloadContent();
            TextureManager.OnUnloadContent();
            FontManager.OnUnloadContent();
        }

        public override void Dispose()
        {
            // The base engine is disposed first, then the form and managers; clearing s_instance
            // lets Instance create a new engine later.
            base.Dispose();

            m_renderForm.Dispose();

            if (EffectManager != null)
            {
                EffectManager.Dispose();
                EffectManager = null;
            }
            if (TextureManager != null)
            {
                TextureManager.Dispose();
                TextureManager = null;
            }

            IsInitialized = false;
            s_instance = null;
        }

        private List<MultisampleType> GetPossibleMultisampleTypes()
        {
            DeviceSettings deviceSettings = GraphicsDeviceManager.CurrentSettings;

            // Finds the settings combination matching the current adapter ordinal, device type,
            // back buffer format, windowed mode and depth format, and returns its multisample
            // list. It returns null when nothing matches.
            foreach (AdapterInfo9 adapter in Enumeration9.Adapters)
            {
                if (adapter.AdapterOrdinal != deviceSettings.AdapterOrdinal)
                    continue;

                foreach (DeviceInfo9 device in adapter.Devices)
                {
                    if (device.DeviceType != deviceSettings.DeviceType)
                        continue;

                    foreach (SettingsCombo9 combo in device.DeviceSettings)
                    {
                        if (combo.BackBufferFormat != deviceSettings.BackBufferFormat)
                            continue;

                        if (combo.Windowed != deviceSettings.Windowed)
                            continue;

                        if (!combo.DepthStencilFormats.Contains(deviceSettings.DepthStencilFormat))
                            continue;

                        return combo.MultisampleTypes;
                    }
                }
            }

            return null;
        }

        private void ChangeDevice(DeviceSettings deviceSettings)
        {
            GraphicsDeviceManager.ChangeDevice(deviceSettings);
        }

        public void SafeReset()
        {
            // Starts from the last entry. Quality uses that entry, Balanced uses the entry at half
            // its index, and any other quality uses None. With four entries the index is 3, so
            // Quality takes entry 3 and Balanced takes entry 1.
            int multisampleTypeIndex = m_availableMultisampleTypes.Count - 1;

            if (multisampleTypeIndex <= -1)
                throw new NoCompatibleDevicesException("Could not find any available multisample type");

            DeviceSettings deviceSettings = GraphicsDeviceManager.CurrentSettings;
            bool deviceChanged;

            do
            {
                try
                {
                    switch (ImageQuality)
                    {
                        default:
                            deviceSettings.MultisampleType = MultisampleType.None;
                            break;
                        case ImageQuality.Balanced:
                            deviceSettings.MultisampleType = m_availableMultisampleTypes[multisampleTypeIndex / 2];
                            break;
                        case ImageQuality.Quality:
                            deviceSettings.MultisampleType = m_availableMultisampleTypes[multisampleTypeIndex];
                            break;
                    }

                    ChangeDevice(deviceSettings);

                    deviceChanged = true;
                }
                catch (Exception)
                {
                    // Any failure drops the last entry and retries with the shorter list. With
                    // four entries, a failing Quality tries entries 3, 2, 1 and 0 in turn.
                    deviceChanged = false;

                    m_availableMultisampleTypes.RemoveAt(multisampleTypeIndex);
                    multisampleTypeIndex--;
                }
            } while (multisampleTypeIndex > -1 && !deviceChanged);

            // Every entry failed, so resources are evicted and the device is changed once more
            // without multisampling; a failure here becomes NoCompatibleDevicesException.
            if (multisampleTypeIndex <= -1)
            {
                try
                {
                    deviceSettings.MultisampleType = MultisampleType.None;

                    EvictResources();
                    ChangeDevice(deviceSettings);
                }
                catch (SlimDXException dx2)
                {
                    throw new NoCompatibleDevicesException("Could not find any available multisample type", dx2);
                }
            }
        }

        /// <summary>
        /// Reached when a swap chain runs out of video memory. It removes the last multisample type
        /// and resets the device, or throws when the list is already empty.
        /// </summary>
        public void Fallback()
        {
            if (m_availableMultisampleTypes.Count > 0)
                m_availableMultisampleTypes.RemoveAt(m_availableMultisampleTypes.Count - 1);
            else
                throw new NoCompatibleDevicesException("Could not find any available multisample type");

            SafeReset();
        }

        protected override void Application_Idle(object sender, EventArgs e)
        {
            // Before Initialize there is no collection, so idle does nothing.
            if (ControlAdapters == null)
                return;

            // Runs the base idle loop once if at least one adapter is not in the Skip state; when
            // every adapter is skipping, or none is registered, idle does nothing.
            foreach (ControlAdapter controlAdaper in ControlAdapters)
                if (controlAdaper.State != RenderLoopState.Skip)
                {
                    base.Application_Idle(sender, e);
                    return;
                }
        }

        public void EvictResources()
        {
            foreach (ControlAdapter controlAdaper in ControlAdapters)
            {
                controlAdaper.EvictResources();
            }
        }

        #endregion
    }
}
