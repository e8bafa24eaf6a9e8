/*
 * Lets the user browse, search, add, edit, delete and merge the order-number schemas stored in an
 * IDrametroDB. SetDatabase or LoadFromSanitaryDatabase must be called first: it initializes the
 * controls once, clears the search box, loads the database and fills the list. FillSchemaList is
 * the single path that rebuilds the list from Database.SchemaMap, filtered by the search text,
 * optionally reselecting a schema by ID; every edit action ends by calling it. Each
 * schema-changing action first asks SanitaryHelpers.IsDrametroEditBlocked and goes through
 * DrametroDbService.Instance. Schemas still referenced by sanitary objects or variations are never
 * deleted; merging first moves those references to the target schema.
 */
using System.Linq;

namespace SanitaryBrowser
{
public class OrderNumberSchemaListControl :System.Windows.Forms.UserControl
{
    /// <summary>
    /// Set to true only after InitializeControls completes without an exception, so a failed first
    /// attempt is retried on the next SetDatabase call.
    /// </summary>
    private System.Boolean m_isInitialized;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel m_panelTop;

    /// <summary>
    /// Its TextChanged event is wired in the constructor, not in InitializeComponent, and triggers
    /// a refill of the list on every change unless DissableQuickSearch is set.
    /// </summary>
    private Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl m_textBoxQuickSearchIn;

    private System.Windows.Forms.Label m_labelQuickSearch;

    /// <summary>
    /// Each item's Tag holds the NummernSchema it shows; the edit, delete, merge and selection code
    /// all cast Tag back to that type.
    /// </summary>
    private Priteza.Framework.Skin.Controls.ImageListView m_listViewSchemaItems;

    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDelete;

    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEditShema;

    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddSchema;

    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShowDependentObjects;

    private System.Windows.Forms.Panel m_panelRight;

    /// <summary>
    /// Lists the objects that depend on the selected schema; it is refreshed only while
    /// m_buttonShowDependentObjects is checked.
    /// </summary>
    private DrametroDependentObjectsListControl m_drametroDependentObjectsListControl;

    private System.Windows.Forms.Splitter m_splitterRight;

    private System.Windows.Forms.ToolStripMenuItem m_menuItemAddNewSchema;

    private System.Windows.Forms.ToolStripMenuItem m_menuItemCopy;

    private System.Windows.Forms.ToolStripMenuItem m_menuItemPaste;

    private System.Windows.Forms.ToolStripMenuItem m_menuItemDelete;

    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;

    private System.Windows.Forms.ToolStripMenuItem m_menuItemPropertis;

    /// <summary>
    /// Context menu of the schema list; its Add, Merge, Delete and Properties entries reuse the
    /// button handlers or MergeSelectedSchemas.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip m_contextMenuMaterialListView;

    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;

    private System.Windows.Forms.ToolStripMenuItem m_menuItemMergeSchema;

    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;

    //------ Methods ------ 

    public OrderNumberSchemaListControl ()
        {
            // The designer code must run first so that m_textBoxQuickSearchIn exists before its
            // event is subscribed.
            this.InitializeComponent();
            this.m_textBoxQuickSearchIn.TextChanged += this.m_textBoxQuickSearchIn_TextChanged;
            
        }
    
    /// <summary>
    /// Assigned only in SetDatabase, possibly to null; handlers that read it assume a database has
    /// been set.
    /// </summary>
    public Priteza.Datamodel.Drametro.IDrametroDB Database { get; private set; }
    
    /// <summary>
    /// True only during ResetQuickSearch, so that clearing the search box programmatically does not
    /// trigger a refill.
    /// </summary>
    public System.Boolean DissableQuickSearch { get; private set; }

    /// <summary>
    /// Runs its body only once per control instance; SetDatabase calls it every time, so callers
    /// don't need to call it themselves.
    /// </summary>
    public void InitializeControls ()
        {
            
            if (this.m_isInitialized)
            {
                
                return;
                
            }
            
            try
            {
                
                // Icons come first, then the list view's image lists, because SwitchViewMode(true)
                // on the next step clears and swaps the image lists that InitializeListView
                // creates.
                this.InitializeIcons();
                this.InitializeListView();
                
                // Passing true switches the list into GridView mode with the three grid columns,
                // which makes FillSchemaList add the detail sub items.
                this.SwitchViewMode(true);
                
                this.m_isInitialized = true;
                
            }
            
            catch (System.Exception exception)
            {
                
                // The exception is reported and swallowed; m_isInitialized stays false, so the
                // next call tries the whole setup again.
                Priteza.Framework.Diagnostics.ErrorManager.Report("DRAMETROVariationGroupsControl::InitControls()", exception);
                
            }
            
        }

    private void InitializeIcons ()
        {
            
            // Buttons receive 32-pixel icons, except the dependent-objects toggle, which receives
            // a 24-pixel one.
            this.m_buttonAddSchema.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            this.m_buttonDelete.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Delete.ico", 32);
            this.m_buttonEditShema.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
            this.m_buttonShowDependentObjects.Icon = Priteza.Framework.Get.SkinManager.GetIconById("RoomEditor\\Objects_Library.ico", 24);
            
            // ToolStrip items take an Image, so each icon is converted with ToBitmap.
            this.m_menuItemPaste.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
            this.m_menuItemCopy.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
            this.m_menuItemDelete.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
            
            // Applies the framework's skin styling to the context menu of the list.
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(this.m_contextMenuMaterialListView);
            
        }
    
    /// <summary>
    /// Creates both image lists with DPI-scaled sizes (120x120 large, 80x80 small) before
    /// SwitchViewMode replaces the small one with the large one.
    /// </summary>
    private void InitializeListView ()
        {
            
            this.m_listViewSchemaItems.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Detail;
            
            this.m_listViewSchemaItems.LargeImgList = new System.Windows.Forms.ImageList();
            // The 120x120 size is passed through CompensateDpi, so on a high-DPI screen the list
            // receives a proportionally larger size.
            this.m_listViewSchemaItems.SetLargeImageSize(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(120, 120)));
            this.m_listViewSchemaItems.LargeImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;

            this.m_listViewSchemaItems.SmallImgList = new System.Windows.Forms.ImageList {ImageSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(80, 80))};

            // Only the height goes through CompensateDpi here; the width stays at 40.
            this.m_listViewSchemaItems.SizeImageOfBothMode = new System.Drawing.Size(40, Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(40));

