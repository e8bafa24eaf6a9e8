namespace Priteza.JALRILIO.Views
{
    using System;
    using GalmeRel;

    /// <summary>Represents runtime information about an offscreen rendering view.</summary>
    public class OffscreenRenderViewInfo : StandardRenderViewInfo
    {
        #region Fields

        /// <summary>
        /// Holds one rectangle per viewport, or a single tile rectangle when the image is split
        /// into tiles.
        /// </summary>
        private readonly Rectangle[] m_viewports;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the viewports.
        /// </summary>
        /// <value>The viewports.</value>
        public override Rectangle[] Viewports
        {
            get
            {
                return m_viewports;
            }
        }

        /// <summary>Number of horizontal tiles</summary>
        public int[] NumTilesH { get; }

        /// <summary>Number of vertical tiles</summary>
        public int[] NumTilesV { get; }

        /// <summary>Tile x coordinate</summary>
        public int TileX { get; }

        /// <summary>Tile y coordinate</summary>
        public int TileY { get; }

        /// <summary>Tile width</summary>
        public int TileWidth { get; }

        /// <summary>Tile height</summary>
        public int TileHeight { get; }

        /// <inheritdoc />
        public override string ViewID
        {
            // Offscreen views have no window handle, so the identifier is always an empty string.
            get { return string.Empty; }
        }

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="OffscreenRenderViewInfo"/> class.</summary>
        /// <param name="width">Render view width.</param>
        /// <param name="height">Render view height.</param>
        /// <param name="flags">The setup flags.</param>
        /// <param name="quality">The quality setup.</param>
        /// <param name="multiViewportMode">Multiple viewports mode.</param>
        /// <param name="viewportsPassMode">Serial or parallel viewports pass mode.</param>
        public OffscreenRenderViewInfo(int width, int height, uint flags, ResourceQuality quality, MultiViewportMode multiViewportMode = MultiViewportMode.Monoscopic, ViewportsPassMode viewportsPassMode = ViewportsPassMode.Serial)
            :base(width, height, flags, quality, multiViewportMode, viewportsPassMode)
        {
            m_viewports = CalculateViewports(width, height, multiViewportMode);
            TileX = 0;
            TileY = 0;
            TileWidth = width;
            TileHeight = height;
            // Both properties refer to the same array, so setting an entry through one also sets
            // it through the other. Every entry is 1 because an untiled image is a single tile.
            NumTilesH = NumTilesV = new int[m_viewports.Length];
            for (int i = 0; i < m_viewports.Length; i++)
            {
                NumTilesH[i] = NumTilesV[i] = 1;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="OffscreenRenderViewInfo"/> class.</summary>
        /// <param name="width">Width of the entire image.</param>
        /// <param name="height">Height of the entire image.</param>
        /// <param name="flags">The flags.</param>
        /// <param name="quality">The quality.</param>
        /// <param name="multiViewportMode">The multi viewport mode.</param>
        /// <param name="viewportsPassMode">The viewports pass mode.</param>
        /// <param name="tileX">The tile x.</param>
        /// <param name="tileY">The tile y.</param>
        /// <param name="tileWidth">Width of the tile.</param>
        /// <param name="tileHeight">Height of the tile.</param>
        public OffscreenRenderViewInfo(int width, int height, uint flags, ResourceQuality quality, MultiViewportMode multiViewportMode, ViewportsPassMode viewportsPassMode, int tileX, int tileY, int tileWidth, int tileHeight)
            : base(width, height, flags, quality, multiViewportMode, viewportsPassMode)
        {
            // Tile counts come from the tile size. The tile position in the viewport rectangle is
            // computed for column 0, row 0, and TileX and TileY are stored unchanged.
            CalculateViewportsTiled(width, height, multiViewportMode, 0, 0, tileWidth, tileHeight, out var viewports, out var numTilesH, out var numTilesV);
            m_viewports = viewports;
            TileX = tileX;
            TileY = tileY;
            TileWidth = tileWidth;
            TileHeight = tileHeight;
            NumTilesH = numTilesH;
            NumTilesV = numTilesV;
        }
        #endregion

        /// <summary>
        /// Works out per viewport how many tiles cover it. If no viewport needs more than one tile,
        /// the plain viewports are returned. Otherwise the result holds the tile rectangle at that
        /// viewport's index and default rectangles in the other slots.
        /// </summary>
        public static void CalculateViewportsTiled(int width, int height, MultiViewportMode mode, int tileX, int tileY, int tileWidth, int tileHeight, out Rectangle[] viewports, out int[] numTilesH, out int[] numTilesV)
        {
            var tmpViewports = CalculateViewports(width, height, mode);
            viewports = tmpViewports;
            numTilesH = new int[tmpViewports.Length];
            numTilesV = new int[tmpViewports.Length];
            //cycle all viewports
            for (int i = 0; i < tmpViewports.Length; i++)
            {
                // Partial tiles count as whole ones. For example, a 1000 px wide viewport with 256
                // px tiles gives ceil(3.906) = 4 columns.
                numTilesH[i] = (int) Math.Ceiling((double) tmpViewports[i].Width/tileWidth);
                numTilesV[i] = (int) Math.Ceiling((double) tmpViewports[i].Height/tileHeight);
                if (numTilesH[i] > 1 || numTilesV[i] > 1)
                {
                    var subViewports = new Rectangle[tmpViewports.Length];
                    subViewports[i] = TileRect(tmpViewports[i], tileX, tileY, numTilesH[i], numTilesV[i]);
                    viewports = subViewports;
                }
            }
        }

        /// <summary>
        /// Tiles the rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle.
        /// <para/>
        /// The tile rectangle position is calculated based on x, y, numTilesX, numTilesY.
        /// </param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="numTilesX">The number tiles x.</param>
        /// <param name="numTilesY">The number tiles y.</param>
        /// <returns>Tile resctangle.</returns>
        private static Rectangle TileRect(Rectangle rectangle, int x, int y, int numTilesX, int numTilesY)
        {
            int width = rectangle.Width;
            int height = rectangle.Height;
            int tileWidth = width / numTilesX;
            int tileHeight = height / numTilesY;

            // Rounds each tile size down to a multiple of 4, for example 333 becomes 332.
            tileWidth &= ~(4 - 1);
            tileHeight &= ~(4 - 1);

            // Sizes below 4 round down to 0, so they are raised to 1 to keep the tile non-empty.
            if (tileWidth < 1)
                tileWidth = 1;
            if (tileHeight < 1)
                tileHeight = 1;

            // Places the tile by its column and row index. With X = 0, x = 2 and tileWidth = 332,
            // the tile starts at 664.
            return new Rectangle(rectangle.X + tileWidth * x, rectangle.Y + tileHeight * y, tileWidth, tileHeight);
        }
    }
}
