using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Specifies the EBrand class.
    /// </summary>
    [Serializable]
    public class EBrand : DeepCloneable, ISerializable
    {
        private readonly uint m_eBrandID;
        private string m_name;
        private string m_shortName;
        private string m_folderName;
        private string m_description;
        private string m_homepage;
        private DateTime m_lastUpdate;
        private string m_country;
        private string m_logo;
        private string m_note;

        /// <summary>
        /// Create a new instance of the <see cref="EBrand"/> class.
        /// </summary>
        public EBrand()
            : this(0)
        {
        }

        /// <summary>
        /// Create a new instance of the <see cref="EBrand"/> class.
        /// </summary>
        /// <param name="ID">The ID.</param>
        public EBrand(uint ID)
        {
            m_eBrandID = ID;
        }

        /// <summary>
        /// Gets the EBrand ID.
        /// </summary>
        public uint EBrandID
        {
            get { return m_eBrandID; }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets the ShortName.
        /// </summary>
        public string ShortName
        {
            get { return m_shortName; }
            set { m_shortName = value; }
        }

        /// <summary>
        /// Gets or sets the Folder name.
        /// </summary>
        public string FolderName
        {
            get { return m_folderName; }
            set { m_folderName = value; }
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Gets or sets the Homepage.
        /// </summary>
        public string Homepage
        {
            get { return m_homepage; }
            set { m_homepage = value; }
        }

        /// <summary>
        /// Gets or sets the Last update.
        /// </summary>
        public DateTime LastUpdate
        {
            get { return m_lastUpdate; }
            set { m_lastUpdate = value; }
        }

        /// <summary>
        /// Gets or sets the Country.
        /// </summary>
        public string Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        /// <summary>
        /// Gets or sets the Logo.
        /// </summary>
        public string Logo
        {
            get { return m_logo; }
            set { m_logo = value; }
        }

        /// <summary>
        /// Gets or sets the Note.
        /// </summary>
        public string Note
        {
            get { return m_note; }
            set { m_note = value; }
        }
        #region Serialization
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EBrand(SerializationInfo info, StreamingContext context)
        {
            // Every key is read unconditionally, so data lacking any one of these fields fails to
            // load.
            m_country = info.GetString("m_country");
            m_description = info.GetString("m_description");
            m_eBrandID = info.GetUInt32("m_eBrandID");
            m_folderName = info.GetString("m_folderName");
            m_homepage = info.GetString("m_homepage");
            // The date is restored with the value written by GetObjectData.
            m_lastUpdate = info.GetDateTime("m_lastUpdate");
            m_logo = info.GetString("m_logo");
            m_name = info.GetString("m_name");
            m_note = info.GetString("m_note");
            m_shortName = info.GetString("m_shortName");
        }

        /// <summary>
        /// Fills the object information for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must match the serialization constructor exactly.
            info.AddValue("m_country", m_country);
            info.AddValue("m_description", m_description);
            info.AddValue("m_eBrandID", m_eBrandID);
            info.AddValue("m_folderName", m_folderName);
            info.AddValue("m_homepage", m_homepage);
            info.AddValue("m_lastUpdate", m_lastUpdate);
            info.AddValue("m_logo", m_logo);
            info.AddValue("m_name", m_name);
            info.AddValue("m_note", m_note);
            info.AddValue("m_shortName", m_shortName);
        }
        #endregion
        #region DeepCloneable implementation
        /// <summary>
        /// Performs the clone.
        /// </summary>
        /// <param name="mapDict"></param>
        /// <returns></returns>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EBrand(this, mapDict);
        }
        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="mapDict"></param>
        private EBrand(EBrand s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // All ten fields are copied directly; none of them goes through the clone map.
            m_name = s.m_name;
            m_description = s.m_description;
            m_folderName = s.m_folderName;
            m_country = s.m_country;
            m_eBrandID = s.m_eBrandID;
            m_homepage = s.m_homepage;
            m_lastUpdate = s.m_lastUpdate;
            m_logo = s.m_logo;
            m_note = s.m_note;
            m_shortName = s.m_shortName;
        }
        #endregion
    }
}
