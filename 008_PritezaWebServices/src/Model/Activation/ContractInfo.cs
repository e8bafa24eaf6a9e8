/*
 * Data contract describing one contract record, with its dates, status, licenses text, location
 * and product type.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model.Activation
{
    [DataContract]
    public class ContractInfo
    {
        [DataMember]
        public int ContractID { get; set; }

        [DataMember]
        public int Artikelnummer { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// The only nullable date, so it can be absent. StartDate and ExpirationDate always hold a
        /// value, DateTime.MinValue if never set.
        /// </summary>
        [DataMember]
        public DateTime? TerminatedtDate { get; set; }

        [DataMember]
        public string LicensesInfo { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public int ProductTypeID { get; set; }
    }
}
