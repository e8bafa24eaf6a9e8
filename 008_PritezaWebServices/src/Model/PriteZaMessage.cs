/*
 * Data contract for one message: a header and body with a body type, a message type, a date, a
 * language ID, a priority flag and translation settings.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class PriteZaMessage
    {
        [DataMember]
        public int MessageID { get; set; }
        [DataMember]
        public string Header { get; set; }
        [DataMember]
        public string Body { get; set; }
        [DataMember]
        public PriteZaMessageBodyType BodyType { get; set; }
        [DataMember]
        public PriteZaMessageType Type { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public bool RequireTranslation { get; set; }
        [DataMember]
        public string LenguageID { get; set; }
        [DataMember]
        public bool HighPriority { get; set; }
        /// <summary>
        /// A plain int, so it reads as 0 when the sender does not set it.
        /// </summary>
        [DataMember]
        public int CountDaysWaitForTranslation { get; set; }
    }
}
