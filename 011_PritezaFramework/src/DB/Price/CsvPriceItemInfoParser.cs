/*
 * Reads a delimited price list into PriceItemInfo objects and writes such a list back out.
 * ParseFile takes its separator from the header line: semicolon, unless a tab or a comma splits
 * that line into more fields. It then maps the header names it knows to column positions, ignoring
 * case, and turns every following line into one item, filling defaults for fields that are absent.
 * ParseDouble turns price text into a number and accepts either a comma or a point as the decimal
 * mark. ExportToCVS writes a fixed header and one row per item through CsvWriter.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Priteza.Datamodel.Details;
using Priteza.Framework.DB.Tile.Tools;

namespace Priteza.Framework.DB.Price
{
    /// <summary>
    /// Has only static members and keeps no state between calls.
    /// </summary>
    public class CsvPriceItemInfoParser
    {
        /// <summary>
        /// Liest eine csv Datei bestehend aus IDCode, Brand, OrderNumber, Description, Price und PriceUnit in eine Liste von PriceItemInfo Objekten
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static List<PriceItemInfo> ParseFile(string fileName)
        {
            // Each index stays -1 when no header name matches it, and every field read below
            // checks for -1 before indexing.
            int idCodeColumnNumber = -1;
            int brandIdColumnNumber = -1;
            int ordernumberColumnNumber = -1;
            int descriptionColumnNumber = -1;
            int priceColumnNumber = -1;
            int priceUnitIdColumnNumber = -1;


            // Semicolon is kept unless the header splits into more fields on tab or comma.
            char separationChar = ';';

            FileStream fileStream = null;
            StreamReader streamReader = null;

            List<PriceItemInfo> priceItems = new List<PriceItemInfo>();
            try
            {
                streamReader = new StreamReader(fileName);

                // The first line must be the header. An empty file gives null here, so the Split
                // calls throw NullReferenceException and no list is returned.
                string columns = streamReader.ReadLine();

                string[] splittCommasColumns = columns.Split(';');
                string[] splittTabsColumns =columns.Split('\t');
                string[] splittCommaColumns =columns.Split(',');

                // Fields are counted per candidate. "ID;Price" gives 2 semicolon fields but 1 tab
                // and 1 comma field, so ';' stays. "ID,Price" gives 2 comma fields against 1, so
                // ',' is chosen. Tab is tested first, so it wins whenever it beats semicolon,
                // whatever the comma count.
                if (splittTabsColumns.Length > splittCommasColumns.Length)
                {
                    separationChar = '\t';
                }
                else if(splittCommaColumns.Length > splittCommasColumns.Length)
                {
                    separationChar = ',';
                }

                string[] columnNames = columns.Split(separationChar);

                int i = 0;
                foreach (string column in columnNames)
                {
                    // Names are compared after ToLower, so "IDCode" and "idcode" both match, but a
                    // name with extra spaces matches nothing. If two header columns carry matching
                    // names, the later one wins because its index overwrites the earlier one.
                    if (column.ToLower() == "id" || column.ToLower() == "idcode" || column.ToLower() == "objectid")
                    {
                        idCodeColumnNumber = i;
                    }
                    else if (column.ToLower() == "order number" || column.ToLower() == "ordernumber")
                    {
                        ordernumberColumnNumber = i;
                    }
                    else if (column.ToLower() == "price unit" || column.ToLower() == "priceunit")
                    {
                        priceUnitIdColumnNumber = i;
                    }
                    else if (column.ToLower() == "price")
                    {
                        priceColumnNumber = i;
                    }
                    else if (column.ToLower() == "description")
                    {
                        descriptionColumnNumber = i;
                    }
                    else if (column.ToLower() == "brandid")
                    {
                        brandIdColumnNumber = i;
                    }

                    i++;
                }

                // Every later line becomes an item, blank lines included. A blank line splits into
                // one empty field, so only a column at index 0 receives a value from it.
                string line = streamReader.ReadLine();
                while (line != null)
                {
                    string[] columnValues = null;

                    columnValues = line.Split(separationChar);

                    // Defaults for a field that is missing: the strings are empty, and price and
                    // price unit are "0". A line with too few fields still gives an item, priced 0
                    // unless the price column is reached.
                    string idCode = "";
                    string brandId = "";
                    string ordernumber = "";
                    string price = "0";
                    string priceUnit = "0";
                    string description = "";

                    // Comparing against Length keeps short lines from indexing past their last
                    // field. For example, with the ID in column 3, a line with three fields leaves
                    // idCode empty.
                    if (columnValues.Length > idCodeColumnNumber && idCodeColumnNumber != -1)
                    {
                        idCode = columnValues[idCodeColumnNumber];
                    }

                    if (columnValues.Length > ordernumberColumnNumber && ordernumberColumnNumber != -1)
                    {
                        ordernumber = columnValues[ordernumberColumnNumber];
                    }

                    if (columnValues.Length > brandIdColumnNumber && brandIdColumnNumber != -1)
                    {
                        brandId = columnValues[brandIdColumnNumber];
                    }

                    if (columnValues.Length > descriptionColumnNumber && descriptionColumnNumber != -1)
                    {
                        description = columnValues[descriptionColumnNumber];
                    }

                    if (columnValues.Length > priceColumnNumber && priceColumnNumber != -1)
                    {
                        price = columnValues[priceColumnNumber];

                    }

                    if (columnValues.Length > priceUnitIdColumnNumber && priceUnitIdColumnNumber != -1)
                    {
                        priceUnit = columnValues[priceUnitIdColumnNumber];
                    }


                    // An order number that reads "[Empty]" in any letter case is stored as an
                    // empty string.
                    if (!string.IsNullOrEmpty(ordernumber) && ordernumber.ToLowerInvariant() == "[Empty]".ToLowerInvariant())
                    {
                        ordernumber = "";
                    }


                    // A price field that is present but empty or not numeric makes double.Parse
                    // throw FormatException. That ends the parse, and no list is returned.
                    double priceValue = ParseDouble(price);

                    int priceUnitID = 0;
                    // The result of TryParse is ignored. On failure TryParse sets priceUnitID to
                    // 0, so text that is not a number quietly becomes price unit 0.
                    int.TryParse(priceUnit, out priceUnitID);
                    

                    PriceItemInfo priceItem = new PriceItemInfo
                    {
                        ID = idCode,
                        BrandID = brandId,
                        OrderNumber = ordernumber,
                        Description = description,
                        PriceUnitID = priceUnitID,
                        Price = priceValue,
                    };


                    priceItems.Add(priceItem);

                    line = streamReader.ReadLine();
                }
            }
            finally
            {
                // This runs in finally, so the file is closed even when a parse error ends the
                // method.
                if (streamReader != null)
                {
                    streamReader.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            return priceItems;
        }

        /// <summary>
        /// Turns price text into a double, accepting either a comma or a point as the decimal mark.
        /// Null input throws on IndexOf.
        /// </summary>
        private static double ParseDouble(string valueString)
        {
            string workString = valueString;

            // When both '.' and ',' occur after the first character, the one that occurs last is
            // the decimal point and the other is taken as thousands separator. Example: "1.234,56"
            // becomes "1234,56", then "1234.56", and parses as 1234.56; "1,234.56" also gives 1234.56.
            if (valueString.IndexOf('.') > 0 && valueString.IndexOf(',') > 0)
            {
                workString = valueString.LastIndexOf('.') > valueString.LastIndexOf(',') ? valueString.Replace(",", "") : valueString.Replace(".", "");
            }

            // Once this line runs, any comma left is treated as a decimal point. "12,5" gives
            // 12.5, but "1,234" with no point becomes "1.234" and gives 1.234, not 1234.
            workString = workString.Replace(",", ".");

            // InvariantInfo makes the point the decimal mark whatever the current culture is. An
            // empty string throws FormatException.
            return double.Parse(workString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Writes a header, then one row per item in list order. Every header name here matches a
        /// name that ParseFile recognises once lowercased: objectid, brandid, description,
        /// ordernumber, price, priceunit.
        /// </summary>
        public static void ExportToCVS(string pathToFile, List<PriceItemInfo> priceItems)
        {
            CsvWriter csvWriter = new CsvWriter(pathToFile);
            csvWriter.Write("ObjectID");
            csvWriter.Write("BrandID");
            csvWriter.Write("Description");
            csvWriter.Write("ordernumber");
            csvWriter.Write("price");
            csvWriter.Write("priceunit");
            csvWriter.WriteLine();

            foreach (PriceItemInfo priceItem in priceItems)
            {

                csvWriter.Write(priceItem.ID);
                csvWriter.Write(priceItem.BrandID);
                csvWriter.Write(priceItem.Description);
                csvWriter.Write(priceItem.OrderNumber);
                // ToString uses the current culture, so the decimal mark in the output may be a
                // comma or a point. ParseDouble accepts either.
                csvWriter.Write(priceItem.Price.ToString());
                csvWriter.Write(priceItem.PriceUnitID.ToString());

                csvWriter.WriteLine();
            }

            csvWriter.Close();
        }
    }
}
