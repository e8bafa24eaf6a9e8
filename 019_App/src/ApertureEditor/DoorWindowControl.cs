/*
 * Shows and edits the glass panes of a door aperture: the width, height, left and top offsets,
 * thickness, transparency, shape and profile, and the materials of the pane currently chosen by
 * DoorWindowSelectTool. Reset copies the pane's values into the controls while UpdatingControls is
 * set, so the ValueChanged handlers skip those updates. Handlers triggered by the user write one
 * value back to the pane and call NotifyPropertiesChanged. Shape and material choices go through
 * asynchronous dialogs, whose callbacks load the result, store it on the pane, then call Reset and
 * notify. The constructor subscribes to the tool-change and pane-selection events, and Apply
 * unsubscribes from both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Document;
using Priteza.Framework.Diagnostics;

using Priteza.LevelEditor;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;

using ApertureDialogs;
using ApertureControls;
using ApertureMaterialTools;
using App.Apertures;

namespace ApertureEditor
{
    public partial class DoorWindowControl : ApertureControlBase<DoorAperture>
    {
        /// <summary>
        /// Nothing is cached here: each read asks the selection tool, so every handler acts on the
        /// pane selected at the moment it runs, or on null when none is selected.
        /// </summary>
        private DoorWindow CurrentDoorWindow
        {
            get { return DoorWindowSelectTool.SelectedDoorWindow; }
        }

        /// <summary>
        /// Side length in pixels of both the drawn shape thumbnails and the fitted JPEG previews,
        /// so both kinds of image have the same size in the picture boxes.
        /// </summary>
        public const int ShapeThumbnailSize = 100;
        public const float PenWidth = 2.0f;
        public static Color OutlineColor = Color.DarkBlue;

        public DoorWindowControl( DoorAperture m_parentAperture ) : base( m_parentAperture )
        {
            InitializeComponent();

            //set the custom cursors
            m_pictureBoxWindowShape.Cursor = Get.SkinManager.GetCursorById( "goInside.cur" );
            m_pictureBoxProfileShape.Cursor = Get.SkinManager.GetCursorById( "goInside.cur" );
            m_pictureBoxWindowMaterial.Cursor = Get.SkinManager.GetCursorById( "goInside.cur" );
            m_pictureBoxProfileMaterial.Cursor = Get.SkinManager.GetCursorById( "goInside.cur" );

            // The subscriptions keep this control attached to the UI manager and the selection
            // tool until Apply removes them.
            Get.UIManager.CurrentToolChangedEvent += CurrentToolChanged;
            DoorWindowSelectTool.DoorWindowSelected += OnWindowSelectedChanged;
        }

        public override void Apply()
        {
            base.Apply();
            // Removing the handlers here means later tool or selection changes no longer call
            // Reset or touch this control's buttons.
            Get.UIManager.CurrentToolChangedEvent -= CurrentToolChanged;
            DoorWindowSelectTool.DoorWindowSelected -= OnWindowSelectedChanged;
        }

        protected override void ApplyTranslations()
        {
            m_buttonAddWindow.Text = LevelStrings.ADD_DOOR_WINDOW;
            m_buttonDeleteWindow.Text = LevelStrings.REMOVE_DOOR_WINDOW;
            m_labelProfileMaterial.Text = LevelStrings.DOOR_WINDOW_CONTROL_PROFILE_MATERIAL;
            m_labelProfileShape.Text = LevelStrings.DOOR_WINDOW_CONTROL_PROFILE_SHAPE;
            m_labelWindowShape.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_SHAPE;
            m_labelWindowMaterial.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_MATERIAL;
            m_labelTransparency.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_TRANSPARENCY;
            m_labelThickness.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_THICKNESS;
            m_labelLeftDistance.Text = LevelStrings.DOOR_WINDOW_CONTROL_LEFT_ANCHOR;
            m_labelTopDistance.Text = LevelStrings.DOOR_WINDOW_CONTROL_TOP_ANCHOR;
            m_labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
            m_labelHeight.Text = LevelStrings.APERTURE_CONTROL_HEIGHT;
        }

        private void CurrentToolChanged()
        {
            // The Add button shows as checked only while the door-window tool is active, so it
            // tracks tool changes made from anywhere, not only its own clicks.
            m_buttonAddWindow.Checked = Get.UIManager.CurrentToolType == ToolTypes.DOOR_WINDOW;
        }

        private void OnWindowSelectedChanged( DoorWindow i_window )
        {
            // A change of selection refreshes the whole panel; the event's argument is not used,
            // because Reset reads the selection tool itself.
            Reset();
        }

        /// <inheritdoc/>
        public override Alignment? CurrentViewMode => Alignment.Selection;

        /// <summary>
        /// Updates the window parameters according with the window parameters from the level.
        /// </summary>
        public override void Reset()
        {
            try
            {
                // The flag stays set while the numeric boxes are filled, so their ValueChanged
                // handlers return early instead of writing the same values back and notifying; the
                // finally block clears it even if an update throws.
                UpdatingControls = true;

                // get the selected window
                DoorWindow l_window = DoorWindowSelectTool.SelectedDoorWindow;

                // Runs before the null check, so a null selection still hides the editing controls
                // even though nothing else is updated.
                DrawingGroupVisibility( l_window );

                // update UI from the window parameters
                m_buttonDeleteWindow.Enabled = l_window != null;

                if ( l_window != null )
                {
                    // Without a selected pane the numeric boxes and images keep whatever values
                    // they showed last; they are only hidden.
                    m_numericThickness.Value = Convert.ToDecimal( l_window.WindowThickness );
                    if ( l_window.WindowMaterial != null )
                    {
                        // The material stores transparency as a fraction and the box shows
                        // percent, so 0.35 becomes 35. When the pane has no window material, the
                        // box keeps its previous value.
                        m_numericTransparency.Value = ( decimal ) ( l_window.WindowMaterial.Transparency * 100.0f );
                    }
                    m_numericWidth.Value = Convert.ToDecimal( l_window.WindowWidth );
                    m_numericHeight.Value = Convert.ToDecimal( l_window.WindowHeight );
                    m_numericLeftDistance.Value = Convert.ToDecimal( l_window.WindowLeft );
                    m_numericTopDistance.Value = Convert.ToDecimal( l_window.WindowTop );

                    //update the images
                    UpdateMaterialBox( l_window );
                    // The window material preview is rendered at the picture box's size, while the
                    // profile material uses the texture image as provided.
                    UpdateProfileMaterial( l_window );
                    UpdateWindowShape( l_window );
                    UpdateProfileShape( l_window );
                    // Runs once after all four images are replaced, so the layout is updated a
                    // single time for the new content.
                    PerformLayout();
                }
            }
            finally
            {
                UpdatingControls = false;
            }
        }

        /// <summary>
        /// Update the material parts
        /// </summary>
        /// <param name="l_window"></param>
        private void UpdateMaterialBox( DoorWindow l_window )
        {
            m_pictureBoxWindowMaterial.Image = l_window.WindowMaterial != null
                ? ApertureMaterialHelper.GetMaterialPreviewImage(
                    l_window.WindowMaterial, m_pictureBoxWindowMaterial.Size )
                : TextureImageManager.NAImage;
        }

        /// <summary>
        /// Update the profile material part.
        /// </summary>
        /// <param name="l_window"></param>
        private void UpdateProfileMaterial( DoorWindow l_window )
        {
            m_pictureBoxProfileMaterial.Image = l_window.ProfileMaterial != null
                ? TextureImageManager.GetTextureImage( l_window.ProfileMaterial )
                : TextureImageManager.NAImage;
        }

        /// <summary>
        /// Update the window shape part.
        /// </summary>
        /// <param name="l_window"></param>
        private void UpdateWindowShape( DoorWindow l_window )
        {
            // shape was not loaded from a file => draw the shape thumbnail
            if ( string.IsNullOrEmpty( l_window.WindowShapeFileName ) )
            {
                // The thumbnail background uses this control's BackColor, so the drawn shape
                // blends with the panel around it.
                SolidBrush l_solidBackgroundBrush = new SolidBrush( BackColor );
                Pen l_pen = new Pen( OutlineColor, PenWidth );

                // A pane without a shape or a shape file name shows the shared "not available"
                // image instead.
                m_pictureBoxWindowShape.Image = l_window.WindowShape != null
                    ? ImageUtil.GenerateProfileShapeThumbnail(
                        l_window.WindowShape, ShapeThumbnailSize, l_pen, l_solidBackgroundBrush )
                    : TextureImageManager.NAImage;
            }
            // shape was loaded from a file => display the preview
            else
            {
                m_pictureBoxWindowShape.Image = LoadWindowShapeImage( l_window );
            }
        }

        /// <summary>
        /// Update the profile shape part.
        /// </summary>
        /// <param name="l_window"></param>
        private void UpdateProfileShape( DoorWindow l_window )
        {

            // shape was not loaded from a file => draw the shape thumbnail
            if ( string.IsNullOrEmpty( l_window.ProfileShapeFileName ) )
            {
                SolidBrush l_solidBackgroundBrush = new SolidBrush( BackColor );
                Pen l_pen = new Pen( OutlineColor, PenWidth );

                m_pictureBoxProfileShape.Image = l_window.ProfileShape != null
                    ? ImageUtil.GenerateProfileShapeThumbnail(
                        l_window.ProfileShape, ShapeThumbnailSize, l_pen, l_solidBackgroundBrush )
                    : TextureImageManager.NAImage;
            }
            // shape was loaded from a file => display the preview
            else
            {
                m_pictureBoxProfileShape.Image = LoadProfileShapeImage( l_window );
            }
        }

        /// <summary>
        /// When no window is selected we hide all the controls and etc...
        /// </summary>
        /// <param name="i_window"></param>
        private void DrawingGroupVisibility( DoorWindow i_window )
        {
            // Every direct child that is not a Button is shown or hidden together. The split
            // containers take their nested labels and picture boxes with them.
            bool visibility = i_window != null;

            foreach ( Control l_control in Controls )
            {
                if ( !( l_control is Button ) )
                {
                    l_control.Visible = visibility;
                }
            }
        }

        private void OnAddWindow( object sender, EventArgs e )
        {
            // Adding a pane only switches to the door-window tool; the Add button's checked state
            // then follows through CurrentToolChanged.
            Get.UIManager.SetCurrentToolType( ToolTypes.DOOR_WINDOW );
        }

        // ------------------------------------- Load profile material or shape ---------------------------------------

        private Image LoadWindowShapeImage( DoorWindow l_window )
        {
            // The preview name is built from the stored shape file name. For example,
            // "arch.window" (11 characters) loses its last 6 to give "arch.", and "jpg" is
            // appended, giving "arch.jpg" in the Default folder under the window shapes path.
            string l_windowShapePathName = string.Concat(
                Get.PritezaSettings.DoorWindowShapesPath + "\\Default\\", 
                l_window.WindowShapeFileName.Substring( 0, l_window.WindowShapeFileName.Length - 6 ), "jpg" );

            Image image = null;

            try
            {
                // Any load failure is reported and leaves image null, so the method falls back to
                // the "not available" image instead of throwing.
                image = Image.FromFile( l_windowShapePathName );
            }
            catch ( Exception err )
            {
                ErrorManager.Report( "DoorWindowControl::LoadWindowShapeImage", err );
            }

            if ( image != null )
            {
                // The loaded picture is fitted into a 100 by 100 area on the control's BackColor,
                // matching the drawn thumbnails.
                return ImageUtil.FitImageToScale( image, new Size( ShapeThumbnailSize, ShapeThumbnailSize ), BackColor, true );
            }

            return TextureImageManager.NAImage;
        }

        private Image LoadProfileShapeImage( DoorWindow l_window )
        {
            // Here 7 characters are cut. For example, "arch.profile" (12 characters) becomes
            // "arch." and then "arch.jpg" in the Default folder under the profile shapes path.
            string l_profileShapePathName = string.Concat(
                Get.PritezaSettings.ProfileShapesPath + "\\Default\\", 
                l_window.ProfileShapeFileName.Substring( 0, l_window.ProfileShapeFileName.Length - 7 ), "jpg" );

            Image image = null;

            try
            {
                image = Image.FromFile( l_profileShapePathName );
            }
            catch ( Exception err )
            {
                ErrorManager.Report( "DoorWindowControl::LoadProfileShapeImage", err );
            }

            if ( image != null )
            {
                return ImageUtil.FitImageToScale( image, new Size( ShapeThumbnailSize, ShapeThumbnailSize ), BackColor, true );
            }

            return TextureImageManager.NAImage;
        }

        private void OnWindowShapeClicked( object sender, EventArgs e )
        {
            // display the shape browser dialog to pick the window shape
            ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Window;
            // ShapeKind must be set before ShowDialog, because the same shared dialog instance
            // serves both window and profile shapes.
            ViewInstances.DataSourceInstance.ShowDialog( WindowShapeDialogFinished );
        }

        private static Area LoadShape( string l_shapeFilePathName )
        {
            Area shape = null;

            try
            {
                // Returns null after reporting any failure, and the dialog callbacks treat null as
                // "leave the pane unchanged".
                shape = AreaLoader.LoadArea( l_shapeFilePathName );
            }
            catch ( Exception err )
            {
                ErrorManager.Report( "DoorWindowControl::LoadShape", err );
            }

            return shape;
        }

        private void OnProfileShapeClicked( object sender, EventArgs e )
        {
            // display the shape browser dialog to pick the profile shape
            ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Profile;
            ViewInstances.DataSourceInstance.ShowDialog( ProfileShapeDialogFinished );
        }

        // ------------------------------------- Handlers (as the panel of the other version, ApertureControls.DoorWindowControl) ---------------------------------------

        private void WindowShapeDialogFinished( object sender, EventArgs e )
        {
            // An empty path means the dialog was cancelled; "arch.jpg" names the shape "arch.window".
            string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
            // The selection is checked again here because it may have changed, or been cleared,
            // while the dialog was open.
            if ( string.IsNullOrEmpty( fileName ) || CurrentDoorWindow == null )
                return;
            string areaName = fileName.Substring( 0, fileName.Length - 3 ) + "window";
            Area windowShape = LoadShape( areaName );
            if ( windowShape == null )
                return;
            CurrentDoorWindow.WindowShape = windowShape;
            // The shape is read from the full path, but only the bare file name is stored.
            // UpdateWindowShape later looks up its preview in the Default folder by that name.
            CurrentDoorWindow.WindowShapeFileName = System.IO.Path.GetFileName( areaName );
            Reset();
            NotifyPropertiesChanged();
        }

        private void ProfileShapeDialogFinished( object sender, EventArgs e )
        {
            string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
            if ( string.IsNullOrEmpty( fileName ) || CurrentDoorWindow == null )
                return;
            // For example, "arch.jpg" loses its 3-character extension and becomes "arch.profile".
            string areaName = fileName.Substring( 0, fileName.Length - 3 ) + "profile";
            Area profileShape = LoadShape( areaName );
            if ( profileShape == null )
                return;
            CurrentDoorWindow.ProfileShape = profileShape;
            CurrentDoorWindow.ProfileShapeFileName = System.IO.Path.GetFileName( areaName );
            Reset();
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// The pane is taken out of its leaf and the door's first remaining pane (or none) is selected.
        /// </summary>
        private void DeleteWindow_Clicked( object sender, EventArgs e )
        {
            // The delete step does nothing when no pane is selected or when its parent element is
            // not a Doorleaf.
            Doorleaf doorleaf = CurrentDoorWindow?.ParentElement as Doorleaf;
            if ( UpdatingControls || doorleaf == null )
                return;
            // The pane is removed from its leaf first, and only then is a default element selected
            // from the aperture, so the new selection cannot be the removed pane.
            doorleaf.ChildElements.Remove( CurrentDoorWindow );
            DoorWindowSelectTool.SelectDefaultElement( Aperture );
            NotifyPropertiesChanged();
        }

        private void NumericThickness_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || CurrentDoorWindow == null )
                return;
            // Only the edited value is written back to the pane. The other values are left as they
            // are, and listeners learn of the change through NotifyPropertiesChanged.
            CurrentDoorWindow.WindowThickness = ( double )m_numericThickness.Value;
            NotifyPropertiesChanged();
        }

        private void NumericTransparency_ValueChanged( object sender, EventArgs e )
        {
            // Without a window material there is nowhere to store transparency, so edits in the
            // box are ignored.
            if ( UpdatingControls || CurrentDoorWindow == null || CurrentDoorWindow.WindowMaterial == null )
                return;
            // The box shows percent, the material a fraction: 35 becomes 0.35.
            CurrentDoorWindow.WindowMaterial.Transparency = ( float )m_numericTransparency.Value / 100f;
            NotifyPropertiesChanged();
        }

        private void NumericWidth_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || CurrentDoorWindow == null )
                return;
            CurrentDoorWindow.WindowWidth = ( double )m_numericWidth.Value;
            NotifyPropertiesChanged();
        }

        private void NumericHeight_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || CurrentDoorWindow == null )
                return;
            CurrentDoorWindow.WindowHeight = ( double )m_numericHeight.Value;
            NotifyPropertiesChanged();
        }

        private void NumericLeftDistance_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || CurrentDoorWindow == null )
                return;
            CurrentDoorWindow.WindowLeft = ( double )m_numericLeftDistance.Value;
            NotifyPropertiesChanged();
        }

        private void NumericTopDistance_ValueChanged( object sender, EventArgs e )
        {
            if ( UpdatingControls || CurrentDoorWindow == null )
                return;
            CurrentDoorWindow.WindowTop = ( double )m_numericTopDistance.Value;
            NotifyPropertiesChanged();
        }

        private void MaterialBox_Clicked( object sender, EventArgs e )
        {
            // The dialog opens with the pane's current material as its starting point, or with
            // none when nothing is selected, and limits the list to the category returned by
            // GetWoodCategory.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog( OnWindowMaterialSelected, CurrentDoorWindow?.WindowMaterial, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory() );
        }

        private void ProfileMaterialBox_Clicked( object sender, EventArgs e )
        {
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog( OnProfileMaterialSelected, CurrentDoorWindow?.ProfileMaterial, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory() );
        }

        /// <summary>
        /// The picked material is copied into the pane's own material object, or taken as it is by a
        /// pane without one; a cancelled pick changes nothing.
        /// </summary>
        private void OnWindowMaterialSelected( object sender, EventArgs e )
        {
            // A null result is treated as a cancelled pick.
            Material resultMaterial = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if ( resultMaterial == null || CurrentDoorWindow == null )
                return;
            if ( CurrentDoorWindow.WindowMaterial == null )
                CurrentDoorWindow.WindowMaterial = resultMaterial;
            else
                CurrentDoorWindow.WindowMaterial.Assign( resultMaterial );
            // Reset rebuilds the preview and reloads the transparency box from the material now
            // assigned to the pane.
            Reset();
            NotifyPropertiesChanged();
        }

        private void OnProfileMaterialSelected( object sender, EventArgs e )
        {
            Material resultMaterial = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if ( resultMaterial == null || CurrentDoorWindow == null )
                return;
            // The profile material is always updated by copying the result into the pane's
            // existing material object; this callback never assigns a new material object to the
            // pane.
            CurrentDoorWindow.ProfileMaterial.Assign( resultMaterial );
            Reset();
            NotifyPropertiesChanged();
        }
    }
}
