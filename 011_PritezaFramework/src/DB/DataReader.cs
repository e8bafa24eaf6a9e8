using System;
using System.Data.Common;

namespace Priteza.Framework.DB
{
    /// <summary>
    /// Business wrapper around <see cref="DbDataReader"/>
    /// </summary>
    public sealed class DataReader
    {
        /// <summary>
        /// Wraps a reader it does not own; closing the underlying reader stays with the caller.
        /// </summary>
        public DataReader(DbDataReader reader)
        {
            Reader = reader;
        }

        #region MemebersProperties

        private DbDataReader Reader { get; set; }

        #endregion

        /// <summary>
        /// Reads generic value by name from data reader returning default value if it's <see cref="DBNull.Value"/>
        /// </summary>
        /// <typeparam name="T">Type of expected value</typeparam>
        /// <param name="name">Column name</param>
        /// <param name="defaultValue">Value to return if underlying value is empty</param>
        /// <returns></returns>
        public T GetValue<T>(string name, T defaultValue)
        {
            var value = Reader[name];
            if (value != DBNull.Value)
                return (T)value;

            return defaultValue;
        }

        /// <summary>
        /// Reads generic value by name from data reader
        /// </summary>
        /// <typeparam name="T">Type of expected value</typeparam>
        /// <param name="name">Column name</param>
        /// <returns></returns>
        public T GetValue<T>(string name)
        {
            var value = Reader[name];
            if (value != DBNull.Value)
                return (T)value;

            return default(T);
        }

        /// <summary>
        /// Reads the next record
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            return Reader.Read();
        }

        /// <summary>
        /// Reads int by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns></returns>
        public int GetInt(string name)
        {
            return GetValue<int>(name);
        }

        /// <summary>
        /// Reads string by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns></returns>
        public string GetString(string name)
        {
            return GetValue<string>(name);
        }

        /// <summary>
        /// Reads bool by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns></returns>
        public bool GetBool(string name)
        {
            return GetValue<bool>(name);
        }
    }
}
