/*
 * A RichTextBox with its own context menu for undo, redo, cut, copy, paste, delete and select all.
 * CreateContextMenu builds the items and gives each one a name. The menu's Opening handler finds
 * the items again by those names. It enables each one from the box's current selection, undo
 * state, read-only flag and the clipboard, so the menu reflects the state at the moment it opens.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    public class OrderNumbersTextBox : RichTextBox
    {
        public OrderNumbersTextBox()
        {
            // The menu is built only when DesignMode is false.
            if (!DesignMode)
                CreateContextMenu();
        }

        /// <summary>
        /// Each call replaces ContextMenuStrip with a newly built menu.
        /// </summary>
        public void CreateContextMenu()
        {
            ContextMenuStrip cms = new ContextMenuStrip();
            cms.ShowImageMargin = false;
            cms.AccessibleDescription = @"IDMApplyFrontDivisionsToObjectsForm";
            cms.Name = "cms";

            ToolStripMenuItem menuItem;

            menuItem = new AdvancedToolStripMenuItem("Undo");
            // These names are the keys the Opening handler looks up; if an item is renamed, that
            // handler no longer enables or disables it.
            menuItem.Name = "tsmiUndo";
            menuItem.Click += delegate
            {
                if (this.CanUndo)
                    this.Undo();
            };
            menuItem.ShortcutKeys = Keys.Control | Keys.Z;
            cms.Items.Add(menuItem);

            menuItem = new AdvancedToolStripMenuItem("Redo");
            menuItem.Name = "tsmiRedo";
            menuItem.Click += delegate
            {
                if (this.CanRedo)
                    this.Redo();
            };
            menuItem.ShortcutKeys = Keys.Control | Keys.Y;
            cms.Items.Add(menuItem);

            cms.Items.Add(new ToolStripSeparator());

            menuItem = new AdvancedToolStripMenuItem("Cut");
            menuItem.Name = "tsmiCut";
            menuItem.Click += delegate
            {
                this.Cut();
            };
            menuItem.ShortcutKeys = Keys.Control | Keys.X;
            cms.Items.Add(menuItem);

            menuItem = new AdvancedToolStripMenuItem("Copy");
            menuItem.Name = "tsmiCopy";
            menuItem.Click += delegate
            {
                this.Copy();
            };
            menuItem.ShortcutKeys = Keys.Control | Keys.C;
            cms.Items.Add(menuItem);

            menuItem = new AdvancedToolStripMenuItem("Paste");
            menuItem.Name = "tsmiPaste";
            menuItem.Click += delegate
            {
                this.Paste();
            };
            menuItem.ShortcutKeys = Keys.Control | Keys.V;
            cms.Items.Add(menuItem);

            menuItem = new AdvancedToolStripMenuItem("Delete");
            menuItem.Name = "tsmiDelete";
            menuItem.Click += delegate
            {
                // Setting the selection to an empty string removes the selected text.
                this.SelectedText = "";
            };
            cms.Items.Add(menuItem);

            cms.Items.Add(new ToolStripSeparator());

            menuItem = new AdvancedToolStripMenuItem("Select All");
            menuItem.Name = "tsmiSelectAll";
            menuItem.Click += delegate
            {
                this.SelectionStart = 0;
                // Selects from the first character to the end of Text.
                this.SelectionLength = this.Text.Length;
            };
            menuItem.ShortcutKeys = Keys.Control | Keys.A;
            cms.Items.Add(menuItem);

            // Runs every time the menu opens, so enabled states are recomputed rather than kept
            // from the last opening.
            cms.Opening += delegate
            {
                if (cms.Items.ContainsKey("tsmiUndo"))
                    ((ToolStripMenuItem)cms.Items["tsmiUndo"]).Enabled = this.CanUndo && !this.ReadOnly;
                if (cms.Items.ContainsKey("tsmiRedo"))
                    ((ToolStripMenuItem)cms.Items["tsmiRedo"]).Enabled = this.CanRedo && !this.ReadOnly;
                if (cms.Items.ContainsKey("tsmiCut"))
                    ((ToolStripMenuItem)cms.Items["tsmiCut"]).Enabled = this.SelectionLength != 0 && !this.ReadOnly;
                // Copy stays available in a read-only box because it does not change the text.
                if (cms.Items.ContainsKey("tsmiCopy"))
                    ((ToolStripMenuItem)cms.Items["tsmiCopy"]).Enabled = this.SelectionLength != 0;
                if (cms.Items.ContainsKey("tsmiPaste"))
                    ((ToolStripMenuItem)cms.Items["tsmiPaste"]).Enabled = Clipboard.ContainsText() && !this.ReadOnly;
                if (cms.Items.ContainsKey("tsmiDelete"))
                    ((ToolStripMenuItem)cms.Items["tsmiDelete"]).Enabled = this.SelectionLength != 0 && !this.ReadOnly;
                if (cms.Items.ContainsKey("tsmiSelectAll"))
                    ((ToolStripMenuItem)cms.Items["tsmiSelectAll"]).Enabled = this.TextLength > 0 && this.SelectionLength < this.TextLength;
            };

            this.ContextMenuStrip = cms;
        }
    }
}
