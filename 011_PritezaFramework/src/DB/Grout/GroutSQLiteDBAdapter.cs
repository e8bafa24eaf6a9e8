/*
 * Reads and writes a grout catalog of brands, product series, products with colors, and packings
 * in an SQLite file, using SQL built as strings. Text values are escaped by doubling quotes, and
 * numbers are written in invariant format. Read methods hand a row delegate to ExecuteReader and
 * build datamodel objects from it. Color names are localized through a left join to
 * TranslationColor for the current language, falling back to the base name. Packing data comes
 * either from a join or from a lazily loaded dictionary of all packings. Writes go through
 * ExecuteNonQuery, which opens the connection, runs the statement, reads last_insert_rowid and
 * closes the connection again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;

using Priteza.Datamodel.Materials;
using Priteza.Framework.Diagnostics;


namespace Priteza.Framework.DB.Grout
{
    using Grout = Priteza.Datamodel.Materials.Grout;

    public class GroutSQLiteDBAdapter : SQLiteDBAdapterBase, IGroutDBAdapter, IDBAdapter
    {
        /// <summary>
        /// Set only by CreateConnection from GetVersionStructure, so it is 1.0 once a connection
        /// has been created and null before.
        /// </summary>
        Version versionStructure;

        /// <summary>
        /// Cache of every ProductPacking row grouped by ProductID. It is null until
        /// GetPackingInformation first needs it, then filled once by ReadPackingInformation and
        /// reused for the lifetime of this adapter.
        /// </summary>
        Dictionary<uint, List<GroutPacking>> packingsByProduct = null;


        public override void CreateConnection(string path)
        {
            // An existing file has its attributes reset to Normal, which clears a read-only flag
            // before connecting. A path with no file skips this step.
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }

            string connectionString = "URI=file:" + path;
            m_connection = new SQLiteConnection(connectionString, true);

            VersionStructure = GetVersionStructure();
        }

        public Version VersionStructure
        {
            get { return versionStructure; }
            private set { versionStructure = value; }
        }


        public GroutBrand GetBrandByID(uint brandID)
        {
            GroutBrand returnBrand = null;

            // brandID is an unsigned integer, so concatenating it needs no quoting or escaping.
            string query = "SELECT  Brand.BrandID, Brand.[Name] as BrandName, Brand.Url, Brand.Usable, Brand.[Order] as BrandOrder " +
                            "FROM Brand " +
                           "WHERE Brand.BrandID = " + brandID;

            // Each call of the delegate overwrites returnBrand, so with several rows the last one
            // read wins, and with no row the method returns null.
            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                string Name1 = reader.GetString("BrandName");
                string URL = reader.GetString("Url");
                bool usable = reader.GetBool("Usable");
                // A missing order value is read as -1.
                int order = reader.GetInt("BrandOrder", -1);

                returnBrand = new GroutBrand(brandID) { Name = Name1, URL = URL, Usable = usable, Order = order };
            });

            return returnBrand;
        }

        public List<GroutBrand> GetBrands()
        {

            List<GroutBrand> brands = new List<GroutBrand>();

            string query = "SELECT  Brand.BrandID, Brand.[Name] as BrandName, Brand.Url, Brand.Usable, Brand.[Order] as BrandOrder " +
                            "FROM Brand";

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                int brandID = reader.GetInt("BrandID", 0);
                string Name1 = reader.GetString("BrandName");
                string URL = reader.GetString("Url");
                bool usable = reader.GetBool("Usable");
                int Order = reader.GetInt("BrandOrder", -1);

                brands.Add(new GroutBrand(brandID) { Name = Name1, URL = URL, Usable = usable, Order = Order });
            });

            return brands;
        }

        public Grout GetGroutByColor(Color color)
        {

            // Fetched before the query and returned when no product has this color.
            Grout defaultGrout = Grout.DefaultGrout;
            Priteza.Datamodel.Materials.Grout returnGrout = null;

            // Inner joins keep only products that have a color, series and brand. TranslationColor
            // is left-joined on the current language, so an untranslated color still gives a row,
            // with TranslationText null. The color is matched as six uppercase hex digits:
            // Color.FromArgb(255, 128, 0) becomes 'FF8000'.
            string query = " SELECT Product.*,  ProductSeries.*,  ProductSeries.[Name] as ProductName,  Brand.BrandID, Brand.[Name] as BrandName, Brand.Url, " +
                                         " Color.ColorID, Color.[Name] as ColorName, Color.[RGB] as ColorRGB, TranslationColor.TranslationText "

                                         + " FROM  ((( Product " +
                                         "  INNER JOIN Color on Color.ColorID = Product.ColorID ) " +
                          "  INNER JOIN ProductSeries on ProductSeries.ProductSeriesID = Product.ProductSeriesID ) " +
                          "  INNER JOIN Brand on Brand.BrandID = ProductSeries.BrandID ) " +
                                         "  LEFT  JOIN  TranslationColor " +
                                         "  ON  ( Product.ColorID  =  TranslationColor.ColorID " +
                                         "  AND  TranslationColor.LanguageID = '" + EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' ) " +
                                         " WHERE Color.RGB = '" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2") + "'";



            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                // Only the first row is used; any further products sharing the color are skipped.
                if (returnGrout != null)
                {
                    return;
                }

                int BrandID = reader.GetInt("BrandID", 0);
                string Name1 = reader.GetString("BrandName");
                string URL = reader.GetString("Url");

                GroutBrand brand = new GroutBrand(BrandID) { Name = Name1, URL = URL };

                // The series ID becomes the GroutProduct's ID, while Product.ProductID, read
                // below, becomes the grout's own ID.
                int ProductID = reader.GetInt("ProductSeriesID", 0);
                string ProductName = reader.GetString("ProductName");
                double JointWidthMin = reader.GetDouble("JointWidthMin", 0);
                double JointWidthMax = reader.GetDouble("JointWidthMax", 0);
                bool Indoor = reader.GetBool("Indoor");
                bool Outdoor = reader.GetBool("Outdoor");

                GroutProduct product = new GroutProduct(ProductID) { Brand  = brand, Name = ProductName, JointWidthMin = JointWidthMin,
                    JointWidthMax = JointWidthMax, Indoor = Indoor, Outdoor = Outdoor } ;

                uint productID = reader.GetUInt("ProductID", 0);
                uint ColorID = reader.GetUInt("ColorID", 0);
                string ColorName = reader.GetString("ColorName");
                string RGB = reader.GetString("ColorRGB");
                string TranslationText = reader.GetString("TranslationText");

                string Name = null;
                // Packing comes from the cached ProductPacking table. When the product has no
                // packing row, a GroutPacking constructed from the color name supplies the order
                // number, price, price unit and kg values instead.
                GroutPacking Packing = GetPackingInformation(productID);
                if (Packing == null)
                {
                    Packing = new GroutPacking(ColorName);
                }

                // The translated color name is used when it is present and non-empty; Name is
                // always null here.
                Priteza.Datamodel.Materials.Grout Grout1 = new Priteza.Datamodel.Materials.Grout(productID)
                {
                    GroutProduct = product, ColorName = string.IsNullOrEmpty(TranslationText) ? ColorName : TranslationText,
                    ColorID = ColorID, RGB = ParseColor(RGB), Name = Name,
                    OrderNnumber = Packing.OrderNnumber, Price = Packing.Price, PriceUnit = Packing.PriceUnit, KgPerPacking = Packing.KgPerPacking
                };
                
                returnGrout = Grout1;
            });

            return returnGrout ?? defaultGrout;
        }

        /// <summary>
        /// Returns the first cached packing for a product ID, or null when there is none. The first
        /// call loads the whole ProductPacking table.
        /// </summary>
        GroutPacking GetPackingInformation(uint groutID)
        {
            if (packingsByProduct == null)
            {
                ReadPackingInformation();
            }

            if (!packingsByProduct.ContainsKey(groutID))
            {
                return null;
            }

            if (packingsByProduct[groutID] == null || packingsByProduct[groutID].Count == 0)
            {
                return null;
            }

            // With several packings only the first one read is used. If the reader returns order
            // numbers A then B for product 7, the result is A.
            return packingsByProduct[groutID][0];
        }

        void ReadPackingInformation()
        {
            string query = " SELECT * FROM  ProductPacking ";

            // The dictionary is created before the query runs, so the delegate below can fill it
            // directly.
            packingsByProduct = new Dictionary<uint, List<GroutPacking>>();

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                // A row with a null ProductID is grouped under 0 through the reader default.
                uint productID = (uint)reader.GetInt("ProductID", 0);

                string OrderNumber = reader.GetString("OrderNumber");
                float Price = reader.GetFloat("Price", 0);
                uint PriceUnit = (uint)reader.GetInt("PriceUnit", 0);
                float KgPerPacking = reader.GetFloat("KgPerPacking", 0);

                if (!packingsByProduct.ContainsKey(productID))
                {
                    packingsByProduct.Add(productID, new List<GroutPacking>());
                }

                packingsByProduct[productID].Add(new GroutPacking(OrderNumber)
                {
                    Price = Price,
                    PriceUnit = PriceUnit,
                    KgPerPacking = KgPerPacking
                });

            });

        }

        /// <summary>
        /// Liefert ein Grout Objekt nach der ID zurueck,
        /// wenn kein Grout zur entsprechenden ID vorhanden ist,
        /// wird das Grout Grout.DefaultGrout zurueckgeliefert.
        /// </summary>
        public Grout GetGroutByID(uint groutID)
        {

            // ID 0 returns the default grout without touching the database.
            if (groutID == 0)
            {
                return Grout.DefaultGrout;
            }

            Priteza.Datamodel.Materials.Grout returnGrout = null;

            // Unlike GetGroutByColor, only ColorID is taken from Product. BrandID and the series
            // Name come from ProductSeries.*.
            string query = " SELECT Product.ColorID,  ProductSeries.*,  Brand.[Name] as BrandName, Brand.Url, " +
                                         " Color.ColorID, Color.[Name] as ColorName, Color.[RGB] as ColorRGB, " +
                                         "  TranslationColor.TranslationText "
                + " FROM  ((( Product  " +
                "  INNER JOIN Color on Color.ColorID = Product.ColorID )  " +
                "  INNER JOIN ProductSeries on ProductSeries.ProductSeriesID = Product.ProductSeriesID )  " +
                "  INNER JOIN Brand on Brand.BrandID = ProductSeries.BrandID )  " +
                "  LEFT  JOIN  TranslationColor " +
                "  ON  ( Product.ColorID  =  TranslationColor.ColorID " +
                "  AND  TranslationColor.LanguageID = '" + EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' ) " +
                " WHERE Product.ProductID = " + groutID;

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                // Keeps the first row; any later rows for the same ID are ignored.
                if (returnGrout != null)
                {
                    return;
                }

                int brandID = reader.GetInt("BrandID", 0);
                string brandName = reader.GetString("BrandName");
                string brandURL = reader.GetString("Url");

                GroutBrand brand = new GroutBrand(brandID)
                {
                    Name = brandName,
                    URL = brandURL
                };


                int iProductID = reader.GetInt("ProductSeriesID", 0);
                // Name is the ProductSeries column, so it holds the series name.
                string sName = reader.GetString("Name");
                double fJointWidthMin = reader.GetDouble("JointWidthMin", 0);
                double fJointWidthMax = reader.GetDouble("JointWidthMax", 0);
                bool bIndoor = reader.GetBool("Indoor");
                bool bOutdoor = reader.GetBool("Outdoor");

                GroutProduct product = new GroutProduct(iProductID)
                {
                    Brand = brand,
                    Name = sName,
                    JointWidthMin = fJointWidthMin,
                    JointWidthMax = fJointWidthMax,
                    Indoor = bIndoor,
                    Outdoor = bOutdoor
                };


                uint colorID = reader.GetUInt("ColorID", 0);
                string ColorName = reader.GetString("ColorName");
                string RGB = reader.GetString("ColorRGB");
                string TranslationText = reader.GetString("TranslationText");

                string Name = null;
                // Packing is looked up by the requested groutID, which equals Product.ProductID
                // for every row this query returns.
                GroutPacking Packing = GetPackingInformation(groutID);
                if (Packing == null)
                {
                    Packing = new GroutPacking(ColorName);
                }

                Priteza.Datamodel.Materials.Grout Grout = new Priteza.Datamodel.Materials.Grout(groutID)
                {
                    GroutProduct = product, ColorID = colorID, ColorName = string.IsNullOrEmpty(TranslationText) ? ColorName : TranslationText,
                    RGB = ParseColor(RGB), Name = Name,
                    OrderNnumber = Packing.OrderNnumber, Price = Packing.Price, PriceUnit = Packing.PriceUnit, KgPerPacking = Packing.KgPerPacking
                };

                returnGrout = Grout;

            });

            return returnGrout ?? Grout.DefaultGrout;
        }

        /// <summary>
        /// The LEFT JOIN on ProductPacking yields one row per packing. A grout with two packings
        /// therefore appears twice, with the same ID and different packing values. A grout without
        /// packings appears once, with the reader's defaults, such as 0 for price, price unit and
        /// kg.
        /// </summary>
        public List<Grout> GetGroutsWithPackings(GroutProduct product)
        {
            List<Grout> grouts = new List<Grout>();

            // product.ProductID here is the series ID, so all grouts of that series are read.
            string query = " SELECT Product.*,  ProductPacking.*,  Color.ColorID, Color.[Name] as ColorName, Color.[RGB] as ColorRGB,  TranslationColor.TranslationText "
                + " FROM  Product  INNER JOIN Color on Color.ColorID = Product.ColorID "
                + " LEFT  JOIN ProductPacking on Product.ProductID = ProductPacking.ProductID "
                + " LEFT  JOIN  TranslationColor"
                + " ON  ( Product.ColorID  =  TranslationColor.ColorID"
                + " AND  TranslationColor.LanguageID = '" + EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' )"
                + " WHERE Product.ProductSeriesID = " + product.ProductID;

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                int groutID = reader.GetInt("ProductID", 0);
                // ColorID is read as int and cast to uint, as PriceUnit is below; a null column
                // becomes 0.
                uint colorID = (uint)reader.GetInt("ColorID", 0);
                string ColorName = reader.GetString("ColorName");
                string RGB = reader.GetString("ColorRGB");
                string TranslationText = reader.GetString("TranslationText");

                string Name = null;

                string OrderNumber = reader.GetString("OrderNumber");
                float Price = reader.GetFloat("Price", 0);
                uint PriceUnit = (uint)reader.GetInt("PriceUnit", 0);
                float KgPerPacking = reader.GetFloat("KgPerPacking", 0);

                GroutPacking groutPacking = new GroutPacking(OrderNumber)
                {
                    Price = Price,
                    PriceUnit = PriceUnit,
                    KgPerPacking = KgPerPacking
                };


                Priteza.Datamodel.Materials.Grout grout = new Priteza.Datamodel.Materials.Grout((uint)groutID)
                {
                    GroutProduct = product, ColorID = colorID, ColorName = string.IsNullOrEmpty(TranslationText) ? ColorName : TranslationText,
                    RGB = ParseColor(RGB), Name = Name,
                    OrderNnumber = OrderNumber, Price = Price, PriceUnit = PriceUnit, KgPerPacking = KgPerPacking
                };

                grouts.Add(grout);

            });

            return grouts;

        }

        /// <summary>
        /// Returns one grout per Product row of the series. Packing data comes from the lazily
        /// loaded cache rather than a join, so each grout carries at most its first packing.
        /// </summary>
        public List<Grout> GetGrouts(GroutProduct product)
        {
            List<Grout> grouts = new List<Grout>();

            string query = " SELECT Product.*,  Color.ColorID, Color.[Name] as ColorName, Color.[RGB] as ColorRGB,  TranslationColor.TranslationText "

                + " FROM  ( Product  INNER JOIN Color on Color.ColorID = Product.ColorID ) "
                + " LEFT  JOIN  TranslationColor"
                + " ON  ( Product.ColorID  =  TranslationColor.ColorID"
                + " AND  TranslationColor.LanguageID = '" + EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' )"
                + " WHERE Product.ProductSeriesID = " + product.ProductID;

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                uint groutID = reader.GetUInt("ProductID", 0);
                uint colorID = reader.GetUInt("ColorID", 0);
                string ColorName = reader.GetString("ColorName");
                string RGB = reader.GetString("ColorRGB");
                string TranslationText = reader.GetString("TranslationText");

                string Name = null;
                GroutPacking Packing = GetPackingInformation(groutID);

                if (Packing == null)
                {
                    Packing = new GroutPacking(ColorName);
                }

                Priteza.Datamodel.Materials.Grout grout = new Priteza.Datamodel.Materials.Grout(groutID)
                {
                    GroutProduct = product, ColorID = colorID, ColorName = string.IsNullOrEmpty(TranslationText) ? ColorName : TranslationText,
                    RGB = ParseColor(RGB), Name = Name,
                    OrderNnumber = Packing.OrderNnumber, Price = Packing.Price, PriceUnit = Packing.PriceUnit, KgPerPacking = Packing.KgPerPacking
                };

                grouts.Add(grout);

            });

            return grouts;
        }

        /// <summary>
        /// Parst einen String im HTML Format in ein Farb-Objekt
        /// </summary>
        static Color ParseColor(string color)
        {
            // The components start at 0, so a parse failure leaves every component not yet parsed
            // at 0.
            int iRed = 0;
            int iGreen = 0;
            int iBlue = 0;

            try
            {
                // Only leading spaces are removed. The next six characters must be hex pairs for
                // red, green and blue, so "FF8000" gives (255, 128, 0).
                color = color.TrimStart(' ');

                iRed = Int32.Parse(color.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                iGreen = Int32.Parse(color.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                iBlue = Int32.Parse(color.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception ex)
            {
                // A null, short or non-hex string is reported and does not throw. For "1020", red
                // becomes 16 and green 32, then Substring(4, 2) throws, so the result is (16, 32,
                // 0).
                ErrorManager.Report("GroutMSAccessDBAdapter::ParseColor ", "", ex, "", true);
            }

            return Color.FromArgb(iRed, iGreen, iBlue);
        }

        /// <summary>
        /// Liefert eine List mit allen Grouts der entsprechenden Marke zurueck.
        /// </summary>
        public List<Grout> GetGrouts(GroutBrand brand)
        {

            List<Grout> grouts = new List<Grout>();

            // Products and their grouts are fetched through Get.GroutDBManager rather than this
            // instance, so the result depends on the adapter that manager uses.
            foreach (GroutProduct product in Get.GroutDBManager.GetProducts(brand))
            {
                List<Grout> groutsTemp = Get.GroutDBManager.GetGrouts(product);

                grouts.AddRange(groutsTemp);
            }

            return grouts;
        }

        /// <summary>
        /// Liefert eine List mit allen Grouts samt Packungen der entsprechenden Marke zurueck.
        /// </summary>
        public List<Grout> GetGroutsWithPackings(GroutBrand brand)
        {

            List<Grout> grouts = new List<Grout>();

            // Works like GetGrouts(brand) but collects the per-packing rows of
            // GetGroutsWithPackings for each product.
            foreach (GroutProduct product in Get.GroutDBManager.GetProducts(brand))
            {
                List<Grout> groutsTemp = Get.GroutDBManager.GetGroutsWithPackings(product);

                grouts.AddRange(groutsTemp);
            }

            return grouts;
        }

        /// <summary>
        /// Liefert ein Product anhand der entsprechenden brandID und der productID.
        /// </summary>
        public GroutProduct GetProductByID(GroutBrand brand, uint productID)
        {

            // Product ID 0 returns null without a query. brand must not be null, because its
            // BrandID goes into the SQL.
            if (productID == 0)
            {
                return null;
            }


            // Both brand and series ID must match, so a series belonging to another brand yields
            // null.
            string query = "SELECT * FROM ProductSeries  " +
                            "WHERE ProductSeries.BrandID = " + brand.BrandID + " " +
                                "AND ProductSeries.ProductSeriesID = " + productID;

            GroutProduct product = null;
            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                string sName = reader.GetString("Name");
                double fJointWidthMin = reader.GetDouble("JointWidthMin", 0);
                double fJointWidthMax = reader.GetDouble("JointWidthMax", 0);
                bool bIndoor = reader.GetBool("Indoor");
                bool bOutdoor = reader.GetBool("Outdoor");

                // The product keeps the passed brand object and ID. With no matching row, product
                // stays null.
                product = new GroutProduct(productID)
                {
                    Brand = brand,
                    Name = sName,
                    JointWidthMin = fJointWidthMin,
                    JointWidthMax = fJointWidthMax,
                    Indoor = bIndoor,
                    Outdoor = bOutdoor
                };
            });
            return product;
        }

        /// <summary>
        /// Liefert eine Liste mit allen Produkten der entsprechenden Marke.
        /// </summary>
        public List<GroutProduct> GetProducts(GroutBrand brand)
        {

            List<GroutProduct> products = new List<GroutProduct>();

            string query = "SELECT * FROM ProductSeries  " +
                            "WHERE ProductSeries.BrandID = " + brand.BrandID;

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {


                // The series ID comes from the row; the brand is the passed object rather than one
                // read back from the database.
                int iProductID = reader.GetInt("ProductSeriesID", 0);
                string sName = reader.GetString("Name");
                double fJointWidthMin = reader.GetDouble("JointWidthMin", 0);
                double fJointWidthMax = reader.GetDouble("JointWidthMax", 0);
                bool bIndoor = reader.GetBool("Indoor");
                bool bOutdoor = reader.GetBool("Outdoor");

                products.Add(new GroutProduct(iProductID) { Brand = brand, Name = sName, JointWidthMin = fJointWidthMin, JointWidthMax = fJointWidthMax, Indoor = bIndoor, Outdoor = bOutdoor });

            });

            return products;
        }

        /// <summary>
        /// Liefert die aktuelle Versionsnummer der Struktur.
        /// </summary>
        public Version GetVersionStructure()
        {
            // A fixed structure version; no table is read.
            return new Version(1, 0);
        }

        /// <summary>
        /// Ersetzt die Packungen eines Grouts.
        /// </summary>
        public void UpdateGroutPackings(uint groutID, List<GroutPacking> packings)
        {
            string query = string.Empty;

            // All of the product's packing rows are deleted first, then one INSERT runs per
            // packing. Each statement runs separately through ExecuteNonQuery with no enclosing
            // transaction, and an empty list leaves the product without packings.
            query = "DELETE FROM ProductPacking WHERE ProductPacking.ProductID=" + groutID;
            ExecuteNonQuery(query);

            foreach (GroutPacking item in packings)
            {

                // Price and KgPerPacking use the invariant culture so the decimal separator is a
                // point. Under a comma culture, 12.5 would otherwise be written as "12,5" and
                // split the VALUES list.
                query = "INSERT INTO ProductPacking (ProductID,OrderNumber,Price,PriceUnit,KgPerPacking) VALUES ( "
                    + groutID + ",'"
                    + EscapeSqlText(item.OrderNnumber) + "'," + item.Price.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + item.PriceUnit + "," + item.KgPerPacking.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";

                ExecuteNonQuery(query);
            }
        }

        /// <summary>
        /// Executes a statement.
        /// </summary>
        /// <returns>the id of the last inserted row, or -1 on error</returns>
        public int ExecuteNonQuery(string query)
        {
            // Result values: 0 for a null or blank query, -1 when opening or executing throws, and
            // otherwise last_insert_rowid from the same connection. InsertProduct, InsertColor and
            // InsertGrout return this value as the new row's ID.
            int recordsAffected = 0;


            if (query is null)
            {
                return recordsAffected;
            }

            if (query.Trim().Length == 0)
            {
                return recordsAffected;
            }

            try
            {
                OpenConnection();

                SQLiteCommand cmd = m_connection.CreateCommand();

                try
                {
                    cmd.CommandText = query;

                    // The ID lookup is skipped when the command reports -1, which leaves the
                    // result at 0.
                    if (cmd.ExecuteNonQuery() != -1)
                    {
                        // last_insert_rowid belongs to the connection, so it must be read here,
                        // before the finally block closes the connection.
                        recordsAffected = (int)GetLastInsertRowNum(cmd);
                    }




                }
                catch (Exception ex)
                {
                    // The inner catch also logs to the console; both catches turn any failure into
                    // -1.
                    Console.WriteLine(ex.ToString());
                    // Error
                    recordsAffected = -1;
                }
            }
            catch (Exception)
            {
                recordsAffected = -1;
            }
            finally
            {
                // The connection is closed after every statement, whether it succeeded or not.
                CloseConnection();
            }

            return recordsAffected;
        }

        /// <summary>
        /// Reuses the command by replacing its text. SQLite reports the row ID as a 64-bit integer,
        /// hence the long cast.
        /// </summary>
        long GetLastInsertRowNum(SQLiteCommand cmd)
        {
            string lastInsertIdQuery = "select last_insert_rowid()";

            cmd.CommandText = lastInsertIdQuery;

            return (long)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal, e.g. it's becomes
        /// it''s. Non-string values go through Convert.ToString first.
        /// </summary>
        static string EscapeSqlText(object value)
        {
            string text = Convert.ToString(value);

            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        ///   Insert a Product into The database.
        /// </summary>
        /// <param name="product"></param>
        /// <returns>Product ID</returns>
        public long InsertProduct(GroutProduct product)
        {

            // Booleans are concatenated as True or False and numbers in invariant format, and
            // product.Brand must be set. The result is the new ProductSeries row ID, or -1 on
            // failure.
            string query = "INSERT INTO ProductSeries (BrandID, Name, JointWidthMin, JointWidthMax, Indoor, Outdoor) " +
                            "VALUES ( " + product.Brand.BrandID + ",'" + EscapeSqlText(product.Name) + "'," + product.JointWidthMin.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + product.JointWidthMax.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + product.Indoor.ToString() + "," + product.Outdoor.ToString() + ")";

            return ExecuteNonQuery(query);
        }

        /// <summary>
        /// Returns the ID of the color with this name and RGB value, or 0 if it does not exist in the database.
        /// </summary>
        /// <param name="colorName"></param>
        /// <param name="colorRGB"></param>
        /// <returns>ColorID or 0</returns>
        public int GetColorID(string colorName, string colorRGB)
        {
            int result = 0;

            // The RGB value is upper-cased before comparison, so lower-case input still matches
            // upper-case rows. With several matches the last row's ID wins, and with none the
            // result is 0.
            string query = "SELECT * FROM Color  " +
                            "WHERE Color.Name = '" + EscapeSqlText(colorName) + "' AND Color.RGB = '" + EscapeSqlText(colorRGB.ToUpper()) + "'";

            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                result = reader.GetInt("ColorID", 0);
            });

            return result;
        }

        /// <summary>
        ///   Insert a New Color into The database.
        /// </summary>
        /// <param name="colorName"></param>
        /// <param name="colorRGB"></param>
        /// <returns>Color ID</returns>
        public int InsertColor(string colorName, string colorRGB)
        {
            // The RGB text is stored exactly as given. The result is the new ColorID, or -1 on
            // failure.
            string query = "INSERT INTO Color (Name, RGB) " +
                            "VALUES ( '" + EscapeSqlText(colorName) + "'" + ",'" + EscapeSqlText(colorRGB) + "'" + ")";

            return ExecuteNonQuery(query);
        }

        /// <summary>
        ///   Insert a New Grout into The database.
        /// </summary>
        /// <param name="colorID"></param>
        /// <param name="productID"></param>
        /// <returns>Grout ID</returns>
        public int InsertGrout(uint colorID, long productID)
        {
            // Links a color to a series as a new Product row. The returned ID is the grout ID that
            // GetGroutByID and GetGrouts use.
            string query = "INSERT INTO Product (ProductSeriesID, ColorID) " +
                            "VALUES ( " + productID + "," + colorID + ")";

            return ExecuteNonQuery(query);
        }

        public void UpdateProduct(GroutProduct groutProduct)
        {
            // Only the joint widths and the indoor and outdoor flags are written; name and brand
            // stay as stored.
            string query = "" +
                " UPDATE ProductSeries " +
                " SET " +
                " JointWidthMin = " + groutProduct.JointWidthMin.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
                " JointWidthMax = " + groutProduct.JointWidthMax.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
                " Indoor = " + groutProduct.Indoor.ToString() + "," +
                " Outdoor = " + groutProduct.Outdoor.ToString() +
                " WHERE ProductSeriesID = " + groutProduct.ProductID;

            ExecuteNonQuery(query);
        }

        /// <summary>
        /// Check if the Grout exists in the database.
        /// return 0 if it does not exist
        /// </summary>
        /// <param name="colorID"></param>
        /// <param name="productID"></param>
        /// <returns>Grout ID or 0</returns>
        public int GetGroutID(uint colorID, long productID)
        {
            int result = 0;
            // Returns the ProductID of the row linking this color and series: the last one read if
            // several match, or 0 if none does.
            string query = "SELECT * FROM Product  " +
                             "WHERE Product.ColorID = " + colorID +
                             " AND Product.ProductSeriesID = " + productID;
            ExecuteReader(query, delegate(DataReaderSQLite reader)
            {
                result = reader.GetInt("ProductID", 0);
            });

            return result;
        }

    }
}
