/*
 * Builds OLE DB connection-string provider fragments for the Access database engine, choosing by
 * the bitness of the running process. GetPlatform reads the pointer size. A 32-bit process gets
 * the Jet 4.0 provider, and a 64-bit process gets the highest installed ACE provider, found by
 * enumerating OLE DB sources and cached in a static field for later calls. Returned fragments end
 * with a semicolon so callers can append further connection-string keywords.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Priteza.Datamodel
{
  public static class ApplicationPlatform
  {
    /// <summary>
    /// An unknown platform falls through to the Jet default. Passing false appends OLE DB Services
    /// = 0, which turns OLE DB services, pooling included, off for connections built from this
    /// string.
    /// </summary>
    public static string GetDatabaseProvider(bool resourcePooling = true)
    {
      Platform platform = GetPlatform();

      //по умолчанию x86
      string dbProvider = "Provider=Microsoft.Jet.OLEDB.4.0; ";

      //для платформ x64
      if (platform == Platform.X86)
        dbProvider = "Provider=Microsoft.Jet.OLEDB.4.0; ";
      else if (platform == Platform.X64)
      {
        dbProvider = GetDatabaseProviderOfMaxVersionX64();
      }

      if (!resourcePooling)
        dbProvider += " OLE DB Services = 0;";

      return dbProvider;

    }
    public static string GetDatabaseOldProvider()
    {
      Platform platform = GetPlatform();

      if (platform == Platform.X86)
        return "Provider=Microsoft.Jet.OLEDB.4.0; ";
      else if (platform == Platform.X64)
        return "Provider=Microsoft.ACE.OLEDB.12.0;  OLE DB Services = -4;";
      return "Provider=Microsoft.Jet.OLEDB.4.0; ";
    }

    /// <summary>
    /// Cache for the 64-bit lookup; null or empty means the installed drivers have not been
    /// enumerated yet in this process.
    /// </summary>
    private static string s_currentDatabaseProvider = null;

    #region private static string GetDatabaseProvider()

    /// <summary>
    /// Reports the current process, not the operating system: a 32-bit process on 64-bit Windows
    /// has a 4-byte IntPtr and gets X86.
    /// </summary>
    public static Platform GetPlatform()
    {
      switch (IntPtr.Size)
      {
        case 4:
          return Platform.X86;
        case 8:
          return Platform.X64;
        default:
          return Platform.Unknown;
      }
    }

    private static string GetDatabaseProviderOfMaxVersionX64()
    {
      //если уже определили
      if (!string.IsNullOrEmpty(s_currentDatabaseProvider))
      {
        return s_currentDatabaseProvider;
      }

      string dbProvider = "Provider=Microsoft.ACE.OLEDB.12.0; ";

      string head = "Microsoft.ACE.OLEDB.";

      List<string> drivers = GetInstalledAccessACEOLEDbDrivers();

      int currentVersion = 0;
      int currentSubVersion = 0;

      // Only the major version decides, and the comparison is strict, so the minor comes from the
      // first driver listed with that major. Example: sources 12.0 and 16.0 strip to ["12","0"]
      // and ["16","0"], 16 wins, and the result is "Provider=Microsoft.ACE.OLEDB.16.0; ".
      foreach (string driver in drivers)
      {
        string[] values = driver.Replace(head, "").Split('.');

        int version = 0;
        int subVersion = 0;
        int.TryParse(values[0], out version);
        int.TryParse(values[1], out subVersion);

        if (version > currentVersion)
        {
          currentVersion = version;
          currentSubVersion = subVersion;
        }
      }
      // With no ACE driver found, the 12.0 default stays and is cached just the same.
      if (currentVersion != 0)
      {
        dbProvider = "Provider=" + head + currentVersion + "." + currentSubVersion + "; ";
      }

      s_currentDatabaseProvider = dbProvider;
      return dbProvider;
    }

    public static List<string> GetInstalledAccessACEOLEDbDrivers()
    {
      List<string> installedDrivers = new List<string>();

      OleDbDataReader rootEnumerator = null;

      // Any enumeration error is swallowed, so the method returns whatever names were collected
      // before it; the reader is closed in every case.
      try
      {
        rootEnumerator = OleDbEnumerator.GetRootEnumerator();
        while (rootEnumerator.Read())
        {
          for (int i = 0; i < rootEnumerator.FieldCount; i++)
          {
            // Only the SOURCES_NAME column is read, and the match on the ACE prefix ignores case.
            if (rootEnumerator.GetName(i) == "SOURCES_NAME")
            {
              string driver = rootEnumerator.GetValue(i).ToString();
              if (!string.IsNullOrEmpty(driver) && driver.ToLower().Contains("Microsoft.ACE.OLEDB".ToLower()))
              {
                installedDrivers.Add(rootEnumerator.GetValue(i).ToString());
              }
            }
          }
        }
      }
      catch (Exception)
      {

      }
      finally
      {
        if (rootEnumerator != null)
        {
          rootEnumerator.Close();
        }
      }

      return installedDrivers;
    }
    #endregion
  }
}
