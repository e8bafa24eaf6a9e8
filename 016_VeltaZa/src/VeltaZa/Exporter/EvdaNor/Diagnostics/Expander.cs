using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Collapsible container: a header docked at the top plus a content control whose height is
    /// added to this control's height only while expanded.
    /// </summary>
    public class Expander : UserControl
    {
        #region Fields
        private Control header; // header control; always on the top and always visible
        private Control content; // content control; below the header and controlled by header's state (expanded/collapsed)
        private int savedContentHeight = 0; // saved content control height
        private IContainer components;
        #endregion

        #region Constructors

        /// <summary>
        /// Starts expanded; Expanded is set directly, so StateChanging and StateChanged are not
        /// raised here.
        /// </summary>
        public Expander()
        {
            InitializeComponent();
            Expanded = true;
        }

        #endregion

        #region Events
        /// <summary>
        /// Occurs when expander is expanded or collpased
        /// </summary>
        public event EventHandler StateChanged;
        /// <summary>
        /// Occurs when expander is expanding or collapsing
        /// </summary>
        public event CancelEventHandler StateChanging;
        #endregion

        #region Methods
        /// <summary>
        /// Expands expander
        /// </summary>
        public void Expand()
        {
            if (Expanded) //already expanded - so nothing to do
                return;
            //invoke StateChanging event and test if expanding process is cancelled
            if (StateChanging != null)
            {
                CancelEventArgs ce = new CancelEventArgs();
                // Any handler may set Cancel; the state and size are left untouched if one does.
                this.StateChanging(this, ce);
                if (ce.Cancel)
                    return; //cancelling => not change the state
            }
            //change state
            Expanded = true;
            // Size must be recomputed after Expanded changes, because SetSize reads the new state.
            SetSize();
            //invoke StateChanged event if needed
            if (StateChanged != null)
                StateChanged(this, null);
        }
        /// <summary>
        /// Collpases expander
        /// </summary>
        public void Collapse()
        {
            if (!Expanded) //already collapsed - so nothing to do
                return;
            //invoke StateChanging event and test if collapsing process is cancelled
            if (StateChanging != null)
            {
                CancelEventArgs ce = new CancelEventArgs();
                this.StateChanging(this, ce);
                if (ce.Cancel)
                    return; //cancelling => not change the state
            }
            //change state
            if (content != null)
                savedContentHeight = content.Height;
            // Content height is saved before collapsing; SetSize then drops it from the total.
            Expanded = false;
            SetSize();
            //invoke StateChanged event if needed
            if (StateChanged != null)
                StateChanged(this, null);
        }
        /// <summary>
        /// Change state of the control: expland => collapse and collapse => expand
        /// </summary>
        public void Toggle()
        {
            if (Expanded) // expanded -> collapse
                Collapse();
            else //collaped -> expand
                Expand();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Update the control size (according to the current state)
        /// </summary>
        private void SetSize()
        {
            // Height is header plus content while expanded, header only while collapsed; e.g.
            // header 25 and content 200 give 225 expanded and 25 collapsed.
            int ch = 0;
            if (header != null)
                ch = header.Height;
            if (Expanded && content != null)
                ch += content.Height;
            Size = new Size(Width, ch);
        }

        #endregion

        #region Properties
        /// <summary>
        /// State of the expander indicats if it expanded or it is collapsed
        /// </summary>
        public bool Expanded { get; private set; }
        /// <summary>
        /// Header control. This control is displayed always above the content control
        /// </summary>
        public Control Header
        {
            get { return header; }
            set
            {
                if (header != null)
                    Controls.Remove(header);
                header = value;
                // Docking to the top keeps the header above the content whatever the control's
                // height.
                header.Dock = DockStyle.Top;
                Controls.Add(header);
                // Child index 1 puts the header behind the content in z-order when content exists,
                // so docking lays the header out first.
                Controls.SetChildIndex(header, Controls.Count > 1 ? 1 : 0);
            }
        }
        /// <summary>
        /// Content control. This control is displayed below the header control when expander is in expanded state.
        /// When expander is in collapsed state the control is hidden, so only header control is visible.
        /// </summary>
        public Control Content
        {
            get { return content; }
            set
            {
                if (content != null)
                    Controls.Remove(content);
                content = value;
                // Requires Header to be set first; header is dereferenced here without a null
                // check.
                this.Height = header.Height + content.Height;
                content.Top = header.Height;
                Controls.Add(content);
                // Index 0 brings the content to the front of the z-order.
                Controls.SetChildIndex(content, 0);
            }
        }
        #endregion

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Initialize new instance or the class
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
