/*
 * Data contract for one customer record. It holds contact and address fields, several email slots,
 * free-text information and activation history, and the customer's contracts and dongles as nested
 * lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model.Activation
{
    [DataContract]
    public class CustomerInfo
    {
        [DataMember]
        public string CustomerID { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Anrede { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Email and Email1 to Email3 are four independent members, and nothing here ties them
        /// together or ranks them.
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Email1 { get; set; }

        [DataMember]
        public string Email2 { get; set; }

        [DataMember]
        public string Email3 { get; set; }

        [DataMember]
        public string Strasse { get; set; }
        [DataMember]
        public string PLZ { get; set; }
        [DataMember]
        public string Ort { get; set; }
        [DataMember]
        public string Land { get; set; }

        /// <summary>
        /// Licenses and Dongles are not initialized here, so each is null until assigned or filled
        /// by deserialization.
        /// </summary>
        [DataMember]
        public List<ContractInfo> Licenses { get; set; }

        [DataMember]
        public List<DongleInfo> Dongles { get; set; }

        [DataMember]
        public string Information { get; set; }

        [DataMember]
        public string ActivationHistory { get; set; }

        [DataMember]
        public string WebSite { get; set; }
        [DataMember]
        public string Telefone { get; set; }
        [DataMember]
        public string Telefax { get; set; }
        [DataMember]
        public string Geotag { get; set; }

        /// <summary>
        /// A plain int, so an unset seller reads as 0.
        /// </summary>
        [DataMember]
        public int SellerID { get; set; }

        [DataMember]
        public string LetterSalutation { get; set; }

        [DataMember]
        public string Status { get; set; }
    }
}
