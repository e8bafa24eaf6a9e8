/*
 * Edits a DoorFrame element through a width spinner and a material picture box placed in the
 * content panel of AperturePartControl. LoadValues copies the frame's Width into the spinner while
 * the base's UpdatingControls flag is set. The spinner's ValueChanged handler writes the value
 * back only when that flag is clear, so loading never echoes into the model. Clicking the picture
 * box opens the material library browser on the wood category. Its close callback applies the
 * chosen material to the frame, reloads the controls and raises a properties change.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Framework.Document;
using static Priteza.Framework.Forms.CommonForms;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;

using Priteza.LevelEditor;


#endregion

namespace ApertureControls
{
	/// <summary>
	/// FrameControl displays settings for Frame in Apertures Form.
	/// </summary>
	public class DoorLeafPanel : AperturePartControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_labelWidth;
        /// <summary>
        /// Spinner limited to 10–300 with one decimal place; its ValueChanged is wired to
        /// OnFrameWidthChanged in InitializeComponent.
        /// </summary>
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericFrameWidth;
        private AdvancedPictureBox m_pictureBoxFrameMaterial;
		private Label m_labelMaterial;

		/// <summary>
		/// Constructor. Initializes component
		/// </summary>
		public DoorLeafPanel()
		{
			// Initialize component
			InitializeComponent();
		}

		/// <summary>
		/// Do custom initialization
		/// </summary>
		protected override void InitializeApertureProperties( bool firstInitialization )
		{
			// Display correct caption
            SetCaptionText(LevelStrings.DOOR_FRAME_CONTROL, true);

			// Cursor
			m_pictureBoxFrameMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
		}

		/// <summary>
		/// Update texts
		/// </summary>
		protected override void UpdateCaptions()
		{
            // Texts
            m_labelWidth.Text = LevelStrings.DOOR_FRAME_CONTROL_FRAME_WIDTH;
			m_labelMaterial.Text = LevelStrings.MATERIAL;
		}

		/// <summary>
		/// Updates controls due to changes in Frame
		/// </summary>
		protected override void LoadValues()
		{
			// Cast
			DoorFrame doorFrame = Element as DoorFrame;
			// When Element is null or not a DoorFrame, the controls keep whatever values they
			// showed before.
			if( doorFrame == null ) {
				return;
			}

			// Update width
            m_numericFrameWidth.Value = System.Convert.ToDecimal( doorFrame.Width );
			// Update image
			UpdateImageSize();
		}

		/// <summary>
		/// Nothing to resize for the frame
		/// </summary>
		private void UpdateImageSize()
		{
		}

		/// <summary>
		/// Resizes components
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			// Run base method
			base.OnResize(e);
			// Update image
			UpdateImageSize();
		}

		/// <summary>
		/// Frame width has been changed
		/// </summary>
		private void OnFrameWidthChanged( object obj, EventArgs e )
		{
			// Check if updating
			if( UpdatingControls ) {
				// The flag is set while values are being loaded, so returning here keeps the
				// assignment in LoadValues from being written back and raising a second change.
				return;
			}
			// Cast
			DoorFrame doorFrame = Element as DoorFrame;
			// Set values
			if( doorFrame != null && doorFrame.CanSetWidth( (double) m_numericFrameWidth.Value ) ) {
				// CanSetWidth lets the frame refuse a width; the model then keeps its old width
				// while the spinner shows the new one, and RaisePropertiesChanged still runs.
				doorFrame.Width = ( double ) m_numericFrameWidth.Value;
			}
			// Update
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Frame material has been changed
		/// </summary>
		private void OnFrameMaterialChanged( object obj, EventArgs e )
		{
			// Cast
			DoorFrame doorFrame = Element as DoorFrame;
			// Open material browser
			MaterialLibraryBrowser.ShowDialog( OnMaterialBrowserClosed, doorFrame == null ? null : doorFrame.Material, MaterialTypeManager.Instance.GetWoodCategory() );
		}

		/// <summary>
		/// Material browser has been closed
		/// </summary>
		private void OnMaterialBrowserClosed( object obj, EventArgs e )
		{
			// Cast
			DoorFrame doorFrame = Element as DoorFrame;
			if( doorFrame != null ) {
				Material m = MaterialLibraryBrowser.GetResultRegionMaterial();
				// With no material returned, the method returns before reloading or raising a
				// change, so the frame is untouched.
				if( m == null ) {
					return;
				}
				// Assign is applied to the frame's existing Material object rather than replacing
				// the reference, then Ambient is set to 0.5 on every pick.
				doorFrame.Material.Assign( m );
				doorFrame.Material.SetParameter("Ambient", 0.5f );
			}
			// These run even when Element is not a DoorFrame.
			LoadValues();
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose call, not on the finalizer
			// path.
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_labelWidth = new System.Windows.Forms.Label();
            this.m_numericFrameWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_pictureBoxFrameMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_labelMaterial = new System.Windows.Forms.Label();
            this.m_contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFrameMaterial)).BeginInit();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_pictureBoxFrameMaterial);
            this.m_contentPanel.Controls.Add(this.m_numericFrameWidth);
            this.m_contentPanel.Controls.Add(this.m_labelMaterial);
            this.m_contentPanel.Controls.Add(this.m_labelWidth);
            this.m_contentPanel.Size = new System.Drawing.Size( 341, 140 );
            this.ControlButton.Size = new System.Drawing.Size(182, 38);
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.Location = new System.Drawing.Point( 10, 15 );
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(112, 20 );
            this.m_labelWidth.TabIndex = 0;
            this.m_labelWidth.Text = "Width";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericFrameWidth
            // 
            this.m_numericFrameWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericFrameWidth.BackColor = System.Drawing.Color.White;
            this.m_numericFrameWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericFrameWidth.DecimalPlaces = 1;
            this.m_numericFrameWidth.Empty = false;
            this.m_numericFrameWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericFrameWidth.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericFrameWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericFrameWidth.Location = new System.Drawing.Point(128, 15);
            this.m_numericFrameWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.m_numericFrameWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericFrameWidth.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericFrameWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericFrameWidth.Name = "m_numericFrameWidth";
            this.m_numericFrameWidth.QuickMode = false;
            this.m_numericFrameWidth.ReadOnly = false;
            this.m_numericFrameWidth.Size = new System.Drawing.Size(161, 20);
            this.m_numericFrameWidth.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericFrameWidth.TabIndex = 1;
            this.m_numericFrameWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericFrameWidth.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericFrameWidth.UseUnitsFromSettings = true;
            this.m_numericFrameWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericFrameWidth.VisibleButtons = true;
            this.m_numericFrameWidth.VisibleIncrementButton = true;
            this.m_numericFrameWidth.VisibleUnit = true;
            this.m_numericFrameWidth.ValueChanged += new EventHandler(OnFrameWidthChanged);
            // 
            // m_pictureBoxFrameMaterial
            // 
            this.m_pictureBoxFrameMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxFrameMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxFrameMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxFrameMaterial.Location = new System.Drawing.Point(128, 41);
            this.m_pictureBoxFrameMaterial.Name = "m_pictureBoxFrameMaterial";
            this.m_pictureBoxFrameMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxFrameMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxFrameMaterial.Size = new System.Drawing.Size(161, 90);
            this.m_pictureBoxFrameMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Inset;
            this.m_pictureBoxFrameMaterial.TabIndex = 2;
            this.m_pictureBoxFrameMaterial.TabStop = false;
            this.m_pictureBoxFrameMaterial.Click += new EventHandler(OnFrameMaterialChanged);
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Location = new System.Drawing.Point( 13, 41 );
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new System.Drawing.Size(109, 21 );
            this.m_labelMaterial.TabIndex = 0;
            this.m_labelMaterial.Text = "Material";
            this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DoorFrameControl
            // 
            this.Name = "DoorFrameControl";
            this.Size = new System.Drawing.Size(341, 180);
            this.m_contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFrameMaterial)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
