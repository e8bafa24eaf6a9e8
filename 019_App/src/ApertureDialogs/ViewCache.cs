/*
 * Saves a door or window aperture as a custom aperture by showing its 3D preview and collecting a
 * name, a description and a destination folder. SetAperture builds the aperture's geometry, shows
 * it in the preview turned to match the base plane's X direction, and proposes a free name. The
 * folder tree is rooted at the custom apertures directory, and selecting a folder proposes a new
 * name because numbering depends on that folder's files. The constructor creates the preview
 * control, InitForm sets up the viewer, labels and tree, and OnLoad fills the tree. After the
 * dialog closes, callers read the results through the public getters.
 */
using System;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.LevelEditor;

namespace ApertureDialogs
{
    public partial class ViewCache : StandardDialog
    {
        public ViewCache()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it adds the viewer to
            // m_panelPreview, which InitializeComponent creates.
            InitializePreviewWindow();
        }

        private Aperture Aperture
        {
            get;
            set;
        }

        public void SetAperture( Aperture aperture )
        {
            if ( aperture == null )
            {
                throw new ArgumentNullException( "aperture" );
            }

            Aperture = aperture;
            // The geometry is built before GetFullGeometry is read, so the preview gets the
            // current shape.
            Aperture.ConstructGeometry();

            m_Object3DViewer.SetObject( Aperture.GetFullGeometry() );

            SetRotationAngle();

            // The proposed name depends on the folder currently selected in the tree.
            m_textBoxName.Text = GetNewName();
            m_textBoxName.Focus();
        }

        #region Private methods

        /// <summary>
        /// Starts from the number of .aperture files in the destination folder plus one, then
        /// counts up until no file has that name. For example, if the folder holds Door1.aperture
        /// and Door3.aperture, the count is 2 and the first candidate is 3; the door prefix plus 3
        /// exists, so the result uses 4.
        /// </summary>
        private string GetNewName()
        {
            string path = Path.Combine( ApertureConstructorForm.GetAperturesPath(),
                                        GetDialogDestinationPath() );

            // Only the top level of the folder is counted, so apertures in subfolders do not
            // affect numbering.
            int count = Directory.GetFiles( path, "*.aperture", SearchOption.TopDirectoryOnly ).Length;
            count++;

            // A DoorAperture gets the door prefix; every other aperture type gets the window
            // prefix.
            string openningType = Aperture is DoorAperture ? LevelStrings.DOOR : LevelStrings.WINDOW;
            string name = openningType + count;
            // The name is probed with the .aperture extension, so the loop stops at the first
            // candidate for which no aperture file exists.
            while ( File.Exists( path + "\\" + name + ".aperture" ) )
            {
                count++;
                name = openningType + count;
            }

            return name;
        }

        private void m_foldersTree_AfterSelect( object sender, EventArgs e )
        {
            m_textBoxName.Text = GetNewName();
            m_textBoxName.Focus();
        }

