/*
 * Wraps a SerializationInfo so entries can be looked up by name without the exception its own
 * GetValue raises for missing keys. Each lookup walks all entries in order and takes the first
 * whose name matches. The overloads differ in what they return when nothing matches: a fixed
 * default or the result of a callback.
 */
using System.Runtime.Serialization;


namespace VeltaZa.Viewer.Serialization
{
    public class SerializationInfoEx
    {
        public delegate T NoValueCallback<T>();
        public delegate T NoValueComplexCallback<T>(SerializationInfo info);

        private System.Runtime.Serialization.SerializationInfo m_serializationInfo;

        public SerializationInfoEx(System.Runtime.Serialization.SerializationInfo info)
        {
            m_serializationInfo = info;
        }

        public T GetValue<T>(string name, T defaultVal)
        {
            var enumerator = m_serializationInfo.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                var entry = enumerator.Current;
                // Requires the stored value to be a T: a null or differently typed value is
                // skipped and the default returned, so a stored null never comes back.
                if ( entry.Name == name && entry.Value is T )
                {
                    return (T)entry.Value;
                }
            }
            return defaultVal;
        }

        public T GetValue<T>(string name, NoValueCallback<T> noValueCallback)
        {
            var enumerator = m_serializationInfo.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                SerializationEntry entry = enumerator.Current;
                if ( entry.Name == name )
                {
                    // Unlike the overload above, a match is cast directly, so a stored null
                    // returns null and a wrong type throws InvalidCastException; the callback runs
                    // only when the name is absent.
                    return (T)entry.Value;
                }
            }

            return noValueCallback();
        }

        public T GetValue<T>(string name, NoValueComplexCallback<T> noValueCallback)
        {
            var enumerator = m_serializationInfo.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                var entry = enumerator.Current;
                if ( entry.Name == name )
                {
                    return (T)entry.Value;
                }
            }

            // The callback receives the wrapped info so it can read other entries.
            return noValueCallback(m_serializationInfo);
        }

        public T GetValue<T>( string name )
        {
            // Returns 0, false or null for a missing or mistyped entry.
            return this.GetValue<T>(name, default(T));
        }

        public bool FindSerializationEntry(string name, out SerializationEntry result)
        {
            var enumerator = m_serializationInfo.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                var entry = enumerator.Current;
                if ( entry.Name == name )
                {
                    result = entry;
                    return true;
                }
            }
            // On a miss, result holds an empty default entry; check the return value before using
            // it.
            result = new SerializationEntry();
            return false;
        }

        public bool ContainsField(string fieldName)
        {
            var enumerator = m_serializationInfo.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                if ( enumerator.Current.Name == fieldName )
                {
                    return true;
                }
            }
            return false;
        }

        public System.Type GetEntryType(string entryName)
        {
            SerializationEntry outEntry;
            if ( this.FindSerializationEntry(entryName, out outEntry) )
            {
                return outEntry.ObjectType;
            }
            // typeof(void) marks a missing entry, since no stored value can have that type.
            return typeof(void);
        }
    }
}
