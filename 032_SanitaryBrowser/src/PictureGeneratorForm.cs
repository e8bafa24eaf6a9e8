/*
 * A dialog that renders pictures of sanitary objects from their 3D geometry and writes them to
 * each object's thumbnail file, for every database checked in its list. Start runs Generate on the
 * UI thread. Generate walks the checked databases and their objects and calls GeneratePicture for
 * each object. That call reaches RenderImage, which loads the geometry into the embedded 3D
 * viewer, captures a bitmap and clears the viewer again. Stop sets a flag that the loop reads
 * after pumping messages between objects. The public render methods, single picture or 18-image
 * 360 set, marshal themselves onto the main form's thread when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Priteza.ElneNo;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using static Priteza.Framework.Unit;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using VeltaZa.Exporter;
using ObjectViewer;
using ViewProperties = VeltaZa.Exporter.ViewProperties;


namespace SanitaryBrowser
{
	/// <summary>
	/// Summary description for PictureGeneratorForm.
	/// </summary>
	public partial class PictureGeneratorForm : PritezaDialog
	{
		/// <summary>
		/// Viewer shared by every single-picture render: RenderImage loads one object into it,
		/// captures a bitmap and then clears it.
		/// </summary>
		private Object3DViewerControl m_object3DViewerDrametro;
		/// <summary>
		/// Created once, hidden, by Inicialize360ViewDrametro on the first 360 render and reused
		/// afterwards; null until then.
		/// </summary>
		private GridViewer Preview360ObjectViewer;
		private AdvancedCheckedListBox m_checkedListBoxDB;
		private AdvancedGroupBox m_groupBoxDB;
		private AdvancedButton m_buttonCheckAll;
		private AdvancedButton m_buttonNoCheck;
		private AdvancedGroupBox m_groupBoxOptions;
		private Label m_labelImageSize;
		private NumericUpDownEx m_numericWidth;
		private NumericUpDownEx m_numericHeight;
		private Label m_labelWidth;
		private Label m_labelHeight;
		private AdvancedCheckBox m_checkBoxOverwrite;
		private AdvancedProgressBar m_progressBarGenerator;
		private AdvancedButton m_buttonClose;
		private AdvancedButton m_buttonGenerate;
		private AdvancedButton m_buttonStop;
		private AdvancedGroupBox m_groupBoxProcess;
		private System.ComponentModel.Container components = null;
		private PreviewSettings m_previewSettings;
		/// <summary>
		/// Set by the Stop button and read by Generate between objects; Generate clears it again
		/// when it stops on it.
		/// </summary>
		private bool m_stopGenerating = false;

		private bool StopGenerating
		{
			get
			{
				return m_stopGenerating;
			}
			set
			{
				m_stopGenerating = value;
			}
		}

		public PictureGeneratorForm()
		{
			InitializeComponent();
			UpdateSkin();
			// Keeps the button icons and progress colour in step with later theme changes, not
			// only the theme at construction.
			Get.SkinManager.SkinThemeChanged += OnSkinChanged;
		}

		private void OnSkinChanged(object sender , EventArgs e)
		{
			UpdateSkin();
		}

		/// <summary>
		/// Reapplies the skin-dependent icons and progress bar colour; runs once at construction
		/// and again on each theme change.
		/// </summary>
		private void UpdateSkin()
		{
			m_buttonStop.Icon = Get.SkinManager.GetIconById( "\\Main\\No_b.ico", 32 );

			m_buttonGenerate.Icon = Get.SkinManager.GetOkIcon();
			m_buttonClose.Icon = Get.SkinManager.GetCancelIcon();
			m_progressBarGenerator.ProgressBarColor = ColorSchema.ActiveControlColor;
		}

		/// <summary>
		/// base.OnLoad raises Load, which runs the private OnLoad handler wired in
		/// InitializeComponent, so the list and values are filled before the window icon is set
		/// here.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.Icon = Get.SkinManager.GetIconById( "MainApp.ico" , 32 );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.m_checkedListBoxDB = new Priteza.Framework.Skin.Controls.AdvancedCheckedListBox();
			this.m_groupBoxDB = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
			this.m_buttonNoCheck = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCheckAll = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_object3DViewerDrametro = new Object3DViewerControl( true );
			this.m_progressBarGenerator = new Priteza.Framework.UI.AdvancedProgressBar();
			this.m_groupBoxOptions = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
			this.m_labelHeight = new System.Windows.Forms.Label();
			this.m_labelWidth = new System.Windows.Forms.Label();
			this.m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_checkBoxOverwrite = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_numericWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelImageSize = new System.Windows.Forms.Label();
			this.m_buttonClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonGenerate = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonStop = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_groupBoxProcess = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
			this.m_groupBoxDB.SuspendLayout();
			this.m_groupBoxOptions.SuspendLayout();
			this.m_groupBoxProcess.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_checkedListBoxDB
			// 
			this.m_checkedListBoxDB.CheckOnClick = true;
			this.m_checkedListBoxDB.Location = new System.Drawing.Point(16, 24);
			this.m_checkedListBoxDB.Name = "m_checkedListBoxDB";
			this.m_checkedListBoxDB.Size = new System.Drawing.Size(200, 274);
			this.m_checkedListBoxDB.Sorted = true;
			this.m_checkedListBoxDB.TabIndex = 0;
			// 
			// m_groupBoxDB
			// 
			this.m_groupBoxDB.BackColorGradient = System.Drawing.Color.White;
			this.m_groupBoxDB.Controls.Add(this.m_buttonNoCheck);
			this.m_groupBoxDB.Controls.Add(this.m_buttonCheckAll);
			this.m_groupBoxDB.Controls.Add(this.m_checkedListBoxDB);
			this.m_groupBoxDB.Controls.Add(this.m_object3DViewerDrametro);
			this.m_groupBoxDB.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_groupBoxDB.InverdedGradient = false;
			this.m_groupBoxDB.Location = new System.Drawing.Point(8, 8);
			this.m_groupBoxDB.Name = "m_groupBoxDB";
			this.m_groupBoxDB.Size = new System.Drawing.Size(232, 328);
			this.m_groupBoxDB.TabIndex = 0;
			this.m_groupBoxDB.TabStop = false;
			this.m_groupBoxDB.Text = "Select Databases";
			// 
			// m_buttonNoCheck
			// 
			this.m_buttonNoCheck.AdvancedMode = false;
			this.m_buttonNoCheck.AutoCheck = false;
			this.m_buttonNoCheck.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonNoCheck.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonNoCheck.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNoCheck.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNoCheck.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonNoCheck.Checked = false;
			this.m_buttonNoCheck.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonNoCheck.Description = "";
			this.m_buttonNoCheck.DisabledIcon = null;
			this.m_buttonNoCheck.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_buttonNoCheck.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonNoCheck.Icon = null;
			this.m_buttonNoCheck.IconMouseDown = null;
			this.m_buttonNoCheck.IconMouseOver = null;
			this.m_buttonNoCheck.Location = new System.Drawing.Point(116, 297);
			this.m_buttonNoCheck.Name = "m_buttonNoCheck";
			this.m_buttonNoCheck.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonNoCheck.ShowDialogIndicator = false;
			this.m_buttonNoCheck.ShowSettingsIndicator = false;
			this.m_buttonNoCheck.Size = new System.Drawing.Size(100, 23);
			this.m_buttonNoCheck.Style = Priteza.Framework.Skin.Controls.ButtonStyles.C2007;
			this.m_buttonNoCheck.TabIndex = 3;
			this.m_buttonNoCheck.Text = "Select None";
			this.m_buttonNoCheck.TextOffset = 0;
			this.m_buttonNoCheck.UseVisualStyleBackColor = false;
			this.m_buttonNoCheck.Click += new System.EventHandler(this.OnNoCheckClick);
			// 
			// m_buttonCheckAll
			// 
			this.m_buttonCheckAll.AdvancedMode = false;
			this.m_buttonCheckAll.AutoCheck = false;
			this.m_buttonCheckAll.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonCheckAll.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCheckAll.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCheckAll.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCheckAll.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCheckAll.Checked = false;
			this.m_buttonCheckAll.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonCheckAll.Description = "";
			this.m_buttonCheckAll.DisabledIcon = null;
			this.m_buttonCheckAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_buttonCheckAll.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonCheckAll.Icon = null;
			this.m_buttonCheckAll.IconMouseDown = null;
			this.m_buttonCheckAll.IconMouseOver = null;
			this.m_buttonCheckAll.Location = new System.Drawing.Point(16, 297);
			this.m_buttonCheckAll.Name = "m_buttonCheckAll";
			this.m_buttonCheckAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCheckAll.ShowDialogIndicator = false;
			this.m_buttonCheckAll.ShowSettingsIndicator = false;
			this.m_buttonCheckAll.Size = new System.Drawing.Size(100, 23);
			this.m_buttonCheckAll.Style = Priteza.Framework.Skin.Controls.ButtonStyles.C2007;
			this.m_buttonCheckAll.TabIndex = 2;
			this.m_buttonCheckAll.Text = "Select All";
			this.m_buttonCheckAll.TextOffset = 0;
			this.m_buttonCheckAll.UseVisualStyleBackColor = false;
			this.m_buttonCheckAll.Click += new System.EventHandler(this.OnCheckAllClick);
			// 
			// m_object3DViewerDrametro
			// 
			this.m_object3DViewerDrametro.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_object3DViewerDrametro.ClipVolumeDepth = (System.Single)(900);
			this.m_object3DViewerDrametro.Location = new System.Drawing.Point(16, 88);
			this.m_object3DViewerDrametro.Mode = IObject3DViewer.ViewMode.Preview;
			this.m_object3DViewerDrametro.Name = "m_object3DViewerDrametro";
			this.m_object3DViewerDrametro.Size = new System.Drawing.Size(144, 120);
			this.m_object3DViewerDrametro.TabIndex = 1;
			// 
			// m_progressBarGenerator
			// 
			this.m_progressBarGenerator.Location = new System.Drawing.Point(8, 352);
			this.m_progressBarGenerator.Name = "m_progressBarGenerator";
			this.m_progressBarGenerator.Size = new System.Drawing.Size(440, 16);
			this.m_progressBarGenerator.Step = 1;
			this.m_progressBarGenerator.TabIndex = 3;
			// 
			// m_groupBoxOptions
			// 
			this.m_groupBoxOptions.BackColorGradient = System.Drawing.Color.White;
			this.m_groupBoxOptions.Controls.Add(this.m_labelHeight);
			this.m_groupBoxOptions.Controls.Add(this.m_labelWidth);
			this.m_groupBoxOptions.Controls.Add(this.m_numericHeight);
			this.m_groupBoxOptions.Controls.Add(this.m_checkBoxOverwrite);
			this.m_groupBoxOptions.Controls.Add(this.m_numericWidth);
			this.m_groupBoxOptions.Controls.Add(this.m_labelImageSize);
			this.m_groupBoxOptions.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_groupBoxOptions.InverdedGradient = false;
			this.m_groupBoxOptions.Location = new System.Drawing.Point(248, 8);
			this.m_groupBoxOptions.Name = "m_groupBoxOptions";
			this.m_groupBoxOptions.Size = new System.Drawing.Size(200, 208);
			this.m_groupBoxOptions.TabIndex = 1;
			this.m_groupBoxOptions.TabStop = false;
			this.m_groupBoxOptions.Text = "Options";
			// 
			// m_labelHeight
			// 
			this.m_labelHeight.BackColor = System.Drawing.Color.Transparent;
			this.m_labelHeight.Location = new System.Drawing.Point(0, 100);
			this.m_labelHeight.Name = "m_labelHeight";
			this.m_labelHeight.Size = new System.Drawing.Size(83, 16);
			this.m_labelHeight.TabIndex = 3;
			this.m_labelHeight.Text = "Height";
			this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelWidth
			// 
			this.m_labelWidth.BackColor = System.Drawing.Color.Transparent;
			this.m_labelWidth.Location = new System.Drawing.Point(0, 72);
			this.m_labelWidth.Name = "m_labelWidth";
			this.m_labelWidth.Size = new System.Drawing.Size(83, 16);
			this.m_labelWidth.TabIndex = 1;
			this.m_labelWidth.Text = "Width";
			this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericHeight
			// 
			this.m_numericHeight.BackColor = System.Drawing.Color.White;
			this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericHeight.DecimalPlaces = 2;
			this.m_numericHeight.Empty = false;
			this.m_numericHeight.Increment = new decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.m_numericHeight.ListIncrement = new decimal[] {
																   new decimal(new int[] {1, 0, 0, 65536}),
																   new decimal(new int[] {5, 0, 0, 65536}),
																   new decimal(new int[] {1, 0, 0, 0}),
																   new decimal(new int[] {5, 0, 0, 0}),
																   new decimal(new int[] {10, 0, 0, 0}),
																   new decimal(new int[] {50, 0, 0, 0}),
																   new decimal(new int[] {100, 0, 0, 0})};
			this.m_numericHeight.ListIncrementForImperialSystem = new string[] {
																				   "1/16\"",
																				   "1/4\"",
																				   "3/8\"",
																				   "1/2\"",
																				   "1\"",
																				   "5\"",
																				   "25\"",
																				   "50\""};
			this.m_numericHeight.Location = new System.Drawing.Point(89, 100);
			this.m_numericHeight.Maximum = new decimal(new int[] {
																	 1024,
																	 0,
																	 0,
																	 0});
			this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericHeight.Minimum = new decimal(new int[] {
																	 16,
																	 0,
																	 0,
																	 0});
			this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericHeight.Name = "m_numericHeight";
			this.m_numericHeight.QuickMode = false;
			this.m_numericHeight.ReadOnly = false;
			this.m_numericHeight.Size = new System.Drawing.Size(92, 20);
			this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericHeight.TabIndex = 4;
			this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.Empty;
			this.m_numericHeight.UseUnitsFromSettings = false;
			this.m_numericHeight.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.m_numericHeight.VisibleButtons = true;
			this.m_numericHeight.VisibleIncrementButton = false;
			this.m_numericHeight.VisibleUnit = false;
			// 
			// m_checkBoxOverwrite
			// 
			this.m_checkBoxOverwrite.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxOverwrite.Location = new System.Drawing.Point(32, 136);
			this.m_checkBoxOverwrite.Name = "m_checkBoxOverwrite";
			this.m_checkBoxOverwrite.Size = new System.Drawing.Size(160, 40);
			this.m_checkBoxOverwrite.TabIndex = 5;
			this.m_checkBoxOverwrite.Text = "Overwrite Files";
			this.m_checkBoxOverwrite.UseVisualStyleBackColor = false;
			// 
			// m_numericWidth
			// 
			this.m_numericWidth.BackColor = System.Drawing.Color.White;
			this.m_numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWidth.DecimalPlaces = 2;
			this.m_numericWidth.Empty = false;
			this.m_numericWidth.Increment = new decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
			this.m_numericWidth.ListIncrement = new decimal[] {
																  new decimal(new int[] {1, 0, 0, 65536}),
																  new decimal(new int[] {5, 0, 0, 65536}),
																  new decimal(new int[] {1, 0, 0, 0}),
																  new decimal(new int[] {5, 0, 0, 0}),
																  new decimal(new int[] {10, 0, 0, 0}),
																  new decimal(new int[] {50, 0, 0, 0}),
																  new decimal(new int[] {100, 0, 0, 0})};
			this.m_numericWidth.ListIncrementForImperialSystem = new string[] {
																				  "1/16\"",
																				  "1/4\"",
																				  "3/8\"",
																				  "1/2\"",
																				  "1\"",
																				  "5\"",
																				  "25\"",
																				  "50\""};
			this.m_numericWidth.Location = new System.Drawing.Point(89, 72);
			this.m_numericWidth.Maximum = new decimal(new int[] {
																	1024,
																	0,
																	0,
																	0});
			this.m_numericWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericWidth.Minimum = new decimal(new int[] {
																	16,
																	0,
																	0,
																	0});
			this.m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWidth.Name = "m_numericWidth";
			this.m_numericWidth.QuickMode = false;
			this.m_numericWidth.ReadOnly = false;
			this.m_numericWidth.Size = new System.Drawing.Size(92, 20);
			this.m_numericWidth.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericWidth.TabIndex = 2;
			this.m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericWidth.UnitID = Priteza.Framework.Unit.UnitID.Empty;
			this.m_numericWidth.UseUnitsFromSettings = false;
			this.m_numericWidth.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.m_numericWidth.VisibleButtons = true;
			this.m_numericWidth.VisibleIncrementButton = false;
			this.m_numericWidth.VisibleUnit = false;
			// 
			// m_labelImageSize
			// 
			this.m_labelImageSize.BackColor = System.Drawing.Color.Transparent;
			this.m_labelImageSize.Location = new System.Drawing.Point(32, 40);
			this.m_labelImageSize.Name = "m_labelImageSize";
			this.m_labelImageSize.Size = new System.Drawing.Size(144, 23);
			this.m_labelImageSize.TabIndex = 0;
			this.m_labelImageSize.Text = "Image Size:";
			this.m_labelImageSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.AdvancedMode = false;
			this.m_buttonClose.AutoCheck = false;
			this.m_buttonClose.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonClose.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonClose.Checked = false;
			this.m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonClose.Description = "";
			this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonClose.DisabledIcon = null;
			this.m_buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonClose.Icon = null;
			this.m_buttonClose.IconMouseDown = null;
			this.m_buttonClose.IconMouseOver = null;
			this.m_buttonClose.Location = new System.Drawing.Point(387, 391);
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonClose.ShowDialogIndicator = false;
			this.m_buttonClose.ShowSettingsIndicator = false;
			this.m_buttonClose.Size = new System.Drawing.Size(72, 72);
			this.m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Image;
			this.m_buttonClose.TabIndex = 4;
			this.m_buttonClose.Text = "Close";
			this.m_buttonClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonClose.TextOffset = 0;
			this.m_buttonClose.UseVisualStyleBackColor = false;
			this.m_buttonClose.Click += new System.EventHandler(this.OnButtonCloseClick);
			// 
			// m_buttonGenerate
			// 
			this.m_buttonGenerate.AdvancedMode = false;
			this.m_buttonGenerate.AutoCheck = false;
			this.m_buttonGenerate.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonGenerate.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonGenerate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonGenerate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonGenerate.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonGenerate.Checked = false;
			this.m_buttonGenerate.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonGenerate.Description = "";
			this.m_buttonGenerate.DisabledIcon = null;
			this.m_buttonGenerate.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonGenerate.Icon = null;
			this.m_buttonGenerate.IconMouseDown = null;
			this.m_buttonGenerate.IconMouseOver = null;
			this.m_buttonGenerate.Location = new System.Drawing.Point(24, 27);
			this.m_buttonGenerate.Name = "m_buttonGenerate";
			this.m_buttonGenerate.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonGenerate.ShowDialogIndicator = false;
			this.m_buttonGenerate.ShowSettingsIndicator = false;
			this.m_buttonGenerate.Size = new System.Drawing.Size(72, 72);
			this.m_buttonGenerate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Image;
			this.m_buttonGenerate.TabIndex = 0;
			this.m_buttonGenerate.Text = "Start";
			this.m_buttonGenerate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonGenerate.TextOffset = 0;
			this.m_buttonGenerate.UseVisualStyleBackColor = false;
			this.m_buttonGenerate.Click += new System.EventHandler(this.OnButtonGenerateClick);
			// 
			// m_buttonStop
			// 
			this.m_buttonStop.AdvancedMode = false;
			this.m_buttonStop.AutoCheck = false;
			this.m_buttonStop.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonStop.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonStop.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonStop.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonStop.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonStop.Checked = false;
			this.m_buttonStop.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonStop.Description = "";
			this.m_buttonStop.DisabledIcon = null;
			this.m_buttonStop.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonStop.Icon = null;
			this.m_buttonStop.IconMouseDown = null;
			this.m_buttonStop.IconMouseOver = null;
			this.m_buttonStop.Location = new System.Drawing.Point(105, 27);
			this.m_buttonStop.Name = "m_buttonStop";
			this.m_buttonStop.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonStop.ShowDialogIndicator = false;
			this.m_buttonStop.ShowSettingsIndicator = false;
			this.m_buttonStop.Size = new System.Drawing.Size(72, 72);
			this.m_buttonStop.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Image;
			this.m_buttonStop.TabIndex = 1;
			this.m_buttonStop.Text = "Stop";
			this.m_buttonStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonStop.TextOffset = 0;
			this.m_buttonStop.UseVisualStyleBackColor = false;
			this.m_buttonStop.Click += new System.EventHandler(this.OnStopClick);
			// 
			// m_groupBoxProcess
			// 
			this.m_groupBoxProcess.BackColorGradient = System.Drawing.Color.White;
			this.m_groupBoxProcess.Controls.Add(this.m_buttonGenerate);
			this.m_groupBoxProcess.Controls.Add(this.m_buttonStop);
			this.m_groupBoxProcess.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_groupBoxProcess.InverdedGradient = false;
			this.m_groupBoxProcess.Location = new System.Drawing.Point(248, 224);
			this.m_groupBoxProcess.Name = "m_groupBoxProcess";
			this.m_groupBoxProcess.Size = new System.Drawing.Size(200, 112);
			this.m_groupBoxProcess.TabIndex = 2;
			this.m_groupBoxProcess.TabStop = false;
			this.m_groupBoxProcess.Text = "Generating Process";
			// 
			// PictureGeneratorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(459, 463);
			this.Controls.Add(this.m_groupBoxProcess);
			this.Controls.Add(this.m_groupBoxOptions);
			this.Controls.Add(this.m_groupBoxDB);
			this.Controls.Add(this.m_progressBarGenerator);
			this.Controls.Add(this.m_buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PictureGeneratorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Generate Pictures";
			this.Load += new System.EventHandler(this.OnLoad);
			this.m_groupBoxDB.ResumeLayout(false);
			this.m_groupBoxOptions.ResumeLayout(false);
			this.m_groupBoxProcess.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the whole list with every database checked; earlier individual checks are
		/// discarded.
		/// </summary>
		private void OnCheckAllClick(object sender, EventArgs e)
		{
			FillCheckList( true , true );
		}

		/// <summary>
		/// Rebuilds the whole list with every database unchecked.
		/// </summary>
		private void OnNoCheckClick(object sender, EventArgs e)
		{
			FillCheckList( false , true );
		}

		/// <summary>
		/// Clears and reloads the list from GetDatabases(false). With fillAllDbs false the check
		/// argument is ignored and only the database whose BrandID equals CurrentDB starts checked;
		/// otherwise every item gets check. The list is Sorted, so items appear in display-text
		/// order, not source order.
		/// </summary>
		private void FillCheckList( bool check , bool fillAllDbs )
		{
			m_checkedListBoxDB.Items.Clear();

			foreach( ISanitaryDatabase db in SanitaryDataAccess.Instance.GetDatabases( false ) )
			{
				if( !fillAllDbs )
				{
					if ( db.BrandID == ModuleProperties.Instance.CurrentDB )
						m_checkedListBoxDB.Items.Add( db, true );
					else
						m_checkedListBoxDB.Items.Add( db, false );
				}
				else
					m_checkedListBoxDB.Items.Add( db, check );
			}
			// With no databases at all, Start and Stop both stay disabled.
			m_buttonGenerate.Enabled = m_checkedListBoxDB.Items.Count > 0;
			m_buttonStop.Enabled = m_checkedListBoxDB.Items.Count > 0;
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// Opens with only the current database checked and restores the saved size and
			// overwrite choice.
			FillCheckList( false , false );
			m_numericWidth.Value = ModuleProperties.Instance.CurrentPictureGenerationSize.Width;
			m_numericHeight.Value = ModuleProperties.Instance.CurrentPictureGenerationSize.Height;
			m_checkBoxOverwrite.Checked = ModuleProperties.Instance.OverwritePicture;
			m_progressBarGenerator.Value = 0;
			UpdateViewer();
		}

		/// <summary>
		/// Restores the preview background and resets the camera to π/8 and −π/8 (22.5°) with a
		/// position value of 750, so every picture starts from the same view.
		/// </summary>
		private void UpdateViewer()
		{
			m_object3DViewerDrametro.BackColor = ColorSchema.ObjectsPreviewBackColor;
			m_object3DViewerDrametro.Reset( (float)Math.PI/8, (float)-Math.PI/8, 750 );
		}

		/// <summary>
		/// Runs synchronously on the UI thread. Antialiasing is switched off for all renders and
		/// restored in finally, including on the early return when stopped.
		/// </summary>
		private void Generate()
		{
			UpdateViewer();

			bool val = m_object3DViewerDrametro.Viewer3D.Properties.IsAntialiasingAvailable;
			try
			{
				SetAntialiasing( false );

				// Recorremos las DBs marcadas en la lista
				foreach ( object obj in m_checkedListBoxDB.CheckedItems )
				{
					// Items are the ISanitaryDatabase objects added by FillCheckList.
					ISanitaryDatabase curDb = obj as ISanitaryDatabase;

					// Progress is per database: a database with 40 objects sets Maximum to 40 and
					// each object advances it by one Step.
					m_progressBarGenerator.Value = 0;
					List<ISanitary> listSan = SanitaryDataAccess.Instance.GetSanitaryObjects( curDb );

					m_progressBarGenerator.Maximum = listSan.Count;

					// Recorremos los sanitarios de la DB que estamos tratando
					foreach ( ISanitary san in listSan )
					{
						// Pumping messages here is what lets a Stop click or closing the dialog
						// run during the loop; the flag is only seen at this point.
						System.Windows.Forms.Application.DoEvents();

						// On stop or when the dialog is hidden, the current database is unloaded
						// and all remaining databases are skipped.
						if ( StopGenerating || !Visible )
						{
							Cursor = Cursors.Default;
							StopGenerating = false;
							curDb.UnloadIfPossible();
							return;
						}

						GeneratePicture( san );
						m_progressBarGenerator.PerformStep();
					}
					// Each database is unloaded once all its objects are done, before the next one
					// loads.
					curDb.UnloadIfPossible();

				}
			}
			finally
			{

				SetAntialiasing( val );
			}
		}

		/// <summary>
		/// Saves the chosen size and overwrite flag for later sessions; the cast truncates, so a
		/// width of 256.75 is stored as 256.
		/// </summary>
		private void OnButtonCloseClick(object sender, EventArgs e)
		{
			Size size = new Size( (int)m_numericWidth.Value , (int)m_numericHeight.Value );

			ModuleProperties.Instance.CurrentPictureGenerationSize = size;
			ModuleProperties.Instance.OverwritePicture = m_checkBoxOverwrite.Checked;

			this.Close();
		}

		/// <summary>
		/// Genera una imagen del sanitario a partir de su <see cref="Object3D"/>.
		/// </summary>
		/// <param name="s">sanitario</param>
		/// <returns>Imagen en forma de <see cref="Image"/></returns>
		public System.Drawing.Image RenderSanitaryImage( ISanitary s )
		{
			Object3D object3D = SanitaryGeometryBuilder.GetObject3DCopy( s );

			return GeneratePicture( object3D );
		}


		/// <summary>
		/// Builds the group's geometry and replaces its transform with a 180° rotation about Z
		/// before rendering; the same turn is used by SaveGroupThumbnails.
		/// </summary>
		public System.Drawing.Image RenderGroupImage( GroupObject groupObject )
		{
			Object3D object3D = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build( (RoomElement)groupObject );

			Matrix4D matrix = new Matrix4D();
			matrix.RotateZ( Math.PI );
			object3D.Transform = matrix;
			object3D.CompileTransform();

			return GeneratePicture( object3D );
		}


		/// <summary>
		/// Genera una imagen a partir de un <see cref="Object3D"/>.
		/// </summary>
		/// <param name="object3D">objeto como <see cref="Object3D"/></param>
		/// <param name="size">Tamaño con el que se generará la imagen</param>
		/// <returns>Imagen en forma de <see cref="Image"/></returns>
		public System.Drawing.Image RenderImage( Object3D object3D , Size size )
		{
			Bitmap bitmap = null;
			// Generamos la imagen
			if ( EditionManager.CurrentEdtion.MainForm.InvokeRequired )
			{
				// From another thread, re-invokes itself on the main form's thread; Invoke blocks
				// until that call finishes and hands back its bitmap.
				GeneratePictureDelegate del = new GeneratePictureDelegate( RenderImage );
				bitmap = (Bitmap)EditionManager.CurrentEdtion.MainForm.Invoke( del , new object[]{object3D , size} );
				return bitmap;
			}

			// Remembers the caller's antialiasing setting so finally can restore it.
			bool val = m_object3DViewerDrametro.Viewer3D.Properties.IsAntialiasingAvailable;
			try
			{
				SetAntialiasing( false );

				m_object3DViewerDrametro.ShowObject( object3D );

				UpdateViewer();
				// Keeps the preview colour's RGB but sets its alpha to 0 for the capture.
				m_object3DViewerDrametro.BackColor = Color.FromArgb( 0 , m_object3DViewerDrametro.BackColor );
				// If this throws, the error is reported and bitmap stays null, which
				// GeneratePicture(ISanitary) treats as nothing to save.
				m_object3DViewerDrametro.Viewer3D.GetBitmap( size.Width , size.Height , 2 , 2 , null as ProgressHandler , out bitmap , 0 );

			}
			catch( Exception ex )
			{
				ErrorManager.Report( "ElneNo::PictureGeneratorForm:GeneratePicture()" , "Error generating the picture" , ex , "" , true );
			}
			finally
			{
				SetAntialiasing( val );
				// The viewer is emptied after every render, whether it succeeded or not.
				m_object3DViewerDrametro.ShowObject( null as Object3D );
			}
			return bitmap;

		}


		/// <summary>
		/// Activa o Desactiva el suavizado de la visualización 3D.
		/// </summary>
		/// <param name="val">Suavización ON/OFF</param>
		private void SetAntialiasing( bool val )
		{
			// The changed properties are assigned back and UpdateState is called so the viewer
			// applies the setting before the next capture.
			ViewProperties viewProperties = m_object3DViewerDrametro.Viewer3D.Properties;
			viewProperties.IsAntialiasingAvailable = val;
			m_object3DViewerDrametro.Viewer3D.Properties = viewProperties;
			m_object3DViewerDrametro.Viewer3D.UpdateState();
		}

		/// <summary>
		/// Genera la vista 360 de un <see cref="GroupObject"/>.
		/// </summary>
		/// <param name="groupObject">grupo a visualizar</param>
		/// <param name="outputFolder">dirección de carpeta en la que se escribirán las 18 imágenes de la vista 360</param>
		/// <param name="progressChangedEvent">gestiona el progreso de la generación de la vista 360</param>
		public void SaveGroupThumbnails( GroupObject groupObject , string outputFolder , ProgressChangedEventHandler progressChangedEvent )
		{
			// Same geometry and 180° Z rotation as RenderGroupImage, then the 18-image set.
			Object3D object3D = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build( (RoomElement)groupObject );

			Matrix4D matrix = new Matrix4D();
			matrix.RotateZ( Math.PI );
			object3D.Transform = matrix;
			object3D.CompileTransform();

			Render360Thumbnails( object3D , outputFolder , progressChangedEvent );
		}


		/// <summary>
		/// Matches RenderImage so it can be passed to Invoke.
		/// </summary>
		private delegate System.Drawing.Image GeneratePictureDelegate( Object3D object3D , Size size );

		/// <summary>
		/// Genera la vista 360 de un sanitario.
		/// </summary>
		/// <param name="s">sanitario</param>
		/// <param name="outputFolder">dirección de carpeta en la que se escribirán las 18 imágenes de la vista 360</param>
		/// <param name="progressChangedEvent">gestiona el progreso de la generación de la vista 360</param>
		public void SaveSanitaryThumbnails( ISanitary s , string outputFolder , ProgressChangedEventHandler progressChangedEvent )
		{
			// Renders the 18-image set from a copy of the object's geometry.
			Object3D object3D = SanitaryGeometryBuilder.GetObject3DCopy( s );

			Render360Thumbnails( object3D , outputFolder , progressChangedEvent );
		}


		private void Inicialize360ViewDrametro()
		{
			// Repeated calls reuse the existing viewer, so the grid is loaded only once.
			if ( this.Preview360ObjectViewer != null )
			{
				return;
			}

			Preview360ObjectViewer = new GridViewer();
			Preview360ObjectViewer.Visible = false;
			this.Controls.Add( Preview360ObjectViewer );
			Preview360ObjectViewer.UseGrid = true;
			Preview360ObjectViewer.ReloadGrid();
		}



		/// <summary>
		/// Genera una vista 360 a partir de un <see cref="Object3D"/>.
		/// </summary>
		/// <param name="object3D">es el <see cref="Object3D"/> a visualizar</param>
		/// <param name="outputFolder">dirección de carpeta en la que se escribirán las 18 imágenes de la vista 360</param>
		/// <param name="progressChangedEvent">gestiona el progreso de la generación de la vista 360</param>
		public void Render360Thumbnails( Object3D object3D , string outputFolder , ProgressChangedEventHandler progressChangedEvent )
		{
			// The 360 images always use 1200×600, regardless of the dialog's size fields.
			Size size = new Size( 1200 , 600 );
			// Generamos la imagen
			// Method fix for thread confilcts
			if ( EditionManager.CurrentEdtion.MainForm.InvokeRequired )
			{
				// Invoke is synchronous, so a caller on another thread returns only after all 18
				// images are written.
				Render360ThumbnailDelegate invoke = Render360Thumbnails;
				EditionManager.CurrentEdtion.MainForm.Invoke( invoke , new object[]{object3D , outputFolder , progressChangedEvent} );
				return;
			}


			// method begins
			try
			{
				// Prepares the 360 viewer
				Inicialize360ViewDrametro();
				BoundingBox bbox = object3D.CalculateBoundingBox();
				Preview360ObjectViewer.UseGrid = true;
				Preview360ObjectViewer.ShowObject( object3D );
				// we move the camera a little furthest more
				float camPosition = 800;
				// Objects taller than their width or depth get a farther camera: a 500×400×900 box
				// uses 1100, a 600×600×300 box keeps 800.
				if ( (bbox.SizeZ > bbox.SizeY) || ( bbox.SizeZ > bbox.SizeX ) )
				{
					camPosition = 1100;
				}

				// changes the background color of the viewer
				Preview360ObjectViewer.BackColor = Color.FromArgb( 217 , 217 , 217 );
				// if the output folwer does not exists we create a new one.
				if ( !Directory.Exists( outputFolder ) )
					Directory.CreateDirectory( outputFolder );

				// −5.934119 rad is −340°, the angle of the first image.
				float angle = -5.934119f;

				// thows the method that changes the angle of camera
				Preview360ObjectViewer.Reset( angle , (float)( -Math.PI * 22.5 / 180 ) , camPosition );

				// takes the first angle image
				for ( int index = 1 ; index <= 18 ; index++ )
				{
					Bitmap bitmap;
					// A failed capture skips that file, but the angle still advances and progress
					// is still reported.
					if ( Preview360ObjectViewer.Viewer3D.GetBitmap( size.Width , size.Height , 2 , 2 , out bitmap ) )
					{
						string imageLabel = index + ".jpg";
						imageLabel = outputFolder + @"\" + imageLabel;
						bitmap.Save( imageLabel , ImageFormat.Jpeg );
						bitmap.Dispose();
						bitmap = null;
					}

					// sets angles intervals of 20 degrees 
					angle = index == 1 ? (float)( Math.PI / 180 ) : (float)( Math.PI * ( index - 1 ) * ( -20 ) / 180 );


					Preview360ObjectViewer.Reset( angle , (float)( -Math.PI * 22.5 / 180 ) , camPosition );
					// performs progress bar event.
					if ( progressChangedEvent != null )
					{
						// The value passed as ProgressPercentage is the image index 1 to 18, not a
						// percentage.
						progressChangedEvent.Invoke( this , new ProgressChangedEventArgs( index , null ) );
					}
				}
			}
			catch ( Exception ex )
			{
				ErrorManager.Report( "ElneNo::PictureGeneratorForm:Render3dTumbnail()" , "Error generating the picture" , ex , "" , true );
			}
			finally
			{
				// Only the object is cleared; the viewer itself stays for the next 360 render.
				Preview360ObjectViewer.ShowObject( null as Object3D );
			}
		}


		/// <summary>
		/// Matches Render360Thumbnails so it can be passed to Invoke.
		/// </summary>
		private delegate void Render360ThumbnailDelegate( Object3D object3D , string outputFolder , ProgressChangedEventHandler progressChangedEvent );

		/// <summary>
		/// Close and Start stay disabled while the checked databases are generated; Stop enables them again.
		/// </summary>
		private void OnButtonGenerateClick(object sender, EventArgs e)
		{
			m_buttonClose.Enabled = false;
			m_buttonGenerate.Enabled = false;
			Cursor = Cursors.WaitCursor;
			// Generate returns only when every checked database is done or the loop has stopped.
			Generate();
			Cursor = Cursors.Default;
			m_buttonClose.Enabled = true;
			m_buttonGenerate.Enabled = true;
		}

		/// <summary>
		/// Writes the object's picture into its thumbnail file; an existing one is kept unless overwrite is checked.
		/// </summary>
		private void GeneratePicture( ISanitary san )
		{
			string fileName = san.ThumbnailFileName;
			if ( string.IsNullOrEmpty( fileName ) || ( File.Exists( fileName ) && !m_checkBoxOverwrite.Checked ) )
			{
				return;
			}
			// The rendered image is disposed after saving; when rendering failed and returned
			// null, no file is written.
			using ( System.Drawing.Image image = RenderSanitaryImage( san ) )
			{
				if ( image != null ) SaveThumbnail( image , fileName );
			}
		}

		/// <summary>
		/// Writes a picture into a thumbnail file, as PNG or JPEG by the file's name.
		/// </summary>
		internal static void SaveThumbnail( System.Drawing.Image image , string fileName )
		{
			// Creates any missing folders on the path; CreateDirectory leaves existing ones
			// unchanged.
			Directory.CreateDirectory( Path.GetDirectoryName( fileName ) );
			// Only a .png ending, in any letter case, gives PNG; any other name, including .bmp,
			// is written as JPEG.
			image.Save( fileName , fileName.EndsWith( ".png" , StringComparison.OrdinalIgnoreCase ) ? ImageFormat.Png : ImageFormat.Jpeg );
		}

		/// <summary>
		/// The picture at the size chosen in the dialog; while the dialog is not shown (its controls are filled
		/// only when it loads), at the saved size.
		/// </summary>
		private System.Drawing.Image GeneratePicture( Object3D object3D )
		{
			// The cast truncates: a width of 300.5 renders 300 pixels wide.
			return RenderImage( object3D , Visible ? new Size( (int)m_numericWidth.Value , (int)m_numericHeight.Value ) : ModuleProperties.Instance.CurrentPictureGenerationSize );
		}

		private void OnStopClick(object sender, EventArgs e)
		{
			// Generate notices the flag only at its next message pump, so the buttons and progress
			// bar are reset before the loop has actually exited.
			if ( !StopGenerating )
			{
				StopGenerating = true;
			}
			m_buttonClose.Enabled = true;
			m_buttonGenerate.Enabled = true;
			m_progressBarGenerator.Value = 0;
		}
	}
}
