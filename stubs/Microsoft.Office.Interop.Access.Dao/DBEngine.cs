// Stand-in for Microsoft.Office.Interop.Access.Dao.DBEngine (the DAO engine of Microsoft Access, a COM
// server): only the member that the tile and sanitary database adapters call. The engine is not
// registered on this machine (and Mono has no COM), so creating it fails the way it fails on a
// Windows machine without the Access database engine: "class not registered".
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    public class DBEngine
    {
        /// <summary>HRESULT REGDB_E_CLASSNOTREG.</summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public DBEngine()
        {
            throw NotRegistered();
        }

        /// <summary>
        /// Copies the database SrcName into DstName without its unused space; SrcLocale carries
        /// ";pwd=..." for a password-protected source.
        /// </summary>
        public void CompactDatabase(string SrcName, string DstName, object DstLocale = null, object Options = null, object SrcLocale = null)
        {
            throw NotRegistered();
        }

        private static COMException NotRegistered()
        {
            return new COMException("The DAO database engine (DAO.DBEngine.120) is not registered on this machine.", ClassNotRegistered);
        }
    }
}
