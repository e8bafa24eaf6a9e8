using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Standard is 1, so the default value 0 names no style.
    /// </summary>
    public enum AdvancedPictureBoxStyle
    {
        [MultilanguageString(Id =0, Text="Standard")]
        Standard=1,
        [MultilanguageString(Id=1, Text="Flat")]
        Flat=2
    }
}
