/*
 * Adds a saved project's relative path, room type and privacy type to the common publishing fields
 * it inherits.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Aspects;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class ProjectInfo : PublishingInfo
    {
        [DataMember]
        public string RelativeProjectPath { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed)]
        public string FolderName { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.Obsolete)]
        public string Version { get; set; }

        [DataMember]
        public RoomTypes RoomType { get; set; }

        /// <summary>
        /// Hides the inherited PrivacyTypeID, so the two hold separate values. The base Equals and
        /// GetHashCode read the inherited one.
        /// </summary>
        [DataMember]
        public int PrivacyTypeID { get; set; }

    }
}
