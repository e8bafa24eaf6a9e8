/*
 * Pairs a front cell with a length and width, all freely settable.
 */
namespace SanitaryBrowser
{
    class CellDimensions
    {
        public Priteza.Datamodel.Priteza.Datamodel.IDM.IDMFrontCell FrontCell { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
    }
}
