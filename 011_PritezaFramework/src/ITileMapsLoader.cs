using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;

namespace Priteza.Framework
{
    /// <summary>
    /// Fetches the image files of tiles that lack current ones. The module that can download hands
    /// its loader to TileMapsLoader.Init.
    /// </summary>
    public interface ITileMapsLoader
    {
        void DownloadMapsIfNeeded(TileCollection tiles);

        void DownloadMapsIfNeeded(TilingSchema schema);

        void DownloadMapsIfNeeded(Tile tile);
    }
}
