using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>Direct3D 11 part of the device settings: what the device and its swap chains are created with.</summary>
    public struct Direct3D11Settings
    {
        public DriverType DriverType;
        public DeviceCreationFlags CreationFlags;
        public SwapChainDescription SwapChainDescription;
    }

    /// <summary>
    /// Settings of the graphics device. A copy is validated against the device by
    /// <see cref="FindValidSettings"/>, which also fills <see cref="Direct3D11"/>.
    /// </summary>
    public struct DeviceSettings
    {
        public DeviceVersion DeviceVersion;
        public int BackBufferWidth;
        public int BackBufferHeight;
        public int BackBufferCount;
        public bool Windowed;
        public bool EnableAutoDepthStencil;
        public bool Multithreaded;
        public bool FpuPreserve;
        public int MultisampleCount;
        public int MultisampleQuality;
        public bool EnableVSync;
        public Direct3D11Settings Direct3D11;

        /// <summary>
        /// Returns a copy whose multisampling the current device supports, lowering the sample
        /// count to the nearest supported one and the quality below the supported levels, with the
        /// Direct3D 11 part built from the other fields.
        /// </summary>
        public static DeviceSettings FindValidSettings(DeviceSettings settings)
        {
            var result = settings;
            if (result.BackBufferCount < 1)
                result.BackBufferCount = 1;
            if (result.MultisampleCount < 1)
                result.MultisampleCount = 1;
            if (result.MultisampleQuality < 0)
                result.MultisampleQuality = 0;

            var device = GraphicsDeviceManager.CurrentDevice;
            if (device != null)
            {
                int qualityLevels = 0;
                for (; result.MultisampleCount > 1; result.MultisampleCount--)
                {
                    qualityLevels = device.CheckMultisampleQualityLevels(Format.R8G8B8A8_UNorm, result.MultisampleCount);
                    if (qualityLevels > 0)
                        break;
                }

                if (result.MultisampleCount == 1)
                    result.MultisampleQuality = 0;
                else if (result.MultisampleQuality >= qualityLevels)
                    result.MultisampleQuality = qualityLevels - 1;
            }

            var creationFlags = DeviceCreationFlags.BgraSupport;
            if (!result.Multithreaded)
                creationFlags |= DeviceCreationFlags.SingleThreaded;

            result.Direct3D11 = new Direct3D11Settings
            {
                DriverType = DriverType.Hardware,
                CreationFlags = creationFlags,
                SwapChainDescription = new SwapChainDescription
                {
                    BufferCount = result.BackBufferCount,
                    ModeDescription = new ModeDescription(result.BackBufferWidth, result.BackBufferHeight, new Rational(60, 1), Format.R8G8B8A8_UNorm),
                    IsWindowed = result.Windowed,
                    SampleDescription = new SampleDescription(result.MultisampleCount, result.MultisampleQuality),
                    SwapEffect = SwapEffect.Discard,
                    Usage = Usage.RenderTargetOutput,
                    Flags = SwapChainFlags.None
                }
            };
            return result;
        }
    }
}
