/*
 * Names the video codecs the wrapper can select, each with a fixed integer value.
 */
namespace FFMPEG_Wrapper
{
    public enum VideoCodec
    {
        /// <summary>
        /// Default is -1, apart from the concrete codecs numbered 0 to 9.
        /// </summary>
        Default = -1,
        MPEG4 = 0,
        WMV1 = 1,
        WMV2 = 2,
        MSMPEG4v2 = 3,
        MSMPEG4v3 = 4,
        H265 = 5,
        H264 = 6,
        FLV1 = 7,
        MPEG2 = 8,
        Raw = 9
    }
}
