/*
 * One material row of a part list, with the thumbnail as Base64 text, the quantity as a double,
 * the price unit and both prices as strings, and description, brand and order number.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Output.PartList
{
    using System.Timers;
    using System.Windows.Forms;

    public class ProjectMaterialOutputInfo
    {        
        public string ThumbnailBase64 { get; set; }
        public double Quantity { get; set; }
        public string PriceUnit { get; set; }
        public string UnitPrice { get; set; }
        public string SumPrice { get; set; }
        public string Description { get; set; }
        public string BrandName { get; set; }
        public string OrderNumber { get; set; }
    }
}
