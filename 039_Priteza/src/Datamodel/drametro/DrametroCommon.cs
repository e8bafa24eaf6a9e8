using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections;
using System.Globalization;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// This is a common class of DRAMETRO DB XML parser. This class contains some strings and some functions.
    /// </summary>
    public class DrametroCommon
    {
        #region Log file
        /// <summary>
        /// File name for LogDrametroWarningInternal, relative to the current working directory.
        /// </summary>
        public const string LOG_FILE_NAME = "Errors-DRAMETRO.log";
        /// <summary>
        /// Warnings per brand short name; the empty string collects warnings that have no database.
        /// </summary>
        private static ConcurrentDictionary<string, ConcurrentBag<string>> MapBrandErorrs=new ConcurrentDictionary<string, ConcurrentBag<string>>();

        private static object m_lockObject = new Object();
        #endregion

        #region Name of DRAMETRO DB


        /// <summary>
        /// This class represent names of DRAMETRO databases of some brand based on short name of brand.
        /// </summary>
        public class DrametroDBName
        {
            private string m_ConstPartOfName;
            /// <summary>
            /// Contructor of DRAMETRO DB name class.
            /// </summary>
            /// <param name="Name">Short name of brand</param>
            public DrametroDBName(string Name)
            {
                m_ConstPartOfName = Name;
            }
            /// <summary>
            /// This function gives geo database name. 
            /// Geo database contains geometrical parameters of items from DRAMETRO catalog.
            /// </summary>
            public string GetGeoName()
            {
                return GetGeoName(m_ConstPartOfName);
            }
            /// <summary>
            /// This function gives var database name. 
            /// Var databese contains semantical parameters of items from DRAMETRO catalog.
            /// </summary>
            public string GetVarName()
            {
                return GetVarName(m_ConstPartOfName);
            }

            /// <summary>
            /// This function gives geo database name. Geo database contains geometrical parameters of items from DRAMETRO catalog.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetGeoName(string shortName)
            {
                // Example: "kf" gives "kf\KF_GEO.mdb". The folder keeps the given case and the
                // file name is upper case in the invariant culture.
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_GEO.mdb";
            }
            /// <summary>
            ///This function gives var database name. Var database contains semantical parameters of items from DRAMETRO catalog.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetVarName(string shortName)
            {
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_VAR.mdb";
            }

            /// <summary>
            ///This function gives info database name.It is about addtional information database name.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetInfoName(string shortName)
            {
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_INFO.mdb";
            }

            /// <summary>
            ///This function gives info xml-database name.It is about addtional information database name.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetXmlInfoName(string shortName)
            {
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_INFO.xml";
            }
            #region XML methods

            /// <summary>
            /// This function gives geo database name. Geo database contains geometrical parameters of items from DRAMETRO catalog.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetXmlGeoName(string shortName)
            {
                // The XML names use mixed case ("_Geo.xml") while the MDB names are all upper
                // case.
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_Geo.xml";
            }
            /// <summary>
            ///This function gives var database name. Var database contains semantical parameters of items from DRAMETRO catalog.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetXmlVarName(string shortName)
            {
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_Var.xml";
            }
            /// <summary>
            ///This function gives price database name. Price database contains price of items from DRAMETRO catalog.
            /// </summary>
            /// <param name="shortName">Short name of brand.</param>
            public static string GetXmlPriceName(string shortName)
            {
                return shortName + @"\" + shortName.ToUpper(CultureInfo.InvariantCulture) + @"_Price.xml";
            }
            #endregion

            /// <summary>
            /// This function gives string of brand name.
            /// </summary>
            /// <returns>String representation of brand.</returns>
            public override string ToString()
            {
                return m_ConstPartOfName;
            }
        }
        #endregion

        public DrametroCommon()
        {
        }

        /// <summary>
        ///This function ensure that string end with  backslash (\).  
        /// </summary>
        /// <param name="val">This parameter contains any string</param>
        /// <returns>Fixed string</returns>
        public static string AddSlash(string val)
        {
            if (!val.EndsWith("\\"))
            {
                val += "\\";
            }
            return val;
        }
        /// <summary>
        /// This function return ArrayList of DrametroDBName objects of the known DRAMETRO databases.
        /// </summary>
        public static ArrayList GetTablesList()
        {
            ArrayList lst = new ArrayList
            {
                new DrametroDBName("kf"),
                new DrametroDBName("ge")
            };

            return lst;
        }


        /// <summary>
        /// Returns the line of code from which  the function <code>GetLine</code>  is called
        /// </summary>
        /// <param name="numLinesToSkip">The number of StackTrace entries to be skipped (added for XML Parsing)</param>
        /// <returns> The name of function from which the error is reported</returns>
        private static string GetLine(int numLinesToSkip)
        {
            string st = Environment.StackTrace;
            int s1 = 0;
            for (int i = 0; i < numLinesToSkip; i++)
            {
                // Each pass moves to the next newline; the output starts at that newline, which
                // Trim removes.
                s1 = st.IndexOf("\n", s1 + 1);
                if (s1 == -1) return "";
            }
            int s2 = st.IndexOf("\n", s1 + 1);
            if (s2 == -1) s2 = st.Length - 1;
            return st.Substring(s1, s2 - s1).Trim();
        }

        /// <summary>
        /// Collects warning messages, adding the database
        /// </summary>
        /// <param name="errorMessage">Message text</param>
        /// <param name="db">Database for which the message was triggered</param>
        /// <param name="extraLines">Lines to be skipped at the end of the stack</param>
        public static void LogDrametroWarning(string errorMessage, IDrametroDB db,int extraLines)
        {
            // Skips 5 frames plus extraLines, so helpers that wrap this call can point at their
            // own caller.
            LogDrametroWarning(GetLine(5+extraLines), errorMessage, db.ShortName);
        }

        /// <summary>
        /// Collects warning messages 
        /// </summary>
        /// <param name="errorMessage">Message text</param>
        /// <param name="db">Database for which the message was triggered</param>
        public static void LogDrametroWarning(string errorMessage, string db)
        {
            LogDrametroWarning(GetLine(5), errorMessage, db);
        }

        /// <summary>
        /// Collects warning messages 
        /// </summary>
        /// <param name="errorMessage">Message text</param>
        public static void LogDrametroWarning(string errorMessage)
        {
            LogDrametroWarning(GetLine(5),errorMessage,"");
        }
        /// <summary>
        /// Collects warning messages per database in diagnostic mode
        /// </summary>
        /// <param name="SrcFileLine">Data can be taken from / StackTrace</param>
        /// <param name="ErrorMessage">Message text</param>
        /// <param name="Database">Database for which the message was given</param>
        private static void LogDrametroWarning(string SrcFileLine, string ErrorMessage, string Database)
        {
            // Nothing is recorded unless diagnostic mode is on.
            if (!DrametroObject.DiagnosticMode) return;
            string error;
            var now = DateTime.Now;
            var t = now.ToLongTimeString();
            if (Database == "" && ErrorMessage == "")
            {
                error = $"[{t} | Error {SrcFileLine}\n";
            }
            else if (Database == "")
            {
                error = $"{t} | Error : \"{ErrorMessage}\" {SrcFileLine}\n";
            }
            else if (ErrorMessage == "")
            {
                error = $"{t} | {Database} | Error {SrcFileLine}\n";
            }
            else
            {
                error = $"{t} | {Database} | Error : \"{ErrorMessage}\" {SrcFileLine}\n";
            }
            ConcurrentBag<string> errors;
            // Check-then-add is not atomic: when two threads add the same brand at once, TryAdd
            // fails for one of them and its message is lost.
            if (!MapBrandErorrs.ContainsKey(Database))
            {
                errors = new ConcurrentBag<string>();
                errors.Add(error);
                MapBrandErorrs.TryAdd(Database, errors);
            }
            else
            {
                MapBrandErorrs.TryGetValue(Database, out errors);
                errors?.Add(error);
            }

        }

        public static List<string> GetBrandErrors(string brandID)
        {
            MapBrandErorrs.TryGetValue(brandID,out var errors);
            var res = errors?.ToList();
            return res ?? new List<string>();
        }

        public static void ClearBrandErrors(string brandID)
        {
            MapBrandErorrs.TryGetValue(brandID, out var bag);
            if (bag == null) return;
            // Empties the bag while keeping it in the map, so later warnings for the brand still
            // go into it.
            while (bag.TryTake(out var dummy))
            {

            }
        }

        /// <summary>
        /// Writes to the log file; any I/O error is ignored so logging never throws.
        /// </summary>
        private static void LogDrametroWarningInternal(string SrcFileLine, string ErrorMessage, string Database)
        {
            try
            {
                StreamWriter s;
                if (File.Exists(DrametroCommon.LOG_FILE_NAME))
                {
                    s = File.AppendText(DrametroCommon.LOG_FILE_NAME);
                }
                else
                {
                    s = new StreamWriter(DrametroCommon.LOG_FILE_NAME);
                }
                string error;
                string t = DateTime.Now.ToLongTimeString();
                if (Database == "" && ErrorMessage == "")
                {
                    error = string.Format("[{0} | DRAMETRO database error {1}\n", t, SrcFileLine);
                }
                else if (Database == "")
                {
                    error = string.Format("{0} | DRAMETRO database error : \"{1}\" {2}\n", t, ErrorMessage, SrcFileLine);
                }
                else if (ErrorMessage == "")
                {
                    error = string.Format("{0} | DRAMETRO {1} database error {2}\n", t, Database, SrcFileLine);
                }
                else
                {
                    error = string.Format("{0} | DRAMETRO {1} database error : \"{2}\" {3}\n", t, Database, ErrorMessage, SrcFileLine);
                }
                s.Write(error);
                s.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
