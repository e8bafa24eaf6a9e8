/*
 * Keeps a list of control adapters and mirrors every change into the engine's Resources and
 * Components lists, so an adapter is registered with the engine while it is in the collection.
 * Insert adds to both lists, SetItem swaps the old adapter out and the new one in, and RemoveItem
 * and ClearItems unregister before the base list changes.
 */
using System.Collections.ObjectModel;
using VeltaZa.Core;
using VeltaZa.Scene;

namespace VeltaZa.Mediate
{
    public class ControlAdapterCollection : Collection<ControlAdapter>
    {
        #region Fields

        private readonly Engine m_engine;

        #endregion

        #region Methods

        public ControlAdapterCollection(Engine engine)
        {
            m_engine = engine;
        }

        /// <summary>
        /// Linear search by reference to the scene graph; it returns the first match, or null when
        /// no adapter owns that scene graph.
        /// </summary>
        public ControlAdapter TryGet(SceneGraph sceneGraph)
        {
            foreach (ControlAdapter controlAdapter in Items)
                if (sceneGraph == controlAdapter.SceneGraph)
                    return controlAdapter;

            return null;
        }

        protected override void InsertItem(int index, ControlAdapter item)
        {
            m_engine.Resources.Add(item);
            m_engine.Components.Add(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, ControlAdapter item)
        {
            // The replaced adapter is read before the base call overwrites its slot.
            ControlAdapter removedItem = Items[index];
            m_engine.Resources.Remove(removedItem);
            m_engine.Components.Remove(removedItem);

            m_engine.Resources.Add(item);
            m_engine.Components.Add(item);
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (ControlAdapter controlAdapter in Items)
            {
                m_engine.Resources.Remove(controlAdapter);
                m_engine.Components.Remove(controlAdapter);
            }
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            ControlAdapter removedItem = Items[index];
            m_engine.Resources.Remove(removedItem);
            m_engine.Components.Remove(removedItem);
            base.RemoveItem(index);
        }

        #endregion
    }
}
