/*
 * Exercises the shared SelectionBasketManager singleton and its QR basket directly, so each test
 * must leave that basket empty for the other tests in the framework collection. The first test
 * sends tiles and sanitary items with repeats, checks that each distinct entry is kept once, and
 * clears the basket in a finally block. The second test fills the part lists of a fresh main
 * document and checks the article list that the planning creator builds from them.
 */
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Document.PartList;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.MiroTo.BriraLixsCenter;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// What the phone app sends ends up in the QR basket as items still to download (the tiles and sanitary
    /// objects this machine does not have), each once; the consultation portal gets the project's part
    /// lists as one article list.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class QrBasketTests
    {
        [Fact]
        public void QrBasketListsEachSentItemOnceUntilTheConnectionIsReset()
        {
            // The manager is a process-wide instance, so anything this test leaves in the QR
            // basket is seen by later tests.
            SelectionBasketManager manager = SelectionBasketManager.Instance;
            SelectionBasketItems qr = manager.QrBasket;
            try
            {
                manager.AddTileDownloadItem(qr, 1201, "F-1201");
                manager.AddTileDownloadItem(qr, 1202, "F-1202");
                // Tile 1201 is sent a second time, and the expected list below has it once, so
                // adding is keyed on the tile ID.
                manager.AddTileDownloadItem(qr, 1201, "F-1201");
                manager.AddSanitaryDownloadItem(qr, "VB", "WC-7", "7001", SanitaryDatabaseTypes.Sanitary, "");
                manager.AddSanitaryDownloadItem(qr, "VB", "WC-7", "7001", SanitaryDatabaseTypes.Sanitary, "");
                // This has the same manufacturer, article and number as the two calls above but a
                // different variation, so it counts as a new entry: the three calls give the
                // variations "" and "white".
                manager.AddSanitaryDownloadItem(qr, "VB", "WC-7", "7001", SanitaryDatabaseTypes.Sanitary, "white");

                // The order follows the first insertion: 1201, then 1202.
                Assert.Equal(new uint[] { 1201, 1202 }, qr.Tiles.Select(t => t.TileID));
                Assert.True(qr.Tiles.All(t => t.NeedDownload));
                Assert.Equal(new[] { "", "white" }, qr.Sanitary.Select(s => s.VariationID));
            }
            finally
            {
                // As the QR connection's reset does.
                manager.RemoveItems(qr, qr.Tiles.ToList());
                // ToList takes a copy first, so RemoveItems never alters the collection that is
                // being passed to it.
                manager.RemoveItems(qr, qr.Sanitary.ToList());
            }
            // This runs only when the asserts above passed, and confirms that the cleanup emptied
            // both lists.
            Assert.Empty(qr.Tiles);
            Assert.Empty(qr.Sanitary);
        }

        [Fact]
        public void PlanningListsThePartListsAndLeavesHiddenTilesOut()
        {
            // A new main document starts with empty part lists, so only the packets added below
            // are listed.
            Get.DocumentManager.NewMainDocument();
            var document = Get.DocumentManager.MainDocument;
            document.TilePartListData.TilePacketsData.Add(new TilePacketData(11, 300, 600, 40, 8.5f));
            document.TilePartListData.TilePacketsData.Add(new TilePacketData(12, 200, 200, 10, 1.5f));
            // Tile 12 is marked hidden, so the first planning below leaves it out.
            document.TilePartListData.HiddenTiles.Add(12);
            document.SanitaryPartListData.SanitaryPacketsData.Add(new SanitaryPacketData("WC-7", "VB", "7001", 360, 540, 400));

            // The four flags are passed by position; the second call below differs in its first
            // and last flag, and only that call lists hidden tile 12.
            var planning = DalvazaPlanningCreator.GetInstance().CreatePlanning(true, true, false, false);

            Assert.Equal(new[] { "11", "WC-7" }, planning.materialList.Select(a => a.article.id));
            // The amount 8.5 and the size "300x600" come from the packet's arguments 8.5f and 300,
            // 600.
            Assert.Equal(8.5f, planning.materialList[0].amount);
            Assert.Equal("300x600", planning.materialList[0].size);
            // The sanitary packet's first three arguments come back as the article id WC-7, the
            // brand VB and the name 7001.
            Assert.Equal(new[] { "VB", "7001" }, new[] { planning.materialList[1].brand, planning.materialList[1].name });
            Assert.Equal(new[] { "11", "12" }, DalvazaPlanningCreator.GetInstance().CreatePlanning(false, true, false, true).materialList.Select(a => a.article.id));
        }
    }
}
