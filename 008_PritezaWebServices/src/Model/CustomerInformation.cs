/*
 * Carries a client's identity, hardware, license-dongle, product and Windows session details as a
 * serializable data contract. The constructor fills the core identity and product fields. Callers
 * assign the remaining members afterwards through their public setters: session counters, Windows
 * account data, tokens and tags. ToString renders a one-line text of a subset of the members.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Framework.Aspects;

namespace Priteza.Web.Services.Model
{
    /// <summary>
    /// Marked for both data contract and binary serialization. It declares no parameterless
    /// constructor, so code creating it directly must pass all seventeen constructor arguments.
    /// </summary>
    [DataContract]
    [Serializable]
    public class CustomerInformation
    {
        public CustomerInformation(string id, string hardwareID, string uniquehardwareID, string name, string company, string email, string languageID,
            string countryID, string dongleSerealNumber, bool networkDongle, string osVersion, string appName, string productName, string productVersion, string productBuildName, string sessionID, PritezaAddOns pritezaAddOns)
        {
            // Each argument is copied straight into its property with no checks, so null strings
            // and a null add-on set are kept as given. Note the mapping: dongleSerealNumber lands
            // in DnSerialNumber and appName in ApplicationName.
            CustomerID = id;
            HardwareID = hardwareID;
            UniqueHardwareID = uniquehardwareID;
            Name = name;
            Company = company;
            Email = email;
            ApplicationName = appName;
            OSVersion = osVersion;
            DnSerialNumber = dongleSerealNumber;
            LanguageID = languageID;
            CountryID = countryID;
            ProductName = productName;
            ProductVersion = productVersion;
            ProductBuildName = productBuildName;
            PritezaAddOns = pritezaAddOns;
            NetworkDongle = networkDongle;
            SessionID = sessionID;
        }

        #region Hardware/user Profile

        [DataMember]
        public string CustomerID { get; set; }
        [DataMember]
        public string HardwareID { get; set; }

        [DataMember]
        public string UniqueHardwareID { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        [DataMember]
        public string HardwareDescription { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string ApplicationName { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string ProductVersion { get; set; }
        [DataMember]
        public string ProductBuildName { get; set; }
        [DataMember]
        public string OSVersion { get; set; }
        [DataMember]
        public string LanguageID { get; set; }
        [DataMember]
        public string CountryID { get; set; }
        [DataMember]
        public string DnSerialNumber { get; set; }
        [DataMember]
        public bool NetworkDongle { get; set; }
        [DataMember]
        public PritezaAddOns PritezaAddOns { get; set; }

        [DataMember]
        public string Credentials { get; set; }
        [DataMember]
        public string NetworkToken { get; set; }
        /// <summary>
        /// Kept apart from DnSerialNumber and NetworkDongle. The constructor never sets it, so it
        /// stays false unless assigned.
        /// </summary>
        [DataMember]
        public bool HasDongle { get; set; }

        [DataMember]
        public string SessionID { get; set; }
        /// <summary>
        /// Both session counters start at zero because the constructor leaves them unset. The
        /// project count is unsigned, so it cannot hold a negative value.
        /// </summary>
        [DataMember]
        public long ActiveUserTimeInSession { get; set; }
        [DataMember]
        public uint AmountCreatedProjectsInSession { get; set; }

        [DataMember]
        public string WindowsUserName { get; set; }
        [DataMember]
        public int WindowsUserConnectStateID { get; set; }
        [DataMember]
        public string WindowsStationName { get; set; }
        [DataMember]
        public string WindowsUserSessionID { get; set; }
        [DataMember]
        public string WindowsLoginSessionID { get; set; }

        [DataMember]
        public string MachineName { get; set; }
        /// <summary>
        /// Nullable, so an unknown boot time is sent as null rather than as a default date.
        /// </summary>
        [DataMember]
        public DateTime? LastWindowsBootTime { get; set; }

        [DataMember]
        public string ColorThemeID { get; set; }

        [DataMember]
        public string Tag { get; set; }

        [DataMember]
        [IgnoreAspect]
        public int? RequestCountLicenses { get; set; }

        [DataMember]
        public string InstallationGUID { get; set; }


        /// <summary>
        /// Builds one space-separated list of "label: value" pairs in a fixed order, and null
        /// members print as empty text. HardwareDescription, Credentials, NetworkToken, HasDongle,
        /// the two session counters, WindowsUserConnectStateID, WindowsStationName,
        /// WindowsUserSessionID, LastWindowsBootTime, ColorThemeID, Tag and RequestCountLicenses
        /// are left out. PritezaAddOns declares no ToString override, so a non-null add-on set
        /// appears as its type name rather than as the GetAddOnNames list.
        /// </summary>
        public override string ToString()
        {
            return "" +
                   "CustomerID: " + this.CustomerID +
                   " HardwareID: " + this.HardwareID +
                   " UniqueHardwareID: " + this.UniqueHardwareID +
                   " Name: " + this.Name +
                   " Company: " + this.Company +
                   " Email: " + this.Email +
                   " ApplicationName: " + this.ApplicationName +
                   " OSVersion: " + this.OSVersion +
                   " DnSerialNumber: " + this.DnSerialNumber +
                   " LanguageID: " + this.LanguageID +
                   " CountryID: " + this.CountryID +
                   " ProductName: " + this.ProductName +
                   " ProductVersion: " + this.ProductVersion +
                   " ProductBuildName: " + this.ProductBuildName +
                   " PritezaAddOns: " + this.PritezaAddOns +
                   " NetworkDongle: " + this.NetworkDongle +
                   " SessionID: " + this.SessionID +
                   " WindowsUserName: " + this.WindowsUserName +
                   " MachineName: " + this.MachineName +
                   " WindowsLoginSessionID: " + this.WindowsLoginSessionID +
                   " InstallationGUID: " + this.InstallationGUID;
        }
        #endregion
    }
}
