/*
 * Holds the descriptive metadata of one database: its identity, names, version, timestamps, author
 * details and deep-link credentials. Instances come from one of two public constructors, from the
 * protected serialization constructor reading the entries GetObjectData writes, or from
 * DeepCloneHelper, which calls the protected copy constructor. Equality depends on brand id,
 * version and last-update time alone, so two instances that differ only in name or description
 * compare equal.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// Because the class implements ISerializable, the runtime uses GetObjectData and the protected
	/// serialization constructor rather than copying fields itself, so a field only persists if
	/// both of them handle it.
	/// </summary>
	[Serializable]
	public class SaniDBInfo : DeepCloneable, ISerializable, IEquatable<SaniDBInfo> {

		public static readonly string CUSTOM_DATABASE_ID = "CustomObjects";
		public static readonly string IMPORT_EXPORT_DATABASE_ID = "IMPORT-EXPORT-DB";
		public static readonly string CUSTOM_NETWORK_DATABASE_ID = "Custom-Network-Objects";

		private string m_brandID;
		private string m_brandName;
		private string m_nativeBrandName;
		private Version m_version;
		private DateTime m_created;
		private DateTime m_updated;
		private string m_homePage;
		private string m_country;
		private string m_description;
		private string m_originalDrametroID;
		private string m_deepLink;
		private string m_deepLinkLogin;
		private string m_deepLinkPassword;
		private int m_lastCompactSize;

		/// <summary>
		/// Every constructor shown assigns m_readOnly, so this initializer is always overwritten.
		/// </summary>
		private bool m_readOnly = true;
        /// <summary>
        /// Leaves the three deep-link fields null; the longer overload below sets them.
        /// </summary>
        public SaniDBInfo(
                string brandID, string brandName, string nativeBrandName, bool readOnly, Version version, 
                DateTime created, DateTime updated, string homePage, string country, string description) {
			m_brandID = brandID;
			m_brandName = brandName;
            m_nativeBrandName = nativeBrandName;
			m_readOnly = readOnly;
			m_version = version;
			m_created = created;
			m_updated = updated;
			m_homePage = homePage;
			m_country = country;
			m_description = description;
		}

        public SaniDBInfo(
                string brandID, string brandName, string nativeBrandName, bool readOnly, Version version,
                DateTime created, DateTime updated, string homePage, string country, string description,
                string deepLink, string deepLinkLogin, string deepLinkPassword) {
            m_brandID = brandID;
            m_brandName = brandName;
            m_nativeBrandName = nativeBrandName;
            m_readOnly = readOnly;
            m_version = version;
            m_created = created;
            m_updated = updated;
            m_homePage = homePage;
            m_country = country;
            m_description = description;
            m_deepLink = deepLink;
            m_deepLinkLogin = deepLinkLogin;
            m_deepLinkPassword = deepLinkPassword;
        }

        /// <summary>
        /// The database's unique brand id.
        /// </summary>
        public string BrandID {
            get {
                return m_brandID;
            }
        }
        /// <summary>
        /// BrandID has no setter, so this method is the only way to change the id after
        /// construction; since Equals compares BrandID, changing it also changes which instances
        /// count as equal.
        /// </summary>
        public void SetBrandID(string brandID) {
            m_brandID = brandID;
        }
        /// <summary>
		/// The database's human-readable name in English.
		/// </summary>
		public string BrandName
		{
			get { return m_brandName; }
			set { m_brandName = value; }
		}
        /// <summary>
        /// Variant of name translated for the region (if needed).
        /// </summary>
        public string NativeBrandName
        {
            get { return m_nativeBrandName; }
            set { m_nativeBrandName = value; }
        }

		/// <summary>
		/// Reflects if database can be modified by the software.
		/// Authored databases are read-only.
		/// </summary>
		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		/// <summary>
		/// The database's version.
		/// </summary>
		public Version Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

		/// <summary>
		/// When the database was created
		/// </summary>
		public DateTime Created { 
			// There is no setter, so the creation time is fixed once a constructor,
			// deserialization or cloning has set it.
			get { return m_created; }
		}
		/// <summary>
		/// When the database was last changed
		/// </summary>
		public DateTime Updated { 
			// Updated is part of the equality key in Equals, so setting it makes this instance
			// unequal to copies taken before the change.
			get { return m_updated; }
			set { m_updated = value; }
		}

		/// <summary>
		/// The database's author URL
		/// </summary>
		public string HomePage
		{
			get { return m_homePage; }
			set { m_homePage = value; }
		}

		/// <summary>
		/// The database's author country
		/// </summary>
		public string Country
		{
			get { return m_country; }
			set { m_country = value; }
		}
		/// <summary>
		/// The database description
		/// </summary>
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

        public string OriginalDrametroID {
            get { return m_originalDrametroID; }
            set { m_originalDrametroID = value; }
        }

        public string DeepLink {
			get { return m_deepLink; }
			set { m_deepLink = value; }
		}
        public string DeepLinkLogin
        {
            get { return m_deepLinkLogin; }
            set { m_deepLinkLogin = value; }
        }
        public string DeepLinkPassword {
            get { return m_deepLinkPassword; }
            set { m_deepLinkPassword = value; }
        }

        public int LastCompactSize
        {
            get { return m_lastCompactSize; }
            set { m_lastCompactSize = value; }
        }

        public static uint GetDefaultGeometryLocationTypeID(SaniDBInfo database) {
            // Returns the constant 10 for any argument; the database parameter is never read, so
            // null is accepted.
            return 10u;
        }

        #region ISerializable Members

        /// <summary>
        /// Reads entries by the exact names GetObjectData writes; SerializationInfo.GetString and
        /// GetValue throw SerializationException when a name is absent. Native brand name, original
        /// id and last compact size are not read, so after deserialization they stay null or zero.
        /// </summary>
        protected SaniDBInfo(SerializationInfo info, StreamingContext context) {
            m_brandID = info.GetString("m_brandID");
            m_brandName = info.GetString("m_brandName");
			m_readOnly = (bool) info.GetValue("m_readOnly", typeof(bool));
            m_version = (Version)info.GetValue("m_version", typeof(Version)); // can be null...
            m_created = info.GetDateTime("m_created");
            m_updated = info.GetDateTime("m_updated");
            m_homePage = info.GetString("m_homePage");
            m_country = info.GetString("m_country");
            m_description = info.GetString("m_description");
            // The deep-link entries are read through SerializationInfoEx with string.Empty passed
            // as the fallback value.
            var e = new SerializationInfoEx(info);

            m_deepLink = e.GetValue<string>("m_deepLink", string.Empty);
            m_deepLinkLogin = e.GetValue<string>("m_deepLinkLogin", string.Empty);
            m_deepLinkPassword = e.GetValue<string>("m_deepLinkPassword", string.Empty);
		}

		/// <summary>
		/// Writes twelve entries; each name must match the one read in the serialization
		/// constructor, or deserialization will not find it.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("m_brandID",m_brandID);
			info.AddValue("m_brandName",m_brandName);
			info.AddValue("m_readOnly",m_readOnly);
			info.AddValue("m_version", m_version);
			info.AddValue("m_created",m_created);
			info.AddValue("m_updated",m_updated);
			info.AddValue("m_homePage",m_homePage);
			info.AddValue("m_country",m_country);
			info.AddValue("m_description",m_description);
			
			info.AddValue("m_deepLink",m_deepLink);
            info.AddValue("m_deepLinkLogin",m_deepLinkLogin);
            info.AddValue("m_deepLinkPassword",m_deepLinkPassword);
		}
		#endregion ISerializable

		#region DeepCloneable Members
		/// <summary>
		/// The DeepCloneable machinery calls this hook; it passes the mapping dictionary on to the
		/// copy constructor.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new SaniDBInfo(this,mapDict);
		}
		
		// used for cloning
		protected SaniDBInfo(SaniDBInfo s, IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			// Strings and DateTime values are copied as they stand. OriginalDrametroID and
			// LastCompactSize are not copied, so the clone has them as null and zero.
			m_brandID = s.m_brandID;
			m_brandName = s.m_brandName;
			m_nativeBrandName = s.m_nativeBrandName;
			m_readOnly = s.m_readOnly;
			// The version is cloned so the copy holds its own Version instance, and a null version
			// stays null.
			m_version = s.m_version == null ? null : (Version)s.m_version.Clone();
			m_created = s.m_created;
			m_updated = s.m_updated;
			m_homePage = s.m_homePage;
			m_country = s.m_country;
			m_description = s.m_description;
            m_deepLink = s.m_deepLink;
            m_deepLinkLogin = s.m_deepLinkLogin;
            m_deepLinkPassword = s.m_deepLinkPassword;
        }
        #endregion DeepCloneable

        /// <summary>
        /// Version is compared with System.Version's == operator, which compares component values
        /// and treats two nulls as equal. For example, two instances with the same brand id,
        /// versions new Version(1,2) and new Version(1,2), and equal Updated times return true even
        /// when their brand names differ.
        /// </summary>
        public bool Equals(SaniDBInfo other) {
            if (other == null) {
                return false;
            }
            if (  (this.BrandID == other.BrandID) 
                && (this.Version == other.Version)
                && (this.Updated == other.Updated) ) {
                return true;
            }
            return false;
        }

    }
}
