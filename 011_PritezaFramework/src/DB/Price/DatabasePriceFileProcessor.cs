/*
 * Downloads one brand's price file from a route config's URL into a temp folder, unpacks it when
 * it is a zip, and parses the result into price items. GetPriceItemInfo drives the whole path.
 * DownloadDatabasePrice writes the file, and an optional extraction step picks the file to parse.
 * ParsePriceFile then chooses a parser by the config's source data type. Finally the extracted
 * folder and the downloaded file are deleted. Cleanup failures are only written to the console, so
 * they never keep the parsed items from being returned.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Details;
using Priteza.Framework.Coding;
using Priteza.Framework.Util.ZipCompression.Zip;

namespace Priteza.Framework.DB.Price
{
    public class DatabasePriceFileProcessor
    {
        private DatabasePriceRouteConfig routeConfig;
        public DatabasePriceFileProcessor(DatabasePriceRouteConfig config,string tempFolder)
        {
            this.routeConfig = config;
            this.TempFolder = tempFolder;
        }

        private string TempFolder { get; set; }

        /// <summary>
        /// Download, extraction and parse errors propagate to the caller; only the two delete steps
        /// at the end swallow their exceptions.
        /// </summary>
        public List<PriceItemInfo> GetPriceItemInfo()
        {
            string tempFile = this.DownloadDatabasePrice();
            string theFile = tempFile;
            string decompressedFolder = string.Empty;
            if(Path.GetExtension(theFile).ToLower() == ".zip")
            {
                string tempDecompress = Path.Combine(this.TempFolder,"ImportPrices");
                // Each archive gets its own folder named after it; for example,
                // 12_Brand_prices.zip extracts into ImportPrices\Temp_12_Brand_prices under
                // TempFolder.
                decompressedFolder = Path.Combine(tempDecompress,"Temp_" + Path.GetFileNameWithoutExtension(theFile));
                if (!Directory.Exists(tempDecompress))
                    Directory.CreateDirectory(tempDecompress);
                ZipCompressionHelper helper = new ZipCompressionHelper();

                helper.ExtractZip(theFile, decompressedFolder, "", "*");

                string[] files = System.IO.Directory.GetFiles(decompressedFolder);
                // Only the first file found in the extracted folder is parsed. If the archive held
                // no files, theFile still points at the zip itself and that path goes to the
                // parser.
                if (files.Length > 0)
                    theFile = files[0];
            }
            List<PriceItemInfo> info = this.ParsePriceFile(theFile);

            // decompressedFolder is set only on the zip path, so a plain download skips this
            // delete.
            if(!string.IsNullOrEmpty(decompressedFolder))
            {
                try
                {
                    Directory.Delete(decompressedFolder,true);
                }catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }

            if(!string.IsNullOrEmpty(tempFile))
            {
                try
                {
                    System.IO.File.Delete(tempFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }

            return info;
        }

        private string DownloadDatabasePrice()
        {
            string newTarget = this.TempFolder + "\\" + this.routeConfig.BrandID + "_" + this.routeConfig.BrandName + "_" + Path.GetFileName(this.routeConfig.Url);
            string dir = Path.GetDirectoryName(newTarget);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            WebClient client = new WebClient();
            // Credentials are attached only when the config carries a credential string; otherwise
            // the download is made without them.
            if(!string.IsNullOrEmpty( this.routeConfig.Credentials))
                client.Credentials = StringCoderHelper.CreateNetworkCredential(this.routeConfig.Credentials);
            client.DownloadFile(this.routeConfig.Url, newTarget);
            return newTarget;
        }

        /// <summary>
        /// Only the CSV source type yields items here; every other source type ends in null, which
        /// GetLatestPrices in the manager turns into a count of 0.
        /// </summary>
        private List<PriceItemInfo> ParsePriceFile(string fileName)
        {
            if(this.routeConfig.SourceDataTypeID == DatabasePriceRouteConfig.SOURCE_DATA_TYPE_CSV_FILE)
            {
                return CsvPriceItemInfoParser.ParseFile(fileName);
            }else if(this.routeConfig.SourceDataTypeID == DatabasePriceRouteConfig.SOURCE_DATA_TYPE_XML_FILE)
            {

            }else if (this.routeConfig.SourceDataTypeID == DatabasePriceRouteConfig.SOURCE_DATA_TYPE_JSON_FILE)
            {

            }
            return null;
        }
    }
}
