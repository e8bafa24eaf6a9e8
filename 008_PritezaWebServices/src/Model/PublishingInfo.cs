/*
 * Base data contract for published items, holding name, upload date, visibility, owner and
 * attached-file details that subclasses extend. The virtual Get methods let subclasses substitute
 * legacy file fields. Equals and GetHashCode compare a fixed subset of members. Two records with
 * equal Name, FileSize, UploadDate, IsPublic, Description, Password, Company and PrivacyTypeID
 * count as equal even when other fields differ.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Framework.Aspects;
using Priteza.Framework.Panorama.Rendering;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class PublishingInfo
    {
        [DataMember]
        public int PublishedId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime UploadDate { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Collection { get; set; }

        [DataMember]
        public string Keywords { get; set; }

        [DataMember]
        public string Password { get; set; }


        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public int FileSize { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.Obsolete)]
        public RenderQuality RenderQuality { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public AlbumInfo Album { get; set; }

        [DataMember]
        public string PublishPritezaVersion { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public int LikeCount { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public int VotesCount { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public int ViewCount { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public int DownloadCont { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public double Popularity { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public string PreviewUrl { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public int SharedElementTypeID { get; set; }

        [DataMember]
        public int PrivacyTypeID { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public string AdditionalInfo { get; set; }


        [DataMember]
        public bool IncludeProjectItemsInfo { get; set; }

        [DataMember]
        public string AttachedFileName { get; set; }

        [DataMember]
        public int AttachedFileSize { get; set; }

        /// <summary>
        /// The base version returns the attached file name as it is; ProjectModel3DInfo and
        /// VeltaZaObjectInfo override it to prefer their legacy field.
        /// </summary>
        public virtual string GetAdditionalFileName()
        {
            return AttachedFileName;
        }

        public virtual int GetAdditionalFileSize()
        {
            return AttachedFileSize;
        }

        /// <summary>
        /// Compares only the eight listed fields. Strings go through the static object.Equals, so
        /// two nulls match and a null never matches a non-null value.
        /// </summary>
        public bool Equals(PublishingInfo other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.Name, Name) && other.FileSize == FileSize && other.UploadDate.Equals(UploadDate) && other.IsPublic.Equals(IsPublic) && Equals(other.Description, Description) && Equals(other.Password, Password) && Equals(other.Company, Company) && Equals(other.PrivacyTypeID, PrivacyTypeID);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact PublishingInfo type. An argument of any subclass type is
            // therefore unequal here unless it is the same reference.
            if (obj.GetType() != typeof(PublishingInfo)) return false;
            return Equals((PublishingInfo)obj);
        }

        /// <summary>
        /// Mixes the same fields as Equals, so equal records hash alike. Each step multiplies by
        /// 397 and XORs in the next value, and overflow wraps because of unchecked. Example: a null
        /// Name gives 0, then FileSize 5 gives 0 * 397 ^ 5 = 5, and the UploadDate hash is XORed
        /// into 5 * 397 = 1985 next. Null strings and a zero PrivacyTypeID contribute 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = (Name != null ? Name.GetHashCode() : 0);
                result = (result * 397) ^ FileSize;
                result = (result * 397) ^ UploadDate.GetHashCode();
                result = (result * 397) ^ IsPublic.GetHashCode();
                result = (result * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                result = (result * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                result = (result * 397) ^ (Company != null ? Company.GetHashCode() : 0);
                result = (result * 397) ^ (PrivacyTypeID != 0 ? PrivacyTypeID.GetHashCode() : 0);
                return result;
            }
        }
    }
}
