/*
 * Data contract for one dongle, holding an internal and an external serial number plus a
 * description.
 */
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model.Activation
{
    [DataContract]
    public class DongleInfo
    {
        [DataMember]
        public int SerialNumber { get; set; }

        [DataMember]
        public int ExternalSerialNumber { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
