/*
 * Two delegates with the same signature: a TileSelectedColor list, the chosen Color and its
 * unsigned 32-bit id. They are distinct types, so neither converts to the other implicitly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.Skin.Controls.AdvancedPicker
{
    public delegate void SelectedColorDelegate(List<TileSelectedColor> colors,Color selectedColor, UInt32 selectedColorID);
    public delegate void SelectedColorPassDelegate(List<TileSelectedColor> colors, Color selectedColor, UInt32 selectedColorID);
}
