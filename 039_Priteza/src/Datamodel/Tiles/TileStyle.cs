/*
 * Describes a tile style by ID, name, description and image file name. It serializes by
 * field-named keys and deep-clones through the DeepCloneable base. New instances need an ID,
 * because the only public constructor takes one.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>Класс данных для Стиля</summary>
    [Serializable]
	public class TileStyle : DeepCloneable, ISerializable
    {
        // %%%%%%%%%%%%%%%%%%%%%%%%% CONSTRUCTORS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region CONSTRUCTORS
		public TileStyle(uint id)
		{
			m_styleID = id;
		}
        #endregion CONSTRUCTORS



		private uint   m_styleID;
		private string m_name;
		private string m_description;
		private string m_imageFileName;


        // %%%%%%%%%%%%%%%%%%%%%%%%%%%%% FIELDS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region FIELDS
		/// <summary>Return Style ID</summary>
		public uint StyleID
		{
            get { return m_styleID; }
            set { m_styleID = value; }
		}
		/// <summary>Style's Name</summary>
		public string Name
		{
            get { return m_name; }
            set { m_name = value; }
		}
		/// <summary>Style's description</summary>
		public string Description
		{
            get { return m_description; }
            set { m_description = value; }
		}
		public string ImageFileName
		{
            get { return m_imageFileName; }
            set { m_imageFileName = value; }
		}
        #endregion FIELDS


        #region methods
        public override string ToString()
        {
            // Name is null until set, so ToString can return null.
            return Name;
        }
        /// <summary>
        /// Does the same as the StyleID setter. TileStyleCollection looks styles up by StyleID, so
        /// changing it changes which ID finds this style.
        /// </summary>
        public void SetID(uint styleID)
        {
            m_styleID = styleID;
        }
        #endregion method

        // %%%%%%%%%%%%%%%% ISerializable Members %%%%%%%%%%%%%%%%
        #region ISerializable Members

        protected TileStyle(SerializationInfo info, StreamingContext context)
        {   
            // Each entry is required; a missing key throws SerializationException.
            m_description = info.GetString("m_description");
            m_imageFileName = info.GetString("m_imageFileName");
            m_name = info.GetString("m_name");
		    m_styleID = info.GetUInt32("m_styleID");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			info.AddValue("m_description", m_description);
			info.AddValue("m_imageFileName", m_imageFileName);
			info.AddValue("m_name", m_name);
			info.AddValue("m_styleID", m_styleID);
			
        }
        #endregion

        // %%%%%%%%%%%%%%%%%%%%%%%%%%%%% DeepCloneable %%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region DeepCloneable

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable,
                                                                     DeepCloneable> mapDict)
        {
            // The copy constructor below copies all four fields and passes mapDict to the base.
            return new TileStyle(this, mapDict);
        }

        protected TileStyle(TileStyle s, IDictionary<DeepCloneable,DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_description = s.m_description;
            m_imageFileName = s.m_imageFileName;
            m_name = s.m_name;
            m_styleID = s.m_styleID;
        }

        #endregion DeepCloneable
    }

}
