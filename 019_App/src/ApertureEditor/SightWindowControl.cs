/*
 * A WinForms panel that edits a door aperture's sight window in its upper group and the door
 * window pane picked with the door window select tool in its lower group. The upper group is bound
 * to the first SightWindow element of the aperture, and the lower group to the pane the static
 * select tool holds, which is read afresh on each access. Reset and UpdateEnableState copy model
 * values into the fields, and each field's handler writes its value back and calls
 * NotifyPropertiesChanged. Material and shape picks go through dialogs whose callbacks update the
 * model and refresh the previews. The constructor subscribes to static tool, selection and skin
 * events, and Apply removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Skin.Controls;

using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;

using Priteza.LevelEditor;
using Priteza.Geom2D.Shapes;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;

using ApertureDialogs;
using ApertureMaterialTools;
using ApertureControls;
using App.Apertures;


namespace ApertureEditor
{
	public partial class SightWindowControl : ApertureControlBase<DoorAperture>
	{
        /// <summary>
        /// Lower bound for the sight window height field; the constructor applies it.
        /// </summary>
        public const int MinimumDimension = 100;
        /// <summary>
        /// Outline width and colour of the pen used to draw shape thumbnails when a pane has no
        /// shape file name.
        /// </summary>
        public const float PenWidth = 2f;
        public static Color BorderColor = Color.DarkBlue;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private CheckBox m_checkBoxSightWindowEnabled;
		private AdvancedLabel m_labelFrameMaterial;
		private AdvancedLabel m_labelTransparency;
		private NumericUpDownTransparency m_numericTransparency;
		private AdvancedPictureBox m_pictureBoxFrameMaterial;
		private NumericUpDownEx m_numericHeight;
		private AdvancedLabel m_labelHeight;
		private AdvancedPictureBox m_pictureBoxWindowMaterial;
		private AdvancedLabel m_labelWindowMaterial;
		private SeparatedGroupBox m_groupBoxCustomWindow;
		private AdvancedButton m_buttonDeleteWindow;
		private AdvancedButton m_buttonAddWindow;
		private AdvancedLabel m_labelCustomTransparency;
		private NumericUpDownTransparency m_customTransparency;
		private AdvancedLabel m_labelTopDistance;
		private AdvancedLabel m_labelLeftDistance;
		private AdvancedLabel m_labelCustomHeight;
		private AdvancedLabel m_labelCustomWidth;
		private NumericUpDownEx m_customTopDistance;
		private NumericUpDownEx m_customLeftDistance;
		private NumericUpDownEx m_customHeight;
		private AdvancedLabel m_labelCustomThickness;
		private NumericUpDownEx m_customWidth;
		private NumericUpDownEx m_customThickness;
		private AdvancedPictureBox m_pictureBoxCustomWindowMaterial;
		private AdvancedLabel m_labelCustomWindowMaterial;
		private AdvancedPictureBox m_pictureBoxCustomProfileMaterial;
		private AdvancedLabel m_labelProfileMaterial;
		private AdvancedPictureBox m_pictureBoxCustomProfileShape;
		private AdvancedLabel m_labelProfileShape;
		private AdvancedPictureBox m_pictureBoxCustomWindowShape;
		private AdvancedLabel m_labelWindowShape;
		private SeparatedGroupBox m_groupBoxDefault;

        /// <summary>
        /// Read and written only through IsEnabled; starts as true.
        /// </summary>
        private bool m_useCustomWindow = true;

		public SightWindowControl( DoorAperture aperture ) : base( aperture )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
						
			// Cursors and button icons come from the current skin, so they are loaded here and
			// again on every theme change.
			UpdateIcons();

            // These replace the range set in InitializeComponent, so the height field accepts 100
            // to 1000 rather than 100 to 3000.
            m_numericHeight.Minimum = MinimumDimension;
            m_numericHeight.Maximum = 1000.0m;

            // These handlers keep the add button and the custom fields in step with the editor;
            // Apply removes all three handlers.
            Get.UIManager.CurrentToolChangedEvent += CurrentToolChangedEventHandler;
			DoorWindowSelectTool.DoorWindowSelected += DoorWindowSelected;
			Get.SkinManager.SkinThemeChanged += SkinThemeChanged;
		}
		private void SkinThemeChanged(object sender, EventArgs e)
		{
			UpdateIcons();
		}
		private void UpdateIcons()
		{
			m_pictureBoxFrameMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
			m_pictureBoxWindowMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxCustomWindowMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxCustomWindowShape.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxCustomProfileShape.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxCustomProfileMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
			m_buttonAddWindow.Icon = Get.SkinManager.GetIconById("LevelEditor\\AddWindow.ico", 32);
			m_buttonDeleteWindow.Icon = Get.SkinManager.GetIconById("LevelEditor\\DeleteWindow.ico", 32);
		}

        /// <summary>
        /// Unsubscribes from the static tool and skin events so a detached panel stops reacting to
        /// door window selection, tool changes and theme changes.
        /// </summary>
        public override void Apply()
        {
		    base.Apply();

		    Get.UIManager.CurrentToolChangedEvent -= CurrentToolChangedEventHandler;
			DoorWindowSelectTool.DoorWindowSelected -= DoorWindowSelected;
			Get.SkinManager.SkinThemeChanged -= SkinThemeChanged;
        }

		public override Alignment? CurrentViewMode
	    {
            // This panel always reports the sight window alignment as its view mode.
            get { return Alignment.SightWindow; }
	    }

        SightWindow SightWindowObject
        {
            get
            {
                // Only the first sight window is edited; a door with none yields null, and each
                // caller checks for that.
                List<SightWindow> list = Aperture.GetElementsOfType<SightWindow>();

                if (list.Count == 0)
                {
                    return null;
                }

                return list[0];
            }
        }

        DoorWindow DoorWindowObject
        {
            get
            {
                // Not cached: each access returns whatever pane the select tool holds at that
                // moment, or null.
                return DoorWindowSelectTool.SelectedDoorWindow;            
            }
        }

	    public bool IsEnabled
	    {
	        get { return m_useCustomWindow; }
	        set { m_useCustomWindow = value; }
	    }

        void UpdateEnableState()
        {
            DoorWindow doorWindow = DoorWindowSelectTool.SelectedDoorWindow;

            // Hides or shows the custom fields before they are filled, so with no pane the group
            // shows only its buttons.
            this.EnableControls(doorWindow);

            m_buttonDeleteWindow.Enabled = ( doorWindow != null );

			if ( doorWindow != null )
			{
				m_customThickness.Value = Convert.ToDecimal( doorWindow.WindowThickness );
				// With no window material the transparency field keeps its previous value; a
				// material transparency of 0.35 shows as 35.
				if ( doorWindow.WindowMaterial != null )
					m_customTransparency.Value = ( decimal )(doorWindow.WindowMaterial.Transparency*100.0f);
				m_customWidth.Value = Convert.ToDecimal( doorWindow.WindowWidth );
				m_customHeight.Value = Convert.ToDecimal( doorWindow.WindowHeight );
				m_customLeftDistance.Value = Convert.ToDecimal( doorWindow.WindowLeft );
				m_customTopDistance.Value = Convert.ToDecimal( doorWindow.WindowTop );
                this.LoadSightWindowGlassMaterial(doorWindow);
                this.LoadSightWindowFrameMaterial(doorWindow);
                this.LoadWindowShape(doorWindow);
                this.LoadProfileShapeMaterial(doorWindow);
                // Limits are recomputed last, after the size and distance fields hold the pane's
                // values.
                UpdateCustomWindowLimits();
			}
        }

        /// <summary>
        /// Fills the default group from the door's sight window (height, the window's opacity as
        /// percent of transparency, both materials), then the custom group from the selected pane.
        /// </summary>
        public override void Reset()
        {
            SightWindow sightWindow = SightWindowObject;
            if ( sightWindow != null )
            {
                try
                {
                    UpdatingControls = true;
                    m_checkBoxSightWindowEnabled.Checked = sightWindow.Enabled;
                    // Clamped into the field's range before assignment: a height of 1500 shows as
                    // 1000, and 50 shows as 100.
                    m_numericHeight.Value = Math.Max( m_numericHeight.Minimum, Math.Min( m_numericHeight.Maximum, Convert.ToDecimal( sightWindow.Height ) ) );
                    // Opacity 0..255 shows inverted as 0..100: 255 reads 0, 128 reads 50; no window (-1) reads 0.
                    int opacity = sightWindow.WindowTransparency;
                    m_numericTransparency.Value = opacity < 0 ? 0 : 100 - ( ( opacity * 100 ) / 255 );
                    LoadSightWindowFrameMaterial( sightWindow );
                    // The window material preview is redrawn only when a material exists;
                    // otherwise the old image stays.
                    if ( sightWindow.WindowMaterial != null )
                        SightWindowSelected( sightWindow );
                }
                finally
                {
                    UpdatingControls = false;
                }
            }
            // Runs even when the door has no sight window, so the custom group always follows the
            // current pane.
            UpdateEnableState();
        }

        /// <summary>
        /// Keeps the selected pane inside its leaf: each size may grow up to the leaf's size less
        /// the pane's distance from the leaf's edge, and each distance up to the leaf's size less
        /// the pane's size.
        /// </summary>
        void UpdateCustomWindowLimits()
        {
            DoorWindow doorWindow = DoorWindowObject;
            Doorleaf doorleaf = doorWindow?.ParentElement as Doorleaf;
            if ( doorleaf == null )
                return;
            var bounds = doorleaf.GetFullBounds();
            // Math.Max keeps each maximum at least the field's minimum: with a leaf 900 wide and a
            // left distance of 200, the width may reach 700; with a left distance of 950, the
            // limit becomes 1 instead of -50.
            m_customWidth.Maximum = Convert.ToDecimal( Math.Max( bounds.Width - doorWindow.WindowLeft, ( double )m_customWidth.Minimum ) );
            m_customHeight.Maximum = Convert.ToDecimal( Math.Max( bounds.Height - doorWindow.WindowTop, ( double )m_customHeight.Minimum ) );
            // With a leaf 900 wide and a pane 300 wide, the left distance may reach 600.
            m_customLeftDistance.Maximum = Convert.ToDecimal( Math.Max( bounds.Width - doorWindow.WindowWidth, ( double )m_customLeftDistance.Minimum ) );
            m_customTopDistance.Maximum = Convert.ToDecimal( Math.Max( bounds.Height - doorWindow.WindowHeight, ( double )m_customTopDistance.Minimum ) );
        }

        // ------------------------------------- Handlers (as the panels of the other version, ApertureControls.SightWindowControl and DoorWindowControl) ---------------------------------------

        // Wired to Click, so it runs on user clicks only.
        void CheckBoxSightWindowEnabled_Click( object sender, EventArgs e )
        {
            // The checkbox state is passed on as it stands after the click; without a sight window
            // only the change notice is sent.
            SightWindowObject?.SetEnabled( m_checkBoxSightWindowEnabled.Checked, true );
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// Height and transparency share this handler and are written back together; 50 percent
        /// becomes opacity 255 - 50*255/100 = 128.
        /// </summary>
        void NumericSightWindow_ValueChanged( object sender, EventArgs e )
        {
            SightWindow sightWindow = SightWindowObject;
            if ( UpdatingControls || sightWindow == null )
                return;
            // Both values are written even when only one field changed, so the model always
            // matches both fields.
            sightWindow.Height = ( double )m_numericHeight.Value;
            // Decimal.ToInt16 drops the fraction: 33.7 becomes 33, then 33*255/100 = 84 by integer
            // division, giving opacity 171.
            sightWindow.WindowTransparency = 255 - ( ( Decimal.ToInt16( m_numericTransparency.Value ) * 255 ) / 100 );
            NotifyPropertiesChanged();
        }

        void PictureBoxFrameMaterial_Click( object sender, EventArgs e )
        {
            // Opens the library on the current frame material in the wood category; the choice
            // arrives in OnSightWindowFrameMaterialSelected.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog( OnSightWindowFrameMaterialSelected, SightWindowObject?.FrameMaterial, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory() );
        }

        void PictureBoxWindowMaterial_Click( object sender, EventArgs e )
        {
            // The window material also opens in the wood category; the choice arrives in
            // OnSightWindowWindowMaterialSelected.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog( OnSightWindowWindowMaterialSelected, SightWindowObject?.WindowMaterial, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory() );
        }

        // The picked material is copied into the existing material object (a sight window without one
        // is left as it is); a cancelled pick changes nothing.
        void OnSightWindowFrameMaterialSelected( object sender, EventArgs e )
        {
            Priteza.Datamodel.Materials.Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if ( material == null || SightWindowObject?.FrameMaterial == null )
                return;
            SightWindowObject.FrameMaterial.Assign( material );
            // Reset reloads both groups, so the frame preview shows the new material.
            Reset();
            NotifyPropertiesChanged();
        }

        void OnSightWindowWindowMaterialSelected( object sender, EventArgs e )
        {
            Priteza.Datamodel.Materials.Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if ( material == null || SightWindowObject?.WindowMaterial == null )
                return;
            SightWindowObject.WindowMaterial.Assign( material );
            // Reset redraws the window material preview from the updated material.
            Reset();
            NotifyPropertiesChanged();
        }

        void CustomProfileMaterialButton_Click( object sender, EventArgs e )
        {
            // Same dialog for the selected pane's profile material; with no pane selected the
            // library opens without a current material.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog( OnCustomProfileMaterialSelected, DoorWindowObject?.ProfileMaterial, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory() );
        }

        void CustomWindowMaterialButton_Click( object sender, EventArgs e )
        {
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog( OnCustomWindowMaterialSelected, DoorWindowObject?.WindowMaterial, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory() );
        }

        void OnCustomProfileMaterialSelected( object sender, EventArgs e )
        {
            Priteza.Datamodel.Materials.Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if ( material == null || DoorWindowObject == null )
                return;
            // Only the pane's presence is checked here; the picked values go into its existing
            // profile material.
            DoorWindowObject.ProfileMaterial.Assign( material );
            // Refreshes only the custom group, where the material previews live.
            UpdateEnableState();
            NotifyPropertiesChanged();
        }

        void OnCustomWindowMaterialSelected( object sender, EventArgs e )
        {
            Priteza.Datamodel.Materials.Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if ( material == null || DoorWindowObject == null )
                return;
            // A pane without a window material takes the picked object as it is; one that has a
            // material has the picked values assigned into it.
            if ( DoorWindowObject.WindowMaterial == null )
                DoorWindowObject.WindowMaterial = material;
            else
                DoorWindowObject.WindowMaterial.Assign( material );
            UpdateEnableState();
            NotifyPropertiesChanged();
        }

        void CustomTransparency_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || DoorWindowObject?.WindowMaterial == null )
                return;
            // Percent in the field, a fraction in the material: 35 becomes 0.35.
            DoorWindowObject.WindowMaterial.Transparency = ( float )m_customTransparency.Value / 100f;
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// Thickness bounds no other field, so unlike the size and distance handlers it does not
        /// recompute limits.
        /// </summary>
        void CustomThickness_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || DoorWindowObject == null )
                return;
            DoorWindowObject.WindowThickness = ( double )m_customThickness.Value;
            NotifyPropertiesChanged();
        }

        void CustomWidth_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || DoorWindowObject == null )
                return;
            DoorWindowObject.WindowWidth = ( double )m_customWidth.Value;
            // Each size bounds the matching distance and each distance bounds the matching size,
            // so limits are redone after each of these four edits.
            UpdateCustomWindowLimits();
            NotifyPropertiesChanged();
        }

        void CustomHeight_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || DoorWindowObject == null )
                return;
            DoorWindowObject.WindowHeight = ( double )m_customHeight.Value;
            UpdateCustomWindowLimits();
            NotifyPropertiesChanged();
        }

        void CustomLeftDistance_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || DoorWindowObject == null )
                return;
            DoorWindowObject.WindowLeft = ( double )m_customLeftDistance.Value;
            UpdateCustomWindowLimits();
            NotifyPropertiesChanged();
        }

        void CustomTopDistance_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || DoorWindowObject == null )
                return;
            DoorWindowObject.WindowTop = ( double )m_customTopDistance.Value;
            UpdateCustomWindowLimits();
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// The pane is taken out of its leaf and the door's first remaining pane (or none) is selected.
        /// </summary>
        void CustomDeleteWindowButton_Click( object sender, EventArgs e )
        {
            Doorleaf doorleaf = DoorWindowObject?.ParentElement as Doorleaf;
            if ( doorleaf == null )
                return;
            // DoorWindowObject still returns the pane being removed, since the selection changes
            // only on the next line.
            doorleaf.ChildElements.Remove( DoorWindowObject );
            DoorWindowSelectTool.SelectDefaultElement( Aperture );
            NotifyPropertiesChanged();
        }

        // A chosen "name.jpg" names the shape "name.profile" / "name.window"; an empty path means the dialog was cancelled.
        void OnProfileShapeApplied( object sender, EventArgs e )
        {
            string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
            if ( string.IsNullOrEmpty( fileName ) || DoorWindowObject == null )
                return;
            // Cutting three characters keeps the dot: "arch.jpg" becomes "arch." and then
            // "arch.profile".
            string areaName = fileName.Substring( 0, fileName.Length - 3 ) + "profile";
            // A failed load has already been reported and returns null, so the pane is left
            // unchanged.
            Area shape = LoadWindowShape( areaName );
            if ( shape == null )
                return;
            DoorWindowObject.ProfileShape = shape;
            // Only the file name is stored; LoadProfileShapeImage later turns it back into a
            // preview path.
            DoorWindowObject.ProfileShapeFileName = System.IO.Path.GetFileName( areaName );
            UpdateEnableState();
            NotifyPropertiesChanged();
        }

        void OnWindowShapeApplied( object sender, EventArgs e )
        {
            string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
            if ( string.IsNullOrEmpty( fileName ) || DoorWindowObject == null )
                return;
            // Same scheme for the window outline: "arch.jpg" becomes "arch.window".
            string areaName = fileName.Substring( 0, fileName.Length - 3 ) + "window";
            Area shape = LoadWindowShape( areaName );
            if ( shape == null )
                return;
            DoorWindowObject.WindowShape = shape;
            DoorWindowObject.WindowShapeFileName = System.IO.Path.GetFileName( areaName );
            UpdateEnableState();
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// Replaces the texts set in InitializeComponent with localized strings for both groups.
        /// </summary>
        protected override void ApplyTranslations()
        {
            m_checkBoxSightWindowEnabled.Text = LevelStrings.ENABLE;
            m_groupBoxDefault.Text = LevelStrings.DEFAULT;
            m_groupBoxCustomWindow.Text = FrameworkStrings.CUSTOM;
            m_labelHeight.Text = LevelStrings.SIGHT_WINDOW_CONTROL_HEIGHT;
            m_labelFrameMaterial.Text = LevelStrings.SIGHT_WINDOW_CONTROL_FRAME_MATERIAL;
            m_labelWindowMaterial.Text = LevelStrings.SIGHT_WINDOW_CONTROL_WINDOW_MATERIAL;
            m_labelTransparency.Text = LevelStrings.TRANSPARENCY;

            m_buttonAddWindow.Text = LevelStrings.ADD_DOOR_WINDOW;
            m_buttonDeleteWindow.Text = LevelStrings.REMOVE_DOOR_WINDOW;
            m_labelCustomWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
            m_labelCustomHeight.Text = LevelStrings.APERTURE_CONTROL_HEIGHT;
            m_labelLeftDistance.Text = LevelStrings.DOOR_WINDOW_CONTROL_LEFT_ANCHOR;
            m_labelTopDistance.Text = LevelStrings.DOOR_WINDOW_CONTROL_TOP_ANCHOR;
            m_labelCustomThickness.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_THICKNESS;
            m_labelCustomTransparency.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_TRANSPARENCY;
            m_labelCustomWindowMaterial.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_MATERIAL;
            m_labelWindowShape.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_SHAPE;
            m_labelProfileMaterial.Text = LevelStrings.DOOR_WINDOW_CONTROL_PROFILE_MATERIAL;
            m_labelProfileShape.Text = LevelStrings.DOOR_WINDOW_CONTROL_PROFILE_SHAPE;
        }

		void CurrentToolChangedEventHandler()
		{
			// The add button has AutoCheck off, so its checked state comes only from here and
			// stays on while the add window tool is active.
			m_buttonAddWindow.Checked = ( Get.UIManager.CurrentToolType == ToolTypes.AddDoorWindow );
		}

		void DoorWindowSelected( DoorWindow obj )
		{
			// Each new pane selection reloads the custom group and the delete button state.
			UpdateEnableState();
		}

		void SightWindowSelected( SightWindow obj )
		{
			// Draws only the sight window's glass material preview at the picture box size.
			m_pictureBoxWindowMaterial.Image = ApertureMaterialHelper.GetMaterialPreviewImage( obj.WindowMaterial, m_pictureBoxWindowMaterial.Size );
		}

		void LoadSightWindowFrameMaterial( SightWindow window )
		{
		    m_pictureBoxFrameMaterial.Image = ApertureMaterialHelper.GetMaterialPreviewImage(window.FrameMaterial,
		        m_pictureBoxFrameMaterial.Size);
		}

        void CustomAddWindowButton_Click(object sender, EventArgs e)
        {
            // Starting the tool fires the tool changed event, and CurrentToolChangedEventHandler
            // then checks this button.
            Get.UIManager.SetCurrentToolType( ToolTypes.AddDoorWindow );
        }

        void CustomProfileShapeButton_Click( object sender, EventArgs e )
		{
            // The shape kind is set before the dialog opens, and the matching handler receives its
            // result.
            ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Profile;

			ViewInstances.DataSourceInstance.ShowDialog( new EventHandler( OnProfileShapeApplied ) );
		}

        void CustomWindowShapeButton_Click( object sender, EventArgs e )
		{
            ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Window;

			ViewInstances.DataSourceInstance.ShowDialog( new EventHandler( OnWindowShapeApplied ) );
		}

		/// <summary>
		/// Loads an area from the given file; any exception is reported and null is returned in its
		/// place.
		/// </summary>
		static Area LoadWindowShape( string fileName )
		{
			Area shape = null;

			try
			{
				shape = AreaLoader.LoadArea( fileName );
			}
			catch( Exception e )
			{
				ErrorManager.Report( "DoorWindowControl::LoadShape", e );
			}

			return shape;
		}

		void LoadProfileShapeMaterial( DoorWindow window )
		{
			// Without a file name, a thumbnail is drawn from the shape itself at size 100 with the
			// border pen, or the not-available image is shown when there is no shape.
			if ( String.IsNullOrEmpty( window.ProfileShapeFileName ) )
			{
				SolidBrush backColorBrush = new SolidBrush( BackColor );
                Pen gardBorderColorPen = new Pen( BorderColor, PenWidth );
                m_pictureBoxCustomProfileShape.Image = ( window.ProfileShape != null ) ? ImageUtil.GenerateProfileShapeThumbnail( window.ProfileShape, 100, gardBorderColorPen, backColorBrush ) : TextureImageManager.NAImage;
				return;
			}

			// With a file name, the preview comes from the matching jpg instead of the shape data.
			m_pictureBoxCustomProfileShape.Image = LoadProfileShapeImage( window );
		}

        void LoadSightWindowGlassMaterial(DoorWindow window)
		{
			// Shows the not-available image when the pane has no window material.
			m_pictureBoxCustomWindowMaterial.Image = ( window.WindowMaterial != null ) ? ApertureMaterialHelper.GetMaterialPreviewImage( window.WindowMaterial, m_pictureBoxCustomWindowMaterial.Size ) : TextureImageManager.NAImage;
		}

		/// <summary>
		/// Overload for a pane: shows its profile material, not a sight window frame.
		/// </summary>
		void LoadSightWindowFrameMaterial( DoorWindow window )
		{
			m_pictureBoxCustomProfileMaterial.Image = ( window.ProfileMaterial != null ) ? ApertureMaterialHelper.GetMaterialPreviewImage( window.ProfileMaterial, m_pictureBoxCustomProfileMaterial.Size ) : TextureImageManager.NAImage;
		}

		void LoadWindowShape( DoorWindow window )
		{
			// Same choice as for the profile shape: a drawn thumbnail when there is no file name,
			// otherwise the stored jpg.
			if ( String.IsNullOrEmpty( window.WindowShapeFileName ) )
			{
				SolidBrush backColorBrush = new SolidBrush( BackColor );
                Pen gardBorderColorPen = new Pen( BorderColor, PenWidth );
                m_pictureBoxCustomWindowShape.Image = ( window.WindowShape != null ) ? ImageUtil.GenerateProfileShapeThumbnail( window.WindowShape, 100, gardBorderColorPen, backColorBrush ) : TextureImageManager.NAImage;
				return;
			}

			m_pictureBoxCustomWindowShape.Image = LoadWindowShapeImage( window );
		}

	    Image LoadProfileShapeImage( DoorWindow window )
		{
			// Cutting seven characters removes "profile" and keeps the dot: "arch.profile" becomes
			// "arch." and then "arch.jpg" under the profile shapes folder's Default subfolder.
			string fileName = Get.PritezaSettings.ProfileShapesPath + @"\Default\" + window.ProfileShapeFileName.Substring( 0, window.ProfileShapeFileName.Length - 7 ) + "jpg";
			
			Image image = null;
            
			try
			{
				image = Image.FromFile( fileName );
			}
			catch ( Exception e )
			{
                ErrorManager.Report("DoorWindowControl::LoadProfileShapeImage", e);
			}

			// A loaded image is fitted into 100 by 100 on the panel's back colour; a failed load,
			// already reported, shows the not-available image.
			if ( image != null )
			{
				return ImageUtil.FitImageToScale( image, new Size( 100, 100 ), BackColor, true );
			}
			else
			{
				return TextureImageManager.NAImage;
			}
		}
      
		Image LoadWindowShapeImage( DoorWindow window )
		{
			// Cutting six characters removes "window": "arch.window" becomes "arch.jpg" under the
			// door window shapes folder's Default subfolder.
			string fileName = Get.PritezaSettings.DoorWindowShapesPath + @"\Default\" + window.WindowShapeFileName.Substring( 0, window.WindowShapeFileName.Length - 6 ) + "jpg";

			Image image = null;

			try
			{
				image = Image.FromFile( fileName );
			}
			catch ( Exception e )
			{
				ErrorManager.Report( "DoorWindowControl::LoadWindowShapeImage", e );
			}

			if ( image != null )
			{
				return ImageUtil.FitImageToScale( image, new Size( 100, 100 ), BackColor, true );
			}
			else
			{
				return TextureImageManager.NAImage;
			}
		}

        void EnableControls( DoorWindow window )
		{
            bool enabled = ( window != null );

			// Only visibility changes; controls that are Button instances stay as they are, and
			// the delete button's Enabled state is set separately in UpdateEnableState.
			foreach( Control control in m_groupBoxCustomWindow.Controls )
			{
			    if (control is Button) continue;

			    control.Visible = enabled;
			}
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Disposes the container created in InitializeComponent, which was handed to both
                // group boxes.
                if(components != null)
                    components.Dispose();
            }

            base.Dispose( disposing );
        }
		
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.m_checkBoxSightWindowEnabled = new AdvancedCheckBox();
			this.m_labelFrameMaterial = new AdvancedLabel();
			this.m_labelTransparency = new AdvancedLabel();
			this.m_numericTransparency = new NumericUpDownTransparency();
			this.m_pictureBoxFrameMaterial = new AdvancedPictureBox();
			this.m_numericHeight = new NumericUpDownEx();
			this.m_labelHeight = new AdvancedLabel();
			this.m_pictureBoxWindowMaterial = new AdvancedPictureBox();
			this.m_labelWindowMaterial = new AdvancedLabel();
			this.m_groupBoxCustomWindow = new SeparatedGroupBox( this.components );
			this.m_pictureBoxCustomProfileShape = new AdvancedPictureBox();
			this.m_labelProfileShape = new AdvancedLabel();
			this.m_pictureBoxCustomWindowShape = new AdvancedPictureBox();
			this.m_labelWindowShape = new AdvancedLabel();
			this.m_pictureBoxCustomProfileMaterial = new AdvancedPictureBox();
			this.m_labelProfileMaterial = new AdvancedLabel();
			this.m_labelCustomWindowMaterial = new AdvancedLabel();
			this.m_pictureBoxCustomWindowMaterial = new AdvancedPictureBox();
			this.m_labelCustomTransparency = new AdvancedLabel();
			this.m_customTransparency = new NumericUpDownTransparency();
			this.m_labelTopDistance = new AdvancedLabel();
			this.m_labelLeftDistance = new AdvancedLabel();
			this.m_labelCustomHeight = new AdvancedLabel();
			this.m_labelCustomWidth = new AdvancedLabel();
			this.m_customTopDistance = new NumericUpDownEx();
			this.m_customLeftDistance = new NumericUpDownEx();
			this.m_customHeight = new NumericUpDownEx();
			this.m_labelCustomThickness = new AdvancedLabel();
			this.m_customWidth = new NumericUpDownEx();
			this.m_customThickness = new NumericUpDownEx();
			this.m_buttonDeleteWindow = new AdvancedButton();
			this.m_buttonAddWindow = new AdvancedButton();
			this.m_groupBoxDefault = new SeparatedGroupBox( this.components );
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFrameMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowMaterial)).BeginInit();
            this.m_groupBoxCustomWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomProfileShape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomWindowShape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomProfileMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomWindowMaterial)).BeginInit();
            this.m_groupBoxDefault.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_checkBoxSightWindowEnabled
            // 
            this.m_checkBoxSightWindowEnabled.AutoSize = true;
            this.m_checkBoxSightWindowEnabled.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxSightWindowEnabled.Checked = true;
            this.m_checkBoxSightWindowEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxSightWindowEnabled.Location = new System.Drawing.Point(17, 33);
            this.m_checkBoxSightWindowEnabled.Name = "m_checkBoxSightWindowEnabled";
            this.m_checkBoxSightWindowEnabled.Size = new System.Drawing.Size(65, 17);
            this.m_checkBoxSightWindowEnabled.TabIndex = 25;
            this.m_checkBoxSightWindowEnabled.Text = "Enabled";
            this.m_checkBoxSightWindowEnabled.UseVisualStyleBackColor = false;
            this.m_checkBoxSightWindowEnabled.Click += new System.EventHandler(this.CheckBoxSightWindowEnabled_Click);
            // 
            // m_labelFrameMaterial
            // 
            this.m_labelFrameMaterial.Location = new System.Drawing.Point(76, 106);
            this.m_labelFrameMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelFrameMaterial.Name = "m_labelFrameMaterial";
            this.m_labelFrameMaterial.Size = new System.Drawing.Size(125, 25);
            this.m_labelFrameMaterial.TabIndex = 23;
            this.m_labelFrameMaterial.Text = "Frame Material";
            this.m_labelFrameMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelTransparency
            // 
            this.m_labelTransparency.Location = new System.Drawing.Point(91, 29);
            this.m_labelTransparency.Name = "m_labelTransparency";
            this.m_labelTransparency.Size = new System.Drawing.Size(116, 27);
            this.m_labelTransparency.TabIndex = 21;
            this.m_labelTransparency.Text = "Transparency";
            this.m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTransparency
            // 
            this.m_numericTransparency.BackColor = System.Drawing.Color.White;
            this.m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTransparency.DecimalPlaces = 1;
            this.m_numericTransparency.Empty = false;
            this.m_numericTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericTransparency.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTransparency.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            2,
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
            15,
            0,
            0,
            0}),
        new decimal(new int[] {
            20,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0})};
            this.m_numericTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTransparency.Location = new System.Drawing.Point( 214, 33 );
            this.m_numericTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericTransparency.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_numericTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTransparency.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericTransparency.Name = "m_numericTransparency";
            this.m_numericTransparency.QuickMode = false;
            this.m_numericTransparency.ReadOnly = false;
            this.m_numericTransparency.Size = new System.Drawing.Size(136, 20);
            this.m_numericTransparency.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericTransparency.TabIndex = 22;
            this.m_numericTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTransparency.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_numericTransparency.UseUnitsFromSettings = false;
            this.m_numericTransparency.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTransparency.VisibleButtons = true;
            this.m_numericTransparency.VisibleIncrementButton = false;
            this.m_numericTransparency.VisibleUnit = false;
            this.m_numericTransparency.ValueChanged += new System.EventHandler(this.NumericSightWindow_ValueChanged);
            // 
            // m_pictureBoxFrameMaterial
            // 
            this.m_pictureBoxFrameMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxFrameMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_pictureBoxFrameMaterial.Location = new System.Drawing.Point(79, 134);
            this.m_pictureBoxFrameMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
            this.m_pictureBoxFrameMaterial.Name = "m_pictureBoxFrameMaterial";
            this.m_pictureBoxFrameMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxFrameMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxFrameMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxFrameMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxFrameMaterial.Style = AdvancedPictureBoxStyle.BevelOut;
            this.m_pictureBoxFrameMaterial.TabIndex = 24;
            this.m_pictureBoxFrameMaterial.TabStop = false;
            this.m_pictureBoxFrameMaterial.Click += new System.EventHandler(this.PictureBoxFrameMaterial_Click);
            // 
            // m_numericHeight
            // 
            this.m_numericHeight.BackColor = System.Drawing.Color.White;
            this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericHeight.DecimalPlaces = 1;
            this.m_numericHeight.Empty = false;
            this.m_numericHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHeight.ListIncrement = new decimal[] {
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
            this.m_numericHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericHeight.Location = new System.Drawing.Point( 214, 68 );
            this.m_numericHeight.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_numericHeight.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericHeight.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericHeight.Name = "m_numericHeight";
            this.m_numericHeight.QuickMode = false;
            this.m_numericHeight.ReadOnly = false;
            this.m_numericHeight.Size = new System.Drawing.Size(136, 20);
            this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericHeight.TabIndex = 22;
            this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_numericHeight.UseUnitsFromSettings = true;
            this.m_numericHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericHeight.VisibleButtons = true;
            this.m_numericHeight.VisibleIncrementButton = true;
            this.m_numericHeight.VisibleUnit = true;
            this.m_numericHeight.ValueChanged += new System.EventHandler(this.NumericSightWindow_ValueChanged);
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.Location = new System.Drawing.Point(94, 64);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(113, 27);
            this.m_labelHeight.TabIndex = 21;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_pictureBoxWindowMaterial
            // 
            this.m_pictureBoxWindowMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxWindowMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_pictureBoxWindowMaterial.Location = new System.Drawing.Point(218, 134);
            this.m_pictureBoxWindowMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
            this.m_pictureBoxWindowMaterial.Name = "m_pictureBoxWindowMaterial";
            this.m_pictureBoxWindowMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxWindowMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxWindowMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxWindowMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxWindowMaterial.Style = AdvancedPictureBoxStyle.BevelOut;
            this.m_pictureBoxWindowMaterial.TabIndex = 24;
            this.m_pictureBoxWindowMaterial.TabStop = false;
            this.m_pictureBoxWindowMaterial.Click += new System.EventHandler(this.PictureBoxWindowMaterial_Click);
            // 
            // m_labelWindowMaterial
            // 
            this.m_labelWindowMaterial.Location = new System.Drawing.Point(215, 106);
            this.m_labelWindowMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelWindowMaterial.Name = "m_labelWindowMaterial";
            this.m_labelWindowMaterial.Size = new System.Drawing.Size(125, 25);
            this.m_labelWindowMaterial.TabIndex = 23;
            this.m_labelWindowMaterial.Text = "Window Material";
            this.m_labelWindowMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_groupBoxCustomWindow
            // 
            this.m_groupBoxCustomWindow.BoldHeader = true;
            this.m_groupBoxCustomWindow.BottomBorderImage = null;
            this.m_groupBoxCustomWindow.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxCustomWindow.Controls.Add(this.m_pictureBoxCustomProfileShape);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelProfileShape);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_pictureBoxCustomProfileMaterial);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelProfileMaterial);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_pictureBoxCustomWindowShape);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelWindowShape);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_pictureBoxCustomWindowMaterial);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelCustomWindowMaterial);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelCustomTransparency);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_customTransparency);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelTopDistance);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelLeftDistance);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelCustomHeight);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelCustomWidth);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_customTopDistance);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_customLeftDistance);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_customHeight);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_labelCustomThickness);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_customWidth);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_customThickness);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_buttonDeleteWindow);
            this.m_groupBoxCustomWindow.Controls.Add(this.m_buttonAddWindow);
            this.m_groupBoxCustomWindow.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxCustomWindow.DrawLeftLine = false;
            this.m_groupBoxCustomWindow.Location = new System.Drawing.Point(0, 261);
            this.m_groupBoxCustomWindow.Name = "m_groupBoxCustomWindow";
            this.m_groupBoxCustomWindow.Size = new System.Drawing.Size(400, 590);
            this.m_groupBoxCustomWindow.TabIndex = 26;
            this.m_groupBoxCustomWindow.TabStop = false;
            this.m_groupBoxCustomWindow.Text = "Custom";
            this.m_groupBoxCustomWindow.TopBorderImage = null;
            this.m_groupBoxCustomWindow.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_pictureBoxCustomProfileShape
            // 
            this.m_pictureBoxCustomProfileShape.BackColor = System.Drawing.Color.White;
            this.m_pictureBoxCustomProfileShape.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxCustomProfileShape.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_pictureBoxCustomProfileShape.Location = new System.Drawing.Point(211, 472);
            this.m_pictureBoxCustomProfileShape.MaximumSize = new System.Drawing.Size(1000, 300);
            this.m_pictureBoxCustomProfileShape.Name = "m_pictureBoxCustomProfileShape";
            this.m_pictureBoxCustomProfileShape.ShowDialogIndicator = false;
            this.m_pictureBoxCustomProfileShape.ShowSettingsIndicator = false;
            this.m_pictureBoxCustomProfileShape.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxCustomProfileShape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxCustomProfileShape.Style = AdvancedPictureBoxStyle.BevelOut;
            this.m_pictureBoxCustomProfileShape.TabIndex = 38;
            this.m_pictureBoxCustomProfileShape.TabStop = false;
            this.m_pictureBoxCustomProfileShape.Click += new System.EventHandler(this.CustomProfileShapeButton_Click);
            // 
            // m_labelProfileShape
            // 
            this.m_labelProfileShape.Location = new System.Drawing.Point(211, 444);
            this.m_labelProfileShape.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelProfileShape.Name = "m_labelProfileShape";
            this.m_labelProfileShape.Size = new System.Drawing.Size(155, 25);
            this.m_labelProfileShape.TabIndex = 37;
            this.m_labelProfileShape.Text = "Profile Shape";
            this.m_labelProfileShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxCustomProfileMaterial
            // 
            this.m_pictureBoxCustomProfileMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxCustomProfileMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_pictureBoxCustomProfileMaterial.Location = new System.Drawing.Point(78, 472);
            this.m_pictureBoxCustomProfileMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
            this.m_pictureBoxCustomProfileMaterial.Name = "m_pictureBoxCustomProfileMaterial";
            this.m_pictureBoxCustomProfileMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxCustomProfileMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxCustomProfileMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxCustomProfileMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxCustomProfileMaterial.Style = AdvancedPictureBoxStyle.BevelOut;
            this.m_pictureBoxCustomProfileMaterial.TabIndex = 36;
            this.m_pictureBoxCustomProfileMaterial.TabStop = false;
            this.m_pictureBoxCustomProfileMaterial.Click += new System.EventHandler(this.CustomProfileMaterialButton_Click);
            // 
            // m_labelProfileMaterial
            // 
            this.m_labelProfileMaterial.Location = new System.Drawing.Point(78, 444);
            this.m_labelProfileMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelProfileMaterial.Name = "m_labelProfileMaterial";
            this.m_labelProfileMaterial.Size = new System.Drawing.Size(125, 25);
            this.m_labelProfileMaterial.TabIndex = 35;
            this.m_labelProfileMaterial.Text = "Profile Material";
            this.m_labelProfileMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxCustomWindowShape
            // 
            this.m_pictureBoxCustomWindowShape.BackColor = System.Drawing.Color.White;
            this.m_pictureBoxCustomWindowShape.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxCustomWindowShape.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_pictureBoxCustomWindowShape.Location = new System.Drawing.Point(211, 333);
            this.m_pictureBoxCustomWindowShape.MaximumSize = new System.Drawing.Size(1000, 300);
            this.m_pictureBoxCustomWindowShape.Name = "m_pictureBoxCustomWindowShape";
            this.m_pictureBoxCustomWindowShape.ShowDialogIndicator = false;
            this.m_pictureBoxCustomWindowShape.ShowSettingsIndicator = false;
            this.m_pictureBoxCustomWindowShape.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxCustomWindowShape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxCustomWindowShape.Style = AdvancedPictureBoxStyle.BevelOut;
            this.m_pictureBoxCustomWindowShape.TabIndex = 34;
            this.m_pictureBoxCustomWindowShape.TabStop = false;
            this.m_pictureBoxCustomWindowShape.Click += new System.EventHandler(this.CustomWindowShapeButton_Click);
            // 
            // m_labelWindowShape
            // 
            this.m_labelWindowShape.Location = new System.Drawing.Point(211, 305);
            this.m_labelWindowShape.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelWindowShape.Name = "m_labelWindowShape";
            this.m_labelWindowShape.Size = new System.Drawing.Size(155, 25);
            this.m_labelWindowShape.TabIndex = 33;
            this.m_labelWindowShape.Text = "Window Shape";
            this.m_labelWindowShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxCustomWindowMaterial
            // 
            this.m_pictureBoxCustomWindowMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxCustomWindowMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_pictureBoxCustomWindowMaterial.Location = new System.Drawing.Point(78, 333);
            this.m_pictureBoxCustomWindowMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
            this.m_pictureBoxCustomWindowMaterial.Name = "m_pictureBoxCustomWindowMaterial";
            this.m_pictureBoxCustomWindowMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxCustomWindowMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxCustomWindowMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxCustomWindowMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxCustomWindowMaterial.Style = AdvancedPictureBoxStyle.BevelOut;
            this.m_pictureBoxCustomWindowMaterial.TabIndex = 32;
            this.m_pictureBoxCustomWindowMaterial.TabStop = false;
            this.m_pictureBoxCustomWindowMaterial.Click += new System.EventHandler(this.CustomWindowMaterialButton_Click);
            // 
            // m_labelCustomWindowMaterial
            // 
            this.m_labelCustomWindowMaterial.Location = new System.Drawing.Point(78, 305);
            this.m_labelCustomWindowMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelCustomWindowMaterial.Name = "m_labelCustomWindowMaterial";
            this.m_labelCustomWindowMaterial.Size = new System.Drawing.Size(125, 25);
            this.m_labelCustomWindowMaterial.TabIndex = 31;
            this.m_labelCustomWindowMaterial.Text = "Window Material";
            this.m_labelCustomWindowMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelCustomTransparency
            // 
            this.m_labelCustomTransparency.Location = new System.Drawing.Point(73, 263);
            this.m_labelCustomTransparency.Name = "m_labelCustomTransparency";
            this.m_labelCustomTransparency.Size = new System.Drawing.Size(133, 29);
            this.m_labelCustomTransparency.TabIndex = 19;
            this.m_labelCustomTransparency.Text = "Transparency";
            this.m_labelCustomTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_customTransparency
            // 
            this.m_customTransparency.BackColor = System.Drawing.Color.White;
            this.m_customTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_customTransparency.DecimalPlaces = 1;
            this.m_customTransparency.Empty = false;
            this.m_customTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_customTransparency.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customTransparency.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            2,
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
            15,
            0,
            0,
            0}),
        new decimal(new int[] {
            20,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0})};
            this.m_customTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_customTransparency.Location = new System.Drawing.Point( 212, 265 );
            this.m_customTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_customTransparency.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_customTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_customTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customTransparency.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_customTransparency.Name = "m_customTransparency";
            this.m_customTransparency.QuickMode = false;
            this.m_customTransparency.ReadOnly = false;
            this.m_customTransparency.Size = new System.Drawing.Size(136, 20);
            this.m_customTransparency.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_customTransparency.TabIndex = 25;
            this.m_customTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_customTransparency.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_customTransparency.UseUnitsFromSettings = false;
            this.m_customTransparency.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customTransparency.VisibleButtons = true;
            this.m_customTransparency.VisibleIncrementButton = false;
            this.m_customTransparency.VisibleUnit = false;
            this.m_customTransparency.ValueChanged += new System.EventHandler(this.CustomTransparency_ValueChanged);
            // 
            // m_labelTopDistance
            // 
            this.m_labelTopDistance.Location = new System.Drawing.Point(73, 182);
            this.m_labelTopDistance.Name = "m_labelTopDistance";
            this.m_labelTopDistance.Size = new System.Drawing.Size(133, 29);
            this.m_labelTopDistance.TabIndex = 20;
            this.m_labelTopDistance.Text = "Top Distance";
            this.m_labelTopDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelLeftDistance
            // 
            this.m_labelLeftDistance.Location = new System.Drawing.Point(73, 149);
            this.m_labelLeftDistance.Name = "m_labelLeftDistance";
            this.m_labelLeftDistance.Size = new System.Drawing.Size(133, 29);
            this.m_labelLeftDistance.TabIndex = 21;
            this.m_labelLeftDistance.Text = "Left Distance";
            this.m_labelLeftDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelCustomHeight
            // 
            this.m_labelCustomHeight.Location = new System.Drawing.Point(73, 116);
            this.m_labelCustomHeight.Name = "m_labelCustomHeight";
            this.m_labelCustomHeight.Size = new System.Drawing.Size(133, 29);
            this.m_labelCustomHeight.TabIndex = 22;
            this.m_labelCustomHeight.Text = "Height";
            this.m_labelCustomHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelCustomWidth
            // 
            this.m_labelCustomWidth.Location = new System.Drawing.Point(73, 83);
            this.m_labelCustomWidth.Name = "m_labelCustomWidth";
            this.m_labelCustomWidth.Size = new System.Drawing.Size(133, 29);
            this.m_labelCustomWidth.TabIndex = 23;
            this.m_labelCustomWidth.Text = "Width";
            this.m_labelCustomWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_customTopDistance
            // 
            this.m_customTopDistance.BackColor = System.Drawing.Color.White;
            this.m_customTopDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_customTopDistance.DecimalPlaces = 1;
            this.m_customTopDistance.Empty = false;
            this.m_customTopDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_customTopDistance.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customTopDistance.ListIncrement = new decimal[] {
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
            this.m_customTopDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_customTopDistance.Location = new System.Drawing.Point( 212, 184 );
            this.m_customTopDistance.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_customTopDistance.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_customTopDistance.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_customTopDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customTopDistance.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_customTopDistance.Name = "m_customTopDistance";
            this.m_customTopDistance.QuickMode = false;
            this.m_customTopDistance.ReadOnly = false;
            this.m_customTopDistance.Size = new System.Drawing.Size(136, 20);
            this.m_customTopDistance.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_customTopDistance.TabIndex = 26;
            this.m_customTopDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_customTopDistance.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_customTopDistance.UseUnitsFromSettings = true;
            this.m_customTopDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customTopDistance.VisibleButtons = true;
            this.m_customTopDistance.VisibleIncrementButton = true;
            this.m_customTopDistance.VisibleUnit = true;
            this.m_customTopDistance.ValueChanged += new System.EventHandler(this.CustomTopDistance_ValueChanged);
            // 
            // m_customLeftDistance
            // 
            this.m_customLeftDistance.BackColor = System.Drawing.Color.White;
            this.m_customLeftDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_customLeftDistance.DecimalPlaces = 1;
            this.m_customLeftDistance.Empty = false;
            this.m_customLeftDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_customLeftDistance.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customLeftDistance.ListIncrement = new decimal[] {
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
            this.m_customLeftDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_customLeftDistance.Location = new System.Drawing.Point( 212, 151 );
            this.m_customLeftDistance.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_customLeftDistance.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_customLeftDistance.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_customLeftDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customLeftDistance.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_customLeftDistance.Name = "m_customLeftDistance";
            this.m_customLeftDistance.QuickMode = false;
            this.m_customLeftDistance.ReadOnly = false;
            this.m_customLeftDistance.Size = new System.Drawing.Size(136, 20);
            this.m_customLeftDistance.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_customLeftDistance.TabIndex = 27;
            this.m_customLeftDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_customLeftDistance.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_customLeftDistance.UseUnitsFromSettings = true;
            this.m_customLeftDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customLeftDistance.VisibleButtons = true;
            this.m_customLeftDistance.VisibleIncrementButton = true;
            this.m_customLeftDistance.VisibleUnit = true;
            this.m_customLeftDistance.ValueChanged += new System.EventHandler(this.CustomLeftDistance_ValueChanged);
            // 
            // m_customHeight
            // 
            this.m_customHeight.BackColor = System.Drawing.Color.White;
            this.m_customHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_customHeight.DecimalPlaces = 1;
            this.m_customHeight.Empty = false;
            this.m_customHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_customHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customHeight.ListIncrement = new decimal[] {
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
            this.m_customHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_customHeight.Location = new System.Drawing.Point( 212, 118 );
            this.m_customHeight.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_customHeight.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_customHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_customHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_customHeight.Name = "m_customHeight";
            this.m_customHeight.QuickMode = false;
            this.m_customHeight.ReadOnly = false;
            this.m_customHeight.Size = new System.Drawing.Size(136, 20);
            this.m_customHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_customHeight.TabIndex = 28;
            this.m_customHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_customHeight.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_customHeight.UseUnitsFromSettings = true;
            this.m_customHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customHeight.VisibleButtons = true;
            this.m_customHeight.VisibleIncrementButton = true;
            this.m_customHeight.VisibleUnit = true;
            this.m_customHeight.ValueChanged += new System.EventHandler(this.CustomHeight_ValueChanged);
            // 
            // m_labelCustomThickness
            // 
            this.m_labelCustomThickness.Location = new System.Drawing.Point(73, 230);
            this.m_labelCustomThickness.Name = "m_labelCustomThickness";
            this.m_labelCustomThickness.Size = new System.Drawing.Size(133, 29);
            this.m_labelCustomThickness.TabIndex = 24;
            this.m_labelCustomThickness.Text = "Thickness";
            this.m_labelCustomThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_customWidth
            // 
            this.m_customWidth.BackColor = System.Drawing.Color.White;
            this.m_customWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_customWidth.DecimalPlaces = 1;
            this.m_customWidth.Empty = false;
            this.m_customWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_customWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customWidth.ListIncrement = new decimal[] {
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
            this.m_customWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_customWidth.Location = new System.Drawing.Point( 212, 85 );
            this.m_customWidth.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.m_customWidth.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_customWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_customWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_customWidth.Name = "m_customWidth";
            this.m_customWidth.QuickMode = false;
            this.m_customWidth.ReadOnly = false;
            this.m_customWidth.Size = new System.Drawing.Size(136, 20);
            this.m_customWidth.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_customWidth.TabIndex = 29;
            this.m_customWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_customWidth.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_customWidth.UseUnitsFromSettings = true;
            this.m_customWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customWidth.VisibleButtons = true;
            this.m_customWidth.VisibleIncrementButton = true;
            this.m_customWidth.VisibleUnit = true;
            this.m_customWidth.ValueChanged += new System.EventHandler(this.CustomWidth_ValueChanged);
            // 
            // m_customThickness
            // 
            this.m_customThickness.BackColor = System.Drawing.Color.White;
            this.m_customThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_customThickness.DecimalPlaces = 1;
            this.m_customThickness.Empty = false;
            this.m_customThickness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customThickness.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customThickness.ListIncrement = new decimal[] {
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
            this.m_customThickness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_customThickness.Location = new System.Drawing.Point(212, 232);
            this.m_customThickness.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.m_customThickness.MaximumSize = new System.Drawing.Size(1000, 27);
            this.m_customThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_customThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_customThickness.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_customThickness.Name = "m_customThickness";
            this.m_customThickness.QuickMode = false;
            this.m_customThickness.ReadOnly = false;
            this.m_customThickness.Size = new System.Drawing.Size(136, 20);
            this.m_customThickness.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_customThickness.TabIndex = 30;
            this.m_customThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_customThickness.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.m_customThickness.UseUnitsFromSettings = true;
            this.m_customThickness.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_customThickness.VisibleButtons = true;
            this.m_customThickness.VisibleIncrementButton = true;
            this.m_customThickness.VisibleUnit = true;
            this.m_customThickness.ValueChanged += new System.EventHandler(this.CustomThickness_ValueChanged);
            // 
            // m_buttonDeleteWindow
            // 
            this.m_buttonDeleteWindow.AdvancedMode = false;
            this.m_buttonDeleteWindow.AutoCheck = false;
            this.m_buttonDeleteWindow.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeleteWindow.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeleteWindow.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteWindow.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteWindow.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeleteWindow.Checked = false;
            this.m_buttonDeleteWindow.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_buttonDeleteWindow.Description = "";
            this.m_buttonDeleteWindow.DisabledIcon = null;
            this.m_buttonDeleteWindow.ForeColorGradient = System.Drawing.Color.FromArgb(233,229,224);
            this.m_buttonDeleteWindow.Icon = null;
            this.m_buttonDeleteWindow.IconMouseDown = null;
            this.m_buttonDeleteWindow.IconMouseOver = null;
            this.m_buttonDeleteWindow.Location = new System.Drawing.Point(119, 32);
            this.m_buttonDeleteWindow.Name = "m_buttonDeleteWindow";
            this.m_buttonDeleteWindow.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeleteWindow.ShowDialogIndicator = false;
            this.m_buttonDeleteWindow.ShowSettingsIndicator = false;
            this.m_buttonDeleteWindow.Size = new System.Drawing.Size(88, 36);
            this.m_buttonDeleteWindow.Style = Priteza.Framework.Skin.Controls.ButtonStyles.WinForms;
            this.m_buttonDeleteWindow.TabIndex = 1;
            this.m_buttonDeleteWindow.Text = "Delete";
            this.m_buttonDeleteWindow.TextAntiAlias = false;
            this.m_buttonDeleteWindow.TextOffset = 0;
            this.m_buttonDeleteWindow.UseVisualStyleBackColor = false;
            this.m_buttonDeleteWindow.Click += new System.EventHandler(this.CustomDeleteWindowButton_Click);
            // 
            // m_buttonAddWindow
            // 
            this.m_buttonAddWindow.AdvancedMode = false;
            this.m_buttonAddWindow.AutoCheck = false;
            this.m_buttonAddWindow.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddWindow.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddWindow.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddWindow.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddWindow.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddWindow.Checked = false;
            this.m_buttonAddWindow.DarkShadeColor = System.Drawing.Color.FromArgb(168,155,140);
            this.m_buttonAddWindow.Description = "";
            this.m_buttonAddWindow.DisabledIcon = null;
            this.m_buttonAddWindow.ForeColorGradient = System.Drawing.Color.FromArgb(233,229,224);
            this.m_buttonAddWindow.Icon = null;
            this.m_buttonAddWindow.IconMouseDown = null;
            this.m_buttonAddWindow.IconMouseOver = null;
            this.m_buttonAddWindow.Location = new System.Drawing.Point(25, 32);
            this.m_buttonAddWindow.Name = "m_buttonAddWindow";
            this.m_buttonAddWindow.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddWindow.ShowDialogIndicator = false;
            this.m_buttonAddWindow.ShowSettingsIndicator = false;
            this.m_buttonAddWindow.Size = new System.Drawing.Size(96, 36);
            this.m_buttonAddWindow.Style = Priteza.Framework.Skin.Controls.ButtonStyles.WinForms;
            this.m_buttonAddWindow.TabIndex = 2;
            this.m_buttonAddWindow.Text = "Add Window...";
            this.m_buttonAddWindow.TextAntiAlias = false;
            this.m_buttonAddWindow.TextOffset = 0;
            this.m_buttonAddWindow.UseVisualStyleBackColor = false;
            this.m_buttonAddWindow.Click += new System.EventHandler(this.CustomAddWindowButton_Click);
            // 
            // m_groupBoxDefault
            // 
            this.m_groupBoxDefault.BoldHeader = true;
            this.m_groupBoxDefault.BottomBorderImage = null;
            this.m_groupBoxDefault.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Double;
            this.m_groupBoxDefault.Controls.Add(this.m_labelWindowMaterial);
            this.m_groupBoxDefault.Controls.Add(this.m_pictureBoxFrameMaterial);
            this.m_groupBoxDefault.Controls.Add(this.m_checkBoxSightWindowEnabled);
            this.m_groupBoxDefault.Controls.Add(this.m_pictureBoxWindowMaterial);
            this.m_groupBoxDefault.Controls.Add(this.m_numericTransparency);
            this.m_groupBoxDefault.Controls.Add(this.m_labelFrameMaterial);
            this.m_groupBoxDefault.Controls.Add(this.m_numericHeight);
            this.m_groupBoxDefault.Controls.Add(this.m_labelHeight);
            this.m_groupBoxDefault.Controls.Add(this.m_labelTransparency);
            this.m_groupBoxDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxDefault.DrawLeftLine = false;
            this.m_groupBoxDefault.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxDefault.Name = "m_groupBoxDefault";
            this.m_groupBoxDefault.Size = new System.Drawing.Size(400, 261);
            this.m_groupBoxDefault.TabIndex = 27;
            this.m_groupBoxDefault.TabStop = false;
            this.m_groupBoxDefault.Text = "Default";
            this.m_groupBoxDefault.TopBorderImage = null;
            this.m_groupBoxDefault.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            // 
            // SightWindowControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_groupBoxCustomWindow);
            this.Controls.Add(this.m_groupBoxDefault);
            this.Name = "SightWindowControl";
            this.Size = new System.Drawing.Size(400, 845);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFrameMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowMaterial)).EndInit();
            this.m_groupBoxCustomWindow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomProfileShape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomWindowShape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomProfileMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCustomWindowMaterial)).EndInit();
            this.m_groupBoxDefault.ResumeLayout(false);
            this.m_groupBoxDefault.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
