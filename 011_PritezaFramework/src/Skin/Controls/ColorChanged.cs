/*
 * Delegate that carries a TileSelectedColor list and the selected color's unsigned 32-bit id,
 * without the Color itself.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.Skin.Controls
{
    public delegate void ColorChanged(List<TileSelectedColor> colors, UInt32 selectedColorID);
}
