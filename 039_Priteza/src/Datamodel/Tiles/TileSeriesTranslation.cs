/*
 * Holds one translated series name for a brand, series and language, with its own ID.
 */
namespace Priteza.Datamodel.Tiles
{
    public class TileSeriesTranslation
    {
        public uint ID { get; set; }
        public uint BrandID { get; set; }
        public uint SeriesID { get; set; }
        public string NameTranslated { get; set; }
        public uint LanguageID { get; set; }
    }
}
