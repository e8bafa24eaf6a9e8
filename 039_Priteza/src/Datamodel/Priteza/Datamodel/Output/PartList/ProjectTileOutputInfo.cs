/*
 * One tile row of a part list. It keeps the tile size both as a numeric SizeF and as text, stores
 * quantity and prices as strings, and adds tile type, use destination and an EAN code.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Output.PartList
{
    using System.Drawing;
    using System.Windows.Forms;

    public class ProjectTileOutputInfo
    {
        public string ThumbnailBase64 { get; set; }
        public string OrderNumber { get; set; }
        public string BrandName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nothing in this class keeps TileSize and the Size text in step.
        /// </summary>
        public SizeF TileSize { get; set; }
        public string Size { get; set; }
        public string TileType { get; set; }
        public string TileUseDestination { get; set; }
        public string Quantity { get; set; }
        public string PriceUnit { get; set; }
        public string UnitPrice { get; set; }
        public string SumPrice { get; set; }
        public string EANCode { get; set; }
    }
}
