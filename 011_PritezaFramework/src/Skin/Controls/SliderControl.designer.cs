using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    partial class SliderControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_trackBarValue = new CustomTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_trackBarValue)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelName
            // 
            this.m_labelName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelName.Location = new System.Drawing.Point(8, 4);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(268, 14);
            this.m_labelName.TabIndex = 0;
            this.m_labelName.Text = "Control name";
            this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_labelDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelDescription.Location = new System.Drawing.Point(8, 21);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(268, 16);
            this.m_labelDescription.TabIndex = 3;
            this.m_labelDescription.Text = "Item";
            this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_trackBarValue
            // 
            this.m_trackBarValue.BackColor = System.Drawing.Color.Transparent;
            this.m_trackBarValue.LargeChange = 1;
            this.m_trackBarValue.Location = new System.Drawing.Point(0, 36);
            this.m_trackBarValue.Name = "m_trackBarValue";
            this.m_trackBarValue.Size = new System.Drawing.Size(284, 45);
            this.m_trackBarValue.TabIndex = 2;
            this.m_trackBarValue.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.m_trackBarValue.Scroll += new System.EventHandler(this.trackBarValue_Scroll);
            // 
            // SliderControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_labelDescription);
            this.Controls.Add(this.m_trackBarValue);
            this.Controls.Add(this.m_labelName);
            this.Name = "SliderControl";
            this.Size = new System.Drawing.Size(284, 72);
            ((System.ComponentModel.ISupportInitialize)(this.m_trackBarValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label m_labelName;
        protected CustomTrackBar m_trackBarValue;
        private System.Windows.Forms.Label m_labelDescription;
    }
}
