using System;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.DXGI;
using Priteza.JALRILIO.Tools;
using Device = SharpDX.Direct3D11.Device;
using DeviceCreationFlags = SharpDX.Direct3D11.DeviceCreationFlags;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Creates the Direct3D 11 device and its resource manager. A machine whose Direct3D 11 device
    /// can't be created, or whose device lacks feature level 11.0, is reported by
    /// <see cref="NoCompatibleDevicesException"/>.
    /// </summary>
    public class GraphicsDeviceManager : IDisposable
    {
        private static readonly object s_factoryLocker = new object();
        private static Factory1 s_factory;

        /// <summary>The device of the manager created last; null while there is none.</summary>
        internal static Device CurrentDevice { get; private set; }

        /// <summary>DXGI factory shared by the swap chains.</summary>
        public static Factory Factory
        {
            get
            {
                lock (s_factoryLocker)
                {
                    return s_factory ?? (s_factory = new Factory1());
                }
            }
        }

        public DeviceSettings CurrentSettings { get; private set; }

        public Direct3D11ResourceManager ResourceManager { get; private set; }

        /// <summary>Description of the adapter the device runs on.</summary>
        public string DeviceInformation { get; private set; } = string.Empty;

        /// <summary>Throws <see cref="NoCompatibleDevicesException"/> when no Direct3D 11 device can be created.</summary>
        public static void EnsureD3D11()
        {
            CreateDevice(DeviceCreationFlags.None).Dispose();
        }

        /// <summary>True when a device of feature level 11.1 can be created.</summary>
        public static bool SupportsFeatureLevel_11_1()
        {
            try
            {
                using (var device = CreateDevice(DeviceCreationFlags.None))
                {
                    return device.FeatureLevel >= FeatureLevel.Level_11_1;
                }
            }
            catch (NoCompatibleDevicesException)
            {
                return false;
            }
        }

        /// <summary>Replaces the device by one created with the given settings.</summary>
        public void ChangeDevice(DeviceSettings settings)
        {
            if (settings.DeviceVersion != DeviceVersion.Direct3D11)
                throw new ArgumentException("Unsupported device version.", nameof(settings));

            var validSettings = DeviceSettings.FindValidSettings(settings);
            var device = CreateDevice(validSettings.Direct3D11.CreationFlags);
            try
            {
                ReleaseDevice();
                DeviceInformation = GetAdapterDescription(device);
                ResourceManager = new Direct3D11ResourceManager(device);
                CurrentDevice = device;
                CurrentSettings = DeviceSettings.FindValidSettings(settings);
                VE2Logger.WriteLine("Direct3D 11 device created: " + DeviceInformation + ", " + device.FeatureLevel);
            }
            catch
            {
                ResourceManager = null;
                device.Dispose();
                throw;
            }
        }

        /// <summary>False when there is no device or the device has been removed or reset.</summary>
        public bool CheckDevice()
        {
            var resourceManager = ResourceManager;
            if (resourceManager == null)
                return false;

            try
            {
                return resourceManager.Device.DeviceRemovedReason.Success;
            }
            catch (SharpDXException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            ReleaseDevice();
        }

        private void ReleaseDevice()
        {
            var resourceManager = ResourceManager;
            ResourceManager = null;
            if (resourceManager == null)
                return;

            if (CurrentDevice == resourceManager.Device)
                CurrentDevice = null;
            resourceManager.Dispose();
            resourceManager.Device.Dispose();
        }

        /// <summary>Creates a hardware device of feature level 11.0 or higher.</summary>
        private static Device CreateDevice(DeviceCreationFlags flags)
        {
            try
            {
                try
                {
                    return new Device(DriverType.Hardware, flags, FeatureLevel.Level_11_1, FeatureLevel.Level_11_0);
                }
                catch (SharpDXException)
                {
                    // Runtimes without Direct3D 11.1 refuse a list that names feature level 11.1.
                    return new Device(DriverType.Hardware, flags, FeatureLevel.Level_11_0);
                }
            }
            catch (Exception exception) when (exception is SharpDXException || exception is DllNotFoundException || exception is EntryPointNotFoundException || exception is TypeInitializationException)
            {
                throw new NoCompatibleDevicesException("Could not create a Direct3D 11 device of feature level 11.0.", exception);
            }
        }

        private static string GetAdapterDescription(Device device)
        {
            using (var dxgiDevice = device.QueryInterface<SharpDX.DXGI.Device>())
            using (var adapter = dxgiDevice.Adapter)
            {
                var description = adapter.Description;
                return description.Description + " (VendorId: 0x" + description.VendorId.ToString("X4") + ", DeviceId: 0x" + description.DeviceId.ToString("X4") + ")";
            }
        }
    }
}
