using System;
using System.Globalization;
using System.Management;

namespace Priteza.Framework.Coding
{
    /// <summary>
    /// Facts about this machine's processors and graphics adapters, read through WMI. Where WMI
    /// gives no answer, an adapter reads as having no memory and no known driver.
    /// </summary>
    public static class HardwareInfo
    {
        /// <summary>
        /// A graphics adapter: its name, maker, memory in MB and driver date.
        /// </summary>
        public class VideoController
        {
            public string Name { get; set; } = string.Empty;
            public string Manufacturer { get; set; } = string.Empty;
            public long Ram { get; set; }
            public DateTime? DriverDate { get; set; }
        }

        /// <summary>
        /// A driver older than this many years counts as outdated.
        /// </summary>
        private const int MaxDriverAgeYears = 2;

        public static int GetNumberOfLogicalProcessors()
        {
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// The adapter with the most memory; an empty one when none can be read.
        /// </summary>
        public static VideoController GetBestVideoController()
        {
            VideoController best = new VideoController();
            foreach (VideoController controller in GetVideoControllers())
            {
                if (controller.Ram > best.Ram)
                {
                    best = controller;
                }
            }
            return best;
        }

        /// <summary>
        /// True when an NVIDIA adapter runs a driver older than two years.
        /// </summary>
        public static bool IsNVIDIA_Driver_Outdated()
        {
            foreach (VideoController controller in GetVideoControllers())
            {
                if (controller.Manufacturer.IndexOf("NVIDIA", StringComparison.OrdinalIgnoreCase) >= 0
                    && controller.DriverDate.HasValue && controller.DriverDate.Value < DateTime.Now.AddYears(-MaxDriverAgeYears))
                {
                    return true;
                }
            }
            return false;
        }

        private static System.Collections.Generic.List<VideoController> GetVideoControllers()
        {
            var controllers = new System.Collections.Generic.List<VideoController>();
            try
            {
                using (var searcher = new ManagementObjectSearcher("select * from Win32_VideoController"))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        var controller = new VideoController();
                        controller.Name = item.GetPropertyValue("Name") as string ?? string.Empty;
                        controller.Manufacturer = item.GetPropertyValue("AdapterCompatibility") as string ?? string.Empty;
                        object ram = item.GetPropertyValue("AdapterRAM");
                        if (ram != null)
                        {
                            // AdapterRAM is in bytes.
                            controller.Ram = Convert.ToInt64(ram, CultureInfo.InvariantCulture) / (1024 * 1024);
                        }
                        string driverDate = item.GetPropertyValue("DriverDate") as string;
                        DateTime date;
                        // A WMI date begins with yyyyMMdd.
                        if (driverDate != null && driverDate.Length >= 8
                            && DateTime.TryParseExact(driverDate.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                        {
                            controller.DriverDate = date;
                        }
                        controllers.Add(controller);
                    }
                }
            }
            catch (Exception)
            {
                // No WMI on this system: no adapter is known.
            }
            return controllers;
        }
    }
}
