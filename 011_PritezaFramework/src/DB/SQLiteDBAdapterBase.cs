using System.Data.SQLite;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.DB
{
  /// <summary>
  /// Adapter base class for database access
  /// </summary>
  public abstract class SQLiteDBAdapterBase
  {
    #region Members

    private SQLiteConnection m_Connection;
    
    #endregion

    protected SQLiteDBAdapterBase()
    {
      IsOpenConnection = false;
    }

    #region Properties

    private bool IsOpenConnection { get; set; }

    protected SQLiteConnection m_connection
    {
      get { return m_Connection; }
      set { m_Connection = value; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Open the database connection if it is not open yet
    /// </summary>
    public SQLiteConnection OpenConnection()
    {
      try
      {
        if (IsOpenConnection == false)
        {
          m_Connection.Open();
          IsOpenConnection = true;
        }
      }
      catch (System.Exception ex)
      {
        IsOpenConnection = false;
        ErrorManager.Report("DBAdapterBase::OpenConnection ", "", ex);
        return null;
      }

      return m_Connection;
    }

    /// <summary>
    /// Close transaction connection
    /// </summary>
    public void CloseConnection()
    {
      m_Connection.Close();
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

      var cmd = m_Connection.CreateCommand();
      cmd.CommandText = query;
      SQLiteDataReader reader = null;
      try { reader = cmd.ExecuteReader(); }
      catch (System.InvalidOperationException invalidOperationEx) { ErrorManager.Report("DBAdapterBase::ExecuteReader", invalidOperationEx); }

      if (reader == null)
      {
        ErrorManager.Report("DBAdapterBase::ExecuteReader", "DbDataReader cannot be retrieved", true, true);
        return;
      }

      var readerAdapter = new DataReaderSQLite(reader);

      try
      {
        while (readerAdapter.Read())
          handler(readerAdapter);
      }
      finally
      {
        // Closed even if the handler throws; the connection stays open.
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

    public delegate void ReadHandler(DataReaderSQLite reader);

    #endregion
  }
}
