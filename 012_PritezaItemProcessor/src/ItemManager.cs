/*
 * Stores update items on disk as binary-serialized ".lui" files under LocalUpdateItem.StoragePath,
 * one subdirectory per item. LoadLocalItems creates the storage folder if needed and deserializes
 * every data file it finds. CombineItems merges a network list with the local list, matching items
 * by ID. SaveItem and DeleteItem write or remove an item's data file next to its content file.
 * Failures are sent to ErrorManager.Report instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Priteza.CommonInternet.TransferData;
using Priteza.CommonInternet;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Controller of LocalItems.
    /// </summary>
    public class ItemManager
    {
        /// <summary>
        /// Protected, because all members are static and no instance is needed.
        /// </summary>
        protected ItemManager()
        {
        }

        /// <summary>
        /// If the storage folder cannot be created, the failure is reported and an empty list is
        /// returned.
        /// </summary>
        public static List<LocalUpdateItem> LoadLocalItems()
        {
            List<LocalUpdateItem> result = new List<LocalUpdateItem>();
            if (!Directory.Exists(LocalUpdateItem.StoragePath))
            {
                try
                {
                    Directory.CreateDirectory(LocalUpdateItem.StoragePath);
                }
                catch (Exception exc)
                {
                    ErrorManager.Report("ItemManager::LoadLocalItems", exc);
                    return result;
                }
            }

            List<String> directories = new List<string>();
            string[] dirs = Directory.GetDirectories(LocalUpdateItem.StoragePath);

            // Only one level is scanned: each immediate subdirectory, or the storage root itself
            // when there are no subdirectories. Data files in the root are ignored once any
            // subdirectory exists.
            if (dirs.Length != 0)
            {
                directories.AddRange(dirs);
            }
            else
            {
                directories.Add(LocalUpdateItem.StoragePath);
            }

            foreach (string dir in directories)
            {
                foreach (string updateFile in Directory.GetFiles(dir, '*' + LocalUpdateItem.FILE_EXTENSION))
                {
                    LocalUpdateItem item = LoadItem(updateFile);
                    // Files that fail to deserialize come back as null and are skipped.
                    if (item != null)
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Combine local and network updates.
        /// </summary>
        /// <param name="netItems"> List of network updates.</param>
        /// <param name="localItems"> List of local updates.</param>
        public static List<LocalUpdateItem> CombineItems(List<LocalUpdateItem> netItems, List<LocalUpdateItem> localItems)
        {
            List<LocalUpdateItem> result = new List<LocalUpdateItem>();

            // Copy network updates into result.
            foreach(LocalUpdateItem item in netItems)
            {
                result.Add(new LocalUpdateItem(item));
            }

            // Fill with the rest ot the local updates.
            foreach (LocalUpdateItem item in localItems)
            {
                if (!result.Contains(item))
                {
                    result.Add(new LocalUpdateItem(item));
                }
            }

            return result;
        }

        public static void DeleteItems(List<LocalUpdateItem> items)
        {
            foreach (LocalUpdateItem item in items)
            {
                DeleteItem(item);
            }
        }

        /// <summary>
        /// Removes the content file, its ".lui" data file and then the item's directory. A missing
        /// piece is reported, and the remaining steps still run.
        /// </summary>
        public static void DeleteItem(LocalUpdateItem item)
        {
            try
            {
                // Scoft File
                if (File.Exists(item.AbsoluteFileName))
                {
                    File.Delete(item.AbsoluteFileName);
                }
                else
                {
                    ErrorManager.Report("ItemManager::DeleteItem", "File '" + item.AbsoluteFileName + "' is not exist.");
                }

                // Data File
                string dataFileName = item.AbsoluteFileName + LocalUpdateItem.FILE_EXTENSION;

                if (File.Exists(dataFileName))
                {
                    File.Delete(dataFileName);
                }
                else
                {
                    ErrorManager.Report("ItemManager::DeleteItem", "File '" + dataFileName + "' is not exist.");
                }

                // Both files are deleted first, because Directory.Delete without the recursive
                // flag succeeds only on an empty directory.
                string dir = Path.GetDirectoryName(item.AbsoluteFileName);
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir);
                }
                else
                {
                    ErrorManager.Report("ItemManager::DeleteItem", "Directory '" + dir + "' is not exist.");
                }

            }
            catch (Exception exc)
            {
                ErrorManager.Report("ItemManager::DeleteItem", exc);
            }
        }

        public static void SaveItem(LocalUpdateItem item)
        {
            SaveItem(item, item.AbsoluteFileName);
        }

        /// <summary>
        /// The data file is deleted first because File.OpenWrite does not truncate, and a shorter
        /// new stream would otherwise leave old trailing bytes. The target directory must already
        /// exist, or the open fails and is reported.
        /// </summary>
        public static void SaveItem(LocalUpdateItem item, string absoluteFileName)
        {
            try
            {
                string writeFileName = absoluteFileName + LocalUpdateItem.FILE_EXTENSION;
                if (File.Exists(writeFileName))
                {
                    File.Delete(writeFileName);
                }

                FileStream localData = File.OpenWrite(writeFileName);
                BinaryFormatter serializer = new BinaryFormatter();
                // Serialization runs LocalUpdateItem.GetObjectData, which also shortens the live
                // item's URL to its bare file name.
                serializer.Serialize(localData, item);
                localData.Close();
            }
            catch (Exception exc)
            {
                ErrorManager.Report("ItemManager::SaveItem", exc);
            }
        }

        /// <summary>
        /// Any open or deserialization failure, including a wrong stored type, is reported and
        /// turned into a null result.
        /// </summary>
        private static LocalUpdateItem LoadItem(string fileName)
        {
            try
            {
                FileStream localData = File.OpenRead(fileName);

                BinaryFormatter serializer = new BinaryFormatter();

                LocalUpdateItem result = (LocalUpdateItem)serializer.Deserialize(localData);

                localData.Close();

                return result;
            }
            catch (Exception exc)
            {
                ErrorManager.Report("ItemManager::LoadItem", exc);
                return null;
            }
        }
    }
}
