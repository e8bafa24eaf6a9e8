using System;

namespace VeltaZa.Exporter.EvdaNor
{
    /// <summary>
    /// Facts about the graphics hardware read off the render system's device description.
    /// </summary>
    internal static class HardwareInfo
    {
        /// <summary>
        /// Whether the device description (the adapter's name) names an Intel video controller.
        /// </summary>
        public static bool Is_Intel_VideoController(string deviceInformation)
        {
            return !string.IsNullOrEmpty(deviceInformation) && deviceInformation.IndexOf("Intel", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
