/*
 * One sanitary row of a part list. Unlike the material and tile rows, it keeps the quantity as an
 * int and the unit and sum prices as floats, and it adds a size string and an EAN code.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Output.PartList
{
    using System.Drawing;
    using System.Timers;
    using System.Windows.Forms;

    public class ProjectSaniOutputInfo
    {        
        public string ThumbnailBase64 { get; set; }
        public string BrandName { get; set; }
        public string Description { get; set; }
        public string OrderNumber { get; set; }
        public string Size { get; set; }
        public int Quantity { get; set; }
        public string PriceUnit { get; set; }
        public float UnitPrice { get; set; }
        public float SumPrice { get; set; }
        public string EANCode  { get; set; }
    }
}
