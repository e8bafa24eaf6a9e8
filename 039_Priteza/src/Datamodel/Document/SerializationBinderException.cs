/*
 * SerializationBinderException is the error thrown when a type name is refused.
 * DocumentSerializationBinder is consulted for every type name the formatter meets. It takes the
 * type name without generic arguments and checks it against a fixed block list. It then checks the
 * simple assembly name against a fixed set, and the type name against namespace prefixes or
 * per-assembly sets of exact names. Generic arguments go back through the same checks recursively.
 * Any refusal throws, and full acceptance returns null.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class SerializationBinderException : SerializationException
    {
        public SerializationBinderException()
        { }
        public SerializationBinderException(string message) : base(message)
        { }
        public SerializationBinderException(string message, Exception innerException) : base(message, innerException)
        { }
        protected SerializationBinderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    public sealed class DocumentSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Matched ordinally and case-sensitively. IsBlacklisted tries each base name both as given
        /// and with the generic arity cut off and '+' turned into '.'. This check runs first, so a
        /// listed name is refused whatever assembly it names.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> s_blacklistedTypes =
            new System.Collections.Generic.HashSet<string>(StringComparer.Ordinal)
            {
                "System.CodeDom.Compiler.TempFileCollection",
                "System.Collections.Generic.SortedSet",
                "System.Collections.Generic.Comparer",
                "System.Collections.Generic.SortedList",
                "System.Collections.Generic.SortedDictionary",
                "System.Collections.Specialized.HybridDictionary",
                "System.Collections.Specialized.ListDictionary",
                "System.Collections.Specialized.OrderedDictionary",
                "System.Runtime.Remoting.Channels.AggregateDictionary",
                "System.Runtime.Remoting.ObjRef",
                "System.Runtime.Remoting.Messaging.Header",
                "System.Security.Claims.ClaimsIdentity",
                "System.Security.Claims.ClaimsPrincipal",
                "System.Security.Principal.WindowsIdentity",
                "System.Security.Principal.WindowsPrincipal",
                "System.Security.Principal.GenericIdentity",
                "System.Security.Principal.GenericPrincipal",
                "System.Management.IWbemClassObjectFreeThreaded",
                "System.Delegate",
                "System.MulticastDelegate",
                "System.DelegateSerializationHolder",
                "System.Reflection.MemberInfoSerializationHolder",
                "System.Drawing.Icon",
                "System.Drawing.Metafile",
                "System.IO.FileInfo",
                "System.IO.DirectoryInfo",
                "System.IO.FileStream",
                "System.IO.StreamWriter",
                "System.IO.StreamReader",
                "System.Data.DataSet",
                "System.Data.DataViewManager",
                "System.Data.DataTable",
                "System.Windows.Data.ObjectDataProvider",
                "System.Windows.Markup.XamlReader",
                "Microsoft.VisualStudio.Text.Formatting.TextFormattingRunProperties",
                "System.Resources.ResourceReader",
                "System.Resources.ResourceSet",
                "System.Configuration.Install.AssemblyInstaller",
                "System.Windows.Forms.AxHost.State",
                "System.Xml.XmlDocument",
                "System.Xml.XmlDataDocument",
                "System.Security.SecurityException",
                "System.Workflow.ComponentModel.Serialization.ActivitySurrogateSelector",
                "System.Management.Automation.PSObject"
            };

        /// <summary>
        /// Compared case-insensitively with the text before the first comma of the assembly name.
        /// An assembly outside this set is refused even when its type would pass the namespace
        /// check.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> s_trustedAssemblies =
            new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "DataModel",
                "Priteza",
                "CommonClasses",
                // The framework's own serializable types (the recent projects' ProjectRecord) are
                // built into PritezaFramework.
                "PritezaFramework",
                "mscorlib",
                "System",
                "System.Core",
                "System.Drawing",
                "WindowsBase"
            };

        /// <summary>
        /// A base type name that starts with one of these ordinal prefixes passes the namespace
        /// check at once, before any per-assembly set is looked at.
        /// </summary>
        private static readonly string[] s_trustedNamespacePrefixes =
            new string[]
            {
                "Priteza.Datamodel.",
                "Priteza.Geom2D.",
                "Priteza.Geom3D.",
                "Priteza.Framework.",
                "System.Collections.",
                "System.Drawing."
            };

        /// <summary>
        /// These exact names are accepted from mscorlib when no prefix matched. The comparison uses
        /// the name without generic arguments, so "System.Nullable`1" matches, and its argument is
        /// checked separately.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> s_allowedMscorlibTypes =
            new System.Collections.Generic.HashSet<string>(StringComparer.Ordinal)
            {
                "System.Object",
                "System.String",
                "System.Boolean",
                "System.Byte",
                "System.SByte",
                "System.Int16",
                "System.UInt16",
                "System.Int32",
                "System.UInt32",
                "System.Int64",
                "System.UInt64",
                "System.Single",
                "System.Double",
                "System.Decimal",
                "System.Char",
                "System.DateTime",
                "System.TimeSpan",
                "System.Guid",
                "System.DBNull",
                "System.Nullable`1",
                "System.Version",
                "System.IO.MemoryStream"
            };

        /// <summary>
        /// Consulted only when the simple assembly name is "System" and no prefix matched.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> s_allowedSystemTypes =
            new System.Collections.Generic.HashSet<string>(StringComparer.Ordinal)
            {
                "Microsoft.Win32.SessionSwitchReason"
            };

        private static readonly System.Collections.Generic.HashSet<string> s_allowedDrawingTypes =
            new System.Collections.Generic.HashSet<string>(StringComparer.Ordinal)
            {
                "System.Drawing.Color",
                "System.Drawing.Point",
                "System.Drawing.PointF",
                "System.Drawing.Size",
                "System.Drawing.SizeF",
                "System.Drawing.Rectangle",
                "System.Drawing.RectangleF",
                "System.Drawing.Font",
                "System.Drawing.FontStyle",
                "System.Drawing.FontFamily",
                "System.Drawing.KnownColor",
                "System.Drawing.ContentAlignment",
                "System.Drawing.StringAlignment",
                "System.Drawing.StringFormat",
                "System.Drawing.GraphicsUnit"
            };

        private static readonly System.Collections.Generic.HashSet<string> s_allowedSystemIOTypes =
            new System.Collections.Generic.HashSet<string>(StringComparer.Ordinal)
            {
                "System.IO.MemoryStream"
            };

        private static readonly System.Collections.Generic.HashSet<string> s_allowedWindowsBaseTypes =
            new System.Collections.Generic.HashSet<string>(StringComparer.Ordinal)
            {
                "System.Collections.ObjectModel.ObservableCollection`1",
                "System.Collections.ObjectModel.ObservableCollection`1+SimpleMonitor",
                "System.Collections.ObjectModel.ReadOnlyObservableCollection`1"
            };

        /// <summary>
        /// Returning null leaves the formatter to resolve the type by its normal rules. The checks
        /// run in a fixed order: block list, assembly set, namespace, then generic arguments. Each
        /// check throws a SerializationBinderException whose message names the type and the
        /// assembly.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The generic argument list is cut off here, so
            // "System.Collections.Generic.List`1[[System.Int32, mscorlib]]" is checked as
            // "System.Collections.Generic.List`1".
            var baseTypeName = GetBaseTypeName(typeName);

            if (IsBlacklisted(baseTypeName))
            {
                throw new SerializationBinderException(
                    string.Format("DocumentSerializationBinder: Type '{0}' is explicitly blacklisted. Assembly: '{1}'.",
                                  typeName, assemblyName));
            }

            var simpleAssemblyName = GetSimpleAssemblyName(assemblyName);

            if (!s_trustedAssemblies.Contains(simpleAssemblyName))
            {
                throw new SerializationBinderException(
                    string.Format("DocumentSerializationBinder: Assembly '{0}' is not trusted. Attempted type: '{1}'.",
                                  assemblyName, typeName));
            }

            if (!IsNamespaceTrusted(baseTypeName, simpleAssemblyName))
            {
                throw new SerializationBinderException(
                    string.Format("DocumentSerializationBinder: Type '{0}' does not match any trusted namespace prefix. Assembly: '{1}'.",
                                  typeName, assemblyName));
            }

            // Each argument is passed back through BindToType, so an argument type that is refused
            // also refuses the generic type that contains it.
            ValidateGenericArguments(typeName);

            //Deserialize as normal if all validation passes
            return null;
        }

        /// <summary>
        /// Walks the bracketed argument list and tracks the nesting depth. Each argument sits in
        /// its own bracket at depth 2, and deeper brackets belong to that argument's own arguments.
        /// Those deeper brackets stay inside the substring and are handled by the recursive call.
        /// </summary>
        private void ValidateGenericArguments(string typeName)
        {
            var genericArgIndex = typeName.IndexOf('[');
            // Nothing is checked when there is no '[' or it is the first character. A plain array
            // suffix such as "System.Int32[]" enters the loop but never reaches depth 2.
            if (genericArgIndex <= 0)
            {
                return;
            }

            var depth = 0;
            var argStart = -1;
            var argComma = -1;
            for (var i = genericArgIndex; i < typeName.Length; i++)
            {
                var c = typeName[i];
                if (c == '[')
                {
                    depth++;
                    if (depth == 2)
                    {
                        argStart = i + 1;
                        argComma = -1;
                    }
                }
                else if (c == ']')
                {
                    if (depth == 2 && argStart >= 0)
                    {
                        // For "...List`1[[System.Int32, mscorlib]]", the argument is
                        // "System.Int32" and the assembly text is " mscorlib".
                        // GetSimpleAssemblyName trims the assembly text later.
                        var argEnd = argComma < 0 ? i : argComma;
                        var argTypeName = typeName.Substring(argStart, argEnd - argStart).Trim();
                        // An argument with no comma gets an empty assembly name. That name is not
                        // in s_trustedAssemblies, so the recursive call throws.
                        var argAssemblyName = argComma < 0 ? string.Empty : typeName.Substring(argComma + 1, i - argComma - 1);
                        BindToType(argAssemblyName, argTypeName);
                        argStart = -1;
                    }
                    depth--;
                }
                else if (c == ',' && depth == 2 && argComma < 0)
                {
                    argComma = i;
                }
            }
        }

        /// <summary>
        /// Keeps the text before the first comma, trimmed, so "Priteza, Culture=neutral" gives
        /// "Priteza". Null or empty input gives an empty string, which no set contains.
        /// </summary>
        private static string GetSimpleAssemblyName(string fullyQualifiedName)
        {
            if (string.IsNullOrEmpty(fullyQualifiedName))
            {
                return string.Empty;
            }

            var commaIndex = fullyQualifiedName.IndexOf(',');
            return commaIndex < 0 ? fullyQualifiedName.Trim() : fullyQualifiedName.Substring(0, commaIndex).Trim();
        }

        /// <summary>
        /// Returns the text before the first '['. The whole name is returned when there is no '['
        /// or it sits at position 0.
        /// </summary>
        private static string GetBaseTypeName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return string.Empty;
            }

            var genericArgIndex = typeName.IndexOf('[');
            return genericArgIndex <= 0 ? typeName : typeName.Substring(0, genericArgIndex);
        }

        /// <summary>
        /// "System.Collections.Generic.SortedSet`1" is caught by the second lookup as
        /// "System.Collections.Generic.SortedSet". The nested name
        /// "System.Windows.Forms.AxHost+State" becomes "System.Windows.Forms.AxHost.State" and
        /// matches too.
        /// </summary>
        private static bool IsBlacklisted(string baseTypeName)
        {
            if (s_blacklistedTypes.Contains(baseTypeName))
            {
                return true;
            }

            var arityIndex = baseTypeName.IndexOf('`');
            var nonGenericName = arityIndex < 0 ? baseTypeName : baseTypeName.Substring(0, arityIndex);
            return s_blacklistedTypes.Contains(nonGenericName.Replace('+', '.'));
        }

        /// <summary>
        /// Any matching prefix returns true. Otherwise the first branch below whose assembly or
        /// name test holds decides the answer on its own, and no later branch is tried. The result
        /// is false when no branch applies.
        /// </summary>
        private static bool IsNamespaceTrusted(string baseTypeName, string simpleAssemblyName)
        {
            foreach (var prefix in s_trustedNamespacePrefixes)
            {
                if (baseTypeName.StartsWith(prefix, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            if (simpleAssemblyName.Equals("mscorlib", StringComparison.OrdinalIgnoreCase))
            {
                return s_allowedMscorlibTypes.Contains(baseTypeName);
            }

            if (baseTypeName.StartsWith("System.Drawing.", StringComparison.Ordinal))
            {
                return s_allowedDrawingTypes.Contains(baseTypeName);
            }

            if (simpleAssemblyName.Equals("System.IO", StringComparison.OrdinalIgnoreCase))
            {
                return s_allowedSystemIOTypes.Contains(baseTypeName);
            }

            if (simpleAssemblyName.Equals("System", StringComparison.OrdinalIgnoreCase))
            {
                return s_allowedSystemTypes.Contains(baseTypeName);
            }

            if (simpleAssemblyName.Equals("WindowsBase", StringComparison.OrdinalIgnoreCase))
            {
                return s_allowedWindowsBaseTypes.Contains(baseTypeName);
            }

            return false;
        }
    }
}
