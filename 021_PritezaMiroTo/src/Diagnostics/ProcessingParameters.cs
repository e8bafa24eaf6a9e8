/*
 * Carries settings for a processing run: folder paths, a build number, two save flags, and
 * defaults for picture size and tile.
 */
using Priteza.Datamodel.Tiles;
using System.Drawing;

namespace Priteza.MiroTo.Diagnostics
{
    public class ProcessingParameters
    {
        public string ProjectsFolderPath { get; set; }

        public string BuildNumber { get; set; }

        public string OutputFolderFolderPath { get; set; }

        public bool IsSavedToResults { get; set; }
        public bool IsSavedToResults2D { get; set; }
        public Size PictureSize { get; set; } = new Size(256, 256);
        /// <summary>
        /// The initializer runs per instance, so each parameters object starts with its own Tile
        /// rather than a shared one.
        /// </summary>
        public Tile Tile { get; set; } = new Tile();
    }
}
