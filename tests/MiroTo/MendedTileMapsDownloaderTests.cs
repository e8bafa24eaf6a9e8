/*
 * Tests that a tile asked for through DownloadTileMapsImmediatly after the downloader's background
 * task has already ended is still taken up. The shared TileMapsDownloader instance is given a root
 * address and an empty brand map through non-public properties, so the loop reaches the tiles
 * without the service; both are set back to null in the finally. The tile must then show up as
 * CurrentProccesingTile within five seconds.
 */
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.BasketBrowser;
using Priteza.Web.Services.Model;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The mended tile maps download of the basket browser.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedTileMapsDownloaderTests
    {
        [Fact]
        public void ATileChosenAfterTheBackgroundDownloadEndedIsStillTaken()
        {
            object maps = typeof(TileMapsListViewDownloader).Assembly.GetType("Priteza.MiroTo.OnlineServices.Updates.TileUpdate.TileMapsDownloader").GetProperty("Instance").GetValue(null);
            // As a loaded root address, so that the loop goes on to the tiles without asking the service.
            Set(maps, "DefaultTileMapsRootUrl", new TileMapsRootUrl { URL = "file:///nonexistent" });
            Set(maps, "MapTileMapsRootUrlToBrandID", new System.Collections.Generic.Dictionary<uint, TileMapsRootUrl>());
            try
            {
                TileMapsListViewDownloader downloader = new TileMapsListViewDownloader();
                downloader.StartDownloadAsync(new ImageListView());
                // Waits up to 5000 ms for the first background download to end, so the tile below
                // is requested only after it.
                Assert.True(((Task)Get(downloader, "_download_task")).Wait(5000));

                Brand brand = new Brand(1) { FolderName = "Brand" };
                Tile tile = new Tile(7) { Brand = brand, Series = new Series { Brand = brand, FolderName = "Series" }, ImageFileName = "Tile" };
                downloader.DownloadTileMapsImmediatly(tile);
                SpinWait.SpinUntil(() => Get(downloader, "CurrentProccesingTile") != null, 5000);
                Assert.Same(tile, Get(downloader, "CurrentProccesingTile"));
                downloader.Stop();
            }
            finally
            {
                Set(maps, "DefaultTileMapsRootUrl", null);
                Set(maps, "MapTileMapsRootUrlToBrandID", null);
            }
        }

        /// <summary>
        /// Reads a non-public instance field by name. When the field is missing or holds null, it
        /// falls back to a property of that name, giving null if neither yields a value.
        /// </summary>
        private static object Get(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(owner)
            ?? owner.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(owner);

        private static void Set(object owner, string name, object value) =>
            owner.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
    }
}
