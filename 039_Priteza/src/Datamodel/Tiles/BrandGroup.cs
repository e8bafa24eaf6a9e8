/*
 * Holds a named group of brands along with its own BrandCollection, and serializes both by hand.
 * GetObjectData writes the collection and the fields under their field names, and the protected
 * constructor reads them back. m_info is read through SerializationInfoEx instead of a typed
 * getter. Adding a brand to Brands does not set that brand's BrandGroup, and setting
 * Brand.BrandGroup does not add the brand to Brands, so callers must keep both sides in step.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Brand Group
	/// </summary>
	[Serializable]
	public class BrandGroup : ISerializable
	{
        // %%%%%%%%%%%%%%%%%%%%%%%%%%% FIELDS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region FIELDS

        private uint m_brandGroupID;
        /// <summary>
        /// Name, description, home page and logo start null, unlike the matching Brand fields, so
        /// ToString on a fresh group returns null.
        /// </summary>
        private string m_name;
        private string m_description;
        private string m_homePage;
        private string m_logo;
        /// <summary>
        /// Created empty for a new group and replaced by the stored collection on deserialization.
        /// Brands returns this same instance, so callers add and remove brands in place.
        /// </summary>
        private BrandCollection m_brandCollection = new BrandCollection();
        private Info m_info;

        #endregion


        // %%%%%%%%%%%%%%%%%%%%%% CONSTRUCTORS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region CONSTRUCTORS
        public BrandGroup()
        {
        }

        /// <summary>
        /// The group ID has no setter; it comes only from this constructor or from deserialization.
        /// </summary>
        public BrandGroup(uint id)
        {
            m_brandGroupID = id;
        }

        #endregion CONSTRUCTORS


        // %%%%%%%%%%%%%%%%%%%%%%%%%% PROPERTIES  %%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region PROPERTIES

        /// <summary>ID</summary>
        public uint BrandGroupID
        {
            get { return m_brandGroupID; }
        }
        /// <summary>Название</summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>Описание</summary>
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
        public string Logo
        {
            get { return m_logo; }
            set { m_logo = value; }
        }
        public Info Info
        {
            get { return m_info; }
            set { m_info = value; }
        }
        public BrandCollection Brands {get { return m_brandCollection; }}

        #endregion PROPERTIES

        // %%%%%%%%%%%%%%%%%%%%%%%%%%% METHODS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region METHODS
		public override string ToString()
		{
			return Name;
		}

        #endregion

        // %%%%%%%%%%%%%%%%% ISerializable Members %%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region ISerializable Members

        protected BrandGroup(SerializationInfo info, StreamingContext context) {
              
            // Assign m_brandCollection.
            m_brandCollection = (BrandCollection) info.GetValue( 
		                             "m_brandCollection", typeof(BrandCollection));
              
              
            // Assign brandGroupID.
            m_brandGroupID = info.GetUInt32("m_brandGroupID");
              
            // Assign description.
            m_description = info.GetString("m_description");
              
            // Assign homePage.
            m_homePage = info.GetString("m_homePage");
              
            // Assign logo.
            m_logo = info.GetString("m_logo");
              
            // Assign name.
            m_name = info.GetString("m_name");

            // Assign info
            SerializationInfoEx stored = new SerializationInfoEx( info );
            // Reads m_info through SerializationInfoEx, with default(Info) as the second argument,
            // where Brand uses a try/catch for the same key.
            m_info = stored.GetValue<Info>("m_info", default(Info));

        }

        /// <summary>
        /// Writes the collection first. Key order does not matter, because the constructor reads
        /// each entry by name.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
               
               // Serialize m_brandCollection.
               info.AddValue("m_brandCollection", m_brandCollection);
               
               // Serialize m_brandGroupID.
               info.AddValue("m_brandGroupID", m_brandGroupID);
               
               // Serialize m_description.
               info.AddValue("m_description", m_description);
               
               // Serialize m_homePage.
               info.AddValue("m_homePage", m_homePage);
               
               // Serialize m_logo.
               info.AddValue("m_logo", m_logo);
               
               // Serialize m_name.
               info.AddValue("m_name", m_name);

               // Serialize m_info.
                info.AddValue("m_info", m_info);
           }
        #endregion
    } // BrandGroup
}
