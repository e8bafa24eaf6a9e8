using System.Drawing;

namespace WPFControls.Tiling
{
    /// <summary>
    /// Some parameters to be used in customization of colors and bump for the 
    /// materials on the regions. 
    /// </summary>
    public class RegionMaterialParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegionMaterialParameters"/> class.
        /// </summary>
        /// <param name="use3DTiles">
        /// Specifies whether the terrain uses 3D tiles. 
        /// </param>
        /// <param name="maxBitmapDpi">
        /// The max DPI of the terrain bitmaps. 
        /// </param>
        /// <param name="defaultChamferValue">
        /// The default chamfer value to use. 
        /// </param>
        public RegionMaterialParameters(bool use3DTiles, float maxBitmapDpi, double defaultChamferValue)
        {
            // The three constructor values are fixed for the life of the object. Only the map
            // colors can be changed afterwards.
            Use3DTiles = use3DTiles;
            MaxBitmapDPI = maxBitmapDpi;
            DefaultChamferValue = defaultChamferValue;
        }

        /// <summary>
        /// Gets a value indicating whether the terrain uses 3D tiles. 
        /// </summary>
        public bool Use3DTiles { get; }

        /// <summary>
        /// Gets the max bitmap DPI to use when the terrain is 3D.
        /// </summary>
        public float MaxBitmapDPI { get; }

        /// <summary>
        /// Gets the default chamfer value to use.
        /// </summary>
        public double DefaultChamferValue { get; }

        /// <summary>
        /// Gets or sets the color to use for the joints of the normal map.
        /// </summary>
        public Color NormalMapJointColor { get; set; } = Color.FromArgb(127, 127, 255);

        /// <summary>
        /// Gets or sets the color to use for the tiles of the normal map.
        /// </summary>
        public Color NormalMapForegroundColor { get; set; } = Color.FromArgb(127, 127, 255);

        /// <summary>
        /// Gets or sets the color to use for the joints of the height map.
        /// </summary>
        public Color HeightMapJointColor { get; set; } = Color.FromArgb(105, 105, 105);

        /// <summary>
        /// Gets or sets the color to use for the tiles of the height map.
        /// </summary>
        public Color HeightMapForegroundColor { get; set; } = Color.FromArgb(150, 150, 150);

        /// <summary>
        /// Gets or sets the color to use for the joints of the specular map.
        /// </summary>
        public Color SpecularMapJointColor { get; set; } = Color.FromArgb(0, 0, 0);

        /// <summary>
        /// Gets or sets the color to use for the tiles of the specular map.
        /// </summary>
        public Color SpecularMapForegroundColor { get; set; } = Color.FromArgb(11, 11, 11);
    }
}
