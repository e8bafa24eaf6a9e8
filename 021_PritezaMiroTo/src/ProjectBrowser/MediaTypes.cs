using System.Linq;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// These are the media types we allow user to select from.
    /// </summary>
    public enum MediaTypes
    {
        /// <summary>
        /// AllMedia selects every media type.
        /// </summary>
        Picture,
        Video,
        Panorama,
        AllMedia,
    }
}
