/*
 * Holds the translated text of one WortID in one language.
 */
namespace Priteza.Datamodel.Tiles
{
    public class TileTranslation
    {
        public uint WortID { get; set; }
        public string Translated { get; set; }
        public uint LanguageID { get; set; }
    }
}
