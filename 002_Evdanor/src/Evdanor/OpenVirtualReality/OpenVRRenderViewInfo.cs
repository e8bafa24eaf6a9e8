/*
 * Describes the OpenVR render view as a stereoscopic side-by-side view with parallel viewport
 * passes, computing its viewports once from the given size and keeping the requested quality.
 */
using Priteza.JALRILIO.Views;
using Priteza.JALRILIO.Scene;
using GalmeRel;

namespace Evdanor.OpenVirtualReality
{
    public class OpenVRRenderViewInfo : StandardRenderViewInfo
    {
        public override GalmeRel.Rectangle[] Viewports
        {
            get { return _viewports; }
        }

        public ResourceQuality Quality { get; }
        public override string ViewID => string.Empty;

        public OpenVRRenderViewInfo(int width, int height, uint flags, ResourceQuality quality)
          : base(width, height, flags, quality, MultiViewportMode.StereoscopicSideBySide, ViewportsPassMode.Parallel)
        {
            Quality = quality;
            // The viewports are fixed here, so a size change needs a new info object, which
            // UpdateRenderViewOnDemand builds.
            _viewports = CalculateViewports(width, height, MultiViewportMode.StereoscopicSideBySide);
        }

        #region Fields

        private readonly GalmeRel.Rectangle[] _viewports;

        #endregion
    }
}
