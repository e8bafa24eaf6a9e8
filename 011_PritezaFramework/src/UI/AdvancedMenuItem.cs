/*
 * Menu item that works like a standard WinForms MenuItem, except that each click is first reported
 * to the shared UserInteractionAnalyzer instance. Each constructor only forwards its arguments to
 * the matching MenuItem constructor, so menus built with any overload get the same tracking.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.UI {

    public class AdvancedMenuItem : MenuItem {

        public AdvancedMenuItem()
            : base() {
        }

        public AdvancedMenuItem( string text )
            : base( text ) {
        }

        public AdvancedMenuItem( string text, EventHandler onClick )
            : base( text, onClick ) {
        }

        public AdvancedMenuItem( string text, MenuItem[] items )
            : base( text, items ) {
        }

        public AdvancedMenuItem( string text, EventHandler onClick, Shortcut shortcut )
            : base( text, onClick, shortcut ) {
        }

        public AdvancedMenuItem( MenuMerge mergeType, int mergeOrder, Shortcut shortcut, string text, EventHandler onClick, EventHandler onPopup, EventHandler onSelect, MenuItem[] items )
            : base( mergeType, mergeOrder, shortcut, text, onClick, onPopup, onSelect, items ) {
        }

        /// <summary>
        /// Stored for callers; nothing in this class reads it.
        /// </summary>
        public string AccessibleDescription { get; set; }

        protected override void OnClick( EventArgs e ) {
            // Recording happens before base.OnClick, so the click is logged even if a Click
            // handler throws.
            UserInteractionAnalyzer.Instance.RecordAdvancedMenuItemClick( this );
            base.OnClick( e );
        }
    }
}
