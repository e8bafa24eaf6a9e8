using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Extended TextBox.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public NumericTextBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Event raised when enter key is pressed.
        /// </summary>
        public event EventHandler EnterKeyPressed;

        /// <summary>
        /// Event raised when user Loses the focus with confirming.
        /// </summary>
        public event EventHandler ValueConfirmedEvent;


        /// <summary>
        /// Invokes the ValueConfirmedEvent when enter pressed and the whole value selected. Then sets the whole content selected because of floor, ceil, round, min max factor application.
        /// Invokes EnterKeyPressed and Sets the whole content selected when enter pressed.
        /// </summary>
        /// <param name="m">The message for sending back to the parent, we shoud set its flag.</param>
        /// <param name="k">The type of key pressed.</param>
        /// <returns>true if parent is notified about enter key false otherwise.</returns>
        protected override bool ProcessCmdKey(ref Message m, Keys k)
        {
            // Only key-down messages (WM_KEYDOWN) with a bare Enter are handled, so Enter with
            // modifiers and key-up messages go to the base handling.
            if(m.Msg == 0x100 && k == Keys.Enter)
            {
                // When the whole non-blank text is already selected, a second Enter confirms the
                // value instead of raising EnterKeyPressed again.
                if(this.SelectedText == this.Text && !String.IsNullOrWhiteSpace(this.SelectedText))
                {
                    if(this.ValueConfirmedEvent != null)
                        this.ValueConfirmedEvent(this, EventArgs.Empty);
                    // Returning false lets Enter continue to the parent, so a form's accept button
                    // or the parent's own key handling still sees it.
                    return false; // important
                }

                if(this.EnterKeyPressed != null)
                    this.EnterKeyPressed(this, EventArgs.Empty);
                // Selecting all after EnterKeyPressed means the next Enter finds the full text
                // selected and takes the confirm branch above.
                this.SelectAll(); // important
                // Returning true consumes this first Enter so the parent does not act on it.
                return true;
            }
            return base.ProcessCmdKey(ref m, k);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
