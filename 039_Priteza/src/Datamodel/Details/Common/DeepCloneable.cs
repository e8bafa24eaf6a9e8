using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Details.Common
{
    using System;

    /// <summary>
    /// Describes an object, which can create its deep copy
    /// <seealso cref="DeepClone"/>
    /// <seealso cref="DeepClone(System.Collections.Generic.IDictionary&lt;DeepCloneable, DeepCloneable&gt;)"/>
    /// <seealso cref="DeepCloneHelper"/>
    /// </summary>
    [Serializable]
    public abstract class DeepCloneable
    {
        /// <summary>
        /// Clones self internal. Must return new instance of the same type.
        /// </summary>
        /// <param name="mapDict">Dictionary of object references and their copies</param>
        protected abstract DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict);

        /// <summary>
        /// Initializes a new instance of the <see cref="DeepCloneable"/> class.
        /// </summary>
        protected DeepCloneable()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeepCloneable"/> class.
        /// </summary>
        /// <param name="srcObj">The source object (the object to be cloned).</param>
        /// <param name="mapDict">The dictionary with mapping
        /// old and new instances references.</param>
        protected DeepCloneable(DeepCloneable srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // The source is mapped to this new instance before a derived constructor copies its
            // references. A cycle that leads back to srcObj then finds this object in the map
            // instead of recursing forever.
            mapDict[srcObj] = this;
        }

        /// <summary>
        /// This method first check the mapDict to see whether an existing copy is in the map.
        /// <br/>If a copy exists, then return it, otherwise, DeepCloneHelper will be invoked to create a copy.
        /// <br/>This method is the "public" implementation of the DeepClone idiom.
        /// <br/>While DeepCloneHelper focuses on the creation of the returned deep copy,
        /// <br/>this method is responsible for maintaining the reference map.
        /// <br/>Please use this method to perform the deep cloning.
        /// <br/>If ClassA references ClassB, then ClassA's
        /// DeepCloneHelper() implementation will look like this
        /// <code>
        ///	protected override Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary&lt;DeepCloneable, DeepCloneable&gt; mapDict) 
        ///	{ 
        ///		return new ClassA(this, mapDict); 
        ///	}	
        /// </code>
        /// And ClassA(ClassA src, IDictionary) ctor has following line in it:
        /// <code>
        ///	m_objClassB = (ClassB)src.m_objClassB.DeepClone(mapDict); 
        /// </code>
        /// </summary>
        /// <returns>The DeepCloned Copy.</returns>
        public virtual DeepCloneable DeepClone()
        {
            // A fresh map per call means separate DeepClone calls never share copies; objects are
            // shared only within one clone graph.
            return DeepClone(new Dictionary<DeepCloneable, DeepCloneable>());
        }

        /// <summary>
        /// This method first check the mapDict to see whether an existing copy is in the map.
        /// <br/>If a copy exists, then return it, otherwise, DeepCloneHelper will be invoked to create a copy.
        /// <br/>This method is the "public" implementation of the DeepClone idiom.
        /// While DeepCloneHelper focuses on the creation of the returned deep copy,
        /// this method is responsible for maintaining the reference map.
        /// <br/>Please use this method to perform the deep cloning.
        /// <br/>If ClassA references ClassB, then ClassA's DeepCloneHelper() implementation will look like this
        /// <code>
        ///	protected override Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary&lt;DeepCloneable, DeepCloneable&gt; mapDict) 
        ///	{ 
        ///		return new ClassA(this, mapDict); 
        ///	}	
        /// </code>
        /// And ClassA(ClassA src, IDictionary) ctor has following line in it:
        /// <code>
        ///	m_objClassB = (ClassB)src.m_objClassB.DeepClone(mapDict); 
        /// </code>
        /// </summary>
        /// <param name="mapDict">The dictionary to map the original object
        /// to its copy.</param>
        /// <returns>The DeepCloned Copy.</returns>
        public DeepCloneable DeepClone(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // A null map is rejected up front, since the lookup and the constructor registration
            // both depend on it.
            if (mapDict == null)
            {
                throw new ArgumentException("The mapping dictionary can not be null.", "mapDict");
            }

            DeepCloneable copy;
            // An object already copied in this pass is returned as that same copy. Shared
            // references in the source therefore stay shared in the clone.
            if (mapDict.TryGetValue(this, out copy))
            {
                return copy;
            }

            // DeepCloneHelper must register the new instance in mapDict, normally through the
            // protected constructor. If it does not, repeated references get duplicated and cycles
            // do not terminate.
            return DeepCloneHelper(mapDict);
        }

        /// <summary>
        /// Copies the object. If the object is null, then it's return type will be null.
        /// </summary>
        /// <typeparam name="T">Type of Object, derived from <see cref="DeepCloneable"/></typeparam>
        /// <param name="cloneable">given object</param>
        /// <param name="mapDict">The mapping dictionary of original objects and their copies.</param>
        /// <returns>Copied object or null.</returns>
        protected static T CopyIfNotNull<T>(T cloneable, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            where T : DeepCloneable
        {
            if (cloneable != null)
            {
                // The cast assumes DeepCloneHelper returns the same type as the source, as the
                // abstract contract requires.
                return (T)cloneable.DeepClone(mapDict);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the list of value type items.
        /// </summary>
        /// <typeparam name="T">Type of the items.</typeparam>
        /// <param name="list">given list.</param>
        /// <param name="mapDict">The mapping dictionary of original objects and their copies.</param>
        /// <returns>Copied list or null.</returns>
        protected static List<T> CopyListValueTypes<T>(IEnumerable<T> list, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            where T : struct
        {
            if (list == null)
            {
                return null;
            }

            // The items are value types, so copying the list is enough; mapDict is not used.
            return list.ToList();
        }

        /// <summary>
        /// Copies the list and items in it.
        /// </summary>
        /// <typeparam name="T">Type of Object, derived from <see cref="DeepCloneable"/></typeparam>
        /// <param name="list">given list.</param>
        /// <param name="mapDict">The mapping dictionary of original objects and their copies.</param>
        /// <returns></returns>
        protected static List<T> CopyList<T>(IEnumerable<T> list, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            where T : DeepCloneable
        {
            if (list == null)
            {
                return null;
            }

            var ret = new List<T>();
            // A null element in the list throws here, since DeepClone is called on each item.
            ret.AddRange(list.Select(item => (T)item.DeepClone(mapDict)));
            return ret;
        }

        /// <summary>
        /// Copies the list of strings.
        /// </summary>
        /// <param name="list">given list.</param>
        /// <param name="mapDict">The mapping dictionary of original objects and their copies.</param>
        /// <returns></returns>
        protected static List<string> CopyListOfStrings(IEnumerable<string> list, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            if (list == null)
            {
                return null;
            }

            // Strings are immutable, so the new list may share its elements with the source.
            return list.ToList();
        }
    }
}
