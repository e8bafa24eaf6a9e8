/*
 * A dialog that gathers a name and description for a front-division template. One of the two
 * prepare methods proposes a name first, and FormResult copies both boxes into TemplateName and
 * TemplateDescription, which stay null until it runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace SanitaryBrowser
{
  public class FrontDivisionTemplateDialog : StandardDialog
  {
    private System.Windows.Forms.Label m_labelDescription;
    private AdvancedTextBox m_textBoxDescription;
    private AdvancedTextBox m_textBoxName;
    private System.Windows.Forms.Label m_labelName;
    private AdvancedPanel m_advancedPanelMain;
    private System.Windows.Forms.PictureBox m_pictureBoxPreview;
    private System.ComponentModel.Container components;

    public string TemplateName { get; private set; }

    public string TemplateDescription { get; private set; }

    public System.Drawing.Image Preview
    {
      // Reads the picture box each time rather than a stored copy.
      get { return this.m_pictureBoxPreview.Image; }
    }

    public FrontDivisionTemplateDialog()
    {
      this.InitializeComponent();
    }

    protected override void FormResult()
    {
      this.TemplateName = this.m_textBoxName.Text;
      this.TemplateDescription = this.m_textBoxDescription.Text;
    }

    public void InitializeFromDocument()
    {
      // Without a document the name box is given null; selecting all lets typing replace the
      // proposed name.
      this.m_textBoxName.Text = Get.Document?.FileName;
      this.m_textBoxName.SelectAll();
      this.m_textBoxDescription.Text = "";
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The window icon comes from the skin manager when the form loads.
      this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Form Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_labelDescription = new System.Windows.Forms.Label();
      this.m_textBoxDescription = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_labelName = new System.Windows.Forms.Label();
      this.m_advancedPanelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
      this.m_pictureBoxPreview = new System.Windows.Forms.PictureBox();
      this.m_advancedPanelMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPreview)).BeginInit();
      this.SuspendLayout();
      // 
      // m_labelDescription
      // 
      this.m_labelDescription.Location = new System.Drawing.Point(32, 138);
      this.m_labelDescription.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.m_labelDescription.Name = "m_labelDescription";
      this.m_labelDescription.Size = new System.Drawing.Size(288, 31);
      this.m_labelDescription.TabIndex = 5;
      this.m_labelDescription.Text = "Description";
      // 
      // m_textBoxDescription
      // 
      this.m_textBoxDescription.DrawHover = true;
      this.m_textBoxDescription.Location = new System.Drawing.Point(32, 173);
      this.m_textBoxDescription.Margin = new System.Windows.Forms.Padding(4);
      this.m_textBoxDescription.MinimumSize = new System.Drawing.Size(200, 20);
      this.m_textBoxDescription.Name = "m_textBoxDescription";
      this.m_textBoxDescription.Size = new System.Drawing.Size(396, 31);
      this.m_textBoxDescription.TabIndex = 1;
      // 
      // m_textBoxName
      // 
      this.m_textBoxName.AcceptsReturn = true;
      this.m_textBoxName.DrawHover = true;
      this.m_textBoxName.Location = new System.Drawing.Point(32, 65);
      this.m_textBoxName.Margin = new System.Windows.Forms.Padding(4);
      this.m_textBoxName.MinimumSize = new System.Drawing.Size(200, 20);
      this.m_textBoxName.Name = "m_textBoxName";
      this.m_textBoxName.Size = new System.Drawing.Size(396, 31);
      this.m_textBoxName.TabIndex = 0;
      // 
      // m_labelName
      // 
      this.m_labelName.Location = new System.Drawing.Point(32, 31);
      this.m_labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.m_labelName.Name = "m_labelName";
      this.m_labelName.Size = new System.Drawing.Size(176, 31);
      this.m_labelName.TabIndex = 4;
      this.m_labelName.Text = "Name";
      // 
      // m_advancedPanelMain
      // 
      this.m_advancedPanelMain.Advanced3DBorder = false;
      this.m_advancedPanelMain.BackColor = System.Drawing.SystemColors.Control;
      this.m_advancedPanelMain.BackColorGradient = System.Drawing.Color.White;
      this.m_advancedPanelMain.BottomBorder = false;
      this.m_advancedPanelMain.Controls.Add(this.m_pictureBoxPreview);
      this.m_advancedPanelMain.Controls.Add(this.m_labelName);
      this.m_advancedPanelMain.Controls.Add(this.m_labelDescription);
      this.m_advancedPanelMain.Controls.Add(this.m_textBoxDescription);
      this.m_advancedPanelMain.Controls.Add(this.m_textBoxName);
      this.m_advancedPanelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_advancedPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_advancedPanelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_advancedPanelMain.IgnoreSkin = false;
      this.m_advancedPanelMain.IsCurrent = false;
      this.m_advancedPanelMain.Location = new System.Drawing.Point(0, 0);
      this.m_advancedPanelMain.Margin = new System.Windows.Forms.Padding(6);
      this.m_advancedPanelMain.Name = "m_advancedPanelMain";
      this.m_advancedPanelMain.NeedPaintDeepness = false;
      this.m_advancedPanelMain.Size = new System.Drawing.Size(902, 378);
      this.m_advancedPanelMain.TabIndex = 0;
      this.m_advancedPanelMain.TopBorder = false;
      this.m_advancedPanelMain.UseGradient = false;
      // 
      // m_pictureBoxPreview
      // 
      this.m_pictureBoxPreview.Location = new System.Drawing.Point(458, 31);
      this.m_pictureBoxPreview.Margin = new System.Windows.Forms.Padding(4);
      this.m_pictureBoxPreview.Name = "m_pictureBoxPreview";
      this.m_pictureBoxPreview.Size = new System.Drawing.Size(408, 304);
      this.m_pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.m_pictureBoxPreview.TabIndex = 6;
      this.m_pictureBoxPreview.TabStop = false;
      // 
      // IDMAddFrontDivisionTemplateForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(902, 540);
      this.Controls.Add(this.m_advancedPanelMain);
      this.Margin = new System.Windows.Forms.Padding(24, 23, 24, 23);
      this.Name = "IDMAddFrontDivisionTemplateForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Front Division Template";
      this.Controls.SetChildIndex(this.m_advancedPanelMain, 0);
      this.m_advancedPanelMain.ResumeLayout(false);
      this.m_advancedPanelMain.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPreview)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Set only by PrepareNewTemplate; null until then.
    /// </summary>
    public IDMObject IDMObject { get; private set; }

    public void PrepareNewTemplate(IDMObject obj)
    {
      // obj is dereferenced before it is stored, so null throws and leaves IDMObject unchanged;
      // order number 12 proposes "New template 12".
      m_textBoxName.Text = "New template " + obj.OrderNumber;
      this.IDMObject = obj;
      m_textBoxName.SelectAll();
    }
  }
}
