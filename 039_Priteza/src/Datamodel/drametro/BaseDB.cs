/*
 * Wraps a single OLE DB connection to a database file and shares it among callers through an open
 * counter. Each Open adds one to the counter and each Close takes one away; only when the counter
 * falls to zero is the connection closed, disposed and the OLE DB object pool released.
 * CreateConnection only builds the connection string, from the platform's provider prefix (or its
 * old provider) plus a Data Source clause. The connection object itself is created lazily in Open.
 * If opening fails, TryReconnect discards the connection and opens a fresh one, and a connection
 * still in the Connecting state is polled until it leaves that state or twelve seconds pass.
 */
using System;
using System.Data.OleDb;
using System.Threading.Tasks;

namespace Priteza.Datamodel.Drametro
{
    internal class BaseDB
    {
        private string m_DBFullName = "";
        private OleDbConnection m_connection;
        /// <summary>
        /// Number of Open calls not yet matched by a Close; the connection is kept open while this
        /// is above zero.
        /// </summary>
        private int m_numOfOpenedConnections = 0;
        private string m_connectionString;
        private object m_syncConnectionCouterObject = new object();

        public string FullDBName
        {
            get { return m_DBFullName; }
        }

        public BaseDB(string DBFullName, bool useOldDriver = false)
        {
            CreateConnection(DBFullName, useOldDriver);
        }

        protected void CreateConnection(string DBFullName, bool useOldDriver)
        {
            // An empty file name yields an empty connection string; for C:\db\a.mdb the string is
            // the provider prefix followed by "Data Source=C:\db\a.mdb; ".
            string prov = DBFullName == "" ? "" : ApplicationPlatform.GetDatabaseProvider() + "Data Source=" + DBFullName + "; ";

            if (useOldDriver)
            {
                prov = DBFullName == "" ? "" : ApplicationPlatform.GetDatabaseOldProvider() + "Data Source=" + DBFullName + "; ";
            }

            m_DBFullName = DBFullName;
            m_connectionString = prov;
        }

        public OleDbConnection Connection
        {
            get { return m_connection; }
        }

        /// <summary>
        /// Open creates a new connection object only when none exists, so the rebuilt string takes
        /// effect once the current connection has been released by Close.
        /// </summary>
        public void OpenDB(string DBFullName)
        {
            CreateConnection(DBFullName, false);
            Open();
        }

        public bool IsOpen()
        {
            if ( m_connection?.State == System.Data.ConnectionState.Open)
            {
                return true;
            }

            return false;
        }

        public void Open()
        {
            lock (m_syncConnectionCouterObject)
            {
                m_numOfOpenedConnections++;
            }

            // Real opening work is done for the first user, or whenever the connection is missing,
            // closed or broken; a later caller on an already open connection only raises the
            // counter.
            if (m_numOfOpenedConnections <= 1 || m_connection == null || m_connection?.State == System.Data.ConnectionState.Closed || m_connection?.State == System.Data.ConnectionState.Broken)
            {
                try
                {
                    if (m_connection == null)
                    {
                        m_connection = new OleDbConnection(m_connectionString);
                    }
                    if (m_connection.State == System.Data.ConnectionState.Closed)
                    {
                        m_connection.Open();
                    }
                    if (m_connection.State == System.Data.ConnectionState.Broken)
                    {
                        // A broken connection is closed and reopened in place.
                        m_connection?.Close();
                        m_connection?.Open();
                    }
                    if (m_numOfOpenedConnections < 0)
                    {
                        lock (m_syncConnectionCouterObject)
                        {
                            m_numOfOpenedConnections = 0;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure above falls back to a full rebuild of the connection; an
                    // exception thrown by that rebuild leaves Open.
                    TryReconnect();
                }
            }
            else if (m_connection.State == System.Data.ConnectionState.Connecting)
            {
                // Another open is in progress: poll in 20 ms steps and give up silently after 12
                // seconds, whatever the state is then.
                DateTime dt = DateTime.Now;
                while (m_connection.State == System.Data.ConnectionState.Connecting)
                {
                    Task.Delay(20).Wait();
                    if ((DateTime.Now - dt).TotalSeconds > 12) //timeout
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Behaves like Open but swallows any exception, and the counter has still been raised.
        /// </summary>
        public void TryOpen()
        {
            try
            {
                Open();
            }
            catch
            {
            }
        }

        public void Close()
        {
            lock (m_syncConnectionCouterObject)
            {
                m_numOfOpenedConnections--;
            }
            // Surplus Close calls clamp the counter at zero instead of letting it go negative.
            if (m_numOfOpenedConnections <= 0)
            {
                m_numOfOpenedConnections = 0;

                if (m_connection?.State != System.Data.ConnectionState.Closed)
                {
                    m_connection?.Close();
                }

                m_connection?.Dispose();
                m_connection = null;

                // With no connection left, the OLE DB object pool can be released.
                OleDbConnection.ReleaseObjectPool();
            }
        }

        /// <summary>
        /// Called only from Open's catch: drops the current connection, forces a garbage collection
        /// and opens a new connection from the stored string.
        /// </summary>
        private void TryReconnect()
        {
            m_connection?.Close();
            m_connection?.Dispose();
            m_connection = null;

            OleDbConnection.ReleaseObjectPool();
            GC.Collect();

            m_connection = new OleDbConnection(m_connectionString);
            m_connection.Open();
        }
    }
}
