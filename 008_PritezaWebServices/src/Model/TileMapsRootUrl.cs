/*
 * Carries a root URL for tile map requests together with credentials to use with it.
 */
using System.Runtime.Serialization;
namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class TileMapsRootUrl
    {
        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public string Credentials { get; set; }
    }
}
