/*
 * Maps integer ids to textures through two dictionaries, one from id to Path and one from Path to
 * texture, so several ids can share one TextureImage. Lookups go from id to path to texture. Every
 * path held in the id map must also be a key in the name map, or TryGetValue and enumeration throw
 * KeyNotFoundException. TexturesCount counts distinct paths, while IDsCount counts ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VeltaZa.Viewer.Images
{
    /// <summary>
    /// Хранит текстуры по их ID.
    /// </summary>
    [Serializable]
    public class TextureListImage : IDictionary<int, TextureImage>
    {
        private readonly Dictionary<int, string> m_idToTextureName = new Dictionary<int, string>();
        private readonly Dictionary<string, TextureImage> m_nameToTexture = new Dictionary<string, TextureImage>();

        public int TexturesCount
        {
            get { return m_nameToTexture.Count; }
        }

        public int IDsCount
        {
            get { return m_idToTextureName.Count; }
        }

        #region IDictionary<int,TextureImage> Members

        /// <summary>
        /// The texture is stored under its Path only if that path is new; otherwise the id points
        /// at the earlier object. Example: Add(1, A) then Add(2, B), both with Path "a.bmp", gives
        /// TexturesCount 1 and IDsCount 2, and this[2] returns A. A null texture or null Path
        /// throws.
        /// </summary>
        public void Add(int key, TextureImage textureImage)
        {
            if (!m_nameToTexture.ContainsKey(textureImage.Path))
            {
                m_nameToTexture.Add(textureImage.Path, textureImage);
            }

            // Adding an id that already exists rebinds it to the new path instead of throwing.
            if (m_idToTextureName.ContainsKey(key))
            {
                m_idToTextureName.Remove(key);
            }

            m_idToTextureName.Add(key, textureImage.Path);
        }

        public bool ContainsKey(int key)
        {
            return m_idToTextureName.ContainsKey(key);
        }

        public ICollection<int> Keys
        {
            get { return m_idToTextureName.Keys; }
        }

        /// <summary>
        /// The texture leaves the name map only when no other id still names it. With ids 1 and 2
        /// sharing "a.bmp", Remove(1) keeps the texture and a later Remove(2) removes it.
        /// ContainsValue scans every id, so each removal is linear in IDsCount.
        /// </summary>
        public bool Remove(int id)
        {
            if (m_idToTextureName.ContainsKey(id))
            {
                string name = m_idToTextureName[id];
                m_idToTextureName.Remove(id);
                if (!m_idToTextureName.ContainsValue(name))
                {
                    m_nameToTexture.Remove(name);
                }
                return true;
            }
            return false;
        }

        public bool TryGetValue(int id, out TextureImage textureImage)
        {
            textureImage = null;

            string textureName;
            if (m_idToTextureName.TryGetValue(id, out textureName))
            {
                textureImage = m_nameToTexture[textureName];
                return true;
            }
            return false;
        }

        public ICollection<TextureImage> Values
        {
            get { return m_nameToTexture.Values; }
        }

        public TextureImage this[int key]
        {
            // Returns null for an unknown id, where Dictionary would throw KeyNotFoundException.
            get
            {
                TextureImage tex;
                TryGetValue(key, out tex);
                return tex;
            }
            set { Add(key, value); }
        }

        #endregion

        #region ICollection<KeyValuePair<int,TextureImage>> Members

        public void Add(KeyValuePair<int, TextureImage> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            m_idToTextureName.Clear();
            m_nameToTexture.Clear();
        }

        /// <summary>
        /// Matches by id and texture Path, not by object identity, so a different TextureImage with
        /// the same Path counts as contained.
        /// </summary>
        public bool Contains(KeyValuePair<int, TextureImage> item)
        {
            string textureName;
            if (!m_idToTextureName.TryGetValue(item.Key, out textureName))
                return false;

            if (textureName != item.Value.Path) return false;

            return true;
        }

        public void CopyTo(KeyValuePair<int, TextureImage>[] array, int arrayIndex)
        {
        }

        /// <summary>
        /// Count reports distinct textures, so it can be smaller than the number of pairs the
        /// enumerator yields.
        /// </summary>
        public int Count
        {
            get { return TexturesCount; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<int, TextureImage> item)
        {
            if (Contains(item))
            {
                Remove(item.Key);
                return true;
            }
            return false;
        }

        #endregion

        #region IEnumerable<KeyValuePair<int,TextureImage>> Members

        /// <summary>
        /// Builds a snapshot dictionary with one pair per id, so later changes to the list do not
        /// affect an enumeration already under way.
        /// </summary>
        public IEnumerator<KeyValuePair<int, TextureImage>> GetEnumerator()
        {
            Dictionary<int, TextureImage> d = new Dictionary<int, TextureImage>();

            foreach (KeyValuePair<int, string> p in m_idToTextureName)
            {
                TextureImage textureImage = m_nameToTexture[p.Value];
                d.Add(p.Key, textureImage);
            }

            return d.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public bool ContainsTexture(string fileName)
        {
            return m_nameToTexture.ContainsKey(fileName);
        }

        public override string ToString()
        {
            return string.Format("Textures: {0}; IDs: {1}", TexturesCount, IDsCount);
        }

        /// <summary>
        /// The copy shares the same TextureImage objects; only the two maps are new.
        /// </summary>
        public TextureListImage Copy()
        {
            TextureListImage newList = new TextureListImage();
            foreach (KeyValuePair<int, TextureImage> pair in this)
            {
                newList.Add(pair);
            }
            return newList;
        }
    }
}