            this.m_listViewSchemaItems.InitStandardImages();
            this.m_listViewSchemaItems.SetRowHeadersVisibility(false);
            
        }

    /// <summary>
    /// Same as SetDatabase, but takes a sanitary database; the optional selectedSchemaID is
    /// forwarded so that schema is selected once the list is filled.
    /// </summary>
    public void LoadFromSanitaryDatabase (Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase sanitaryDb, System.String selectedSchemaID = null)
        {
            
            // A sanitary database that is not an DrametroDatabase, or a null one, gives a null
            // IDrametroDB. SetDatabase then shows an empty list.
            Priteza.Datamodel.Drametro.IDrametroDB drametroDb = (sanitaryDb as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase)?.DrametroDb;
            this.SetDatabase(drametroDb, selectedSchemaID);
            
        }
    
    /// <summary>
    /// Main entry point: initializes the controls once, clears the search box, stores the database,
    /// loads it and fills the list. A null database just clears the list.
    /// </summary>
    public void SetDatabase (Priteza.Datamodel.Drametro.IDrametroDB drametroDB, System.String selectedSchemaID = null)
        {
            
            this.InitializeControls();
            
            // The search box is cleared before Database is replaced, with its event suppressed, so
            // no refill runs against the previous database and the new list starts unfiltered.
            this.ResetQuickSearch();
            
            this.Database = drametroDB;

            if (drametroDB == null)
            {
                
                // With no database there is nothing to show; Database is left null, and
                // ApplyQuickSearch then does nothing.
                this.m_listViewSchemaItems.Clear();
                
                return;
                
            }
            
            // LoadDatabase runs on every SetDatabase call, including when the same database is
            // passed again, before SchemaMap is read.
            this.Database.LoadDatabase();
            
            this.FillSchemaList(selectedSchemaID);
            
        }

    /// <summary>
    /// Rebuilds all list items from Database.SchemaMap. It keeps only entries whose key or Schema
    /// text contains the search text, selects the item whose SchemaID matches selectedSchemaID
    /// ignoring case, and then scrolls to it, or to the top when none is requested. Requires
    /// Database to be non-null.
    /// </summary>
    private void FillSchemaList (System.String selectedSchemaID = null)
        {
            
            // Clearing first means earlier selections are lost; callers that want a selection
            // restored must pass its ID.
            this.m_listViewSchemaItems.Clear();

            // Batches the item additions, so the control redraws once at EndUpdate instead of once
            // per schema.
            this.m_listViewSchemaItems.BeginUpdate();
            
            // The search text is lowercased with the invariant culture and trimmed; a text of only
            // spaces becomes empty and shows every schema.
            System.String searchString = this.m_textBoxQuickSearchIn.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).Trim();

            foreach (System.Collections.Generic.KeyValuePair<System.String, Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema> kvp in this.Database.SchemaMap)
            {
                
                Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema schema = kvp.Value;
            
                // Matches if either the map key or the schema text contains the search string, for
                // example "ab" matches key "XAB1" or schema text "ABC". The candidate strings are
                // lowercased with the current culture.
                if (System.String.IsNullOrEmpty(searchString) || kvp.Key.ToLower().Contains(searchString) || schema.Schema.ToLower().Contains(searchString))
                {
                    
                    // The item is created with the map key as its text; in non-Detail modes
                    // FillItemDetails then replaces that text with OriginalSchemaID.
                    Priteza.Framework.Skin.Controls.ImageListViewItem imageListViewItem = new Priteza.Framework.Skin.Controls.ImageListViewItem(kvp.Key, (System.Drawing.Image)null, "");
                    imageListViewItem.Tag = schema;
                    
                    // Detail mode shows only the item text, so the sub items for the grid columns
                    // are built only in the other view modes, which is GridView after
                    // initialization.
                    if (this.m_listViewSchemaItems.ViewMode != Priteza.Framework.Skin.Controls.ImageListViewMode.Detail)
                    {
                        
                        this.FillItemDetails(imageListViewItem, schema);
                        
                    }
                    
                    this.m_listViewSchemaItems.Items.Add(imageListViewItem);

                    // Compares IDs in upper case, so "ab12" selects a schema with ID "AB12". When
                    // selectedSchemaID is null, an item whose SchemaID is also null matches as
                    // well, because both sides are null.
                    if (schema.SchemaID?.ToUpperInvariant() == selectedSchemaID?.ToUpperInvariant())
                    {
                        
                        imageListViewItem.Selected = true;
                        
                    }
                    
                }
                
            }
            
            this.m_listViewSchemaItems.EndUpdate();
            
            // Forces a repaint after the batch update so that the new items and selections appear
            // at once.
            this.m_listViewSchemaItems.Refresh();
            
            // With a requested ID the list scrolls to the selected item; otherwise it returns to
            // the top, for example after a delete or a search change.
            if (selectedSchemaID != null)
            {
                this.m_listViewSchemaItems.EnsureVisibleSelected();
            }
            else
            {
                this.m_listViewSchemaItems.ScrollToTop();
            }
        }

    /// <summary>
    /// true switches to GridView with shared image lists and grid columns; false clears all images
    /// and items and goes back to Detail mode. Only InitializeControls calls it here, with true.
    /// </summary>
    public void SwitchViewMode (System.Boolean changeView)
        {
            
            if (changeView)
            {
                
                this.m_listViewSchemaItems.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.GridView;
                
                // The old small list is emptied before it is replaced, so it holds no images once
                // it is no longer referenced.
                this.m_listViewSchemaItems.SmallImgList.Images.Clear();
                // From here on SmallImgList and LargeImgList reference the same ImageList, so the
                // next line empties both.
                this.m_listViewSchemaItems.SmallImgList = this.m_listViewSchemaItems.LargeImgList;
                this.m_listViewSchemaItems.LargeImgList.Images.Clear();
                
                // Columns are added on every switch to GridView; InitializeControls makes that
                // switch only once.
                this.CreateGridColumns();
                
            }
            
            else
            {
                
                // Both lists are cleared explicitly because after a GridView switch they may be
                // the same object, and clearing it twice does no harm.
                this.m_listViewSchemaItems.LargeImgList.Images.Clear();
                this.m_listViewSchemaItems.SmallImgList.Images.Clear();
                
                // Items are removed because the detail sub items built in GridView mode do not
                // apply to Detail mode; the list stays empty until FillSchemaList runs again.
                this.m_listViewSchemaItems.Items.Clear();
                
                this.m_listViewSchemaItems.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Detail;
                
            }
            
        }
    
    /// <summary>
    /// Builds three read-only, automatically sortable columns, SchemaID, Schema and Info, whose
    /// count and order match the item text and the two sub items that FillItemDetails writes.
    /// </summary>
    private void CreateGridColumns ()
        {
            
            System.Windows.Forms.DataGridViewColumn VarIdColumn = new System.Windows.Forms.DataGridViewColumn();
            VarIdColumn.HeaderText = "SchemaID";
            VarIdColumn.Name = "SchemaID";
            // Name, header and Tag all carry the same string for each column.
            VarIdColumn.Tag = "SchemaID";

            System.Windows.Forms.DataGridViewColumn VarNameColumn = new System.Windows.Forms.DataGridViewColumn();
            VarNameColumn.HeaderText = "Schema";
            VarNameColumn.Name = "Schema";
            VarNameColumn.Tag = "Schema";


            System.Windows.Forms.DataGridViewColumn VarOptionalTextColumn = new System.Windows.Forms.DataGridViewColumn();

            VarOptionalTextColumn.HeaderText = "Info";
            VarOptionalTextColumn.Name = "Info";
            VarOptionalTextColumn.Tag = "Info";

            System.Collections.Generic.List<System.Windows.Forms.DataGridViewColumn> columns = new System.Collections.Generic.List<System.Windows.Forms.DataGridViewColumn> {VarIdColumn, VarNameColumn, VarOptionalTextColumn};

            foreach (System.Windows.Forms.DataGridViewColumn column in columns)
            {
                
                column.ReadOnly = true;
                column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
                
            }
            
            // Hands the columns to the list view; the false argument is passed through as given.
            this.m_listViewSchemaItems.SetDataGridViewColumns(columns, false);
            
        }

    /// <summary>
    /// Fills one grid row: the text becomes OriginalSchemaID, the first sub item the schema text,
    /// and the second a readable form of the schema followed by its length.
    /// </summary>
    private void FillItemDetails (Priteza.Framework.Skin.Controls.ImageListViewItem imageListViewItem, Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema NummernSchema)
        {
            // Clearing first means calling this twice on one item leaves two sub items, not four.
            imageListViewItem.SubItems.Clear();
            
            imageListViewItem.Text = NummernSchema.OriginalSchemaID;

            imageListViewItem.SubItems.Add(NummernSchema.Schema);
            // Underscores in the BuildMaterialCode output are widened to two spaces, and the
            // length of the raw schema text is appended in parentheses; for a 10-character schema
            // the row ends with "(10)". A null Schema gives "()" because of the null-conditional.
            imageListViewItem.SubItems.Add(SanitaryHelpers.BuildMaterialCode(NummernSchema.Schema).Replace("_", "  ") + "   (" + NummernSchema.Schema?.Length + ")");
           
        }

    /// <summary>
    /// Edits the first selected schema through SchemaPropertiesForm. A changed ID must not already
    /// exist, and every object and variation that used the old ID is moved to the new one. A change
    /// that differs only in letter case updates the schema in place. Afterwards the list is rebuilt
    /// with the edited schema selected.
    /// </summary>
    private void m_buttonEditShema_Click (System.Object sender, System.EventArgs e)
        {
            
            // Only the first selected item is edited, even when several are selected; with no
            // selection the handler returns without opening the dialog.
            System.Object obj = this.m_listViewSchemaItems.SelectedItems.FirstOrDefault()?.Tag;
            
            if (obj == null)
            {
                
                return;
                
            }

            Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema NummernSchema = (Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema)obj;

            SchemaPropertiesForm OrderNumberSchemaItemView = new SchemaPropertiesForm();
            
            // The stored SchemaID identifies the schema in the database, while the dialog is
            // initialized with OriginalSchemaID and the schema text, with the flag false; the add
            // path passes true.
            System.String selectedSchemaID = NummernSchema.SchemaID;
            
            OrderNumberSchemaItemView.Initialize(this.Database, NummernSchema.OriginalSchemaID, NummernSchema.Schema, false);

            if (OrderNumberSchemaItemView.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                
                // Editing is checked for a block only after the user confirms the dialog, so a
                // blocked database discards the user's changes silently.
                if (SanitaryHelpers.IsDrametroEditBlocked(this.Database))
                {
                    
                    return;

                }

                System.String NummernSchemaID = OrderNumberSchemaItemView.GetSchemaId();
                
                
                // Both IDs are upper-cased so that a change of letter case only, for example
                // "ab12" to "AB12", counts as unchanged and takes the else branch.
                System.String selectedSchemaID_Uppe = selectedSchemaID.ToUpperInvariant();                
                System.String NummernSchemaID_Upper = NummernSchemaID.ToUpperInvariant();

                //only if ID is changed
                if (NummernSchemaID_Upper != selectedSchemaID_Uppe)
                {
                    
                    // A new ID that GetSchemaCode already resolves is refused with a message, and
                    // nothing is changed.
                    if (DrametroDbService.Instance.GetSchemaCode(this.Database, OrderNumberSchemaItemView.GetSchemaId()) != null)
                    {
                        
                        Priteza.Framework.UI.PritezaMessageBox.Show("Schema with same ID exist !\nPlease enter new SchemaID .");

                        return;

                    }

                    // Dependent sanitary objects and variations are collected under the old ID
                    // before UpdateSchema2 runs, so the lookup uses the database as it stands
                    // before the rename.
                    System.Collections.Generic.List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects = SanitaryHelpers.GetObjectsBySchemaId(this.Database, selectedSchemaID);

                    System.Collections.Generic.Dictionary<Priteza.Datamodel.Drametro.DrametroObject, System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.HatVariation>> drametroVariationObjects = SanitaryHelpers.GetSchemaVariationsByObject(this.Database, selectedSchemaID);

                    // Renames the schema and sets its name; the collected dependents are then
                    // pointed at the new ID one by one.
                    DrametroDbService.Instance.UpdateSchema2(this.Database, selectedSchemaID, NummernSchemaID, OrderNumberSchemaItemView.GetSchemaName());

                    foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitary in sanitaryObjects)
                    {
                        
                        // Each sanitary object's DrametroObject gets the new schema ID, so none
                        // still refers to the old ID.
                        SanitaryHelpers.SetNumberingSchema(sanitary.GetDrametroObjectData().DrametroObject, NummernSchemaID);

                    }
                    
                    foreach (System.Collections.Generic.KeyValuePair<Priteza.Datamodel.Drametro.DrametroObject, System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.HatVariation>> variationKeyValuePair in drametroVariationObjects)
                    {
                        
                        // Each dictionary entry pairs an object with its variations that used the
                        // old schema; all of them are moved to the new ID.
                        SanitaryHelpers.SetVariationsNumberingSchema(variationKeyValuePair.Key, variationKeyValuePair.Value, NummernSchemaID);

                    }

                }

                else
                {
                    
                    // Same ID, ignoring case: only the schema's data and name are updated, and no
                    // dependents are touched. The new ID, with its possibly changed case, is still
                    // passed on.
                    DrametroDbService.Instance.UpdateSchema2(this.Database, selectedSchemaID, NummernSchemaID, OrderNumberSchemaItemView.GetSchemaName());

                }

                // Reselects the schema by its possibly new ID; the comparison in FillSchemaList
                // ignores case.
                this.FillSchemaList(NummernSchemaID);
            }
        }

    /// <summary>
    /// Adds a schema: proposes an ID built from a fixed template and a random suffix, lets the user
    /// edit it, refuses an ID that already exists, and selects the new schema after refilling.
    /// </summary>
    private void m_buttonAddSchema_Click (System.Object sender, System.EventArgs e)
        {
            
            // Unlike the edit path, the block check happens before the dialog opens.
            if (SanitaryHelpers.IsDrametroEditBlocked(this.Database))
            {
                
                return;

            }

            SchemaPropertiesForm OrderNumberSchemaItemView = new SchemaPropertiesForm();
            
            System.Guid newID = System.Guid.NewGuid();

            // This value is both the starting schema text shown in the dialog and, with an
            // underscore appended, the input to BuildMaterialCode for the proposed ID.
            System.String newNrSchemaOrderNumber = "AAAAAOOOOO";
            
            System.String newNrSchema = newNrSchemaOrderNumber + "_";
            newNrSchema = SanitaryHelpers.BuildMaterialCode(newNrSchema);

            // Guid format "X" has the form "{0x........,0x....,...}", so Substring(3, 5) takes the
            // first five hex digits of the first group; ToUpper makes them capitals. The proposed
            // ID thus ends with "_" and five hex characters.
            newNrSchema = newNrSchema + "_" + newID.ToString("X").Substring(3,5).ToUpper();

            // true tells the dialog it is creating a schema; the edit path passes false.
            OrderNumberSchemaItemView.Initialize(this.Database, newNrSchema, newNrSchemaOrderNumber, true);
            
            if (OrderNumberSchemaItemView.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                
                // The ID is checked again after the dialog, because the user may have replaced the
                // proposed one with an ID that already exists.
                if (DrametroDbService.Instance.GetSchemaCode(this.Database, OrderNumberSchemaItemView.GetSchemaId()) != null)
                {
                    
                    Priteza.Framework.UI.PritezaMessageBox.Show("Schema with same ID exist !\nPlease enter new SchemaID .");

                    return;

                }

                
                // Creates the schema with the ID and name from the dialog, then refills the list
                // with that ID selected.
                DrametroDbService.Instance.AddSchema2(this.Database, OrderNumberSchemaItemView.GetSchemaId(), OrderNumberSchemaItemView.GetSchemaName());
                
                this.FillSchemaList(OrderNumberSchemaItemView.GetSchemaId());

            }

        }

    /// <summary>
    /// Deletes each selected schema that no sanitary object and no variation uses. A schema still
    /// in use is kept and reported with its dependent counts. The user must first confirm a Yes/No
    /// prompt.
    /// </summary>
    private void m_buttonDelete_Click (System.Object sender, System.EventArgs e)
        {
            
            if (SanitaryHelpers.IsDrametroEditBlocked(this.Database))
            {
                
                return;

            }


            // Any answer other than Yes, including closing the box, cancels the whole delete.
            if (Priteza.Framework.UI.PritezaMessageBox.Show(Priteza.ElneNo.DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + "!\n" + Priteza.ElneNo.DrametroResourceStrings.ARE_YOU_SURE, Priteza.Framework.UI.PritezaMessageBoxTypes.YesNo, false) != System.Windows.Forms.DialogResult.Yes)
            {
                
                return;

            }

            using (new Priteza.Framework.Util.WaitCursor())
            {
                
                // The list items are not touched in this loop; the deleted schemas stay visible
                // until FillSchemaList runs after it.
                foreach (Priteza.Framework.Skin.Controls.ImageListViewItem imageListViewItem in this.m_listViewSchemaItems.SelectedItems)
                {
                    
                    Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema NummernSchema = (Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema)imageListViewItem.Tag;
    
                    System.String NummernSchemaID = NummernSchema.SchemaID;

                    System.Collections.Generic.List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects = SanitaryHelpers.GetObjectsBySchemaId(this.Database, NummernSchemaID);

                    System.Collections.Generic.Dictionary<Priteza.Datamodel.Drametro.DrametroObject, System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.HatVariation>> drametroObjects = SanitaryHelpers.GetSchemaVariationsByObject(this.Database, NummernSchemaID);
                    
                    // A schema with at least one dependent object or one object with variations is
                    // kept, and a message is shown for that schema alone; other selected schemas
                    // are still processed.
                    if (sanitaryObjects.Count > 0 || drametroObjects.Count > 0)
                    {
                        
                        // The second count is the number of dictionary entries, that is distinct
                        // objects with variations on this schema, not the total number of
                        // variations.
                        Priteza.Framework.UI.PritezaMessageBox.Show("This Schema cannot be deleted because it has dependent Objects\\Variatios." +
                                                                  "\nSchema: " + NummernSchemaID + "; " + NummernSchema.Schema +
                                                                  "\nDependend objects - " + sanitaryObjects.Count +
                                                                  "; Dependend variations - " + drametroObjects.Count);

                        
                    }
                    
                    else
                    {
                        
                        DrametroDbService.Instance.DeleteSchema2(this.Database, NummernSchemaID);

                    }
                    
                }
                
                // No ID is passed, so after deleting, the list has no selection and scrolls to the
                // top.
                this.FillSchemaList();
                
            }
            
        }

    /// <summary>
    /// The context-menu entry does exactly what the Add button does, including its block check.
    /// </summary>
    private void m_menuItemAddNewSchema_Click (System.Object sender, System.EventArgs e)
        {
            
            this.m_buttonAddSchema_Click(sender, e);
            
        }
    
    /// <summary>
    /// Same checks and confirmation as the Delete button.
    /// </summary>
    private void m_menuItemDelete_Click (System.Object sender, System.EventArgs e)
        {
            
            this.m_buttonDelete_Click(sender, e);
            
        }

    /// <summary>
    /// Properties opens the same edit dialog as the Edit button.
    /// </summary>
    private void m_menuItemPropertis_Click (System.Object sender, System.EventArgs e)
        {
            
            this.m_buttonEditShema_Click(sender, e);
            
        }
    
    /// <summary>
    /// Shows a wait cursor for the whole merge, which queries and updates dependents once per
    /// merged schema.
    /// </summary>
    private void m_menuItemMergeSchema_Click (System.Object sender, System.EventArgs e)
        {

            using (new Priteza.Framework.Util.WaitCursor())
            {

                this.MergeSelectedSchemas();
                
            }
            
        }
    
    /// <summary>
    /// Merges the other selected schemas into the first selected one. All their sanitary objects
    /// and variations are moved to the destination; a second pass deletes each source that no
    /// longer has dependents and counts the rest as problems; a summary message follows.
    /// </summary>
    private void MergeSelectedSchemas ()
        {
            
            if (SanitaryHelpers.IsDrametroEditBlocked(this.Database))
            {
                
                return;

            }
            
            // The first item in SelectedItems becomes the destination; with no selection the
            // method returns before anything is changed.
            object obj = this.m_listViewSchemaItems.SelectedItems.FirstOrDefault()?.Tag;
            
            Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema NummernSchemaDestination = obj == null ? default(Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema) : (Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema)obj;

            if (obj == null)
            {
                return;
            }

            Priteza.Datamodel.Drametro.IDrametroDB drametroDb2 = this.Database;
            
            System.Collections.Generic.List<System.String> selectedSchemaIDs = new System.Collections.Generic.List<System.String>();

            // Collects the source IDs: every selected schema except the destination, comparing IDs
            // without case. For example, with destination "D1" and also "d1", "S1" and "S2"
            // selected, the sources are "S1" and "S2".
            foreach (Priteza.Framework.Skin.Controls.ImageListViewItem imageListViewItem in this.m_listViewSchemaItems.SelectedItems)
            {
                Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema schemaSource = (Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema)imageListViewItem.Tag;

                if (schemaSource.SchemaID?.ToUpperInvariant() != NummernSchemaDestination.SchemaID?.ToUpperInvariant())
                {
                    if (NummernSchemaDestination.SchemaID?.ToUpperInvariant() != schemaSource.SchemaID?.ToUpperInvariant())
                    {
                        // Contains is case-sensitive, so two sources that differ only in case are
                        // both kept, and each is processed.
                        if (!selectedSchemaIDs.Contains(schemaSource.SchemaID))
                        {
                            selectedSchemaIDs.Add(schemaSource.SchemaID);
                        }
                    }
                }
            }

            // Every source is added here, whatever its dependents, and checked again in the second
            // pass.
            System.Collections.Generic.List<System.String> schemaIDsWithNoOrderNumbers = new System.Collections.Generic.List<System.String>();

            foreach (System.String oldSchems in selectedSchemaIDs)
            {
                System.Collections.Generic.List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects = SanitaryHelpers.GetObjectsBySchemaId(this.Database, oldSchems);

                System.Collections.Generic.Dictionary<Priteza.Datamodel.Drametro.DrametroObject, System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.HatVariation>> drametroObjects = SanitaryHelpers.GetSchemaVariationsByObject(this.Database, oldSchems);

                schemaIDsWithNoOrderNumbers.Add(oldSchems);

                foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitary in sanitaryObjects)
                {
                    // Each object using the source schema is pointed at the destination's
                    // SchemaID.
                    SanitaryHelpers.SetNumberingSchema(sanitary.GetDrametroObjectData().DrametroObject, NummernSchemaDestination.SchemaID);
                }

                foreach (System.Collections.Generic.KeyValuePair<Priteza.Datamodel.Drametro.DrametroObject, System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.HatVariation>> variationKeyValuePair in drametroObjects)
                {
                    SanitaryHelpers.SetVariationsNumberingSchema(variationKeyValuePair.Key, variationKeyValuePair.Value, NummernSchemaDestination.SchemaID);
                }
            }

            System.Collections.Generic.List<System.String> mergedSchemIDs = new System.Collections.Generic.List<System.String>();
            System.Collections.Generic.List<System.String> NotMergedSchemIDs = new System.Collections.Generic.List<System.String>();
            // Second pass: dependents are queried again after the reassignment. A source that
            // still has any is reported as not merged; the others are deleted from the database.
            foreach (System.String oldSchems in schemaIDsWithNoOrderNumbers)
            {
                System.Collections.Generic.List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects = SanitaryHelpers.GetObjectsBySchemaId(this.Database, oldSchems);
                System.Collections.Generic.Dictionary<Priteza.Datamodel.Drametro.DrametroObject, System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.HatVariation>> drametroObjects = SanitaryHelpers.GetSchemaVariationsByObject(this.Database, oldSchems);

                if (sanitaryObjects.Count > 0 || drametroObjects.Count > 0)
                {
                    NotMergedSchemIDs.Add(oldSchems);
                }
                else
                {
                    mergedSchemIDs.Add(oldSchems);
                    DrametroDbService.Instance.DeleteSchema2(drametroDb2, oldSchems);
                }
            }

            // Example: three sources, two of them emptied and deleted: "Merged 2 Schemas."
            // followed by "Problem merging 1 Schemas." and that schema's ID. With only the
            // destination selected, the message reads "Merged 0 Schemas.".
            System.String text = "Merged " + mergedSchemIDs.Count + " Schemas.\n";
            // Every source ends up either merged or not merged, so this difference equals
            // NotMergedSchemIDs.Count.
            int numIncompletelyMergedSchemas = selectedSchemaIDs.Count - mergedSchemIDs.Count;

            if (numIncompletelyMergedSchemas > 0)
            {
                text += "Problem merging " + numIncompletelyMergedSchemas + " Schemas.\n";
                foreach (System.String id in NotMergedSchemIDs)
                {
                    text += id.ToString() + "\n";
                }
            }

            Priteza.Framework.UI.PritezaMessageBox.Show(text);
            // Refills the list with the destination selected, so the user sees where the
            // dependents went.
            this.FillSchemaList(NummernSchemaDestination.SchemaID);
        }

    /// <summary>
    /// Returns the schema of the first selected item, or NummernSchema.Empty() when nothing is
    /// selected, so callers can read SchemaID directly.
    /// </summary>
    public Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema GetSelectedSchema ()
        {
            object obj = this.m_listViewSchemaItems.SelectedItems.FirstOrDefault()?.Tag;

            if (obj == null)
            {
                return Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema.Empty();
            }
            
            return (Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema)obj;
        }

    /// <summary>
    /// Each edit of the search box refills the list unless ResetQuickSearch is clearing it.
    /// </summary>
    private void m_textBoxQuickSearchIn_TextChanged (System.Object sender, System.EventArgs e)
        {
            if (this.DissableQuickSearch)
            {
                return;
            }
            
            using (new Priteza.Framework.Util.WaitCursor())
            {
                
                this.ApplyQuickSearch();
                
                // Keyboard focus is returned to the search box after the refill, so the user can
                // keep typing.
                this.m_textBoxQuickSearchIn.Focus();
                
            }
        }
    
    /// <summary>
    /// Without a database there is no SchemaMap to read, so the filter does nothing.
    /// </summary>
    private void ApplyQuickSearch ()
        {
            
            if (this.Database == null)
            {
                return;
            }
            
            // Passes no ID, so the filtered list has no selection and starts at the top.
            this.FillSchemaList();
            
        }

    /// <summary>
    /// Clears the search box while DissableQuickSearch is true, so the TextChanged handler returns
    /// at once; finally makes sure the flag is reset even if setting Text throws.
    /// </summary>
    private void ResetQuickSearch ()
        {
            try
            {

                this.DissableQuickSearch = true;
                this.m_textBoxQuickSearchIn.Text = "";

            }
            finally
            {
                this.DissableQuickSearch = false;
            }
            
        }

    /// <summary>
    /// Toggles the dependent-objects panel. AutoCheck is false on this button, so its Checked state
    /// is flipped here, and panel and splitter follow it.
    /// </summary>
    private void m_buttonShowDependentObjects_Click (System.Object sender, System.EventArgs e)
        {
            
            this.m_buttonShowDependentObjects.Checked = !this.m_buttonShowDependentObjects.Checked;
            
            this.m_panelRight.Visible = this.m_buttonShowDependentObjects.Checked;
            this.m_splitterRight.Visible = this.m_buttonShowDependentObjects.Checked;
            
            if (this.m_buttonShowDependentObjects.Checked)
            {
                
                // With nothing selected this is NummernSchema.Empty(), and its SchemaID is passed
                // to ShowByName.
                Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema selectedAndNoSearchNummernSchema = this.GetSelectedSchema();
                
                // The panel is loaded only when it is shown; while it is hidden, selection changes
                // do not refresh it.
                this.m_drametroDependentObjectsListControl.ShowByName(this.Database, selectedAndNoSearchNummernSchema.SchemaID);
                
            }
            
        }

    /// <summary>
    /// Keeps the dependent-objects panel in step with the selection, but only while that panel is
    /// shown.
    /// </summary>
    private void m_listViewSchemaItems_SelectedIndexChanged (System.Object sender, System.EventArgs e)
        {
            
            using (new Priteza.Framework.Util.WaitCursor())
            {
                
                Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema selectedAndNoSearchNummernSchema = this.GetSelectedSchema();

                if (this.m_buttonShowDependentObjects.Checked)
                {
                    
                    this.m_drametroDependentObjectsListControl.ShowByName(this.Database, selectedAndNoSearchNummernSchema.SchemaID);
                    
                }
                
            }
            
        }

    /// <summary>
    /// Disposes the designer container, which holds the context menu, then lets the base class
    /// dispose the child controls.
    /// </summary>
    protected override void Dispose (System.Boolean disposing)
        {
            
            if (disposing && (this.components != null))
            {
                
                this.components.Dispose();
                
            }

            base.Dispose(disposing);
            
        }

    /// <summary>
    /// Builds the control tree: a top panel with search box and buttons, a fill-docked schema list
    /// with context menu, and a hidden right panel with splitter for dependent objects.
    /// </summary>
    private void InitializeComponent ()
        {
            
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonShowDependentObjects = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEditShema = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddSchema = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxQuickSearchIn = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_labelQuickSearch = new System.Windows.Forms.Label();
            this.m_listViewSchemaItems = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_contextMenuMaterialListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemAddNewSchema = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemMergeSchema = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCopy = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPaste = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemPropertis = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_drametroDependentObjectsListControl = new DrametroDependentObjectsListControl();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            // Layout is suspended while properties are set and resumed at the end, so the docked
            // children are arranged once.
            this.m_panelTop.SuspendLayout();
            this.m_contextMenuMaterialListView.SuspendLayout();
            this.m_panelRight.SuspendLayout();
            this.SuspendLayout();
            this.m_panelTop.Controls.Add(this.m_buttonShowDependentObjects);
            this.m_panelTop.Controls.Add(this.m_buttonDelete);
            this.m_panelTop.Controls.Add(this.m_buttonEditShema);
            this.m_panelTop.Controls.Add(this.m_buttonAddSchema);
            this.m_panelTop.Controls.Add(this.m_textBoxQuickSearchIn);
            this.m_panelTop.Controls.Add(this.m_labelQuickSearch);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(1956, 108);
            this.m_panelTop.TabIndex = 4;
            this.m_buttonShowDependentObjects.ActiveTextColor = false;
            this.m_buttonShowDependentObjects.AdvancedMode = false;
            // Anchored top-right, so the toggle stays at the right edge when the control is
            // resized.
            this.m_buttonShowDependentObjects.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            // With AutoCheck false, clicking does not change Checked;
            // m_buttonShowDependentObjects_Click flips it instead.
            this.m_buttonShowDependentObjects.AutoCheck = false;
            this.m_buttonShowDependentObjects.AutoScaleIcon = false;
            this.m_buttonShowDependentObjects.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowDependentObjects.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowDependentObjects.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonShowDependentObjects.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowDependentObjects.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowDependentObjects.BottomColorGradient = System.Drawing.Color.Empty;
            // The toggle starts unchecked, which matches the right panel and splitter starting
            // hidden.
            this.m_buttonShowDependentObjects.Checked = false;
            this.m_buttonShowDependentObjects.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowDependentObjects.Description = "";
            this.m_buttonShowDependentObjects.DisabledIcon = (System.Drawing.Icon)null;
            this.m_buttonShowDependentObjects.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowDependentObjects.Icon = (System.Drawing.Icon)null;
            this.m_buttonShowDependentObjects.IconMouseDown = (System.Drawing.Icon)null;
            this.m_buttonShowDependentObjects.IconMouseOver = (System.Drawing.Icon)null;
            this.m_buttonShowDependentObjects.Id = (System.String)null;
            this.m_buttonShowDependentObjects.IgnoreSkin = false;
            this.m_buttonShowDependentObjects.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonShowDependentObjects.Location = new System.Drawing.Point(1651, 13);
            this.m_buttonShowDependentObjects.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonShowDependentObjects.Name = "m_buttonShowDependentObjects";
            this.m_buttonShowDependentObjects.OneLine = false;
            this.m_buttonShowDependentObjects.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowDependentObjects.ShowDialogIndicator = false;
            this.m_buttonShowDependentObjects.ShowMenuIndicator = false;
            this.m_buttonShowDependentObjects.ShowSettingsIndicator = false;
            this.m_buttonShowDependentObjects.Size = new System.Drawing.Size(290, 83);
            this.m_buttonShowDependentObjects.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonShowDependentObjects.TabIndex = 182;
            this.m_buttonShowDependentObjects.Text = "Dependend Objects";
            this.m_buttonShowDependentObjects.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonShowDependentObjects.TextAntiAlias = false;
            this.m_buttonShowDependentObjects.TextOffset = 0;
            this.m_buttonShowDependentObjects.UseOverline = false;
            this.m_buttonShowDependentObjects.UseRightLine = false;
            this.m_buttonShowDependentObjects.UseVisualStyleBackColor = false;
            this.m_buttonShowDependentObjects.Click += this.m_buttonShowDependentObjects_Click;
            this.m_buttonDelete.ActiveTextColor = false;
            this.m_buttonDelete.AdvancedMode = false;
            this.m_buttonDelete.AutoCheck = false;
            this.m_buttonDelete.AutoScaleIcon = false;
            this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDelete.Checked = false;
            this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Description = "";
            this.m_buttonDelete.DisabledIcon = (System.Drawing.Icon)null;
            this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Icon = (System.Drawing.Icon)null;
            this.m_buttonDelete.IconMouseDown = (System.Drawing.Icon)null;
            this.m_buttonDelete.IconMouseOver = (System.Drawing.Icon)null;
            this.m_buttonDelete.Id = (System.String)null;
            this.m_buttonDelete.IgnoreSkin = false;
            this.m_buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDelete.Location = new System.Drawing.Point(820, 21);
            this.m_buttonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.OneLine = false;
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowMenuIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(182, 75);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonDelete.TabIndex = 61;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = false;
            this.m_buttonDelete.Click += this.m_buttonDelete_Click;
            this.m_buttonEditShema.ActiveTextColor = false;
            this.m_buttonEditShema.AdvancedMode = false;
            this.m_buttonEditShema.AutoCheck = false;
            this.m_buttonEditShema.AutoScaleIcon = false;
            this.m_buttonEditShema.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonEditShema.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEditShema.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonEditShema.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEditShema.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEditShema.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEditShema.Checked = false;
            this.m_buttonEditShema.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEditShema.Description = "";
            this.m_buttonEditShema.DisabledIcon = (System.Drawing.Icon)null;
            this.m_buttonEditShema.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEditShema.Icon = (System.Drawing.Icon)null;
            this.m_buttonEditShema.IconMouseDown = (System.Drawing.Icon)null;
            this.m_buttonEditShema.IconMouseOver = (System.Drawing.Icon)null;
            this.m_buttonEditShema.Id = (System.String)null;
            this.m_buttonEditShema.IgnoreSkin = false;
            this.m_buttonEditShema.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonEditShema.Location = new System.Drawing.Point(628, 21);
            this.m_buttonEditShema.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonEditShema.Name = "m_buttonEditShema";
            this.m_buttonEditShema.OneLine = false;
            this.m_buttonEditShema.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEditShema.ShowDialogIndicator = false;
            this.m_buttonEditShema.ShowMenuIndicator = false;
            this.m_buttonEditShema.ShowSettingsIndicator = false;
            this.m_buttonEditShema.Size = new System.Drawing.Size(182, 75);
            this.m_buttonEditShema.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonEditShema.TabIndex = 60;
            this.m_buttonEditShema.Text = "Edit";
            this.m_buttonEditShema.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonEditShema.TextAntiAlias = false;
            this.m_buttonEditShema.TextOffset = 0;
            this.m_buttonEditShema.UseOverline = false;
            this.m_buttonEditShema.UseRightLine = false;
            this.m_buttonEditShema.UseVisualStyleBackColor = false;
            this.m_buttonEditShema.Click += this.m_buttonEditShema_Click;
            this.m_buttonAddSchema.ActiveTextColor = false;
            this.m_buttonAddSchema.AdvancedMode = false;
            this.m_buttonAddSchema.AutoCheck = false;
            this.m_buttonAddSchema.AutoScaleIcon = false;
            this.m_buttonAddSchema.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddSchema.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddSchema.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddSchema.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddSchema.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddSchema.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddSchema.Checked = false;
            this.m_buttonAddSchema.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddSchema.Description = "";
            this.m_buttonAddSchema.DisabledIcon = (System.Drawing.Icon)null;
            this.m_buttonAddSchema.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddSchema.Icon = (System.Drawing.Icon)null;
            this.m_buttonAddSchema.IconMouseDown = (System.Drawing.Icon)null;
            this.m_buttonAddSchema.IconMouseOver = (System.Drawing.Icon)null;
            this.m_buttonAddSchema.Id = (System.String)null;
            this.m_buttonAddSchema.IgnoreSkin = false;
            this.m_buttonAddSchema.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonAddSchema.Location = new System.Drawing.Point(432, 21);
            this.m_buttonAddSchema.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonAddSchema.Name = "m_buttonAddSchema";
            this.m_buttonAddSchema.OneLine = false;
            this.m_buttonAddSchema.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddSchema.ShowDialogIndicator = false;
            this.m_buttonAddSchema.ShowMenuIndicator = false;
            this.m_buttonAddSchema.ShowSettingsIndicator = false;
            this.m_buttonAddSchema.Size = new System.Drawing.Size(182, 75);
            this.m_buttonAddSchema.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonAddSchema.TabIndex = 59;
            this.m_buttonAddSchema.Text = "Add ";
            this.m_buttonAddSchema.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonAddSchema.TextAntiAlias = false;
            this.m_buttonAddSchema.TextOffset = 0;
            this.m_buttonAddSchema.UseOverline = false;
            this.m_buttonAddSchema.UseRightLine = false;
            this.m_buttonAddSchema.UseVisualStyleBackColor = false;
            this.m_buttonAddSchema.Click += this.m_buttonAddSchema_Click;
            this.m_textBoxQuickSearchIn.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_textBoxQuickSearchIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearchIn.Location = new System.Drawing.Point(23, 50);
            this.m_textBoxQuickSearchIn.Margin = new System.Windows.Forms.Padding(12);
            this.m_textBoxQuickSearchIn.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_textBoxQuickSearchIn.Name = "m_textBoxQuickSearchIn";
            this.m_textBoxQuickSearchIn.Size = new System.Drawing.Size(263, 38);
            this.m_textBoxQuickSearchIn.TabIndex = 49;
            this.m_labelQuickSearch.Location = new System.Drawing.Point(25, 14);
            this.m_labelQuickSearch.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelQuickSearch.Name = "m_labelQuickSearch";
            this.m_labelQuickSearch.Size = new System.Drawing.Size(261, 31);
            this.m_labelQuickSearch.TabIndex = 50;
            this.m_labelQuickSearch.Text = "Search:";
            this.m_labelQuickSearch.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.m_listViewSchemaItems.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewSchemaItems.AllowColumnReorder = false;
            this.m_listViewSchemaItems.AscendingSortedImg = (System.Drawing.Image)null;
            this.m_listViewSchemaItems.AutoFocusWhileDragItem = false;
            this.m_listViewSchemaItems.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewSchemaItems.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            // Right-clicking the schema list opens the Add, Merge, Copy, Paste, Delete and
            // Properties menu.
            this.m_listViewSchemaItems.ContextMenuStrip = this.m_contextMenuMaterialListView;
            this.m_listViewSchemaItems.CorruptImg = (System.Drawing.Image)null;
            this.m_listViewSchemaItems.DescendingSortedImg = (System.Drawing.Image)null;
            this.m_listViewSchemaItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewSchemaItems.EditMode = true;
            this.m_listViewSchemaItems.EnableAdvancedScrollbar = false;
            this.m_listViewSchemaItems.FullRowSelect = true;
            this.m_listViewSchemaItems.HideSelectionAdvanced = true;
            this.m_listViewSchemaItems.IsLastColumnFill = true;
            this.m_listViewSchemaItems.LabelEdit = false;
            this.m_listViewSchemaItems.LoadingImg = (System.Drawing.Image)null;
            this.m_listViewSchemaItems.Location = new System.Drawing.Point(0, 108);
            this.m_listViewSchemaItems.Margin = new System.Windows.Forms.Padding(6);
            // Multiple selection is what gives the delete loop and the merge more than one schema
            // to work on.
            this.m_listViewSchemaItems.MultiSelect = true;
            this.m_listViewSchemaItems.NAImg = (System.Drawing.Image)null;
            this.m_listViewSchemaItems.Name = "m_listViewSchemaItems";
            this.m_listViewSchemaItems.OverrideZoomingOnMouseWheel = false;
            this.m_listViewSchemaItems.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewSchemaItems.ShowAdvancedScrollbar = false;
            this.m_listViewSchemaItems.ShowItemText = true;
            this.m_listViewSchemaItems.ShowProgressBar = true;
            this.m_listViewSchemaItems.Size = new System.Drawing.Size(1390, 1200);
            this.m_listViewSchemaItems.SizeImageOfBothMode = new System.Drawing.Size(40, 40);
            this.m_listViewSchemaItems.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewSchemaItems.SortedColumn = -1;
            this.m_listViewSchemaItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewSchemaItems.TabIndex = 27;
            // Starts in Detail mode; InitializeControls later switches it to GridView through
            // SwitchViewMode(true).
            this.m_listViewSchemaItems.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Detail;
            // Selection changes refresh the dependent-objects panel when it is visible.
            this.m_listViewSchemaItems.SelectedIndexChanged += this.m_listViewSchemaItems_SelectedIndexChanged;
            this.m_contextMenuMaterialListView.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuMaterialListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.m_menuItemAddNewSchema, this.toolStripMenuItem2, this.m_menuItemMergeSchema, this.toolStripMenuItem3, this.m_menuItemCopy, this.m_menuItemPaste, this.m_menuItemDelete, this.toolStripMenuItem1, this.m_menuItemPropertis});
            this.m_contextMenuMaterialListView.Name = "m_contextMenuMaterialListView";
            this.m_contextMenuMaterialListView.Size = new System.Drawing.Size(278, 250);
            this.m_menuItemAddNewSchema.Name = "m_menuItemAddNewSchema";
            this.m_menuItemAddNewSchema.Size = new System.Drawing.Size(277, 38);
            this.m_menuItemAddNewSchema.Text = "Add New Schema";
            this.m_menuItemAddNewSchema.Click += this.m_menuItemAddNewSchema_Click;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(274, 6);
            this.m_menuItemMergeSchema.Name = "m_menuItemMergeSchema";
            this.m_menuItemMergeSchema.Size = new System.Drawing.Size(277, 38);
            this.m_menuItemMergeSchema.Text = "Merge Schema";
            this.m_menuItemMergeSchema.Click += this.m_menuItemMergeSchema_Click;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(274, 6);
            // Copy and Paste are disabled, and neither gets a Click handler here.
            this.m_menuItemCopy.Enabled = false;
            this.m_menuItemCopy.Name = "m_menuItemCopy";
            this.m_menuItemCopy.Size = new System.Drawing.Size(277, 38);
            this.m_menuItemCopy.Text = "Copy";
            this.m_menuItemPaste.Enabled = false;
            this.m_menuItemPaste.Name = "m_menuItemPaste";
            this.m_menuItemPaste.Size = new System.Drawing.Size(277, 38);
            this.m_menuItemPaste.Text = "Paste";
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.Size = new System.Drawing.Size(277, 38);
            this.m_menuItemDelete.Text = "Delete";
            this.m_menuItemDelete.Click += this.m_menuItemDelete_Click;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(274, 6);
            this.m_menuItemPropertis.Name = "m_menuItemPropertis";
            this.m_menuItemPropertis.Size = new System.Drawing.Size(277, 38);
            this.m_menuItemPropertis.Text = "Properties";
            this.m_menuItemPropertis.Click += this.m_menuItemPropertis_Click;
            this.m_panelRight.Controls.Add(this.m_drametroDependentObjectsListControl);
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRight.Location = new System.Drawing.Point(1394, 108);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(562, 1200);
            this.m_panelRight.TabIndex = 30;
            // The right panel and its splitter stay hidden until the dependent-objects toggle is
            // checked.
            this.m_panelRight.Visible = false;
            this.m_drametroDependentObjectsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_drametroDependentObjectsListControl.Location = new System.Drawing.Point(0, 0);
            this.m_drametroDependentObjectsListControl.Name = "m_drametroDependentObjectsListControl";
            this.m_drametroDependentObjectsListControl.Size = new System.Drawing.Size(562, 1200);
            this.m_drametroDependentObjectsListControl.TabIndex = 0;
            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(1390, 108);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(4, 1200);
            this.m_splitterRight.TabIndex = 31;
            this.m_splitterRight.TabStop = false;
            this.m_splitterRight.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12f, 25f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // WinForms docks children from the last added to the first: the top panel takes the
            // top, then the right panel and splitter take the right edge, and the list view fills
            // what is left.
            this.Controls.Add(this.m_listViewSchemaItems);
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_panelTop);
            this.Name = "DrametroOrderNumberSchemaListControl";
            this.Size = new System.Drawing.Size(1956, 1308);
            this.m_panelTop.ResumeLayout(false);
            this.m_contextMenuMaterialListView.ResumeLayout(false);
            this.m_panelRight.ResumeLayout(false);
            // Resuming layout here applies all the docking and sizes set above at once.
            this.ResumeLayout(false);
        }
}
}
