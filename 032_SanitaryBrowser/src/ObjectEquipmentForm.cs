/*
 * Shows and edits the equipment list of one database object in a dialog. SetDatabaseObject reads
 * the object's type-key equipment into CurrentObjectEquipment and rebuilds the list view from it.
 * The Add and Delete handlers change that list and then rebuild the whole view from it. Each row's
 * Tag holds its EquipmentTypeEntry, which GetEquipment collects back for the caller. Setup is
 * guarded so it runs once, whether SetDatabaseObject or OnLoad comes first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace SanitaryBrowser {
    public class ObjectEquipmentForm : Form {
        /// <summary>
        /// Set once EnsureInitialized has run, so later calls from OnLoad and SetDatabaseObject do
        /// not rebuild the image lists and columns.
        /// </summary>
        private bool isInitialized;
        private IContainer components;
        private Panel panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonOk;
        private Priteza.Framework.Skin.Controls.ImageListView listViewEquipment;
        private Panel panelTopLeft;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonAddEquipment;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonDelete;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonEditInstallation;

        /// <summary>
        /// Working copy of the equipment rows. Each Add or Delete edits it and then rebuilds the
        /// list view from it, and list items point back to these same instances through their Tag.
        /// </summary>
        private List<EquipmentTypeEntry> CurrentObjectEquipment { get; set; } = new List<EquipmentTypeEntry>();

        public ObjectEquipmentForm() {
            InitializeComponent();
        }

        protected override void OnLoad( EventArgs e ) {
            base.OnLoad( e );
            EnsureInitialized();
            ApplySkinIcons();
        }

        /// <summary>
        /// Reapplies the skin icons so the buttons follow a skin change.
        /// </summary>
        private void OnSkinChanged( object sender, EventArgs e ) {
            ApplySkinIcons();
        }

        private void ApplySkinIcons() {
            buttonOk.Icon = SkinManager.GetOkIcon();
            buttonCancel.Icon = SkinManager.GetCancelIcon();
            buttonAddEquipment.Icon = SkinManager.GetIconById( @"Main\AddTemplate.ico", 32 );
            buttonDelete.Icon = SkinManager.GetIconById( @"Main\Delete.ico", 32 );
        }

        /// <summary>
        /// Sets the window icon, builds the image lists and switches to the large-image view. A
        /// failure to load the window icon is swallowed so the form still opens without it.
        /// </summary>
        protected virtual void EnsureInitialized() {
            if( isInitialized ) {
                return;
            }

            try {
                Icon = SkinManager.GetIconById( "MainApp.ico", 32 );
            }
            catch( Exception ) {
            }

            InitializeListView();
            SetLargeView( true );
            isInitialized = true;
        }

        /// <summary>
        /// Reads entries from the list items' Tags rather than from CurrentObjectEquipment, so the
        /// result follows the view's current item order. Items without an EquipmentTypeEntry tag
        /// are skipped, and an empty view gives an empty list.
        /// </summary>
        internal List<EquipmentTypeEntry> GetEquipment() {
            List<EquipmentTypeEntry> result = new List<EquipmentTypeEntry>();
            foreach( ImageListViewItem item in listViewEquipment.Items ) {
                EquipmentTypeEntry entry = ((ListViewItem)item).Tag as EquipmentTypeEntry;
                if( entry != null ) {
                    result.Add( entry );
                }
            }
            return result;
        }

        /// <summary>
        /// Image sizes go through DpiCompensateHelper so the 120, 100 and 40 pixel images scale
        /// with display DPI. The Details mode set here is replaced by SetLargeView(true) right
        /// after, in EnsureInitialized.
        /// </summary>
        private void InitializeListView() {
            listViewEquipment.ViewMode = ImageListViewMode.Details;
            listViewEquipment.LargeImgList = new ImageList();
            listViewEquipment.SetLargeImageSize( DpiCompensateHelper.CompensateDpi( new Size( 120, 120 ) ) );
            listViewEquipment.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            listViewEquipment.SmallImgList = new ImageList() {
                ImageSize = DpiCompensateHelper.CompensateDpi( new Size( 100, 100 ) )
            };
            listViewEquipment.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi( new Size( 40, 40 ) );
            listViewEquipment.InitStandardImages();
            listViewEquipment.SetRowHeadersVisibility( false );
        }

        /// <summary>
        /// Calls EnsureInitialized itself, so it can run before the form is shown. Any edits made
        /// since an earlier call are replaced by the object's stored equipment.
        /// </summary>
        public void SetDatabaseObject( IDMObject databaseObject ) {
            EnsureInitialized();
            CurrentObjectEquipment = LoadEquipment( databaseObject );
            FillListView( CurrentObjectEquipment, null );
        }

        private List<EquipmentTypeEntry> LoadEquipment( IDMObject databaseObject ) {
            List<EquipmentTypeEntry> entries = new List<EquipmentTypeEntry>();
            foreach( IDMTkEquipment equipment in databaseObject.TypeKey.TK_EQUIPMENTS ) {
                // The equipment number is cast through int to the enum, so its numeric value
                // becomes the equipment type. The sequence number and installation recess are kept
                // on the entry.
                IDMEquipmentTypes equipmentType = (IDMEquipmentTypes)(int)equipment.TK_EQUIPMENT_NO;
                EquipmentTypeEntry entry = new EquipmentTypeEntry() {
                    Name = IDMStringHelper.GetEquipmentKeyName( equipmentType ),
                    EquipmentType = equipmentType,
                    SEQUENCE_NO = equipment.SEQUENCE_NO,
                    InstallationRecess = equipment.TK_INSTALLATION_RECESS
                };
                entries.Add( entry );

            }
            return entries;
        }

        private void FillListView( List<EquipmentTypeEntry> entries, IDMDatabaseInfo databaseInfo = null ) {
            // Each rebuild starts from an empty view. EndUpdate sits in finally so drawing resumes
            // even if building a row throws.
            listViewEquipment.Clear();
            listViewEquipment.BeginUpdate();
            try {
                foreach( EquipmentTypeEntry entry in entries ) {
                    string name = entry.Name;
                    Image image = ImageListViewItemIDMVariation.GetFeaturePreviewImage( 999u, null, databaseInfo );
                    ImageListViewItem item = new ImageListViewItem( name, image, "" );
                    ((ListViewItem)item).Tag = entry;
                    // UpdateItem replaces the text given to the constructor with the numeric type
                    // and adds the name and installation columns.
                    UpdateItem( item, entry, databaseInfo );
                    listViewEquipment.Items.Add( item );
                }
            }
            finally {
                listViewEquipment.EndUpdate();
            }
            ((Control)listViewEquipment).Refresh();
            listViewEquipment.ScrollToTop();
        }

        private void UpdateItem( ImageListViewItem item, EquipmentTypeEntry entry, IDMDatabaseInfo databaseInfo ) {
            ((ListViewItem)item).SubItems.Clear();
            // Values follow the column order of SetDetailsColumns: the item text is the equipment
            // type's numeric value (type 7 shows as "7"), then the name, then the installation
            // type.
            string name = entry.Name;
            ((ListViewItem)item).Text = ( (uint)( (int)entry.EquipmentType ) ).ToString();
            ((ListViewItem)item).Tag = entry;
            ((ListViewItem)item).SubItems.Add( name );
            // Entries added through the dialog have no installation recess, so their row stops
            // after the name column.
            if( entry.InstallationRecess != null ) {
                ((ListViewItem)item).SubItems.Add( IDMStringHelper.GetInstallationInformationKeyName( (IDMInstallationInformationKey)(int)entry.InstallationRecess.TK_INSTALLATION_INFORMATION ) );
            }
        }

        /// <summary>
        /// With large set, SmallImgList is pointed at the same ImageList as LargeImgList, so both
        /// modes share one image cache, emptied before rows are refilled. The other branch also
        /// clears all items and returns to Details mode, so rows must be refilled after it.
        /// </summary>
        public void SetLargeView( bool large ) {
            if( large ) {
                listViewEquipment.ViewMode = ImageListViewMode.LargeImage;
                listViewEquipment.SmallImgList.Images.Clear();
                listViewEquipment.SmallImgList = listViewEquipment.LargeImgList;
                listViewEquipment.LargeImgList.Images.Clear();
                SetDetailsColumns();
            }
            else {
                listViewEquipment.LargeImgList.Images.Clear();
                listViewEquipment.SmallImgList.Images.Clear();
                ((System.Collections.CollectionBase)listViewEquipment.Items).Clear();
                listViewEquipment.ViewMode = ImageListViewMode.Details;
            }
        }

        /// <summary>
        /// Column order matches the sub-item order written by UpdateItem. All three columns are
        /// read-only and sort when their header is clicked.
        /// </summary>
        private void SetDetailsColumns() {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn> {
                new DataGridViewColumn() {
                    HeaderText = "ID",
                    Name = "id",
                    Tag = "id"
                },
                new DataGridViewColumn() {
                    HeaderText = FrameworkStrings.NAME,
                    Name = "Name",
                    Tag = "Name"
                },
                new DataGridViewColumn() {
                    HeaderText = "Installation Type",
                    Name = "columnInstallation",
                    Tag = "columnInstallation"
                }
            };
            foreach( var column in columns ) {
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }
            listViewEquipment.SetDataGridViewColumns( columns, false );
        }

        private void OnAddEquipmentClick( object sender, EventArgs e ) {
            EquipmentTypeDialog dialog = new EquipmentTypeDialog();
            dialog.LoadEquipment();
            if( dialog.ShowDialog( this ) == DialogResult.OK ) {
                List<IDMEquipmentTypes> selectedTypes = dialog.GetSelectedEquipmentTypes();
                // Existing types are keyed for lookup, so a type already in the list is not added
                // again; ToDictionary needs each type to appear only once in
                // CurrentObjectEquipment. For example, with A and B present and A and C selected,
                // only C is appended.
                var existing = CurrentObjectEquipment.ToDictionary( ( EquipmentTypeEntry entry ) => entry.EquipmentType );
                foreach( IDMEquipmentTypes equipmentType in selectedTypes ) {
                    if( !existing.ContainsKey( equipmentType ) ) {
                        EquipmentTypeEntry newEntry = new EquipmentTypeEntry() {
                            EquipmentType = equipmentType,
                            Name = IDMStringHelper.GetEquipmentKeyName( equipmentType )
                        };
                        CurrentObjectEquipment.Add( newEntry );
                    }
                }
                FillListView( CurrentObjectEquipment );
            }
        }

        private void OnDeleteClick( object sender, EventArgs e ) {
            foreach( ImageListViewItem item in listViewEquipment.SelectedItems ) {
                EquipmentTypeEntry entry = ((ListViewItem)item).Tag as EquipmentTypeEntry;
                if( entry != null ) {
                    // Removal is by reference, which works because each row's Tag is the same
                    // instance stored in CurrentObjectEquipment.
                    CurrentObjectEquipment.Remove( entry );
                }
            }
            // The view is rebuilt even when nothing was selected.
            FillListView( CurrentObjectEquipment );
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Docking gives a 54-pixel button bar on top, a 72-pixel OK/Cancel bar at the bottom, and
        /// the list filling the rest. The list is added to Controls first so it is docked last and
        /// takes the remaining space. OK and Cancel carry dialog results, and Cancel is also the
        /// form's CancelButton, so Escape closes it with Cancel.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            panelBottom = new Panel();
            buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            listViewEquipment = new Priteza.Framework.Skin.Controls.ImageListView();
            panelTopLeft = new Panel();
            buttonEditInstallation = new Priteza.Framework.Skin.Controls.AdvancedButton();
            buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            buttonAddEquipment = new Priteza.Framework.Skin.Controls.AdvancedButton();
            panelBottom.SuspendLayout();
            panelTopLeft.SuspendLayout();
            SuspendLayout();
            // 
            // panelBottom
            // 
            panelBottom.Controls.Add( buttonCancel );
            panelBottom.Controls.Add( buttonOk );
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point( 0, 415 );
            panelBottom.Name = "m_panelBottom";
            panelBottom.Size = new Size( 546, 72 );
            panelBottom.TabIndex = 4;
            // 
            // buttonCancel
            // 
            buttonCancel.ActiveTextColor = false;
            buttonCancel.AdvancedMode = false;
            buttonCancel.AutoCheck = false;
            buttonCancel.AutoScaleIcon = false;
            buttonCancel.BackColor = Color.Transparent;
            buttonCancel.BackColorGradient = Color.White;
            buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            buttonCancel.BorderStyleLeft = default( BorderStyles );
            buttonCancel.BorderStyleRight = default( BorderStyles );
            buttonCancel.BottomColorGradient = Color.Empty;
            buttonCancel.Checked = false;
            buttonCancel.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
            buttonCancel.Description = "";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.DisabledIcon = null;
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.ForeColorGradient = Color.FromArgb( 168, 155, 140 );
            buttonCancel.Icon = null;
            buttonCancel.IconMouseDown = null;
            buttonCancel.IconMouseOver = null;
            buttonCancel.Id = null;
            buttonCancel.IgnoreSkin = false;
            buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            buttonCancel.Location = new Point( 402, 0 );
            buttonCancel.Name = "m_buttonCancel";
            buttonCancel.OneLine = false;
            buttonCancel.Orientation = Orientation.Horizontal;
            buttonCancel.ShowDialogIndicator = false;
            buttonCancel.ShowMenuIndicator = false;
            buttonCancel.ShowSettingsIndicator = false;
            buttonCancel.Size = new Size( 72, 72 );
            buttonCancel.Style = default( ButtonStyles );
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            buttonCancel.TextAntiAlias = false;
            buttonCancel.TextOffset = 0;
            buttonCancel.UseOverline = false;
            buttonCancel.UseRightLine = false;
            buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonOk
            // 
            buttonOk.ActiveTextColor = false;
            buttonOk.AdvancedMode = false;
            buttonOk.AutoCheck = false;
            buttonOk.AutoScaleIcon = false;
            buttonOk.BackColor = Color.Transparent;
            buttonOk.BackColorGradient = Color.White;
            buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            buttonOk.BorderStyleLeft = default( BorderStyles );
            buttonOk.BorderStyleRight = default( BorderStyles );
            buttonOk.BottomColorGradient = Color.Empty;
            buttonOk.Checked = false;
            buttonOk.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
            buttonOk.Description = "";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.DisabledIcon = null;
            buttonOk.Dock = DockStyle.Right;
            buttonOk.ForeColorGradient = Color.FromArgb( 168, 155, 140 );
            buttonOk.Icon = null;
            buttonOk.IconMouseDown = null;
            buttonOk.IconMouseOver = null;
            buttonOk.Id = null;
            buttonOk.IgnoreSkin = false;
            buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
            buttonOk.Location = new Point( 474, 0 );
            buttonOk.Name = "m_buttonOk";
            buttonOk.OneLine = false;
            buttonOk.Orientation = Orientation.Horizontal;
            buttonOk.ShowDialogIndicator = false;
            buttonOk.ShowMenuIndicator = false;
            buttonOk.ShowSettingsIndicator = false;
            buttonOk.Size = new Size( 72, 72 );
            buttonOk.Style = default( ButtonStyles );
            buttonOk.TabIndex = 5;
            buttonOk.Text = "OK";
            buttonOk.TextAlign = ContentAlignment.BottomCenter;
            buttonOk.TextAntiAlias = false;
            buttonOk.TextOffset = 0;
            buttonOk.UseOverline = false;
            buttonOk.UseRightLine = false;
            buttonOk.UseVisualStyleBackColor = false;
            // 
            // listViewEquipment
            // 
            listViewEquipment.Alignment = ListViewAlignment.Top;
            listViewEquipment.AllowColumnReorder = false;
            listViewEquipment.AscendingSortedImg = null;
            listViewEquipment.AutoFocusWhileDragItem = false;
            listViewEquipment.BorderStyle = BorderStyle.Fixed3D;
            listViewEquipment.CellSelectionColor = Color.FromArgb( 235, 93, 11 );
            listViewEquipment.CorruptImg = null;
            listViewEquipment.DescendingSortedImg = null;
            listViewEquipment.Dock = DockStyle.Fill;
            listViewEquipment.EditMode = true;
            listViewEquipment.FullRowSelect = true;
            listViewEquipment.HideSelectionAdvanced = true;
            listViewEquipment.IsLastColumnFill = true;
            listViewEquipment.LabelEdit = false;
            listViewEquipment.LoadingImg = null;
            listViewEquipment.Location = new Point( 0, 54 );
            listViewEquipment.MultiSelect = true;
            listViewEquipment.NAImg = null;
            listViewEquipment.Name = "m_listViewEquipment";
            listViewEquipment.OverrideZoomingOnMouseWheel = false;
            listViewEquipment.RowSelectionColor = Color.FromArgb( 235, 235, 235 );
            listViewEquipment.ShowItemText = true;
            listViewEquipment.ShowProgressBar = true;
            listViewEquipment.Size = new Size( 546, 361 );
            listViewEquipment.SizeImageOfBothMode = new Size( 60, 60 );
            listViewEquipment.Sorted = SortOrder.Ascending;
            listViewEquipment.SortedColumn = -1;
            listViewEquipment.Sorting = SortOrder.Ascending;
            listViewEquipment.TabIndex = 24;
            listViewEquipment.ViewMode = ImageListViewMode.Details;
            // 
            // panelTopLeft
            // 
            panelTopLeft.Controls.Add( buttonEditInstallation );
            panelTopLeft.Controls.Add( buttonDelete );
            panelTopLeft.Controls.Add( buttonAddEquipment );
            panelTopLeft.Dock = DockStyle.Top;
            panelTopLeft.Location = new Point( 0, 0 );
            panelTopLeft.Margin = new Padding( 2, 2, 2, 2 );
            panelTopLeft.Name = "m_panelTopLeft";
            panelTopLeft.Size = new Size( 546, 54 );
            panelTopLeft.TabIndex = 23;
            // 
            // buttonEditInstallation
            // 
            buttonEditInstallation.ActiveTextColor = false;
            buttonEditInstallation.AdvancedMode = false;
            buttonEditInstallation.AutoCheck = false;
            buttonEditInstallation.AutoScaleIcon = false;
            buttonEditInstallation.BackColor = Color.Transparent;
            buttonEditInstallation.BackColorGradient = Color.White;
            buttonEditInstallation.BackgroundImageLayout = ImageLayout.Stretch;
            buttonEditInstallation.BorderStyleLeft = default( BorderStyles );
            buttonEditInstallation.BorderStyleRight = default( BorderStyles );
            buttonEditInstallation.BottomColorGradient = Color.Empty;
            buttonEditInstallation.Checked = false;
            buttonEditInstallation.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
            buttonEditInstallation.Description = "";
            buttonEditInstallation.DisabledIcon = null;
            buttonEditInstallation.ForeColorGradient = Color.FromArgb( 168, 155, 140 );
            buttonEditInstallation.Icon = null;
            buttonEditInstallation.IconMouseDown = null;
            buttonEditInstallation.IconMouseOver = null;
            buttonEditInstallation.Id = null;
            buttonEditInstallation.IgnoreSkin = false;
            buttonEditInstallation.ImageAlign = ContentAlignment.MiddleLeft;
            buttonEditInstallation.Location = new Point( 320, 5 );
            buttonEditInstallation.Name = "advancedButton1";
            buttonEditInstallation.OneLine = false;
            buttonEditInstallation.Orientation = Orientation.Horizontal;
            buttonEditInstallation.ShowDialogIndicator = false;
            buttonEditInstallation.ShowMenuIndicator = false;
            buttonEditInstallation.ShowSettingsIndicator = false;
            buttonEditInstallation.Size = new Size( 146, 42 );
            buttonEditInstallation.Style = default( ButtonStyles );
            buttonEditInstallation.TabIndex = 9;
            buttonEditInstallation.Text = "Edit Instalation";
            buttonEditInstallation.TextAntiAlias = false;
            buttonEditInstallation.TextOffset = 0;
            buttonEditInstallation.UseOverline = false;
            buttonEditInstallation.UseRightLine = false;
            buttonEditInstallation.UseVisualStyleBackColor = false;
            // 
            // buttonDelete
            // 
            buttonDelete.ActiveTextColor = false;
            buttonDelete.AdvancedMode = false;
            buttonDelete.AutoCheck = false;
            buttonDelete.AutoScaleIcon = false;
            buttonDelete.BackColor = Color.Transparent;
            buttonDelete.BackColorGradient = Color.White;
            buttonDelete.BackgroundImageLayout = ImageLayout.Stretch;
            buttonDelete.BorderStyleLeft = default( BorderStyles );
            buttonDelete.BorderStyleRight = default( BorderStyles );
            buttonDelete.BottomColorGradient = Color.Empty;
            buttonDelete.Checked = false;
            buttonDelete.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
            buttonDelete.Description = "";
            buttonDelete.DisabledIcon = null;
            buttonDelete.ForeColorGradient = Color.FromArgb( 168, 155, 140 );
            buttonDelete.Icon = null;
            buttonDelete.IconMouseDown = null;
            buttonDelete.IconMouseOver = null;
            buttonDelete.Id = null;
            buttonDelete.IgnoreSkin = false;
            buttonDelete.ImageAlign = ContentAlignment.MiddleLeft;
            buttonDelete.Location = new Point( 168, 5 );
            buttonDelete.Name = "m_ButtonDelete";
            buttonDelete.OneLine = false;
            buttonDelete.Orientation = Orientation.Horizontal;
            buttonDelete.ShowDialogIndicator = false;
            buttonDelete.ShowMenuIndicator = false;
            buttonDelete.ShowSettingsIndicator = false;
            buttonDelete.Size = new Size( 146, 42 );
            buttonDelete.Style = default( ButtonStyles );
            buttonDelete.TabIndex = 8;
            buttonDelete.Text = "Delete";
            buttonDelete.TextAntiAlias = false;
            buttonDelete.TextOffset = 0;
            buttonDelete.UseOverline = false;
            buttonDelete.UseRightLine = false;
            buttonDelete.UseVisualStyleBackColor = false;
            buttonDelete.Click += new EventHandler( OnDeleteClick );
            // 
            // buttonAddEquipment
            // 
            buttonAddEquipment.ActiveTextColor = false;
            buttonAddEquipment.AdvancedMode = false;
            buttonAddEquipment.AutoCheck = false;
            buttonAddEquipment.AutoScaleIcon = false;
            buttonAddEquipment.BackColor = Color.Transparent;
            buttonAddEquipment.BackColorGradient = Color.White;
            buttonAddEquipment.BackgroundImageLayout = ImageLayout.Stretch;
            buttonAddEquipment.BorderStyleLeft = default( BorderStyles );
            buttonAddEquipment.BorderStyleRight = default( BorderStyles );
            buttonAddEquipment.BottomColorGradient = Color.Empty;
            buttonAddEquipment.Checked = false;
            buttonAddEquipment.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
            buttonAddEquipment.Description = "";
            buttonAddEquipment.DisabledIcon = null;
            buttonAddEquipment.ForeColorGradient = Color.FromArgb( 168, 155, 140 );
            buttonAddEquipment.Icon = null;
            buttonAddEquipment.IconMouseDown = null;
            buttonAddEquipment.IconMouseOver = null;
            buttonAddEquipment.Id = null;
            buttonAddEquipment.IgnoreSkin = false;
            buttonAddEquipment.ImageAlign = ContentAlignment.MiddleLeft;
            buttonAddEquipment.Location = new Point( 10, 5 );
            buttonAddEquipment.Name = "m_ButtonAddEquipment";
            buttonAddEquipment.OneLine = false;
            buttonAddEquipment.Orientation = Orientation.Horizontal;
            buttonAddEquipment.ShowDialogIndicator = false;
            buttonAddEquipment.ShowMenuIndicator = false;
            buttonAddEquipment.ShowSettingsIndicator = false;
            buttonAddEquipment.Size = new Size( 152, 42 );
            buttonAddEquipment.Style = default( ButtonStyles );
            buttonAddEquipment.TabIndex = 7;
            buttonAddEquipment.Text = "Add Equipment";
            buttonAddEquipment.TextAntiAlias = false;
            buttonAddEquipment.TextOffset = 0;
            buttonAddEquipment.UseOverline = false;
            buttonAddEquipment.UseRightLine = false;
            buttonAddEquipment.UseVisualStyleBackColor = false;
            buttonAddEquipment.Click += new EventHandler( OnAddEquipmentClick );
            // 
            // ObjectEquipmentForm
            // 
            AutoScaleDimensions = new SizeF( 6f, 13f );
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size( 546, 487 );
            Controls.Add( listViewEquipment );
            Controls.Add( panelTopLeft );
            Controls.Add( panelBottom );
            Margin = new Padding( 2, 2, 2, 2 );
            MinimizeBox = false;
            Name = "IDMObjectEquipmentForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Object Equipment";
            panelBottom.ResumeLayout( false );
            panelTopLeft.ResumeLayout( false );
            ResumeLayout( false );
        }
    }
}
