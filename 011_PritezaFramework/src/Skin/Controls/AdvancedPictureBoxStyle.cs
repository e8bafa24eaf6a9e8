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
        Flat=2,
        // Styles the forms of other versions name; drawn like Standard (only Flat draws no border).
        Advanced=3,
        BevelOut=4,
        Bordered=5,
        ClassicProperties=6,
        Frame=7,
        Framed=8,
        Inset=9,
        LightGlass=10,
        Material=11,
        NoBevel=12,
        PictureBoxOnly=13,
        Raised=14,
        Relief=15,
        Shaded=16,
        Simple=17,
        StyleEmbedded=18,
        Sunken=19,
        Sunken3D=20,
        SunkenOuter=21,
        Thumbnail=22,
        VanHopper=23
    }
}
