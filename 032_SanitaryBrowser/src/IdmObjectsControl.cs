/*
 * Lets the user browse the sanitary objects of a database, product group, product type, product
 * line or combination filter, and create, edit, copy, paste and delete IDM objects in them.
 * SetCurrentContext stores that context and binds the list. The list's selection event keeps a
 * single selected object, which the toolbar buttons built in BuildButtons and the context menu act
 * on. Most commands save through IdmObjectsEditor.Instance, render the object's thumbnail again
 * with UpdateObject, and then rebind the list. Copied objects and copied front divisions are kept
 * in static fields, so every instance of this control shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using AdvancedMenu = Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace SanitaryBrowser
{
    public partial class IdmObjectsControl : UserControl
    {
        /// <summary>
        /// Raised from the list's selection handler, with the list as sender and the newly selected
        /// object as the argument.
        /// </summary>
        public EventHandler<ISanitary> ObjectSelected;
        /// <summary>
        /// Static, so a copy made in one instance of the control can be pasted in another.
        /// CopySelectedObjects replaces the whole list rather than appending to it.
        /// </summary>
        private static List<ISanitary> CopiedObjectCache = new List<ISanitary>();
        /// <summary>
        /// Set once BuildButtons has run, so later calls do not add a second set of buttons.
        /// </summary>
        private bool m_loaded;

        /// <summary>
        /// Front divisions copied by the Copy Front Division menu item; the paste command needs a
        /// non-null value here. Being static, it is shared across instances.
        /// </summary>
        internal static IDMFrontDivisions CachedFrontDivisions = null;

        #region .ctor
        public IdmObjectsControl()
        {
            try
            {
                InitializeComponent();
            }
            catch
            { }

            // A double-click on the list opens the object builder on the selected object, just
            // like the Edit button.
            this.m_sanitaryObjectListView.DoubleClick += M_sanitaryObjectListView_DoubleClick;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Only SetCurrentContext writes the five context properties below. BindObjectsInternal and
        /// TryGetCurrentIDMDatabase read them in their own priority order.
        /// </summary>
        private ISanitaryDatabase CurrentDatabase { get; set; }

        private ISanitarySeries CurrentProductGroup { get; set; }

        private ISanitaryProductType CurrentProductType { get; set; }

        private ISanitaryProductLine CurrentProductLine { get; set; }

        private IDMCombinationObjectFilter CurrentIDMCombinationObjectFilter { get; set; }
        #endregion

        #region OnLoad
        /// <summary>
        /// Builds the toolbar only at run time, so the designer never calls into the skin manager
        /// or the list.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                if (!DesignMode)
                {
                    BuildButtons();
                }
            }
            catch
            { }

        }
        #endregion

        #region BuildButtons
        /// <summary>
        /// Public, so it can be called before OnLoad. Only the first call does any work, because of
        /// the m_loaded guard.
        /// </summary>
        public void BuildButtons()
        {
            if (this.m_loaded == true)
            {
                return;
            }

            // The list is initialized and its filter panel collapsed before any buttons are added
            // to it.
            m_sanitaryObjectListView.InitializeListView();
            m_sanitaryObjectListView.SetFilterPanelCollapsed(true);

            this.SetUpControlsState();
            this.SetUpContextMenuStyle();

            // Each button is created by CreateButton and then given its own caption, icon and
            // click handler. After that it is handed to the list as content.
            AdvancedButton frontDivisions = this.CreateButton("FrontDivision");
            frontDivisions.Text = "Front Divisions";
            frontDivisions.Icon = Priteza.Framework.Get.SkinManager.GetIconById("RoomEditor\\FrontDivisions_24.ico", 32);
            frontDivisions.Click += new System.EventHandler(this.M_frontDivisionsButton_Click);
            m_sanitaryObjectListView.AddContentControl(frontDivisions);

            AdvancedButton deleteButton = this.CreateButton("Delete");
            deleteButton.Text = "Delete";
            deleteButton.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Delete.ico", 32);
            deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            m_sanitaryObjectListView.AddContentControl(deleteButton);

            AdvancedButton editButton = this.CreateButton("Edit");
            editButton.Text = "Edit";
            editButton.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
            editButton.Click += new System.EventHandler(this.EditButton_Click);
            m_sanitaryObjectListView.AddContentControl(editButton);

            AdvancedButton addButton = this.CreateButton("Add");

            addButton.Text = "Add";
            addButton.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            addButton.Click += new System.EventHandler(this.AddButton_Click);
            m_sanitaryObjectListView.AddContentControl(addButton);

            // Set only at the end, so if an exception stops the method partway, the next call
            // starts over.
            this.m_loaded = true;
        }
        #endregion


        #region SetUpContextMenuStyle
        private void SetUpContextMenuStyle()
        {
            // The skin icons are converted to bitmaps because ToolStrip items take an Image.
            m_menuItemCreateNewObject.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
            m_menuItemPaste.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
            m_menuItemCopy.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
            m_menuItemDelete.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();


            m_menuItemCopyFrontDivision.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
            m_menuItemPasteFrontDivision.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();

            m_menuItemProperties.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();

            m_menuItemKitchenObjectBuilder.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Main\\EditFile_24.ico", 32).ToBitmap();

            // The skin's renderer is applied once the item images are in place.
            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenu);
        }
        #endregion

        #region SetUpControlsState
        /// <summary>
        /// Hides the price, extended info, collections, tooltip and info-symbol features of the
        /// shared list. It runs again after every bind.
        /// </summary>
        private void SetUpControlsState()
        {
            m_sanitaryObjectListView.SetExportPriceVisible(false);
            m_sanitaryObjectListView.SetImportPriceVisible(false);
            m_sanitaryObjectListView.SetExtendedInfoVisible(false);
            m_sanitaryObjectListView.SetCollectionsVisible(false);
            m_sanitaryObjectListView.SetTooltipVisible(false);
            m_sanitaryObjectListView.SetInfoSymbolsVisible(false);
        }
        #endregion

        #region SetCurrentContext
        /// <summary>
        /// Replaces the whole context in one call; arguments left null simply drop out of the
        /// priority chain in BindObjectsInternal. The list is rebound straight away.
        /// </summary>
        public void SetCurrentContext(ISanitaryDatabase value, ISanitarySeries productGroup, ISanitaryProductLine productLine, ISanitaryProductType productType, IDMCombinationObjectFilter filter)
        {
            this.CurrentDatabase = value;
            this.CurrentProductGroup = productGroup;
            this.CurrentProductType = productType;
            this.CurrentProductLine = productLine;
            this.CurrentIDMCombinationObjectFilter = filter;
            this.BindObjects(false);
        }
        #endregion

        #region BindObjects
        /// <summary>
        /// Shows the wait cursor for the whole bind. SetCurrentContext comes through here, while
        /// the editing commands call BindObjectsInternal(true) directly.
        /// </summary>
        private void BindObjects(bool hardMode = false)
        {
            using (new WaitCursor())
            {
                this.BindObjectsInternal(false);
            }
        }
        #endregion

        #region BindObjectsInternal
        /// <summary>
        /// Chooses what the list shows from the current context, and passes hardMode only on the
        /// product group branches.
        /// </summary>
        private void BindObjectsInternal(bool hardMode = false)
        {
            bool idm = true;

            if (this.CurrentDatabase != null && this.CurrentDatabase.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                idm = true;
            }
            if (this.CurrentProductGroup?.Database != null && this.CurrentProductGroup.Database.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                idm = true;
            }
            m_sanitaryObjectListView.IsIdmSelected = idm;

            #region Binding
            {
                // The first match wins: filter, then product group, product type, product line,
                // database. For example, with both a product group and a database set, only the
                // group's objects are shown. The filter branch passes CurrentProductGroup even
                // when that is null.
                if (this.CurrentIDMCombinationObjectFilter != null)
                {
                    m_sanitaryObjectListView.ShowObjects(this.CurrentProductGroup, null, this.CurrentIDMCombinationObjectFilter, hardMode);
                }
                else if (this.CurrentProductGroup != null)
                {
                    m_sanitaryObjectListView.ShowObjects(this.CurrentProductGroup, null, null, hardMode);
                }
                else if (this.CurrentProductType != null)
                {
                    m_sanitaryObjectListView.ShowObjects(this.CurrentProductType);
                }
                else if (this.CurrentProductLine != null)
                {
                    m_sanitaryObjectListView.ShowObjects(this.CurrentProductLine);
                }
                else if (this.CurrentDatabase != null)
                {
                    m_sanitaryObjectListView.ShowObjects(this.CurrentDatabase, null, false);
                }
            }
            #endregion

            // Hides the same list features again after rebinding, in case ShowObjects changed
            // them.
            this.SetUpControlsState();
        }
        #endregion

        #region IDM integration
        /// <summary>
        /// Resolves the IDM database behind the current context. CurrentDatabase is used first; if
        /// it is null, the database of the first non-null group, type or line is used, in that
        /// order. The result is null when that database is not an IDMSanitaryDatabase.
        /// </summary>
        IDMDatabaseInfo TryGetCurrentIDMDatabase()
        {
            ISanitaryDatabase database = this.CurrentDatabase;
            if (database == null && this.CurrentProductGroup != null)
            {
                database = this.CurrentProductGroup.Database;
            }
            else if (database == null && this.CurrentProductType != null)
            {
                database = this.CurrentProductType.Database;
            }
            else if (database == null && this.CurrentProductLine != null)
            {
                database = this.CurrentProductLine.Database;
            }

            IDMSanitaryDatabase idmSanitatyDatabase = database as IDMSanitaryDatabase;

            return idmSanitatyDatabase?.Database; 
        }
        #endregion

        /// <summary>
        /// Remembers the reported object for the editing commands before passing it on to
        /// ObjectSelected subscribers.
        /// </summary>
        private void m_sanitaryObjectListView_SelectedIndexChanged(object sender, ISanitary e)
        {
            this.m_selectedObject = e;
            this.ObjectSelected?.Invoke(sender, e);
        }

        #region M_menuItemPaste_Click
        /// <summary>
        /// Pastes the shared copied objects into the current product group, rebinds the list, and
        /// selects the new copies. Without an IDM product group, it only shows a warning.
        /// </summary>
        private void M_menuItemPaste_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                IDMSanitarySeriesProductGroup productGroup = this.CurrentProductGroup as IDMSanitarySeriesProductGroup;
                if (productGroup != null)
                {
                    // CopySanitaryObjects returns the new IDMObjects created in the target group.
                    // They are wrapped in IDMObjectData below so that the list can select them.
                    List<IDMObject> pastedObjects = IdmObjectsEditor.Instance.CopySanitaryObjects(CopiedObjectCache, productGroup.ProductGroup);
                    // The list is cleared before ShowObjects, so the group's objects are read
                    // again, pasted copies included.
                    m_sanitaryObjectListView.ClearList();
                    m_sanitaryObjectListView.ShowObjects(this.CurrentProductGroup, null, null, false);

                    List<ISanitary> data = new List<ISanitary>();
                    foreach (IDMObject idmObject in pastedObjects)
                    {
                        data.Add(new IDMObjectData(idmObject));
                    }
                    m_sanitaryObjectListView.SelectObjects(data);
                    return;
                }

                PritezaMessageBox.Show("Please select 'Product Group' for paste object(s).", PritezaMessageBoxTypes.Warning);
            }
        }
        #endregion

        #region CopyButton_Click
        private void CopyButton_Click(object sender, EventArgs e)
        {
            this.CopySelectedObjects();
        }
        #endregion

        #region M_frontDivisionsButton_Click
        /// <summary>
        /// Used by both the Front Divisions button and the Edit Front Division menu item. Any
        /// exception from the editor is shown as an error box instead of escaping the click.
        /// </summary>
        private void M_frontDivisionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.EditDefaultFrontDivisions();
            }
            catch (Exception exc)
            {
                PritezaMessageBox.Show(exc.Message, PritezaMessageBoxTypes.Error);
            }
        }
        #endregion

        #region CreateNewButton_Click

        /// <summary>
        /// The Create New Object menu item and the Add button both end in CreateNewObject.
        /// </summary>
        private void CreateObjectButton_Click(object sender, EventArgs e)
        {
            this.CreateNewObject();
        }

        /// <summary>
        /// The Kitchen Object Builder menu item, the Edit button and a double-click all lead to
        /// EditSelectedObject.
        /// </summary>
        private void KitchenObjectBuilderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditSelectedObject();
        }

        /// <summary>
        /// The Delete menu item and the Delete button share DeleteSelectedObjects.
        /// </summary>
        private void M_menuItemDelete_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedObjects();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            this.CreateNewObject();
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            this.EditSelectedObject();
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedObjects();
        }

        /// <summary>
        /// Creates a default IDM object in the current product group and opens the object builder
        /// on it. The object is stored only when the dialog returns OK.
        /// </summary>
        private void CreateNewObject()
        {
            // Null when the context does not resolve to an IDM database. The object builder then
            // receives null.
            IDMDatabaseInfo databse = this.TryGetCurrentIDMDatabase();
            #region Sum
            // Nothing is created when SanitaryHelpers2.CheckDatabaseWritable returns true for this
            // database.
            if (SanitaryHelpers2.CheckDatabaseWritable(databse))
            {
                return;
            }
            #endregion

            IDMSanitarySeriesProductGroup productGroup = this.CurrentProductGroup as IDMSanitarySeriesProductGroup;

            // New objects need an IDM product group to belong to; a database, type, line or filter
            // context alone is not enough.
            if (productGroup == null)
            {
                PritezaMessageBox.Show("Please select 'Product Group' for cerate new object.", PritezaMessageBoxTypes.Warning);
                return;
            }
            #region Create

            IDMObject idmObject = new IDMObject();
            idmObject.ProductGroup = productGroup.ProductGroup;
            // Default type key values for a new object, with an empty equipment list that the
            // builder can fill.
            idmObject.TypeKey = new IDMTypeKey() { TK_EQUIPMENTS = new List<IDMTkEquipment>(), TK_TYPE = 1, TK_FRONT_APPEARANCE = 1, TK_CLASS = 1 };
            idmObject.Hinge = "N";
            idmObject.ITEM_IDENTIFICATION = "K";
            idmObject.CONSTRUCTION_ID = "N";
            idmObject.ItemText = new IDMItemText() { FULL_TEXT = "Description" };

            idmObject.BasicProfile = KitchenTemplateManager.CreateDefaultBasicProfile(IDMTypeKeys.BASE_KITCHEN_CABINET, 1);

            Guid guid = System.Guid.NewGuid();

            // ToString("X") starts with "{0x", so Substring(3, 7) takes the first seven hex digits
            // of the GUID's first group. For example, {0x1a2b3c4d,...} gives "UK_1A2B3C4".
            idmObject.OrderNumber = "UK_" + guid.ToString("X").Substring(3, 7).ToUpperInvariant();

            #endregion

            using (ObjectBuilderForm dialog = new ObjectBuilderForm())
            {
                dialog.LoadObject(idmObject, databse);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // PropagateObject writes the dialog's values into idmObject, so it has to run
                    // before AddObject stores the object.
                    dialog.PropagateObject(idmObject);
                    IdmObjectsEditor.Instance.AddObject(idmObject, productGroup.ProductGroup);

                    // The thumbnail is rendered before the rebind, so the list reads the new
                    // preview file.
                    this.SetOverrideIdmObject(idmObject);
                    this.BindObjectsInternal(true);

                    // A fresh IDMObjectData wrapper around the stored object is passed for
                    // selection.
                    m_sanitaryObjectListView.SelectObject(new IDMObjectData(idmObject));
                }
            }
        }

        #endregion

        #region FrontDivisionPasteButton_Click
        private void FrontDivisionPasteButton_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                this.PasteDefaultFrontDivision();
            }
        }
        #endregion

        #region Editing
        /// <summary>
        /// The object the list last reported as selected; the list reports the first of its
        /// selected items, so the editing commands work on that one.
        /// </summary>
        private ISanitary m_selectedObject;

        /// <summary>
        /// Returns at most one object, because only one selection is remembered. The list is empty
        /// when nothing is selected.
        /// </summary>
        private List<ISanitary> GetSelectedObjects()
        {
            List<ISanitary> selected = new List<ISanitary>();
            if (this.m_selectedObject != null)
            {
                selected.Add(this.m_selectedObject);
            }
            return selected;
        }

        /// <summary>
        /// Null when nothing is selected or when the selected item carries no IDM object data.
        /// </summary>
        private IDMObject GetSelectedIdmObject()
        {
            return this.m_selectedObject?.GetIDMObjectData()?.IDMObject;
        }

        private void M_sanitaryObjectListView_DoubleClick(object sender, EventArgs e)
        {
            this.EditSelectedObject();
        }

        private void CopySelectedObjects()
        {
            // The result replaces the static list shared by all instances. Copying with nothing
            // selected stores an empty list, which disables Paste.
            CopiedObjectCache = this.GetSelectedObjects();
        }

        /// <summary>
        /// Opens the kitchen object builder on the selected object; OK stores the edits in the
        /// database and shows the list again with the object selected.
        /// </summary>
        private void EditSelectedObject()
        {
            IDMObject idmObject = this.GetSelectedIdmObject();
            if (idmObject == null)
            {
                return;
            }
            // The object's own DatabaseInfo is used when the current context gives no IDM
            // database.
            IDMDatabaseInfo database = this.TryGetCurrentIDMDatabase() ?? idmObject.DatabaseInfo;
            if (SanitaryHelpers2.CheckDatabaseWritable(database))
            {
                return;
            }
            using (ObjectBuilderForm dialog = new ObjectBuilderForm())
            {
                dialog.LoadObject(idmObject, database);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's changes are written into idmObject before UpdateObject saves
                    // it. The thumbnail is re-rendered before the rebind, as in CreateNewObject.
                    dialog.PropagateObject(idmObject);
                    IdmObjectsEditor.Instance.UpdateObject(idmObject);
                    this.SetOverrideIdmObject(idmObject);
                    this.BindObjectsInternal(true);
                    m_sanitaryObjectListView.SelectObject(new IDMObjectData(idmObject));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and then deletes through IdmObjectsEditor. Nothing happens when
        /// nothing is selected or the answer is not Yes.
        /// </summary>
        private void DeleteSelectedObjects()
        {
            List<ISanitary> selected = this.GetSelectedObjects();
            if (selected.Count == 0)
            {
                return;
            }
            if (PritezaMessageBox.Show("Delete selected object(s)?", PritezaMessageBoxTypes.Question) != DialogResult.Yes)
            {
                return;
            }
            // DeleteSanitaryObjects refuses a read-only database.
            if (!IdmObjectsEditor.Instance.DeleteSanitaryObjects(selected))
            {
                PritezaMessageBox.Show("The database is read-only.", PritezaMessageBoxTypes.Warning);
                return;
            }
            // The remembered selection is dropped so that the context menu no longer offers object
            // commands for the deleted object.
            this.m_selectedObject = null;
            // Clearing before the rebind keeps deleted items from staying on screen.
            m_sanitaryObjectListView.ClearList();
            this.BindObjectsInternal(true);
        }

        /// <summary>
        /// Opens the front division editor on the selected object; OK stores the divisions.
        /// </summary>
        private void EditDefaultFrontDivisions()
        {
            IDMObject idmObject = this.GetSelectedIdmObject();
            if (idmObject == null)
            {
                PritezaMessageBox.Show("Please select an object.", PritezaMessageBoxTypes.Warning);
                return;
            }
            // The form comes from ServiceHub rather than being created here, so each call loads
            // the object into the same instance.
            FrontDivisionEditorForm dialog = ServiceHub.Instance.FrontDivisionEditorForm;
            dialog.LoadObject(idmObject);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The divisions are saved to the object's own database, its preview is rendered
                // again, and the list is rebound, in that order.
                IdmObjectsEditor.Instance.UpdateObjectFrontDivision2(idmObject, idmObject.DatabaseInfo);
                UpdateObject(idmObject);
                this.BindObjectsInternal(true);
            }
        }

        private void M_menuItemCopyFrontDivision_Click(object sender, EventArgs e)
        {
            IDMObject idmObject = this.GetSelectedIdmObject();
            if (idmObject?.FrontDivisions != null)
            {
                // A Clone() is cached rather than the object's own FrontDivisions instance. An
                // object without front divisions leaves any earlier cache in place.
                CachedFrontDivisions = idmObject.FrontDivisions.Clone();
            }
        }

        /// <summary>
        /// Offers the copied front divisions for pasting onto objects of the current database.
        /// </summary>
        private void PasteDefaultFrontDivision()
        {
            if (CachedFrontDivisions == null)
            {
                return;
            }
            using (ApplyFrontDivisionsForm form = new ApplyFrontDivisionsForm())
            {
                // The copied divisions are offered against the database resolved from the current
                // context, which may be null.
                form.LoadPasteSource(this.TryGetCurrentIDMDatabase(), CachedFrontDivisions, null);
                form.ShowDialog(this);
            }
            // The list is rebound however the dialog was closed.
            this.BindObjectsInternal(true);
        }

        /// <summary>
        /// Gives the object its own new preview, so the list rebuilt afterwards shows the object
        /// as it is now rather than an older picture.
        /// </summary>
        private void SetOverrideIdmObject(IDMObject idmObject)
        {
            UpdateObject(idmObject);
        }

        /// <summary>
        /// Renders the preview of a changed object again into the file the lists read it from.
        /// </summary>
        internal static void UpdateObject(IDMObject idmObject)
        {
            IDMObjectData data = new IDMObjectData(idmObject);
            string fileName = data.ThumbnailFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            // The rendered image is disposed once SaveThumbnail has written it.
            using (Image image = ServiceHub.Instance.PictureGeneratorForm.RenderSanitaryImage(data))
            {
                if (image == null)
                {
                    return;
                }
                PictureGeneratorForm.SaveThumbnail(image, fileName);
            }
        }

        private void M_menuItemRenderPreviews_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // GetSelectedObjects returns at most one object, so this renders one preview or
                // none. Items without IDM object data are skipped.
                foreach (ISanitary sanitary in this.GetSelectedObjects())
                {
                    IDMObject idmObject = sanitary.GetIDMObjectData()?.IDMObject;
                    if (idmObject != null)
                    {
                        UpdateObject(idmObject);
                    }
                }
                this.BindObjectsInternal(true);
            }
        }

        /// <summary>
        /// Opens the shared properties form on the selected object's data and saves the IDM object
        /// on OK. Nothing happens when the selection has no IDM object data.
        /// </summary>
        private void M_menuItemProperties_Click(object sender, EventArgs e)
        {
            IDMObjectData data = this.m_selectedObject?.GetIDMObjectData();
            if (data == null)
            {
                return;
            }
            ObjectPropertiesForm2 dialog = ServiceHub.Instance.ObjectPropertiesForm2;
            dialog.SetObject(data);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                IdmObjectsEditor.Instance.UpdateObject(data.IDMObject);
                this.BindObjectsInternal(true);
            }
        }

        /// <summary>
        /// Object commands need a selected object, the paste commands something copied.
        /// </summary>
        private void FavoritesContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Create New Object is not toggled here. CreateNewObject checks the context itself.
            bool selected = this.m_selectedObject != null;
            m_menuItemCopy.Enabled = selected;
            m_menuItemDelete.Enabled = selected;
            m_menuItemCopyFrontDivision.Enabled = selected;
            m_menuItemEditFrontDivision.Enabled = selected;
            m_menuItemKitchenObjectBuilder.Enabled = selected;
            m_menuItemProperties.Enabled = selected;
            m_menuItemRenderPreviews.Enabled = selected;
            // An empty copy list, for example after copying with nothing selected, disables Paste.
            m_menuItemPaste.Enabled = CopiedObjectCache.Count > 0;
            m_menuItemPasteFrontDivision.Enabled = CachedFrontDivisions != null;
        }
        #endregion

        #region CreateButton
        /// <summary>
        /// Builds a skinned toolbar button docked to the left, with Name and Text both set to the
        /// given name. BuildButtons then replaces Text and Icon. The 100 by 50 size is passed
        /// through DpiCompensateHelper.CompensateDpi.
        /// </summary>
        private AdvancedButton CreateButton(string name)
        {
            return new AdvancedButton()
            {
                ActiveTextColor = false,
                AdvancedMode = false,
                AutoCheck = false,
                AutoScaleIcon = false,
                BackColor = Color.Transparent,
                BackColorGradient = Color.White,
                BackgroundImageLayout = ImageLayout.Stretch,
                BorderStyleLeft = BorderStyles.None,
                BorderStyleRight = BorderStyles.None,
                BottomColorGradient = Color.Empty,
                Checked = false,
                DarkShadeColor = Color.FromArgb(168, 155, 140),
                Description = "",
                DialogResult = DialogResult.OK,
                DisabledIcon = null,
                Dock = DockStyle.Left,
                ForeColorGradient = Color.FromArgb(168, 155, 140),
                Icon = null,
                IconMouseDown = null,
                IconMouseOver = null,
                Id = null,
                IgnoreSkin = false,
                ImageAlign = ContentAlignment.MiddleLeft,
                Location = new Point(820, 0),
                Margin = new Padding(6),
                Name = name,
                OneLine = false,
                Orientation = Orientation.Horizontal,
                ShowDialogIndicator = false,
                ShowMenuIndicator = false,
                ShowSettingsIndicator = false,
                Size = new Size(DpiCompensateHelper.CompensateDpi(100), DpiCompensateHelper.CompensateDpi(50)),
                Style = ButtonStyles.Default,
                TabIndex = 5,
                Text = name,
                TextAlign = ContentAlignment.MiddleRight,
                TextAntiAlias = false,
                TextOffset = 0,
                UseOverline = false,
                UseRightLine = false,
                UseVisualStyleBackColor = false
            };
        }
        #endregion
    }
}
