namespace Priteza.JALRILIO.Views
{
    using System;
    using GalmeRel;

    /// <summary>Provides information about a render view based on window.</summary>
    public class WindowRenderViewInfo : StandardRenderViewInfo
    {
        #region Properties

        /// <inheritdoc />
        public override Rectangle[] Viewports { get; }

        /// <inheritdoc />
        public override string ViewID
        {
            // The identifier is the handle's numeric text, so two infos for the same window share
            // it.
            get { return Handle.ToString(); }
        }

        /// <summary>Gets the handle to the window that represents render view.</summary>
        public IntPtr Handle { get; }
        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="WindowRenderViewInfo"/> class.</summary>
        /// <param name="width">Render view width.</param>
        /// <param name="height">Render view height.</param>
        /// <param name="handle">The window handle.</param>
        /// <param name="flags">The setup flags.</param>
        /// <param name="quality">The quality setup.</param>
        /// <param name="multiViewportMode">Multiple viewports mode.</param>
        /// <param name="viewportsPassMode">Serial or parallel viewports pass mode.</param>
        public WindowRenderViewInfo(int width, int height, IntPtr handle, uint flags, ResourceQuality quality, MultiViewportMode multiViewportMode = MultiViewportMode.Monoscopic, ViewportsPassMode viewportsPassMode = ViewportsPassMode.Serial)
            :base(width, height, flags, quality, multiViewportMode, viewportsPassMode)
        {
            Handle = handle;
            // Viewports are fixed when the info is built, so a new size needs a new info.
            Viewports = CalculateViewports(width, height, multiViewportMode);
        }
        #endregion
    }
}
