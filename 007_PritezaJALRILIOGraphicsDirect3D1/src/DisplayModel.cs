/*
 * Plain containers for enumerated display hardware: an adapter with its outputs, driver types and
 * settings combinations, each output with its display modes, and each combination with its
 * multisample options. These types hold no logic. List properties are created in the constructors
 * and have private setters, so code fills them in place rather than replacing them.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System.Collections.Generic;

using Factory1 = SharpDX.DXGI.Factory1;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    internal class AdapterInfo11
    {
        public AdapterInfo11()
        {
            Outputs = new List<OutputInfo11>();
            Devices = new List<DeviceInfo11>();
            SettingsCombos = new List<SettingsCombo11>();
        }

        public int AdapterOrdinal { get; set; }

        public AdapterDescription AdapterDescription { get; set; }

        public string Description { get; set; }

        public Adapter Adapter { get; set; }

        public List<OutputInfo11> Outputs { get; private set; }

        public List<DeviceInfo11> Devices { get; private set; }

        public List<SettingsCombo11> SettingsCombos { get; private set; }
    }

    public class OutputInfo11
    {
        public OutputInfo11()
        {
            DisplayModes = new List<ModeDescription>();
        }

        public int OutputOrdinal { get; set; }

        public Output Output { get; set; }

        public OutputDescription OutputDescription { get; set; }

        public List<ModeDescription> DisplayModes { get; private set; }
    }

    internal class DeviceInfo11
    {
        public int AdapterOrdinal { get; set; }

        public DriverType DriverType { get; set; }
    }

    public class SettingsCombo11
    {
        public SettingsCombo11()
        {
            MultisampleCounts = new List<int>();
            MultisampleQualities = new List<int>();
        }

        /// <summary>
        /// AdapterOrdinal and OutputOrdinal tie a combination to its adapter and output by number,
        /// while OutputInfo holds the output object itself.
        /// </summary>
        public int AdapterOrdinal { get; set; }

        public DriverType DriverType { get; set; }

        public Format BackBufferFormat { get; set; }

        public bool IsWindowed { get; set; }

        public int OutputOrdinal { get; set; }

        /// <summary>
        /// MultisampleCounts and MultisampleQualities are separate lists, and nothing here keeps
        /// them the same length.
        /// </summary>
        public List<int> MultisampleCounts { get; private set; }

        public List<int> MultisampleQualities { get; private set; }

        public OutputInfo11 OutputInfo { get; set; }
    }
}
