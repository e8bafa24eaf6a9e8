using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFHeader
{
    /// <summary>
    /// Represents the DXF file's Header section.
    /// </summary>
    public class DXFHeader : IDXFSection
    {
        /// <summary>
        /// Default value for $ACADVER; it can be replaced through AcadVer.
        /// </summary>
        private string firmwareVersion = "AC1008";


        /// <summary>
        /// Nem csinal semmit mert nincs a DXFHeaderben semmi.
        /// </summary>
        public void ClearData()
        {
            return;
        }

        /// <summary>
        /// Visszaadja a DXF fileba beleirando Stringeket.
        /// </summary>
        public string[] GetSectionStrings()
        {
            StringCollection strings = new StringCollection()
            {
                "0",
                "SECTION",
                "2",
                "HEADER"
            };

            // $ACADVER is the only header variable this class writes.
            strings.AddRange(GetPropertyStrings());

            strings.Add("0");
            strings.Add("ENDSEC");

            var result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }

        public string AcadVer
        {
            get { return this.firmwareVersion; }
            set { this.firmwareVersion = value; }
        }

        private string[] GetPropertyStrings()
        {
            // Group 9 names the variable and group 1 carries its string value.
            return new[] { "9", "$ACADVER", "1", this.AcadVer };
        }
    }
}
