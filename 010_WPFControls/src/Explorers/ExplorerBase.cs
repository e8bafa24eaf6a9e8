/*
 * Base for explorer panels. It repaints when the active color schema changes, raises
 * SelectionChangedExplorer on behalf of derived explorers, and offers empty virtual hooks for
 * subscribing, refreshing and switching display. It fills ExplorerContextMenu from a list such as
 * ActionsWrapper.GetItems, turning null entries into separators. Before clearing the menu it
 * disposes the command in each item's tag, descending into submenus. CancelEditModeIfNeeded resets
 * the active tool depending on the view mode and the explorer mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace WPFControls.Explorers
{
    public class ExplorerBase : UserControl
    {
        public ExplorerBase()
            : base()
        {
            // The static event keeps a reference to this control for as long as the subscription
            // lasts.
            ColorSchema.ActiveColorChanged += OnActiveColorActiveColorChanged;
        }

        void OnActiveColorActiveColorChanged(object sender, EventArgs e)
        {
            // Forces the control to render again so it picks up the new colors.
            InvalidateVisual();
        }

        #region Properties

        protected static Room Room { get { return Get.CurRoom; } }
        public ContextMenu ExplorerContextMenu { get; set; }

        /// <summary>
        /// Raised when the user selects elements in the explorer: one element or the list of them.
        /// </summary>
        public event Action<object> SelectionChangedExplorer;

        /// <summary>
        /// The selection object is passed on unchanged, whether it is one element or a list.
        /// Nothing happens when no handler is attached.
        /// </summary>
        protected void RaiseSelectionChangedExplorer(object selected)
        {
            SelectionChangedExplorer?.Invoke(selected);
        }

        #endregion

        #region Events

        public virtual void SubscribeEvents()
        {

        }

        public virtual void UnsubscribeEvents()
        {

        }
        public virtual void RefreshExplorer()
        {

        }

        /// <summary>
        /// Show only links and details
        /// </summary>
        public virtual void ShowNoElements() { }

        /// <summary>
        /// Show List and Links
        /// </summary>
        public virtual void ShowList() { }
        #endregion Events
        #region ContextMenu Actions

        public void ClearContextMenuItems()
        {
            // There is nothing to release when no menu has been assigned.
            if (ExplorerContextMenu == null)
                return;

            // Separators are not MenuItem, so the cast yields null and ClearMenuItemData ignores
            // them. Commands are disposed before Items.Clear, while they can still be reached
            // through the items.
            foreach (object menuItemItem in ExplorerContextMenu.Items)
            {
                ClearMenuItemData(menuItemItem as MenuItem);
            }
            ExplorerContextMenu.Items.Clear();
        }

        /// <summary>
        /// Works depth-first: children are released before the item's own command. Any ICommandItem
        /// in Tag is disposed, whether it is an action or a group.
        /// </summary>
        private void ClearMenuItemData(MenuItem menuItem)
        {
            if (menuItem == null)
                return;

            if (menuItem.Items.Count > 0)
            {
                foreach (object childMenuItem in menuItem.Items)
                {
                    ClearMenuItemData(childMenuItem as MenuItem);
                }
            }

            (menuItem.Tag as ICommandItem)?.Dispose();
        }

        /// <summary>
        /// Items are appended after any existing ones. ExplorerContextMenu must already be set,
        /// because it is used here without a null check.
        /// </summary>
        public void AddItemsToContextMenu(List<MenuItem> items)
        {
            foreach (MenuItem item in items)
            {
                if (item == null)
                {
                    // The negative left margin extends the separator 28 units to the left of the
                    // item area.
                    var separator = new Separator
                    {
                        Margin = new Thickness(-28, 1, 2, 1),
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Padding = new Thickness(0),
                        Background = ColorSchemaBrushes.ContextMenuBorderBrush
                    };
                    ExplorerContextMenu.Items.Add(separator);
                }
                else
                {
                    ExplorerContextMenu.Items.Add(item);
                }
            }
        }

        #endregion ContextMenu Actions

        #region ExplorerInForm

        public void SetExplorerInForm(bool value)
        {
            IsExplorerInForm = value;
        }
        protected bool IsExplorerInForm
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// In Full view, the tool is reset only in SMART explorer mode when several elements are
        /// selected. In other views, the edit mode of the active view is cancelled and the tool is
        /// reset, but only if the active tool mode is Miture and a view is active. Otherwise
        /// nothing changes.
        /// </summary>
        protected void CancelEditModeIfNeeded(bool multiSelection)
        {
            if (Get.UIManager.ViewMode == ViewModes.Full)
            {
                if (Get.UIManager.ExplorerMode == ExplorerModeStates.SMART && multiSelection)
                {
                    Get.UIManager.SetDefaultToolType();
                }
            }
            else
            {
                if (Get.UIManager.GetActiveToolMode() == ToolModes.Miture)
                {
                    var activeView = Get.UIManager.GetActiveView();
                    if (activeView != null)
                    {
                        activeView.ToolManager.ActiveTool.Manager.CancelEditMode(false);
                        Get.UIManager.SetDefaultToolType();
                    }
                }
            }
        }
    }
}
