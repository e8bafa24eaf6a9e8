using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Util;
using WPFControls.PanoramaViewer;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Panorama;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.OnlineServices
{
 public class SelectPreviewDialog : PritezaDialog
 {
  private PictureBox m_imageBoxPreview;
  private AdvancedPanel m_panelBottom;
  private ListViewEx m_listViewPreviews;
  private AdvancedButton m_buttonSave;
  private AdvancedButton m_buttonCancel;
  private System.ComponentModel.IContainer components = null;
  private PanoramaPreviewGenerator m_panoramaPreviewGenerator;
  private List<Image> m_generatedPreviewImageCache = new List<Image>();
  private ImageList m_imageListPreview;
  private string m_pathToFile;
  private float m_verticalShift = 0.2f;
  private float m_horizontalShift = 0.0f;
  private Label m_labelSelectedPreview;
  private AdvancedButton m_buttonSelectPreviewFromFile;
  private SeparatedGroupBox m_groupBoxMove;
  private Label m_labelZoom;
  private AdvancedButton m_buttonZoomOut;
  private AdvancedButton m_buttonZoomIn;
  private AdvancedButton m_buttonMoveUp;
  private AdvancedButton m_buttonMoveDown;
  private AdvancedButton m_buttonMoveRight;
  private AdvancedButton m_buttonMoveLeft;
  private AdvancedButton m_buttonMoveReset;
  private PreviewParameters m_inUsePreviewParameters;

  public PanoramaFile PanoramaFile
  {
   get { return m_panoramaFile; }
   set
   {
    if (m_panoramaFile == value)
     return;
    m_panoramaFile = value;
    if (m_panoramaFile != null && m_panoramaFile.Variations.Count > 0)
    {
     PanoramaImagesSet imagesSet = m_panoramaFile.Variations[0].GetImages();
     m_panoramaPreviewGenerator = new PanoramaPreviewGenerator(imagesSet);
    }
   }
  }

  PanoramaFile m_panoramaFile;

  public string PathToFile
  {
   get { return m_pathToFile; }
   set { m_pathToFile = value; }
  }

  public SelectPreviewDialog()
  {
   InitializeComponent();
  }

  protected override void OnVisibleChanged(EventArgs e)
  {
   base.OnVisibleChanged(e);
   if (Visible)
   {
    this.BringToFront();
   }
  }

  protected override void Dispose(bool disposing)
  {
   foreach (var image in m_generatedPreviewImageCache)
    image.Dispose();
   try
   {
    m_listViewPreviews.Clear();
    for (int i = 0; i < m_imageListPreview.Images.Count; i++)
     m_imageListPreview.Images[i].Dispose();
    m_imageListPreview.Images.Clear();
    m_generatedPreviewImageCache.Clear();
   }
   catch
   {
   }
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
   this.components = new System.ComponentModel.Container();
   this.m_buttonSave = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
   this.m_listViewPreviews = new Priteza.Framework.Skin.Controls.ListViewEx();
   this.m_imageListPreview = new System.Windows.Forms.ImageList(this.components);
   this.m_imageBoxPreview = new System.Windows.Forms.PictureBox();
   this.m_labelSelectedPreview = new System.Windows.Forms.Label();
   this.m_buttonSelectPreviewFromFile = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_groupBoxMove = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
   this.m_labelZoom = new System.Windows.Forms.Label();
   this.m_buttonZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonMoveUp = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonMoveDown = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonMoveRight = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonMoveLeft = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_buttonMoveReset = new Priteza.Framework.Skin.Controls.AdvancedButton();
   this.m_panelBottom.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.m_imageBoxPreview)).BeginInit();
   this.m_groupBoxMove.SuspendLayout();
   this.SuspendLayout();
   //
   // m_buttonSave
   //
   this.m_buttonSave.AdvancedMode = false;
   this.m_buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.m_buttonSave.AutoCheck = false;
   this.m_buttonSave.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonSave.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonSave.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonSave.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonSave.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonSave.Checked = false;
   this.m_buttonSave.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonSave.Description = "";
   this.m_buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
   this.m_buttonSave.DisabledIcon = null;
   this.m_buttonSave.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonSave.Icon = null;
   this.m_buttonSave.IconMouseDown = null;
   this.m_buttonSave.IconMouseOver = null;
   this.m_buttonSave.Location = new System.Drawing.Point(997, 4);
   this.m_buttonSave.Name = "m_buttonSave";
   this.m_buttonSave.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonSave.ShowDialogIndicator = false;
   this.m_buttonSave.ShowSettingsIndicator = false;
   this.m_buttonSave.Size = new System.Drawing.Size(77, 68);
   this.m_buttonSave.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonSave.TabIndex = 1;
   this.m_buttonSave.Text = "Save";
   this.m_buttonSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
   this.m_buttonSave.TextOffset = 0;
   this.m_buttonSave.UseVisualStyleBackColor = false;
   this.m_buttonSave.Click += new System.EventHandler(this.m_buttonSave_Click);
   //
   // m_buttonCancel
   //
   this.m_buttonCancel.AdvancedMode = false;
   this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
   this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonCancel.Icon = null;
   this.m_buttonCancel.IconMouseDown = null;
   this.m_buttonCancel.IconMouseOver = null;
   this.m_buttonCancel.Location = new System.Drawing.Point(917, 4);
   this.m_buttonCancel.Name = "m_buttonCancel";
   this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonCancel.ShowDialogIndicator = false;
   this.m_buttonCancel.ShowSettingsIndicator = false;
   this.m_buttonCancel.Size = new System.Drawing.Size(77, 68);
   this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonCancel.TabIndex = 0;
   this.m_buttonCancel.Text = "Cancel";
   this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
   this.m_buttonCancel.TextOffset = 0;
   this.m_buttonCancel.UseVisualStyleBackColor = false;
   this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
   //
   // m_panelBottom
   //
   this.m_panelBottom.Advanced3DBorder = false;
   this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
   this.m_panelBottom.Controls.Add(this.m_buttonSave);
   this.m_panelBottom.Controls.Add(this.m_buttonCancel);
   this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
   this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_panelBottom.IsCurrent = false;
   this.m_panelBottom.Location = new System.Drawing.Point(0, 739);
   this.m_panelBottom.Name = "m_panelBottom";
   this.m_panelBottom.NeedPaintDeepness = false;
   this.m_panelBottom.Size = new System.Drawing.Size(1086, 84);
   this.m_panelBottom.TabIndex = 4;
   this.m_panelBottom.UseGradient = false;
   //
   // m_listViewPreviews
   //
   this.m_listViewPreviews.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
     | System.Windows.Forms.AnchorStyles.Left)
     | System.Windows.Forms.AnchorStyles.Right)));
   this.m_listViewPreviews.BottomTextMargin = 1;
   this.m_listViewPreviews.GradientLightenPercentage = 50;
   this.m_listViewPreviews.HideSelectionAdvanced = true;
   this.m_listViewPreviews.LargeImageList = this.m_imageListPreview;
   this.m_listViewPreviews.Location = new System.Drawing.Point(330, 32);
   this.m_listViewPreviews.MultiSelect = false;
   this.m_listViewPreviews.NAImg = null;
   this.m_listViewPreviews.Name = "m_listViewPreviews";
   this.m_listViewPreviews.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
   this.m_listViewPreviews.Size = new System.Drawing.Size(744, 701);
   this.m_listViewPreviews.TabIndex = 1;
   this.m_listViewPreviews.TopImageMargin = 5;
   this.m_listViewPreviews.UseCompatibleStateImageBehavior = false;
   this.m_listViewPreviews.SelectedIndexChanged += new System.EventHandler(this.m_listViewPreviews_SelectedIndexChanged);
   //
   // m_imageListPreview
   //
   this.m_imageListPreview.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
   this.m_imageListPreview.ImageSize = new System.Drawing.Size(200, 200);
   this.m_imageListPreview.TransparentColor = System.Drawing.Color.Transparent;
   //
   // m_imageBoxPreview
   //
   this.m_imageBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
   this.m_imageBoxPreview.Location = new System.Drawing.Point(15, 32);
   this.m_imageBoxPreview.Name = "m_pictureBoxPreview";
   this.m_imageBoxPreview.Size = new System.Drawing.Size(300, 300);
   this.m_imageBoxPreview.TabIndex = 15;
   this.m_imageBoxPreview.TabStop = false;
   //
   // m_labelSelectedPreview
   //
   this.m_labelSelectedPreview.Location = new System.Drawing.Point(15, 7);
   this.m_labelSelectedPreview.Name = "m_labelSelectedPreview";
   this.m_labelSelectedPreview.Size = new System.Drawing.Size(300, 20);
   this.m_labelSelectedPreview.TabIndex = 0;
   this.m_labelSelectedPreview.Text = "Selected Preview:";
   this.m_labelSelectedPreview.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
   //
   // m_buttonSelectPreviewFromFile
   //
   this.m_buttonSelectPreviewFromFile.AdvancedMode = false;
   this.m_buttonSelectPreviewFromFile.AutoCheck = false;
   this.m_buttonSelectPreviewFromFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonSelectPreviewFromFile.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonSelectPreviewFromFile.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonSelectPreviewFromFile.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonSelectPreviewFromFile.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonSelectPreviewFromFile.Checked = false;
   this.m_buttonSelectPreviewFromFile.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonSelectPreviewFromFile.Description = "";
   this.m_buttonSelectPreviewFromFile.DisabledIcon = null;
   this.m_buttonSelectPreviewFromFile.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonSelectPreviewFromFile.Icon = null;
   this.m_buttonSelectPreviewFromFile.IconMouseDown = null;
   this.m_buttonSelectPreviewFromFile.IconMouseOver = null;
   this.m_buttonSelectPreviewFromFile.Location = new System.Drawing.Point(15, 485);
   this.m_buttonSelectPreviewFromFile.Name = "m_buttonSelectPreviewFromFile";
   this.m_buttonSelectPreviewFromFile.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonSelectPreviewFromFile.ShowDialogIndicator = false;
   this.m_buttonSelectPreviewFromFile.ShowSettingsIndicator = false;
   this.m_buttonSelectPreviewFromFile.Size = new System.Drawing.Size(300, 44);
   this.m_buttonSelectPreviewFromFile.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalTextImage;
   this.m_buttonSelectPreviewFromFile.TabIndex = 3;
   this.m_buttonSelectPreviewFromFile.Text = "Select preview from file";
   this.m_buttonSelectPreviewFromFile.TextOffset = 0;
   this.m_buttonSelectPreviewFromFile.UseVisualStyleBackColor = true;
   this.m_buttonSelectPreviewFromFile.Visible = false;
   //
   // m_groupBoxMove
   //
   this.m_groupBoxMove.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_groupBoxMove.BottomBorderImage = null;
   this.m_groupBoxMove.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.TextStitched;
   this.m_groupBoxMove.Controls.Add(this.m_labelZoom);
   this.m_groupBoxMove.Controls.Add(this.m_buttonZoomOut);
   this.m_groupBoxMove.Controls.Add(this.m_buttonZoomIn);
   this.m_groupBoxMove.Controls.Add(this.m_buttonMoveUp);
   this.m_groupBoxMove.Controls.Add(this.m_buttonMoveDown);
   this.m_groupBoxMove.Controls.Add(this.m_buttonMoveRight);
   this.m_groupBoxMove.Controls.Add(this.m_buttonMoveLeft);
   this.m_groupBoxMove.Controls.Add(this.m_buttonMoveReset);
   this.m_groupBoxMove.DrawLeftLine = false;
   this.m_groupBoxMove.Location = new System.Drawing.Point(15, 338);
   this.m_groupBoxMove.Name = "m_groupBoxMove";
   this.m_groupBoxMove.Size = new System.Drawing.Size(300, 141);
   this.m_groupBoxMove.TabIndex = 2;
   this.m_groupBoxMove.TabStop = false;
   this.m_groupBoxMove.Text = "Modify Preview Image";
   this.m_groupBoxMove.TopBorderImage = null;
   this.m_groupBoxMove.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.TextStitched;
   //
   // m_labelZoom
   //
   this.m_labelZoom.Location = new System.Drawing.Point(44, 28);
   this.m_labelZoom.Name = "m_labelZoom";
   this.m_labelZoom.Size = new System.Drawing.Size(128, 29);
   this.m_labelZoom.TabIndex = 0;
   this.m_labelZoom.Text = "Zoom";
   this.m_labelZoom.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
   //
   // m_buttonZoomOut
   //
   this.m_buttonZoomOut.AdvancedMode = false;
   this.m_buttonZoomOut.AutoCheck = false;
   this.m_buttonZoomOut.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonZoomOut.Checked = false;
   this.m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonZoomOut.Description = "";
   this.m_buttonZoomOut.DisabledIcon = null;
   this.m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonZoomOut.Icon = null;
   this.m_buttonZoomOut.IconMouseDown = null;
   this.m_buttonZoomOut.IconMouseOver = null;
   this.m_buttonZoomOut.Location = new System.Drawing.Point(80, 60);
   this.m_buttonZoomOut.Name = "m_buttonZoomOut";
   this.m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonZoomOut.ShowDialogIndicator = false;
   this.m_buttonZoomOut.ShowSettingsIndicator = false;
   this.m_buttonZoomOut.Size = new System.Drawing.Size(32, 32);
   this.m_buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonZoomOut.TabIndex = 2;
   this.m_buttonZoomOut.TabStop = false;
   this.m_buttonZoomOut.TextOffset = 0;
   this.m_buttonZoomOut.UseVisualStyleBackColor = false;
   this.m_buttonZoomOut.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // m_buttonZoomIn
   //
   this.m_buttonZoomIn.AdvancedMode = false;
   this.m_buttonZoomIn.AutoCheck = false;
   this.m_buttonZoomIn.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonZoomIn.Checked = false;
   this.m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonZoomIn.Description = "";
   this.m_buttonZoomIn.DisabledIcon = null;
   this.m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonZoomIn.Icon = null;
   this.m_buttonZoomIn.IconMouseDown = null;
   this.m_buttonZoomIn.IconMouseOver = null;
   this.m_buttonZoomIn.Location = new System.Drawing.Point(46, 60);
   this.m_buttonZoomIn.Name = "m_buttonZoomIn";
   this.m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonZoomIn.ShowDialogIndicator = false;
   this.m_buttonZoomIn.ShowSettingsIndicator = false;
   this.m_buttonZoomIn.Size = new System.Drawing.Size(32, 32);
   this.m_buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonZoomIn.TabIndex = 1;
   this.m_buttonZoomIn.TabStop = false;
   this.m_buttonZoomIn.TextOffset = 0;
   this.m_buttonZoomIn.UseVisualStyleBackColor = false;
   this.m_buttonZoomIn.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // m_buttonMoveUp
   //
   this.m_buttonMoveUp.AdvancedMode = false;
   this.m_buttonMoveUp.AutoCheck = false;
   this.m_buttonMoveUp.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonMoveUp.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonMoveUp.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveUp.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveUp.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonMoveUp.Checked = false;
   this.m_buttonMoveUp.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonMoveUp.Description = "";
   this.m_buttonMoveUp.DisabledIcon = null;
   this.m_buttonMoveUp.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonMoveUp.Icon = null;
   this.m_buttonMoveUp.IconMouseDown = null;
   this.m_buttonMoveUp.IconMouseOver = null;
   this.m_buttonMoveUp.Location = new System.Drawing.Point(178, 28);
   this.m_buttonMoveUp.Name = "m_buttonMoveUp";
   this.m_buttonMoveUp.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonMoveUp.ShowDialogIndicator = false;
   this.m_buttonMoveUp.ShowSettingsIndicator = false;
   this.m_buttonMoveUp.Size = new System.Drawing.Size(32, 32);
   this.m_buttonMoveUp.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonMoveUp.TabIndex = 3;
   this.m_buttonMoveUp.TabStop = false;
   this.m_buttonMoveUp.TextOffset = 0;
   this.m_buttonMoveUp.UseVisualStyleBackColor = false;
   this.m_buttonMoveUp.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // m_buttonMoveDown
   //
   this.m_buttonMoveDown.AdvancedMode = false;
   this.m_buttonMoveDown.AutoCheck = false;
   this.m_buttonMoveDown.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonMoveDown.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonMoveDown.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveDown.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveDown.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonMoveDown.Checked = false;
   this.m_buttonMoveDown.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonMoveDown.Description = "";
   this.m_buttonMoveDown.DisabledIcon = null;
   this.m_buttonMoveDown.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonMoveDown.Icon = null;
   this.m_buttonMoveDown.IconMouseDown = null;
   this.m_buttonMoveDown.IconMouseOver = null;
   this.m_buttonMoveDown.Location = new System.Drawing.Point(178, 92);
   this.m_buttonMoveDown.Name = "m_buttonMoveDown";
   this.m_buttonMoveDown.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonMoveDown.ShowDialogIndicator = false;
   this.m_buttonMoveDown.ShowSettingsIndicator = false;
   this.m_buttonMoveDown.Size = new System.Drawing.Size(32, 32);
   this.m_buttonMoveDown.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonMoveDown.TabIndex = 7;
   this.m_buttonMoveDown.TabStop = false;
   this.m_buttonMoveDown.TextOffset = 0;
   this.m_buttonMoveDown.UseVisualStyleBackColor = false;
   this.m_buttonMoveDown.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // m_buttonMoveRight
   //
   this.m_buttonMoveRight.AdvancedMode = false;
   this.m_buttonMoveRight.AutoCheck = false;
   this.m_buttonMoveRight.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonMoveRight.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonMoveRight.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveRight.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveRight.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonMoveRight.Checked = false;
   this.m_buttonMoveRight.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonMoveRight.Description = "";
   this.m_buttonMoveRight.DisabledIcon = null;
   this.m_buttonMoveRight.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonMoveRight.Icon = null;
   this.m_buttonMoveRight.IconMouseDown = null;
   this.m_buttonMoveRight.IconMouseOver = null;
   this.m_buttonMoveRight.Location = new System.Drawing.Point(210, 60);
   this.m_buttonMoveRight.Name = "m_buttonMoveRight";
   this.m_buttonMoveRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonMoveRight.ShowDialogIndicator = false;
   this.m_buttonMoveRight.ShowSettingsIndicator = false;
   this.m_buttonMoveRight.Size = new System.Drawing.Size(32, 32);
   this.m_buttonMoveRight.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonMoveRight.TabIndex = 6;
   this.m_buttonMoveRight.TabStop = false;
   this.m_buttonMoveRight.TextOffset = 0;
   this.m_buttonMoveRight.UseVisualStyleBackColor = false;
   this.m_buttonMoveRight.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // m_buttonMoveLeft
   //
   this.m_buttonMoveLeft.AdvancedMode = false;
   this.m_buttonMoveLeft.AutoCheck = false;
   this.m_buttonMoveLeft.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonMoveLeft.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonMoveLeft.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveLeft.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveLeft.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonMoveLeft.Checked = false;
   this.m_buttonMoveLeft.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonMoveLeft.Description = "";
   this.m_buttonMoveLeft.DisabledIcon = null;
   this.m_buttonMoveLeft.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonMoveLeft.Icon = null;
   this.m_buttonMoveLeft.IconMouseDown = null;
   this.m_buttonMoveLeft.IconMouseOver = null;
   this.m_buttonMoveLeft.Location = new System.Drawing.Point(146, 60);
   this.m_buttonMoveLeft.Name = "m_buttonMoveLeft";
   this.m_buttonMoveLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonMoveLeft.ShowDialogIndicator = false;
   this.m_buttonMoveLeft.ShowSettingsIndicator = false;
   this.m_buttonMoveLeft.Size = new System.Drawing.Size(32, 32);
   this.m_buttonMoveLeft.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonMoveLeft.TabIndex = 4;
   this.m_buttonMoveLeft.TabStop = false;
   this.m_buttonMoveLeft.TextOffset = 0;
   this.m_buttonMoveLeft.UseVisualStyleBackColor = false;
   this.m_buttonMoveLeft.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // m_buttonMoveReset
   //
   this.m_buttonMoveReset.AdvancedMode = false;
   this.m_buttonMoveReset.AutoCheck = false;
   this.m_buttonMoveReset.BackColor = System.Drawing.Color.Transparent;
   this.m_buttonMoveReset.BackColorGradient = System.Drawing.Color.White;
   this.m_buttonMoveReset.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveReset.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
   this.m_buttonMoveReset.BottomColorGradient = System.Drawing.Color.Empty;
   this.m_buttonMoveReset.Checked = false;
   this.m_buttonMoveReset.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
   this.m_buttonMoveReset.Description = "Reset camera position";
   this.m_buttonMoveReset.DisabledIcon = null;
   this.m_buttonMoveReset.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
   this.m_buttonMoveReset.Icon = null;
   this.m_buttonMoveReset.IconMouseDown = null;
   this.m_buttonMoveReset.IconMouseOver = null;
   this.m_buttonMoveReset.Location = new System.Drawing.Point(178, 60);
   this.m_buttonMoveReset.Name = "m_buttonMoveReset";
   this.m_buttonMoveReset.Orientation = System.Windows.Forms.Orientation.Horizontal;
   this.m_buttonMoveReset.ShowDialogIndicator = false;
   this.m_buttonMoveReset.ShowSettingsIndicator = false;
   this.m_buttonMoveReset.Size = new System.Drawing.Size(32, 32);
   this.m_buttonMoveReset.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HorizontalText;
   this.m_buttonMoveReset.TabIndex = 5;
   this.m_buttonMoveReset.TabStop = false;
   this.m_buttonMoveReset.TextOffset = 0;
   this.m_buttonMoveReset.UseVisualStyleBackColor = false;
   this.m_buttonMoveReset.Click += new System.EventHandler(this.m_buttonMove_Click);
   //
   // SelectPreviewDialog
   //
   this.AcceptButton = this.m_buttonSave;
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.CancelButton = this.m_buttonCancel;
   this.ClientSize = new System.Drawing.Size(1086, 823);
   this.Controls.Add(this.m_labelSelectedPreview);
   this.Controls.Add(this.m_groupBoxMove);
   this.Controls.Add(this.m_buttonSelectPreviewFromFile);
   this.Controls.Add(this.m_imageBoxPreview);
   this.Controls.Add(this.m_listViewPreviews);
   this.Controls.Add(this.m_panelBottom);
   this.Name = "SelectPreviewDialog";
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Text = "Select Preview";
   this.Load += new System.EventHandler(this.SelectPreviewDialog_Load);
   this.m_panelBottom.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.m_imageBoxPreview)).EndInit();
   this.m_groupBoxMove.ResumeLayout(false);
   this.ResumeLayout(false);
  }
  #endregion

  private void SelectPreviewDialog_Load(object sender, EventArgs e)
  {
   Icon = Priteza.Framework.Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);
   m_buttonMoveUp.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_up.ico", 16);
   m_buttonMoveDown.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_do.ico", 16);
   m_buttonMoveRight.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);
   m_buttonMoveLeft.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_le.ico", 16);
   m_buttonMoveReset.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_reset.ico", 16);
   m_buttonZoomIn.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\plus.ico", 16);
   m_buttonZoomOut.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\minus.ico", 16);
   m_buttonSave.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
   m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
   using (new WaitCursor())
   {
    GeneratePreviewThumbnails();
   }
  }

  private void GeneratePreviewThumbnails()
  {
   try
   {
    foreach (var image in m_generatedPreviewImageCache)
     image.Dispose();
    m_listViewPreviews.Clear();
    for (int i = 0; i < m_imageListPreview.Images.Count; i++)
     m_imageListPreview.Images[i].Dispose();
    m_imageListPreview.Images.Clear();
    m_generatedPreviewImageCache.Clear();
    using (var stream = PanoramaFile.MainPreview.Clone().AsIoStream)
    using (var loadedImage = Image.FromStream(stream))
    {
     var image = new Bitmap(loadedImage);
     m_generatedPreviewImageCache.Add(image);
     m_imageListPreview.Images.Add(image);
    }

    ListViewItem defaultPreview = new ListViewItem();
    defaultPreview.Tag = null;
    defaultPreview.Text = "";
    defaultPreview.ImageIndex = 0;
    m_listViewPreviews.Items.Add(defaultPreview);

    PreviewParameters previewParameters = new PreviewParameters()
    {
     FOV = 110,
     HorizonShift = m_verticalShift,
     PanShift = m_horizontalShift,
     Ratio = 0.33F,

    };
    int previewW = 300;
    int previewH = 300;

    int imagesCount = 8;
    for (int i = 1; i <= imagesCount; i++)
    {
     var image = m_panoramaPreviewGenerator.GeneratePreview(previewParameters, previewW, previewH);
     m_generatedPreviewImageCache.Add(image);
     m_imageListPreview.Images.Add(image);
     ListViewItem btn = new ListViewItem();
     btn.Tag = previewParameters;
     btn.Text = "";
     btn.ImageIndex = i;
     this.m_listViewPreviews.Items.Add(btn);
     previewParameters.PanShift += (float)((2 * Math.PI) / imagesCount);
    }
    m_listViewPreviews.Items[0].Selected = true;
    m_listViewPreviews.Focus();
   }
   catch (Exception ex)
   {
    MessageBox.Show(ex.Message, "Unable to generate panorama.", MessageBoxButtons.OK, MessageBoxIcon.Error);
   }
  }


  private void m_buttonCancel_Click(object sender, EventArgs e)
  {
   Close();
  }


  private void m_buttonMove_Click(object sender, EventArgs e)
  {
   if (m_listViewPreviews.SelectedIndices.Count == 0)
    return;
   var selectedItem = m_listViewPreviews.SelectedItems[0];
   PreviewParameters selectedTag = (PreviewParameters)selectedItem.Tag;
   switch ((sender as Control).Name)
   {
    case "m_buttonMoveUp":
     if (selectedTag.HorizonShift > -0.8f)
      selectedTag.HorizonShift -= 0.1f;
     break;
    case "m_buttonMoveDown":
     if (selectedTag.HorizonShift < 0.8f)
      selectedTag.HorizonShift += 0.1f;
     break;
    case "m_buttonMoveLeft":
     selectedTag.PanShift += 0.1f;
     break;
    case "m_buttonMoveRight":
     selectedTag.PanShift -= 0.1f;
     break;
    case "m_buttonZoomIn":
     selectedTag.FOV -= 5;
     break;
    case "m_buttonZoomOut":
     selectedTag.FOV += 5;
     break;
    case "m_buttonMoveReset":
     selectedTag = m_inUsePreviewParameters;
     selectedTag.HorizonShift = 0.2f;
     break;
   }

   var editedImage = m_panoramaPreviewGenerator.GeneratePreview(selectedTag, 300, 300);
   m_imageBoxPreview.Image = editedImage;



   selectedItem.Tag = selectedTag;
   m_generatedPreviewImageCache[m_listViewPreviews.SelectedIndices[0]] = editedImage;
   m_imageListPreview.Images[m_listViewPreviews.SelectedIndices[0]] = ImageUtil.ResizeImage(editedImage, m_imageListPreview.ImageSize.Width, m_imageListPreview.ImageSize.Height);
  }


  private void m_listViewPreviews_SelectedIndexChanged(object sender, EventArgs e)
  {
   if (m_listViewPreviews.SelectedIndices.Count == 1)
   {
    m_imageBoxPreview.Image = ImageUtil.FitImageToScale(m_generatedPreviewImageCache[m_listViewPreviews.SelectedIndices[0]], m_imageBoxPreview.Size); ;
    if (m_listViewPreviews.SelectedItems[0].Tag == null)
    {
     m_groupBoxMove.Enabled = false;
     return;
    }
    m_groupBoxMove.Enabled = true;
    m_inUsePreviewParameters = (PreviewParameters)m_listViewPreviews.SelectedItems[0].Tag;
   }
   else
    m_imageBoxPreview.Image = null;
  }

  private void m_buttonSave_Click(object sender, EventArgs e)
  {
   if (m_listViewPreviews.SelectedIndices.Count == 1)
   {
    m_imageBoxPreview.Image = ImageUtil.FitImageToScale(m_generatedPreviewImageCache[m_listViewPreviews.SelectedIndices[0]], m_imageBoxPreview.Size); ;
    if (m_listViewPreviews.SelectedItems[0].Tag == null || m_imageBoxPreview.Image == null)
     return;
    Image imageToSave = (Image)m_imageBoxPreview.Image.Clone();
    try{
     m_panoramaFile.MainPreview = Priteza.Framework.Panorama.PanoramaFile.ClonableReadOnlyStreamFromImage(imageToSave, 80);
     using (var fs = System.IO.File.Create(m_pathToFile))
     {
      m_panoramaFile.Save((System.IO.Stream)fs);
      Close();
     }
 }  catch(Exception ex) {
   MessageBox.Show(FrameworkStrings.CAN_NOT_SAVE + " \n " + ex);
  }

   }

  }

 }
}
