/*
 * Gives the rest of the program one entry point for reading and changing a sanitary-object
 * manufacturer database: series, series groups, objects, parts, materials, variations, order
 * numbers, prices, connections and translations. InitializeAdapter must be called first, because
 * every member reaches the database through the private SaniDBAdapter property, which casts the
 * base class's Adapter. Most members only check their arguments and forward to the adapter method
 * of the same or a similar name. A few add their own logic: GetObjectPartGroups fills groups with
 * full part records, GetGeometryVariationGroups is gated on the database version, the price and
 * EAN updates insert when no record exists, and DeleteSeries and DeleteSeriesGroup cascade to
 * dependent rows before removing the parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Geom3D;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>
    /// Implements ISaniDatabaseManager on top of DBManager. The only state it uses is the adapter
    /// held by the base class, so one instance works against whichever database that adapter is
    /// connected to.
    /// </summary>
    public class SaniManufacturerDBManager : DBManager, ISaniDatabaseManager
    {
        // Properties
        private ISaniDBAdapter SaniDBAdapter
        {
            // The explicit cast throws InvalidCastException if the base adapter is not an
            // ISaniDBAdapter. If no adapter has been set, the cast yields null, and any member
            // that then calls through it fails with NullReferenceException. CloseDBConnection
            // relies on this null result to skip closing.
            get { return (ISaniDBAdapter)Adapter; }
        }
        
        // Methodes
        public void InitializeAdapter(ISaniDBAdapter adapter)
        {
            // Hands the adapter to the base class. From then on every member reads it back through
            // SaniDBAdapter, so this call must come before any query, open or close.
            SetBaseAdapter(adapter);
        }

        public bool OpenConnection()
        {
            // Returns the adapter's own success flag unchanged; the manager does not track whether
            // a connection is open.
            return SaniDBAdapter.OpenConnection();
        }

        public void CloseConnection()
        {
            SaniDBAdapter.CloseConnection();
        }

        public void CloseConnectionImmediately()
        {
            // Forwards to the adapter's immediate close. CloseDBConnection at the end of the class
            // does the same but tolerates a missing adapter.
            SaniDBAdapter.CloseConnectionImmediately();
        }

        public SaniDBInfo DBInfo
        {
            // Read from the adapter on every access, not cached here. GetSeries, GetObjectTypes
            // and the version gate in GetGeometryVariationGroups all pass or test this value.
            get { return SaniDBAdapter.DBInfo; }
        }
        
        public IList<SaniSeries> Series
        {
            // Returns whatever list the adapter exposes, so changes made to it through this
            // property act on the adapter's list.
            get { return SaniDBAdapter.Series; }   
        }

        public IList<SaniSeriesGroup> SeriesGroups
        {
            get { return SaniDBAdapter.SeriesGroups; }
        }

        internal void LoadStaticTables()
        {
            // The 'as' cast gives null for any adapter other than SaniMSAccessAdapter, so the
            // method silently does nothing in that case instead of throwing.
            var adapter = SaniDBAdapter as SaniMSAccessAdapter;
            if (adapter == null) return;
            adapter.LoadStaticTables();
        }

        public List<SaniObject> GetAllSaniObjects()
        {
            // Forwards to the adapter method named in the singular (GetAllSaniObject).
            return SaniDBAdapter.GetAllSaniObject();
        }

        public List<SaniObject> GetSaniObjects(SaniSeries series)
        {
            // A null series is rejected here so that the adapter never receives one. The same
            // guard pattern is repeated in the other overloads that take an object.
            if (series == null)
            {
                throw new ArgumentNullException("series == null");
            }

            return SaniDBAdapter.GetSaniObjects(series);
        }

        public List<SaniObject> GetSaniObjects(SaniSeriesGroup seriesGroup)
        {
            if (seriesGroup == null)
            {
                throw new ArgumentNullException("seriesGroup == null");
            }

            return SaniDBAdapter.GetSaniObjects(seriesGroup);
        }

        /// <summary>
        /// A plain type ID needs no check; an ID with no matching objects is left to the adapter to
        /// answer.
        /// </summary>
        public List<SaniObject> GetSaniObjects(uint objectTypeID)
        {
            return SaniDBAdapter.GetSaniObjects(objectTypeID);
        }

        public List<SaniObject> GetSaniObjects(SanitarySubCategory subCategory)
        {
            if (subCategory == null)
            {
                throw new ArgumentNullException("subCategory == null");
            }
            // Reduces the sub-category to the IDs of its object types and queries by that list.
            // For example, a sub-category whose types have IDs 4 and 9 becomes [4, 9]. Duplicate
            // IDs are kept, and a sub-category with no types produces an empty list that is still
            // passed on.
            var list = subCategory.ObjectTypes.Select(d => d.ObjectTypeID).ToList();
            return SaniDBAdapter.GetSaniObjects(list);
        }

        public SaniObject GetSaniObject(uint objectID)
        {
            // The lookups by ID, order number, global unique ID, description and the ID named by
            // the method all forward their key unchecked, so null or unknown keys are handled only
            // by the adapter.
            return SaniDBAdapter.GetSaniObject(objectID);
        }

        public SaniObject GetSaniObject(string orderNumber)
        {
            return SaniDBAdapter.GetSaniObject(orderNumber);
        }

        public SaniObject GetSaniObjectByGlobalUniqueID(string globalUniqueID)
        {
            return SaniDBAdapter.GetSaniObjectByGlobalUniqueID(globalUniqueID);
        }

        public SaniObject GetSaniObjectByDescription(string description)
        {
            return SaniDBAdapter.GetSaniObjectByDescription(description);
        }

        public SaniObject GetSaniObjectByDrametroID(string drametroObjectID)
        {
            return SaniDBAdapter.GetSaniObjectByDrametroID(drametroObjectID);
        }

        public List<SaniObject> GetSaniObjectsDependentFromMaterial(uint materialID)
        {
            // Returns objects that depend on the given material ID, as the adapter determines
            // them. The next method does the same for material variation items.
            return SaniDBAdapter.GetSaniObjectsDependentFromMaterial(materialID);
        }

        public List<MaterialVariationItem> GetMaterialVariationItemsDependentFromMaterial(uint materialID)
        {
            return SaniDBAdapter.GetMaterialVariationItemsDependentFromMaterial(materialID);
        }

        public string GetGlobalUniqueID(uint saniObjectID)
        {
            return SaniDBAdapter.GetGlobalUniqueID(saniObjectID);
        }

        public int GetCountObjects()
        {
            // The count comes straight from the adapter as an int, independent of any list this
            // class returns.
            return SaniDBAdapter.GetCountObjects();
        }

        public uint GetMaxIDOfSaniObject()
        {
            // The adapter reports the highest object ID as a uint.
            return SaniDBAdapter.GetMaxIDOfSaniObject();
        }

        public List<SaniSeries> GetSeries()
        {
            // Supplies the current DBInfo as the scope of the series query. The ID overload below
            // does the same.
            return SaniDBAdapter.GetSeries(DBInfo);
        }

        public SaniSeries GetSeries(uint seriesID)
        {
            return SaniDBAdapter.GetSeries(DBInfo, seriesID);
        }

        public List<SaniSeries> GetSeries(string seriesName)
        {
            // Only null is rejected. An empty name still goes to the adapter, which decides how
            // names are matched.
            if (seriesName == null)
            {
                throw new ArgumentNullException("seriesName");
            }
            return SaniDBAdapter.GetSeries(seriesName);
        }

        public List<SaniSeriesGroup> GetSeriesGroups()
        {
            return SaniDBAdapter.GetSeriesGroups();
        }

        public List<SanitaryObjectType> GetObjectTypes()
        {
            // Object types are also read in the scope of the current DBInfo.
            return SaniDBAdapter.GetObjectTypes(DBInfo);
        }

        public double? GetPrice(uint objectID, string orderNumber)
        {
            // Price and EAN are both looked up by the pair (objectID, orderNumber). The same pair
            // is the key that ContainsPriceRecord checks in UpdatePrice, UpdateEAN and
            // UpdatePriceAndEAN.
            return SaniDBAdapter.GetPrice(objectID, orderNumber);
        }

        public string GetEAN(uint objectID, string orderNumber)
        {
            return SaniDBAdapter.GetEAN(objectID, orderNumber);
        }

        public List<SaniPrice> GetPrices()
        {
            return SaniDBAdapter.GetPrices();
        }

        public List<ObjectPart> GetObjectParts(uint saniObjectID)
        {
            // Returns parts for the object as stored. GetObjectPartGroups uses this same call to
            // replace the part entries inside each group.
            return SaniDBAdapter.GetObjectParts(saniObjectID);
        }

        public List<ObjectPart> GetObjectPartsOfObjectPatGroup(uint objectPartGroupID)
        {
            // The object ID here identifies a part group rather than an object; the adapter method
            // carries the same name.
            return SaniDBAdapter.GetObjectPartsOfObjectPatGroup(objectPartGroupID);
        }

        public SaniMaterial GetMaterial(uint materialID)
        {
            return SaniDBAdapter.GetMaterial(materialID);
        }
        
        public SaniMaterial GetMaterial(string materialName)
        {
            return SaniDBAdapter.GetMaterial(materialName);
        }

        public List<SaniMaterial> GetMaterials()
        {
            return SaniDBAdapter.GetMaterials();
        }

        public List<MaterialVariationGroup> GetMaterialVariationGroups()
        {
            return SaniDBAdapter.GetMaterialVariationGroups();
        }

        public List<MaterialVariationGroup> GetMaterialVariationGroups(uint saniObjectID)
        {
            // This overload restricts the material variation groups to one object; the
            // parameterless one returns all of them.
            return SaniDBAdapter.GetMaterialVariationGroups(saniObjectID);
        }

        public MaterialVariationGroup GetMaterialVariationGroup(uint materialVariationGroupID)
        {
            return SaniDBAdapter.GetMaterialVariationGroup(materialVariationGroupID);
        }

        public List<MaterialVariationGroup> GetMaterialVariationGroupsWithoutVariations()
        {
            // Returns groups without their variation items filled in, as the adapter supplies
            // them. The geometry counterpart is further down.
            return SaniDBAdapter.GetMaterialVariationGroupsWithoutVariations();
        }

        public List<DependentVariation> GetDependentVariations(uint objectID)
        {
            return SaniDBAdapter.GetDependentVariations(objectID);
        }

        public List<uint> GetDependentVariationGroupIDs(uint objectID)
        {
            // Returns only the group IDs of the dependent variations, while GetDependentVariations
            // returns the full records.
            return SaniDBAdapter.GetDependentVariationGroupIDs(objectID);
        }

        public List<string> GetTextureFileNamesOfObject(uint saniObjectID)
        {
            return SaniDBAdapter.GetTextureFileNamesOfObject(saniObjectID);
        }

        public bool HaveReferencesToTexture(string textureFileName)
        {
            // Reports whether any record still refers to the texture file name, as the adapter
            // determines it. The variation group check below works the same way for a group ID.
            return SaniDBAdapter.HaveReferencesToTexture(textureFileName);
        }

        public bool HaveReferencesToVariationGroup(uint variationGroupID)
        {
            return SaniDBAdapter.HaveReferencesToVariationGroup(variationGroupID);
        }

        public bool HasObjectsOfTypeIDs(List<uint> objectTypeIDs)
        {
            // Forwards to the adapter's HasObjectsOfTypes. The sub-category overload below builds
            // its ID list the same way as GetSaniObjects(SanitarySubCategory) and ends in this
            // call.
            return SaniDBAdapter.HasObjectsOfTypes(objectTypeIDs);
        }

        public List<uint> GetObjectsTypeIDs()
        {
            return SaniDBAdapter.GetObjectsTypeIDs();
        }

        public bool HasObjectsOfTypeIDs(SanitarySubCategory subCategory)
        {
            if (subCategory == null)
            {
                throw new ArgumentNullException("subCategory == null");
            }
            // Maps the sub-category's object types to their IDs, as in the GetSaniObjects
            // overload. An empty sub-category gives an empty list, and the adapter decides what
            // that means.
            var list = subCategory.ObjectTypes.Select(d => d.ObjectTypeID).ToList();
            return SaniDBAdapter.HasObjectsOfTypes(list);
        }

        public uint GetVariationGroupIDByStringID(string stringID)
        {
            // Translates a group's string ID to its numeric ID. GetStringIDOfVariationGroup goes
            // the other way.
            return SaniDBAdapter.GetVariationGroupIDByStringID(stringID);
        }

        public List<uint> GetVariationGroupIDs(uint variationItemID)
        {
            // One variation item can belong to several groups, so a list of group IDs comes back.
            return SaniDBAdapter.GetVariationGroupIDs(variationItemID);
        }

        public string GetStringIDOfVariationGroup(uint variationGroupID)
        {
            return SaniDBAdapter.GetStringIDOfVariationGroup(variationGroupID);
        }

        public MaterialVariationItem GetMaterialVariationItem(uint materialVariationID)
        {
            return SaniDBAdapter.GetMaterialVariationItem(materialVariationID);
        }

        public List<MaterialVariationItem> GetMaterialVariationItems(uint materialVariationGroupID)
        {
            return SaniDBAdapter.GetMaterialVariationItems(materialVariationGroupID);
        }

        public List<MaterialVariationItem> GetMaterialVariationItems(string description)
        {
            return SaniDBAdapter.GetMaterialVariationItems(description);
        }

        public List<MaterialVariationItem> GetMaterialVariationItems()
        {
            return SaniDBAdapter.GetMaterialVariationItems();
        }

        public List<GeometryVariationGroup> GetGeometryVariationGroups(uint objectID)
        {
            // Databases older than version 1.1 return an empty list without querying. For example,
            // a DBInfo version of 1.0 returns [], while 1.1 or 1.2 reaches the adapter. Version
            // comparison also counts build numbers, so 1.0.9 is still below 1.1. DBInfo comes from
            // the adapter, so it must be available before this is called.
            if (DBInfo.Version < new Version(1, 1))
                return new List<GeometryVariationGroup>();
            return SaniDBAdapter.GetGeometryVariationGroups(objectID);
        }

        public List<GeometryVariationGroup> GetGeometryVariationGroupsWithoutVariations()
        {
            // Unlike GetGeometryVariationGroups, this and the following geometry lookups are not
            // gated on the database version.
            return SaniDBAdapter.GetGeometryVariationGroupsWithoutVariations();
        }

        public GeometryVariationGroup GetGeometryVariationGroup(uint variationGroupID)
        {
            return SaniDBAdapter.GetGeometryVariationGroup(variationGroupID);
        }

        public GeometryVariationItem GetGeometryVariationItem(uint variationID)
        {
            return SaniDBAdapter.GetGeometryVariationItem(variationID);
        }

        public List<GeometryVariationItem> GetGeometryVariationItems(uint variationGroupID)
        {
            return SaniDBAdapter.GetGeometryVariationItems(variationGroupID);
        }

        public List<uint> GetVariationItemIDs(uint variationGroupID)
        {
            return SaniDBAdapter.GetVariationItemIDs(variationGroupID);
        }

        public List<InternalObjectConnection> GetInternalObjectConnections(uint saniObjectID)
        {
            return SaniDBAdapter.GetInternalObjectConnections(saniObjectID);
        }

        public List<InternalObjectConnection> GetInternalObjectConnections(uint saniObjectID, uint objectpartGroupID)
        {
            // Narrows the internal connections to those of one part group of the object.
            return SaniDBAdapter.GetInternalObjectConnections(saniObjectID, objectpartGroupID);
        }

        public List<ObjectConnection> GetObjectConnections(uint saniObjectID)
        {
            return SaniDBAdapter.GetObjectConnections(saniObjectID);
        }
                
        public List<ObjectPartGroup> GetObjectPartGroups(uint objectID)
        {
            // Both lists come from separate adapter queries for the same object. The group list is
            // expected to carry parts that match by ObjectPartID; it serves only as an index into
            // listParts.
            var listGroups = SaniDBAdapter.GetObjectPartGroups(objectID);
            var listParts = SaniDBAdapter.GetObjectParts(objectID);

            foreach (var group in listGroups)
            {
                var parts = new List<ObjectPart>();
                // For each part entry of the group, every part of the object with the same
                // ObjectPartID is collected, keeping the group's order. For example, a group
                // listing IDs 3 and 7 against object parts 7, 3 and 9 ends up with the full
                // records for 3 then 7. An entry with no match is dropped, and a part listed in
                // two groups becomes the same object in both.
                foreach (var oPart in group.ObjectParts)
                {
                    foreach (var part in listParts)
                    {
                        if (oPart.ObjectPartID == part.ObjectPartID)
                            parts.Add(part);
                    }
                }

                // The replacements are collected in a separate list first, because clearing or
                // adding to group.ObjectParts while the foreach above enumerates it would throw
                // InvalidOperationException.
                group.ObjectParts.Clear ();
                group.ObjectParts.AddRange (parts);
            }

            return listGroups;
        }

        public void UpdateDefaultOrderNumberPart(uint variationGroupID, uint variationID, String defaultOrderNumberPart)
        {
            // Stores the default order number part for one item within one variation group;
            // GetDefaultOrderNumberPart reads it back.
            SaniDBAdapter.UpdateDefaultOrderNumberPart(variationGroupID, variationID, defaultOrderNumberPart);
        }

        public List<ObjectPartGroup> GetObjectPartGroups(uint objectID, ObjectPartGroupTypes type)
        {
            // Goes through the merging overload, so the filtered groups also carry full part
            // records. Filtering happens in memory after all groups of the object have been
            // loaded.
            var groups = GetObjectPartGroups (objectID);
            var selectedGroups = new List<ObjectPartGroup> ();
            foreach (var group in groups)
            {
                // Exact match on the group type; groups of any other type are left out, and no
                // match gives an empty list.
                if (group.Type == type) 
                {
                    selectedGroups.Add (group);
                }
            }
            return selectedGroups;
        }

        public ObjectPartGroup GetObjectPartGroup(uint objectPartGroupID)
        {
            // Unlike GetObjectPartGroups, this single-group lookup returns the group as the
            // adapter builds it, without replacing its part entries.
            return SaniDBAdapter.GetObjectPartGroup(objectPartGroupID);
        }

        #region OrderNumberSchema

        public List<OrderNumberSchema> GetOrderNumberSchema(uint objectID)
        {
            // Returns every schema entry of one object. GetAllOrderNumberSchema returns all of
            // them, keyed by a string.
            return SaniDBAdapter.GetOrderNumberSchema(objectID);
        }

        public Dictionary<String, List<OrderNumberSchema>> GetAllOrderNumberSchema()
        {
            return SaniDBAdapter.GetAllOrderNumberSchema();
        }
                
        #endregion

        public String GetDefaultOrderNumberPart(uint variationGroupID, uint variationID)
        {
            return SaniDBAdapter.GetDefaultOrderNumberPart(variationGroupID, variationID);
        }
        
        public String GetOrderNumberPart(uint objectID, uint variationGroupID, uint variationID)
        {
            // Looks up the part of the order number for one object, variation group and variation
            // item. The method below returns the ID of the same record as an int.
            return SaniDBAdapter.GetOrderNumberPart(objectID, variationGroupID, variationID);
        }

        public int GetOrderNumberPartID(uint objectID, uint variationGroupID, uint variationID)
        {
            return SaniDBAdapter.GetOrderNumberPartID(objectID, variationGroupID, variationID);
        }

        public List<OrderNumberPart> GetOrderNumberParts(uint objectID, uint variationGroupID)
        {
            return SaniDBAdapter.GetOrderNumberParts(objectID, variationGroupID);
        }

        public Dictionary<uint, uint> GetDefaultVariationItemIDs(uint saniObjectID)
        {
            // Forwards to the adapter's GetDefaultVariationIDs. The returned map is passed through
            // without change.
            return SaniDBAdapter.GetDefaultVariationIDs(saniObjectID);
        }

        public List<SaniTranslation> GetTranslations()
        {
            return SaniDBAdapter.GetTranslations();
        }

        public List<uint> GetObjectIdWithAnimation()
        {
            return SaniDBAdapter.GetObjectIdWithAnimation();
        }

        public List<uint> GetObjectIdWithConnection(ObjectConnectionTypes objectConnectionType, ConnectionPointTypes connectionPointType)
        {
            // Forwards to the adapter's GetObjectIDWithConnection, so both filters are applied
            // there.
            return SaniDBAdapter.GetObjectIDWithConnection(objectConnectionType, connectionPointType);
        }

        public List<uint> GetObjectIDsInVariationOrderNumbers(String orderNumber)
        {
            // The order number is passed unchecked. Null and empty values are left to the adapter
            // here, unlike GetObjectID, which answers an empty order number itself.
            return SaniDBAdapter.GetObjectIDsInVariationOrderNumbers(orderNumber);
        }

        public Dictionary<uint, uint> GetVariationIDsOfObject(uint objectID, String orderNumber)
        {
            return SaniDBAdapter.GetVariationIDsOfObject(objectID, orderNumber);
        }

        // DataBaseManager - Insert, Update, Delete Methoden

        #region Methods Insert, Update, Delete

        public uint ExecuteSqlQuerry(String sqlQuerry)
        {
            // Only null is rejected, so an empty string still reaches the adapter. The
            // single-result variant below rejects empty strings as well.
            if (sqlQuerry == null)
            {
                throw new ArgumentNullException("sqlQuerry == null");
            }
            return SaniDBAdapter.ExecuteSqlQuerry(sqlQuerry);
        }

        public Object ExecuteSqlQuerryWithSingleResult(String sqlQuerry)
        {
            // An empty query also raises ArgumentNullException here, not ArgumentException, so
            // callers that catch by type see the same exception for both cases.
            if (String.IsNullOrEmpty(sqlQuerry))
            {
                throw new ArgumentNullException("sqlQuerry == null");
            }
            return SaniDBAdapter.ExecuteSqlQuerryWithSingleResult(sqlQuerry);
        }

        /// <summary>
        /// The Insert and Update methods that take an object all reject null the same way and
        /// return the adapter's int unchanged. What that number means is defined by the adapter.
        /// </summary>
        public int InsertDBInfo(SaniDBInfo saniDbInfo)
        {
            if (saniDbInfo == null)
            {
                throw new ArgumentNullException("saniDbInfo == null");
            }
            return SaniDBAdapter.InsertDBInfo(saniDbInfo);
        }
        
        public int InsertSeries(SaniSeries series)
        {
            if (series == null)
            {
                throw new ArgumentNullException("series == null");
            }
            return SaniDBAdapter.InsertSeries(series);
        }
        
        public int InsertSeriesGroup(SaniSeriesGroup seriesGroup)
        {
            if (seriesGroup == null)
            {
                throw new ArgumentNullException("seriesGroup == null");
            }
            return SaniDBAdapter.InsertSeriesGroup(seriesGroup);
        }
        
        public int InsertSaniObject(SaniObject saniObject)
        {
            if (saniObject == null)
            {
                throw new ArgumentNullException("saniObject == null");
            }
            return SaniDBAdapter.InsertSaniObject(saniObject);
        }

        public int InsertSaniObjectInSecondarySeries(SaniSeries series, SaniObject saniObject)
        {
            // Both arguments are required. The adapter method receives them in the opposite order
            // (object, then series).
            if (saniObject == null || series== null)
            {
                throw new ArgumentNullException("saniObject == null || series == null");
            }
            return SaniDBAdapter.InsertSaniObjectInSecondarySeries(saniObject, series);
        }
        
        public int UpdateDBInfo(SaniDBInfo saniDbInfo)
        {
            if (saniDbInfo == null)
            {
                throw new ArgumentNullException("saniDbInfo == null");
            }
            return SaniDBAdapter.UpdateDBInfo(saniDbInfo);
        }
        
        public int UpdateSeries(SaniSeries series)
        {
            if (series == null)
            {
                throw new ArgumentNullException("series == null");
            }
            return SaniDBAdapter.UpdateSeries(series);
        }
        
        public int UpdateSeriesGroup(SaniSeriesGroup seriesGroup)
        {
            if (seriesGroup == null)
            {
                throw new ArgumentNullException("seriesGroup == null");
            }
            return SaniDBAdapter.UpdateSeriesGroup(seriesGroup);
        }
        
        public int UpdateSaniObject(SaniObject saniObject)
        {
            if (saniObject == null)
            {
                throw new ArgumentNullException("saniObject == null");
            }
            return SaniDBAdapter.UpdateSaniObject(saniObject);
        }

        public int UpdateVariationGroup(VariationGroup variationGroup)
        {
            if (variationGroup == null)
            {
                throw new ArgumentNullException("variationGroup == null");
            }

            return SaniDBAdapter.UpdateVariationGroup(variationGroup);
        }

        public int UpdateDoubleSide(uint objectID, bool doubleSide)
        {
            // Value-only updates such as this one and the next two are forwarded without checks.
            // UpdateAnimationProperties has no null check, unlike InsertAnimationProperties.
            return SaniDBAdapter.UpdateDoubleSide(objectID, doubleSide);
        }

        public int UpdateDefaultVariationItemInGroup(uint variationGroupID, uint defaultVariationItemID)
        {
            return SaniDBAdapter.UpdateDefaultVariationItemInGroup(variationGroupID, defaultVariationItemID);
        }

        public int UpdateAnimationProperties(AnimationProperties objectAnimation)
        {
            return SaniDBAdapter.UpdateAnimationProperties(objectAnimation);
        }

        public int InsertPrice(uint objectID, String orderNumber, double price, Currency currency)
        {
            // Always inserts, without checking for an existing record; UpdatePrice is the method
            // that chooses between update and insert.
            return SaniDBAdapter.InsertPrice(objectID, orderNumber, price ,currency);
        }

        public int InsertOrderNumberSchema(OrderNumberSchema orderNumberSchema)
        {
            if (orderNumberSchema == null)
            {
                throw new ArgumentNullException("orderNumberSchema == null");
            }
            return SaniDBAdapter.InsertOrderNumberSchema(orderNumberSchema);
        }

        public int InsertOrderNumberPart(OrderNumberPart orderNumberPart)
        {
            if (orderNumberPart == null)
            {
                throw new ArgumentNullException("orderNumberPart == null");
            }
            return SaniDBAdapter.InsertOrderNumberPart(orderNumberPart);
        }
        
        public int InsertOrderNumberVariationPartIDs(uint objectID, String orderNumber, String variationPartIDs)
        {
            // Zero is treated as a missing object ID, and null or empty strings as missing values.
            // All three cases throw ArgumentNullException without a parameter name.
            if (objectID == 0 || String.IsNullOrEmpty(orderNumber) || String.IsNullOrEmpty(variationPartIDs))
            {
                throw new ArgumentNullException();
            }
            return SaniDBAdapter.InsertOrderNumberVariationPartIDs(objectID, orderNumber, variationPartIDs);
        }

        public int InsertGeometry(SaniGeometry saniGeometry)
        {
            if (saniGeometry == null)
            {
                throw new ArgumentNullException("saniGeometry == null");
            }

            // Pairs with GetGeometryIDs and RemoveGeometry below, which work on geometry by its
            // uint ID.
            return SaniDBAdapter.InsertGeometry(saniGeometry);
        }

        public List<uint> GetGeometryIDs()
        {
            return SaniDBAdapter.GetGeometryIDs();
        }

        public void CompactDatabase(String dbPath)
        {
            // The path is forwarded unchecked to the adapter's CompactAccessDBAndSetPassword, so
            // this class adds nothing to that operation.
            SaniDBAdapter.CompactAccessDBAndSetPassword(dbPath);
        }

        public void RemoveGeometry(uint geometryID)
        {
            SaniDBAdapter.RemoveGeometry(geometryID);
        }

        public int InsertTransformation(ITransform3D transformation)
        {
            if (transformation == null)
            {
                throw new ArgumentNullException("transformation == null");
            }
            return SaniDBAdapter.InsertTransformation(transformation);
        }

        public int InsertEffect(SaniEffect saniEffect)
        {
            if (saniEffect == null)
            {
                throw new ArgumentNullException("saniEffect == null");
            }
            return SaniDBAdapter.InsertEffect(saniEffect);
        }
        
        public int InsertMaterial(SaniMaterial saniMaterial)
        {
            if (saniMaterial == null)
            {
                throw new ArgumentNullException("saniMaterial == null");
            }
            return SaniDBAdapter.InsertMaterial(saniMaterial);
        }
        
        public int InsertObjectPart(ObjectPart objectPart)
        {
            if (objectPart == null)
            {
                throw new ArgumentNullException("objectPart == null");
            }
            return SaniDBAdapter.InsertObjectPart(objectPart);
        }
        
        public int InsertObjectPartGroup(ObjectPartGroup objectPartGroup)
        {
            if (objectPartGroup == null)
            {
                throw new ArgumentNullException("objectPartGroup == null");
            }
            return SaniDBAdapter.InsertObjectPartGroup(objectPartGroup);
        }
        
        public int InsertInternalObjectConnection(InternalObjectConnection internalObjectConnection)
        {
            if (internalObjectConnection == null)
            {
                throw new ArgumentNullException("internalObjectConnection == null");
            }
            return SaniDBAdapter.InsertInternalObjectConnection(internalObjectConnection);
        }
        
        public int InsertObjectConnection(ObjectConnection objectConnection)
        {
            if (objectConnection == null)
            {
                throw new ArgumentNullException("objectConnection == null");
            }
            return SaniDBAdapter.InsertObjectConnection(objectConnection);
        }
        
        public int InsertGeometryVariationItem(GeometryVariationItem geometryVariationItem)
        {
            if (geometryVariationItem == null)
            {
                // The message names geometryVariation rather than the parameter's actual name; the
                // same applies to the material variation checks.
                throw new ArgumentNullException("geometryVariation == null");
            }
            return SaniDBAdapter.InsertGeometryVariationItem(geometryVariationItem);
        }

        public int InsertMaterialVariationItem(MaterialVariationItem materialVariationItem)
        {
            if (materialVariationItem == null)
            {
                throw new ArgumentNullException("materialVariation == null");
            }
            return SaniDBAdapter.InsertMaterialVariationItem(materialVariationItem);
        }

        public int InsertMaterialVariationGroup(MaterialVariationGroup materialVariationGroup)
        {
            if (materialVariationGroup == null)
            {
                throw new ArgumentNullException("materialVariationGroup == null");
            }
            return SaniDBAdapter.InsertMaterialVariationGroup(materialVariationGroup);
        }

        public int InsertDependedVariation(DependentVariation dependentVariation)
        {
            if (dependentVariation == null)
            {
                throw new ArgumentNullException("DependentVariation == null");
            }
            return SaniDBAdapter.InsertDependedVariation(dependentVariation);
        }

        public int UpdateDependentVariationItem(uint dependentVariationID, uint dependVariationGroupID, uint dependedVariationItemID)
        {
            // Zero is the rejected dependent variation ID. The group and item IDs that come with
            // it are not checked.
            if (dependentVariationID == 0)
            {
                throw new ArgumentNullException("dependentVariationID == 0");
            }

            return SaniDBAdapter.UpdateDependentVariationItem(dependentVariationID, dependVariationGroupID, dependedVariationItemID);
        }

        public int UpdateDependentVariation(DependentVariation dependentVariation)
        {
            if (dependentVariation == null)
            {
                throw new ArgumentNullException("dependentVariation == null");
            }

            return SaniDBAdapter.UpdateDependentVariation(dependentVariation);
        }

        public int DeleteDependentVariation(uint saniObjectID, uint parentVarGroupID)
        {
            // Only the object ID is checked against zero; parentVarGroupID is forwarded as given.
            if (saniObjectID == 0)
            {
                throw new ArgumentNullException("saniObjectID == 0");
            }

            return SaniDBAdapter.DeleteDependentVariation(saniObjectID, parentVarGroupID);
        }

        public int DeleteDependentVariation(uint dependentVariationID)
        {
            if (dependentVariationID == 0)
            {
                throw new ArgumentNullException("dependentVariationID == 0");
            }

            return SaniDBAdapter.DeleteDependentVariation(dependentVariationID);
        }

        public int InsertGeometryVariationGroup(GeometryVariationGroup geometryVariationGroup)
        {
            if (geometryVariationGroup == null)
            {
                throw new ArgumentNullException("geometryVariationGroup == null");
            }
            return SaniDBAdapter.InsertGeometryVariationGroup(geometryVariationGroup);
        }

        public int InsertAnimationProperties(AnimationProperties animationProperties)
        {
            if (animationProperties == null)
            {
                throw new ArgumentNullException("animationProperties == null");
            }
            return SaniDBAdapter.InsertAnimationProperties(animationProperties);
        }

        public int AddGeometryVariationItemToGroup(uint geometryVariationGroupID, GeometryVariationItem geometryVariationItem)
        {
            // Only the item is checked; the group ID is forwarded as given. The material
            // counterpart below forwards to AddMaterialVariationItemToGroup.
            if (geometryVariationItem == null)
            {
                throw new ArgumentNullException("geometryVariation == null");
            }
            return SaniDBAdapter.AddGeometryVariationItemToGroup(geometryVariationGroupID, geometryVariationItem);
        }

        public int AddtMaterialVariationItemToGroup(uint materialVariationGroupID, MaterialVariationItem materialVariationItem)
        {
            if (materialVariationItem == null)
            {
                throw new ArgumentNullException("materialVariation == null");
            }
            return SaniDBAdapter.AddMaterialVariationItemToGroup(materialVariationGroupID, materialVariationItem);
        }
        
        public int UpdateMaterial(SaniMaterial saniMaterial)
        {
            if (saniMaterial == null)
            {
                throw new ArgumentNullException("saniMaterial == null");
            }
            return SaniDBAdapter.UpdateMaterial(saniMaterial);
        }

        public int UpdateEffect(SaniEffect saniEffect)
        {
            if (saniEffect == null)
            {
                throw new ArgumentNullException("saniEffect == null");
            }
            return SaniDBAdapter.UpdateEffect(saniEffect);
        }

        /// <summary>
        /// UpdateMaterialName and UpdateObjectPartGroupName go to separate adapter methods from the
        /// full updates UpdateMaterial and UpdateObjectPartGroup.
        /// </summary>
        public int UpdateMaterialName(SaniMaterial saniMaterial)
        {
            if (saniMaterial == null)
            {
                throw new ArgumentNullException("saniMaterial == null");
            }
            return SaniDBAdapter.UpdateMaterialName(saniMaterial);
        }

        public int UpdateMaterialVariationItem(MaterialVariationItem materialVariationItem)
        {
            if (materialVariationItem == null)
            {
                throw new ArgumentNullException("MaterialVariation == null");
            }
            return SaniDBAdapter.UpdateMaterialVariationItem(materialVariationItem);
        }
                
        public int UpdateInternalObjectConnection(InternalObjectConnection internalObjectConnection)
        {
            if (internalObjectConnection == null)
            {
                throw new ArgumentNullException("internalObjectConnection == null");
            }
            return SaniDBAdapter.UpdateInternalObjectConnection(internalObjectConnection);
        }
                
        public int UpdateObjectPartGroup(ObjectPartGroup objectPartGroup)
        {
            if (objectPartGroup == null)
            {
                throw new ArgumentNullException("objectPartGroup == null");
            }
            return SaniDBAdapter.UpdateObjectPartGroup(objectPartGroup);
        }
        
        public int UpdateObjectPartGroupName(ObjectPartGroup objectPartGroup)
        {
            if (objectPartGroup == null)
            {
                throw new ArgumentNullException("objectPartGroup == null");
            }
            return SaniDBAdapter.UpdateObjectPartGroupName(objectPartGroup);
        }
        
        public int UpdateObjectPart(ObjectPart objectPart)
        {
            if (objectPart == null)
            {
                throw new ArgumentNullException("objectPart == null");
            }
            return SaniDBAdapter.UpdateObjectPart(objectPart);
        }

        public List<int> GetObjectID(String orderNumber)
        {
            // An empty order number returns an empty list without querying. Null does not equal
            // String.Empty, so a null order number still goes to the adapter.
            if(orderNumber == String.Empty)
                return new List<int>();
            
            return SaniDBAdapter.GetObjectID(orderNumber);
        }

        public List<int> GetObjectIDForEAN(string ean)
        {
            // The EAN is forwarded unchecked, so an empty EAN is not answered here the way
            // GetObjectID answers an empty order number.
            return SaniDBAdapter.GetObjectIDForEAN(ean);
        }

        public int UpdateGeometryOfObjectPart(ObjectPart objectPart)
        {
            if (objectPart == null)
            {
                throw new ArgumentNullException("objectPart == null");
            }

            return SaniDBAdapter.UpdateGeometryOfObjectPart(objectPart);
        }

        public void UpdateGeometryOfObjectParts(List<ObjectPart> objectParts)
        {
            if (objectParts == null)
            {
                throw new ArgumentNullException("objectParts == null");
            }

            // Each part is updated by its own adapter call, and their results are discarded. If
            // one call throws, the calls already made are not undone by this method.
            foreach (var part in objectParts)
            {
                SaniDBAdapter.UpdateGeometryOfObjectPart(part);
            }
        }

        public int UpdatePrice(uint objectID, String orderNumber, double price, Currency currency)
        {
            // Update or insert keyed on (objectID, orderNumber). The update path does not pass
            // currency, so currency is written only when a new record is inserted. For example,
            // updating an existing record from 10 EUR to 12 USD changes only the amount to 12.
            if(SaniDBAdapter.ContainsPriceRecord(objectID, orderNumber))
                return SaniDBAdapter.UpdatePrice(objectID, orderNumber, price);

            return SaniDBAdapter.InsertPrice(objectID, orderNumber, price, currency);
        }

        public int UpdateEAN(uint objectID, string orderNumber, string ean)
        {
            // EAN is kept in the same price record, so an existing record gets its EAN updated and
            // a missing one is created with only the EAN.
            if (SaniDBAdapter.ContainsPriceRecord(objectID, orderNumber))
                return SaniDBAdapter.UpdateEAN(objectID, orderNumber, ean);

            return SaniDBAdapter.InsertEAN(objectID, orderNumber, ean);
        }

        public int UpdatePriceAndEAN(uint objectID, string orderNumber, double price, Currency currency, string ean)
        {
            // Same check, but both values are written in one adapter call. Currency is again used
            // only on insert.
            if (SaniDBAdapter.ContainsPriceRecord(objectID, orderNumber))
                return SaniDBAdapter.UpdatePriceAndEAN(objectID, orderNumber, price, ean);

            return SaniDBAdapter.InsertPriceAndEAN(objectID, orderNumber, price, currency, ean);
        }

        public int UpdatetOrderNumberSchema(OrderNumberSchema orderNumberSchema)
        {
            // Forwards to the adapter's UpdatetOrderNumberSchema; neither this nor
            // UpdateOrderNumberPart checks for null.
            return SaniDBAdapter.UpdatetOrderNumberSchema(orderNumberSchema);
        }

        public int UpdateOrderNumberPart(OrderNumberPart orderNumberPart)
        {
            return SaniDBAdapter.UpdateOrderNumberPart(orderNumberPart);
        }

        public int DeleteVariationItem(uint variationItemID)
        {
            // Takes only the item ID, while DeleteVariationItemInGroup below also takes a group ID
            // and forwards to DeleteVariationItemFromGroup.
            return SaniDBAdapter.DeleteVariationItem(variationItemID);
        }

        public int DeleteVariationItemInGroup(uint variationItemID, uint variationGroupID)
        {
            return SaniDBAdapter.DeleteVariationItemFromGroup(variationItemID, variationGroupID);
        }

        public int DeleteVariationGroup(VariationGroup variationGroup)
        {
            if (variationGroup == null)
            {
                throw new ArgumentNullException("variationGroup == null");
            }

            return SaniDBAdapter.DeleteVariationGroup(variationGroup);
        }

        public int DeleteVariationGroup(uint variationGroupID)
        {
            // Wraps the ID in a MaterialVariationGroup, with null as the second constructor
            // argument, so that it can go through the adapter's group-taking delete. The material
            // type is used whatever kind of group the ID belongs to.
            return SaniDBAdapter.DeleteVariationGroup(new MaterialVariationGroup(variationGroupID, null));
        }

        public int DeleteOrderNumberSchema(uint orderNumberSchemaID)
        {
            return SaniDBAdapter.DeleteOrderNumberSchema(orderNumberSchemaID);
        }

        public int DeleteOrderNumberSchemas(uint objectID)
        {
            // Deletes all schemas of one object, while DeleteOrderNumberSchema above deletes one
            // schema by its ID.
            return SaniDBAdapter.DeleteOrderNumberSchemas(objectID);
        }

        public int DeleteSeries(SaniSeries series)
        {
            if (series == null)
            {
                throw new ArgumentNullException("series == null");
            }
            
            // Objects are removed before the series row. An object whose primary series is this
            // one is deleted outright; an object that is only in this series as a secondary series
            // is just unlinked from it. For example, deleting series 5 deletes object A (primary
            // 5) and unlinks object B (primary 2, secondary 5), which stays in series 2.
            foreach (var saniObject in SaniDBAdapter.GetSaniObjects(series))
            {
                if (saniObject.Series.SeriesID == series.SeriesID)
                {
                    SaniDBAdapter.DeleteSaniObject(saniObject.ObjectID);
                }
                else
                {
                    DeleteSaniObjectFromSecondarySeries(saniObject.ObjectID, series.SeriesID);
                }
            }
            // Only the result of deleting the series row is returned; the results of the object
            // deletions above are discarded.
            return SaniDBAdapter.DeleteSeries(series);
        }

        public int DeleteSeriesGroup(SaniSeriesGroup seriesGroup)
        {
            if (seriesGroup == null)
            {
                throw new ArgumentNullException("seriesGroup == null");
            }
            // Checks every series in the group's DBInfo scope, skips series with no group, and
            // sends each matching series through DeleteSeries, so its objects cascade as well. The
            // group row is deleted last.
            foreach (var item in SaniDBAdapter.GetSeries(seriesGroup.DBInfo))
            {
                if (item.SeriesGroup != null && item.SeriesGroup.SeriesGroupID == seriesGroup.SeriesGroupID)
                {
                    DeleteSeries(item);
                }
            }

            return SaniDBAdapter.DeleteSeriesGroup(seriesGroup);
        }

        public int DeleteSaniObject(uint objectID)
        {
            // Deletes the object by ID without the cascade logic of DeleteSeries; anything else
            // tied to the object is left to the adapter.
            return SaniDBAdapter.DeleteSaniObject(objectID);
        }

        public int DeleteSaniObjectFromSecondarySeries(uint objectId, uint seriesId)
        {
            // Removes only the link between the object and the secondary series; DeleteSeries uses
            // this for objects whose primary series is elsewhere.
            return SaniDBAdapter.DeleteSaniObjectFromSecondarySeries(objectId, seriesId);
        }

        public int DeleteObjectConnection(uint saniObjectID, ObjectConnectionTypes objectConnectionType)
        {
            // Deletes connections of one object filtered by connection type, while internal
            // connections are deleted one record at a time below.
            return SaniDBAdapter.DeleteObjectConnection(saniObjectID, objectConnectionType);
        }

        public int DeleteInternalObjectConnection(InternalObjectConnection internalObjectConnection)
        {
            if (internalObjectConnection == null)
            {
                throw new ArgumentNullException("internalObjectConnection == null");
            }
            return SaniDBAdapter.DeleteInternalObjectConnection(internalObjectConnection);
        }

        public int DeleteObjectPartGroup(ObjectPartGroup objectPartGroup)
        {
            if (objectPartGroup == null)
            {
                throw new ArgumentNullException("objectPartGroup == null");
            }
            return SaniDBAdapter.DeleteObjectPartGroup(objectPartGroup);
        }
        
        public int DeleteObjectPart(ObjectPart objectPart)
        {
            if (objectPart == null)
            {
                throw new ArgumentNullException("objectPart == null");
            }
            return SaniDBAdapter.DeleteObjectPart(objectPart);
        }

        public void DeleteObjectParts(List<ObjectPart> objectParts)
        {
            if (objectParts == null)
            {
                throw new ArgumentNullException("objectParts == null");
            }
            // Deletes the parts one by one, discarding each result. If a deletion throws, the
            // parts already deleted stay deleted.
            foreach (var part in objectParts)
            {
                SaniDBAdapter.DeleteObjectPart(part);
            }
        }

        public int DeleteMaterial(uint materialID)
        {
            return SaniDBAdapter.DeleteMaterial(materialID);
        }

        public int DeleteEffect(uint effectID)
        {
            return SaniDBAdapter.DeleteEffect(effectID);
        }

        public int DeleteGeometryOfSaniObject(uint saniObjectID)
        {
            // Clears geometry by object ID rather than by geometry ID, unlike RemoveGeometry.
            return SaniDBAdapter.DeleteGeometryOfSaniObject(saniObjectID);
        }

        public int DeleteOrderNumberVariationParts()
        {
            return SaniDBAdapter.DeleteOrderNumberVariationParts();
        }

        public bool ExistTranslation(SaniTranslation translation)
        {
            // No combined upsert exists for translations, so callers must pick InsertTranslation
            // or UpdateTranslation themselves, for example using this check.
            return SaniDBAdapter.ExistTranslation(translation);
        }

        public int InsertTranslation(SaniTranslation translation)
        {
            return SaniDBAdapter.InsertTranslation(translation);
        }

        public int UpdateTranslation(SaniTranslation translation)
        {
            return SaniDBAdapter.UpdateTranslation(translation);
        }

        #endregion

        /// <summary>
        /// Get supported version of SANI database. 
        /// </summary>
        /// <returns>Supported version of SANI database.</returns>
        public static Version SupportedVersion
        {
            get
            {
                // Static and read from SaniMSAccessAdapter directly, so it works without an
                // initialized adapter and does not reflect any other adapter type.
                return SaniMSAccessAdapter.SupportedVersion;
            }
        }

        /// <summary>
        /// Convert SANI database structure to new version.
        /// </summary>
        /// <returns>Result of conversion.</returns>
        public bool ConvertDbStructureToLastVersion()
        {
            // Returns the adapter's success flag; the version reported by DBInfo afterwards comes
            // from the adapter.
            return SaniDBAdapter.ConvertDBStructureToLastVersion();
        }

        public List<SaniSeries> GetSecondarySeriesOfSaniObject(uint objectId)
        {
            // Returns the series an object belongs to in addition to its primary Series;
            // DeleteSeries tells the two apart by comparing with saniObject.Series.
            return SaniDBAdapter.GetSecondarySeriesOfSaniObject(objectId);
        }

        public Dictionary<uint, List<uint>> GetObjectIDsWithMaterialVariationGroups()
        {
            // Each key maps to a list of material variation group IDs, while the geometry version
            // below maps each key to a single uint.
            return SaniDBAdapter.GetObjectIDsWithMaterialVariationGroups();
        }

        public Dictionary<uint, uint> GetObjectIDsWithGeometryVariationGroups()
        {
            return SaniDBAdapter.GetObjectIDsWithGeometryVariationGroups();
        }

        public void CloseDBConnection()
        {
            // Reads the adapter once into a local. A missing adapter casts to null, so the method
            // returns quietly instead of throwing the way CloseConnectionImmediately would.
            var adapter = SaniDBAdapter;
            if (adapter == null) return;
            adapter.CloseConnectionImmediately();
        }
    }
}
