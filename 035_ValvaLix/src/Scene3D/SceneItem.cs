using System;
using System.Collections.Generic;

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Base of every streamed item. Its layout is the id, then the attribute set, then the subclass
    /// data.
    /// </summary>
    [Serializable]
    public abstract class SceneItem
    {
        private static int idCount = 0;
        private static int GetNewId()
        {
            // Locking on the type object keeps ids unique across threads, but any outside code
            // that locks on the same type object shares this lock.
            lock (typeof(SceneItem))
                return idCount++;
        }

        protected SceneItem()
        {
            // A new item takes the next id, starting from 0, but Read later overwrites it with the
            // id that was streamed.
            Id = GetNewId();
            AttributeSet = new AttributeSet();
        }

        #region Public Properties

        /// <summary>
        /// Unique ID identifying this scene item; readonly property
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Id { get; private set; }

        /// <summary>
        /// The attribute set for this scene item
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IAttributeSet AttributeSet { get; private set; }

        #endregion

        /// <summary>
        /// Returns a list of all other scene items that need to be streamed 
        /// together with this item to form a valid scene item (e.g. references 
        /// to other scene items, that are part of this item).
        /// </summary>
        public virtual List<SceneItem> GetDependencies()
        {
            return new List<SceneItem>();
        }

        /// <summary>
        /// Do not override; put your implementation in ReadImpl() instead
        /// </summary>
        public void Read(SceneItemReader reader)
        {
            // Id comes first so that references written with WriteSceneItemId resolve to the same
            // number.
            Id = reader.ReadInt32();
            AttributeSet.Read(reader);
            ReadImpl(reader);
        }

        /// <summary>
        /// Do not override; put your implementation in WriteImpl() instead
        /// </summary>
        public void Write(SceneItemWriter writer)
        {
            writer.Write(Id);
            AttributeSet.Write(writer);
            WriteImpl(writer);
        }

        protected abstract void ReadImpl(SceneItemReader reader);
        protected abstract void WriteImpl(SceneItemWriter writer);

        public abstract SceneItemType SceneItemType { get; }
    }
}
