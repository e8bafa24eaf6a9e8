using System;

namespace VeltaZa.Mediate
{
    // Summary:
    //     A mode for stereo visualization
    public enum StereoMode
    {
        // Summary:
        //     Two videoports (frames) side by side
        SideBySideAspectRatioPerFrame = 0,

        // Summary:
        //     Two videoports (frames) side by side. All sides keep aspect ratio
        SideBySideAspectRatioPerSide = 1,

        // Summary:
        //     Two videoports (frames) top and bottom
        TopAndBottomAspectRatioPerFrame = 2,

        // Summary:
        //     Two videoports (frames) top and bottom. All sides keep aspect ratio
        TopAndBottomAspectRatioPerSide = 3,

        // Summary:
        //     Two videoports (frames) side by side
        [Obsolete]
        SideBySide = 0,

        // Summary:
        //     Two videoports (frames) top and bottom
        [Obsolete]
        TopAndBottom = 2,

        /// <summary>
        /// Modes the exporters can ask for but this engine does not render: drawing a frame in
        /// them stops with NotImplementedException.
        /// </summary>
        Anaglyphic = 4,

        Shutter = 5
    }
}
