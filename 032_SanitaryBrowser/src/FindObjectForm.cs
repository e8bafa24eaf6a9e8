/*
 * A dialog that lists every sanitary object from a database and lets the user narrow the list by
 * order number and description before confirming one. LoadDatabase has to run first: it fetches
 * all objects into SanitaryObjects and fills the list. After that, typing in either text box
 * rebuilds the list from that cached set through ProcessFilter. Each selection change shows the
 * item's thumbnail, brand and ID in the info panel, or a placeholder image. The caller reads
 * SelectedObject once the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary;

namespace SanitaryBrowser
{
  /// <summary>
  /// This dialog allows the user to search for a sanitary object out of a sanitary database
  /// </summary>
  public class FindObjectForm : PritezaDialog
  {
    // Values to be used for the corresponding controls
    AdvancedButton m_buttonFind;
    AdvancedButton m_buttonCancel;
    Label m_labelName;
    AdvancedTextBox m_textBoxOrderNumber;
    Label m_labelIndex;
    Label m_labelOrderNumber;
    AdvancedTextBox m_textBoxDescription;
    Label m_labelDescription;
    System.ComponentModel.Container components = null;
    private System.Windows.Forms.PictureBox m_pictureBox;
    private System.Windows.Forms.Panel m_panelSaniInfo;
    private System.Windows.Forms.Panel m_panelBottom;
    private System.Windows.Forms.Label m_labelManufacturer;
    private System.Windows.Forms.Label m_labelObjectName;
    private System.Windows.Forms.ListBox m_listBoxObjects;
    private AdvancedTextBox m_textBoxManufacturer;
    private AdvancedTextBox m_textBoxObjectName;
    private Image naInfoImage;

    #region CONSTRUCTORS AND DESTRUCTORS
    public FindObjectForm()
    {
      InitializeComponent();

      // Enter triggers Find and Escape triggers Cancel. The designer gives the Find button
      // DialogResult.OK, so it closes the dialog unless OnButton_Find overrides that.
      AcceptButton = m_buttonFind;
      CancelButton = m_buttonCancel;

      // A failure here is reported instead of thrown, so the dialog still opens, only without
      // icons or the placeholder image.
      try
      {
        LoadResources();
      }
      catch (Exception ex)
      {
        ErrorManager.Report("FindArtikleForm()", "Error loading resources", ex, "", true);
      }
      // Reloads the icons and placeholder image whenever the skin theme changes.
      Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
    }

    void OnSkinThemeChanged(object sender, EventArgs e)
    {
      LoadResources();
    }

    private void LoadResources()
    {
      m_buttonFind.Icon = Get.SkinManager.GetIconById(@"\Main\FindItem.ico", 32);
      m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
      naInfoImage = Get.SkinManager.GetImageById(@"\ImageListView\NA_big.jpg");
      // The placeholder is scaled to the picture box once here, so each selection or reset can
      // assign it directly.
      naInfoImage = ImageUtil.FitImageToScale(naInfoImage, m_pictureBox.Size);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if(components!=null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion

    #region COMPONENT DESIGNER GENERATED CODE
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
	    this.m_labelName = new System.Windows.Forms.Label();
	    this.m_buttonFind = new AdvancedButton();
	    this.m_buttonCancel = new AdvancedButton();
	    this.m_textBoxOrderNumber = new AdvancedTextBox();
	    this.m_labelIndex = new System.Windows.Forms.Label();
	    this.m_textBoxDescription = new AdvancedTextBox();
	    this.m_labelOrderNumber = new System.Windows.Forms.Label();
	    this.m_labelDescription = new System.Windows.Forms.Label();
	    this.m_pictureBox = new System.Windows.Forms.PictureBox();
	    this.m_panelSaniInfo = new System.Windows.Forms.Panel();
	    this.m_panelBottom = new System.Windows.Forms.Panel();
	    this.m_labelManufacturer = new System.Windows.Forms.Label();
	    this.m_labelObjectName = new System.Windows.Forms.Label();
	    this.m_textBoxManufacturer = new AdvancedTextBox();
	    this.m_textBoxObjectName = new AdvancedTextBox();
	    this.m_listBoxObjects = new System.Windows.Forms.ListBox();
	    ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
	    this.m_panelSaniInfo.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // m_labelName
	    // 
	    this.m_labelName.Location = new System.Drawing.Point(16, 4);
	    this.m_labelName.Name = "m_labelName";
	    this.m_labelName.Size = new System.Drawing.Size(403, 32);
	    this.m_labelName.TabIndex = 6;
	    this.m_labelName.Text = "Type the first few letters the word you\'re looking for";
	    this.m_labelName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
	    // 
	    // m_buttonFind
	    // 
	    this.m_buttonFind.AdvancedMode = false;
	    this.m_buttonFind.AutoCheck = false;
	    this.m_buttonFind.BackColor = System.Drawing.Color.Transparent;
	    this.m_buttonFind.BackColorGradient = System.Drawing.Color.White;
	    this.m_buttonFind.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
	    this.m_buttonFind.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
	    this.m_buttonFind.BottomColorGradient = System.Drawing.Color.Empty;
	    this.m_buttonFind.Checked = false;
	    this.m_buttonFind.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
	    this.m_buttonFind.Description = "";
	    this.m_buttonFind.DialogResult = System.Windows.Forms.DialogResult.OK;
	    this.m_buttonFind.DisabledIcon = null;
	    this.m_buttonFind.Dock = System.Windows.Forms.DockStyle.Right;
	    this.m_buttonFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	    this.m_buttonFind.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
	    this.m_buttonFind.Icon = null;
	    this.m_buttonFind.IconMouseDown = null;
	    this.m_buttonFind.IconMouseOver = null;
	    this.m_buttonFind.Location = new System.Drawing.Point(347, 444);
	    this.m_buttonFind.Name = "m_buttonFind";
	    this.m_buttonFind.Orientation = System.Windows.Forms.Orientation.Horizontal;
	    this.m_buttonFind.ShowDialogIndicator = false;
	    this.m_buttonFind.ShowSettingsIndicator = false;
	    this.m_buttonFind.Size = new System.Drawing.Size(72, 72);
	    this.m_buttonFind.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
	    this.m_buttonFind.TabIndex = 4;
	    this.m_buttonFind.Text = "Find";
	    this.m_buttonFind.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
	    this.m_buttonFind.TextOffset = 0;
	    this.m_buttonFind.UseVisualStyleBackColor = false;
	    this.m_buttonFind.Click += new System.EventHandler(this.OnButton_Find);
	    // 
	    // m_buttonCancel
	    // 
	    this.m_buttonCancel.AdvancedMode = false;
	    this.m_buttonCancel.AutoCheck = false;
	    this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
	    this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
	    this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
	    this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
	    this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
	    this.m_buttonCancel.Checked = false;
	    this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
	    this.m_buttonCancel.Description = "";
	    this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	    this.m_buttonCancel.DisabledIcon = null;
	    this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
	    this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	    this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
	    this.m_buttonCancel.Icon = null;
	    this.m_buttonCancel.IconMouseDown = null;
	    this.m_buttonCancel.IconMouseOver = null;
	    this.m_buttonCancel.Location = new System.Drawing.Point(269, 444);
	    this.m_buttonCancel.Name = "m_buttonCancel";
	    this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
	    this.m_buttonCancel.ShowDialogIndicator = false;
	    this.m_buttonCancel.ShowSettingsIndicator = false;
	    this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
	    this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
	    this.m_buttonCancel.TabIndex = 5;
	    this.m_buttonCancel.Text = "Cancel";
	    this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
	    this.m_buttonCancel.TextOffset = 0;
	    this.m_buttonCancel.UseVisualStyleBackColor = false;
	    // 
	    // m_textBoxOrderNumber
	    // 
	    this.m_textBoxOrderNumber.Location = new System.Drawing.Point(19, 64);
	    this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
	    this.m_textBoxOrderNumber.Size = new System.Drawing.Size(200, 20);
	    this.m_textBoxOrderNumber.TabIndex = 0;
	    this.m_textBoxOrderNumber.TextChanged += new System.EventHandler(this.OnTextBoxOrderNumber_TextChanged);
	    // 
	    // m_labelIndex
	    // 
	    this.m_labelIndex.Location = new System.Drawing.Point(40, 575);
	    this.m_labelIndex.Name = "m_labelIndex";
	    this.m_labelIndex.Size = new System.Drawing.Size(344, 32);
	    this.m_labelIndex.TabIndex = 6;
	    this.m_labelIndex.Text = "2. Click the index entry you want and then click Find";
	    this.m_labelIndex.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
	    // 
	    // m_textBoxDescription
	    // 
	    this.m_textBoxDescription.Location = new System.Drawing.Point(219, 64);
	    this.m_textBoxDescription.Name = "m_textBoxDescription";
	    this.m_textBoxDescription.Size = new System.Drawing.Size(200, 20);
	    this.m_textBoxDescription.TabIndex = 1;
	    this.m_textBoxDescription.TextChanged += new System.EventHandler(this.OnTextBoxDescription_TextChanged);
	    // 
	    // m_labelOrderNumber
	    // 
	    this.m_labelOrderNumber.Location = new System.Drawing.Point(16, 45);
	    this.m_labelOrderNumber.Name = "m_labelOrderNumber";
	    this.m_labelOrderNumber.Size = new System.Drawing.Size(192, 16);
	    this.m_labelOrderNumber.TabIndex = 7;
	    this.m_labelOrderNumber.Text = "Order number:";
	    this.m_labelOrderNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
	    // 
	    // m_labelDescription
	    // 
	    this.m_labelDescription.Location = new System.Drawing.Point(216, 45);
	    this.m_labelDescription.Name = "m_labelDescription";
	    this.m_labelDescription.Size = new System.Drawing.Size(192, 16);
	    this.m_labelDescription.TabIndex = 8;
	    this.m_labelDescription.Text = "Description:";
	    this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
	    // 
	    // m_pictureBox
	    // 
	    this.m_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.m_pictureBox.Location = new System.Drawing.Point(19, 312);
	    this.m_pictureBox.Name = "m_pictureBox";
	    this.m_pictureBox.Size = new System.Drawing.Size(120, 120);
	    this.m_pictureBox.TabIndex = 8;
	    this.m_pictureBox.TabStop = false;
	    // 
	    // m_panelSaniInfo
	    // 
	    this.m_panelSaniInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    this.m_panelSaniInfo.Controls.Add(this.m_labelManufacturer);
	    this.m_panelSaniInfo.Controls.Add(this.m_labelObjectName);
	    this.m_panelSaniInfo.Controls.Add(this.m_textBoxManufacturer);
	    this.m_panelSaniInfo.Controls.Add(this.m_textBoxObjectName);
	    this.m_panelSaniInfo.Location = new System.Drawing.Point(147, 312);
	    this.m_panelSaniInfo.Name = "m_panelSaniInfo";
	    this.m_panelSaniInfo.Size = new System.Drawing.Size(272, 120);
	    this.m_panelSaniInfo.TabIndex = 3;
	    // 
	    // m_panelBottom
	    // 
	    this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
	    this.m_panelBottom.Controls.Add(this.m_buttonCancel);
	    this.m_panelBottom.Controls.Add(this.m_buttonFind);
	    this.m_panelBottom.Location = new System.Drawing.Point(147, 72);
	    this.m_panelBottom.Name = "m_panelBottom";
	    this.m_panelBottom.Size = new System.Drawing.Size(272, 72);
	    this.m_panelBottom.TabIndex = 3;
	    // 
	    // m_labelManufacturer
	    // 
	    this.m_labelManufacturer.Location = new System.Drawing.Point(17, 14);
	    this.m_labelManufacturer.Name = "m_labelManufacturer";
	    this.m_labelManufacturer.Size = new System.Drawing.Size(166, 16);
	    this.m_labelManufacturer.TabIndex = 2;
	    this.m_labelManufacturer.Text = "Manufacturer:";
	    this.m_labelManufacturer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // m_labelObjectName
	    // 
	    this.m_labelObjectName.Location = new System.Drawing.Point(17, 62);
	    this.m_labelObjectName.Name = "m_labelObjectName";
	    this.m_labelObjectName.Size = new System.Drawing.Size(178, 16);
	    this.m_labelObjectName.TabIndex = 3;
	    this.m_labelObjectName.Text = "Object name:";
	    this.m_labelObjectName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	    // 
	    // m_textBoxManufacturer
	    // 
	    this.m_textBoxManufacturer.Location = new System.Drawing.Point(20, 33);
	    this.m_textBoxManufacturer.Name = "m_textBoxManufacturer";
	    this.m_textBoxManufacturer.ReadOnly = true;
	    this.m_textBoxManufacturer.Size = new System.Drawing.Size(233, 20);
	    this.m_textBoxManufacturer.TabIndex = 0;
	    // 
	    // m_textBoxObjectName
	    // 
	    this.m_textBoxObjectName.Location = new System.Drawing.Point(20, 81);
	    this.m_textBoxObjectName.Name = "m_textBoxObjectName";
	    this.m_textBoxObjectName.ReadOnly = true;
	    this.m_textBoxObjectName.Size = new System.Drawing.Size(233, 20);
	    this.m_textBoxObjectName.TabIndex = 1;
	    // 
	    // m_listBoxObjects
	    // 
	    this.m_listBoxObjects.Location = new System.Drawing.Point(19, 88);
	    this.m_listBoxObjects.Name = "m_listBoxObjects";
	    this.m_listBoxObjects.Size = new System.Drawing.Size(400, 212);
	    this.m_listBoxObjects.Sorted = true;
	    this.m_listBoxObjects.TabIndex = 2;
	    this.m_listBoxObjects.SelectedIndexChanged += new System.EventHandler(this.OnListBox_SelectedIndexChanged);
	    this.m_listBoxObjects.DoubleClick += new System.EventHandler(this.OnListBox_DoubleClick);
	    // 
	    // FindArtikleForm
	    // 
	    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(227)))), ((int)(((byte)(224)))));
	    this.ClientSize = new System.Drawing.Size(434, 528);
	    this.Controls.Add(this.m_listBoxObjects);
	    this.Controls.Add(this.m_panelSaniInfo);
	    this.Controls.Add(this.m_panelBottom);
	    this.Controls.Add(this.m_pictureBox);
	    this.Controls.Add(this.m_labelIndex);
	    this.Controls.Add(this.m_textBoxOrderNumber);
	    this.Controls.Add(this.m_labelName);
	    this.Controls.Add(this.m_textBoxDescription);
	    this.Controls.Add(this.m_labelOrderNumber);
	    this.Controls.Add(this.m_labelDescription);
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
	    this.Name = "FindArtikleForm";
	    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	    this.Text = "Find";
	    ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
	    this.m_panelSaniInfo.ResumeLayout(false);
	    this.m_panelSaniInfo.PerformLayout();
	    this.ResumeLayout(false);
	    this.PerformLayout();
    }
    #endregion

    #region BUTTON EVENTS

    // Checks if something is selected and if so closes dialog
    private void OnButton_Find(object sender, System.EventArgs e)
    {
      // The Find button's DialogResult.OK would close the dialog on its own. Setting None keeps
      // the dialog open while nothing is selected, for example when the filters match no item.
      if (SelectedObject == null)
      {
        DialogResult = DialogResult.None;
        return;
      }
      Close();
    }
    #endregion




    /// <summary>
    /// All sanitary items
    /// </summary>
    private List<ISanitary> SanitaryObjects
    {
      get;
      set;
    }

    /// <summary>
    /// Sets the sanitary database whose items the dialog should display
    /// </summary>
    /// <param name="db"></param>
    public void LoadDatabase(ISanitaryDatabase db)
    {
      // Clears the preview first, so details from a previously shown item do not stay visible.
      ResetImageAndSaniInfo();
      if (db == null)
      {
        m_listBoxObjects.Items.Clear();
        return;
      }
      PerformSearch(db);
      m_textBoxOrderNumber.Focus();
    }

    /// <summary>
    /// Performs a new search, fills the list
    /// </summary>
    /// <param name="db"></param>
    private void PerformSearch(ISanitaryDatabase db)
    {
      // This full, unfiltered set is kept because every filter pass starts from it, not from what
      // the list currently shows.
      SanitaryObjects = SanitaryDataAccess.Instance.GetSanitaryObjects(db);
      m_listBoxObjects.BeginUpdate();
      m_listBoxObjects.Items.Clear();
      foreach (ISanitary sani in SanitaryObjects)
      {
        m_listBoxObjects.Items.Add(sani);
      }
      m_listBoxObjects.EndUpdate();
      // If either box held text, clearing it fires TextChanged, and ProcessFilter then runs with
      // empty filters and lists every item again.
      m_textBoxOrderNumber.Text = "";
      m_textBoxDescription.Text = "";

      if (m_listBoxObjects.Items.Count > 0)
      {
        // Setting the index fires SelectedIndexChanged, which fills the preview. The list is
        // Sorted, so index 0 is the first item in sort order, not the first one from the database.
        m_listBoxObjects.SelectedIndex = 0; //Select first index by default
      }
    }

    /// <summary>
    /// Returns the selected item of the main list
    /// </summary>
    public ISanitary SelectedObject
    {
      get { return m_listBoxObjects.SelectedItem as ISanitary; }
    }

    /// <summary>
    /// The textbox to enter a order number in
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnTextBoxOrderNumber_TextChanged(object sender, EventArgs e)
    {
      ProcessFilter();
    }

    /// <summary>
    /// The textbox to enter a description in
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnTextBoxDescription_TextChanged(object sender, EventArgs e)
    {
      ProcessFilter();
    }

    private void ProcessFilter()
    {
      // Stays null until LoadDatabase has run with a database, so typing before that does nothing.
      if (SanitaryObjects == null)
      {
        return;
      }

      // Both filters and the descriptions are lowercased with the invariant culture and the
      // filters are trimmed, so the description match is a case-insensitive substring test. For
      // example, "bath" matches "Bathtub 170".
      string orderNumber = m_textBoxOrderNumber.Text.ToLower(CultureInfo.InvariantCulture).Trim();
      string description = m_textBoxDescription.Text.ToLower(CultureInfo.InvariantCulture).Trim();

      List<ISanitary> s = new List<ISanitary>();
      foreach (ISanitary sani in SanitaryObjects)
      {
        // The nested conditions mean an item must pass both filters. An empty filter lets every
        // item through.
        if (String.IsNullOrEmpty(description) || sani.Description.ToLower(CultureInfo.InvariantCulture).IndexOf(description) >= 0)
        {
          if (String.IsNullOrEmpty(orderNumber) || SanitaryUtil.ObjectHasEqualOrSimilarOrderNumber(sani, orderNumber))
          {
            s.Add(sani);
          }
        }
      }
      // fill the list

      m_listBoxObjects.Items.Clear();
      m_listBoxObjects.BeginUpdate();

      foreach (ISanitary sani in s)
      {
        m_listBoxObjects.Items.Add(sani);
      }

      m_listBoxObjects.EndUpdate();

      // When nothing matches, the list stays empty with no selection, so Find keeps the dialog
      // open.
      if (m_listBoxObjects.Items.Count > 0)
      {
        m_listBoxObjects.SelectedIndex = 0; //Select first index by default
      }
    }

    /// <summary>
    /// If a new index entry was selected, display the info for the related sanitary item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // An index of -1 means nothing is selected, for instance after the list has been cleared.
      if (m_listBoxObjects.SelectedIndex == -1)
      {
        ResetImageAndSaniInfo();
        return;
      }
      ISanitary sani = m_listBoxObjects.SelectedItem as ISanitary;
      if (sani == null)
      {
        ResetImageAndSaniInfo();
        return;
      }

      //Load sani image 
      try
      {
        // Any failure to load the thumbnail, such as a missing file or bad data, falls back to the
        // placeholder, so selecting an item still works.
        Image img = ImageUtil.DecodeVsJpeg(sani.ThumbnailFileName, true);
        img = ImageUtil.FitImageToScale(img, m_pictureBox.Size);
        m_pictureBox.Image = img;
      }
      catch (Exception)
      {
        m_pictureBox.Image = naInfoImage;
      }

      //Fill fields with sani info
      m_textBoxManufacturer.Text = sani.BrandName;
      // ObjectID "WC-12" with description "Wall toilet" is shown as "WC-12  [Wall toilet]".
      m_textBoxObjectName.Text = sani.ObjectID + "  [" + sani.Description + "]";
    }

    /// <summary>
    /// Resets image and all text fields for sani info
    /// </summary>
    private void ResetImageAndSaniInfo()
    {
      // Shared by LoadDatabase and the selection handler whenever no valid item is selected.
      m_pictureBox.Image = naInfoImage;
      m_textBoxManufacturer.Text = "";
      m_textBoxObjectName.Text = "";
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Sets the window icon once the form loads.
      this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
    }

    private void OnListBox_DoubleClick(object sender, EventArgs e)
    {
      // Sets OK explicitly, then reuses the Find check. If nothing is selected, that check turns
      // the result back into None.
      DialogResult = DialogResult.OK;
      OnButton_Find(this, e);
    }
  }
}
