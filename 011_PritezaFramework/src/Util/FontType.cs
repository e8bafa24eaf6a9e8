
/*
 * Font formats: OpenType 0 (the default), PostScript 1, TrueType 2.
 */
namespace Priteza.Framework.Util
{
    public enum FontType
    {
        OpenType,

        PostScript,

        TrueType
    }

}
