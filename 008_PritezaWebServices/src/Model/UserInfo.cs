/*
 * Portal user profile as a data contract: identity, password, contact details and personal data,
 * with no behaviour of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class UserInfo
    {
        /// <summary>
        /// An int, so an unset ID is 0 rather than null.
        /// </summary>
        [DataMember]
        public int PortalUserID { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Occupation { get; set; }

        [DataMember]
        public string Language { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a profile without a birthday carries DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime Birthday { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string WebSite { get; set; }

        [DataMember]
        public string Skype { get; set; }

        [DataMember]
        public string Icq { get; set; }
    }
}
