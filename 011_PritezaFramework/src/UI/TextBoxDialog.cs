/*
 * Modal prompt with a label and a text box. The static Show sets the title, prompt and initial
 * text, selects the whole text and focuses the box before showing the dialog. It returns the
 * dialog result and hands back the text through an out parameter.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
  public class TextBoxDialog : StandardDialog
  {
    private IContainer components;

    private Label m_label;

    private TextBox m_textBox;

    /// <summary>
    /// Constructor
    /// </summary>
    public TextBoxDialog()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Show method
    /// </summary>
    public static DialogResult Show(string title, string text, string textBoxText, out string enteredText)
    {
      var dlg = new TextBoxDialog();
      dlg.Text = title;
      dlg.m_label.Text = text;
      dlg.m_textBox.Text = textBoxText;

      dlg.m_textBox.SelectAll();
      dlg.ActiveControl = dlg.m_textBox;

      var result = dlg.ShowDialog();
      // Read after the dialog closes, so the text is returned whichever button closed it.
      enteredText = dlg.m_textBox.Text;
      return result;
    }

    public void Show()
    {
    }

    /// <summary>
    /// IDisposable support for object disposal.
    /// </summary>
    /// <param name="disposing">true if disposing</param>
    protected override void Dispose(bool disposing)
    {
      // The components container is only disposed on explicit disposal, and only if it was
      // created.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer support method
    /// </summary>
    private void InitializeComponent()
    {
      this.m_label = new System.Windows.Forms.Label();
      this.m_textBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // m_label
      // 
      this.m_label.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
      this.m_label.Location = new System.Drawing.Point(12, 18);
      this.m_label.Name = "m_label";
      this.m_label.Size = new System.Drawing.Size(344, 26);
      this.m_label.TabIndex = 0;
      this.m_label.Text = "Please enter the new name:";
      this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_textBox
      // 
      this.m_textBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
      this.m_textBox.Location = new System.Drawing.Point(15, 47);
      this.m_textBox.Name = "m_textBox";
      this.m_textBox.Size = new System.Drawing.Size(341, 20);
      this.m_textBox.TabIndex = 1;
      // 
      // TextBoxDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(370, 211);
      this.Controls.Add(this.m_textBox);
      this.Controls.Add(this.m_label);
      this.MinimumSize = new System.Drawing.Size(284, 213);
      this.Name = "TextBoxDialog";
      this.Text = "TextBoxDialog";
      this.Controls.SetChildIndex(this.m_label, 0);
      this.Controls.SetChildIndex(this.m_textBox, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
