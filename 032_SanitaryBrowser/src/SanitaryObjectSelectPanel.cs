/*
 * Shows the brand, series and order number of the room object the active tool works with, and
 * offers buttons to open the sanitary browser, list recent objects, show properties and toggle a
 * favourite. UpdateAll drives UpdateControls, which sets the group box caption by tool type, fills
 * the text boxes through UpdateObjectInfo and GetRoomObjectToShow, and enables buttons through
 * AreControlsEnabled and IsFavoriteEnabled. Object lookups fall back from Get.CurRoomObject to
 * Get.SaniSelector.CurrentRoomObject. Timer ticks rerun UpdateAll only while the panel is current,
 * visible and marked dirty, and the database membership test is cached for the last object
 * checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    public partial class SanitaryObjectSelectPanel : ViewPanel, 
        IPanelObservable
    {
        private AdvancedPictureBox m_pictureBoxSaniObjectPreview;
        private AdvancedTextBox m_textBoxBrand;
        private Label m_labelBrand;
        private Label m_labelSeries;
        private AdvancedTextBox m_textBoxSeries;
        private Label m_labelCode;
        private AdvancedTextBox m_textBoxCode;
        private SeparatedGroupBox m_groupBoxSelectObject;
        private AdvancedPanel m_panelObjectPreview;
        private AdvancedButton m_buttonProperties;
        private AdvancedButton m_buttonHistory;
        private AdvancedButton m_buttonFavorites;
        /// <summary>
        /// Its ticks are handled by OnTimerTick, which refreshes the panel only when m_isDirty is
        /// set.
        /// </summary>
        private Timer m_timer;

        /// <summary>
        /// Set for the duration of a timer-driven UpdateAll, so a tick that arrives while an update
        /// is still running returns at once.
        /// </summary>
        private bool m_isUpdating;

        private AdvancedButton m_buttonOpenSanitaryBrowser;

        private IContainer components;

        private PanelUpdator m_updater;
        private RoomObject m_currentRoomObjectBackup;
        /// <summary>
        /// Size and variation of the object last shown by UpdateObjectInfo; IsCached compares a
        /// room object against these four fields.
        /// </summary>
        private double m_cachedWidth;
        private double m_cachedHeight;
        private double m_cachedThickness;
        private ISanitaryVariationProperties m_cachedVariationProperties;
        /// <summary>
        /// Holds one room object together with the result of its database lookup, so
        /// IsFavoriteEnabled queries the database again only when the object changes.
        /// </summary>
        private KeyValuePair<RoomObject, bool>? m_databaseCheckCache;
        /// <summary>
        /// Refresh request read by OnTimerTick, which clears it before calling UpdateAll.
        /// </summary>
        private bool m_isDirty;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is animation enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is animation enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsAnimationEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Called when the skin is changed.
        /// </summary>
        private void OnSkinChanged(object sender, EventArgs e) {
            UpdateSkin();
        }

        /// <summary>
        /// Updates the child controls as necessary after their skin is changed.
        /// </summary>
        private void UpdateSkin() {
            // Cursor and icons come from the skin manager, so running this again after a skin
            // change swaps them for the new skin's versions.
            this.m_pictureBoxSaniObjectPreview.Cursor = Get.SkinManager.GetCursorById( "goInside.cur" );
            // The wide browser button gets a 24 pixel icon, while the three small buttons below
            // get 16 pixel icons.
            this.m_buttonOpenSanitaryBrowser.Icon = Get.SkinManager.GetIconById("Main\\openFolder_24.ico", 24);
            this.m_buttonProperties.Icon = Get.SkinManager.GetIconById("Main\\List16.ico", 16);
            this.m_buttonHistory.Icon = Get.SkinManager.GetIconById("Main\\History16.ico", 16);
            this.m_buttonFavorites.Icon = Get.SkinManager.GetIconById("Main\\Like16.ico", 16);
            return;
        }

        /// <summary>
        /// Scales the location and size of every child control and of the panel itself. The docked
        /// group box has only its size scaled, since it sits at the origin. Each call converts the
        /// current values, so calling it a second time applies the conversion again.
        /// </summary>
        private void CompensateDpi()
        {
            this.m_textBoxBrand.Location = DpiCompensateHelper.CompensateDpi(this.m_textBoxBrand.Location);
            this.m_textBoxBrand.Size = DpiCompensateHelper.CompensateDpi(this.m_textBoxBrand.Size);
            this.m_labelBrand.Location = DpiCompensateHelper.CompensateDpi(this.m_labelBrand.Location);
            this.m_labelBrand.Size = DpiCompensateHelper.CompensateDpi(this.m_labelBrand.Size);
            this.m_labelSeries.Location = DpiCompensateHelper.CompensateDpi(this.m_labelSeries.Location);
            this.m_labelSeries.Size = DpiCompensateHelper.CompensateDpi(this.m_labelSeries.Size);
            this.m_textBoxSeries.Location = DpiCompensateHelper.CompensateDpi(this.m_textBoxSeries.Location);
            this.m_textBoxSeries.Size = DpiCompensateHelper.CompensateDpi(this.m_textBoxSeries.Size);
            this.m_labelCode.Location = DpiCompensateHelper.CompensateDpi(this.m_labelCode.Location);
            this.m_labelCode.Size = DpiCompensateHelper.CompensateDpi(this.m_labelCode.Size);
            this.m_textBoxCode.Location = DpiCompensateHelper.CompensateDpi(this.m_textBoxCode.Location);
            this.m_textBoxCode.Size = DpiCompensateHelper.CompensateDpi(this.m_textBoxCode.Size);
            this.m_groupBoxSelectObject.Size = DpiCompensateHelper.CompensateDpi(this.m_groupBoxSelectObject.Size);
            this.m_panelObjectPreview.Location = DpiCompensateHelper.CompensateDpi(this.m_panelObjectPreview.Location);
            this.m_panelObjectPreview.Size = DpiCompensateHelper.CompensateDpi(this.m_panelObjectPreview.Size);
            this.m_buttonProperties.Location = DpiCompensateHelper.CompensateDpi(this.m_buttonProperties.Location);
            this.m_buttonProperties.Size = DpiCompensateHelper.CompensateDpi(this.m_buttonProperties.Size);
            this.m_buttonFavorites.Location = DpiCompensateHelper.CompensateDpi(this.m_buttonFavorites.Location);
            this.m_buttonFavorites.Size = DpiCompensateHelper.CompensateDpi(this.m_buttonFavorites.Size);
            this.m_buttonHistory.Location = DpiCompensateHelper.CompensateDpi(this.m_buttonHistory.Location);
            this.m_buttonHistory.Size = DpiCompensateHelper.CompensateDpi(this.m_buttonHistory.Size);
            this.m_buttonOpenSanitaryBrowser.Location = DpiCompensateHelper.CompensateDpi(this.m_buttonOpenSanitaryBrowser.Location);
            this.m_buttonOpenSanitaryBrowser.Size = DpiCompensateHelper.CompensateDpi(this.m_buttonOpenSanitaryBrowser.Size);
            this.Size = DpiCompensateHelper.CompensateDpi(this.Size);
        }

        /// <summary>
        /// Syncronizes SaniSelector.CurrentRoomObject
        /// with RoomManager.CurRoomObject.
        /// </summary>
        private void SynchronizeCurrentRoomObject() {
            // The current object is filled in only when the selector holds none. The sanitary
            // database is tried first, then the Drametro database, but the Drametro database only if it is
            // known and already loaded.
            if (Get.SaniSelector.CurrentRoomObject == null) {
                //Get selected room object from database root
                ISanitary sanitary = SanitaryDatabaseManager.Instance.GetSanitaryObject(ModuleProperties.Instance.CurrentDB,ModuleProperties.Instance.CurrentObject);
                // Looks the object up by the module's current database and object identifiers; a
                // null result sends the lookup on to the Drametro branch.
                if (sanitary != null) {
                    Get.SaniSelector.CurrentRoomObject = new RoomObject(sanitary,true);
                }
                else 
                    if (DrametroDBManager.Instance.ContainsDB(ModuleProperties.Instance.CurrentDB) && DrametroDBManager.Instance[ModuleProperties.Instance.CurrentDB].IsDatabaseLoaded()) {
                    DrametroObject drametroObj = DrametroDBManager.LoadDrametroObject(ModuleProperties.Instance.CurrentDB,ModuleProperties.Instance.CurrentObject,true);
                    if(drametroObj != null)
                        Get.SaniSelector.CurrentRoomObject = new RoomObject(drametroObj);
                    this.CurrentRoomObjectBackup = Get.SaniSelector.CurrentRoomObject;
                }
            }
            // Runs whatever branch was taken, so the backup always matches the selector, even when
            // the selector already held an object or both lookups failed.
            this.CurrentRoomObjectBackup = Get.SaniSelector.CurrentRoomObject;
            // Clearing the cached variation makes IsCached fail for any object that has a sanitary
            // part, so the next UpdateObjectInfo records fresh values.
            Get.GroupObjectSelector.Current = null;
            m_cachedVariationProperties = null;
        }

        /// <summary>
        /// Called when the current location is changed.
        /// </summary>
        private void OnCurrentLocationChanged(object sender, EventArgs e) {
            this.UpdateFavoriteButton();
        }

                #region Properties
        protected PanelUpdator Updater {
        get {
            return this.m_updater;
        }
        }

        /// <summary>
        /// Gets or sets the current room object backup.
        /// </summary>
        /// <value>The current room object backup.</value>
        private RoomObject CurrentRoomObjectBackup
        {
            get { return this.m_currentRoomObjectBackup; }
            set { this.m_currentRoomObjectBackup = value; } 
        }

        #endregion

        /// <summary>
        /// Checks if the cache really contents the given RoomObject.
        /// </summary>
        /// <param name="otherRo">Other ro.</param>
        /// <returns></returns>
        private bool IsCached(RoomObject otherRo) {
            // Size must match exactly first; for example, a cache of 600 × 400 × 50 against an
            // object of 600 × 400 × 60 fails here on thickness.
            if (otherRo.Width != m_cachedWidth || otherRo.Height != this.m_cachedHeight || otherRo.Thickness != m_cachedThickness) {
                return false;
            }
            // Only one side has a variation, so the object and the cache cannot describe the same
            // thing.
            if ((otherRo.SanitaryObject == null && this.m_cachedVariationProperties != null) || (otherRo.SanitaryObject != null && m_cachedVariationProperties == null)) {
                return false;
            }
            // Neither side has a variation, so matching dimensions alone decide the result.
            if (otherRo.SanitaryObject == null && m_cachedVariationProperties == null) {
                return true;
            }
            // Both sides have a variation, and the sanitary object compares its selected variation
            // properties with the cached copy.
            return otherRo.SanitaryObject.EqualsSelectedVariationProperties(this.m_cachedVariationProperties);
        }

        /// <summary>
        /// Retrieves the RoomObject to show.
        /// Note that RoomObject will be cached be mask cache.
        /// </summary>
        /// <returns></returns>
        private RoomObject GetRoomObjectToShow() {
            // The tool decides what is shown. Single select shows the selector's object, paste
            // shows the clipboard's room object, and move, rotate and measuring show nothing.
            // Every other tool prefers the current room object and falls back to the selector's.
            ToolTypes currentToolType = Get.UIManager.CurrentToolType;
            switch (currentToolType) {
                case ToolTypes.SingleSelect:
                    return Get.SaniSelector.CurrentRoomObject;
                case ToolTypes.RTB_PASTE:
                    IClipboardData data = global::Priteza.Framework.Clipboard.Clipboard.GetDataReference();
                    // Clipboard content that is not a room object leaves the panel empty during
                    // paste.
                    if (!(data.Object is RoomObject)) {
                        return null;
                    }
                    return (RoomObject) (object)data.Object;
                case ToolTypes.SanitaryMove:
                case ToolTypes.SanitaryRotate:
                case ToolTypes.Measurments:
                    return null;
            }
            return Get.CurRoomObject ?? Get.SaniSelector.CurrentRoomObject;
        }

        /// <summary>
            /// Gets a value indicating whether this instance is controls enabled.
            /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is controls enabled; otherwise, <c>false</c>.
        /// </value>
        private bool AreControlsEnabled() {
            // The same five tool types that force the "object to be placed" caption disable the
            // properties button. For all other tools the button follows the database check in
            // IsFavoriteEnabled.
            ToolTypes currentToolType = Get.UIManager.CurrentToolType;
            switch (currentToolType) {
                case ToolTypes.SanitaryMove:
                case ToolTypes.SanitaryRotate:
                case ToolTypes.Measurments:
                case ToolTypes.SingleSelect:
                case ToolTypes.RTB_PASTE:
                    return false;
            }
            return this.IsFavoriteEnabled();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is favorite enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is favorite enabled; otherwise, <c>false</c>.
        /// </value>
        private bool IsFavoriteEnabled() {
            // A current room object without a sanitary part is passed over in favour of the
            // selector's object.
            RoomObject roomObject = Get.CurRoomObject;
            if (roomObject == null || roomObject.SanitaryObject == null) {
                roomObject = Get.SaniSelector.CurrentRoomObject;
            }
            if (roomObject == null || roomObject.SanitaryObject == null) {
                return false;
            }
            // Only one entry is kept. Switching from object A to B and back to A therefore queries
            // the database three times, while repeated refreshes of A query it once.
            if (this.m_databaseCheckCache.HasValue && this.m_databaseCheckCache.Value.Key == roomObject) {
                return this.m_databaseCheckCache.Value.Value;
            }
            bool isInDatabase = SanitaryDatabaseManager.Instance.IsObjectInDatabase(roomObject.SanitaryObject);
            this.m_databaseCheckCache = new KeyValuePair<RoomObject, bool>?(new KeyValuePair<RoomObject, bool>(roomObject, isInDatabase));
            return isInDatabase;
        }

        private void UpdateControls() {
            // The panel describes "the selected object" only when no tool from the list is active
            // and a current room object exists; in every other case it shows the object to be
            // placed.
            switch (Get.UIManager.CurrentToolType) {
                case ToolTypes.SanitaryMove:
                case ToolTypes.SanitaryRotate:
                case ToolTypes.Measurments:
                case ToolTypes.SingleSelect:
                case ToolTypes.RTB_PASTE:
                    this.m_groupBoxSelectObject.Text = DrametroResourceStrings.OBJECT_TO_BE_PLACED;
                    break;
                default:
                    if (Get.CurRoomObject == null) {
                        this.m_groupBoxSelectObject.Text = DrametroResourceStrings.OBJECT_TO_BE_PLACED;
                    } else {
                        this.m_groupBoxSelectObject.Text = DrametroResourceStrings.SELECTED_OBJECT;
                    }
                    break;
            }
            // Text and cache are updated first, then the properties button, then the favourites
            // button, which reuses the database cache filled by AreControlsEnabled.
            this.UpdateObjectInfo();
            this.m_buttonProperties.Enabled = this.AreControlsEnabled();
            this.UpdateFavoriteButton();
        }

        private void UpdateFavoriteButton() {
            // The button is enabled or disabled before the early returns below, so with no object
            // it is disabled but keeps its previous icon and description.
            this.m_buttonFavorites.Enabled = this.IsFavoriteEnabled();
            RoomObject roomObject;
            if ((roomObject = (Get.CurRoomObject ?? Get.SaniSelector.CurrentRoomObject)) == null) {
                return;
            }
            // An object without a sanitary part cannot be a favourite. It gets the "not liked"
            // icon, and its description is left unchanged.
            if (roomObject.SanitaryObject == null) {
                this.m_buttonFavorites.Icon = Get.SkinManager.GetIconById("Main\\UnLike.ico", 0x10);
                return;
            }
            // The icon and the tooltip both follow the favourite state, with the same 16 pixel
            // size used in UpdateSkin.
            bool isFavorite = Get.SaniSelector.Favorites.IsFavorite(roomObject.SanitaryObject);
            this.m_buttonFavorites.Icon = isFavorite
                ? Get.SkinManager.GetIconById("Main\\Like16.ico", 0x10)
                : Get.SkinManager.GetIconById("Main\\UnLike.ico", 0x10);
            string description;
            if (isFavorite) {
                description = FrameworkStrings.REMOVE_FROM_FAVORITES;
            }
            else {
                description = FrameworkStrings.ADD_TO_FAVORITES;
            }
            this.m_buttonFavorites.Description = description;
        }

        protected override void Dispose( bool disposing )
        {
            // Disposes the component container created in InitializeComponent, then lets the base
            // class release the rest.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the child controls and nests them: the preview picture box inside the preview
        /// panel, and everything inside a group box that fills the panel. The picture box size is
        /// scaled for DPI here, while the other sizes are left to CompensateDpi. Layout stays
        /// suspended until every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.m_pictureBoxSaniObjectPreview = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_textBoxBrand = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelBrand = new System.Windows.Forms.Label();
            this.m_labelSeries = new System.Windows.Forms.Label();
            this.m_textBoxSeries = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelCode = new System.Windows.Forms.Label();
            this.m_textBoxCode = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_groupBoxSelectObject = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(components);
            this.m_panelObjectPreview = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonProperties = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFavorites = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonHistory = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOpenSanitaryBrowser = new Priteza.Framework.Skin.Controls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSaniObjectPreview)).BeginInit();
            this.m_groupBoxSelectObject.SuspendLayout();
            this.m_panelObjectPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pictureBoxSaniObjectPreview
            // 
            this.m_pictureBoxSaniObjectPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxSaniObjectPreview.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxSaniObjectPreview.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxSaniObjectPreview.Name = "m_pictureBoxSaniObjectPreview";
            this.m_pictureBoxSaniObjectPreview.ShowDialogIndicator = false;
            this.m_pictureBoxSaniObjectPreview.ShowSettingsIndicator = false;
            this.m_pictureBoxSaniObjectPreview.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(102, 102));
            this.m_pictureBoxSaniObjectPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxSaniObjectPreview.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Sunken3D;
            this.m_pictureBoxSaniObjectPreview.TabIndex = 0;
            this.m_pictureBoxSaniObjectPreview.TabStop = false;
            this.m_pictureBoxSaniObjectPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnPreviewPictureMouseDown);
            // 
            // m_textBoxBrand
            // 
            this.m_textBoxBrand.AutoSize = false;
            this.m_textBoxBrand.BackColor = System.Drawing.SystemColors.Window;
            this.m_textBoxBrand.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxBrand.Location = new System.Drawing.Point(128, 45);
            this.m_textBoxBrand.MinimumSize = new System.Drawing.Size(156, 15);
            this.m_textBoxBrand.Name = "m_textBoxBrand";
            this.m_textBoxBrand.ReadOnly = true;
            this.m_textBoxBrand.Size = new System.Drawing.Size(156, 15);
            this.m_textBoxBrand.TabIndex = 1;
            this.m_textBoxBrand.TabStop = false;
            // 
            // m_labelBrand
            // 
            this.m_labelBrand.BackColor = System.Drawing.Color.Transparent;
            this.m_labelBrand.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_labelBrand.Location = new System.Drawing.Point(125, 30);
            this.m_labelBrand.Name = "m_labelBrand";
            this.m_labelBrand.Size = new System.Drawing.Size(56, 13);
            this.m_labelBrand.TabIndex = 2;
            this.m_labelBrand.Text = "Brand:";
            this.m_labelBrand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelSeries
            // 
            this.m_labelSeries.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSeries.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_labelSeries.Location = new System.Drawing.Point(125, 66);
            this.m_labelSeries.Name = "m_labelSeries";
            this.m_labelSeries.Size = new System.Drawing.Size(56, 13);
            this.m_labelSeries.TabIndex = 4;
            this.m_labelSeries.Text = "Series:";
            this.m_labelSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxSeries
            // 
            this.m_textBoxSeries.AutoSize = false;
            this.m_textBoxSeries.BackColor = System.Drawing.SystemColors.Window;
            this.m_textBoxSeries.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxSeries.Location = new System.Drawing.Point(128, 81);
            this.m_textBoxSeries.MinimumSize = new System.Drawing.Size(156, 15);
            this.m_textBoxSeries.Name = "m_textBoxSeries";
            this.m_textBoxSeries.ReadOnly = true;
            this.m_textBoxSeries.Size = new System.Drawing.Size(156, 15);
            this.m_textBoxSeries.TabIndex = 3;
            this.m_textBoxSeries.TabStop = false;
            // 
            // m_labelCode
            // 
            this.m_labelCode.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_labelCode.Location = new System.Drawing.Point(125, 102);
            this.m_labelCode.Name = "m_labelCode";
            this.m_labelCode.Size = new System.Drawing.Size(56, 13);
            this.m_labelCode.TabIndex = 6;
            this.m_labelCode.Text = "Code:";
            this.m_labelCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxCode
            // 
            this.m_textBoxCode.AutoSize = false;
            this.m_textBoxCode.BackColor = System.Drawing.SystemColors.Window;
            this.m_textBoxCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxCode.Location = new System.Drawing.Point(128, 120);
            this.m_textBoxCode.MinimumSize = new System.Drawing.Size(156, 15);
            this.m_textBoxCode.Name = "m_textBoxCode";
            this.m_textBoxCode.ReadOnly = true;
            this.m_textBoxCode.Size = new System.Drawing.Size(156, 15);
            this.m_textBoxCode.TabIndex = 9;
            this.m_textBoxCode.TabStop = false;
            // 
            // m_groupBoxSelectObject
            // 
            this.m_groupBoxSelectObject.BottomBorderImage = null;
            this.m_groupBoxSelectObject.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Shadow;
            this.m_groupBoxSelectObject.Controls.Add(this.m_buttonOpenSanitaryBrowser);
            this.m_groupBoxSelectObject.Controls.Add(this.m_panelObjectPreview);
            this.m_groupBoxSelectObject.Controls.Add(this.m_labelBrand);
            this.m_groupBoxSelectObject.Controls.Add(this.m_labelSeries);
            this.m_groupBoxSelectObject.Controls.Add(this.m_textBoxSeries);
            this.m_groupBoxSelectObject.Controls.Add(this.m_textBoxCode);
            this.m_groupBoxSelectObject.Controls.Add(this.m_textBoxBrand);
            this.m_groupBoxSelectObject.Controls.Add(this.m_labelCode);
            this.m_groupBoxSelectObject.Controls.Add(this.m_buttonProperties);
            this.m_groupBoxSelectObject.Controls.Add(this.m_buttonHistory);
            this.m_groupBoxSelectObject.Controls.Add(this.m_buttonFavorites);
            this.m_groupBoxSelectObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxSelectObject.DrawLeftLine = true;
            this.m_groupBoxSelectObject.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxSelectObject.Name = "m_groupBoxSelectObject";
            this.m_groupBoxSelectObject.Size = new System.Drawing.Size(300, 195);
            this.m_groupBoxSelectObject.TabIndex = 1;
            this.m_groupBoxSelectObject.TabStop = false;
            this.m_groupBoxSelectObject.Text = "Object";
            this.m_groupBoxSelectObject.TopBorderImage = null;
            this.m_groupBoxSelectObject.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Shadow;
            // 
            // m_panelObjectPreview
            // 
            this.m_panelObjectPreview.Advanced3DBorder = false;
            this.m_panelObjectPreview.BackColorGradient = System.Drawing.Color.White;
            this.m_panelObjectPreview.Controls.Add(this.m_pictureBoxSaniObjectPreview);
            this.m_panelObjectPreview.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelObjectPreview.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelObjectPreview.IsCurrent = false;
            this.m_panelObjectPreview.Location = new System.Drawing.Point(16, 32);
            this.m_panelObjectPreview.Name = "m_panelObjectPreview";
            this.m_panelObjectPreview.Size = new System.Drawing.Size(102, 102);
            this.m_panelObjectPreview.TabIndex = 11;
            this.m_panelObjectPreview.UseGradient = false;
            // 
            // m_buttonProperties
            // 
            this.m_buttonProperties.AdvancedMode = false;
            this.m_buttonProperties.AutoCheck = false;
            this.m_buttonProperties.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonProperties.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonProperties.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonProperties.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonProperties.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonProperties.Checked = false;
            this.m_buttonProperties.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonProperties.Description = "Show Properties...";
            this.m_buttonProperties.DisabledIcon = null;
            this.m_buttonProperties.Enabled = false;
            this.m_buttonProperties.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonProperties.Icon = null;
            this.m_buttonProperties.IconMouseDown = null;
            this.m_buttonProperties.IconMouseOver = null;
            this.m_buttonProperties.Location = new System.Drawing.Point(16, 144);
            this.m_buttonProperties.Name = "m_buttonProperties";
            this.m_buttonProperties.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonProperties.ShowDialogIndicator = false;
            this.m_buttonProperties.ShowSettingsIndicator = false;
            this.m_buttonProperties.Size = new System.Drawing.Size(24, 24);
            this.m_buttonProperties.Style = Priteza.Framework.Skin.Controls.ButtonStyles.DarkBorder3D;
            this.m_buttonProperties.TabIndex = 1;
            this.m_buttonProperties.Text = "";
            this.m_buttonProperties.TextOffset = 0;
            this.m_buttonProperties.UseVisualStyleBackColor = false;
            this.m_buttonProperties.Click += new System.EventHandler(this.OnPropertiesButtonClick);
            // 
            // m_buttonFavorites
            // 
            this.m_buttonFavorites.AdvancedMode = false;
            this.m_buttonFavorites.AutoCheck = false;
            this.m_buttonFavorites.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFavorites.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFavorites.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonFavorites.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonFavorites.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFavorites.Checked = false;
            this.m_buttonFavorites.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFavorites.Description = "Add to Favorites";
            this.m_buttonFavorites.DisabledIcon = null;
            this.m_buttonFavorites.Enabled = false;
            this.m_buttonFavorites.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFavorites.Icon = null;
            this.m_buttonFavorites.IconMouseDown = null;
            this.m_buttonFavorites.IconMouseOver = null;
            this.m_buttonFavorites.Location = new System.Drawing.Point(52, 144);
            this.m_buttonFavorites.Name = "m_buttonFavorites";
            this.m_buttonFavorites.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFavorites.ShowDialogIndicator = false;
            this.m_buttonFavorites.ShowSettingsIndicator = false;
            this.m_buttonFavorites.Size = new System.Drawing.Size(24, 24);
            this.m_buttonFavorites.Style = Priteza.Framework.Skin.Controls.ButtonStyles.DarkBorder3D;
            this.m_buttonFavorites.TabIndex = 1;
            this.m_buttonFavorites.Text = "";
            this.m_buttonFavorites.TextOffset = 0;
            this.m_buttonFavorites.UseVisualStyleBackColor = false;
            this.m_buttonFavorites.Click += new System.EventHandler(this.OnFavoritesButtonClick);
            // 
            // m_buttonHistory
            // 
            this.m_buttonHistory.AdvancedMode = false;
            this.m_buttonHistory.AutoCheck = false;
            this.m_buttonHistory.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonHistory.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonHistory.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonHistory.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonHistory.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonHistory.Checked = false;
            this.m_buttonHistory.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonHistory.Description = "Show history of last chosen objects";
            this.m_buttonHistory.DisabledIcon = null;
            this.m_buttonHistory.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonHistory.Icon = null;
            this.m_buttonHistory.IconMouseDown = null;
            this.m_buttonHistory.IconMouseOver = null;
            this.m_buttonHistory.Location = new System.Drawing.Point(88, 144);
            this.m_buttonHistory.Name = "m_buttonHistory";
            this.m_buttonHistory.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonHistory.ShowDialogIndicator = false;
            this.m_buttonHistory.ShowSettingsIndicator = false;
            this.m_buttonHistory.Size = new System.Drawing.Size(24, 24);
            this.m_buttonHistory.Style = Priteza.Framework.Skin.Controls.ButtonStyles.DarkBorder3D;
            this.m_buttonHistory.TabIndex = 1;
            this.m_buttonHistory.Text = "";
            this.m_buttonHistory.TextOffset = 0;
            this.m_buttonHistory.UseVisualStyleBackColor = false;
            this.m_buttonHistory.Click += new System.EventHandler(this.OnHistoryButtonClick);
            // 
            // m_buttonOpenSanitaryBrowser
            // 
            this.m_buttonOpenSanitaryBrowser.AdvancedMode = false;
            this.m_buttonOpenSanitaryBrowser.AutoCheck = false;
            this.m_buttonOpenSanitaryBrowser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOpenSanitaryBrowser.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOpenSanitaryBrowser.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonOpenSanitaryBrowser.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Sunken;
            this.m_buttonOpenSanitaryBrowser.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOpenSanitaryBrowser.Checked = false;
            this.m_buttonOpenSanitaryBrowser.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOpenSanitaryBrowser.Description = "";
            this.m_buttonOpenSanitaryBrowser.DisabledIcon = null;
            this.m_buttonOpenSanitaryBrowser.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOpenSanitaryBrowser.Icon = null;
            this.m_buttonOpenSanitaryBrowser.IconMouseDown = null;
            this.m_buttonOpenSanitaryBrowser.IconMouseOver = null;
            this.m_buttonOpenSanitaryBrowser.IgnoreSkin = false;
            this.m_buttonOpenSanitaryBrowser.Location = new System.Drawing.Point(128, 144);
            this.m_buttonOpenSanitaryBrowser.Name = "m_buttonOpenSanitaryBrowser";
            this.m_buttonOpenSanitaryBrowser.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOpenSanitaryBrowser.ShowDialogIndicator = false;
            this.m_buttonOpenSanitaryBrowser.ShowSettingsIndicator = false;
            this.m_buttonOpenSanitaryBrowser.Size = new System.Drawing.Size(156, 24);
            this.m_buttonOpenSanitaryBrowser.Style = Priteza.Framework.Skin.Controls.ButtonStyles.DarkBorder3D;
            this.m_buttonOpenSanitaryBrowser.TabIndex = 12;
            this.m_buttonOpenSanitaryBrowser.Text = "Open Browser";
            this.m_buttonOpenSanitaryBrowser.TextOffset = 0;
            this.m_buttonOpenSanitaryBrowser.TextAntiAlias = false;
            this.m_buttonOpenSanitaryBrowser.UseVisualStyleBackColor = false;
            this.m_buttonOpenSanitaryBrowser.Click += new System.EventHandler(this.OnOpenBrowserButtonClick);
            // 
            // DrametroView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.m_groupBoxSelectObject);
            this.Name = "DrametroView";
            this.Size = new System.Drawing.Size(300, 198);
            this.m_groupBoxSelectObject.ResumeLayout(false);
            this.m_groupBoxSelectObject.PerformLayout();
            this.m_panelObjectPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSaniObjectPreview)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A left click opens the browser with the shown object selected, and a right click lists
        /// recently used objects.
        /// </summary>
        private void OnPanelMouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.ShowBrowser( true );
            }
            else if (e.Button == MouseButtons.Right) {
                this.ShowRecentObjects();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is showing browser.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is showing browser; otherwise, <c>false</c>.
        /// </value>
        private bool IsShowingBrowser {
            get;
            set;
        }

        /// <summary>
            /// Gets or sets a value indicating whether this instance is showing sani stack.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is showing sani stack; otherwise, <c>false</c>.
        /// </value>
        private bool IsShowingSaniStack {
            get;
            set;
        }

        /// <summary>
        /// Called when the user clicks the href picturebox.
        /// </summary>
        private void OnPreviewPictureMouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                this.ShowBrowser( true );
            }
            else if (e.Button == MouseButtons.Right) {
                // A wait cursor is shown until the recent-objects form returns.
                using (WaitCursor cursor = new WaitCursor()) {
                    this.ShowRecentObjects();
                }
            }
        }

        /// <summary>
        /// Called when the user clicks the properties button.
        /// </summary>
        private void OnPropertiesButtonClick(object sender, EventArgs e) {
            // With a current room object, the command is built without an argument. Otherwise it
            // receives the selector's object, which may be null.
            if (Get.CurRoomObject != null) {
                new ApertureCommands.SanitaryObjectPropertiesCommand().Invoke( true );
                return;
            }
            new ApertureCommands.SanitaryObjectPropertiesCommand(Get.SaniSelector.CurrentRoomObject ).Invoke( true );
        }

        /// <summary>
        /// Called when the user clicks the history button.
        /// </summary>
        private void OnHistoryButtonClick(object sender, EventArgs e) {
            this.ShowRecentObjects();
        }

        /// <summary>
        /// Called when the active tool changes.
        /// </summary>
        private void OnActiveToolChanged() {
            // Panels that are not current skip the refresh; OnSetCurrent calls UpdateAll when they
            // become current again.
            if (base.IsCurrent) {
                this.UpdateControls();
            }
        }
        
        /// <summary>
        /// Called when the timer tics.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e) {
            // Hidden or inactive panels and clean state cost nothing per tick.
            if (!base.IsCurrent || !base.Visible || !this.m_isDirty) {
                return;
            }
            if (this.m_isUpdating) {
                return;
            }
            this.m_isUpdating = true;
            // The flag is cleared before the update, so a request made while UpdateAll runs is
            // still pending on the next tick.
            this.m_isDirty = false;
            this.UpdateAll();
            this.m_isUpdating = false;
        }

        protected override void OnSetCurrent(EventArgs e) {
            base.OnSetCurrent(e);
            // The read-only text boxes take the group box background so they blend into it, and
            // UpdateAll then fills them before Activating is raised.
            this.m_textBoxBrand.BackColor = ColorSchema.SeparatedGroupBoxBackColor;
            this.m_textBoxCode.BackColor = ColorSchema.SeparatedGroupBoxBackColor;
            this.m_textBoxSeries.BackColor = ColorSchema.SeparatedGroupBoxBackColor;
            this.UpdateAll();
            if (Activating != null) {
                Activating( this, EventArgs.Empty );
            }
        }

        protected override void OnResetCurrent(EventArgs e) {
            base.OnResetCurrent(e);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive {
            get {
                return base.IsCurrent;
            }
        }

        public void UpdateAll()
        {
            UpdateControls();
            Invalidate();
        }

        public DataRepresentation Data
        {
            // The panel provides no data representation.
            get { return null; }
        }

        public event EventHandler Activating;

        /// <summary>
        /// Gets the type of the refresh.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="aspect">The aspect.</param>
        /// <returns></returns>
        public PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect) {
            // Any change to a room object or a group object asks for a full refresh, whatever its
            // aspect; every other change asks for none.
            if (obj is RoomObject) {
                return PanelRefreshTypes.FullRefresh;
            }
            if (obj is GroupObject) {
                return PanelRefreshTypes.FullRefresh;
            }
            return PanelRefreshTypes.None;
        }

        /// <summary>
        /// Called when the users clicks the open browser button.
        /// </summary>
        private void OnOpenBrowserButtonClick( object sender, EventArgs e ) {
            // Unlike a click on the preview, the button opens the browser without selecting the
            // shown object.
            this.ShowBrowser( false );
        }

        /// <summary>
        /// Stops timer.
        /// </summary>
        private void StopTimer() {
            m_timer.Stop();
        }

        /// <summary>
        /// Shows brand, series and order number of the object the active tool works with, and
        /// caches its size and variation for IsCached.
        /// </summary>
        private void UpdateObjectInfo() {
            RoomObject ro = this.GetRoomObjectToShow();
            // A null object blanks all three boxes; an object without a sanitary part leaves the
            // code box empty.
            this.m_textBoxBrand.Text = ro?.Brand ?? string.Empty;
            this.m_textBoxSeries.Text = ro?.Series ?? string.Empty;
            this.m_textBoxCode.Text = ro?.SanitaryObject?.OrderNumber ?? string.Empty;
            // The cache is rewritten only when the object differs from it, and a null object
            // leaves the cache as it was.
            if (ro != null && !this.IsCached(ro)) {
                this.m_cachedWidth = ro.Width;
                this.m_cachedHeight = ro.Height;
                this.m_cachedThickness = ro.Thickness;
                // A cloned copy is stored, so later comparisons in IsCached use the variation as
                // it was at this moment.
                this.m_cachedVariationProperties = ro.SanitaryObject?.CloneSelectedVariationProperties();
            }
        }

        /// <summary>
        /// The favourites button adds the object to the favourites or removes it.
        /// </summary>
        private void OnFavoritesButtonClick(object sender, EventArgs e) {
            // The same current-then-selector fallback as UpdateFavoriteButton decides which object
            // is toggled; objects without a sanitary part are ignored.
            RoomObject ro = Get.CurRoomObject ?? Get.SaniSelector.CurrentRoomObject;
            if (ro?.SanitaryObject == null) {
                return;
            }
            if (Get.SaniSelector.Favorites.IsFavorite(ro.SanitaryObject)) {
                Get.SaniSelector.Favorites.Remove(ro.SanitaryObject);
            } else {
                Get.SaniSelector.Favorites.AddToFavorites(ro.SanitaryObject);
            }
            // Refreshes the icon and tooltip so they show the new state.
            this.UpdateFavoriteButton();
        }

        /// <summary>
        /// Opens the sanitary browser; with true it selects the object shown here.
        /// </summary>
        private void ShowBrowser(bool selectShownObject) {
            // The flag blocks a second call made while this one is still running.
            if (this.IsShowingBrowser) {
                return;
            }
            this.IsShowingBrowser = true;
            // The browser form is taken from the service hub instead of being created here. It is
            // made fully opaque before being shown.
            SanitaryBrowserForm browser = ServiceHub.Instance.SanitaryBrowserForm;
            RoomObject ro = this.GetRoomObjectToShow();
            // Preselection happens only on request and only for an object with a sanitary part.
            if (selectShownObject && ro?.SanitaryObject != null) {
                browser.SelectSanitaryObject(ro.SanitaryObject);
            }
            browser.Opacity = 1;
            browser.Show();
            this.IsShowingBrowser = false;
        }

        /// <summary>
        /// Shows the stack of recently used objects beside the panel.
        /// </summary>
        private void ShowRecentObjects() {
            // Same guard as ShowBrowser, so a second request while the recent-objects form is
            // running returns at once.
            if (this.IsShowingSaniStack) {
                return;
            }
            this.IsShowingSaniStack = true;
            new RecentSanitaryForm().ShowForm(this);
            this.IsShowingSaniStack = false;
        }
    }
}
