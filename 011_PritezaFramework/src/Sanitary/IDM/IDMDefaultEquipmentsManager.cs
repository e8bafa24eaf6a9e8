/*
 * Keeps the user's chosen default kitchen equipment per type key in a JSON file under the user
 * data folder, and finds matching catalog objects (worktops, generated drawer and front parts,
 * worktop connectors, hole accessories, plinths) in manufacturer databases reached through
 * IDMDbManager. The singleton loads the saved list once, on first access. Each SetSelected* call
 * updates or adds an entry through SetDefaultEquipment and then rewrites the whole file.
 * GetSanitary and GetWorktopAndPlints turn a stored BrandID/ObjectID pair back into an ISanitary.
 * The worktop, plinth and accessory finders build or match order numbers from dimensions and from
 * variation values on the current document, then clone or wrap the database object they find.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Reached only through Instance, because the constructor is protected; all callers share the
    /// one in-memory defaultEquipments list.
    /// </summary>
    public class IDMDefaultEquipmentsManager
    {
        #region singleton
        public static IDMDefaultEquipmentsManager Instance
        {
            get
            {
                // The instance is created on first access, so the settings file is read at that
                // moment and not at startup.
                if (_instance == null)
                    _instance = new IDMDefaultEquipmentsManager();

                return _instance;
            }
        }
        static IDMDefaultEquipmentsManager _instance;
        #endregion

        #region fields

        /// <summary>
        /// Holds the remembered selections in insertion order; GetDefaulEquipment returns the first
        /// entry that matches, so order decides ties.
        /// </summary>
        List<DefaultEquipment> defaultEquipments;
        #endregion fields

        #region IDM

        /// <summary>
        /// Loads saved defaults. If the folder or file is missing, or reading or parsing throws,
        /// the list stays empty and no error reaches the caller.
        /// </summary>
        protected IDMDefaultEquipmentsManager()
        {
            defaultEquipments = new List<DefaultEquipment>();
            string kitchenFolder = Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen");
            // No Kitchen folder means nothing was ever saved; SaveDefaultEquipments creates the
            // folder on the first write.
            if (!Directory.Exists(kitchenFolder))
                return;
            try
            {
                string defaultEquipmentFile = Path.Combine(kitchenFolder, "DefaultEquipments");
                if (File.Exists(defaultEquipmentFile))
                {
                    string text = File.ReadAllText(defaultEquipmentFile);
                    // A JSON "null" document deserializes to null, so it is replaced with an empty
                    // list to keep later foreach and Add calls valid.
                    defaultEquipments = JsonConvert.DeserializeObject<List<DefaultEquipment>>(text) ?? new List<DefaultEquipment>();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns a stored brand/object pair into an ISanitary by asking that brand's database for
        /// the object; an unknown brand gives null.
        /// </summary>
        private ISanitary GetSanitary(string brandID, string databaseID)
        {
            IDMManufacturerDBManager dbManufacturer = IDMDbManager.Instance.GetManufacturerDBManager(brandID);
            if (dbManufacturer != null)
                return new IDMObjectData(dbManufacturer.GetIDMObject(databaseID));

            return null;
        }

        /// <summary>
        /// Matches on type key and equipment type (null equals null for sanitary and worktop
        /// entries). Carcase shape only narrows the search when the request is "18".
        /// </summary>
        private DefaultEquipment GetDefaulEquipment(IDMTypeKeys idmTypeKey, IDMEquipmentTypes? equipmentType, string carcaseShapeNumber = "")
        {
            foreach (var equipment in defaultEquipments)
            {
                // If the request is "18", only entries saved with "18" match. For any other
                // request, including "" or null, the first entry with matching keys wins, whatever
                // its stored shape. Example: with entries [shape "", shape "18"] for worktops, a
                // request for "" returns the first one, and a request for "18" returns the second.
                if (equipment.IDMTypeKey == idmTypeKey && equipment.IDMEquipmentType == equipmentType && (equipment.CarcaseShapeNumber == "18" || carcaseShapeNumber != "18"))
                    return equipment;
            }

            return null;
        }

        /// <summary>
        /// Upsert: reuses an existing matching entry, or appends a new one, then overwrites its
        /// brand and object IDs. Because of the "18" rule, saving a non-"18" choice can overwrite
        /// an earlier "18" entry that comes first in the list.
        /// </summary>
        private void SetDefaultEquipment(IDMTypeKeys idmTypeKey, IDMEquipmentTypes? equipmentType, ISanitary sanitary, string carcaseShapeNumber = "")
        {
            DefaultEquipment defaultEquipment = GetDefaulEquipment(idmTypeKey, equipmentType, carcaseShapeNumber);
            // The key fields are set only on a new entry; an entry that is reused keeps its stored
            // CarcaseShapeNumber.
            if (defaultEquipment == null)
            {
                defaultEquipment = new DefaultEquipment();
                defaultEquipment.IDMTypeKey = idmTypeKey;
                defaultEquipment.IDMEquipmentType = equipmentType;
                defaultEquipment.CarcaseShapeNumber = carcaseShapeNumber;
                defaultEquipments.Add(defaultEquipment);
            }
            // Only the IDs are stored, not the object, so GetSanitary must resolve them again
            // through the database later.
            defaultEquipment.BrandID = sanitary.BrandID;
            defaultEquipment.ObjectID = sanitary.ObjectID;
        }

        /// <summary>
        /// Stores the electrical appliance choice under its own equipment type, so each appliance
        /// type keeps a separate default.
        /// </summary>
        public void SetSelectedElectricalAppliance(IDMEquipmentTypes iDMEquipmentType, ISanitary sanitary)
        {
            SetDefaultEquipment(IDMTypeKeys.ElectricalAppliance, iDMEquipmentType, sanitary, "");
            SaveDefaultEquipments();
        }

        /// <summary>
        /// Sanitary choices are keyed only by type key; equipment type is null and shape is empty.
        /// </summary>
        public void SetSelectedSanitary(IDMTypeKeys typeKey, ISanitary sanitary)
        {
            SetDefaultEquipment(typeKey, null, sanitary, "");
            SaveDefaultEquipments();
        }

        /// <summary>
        /// Worktop choices for carcase shape "18" are stored apart from all others. Every other
        /// shape is saved with an empty shape, so all non-"18" carcases share one default.
        /// </summary>
        public void SetSelectedWorktopAndPlints(IDMTypeKeys typeKey, ISanitary sanitary)
        {
            IDMObjectData obj = sanitary as IDMObjectData;
            string carcaseShapeNumber = string.Empty;
            // sanitary is treated as IDMObjectData here to read the carcase shape of the selected
            // catalog object.
            if (typeKey == IDMTypeKeys.WorktopsAndPlinths && obj.IDMObject.CarcaseShapeNumber == "18")
            {
                carcaseShapeNumber = obj.IDMObject.CarcaseShapeNumber;
            }
            SetDefaultEquipment(typeKey, null, sanitary, carcaseShapeNumber);
            SaveDefaultEquipments();
        }

        /// <summary>
        /// Rewrites the entire list as JSON on every change; write errors are ignored, so the
        /// in-memory list can hold choices that were never saved.
        /// </summary>
        void SaveDefaultEquipments()
        {
            string kitchenFolder = Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen");
            try
            {
                if (!Directory.Exists(kitchenFolder))
                {
                    Directory.CreateDirectory(kitchenFolder);
                }
                string fileName = Path.Combine(kitchenFolder, "DefaultEquipments");
                // The file has no extension but contains the JSON array that the constructor reads
                // back as List<DefaultEquipment>.
                string fileContent = JsonConvert.SerializeObject(defaultEquipments);
                File.WriteAllText(fileName, fileContent);
            }
            catch (Exception)
            { }
        }

        public ISanitary GetElecricalEquipment(IDMEquipmentTypes equipmentType)
        {
            return null;
        }

        /// <summary>
        /// Shape defaults to "", so any stored entry with this type key and a null equipment type
        /// can match, including an "18" worktop entry.
        /// </summary>
        public ISanitary GetSanitary(IDMTypeKeys idmTypeKey)
        {
            DefaultEquipment defaultEquipment = GetDefaulEquipment(idmTypeKey, null);
            if (defaultEquipment == null)
                return null;
            return GetSanitary(defaultEquipment.BrandID, defaultEquipment.ObjectID);
        }

        /// <summary>
        /// Passing "18" gets the shape-specific worktop default; null or any other value gets the
        /// first matching entry of any shape.
        /// </summary>
        public ISanitary GetWorktopAndPlints(IDMTypeKeys idmTypeKey, string carcaseShapeNumber = null)
        {
            DefaultEquipment defaultEquipment = GetDefaulEquipment(idmTypeKey, null, carcaseShapeNumber);
            if (defaultEquipment == null)
                return null;
            return GetSanitary(defaultEquipment.BrandID, defaultEquipment.ObjectID);
        }


        public IDMObject GetElectricalEquipmentObject(IDMEquipmentTypes type)
        {
            if (GetElecricalEquipment(type) is IDMObjectData idmObjectData)
            {
                return idmObjectData.IDMObject;
            }

            return null;
        }

        /// <summary>
        /// Picks a worktop for carcase shapes "1", "27" and "20" by building an order number from
        /// carcase depth and worktop profile, then cloning the catalog worktop with that number.
        /// Other shapes and unknown brands give null.
        /// </summary>
        public IDMObject GetWorktop(IDMObject idmObject, string worktop_shape = "")
        {
            // The brand is taken from the object's own database info; an object without one cannot
            // be looked up.
            string brandID = idmObject.DatabaseInfo.ID;
            if(string.IsNullOrEmpty(brandID))
            {
                return null;
            }
            IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(brandID);
            if(manager != null)
            {
                string carcaseShapeNumber = idmObject.CarcaseShapeNumber;
                // The technical space depth ("t_v") is optional and counts as 0 when the profile
                // lacks it.
                double technicalSpaceDepth = 0;
                if (idmObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
                {
                    technicalSpaceDepth = idmObject.BasicProfile.ShapeParameters["t_v"].Value;
                }
                // Example: a carcase thickness of 560 and t_v of 40 give a depth of 600, which
                // falls in the first band and yields "AP60".
                double carcaseDepth = idmObject.GetCarcaseThickness() + technicalSpaceDepth;

                if (carcaseShapeNumber == "1" || carcaseShapeNumber == "27" || carcaseShapeNumber == "20")
                {
                    // When the caller gives no profile, the document's E30_9 variation for this
                    // brand supplies it; if that is missing too, the plain base number is used.
                    if(string.IsNullOrEmpty(worktop_shape))
                    {
                        if(Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(brandID))
                        {
                            worktop_shape = Get.Document.MapIDMBrandVariationPropertiesLayers[brandID]?
                                                                .MapVariationPropertiesLayers[IDMTypeKeys.GeneratorPartsLayerTable]?
                                                                .Variations?.GetValue(IDMVariationTypes.E30_9);
                        }
                    }
                    // Depth bands are ≤600 → 60, ≤750 → 75, ≤900 → 90, ≤1200 → 120. Each band
                    // starts from AP<n>, and the profile swaps in a variant: PP40 → APP<n>, PPG16
                    // → AP16PG<n>, PPG25 → AP25PG<n>, PPG40 → APPG<n>, PPG90 → AP90PG<n>. Example:
                    // depth 700 with PPG25 gives "AP25PG75".
                    string wOrderNumber = "";
                    // For depths above 1200 no band applies and wOrderNumber stays empty, so only
                    // a catalog worktop with an empty order number could match below.
                    if(carcaseDepth <= 600)
                    {
                        wOrderNumber = "AP60";
                        if(worktop_shape == "PP40")
                        {
                            wOrderNumber = "APP60";
                        }
                        else if (worktop_shape == "PPG16")
                        {
                            wOrderNumber = "AP16PG60";
                        }
                        else if (worktop_shape == "PPG25")
                        {
                            wOrderNumber = "AP25PG60";
                        }
                        else if (worktop_shape == "PPG40")
                        {
                            wOrderNumber = "APPG60";
                        }
                        else if (worktop_shape == "PPG90")
                        {
                            wOrderNumber = "AP90PG60";
                        }
                    }
                    else if (carcaseDepth <= 750)
                    {
                        wOrderNumber = "AP75";
                        if (worktop_shape == "PP40")
                        {
                            wOrderNumber = "APP75";
                        }
                        else if (worktop_shape == "PPG16")
                        {
                            wOrderNumber = "AP16PG75";
                        }
                        else if (worktop_shape == "PPG25")
                        {
                            wOrderNumber = "AP25PG75";
                        }
                        else if (worktop_shape == "PPG40")
                        {
                            wOrderNumber = "APPG75";
                        }
                        else if (worktop_shape == "PPG90")
                        {
                            wOrderNumber = "AP90PG75";
                        }
                    }
                    else if (carcaseDepth <= 900)
                    {
                        wOrderNumber = "AP90";
                        if (worktop_shape == "PP40")
                        {
                            wOrderNumber = "APP90";
                        }
                        else if (worktop_shape == "PPG16")
                        {
                            wOrderNumber = "AP16PG90";
                        }
                        else if (worktop_shape == "PPG25")
                        {
                            wOrderNumber = "AP25PG90";
                        }
                        else if (worktop_shape == "PPG40")
                        {
                            wOrderNumber = "APPG90";
                        }
                        else if (worktop_shape == "PPG90")
                        {
                            wOrderNumber = "AP90PG90";
                        }
                    }
                    else if (carcaseDepth <= 1200)
                    {
                        wOrderNumber = "AP120";
                        if (worktop_shape == "PP40")
                        {
                            wOrderNumber = "APP120";
                        }
                        else if (worktop_shape == "PPG16")
                        {
                            wOrderNumber = "AP16PG120";
                        }
                        else if (worktop_shape == "PPG25")
                        {
                            wOrderNumber = "AP25PG120";
                        }
                        else if (worktop_shape == "PPG40")
                        {
                            wOrderNumber = "APPG120";
                        }
                        else if (worktop_shape == "PPG90")
                        {
                            wOrderNumber = "AP90PG120";
                        }
                    }

                    // Returns a clone of the first catalog worktop with the exact order number, so
                    // the caller can change it without touching the shared database object.
                    foreach(var candidate in manager.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.WorktopsAndPlinths))
                    {
                        if (candidate.OrderNumber == wOrderNumber)
                        {
                            return candidate.Clone();
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Supplies the template for generated parts: a drawer whose order number starts with
        /// "DBK", or a front whose prefix comes from the document's front layer. Other type keys,
        /// and brands with no database, give null.
        /// </summary>
        public IDMObject GetGeneratedPartOriginObject(IDMObject idmObject, IDMTypeKeys idmTypeKe)
        {
            string brandID = idmObject.DatabaseInfo.ID;
            if (string.IsNullOrEmpty(brandID))
            {
                return null;
            }
            IDMObject obj = null;
            IDMManufacturerDBManager dBManager = IDMDbManager.Instance.GetManufacturerDBManager(brandID);
            if (dBManager != null)
            {
                if(idmTypeKe == IDMTypeKeys.Drawer)
                {
                    // ToList() is taken before FirstOrDefault, so the whole filtered set is built;
                    // an empty set gives null through ?.Clone().
                    obj = dBManager.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.Drawer).Where(a => a.OrderNumber.StartsWith("DBK")).ToList().FirstOrDefault()?.Clone();
                }
                else if(idmTypeKe == IDMTypeKeys.Front)
                {
                    string orderNumberPrefix = string.Empty;
                    string frontLayer = "";
                    // This reads the variation map by the manager's DatabaseID, while the manager
                    // itself was found by the object's DatabaseInfo.ID.
                    if (Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(dBManager.DatabaseID))
                    {
                        frontLayer = Get.Document.MapIDMBrandVariationPropertiesLayers[dBManager.DatabaseID]?.MapVariationPropertiesLayers[IDMTypeKeys.GeneratorPartsLayerTable]?
                                                .Variations?.GetValue(IDMVariationTypes.FrontLayer);
                    }
                    // The starting value acts as the default: only "G" (ZNG-100) and "KM" (NIV55M)
                    // change the prefix. Every other layer, including an empty one, keeps "NIVQ".
                    orderNumberPrefix = "NIVQ";
                    if (frontLayer == "AP")
                        orderNumberPrefix = "NIVQ";
                    else if (frontLayer == "G")
                        orderNumberPrefix = "ZNG-100";
                    else if (frontLayer == "K")
                        orderNumberPrefix = "NIVQ";
                    else if (frontLayer == "KM")
                        orderNumberPrefix = "NIV55M";
                    else if (frontLayer == "KS")
                        orderNumberPrefix = "NIVQ";
                    else if (frontLayer == "V")
                        orderNumberPrefix = "NIVQ";

                    obj = dBManager.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.Front).Where(a => a.OrderNumber.StartsWith(orderNumberPrefix)).ToList().FirstOrDefault()?.Clone();
                }
            }
            return obj;
        }

        /// <summary>
        /// Finds the connector piece for a worktop joint. It returns null unless the parent has a
        /// connection type, the worktop height is at most 40, the parent's series database passes
        /// the manufacturer check, and the type is ClickJointCapA or Silicone.
        /// </summary>
        public IDMObjectData GetWorktopConnectionObject(IDMObject parent, double worktopHeight)
        {
            if (parent == null)
                return null;

            if (parent.WorktopConnectionType == IDMWorktopConnectionTypes.None)
                return null;

            // Worktops thicker than 40 get no connector item at all.
            if (worktopHeight > 40)
                return null;

            // The database comes from the parent's product group series, not from
            // parent.DatabaseInfo as in the other finders; any missing link in that chain gives
            // null.
            IDMDatabaseInfo info = parent.ProductGroup?.Series?.DatabaseInfo;
            if (info == null || !info.Is_BURGER_ManufacturerDB())
                return null;

            IDMManufacturerDBManager mgr = IDMDbManager.Instance.GetManufacturerDBManager(info);
            if (mgr == null)
                return null;

            if (parent.WorktopConnectionType == IDMWorktopConnectionTypes.ClickJointCapA ||
                parent.WorktopConnectionType == IDMWorktopConnectionTypes.Silicone)
            {
                // The order number depends only on height here; the connection type serves just to
                // decide whether to search at all.
                string origOrderNo = getEVItemOrderNumberByWorktopHeight(worktopHeight);

                foreach (var idmObj in mgr.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.WorktopsAndPlinths))
                {
                    if (idmObj.OrderNumber == origOrderNo)
                    {
                        return new IDMObjectData(idmObj);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps worktop height to a connector order number with a tolerance of under 1 either side.
        /// Example: 15.5 → "AP16EV", 24.2 → "AP25EV", and 17 or 40 → "APEV" (17 is exactly 1 from
        /// 16, which is not below the tolerance).
        /// </summary>
        private string getEVItemOrderNumberByWorktopHeight(double height)
        {
            double allowedDelta = 1;

            if (Math.Abs(height - 16) < allowedDelta)
                return "AP16EV";
            else if (Math.Abs(height - 25) < allowedDelta)
                return "AP25EV";

            return "APEV";
        }

        /// <summary>
        /// Finds the hole accessory for thin worktops: only heights near 16 or 25 give an order
        /// number, and only in a database that passes the manufacturer check.
        /// </summary>
        public IDMObjectData GetWorktopAccessoryForHole(double worktopHeight, IDMDatabaseInfo info)
        {
            // This early return guards the lookup, but getMSAP alone already limits the result to
            // heights within 1 of 16 or 25.
            if (worktopHeight > 25)
                return null;

            if (info == null || !info.Is_BURGER_ManufacturerDB())
                return null;

            IDMManufacturerDBManager mgr = IDMDbManager.Instance.GetManufacturerDBManager(info);
            if (mgr == null)
                return null;

            // An empty result means the height matches neither size (for example 20), so there is
            // nothing to look up.
            string origOrderNo = getMSAP(worktopHeight);
            if (string.IsNullOrEmpty(origOrderNo))
                return null;

            // These items are listed as Accessories, not WorktopsAndPlinths, and are wrapped
            // without cloning, as in GetWorktopConnectionObject.
            foreach (var idmObj in mgr.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.Accessories))
            {
                if (idmObj.OrderNumber == origOrderNo)
                {
                    return new IDMObjectData(idmObj);
                }
            }
            return null;
        }

        /// <summary>
        /// Example: 16.4 → "MSAP16", 25.9 → "MSAP25", 20 → empty string.
        /// </summary>
        private string getMSAP(double height)
        {
            double allowedDelta = 1;
            string startText = "MSAP";

            if (Math.Abs(height - 16) < allowedDelta)
                return startText + "16";
            else if (Math.Abs(height - 25) < allowedDelta)
                return startText + "25";

            return string.Empty;
        }


        /// <summary>
        /// Recognizes objects of the kind GetWorktopAccessoryForHole returns: accessories from a
        /// database that passes the manufacturer check, with an order number starting with "MSAP".
        /// </summary>
        public bool IsWorktopHoleAccessory(IDMObject idmObject)
        {
            if (idmObject == null)
                return false;

            if (idmObject.BaseType != IDMTypeKeys.Accessories)
                return false;

            IDMDatabaseInfo info = idmObject.DatabaseInfo;
            if (info == null || !info.Is_BURGER_ManufacturerDB())
                return false;

            if (idmObject.OrderNumber.StartsWith("MSAP"))
                return true;

            return false;
        }

        /// <summary>
        /// Returns a clone of the lowest compatible plinth whose height range is at least
        /// plinthHeight. Because GetCompatiblePlinths sorts by height range then width, the first
        /// hit is the smallest that fits, and the narrowest among equal heights.
        /// </summary>
        public IDMObject GetPlinthObject(string brandID, double plinthHeight)
        {
            if (string.IsNullOrEmpty(brandID))
                return null;

            IDMManufacturerDBManager mgr = IDMDbManager.Instance.GetManufacturerDBManager(brandID);
            if (mgr != null)
            {
                var plinthOrders = GetCompatiblePlinths(mgr);
                foreach (var candidate in plinthOrders)
                {
                    // Plinths without a height range are skipped here, even though the sort places
                    // them first.
                    IDMProfileShapeParameter heighRange = candidate.GetCarcaseHeightRange();
                    if (heighRange != null && heighRange.Value >= plinthHeight)
                        return candidate?.Clone();
                }
            }
            return null;
        }

        /// <summary>
        /// Filters the brand's plinths by order number according to the document's plinth layer,
        /// then sorts them for GetPlinthByLength's first-fit search.
        /// </summary>
        private List<IDMObject> GetCompatiblePlinths(IDMManufacturerDBManager mgr)
        {
            if (mgr == null)
                return new List<IDMObject>();

            List<IDMObject> plinths = new List<IDMObject>();

            var plinthObjs = mgr.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.Plinths);

            // By default, plinths starting with "SOBL" that contain no "W" are kept. With the "W"
            // plinth layer, only those starting with "SOBLW" are kept, with no "W" exclusion. Any
            // order number containing "Z" is always dropped.
            string startingText = "SOBL";
            string endingText = "W";
            string frontLayer = "";
            if (Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(mgr.DatabaseID))
            {
                frontLayer = Get.Document.MapIDMBrandVariationPropertiesLayers[mgr.DatabaseID]?.MapVariationPropertiesLayers[IDMTypeKeys.GeneratorPartsLayerTable]?
                                                .Variations?.GetValue(IDMVariationTypes.PlinthLayer);
            }
            // The variable named frontLayer holds the PlinthLayer variation value here.
            if (frontLayer == "W")
            {
                startingText = "SOBLW";
                endingText = "";
            }
            foreach (var plnObj in plinthObjs)
            {
                if (plnObj.OrderNumber.StartsWith(startingText))
                {
                    if (endingText == "" || !plnObj.OrderNumber.Contains(endingText))
                    {
                        if (!plnObj.OrderNumber.Contains("Z"))
                            plinths.Add(plnObj);
                    }
                }
            }

            // Ascending by height range, then by width range when heights are equal. Objects
            // without a range sort before those with one.
            plinths.Sort((a, b) =>
            {
                var aHeightRange = a.GetCarcaseHeightRange();
                var bHeightRange = b.GetCarcaseHeightRange();

                if (aHeightRange == null && bHeightRange == null)
                    return 0;
                else if (aHeightRange == null && bHeightRange != null)
                    return -1;
                else if (aHeightRange != null && bHeightRange == null)
                    return 1;
                else
                {
                    // Heights are compared for exact equality, so values that differ only slightly
                    // are ordered by height and not by width.
                    if (aHeightRange.Value == bHeightRange.Value)
                    {
                        var aWidthRange = a.GetCarcaseWidthRange();
                        var bWidthRange = b.GetCarcaseWidthRange();

                        if (aWidthRange == null && bWidthRange == null)
                            return 0;
                        else if (aWidthRange == null && bWidthRange != null)
                            return -1;
                        else if (aWidthRange != null && bWidthRange == null)
                            return 1;

                        return aWidthRange.Value.CompareTo(bWidthRange.Value);
                    }

                    return aHeightRange.Value.CompareTo(bHeightRange.Value);
                }
            });

            return plinths;
        }

        /// <summary>
        /// Swaps a plinth for the same family in the length that best covers the requested length:
        /// the narrowest sibling at least that wide, else the widest sibling, else the original.
        /// Null input, missing database info, an unknown brand or a non-letter start all return the
        /// input unchanged.
        /// </summary>
        public static IDMObject GetPlinthByLength(IDMObject idmPlinth, double length)
        {
            if (idmPlinth == null || idmPlinth.DatabaseInfo == null)
                return idmPlinth;
            double plinthWidth = idmPlinth.GetCarcaseWidth();
            string brandID = idmPlinth.DatabaseInfo.ID;
            IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(brandID);
            if (manager == null)
                return idmPlinth;

            // Takes the leading letters as the family prefix. Example: "SOBL100W" → "SOBL".
            string orderNumber = string.Empty;
            foreach (var character in idmPlinth.OrderNumber)
            {
                if (!char.IsLetter(character))
                    break;
                orderNumber += character;
            }

            if (string.IsNullOrEmpty(orderNumber))
                return idmPlinth;

            // Takes the trailing letters as a suffix. Example: "SOBL100W" → "W"; "SOBL100" → "".
            // The length check stops an all-letter number from using its whole text as the suffix.
            string postfixOrderNumber = "";
            if (orderNumber.Length < idmPlinth.OrderNumber.Length)
            {
                for (int i = idmPlinth.OrderNumber.Length - 1; i >= 0; i--)
                {
                    if (!char.IsLetter(idmPlinth.OrderNumber[i]))
                        break;
                    char character = idmPlinth.OrderNumber[i];
                    postfixOrderNumber = character.ToString() + postfixOrderNumber;
                }
            }

            // Siblings are plinths with the same prefix followed directly by a digit, the same
            // suffix (or no trailing letter when there is none), and a height within 1 of the
            // original.
            List<IDMObject> compatiblePlinths = new List<IDMObject>();
            var allPlinthes = manager.GetIDMObjectsByTypeKey((uint)IDMTypeKeys.Plinths);
            bool hasPostfix = !string.IsNullOrEmpty(postfixOrderNumber);
            double plinthHeight = idmPlinth.Height;
            foreach (var plinth in allPlinthes)
            {
                if (plinth.OrderNumber.StartsWith(orderNumber))
                {
                    // The digit check keeps prefix "SOBL" from matching "SOBLW100", whose next
                    // character is a letter.
                    if (orderNumber.Length > 0 && (plinth.OrderNumber.Length <= orderNumber.Length || !char.IsDigit(plinth.OrderNumber[orderNumber.Length])))
                        continue;
                    if (hasPostfix && !plinth.OrderNumber.EndsWith(postfixOrderNumber))
                        continue;
                    // Without a suffix, any sibling ending in a letter is a different variant and
                    // is excluded.
                    if (!hasPostfix && char.IsLetter(plinth.OrderNumber[plinth.OrderNumber.Length - 1]))
                        continue;
                    if (Math.Abs(plinthHeight - plinth.Height) > 1)
                        continue;
                    compatiblePlinths.Add(plinth);
                }
            }

            // Sorting by width makes the next loop return the narrowest sibling that is not
            // shorter than the requested length. Example: widths 600, 900, 1200 and length 950 →
            // 1200.
            compatiblePlinths.Sort((a, b) => a.GetCarcaseWidth().CompareTo(b.GetCarcaseWidth()));

            foreach (IDMObject compatiblePlinth in compatiblePlinths)
            {
                if (compatiblePlinth.GetCarcaseWidth() >= length)
                    return compatiblePlinth?.Clone();
            }

            // If no sibling is long enough, the widest one is used. Example: length 1500 with the
            // widths above → 1200.
            if (compatiblePlinths.Count > 0)
                return compatiblePlinths[compatiblePlinths.Count - 1]?.Clone();

            // Reached when no sibling matches, not even the original itself (for example when no
            // database entry has a height within 1).
            return idmPlinth;
        }
        #endregion IDM fields
    }

    /// <summary>
    /// One remembered default selection, serialized as an element of the JSON list; it is keyed by
    /// type key, optional equipment type and carcase shape, and points at a catalog object through
    /// BrandID and ObjectID.
    /// </summary>
    public class DefaultEquipment
    {
        /// <summary>
        /// Null for sanitary and worktop entries; set only for electrical appliances, so the two
        /// kinds never match each other.
        /// </summary>
        public IDMEquipmentTypes? IDMEquipmentType { get; set; }
        public IDMTypeKeys? IDMTypeKey { get; set; }
        public string CarcaseShapeNumber { get; set; }
        public string ObjectID { get; set; }
        public string BrandID { get; set; }
    }
}
