/*
 * Describes a tile format by ID, name, and width and height in millimetres, and supports equality,
 * hashing, binary serialization and deep cloning. Equality and the hash code both use only
 * FormatID, so they stay consistent with each other in hashed collections. Deep cloning goes
 * through DeepCloneHelper and the protected copy constructor, which also hands the mapping
 * dictionary to the DeepCloneable base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Формат плитки: имя, ширина и высота в мм.
	/// </summary>
	[Serializable]
	public class Format : DeepCloneable, ISerializable
	{
        // %%%%%%%%%%%%%%%%%%%%%%%%%% CONSTRUCTORS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region CONSTRUCTORS

        public Format() {}
		public Format(uint id)
		{
			m_formatID = id;
		}
		#endregion CONSTRUCTORS


        // %%%%%%%%%%%%%%%%%%%%%%%% FIELDS & PROPERTIES %%%%%%%%%%%%%%%%%%%%%%%#
        #region FIELDS_AND_PROPERTIES
		private uint m_formatID;
		private string m_name;
		private float m_width;
		private float m_height;

		/// <summary>ID</summary>
		public uint FormatID
		{
			get { return m_formatID; }
		}

		/// <summary>
		/// Changing the ID also changes equality and the hash code. A format already used as a key
		/// in a hashed collection must not be given a new ID.
		/// </summary>
		public void SetFormatID(uint newId)
		{
			m_formatID = newId;
		}

		/// <summary>Имя</summary>
		public string Name
		{
			get { return m_name; }
            set { m_name = value; }
		}

		/// <summary>In mm</summary>
		public float Width
		{
			get { return m_width; }
            set { m_width = value; }
		}

		/// <summary>In mm</summary>
		public float Height
		{
			get { return m_height; }
            set { m_height = value; }
		}
        #endregion FIELDS_AND_PROPERTIES

        // %%%%%%%%%%%%%%%%%%%%%%%%%%%% METHODS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region METHODS
		public override string ToString()
		{
			return Name;
		}

        public override bool Equals(System.Object obj)
        {
            // If parameter is null or parameter can not be cast as Format 
            if( obj as Format == null)
            {
                // Reached for a null argument or one that is not a Format.
                return false;
            }
            // Goes through operator ==, so only FormatID is compared. Formats named 10x10 and
            // 20x20 that share an ID are therefore equal.
            return this == (Format)obj;
        }
        public override int GetHashCode()
        {
               // Matches the ID-only equality, so equal formats always share a hash code.
               return FormatID.GetHashCode();
        }
        #endregion

        #region CONDITIONAL OPERATORS
        /// <summary>
        /// f1 == f2
        /// </summary>
        public static bool operator == (Format f1, Format f2)
        {
            // If either is null, return true only if both are null.
            if ((object)f1 == null || (object)f2 == null)
            {
                return ((object)f1 == (object)f2);
            }
            
            // Return true if the fields match
            return ( (f1.FormatID == f2.FormatID));
        }
		
		public static bool operator != (Format f1, Format f2){
		    if ((object)f1 == null || (object)f2 == null){
				return ((object)f1 != (object)f2);
			}

			// In the non-null case this reuses ==, so != stays its exact negation.
			return !(f1 == f2);
		}
        #endregion CONDITIONAL OPERATORS

        #region ISerializable Members

        /// <summary>
        /// Reads each key by name; a missing key throws SerializationException.
        /// </summary>
        protected Format(SerializationInfo info, StreamingContext context) {
              
            // Assign formatID.
            m_formatID = info.GetUInt32("m_formatID");
              
            // Assign height.
            m_height = info.GetSingle("m_height");
            
            // Assign name.
            m_name = info.GetString("m_name");
              
            // Assign width.
            m_width = info.GetSingle("m_width");
              
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
               
               // Serialize m_formatID.
               info.AddValue("m_formatID", m_formatID);
               
               // Serialize m_height.
               info.AddValue("m_height", m_height);
               
               // Serialize m_name.
               info.AddValue("m_name", m_name);
               
               // Serialize m_width.
               info.AddValue("m_width", m_width);
               
           }
        #endregion

        #region DEEP_CLONEABLE
    	protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable,
                                                                     DeepCloneable> mapDict)
        {
            // Builds the copy through the protected constructor below, which passes mapDict on to
            // the base.
            return new Format(this, mapDict);
        }

        protected Format(Format s, IDictionary<DeepCloneable,DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // All four fields are value types or strings, so copying them one by one gives an
            // independent copy.
            m_formatID = s.m_formatID;
            m_height = s.m_height;
            m_name = s.m_name;
            m_width = s.m_width;
        }
        #endregion DEEP_CLONEABLE
    }
} // namespace Priteza.Datamodel.Tiles
