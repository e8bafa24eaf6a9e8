/*
 * Holds one parsed catalog line; the importer fills it by header name, with Price already numeric.
 */
namespace SanitaryBrowser
{
    internal class CatalogRow
    {
        public string Brand { get; set; }
        public string Series { get; set; }
        public string OrderNumber { get; set; }
        public string Description { get; set; }
        public float Price { get; set; }
        public string FileName { get; set; }
        public string Name { get; set; }
    }
}
