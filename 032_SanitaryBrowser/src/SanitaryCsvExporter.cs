/*
 * Writes a list of sanitary objects to a delimited text file: one header row, then one row per
 * object, using the column set GridColumnManager reports. The work runs through static state.
 * Callers subscribe to PercentDone for progress and to WorkDone for completion, and may set
 * CancelJob while rows are being written to stop early. WorkDone is raised at the end whether the
 * export finished, was cancelled or threw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.Sanitary.IDM.Variation;

namespace SanitaryBrowser
{
    public class SanitaryCsvExporter
    {
        /// <summary>
        /// Checked after each row is written; ExportToCsv resets it to false once the header is
        /// written, so a value set before the call has no effect.
        /// </summary>
        public static bool CancelJob { get; set; }

        /// <summary>
        /// The header and data loops walk the same dictionary in the same order, so each value
        /// lands under its header. Any exception is caught and discarded without reaching the
        /// caller.
        /// </summary>
        public static void ExportToCsv(string fileName, List<ISanitary> list, string separator = "\t")
        {
            try
            {
                Dictionary<ValueKind, DataGridViewColumn> columns = GridColumnManager.GetColumnsByKey();
                CsvWriter csvWriter = new CsvWriter(fileName);
                csvWriter.ValueSeparator = separator;
                csvWriter.Write("BrandID");
                foreach (KeyValuePair<ValueKind, DataGridViewColumn> keyValuePair in columns)
                {
                    csvWriter.Write(keyValuePair.Value.HeaderText);
                    // Kinds 5, 7, 6 and 4 each get a second header here, and the row loop writes a
                    // matching extra value for the same kinds, so header and data rows keep the
                    // same number of fields.
                    if (keyValuePair.Key == (ValueKind)5)
                    {
                        csvWriter.Write("Width range");
                    }
                    if (keyValuePair.Key == (ValueKind)7)
                    {
                        csvWriter.Write("Height range");
                    }
                    if (keyValuePair.Key == (ValueKind)6)
                    {
                        csvWriter.Write("Depth range");
                    }
                    if (keyValuePair.Key == (ValueKind)4)
                    {
                        csvWriter.Write("Order number part");
                    }
                }
                csvWriter.WriteLine();
                SanitaryCsvExporter.CancelJob = false;
                for (int i = 0; i < list.Count; i++)
                {
                    ISanitary v = list[i];
                    csvWriter.Write(v.BrandID);
                    foreach (KeyValuePair<ValueKind, DataGridViewColumn> keyValuePair2 in columns)
                    {
                        string text = GridColumnManager.GetColumnText(v, keyValuePair2.Key, false);
                        // Newlines, tabs, commas and semicolons become spaces, so a value cannot
                        // split into extra fields or rows under the usual separators.
                        if (!string.IsNullOrEmpty(text))
                        {
                            text = text.Replace('\n', ' ');
                            text = text.Replace('\t', ' ');
                            text = text.Replace(',', ' ');
                            text = text.Replace(';', ' ');
                        }
                        csvWriter.Write(text);
                        if (keyValuePair2.Key == (ValueKind)5 || keyValuePair2.Key == (ValueKind)7 || keyValuePair2.Key == (ValueKind)6)
                        {
                            csvWriter.Write(GridColumnManager.GetRangeText(v, keyValuePair2.Key));
                        }
                        if (keyValuePair2.Key == (ValueKind)4)
                        {
                            csvWriter.Write(IDMOrderNumberParser.ParceOrderNumber(v));
                        }
                    }
                    csvWriter.WriteLine();
                    SanitaryCsvExporter.ProgressChangedHandler percentDone = SanitaryCsvExporter.PercentDone;
                    if (percentDone != null)
                    {
                        // Progress is taken before the row counter advances and uses integer
                        // division, so with 10 rows the reports run 0, 10, ... 90 and never reach
                        // 100. An empty list skips the loop and reports nothing.
                        percentDone(i * 100 / list.Count);
                    }
                    if (SanitaryCsvExporter.CancelJob)
                    {
                        break;
                    }
                }
                csvWriter.Close();
            }
            catch (Exception)
            {
            }
            SanitaryCsvExporter.RaiseWorkDone();
        }

        public static event SanitaryCsvExporter.ProgressChangedHandler PercentDone;

        public static event EventHandler WorkDone;

        private static void RaiseWorkDone()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke; the sender is null because the
            // event is static.
            EventHandler workDone = SanitaryCsvExporter.WorkDone;
            if (workDone == null)
            {
                return;
            }
            workDone(null, new EventArgs());
        }

        public delegate void ProgressChangedHandler(int value);
    }
}
