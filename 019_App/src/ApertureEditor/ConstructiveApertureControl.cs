/*
 * A WinForms panel for editing a constructive aperture's width, height, mounting height, hinge
 * side, corner flags and material. Reset copies the model into the controls while UpdatingControls
 * is set, so the change handlers skip the events that this causes. User edits write straight back
 * to Aperture and then call NotifyPropertiesChanged. Clicking the material preview opens the
 * material library browser. The selected material is applied to three destinations, and the
 * preview is rebuilt from whatever the aperture then holds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ApertureMaterialTools;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document;
using static Priteza.Framework.Forms.CommonForms;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.LevelEditor;

using ConstructiveAperture = Priteza.Datamodel.Architect.Apertures.Constructive.ConstructiveAperture;

namespace ApertureEditor
{
	public class ConstructiveApertureControl : ApertureControlBase<ConstructiveAperture>
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		private AdvancedButton buttonLeftHinges;
		private AdvancedButton buttonRightHinges;
		private AdvancedLabel labelMaterial;
		private AdvancedLabel labelHinges;
		private NumericUpDownEx numericMountingHeight;
		private AdvancedLabel labelMountingHeight;
		private NumericUpDownEx numericHeight;
		private AdvancedLabel labelHeight;
		private AdvancedLabel labelWidth;
		private NumericUpDownEx numericWidth;
		private AdvancedPictureBox pictureBoxMaterial;
		private System.Windows.Forms.CheckBox checkBoxLeftCornerEnabled;
		private System.Windows.Forms.CheckBox checkBoxRightCornerEnabled;

		#endregion

		#region Constructors

		public ConstructiveApertureControl( ConstructiveAperture aperture ) : base( aperture )
		{
			InitializeComponent();

			// All three spinners share one handler, which writes all three values back at once.
			// Changing any one of them therefore resends every dimension.
			numericWidth.ValueChanged += new EventHandler( numericDimension_ValueChanged );
			numericHeight.ValueChanged += new EventHandler( numericDimension_ValueChanged );
			numericMountingHeight.ValueChanged += new EventHandler( numericDimension_ValueChanged );

			buttonLeftHinges.Click += new EventHandler( buttonLeftHinges_Click );
			buttonRightHinges.Click += new EventHandler( buttonRightHinges_Click );

			// These run after InitializeComponent, so the skin cursor here replaces the Hand
			// cursor that the designer sets.
			this.pictureBoxMaterial.ShowDialogIndicator = false;
			this.pictureBoxMaterial.ShowSettingsIndicator = false;
			this.pictureBoxMaterial.Cursor = SkinManager.GetCursorById( "goInside.cur" );
			this.pictureBoxMaterial.Click += new EventHandler( pictureBoxMaterial_Click );
		}

		#endregion

		#region UpdatingControls

		protected override void ApplyTranslations()
		{
			labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
			labelHeight.Text = LevelStrings.APERTURE_CONTROL_HEIGHT;

			labelMountingHeight.Text = LevelStrings.APERTURE_CONTROL_MOUNTING_HEIGHT;
			buttonLeftHinges.Text = LevelStrings.LEFT;
			buttonRightHinges.Text = LevelStrings.RIGHT;
			labelMaterial.Text = LevelStrings.COMMON_MATERIAL;
			labelHinges.Text = LevelStrings.HINGES_CONTROL;
		}

		public override void Reset()
		{
			// The flag is cleared in finally, so an exception during copying cannot leave every
			// change handler muted.
			try {
				UpdatingControls = true;

				numericWidth.Value = Convert.ToDecimal(Aperture.Width);
				numericHeight.Value = Convert.ToDecimal(Aperture.Height);

				numericMountingHeight.Value = Convert.ToDecimal(Aperture.MountingHeight);
				checkBoxLeftCornerEnabled.Checked = Aperture.EnabledLeftCorner;
				checkBoxRightCornerEnabled.Checked = Aperture.EnabledRightCorner;

				// The corner checkboxes are shown only when at least one corner is already
				// enabled. With both flags false, both boxes are hidden.
				bool enabledCorners = Aperture.EnabledLeftCorner || Aperture.EnabledRightCorner;
				checkBoxLeftCornerEnabled.Visible = enabledCorners;
				checkBoxRightCornerEnabled.Visible = enabledCorners;

				UpdateMaterialInformation();
				UpdateApertureMaterial();
			} finally {
				UpdatingControls = false;
			}
		}

		/// <summary>
		/// Refreshes only the hinge buttons. Each button's check state mirrors HingesDirection, and
		/// both buttons are disabled when CanChangeHinges is false.
		/// </summary>
		private void UpdateMaterialInformation()
		{
			buttonLeftHinges.Checked = Aperture.HingesDirection == HingesDirections.Left;
			buttonRightHinges.Checked = Aperture.HingesDirection == HingesDirections.Right;

			buttonLeftHinges.Enabled = Aperture.CanChangeHinges;
			buttonRightHinges.Enabled = Aperture.CanChangeHinges;
		}

		#endregion UpdatingControls

		#region Events of controls

		private void numericDimension_ValueChanged( object sender, EventArgs e )
		{
			// Set while Reset assigns spinner values, so model values are not written back over
			// themselves.
			if ( UpdatingControls ) {
				return;
			}

			Aperture.Width = Convert.ToDouble( numericWidth.Value );
			Aperture.Height = Convert.ToDouble( numericHeight.Value );
			Aperture.MountingHeight = Convert.ToDouble( numericMountingHeight.Value );

			NotifyPropertiesChanged();
		}

		private void buttonLeftHinges_Click( object sender, EventArgs e )
		{
			buttonLeftHinges.Checked = true;
			buttonRightHinges.Checked = false;

			Aperture.HingesDirection = HingesDirections.Left;

			// The buttons are re-read from the model after assignment, so their final state
			// follows Aperture.HingesDirection and CanChangeHinges.
			UpdateMaterialInformation();

			NotifyPropertiesChanged();
		}

		private void buttonRightHinges_Click( object sender, EventArgs e )
		{
			buttonLeftHinges.Checked = false;
			buttonRightHinges.Checked = true;

			Aperture.HingesDirection = HingesDirections.Right;

			UpdateMaterialInformation();

			NotifyPropertiesChanged();
		}

		private void pictureBoxMaterial_Click( object sender, EventArgs e )
		{
			// The Tag last set by UpdateApertureMaterial is passed as the preselected material. It
			// may be null if no preview material was ever found.
			ShowMaterialLibrary( new EventHandler( pictureBoxMaterial_MaterialSelected ), (Material) pictureBoxMaterial.Tag );
		}

		private void pictureBoxMaterial_MaterialSelected( object sender, EventArgs e )
		{
			using ( new WaitCursor() ) {
				// The browser result is applied to all three destinations. Only the first return
				// value is kept for the Tag, and the other two calls return the same material.
				var material = SetApertureMaterialFromLibrary( MaterialDestination.OutsideWindow );
				SetApertureMaterialFromLibrary( MaterialDestination.InsideWindow );
				SetApertureMaterialFromLibrary( MaterialDestination.OutsideTransom );

				pictureBoxMaterial.Tag = material;

				UpdateApertureMaterial();
				NotifyPropertiesChanged();
			}
		}

		private void ShowMaterialLibrary( EventHandler newApplyingMaterialHandler, Material material )
		{
			// The browser is limited to the plastic material category.
			MaterialLibraryBrowser.ShowDialog( newApplyingMaterialHandler, material, MaterialTypeManager.Instance.GetPlasticCategory() );
		}

		/// <summary>
		/// The parameter named material is the destination; material2 is the chosen material. When
		/// the browser has no result, the aperture is left unchanged and null is returned.
		/// </summary>
		private Material SetApertureMaterialFromLibrary( MaterialDestination material )
		{
			Material material2 = MaterialLibraryBrowser.GetResultRegionMaterial();
			if ( material2 != null ) {
				ApertureMaterialHelper.AssignMaterialToAperture( Aperture, material, material2 );

				return material2;
			}

			return null;
		}

		private Material GetApertureMaterialFromSubstance( Dictionary<MaterialDestination, Material> materials, MaterialDestination substance )
		{
			// A destination missing from the dictionary yields null instead of throwing.
			return materials.ContainsKey( substance ) ? materials[ substance ] : null;
		}

		private void UpdateApertureMaterial()
		{
			// The image is cleared first so that an aperture without material shows an empty
			// frame. The Tag is left as it was in that case.
			pictureBoxMaterial.Image = null;

			// This changes a setting on the shared avatar generator before any avatar is produced
			// below.
			Priteza.Framework.Get.MaterialsManager.AvatarGenerator.ImageSize = DpiCompensateHelper.CompensateDpi( new System.Drawing.Size( 64, 64 ) );

			var apertureMaterials = ApertureMaterialHelper.CollectMaterialsByDestination( Aperture );
			// Lookup order is OutsideWindow, then InsideWindow, then OutsideTransom. For example,
			// an aperture with only a transom material previews that material.
			var material = GetApertureMaterialFromSubstance( apertureMaterials, MaterialDestination.OutsideWindow ) ?? GetApertureMaterialFromSubstance( apertureMaterials, MaterialDestination.InsideWindow );
			if ( material is null ) {
				material = GetApertureMaterialFromSubstance( apertureMaterials, MaterialDestination.OutsideTransom );
			}

			if ( material != null ) {
				// A non-blank variation name takes precedence over the base template name.
				var templateName = String.IsNullOrWhiteSpace( material.TemplateVariationName ) ? material.TemplateName : material.TemplateVariationName;
				bool isCustomize = material is CustomizedMaterial;

				// Customized materials always get a freshly generated avatar. Others use the
				// stored template avatar, falling back to the texture scaled to the picture box
				// size.
				pictureBoxMaterial.Image = !isCustomize ? (Priteza.Framework.Get.MaterialsManager.TemplatesStorage.GetAvatar( templateName ) ?? ImageUtil.FitImageToScale( TextureImageManager.GetTextureImage( material ), pictureBoxMaterial.Size ))
					: Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.AvatarGenerator.Generate( material );

				pictureBoxMaterial.Tag = material;
			}
		}

		private void checkBoxLeftCornerEnabled_Click( object sender, EventArgs e )
		{
			if ( UpdatingControls ) {
				return;
			}

			// Copies the checkbox state after the click; programmatic state is set only in Reset.
			Aperture.EnabledLeftCorner = checkBoxLeftCornerEnabled.Checked;
		}

		private void checkBoxRightCornerEnabled_Click( object sender, EventArgs e )
		{
			if ( UpdatingControls ) {
				return;
			}

			Aperture.EnabledRightCorner = checkBoxRightCornerEnabled.Checked;
		}

		#endregion Events of controls

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The designer layout sets the spinner ranges in millimetres: width and height 100–3000
		/// and mounting height 0–5000. Each spinner also takes its units from settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonLeftHinges = new AdvancedButton();
			this.buttonRightHinges = new AdvancedButton();
			this.labelMaterial = new AdvancedLabel();
			this.labelHinges = new AdvancedLabel();
			this.numericMountingHeight = new NumericUpDownEx();
			this.labelMountingHeight = new AdvancedLabel();
			this.numericHeight = new NumericUpDownEx();
			this.labelHeight = new AdvancedLabel();
			this.labelWidth = new AdvancedLabel();
			this.numericWidth = new NumericUpDownEx();
			this.pictureBoxMaterial = new AdvancedPictureBox();
			this.checkBoxLeftCornerEnabled = new AdvancedCheckBox();
			this.checkBoxRightCornerEnabled = new AdvancedCheckBox();
			( (System.ComponentModel.ISupportInitialize) this.pictureBoxMaterial ).BeginInit();
			this.SuspendLayout();
			//
			// buttonLeftHinges
			//
			this.buttonLeftHinges.AdvancedMode = false;
			this.buttonLeftHinges.AutoCheck = false;
			this.buttonLeftHinges.BackColor = System.Drawing.Color.Transparent;
			this.buttonLeftHinges.BackColorGradient = System.Drawing.Color.White;
			this.buttonLeftHinges.BorderStyleLeft = BorderStyles.None;
			this.buttonLeftHinges.BorderStyleRight = BorderStyles.None;
			this.buttonLeftHinges.BottomColorGradient = System.Drawing.Color.Empty;
			this.buttonLeftHinges.Checked = false;
			this.buttonLeftHinges.DarkShadeColor = System.Drawing.Color.FromArgb( 168, 155, 140 );
			this.buttonLeftHinges.Description = "";
			this.buttonLeftHinges.DisabledIcon = null;
			this.buttonLeftHinges.ForeColorGradient = System.Drawing.Color.FromArgb( 233, 229, 224 );
			this.buttonLeftHinges.Icon = null;
			this.buttonLeftHinges.IconMouseDown = null;
			this.buttonLeftHinges.IconMouseOver = null;
			this.buttonLeftHinges.Location = new System.Drawing.Point( 166, 150 );
			this.buttonLeftHinges.Name = "m_buttonLeftHinges";
			this.buttonLeftHinges.Orientation = Orientation.Horizontal;
			this.buttonLeftHinges.ShowDialogIndicator = false;
			this.buttonLeftHinges.ShowSettingsIndicator = false;
			this.buttonLeftHinges.Size = new System.Drawing.Size( 88, 36 );
			this.buttonLeftHinges.Style = ButtonStyles.Flat;
			this.buttonLeftHinges.TabIndex = 22;
			this.buttonLeftHinges.Text = "Left";
			this.buttonLeftHinges.TextAntiAlias = false;
			this.buttonLeftHinges.TextOffset = 0;
			this.buttonLeftHinges.UseVisualStyleBackColor = false;
			//
			// buttonRightHinges
			//
			this.buttonRightHinges.AdvancedMode = false;
			this.buttonRightHinges.AutoCheck = false;
			this.buttonRightHinges.BackColor = System.Drawing.Color.Transparent;
			this.buttonRightHinges.BackColorGradient = System.Drawing.Color.White;
			this.buttonRightHinges.BorderStyleLeft = BorderStyles.None;
			this.buttonRightHinges.BorderStyleRight = BorderStyles.None;
			this.buttonRightHinges.BottomColorGradient = System.Drawing.Color.Empty;
			this.buttonRightHinges.Checked = false;
			this.buttonRightHinges.DarkShadeColor = System.Drawing.Color.FromArgb( 168, 155, 140 );
			this.buttonRightHinges.Description = "";
			this.buttonRightHinges.DisabledIcon = null;
			this.buttonRightHinges.ForeColorGradient = System.Drawing.Color.FromArgb( 233, 229, 224 );
			this.buttonRightHinges.Icon = null;
			this.buttonRightHinges.IconMouseDown = null;
			this.buttonRightHinges.IconMouseOver = null;
			this.buttonRightHinges.Location = new System.Drawing.Point( 256, 150 );
			this.buttonRightHinges.Name = "m_buttonRightHinges";
			this.buttonRightHinges.Orientation = Orientation.Horizontal;
			this.buttonRightHinges.ShowDialogIndicator = false;
			this.buttonRightHinges.ShowSettingsIndicator = false;
			this.buttonRightHinges.Size = new System.Drawing.Size( 88, 36 );
			this.buttonRightHinges.Style = ButtonStyles.Flat;
			this.buttonRightHinges.TabIndex = 23;
			this.buttonRightHinges.Text = "Right";
			this.buttonRightHinges.TextAntiAlias = false;
			this.buttonRightHinges.TextOffset = 0;
			this.buttonRightHinges.UseVisualStyleBackColor = false;
			//
			// labelMaterial
			//
			this.labelMaterial.Location = new System.Drawing.Point( 4, 204 );
			this.labelMaterial.Margin = new Padding( 3, 5, 3, 0 );
			this.labelMaterial.Name = "m_labelMaterial";
			this.labelMaterial.Size = new System.Drawing.Size( 156, 34 );
			this.labelMaterial.TabIndex = 28;
			this.labelMaterial.Text = "Common Material";
			this.labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// labelHinges
			//
			this.labelHinges.Location = new System.Drawing.Point( 33, 147 );
			this.labelHinges.Name = "m_labelHinges";
			this.labelHinges.Size = new System.Drawing.Size( 126, 39 );
			this.labelHinges.TabIndex = 27;
			this.labelHinges.Text = "Hinges";
			this.labelHinges.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// numericMountingHeight
			//
			this.numericMountingHeight.BackColor = System.Drawing.Color.White;
			this.numericMountingHeight.BorderStyle = BorderStyle.Fixed3D;
			this.numericMountingHeight.DecimalPlaces = 1;
			this.numericMountingHeight.Empty = false;
			this.numericMountingHeight.Increment = 10m;
			this.numericMountingHeight.IncrementImperial = 1m;
			this.numericMountingHeight.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
			this.numericMountingHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
			this.numericMountingHeight.Location = new System.Drawing.Point( 166, 115 );
			this.numericMountingHeight.Maximum = 5000m;
			this.numericMountingHeight.MeasurementSystem = MeasurementSystem.Metric;
			this.numericMountingHeight.Minimum = 0m;
			this.numericMountingHeight.MinimumSize = new System.Drawing.Size( 0, 20 );
			this.numericMountingHeight.Name = "m_numericMountingHeight";
			this.numericMountingHeight.QuickMode = false;
			this.numericMountingHeight.ReadOnly = false;
			this.numericMountingHeight.Size = new System.Drawing.Size( 136, 20 );
			this.numericMountingHeight.SizeButtons = new System.Drawing.Size( 20, 18 );
			this.numericMountingHeight.TabIndex = 26;
			this.numericMountingHeight.TextAlign = HorizontalAlignment.Left;
			this.numericMountingHeight.UnitID = UnitID.Millimeter;
			this.numericMountingHeight.UseUnitsFromSettings = true;
			this.numericMountingHeight.Value = 0m;
			this.numericMountingHeight.VisibleButtons = true;
			this.numericMountingHeight.VisibleIncrementButton = true;
			this.numericMountingHeight.VisibleUnit = true;
			//
			// labelMountingHeight
			//
			this.labelMountingHeight.Location = new System.Drawing.Point( 33, 110 );
			this.labelMountingHeight.Name = "m_labelMountingHeight";
			this.labelMountingHeight.Size = new System.Drawing.Size( 126, 29 );
			this.labelMountingHeight.TabIndex = 25;
			this.labelMountingHeight.Text = "Mounting Height";
			this.labelMountingHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// numericHeight
			//
			this.numericHeight.BackColor = System.Drawing.Color.White;
			this.numericHeight.BorderStyle = BorderStyle.Fixed3D;
			this.numericHeight.DecimalPlaces = 1;
			this.numericHeight.Empty = false;
			this.numericHeight.Increment = 10m;
			this.numericHeight.IncrementImperial = 1m;
			this.numericHeight.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
			this.numericHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
			this.numericHeight.Location = new System.Drawing.Point( 166, 80 );
			this.numericHeight.Maximum = 3000m;
			this.numericHeight.MeasurementSystem = MeasurementSystem.Metric;
			this.numericHeight.Minimum = 100m;
			this.numericHeight.MinimumSize = new System.Drawing.Size( 0, 20 );
			this.numericHeight.Name = "m_numericHeight";
			this.numericHeight.QuickMode = false;
			this.numericHeight.ReadOnly = false;
			this.numericHeight.Size = new System.Drawing.Size( 136, 20 );
			this.numericHeight.SizeButtons = new System.Drawing.Size( 20, 18 );
			this.numericHeight.TabIndex = 24;
			this.numericHeight.TextAlign = HorizontalAlignment.Left;
			this.numericHeight.UnitID = UnitID.Millimeter;
			this.numericHeight.UseUnitsFromSettings = true;
			this.numericHeight.Value = 0m;
			this.numericHeight.VisibleButtons = true;
			this.numericHeight.VisibleIncrementButton = true;
			this.numericHeight.VisibleUnit = true;
			//
			// labelHeight
			//
			this.labelHeight.Location = new System.Drawing.Point( 33, 75 );
			this.labelHeight.Name = "m_labelHeight";
			this.labelHeight.Size = new System.Drawing.Size( 126, 29 );
			this.labelHeight.TabIndex = 22;
			this.labelHeight.Text = "Height";
			this.labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// labelWidth
			//
			this.labelWidth.Location = new System.Drawing.Point( 33, 42 );
			this.labelWidth.Name = "m_labelWidth";
			this.labelWidth.Size = new System.Drawing.Size( 126, 27 );
			this.labelWidth.TabIndex = 21;
			this.labelWidth.Text = "Width";
			this.labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// numericWidth
			//
			this.numericWidth.BackColor = System.Drawing.Color.White;
			this.numericWidth.BorderStyle = BorderStyle.Fixed3D;
			this.numericWidth.DecimalPlaces = 1;
			this.numericWidth.Empty = false;
			this.numericWidth.Increment = 10m;
			this.numericWidth.IncrementImperial = 1m;
			this.numericWidth.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
			this.numericWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
			this.numericWidth.Location = new System.Drawing.Point( 166, 45 );
			this.numericWidth.Maximum = 3000m;
			this.numericWidth.MeasurementSystem = MeasurementSystem.Metric;
			this.numericWidth.Minimum = 100m;
			this.numericWidth.MinimumSize = new System.Drawing.Size( 0, 20 );
			this.numericWidth.Name = "m_numericWidth";
			this.numericWidth.QuickMode = false;
			this.numericWidth.ReadOnly = false;
			this.numericWidth.Size = new System.Drawing.Size( 136, 20 );
			this.numericWidth.SizeButtons = new System.Drawing.Size( 20, 18 );
			this.numericWidth.TabIndex = 23;
			this.numericWidth.TextAlign = HorizontalAlignment.Left;
			this.numericWidth.UnitID = UnitID.Millimeter;
			this.numericWidth.UseUnitsFromSettings = true;
			this.numericWidth.Value = 0m;
			this.numericWidth.VisibleButtons = true;
			this.numericWidth.VisibleIncrementButton = true;
			this.numericWidth.VisibleUnit = true;
			//
			// pictureBoxMaterial
			//
			this.pictureBoxMaterial.Cursor = Cursors.Hand;
			this.pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb( 168, 155, 140 );
			this.pictureBoxMaterial.Location = new System.Drawing.Point( 166, 204 );
			this.pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			this.pictureBoxMaterial.ShowDialogIndicator = false;
			this.pictureBoxMaterial.ShowSettingsIndicator = false;
			this.pictureBoxMaterial.Size = new System.Drawing.Size( 100, 100 );
			this.pictureBoxMaterial.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Frame;
			this.pictureBoxMaterial.TabIndex = 29;
			this.pictureBoxMaterial.TabStop = false;
			//
			// checkBoxLeftCornerEnabled
			//
			this.checkBoxLeftCornerEnabled.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxLeftCornerEnabled.Location = new System.Drawing.Point( 69, 319 );
			this.checkBoxLeftCornerEnabled.Name = "m_checkBoxLeftCornerEnabled";
			this.checkBoxLeftCornerEnabled.Size = new System.Drawing.Size( 112, 24 );
			this.checkBoxLeftCornerEnabled.TabIndex = 24;
			this.checkBoxLeftCornerEnabled.Text = "Left corner";
			this.checkBoxLeftCornerEnabled.UseVisualStyleBackColor = false;
			this.checkBoxLeftCornerEnabled.Click += new EventHandler( this.checkBoxLeftCornerEnabled_Click );
			//
			// checkBoxRightCornerEnabled
			//
			this.checkBoxRightCornerEnabled.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxRightCornerEnabled.Location = new System.Drawing.Point( 229, 319 );
			this.checkBoxRightCornerEnabled.Name = "m_checkBoxRightCornerEnabled";
			this.checkBoxRightCornerEnabled.Size = new System.Drawing.Size( 112, 24 );
			this.checkBoxRightCornerEnabled.TabIndex = 25;
			this.checkBoxRightCornerEnabled.Text = "Right corner";
			this.checkBoxRightCornerEnabled.UseVisualStyleBackColor = false;
			this.checkBoxRightCornerEnabled.Click += new EventHandler( this.checkBoxRightCornerEnabled_Click );
			//
			// ConstructiveApertureControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this.buttonRightHinges );
			this.Controls.Add( this.buttonLeftHinges );
			this.Controls.Add( this.labelMaterial );
			this.Controls.Add( this.labelHinges );
			this.Controls.Add( this.numericMountingHeight );
			this.Controls.Add( this.labelMountingHeight );
			this.Controls.Add( this.numericHeight );
			this.Controls.Add( this.labelHeight );
			this.Controls.Add( this.labelWidth );
			this.Controls.Add( this.numericWidth );
			this.Controls.Add( this.pictureBoxMaterial );
			this.Controls.Add( this.checkBoxLeftCornerEnabled );
			this.Controls.Add( this.checkBoxRightCornerEnabled );
			this.Name = "ConstructiveApertureControl";
			this.Size = new System.Drawing.Size( 400, 619 );
			( (System.ComponentModel.ISupportInitialize) this.pictureBoxMaterial ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion
	}
}
