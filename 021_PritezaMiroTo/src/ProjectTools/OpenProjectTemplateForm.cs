/*
 * A dialog built on StandardDialog that shows text in one rich text box. Callers push the text in
 * through the write-only LogText property, and can keep a template path on the dialog.
 * InitializeComponent builds the box and the icon, and InitForm sets the window title.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.MiroTo.Properties;
using Priteza.Framework.Edition;

namespace Priteza.MiroTo.ProjectTools
{
	public class OpenProjectTemplateForm : StandardDialog
	{
        #region Private Member Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox m_textBox;
        #endregion Private Member Variables

        #region Constructors
        public OpenProjectTemplateForm()
		{
			InitializeComponent();
		}
        #endregion Constructors

        #region Public Properties
        public string LogText
        {
            // The property has no getter, so the text cannot be read back through it. Each set
            // replaces the box's whole content rather than appending to it.
            set { m_textBox.Text = value; }
        }

        protected override void InitForm()
        {
            base.InitForm();
            // InitializeComponent assigns a different, English title. The window shows whichever
            // of the two assignments runs last.
            Text = "Создать проект из шаблона";
        }
        #endregion Public Properties

        #region Private Methods

        public string TemplatePath { get; set; }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenProjectTemplateForm));
            this.m_textBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_textBox
            // 
            this.m_textBox.Location = new System.Drawing.Point(12, 39);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.Size = new System.Drawing.Size(570, 261);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.Text = "";
            // 
            // OpenProjectTemplateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 411);
            this.Controls.Add(this.m_textBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OpenProjectTemplateForm";
            this.Text = "Create project from template";
            this.Controls.SetChildIndex(this.m_textBox, 0);
            this.ResumeLayout(false);

        }
		#endregion Windows Form Designer generated code

        #endregion Private Methods
    }
}
