/*
 * Base for adapters that run queries over a DbConnection which a subclass assigns through the
 * Connection property. OpenConnection opens that connection once and remembers it in a private
 * flag, so later calls reuse it until CloseConnection resets the flag. ExecuteReader opens the
 * connection, runs the query text, wraps the DbDataReader in a DataReader and calls the handler
 * once per row. It closes the reader afterwards but leaves the connection open. Open failures and
 * reader failures are reported through ErrorManager instead of being thrown.
 */
using System.Data.Common;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.DB
{
    /// <summary>
    /// Adapter base class for database access
    /// </summary>
    public abstract class DBAdapterBase
    {
        #region Members

        /// <summary>
        /// Must be assigned before OpenConnection; if it is null, Open throws, and OpenConnection
        /// catches that, reports it and returns null.
        /// </summary>
        private DbConnection m_Connection;

        #endregion

        protected DBAdapterBase()
        {
            IsOpenConnection = false;
        }

        #region Properties

        /// <summary>
        /// OpenConnection checks this flag, not the connection's own state, to decide whether to
        /// call Open.
        /// </summary>
        private bool IsOpenConnection { get; set; }

        protected DbConnection Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        public abstract string TrueConstant { get;}

        #endregion

        #region Methods

        /// <summary>
        /// Open the database connection if it is not open yet
        /// </summary>
        public DbConnection OpenConnection()
        {
            try
            {
                if (IsOpenConnection == false)
                {
                    Connection.Open();
                    IsOpenConnection = true;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from Open clears the flag and yields null; ExecuteReader treats
                // null as a failed connection.
                IsOpenConnection = false;
                ErrorManager.Report("DBAdapterBase::OpenConnection ", "", ex);
                return null;
            }

            return Connection;
        }

        /// <summary>
        /// Close transaction connection
        /// </summary>
        public void CloseConnection()
        {
            Connection.Close();
            IsOpenConnection = false;
        }

        /// <summary>
        /// Read, process request from database, delegate for process data
        /// </summary>
        /// <param name="query"></param>
        /// <param name="handler"></param>
        protected void ExecuteReader(string query, ReadHandler handler)
        {
            if (OpenConnection() == null)
            {
                ErrorManager.Report("DBAdapterBase::ExecuteReader", "Error opening the connection to database", true, true);
                return;
            }

            DbCommand command = Connection.CreateCommand();
            command.CommandText = query;
            DbDataReader reader = null;
            // Only InvalidOperationException is caught here; other exceptions from executing the
            // query, such as provider errors for bad SQL, reach the caller.
            try { reader = command.ExecuteReader(); }
            catch (System.InvalidOperationException invalidOperationEx) { ErrorManager.Report("DBAdapterBase::ExecuteReader", invalidOperationEx);}
            
            // A null reader means the caught exception above happened; the handler is never called
            // in that case.
            if (reader == null)
            {
                ErrorManager.Report("DBAdapterBase::ExecuteReader", "DbDataReader cannot be retrieved", true, true);
                return;
            }
            
            var readerAdapter = new DataReader(reader);

            try
            {
                // The handler receives the same wrapper for every row, positioned on the current
                // row; a Read call inside the handler would advance the shared reader and skip
                // rows.
                while (readerAdapter.Read())
                    handler(readerAdapter);
            }
            finally
            {
                // Runs even if the handler throws, so the reader is always released, while the
                // connection stays open for the next query.
                reader.Close();
            }
        }

        /// <summary>
        /// Create connection by setting owner name 
        /// </summary>
        /// <param name="path"></param>
        public abstract void CreateConnection(string path);

        #endregion

        #region Delegates

        public delegate void ReadHandler(DataReader reader);

        #endregion
    }
}
