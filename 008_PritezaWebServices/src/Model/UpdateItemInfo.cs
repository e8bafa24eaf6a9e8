/*
 * Describes one downloadable update as a data contract: identity, versions and prerequisites, full
 * and partial download locations and sizes, release notes, and download flags. Version here is the
 * TransferData version type, not System.Version. A few client-side members carry no DataMember
 * attribute, so they stay local and are not part of the contract.
 */
using System;
using System.Runtime.Serialization;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.Aspects;
using Version = Priteza.CommonInternet.TransferData.Version;

namespace Priteza.Web.Services.Model
{

	[DataContract]
	public class UpdateItemInfo
	{
        /// <summary>
        /// Derived and not serialized. It is the string form of Type, an underscore, then BrandID,
        /// or Name when BrandID is null. Example: a null BrandID and Name "Tiles" give the type
        /// text followed by "_Tiles". An empty BrandID is not null, so it is used and the key ends
        /// with the underscore.
        /// </summary>
        public string Key
        {
            get
            {
                string itemId = BrandID ?? Name;
                return Type.ToString() + "_" + itemId;
            }
        }

        [DataMember]
        public decimal ID { get; set; }

        [DataMember]
        public VersionType Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.Obsolete)]
        public string TranslatedName { get; set; }

        [DataMember]
        public string BrandID { get; set; }

        [DataMember]
        public Version Version { get; set; }

        [DataMember]
        public Version RequiredVersion { get; set; }

        [DataMember]
        public Version RequiredPritezaVersion { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public decimal Size { get; set; }

        /// <summary>
        /// The partial-update URL and size sit beside the full URL and Size, so one item can
        /// describe both downloads.
        /// </summary>
        [DataMember]
        public string URLOfPartialUpdate { get; set; }

        [DataMember]
        public decimal SizeOfPartialUpdate { get; set; }

	    [DataMember]
        public string AdditionalFileURL { get; set; }

        [DataMember]
        public decimal AdditionalFileSize { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Credentials { get; set; }

        [DataMember]
        public bool IsRestricted { get; set; }

        [DataMember]
        public int GroupID { get; set; }

        /// <summary>
        /// Nullable, unlike Date, so an item may arrive with no update date.
        /// </summary>
        [DataMember]
        public DateTime? UpdateDate { get; set; }

        [DataMember]
        public string CategoryDescription { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed)]
        public string RestrictedURL { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed)]
        public string HomePage { get; set; }

        /// <summary>
        /// NotInstalled, ClientStatus, HasLocalSever and IsLocalRegisteredUpdate lack DataMember.
        /// The data contract serializer neither sends nor fills them, so they only hold values set
        /// on this side.
        /// </summary>
        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public bool NotInstalled { get; set; }

        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public string ClientStatus { get; set; }
        public bool HasLocalSever { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed)]
        public bool CanDownload { get; set; }

        #region What's New

        [DataMember]
        public string ReleaseNotes { get; set; }

        [DataMember]
        public string NewFeatures { get; set; }

        [DataMember]
        public string Fixes { get; set; }

        [DataMember]
        public string ChangedCollections { get; set; }

        [DataMember]
        public string WhatsNewUrl { get; set; }

        #endregion

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public bool HasPartialUpdate { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public bool PreferFullOverPartial { get; set; }

        [DataMember]
        public bool ForceUpdate { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public string SharedElmentIDs { get; set; }
        public bool IsLocalRegisteredUpdate { get; set; }

        /// <summary>
        /// Indicates to which group frm brand this brand (Brend id) belongs.
        /// </summary>
        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public string BrandGroup { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotUsed, IgnoreReasonType.NotImplemented)]
        public string KeyWors { get; set; }

        /// <summary>
        /// Joins brand, name, both versions and size with semicolons. Null values appear as empty
        /// text, and the versions use their own ToString.
        /// </summary>
        public override string ToString()
        {
            return BrandID + "; " + Name + "; " + "Version: " + Version + "; " + "RequiredVersion: " + RequiredVersion
                   + "; " + "size: " + Size;
        }
	}
}
