/*
 * Holds one brand record as a set of mutable fields with a read-only ID, and serializes itself by
 * hand. GetObjectData writes each field under a key equal to its field name, and the protected
 * constructor reads the same keys back, so a rename on one side needs the same rename on the
 * other. The == and != operators compare BrandID and FolderName together. A brand can refer to a
 * BrandGroup, an upper Brand and an Info object. Clone shares those references, while
 * serialization writes them out as nested objects.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Brand: one of the producers.
	/// </summary>
	[Serializable]
	public class Brand : ISerializable
	{

        // %%%%%%%%%%%%%%%%% STATIC FIELDS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region STATIC FIELDS
        /// <summary>custom brand ID</summary>
        public const uint CUSTOM_BRAND_ID = 333;

        /// <summary>network custom brand ID</summary>
        public const uint NETWORK_CUSTOM_BRAND_ID = 555;

        /// <summary>custom parquet brand ID</summary>
        public const uint CUSTOM_PARQUET_BRAND_ID = 333;

        // «BAU-SERVICE» BRAND ID
        public const uint BRAVEREX_BRAND_ID = 475;

        // TESSER BRAND ID
        public const uint TESSER_BRAND_ID = 501;

        // test brand
        public const uint TEST_BRAND_ID = 900;

        #endregion STATIC FIELDS



        // %%%%%%%%%%%%%%%%%%%%%%%%%%%%%% FIELDS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region FIELDS

        private uint m_brandID;
		private string m_name = "";
		private string m_shortName = "";
		private string m_description = "";
		private string m_homePage = "http://";
		private string m_country = "";
		private string m_logo = "";
		private string m_folderName = ""; /*path*/
		/// <summary>
		/// Stays at default(DateTime), i.e. DateTime.MinValue, until it is set or deserialized.
		/// </summary>
		private DateTime m_lastUpdate;
        private BrandGroup m_brandGroup;
        /// <summary>
        /// Backs UpperBrand and may stay null. Deserialization also leaves it null when the stream
        /// has no m_brand entry.
        /// </summary>
        private Brand m_brand;
		/// <summary>
		/// New brands start read-only and with priority 3 (below). Nothing in this class checks
		/// either value.
		/// </summary>
		private bool m_readOnly = true;
		private bool m_isNew;
		private bool m_isActual;
        // if true folder with images and xmls is exist
		private bool m_isInstalled;
		private int m_priority = 3;
        /// <summary>
        /// Backs Info. It is null when the deserialized stream has no m_info entry.
        /// </summary>
        private Info m_info;

        /// <summary>
        /// SOLVENIX_CHINA_BRANDS and SOLVENIX_FRANCHISING_BRANDS hold ids that also appear in this list.
        /// When ids are added or removed, keep the three arrays in step.
        /// </summary>
        public static readonly uint[] SOLVENIX_BRANDS =
            new uint[] {634,635,637,675,658,659,660,728,765,767,768,787};

        public static readonly uint[] SOLVENIX_CHINA_BRANDS =
            new uint[] {658,659,660};

        public static readonly uint[] SOLVENIX_FRANCHISING_BRANDS =
            new uint[] {787};

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Gives the same state as Brand(0): ID zero and every other field at its initialiser.
        /// </summary>
        public Brand()
        {
            m_brandID =0;
        }
		public Brand(uint id)
		{
			m_brandID = id;
		}

        #endregion CONSTRUCTORS


        #region PROPERTIES
        // %%%%%%%%%%%%%%%%%%%% PROPERTIES %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
		/// <summary>ID</summary>
		public uint BrandID
		{
			get { return m_brandID; }
		}

		/// <summary>
		/// BrandID has no setter, so this is the only way to change the ID after construction.
		/// BrandCollection files a brand under the ID it had when added. Changing the ID of a brand
		/// already in a collection leaves it under its old key, while Contains and Remove look it
		/// up by the new one.
		/// </summary>
		public void SetBrandID(uint newId)
		{
            m_brandID = newId;
		}

		public string Name
		{
            get { return m_name; }
            set { m_name = value; }
		}

		public string ShortName
		{
            get { return m_shortName; }
            set { m_shortName = value; }
		}

		public string Description
		{
            get { return m_description; }
            set { m_description = value; }
		}

		/// <summary>Home Page</summary>
		public string HomePage
		{
            get { return m_homePage; }
            set { m_homePage = value; }
		}

		/// <summary>Страна</summary>
		public string Country
		{
            get { return m_country; }
            set { m_country = value; }
		}

		/// <summary>Логотип</summary>
		public string Logo
		{
            get { return m_logo; }
            set { m_logo = value; }
		}


		/// <summary>Last Update</summary>
		public DateTime LastUpdate
		{
            get { return m_lastUpdate; }
            set { m_lastUpdate = value; }
		}

		/// <summary>Brand group</summary>
		public BrandGroup BrandGroup
		{
            get { return m_brandGroup; }
            set { m_brandGroup = value; }
		}
		/// <summary>Upper brand</summary>
		public Brand UpperBrand
		{
            get { return m_brand; }
            set { m_brand = value; }
		}

		public override string ToString()
		{
			// ShortName starts as "", so a brand without a short name prints as an empty string.
			return ShortName;
		}


		public string FolderName
		{
            get { return m_folderName; }
            set { m_folderName = value; }
		}

		public bool IsNew
		{
            get { return m_isNew; }
            set { m_isNew = value; }
		}

		public bool IsActual
		{
            get { return m_isActual; }
            set { m_isActual = value; }
		}

		public bool HasImages
		{
            get { return m_isInstalled; }
            set { m_isInstalled = value; }
		}

		public bool ReadOnly
		{
            get { return m_readOnly; }
            set { m_readOnly = value; }
		}

		public int Priority
		{
            get { return m_priority; }
            set { m_priority = value; }
		}
        public Info Info
        {
            get { return m_info; }
            set { m_info = value; }
        }
        #endregion PROPERTIES

        #region METHODS
       // %%%%%%%%%%%%%%%%%%%%%%%%%%%%%% CLONING %%%%%%%%%%%%%%%%%%%%%%%%%%%%%#

        public Brand Clone()
        {
            // MemberwiseClone makes a shallow copy. The clone shares the original's BrandGroup,
            // UpperBrand and Info objects, so changing one of them through the clone also changes
            // it for the original.
            return (Brand)MemberwiseClone();
        }

        // %%%%%%%%%%%%%%%%%% CONDITIONAL CLASSES %%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
       
        public static bool operator == (Brand brand1, Brand brand2)
        {
            // Casting to object stops this operator from calling itself. When either side is null,
            // the result is true only if both are null.
            if ((object)brand1 == null || (object)brand2 == null)
            {
                return ((object)brand1 == (object)brand2);
            }
 
           // Both ID and folder name must match. For example, two brands with ID 475 but folders
           // "a" and "b" compare unequal.
           return (brand1.BrandID == brand2.BrandID) &&
                (brand1.FolderName == brand2.FolderName);
        }
       
        public static bool operator != (Brand brand1, Brand brand2)
        {
            if ((object)brand1 == null || (object)brand2 == null)
            {
                return ((object)brand1 != (object)brand2);
            }
 
           // Exact negation of ==: true when the IDs differ or the folder names differ.
           return (brand1.BrandID != brand2.BrandID) ||
                !(brand1.FolderName == brand2.FolderName);
        }
        #endregion METHODS


        #region ISerializable Members

        /// <summary>
        /// Reads entries back by the key names GetObjectData writes. The typed getters throw
        /// SerializationException for a missing key, so every entry except m_brand and m_info must
        /// be present in the stream.
        /// </summary>
        protected Brand(SerializationInfo info, StreamingContext context) {
              
            // Assign brand
            m_brandGroup = (BrandGroup) info.GetValue( 
                                 "m_brandGroup", typeof(BrandGroup));

            // A stream without an m_brand entry makes GetValue throw SerializationException. The
            // exception is caught and the upper brand is set to null instead of failing the whole
            // object.
            try { 
                m_brand = (Brand) info.GetValue("m_brand", typeof(Brand)); 
            } catch(SerializationException e) { 
                e.GetType();  /* suppress warning */
                m_brand = null; 
            }
              
            // Assign brandID.
            m_brandID = info.GetUInt32("m_brandID");
              
            // Assign country.
            m_country = info.GetString("m_country");
              
            // Assign description.
            m_description = info.GetString("m_description");
              
            // Assign folderName.
            m_folderName = info.GetString("m_folderName");
              
            // Assign homePage.
            m_homePage = info.GetString("m_homePage");
              
            // Assign isActual.
            m_isActual = info.GetBoolean("m_isActual");
              
            // Assign isNew.
            m_isNew = info.GetBoolean("m_isNew");
              
            // Assign lastUpdate.
            try {
                 // Any failure reading the date is thrown again, so a missing m_lastUpdate still
                 // stops deserialization here.
                 m_lastUpdate = info.GetDateTime("m_lastUpdate");
            } catch(Exception e) { 
                 throw e;
            }
              
              
            // Assign logo.
            m_logo = info.GetString("m_logo");
              
            // Assign name.
            m_name = info.GetString("m_name");
              
            // Assign priority.
            m_priority = info.GetInt32("m_priority");
              
            // Assign readOnly.
            m_readOnly = info.GetBoolean("m_readOnly");
              
            // Assign shortName.
            m_shortName = info.GetString("m_shortName");

            //info
            try {
                // Same fallback as m_brand: a missing m_info entry leaves Info null.
                m_info = (Info) info.GetValue("m_info", typeof(Info)); 
            } catch(SerializationException e) { 
                e.GetType();  /* suppress warning */
                m_info = null; 
            }

        }

        /// <summary>
        /// Writes every field, null references included, under its field name. The deserializing
        /// constructor must read back this same set of keys.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
               // Serialize m_brandGroup.
               info.AddValue("m_brandGroup", m_brandGroup);
               
               // Serialize m_brand
               info.AddValue("m_brand", m_brand);
               
               // Serialize m_brandID.
               info.AddValue("m_brandID", m_brandID);
               
               // Serialize m_country.
               info.AddValue("m_country", m_country);
               
               // Serialize m_description.
               info.AddValue("m_description", m_description);
               
               // Serialize m_folderName.
               info.AddValue("m_folderName", m_folderName);
               
               // Serialize m_homePage.
               info.AddValue("m_homePage", m_homePage);
               
               // Serialize m_isActual.
               info.AddValue("m_isActual", m_isActual);
               
               // Serialize m_isNew.
               info.AddValue("m_isNew", m_isNew);
               
               // Serialize m_lastUpdate.
               info.AddValue("m_lastUpdate", m_lastUpdate);
               
               // Serialize m_logo.
               info.AddValue("m_logo", m_logo);
               
               // Serialize m_name.
               info.AddValue("m_name", m_name);
               
               // Serialize m_priority.
               info.AddValue("m_priority", m_priority);
               
               // Serialize m_readOnly.
               info.AddValue("m_readOnly", m_readOnly);
               
               // Serialize m_shortName.
               info.AddValue("m_shortName", m_shortName);

               // Serialize m_info
                info.AddValue("m_info", m_info);

           }



        #endregion
    }

} // namespace
