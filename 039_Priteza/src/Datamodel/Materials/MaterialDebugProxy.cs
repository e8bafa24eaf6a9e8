/*
 * Takes a snapshot of a material's current and original parameters as arrays for display in the
 * debugger; the original array stays null when the material returns no original parameters.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Priteza.Datamodel.Materials
{
    
    class MaterialDebugProxy
    {
        public MaterialDebugProxy(Material material)
        {
            Parameters = new List<MaterialParameter>(material.Parameters).ToArray();
            IEnumerable<MaterialParameter> originalParameters = material.GetOriginalParameters();
            if (originalParameters != null)
            {
                OriginalParameters = new List<MaterialParameter>(originalParameters).ToArray();
            }
        }

        /// <summary>
        /// RootHidden shows the array's items directly in place of the property node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public MaterialParameter[] Parameters { get; private set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        public MaterialParameter[] OriginalParameters { get; private set; }
    }
}
