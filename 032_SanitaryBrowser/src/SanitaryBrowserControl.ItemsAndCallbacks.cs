/*
 * Fills in and refreshes the items of a WinForms list that browses sanitary and DRAMETRO objects,
 * and handles the control's sort, zoom, filter, size-range, quick-search, double-click and drag
 * callbacks. Connection flags and variation counts are looked up in the manufacturer or DRAMETRO
 * databases through lazily filled caches held in fields (per connection type, per brand for prices
 * and order-number schemas), which stay until those fields are reset. The UI callbacks mostly read
 * combo selections, reload objects through LoadSubCategory, LoadObjectType,
 * LoadSizeFilteredObjects or ApplyObjectFilters, and then rebuild the list with FillListView or
 * the hosted ObjectTypeViewer. baseSanitaryObjects holds a snapshot of the shown objects taken
 * after a category or type change, which the size filters use to rebuild the other range combos.
 * Several public events simply forward list, price and drag events to the owner.
 */
namespace SanitaryBrowser
{
    using Priteza.ElneNo;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Additional.SaniBrowser;
    using Priteza.Datamodel.Drametro;
    using Priteza.Datamodel.Drametro.Var;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Datamodel.Priteza.Datamodel.IDM;
    using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
    using Priteza.Datamodel.Sani;
    using Priteza.Framework;
    using Priteza.Framework.DB.Sani;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Sanitary;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.Util;
    using WPFControls.ObjectTypesViewer;
    using SaniObject = Priteza.Datamodel.Sani.SaniObject;
    using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
    using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    public partial class SanitaryBrowserControl : UserControl
    {
        #region Anschlüsse und Variationen
        /// <summary>
        /// Ermittelt die Anschlüsse und Variationen des Objekts eines Items.
        /// </summary>
        private void RefreshItemConnectionFlags(ref SanitaryListViewItem item)
        {
            // An item can carry either a SaniObjectData or an DrametroObjectData tag; each branch only
            // runs for its own type, so the connection flags come from whichever database backs
            // the tag. If the tag is neither, the flags stay as they were.
            SaniObjectData saniObjectData = item.Tag as SaniObjectData;
            if (saniObjectData != null)
            {
                SaniObject saniObject = saniObjectData.SaniObject;
                item.HasPinConnection = this.HasConnectionPoint(saniObject, ConnectionPointTypes.Pin);
                item.HasSocketConnection = this.HasConnectionPoint(saniObject, ConnectionPointTypes.Socket);
                item.HasWaterColdInConnection = this.HasConnectionPoint(saniObject, ConnectionPointTypes.WaterColdIn);
                item.HasWaterHotInConnection = this.HasConnectionPoint(saniObject, ConnectionPointTypes.WaterHotIn);
                item.HasWaterOutConnection = this.HasConnectionPoint(saniObject, ConnectionPointTypes.WaterOut);
                item.HasSnappingPoint = this.HasConnectionPoint(saniObject, ConnectionPointTypes.SnappingPoint);
                // The variation count comes from CountVariationsOfObject, which adds material
                // variation groups and geometry variation groups for the object's ID; size
                // variations are not counted on this branch, so CountSizeVariations keeps its
                // previous value.
                item.CountVariations = this.CountVariationsOfObject(saniObject);
            }

            DrametroObjectData drametroObjectData = item.Tag as DrametroObjectData;
            if (drametroObjectData != null)
            {
                DrametroObject drametroObject = drametroObjectData.DrametroObject;
                item.HasPinConnection = this.HasDrametroConnectionPoint(drametroObject, ConnectionPointTypes.Pin);
                item.HasSocketConnection = this.HasDrametroConnectionPoint(drametroObject, ConnectionPointTypes.Socket);
                item.HasWaterColdInConnection = this.HasDrametroConnectionPoint(drametroObject, ConnectionPointTypes.WaterColdIn);
                item.HasWaterHotInConnection = this.HasDrametroConnectionPoint(drametroObject, ConnectionPointTypes.WaterHotIn);
                item.HasWaterOutConnection = this.HasDrametroConnectionPoint(drametroObject, ConnectionPointTypes.WaterOut);
                item.HasSnappingPoint = this.HasDrametroConnectionPoint(drametroObject, ConnectionPointTypes.SnappingPoint);

                // These three flags are only queried in integration tool mode or developer mode;
                // in any other mode they keep whatever value the item already had.
                if (IntegrationToolMode || Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                {
                    item.IsNormalsRebuildObject = drametroObject.DB.NeedRebuildNormals(drametroObject.ID);
                    item.IsFlipNormalsAndFaces = drametroObject.DB.NeedFlipNormalsAndFaces(drametroObject.ID);
                    item.AllowDoubleSideObject = drametroObject.DB.AllowDoubleSide(drametroObject.ID);
                }

                // Two counters are built from the primary variation items: variationCount counts
                // properties that offer a real choice, sizeVariationCount counts geometry
                // transformation items.
                int variationCount = 0;
                int sizeVariationCount = 0;
                foreach (VariationPropertyItem variationItem in drametroObject.PrimaryVariationsItems)
                {
                    // A property with null values or a single value is no choice and is skipped;
                    // e.g. properties with 3, 1 and 2 values add 2 to variationCount.
                    if (variationItem.VariationProperty?.Values != null && variationItem.VariationProperty.Values.Count > 1)
                    {
                        variationCount++;
                    }
                    // This check is independent of the value count, so a geometry transformation
                    // item with two values adds 1 to both counters.
                    if (variationItem is GeometryTransformationVariationItem)
                    {
                        sizeVariationCount++;
                    }
                }
                // More than one PG in the scene object counts as one extra variation; e.g. 2
                // counted properties and 3 PGs give CountVariations = 3.
                if (drametroObject.SceneObject.PGs.Count > 1)
                {
                    variationCount++;
                }

                item.CountVariations = variationCount;
                item.CountSizeVariations = sizeVariationCount;
            }
        }

        /// <summary>
        /// Liefert die Anzahl der Material- und Geometrievariationen eines Objekts.
        /// </summary>
        private int CountVariationsOfObject(SaniObject saniObject)
        {
            // The result is the number of material variation groups listed for the object plus the
            // geometry-group number stored for it; an object in neither dictionary yields 0.
            int count = 0;
            // Both dictionaries are loaded together from the manufacturer database of the object
            // passed in, and only while either field is null; afterwards every call reuses them
            // for all objects.
            if (this.connectedObjectIds == null || this.parentIds == null)
            {
                SaniManufacturerDBManager manager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
                this.connectedObjectIds = manager.GetObjectIDsWithMaterialVariationGroups();
                this.parentIds = manager.GetObjectIDsWithGeometryVariationGroups();
            }
            if (this.connectedObjectIds.ContainsKey(saniObject.ObjectID))
            {
                count += this.connectedObjectIds[saniObject.ObjectID].Count;
            }
            if (this.parentIds.ContainsKey(saniObject.ObjectID))
            {
                // The geometry dictionary stores a value per object ID that is cast to int and
                // added directly, e.g. 2 material groups and a stored 3 give 5.
                count += (int)this.parentIds[saniObject.ObjectID];
            }
            return count;
        }

        /// <summary>
        /// Answers whether the sanitary object's ID is in the cached list of objects having the
        /// given connection point type; false when no database is available.
        /// </summary>
        private bool HasConnectionPoint(SaniObject saniObject, ConnectionPointTypes connectionType)
        {
            // The list comes from GetConnectedObjectIds, so repeated calls for the same connection
            // type hit the cache and do not touch the database again.
            List<uint> objectIds = this.GetConnectedObjectIds(connectionType);
            if (objectIds == null)
            {
                return false;
            }
            return objectIds.Contains(saniObject.ObjectID);
        }

        /// <summary>
        /// Same test for DRAMETRO objects, using string IDs; false when the database has no
        /// additional info database or the query failed.
        /// </summary>
        private bool HasDrametroConnectionPoint(DrametroObject drametroObject, ConnectionPointTypes connectionType)
        {
            List<string> objectIds = this.GetCachedDrametroConnectionIds(drametroObject.DB, connectionType);
            if (objectIds == null)
            {
                return false;
            }
            return objectIds.Contains(drametroObject.ID);
        }

        private List<uint> GetConnectedObjectIds(ConnectionPointTypes connectionType)
        {
            // The database of the current series, when one is set, takes precedence over
            // CurrentDatabase; null is returned only when neither yields a database.
            ISanitaryDatabase database = CurrentDatabase;
            if (CurrentSeries != null)
            {
                database = CurrentSeries.Database;
            }
            if (database == null)
            {
                return null;
            }
            // Each connection type is loaded once and then cached in connectionPointIds,
            // regardless of which database supplied it.
            if (!this.connectionPointIds.ContainsKey(connectionType))
            {
                this.connectionPointIds.Add(connectionType, this.LoadConnectedObjectIds(database, connectionType));
            }
            return this.connectionPointIds[connectionType];
        }

        private List<uint> LoadConnectedObjectIds(ISanitaryDatabase database, ConnectionPointTypes connectionType)
        {
            // The manufacturer manager is looked up by the database's brand ID; when none exists
            // an empty list is returned and cached, so every later test for that type is false.
            SaniManufacturerDBManager manager = SaniDBManager.Instance.GetManufacturerDBManager(database.BrandID);
            if (manager == null)
            {
                return new List<uint>();
            }
            return manager.GetObjectIdWithConnection(ObjectConnectionTypes.ConnectionPoint, connectionType);
        }

        private List<string> GetCachedDrametroConnectionIds(IDrametroDB database, ConnectionPointTypes connectionType)
        {
            // Returning null here is not cached, so the additional-info check is repeated on every
            // call.
            if (!database.HasAdditionaInfoDB)
            {
                return null;
            }
            if (!this.connectionPointNames.ContainsKey(connectionType))
            {
                // Like the sanitary cache, this one is keyed only by connection type. The first
                // database queried decides the result for all later DRAMETRO objects.
                this.connectionPointNames.Add(connectionType, this.QueryDrametroConnectionIds(database, connectionType));
            }
            return this.connectionPointNames[connectionType];
        }

        private List<string> QueryDrametroConnectionIds(IDrametroDB database, ConnectionPointTypes connectionType)
        {
            try
            {
                // On failure the error is reported and null is returned, and the caller caches
                // that null, so that connection type then reads as absent for every DRAMETRO
                // object.
                return database.GetObjectsIdWithConnection(connectionType);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SanitaryBrowserForm: OnButtonShowExtendedInfoClick", ex);
            }
            return null;
        }
        #endregion

        #region Polygonanzahl
        /// <summary>
        /// Only holds the flag; setting it directly does not change the developer column,
        /// SetPolygonsCountVisible does both.
        /// </summary>
        public bool ShowPolygonsCount
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps ShowPolygonsCount and the visibility of developerColumn in step.
        /// </summary>
        public void SetPolygonsCountVisible(bool visible)
        {
            this.ShowPolygonsCount = visible;
            developerColumn.Visible = visible;
        }
        #endregion

        #region Preisverwaltung
        /// <summary>
        /// Setzt den Cache der Bestellnummern und Preise zurück.
        /// </summary>
        private void ClearCaches()
        {
            // Setting both caches to null makes HasMultipleOrderNumbers and GetSaniPrice recreate
            // them and reload each brand from its database on next use.
            this.orderNumberSchemas = null;
            this.saniPrices = null;
        }

        /// <summary>
        /// Returns true only when the cached schemas for the object's brand list more than one
        /// order number schema for its object ID.
        /// </summary>
        private bool HasMultipleOrderNumbers(ISanitary sanitaryObject)
        {
            if (this.orderNumberSchemas == null)
            {
                this.orderNumberSchemas = new Dictionary<string, Dictionary<string, List<OrderNumberSchema>>>();
            }
            // Schemas are loaded once per brand ID and only for SaniObjectData; for other
            // ISanitary types nothing is cached and the method ends with false.
            if (!this.orderNumberSchemas.ContainsKey(sanitaryObject.BrandID))
            {
                SaniObjectData saniObjectData = sanitaryObject as SaniObjectData;

                if (saniObjectData != null)
                {
                    SaniManufacturerDBManager manager = SaniDBManager.Instance.GetManufacturerDBManager(saniObjectData.SaniObject.DBInfo);
                    try
                    {
                        // The connection is opened around GetAllOrderNumberSchema and closed in
                        // finally even when the load fails.
                        manager.OpenConnection();

                        Dictionary<string, List<OrderNumberSchema>> schemas = manager.GetAllOrderNumberSchema();
                        this.orderNumberSchemas.Add(sanitaryObject.BrandID, schemas);
                    }
                    catch { }
                    finally
                    {
                        manager.CloseConnection();
                    }
                }
            }
            if (this.orderNumberSchemas.ContainsKey(sanitaryObject.BrandID))
            {
                // Lookup is brand, then object ID; e.g. brand "B", object "12" with two schemas
                // returns true, with one returns false.
                if (this.orderNumberSchemas[sanitaryObject.BrandID].ContainsKey(sanitaryObject.ObjectID))
                {
                    if (this.orderNumberSchemas[sanitaryObject.BrandID][sanitaryObject.ObjectID].Count > 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the price of the object's object ID and order number in the brand's price list;
        /// 0 means no price was found.
        /// </summary>
        private double GetSaniPrice(ISanitary sanitaryObject)
        {
            if (this.saniPrices == null)
            {
                this.saniPrices = new Dictionary<string, List<SaniPrice>>();
            }

            // Prices are loaded once per brand ID, again only when the object is SaniObjectData;
            // unlike the order-number path, no exception is caught here.
            if (!this.saniPrices.ContainsKey(sanitaryObject.BrandID))
            {
                SaniObjectData saniObjectData = sanitaryObject as SaniObjectData;

                if (saniObjectData != null)
                {
                    SaniManufacturerDBManager manager = SaniDBManager.Instance.GetManufacturerDBManager(saniObjectData.SaniObject.DBInfo);
                    List<SaniPrice> prices = manager.GetPrices();

                    this.saniPrices.Add(sanitaryObject.BrandID, prices);
                }
            }

            if (this.saniPrices.ContainsKey(sanitaryObject.BrandID))
            {
                // Linear search over all prices of the brand; the first entry whose SaniObjectID,
                // turned into a string, equals ObjectID and whose OrderNumber matches wins.
                foreach (SaniPrice price in this.saniPrices[sanitaryObject.BrandID])
                {
                    if (price.SaniObjectID.ToString() == sanitaryObject.ObjectID && price.OrderNumber == sanitaryObject.OrderNumber)
                    {
                        return price.Price;
                    }
                }
            }

            return 0;
        }
        #endregion
        #region Hilfsfunktionen
        /// <summary>
        /// Konvertiert einen Wert in Millimeter in Text mit Einheit.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string FormatLength(double value)
        {
            string text;
            // In feet the converted number is returned without a unit suffix; every other
            // measurement system gets whole millimetres with " mm".
            switch (Get.CurrentMeasurementSystem)
            {
                case Unit.MeasurementSystem.Feet:
                    text = Unit.ConvertMillimetersToFeet(value).ToString();
                    break;
                default:
                    // Math.Round with no mode rounds halves to the even integer, e.g. 1234.6 gives
                    // "1235 mm" and 1234.5 gives "1234 mm".
                    text = Math.Round(value, 0) + " mm";
                    break;
            }

            return text;
        }

        /// <summary>
        /// Entfernt die Objekte aus den Listen.
        /// </summary>
        /// <param name="sanitaryObjects"></param>
        private void RemoveSanitaryObjects(List<ISanitary> sanitaryObjects)
        {
            // Each object is removed from the full list and the shown list, and from the filtered
            // list only when a filter list exists; List.Remove drops only the first match, so
            // duplicates in SanitaryObjects need one call each.
            foreach (ISanitary iss in sanitaryObjects)
            {
               this.SanitaryObjects.Remove(iss);
               this.SanitaryObjectsToShow.Remove(iss);
                if (this.FilteredSanitaryObjects != null)
                {
                    this.FilteredSanitaryObjects.Remove(iss);
                }
            }
        }
        #endregion
        #region Thumbnails
        /// <summary>
        /// Aktualisiert die Icons der selektierten Items im ImageListView.
        /// </summary>
        public void RefreshSelectedItems()
        {
            // When the ObjectTypeViewer host is shown, the whole viewer is refilled from the shown
            // objects and the list view is not touched.
            if (this.listHost.Visible)
            {
                this.FillObjectTypeViewer(this.SanitaryObjectsToShow);
                return;
            }

            // Each selected item gets its thumbnail file name again; items whose tag is not an
            // ISanitary keep their old image.
            foreach (SanitaryListViewItem s in this.objectView.SelectedItems)
            {
                ISanitary sanitaryObject = s.Tag as ISanitary;

                if (sanitaryObject != null)
                {
                    s.SetImageFileName(sanitaryObject.ThumbnailFileName);
                }
                // Columns are refilled from the object only in the non-Details view modes.
                if (this.objectView.ViewMode != ImageListViewMode.Details)
                {
                    GridColumnManager.FillListItem(s, sanitaryObject);
                }
                this.objectView.RefreshSingleItem(s, false, false);
            }
            // One Invalidate after the loop repaints the list once for all refreshed items.
            this.objectView.Invalidate();
        }

        /// <summary>
        /// Aktualisiert bzw. erzeugt ein Thumbnail für das selektierte Item.
        /// Dies wird in der Regel nach dem Erstellen oder Ändern eines Thumbnails aufgerufen.
        /// </summary>
        /// <param name="image"></param>
        public void SetImageForSelection(Image image)
        {
            if (this.listHost.Visible)
            {
                this.FillObjectTypeViewer(this.SanitaryObjectsToShow);
                return;
            }

            // The loop breaks after the first pass, so only the first selected item gets the new
            // image, description and columns.
            foreach (SanitaryListViewItem item in this.objectView.SelectedItems)
            {
                item.SetImage(image);

                ISanitary sanitaryObject = item.Tag as ISanitary;
                if (sanitaryObject != null)
                {
                    // The text is rebuilt from the object because creating or changing a thumbnail
                    // goes together with refreshing its description and grid columns.
                    item.Text = SanitaryDescriptionHelper.CreateDescription(sanitaryObject);
                    GridColumnManager.FillListItem(item, sanitaryObject);
                }
                this.objectView.RefreshItem(item);

                break;
            }
            this.objectView.Invalidate();
        }

        /// <summary>
        /// Setzt das Bild eines Items.
        /// </summary>
        public void SetItemImage(Image image, SanitaryListViewItem item)
        {
            // A null item is ignored, so callers may pass the result of FindItemByObject without
            // checking it.
            if (item == null)
            {
                return;
            }

            item.SetImage(image);

            ISanitary sanitaryObject = item.Tag as ISanitary;
            if (sanitaryObject != null)
            {
                item.Text = SanitaryDescriptionHelper.CreateDescription(sanitaryObject);
                GridColumnManager.FillListItem(item, sanitaryObject);
            }
            // Unlike the other refresh paths, this one passes true as the first flag to
            // RefreshSingleItem.
            this.objectView.RefreshSingleItem(item, true, false);
            this.objectView.Invalidate();
        }

        public void RefreshListItem(SanitaryListViewItem item)
        {
            this.objectView.RefreshSingleItem(item, false, false);
            this.objectView.Invalidate();
        }

        /// <summary>
        /// Returns a new list, so callers can change it without affecting the view; the foreach
        /// casts every item to SanitaryListViewItem.
        /// </summary>
        public List<SanitaryListViewItem> GetAllItems()
        {
            List<SanitaryListViewItem> items = new List<SanitaryListViewItem>();
            foreach (SanitaryListViewItem s in this.objectView.Items)
            {
                items.Add(s);
            }
            return items;
        }

        public SanitaryListViewItem FindItemByObject(ISanitary sanitaryObject)
        {
            foreach (ImageListViewItem s in this.objectView.Items)
            {
                // Tag is an object, so == compares references: the item must carry this very
                // instance, not an equal one; the first match is returned, or null.
                if (s.Tag == sanitaryObject)
                {
                    return s as SanitaryListViewItem;
                }
            }
            return null;
        }
        #endregion
        #region Callbacks Textboxen,Combos und Buttons
        #region Sortierung und Gruppierung
        private void OnSortChanged(object sender, EventArgs e)
        {
            // Sorting by column only reacts while prices are shown and not while the list is being
            // filled, so FillListView's own changes don't start another fill.
            if (!this.showPrices)
            {
                return;
            }
            if (this.IsFillingListView)
            {
                return;
            }

            using (new WaitCursor())
            {
                int selectedIndex = this.mainTabs.SelectedIndex;

                DataGridViewColumn sortedColumn = this.objectView.GetColumn(this.objectView.SortedColumn);

                // If SortByColumn accepts the grid's sorted column, the list is refilled with the
                // current tab index and false as last flag; otherwise with true and a tab index of
                // -1 turned into 0.
                if (this.SortByColumn(sortedColumn, false))
                {
                    this.FillListView(false, selectedIndex, false);
                }
                else
                {
                    if (selectedIndex == -1)
                    {
                        selectedIndex = 0;
                    }

                    this.FillListView(false, selectedIndex, true);
                }
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn der Benutzer eine andere Anzeigen Option wählt.
        /// </summary>
        private void OnSortModeChanged(object sender, EventArgs e)
        {
            // Nothing happens while filtering is not allowed, so changes to the sort combo during
            // setup are ignored.
            if (!this.allowFiltering)
            {
                return;
            }

            string selectedText = this.sortComboBox.SelectedItem as string;
            // ORDER_NUMBER is the fallback, used also when the selected text matches none of the
            // known captions or the selection is not a string.
            SortedModes sortedMode = SortedModes.ORDER_NUMBER;

            if (selectedText == FrameworkStrings.ORDER_NUMBER)
            {
                sortedMode = SortedModes.ORDER_NUMBER;
            }
            else if (selectedText == FrameworkStrings.ARGEOBJECT_SERIES)
            {
                sortedMode = SortedModes.DRAMETRO;
            }
            else if (selectedText == DrametroResourceStrings.NEWLY_ADDED)
            {
                sortedMode = SortedModes.NEWLY_ADDED;
            }
            else if (selectedText == FrameworkStrings.DESCRIPTION)
            {
                sortedMode = SortedModes.DESCRIPTION;
            }
            else if (selectedText == FrameworkStrings.TYPE)
            {
                sortedMode = SortedModes.TYPE;
            }
            else if (selectedText == FrameworkStrings.PRICE)
            {
                sortedMode = SortedModes.PRICE;
            }
            else if (selectedText == DrametroResourceStrings.GROUP_TYPE)
            {
                sortedMode = SortedModes.GROUP;
            }

            // The chosen mode is stored as kitchen sort mode in collapsed state and as sanitary
            // sort mode otherwise, then the list is refilled from index 0.
            if (this.collapsedState)
            {
                Get.PritezaSettings.KitchenSortedMode = sortedMode;
            }
            else
            {
                Get.PritezaSettings.SanitarySortedMode = sortedMode;
            }
            this.FillListView(true, 0, true);
        }
        #endregion

        /// <summary>
        /// Aktualisiert die Zoom-Buttons und speichert die Thumbnail-Größe.
        /// </summary>
        private void UpdateZoomButtons()
        {
            using (new WaitCursor())
            {
                // Next is enabled by the ability to zoom in and Previous by the ability to zoom
                // out, so the buttons follow the list view's zoom limits.
                this.scrollNextButton.Enabled = this.objectView.EnabledZoomIn;
                this.scrollPrevButton.Enabled = this.objectView.EnabledZoomOut;

                // The current thumbnail sizes are saved in the module properties, and the list is
                // refilled only while the ObjectTypeViewer host is hidden.
                ModuleProperties.Instance.CurrentThumbSize = this.objectView.LargeImgList.ImageSize;
                ModuleProperties.Instance.CurrentBothModeThumbSize = this.objectView.SizeImageOfBothMode;

                if (!this.listHost.Visible)
                {
                    this.FillListView(false, this.mainTabs.SelectedIndex, true);
                }
            }
        }

        private void OnZoomInClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // The list view always zooms; the hosted viewer is zoomed as well only while its
                // host is visible, and its child must be an ObjectTypeViewer for the cast to hold.
                this.objectView.ZoomIn();

                // Auch den ObjectTypeViewer entsprechend einstellen
                if (this.listHost.Visible)
                {
                    ((ObjectTypeViewer)this.listHost.Child).ZoomIn();
                }
            }
        }

        private void OnZoomOutClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Mirror of OnZoomInClick for zooming out.
                this.objectView.ZoomOut();

                // Auch den ObjectTypeViewer entsprechend einstellen
                if (this.listHost.Visible)
                {
                    ((ObjectTypeViewer)this.listHost.Child).ZoomOut();
                }
            }
        }

        private void OnToggleFiltersClick(object sender, EventArgs e)
        {
            // Toggles from the panel's current visibility, so the button and the panel stay in
            // step.
            this.SetFiltersPanelVisible(!this.contentPanel.Visible);
        }

        /// <summary>
        /// Wird aufgerufen, wenn der Benutzer eine andere Objektgruppe auswählt.
        /// </summary>
        private void OnSubCategoryChanged(object sender, EventArgs e)
        {
            // With no selection both remembered choices are cleared and a null subcategory is
            // loaded; baseSanitaryObjects is not updated on this path.
            if (this.objectTypeComboBox.SelectedItem == null)
            {
                this.selectedSubCategory = null;
                this.selectedObjectType = null;

                this.LoadSubCategory((SanitarySubCategory)null, true);
                return;
            }

            SanitarySubCategory subCategory = this.objectTypeComboBox.SelectedItem as SanitarySubCategory;

            this.selectedSubCategory = subCategory;

            this.LoadSubCategory(subCategory, true);

            // The snapshot is a copy taken after loading, so later size filters on
            // SanitaryObjectsToShow do not change the base the range combos are rebuilt from.
            this.baseSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);
        }

        /// <summary>
        /// Der gewünschte Objekttyp wurde ausgewählt.
        /// </summary>
        private void OnObjectTypeChanged(object sender, EventArgs e)
        {
            this.selectedObjectType = this.objectTypeCombo.SelectedItem as SanitaryObjectType;

            // The remembered subcategory takes precedence over the combo's current item; the combo
            // is used only when none is remembered.
            SanitarySubCategory subCategory = (this.selectedSubCategory != null ? this.selectedSubCategory : this.objectTypeComboBox.SelectedItem as SanitarySubCategory);

            // A selected type loads that type within the subcategory; clearing the type falls back
            // to the whole subcategory.
            if (this.objectTypeCombo.SelectedItem != null)
            {
                SanitaryObjectType objectType = this.objectTypeCombo.SelectedItem as SanitaryObjectType;

                this.LoadObjectType(subCategory, objectType, true);
            }
            else
            {
                this.LoadSubCategory(subCategory, true);
            }

            this.baseSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);
        }

        private void OnFirstSizeClick(object sender, EventArgs e)
        {
            // The size handlers do nothing while isInitialized is false, which lets code set the
            // size combos without running a filter.
            if (!this.isInitialized)
            {
                return;
            }

            this.ApplySizeFilter(SanitarySizeTypes.Width);
        }

        private void OnSecondSizeClick(object sender, EventArgs e)
        {
            if (!this.isInitialized)
            {
                return;
            }

            this.ApplySizeFilter(SanitarySizeTypes.Depth);
        }

        private void OnThirdSizeClick(object sender, EventArgs e)
        {
            if (!this.isInitialized)
            {
                return;
            }

            this.ApplySizeFilter(SanitarySizeTypes.Height);
        }

        /// <summary>
        /// Filters the objects by the selected width, depth and height ranges, then rebuilds the
        /// other two range combos to fit the result.
        /// </summary>
        private void ApplySizeFilter(SanitarySizeTypes sizeType)
        {
            SanitarySubCategory subCategory = this.objectTypeComboBox.SelectedItem as SanitarySubCategory;
            SanitaryObjectType objectType = this.objectTypeCombo.SelectedItem as SanitaryObjectType;

            SanitaryObjectSizeRange widthRange = this.firstSizeComboBox.SelectedItem as SanitaryObjectSizeRange;
            SanitaryObjectSizeRange depthRange = this.filteredRangeComboBox.SelectedItem as SanitaryObjectSizeRange;
            SanitaryObjectSizeRange heightRange = this.heightRangeComboBox.SelectedItem as SanitaryObjectSizeRange;

            // With IDM selected the filters run through ApplyObjectFilters; otherwise the objects
            // are reloaded from subcategory, type and the three ranges.
            if (this.IsIdmSelected)
            {
                this.ApplyObjectFilters();
            }
            else
            {
                this.LoadSizeFilteredObjects(subCategory, objectType, widthRange, depthRange, heightRange);
            }

            // When the changed range was cleared (null), the other combos are rebuilt from
            // baseSanitaryObjects; when a range is set, null is passed instead, e.g. a chosen
            // width rebuilds depth and height with null.
            switch (sizeType)
            {
                case SanitarySizeTypes.Width:
                    if (widthRange == null)
                    {
                        this.LoadSecondSizeRanges(subCategory, depthRange, this.baseSanitaryObjects);
                        this.UpdateSizeRangeChoices(subCategory, heightRange, this.baseSanitaryObjects);
                    }
                    else
                    {
                        this.LoadSecondSizeRanges(subCategory, depthRange, null);
                        this.UpdateSizeRangeChoices(subCategory, heightRange, null);
                    }
                    break;
                case SanitarySizeTypes.Depth:
                    if (depthRange == null)
                    {
                        this.LoadFirstSizeRanges(subCategory, widthRange, this.baseSanitaryObjects);
                        this.UpdateSizeRangeChoices(subCategory, heightRange, this.baseSanitaryObjects);
                    }
                    else
                    {
                        this.LoadFirstSizeRanges(subCategory, widthRange, null);
                        this.UpdateSizeRangeChoices(subCategory, heightRange, null);
                    }
                    break;
                case SanitarySizeTypes.Height:
                    if (heightRange == null)
                    {
                        this.LoadFirstSizeRanges(subCategory, widthRange, this.baseSanitaryObjects);
                        this.LoadSecondSizeRanges(subCategory, depthRange, this.baseSanitaryObjects);
                    }
                    else
                    {
                        this.LoadFirstSizeRanges(subCategory, widthRange, null);
                        this.LoadSecondSizeRanges(subCategory, depthRange, null);
                    }
                    break;
            }
        }
        #endregion

        private void SetFiltersPanelVisible(bool visible)
        {
            // The button's checked state, the panel and the stored module property are all set
            // from the same flag so they do not drift apart.
            this.clearFilterButton.Checked = visible;
            this.contentPanel.Visible = visible;
            ModuleProperties.Instance.ShowFiltersPanel = visible;

            if (!visible)
            {
                this.clearFilterButton.Icon = Get.SkinManager.GetIconById("Main\\Filter2.ico", 32);
                this.clearFilterButton.Text = DrametroResourceStrings.SHOW_FILTERS;
            }
            else
            {
                // Update repaints the now-visible panel at once, before the subcategories are
                // refreshed and the button gets the hide-filters icon and text.
                this.contentPanel.Update();
                this.clearFilterButton.Icon = Get.SkinManager.GetIconById("Main\\NoFilter2.ico", 32);
                this.clearFilterButton.Text = DrametroResourceStrings.HIDE_FILTERS;

                this.RefreshSubCategories();
            }
        }

        #region Callbacks ListView
        /// <summary>
        /// A cell was updated.
        /// </summary>
        private void RaiseCellValueChanged(ImageListViewItem item, DataGridViewColumn column, object value)
        {
            if (item == null)
            {
                return;
            }
            // The changed item is wrapped and kept in CurrentChengedListViewItem so
            // RefreshChangedItem can redraw it after observers have handled the change.
            this.CurrentChengedListViewItem = new SanitaryListViewItem(item);

            // Observers receive the column header text, the new value and the object; the object
            // is null when the tag is not an ISanitary, and column must not be null.
            ISanitary sanitaryObject = item.Tag as ISanitary;

            // Event for observers
            if (this.CellValueChanged != null)
            {
                this.CellValueChanged(column.HeaderText, value, sanitaryObject);
            }
        }
        /// <summary>
        /// The Price was updated.
        /// </summary>
        public void RefreshChangedItem()
        {
            // Nothing happens before any cell has changed, since the field is still null then.
            if (this.CurrentChengedListViewItem != null)
            {
                this.objectView.RefreshItem(this.CurrentChengedListViewItem);
            }
        }

        public void EditSelectedItem()
        {
            // Only the first selected item is refilled from its object and refreshed before
            // editing ends; with no selection the call does nothing.
            if (this.objectView.SelectedItems.Count == 0)
            {
                return;
            }

            SanitaryListViewItem item = this.objectView.SelectedItems[0] as SanitaryListViewItem;
            ISanitary sanitaryObject = item.Tag as ISanitary;

            GridColumnManager.FillListItem(item, sanitaryObject);
            this.objectView.RefreshItem(item);
            this.objectView.EndEdit();
        }

        /// <summary>
        /// The mouse has been double clicked.
        /// </summary>
        private void OnItemDoubleClick(object sender, EventArgs e)
        {
            // Item double clicks are only forwarded in Details mode; in other modes the click is
            // ignored here.
            if (this.objectView.ViewMode != ImageListViewMode.Details)
            {
                return;
            }

            if (this.DoubleClick != null)
            {
                this.DoubleClick(sender, e);
            }
        }

        private void OnCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The grid column index is reduced by one before reading objectView.Columns, e.g.
            // ColumnIndex 3 reads Columns[2]; grid column 0 gives -1 and always raises
            // DoubleClick.
            int columnIndex = e.ColumnIndex;

            columnIndex--;

            if (columnIndex < 0 || this.objectView.Columns[columnIndex].Text != FrameworkStrings.PRICE)
            {
                if (this.DoubleClick != null)
                {
                    this.DoubleClick(sender, e);
                }
            }
            else
            {
                // A price column does not raise DoubleClick but starts a background thread that
                // raises PriceDoubleClick later; the thread does not keep the process alive.
                Thread thread = new Thread(this.RaisePriceDoubleClickDelayed);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void RaisePriceDoubleClickDelayed()
        {
            // After a 100 ms wait, BeginInvoke posts the event to the control's UI thread, so
            // handlers run there and after the current double-click handling has returned.
            Thread.Sleep(100);

            this.BeginInvoke(new Action(() =>
            {
                if (this.PriceDoubleClick != null)
                {
                    this.PriceDoubleClick(this, new EventArgs());
                }
            }
        ));
        }
        #endregion

        #region Anzeige der Preise
        /// <summary>
        /// Preise export
        /// </summary>
        private void OnExportPriceClick(object sender, EventArgs e)
        {
            if (this.ButtonExportPriceClick != null)
            {
                // Export passes the control and the currently shown objects, not the full list;
                // import forwards the original sender and arguments unchanged.
                this.ButtonExportPriceClick(this, this.SanitaryObjectsToShow);
            }
        }

        private void OnImportPriceClick(object sender, EventArgs e)
        {
            if (this.ButtonImportPriceClick != null)
            {
                this.ButtonImportPriceClick(sender, e);
            }
        }
        #endregion
        #region Drag & Drop handling

        /// <summary>
        /// Begin Drag
        /// </summary>
        public void StartDrag(object data, DragDropEffects effects)
        {
            // The drag starts from the list view, and DoDragDrop does not return until the drag
            // operation ends.
            this.objectView.DoDragDrop(data, effects);
        }
        #endregion
        #region Quicksearch
        // Dissable QuickSearch
        private void ClearSearchText()
        {
            // The flag makes OnSearchTextChanged ignore the cleared text, and finally resets it
            // even if setting the text throws.
            try
            {
                this.DissableQuickSearch = true;
                this.searchBox.Text = "";
            }
            finally
            {
                this.DissableQuickSearch = false;
            }
        }

        private bool DissableQuickSearch
        {
            get;
            set;
        }

        /// <summary>
        /// QuickSearch.
        /// </summary>
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Search runs only when not suppressed by ClearSearchText and while the filter panel
            // is visible.
            if (this.DissableQuickSearch)
            {
                return;
            }

            if (!this.contentPanel.Visible)
            {
                return;
            }

            using (new WaitCursor())
            {
                this.RunQuickSearch();

                // Focus goes back to the search box after the search so further typing lands
                // there.
                this.searchBox.Focus();
            }
        }

        /// <summary>
        /// Liefert alle Sanitärobjekte.
        /// </summary>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects()
        {
            // The control's own list is returned, not a copy; changes by the caller change the
            // control's data.
            return this.SanitaryObjects;
        }
        #endregion

        #region Idm
        /// <summary>
        /// Fills the option and size filter combos from the IDM furniture behind the object and
        /// applies the filters, but only in IDM mode.
        /// </summary>
        public void ApplyIdmDimensions(ISanitary sanitaryObject)
        {
            IDMObject idmFurniture = null;

            if (sanitaryObject != null)
            {
                IDMObjectData idmObjectData = sanitaryObject.GetIDMObjectData();
                if (idmObjectData != null)
                {
                    idmFurniture = idmObjectData.IDMObject;
                }
            }

            // Nothing is changed when there is no IDM data, IDM is not selected, the type is a
            // plinth or front plate, or any carcase dimension is 0.
            if (idmFurniture == null || !this.IsIdmSelected)
            {
                return;
            }

            if (idmFurniture.BaseType == IDMTypeKeys.IDM_PLINTH ||
                idmFurniture.BaseType == IDMTypeKeys.IDM_FRONT_PLATE)
            {
                return;
            }

            double carcaseHeight = idmFurniture.GetCarcaseHeight();
            double carcaseThickness = idmFurniture.GetCarcaseThickness();
            double carcaseWidth = idmFurniture.GetCarcaseWidth();

            if (carcaseHeight == 0 || carcaseThickness == 0 || carcaseWidth == 0)
            {
                return;
            }

            List<object> options = new List<object>();
            foreach (IDMOption option in SanitaryOptionCollector.Options)
            {
                options.Add(new FilterItem(option.OptionKey, option.Name, option));
            }
            // Options are sorted by text with culture-aware string.Compare, then the plain "all
            // types" string is put first, ahead of all FilterItem entries.
            options.Sort(delegate(object a, object b)
            {
                FilterItem first = a as FilterItem;
                FilterItem second = b as FilterItem;
                int cmp = string.Compare(first.Text, second.Text);

                return cmp;
            });
            options.Insert(0, DrametroResourceStrings.ALL_TYPES);

            // The preselected option is the variation ID stored under key "1"; when absent the
            // empty string matches no FilterItem and the selection stays as it was.
            string selectedOptionId = "";
            if (idmFurniture.SelectedVariationIDs.ContainsKey(1.ToString()))
            {
                selectedOptionId = idmFurniture.SelectedVariationIDs[1.ToString()];
            }

            this.RefillComboBox(this.filterComboBox, options);

            foreach (object item in this.filterComboBox.Items)
            {
                FilterItem filterItem = item as FilterItem;
                if (filterItem != null && filterItem.StringID == selectedOptionId)
                {
                    // isInitialized is cleared while the index is set, so handlers that check it,
                    // such as the size click handlers, do nothing meanwhile.
                    this.isInitialized = false;
                    this.filterComboBox.SelectedIndex = this.filterComboBox.Items.IndexOf(item);
                    this.isInitialized = true;
                    break;
                }
            }

            // The dimensions are cast to uint, which drops fractions, e.g. a height of 599.9
            // selects or adds the range for 599.
            this.FillSizeCombo((uint)carcaseHeight, this.heightSizeRanges, this.heightRangeComboBox, SanitarySizeTypes.Height);
            this.FillSizeCombo((uint)carcaseThickness, this.filteredSizeRanges, this.filteredRangeComboBox, SanitarySizeTypes.Depth);
            this.FillSizeCombo((uint)carcaseWidth, this.firstSizeRanges, this.firstSizeComboBox, SanitarySizeTypes.Width);

            this.ApplyObjectFilters();
        }

        private void FillSizeCombo(uint size, List<SanitaryObjectSizeRange> ranges, ComboBoxEx comboBox, SanitarySizeTypes sizeType)
        {
            // The combo is refilled only when a range list is given; otherwise its current items
            // are searched as they are.
            if (ranges != null)
            {
                this.RefillComboBox(comboBox, ranges.Cast<object>().ToList());
            }

            SanitaryObjectSizeRange matchingRange = null;
            foreach (object item in comboBox.Items)
            {
                SanitaryObjectSizeRange range = item as SanitaryObjectSizeRange;
                // Only single-value ranges equal to the size count, and the last match wins; e.g.
                // size 600 selects an existing single-value 600 range.
                if (range.OneValue && range.MinValue == size)
                {
                    matchingRange = range;
                }
            }
            // Without a match a new range for the size is appended, so the combo can always show
            // the IDM dimension.
            if (matchingRange == null)
            {
                matchingRange = new SanitaryObjectSizeRange(size, false);
                comboBox.Items.Add(matchingRange);
            }
            this.SelectMatchingSizeRange(comboBox, matchingRange, false);
        }
        #endregion
        #region Shortcut handling
        public bool ProcessSelectAllShortcut(Keys keys)
        {
            // With the search box focused the shortcut is left alone so Ctrl+A selects the search
            // text; false tells the caller the key was not handled.
            if (this.searchBox.Focused)
            {
                return false;
            }

            // Only exactly Ctrl+A matches; e.g. Ctrl+Shift+A differs from this value and returns
            // false.
            if (keys == (Keys.A | Keys.Control))
            {
                using (new WaitCursor())
                {
                    this.objectView.SelectAllItems();
                }
                return true;
            }

            return false;
        }
        #endregion

        public event ItemDragEventHandler ItemDrag;
        /// <summary>
        /// Forwards the list's ItemDrag with its original sender.
        /// </summary>
        private void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            if (this.ItemDrag != null)
            {
                this.ItemDrag(sender, e);
            }
        }

        public event DragEventHandler DragOver;
        /// <summary>
        /// DragOver and DragDrop are re-raised with this control as sender instead of the inner
        /// list view.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (this.DragOver != null)
            {
                this.DragOver(this, e);
            }
        }

        public event DragEventHandler DragDrop;
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (this.DragDrop != null)
            {
                this.DragDrop(this, e);
            }
        }
    }
}
