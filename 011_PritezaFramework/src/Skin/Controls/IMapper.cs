/*
 * Maps a single PaletteXaml to a list of PaletteXaml colors.
 */
using System.Collections.Generic;
using Priteza.Framework.Skin.Controls.AdvancedPicker;

namespace Priteza.Framework.Skin.Controls
{
    public interface IMapper
    {
        List<PaletteXaml> GetColors(PaletteXaml colors);
    }
}
