/*
 * Runs each lifecycle step on every item with one call and remembers the last step it ran. Items
 * added, replaced or removed later are brought up to that step, or torn down from it, to match
 * their siblings. m_lastMethod starts at Release, so before Initialize items join without setup
 * and leave without Dispose. Duplicates are rejected on insert and on set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VeltaZa.Core.Rendering;

namespace VeltaZa.Core.Components
{
    public enum ResourceMethod { Initialize, LoadContent, UnloadContent, Release }

    public class ResourceCollection<T> : Collection<T>, IResource where T : IResource
    {
        #region Private variables

        private ResourceMethod m_lastMethod = ResourceMethod.Release;
        /// <summary>
        /// Kept from Initialize so that items inserted or swapped in later can be initialized with
        /// the same manager.
        /// </summary>
        private GraphicsDeviceManager m_manager;
        #endregion

        #region Public methods

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_manager = graphicsDeviceManager;

            foreach (var item in Items)
            {
                item.Initialize(graphicsDeviceManager);
            }

            m_lastMethod = ResourceMethod.Initialize;
        }

        public void OnLoadContent()
        {
            foreach (var item in Items)
            {
                item.OnLoadContent();
            }

            m_lastMethod = ResourceMethod.LoadContent;
        }

        public void OnUnloadContent()
        {
            foreach (var item in Items)
            {
                item.OnUnloadContent();
            }

            m_lastMethod = ResourceMethod.UnloadContent;
        }

        /// <summary>
        /// Resets the stage to Release, so items added afterwards are not initialized. The disposed
        /// items stay in the list.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in Items)
            {
                item.Dispose();
            }

            m_lastMethod = ResourceMethod.Release;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Constructors

        public ResourceCollection() { }

        public ResourceCollection(IList<T> items) : base(items) { }

        #endregion

        #region Interface implementations

        /// <summary>
        /// Removes items one by one through RemoveItem so each one is unloaded and disposed for the
        /// current stage. The base ClearItems would empty the list without doing that.
        /// </summary>
        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveItem(0);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            // Contains compares by equality, so an equal but distinct instance is also rejected.
            if (Contains(item))
            {
                throw new InvalidOperationException("Cannot add duplicates to the resource collection.");
            }

            base.InsertItem(index, item);

            // After Initialize or UnloadContent, a new item only needs Initialize. After
            // LoadContent, it also loads content to match the others.
            if (m_lastMethod == ResourceMethod.Initialize || m_lastMethod == ResourceMethod.UnloadContent)
            {
                item.Initialize(m_manager);
            }
            else if (m_lastMethod == ResourceMethod.LoadContent)
            {
                item.Initialize(m_manager);
                item.OnLoadContent();
            }
        }

        protected override void RemoveItem(int index)
        {
            var item = (IResource)Items[index];

            // Teardown mirrors the stage: content is unloaded only when it was loaded, and then
            // the item is disposed. Both happen before the item leaves the list.
            if (m_lastMethod == ResourceMethod.Initialize || m_lastMethod == ResourceMethod.UnloadContent)
            {
                item.Dispose();
            }
            else if (m_lastMethod == ResourceMethod.LoadContent)
            {
                item.OnUnloadContent();
                item.Dispose();
            }

            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            // The list still holds the current item during this check, so assigning the same item
            // to its own index also throws.
            if (Contains(item))
            {
                throw new InvalidOperationException("Cannot add duplicates to the resource collection.");
            }

            // The old item is torn down and the new one brought to the current stage before
            // base.SetItem swaps them.
            if (m_lastMethod == ResourceMethod.Initialize || m_lastMethod == ResourceMethod.UnloadContent)
            {
                Items[index].Dispose();
                item.Initialize(m_manager);
            }
            else if (m_lastMethod == ResourceMethod.LoadContent)
            {
                Items[index].OnUnloadContent();
                Items[index].Dispose();
                item.Initialize(m_manager);
                item.OnLoadContent();
            }

            base.SetItem(index, item);
        }
        #endregion
    }
}
