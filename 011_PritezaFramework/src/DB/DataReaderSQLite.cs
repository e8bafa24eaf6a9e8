using System;
using System.Data.SQLite;

namespace Priteza.Framework.DB
{
    /// <summary>
    /// Business wrapper around <see cref="SQLiteDataReader"/>
    /// </summary>
    public sealed class DataReaderSQLite
    {
        public DataReaderSQLite(SQLiteDataReader reader)
        {
            Reader = reader;
        }

        #region MemebersProperties

        private SQLiteDataReader Reader { get; set; }

        #endregion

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
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int GetInt(string name, int defaultValue = 0)
        {
            var value = Reader[name];
            if (value != DBNull.Value)
                return (int)(Int64)value;
            return defaultValue;
        }

        /// <summary>
        /// Reads unsigned int by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public uint GetUInt(string name, uint defaultValue = 0)
        {
            var value = Reader[name];
            if (value != DBNull.Value)
                return (uint)(Int64)value;
            return defaultValue;
        }

        /// <summary>
        /// Reads double by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public double GetDouble(string name, double defaultValue = 0)
        {
            var value = Reader[name];
            // The column value must be boxed as decimal; a value boxed as double would make this
            // unboxing throw.
            if (value != DBNull.Value)
                return (double)(decimal)value;
            return defaultValue;
        }

        /// <summary>
        /// Reads float by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public float GetFloat(string name, float defaultValue = 0)
        {
            var value = Reader[name];
            if (value != DBNull.Value)
                return (float)(decimal)value;

            return defaultValue;
        }

        /// <summary>
        /// Reads string by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns></returns>
        public string GetString(string name)
        {
            var value = Reader[name];
            if (value != DBNull.Value)
                return value as string;

            return string.Empty;
        }

        /// <summary>
        /// Reads bool by name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns></returns>
        public bool GetBool(string name)
        {
            var value = Reader[name];
            if (value == DBNull.Value)
                return false;
            // Booleans are stored as integers; only exactly 1 is true, so 2 or -1 read as false.
            return ((Int64)value) == 1;
        }
    }
}
