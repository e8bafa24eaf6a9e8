/*
 * A typed list of SceneObject built on CollectionBase, with a conversion that wraps every entry as
 * sanitary data for a SanitaryCollection.
 */
using System;
using System.Collections;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Drametro.Var
{
    [Serializable]
    public class SceneObjectCollection : CollectionBase
    {

        public SanitaryCollection ToSanitaryCollection()
        {
            var sanitaryCollection = new SanitaryCollection();

            // Each scene object is wrapped in a new DrametroObject. Entries that are not SceneObject
            // make Cast throw.
            sanitaryCollection.AddRange(this.Cast<SceneObject>().Select(sceneObject => new DrametroObjectData(sceneObject.CreateDrametroObject(), true)).Cast<ISanitary>());

            return sanitaryCollection;
        }

        /// <summary>
        /// The getter casts, so an entry of another type, which AddRange can insert, throws
        /// InvalidCastException.
        /// </summary>
        public SceneObject this[int index]
        {
            get
            {
                return (SceneObject)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(SceneObject region)
        {
            return List.Add(region);
        }

        /// <summary>
        /// Adds straight to InnerList, skipping CollectionBase's OnValidate and OnInsert hooks and
        /// any type check.
        /// </summary>
        public void AddRange(ICollection collection)
        {
            InnerList.AddRange(collection);
        }

        /// <summary>
        /// Contains, IndexOf and Remove match entries by their Equals. Remove throws
        /// ArgumentException for an absent entry, and Add rejects null.
        /// </summary>
        public bool Contains(SceneObject value)
        {
            return List.Contains(value);
        }

        public int IndexOf(SceneObject value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, SceneObject value)
        {
            List.Insert(index, value);
        }

        public void Remove(SceneObject value)
        {
            List.Remove(value);
        }

        /// <summary>
        /// Sorts with each entry's IComparable, which VarObject implements by comparing ObjektID,
        /// so a null ObjektID or a non-VarObject entry makes the sort fail.
        /// </summary>
        public void Sort()
        {
            InnerList.Sort();
        }
	}    
}
