/*
 * Builds one shared, lazily created set of grid columns for browsing sanitary objects, each keyed
 * by a ValueKind. It saves their order and visibility as a single string in
 * ModuleProperties.Instance.IDMGridColumnList. Each entry point first calls Init when the column
 * dictionary is still null. GetColumnsSorted then reads the saved string, sets Visible on the
 * shared columns and yields the key order that both the column list and the list-item cells
 * follow. SaveColumnLayout writes that string back and raises ColumnsChanged. GetColumnText turns
 * one object and one ValueKind into display text from object properties, IDM type-key lookups and
 * unit formatting, and FillListItem uses it to fill a row in the same order as the columns.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System.Windows.Forms;
using Priteza.Framework.UI;
using System.Drawing;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    /// <summary>
    /// Holds only static state, so GetOrderedColumns, GetColumnsByKey, ApplyColumnOrder and the
    /// header menus all hand out or change the same DataGridViewColumn objects.
    /// </summary>
    public class GridColumnManager
    {
        /// <summary>
        /// Raised by SaveColumnLayout after the new layout string is stored, with a null sender
        /// because the class is static, so subscribers must re-read the layout rather than inspect
        /// the sender.
        /// </summary>
        public static event EventHandler ColumnsChanged;

        /// <summary>
        /// Null until Init runs; each entry point checks for null and calls Init, so the columns
        /// are built once and reused. The keys are the ValueKind values that the saved layout
        /// string stores as unsigned numbers.
        /// </summary>
        private static Dictionary<ValueKind, DataGridViewColumn> defaultColumns;
        /// <summary>
        /// Maps each header context menu back to the column it controls, so the shared Item_Click
        /// and Menu_Opening handlers can find the column from the menu that raised the event. Only
        /// the equipment and description columns get an entry.
        /// </summary>
        private static Dictionary<ContextMenuStrip, DataGridViewColumn> columnContextMenus;

        #region "Column initalizer"

        /// <summary>
        /// Initializes the columns and the context menu.
        /// </summary>
        static void Init()
        {
            // Both dictionaries are replaced here. Each column below gets the same text as Name
            // and Tag, and Name is what SaveColumnLayout matches grid columns against, so renaming
            // a column changes which saved entries it recognises.
            defaultColumns = new Dictionary<ValueKind, DataGridViewColumn>();
            columnContextMenus = new Dictionary<ContextMenuStrip, DataGridViewColumn>();

            DataGridViewColumn objectidColumn = new DataGridViewColumn();
            objectidColumn.HeaderText = DrametroResourceStrings.OBJECTID;
            objectidColumn.Name = "ObjectID";
            objectidColumn.Tag = "ObjectID";
            defaultColumns.Add(ValueKind.OBJECTID, objectidColumn);

            DataGridViewColumn orderNumberColumn = new DataGridViewColumn();
            orderNumberColumn.HeaderText = FrameworkStrings.ORDER_NUMBER;
            orderNumberColumn.Name = "OrderNumber";
            orderNumberColumn.Tag = "OrderNumber";
            defaultColumns.Add(ValueKind.ORDERNUMBER, orderNumberColumn);

            DataGridViewColumn typeColumn = new DataGridViewColumn();
            typeColumn.HeaderText = FrameworkStrings.TYPE;
            typeColumn.Name = "Type";
            typeColumn.Tag = "Type";
            typeColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultColumns.Add(ValueKind.OBJECTTYPE, typeColumn);

            DataGridViewColumn frontColumn = new DataGridViewColumn();
            frontColumn.HeaderText = FrameworkStrings.FRONT_APPEREANCE;
            frontColumn.Name = "FrontAppearance";
            frontColumn.Tag = "FrontAppearance";
            frontColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // The OptionNN keys only get their meaning from the matching case in GetColumnText, so
            // a key must be changed in both places together.
            defaultColumns.Add(ValueKind.Option14, frontColumn);

            DataGridViewColumn equipmentColumn = new DataGridViewColumn();
            equipmentColumn.HeaderText = FrameworkStrings.EQUIPMENT;
            equipmentColumn.Name = "Equipment";
            equipmentColumn.Tag = "Equipment";
            equipmentColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // Each column with a header menu needs its own ContextMenuStrip instance, because the
            // menu object is the dictionary key used to find the column when its item is clicked.
            var equipmentContext = CreateContextMenu();
            columnContextMenus.Add(equipmentContext, equipmentColumn);
            equipmentColumn.HeaderCell.ContextMenuStrip = equipmentContext;
            defaultColumns.Add(ValueKind.Option15, equipmentColumn);

            DataGridViewColumn typekeyColumn = new DataGridViewColumn();
            typekeyColumn.HeaderText = FrameworkStrings.TYPE_CLASS;
            typekeyColumn.Name = "TypeClass";
            typekeyColumn.Tag = "TypeClass";
            typekeyColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.Option16, typekeyColumn);

            DataGridViewColumn shapekeyColumn = new DataGridViewColumn();
            shapekeyColumn.HeaderText = FrameworkStrings.SHAPE;
            shapekeyColumn.Name = "Shape";
            shapekeyColumn.Tag = "Shape";
            shapekeyColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.Option17, shapekeyColumn);

            DataGridViewColumn materialkeyColumn = new DataGridViewColumn();
            materialkeyColumn.HeaderText = FrameworkStrings.MATERIAL;
            materialkeyColumn.Name = "Material";
            materialkeyColumn.Tag = "Material";
            materialkeyColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.Option18, materialkeyColumn);

            DataGridViewColumn installationkeyinformationColumn = new DataGridViewColumn();
            installationkeyinformationColumn.HeaderText = FrameworkStrings.INSTALLATION;
            installationkeyinformationColumn.Name = "Installation";
            installationkeyinformationColumn.Tag = "Installation";
            installationkeyinformationColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.Option19, installationkeyinformationColumn);

            DataGridViewColumn descriptionColumn = new DataGridViewColumn();
            descriptionColumn.HeaderText = DrametroResourceStrings.DESCRIPTION;
            descriptionColumn.Name = "Description";
            descriptionColumn.Tag = "Description";
            // The description column starts with wrapping on, so its menu item opens checked and
            // the first click turns wrapping off.
            descriptionColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            var descriptionContext = CreateContextMenu();
            columnContextMenus.Add(descriptionContext, descriptionColumn);
            descriptionColumn.HeaderCell.ContextMenuStrip = descriptionContext;
            defaultColumns.Add(ValueKind.DESCRIPTION, descriptionColumn);

            DataGridViewColumn widthColumn = new DataGridViewColumn();
            widthColumn.HeaderText = FrameworkStrings.WIDTH;
            widthColumn.Name = "Width";
            widthColumn.Tag = "Width";
            widthColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.WIDTH, widthColumn);

            DataGridViewColumn thicknessColumn = new DataGridViewColumn();
            thicknessColumn.HeaderText = FrameworkStrings.MATERIAL_PARAMETER_REFL_DEPTH;
            thicknessColumn.Name = "Thickness";
            thicknessColumn.Tag = "Thickness";
            thicknessColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.THICKNESS, thicknessColumn);

            DataGridViewColumn heightColumn = new DataGridViewColumn();
            heightColumn.HeaderText = FrameworkStrings.HEIGHT;
            heightColumn.Name = "Height";
            heightColumn.Tag = "Height";
            heightColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.HEIGHT, heightColumn);

            DataGridViewColumn mountingHeightColumn = new DataGridViewColumn();
            mountingHeightColumn.HeaderText = FrameworkStrings.MOUNTING_HEIGHT;
            mountingHeightColumn.Name = "MountingHeight";
            mountingHeightColumn.Tag = "MountingHeight";
            mountingHeightColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.MOUNTINGHEIGHT, mountingHeightColumn);

            DataGridViewColumn mountingPivotColumn = new DataGridViewColumn();
            mountingPivotColumn.HeaderText = FrameworkStrings.MOUNTING_PIVOT;
            mountingPivotColumn.Name = "MountingPivot";
            mountingPivotColumn.Tag = "MountingPivot";
            mountingPivotColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.MOUNTINGPIVOT, mountingPivotColumn);

            DataGridViewColumn shortDBnameColumn = new DataGridViewColumn();
            shortDBnameColumn.HeaderText = DrametroResourceStrings.SHORTDBNAME;
            shortDBnameColumn.Name = "ShortDBname";
            shortDBnameColumn.Tag = "ShortDBname";
            defaultColumns.Add(ValueKind.SHORTDBNAME, shortDBnameColumn);

            DataGridViewColumn eanColumn = new DataGridViewColumn();
            // The header text here is a literal rather than a resource string, so it is not
            // localized.
            eanColumn.HeaderText = "EAN";
            eanColumn.Name = "EAN";
            eanColumn.Tag = "EAN";
            eanColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.Option11, eanColumn);

            DataGridViewColumn priceColumn = new DataGridViewColumn();
            priceColumn.HeaderText = FrameworkStrings.PRICE_POINTS;
            priceColumn.Name = "Price";
            priceColumn.Tag = "Price";
            priceColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            defaultColumns.Add(ValueKind.Option12, priceColumn);

            DataGridViewColumn catalogColumn = new DataGridViewColumn();
            catalogColumn.HeaderText = FrameworkStrings.CATALOG_PAGE;
            catalogColumn.Name = "CatalogPage";
            catalogColumn.Tag = "CatalogPage";
            catalogColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultColumns.Add(ValueKind.Option20, catalogColumn);
        }

        /// <summary>
        /// Builds a one-item menu whose item toggles text wrapping. The handlers are static and
        /// shared, so they find their column through columnContextMenus, and the caller must add
        /// the menu to that dictionary for either handler to act.
        /// </summary>
        static ContextMenuStrip CreateContextMenu()
        {
            var menu = new ContextMenuStrip()
            {
                Name = "contextMenu",
                AutoSize = true,
                Size = new System.Drawing.Size(180, 160)
            };

            // Refreshes the check mark each time the menu opens, so it reflects the current
            // WrapMode rather than the state when the menu was built.
            menu.Opening += Menu_Opening;


            var item = new AdvancedToolStripMenuItem()
            {
                Text = "Wrap text",
                Name = "toolStripItem",
                AccessibleDescription = "IDMGridColumnManager"
            };
            item.Click += Item_Click;

            menu.Items.Add(item);
            ContextMenuRenderer.SetContextMenuStyle(menu);
            return menu;
        }

        private static void Item_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;

            if (item == null)
                return;

            // The item's Owner is the strip it sits in; a strip not registered in
            // columnContextMenus is ignored.
            if (!columnContextMenus.ContainsKey(item.Owner as ContextMenuStrip))
                return;

            DataGridViewColumn associatedColumn = columnContextMenus[item.Owner as ContextMenuStrip];

            // NotSet becomes True, and any other value (True or False) becomes NotSet, so a column
            // explicitly set to False returns to inherited wrapping rather than to True.
            associatedColumn.DefaultCellStyle.WrapMode = associatedColumn.DefaultCellStyle.WrapMode != DataGridViewTriState.NotSet ? DataGridViewTriState.NotSet : DataGridViewTriState.True;
        }

        private static void Menu_Opening(object sender, CancelEventArgs e)
        {
            var menu = sender as ContextMenuStrip;

            if (menu == null)
                return;

            if (!columnContextMenus.ContainsKey(menu))
                return;

            // Only the first item is treated as the wrap toggle; it is checked exactly when
            // WrapMode is True, so NotSet and False both show unchecked.
            if (menu.Items.Count > 0)
            {
                var item = menu.Items[0] as ToolStripMenuItem;

                if (item != null)
                    item.Checked = columnContextMenus[menu].DefaultCellStyle.WrapMode == DataGridViewTriState.True;
            }
        }
        #endregion

        /// <summary>
        /// Called when an column is hides or shows.
        /// </summary>
        internal static void SaveColumnLayout(List<DataGridViewColumn> columns)
        {
            // Init is needed here because the loop below matches against defaultColumns.
            if (defaultColumns == null)
                Init();

            // Builds entries of the form key;Visible joined by a vertical bar, in the order of the
            // passed list. For example, a shown description column followed by a hidden width
            // column gives the number of ValueKind.DESCRIPTION with ";True|", then the number of
            // ValueKind.WIDTH with ";False".
            string columnList = string.Empty;
            
            foreach (var column in columns)
            {   
                // Columns are matched by Name, not by reference, and a passed column whose Name
                // matches no default column is left out. An empty list stores an empty string,
                // which GetOrderedColumns then treats as no saved layout.
                foreach (var column1 in defaultColumns)
                {
                    if (column1.Value.Name == column.Name)
                    {
                        if (!string.IsNullOrEmpty(columnList))
                            columnList += "|" ;
                        // bool.ToString writes True or False, which bool.TryParse in
                        // GetColumnsSorted reads back.
                        columnList += (uint)column1.Key + ";" + column.Visible;
                    }
                }                    
            }
         
            // Stored before the event fires, so handlers that call GetOrderedColumns see the new
            // layout.
            ModuleProperties.Instance.IDMGridColumnList = columnList;

            //FIRE PROPERTI CHANGED EVENT
            ColumnsChanged?.Invoke(null, new EventArgs());
        }

        #region "Column restore"
        /// <summary>
        /// Returns a list of columns that shohuld be displayed.
        /// </summary>
        /// <returns></returns>
        public static List<DataGridViewColumn> GetOrderedColumns()
        {
            if (defaultColumns == null)
                Init();

            // With no saved layout, the default columns are returned with their Visible and
            // DisplayIndex values left as they are.
            if (string.IsNullOrEmpty(ModuleProperties.Instance.IDMGridColumnList))
                return new List<DataGridViewColumn>(defaultColumns.Values);

            //le az utols mentett sorrendben vissza annak idejn	 
            List<DataGridViewColumn> list = new List<DataGridViewColumn>(GetColumnsSorted().Values);
            // Display indexes start at 1 and follow the saved order, with columns missing from the
            // saved string placed after the saved ones; three columns get 1, 2 and 3.
            int i = 1;
            foreach (DataGridViewColumn column in list)
            {
                column.DisplayIndex = i;
                i++;
            } 

            return list;
        }

        /// <summary>
        /// Returns the default columns
        /// </summary>
        /// <returns></returns>
        public static Dictionary<ValueKind, DataGridViewColumn> GetColumnsByKey()
        {
            if (defaultColumns == null)
                Init();

            // Returns the live dictionary, not a copy, so a caller's changes to it or to its
            // columns affect every other user of this class.
            return defaultColumns;
        }

        /// <summary>
        /// Reorder the columns.
        /// </summary>
        public static void ApplyColumnOrder()
        {
            // Unlike GetOrderedColumns, this does not check for an empty saved string. An empty
            // string splits into one empty entry that fails the length check, so every column is
            // numbered in the dictionary's own order and Visible is left unchanged.
            if (defaultColumns == null)
                Init();


            //le az utols mentett sorrendben vissza annak idejn	 
            List<DataGridViewColumn> list = new List<DataGridViewColumn>(GetColumnsSorted().Values);
            int i = 1;
            foreach (DataGridViewColumn column in list)
            {
                column.DisplayIndex = i;
                i++;
            }
        }
        /// <summary>
        /// Resorts the column key value pair
        /// </summary>
        /// <returns></returns>
        private static Dictionary<ValueKind, DataGridViewColumn> GetColumnsSorted()
        {
            // Callers take this dictionary's Keys or Values as the column order, so the saved
            // columns are added first and the remaining default columns after them. defaultColumns
            // must already be built, and each caller calls Init first.
            Dictionary<ValueKind, DataGridViewColumn> needToShow = new Dictionary<ValueKind, DataGridViewColumn>();
            foreach (string columns in ModuleProperties.Instance.IDMGridColumnList.Split(new char[] { '|' })) {
                var value = columns.Split(new char[] { ';' });
                uint key;
                // Entries are skipped without error if they don't split into exactly two parts,
                // their key isn't an unsigned number, their key has no default column, or their
                // flag isn't a boolean.
                if (value.Length == 2 && uint.TryParse(value[0], out key)) {
                    ValueKind column = (ValueKind)key;
                    bool visible;
                    if (defaultColumns.ContainsKey(column) && bool.TryParse(value[1], out visible)) {
                        // Visibility is written onto the shared column object itself, so merely
                        // reading the order also applies the saved visibility.
                        defaultColumns[column].Visible = visible;
                        // If a key appears twice, the later flag wins for Visible, but the column
                        // keeps the position of its first appearance.
                        if (!needToShow.ContainsKey(column))
                            needToShow.Add(column, defaultColumns[column]);
                    }
                }
               
            }
            // Columns the saved string doesn't mention keep their current Visible value and follow
            // the saved ones.
            foreach (var columns in defaultColumns)
            {
                if (!needToShow.ContainsKey(columns.Key))
                    needToShow.Add(columns.Key, columns.Value);
            }
            return needToShow;
        }

        /// <summary>
        /// Writes one cell per column in the same key order as GetOrderedColumns, hidden columns
        /// included, so cell positions line up with column positions.
        /// </summary>
        internal static void FillListItem(SanitaryListViewItem item, ISanitary sanitary)
        {
            if (defaultColumns == null)
                Init();

            // Iterates the same sorted keys as the columns; computing them again here also
            // re-applies the saved visibility to the shared columns.
            List<ValueKind> columns = new List<ValueKind>(GetColumnsSorted().Keys);

            for (int i = 0; i < columns.Count; i++)
            {
                // The first value goes into the item's own Text, as ListView expects for the first
                // column, and the rest become subitems; on an item that already has subitems,
                // these are appended after them.
                if (i == 0)
                    item.Text = GetColumnText(sanitary, columns[i]);
                else
                    item.SubItems.Add(GetColumnText(sanitary, columns[i]));
            }
        }
        #endregion

        /// <summary>
        /// Gets the value of the object base on the column.
        /// </summary>
        /// <param name="sanitary"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public static string GetColumnText(ISanitary sanitary, ValueKind column, bool showRange = true)
        {
            // idmData is null for objects that are not IDMObjectData, and typeKey is null when
            // there is no IDM object or type key; the type-key based cases below then return an
            // empty string.
            var idmData = sanitary as IDMObjectData;
            var typeKey = (idmData?.IDMObject)?.TypeKey;
            switch (column)
            {
                case ValueKind.OBJECTID:
                    return sanitary.ObjectID;
                case ValueKind.DESCRIPTION:
                    return sanitary.Description;
                case ValueKind.SHORTDBNAME:
                    return sanitary.BrandID;
                case ValueKind.ORDERNUMBER:
                    return sanitary.OrderNumber;
                case ValueKind.WIDTH:
                    // For an IDM object, showRange chooses between the range text from
                    // GetWitdhAndHeightString and the plain carcase width. When the range is null,
                    // control falls through to the object's own Width formatted by GetValue, as it
                    // does for objects without IDM data.
                    if ((idmData?.IDMObject) != null)
                    {
                        if (showRange)
                        {
                            var width = idmData.IDMObject.GetCarcaseWidthRange();
                            if (width != null)
                                return GetWitdhAndHeightString(width);
                        }
                        else
                        {
                            return (idmData.IDMObject.GetCarcaseWidth()).ToString();
                        }
                    }
                    return GetValue(sanitary.Width);
                case ValueKind.THICKNESS:
                    if ((idmData?.IDMObject) != null)
                    {
                        if (showRange)
                        {
                            var thickness = idmData.IDMObject.GetCarcaseThicknessRange();
                            if (thickness != null)
                                return GetWitdhAndHeightString(thickness);
                        }
                        else
                        {
                            return (idmData.IDMObject.GetCarcaseThickness()).ToString();
                        }
                    
                    }                                       
                    return GetValue(sanitary.Width);
                case ValueKind.HEIGHT:
                    if ((idmData?.IDMObject) != null)
                    {
                        if (showRange)
                        {
                            var height = idmData.IDMObject.GetCarcaseHeightRange();
                            if (height != null)
                                return GetWitdhAndHeightString(height);
                        }
                        else
                        {
                            return (idmData.IDMObject.GetCarcaseHeight()).ToString();
                        }
                          
                    }
                    return GetValue(sanitary.Height);

                case ValueKind.MOUNTINGHEIGHT:
                    // Mounting height is derived from the object's height and formatted in the
                    // current measurement system.
                    return GetValue(sanitary.GetDefaultMountingHeight(sanitary.Height));

                case ValueKind.MOUNTINGPIVOT:
                    // Always blank for the mounting pivot column.
                    return String.Empty;

                case ValueKind.OBJECTTYPE:
                    return sanitary.GetObjectType().Description;
                case ValueKind.Option11:
                    return sanitary.EANCode;
                case ValueKind.Option12:
                    // The calculated IDM price is used when it gives a non-empty string; otherwise
                    // the object's own Price is shown.
                    var price = idmData != null ? idmData.IDMObject.CalculatePrice().ToString() : null;
                    if (!String.IsNullOrEmpty(price))
                        return price;
                    return sanitary.Price.ToString();
                // Option13 has no default column, so this case is reached only when a caller asks
                // for it directly.
                case ValueKind.Option13:
                    return sanitary.PriceUnit.Name;
                case ValueKind.Option14:
                    return IDMStringHelper.GetFrontAppearanceName(sanitary.IDM_FrontAppearanceID);
                case ValueKind.Option15:
                    // Equipment names are joined with "; ", so two entries read "A; B". The result
                    // is empty when the type key has no equipment list.
                    var requiredEquipments = string.Empty;
                    if (typeKey?.TK_EQUIPMENTS != null)
                    {
                        foreach (var keyValue in typeKey.TK_EQUIPMENTS)
                        {
                            if (!String.IsNullOrEmpty(requiredEquipments))
                                requiredEquipments += "; ";
                            requiredEquipments += IDMStringHelper.GetEquipmentKeyName(keyValue.TK_EQUIPMENT_NO);
                        }

                    }
                    return requiredEquipments;
                case ValueKind.Option16:
                    return IDMStringHelper.GetTypeKeyClass(sanitary.IDM_TypeClassID);
                case ValueKind.Option17:
                    string shapeKey = string.Empty;
                    // The raw type-key numbers are cast to the IDM enums before the name lookup.
                    if (typeKey != null)
                        shapeKey = IDMStringHelper.GetShapeKeyName((IDMShapeKeys)typeKey.TK_SHAPE);
                    return shapeKey;
                case ValueKind.Option18:
                    string materialKey = string.Empty;
                    if (typeKey != null)
                        materialKey = IDMStringHelper.GetMaterialKeyName((IDMMaterialKeys)typeKey.TK_MATERIAL);
                    return materialKey;
                case ValueKind.Option19:
                    var keys = string.Empty;
                    if (typeKey != null)
                    {
                        // Each name is followed by "; ", so two keys give "A; B; ".
                        foreach (var key in typeKey.InstallationInformationKeys)
                        {
                            keys += IDMStringHelper.GetInstallationInformationKeyName(key) + "; ";
                        }
                    }
                    return keys;
                case ValueKind.Option20:
                    // as string yields null when there is no IDM object or when the catalog page
                    // value is not a string.
                    return idmData?.IDMObject?.CATALOG_PAGE as string;
            }



            // Any ValueKind not handled above yields an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Takes millimetres. In the US measurement system it shows the converted feet value
        /// unrounded and without a unit. Otherwise it rounds to whole millimetres with the default
        /// midpoint-to-even rounding and adds " mm", so 599.6 and 600.5 both become "600 mm".
        /// </summary>
        private static string GetValue(double value)
        {
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.UsMeasurementSystem)
                return Unit.ConvertMillimetersToFeet(value).ToString();

            return Math.Round(value, 0) + " mm";
        }

        private static string GetWitdhAndHeightString(IDMProfileShapeParameter parameter)
        {
            // The range appears only when From, To and StepSize are all set, although the step
            // size itself is not shown. With Value 600, From 400 and To 800, the result is "600
            // (400 - 800)"; otherwise only Value is returned.
            if (parameter.From.HasValue && parameter.To.HasValue && parameter.StepSize.HasValue)
            {
                return $"{parameter.Value} ({parameter.From} - {parameter.To})";
            }
            else
            {
                return parameter.Value.ToString();
            }
        }




        /// <summary>
        /// Gets the value of the object base on the column.
        /// </summary>
        /// <param name="sanitary"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public static string GetRangeText(ISanitary sanitary, ValueKind column )
        {
            // Returns only the bracketed From - To part. The result is an empty string when there
            // is no IDM object, no range, or any of From, To or StepSize is missing.
            var idmData = sanitary as IDMObjectData;
            
            if (idmData?.IDMObject != null)
            {
                // The height range is the default, and width and thickness override it, so any
                // other column, HEIGHT included, gets the height range.
                IDMProfileShapeParameter range = idmData.IDMObject.GetCarcaseHeightRange();

                if (column == ValueKind.WIDTH)
                {
                    range = idmData.IDMObject.GetCarcaseWidthRange();
                }
                if (column == ValueKind.THICKNESS)
                {
                    range = idmData.IDMObject.GetCarcaseThicknessRange();
                }
                
                if (range != null)
                {
                    if (range.From.HasValue && range.To.HasValue && range.StepSize.HasValue)
                    {
                        return $"({range.From} - {range.To})";
                    }
                    else
                        return "";
                }
            }

            return "";
            
        }
    }
}
