/*
 * Builds a text report on every video controller returned by a WMI Win32_VideoController query.
 * For each controller it reads Name, AdapterCompatibility and DriverDate inside separate try
 * blocks. A property that fails is reported through ErrorManager and left empty, and the other two
 * are still read. Each labelled line gets its label from the framework's edition string resources,
 * and each controller's block is framed by line breaks.
 */
using System;
using System.Management;
using Priteza.Framework.Edition;

namespace Priteza.Framework.Diagnostics.Analyser
{
    public sealed class VideoControllerAnalyser
    {
        #region Constructors

        private VideoControllerAnalyser()
        {
        }

        #endregion

        #region Methods

        public static string GetInfo()
        {
            var graphicsInformationQuery = new ManagementObjectSearcher();
            graphicsInformationQuery.Query = new ObjectQuery("select * from Win32_VideoController");

            var stringBuilder = new System.Text.StringBuilder();
            foreach (ManagementObject videoController in graphicsInformationQuery.Get())
            {
                string graphicsCardName = string.Empty;
                string manufacturer = string.Empty;
                string driverDate = string.Empty;

                try
                {
                    // "as string" yields null for a non-string value; StringBuilder.Append appends
                    // nothing for a null string, so the line then shows only its label.
                    graphicsCardName = videoController.GetPropertyValue("Name") as string;
                }
                catch
                {
                    ErrorManager.Report("VideoControllerAnalyser::GetGraphicAdapterInformation()",
                      "Cannot get Win32_VideoController:GetPropertyValue(\"Name\")");
                }

                try
                {
                    manufacturer = videoController.GetPropertyValue("AdapterCompatibility") as string;
                }
                catch
                {
                    ErrorManager.Report("VideoControllerAnalyser::GetGraphicAdapterInformation()",
                      "Cannot get Win32_VideoController:GetPropertyValue(\"AdapterCompatibility\")");
                }

                try
                {
                    // WMI returns DriverDate as a CIM datetime string whose first eight characters
                    // are the four-digit year, two-digit month and two-digit day.
                    var driverDateObject = videoController.GetPropertyValue("DriverDate");
                    if (driverDateObject != null)
                    {
                        // Exceptions from ConvertDriverDate, such as a too-short string, non-digit
                        // text or an impossible day, are caught by the same catch and leave
                        // driverDate empty.
                        driverDate = ConvertDriverDate(driverDateObject.ToString());
                    }
                }
                catch
                {
                    ErrorManager.Report("VideoControllerAnalyser::GetGraphicAdapterInformation()",
                      "Cannot get Win32_VideoController:GetPropertyValue(\"DriverDate\")");
                }

                // Each block begins and ends with a line break, so consecutive controllers are
                // separated by a blank line.
                stringBuilder.Append("\r\n");
                AppendInfoLine(stringBuilder, "GRAPHICS_CARD_NAME", graphicsCardName);
                AppendInfoLine(stringBuilder, "Manufacturer", manufacturer);
                AppendInfoLine(stringBuilder, "DRIVER_DATE", driverDate);
                stringBuilder.Append("\r\n");
            }

            return stringBuilder.ToString();
        }

        private static string ConvertDriverDate(string driverDate)
        {
            int year = Convert.ToInt32(driverDate.Substring(0, 4));
            int month = Convert.ToInt32(driverDate.Substring(4, 2));
            int day = Convert.ToInt32(driverDate.Substring(6, 2));
            var driverDateTime = new DateTime(year, month, day);
            // ToShortDateString formats with the current culture, so the same driver date reads
            // differently under different regional settings.
            return driverDateTime.ToShortDateString();
        }

        private static void AppendInfoLine(System.Text.StringBuilder builder, string resourceId, string value)
        {
            // The resource ID is looked up in "edition.xml" to produce the displayed label,
            // followed by a colon, two spaces and the value.
            builder.Append(FastEditionResourceLoader.GetFrameworkStringById(resourceId, "edition.xml"));
            builder.Append(":  ");
            builder.Append(value);
            builder.Append("\r\n");
        }

        #endregion
    }
}
