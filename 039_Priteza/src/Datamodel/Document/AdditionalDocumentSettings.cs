/*
 * Stores extra document settings by string key, either as plain strings or as typed objects that
 * can write themselves to XML. Plain strings live in m_stringSettings, and typed objects are
 * cached in m_internalDictionary. Get<T> builds a typed object from the stored string the first
 * time its key is asked for. ToXml writes every cached object back into its string entry before it
 * emits anything, so edits made to an object returned by Get<T> are saved without a separate store
 * call. FromXml fills only the string side.
 */
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Document
{
    public sealed class AdditionalDocumentSettings : IXmlSerializable
    {
        /// <summary>
        /// Wraps one string so it can be written as a custom element that holds a single "Value"
        /// attribute; a missing attribute reads back as an empty string.
        /// </summary>
        private sealed class StringAttributeXmlWrapper : IXmlSerializable
        {
            private readonly string m_string;

            public string Value
            {
                get
                {
                    return m_string;
                }
            }

            public StringAttributeXmlWrapper(string attributeValue)
            {
                m_string = attributeValue;
            }

            public static StringAttributeXmlWrapper FromXml(XmlDeserializationInfo info)
            {
                return new StringAttributeXmlWrapper(info.GetStringAttribute("Value", string.Empty));
            }

            public void ToXml(XmlSerializationInfo info)
            {
                info.AddStringAttribute("Value", m_string);
            }
        }



        private readonly Dictionary<string, IXmlSerializable> m_internalDictionary = new Dictionary<string, IXmlSerializable>();
        private readonly Dictionary<string, string> m_stringSettings = new Dictionary<string, string>();

        /// <summary>
        /// On a cache miss, T is deserialized from the stored string under the root name
        /// "document-settings", or built with new T() when there is no entry or the result is null.
        /// Later calls return the same cached instance. Asking for one key with two different types
        /// fails at the final cast.
        /// </summary>
        public T Get<T>(string key) where T : class, IXmlSerializable, new()
        {
            if (!m_internalDictionary.ContainsKey(key))
            {
                var obj = default(T);

                if (m_stringSettings.ContainsKey(key))
                {
                    obj = XmlSerializer.Deserialize<T>(m_stringSettings[key], "document-settings");
                }

                if (obj == null)
                {
                    obj = new T();
                }

                m_internalDictionary[key] = obj;
            }

            return (T)m_internalDictionary[key];
        }

        /// <summary>
        /// The getter never returns null for a missing key and gives an empty string instead. A
        /// value set here for a key that already has a cached Get&lt;T&gt; object is overwritten
        /// when ToXml runs.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (m_stringSettings.ContainsKey(key))
                {
                    return m_stringSettings[key];
                }

                return string.Empty;
            }
            set
            {
                m_stringSettings[key] = value;
            }
        }

        #region IXmlSerializable

        /// <summary>
        /// Each custom element name becomes a key. Dictionary.Add throws if the same element name
        /// appears twice.
        /// </summary>
        public static AdditionalDocumentSettings FromXml(XmlDeserializationInfo info)
        {
            var instance                                    = new AdditionalDocumentSettings();
            foreach (var keyValuePair in info.GetAllCustomElements<StringAttributeXmlWrapper>())
            {
                instance.m_stringSettings.Add(keyValuePair.ElementName, keyValuePair.Value.Value);
            }

            return instance;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            // This must run before the loop below, so that every cached object replaces its stale
            // string entry before the strings are written.
            foreach (var pair in m_internalDictionary) // Copy to dictionary to string dictionary.
            {
                var serructuredValue                        = XmlSerializer.SerializeToString("document-settings", pair.Value);
                m_stringSettings[pair.Key]                  = serructuredValue;
            }

            foreach (var keyValuePair in m_stringSettings)
            {
                info.AddCustomElement(keyValuePair.Key, new StringAttributeXmlWrapper(keyValuePair.Value));
            }
        }

        #endregion IXmlSerializable
    }
}
