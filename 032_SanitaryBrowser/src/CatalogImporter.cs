/*
 * Imports a tab-separated sanitary catalog into one manufacturer's database. ImportCsv parses the
 * file through LoadCsv, LoadLine and LoadPrice into CatalogRow records. It creates or reuses a
 * series group per brand and a series per series name, then hands each row to ImportEntry.
 * ImportEntry resolves the row's model file and chooses a path by extension: a database file is
 * imported whole and then patched with the row's values, while a group-object file is persisted
 * through the RoomObject or GroupObject overload. When the run finishes normally, the database
 * info is marked updated and read-only before the connection closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public class CatalogImporter
    {
        /// <summary>
        /// Compared against the lowercased result of Path.GetExtension, so both constants must stay
        /// lowercase with the leading dot.
        /// </summary>
        private const string m_v3dbExtension = ".v3db";
        private const string m_veltaZaExtension = ".veltaza";

        /// <summary>
        /// Returns false if any row fails, but still processes the remaining rows. errorMessages
        /// may be null; otherwise one message is appended per failed row. An exception outside a
        /// row, such as one raised while reading the CSV, aborts the whole run and also returns
        /// false.
        /// </summary>
        public static bool ImportCsv(string csvFile, string manufacturerKey, ref List<string> errorMessages)
        {
            // Checked first so a missing file is reported before any database connection is
            // opened.
            if (!File.Exists(csvFile))
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("Csv file was not found!  Please check parameter csvFile and path. \n" + csvFile);
                return false;
            }
            bool r_success = true;
            List<CatalogRow> entrys;
            
            try
            {
                entrys = LoadCsv(csvFile, '\t');
                // These caches keep one database record per brand and per series name for this
                // run, so repeated rows insert nothing new. The series cache is keyed by name
                // alone, so a name seen again under another brand reuses the first series and its
                // group.
                Dictionary<string, SaniSeries> importSeriesDic = new Dictionary<string, SaniSeries>();
                Dictionary<string, SaniSeriesGroup> importSeriesGroupDic = new Dictionary<string, SaniSeriesGroup>();
                Console.ForegroundColor = ConsoleColor.White;
                // The key is uppercased before lookup, so "abc" and "ABC" select the same manager.
                SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(manufacturerKey.ToUpper());
                dbManager.OpenConnection();
                foreach (CatalogRow entry in entrys)
                {
                    SaniSeries importSeries = null;
                    SaniSeriesGroup importSeriesGroup = null;
                    string brand = entry.Brand;

                    // A blank brand leaves importSeriesGroup null, so a series created on that row
                    // gets no group.
                    if (!string.IsNullOrWhiteSpace(brand))
                    {
                        if (importSeriesGroupDic.ContainsKey(brand))
                        {
                            importSeriesGroup = importSeriesGroupDic[brand];
                        }
                        else
                        {
                            // ID 0 marks a new record. The group is inserted immediately so it
                            // exists before any series refers to it.
                            importSeriesGroup = new SaniSeriesGroup(0, brand, dbManager.DBInfo);
                            dbManager.InsertSeriesGroup(importSeriesGroup);
                            importSeriesGroupDic.Add(brand, importSeriesGroup);
                        }
                    }
                    string seriesName = entry.Series;
                    if (importSeriesDic.ContainsKey(seriesName))
                    {
                        importSeries = importSeriesDic[seriesName];
                    }
                    else
                    {
                        importSeries = new SaniSeries(0, seriesName, dbManager.DBInfo);
                        importSeries.SeriesGroup = importSeriesGroup;
                        dbManager.InsertSeries(importSeries);
                        importSeriesDic.Add(seriesName, importSeries);
                    }
                    // Model files are looked up in an "Objects" folder beside the csv, but a
                    // relative csv path switches to the Objects folder under
                    // PritezaSettings.PritezaPath.
                    string dirName = Path.GetDirectoryName(csvFile) + "\\Objects";
                    if (!Path.IsPathRooted(csvFile))
                    {
                        dirName = PritezaSettings.PritezaPath + "\\Objects";
                    }

                    Console.WriteLine("Import Object:  " + entry.Brand + "_" + entry.Series + "  " + entry.OrderNumber);
                    // A failed row is logged and recorded but does not stop the loop.
                    if ( !ImportEntry(dbManager, entry, importSeries, dirName))
                    {
                        string errorMessage = "Import of object: " + entry.OrderNumber + " failed.";
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine(errorMessage);
                        Console.ForegroundColor = ConsoleColor.White;
                        r_success = false;
                        if (errorMessages != null)
                        {
                            errorMessages.Add(errorMessage);
                        }
                    }
                }
                // Reached only when no exception escaped the loop. It stamps the database as
                // updated and read-only, and it must run before the connection is closed because
                // UpdateDBInfo writes through that connection.
                dbManager.DBInfo.Updated = DateTime.Now;
                dbManager.DBInfo.ReadOnly = true;
                dbManager.UpdateDBInfo(dbManager.DBInfo);
                dbManager.CloseConnectionImmediately();
            }
            catch (Exception ex)
            {
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine("Import error:  " + ex.Message);
                r_success = false;
            }
            return r_success;
        }

        /// <summary>
        /// The FileName column may omit the extension: "sink" tries "sink", then "sink.v3db", then
        /// "sink.veltaza", and the first existing file wins.
        /// </summary>
        private static bool ImportEntry(SaniManufacturerDBManager dbManager, CatalogRow entry, SaniSeries series, string dirName)
        {
            // Any exception while resolving or importing is reported and turns into false for this
            // row only.
            try
            {
                string fileName = dirName + "\\" + entry.FileName;
                if (!File.Exists(fileName))
                {
                    string fileNameV3B = fileName + m_v3dbExtension;
                    if (File.Exists(fileNameV3B))
                    {
                        fileName = fileNameV3B;
                    }
                }
                // This probe appends to the original name, because fileName is unchanged when the
                // .v3db probe found nothing. For example, "sink" is tried, then "sink.v3db", then
                // "sink.veltaza".
                if (!File.Exists(fileName))
                {
                    string fileNameV3D = fileName + m_veltaZaExtension;
                    if (File.Exists(fileNameV3D))
                    {
                        fileName = fileNameV3D;
                    }
                }
                if (!File.Exists(fileName))
                {
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    Console.WriteLine("Can not find file: " + fileName);
                    Console.ForegroundColor = ConsoleColor.White;
                    return false;
                }
                else
                {
                    string extension = Path.GetExtension(fileName);

                    // ToLowerInvariant makes the match case-insensitive, so "Sink.V3DB" is handled
                    // as a database file.
                    if (extension.ToLowerInvariant() == m_v3dbExtension)
                    {
                        SanitaryFileExchange.ImportDatabaseFile(new SaniDatabase(series.DBInfo), new SaniSanitarySeries(series), fileName, false);
                        // The object with the highest ID is taken as the one just imported. The
                        // row's price, order number, name and description then overwrite what the
                        // file carried, and the price is also written through UpdatePrice in the
                        // default currency.
                        uint objectId = dbManager.GetMaxIDOfSaniObject();
                        SaniObject saniObject = dbManager.GetSaniObject(objectId);
                        saniObject.SetPrice(entry.Price);
                        saniObject.OrderNumber = entry.OrderNumber;
                        saniObject.Name = entry.Name;
                        saniObject.Description = entry.Description;
                        dbManager.UpdateSaniObject(saniObject);
                        dbManager.UpdatePrice(saniObject.ObjectID, saniObject.OrderNumber, entry.Price, Currency.Default);
                    }
                    else if (extension.ToLowerInvariant() == m_veltaZaExtension)
                    {
                        string imageFile;
                        // The loader also reports an image path through imageFile; the overloads
                        // decode it only if that file exists.
                        GroupObject groupObject = GroupObjectUtil.LoadVeltaZaFile(fileName, out imageFile, true);
                        // A group holding exactly one room object and one child is imported as
                        // that single room object, keeping its own sanitary data. Any other group
                        // is built into one combined 3D object.
                        if (groupObject.RoomObjects.Count == 1 && groupObject.Children.Count == 1)
                        {
                            return ImportEntry(dbManager, groupObject.RoomObjects.First(), entry, series, imageFile);
                        }
                        return ImportEntry(dbManager, groupObject, entry, series, imageFile);
                    }
                    else
                    {
                        Console.WriteLine("Import error: no supported file format.  " + extension);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine("Import error: " + ex.Message);
                Console.ForegroundColor = ConsoleColor.White;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without saving when the room object has no 3D geometry.
        /// </summary>
        private static bool ImportEntry(SaniManufacturerDBManager dbManager, RoomObject roomObject, CatalogRow entry, SaniSeries series, string fileName)
        {
            Object3D object3D = roomObject.Object3D;
            if (object3D == null)
            {
                return false;
            }
            SanitaryObjectType objType = SanitaryObjectTypeManager.Instance.UnknownType;
            SaniObject saniObject = null;
            if (roomObject.SanitaryObject != null)
            {
                // An existing sanitary record is reused with its data. It is moved to the target
                // series and given ID 0, the same value the constructors below use for new
                // objects.
                saniObject = ((SaniObjectData)roomObject.SanitaryObject).SaniObject;
                saniObject.Series = series;
                saniObject.SetObjectID(0);
            }
            else
            {
                // Without sanitary data, the object gets the unknown type and takes its mounting
                // height, wall distance and price from the room object.
                saniObject = new SaniObject(0, string.Empty, series, roomObject.OrderNumber, "", "", objType.ObjectTypeID);
                saniObject.MountingHeight = roomObject.GetDefaultMountingHeight();
                saniObject.DefaultWallDistance = roomObject.GetDefaultWallDistance();
                saniObject.SetPrice((double)roomObject.Price);
                // Bounding box axes map X to width, Z to height and Y to thickness.
                BoundingBox boundingBox = object3D.CalculateBoundingBox();
                saniObject.Width = boundingBox.SizeX;
                saniObject.Height = boundingBox.SizeZ;
                saniObject.Thickness = boundingBox.SizeY;
            }
            // CSV values always win: a room object priced 100 and imported from a row priced 80 is
            // stored at 80.
            saniObject.SetPrice(entry.Price);
            saniObject.OrderNumber = entry.OrderNumber;
            saniObject.Name = entry.Name;
            saniObject.Description = entry.Description;

            Image image = null;
            // Failures while decoding the image or saving make the method return false before
            // the price update below runs.
            try
            {
                if (File.Exists(fileName))
                {
                    image = ImageUtil.DecodeVsJpeg(fileName, true);
                }
                SanitaryObjectPersister.SaveSaniObject(saniObject, object3D, image, false);

            }
            catch
            {
                return false;
            }
            // Runs after SaveSaniObject, so it uses the object's ID as it stands after saving.
            dbManager.UpdatePrice(saniObject.ObjectID, saniObject.OrderNumber, entry.Price, Currency.Default);
            return true;
        }

        private static bool ImportEntry(SaniManufacturerDBManager dbManager, GroupObject groupObject, CatalogRow entry, SaniSeries series, string fileName)
        {
            // The whole group is built into one 3D object, so the dimensions below cover all of
            // its members.
            Object3D object3D = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build(groupObject);
            if (object3D == null)
            {
                return false;
            }
            SanitaryObjectType objType = SanitaryObjectTypeManager.Instance.UnknownType;
            
            IList<RoomObject> roomObjects = groupObject.RoomObjects;
            // The type comes from the first room object's sanitary data when it has any; otherwise
            // it stays the unknown type.
            if ( roomObjects.Any() && roomObjects.First().SanitaryObject != null)
            {
                objType = roomObjects.First().SanitaryObject.GetObjectType();
            }
            string orderNumer = groupObject.Details.OrderNumber;
            if (string.IsNullOrEmpty(orderNumer))
            {
                orderNumer = groupObject.Details.Name;
            }
            SaniObject saniObject = new SaniObject(0, string.Empty, series, orderNumer, "", "", objType.ObjectTypeID);
            BoundingBox boundingBox = object3D.CalculateBoundingBox();
            saniObject.Width = boundingBox.SizeX;
            saniObject.Height = boundingBox.SizeZ;
            saniObject.Thickness = boundingBox.SizeY;
            saniObject.SetPrice(entry.Price);
            saniObject.OrderNumber = entry.OrderNumber;
            saniObject.Name = entry.Name;
            saniObject.Description = entry.Description;

            Image image = null;

            try
            {
                if (File.Exists(fileName))
                {
                    image = ImageUtil.DecodeVsJpeg(fileName, true);
                }
                SanitaryObjectPersister.SaveSaniObject(saniObject, object3D, image, false);

            }
            catch
            {
                return false;
            }
            dbManager.UpdatePrice(saniObject.ObjectID, saniObject.OrderNumber, entry.Price, Currency.Default);
            return true;
        }

        /// <summary>
        /// The list order fixes the slots of the header index array. LoadLine and LoadPrice find a
        /// column by looking its name up here.
        /// </summary>
        private static List<string> CSV_HEADER = new List<string>() { "Brand", "Series", "OrderNumber", "Description", "Price", "FileName", "Name" };

        /// <summary>
        /// Returns null when the file is missing or has no header line; ImportCsv then fails inside
        /// its catch.
        /// </summary>
        private static List<CatalogRow> LoadCsv(string fileName, char seperator)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }

            StreamReader sr;
            try
            {
                // Reads with code page 1251 and falls back to the system default encoding if that
                // code page cannot be created.
                sr = new StreamReader(fileName, Encoding.GetEncoding(1251));
            }
            catch
            {
                // Fallback
                sr = new StreamReader(fileName, Encoding.Default);
            }
            string line = null;
            line = sr.ReadLine(); // Header
            if (line == null)
            {
                return null;
            }

            // Read index of elements
            int[] headerIndex = new int[CSV_HEADER.Count];
            string[] splittedHeader = line.Split(seperator);
            if (splittedHeader.Length == 0)
            {
                Console.WriteLine("Loaded text delimiter is wrong.\n Import stopped");
                return null;
            }

            // Header names match case-insensitively, and the first matching column wins. A column
            // absent from the header keeps index -1.
            for (int i = 0; i < CSV_HEADER.Count; i++)
            {
                // search header
                headerIndex[i] = -1;
                for (int j = 0; j < splittedHeader.Length; j++)
                {
                    if (CSV_HEADER[i].ToLower() == splittedHeader[j].ToLower())
                    {
                        headerIndex[i] = j;
                        break;
                    }
                }
            }

            // Load lines
            List<CatalogRow> result = new List<CatalogRow>();

            // Each data line is split on the same separator, and rows with an empty FileName are
            // dropped. A missing header column, or a line with fewer fields than a needed index,
            // makes the indexing in LoadLine throw, which ends the whole load.
            while ((line = sr.ReadLine()) != null)
            {
                string[] splittedLine = line.Split(seperator);

                CatalogRow me = LoadLine(headerIndex, splittedLine);

                if (!string.IsNullOrEmpty(me.FileName))
                {
                    result.Add(me);
                }
            }
            sr.Close();


            return result;
        }

        /// <summary>
        /// Fields are taken by header position, so the column order in the file is free.
        /// </summary>
        private static CatalogRow LoadLine(int[] headerIndex, string[] splittedLine)
        {
            CatalogRow result = new CatalogRow()
            {
                Brand = splittedLine[headerIndex[CSV_HEADER.IndexOf("Brand")]],
                Series = splittedLine[headerIndex[CSV_HEADER.IndexOf("Series")]],
                OrderNumber = splittedLine[headerIndex[CSV_HEADER.IndexOf("OrderNumber")]],
                Description = splittedLine[headerIndex[CSV_HEADER.IndexOf("Description")]],
                Price = LoadPrice(headerIndex, splittedLine, "Price"),
                FileName = splittedLine[headerIndex[CSV_HEADER.IndexOf("FileName")]],
                Name = splittedLine[headerIndex[CSV_HEADER.IndexOf("Name")]],
            };
            return result;
        }

        /// <summary>
        /// An empty or unparsable value yields 0; for example, "n/a" becomes 0. float.Parse follows
        /// the current culture's number format.
        /// </summary>
        private static float LoadPrice(int[] headerIndex, string[] splittedLine, string elementName)
        {
            float result = 0;
            string s_price = splittedLine[headerIndex[CSV_HEADER.IndexOf(elementName)]];
            if (!string.IsNullOrEmpty(s_price))
            {
                try
                {
                    result = float.Parse(s_price);
                }
                catch (Exception)
                {
                    return result;
                }
            }
            return result;
        }
    }
}
