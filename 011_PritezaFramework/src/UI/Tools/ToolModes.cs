using System;
using System.ComponentModel;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// Several modes are built from others: SelfCyclic 0x18 includes Cyclic, ComplicatedEdit 0x60
    /// includes Edit, and SelfStartComplicatedEdit 0xE0 = ComplicatedEdit|Draw.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ToolModes
    {
        Select = 0x1,
        Continual = 0x2, 
        Single = 0x4, 
        Cyclic = 0x8,
        /// <summary>
        /// HasFlag(Cyclic) is also true for SelfCyclic.
        /// </summary>
        SelfCyclic = 0x18,
        Edit = 0x20,
        ComplicatedEdit = 0x60,
        SelfStartComplicatedEdit = 0xE0,
        Draw = 0x80
    }
}
