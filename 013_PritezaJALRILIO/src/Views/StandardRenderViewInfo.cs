namespace Priteza.JALRILIO.Views
{
    using System;
    using GalmeRel;

    /// <summary>Standard render view info.</summary>
    public abstract class StandardRenderViewInfo : IRenderViewInfo
    {
        #region Properties

        /// <inheritdoc />
        public abstract Rectangle[] Viewports { get; }

        /// <inheritdoc />
        public abstract string ViewID { get; }

        /// <inheritdoc />
        public uint Flags { get;}

        /// <inheritdoc />
        public ResourceQuality Quality { get; }

        /// <inheritdoc />
        public int Width { get; }

        /// <inheritdoc />
        public int Height { get; }

        /// <inheritdoc />
        public MultiViewportMode MultiViewportMode { get; }

        /// <inheritdoc />
        public ViewportsPassMode ViewportsPassMode { get; }
        #endregion Properties

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="StandardRenderViewInfo"/> class.</summary>
        /// <param name="width">Render view width.</param>
        /// <param name="height">Render view height.</param>
        /// <param name="flags">The setup flags.</param>
        /// <param name="quality">The quality setup.</param>
        /// <param name="multiViewportMode">Multiple viewports mode.</param>
        /// <param name="viewportsPassMode">Serial or parallel viewports pass mode.</param>
        protected StandardRenderViewInfo(int width, int height, uint flags, ResourceQuality quality, MultiViewportMode multiViewportMode, ViewportsPassMode viewportsPassMode)
        {
            Flags = flags;
            Width = width;
            Height = height;
            Quality = quality;
            ViewportsPassMode = viewportsPassMode;
            MultiViewportMode = multiViewportMode;
        }
        #endregion

        #region Methods

        /// <summary>Calculates viewports rectangles relatively to width, height and multiple viewports mode.</summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>Viewports array.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Unrecognized mode is passed.</exception>
        protected static Rectangle[] CalculateViewports(int width, int height, MultiViewportMode mode)
        {
            // Each mode gives one rectangle per eye, or one for monoscopic. Any other enum value,
            // including a cast integer, throws.
            switch (mode)
            {
                case MultiViewportMode.Monoscopic:
                    return new[] { new Rectangle(0, 0, width, height) };
                case MultiViewportMode.StereoscopicSideBySide:
                    // The left half gets the rounded-down half width and the right half gets the
                    // rest. For width 1001 that is 500 and 501, so no column is lost.
                    var w = width / 2;
                    return new[] {
                        new Rectangle(0, 0, w, height),
                        new Rectangle(w, 0, width - w, height) };
                case MultiViewportMode.StereoscopicTopAndBottom:
                    // Same split as side by side, but vertical. For height 721 the top gets 360
                    // rows and the bottom gets 361.
                    var h = height / 2;
                    return new[] {
                        new Rectangle(0, 0, width, h),
                        new Rectangle(0, h, width, height - h) };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
