/*
 * Writes a list of sanitary objects to a CSV file, with the columns in the order the caller gives.
 * WriteCsv writes the header row and then passes each object to ExportObject. ExportObject writes
 * one row through GetValue and, when Price is requested, one more row for each of the object's
 * other order numbers. Progress goes out through the static PercentDone event after each object.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Tile.Tools;
using System.Globalization;
using Priteza.Datamodel.Sani;
using System.Collections.Generic;
using System.Linq;

namespace SanitaryBrowser {
    public class CsvExporter {
        /// <summary>
        /// Receives the share of objects written so far as a whole percentage, from 0 up to 100.
        /// </summary>
        public delegate void PercentDoneHandler(int value);
        /// <summary>
        /// Static, so a handler attached here hears progress from every WriteCsv call until it is
        /// removed.
        /// </summary>
        public static event PercentDoneHandler PercentDone;

        #region columns
        private const string col_brandName = "BrandName";
        private const string col_bendId = "BrandID";
        private const string col_objectId = "ObjectID";
        private const string col_orderNumber = "Order Number";
        private const string col_objectName = "Object Name";
        private const string col_description = "Description";
        private const string col_series = "Series";
        private const string col_type = "Type";
        private const string col_width = "Width";
        private const string col_thickness = "Thickness";
        private const string col_height = "Height";
        private const string col_mountingHeight = "Mounting height";
        private const string col_mountingPivotLocation = "Mounting pivot";
        private const string col_eanCode = "EAN";
        private const string col_price = "Price";
        private const string col_updated = "updated";
        private const string col_seriesGroup = "Series Group";
        /// <summary>
        /// Public, unlike the other column names; reading this column builds the object's geometry,
        /// see GetValue.
        /// </summary>
        public const string PolygonCountColumn = "Count of polygons";
        #endregion

        /// <summary>
        /// Lists every column GetValue recognises, in default export order with BrandID first. A
        /// new list is made on each call, so callers may trim or reorder it.
        /// </summary>
        public static List<string> GetColumnNames() {
            return new List<string> { col_bendId, col_brandName, col_objectId, col_orderNumber, col_objectName, col_description, col_seriesGroup, col_series, col_type,
                                            col_width,col_thickness, col_height, col_mountingHeight, col_mountingPivotLocation, col_eanCode, col_price, col_updated,PolygonCountColumn};
        }

        /// <summary>
        /// An unknown column name still gets a header cell and an empty cell in every row.
        /// </summary>
        public static void WriteCsv(string path, List<ISanitary> objects, List<string> columns) {
            CsvWriter csv_writer = new CsvWriter(path);
            foreach (string column in columns) {
                csv_writer.Write(column);
            }
            csv_writer.WriteLine();

            // The counter only advances while a handler is attached. The division sits inside the
            // loop, so an empty list never divides by zero. With 3 objects the event reports 33,
            // 66 and 100, because integer division truncates.
            int i = 0;
            foreach (ISanitary obj in objects) {
                ExportObject(obj, columns, csv_writer);
                if (PercentDone != null) {
                    i++;
                    int percentage = i * 100 / objects.Count;
                    PercentDone(percentage);
                }
            }

            csv_writer.Close();
        }

        /// <summary>
        /// The object's own row comes first. Extra rows follow only when Price is among the
        /// columns, since those rows differ from it only in order number and price.
        /// </summary>
        private static void ExportObject(ISanitary obj, List<string> columns, CsvWriter csv_writer) {
            foreach (string column in columns) {
                csv_writer.Write(GetValue(obj, column));
            }
            csv_writer.WriteLine();

            if (!columns.Contains(col_price)) {
                return;
            }
            ExportGeometryOrderPrices(obj, columns, csv_writer);
        }

        private static void ExportGeometryOrderPrices(ISanitary obj, List<string> columns, CsvWriter csv_writer) {
            // List.Remove drops only the first entry equal to the object's own order number, so
            // the main row is not written twice. If that number is absent, nothing is removed.
            List<string> geometryOrderNumbers = obj.GetAllOrderNumbers();
            geometryOrderNumbers.Remove(obj.OrderNumber);
            foreach (string geometryOrderNumber in geometryOrderNumbers) {
                foreach (string column in columns) {
                    csv_writer.Write(GetValue(obj, column, geometryOrderNumber));
                }
                csv_writer.WriteLine();
            }
        }

        #region getvalue
        /// <summary>
        /// Serves the extra rows. Order Number becomes the given geometry order number, and Price
        /// is looked up for that number through SanitaryDataAccess. Every other column falls back
        /// to the two-argument overload.
        /// </summary>
        private static string GetValue(ISanitary obj, string column, string geometryOrderNumber) {
            if (column.Equals(col_orderNumber)) {
                return geometryOrderNumber;
            } else if (column.Equals(col_price)) {
                return SanitaryDataAccess.Instance.GetPrice(obj, geometryOrderNumber).ToString(CultureInfo.InvariantCulture);
            } else {
                return GetValue(obj, column);
            }
        }
        /// <summary>
        /// Numbers use the invariant culture. Product type and series group may come back null.
        /// </summary>
        private static string GetValue(ISanitary obj, string column) {
            switch (column) {
                case col_brandName:
                    return obj.BrandName;
                case col_bendId:
                    return obj.BrandID;
                case col_objectId:
                    return obj.ObjectID;
                case col_description:
                    return NormalizeDescription(obj.Description);
                // A SaniObjectData takes the name from its SaniObject's series; other objects use
                // their own SeriesName.
                case col_series:
                    SaniObjectData data_1 = obj as SaniObjectData;
                    if (data_1 != null) {
                        return data_1.SaniObject.Series.Name;
                    } else {
                        return obj.SeriesName;
                    }
                case col_type:
                    return obj.ProductType?.Name;
                case col_width:
                    return obj.Width.ToString(CultureInfo.InvariantCulture);
                case col_thickness:
                    return obj.Thickness.ToString(CultureInfo.InvariantCulture);
                case col_height:
                    return obj.Height.ToString(CultureInfo.InvariantCulture);
                // Mounting height and pivot exist only on a SaniObjectData that has a SaniObject;
                // otherwise the cell is null.
                case col_mountingHeight:
                    SaniObjectData data_2 = obj as SaniObjectData;
                    if (!(obj is SaniObjectData)) {
                        return null;
                    }
                    SaniObject saniObject_2 = data_2.SaniObject;
                    if (saniObject_2 == null) {
                        return null;
                    }
                    return saniObject_2.MountingHeight.ToString(CultureInfo.InvariantCulture);
                case col_eanCode:
                    return obj.EANCode;
                case col_orderNumber:
                    return obj.OrderNumber;
                case col_objectName:
                    return obj.Name;
                case col_price:
                    return obj.Price.ToString(CultureInfo.InvariantCulture);
                case col_seriesGroup:
                    return obj.Series?.SeriesGroup?.Name;
                case col_mountingPivotLocation:
                    SaniObjectData data_5 = obj as SaniObjectData;
                    if (!(obj is SaniObjectData)) {
                        return null;
                    }
                    SaniObject saniObject = data_5.SaniObject;
                    if (saniObject == null) {
                        return null;
                    }
                    return saniObject.MountingPivotLocation.ToString(CultureInfo.InvariantCulture);
                // Unlike the numbers, the date uses the current culture's short pattern, so its
                // text depends on machine settings.
                case col_updated:
                    return obj.Updated.ToShortDateString();
                // Calls Build for every row that includes this column, extra order-number rows
                // included.
                case PolygonCountColumn:
                    return obj.Build().GetCountPolygons().ToString();
                default:
                    return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Null or empty becomes empty, tabs become spaces, and runs of spaces shrink to one.
        /// </summary>
        private static string NormalizeDescription(string description) {
            if (string.IsNullOrEmpty(description)) {
                return string.Empty;
            }
            description = description.Replace("\t", " ");
            // One Replace pass only halves a run, so it repeats. For example, "a\t\t  b" holds
            // four spaces after the tab step, then becomes "a  b", then "a b".
            while (description.Contains("  ")) {
                description = description.Replace("  ", " ");
            }
            return description;
        }
    }
}