        private void SetRotationAngle()
        {
            // With no aperture or no base plane, the viewer keeps its current rotation angle.
            if ( Aperture == null || Aperture.BasePlane == null )
            {
                return;
            }

            // Calculate in which direction is looking the base plane X direction vector.
            Priteza.Geom3D.Plane plane = Aperture.BasePlane;
            // The plane's X axis is projected onto the XY plane by dropping Z. Its angle to the 2D
            // X axis becomes the preview's fixed rotation.
            Priteza.Geom2D.Vector2D origDirX = new Priteza.Geom2D.Vector2D( plane.OrtX.X, plane.OrtX.Y );
            double angle = origDirX.GetAngle( Priteza.Geom2D.Vector2D.OrtX );

            m_Object3DViewer.RotationAngle = ( float ) angle;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns an empty string when the input is accepted; otherwise it returns the message to
        /// show. The duplicate-name scan runs before the empty-name check, and names are compared
        /// case-insensitively after trimming.
        /// </summary>
        protected override string CheckValidInputData()
        {
            string name = m_textBoxName.Text.Trim();

            string[] fileList = Directory.GetFiles( Path.Combine( ApertureConstructorForm.GetAperturesPath(), GetDialogDestinationPath() ),
                                                    "*.png",
                                                    SearchOption.TopDirectoryOnly );

            foreach ( string filePath in fileList )
            {
                // Each .png in the destination folder is read as a custom aperture. Files that
                // yield null are skipped.
                ApertureWrapper wrapperInFile = ApertureShell.ReadCustomAperture( filePath );
                if ( wrapperInFile != null && string.Compare( wrapperInFile.Name, name, true ) == 0 )
                {
                    return LevelStrings.APERTURE_WITH_SUCH_NAME_ALREADY_EXISTS;
                }
            }

            if ( string.IsNullOrEmpty( name ) )
            {
                return LevelStrings.ENTER_NAME_OF_THE_CUSTOM_APERTURE;
            }

            return string.Empty;
        }

        protected override void InitForm()
        {
            base.InitForm();
            m_Object3DViewer.InitUI();

            m_labelText.Text = LevelStrings.CUSTOM_APERTURE_DIALOG_NAME;
            m_labelDescription.Text = LevelStrings.CUSTOM_APERTURE_DIALOG_DESCRIPTION;

            InitTreeView();

            // Sending the docked tree to the back changes its z-order, which WinForms uses to
            // decide docking order among the form's controls.
            m_foldersTree.SendToBack();
        }

        #endregion

        #region Validation

        /// <summary>
        /// Returns early if the viewer already exists, so the control is never created or added
        /// twice.
        /// </summary>
        private void InitializePreviewWindow()
        {
            if ( m_Object3DViewer != null )
            {
                return;
            }

            // The viewer is built here rather than in InitializeComponent, and it is docked to
            // fill m_panelPreview.
            m_Object3DViewer = new _3DObjectViewer.Preview3DControl( false )
            {
                BackColor = Color.White,
                BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D
            };
            m_Object3DViewer.LoadCameraSettings( 900f );
            m_Object3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            m_Object3DViewer.Location = new System.Drawing.Point( 0, 0 );
            m_Object3DViewer.RotationMode = _3DObjectViewer.IViewer3D.RotationMode.OnlyFixedObjectAngle;
            m_Object3DViewer.Name = "m_object3DViewer";
            m_Object3DViewer.Size = new System.Drawing.Size( 669, 319 );
            m_panelPreview.Controls.Add( m_Object3DViewer );
        }

        private void InitTreeView()
        {
            m_foldersTree.ImageSize = new Size( 25, 25 );

            // This replaces the designer's empty RootPath, so the tree only browses the Custom
            // subfolder of the apertures directory.
            m_foldersTree.RootPath = AllUsersDataPaths.AperturesDirectoryPath + "\\Custom";
            m_foldersTree.ShowRootNode = true;
            m_foldersTree.TranslateName = new FoldersTreeControl.TranslateNameDelegate( TranslateName );
            // Each selection change in the tree proposes a fresh name for the newly chosen folder.
            m_foldersTree.AfterSelect += new EventHandler( m_foldersTree_AfterSelect );
        }

        /// <summary>
        /// Maps the DOORS, WINDOWS and CUSTOM folder names, in any letter case, to localized
        /// labels. Any other name is shown unchanged. For example, "doors" becomes the localized
        /// doors label.
        /// </summary>
        private static string TranslateName( string oldName )
        {
            switch ( oldName.ToUpper( CultureInfo.InvariantCulture ) )
            {
                case "DOORS":
                    return LevelStrings.APERTURES_TREE_VIEW_DOORS;
                case "WINDOWS":
                    return LevelStrings.APERTURES_TREE_VIEW_WINDOWS;
                case "CUSTOM":
                    return LevelStrings.APERTURES_TREE_VIEW_CUSTOM;
                default:
                    return oldName;
            }
        }

        public Bitmap GetPreviewBitmap()
        {
            Size maxSize = ApertureConstructorForm.previewImageSize;
            // The bitmap is limited to the preview image size defined on ApertureConstructorForm.
            return m_Object3DViewer.GetContentAsBitmap( maxSize.Width, maxSize.Height, 4, 4 );
        }

        public string GetApertureName()
        {
            // The name is trimmed in the same way as in CheckValidInputData, so the returned name
            // matches the one that was validated.
            return m_textBoxName.Text.Trim();
        }

        public string GetApertureDescription()
        {
            return m_textBoxDescription.Text.Trim();
        }

        public string GetDialogDestinationPath()
        {
            // The folder path is combined with the apertures path in GetNewName and
            // CheckValidInputData.
            return m_foldersTree.CurrentFolderPath;
        }

        #endregion

        #region Cleaning

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
            // Filling the tree touches the file system, so it is skipped in the designer.
            if ( !DesignMode )
            {
                m_foldersTree.Fill();
                if ( m_foldersTree.SelectedNode != null )
                {
                    m_foldersTree.SelectedNode.Expand();
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Visual Designer
        private _3DObjectViewer.Preview3DControl m_Object3DViewer;
        private System.Windows.Forms.TextBox m_textBoxName;
        private System.Windows.Forms.TextBox m_textBoxDescription;
        private System.Windows.Forms.Label m_labelText;
        private System.Windows.Forms.Label m_labelDescription;
        private FoldersTreeControl m_foldersTree;
        private System.Windows.Forms.Panel m_panelPreview;
        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelText = new System.Windows.Forms.Label();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_foldersTree = new Priteza.Framework.Skin.Controls.FoldersTreeControl();
            this.m_panelPreview = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_labelText
            // 
            this.m_labelText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_labelText.BackColor = System.Drawing.Color.Transparent;
            this.m_labelText.Location = new System.Drawing.Point( 202, 335 );
            this.m_labelText.Name = "m_labelText";
            this.m_labelText.Size = new System.Drawing.Size( 88, 20 );
            this.m_labelText.TabIndex = 0;
            this.m_labelText.Text = "Name";
            this.m_labelText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_textBoxName.BackColor = System.Drawing.Color.White;
            this.m_textBoxName.Location = new System.Drawing.Point( 296, 335 );
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size( 581, 20 );
            this.m_textBoxName.TabIndex = 1;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_textBoxDescription.BackColor = System.Drawing.Color.White;
            this.m_textBoxDescription.Location = new System.Drawing.Point( 296, 360 );
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size( 581, 56 );
            this.m_textBoxDescription.TabIndex = 3;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_labelDescription.Location = new System.Drawing.Point( 202, 360 );
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size( 88, 20 );
            this.m_labelDescription.TabIndex = 2;
            this.m_labelDescription.Text = "Description";
            this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_foldersTree
            // 
            this.m_foldersTree.AllowDrop = true;
            this.m_foldersTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_foldersTree.CurrentFolderPath = "";
            this.m_foldersTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_foldersTree.EnableSpecialItems = false;
            this.m_foldersTree.ImageSize = new System.Drawing.Size( 25, 25 );
            this.m_foldersTree.Location = new System.Drawing.Point( 0, 0 );
            this.m_foldersTree.MinimumSize = new System.Drawing.Size( 160, 0 );
            this.m_foldersTree.Name = "m_foldersTree";
            this.m_foldersTree.NetworkFolderWorker = null;
            this.m_foldersTree.NewFolderName = "New folder";
            this.m_foldersTree.RootPath = "";
            this.m_foldersTree.ShowRootNode = false;
            this.m_foldersTree.ShowToolbar = true;
            this.m_foldersTree.Size = new System.Drawing.Size( 192, 422 );
            this.m_foldersTree.TabIndex = 4;
            // 
            // m_panelPreview
            // 
            this.m_panelPreview.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_panelPreview.Location = new System.Drawing.Point( 208, 8 );
            this.m_panelPreview.Name = "m_panelPreview";
            this.m_panelPreview.Size = new System.Drawing.Size( 669, 319 );
            this.m_panelPreview.TabIndex = 5;
            // 
            // SaveCustomApertureDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 886, 506 );
            this.Controls.Add( this.m_panelPreview );
            this.Controls.Add( this.m_labelDescription );
            this.Controls.Add( this.m_labelText );
            this.Controls.Add( this.m_textBoxDescription );
            this.Controls.Add( this.m_textBoxName );
            this.Controls.Add( this.m_foldersTree );
            this.Name = "SaveCustomApertureDialog";
            this.Text = "Save Custom Door/Window";
            this.Controls.SetChildIndex( this.m_foldersTree, 0 );
            this.Controls.SetChildIndex( this.m_textBoxName, 0 );
            this.Controls.SetChildIndex( this.m_textBoxDescription, 0 );
            this.Controls.SetChildIndex( this.m_labelText, 0 );
            this.Controls.SetChildIndex( this.m_labelDescription, 0 );
            this.Controls.SetChildIndex( this.m_panelPreview, 0 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion
    }
}
