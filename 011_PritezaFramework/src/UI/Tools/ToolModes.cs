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
        // Select under the name another version gives it: copying a room element (CopyElementCommand)
        // waits for it, as no tool is busy then.
        CopyAttributes = Select,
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
        Draw = 0x80,
        // Edit under the names other versions give it.
        Modify = Edit, MoveWall = Edit, EditOutputElevation = Edit,
        // Draw under the names other versions give it.
        Create = Draw, DrawWalls = Draw, AddObject = Draw,
        // Modes of their own that other versions use, one more bit each.
        AddWindow = 0x100,
        EditBorderRegionLinkViaCtrl = 0x400,
        MagnetizeXY = 0x800,
        Miture = 0x1000,
        Plan3D = 0x2000,
        Snaping = 0x4000,
        Undo = 0x8000,
        Redo = 0x10000,
    }
}
