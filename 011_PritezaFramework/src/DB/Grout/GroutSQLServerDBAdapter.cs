using System.Data.SqlClient;

namespace Priteza.Framework.DB.Grout
{
    /// <summary>
    /// Inherits from GroutMSAccessDBAdapter, not the SQLite adapter, and overrides only the
    /// connection and the true constant.
    /// </summary>
    public class GroutSQLServerDBAdapter : GroutMSAccessDBAdapter
    {
        /// <summary>
        /// Konstante im Sql-Server fuer ein True
        /// </summary>
        public override string TrueConstant
        {
            get
            {
                return "'True'";
            }
        }

        /// <summary>
        /// erstellt die Connection
        /// </summary>
        /// <param name="path">eigentlich der s_db_connectionstring</param>
        public override void CreateConnection(string path)
        {
            // The argument is passed straight through as a SQL Server connection string, and no
            // file checks are done.
            Connection = new SqlConnection(path);
        }
    }
}
