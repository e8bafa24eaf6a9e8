/*
 * Checks that ItemManager saves downloaded update items, loads them back, deletes them with their
 * files, skips item files it cannot read and merges network and local item lists. Each test
 * instance points the static LocalUpdateItem.StoragePath at its own new temporary folder and
 * deletes that folder in Dispose, so tests do not see each other's files. The Downloaded helper
 * creates the item's id-named folder and a small file at its AbsoluteFileName before anything is
 * saved, so each item looks like a finished download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.CommonInternet.TransferData;
using Priteza.ItemProcessor;
using Xunit;

namespace Program.Tests.ItemProcessor
{
    public class ItemManagerTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own storage folder.
        /// </summary>
        private readonly string m_storage = Path.Combine(Path.GetTempPath(), "ItemManagerTests-" + Guid.NewGuid().ToString("N"));

        public ItemManagerTests()
        {
            // StoragePath is static, so it must be set before any LocalUpdateItem in this test
            // resolves a path.
            LocalUpdateItem.StoragePath = m_storage;
        }

        public void Dispose()
        {
            if (Directory.Exists(m_storage))
            {
                Directory.Delete(m_storage, true);
            }
        }

        /// <summary>
        /// The item folder is named after the id, so id 5 with name "tiles" ends up as
        /// m_storage/5/tiles.zip, as the first test checks.
        /// </summary>
        private static LocalUpdateItem Downloaded(long id, string name)
        {
            LocalUpdateItem item = new LocalUpdateItem(new UpdateItem { ID = id, Name = name, Size = 3, URL = "http://updates.example/files/" + name + ".zip" });
            Directory.CreateDirectory(Path.Combine(LocalUpdateItem.StoragePath, id.ToString()));
            File.WriteAllText(item.AbsoluteFileName, "zip");
            return item;
        }

        [Fact]
        public void SavedItemsAreLoadedBackAndDeletedWithTheirFiles()
        {
            LocalUpdateItem tiles = Downloaded(5, "tiles");
            ItemManager.SaveItem(tiles);

            LocalUpdateItem loaded = ItemManager.LoadLocalItems().Single();

            Assert.Equal(5, loaded.ID);
            Assert.Equal("tiles", loaded.Name);
            // After a load, URL holds only the file name "tiles.zip", not the full address given
            // to Downloaded.
            Assert.Equal("tiles.zip", loaded.URL);
            Assert.Equal(tiles.AbsoluteFileName, loaded.AbsoluteFileName);
            Assert.True(File.Exists(Path.Combine(m_storage, "5", "tiles.zip")));

            ItemManager.DeleteItem(loaded);

            // Deleting removes the whole id folder, not only the zip file.
            Assert.False(Directory.Exists(Path.Combine(m_storage, "5")));
            Assert.Empty(ItemManager.LoadLocalItems());
        }

        [Fact]
        public void UnreadableItemFileIsReportedAndSkipped()
        {
            ItemManager.SaveItem(Downloaded(6, "sani"));
            Directory.CreateDirectory(Path.Combine(m_storage, "7"));
            // The FILE_EXTENSION suffix makes the folder look like a saved item, but its text is
            // not an item, so loading it fails.
            File.WriteAllText(Path.Combine(m_storage, "7", "broken.zip" + LocalUpdateItem.FILE_EXTENSION), "not an item");
            List<string> reports = new List<string>();
            // Only the location of each report is kept; the single expected entry shows that the
            // broken file is reported once and then skipped.
            ErrorManager.ReceiveErrorHandler onError = (location, message, exception) => reports.Add(location);
            ErrorManager.Instance.ReceiveErrorEvent += onError;
            try
            {
                Assert.Equal(6, ItemManager.LoadLocalItems().Single().ID);
            }
            finally
            {
                // ErrorManager.Instance is shared, so the handler is removed even when the
                // assertion fails.
                ErrorManager.Instance.ReceiveErrorEvent -= onError;
            }

            Assert.Equal(new[] { "ItemManager::LoadItem" }, reports);
        }

        [Fact]
        public void CombinedListKeepsNetworkItemsFirstAndAddsOnlyOtherLocalOnes()
        {
            List<LocalUpdateItem> net = new List<LocalUpdateItem> { Downloaded(1, "a"), Downloaded(2, "b-new") };
            List<LocalUpdateItem> local = new List<LocalUpdateItem> { Downloaded(2, "b-old"), Downloaded(3, "c") };

            // Id 2 is in both lists: the network "b-new" is kept and the local "b-old" dropped,
            // while "c" exists only locally and is added after the network items.
            List<LocalUpdateItem> combined = ItemManager.CombineItems(net, local);

            Assert.Equal(new[] { "a", "b-new", "c" }, combined.Select(i => i.Name));
        }
    }
}
