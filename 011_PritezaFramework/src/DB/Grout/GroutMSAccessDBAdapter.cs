/*
 * Reads grout brands, products and grout colours from an Access database over OLE DB and builds
 * the datamodel objects from each result row. Each query method passes a ReadHandler delegate to
 * ExecuteReader, collects rows into local variables captured by that delegate, and returns them
 * once the read finishes. CreateConnection must run first: it opens the connection and records the
 * structure version, which the grout readers check before touching the price and packing columns.
 * Colour names come from a per-language translation join that falls back to the untranslated name,
 * and stored hex colour strings become Color values through ParseColor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using Priteza.Datamodel;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using System.Drawing;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.DB.Grout
{
    using Grout = Priteza.Datamodel.Materials.Grout;

    /// <summary>
    /// The msaccess adapter
    /// </summary>
    public class GroutMSAccessDBAdapter : DBAdapterBase, IGroutDBAdapter
    {
        /// <summary>
        /// Returns the default true constant
        /// </summary>
        public override string TrueConstant
        {
            get
            {
                // The value is the literal text "True", which the Access provider understands as a
                // boolean constant.
                return "True";
            }
        }

        /// <summary>
        /// Backing field for VersionStructure; it is assigned only in CreateConnection.
        /// </summary>
        private Version versionStructure;
        public override void CreateConnection(string path) {
            // Setting the attributes to Normal clears any other attributes on an existing file,
            // such as read-only, before the connection is built.
            if (File.Exists(path))
                File.SetAttributes(path, FileAttributes.Normal);
            string connectString = ApplicationPlatform.GetDatabaseProvider(true) + "Data Source=" + path;
            
            // The connection has to be assigned before GetVersionStructure runs, because that
            // method queries the DBInfo table through this connection.
            this.Connection = new OleDbConnection(connectString);
            this.VersionStructure = this.GetVersionStructure();
        }

        /// <summary>
        /// Gets all the brands
        /// </summary>
        /// <returns>The brands</returns>
        public List<GroutBrand> GetBrands()
        {
            List<GroutBrand> brands = new List<GroutBrand>();
            // The handler adds one GroutBrand to the captured list for each row, so an empty Brand
            // table yields an empty list rather than null.
            ReadHandler del = delegate(DataReader dr)
            {
                int brandID = dr.GetInt("BrandID");
                string name = dr.GetString("BrandName");
                string url = dr.GetString("Url");
                bool usable = dr.GetValue<bool>("Usable");
                // The fallback argument -1 goes to the reader as the value for the BrandOrder
                // column.
                int order = dr.GetValue<int>("BrandOrder",-1);
                brands.Add(new GroutBrand(brandID) { Name = name, URL = url, Usable = usable, Order = order });
            };
            // Name and Order are bracketed and given aliases because both are reserved words in
            // Access SQL; the handler reads them by the aliases BrandName and BrandOrder.
            this.ExecuteReader("SELECT  Brand.BrandID, Brand.[Name] as BrandName, Brand.Url, Brand.Usable, Brand.[Order] as BrandOrder FROM Brand", del);
            return brands;
        }

        /// <summary>
        /// Gets a brand from it's id
        /// </summary>
        /// <param name="brandID">The brands id</param>
        /// <returns>The brand</returns>
        public GroutBrand GetBrandByID(uint brandID)
        {
            // This stays null when no row matches, so callers get null for an unknown brand id.
            GroutBrand brand = null;
            ReadHandler del = delegate(DataReader dr)
            {
                string name = dr.GetString("BrandName");
                string url = dr.GetString("Url");
                bool usable = dr.GetValue<bool>("Usable");
                int order = dr.GetValue<int>("BrandOrder", -1);
                brand = new GroutBrand(brandID) { Name = name, URL = url, Usable = usable, Order = order };
            };
            // brandID is a uint and is appended straight into the WHERE clause as a number.
            ExecuteReader("SELECT  Brand.BrandID, Brand.[Name] as BrandName, Brand.Url, Brand.Usable, Brand.[Order] as BrandOrder FROM Brand WHERE Brand.BrandID = " + brandID, del);
            return brand;
        }

        #region product methods

        /// <summary>
        /// Gets the products for a certain brand
        /// </summary>
        /// <param name="brand">The IBrand</param>
        /// <returns>A list with the products</returns>
        public List<GroutProduct> GetProducts(GroutBrand brand)
        {
            List<GroutProduct> products = new List<GroutProduct>();
            ReadHandler del = delegate(DataReader dr)
            {
                int productID = dr.GetInt("ProductID");
                string name = dr.GetString("Name");
                // The widths are read as int and widened to double, so they only ever carry whole
                // values.
                double jointWidthMin = dr.GetValue<int>("JointWidthMin", 0);
                double jointWidthMax = dr.GetValue<int>("JointWidthMax", 0);
                bool indoor = dr.GetValue<bool>("Indoor");
                bool outdoor = dr.GetValue<bool>("Outdoor");
                products.Add(new GroutProduct(productID) { Brand = brand, Name = name, JointWidthMin = jointWidthMin, JointWidthMax = jointWidthMax, Indoor = indoor, Outdoor = outdoor });
            };
            // brand.BrandID is read without a null check; GroutDBManager.GetProducts throws
            // ArgumentException for a null brand before reaching here.
            this.ExecuteReader("SELECT * FROM Product " +
                " WHERE Product.BrandID = " + brand.BrandID, del);
            return products;
        }

        /// <summary>
        /// Gets a product from it's client side object id
        /// </summary>
        /// <param name="productID">The products client side object id</param>
        /// <returns>The product</returns>
        public GroutProduct GetProductByID(GroutBrand brand, uint productID)
        {
            // This stays null when the brand and product pair matches no row.
            GroutProduct product = null;
            ReadHandler del = delegate(DataReader dr) {
                string name = dr.GetString("Name");
                double jointWidthMin = dr.GetValue<int>("JointWidthMin", 0);
                double jointWidthMax = dr.GetValue<int>("JointWidthMax", 0);
                bool indoor = dr.GetValue<bool>("Indoor");
                bool outdoor = dr.GetValue<bool>("Outdoor");
                product = new GroutProduct(productID) { Brand = brand, Name = name, JointWidthMin = jointWidthMin, JointWidthMax = jointWidthMax, Indoor = indoor, Outdoor = outdoor };
            };
            ExecuteReader("SELECT * FROM Product " +
                " WHERE Product.BrandID = " + brand.BrandID + " AND Product.ProductID = " + productID, del);
            return product;
        }

        /// <summary>
        /// Gets the greoutslist that is on product
        /// </summary>
        /// <param name="product">The product the grout is on</param>
        /// <returns>The grouts</returns>
        public List<Grout> GetGrouts(GroutProduct product)
        {
            List<Grout> grouts = new List<Grout>();
            ReadHandler del = delegate(DataReader dr) {
                // ProductColorID is the grout's id and is cast to uint when the Grout is built.
                int groutID = dr.GetInt("ProductColorID");
                string orderNumber = dr.GetString("OrderNumber");
                string colorName = dr.GetString("ColorName");
                string sRGB = dr.GetString("ColorRGB");
                string translationString = dr.GetString("TranslationText");
                // These defaults stay in place for a 1.0 database, whose ProductColor table has no
                // name, description, price or packing columns.
                string name = null;
                string description = null;
                float price = 0;
                uint priceUnit = 0;
                float kgPerPacking = 0;
                // Version comparison is by component, so 1.0 skips these reads while 1.1 or 1.2
                // performs them.
                if (this.VersionStructure >= new Version(1, 1))
                {
                    name = dr.GetString("Name");
                    description = dr.GetString("Description");
                    price = dr.GetValue<float>("Price");
                    priceUnit = (uint)dr.GetValue<int>("PriceUnit");
                    kgPerPacking = dr.GetValue<float>("KgPerPacking");
                }
                // The translated text replaces the colour name only when it is non-empty; a NULL
                // from the left join or an empty translation keeps Color.Name.
                grouts.Add(new Grout((uint)groutID) { OrderNnumber = orderNumber, GroutProduct = product, ColorName = String.IsNullOrEmpty(translationString) ? colorName : translationString, RGB = GroutMSAccessDBAdapter.ParseColor(sRGB), Name = name, Price = price, PriceUnit = priceUnit, Description = description, KgPerPacking = kgPerPacking });

            };
            // The left join keeps grouts that have no translation for the current language; the
            // language value has its quotes doubled by EscapeSqlText before being placed in the
            // literal.
            this.ExecuteReader(" SELECT ProductColor.*,  Color.[Name] as ColorName, Color.[RGB] as ColorRGB,  TranslationColor.TranslationText " +
                    " FROM  ( ProductColor " +
                    " INNER JOIN Color on Color.ColorID = ProductColor.ColorID ) " +
                    "LEFT  JOIN  TranslationColor " +
                    " ON " +
                    " ( ProductColor.ColorID  =  TranslationColor.ColorID " +
                    " AND  TranslationColor.LanguageID = '" + GroutMSAccessDBAdapter.EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' ) " +
                    "WHERE ProductColor.ProductID = " + product.ProductID, del);
            return grouts;
        }


        public Grout GetGroutByID(uint groutID)
        {
            // Id 0 returns the default grout without running a query.
            if (groutID == 0)
                return Grout.DefaultGrout;

            Grout g = null;
            ReadHandler del = delegate(DataReader dr)
            {
                // only the first row is used
                if (g != null)
                    return;
                //brand
                int brandID = dr.GetInt("BrandID");
                string brandName = dr.GetString("BrandName");
                string url = dr.GetString("Url");
                GroutBrand brand = new GroutBrand(brandID) { Name = brandName, URL = url };

                //product
                int productID = dr.GetInt("ProductID");
                string productName = dr.GetString("Name");
                double jointWidthMin = dr.GetValue<int>("JointWidthMin", 0);
                double jointWidthMax = dr.GetValue<int>("JointWidthMax", 0);
                bool indoor = dr.GetValue<bool>("Indoor");
                bool outdoor = dr.GetValue<bool>("Outdoor");
                GroutProduct product = new GroutProduct(productID) { Brand = brand, Name = productName, JointWidthMin = jointWidthMin, JointWidthMax = jointWidthMax, Indoor = indoor, Outdoor = outdoor };

                //grout
                string orderNumber = dr.GetString("OrderNumber");
                string colorName = dr.GetString("ColorName");
                string sRGB = dr.GetString("ColorRGB");
                string translationString = dr.GetString("TranslationText");
                string name = null;
                string description = null;
                float price = 0;
                uint priceUnit = 0;
                float kgPerPacking = 0;
                if (this.VersionStructure >= new Version(1, 1))
                {
                    name = dr.GetString("Name");
                    description = dr.GetString("Description");
                    price = dr.GetValue<float>("Price");
                    priceUnit = (uint)dr.GetValue<int>("PriceUnit");
                    kgPerPacking = dr.GetValue<float>("KgPerPacking");
                }
                // The grout keeps the groutID argument instead of reading ProductColorID, which
                // this query does not select.
                Grout returnGrout = new Grout(groutID) { OrderNnumber = orderNumber, GroutProduct = product, ColorName = String.IsNullOrEmpty(translationString) ? colorName : translationString, RGB = GroutMSAccessDBAdapter.ParseColor(sRGB), Name = name, Price = price, PriceUnit = priceUnit, Description = description, KgPerPacking = kgPerPacking };

                g = returnGrout;
            };

            this.ExecuteReader(" SELECT  ProductColor.OrderNumber, ProductColor.ColorID,  Product.*,   Brand.[Name] as BrandName, Brand.Url,  Color.[Name] as ColorName, Color.[RGB] as ColorRGB,  TranslationColor.TranslationText " +
                    " FROM  ((( ProductColor " +
                    " INNER JOIN Color on Color.ColorID = ProductColor.ColorID ) " +
                    "INNER JOIN Product on Product.ProductID = ProductColor.ProductID ) " +
                    "INNER JOIN Brand on Brand.BrandID = Product.BrandID ) " +
                      "LEFT  JOIN  TranslationColor " +
                    " ON " +
                    " ( ProductColor.ColorID  =  TranslationColor.ColorID " +
                    " AND  TranslationColor.LanguageID = '" + GroutMSAccessDBAdapter.EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' ) " +
                    "WHERE ProductColor.ProductColorID = " + groutID, del);
            // A missing row gives the default grout rather than null.
            return g ?? Grout.DefaultGrout;
        }

        #endregion

        #region grouts

        /// <summary>
        /// Gets all the grouts a specific brand has.
        /// </summary>
        /// <param name="brand">The brand to get the grouts for</param>
        /// <returns>The grouts</returns>
        public List<Grout> GetGrouts(GroutBrand brand)
        {
            List<Grout> returnGrouts = new List<Grout>();
            // The lookup goes through the Get.GroutDBManager singleton rather than this instance,
            // so the adapter set on that manager runs both queries, and its null-brand and
            // null-product checks apply to every call.
            foreach (GroutProduct product in Get.GroutDBManager.GetProducts(brand))
            {
                List<Grout> grouts = Get.GroutDBManager.GetGrouts(product);
                returnGrouts.AddRange(grouts);
            }
            return returnGrouts;
        }

        #endregion

        public Grout GetGroutByColor(Color color)
        {
            Grout defaultGrout = Grout.DefaultGrout;
            // Builds the six-digit upper-case hex form used to match Color.RGB; for example R=255,
            // G=128, B=0 gives "FF8000".
            string colorrgb = color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
            // Product.Name is also aliased as ProductName so the product's name can be read
            // without being confused with the other Name columns in the join.
            string querry =   " SELECT ProductColor.*,  Product.*,  Product.[Name] as ProductName,  Brand.BrandID, Brand.[Name] as BrandName, Brand.Url,  Color.[Name] as ColorName, Color.[RGB] as ColorRGB, TranslationColor.TranslationText " +
                    " FROM  ((( ProductColor " +
                    " INNER JOIN Color on Color.ColorID = ProductColor.ColorID ) " +
                    "INNER JOIN Product on Product.ProductID = ProductColor.ProductID ) " +
                    "INNER JOIN Brand on Brand.BrandID = Product.BrandID ) " +
                        "LEFT  JOIN  TranslationColor " +
                    " ON " +
                    " ( ProductColor.ColorID  =  TranslationColor.ColorID " +
                    " AND  TranslationColor.LanguageID = '" + GroutMSAccessDBAdapter.EscapeSqlText(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' ) " +
                    "WHERE Color.RGB = '" + colorrgb + "'";
            Grout returnGrout = null;
            ReadHandler del = delegate(DataReader dr) {
                // Only the first matching row is used; a colour shared by several products
                // resolves to whichever row the reader returns first.
                if (returnGrout != null)
                    return;
                int brandId = dr.GetInt("BrandID");
                string brandName = dr.GetString("BrandName");
                string brandUrl = dr.GetString("Url");
                GroutBrand brand = new GroutBrand(brandId) { Name = brandName, URL = brandUrl };
                int productId = dr.GetInt("ProductID");
                string productName = dr.GetString("ProductName");
                double jointWidthMin = dr.GetValue<int>("JointWidthMin", 0);
                double jointWidthMax = dr.GetValue<int>("JointWidthMax", 0);
                bool indoor = dr.GetBool("Indoor");
                bool outdoor = dr.GetBool("Outdoor");
                GroutProduct product = new GroutProduct(productId) { Brand = brand, Name = productName, JointWidthMin = jointWidthMin, JointWidthMax = jointWidthMax, Indoor = indoor, Outdoor = outdoor };
                int groutId = dr.GetInt("ProductColorID");
                string orderNumber = dr.GetString("OrderNumber");
                string colorName = dr.GetString("ColorName");
                string sRGB = dr.GetString("ColorRGB");
                string translationString = dr.GetString("TranslationText");
                string name = null;
                string description = null;
                float price = 0;
                uint priceUnit = 0;
                float kgPerPacking = 0;
                if (this.VersionStructure >= new Version(1, 1))
                {
                    name = dr.GetString("Name");
                    description = dr.GetString("Description");
                    price = dr.GetValue<float>("Price");
                    priceUnit = (uint)dr.GetValue<int>("PriceUnit");
                    kgPerPacking = dr.GetValue<float>("KgPerPacking");
                }
                Grout grout = new Grout((uint)groutId) { OrderNnumber = orderNumber, GroutProduct = product, ColorName = String.IsNullOrEmpty(translationString) ? colorName : translationString, RGB = GroutMSAccessDBAdapter.ParseColor(sRGB), Name = name, Price = price, PriceUnit = priceUnit, Description = description, KgPerPacking = kgPerPacking };
                returnGrout = grout;
            };
            this.ExecuteReader(querry, del);
            // The default grout is fetched before the query and returned when no row matches.
            return returnGrout ?? defaultGrout;
        }

        /// <summary>
        /// Expects at least six hex digits after optional leading spaces, two each for red, green
        /// and blue; for example "  FF8000" gives red 255, green 128, blue 0.
        /// </summary>
        private static Color ParseColor(string s)
        {
            int red = 0; 
            int green = 0;
            int blue = 0;
            // Any parse failure, including a null or too-short string, is caught and reported, and
            // the colour is built from whatever components were parsed before the failure, with
            // the rest left at 0.
            try
            {
                s = s.TrimStart(' ');

                red = int.Parse(s.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                green = int.Parse(s.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                blue = int.Parse(s.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("GroutMSAccessDBAdapter::ParseColor ", "", ex, "", true);
            }
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Makes a value safe to place inside a quoted SQL text literal
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The value with its quotes doubled</returns>
        private static string EscapeSqlText(object value)
        {
            // A null value becomes an empty string, and each single quote is doubled so "it's"
            // becomes "it''s" inside a quoted literal.
            return (Convert.ToString(value) ?? string.Empty).Replace("'", "''");
        }

        #region database version info

        /// <summary>
        /// Only the class itself sets this, inside CreateConnection, so its value reflects the
        /// database most recently connected.
        /// </summary>
        public Version VersionStructure
        {
            get { return this.versionStructure; }
            private set { this.versionStructure = value; }
        }

        /// <summary>
        /// Gets the version of the database structure
        /// </summary>
        /// <returns>The version of the database structure</returns>
        public Version GetVersionStructure()
        {
            // 1.0 is the result whenever the DBInfo table yields no row or the query throws.
            Version version = new Version(1, 0);
            ReadHandler del = delegate(DataReader dr)
            {
                // Each row the handler sees overwrites version, so with several rows the last one
                // read wins; Version.Parse expects text such as "1.1".
                string dbInfo = dr.GetString("VersionStructure");
                version = Version.Parse(dbInfo);
            };
            // A failed DBInfo query is swallowed here, leaving version at 1.0.
            try
            {
                //if tabel is missing than we are in version 1.0 (ver 1.0 didn't have this table)
                this.ExecuteReader("SELECT * FROM DBInfo", del);

            }
            catch (Exception)
            {
                // no table no version
            }
            return version;
        }

        #endregion

        /// <summary>
        /// This adapter reads no packing data, so both overloads return the same lists as
        /// GetGrouts.
        /// </summary>
        public List<Grout> GetGroutsWithPackings(GroutProduct product)
        {
            return this.GetGrouts(product);
        }

        public List<Grout> GetGroutsWithPackings(GroutBrand brand)
        {
            // Goes through GetGrouts(GroutBrand), which walks every product of the brand via the
            // manager.
            return this.GetGrouts(brand);
        }

        public void UpdateGroutPackings(uint groutID, List<GroutPacking> packings)
        {
        }
		
        public int GetColorID(string colorName, string colorRGB) {
            return 0;
        }


        public int InsertColor(string colorName, string colorRGB) {
            return 0;
        }

        public int InsertGrout(uint colorID, long productID) {
            return 0;
        }

        public long InsertProduct(GroutProduct product){
            return 0;
        }

        public void UpdateProduct(GroutProduct groutProduct) {
        }

        public int GetGroutID(uint colorID, long productID) {
            return 0;
        }
    }
}
