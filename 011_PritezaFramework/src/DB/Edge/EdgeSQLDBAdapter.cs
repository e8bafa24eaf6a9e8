using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data;
using System.Data.Sql;
using System.Data.Common;

namespace Priteza.Framework.DB.Edge
{
    /// <summary>
    /// SQL database adapter for Edge.
    /// </summary>
    public class EdgeSQLDBAdapter : EdgeMSAccessDBAdapter
    {
        // Maps the abstract DbType to the SqlClient's SqlDbType.
        private readonly Dictionary<DbType, SqlDbType> dbTypeMap = new Dictionary<DbType, SqlDbType>()
        {
            { DbType.AnsiString, SqlDbType.VarChar },
            { DbType.AnsiStringFixedLength, SqlDbType.Char },
            { DbType.Binary, SqlDbType.VarBinary },
            { DbType.Boolean, SqlDbType.Bit},
            { DbType.Byte, SqlDbType.TinyInt},
            { DbType.Currency, SqlDbType.Money},
            { DbType.Date, SqlDbType.Date},
            { DbType.DateTime, SqlDbType.DateTime},
            { DbType.DateTime2, SqlDbType.DateTime2},
            { DbType.DateTimeOffset, SqlDbType.DateTimeOffset},
            { DbType.Decimal, SqlDbType.Decimal},
            { DbType.Double, SqlDbType.Float},
            { DbType.Guid, SqlDbType.UniqueIdentifier},
            { DbType.Int16, SqlDbType.SmallInt},
            { DbType.Int32, SqlDbType.Int},
            { DbType.Int64, SqlDbType.BigInt},
            { DbType.Object, SqlDbType.Variant},
            { DbType.SByte, SqlDbType.TinyInt},
            { DbType.Single, SqlDbType.Real},
            { DbType.String, SqlDbType.NVarChar},
            { DbType.StringFixedLength, SqlDbType.NChar},
            { DbType.Time, SqlDbType.Time},
            { DbType.UInt16, SqlDbType.SmallInt},
            { DbType.UInt32, SqlDbType.Int},
            { DbType.UInt64, SqlDbType.BigInt},
            { DbType.VarNumeric, SqlDbType.Decimal},
            { DbType.Xml, SqlDbType.Xml}
        };

        /// <summary>
        /// Creates a database connection using the given connection string.
        /// </summary>
        /// <param name="path">The connection string used to connect to the database.</param>
        public override void CreateConnection(string path)
        {
            // Here the argument is a full SQL Server connection string, not a file path.
            this._connection = new SqlConnection(path);

            // Read at once because the reads inherited from the Access adapter branch on the
            // schema version.
            this.VersionStructure = this.GetVersionStructure();
        }

        /// <summary>
        /// Deliberately does nothing, so the connection is not closed through this call.
        /// </summary>
        public override void CloseConnection() { }
        
        /// <summary>
        /// Creates a SqlParameter instance for the given abstract type.
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="type">Type of value using abstract value</param>
        /// <param name="size">Size in bytes</param>
        /// <returns>A database implementation of a parameter</returns>
        protected override DbParameter CreateDbParameter(string parameterName, DbType type, int size)
        {
                // Throws KeyNotFoundException for a DbType missing from dbTypeMap; unsigned types
                // map to the signed SQL types of the same width, so UInt32 values above
                // int.MaxValue do not fit.
                return new SqlParameter(parameterName, this.dbTypeMap[type], size);
        }
    }

    /// <summary>
    /// Exception class for database exceptions for Edge.
    /// </summary>
    public class EdgeDBException : Exception
    {
        /// <summary>
        /// Wraps database failures for Edge data.
        /// </summary>
        public EdgeDBException(string message) : base(message) { }
        /// <summary>
        /// Keeps the original exception as InnerException and reuses its message.
        /// </summary>
        public EdgeDBException(Exception e) : base(e.Message, e) { }
    }
}
