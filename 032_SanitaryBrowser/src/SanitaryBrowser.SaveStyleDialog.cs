/*
 * A dialog with a caption label and one text box for entering a style name. StyleName reads and
 * writes the text box directly, and the box's MaxLength is set to 32.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
	public class SaveStyleDialog : StandardDialog
	{

		private IContainer components;

		private AdvancedTextBox m_textBoxName;

		private AdvancedLabel m_labelCaption;

		/// <summary>
		/// The value is the text box's text, so it is read straight from the box with no trimming
		/// or checks.
		/// </summary>
		public string StyleName
		{
			get
			{
				return m_textBoxName.Text;
			}

			set
			{
				m_textBoxName.Text = value;
			}
		}
		
		public SaveStyleDialog()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_textBoxName = new AdvancedTextBox();
			this.m_labelCaption = new AdvancedLabel();
			base.SuspendLayout();
			this.m_textBoxName.Location = new Point(29, 37);
			this.m_textBoxName.MaxLength = 32;
			this.m_textBoxName.Name = "m_textBoxName";
			this.m_textBoxName.Size = new Size(324, 20);
			this.m_textBoxName.TabIndex = 1;
			this.m_labelCaption.Location = new Point(26, 21);
			this.m_labelCaption.Name = "m_labelCaption";
			this.m_labelCaption.Size = new Size(307, 13);
			this.m_labelCaption.TabIndex = 0;
			this.m_labelCaption.Text = "Please enter style name";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(380, 162);
			base.Controls.Add(this.m_labelCaption);
			base.Controls.Add(this.m_textBoxName);
			base.Name = "SaveIDMStyleDialog";
			this.Text = "Save kitchen style";
			base.Controls.SetChildIndex(this.m_textBoxName, 0);
			base.Controls.SetChildIndex(this.m_labelCaption, 0);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
