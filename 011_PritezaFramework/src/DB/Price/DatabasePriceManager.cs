/*
 * Keeps an in-memory price database per brand and copies matching prices onto tiles, sanitary
 * objects and Drametro objects. Initialize stores the Priteza service handler and the named
 * web-service handlers. It then starts a background task that first loads saved route configs and
 * CSV price lists, then refreshes configs and prices from the service. Route configs and price
 * lists are stored in dictionaries keyed by numeric brand ID for tiles and string brand ID for
 * sanitary items. Each brand's price list is keyed by item ID, order number or description, as its
 * config's binding field selects. Fetched prices are saved through DatabasePriceItemInfoHolder, so
 * a later start loads them before any service is contacted.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;

namespace Priteza.Framework.DB.Price
{
    /// <summary>
    /// Reached only through Instance. The private constructor creates empty dictionaries, so
    /// lookups simply find nothing before any config has loaded.
    /// </summary>
    public class DatabasePriceManager
    {
        #region Instance

        private static DatabasePriceManager current;

        private DatabasePriceManager()
        {
            this.SaniPriceItems = new Dictionary<string, Dictionary<string, PriceItemInfo>>();
            this.TilePriceItems = new Dictionary<uint, Dictionary<string, PriceItemInfo>>();
            this.SaniRouteConfigs = new Dictionary<string, DatabasePriceRouteConfig>();
            this.TileRouteConfigs = new Dictionary<uint, DatabasePriceRouteConfig>();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Handlers keyed by the name each one reports from GetName; a route config selects one
        /// through its ServiceName. This stays null until Initialize runs.
        /// </summary>
        private Dictionary<string, IWebServicePriceHandler> priceWebServiceHandlers;

        #endregion

        #region ServiceProperties

        /// <summary>
        /// When null, every refresh and live-lookup method returns 0, null or an empty string
        /// without contacting anything.
        /// </summary>
        private IPritezaServicePriceHandler PritezaServicePriceProcessor { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Sanitary route configs keyed by string BrandID. When the service lists a brand twice,
        /// the first config is kept.
        /// </summary>
        private Dictionary<string, DatabasePriceRouteConfig> SaniRouteConfigs { get; set; }

        /// <summary>
        /// Tile route configs keyed by BrandIDNumerical, which is the same numeric ID that tiles
        /// report through their brand.
        /// </summary>
        private Dictionary<uint, DatabasePriceRouteConfig> TileRouteConfigs { get; set; }

        /// <summary>
        /// Per-brand price lists, each keyed by the binding field of that brand's config; a reload
        /// replaces the whole inner dictionary.
        /// </summary>
        private Dictionary<string, Dictionary<string, PriceItemInfo>> SaniPriceItems { get; set; }

        private Dictionary<uint, Dictionary<string, PriceItemInfo>> TilePriceItems { get; set; }
        #endregion

        #region Functions

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static DatabasePriceManager Instance
        {
            get
            {
                if (DatabasePriceManager.current == null)
                    DatabasePriceManager.current = new DatabasePriceManager();
                return DatabasePriceManager.current;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated handler name, so each handler must report a distinct
        /// name. The load started at the end runs on a separate task, so this method returns before
        /// any prices are available.
        /// </summary>
        public void Initialize(IPritezaServicePriceHandler pritezaServiceHandler,List<IWebServicePriceHandler> webServices)
        {
            this.PritezaServicePriceProcessor = pritezaServiceHandler;
            this.priceWebServiceHandlers = new Dictionary<string, IWebServicePriceHandler>();
            foreach (IWebServicePriceHandler serviceHandler in webServices)
                this.priceWebServiceHandlers.Add(serviceHandler.GetName(), serviceHandler);

            this.LoadSavedPriceRouteConfigs();
        }

        /// <summary>
        /// Returns without change unless the tile's brand has both a route config and a loaded
        /// price list. The lookup key follows the binding field: the tile ID as a string, the order
        /// number or the description. Finding no match, or a binding field other than these three,
        /// leaves the tile untouched.
        /// </summary>
        public void SetPriceInfoIfContainsInPriceDB(Priteza.Datamodel.Tiles.Tile tile)
        {
            if (!this.TileRouteConfigs.ContainsKey(tile.Series.Brand.BrandID))
                return;
            if (!this.TilePriceItems.ContainsKey(tile.Series.Brand.BrandID))
                return;

            var config = this.TileRouteConfigs[tile.Series.Brand.BrandID];
            var tileInfos = this.TilePriceItems[tile.Series.Brand.BrandID];

            PriceItemInfo priceInfo = null;

            if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_ITEM_ID)
            {
                string tileID = tile.TileID.ToString();
                if (tileInfos.ContainsKey(tileID))
                    priceInfo = tileInfos[tileID];

            }
            else if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_ORDERNUMBER)
            {
                string orderNumber = tile.OrderNumber;
                if (tileInfos.ContainsKey(orderNumber))
                    priceInfo = tileInfos[orderNumber];
            }
            else if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_DESCRIPTIONS)
            {
                string description = tile.Description;
                if (tileInfos.ContainsKey(description))
                    priceInfo = tileInfos[description];
            }

            if (priceInfo != null)
            {
                SetPriceItemInfoToTile(tile, priceInfo);
            }

        }

        /// <summary>
        /// Overwrites price, unit and available quantity. The description is replaced only when the
        /// price item has a non-empty one. The unit is mapped through ConvertToTilePriceUnitType
        /// and then fetched from the tile database by its numeric value.
        /// </summary>
        public static void SetPriceItemInfoToTile(Priteza.Datamodel.Tiles.Tile tile, PriceItemInfo priceItem)
        {
            tile.Price = (float)priceItem.Price;
            Priteza.Datamodel.Tiles.PriceUnits unit = DatabasePriceManager.ConvertToTilePriceUnitType(priceItem.PriceUnitID);
            tile.PriceUnit =  Get.TileDBManager.PriceUnits.GetByID((uint)unit);
            tile.QuantityAvailable = priceItem.QuantityAvailable;
            if (!string.IsNullOrEmpty(priceItem.Description))
                tile.Description = priceItem.Description;            
        }

        /// <summary>
        /// Wraps the object in SaniObjectData so it can share GetPriceBySanitary with Drametro
        /// objects. The price is narrowed to float before widening to double, so it keeps only
        /// float precision.
        /// </summary>
        public void SetPriceInfoIfContainsInPriceDB(SaniObject saniObject)
        {
            SaniObjectData data = new SaniObjectData(saniObject);
            PriceItemInfo foundPrice = this.GetPriceBySanitary(data);
            if (foundPrice != null)
            {
                saniObject.SetPrice((double)(float)foundPrice.Price);
                // The unit ID is passed through as is, whereas tiles map theirs through
                // ConvertToTilePriceUnitType.
                saniObject.PriceUnit = new Priteza.Datamodel.Details.PriceUnit((uint)foundPrice.PriceUnitID);
                saniObject.QuantityAvailable = foundPrice.QuantityAvailable;
                if (!string.IsNullOrEmpty(foundPrice.Description))
                    saniObject.Description = foundPrice.Description;
            }
        }

        /// <summary>
        /// Only the cached price value is set; unit, quantity and description are left as they are.
        /// </summary>
        public void SetPriceInfoIfContainsInPriceDB(DrametroObject drametroObject)
        {
            DrametroObjectData data = new DrametroObjectData(drametroObject,true);
            PriceItemInfo foundPrice = this.GetPriceBySanitary(data);
            if (foundPrice != null)
            {
                drametroObject.PriceCachedValue = (double)foundPrice.Price; 
            }
        }

        /// <summary>
        /// Shared lookup for sanitary and Drametro objects via ISanitary; brand keys are strings here,
        /// unlike tiles.
        /// </summary>
        private PriceItemInfo GetPriceBySanitary(ISanitary sani)
        {
            PriceItemInfo foundPrice = null;
            // A brand needs both a route config and a loaded price list; missing either one means
            // no price.
            if (!this.SaniRouteConfigs.ContainsKey(sani.BrandID))
                return null;

            if (!this.SaniPriceItems.ContainsKey(sani.BrandID))
                return null;

            var config = this.SaniRouteConfigs[sani.BrandID];
            var infoList = this.SaniPriceItems[sani.BrandID];

            
            foundPrice = null;
            // Same key choice as for tiles, using the item's ObjectID, OrderNumber or Description;
            // an unknown binding field leaves the result null.
            if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_ITEM_ID)
            {
                if (infoList.ContainsKey(sani.ObjectID))
                    foundPrice = infoList[sani.ObjectID];

            }
            else if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_ORDERNUMBER)
            {
                if (infoList.ContainsKey(sani.OrderNumber))
                    foundPrice = infoList[sani.OrderNumber];
            }
            else if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_DESCRIPTIONS)
            {
                if (infoList.ContainsKey(sani.Description))
                    foundPrice = infoList[sani.Description];
            }

            return foundPrice;
        }

        /// <summary>
        /// First reloads every route config from the service, so a brand newly added there is
        /// found. Returns the number of price items fetched, or 0 when there is no service, no
        /// config for the brand, or no data.
        /// </summary>
        public int GetLatestTilePrices(uint brandID)
        {
            if (this.PritezaServicePriceProcessor == null)
                return 0;

            this.LoadTilePriceRouteConfigs();

            if (!this.TileRouteConfigs.ContainsKey(brandID))
                return 0;

            DatabasePriceRouteConfig config = this.TileRouteConfigs[brandID];
            return this.GetLatestPrices(config);
        }

        public int GetLatestSaniPrices(string brandID)
        {
            if (this.PritezaServicePriceProcessor == null)
                return 0;

            // This reload replaces both the tile and the sanitary config dictionaries, so it also
            // serves the sanitary lookup that follows.
            this.LoadTilePriceRouteConfigs();

            if (!this.SaniRouteConfigs.ContainsKey(brandID))
                return 0;

            DatabasePriceRouteConfig config = this.SaniRouteConfigs[brandID];
            return this.GetLatestPrices(config);
        }

        /// <summary>
        /// Fetches one tile's price live from the brand's named web service without touching the
        /// cached lists. It returns null unless the brand's config uses the service source type.
        /// </summary>
        public PriceItemInfo GetLatestTilePriceItem(Priteza.Datamodel.Tiles.Tile tile)
        {
           

            if (this.PritezaServicePriceProcessor == null)
                return null;

            

            if (!this.TileRouteConfigs.ContainsKey(tile.Brand.BrandID))
                return null;

            PriceItemInfo info = null;
            DatabasePriceRouteConfig config = this.TileRouteConfigs[tile.Brand.BrandID];
            if (config.SourceDataTypeID == DatabasePriceRouteConfig.SOURCE_DATA_TYPE_SERVICE_FILE)
            {
                IWebServicePriceHandler priceProcessor = this.priceWebServiceHandlers[config.ServiceName];

                // A handler is initialized on first use with the config's URL and the user name
                // and password decoded from the credential string; later calls reuse that setup.
                if (!priceProcessor.IsInitialized())
                {
                    System.Net.NetworkCredential credentials = StringCoderHelper.CreateNetworkCredential(config.Credentials);
                    priceProcessor.Initialize(config.Url, credentials.UserName, credentials.Password);
                }

                // The request carries the tile's ID and order number plus the config's binding
                // field, and the item the handler returns replaces it.
                info = new PriceItemInfo();
                info.DatabaseTypeID = PriceItemInfo.TILE_DATABASE_TYPE_ID;
                info.BrandID = tile.Brand.BrandID.ToString();
                info.OrderNumber = tile.OrderNumber;
                info.BindingFieldID = config.BindingFieldID;
                info.ID = tile.TileID.ToString();
                info = priceProcessor.GetPriceItem(info);
            }
            return info;
        }

        /// <summary>
        /// Only checks for a route config; the price list itself may not be loaded yet.
        /// </summary>
        public bool HasTilePrices(uint brandID)
        {
            return (this.TileRouteConfigs != null && this.TileRouteConfigs.ContainsKey(brandID));
        }

        public bool HasSanitaryPrices(string brandID)
        {
            return (this.SaniRouteConfigs != null && this.SaniRouteConfigs.ContainsKey(brandID));
        }

        #endregion


        #region ReadSavedDatabasePriceData and PriceItems

        private void LoadSavedPriceRouteConfigs()
        {
            // Saved data loads first, so lookups work while the service refresh is still running.
            // Each stage catches its own exceptions, so a failure in one does not skip the other.
            Task t = new Task(() =>
            {
                try {
                    this.LoadSavedRouteConfigs();
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }

                try {
                    this.LoadLatestPricesFromServices();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            });
            t.Start();
        }

        /// <summary>
        /// Configs come from the XML file, and each one's CSV is then loaded into its price list. A
        /// brand with no CSV still gets an empty price list.
        /// </summary>
        private void LoadSavedRouteConfigs()
        {
            List<DatabasePriceRouteConfig> configs = DatabasePriceItemInfoHolder.LoadDatabasePriceRouteConfigs();
            if (configs != null)
            {
                this.LoadPriceRouteConfigs(configs);
                foreach (DatabasePriceRouteConfig config in configs)
                {
                    List<PriceItemInfo> infos = DatabasePriceItemInfoHolder.LoadPriceItemInfos(config);
                    if (infos != null)
                    {
                        this.LoadPriceItems(config, infos);
                    }
                }
            }
        }

        /// <summary>
        /// A failure for one config is logged and the loop moves on to the next config.
        /// </summary>
        private void LoadLatestPricesFromServices()
        {
            if (this.PritezaServicePriceProcessor == null)
                return;

            List<DatabasePriceRouteConfig> configs = this.LoadTilePriceRouteConfigs();
            foreach (DatabasePriceRouteConfig config in configs)
            {
                try
                {
                    this.GetLatestPrices(config);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Despite the name, this replaces both the tile and the sanitary config dictionaries with
        /// the service's current list and saves that whole list to the XML file. Price lists are
        /// not cleared here. Returns null without a service, which every caller checks for first.
        /// </summary>
        private List<DatabasePriceRouteConfig> LoadTilePriceRouteConfigs()
        {
            if (this.PritezaServicePriceProcessor == null)
                return null;
            List<DatabasePriceRouteConfig> configs = this.PritezaServicePriceProcessor.GetPricesRouteConfigs();
            this.SaniRouteConfigs = new Dictionary<string, DatabasePriceRouteConfig>();
            this.TileRouteConfigs = new Dictionary<uint, DatabasePriceRouteConfig>();
            this.LoadPriceRouteConfigs(configs);
            DatabasePriceItemInfoHolder.SaveDatabasePriceConfigs(configs.ToArray());
            return configs;
        }

        /// <summary>
        /// Each config goes to the sanitary or the tile dictionary by DatabaseTypeID; other types
        /// are ignored. A brand already present keeps its existing config.
        /// </summary>
        private void LoadPriceRouteConfigs(List<DatabasePriceRouteConfig> configs)
        {
            foreach(DatabasePriceRouteConfig config in configs)
            {
                if (config.DatabaseTypeID == PriceItemInfo.SANI_DATABASE_TYPE_ID)
                {
                    if(!this.SaniRouteConfigs.ContainsKey(config.BrandID))
                        this.SaniRouteConfigs.Add(config.BrandID,config);
                }
                else if (config.DatabaseTypeID == PriceItemInfo.TILE_DATABASE_TYPE_ID)
                {
                    if (!this.TileRouteConfigs.ContainsKey(config.BrandIDNumerical))
                        this.TileRouteConfigs.Add(config.BrandIDNumerical, config);
                }
            }
        }

        /// <summary>
        /// Builds a lookup keyed by the binding field and keeps the first item when several share a
        /// key. For example, two items with order number 100-7 priced 10 and 12 give a lookup that
        /// returns 10. The new list then replaces any existing one for the brand.
        /// </summary>
        private void LoadPriceItems(DatabasePriceRouteConfig config, List<PriceItemInfo> priceItemInfos)
        {
            Dictionary<string, PriceItemInfo> priceList = null;
            if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_ITEM_ID)
            {
                priceList = new Dictionary<string, PriceItemInfo>();
                foreach (PriceItemInfo info in priceItemInfos)
                {
                    if (!priceList.ContainsKey(info.ID))
                        priceList.Add(info.ID, info);
                }
            }
            else if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_ORDERNUMBER)
            {
                priceList = new Dictionary<string, PriceItemInfo>();
                foreach (PriceItemInfo info in priceItemInfos)
                {
                    if (!priceList.ContainsKey(info.OrderNumber))
                        priceList.Add(info.OrderNumber, info);
                }
            }else if (config.BindingFieldID == DatabasePriceRouteConfig.BINDING_FIELD_DESCRIPTIONS)
            {
                priceList = new Dictionary<string, PriceItemInfo>();
                foreach (PriceItemInfo info in priceItemInfos)
                {
                    if (!priceList.ContainsKey(info.Description))
                        priceList.Add(info.Description, info);
                }
            }

            
            if (config.DatabaseTypeID == PriceItemInfo.TILE_DATABASE_TYPE_ID)
            {
                if (!this.TilePriceItems.ContainsKey(config.BrandIDNumerical))
                {
                    this.TilePriceItems.Add(config.BrandIDNumerical, priceList);
                }
                else
                    this.TilePriceItems[config.BrandIDNumerical] = priceList;
            }
            else if (config.DatabaseTypeID == PriceItemInfo.SANI_DATABASE_TYPE_ID)
            {
                if (!this.SaniPriceItems.ContainsKey(config.BrandID))
                {
                    this.SaniPriceItems.Add(config.BrandID, priceList);
                }
                else
                    this.SaniPriceItems[config.BrandID] = priceList;
            }
        }

        /// <summary>
        /// Picks the source by synchronization type. Sync via the Priteza server asks the service
        /// handler. Direct sync uses the named web service when the source type is the service
        /// file; otherwise it downloads and parses the file at the config's URL. An unknown sync
        /// type, or a null result, returns 0 and leaves the cached data unchanged.
        /// </summary>
        private int GetLatestPrices(DatabasePriceRouteConfig config)
        {
            List<PriceItemInfo> priceItemInfos = null;
            if (config.SynchronizationTypeID == DatabasePriceRouteConfig.SYNCHRONIZATION_TYPE_VIA_PRITEZA_SERVER)
            {
                priceItemInfos = this.PritezaServicePriceProcessor.GetPrices(config.DatabaseTypeID, config.BrandID, null);
            }
            else if (config.SynchronizationTypeID == DatabasePriceRouteConfig.SYNCHRONIZATION_TYPE_DIRECTLY_TO_PRITEZA_CLIENT)
            {
                if (config.SourceDataTypeID == DatabasePriceRouteConfig.SOURCE_DATA_TYPE_SERVICE_FILE)
                {
                    // An unknown service name leaves the result null, so the method returns 0.
                    if (this.priceWebServiceHandlers.ContainsKey(config.ServiceName))
                    {
                        IWebServicePriceHandler serviceHandler = this.priceWebServiceHandlers[config.ServiceName];
                        if (!serviceHandler.IsInitialized())
                        {
                            System.Net.NetworkCredential credentials = StringCoderHelper.CreateNetworkCredential(config.Credentials);
                            serviceHandler.Initialize(config.Url, credentials.UserName, credentials.Password);
                        }

                        priceItemInfos = serviceHandler.GetPrices(config.DatabaseTypeID, config.BrandID, null);
                    }
                        
                }
                else
                {
                    DatabasePriceFileProcessor processor = new DatabasePriceFileProcessor(config,Get.PritezaSettings.TempPath);
                    priceItemInfos = processor.GetPriceItemInfo();
                }
                       

            }else
                return 0;

            if (priceItemInfos == null)
                return 0;

            // Fetched items replace the in-memory list and are also written to the brand's CSV,
            // which LoadSavedRouteConfigs reads on the next start.
            this.LoadPriceItems(config, priceItemInfos);
            DatabasePriceItemInfoHolder.SavePriceItemInfos(config, priceItemInfos);

            return priceItemInfos.Count;

        }

        /// <summary>
        /// Without a service handler there is no message source, so an empty string is returned.
        /// </summary>
        public string GetErrorMessage(Exception ex)
        {
            if (this.PritezaServicePriceProcessor == null)
                return string.Empty;
            return this.PritezaServicePriceProcessor.GetErrorMessage(ex);
        }


        #endregion

        /// <summary>
        /// Casts the ID to the details enum and maps each of the five known members to the tile
        /// member of the same name. Any other ID, for example a value outside those five, falls
        /// back to SqMeter.
        /// </summary>
        public static Priteza.Datamodel.Tiles.PriceUnits ConvertToTilePriceUnitType(int priceUnitID)
        {
            Priteza.Datamodel.Details.PriceUnits unitType = (Priteza.Datamodel.Details.PriceUnits)priceUnitID;
            Priteza.Datamodel.Tiles.PriceUnits unit = Priteza.Datamodel.Tiles.PriceUnits.SqMeter;
            if (unitType == Priteza.Datamodel.Details.PriceUnits.SqMeter)
            {
                unit = Priteza.Datamodel.Tiles.PriceUnits.SqMeter;
            }else if (unitType == Priteza.Datamodel.Details.PriceUnits.LinMeter)
            {
                unit = Priteza.Datamodel.Tiles.PriceUnits.LinMeter;
            }else if (unitType == Priteza.Datamodel.Details.PriceUnits.Piece)
            {
                unit = Priteza.Datamodel.Tiles.PriceUnits.Piece;
            }else if (unitType == Priteza.Datamodel.Details.PriceUnits.Kilogram)
            {
                unit = Priteza.Datamodel.Tiles.PriceUnits.Kilogram;
            }else if (unitType == Priteza.Datamodel.Details.PriceUnits.Board)
            {
                unit = Priteza.Datamodel.Tiles.PriceUnits.Board;
            }
            return unit;
        }

    }
}
