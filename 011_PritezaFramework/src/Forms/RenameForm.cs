/*
 * Modal name-entry dialog built on StandardDialog. Callers set the header, label text, initial
 * text and optional length limit through properties, show the form, then read TextBoxString back.
 * Each time the form becomes visible, the text box takes focus with its text selected. Each time
 * it is hidden, the length limit returns to 60.
 */
using Priteza.Framework.UI;
using Priteza.Framework.Diagnostics;

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Summary description for RenameForm.
	/// </summary>
	public class RenameForm : StandardDialog
	{        
        private System.Windows.Forms.Label m_labelCaption;
		private System.Windows.Forms.TextBox m_textBoxName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RenameForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public string TextBoxString
		{
			set
			{
				m_textBoxName.Text = value;
			}

			get
			{
				return m_textBoxName.Text;
			}
		}

		/// <summary>
		/// Lasts for one showing only, because hiding the form resets MaxLength to 60; set it
		/// before each show of the shared instance.
		/// </summary>
		public int MaxNameLength
		{
			set
			{
				m_textBoxName.MaxLength = value;
			}
			get
			{
				return m_textBoxName.MaxLength;
			}
		}

		public string Header
		{
			set
			{
				this.Text = value;
			}
		}

		public string LabelCaption
		{
			set
			{
				m_labelCaption.Text = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_labelCaption = new System.Windows.Forms.Label();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_labelCaption
            // 
            this.m_labelCaption.Location = new System.Drawing.Point(8, 9);
            this.m_labelCaption.Name = "m_labelCaption";
            this.m_labelCaption.Size = new System.Drawing.Size(116, 36);
            this.m_labelCaption.TabIndex = 6;
            this.m_labelCaption.Text = "Please enter name";
            this.m_labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxName.Location = new System.Drawing.Point(126, 18);
            this.m_textBoxName.MaxLength = 60;
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(240, 20);
            this.m_textBoxName.TabIndex = 7;
            // 
            // RenameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 159);
            this.Controls.Add(this.m_labelCaption);
            this.Controls.Add(this.m_textBoxName);
            this.Name = "RenameForm";
            this.Text = "Folder Name";
            this.VisibleChanged += new System.EventHandler(this.RenameForm_VisibleChanged);
            this.Controls.SetChildIndex(this.m_textBoxName, 0);
            this.Controls.SetChildIndex(this.m_labelCaption, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void RenameForm_VisibleChanged(object sender, System.EventArgs e)
        {
            if (Visible)
            {
                // Selecting the whole text lets typing replace the old name outright.
                ActiveControl = m_textBoxName;
                m_textBoxName.SelectAll();                
            }
            else
            {                
                m_textBoxName.MaxLength = 60;
            }
        }
	}
}
