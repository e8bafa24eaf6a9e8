/*
 * Holds one named selection basket: four typed lists of entries (tiles, sanitary objects,
 * textures, groups), plus project, QR and EnableInUltimate flags, a folder name and a creation
 * date. Entries go in through the type-specific Add overloads and come out through read-only views
 * or the combined AllItems list. Remove accepts any BasketItem and routes it to the list for its
 * runtime type. The class serializes itself by key and nests the four lists, whose items serialize
 * through their own GetObjectData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Util;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Document.Basket
{
    [Serializable]
    public class SelectionBasketItems : ISerializable
    {
        private bool m_projectBasket = false;
        private bool m_isQrBasket = false;
        private bool m_enableInUltimate = false;

        private string m_name = "";
        private string m_folderName = "";
        /// <summary>
        /// Set when the basket is constructed; deserialization replaces it with the stored value.
        /// </summary>
        private DateTime m_creationDate = DateTime.Now;
        /// <summary>
        /// Each list starts empty, and items may repeat, since Add doesn't check for duplicates.
        /// </summary>
        private List<TileBasketItem> m_tileCollection = new List<TileBasketItem>();
        private List<SanitaryBasketItem> m_roomObjectCollection = new List<SanitaryBasketItem>();
        private List<TextureBasketItem> m_textures = new List<TextureBasketItem>();
        private List<GroupBasketItem> m_groups = new List<GroupBasketItem>();

        /// <summary>
        /// Creates an empty, writable basket; the QR flag and Readonly both stay false.
        /// </summary>
        public SelectionBasketItems(string name, string folderName, bool projectBasket = false)
        {
            m_name = name;
            m_folderName = folderName;
            m_projectBasket = projectBasket;
        }

        /// <summary>
        /// The first argument becomes the basket name. A QR basket is marked Readonly at creation,
        /// while a non-QR basket keeps the default false.
        /// </summary>
        public SelectionBasketItems(string project, string folderName, bool projectBasket, bool isQrBasket)
            : this(project, folderName, projectBasket)
        {
            m_isQrBasket = isQrBasket;
            if (isQrBasket)
                Readonly = true;
        }


        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public void SetName(string name)
        {
            m_name = name;
        }
        public string FolderName
        {
            get
            {
                return m_folderName;
            }
            set
            {
                m_folderName = value;
            }
        }

        /// <summary>
        /// Not written by GetObjectData, so a deserialized basket starts with false here even when
        /// IsQrBasket is true.
        /// </summary>
        public bool Readonly { get; set; }

        public bool ProjectBasket
        {
            get
            {
                return m_projectBasket;
            }

            set
            {
                m_projectBasket = value;
            }
        }

        public bool IsQrBasket
        {
            get
            {
                return m_isQrBasket;
            }
        }

        public bool EnableInUltimate
        {
            get
            {
                return m_enableInUltimate;
            }

            set
            {
                m_enableInUltimate = value;
            }
        }

        public DateTime CreationDate
        {
            get { return m_creationDate; }
            set
            {
                m_creationDate = value;
            }
        }
        /// <summary>
        /// AsReadOnly returns a live read-only view: later Add or Remove calls show through it, and
        /// writing through the IList throws NotSupportedException.
        /// </summary>
        public IList<TileBasketItem> Tiles
        {
            get
            {
                return m_tileCollection.AsReadOnly();
            }
        }

        public IList<SanitaryBasketItem> Sanitary
        {
            get
            {
                return m_roomObjectCollection.AsReadOnly();
            }
        }

        public IList<TextureBasketItem> Textures
        {
            get
            {
                return m_textures.AsReadOnly();
            }
        }

        public IList<GroupBasketItem> Groups
        {
            get
            {
                return m_groups.AsReadOnly();
            }
        }

        /// <summary>
        /// Builds a new list on each call, in the order sanitary, groups, tiles, textures; unlike
        /// the typed views, it doesn't reflect later changes.
        /// </summary>
        public IList<BasketItem> AllItems
        {
            get
            {
                List<BasketItem> result = new List<BasketItem>();
                result.AddRange(Sanitary);
                result.AddRange(Groups);
                result.AddRange(Tiles);
                result.AddRange(Textures);
                return result.AsReadOnly();
            }
        }

        public void Add(TileBasketItem tileBasketItem)
        {
            m_tileCollection.Add(tileBasketItem);
        }

        public void Add(SanitaryBasketItem sanitaryBasketItem)
        {
            m_roomObjectCollection.Add(sanitaryBasketItem);
        }

        public void Add(GroupBasketItem groupBasketItem)
        {
            m_groups.Add(groupBasketItem);
        }

        public void Add(TextureBasketItem textureBasketItem)
        {
            m_textures.Add(textureBasketItem);
        }

        /// <summary>
        /// Dispatches on runtime type; the as-cast gives the argument a static subclass type, so
        /// the matching typed overload is chosen. Null, or any other BasketItem subclass, is
        /// ignored.
        /// </summary>
        public void Remove(BasketItem basketItem)
        {
            if (basketItem is TileBasketItem)
            {
                Remove(basketItem as TileBasketItem);
            }
            else if (basketItem is TextureBasketItem)
            {
                Remove(basketItem as TextureBasketItem);
            }
            else if(basketItem is SanitaryBasketItem)
            {
                Remove(basketItem as SanitaryBasketItem); 
            }
            else if(basketItem is GroupBasketItem)
            {
                Remove(basketItem as GroupBasketItem); 
            }
        }

        /// <summary>
        /// Contains guards the call. List.Remove takes out only the first reference to the item, so
        /// an item added twice needs two calls.
        /// </summary>
        public void Remove(TileBasketItem tileBasketItem)
        {
            if (m_tileCollection.Contains(tileBasketItem))
            {
                m_tileCollection.Remove(tileBasketItem);
            }
        }

        public void Remove(SanitaryBasketItem sanitaryBasketItem)
        {
            if (m_roomObjectCollection.Contains(sanitaryBasketItem))
            {
                m_roomObjectCollection.Remove(sanitaryBasketItem);
            }
        }

        public void Remove(GroupBasketItem groupBasketItem)
        {
            if (m_groups.Contains(groupBasketItem))
            {
                m_groups.Remove(groupBasketItem);
            }
        }

        public void Remove(TextureBasketItem textureBasketItem)
        {
            if (m_textures.Contains(textureBasketItem))
            {
                m_textures.Remove(textureBasketItem);
            }
        }

        public void ClearTiles()
        {
            m_tileCollection.Clear();
        }

        public void ClearSanitary()
        {
            m_roomObjectCollection.Clear();
        }

        public void ClearGroups()
        {
            m_groups.Clear();
        }

        public void ClearTextures()
        {
            m_textures.Clear();
        }

        /// <summary>
        /// Matches by TileID rather than by item reference, so a different TileBasketItem for the
        /// same tile counts as a match; tile must not be null.
        /// </summary>
        public bool ContainsTile(Tile tile)
        {
            foreach (var item in Tiles)
            {
                if (item.TileID == tile.TileID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the same keys that GetObjectData writes. m_projectBasket is read without a
        /// fallback, unlike the other fields; the QR, ultimate and date entries fall back to false,
        /// false and the current time.
        /// </summary>
        protected SelectionBasketItems(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_name = infoEx.GetValue("m_name", "");
            m_folderName = infoEx.GetValue("m_folderName", "");
            m_projectBasket = infoEx.GetValue<bool>("m_projectBasket");
            m_tileCollection = infoEx.GetValue("m_tileCollection", new List<TileBasketItem>());
            m_roomObjectCollection = infoEx.GetValue("m_roomObjectCollection", new List<SanitaryBasketItem>());
            m_groups = infoEx.GetValue("m_groups", new List<GroupBasketItem>());
            m_textures = infoEx.GetValue("m_textures", new List<TextureBasketItem>());
            SerializationInfoEx itemInfo = new SerializationInfoEx(info);
            m_isQrBasket = itemInfo.GetValue<bool>("m_isQrBasket", false);
            m_enableInUltimate = itemInfo.GetValue<bool>("m_enableInUltimate", false);
            m_creationDate = itemInfo.GetValue<DateTime>("m_creationDate", DateTime.Now);
        }

        /// <summary>
        /// Not virtual, unlike BasketItem.GetObjectData. The write order differs from the read
        /// order in the constructor, which has no effect because entries are looked up by key.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_name", m_name);
            info.AddValue("m_folderName", m_folderName);
            info.AddValue("m_projectBasket", m_projectBasket);
            info.AddValue("m_tileCollection", m_tileCollection);
            info.AddValue("m_textures", m_textures);
            info.AddValue("m_roomObjectCollection", m_roomObjectCollection);
            info.AddValue("m_groups", m_groups);
            info.AddValue("m_isQrBasket", m_isQrBasket);
            info.AddValue("m_enableInUltimate", m_enableInUltimate);
            info.AddValue("m_creationDate", m_creationDate);
        }

    }
}
