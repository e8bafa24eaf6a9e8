/*
 * Collects log messages in memory in the order they were logged, until Clear empties them.
 * SaveToFile writes the messages one per line to a file.
 */
using System.Collections.Specialized;
using System.IO;
namespace Priteza.Framework.Diagnostics
{
    public class Logger
    {
        System.Collections.Specialized.StringCollection strings =
            new System.Collections.Specialized.StringCollection();
        public Logger()
        {
        }

        public System.Collections.Specialized.StringCollection Strings
        {
            get
            {
                return strings;
            }
        }

        public void Clear()
        {
            Strings.Clear();
        }

        public void Log(string message)
        {
            Strings.Add(message);
        }

        public void SaveToFile(string fileName)
        {
            // This StreamWriter constructor overwrites any existing file rather than appending to
            // it.
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                foreach(string row in Strings)
                    (sw as TextWriter).WriteLine(row);
            }
        }
    }
}
