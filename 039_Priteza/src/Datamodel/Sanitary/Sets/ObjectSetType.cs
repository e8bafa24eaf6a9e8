/*
 * Holds the Drametro objects of one set variation along with a selected position. ObjectSet reads
 * these lists from serialized sets and turns each one into a TypeGroup, carrying CurrentIndex
 * over. SetCurrentIndex guards the index, while CurrentObject tolerates an out-of-range index by
 * returning null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Sanitary.Sets
{
    /// <summary>
    /// List of Drametro objects for one set type, together with the index of the object currently
    /// selected.
    /// </summary>
    [Serializable]
    public class ObjectSetType : List<DrametroObject>
    {
        public const int MaxObjectsPerType = 8;

        public ObjectSetType(SetTypeVariations type)
        {
            Type = type;
            CurrentIndex = 0;
        }

        public SetTypeVariations Type { get; private set; }

        /// <summary>
        /// Starts at 0 even for an empty list; only SetCurrentIndex and deserialization change it.
        /// </summary>
        public int CurrentIndex { get; private set; }

        /// <summary>
        /// Accepts only 0 to Count - 1, so on an empty list every index throws.
        /// </summary>
        public void SetCurrentIndex(int index)
        {
            if (index < 0 || index > this.Count - 1)
                throw new ArgumentOutOfRangeException("index");

            CurrentIndex = index;
        }

        public DrametroObject CurrentObject
        {
            get
            {
                if (Count == 0 || CurrentIndex < 0 || CurrentIndex > Count - 1)
                    return null;

                return this[CurrentIndex];
            }
        }

        /// <summary>
        /// Loads the scene object only for entries that have none yet.
        /// </summary>
        public void LoadSceneObjects()
        {
            foreach (DrametroObject drametroObject in this)
            {
                if (drametroObject.SceneObject == null)
                    drametroObject.LoadSceneObject();
            }
        }

        /// <summary>
        /// Restores only Type and CurrentIndex; the restored index is not checked against the list
        /// size, and CurrentObject returns null for it when it is out of range.
        /// </summary>
        protected ObjectSetType(SerializationInfo info, StreamingContext context)
        {
            Type = (SetTypeVariations)info.GetValue("Type", typeof(SetTypeVariations));
            CurrentIndex = info.GetInt32("CurrentIndex");
        }

        public void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            serializationInfo.AddValue("Type", Type);
            serializationInfo.AddValue("CurrentIndex", CurrentIndex);
        }
    }
}
