/*
 * ToolStrip menu item that reports each click to the shared UserInteractionAnalyzer before the
 * normal ToolStripMenuItem click handling runs. The constructors add nothing of their own; each
 * forwards its arguments to the matching base overload, so items created through any of them are
 * tracked the same way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.UI {

    public class AdvancedToolStripMenuItem : ToolStripMenuItem {

        public AdvancedToolStripMenuItem()
            : base() {
        }

        public AdvancedToolStripMenuItem( string text )
            : base( text ) {
        }

        public AdvancedToolStripMenuItem( Image image )
            : base( image ) {
        }

        public AdvancedToolStripMenuItem( string text, Image image )
            : base( text, image ) {
        }

        public AdvancedToolStripMenuItem( string text, Image image, EventHandler onClick )
            : base( text, image, onClick ) {
        }

        public AdvancedToolStripMenuItem( string text, Image image, params ToolStripItem[] dropDownItems )
            : base( text, image, dropDownItems ) {
        }
        public AdvancedToolStripMenuItem( string text, Image image, EventHandler onClick, string name )
            : base( text, image, onClick, name ) {
        }
        public AdvancedToolStripMenuItem( string text, Image image, EventHandler onClick, Keys shortcutKeys )
            : base( text, image, onClick, shortcutKeys ) {
        }
        protected override void OnClick( System.EventArgs e ) {
            // Logging comes first, so the click is recorded even if a Click handler throws
            // afterwards.
            UserInteractionAnalyzer.Instance.RecordAdvancedToolStripMenuItemClicked( this );
            base.OnClick( e );
        }

    }
}
