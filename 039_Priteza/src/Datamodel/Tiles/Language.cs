/*
 * Holds a language's ID, Name, NativeName and CodePage, and serializes them under fixed keys that
 * match field names. The LanguageID setter and SetID both overwrite the same field.
 */
#region using directive

using System;
using System.Runtime.Serialization;
using System.Text;

#endregion // using directive

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class Language : ISerializable
    {
        #region Desigtime fields

        uint m_languageID;
        /// <summary>
        /// Name and NativeName have no initial value, so both are null until set; ToString returns
        /// NativeName and is therefore null until then.
        /// </summary>
        string m_name;
        string m_nativeName;
        uint m_codePage;
        #endregion // Designtime fields


        // Empty constructor
        public Language ()
        {
        }

        public Language (uint id)
        {
            m_languageID = id;
        }

        // Designtime accessors
        public uint LanguageID
        {
            get
            {
                return m_languageID;
            }
            set
            {
                m_languageID = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string NativeName
        {
            get
            {
                return m_nativeName;
            }
            set
            {
                m_nativeName = value;
            }
        }

        public uint CodePage
        {
            get
            {
                return m_codePage;
            }
            set
            {
                m_codePage = value;
            }
        }

        public override string ToString()
        {
            return NativeName;
        }

        public void SetID (uint languageID)
        {
            m_languageID = languageID;
        }

        #region ISerializable Members
        /// <summary>
        /// Reads the four keys GetObjectData writes; a missing key throws.
        /// </summary>
        protected Language (SerializationInfo info, StreamingContext context)
        {
            m_codePage = info.GetUInt32 ("m_codePage");
            m_languageID = info.GetUInt32 ("m_languageID");
            m_name = info.GetString ("m_name");
            m_nativeName = info.GetString ("m_nativeName");
        }

        public virtual void GetObjectData (SerializationInfo info, StreamingContext context)
        {
            info.AddValue ("m_codePage", m_codePage);
            info.AddValue ("m_languageID", m_languageID);
            info.AddValue ("m_name", m_name);
            info.AddValue ("m_nativeName", m_nativeName);
        }
		#endregion
	}

} // NAMESPACE
