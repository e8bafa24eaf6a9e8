/*
 * Holds one translated tile description for a brand, tile and language, with its own ID.
 */
namespace Priteza.Datamodel.Tiles
{
    public class TileObjectTranslation
    {
        public uint ID { get; set; }
        public uint BrandID { get; set; }
        public uint TileID { get; set; }
        public string DescriptionTranslated { get; set; }
        public uint LanguageID { get; set; }
    }
}
