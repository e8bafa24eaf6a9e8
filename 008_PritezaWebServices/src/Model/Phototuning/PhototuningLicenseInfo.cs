/*
 * Data contract returning a phototuning host, login and password alongside an error code, error
 * description and license type ID, all in one object.
 */
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model.Phototuning
{
    [DataContract]
    public class PhototuningLicenseInfo
    {
        [DataMember]
        public string Host { get; set; }
        [DataMember]
        public string Login { get; set; }
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }
        [DataMember]
        public string ErrorDescription { get; set; }

        [DataMember]
        public int LicenseTypeID { get; set; }
    }
}
