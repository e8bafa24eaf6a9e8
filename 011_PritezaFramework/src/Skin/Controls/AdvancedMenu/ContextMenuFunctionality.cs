using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    /// <summary>
    /// Draws the items of context menus in the skin's colours, with their icons: each item of an
    /// added menu, submenus included, is drawn by MenuItemDrawing until the menu is removed or the
    /// instance released. Every instance stays registered until it is released, so the program
    /// can release all of them when it ends.
    /// </summary>
    public class ContextMenuFunctionality
    {
        private static readonly List<ContextMenuFunctionality> instances = new List<ContextMenuFunctionality>();

        private readonly List<ContextMenu> menus = new List<ContextMenu>();

        /// <summary>
        /// The window the menus are shown for.
        /// </summary>
        private IntPtr ownerHandle;

        public ContextMenuFunctionality()
        {
            lock (instances)
            {
                instances.Add(this);
            }
        }

        public void Init(IntPtr handle)
        {
            ownerHandle = handle;
        }

        public void AddContextMenu(ContextMenu menu)
        {
            if (menu == null || menus.Contains(menu))
            {
                return;
            }
            menus.Add(menu);
            Attach(menu.MenuItems);
        }

        public void RemoveContextMenu(ContextMenu menu)
        {
            if (menus.Remove(menu))
            {
                Detach(menu.MenuItems);
            }
        }

        /// <summary>
        /// Gives every added menu back its own drawing and forgets this instance.
        /// </summary>
        public void Release()
        {
            foreach (ContextMenu menu in menus)
            {
                Detach(menu.MenuItems);
            }
            menus.Clear();
            ownerHandle = IntPtr.Zero;
            lock (instances)
            {
                instances.Remove(this);
            }
        }

        public static void AddIcon(MenuItem item, Icon icon)
        {
            MenuItemDrawing.AddIcon(item, icon);
        }

        /// <summary>
        /// Releases every instance not released yet.
        /// </summary>
        public static void ReleaseAllMenuInstances()
        {
            ContextMenuFunctionality[] all;
            lock (instances)
            {
                all = instances.ToArray();
            }
            foreach (ContextMenuFunctionality functionality in all)
            {
                functionality.Release();
            }
        }

        private void Attach(Menu.MenuItemCollection items)
        {
            foreach (MenuItem item in items)
            {
                item.OwnerDraw = true;
                item.MeasureItem += OnMeasureItem;
                item.DrawItem += OnDrawItem;
                Attach(item.MenuItems);
            }
        }

        private void Detach(Menu.MenuItemCollection items)
        {
            foreach (MenuItem item in items)
            {
                item.MeasureItem -= OnMeasureItem;
                item.DrawItem -= OnDrawItem;
                item.OwnerDraw = false;
                Detach(item.MenuItems);
            }
        }

        private void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
            SizeF size = MenuItemDrawing.MeasureItem(e.Graphics, (MenuItem)sender, MenuSetting.Instance);
            e.ItemWidth = (int)size.Width;
            e.ItemHeight = (int)size.Height;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItemDrawing.DrawMenuItem(e, (MenuItem)sender, MenuSetting.Instance, false);
        }
    }
}
