using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    /// <summary>
    /// Describes an installation without the personal data of CustomerInformation; the usage
    /// statistics are reported with it.
    /// </summary>
    [DataContract]
    public class AnonimusInstallationInfo
    {
        [DataMember]
        public string CustomerID { get; set; }

        [DataMember]
        public string InstallationID { get; set; }

        [DataMember]
        public string AppSessionID { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        [DataMember]
        public string LanguageID { get; set; }

        [DataMember]
        public string CountryID { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public string OSVersion { get; set; }
    }
}
