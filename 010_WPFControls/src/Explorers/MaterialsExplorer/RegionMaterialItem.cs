namespace WPFControls.Explorers.MaterialsExplorer
{
    using System.Windows.Media;
    using Priteza.Framework;
    using Priteza.Framework.Materials.MaterialsInfo;
    using Priteza.Geom2D.Shapes;

    /// <summary>
    /// Represents a region's material item
    /// </summary>
    public class RegionMaterialItem :
        MaterialItem
    {
        /// <summary>
        /// Creates <see cref="RegionMaterialItem"/> instance
        /// </summary>
        /// <param name="materialInfo">textured material's info</param>
        /// <param name="preview">preview image</param>
        public RegionMaterialItem(TexturedMaterialInfo materialInfo, ImageSource preview)
            : base(materialInfo, preview)
        {
            // Both values come from the info at construction; SetArea can later replace the area
            // and its display string, but the UV transform stays as given.
            this.RegionUVTransform = materialInfo.UVTransform;
            this.SetArea(materialInfo.Area);
        }
        /// <summary>
        /// Gets/Sets region UV transform
        /// </summary>
        public AffineTransform RegionUVTransform { get; private set; }
        /// <summary>
        /// Gets/Sets region area
        /// </summary>
        public double Area { get; private set; }
        private string m_areaString;
        /// <summary>
        /// Gets/Sets string, which represents area
        /// </summary>
        public string AreaString
        {
            get
            {
                return m_areaString;
            }
            private set
            {
                this.SetValue(ref m_areaString, value, "AreaString");
            }
        }
        /// <summary>
        /// Sets a area
        /// </summary>
        /// <param name="area">new area value</param>
        public void SetArea(double area)
        {
            // Area keeps the raw value in square metres; only the display string is converted, so
            // imperial users see square feet while the stored value stays metric.
            Area = area;
            // Imperial rounds to two decimals via decimal, so 10 m² shows as about 107.64 with no
            // space before the unit; metric uses "F" (two decimals in the current culture), so 10
            // shows as "10.00" followed by a space and the unit.
            AreaString = Get.CurrentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.ImperialSystem ? (double)decimal.Round((decimal)Unit.ConvertSquareMeterToSquareFoot(area), 2) + "" + FrameworkStrings.SHORT_SQUARE_FOOT
                                                                       : string.Format("{0} " + FrameworkStrings.SHORT_SQUARE_METRE, area.ToString("F"));
        }
    }
}
