/*
 * Reads the top-level objects of a document file through the Serializer's non-public ReadObjects
 * method, found by reflection, and passes each one to DumpObject. DumpObject returns at once for
 * null objects and simple values. It enumerates a collection for at most 21 items, and for any
 * other object it reads every public non-indexed instance property and passes the value to
 * FormatValue. A property getter that throws is swallowed, so one failing property does not stop
 * the walk over the others.
 */
using System;
using System.Collections;
using System.Reflection;
using Priteza.Framework.Document;

namespace Priteza.Framework.Diagnostics
{
    /// <summary>
    /// Helper that walks the objects of a document file for diagnosis.
    /// </summary>
    internal static class FbTreeHelper
    {
        /// <summary>Dump document objects for diagnosis (no file save). Uses the framework's
        /// internal ReadObjects via reflection.</summary>
        public static void DumpDocumentObjects(string fileName)
        {
            // The Serializer is built with a null argument because it is only used as the instance
            // that the reflected method is invoked on.
            var objs = ReadObjectsInternal(new Priteza.Framework.Document.Serializer(null), fileName);
            for (int i = 0; i < objs.Count; i++) DumpObject(objs[i], 1, 2);
        }
        private static System.Collections.ArrayList ReadObjectsInternal(Priteza.Framework.Document.Serializer s, string fileName)
        {
            // The lookup asks for the exact signature ReadObjects(string, int) among non-public
            // instance methods, so a change to that signature makes it return null.
            var mi = typeof(Priteza.Framework.Document.Serializer).GetMethod("ReadObjects",
                BindingFlags.Instance | BindingFlags.NonPublic, null,
                new Type[] { typeof(string), typeof(int) }, null);
            if (mi == null) throw new InvalidOperationException("Cannot find ReadObjects method via reflection.");
            // int.MaxValue is passed as the int argument of ReadObjects, and the result is cast
            // straight to ArrayList.
            return (System.Collections.ArrayList)mi.Invoke(s, new object[] { fileName, int.MaxValue });
        }

        private static void DumpObject(object obj, int depth, int maxDepth)
        {
            // The walk starts at depth 1 against a limit of 2, so a call past the limit or with a
            // null object does nothing.
            if (obj == null || depth > maxDepth) return;
            string ind = new string(' ', depth * 2);
            Type t = obj.GetType();
            System.Collections.ICollection coll = obj as System.Collections.ICollection;
            if (coll != null)
            {
                int k = 0;
                // The counter stops the loop when the 21st item is fetched, so a large collection
                // is never fully enumerated.
                foreach (object item in coll) { if (k++ >= 20) break; }
                return;
            }
            if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(Version)) return;
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers need arguments to read, so they are skipped.
                if (p.GetIndexParameters().Length != 0) continue;
                try { FormatValue(p.GetValue(obj)); } catch { }
            }
        }
        private static string FormatValue(object v)
        {
            if (v == null) return "null";
            string s = v as string;
            // For example, a string value abc becomes "abc" in quotes, and a list of 3 elements
            // becomes [3 items].
            if (s != null) return "\"" + s + "\"";
            System.Collections.ICollection c = v as System.Collections.ICollection;
            if (c != null) return string.Format("[{0} items]", c.Count);
            Type t = v.GetType();
            if (t.IsPrimitive || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(Version)) return v.ToString();
            // Other object types are shown only by their type name in parentheses, for example
            // (CustomerInfo).
            return "(" + t.Name + ")";
        }
    }
}
