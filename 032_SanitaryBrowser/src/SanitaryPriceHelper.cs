/*
 * Applies, imports and exports sanitary prices and formats them for display. ApplyPriceInput turns
 * typed text into a number and writes it locally; when network sync is on or the app is the server
 * product, it first goes through price sync. Export and import each run a file dialog, then drive
 * one shared progress form through the PercentDone events. Failures are sent to the error manager
 * and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    internal class SanitaryPriceHelper
    {
        /// <summary>
        /// Shared by export and import. Loading_PercentDone forwards each percentage to it, and
        /// each operation hides it in a finally block.
        /// </summary>
        private static readonly ExportProgressForm loading = new ExportProgressForm();

        public static void ApplyPriceInput(ISanitary sanitary, string value)
        {
            string priceString = value;

            // Both separators present means the earlier one is a thousands mark. For example, "1.234,50"
            // becomes "1234.50", which is 1234.5. "12,5" gives 12.5. A value that starts with a
            // separator skips the thousands removal.
            if (value.IndexOf('.') > 0 && value.IndexOf(',') > 0)
            {
                priceString = value.LastIndexOf('.') > value.LastIndexOf(',') ? value.Replace(",", "") : value.Replace(".", "");
            }

            // Any comma left at this point is a decimal mark, so it becomes a dot before invariant
            // parsing.
            priceString = priceString.Replace(",", ".");

            // Text that is still not a number, such as "12a", makes Double.Parse throw, and no
            // price is written.
            double priceValue = Double.Parse(priceString, CultureInfo.InvariantCulture.NumberFormat);

            string variation = sanitary.OrderNumber;

            // In this branch, the local write happens only if the remote update returns true. The
            // remote call receives the price narrowed to float.
            if (PriceSyncHelper.NetworkSyncEnabled || Application.ProductName == "PriteZa Server")
            {
                if (PriceSyncHelper.UpdateSaniPrice2(
                    sanitary.BrandID, sanitary.ObjectID, variation, (float)priceValue))
                {
                    SanitaryDataAccess.Instance.UpdatePrice(sanitary, variation, priceValue);
                }
            }
            else
            {
                SanitaryDataAccess.Instance.UpdatePrice(sanitary, variation, priceValue);
            }
        }

        /// <summary>
        /// An empty list returns before any dialog opens. The column separator is always a tab,
        /// whatever delimiter is passed.
        /// </summary>
        public static void ExportPrices(System.Windows.Forms.Form form, string fileName, List<ISanitary> sanitaryList, Phase delimiter)
        {
            if (sanitaryList.Count == 0)
                return;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.Filter = "Files csv (*.csv)|*.csv|All files (*.*)|*.*";

            string fileNameForSaving = "SaniPrice";
            if (!String.IsNullOrEmpty(fileName))
            {
                fileNameForSaving = fileName + "_prices";
            }

            // The existence check uses the dialog's initial directory ".", the process working
            // directory. If a file with that name exists there, FileNameGenerator supplies the
            // next name.
            string fileNameToCheck = saveFileDialog.InitialDirectory + "\\" + fileNameForSaving + ".csv";
            if (System.IO.File.Exists(fileNameToCheck))
            {
                fileNameForSaving = FileNameGenerator.GenerateNextFileName(fileNameToCheck);
            }

            saveFileDialog.FileName = fileNameForSaving;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {

                String delimitingChar = "\t"; // Assume Tab Delimited (Excel preferred SEP symbol)
                try
                {
                    using (new WaitCursor())
                    {
                        loading.SetProgress(0);
                        loading.SetInformative(DrametroResourceStrings.EXPORT_SANITARY_PRICES);
                        loading.Show(form);

                        // Phase.Comma selects SanitaryCsvExporter. Every other value selects
                        // DrametroPriceCsv.
                        if (delimiter == Phase.Comma)
                        {
                            // The handler is removed after each export, so later exports do not
                            // send duplicate progress updates.
                            SanitaryCsvExporter.PercentDone += Loading_PercentDone;
                            SanitaryCsvExporter.ExportToCsv(saveFileDialog.FileName, sanitaryList, delimitingChar);
                            SanitaryCsvExporter.PercentDone -= Loading_PercentDone;
                        }
                        else
                        {
                            DrametroPriceCsv.PercentDone += Loading_PercentDone;
                            DrametroPriceCsv.ExportPrices(saveFileDialog.FileName, sanitaryList, delimitingChar);
                            DrametroPriceCsv.PercentDone -= Loading_PercentDone;
                        }

                        loading.Hide();
                    }
                }
                catch (Exception ex)
                {
                    ErrorManager.Report(
                        "SanitaryPriceHelper::ExportPrices",
                        "Failed to export prices to the CVS file.",
                        ex, "", true);

                    PritezaMessageBox.Show(DrametroResourceStrings.FAILED_EXPORT_PRICES);
                }
                finally
                {
                    loading.Hide();
                }
            }
        }

        public static void ImportPrices(System.Windows.Forms.Form form)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Files csv (*.csv)|*.csv|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (new WaitCursor())
                {
                    // The comparison is exact, so a file ending in ".CSV" returns without
                    // importing and without any message.
                    if (System.IO.Path.GetExtension(openFileDialog.FileName) != ".csv")
                        return;

                    try
                    {
                        using (new WaitCursor())
                        {
                            loading.SetProgress(0);
                            loading.SetInformative(DrametroResourceStrings.IMPORT_SANITARY_PRICES);
                            loading.Show(form);

                            DrametroPriceCsv.PercentDone += Loading_PercentDone;
                            DrametroPriceCsv.ImportPrices(openFileDialog.FileName);
                            DrametroPriceCsv.PercentDone -= Loading_PercentDone;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report(
                            "SanitaryPriceHelper::ImportPrices",
                            "Failed to export prices to the CVS file.",
                            ex, "", true);

                        // Errors go to the error manager and appear as an error box. The progress
                        // form is hidden in the finally block in both cases.
                        PritezaMessageBox.Show(DrametroResourceStrings.FAILED_IMPORT_PRICES, PritezaMessageBoxTypes.Error, false, null);
                    }

                    finally
                    {
                        loading.Hide();
                    }
                }
            }
        }

        private static void Loading_PercentDone(int percent)
        {
            loading.SetProgress(percent);
        }

        /// <summary>
        /// Rounds to two places, using Math.Round's default to-even rule at exact midpoints, then
        /// formats as currency with the number format from SanitaryCommonFunctionality.
        /// </summary>
        public static string FormatPrice(double price)
        {
            System.Globalization.NumberFormatInfo nfi = SanitaryCommonFunctionality.CreateNumberFormat();
            return Math.Round(price, 2).ToString("C", nfi);
        }
    }
}
