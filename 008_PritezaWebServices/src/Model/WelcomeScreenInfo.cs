/*
 * Settings for a welcome screen: an identifier, an info link and display flags.
 */
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class WelcomeScreenInfo
    {
        [DataMember]
        public string UniqueId { get; set; }
        /// <summary>
        /// The true defaults come from property initializers, so they hold for instances built with
        /// new.
        /// </summary>
        [DataMember]
        public bool ForceShowProgramUpdate { get; set; } = true;
        [DataMember]
        public bool ShowCloseButton { get; set; } = true;
        [DataMember]
        public string InfoLink { get; set; }
        [DataMember]
        public bool ShowMaxSize { get; set; }
    }
}
