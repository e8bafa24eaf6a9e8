using System;
using System.Collections.Generic;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// Splits a combination of snap modes into its single modes, e.g. ToGrid | ToObjects gives
    /// ToGrid and ToObjects; none gives nothing.
    /// </summary>
    public static class ToolSnapModesExtensions
    {
        public static IEnumerable<ToolSnapModes> GetFlags(this ToolSnapModes modes)
        {
            foreach (ToolSnapModes mode in Enum.GetValues(typeof(ToolSnapModes)))
            {
                if (mode != ToolSnapModes.none && (modes & mode) == mode)
                {
                    yield return mode;
                }
            }
        }
    }
}
