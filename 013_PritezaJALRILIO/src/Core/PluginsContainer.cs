/*
 * Keeps a collection of IPlugin instances in step with a render system. A non-null m_renderSystem
 * is the only marker that the plugins are loaded. Load loads each plugin with rendering suspended
 * and unloads the ones already loaded if any plugin fails. Unload clears the marker and unloads
 * every plugin. While the container is loaded, inserting, replacing, removing or clearing items
 * loads or unloads the affected plugins, so the list and the loaded state stay in step.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Priteza.JALRILIO.Graphics;

namespace Priteza.JALRILIO.Core
{
    public class PluginsContainer :
        Collection<IPlugin>
    {
        /*************************************************
		 *	Members.
		 *************************************************/
        private RenderSystem m_renderSystem;

        /*************************************************
		 *	Constructors.
		 *************************************************/
        public PluginsContainer(RenderSystem renderSystem)
        {
            // A non-null argument marks the container as loaded straight away, so Load will then
            // throw and new items are loaded as they are inserted.
            m_renderSystem = renderSystem;
        }

        /*************************************************
		 *	Methods.
		 *************************************************/
        public void Load(RenderSystem renderSystem)
        {
            if (renderSystem == null)
                throw new ArgumentNullException("renderSystem");

            // Calling Load a second time throws instead of loading the plugins twice.
            if (AreResoucesLoaded())
                throw new InvalidOperationException("Resources are already loaded.");

            List<IPlugin> loadedPlugins =
                new List<IPlugin>();

            // The session's default enables suspension, so this must run on the application
            // thread, and rendering stays suspended until the block ends.
            using (new ThreadsSuspendResumeSession())
            {
                try
                {
                    foreach (var plugin in this.Items)
                    {
                        plugin.Load(renderSystem);
                        loadedPlugins.Add(plugin);
                    }

                    // Set only after every plugin has loaded, so a failure leaves the container in
                    // its unloaded state.
                    m_renderSystem = renderSystem;
                }
                catch
                {
                    // Only plugins that finished loading are unloaded; the plugin that threw is
                    // not. The bare throw then rethrows the original exception.
                    foreach (var plugin in loadedPlugins)
                    {
                        plugin.Unload();
                    }

                    throw;
                }
            }
        }

        public void Unload()
        {
            if (!AreResoucesLoaded())
                throw new InvalidOperationException("Resources were not loaded before.");

            using (new ThreadsSuspendResumeSession())
            {
                // Cleared before the plugins unload, so even if a plugin's Unload throws, the
                // container already counts as unloaded.
                m_renderSystem = null;

                foreach (var plugin in this.Items)
                {
                    plugin.Unload();
                }
            }
        }

        private Boolean AreResoucesLoaded()
        {
            return m_renderSystem != null;
        }

        /*************************************************
		 *	Virtual methods.
		 *************************************************/
        protected override void ClearItems()
        {
            if (AreResoucesLoaded())
            {
                foreach (var plugin in this.Items)
                {
                    plugin.Unload();
                }
            }

            base.ClearItems();
        }

        protected override void InsertItem(Int32 index, IPlugin item)
        {
            if (AreResoucesLoaded())
            {
                // Loading happens before the base insert, so a plugin whose Load throws is never
                // added.
                item.Load(m_renderSystem);
            }

            base.InsertItem(index, item);
        }

        protected override void RemoveItem(Int32 index)
        {
            if (AreResoucesLoaded())
            {
                this.Items[index].Unload();
            }

            base.RemoveItem(index);
        }

        protected override void SetItem(Int32 index, IPlugin item)
        {
            if (AreResoucesLoaded())
            {
                // The outgoing plugin is unloaded before the new one is loaded, and the slot is
                // replaced only if both calls succeed.
                this.Items[index].Unload();
                item.Load(m_renderSystem);
            }

            base.SetItem(index, item);
        }
    }
}
