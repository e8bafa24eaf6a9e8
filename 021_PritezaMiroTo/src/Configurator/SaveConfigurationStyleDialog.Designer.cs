namespace Priteza.MiroTo.Configurator
{
    partial class SaveConfigurationStyleDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.m_textBoxName = new Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelCaption = new Framework.Skin.Controls.AdvancedLabel();
            this.SuspendLayout();
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Location = new System.Drawing.Point(29, 37);
            this.m_textBoxName.MaxLength = 32;
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(324, 20);
            this.m_textBoxName.TabIndex = 1;
            // 
            // m_labelCaption
            // 
            this.m_labelCaption.Location = new System.Drawing.Point(26, 21);
            this.m_labelCaption.Name = "m_labelCaption";
            this.m_labelCaption.Size = new System.Drawing.Size(307, 13);
            this.m_labelCaption.TabIndex = 0;
            this.m_labelCaption.Text = "Please enter style name";
            // 
            // SaveConfigurationStyleDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 162);
            this.Controls.Add(this.m_labelCaption);
            this.Controls.Add(this.m_textBoxName);
            this.Name = "SaveConfigurationStyleDialog";
            this.Text = "Save configuration style";
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.Controls.SetChildIndex(this.m_textBoxName, 0);
            this.Controls.SetChildIndex(this.m_labelCaption, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Framework.Skin.Controls.AdvancedTextBox m_textBoxName;
        private Framework.Skin.Controls.AdvancedLabel m_labelCaption;
    }
}
