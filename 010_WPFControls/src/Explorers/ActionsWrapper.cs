/*
 * Builds WPF menu items from command objects and keeps them in a list that callers read through
 * GetItems. A subclass fills the list in CreateItems by passing CreateItem results to AddItem. A
 * null entry is allowed and is later shown as a separator by ExplorerBase.AddItemsToContextMenu.
 * Dispose releases the commands held in the items' tags and empties the list.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using System.Windows.Controls;
using System.Windows;
using Priteza.Utils.WPF;
using Keys = System.Windows.Forms.Keys;
using KeysConverter = System.Windows.Forms.KeysConverter;

namespace WPFControls.Explorers
{
    public abstract class ActionsWrapper : IDisposable
    {
        #region Members

        /// <summary>
        /// One converter is reused to turn every shortcut key into display text.
        /// </summary>
        private readonly KeysConverter m_keysConverter;
        private readonly List<MenuItem> m_currentItems;

        #endregion

        #region Abstract

        public abstract void CreateItems();

        #endregion

        protected ActionsWrapper()
        {
            m_currentItems = new List<MenuItem>();
            m_keysConverter = new KeysConverter();
        }

        public List<MenuItem> GetItems()
        {
            return m_currentItems;
        }

        protected void AddItem(MenuItem item)
        {
            m_currentItems.Add(item);
        }

        #region Item Creation

        protected MenuItem CreateItem(CommandAction action)
        {
            MenuItem menuItem = CreateMenuItem(action);
            // The shortcut text shown beside the item is empty when the action has no key code.
            menuItem.InputGestureText = action.KeyCode != Keys.None ? m_keysConverter.ConvertToString(action.KeyCode) : String.Empty;

            return menuItem;
        }

        protected MenuItem CreateItem(CommandGroup group)
        {
            MenuItem menuItem = CreateMenuItem(group);
            // Only CommandAction members become submenu entries. Other kinds of group members are
            // skipped, so a nested group is not built and nesting stops at one level.
            for (int i = 0; i < group.Count; i++)
            {
                CommandAction a = group[i] as CommandAction;
                if (a != null)
                {
                    menuItem.Items.Add(CreateItem(a));
                }
            }

            return menuItem;
        }

        private MenuItem CreateMenuItem(ICommandItem action)
        {
            // The command is stored in Tag so that Dispose and ExplorerBase.ClearMenuItemData can
            // reach it later. A disabled command gets an icon at half opacity.
            MenuItem newMenuItem = new MenuItem
            {
                Header = action.Description,
                Tag = action,
                IsEnabled = action.Enabled,
                Icon = action.Image != null
                         ? new Image
                              {
                                  Source = WpfImageUtils.ToImageSource(action.Image),
                                  Opacity = action.Enabled ? 1.0 : 0.5
                              }
                         : null
            };

            return newMenuItem;
        }

        #endregion Item Creation

        public virtual void Dispose()
        {
            // Null entries used as separators are skipped, and only top-level tags that are
            // CommandAction are disposed. Tag is then cleared so the menu item no longer holds the
            // command.
            foreach (MenuItem menuItemItem in m_currentItems)
            {
                if (menuItemItem != null)
                {
                    (menuItemItem.Tag as CommandAction)?.Dispose();
                    menuItemItem.Tag = null;
                }
            }
            m_currentItems.Clear();
        }
    }
}
