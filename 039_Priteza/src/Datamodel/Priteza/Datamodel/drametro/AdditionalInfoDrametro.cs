/*
 * Holds descriptive metadata for one brand: its identifier and names, a version, the last update
 * time, home page, country, description and three deep-link values. It is a plain data holder with
 * no validation, so nulls are stored as given.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
	public class AdditionalInfoDrametro
	{
        private string m_brandID;
		private string m_brandName;
		private String m_shortBrandName;
		private Version m_version;
		private DateTime m_updated;
		private string m_homePage;
		private string m_country;
		private string m_description;
		
		/// <summary>
		/// The short brand name comes last in the parameter list, though among the fields it sits
		/// next to the brand name. The deep-link properties are not parameters and start null.
		/// </summary>
		public AdditionalInfoDrametro(string brandID, string brandName, Version version, DateTime updated, string homePage, string country,
			string description, string shortBrandName)
		{
			m_brandID = brandID;
			m_brandName = brandName;
			m_version = version;
			m_updated = updated;
			m_homePage = homePage;
			m_country = country;
			m_description = description;
			m_shortBrandName = shortBrandName;
		}

		/// <summary>
		/// BrandID has no setter, so SetBrandID is the only way to change it after construction.
		/// </summary>
		public string BrandID
        {
            get
            {
				return m_brandID;
            }
        }

        public void SetBrandID(string brandID)
        {
            this.m_brandID = brandID;
        }

        public string BrandName
		{
			get
			{
				return m_brandName;
			}

			set
			{
				this.m_brandName = value;
			}
		}

        public string ShortBrandName
        {
            get
            {
                return this.m_shortBrandName;
            }
            set
            {
                this.m_shortBrandName = value;
            }
        }

        public Version Version
        {
            get
            {
                return m_version;
            }

            set
            {
                this.m_version = value;
            }
        }

        /// <summary>
        /// Goes through the Updated setter, so it is equivalent to assigning Updated directly.
        /// </summary>
        public void SetDateUpdated(DateTime dateUpdateDatabase)
        {
            this.Updated = dateUpdateDatabase;
        }

        /// <summary>
        /// DateTime is a value type, so an instance never holds a null update time.
        /// </summary>
        public DateTime Updated
        {
            get
            {
                return m_updated;
            }

            set
            {
                this.m_updated = value;
            }
        }

        public string HomePage
        {
            get
            {
                return m_homePage;
            }

            set
            {
                this.m_homePage = value;
            }
        }

        public string Country
        {
            get
            {
                return m_country;
            }

            set
            {
                this.m_country = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }

            set
            {
                this.m_description = value;
            }
        }

		public string DeepLink { get; set; }

		public string DeepLinkLogin { get; set; }

		public string DeepLinkPassword { get; set; }
    }
}
