/*
 * Extends UpdateItem with a location on disk: StoragePath, then the item's ID as a folder, then
 * the file name taken from URL. Equality and hashing use only ID, which is how ItemManager matches
 * network and local items. Serialization first replaces URL with its bare file name.
 */
using System;
using System.Runtime.Serialization;
using Priteza.CommonInternet.TransferData;
using System.IO;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Contains data for update Item.
    /// </summary>
    [Serializable]
    public class LocalUpdateItem : UpdateItem
    {
        /// <summary>
        /// The extension of local update item serialazed files.
        /// </summary>
        public const string FILE_EXTENSION = ".lui";

        /// <summary>
        /// A relative path, so it resolves against the process's current directory. ErrorManager
        /// also uses it for its log.
        /// </summary>
        private static string s_storagePath = "Updates";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="item"> The source the item.</param>
        public LocalUpdateItem(UpdateItem item)
            : base(item)
        {
        }

        /// <summary>
        /// Folder where update items shoul be put.
        /// </summary>
        public static string StoragePath
        {
            get
            {
                return s_storagePath;
            }
            set
            {
                s_storagePath = value;
            }
        }

        public string FileName
        {
            get
            {
                // Path.GetFileName treats '/' as a separator too, so a URL ending in "dir/pkg.bin"
                // gives "pkg.bin".
                return Path.GetFileName(URL);
            }
        }

        public string DirectoryName
        {
            get
            {
                // An ID of 0 gives no folder name.
                if (ID == 0)
                {
                    return string.Empty;
                }
                return ID.ToString();
            }
        }

        public string AbsoluteFileName
        {
            get
            {
                // For example, StoragePath "Updates", ID 42 and a URL ending in "pkg.bin" give
                // "Updates\42\pkg.bin".
                return StoragePath + '\\' + DirectoryName + '\\' + FileName;
            }
        }


        /// <summary>
        /// Matches on ID alone; a null argument throws because item.ID is read.
        /// </summary>
        public bool Equals(LocalUpdateItem item)
        {
            return ID.Equals(item.ID);
        }

        public override bool Equals(object obj)
        {
            if (obj is LocalUpdateItem)
            {
                return Equals((LocalUpdateItem)obj);
            }
            else
            {
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// Hashes the ID, the same key Equals uses, so hash-based collections agree with Contains.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #region serialation

        protected LocalUpdateItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Overwrites URL with the file name before the base class stores it. Both the stored and
        /// the live object then keep only that name, and FileName still returns the same value.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            URL = FileName;
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
