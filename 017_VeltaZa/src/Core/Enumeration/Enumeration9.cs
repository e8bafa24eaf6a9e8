/*
 * Builds, on the first read of Adapters, a tree of what each Direct3D 9 adapter supports, then
 * caches it in a static field. Enumerate walks every adapter, each device type in s_deviceTypes,
 * each candidate back buffer format and both windowed modes, always testing against the adapter's
 * current display format. A combination is kept only when the back buffer can be a render target
 * and at least one depth-stencil format passes; it also records the multisample types found.
 * Device types left without combinations, and adapters left without device types, are dropped.
 */
using System;
using System.Collections.Generic;
using SlimDX.Direct3D9;

namespace VeltaZa.Core.Enumeration
{
    /// <summary>
    /// The Direct3D 9 adapters of this machine, each with the device types it offers and, per
    /// device type, the back buffer combinations it supports. Built on first use.
    /// </summary>
    public static class Enumeration9
    {
        /// <summary>
        /// Back buffer candidates, tried in this order, so each device type's combinations appear
        /// in this order.
        /// </summary>
        private static readonly Format[] s_backBufferFormats = { Format.A8R8G8B8, Format.X8R8G8B8, Format.A2R10G10B10, Format.R5G6B5, Format.X1R5G5B5, Format.A1R5G5B5 };

        /// <summary>
        /// Depth-stencil candidates; a combination lists the supported ones in this order.
        /// </summary>
        private static readonly Format[] s_depthStencilFormats = { Format.D24S8, Format.D24X8, Format.D24X4S4, Format.D32, Format.D16, Format.D15S1 };

        private static readonly DeviceType[] s_deviceTypes = { DeviceType.Hardware, DeviceType.Reference };

        /// <summary>
        /// Null until the first read of Adapters; every later read returns this same list without
        /// asking Direct3D again.
        /// </summary>
        private static List<AdapterInfo9> s_adapters;

        public static List<AdapterInfo9> Adapters
        {
            get
            {
                if (s_adapters == null)
                {
                    // The Direct3D object is needed only while enumerating; the result holds only
                    // ordinals, enums and lists, so it is disposed at once.
                    using (var direct3D = new Direct3D())
                    {
                        s_adapters = Enumerate(direct3D);
                    }
                }
                return s_adapters;
            }
        }

        private static List<AdapterInfo9> Enumerate(Direct3D direct3D)
        {
            var adapters = new List<AdapterInfo9>();
            for (int adapterOrdinal = 0; adapterOrdinal < direct3D.AdapterCount; adapterOrdinal++)
            {
                var adapter = new AdapterInfo9 { AdapterOrdinal = adapterOrdinal };
                // Every check uses the display mode the adapter has at the moment of enumeration.
                Format adapterFormat = direct3D.GetAdapterDisplayMode(adapterOrdinal).Format;
                foreach (DeviceType deviceType in s_deviceTypes)
                {
                    var device = new DeviceInfo9 { DeviceType = deviceType };
                    foreach (Format backBufferFormat in s_backBufferFormats)
                    {
                        foreach (bool windowed in new[] { true, false })
                        {
                            // This check takes no windowed flag, so it gives the same answer in
                            // both passes; a failing format yields no combination in either mode.
                            if (!direct3D.CheckDeviceFormat(adapterOrdinal, deviceType, adapterFormat, Usage.RenderTarget, ResourceType.Surface, backBufferFormat))
                                continue;

                            var combo = new SettingsCombo9
                            {
                                AdapterOrdinal = adapterOrdinal,
                                DeviceType = deviceType,
                                AdapterFormat = adapterFormat,
                                BackBufferFormat = backBufferFormat,
                                Windowed = windowed
                            };
                            foreach (Format depthStencilFormat in s_depthStencilFormats)
                            {
                                if (direct3D.CheckDeviceFormat(adapterOrdinal, deviceType, adapterFormat, Usage.DepthStencil, ResourceType.Surface, depthStencilFormat))
                                    combo.DepthStencilFormats.Add(depthStencilFormat);
                            }
                            // Types are listed from weakest to strongest: none, then 2 to 16 samples.
                            for (int samples = 0; samples <= 16; samples++)
                            {
                                // Value 1 is the non-maskable multisample type in Direct3D 9, not
                                // a sample count, so the loop leaves it out.
                                if (samples == 1)
                                    continue;
                                int qualityLevels;
                                var multisampleType = (MultisampleType)samples;
                                if (direct3D.CheckDeviceMultisampleType(adapterOrdinal, deviceType, backBufferFormat, windowed, multisampleType, out qualityLevels))
                                    combo.MultisampleTypes.Add(multisampleType);
                            }
                            // For example, a back buffer format that passes while all six depth
                            // checks fail adds nothing, even with multisample types found.
                            if (combo.DepthStencilFormats.Count > 0)
                                device.DeviceSettings.Add(combo);
                        }
                    }
                    // Empty levels are pruned, so an empty Adapters list means no adapter offers a
                    // usable combination.
                    if (device.DeviceSettings.Count > 0)
                        adapter.Devices.Add(device);
                }
                if (adapter.Devices.Count > 0)
                    adapters.Add(adapter);
            }
            return adapters;
        }
    }

    public class AdapterInfo9
    {
        public AdapterInfo9()
        {
            Devices = new List<DeviceInfo9>();
        }

        public int AdapterOrdinal { get; set; }

        public List<DeviceInfo9> Devices { get; private set; }
    }

    public class DeviceInfo9
    {
        public DeviceInfo9()
        {
            DeviceSettings = new List<SettingsCombo9>();
        }

        public DeviceType DeviceType { get; set; }

        public List<SettingsCombo9> DeviceSettings { get; private set; }
    }

    /// <summary>
    /// One adapter, device type, display format, back buffer format and windowed mode, with the
    /// depth-stencil formats and multisample types reported as supported for it, in candidate
    /// order.
    /// </summary>
    public class SettingsCombo9
    {
        public SettingsCombo9()
        {
            DepthStencilFormats = new List<Format>();
            MultisampleTypes = new List<MultisampleType>();
        }

        public int AdapterOrdinal { get; set; }

        public DeviceType DeviceType { get; set; }

        public Format AdapterFormat { get; set; }

        public Format BackBufferFormat { get; set; }

        public bool Windowed { get; set; }

        public List<Format> DepthStencilFormats { get; private set; }

        public List<MultisampleType> MultisampleTypes { get; private set; }
    }
}
