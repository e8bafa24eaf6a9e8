/*
 * Publishing record for a 3D model upload. It adds file, path, destination and identifier fields.
 * It also keeps legacy additional-file fields, which take priority over the inherited
 * attached-file values when set.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Aspects;
using System;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class ProjectModel3DInfo : PublishingInfo
    {
        [DataMember]
        public string ModelFileName { get; set; }

        [DataMember]
        public RoomTypes RoomType { get; set; }

        [DataMember]
        public string RelativeProjectPath { get; set; }

        [DataMember]
        public string Destination { get; set; }

        [DataMember]
        public Guid Guid { get; set; }


        [DataMember]
        [Obsolete("Use AttachedFileName instead.")]
        public string AdditionalFileName { get; set; }

        [DataMember]
        [Obsolete("Use AttachedFileSize instead.")]
        public int AdditionalFileSize { get; set; }

        /// <summary>
        /// A non-empty legacy name wins; otherwise AttachedFileName is returned, which may itself
        /// be null.
        /// </summary>
        public override string GetAdditionalFileName()
        {
            if (string.IsNullOrEmpty(AdditionalFileName))
            {
                return AttachedFileName;
            }
            return AdditionalFileName;
        }

        /// <summary>
        /// Any size of zero or below counts as unset: AdditionalFileSize 0 with AttachedFileSize
        /// 2048 returns 2048.
        /// </summary>
        public override int GetAdditionalFileSize()
        {
            if (AdditionalFileSize <= 0)
            {
                return AttachedFileSize;
            }
            return AdditionalFileSize;
        }
    }
}
