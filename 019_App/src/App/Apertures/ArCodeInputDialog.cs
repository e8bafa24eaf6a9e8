/*
 * Shows a dialog with a bold header, a one-line instruction and one text box, and returns whatever
 * the user typed through EnteredCode. InitializeComponent creates the three controls and places
 * them in a fixed-border 400 by 200 window centered on the screen.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace App.Apertures
{
    public class ArCodeInputDialog : StandardDialog
    {
        #region Methods
        /// <summary>
        /// Reads the text box at the moment of the call, with no trimming or checks; an empty box
        /// gives an empty string.
        /// </summary>
        public string EnteredCode
        {
            get
            {
                return this.m_textBox.Text;
            }
        }
        #endregion

        #region Windows Forms controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_dialogHeader;
        private System.Windows.Forms.Label legend;
        private System.Windows.Forms.TextBox m_textBox;
        #endregion

        #region Contructors
        public ArCodeInputDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region Standard code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container, so components stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dialogHeader = new System.Windows.Forms.Label();
            this.legend = new System.Windows.Forms.Label();
            this.m_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            // m_dialogHeader
            //
            this.m_dialogHeader.AutoSize = true;
            this.m_dialogHeader.Location = new System.Drawing.Point(10, 10);
            this.m_dialogHeader.Name = "m_dialogHeader";
            this.m_dialogHeader.Size = new System.Drawing.Size(70, 25);
            this.m_dialogHeader.Font = new Font("Microsoft Sans Serif", 10.0F, System.Drawing.FontStyle.Bold);
            this.m_dialogHeader.TabIndex = 0;
            this.m_dialogHeader.Text = "AR Measurement Import";

            // legend
            //
            this.legend.AutoSize = true;
            this.legend.Location = new System.Drawing.Point(120, 45);
            this.legend.Name = "legend";
            this.legend.Size = new System.Drawing.Size(120, 25);
            this.legend.TabIndex = 0;
            this.legend.Text = "Enter code displayed in application";

            // m_textbox
            //
            this.m_textBox.Location = new System.Drawing.Point(150, 70);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.Size = new System.Drawing.Size(100, 31);
            this.m_textBox.TabIndex = 1;

            // ARCodeInputForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.m_textBox);
            this.Controls.Add(this.m_dialogHeader);
            this.Controls.Add(this.legend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ARCodeInputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AR Project Import";

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
