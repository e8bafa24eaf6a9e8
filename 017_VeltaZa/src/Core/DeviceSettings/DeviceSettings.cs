using System;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;

namespace VeltaZa.Core.DeviceSettings
{
    /// <summary>
    /// What the engine asks of a device: <see cref="GraphicsDeviceManager.ChangeDevice"/> creates or
    /// resets the device from these settings and keeps a copy as its current settings, with
    /// the sizes and formats left open (0, <see cref="Format.Unknown"/>) filled in.
    /// </summary>
    public class DeviceSettings : ICloneable
    {
        public DeviceSettings()
        {
            DeviceType = DeviceType.Hardware;
            Windowed = true;
            EnableAutoDepthStencil = true;
            DepthStencilFormat = Format.Unknown;
            BackBufferFormat = Format.Unknown;
            Direct3D9 = new Direct3D9Settings();
        }

        public DeviceVersion DeviceVersion { get; set; }

        public int AdapterOrdinal { get; set; }

        public DeviceType DeviceType { get; set; }

        /// <summary>The window that the device presents to.</summary>
        public IntPtr DeviceControl { get; set; }

        public bool Windowed { get; set; }

        public int BackBufferWidth { get; set; }

        public int BackBufferHeight { get; set; }

        public int BackBufferCount { get; set; }

        public Format BackBufferFormat { get; set; }

        public bool EnableAutoDepthStencil { get; set; }

        public Format DepthStencilFormat { get; set; }

        public MultisampleType MultisampleType { get; set; }

        public int MultisampleQuality { get; set; }

        public bool Multithreaded { get; set; }

        public bool FpuPreserve { get; set; }

        /// <summary>Whether further windows present through additional swap chains.</summary>
        public bool Multiviewed { get; set; }

        public bool EnableVSync { get; set; }

        /// <summary>The Direct3D 9 parameters built from these settings.</summary>
        public Direct3D9Settings Direct3D9 { get; set; }

        public DeviceSettings Clone()
        {
            var clone = (DeviceSettings)MemberwiseClone();
            clone.Direct3D9 = Direct3D9.Clone();
            return clone;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
