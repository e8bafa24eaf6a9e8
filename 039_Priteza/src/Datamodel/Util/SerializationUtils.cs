/*
 * Reads SerializationInfo by scanning its entries for a name. A missing field thus yields a
 * default, a callback result or false, instead of the SerializationException that
 * SerializationInfo's own getters throw. SerializationUtils offers the default and presence checks
 * as extension methods, while SerializationInfoEx wraps one info object and adds callback, lookup
 * and type queries. Each call walks the entries until a match.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Util
{
    public static class SerializationUtils
    {
        /// <summary>
        /// Extension to SerializationInfo: Provides something similar to a hash map read operation.
        /// </summary>
        /// <typeparam name="T">Type of the value contained by the field.</typeparam>
        /// <param name="info">Serialization info object (from auto-deserialization).</param>
        /// <param name="name">Name of the field to be read from auto-deseriaization info.</param>
        /// <param name="defaultVal">Default value to return if the field is not present in the auto-deserialization info.</param>
        public static T GetValue<T>(this SerializationInfo info, string name, T defaultVal)
        {
            foreach (SerializationEntry e in info)
            {
                // An entry whose value is not a T, including a null value, is passed over, so the
                // default comes back even when the name exists.
                if (e.Name == name && e.Value is T)
                    return (T)(e.Value);
            }
            return defaultVal;
        }

        public static bool ContainsField(this SerializationInfo info, string name)
        {
            foreach(SerializationEntry e in info)
            {
                if (e.Name == name)
                    return true;
            }
            return false;
        }
    }

    public class SerializationInfoEx
    {
        public delegate T NoValueCallback<T>();
        public delegate T NoValueComplexCallback<T>(SerializationInfo info);

        private SerializationInfo m_serializationInfo;

        public SerializationInfoEx(SerializationInfo info)
        {
            m_serializationInfo = info;
        }

        public T GetValue<T>(string name, T defaultVal)
        {
            foreach (SerializationEntry e in m_serializationInfo)
            {
                if (e.Name == name && (e.Value is T))
                    return (T)(e.Value);
            }
            return defaultVal;
        }

        /// <summary>
        /// Unlike the default-value overload, the callback overloads take the first entry with the
        /// name and cast it without a type check. A mismatched type therefore throws
        /// InvalidCastException.
        /// </summary>
        public T GetValue<T>(string name, NoValueCallback<T> noValueCallback)
        {
            foreach (SerializationEntry e in m_serializationInfo)
            {
                if (e.Name == name)
                    return (T)(e.Value);
            }
            return noValueCallback();
        }

        /// <summary>
        /// The callback gets the wrapped info so it can build a value from other entries.
        /// </summary>
        public T GetValue<T>(string name, NoValueComplexCallback<T> noValueCallback)
        {
            foreach (SerializationEntry e in m_serializationInfo)
            {
                if (e.Name == name)
                    return (T)(e.Value);
            }
            return noValueCallback(m_serializationInfo);
        }

        /// <summary>
        /// The lambda binds to the parameterless callback overload, so a missing name throws
        /// KeyNotFoundException.
        /// </summary>
        public T GetValue<T>(string name)
        {
            return GetValue<T>(name, () => { throw new KeyNotFoundException(); });
        }

        public bool FindSerializationEntry(string name, out SerializationEntry result)
        {
            foreach (SerializationEntry e in m_serializationInfo)
            {
                if (e.Name == name)
                {
                    result = e;
                    return true;
                }
            }

            // On a miss, result is a default SerializationEntry.
            result = new SerializationEntry();
            return false;
        }

        public bool ContainsEntry(string fieldName)
        {
            foreach (SerializationEntry e in m_serializationInfo)
            {
                if (e.Name == fieldName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// typeof(void) marks an absent entry, since no stored value has that type.
        /// </summary>
        public Type GetEntryType(string entryName)
        {
            SerializationEntry e;
            if (FindSerializationEntry(entryName, out e))
            {
                return e.ObjectType;
            }
            else
                return typeof(void);
        }
    }
}
