/*
 * Holds the sanitary objects of one subcategory together with the index of the currently selected
 * object. SetCurrentIndex checks the range, while CurrentObject returns null for an out-of-range
 * index, whether it was set internally or left behind by removals. Serialization stores only the
 * subcategory and the index, not the listed objects.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Sanitary.Sets
{
    [Serializable]
    public sealed class TypeGroup : List<ISanitary>
    {
        public const Int32 MaxObjectsPerType = 8;

        public TypeGroup(SanitarySubCategoryTypes type)
            : base()
        {
            Type = type;
            CurrentIndex = 0;
        }

        public void InitObjects()
        {
            foreach (ISanitary saniObject in this)
            {
                // Already initialized objects are skipped, so repeated calls load each object's
                // data at most once, provided IsInitialized reflects the load.
                if (saniObject.IsInitialized())
                    continue;
                saniObject.LoadRequiredData();
            }
        }

        public SanitarySubCategoryTypes Type { get; private set; }

        public Int32 CurrentIndex { get; internal set; }

        public void SetCurrentIndex(Int32 index)
        {
            // The valid range is 0 to Count - 1, so on an empty group every index throws.
            if (index < 0 || index > Count - 1)
                throw new ArgumentOutOfRangeException(nameof(index));
            
            CurrentIndex = index;
        }

        public ISanitary CurrentObject
        {
            get
            {
                if (Count == 0)
                    return null;
                return CurrentIndex < 0 || CurrentIndex > Count - 1 ? null : this[CurrentIndex];
            }
        }

        #region Serialization/deserialization

        public TypeGroup(SerializationInfo info, StreamingContext context)
            : base()
        {
            Type = (SanitarySubCategoryTypes)info.GetValue("Type", typeof(SanitarySubCategoryTypes));

            CurrentIndex = info.GetInt32("CurrentIndex");
        }

        public void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            serializationInfo.AddValue("Type", Type);
            serializationInfo.AddValue("CurrentIndex", CurrentIndex);
        }

        #endregion Serialization/deserialization

        public void RemoveObjectsWithoutDatabase()
        {
            // Matches are collected first because removing from a List inside its own foreach
            // throws InvalidOperationException. CurrentIndex is not adjusted afterwards.
            List<ISanitary> objects = new List<ISanitary>();
            foreach (ISanitary sanitary in this)
            {
                if (!sanitary.ExistInDatabase())
                    objects.Add(sanitary);
            }

            foreach (ISanitary sanitary in objects)
            {
                Remove(sanitary);
            }
        }
    }
}
