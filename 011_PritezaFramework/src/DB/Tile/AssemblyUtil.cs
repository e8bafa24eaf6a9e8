/*
 * Reads the entry assembly's title once, falling back to the executing assembly, and exposes it
 * through the static Inf property.
 */
using System;
using System.Reflection;

namespace Priteza.Framework.DB.Tile
{
    /// <summary>
    /// Facts of the running program's entry assembly, e.g. its title for error reports.
    /// </summary>
    internal static class AssemblyUtil
    {
        private static readonly AssemblyInfo info = new AssemblyInfo(Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly());

        public static AssemblyInfo Inf
        {
            get { return info; }
        }

        internal class AssemblyInfo
        {
            public AssemblyInfo(Assembly assembly)
            {
                AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
                // If the title attribute is absent or empty, the assembly's simple name is used
                // instead, so AppTitle is never empty.
                AppTitle = title != null && !string.IsNullOrEmpty(title.Title) ? title.Title : assembly.GetName().Name;
            }

            public string AppTitle { get; private set; }
        }
    }
}
