/*
 * Contract for one Drametro catalogue database and its additional info store. It exposes database
 * metadata, in-memory maps and arrays of Var, scene, geometry, material and point objects, and the
 * steps that open and close connections, read the main tree and geometry, and unload or clear what
 * was read. Beyond reading, it keeps per-object settings such as normals rebuilding and flipping,
 * double-sided rendering, smoothing, connection points, object type IDs, EAN codes, material
 * templates, prices and lists of updates. Only Readonly and ObjectsCounter can be set as
 * properties; everything else changes through methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;

namespace Priteza.Datamodel.Drametro
{
    public interface IDrametroDB
    {
        string DBModellVersion { get; }

        string DBBestandsVersion { get; }

        string DBDatenAnlage { get; }

        DateTime NeuheitVon { get; }

        DateTime NeuheitBis { get; }

        string ShortName { get; }

        string HerstellerName { get; }

        string HerstellerAddress { get; }

        string HerstellerMultimediaInfo { get; }

        bool Readonly { get; set; }

        DateTime DBUpdated { get; }

        bool IsCorrectDrametroDB { get; }

        /// <summary>
        /// Priteza here binds to the nested Priteza.Datamodel.Priteza namespace, since C# resolves
        /// the first name from the enclosing namespaces outward.
        /// </summary>
        Dictionary<string, Priteza.Datamodel.drametro.Var.NummernSchema> SchemaMap { get; }

        /// <summary>
        /// PLs, PGs and WGs share names with the PL, PG and WG members of VarObjectType.
        /// </summary>
        VarObject[] PLs { get; }

        VarObjectMap PGMap { get; }

        VarObjectMap BaugruppeToArticleMap { get; }

        VarObject[] PGs { get; }

        VarObject[] WGs { get; }

        SceneObjectMap ARMap { get; }

        SceneObject[] ARs { get; }

        SceneObjectMap ASMap { get; }

        SceneObject[] ASs { get; }

        VarObject Root { get; }

        VariationPropertyMap Variations { get; }

        OptionalBaugruppeVariationMap OptionalBaugruppeVariations { get; }

        Dictionary<string, double> PricesCache { get; }

        GeoObjectMap GeoObjects { get; }

        BaugruppeMap Baugruppes { get; }

        GeometryCache GeometryCache { get; }

        void ClearGeometryCache();

        MaterialdefinitionMap Materialdefinitions { get; }

        MaterialMap Materials { get; }

        PunktTypMap MapPunktTyps { get; }

        /// <summary>
        /// Each uint key maps to a list of Punkt entries.
        /// </summary>
        Dictionary<uint, List<Punkt>> MapPunktgruppeIDToPunkts { get; }

        /// <summary>
        /// global:: makes this name resolve from the root namespace, unlike the unprefixed one on
        /// SchemaMap.
        /// </summary>
        Dictionary<uint, global::Priteza.Datamodel.drametro.Geo.GeoVariation> GeoVariations { get; }

        bool IsReadingData { get; }

        Dictionary<uint, Geometrie> MapGeometry { get; }

        DrametroDBManager DbManager { get; }

        int ObjectsCounter { get; set; }

        bool HasAdditionaInfoDB { get; }

        bool InfoDB_HasLatestStructure { get; }

        /// <summary>
        /// v5220 and more
        /// </summary>
        bool InfoDB_SupportMaterialTemplate { get; }

        string DBFormat { get; }

        /// <summary>
        /// openConnectionToAddionalDb defaults to true, so a bare call passes true for the
        /// additional database.
        /// </summary>
        void OpenConnection(bool openConnectionToAddionalDb = true);

        void CloseConnection();

        void DisconnectDBConnections();

        void ConvertExtendedInfoDBToLatestVersion();

        void ConvertExtendedInfoDBToLatestVersion(string dbName, string id);

        void OpenConnectionInternal();

        void CloseConnectionInternal();

        void MarkIncorrect();

        /// <summary>
        /// The nullable parameter lets callers pass no value; smoothing reads and writes use the
        /// same double? form.
        /// </summary>
        void SetAsNormalsRebuildObjects(List<string> saniObjectIds, bool isNormalsRebuild, double? parameter);

        void SetAsNormalsFlipObjects(List<string> saniObjectIds, bool isNormalsFlip);

        void SetAsAllowDoubleSideObjects(List<string> saniObjectIds, bool isAllow);

        void ReloadDBInfo();

        void ReadMainTree();

        void ReadGeometryData();

        void ReadTypesFromDB(IDictionary typesList);

        /// <summary>
        /// HasObjectsOfTypes gives a plain bool, while HasObjectsOfTypesInInfoDB further down
        /// returns bool?, leaving a third, null outcome.
        /// </summary>
        bool HasObjectsOfTypes(List<uint> objectTypeIDs);

        string ReadVRML(uint id);

        void UnloadIfPossible();

        void ClearMaps();

        double GetPriceByOrdernumber(string orderNumber);

        void SavePriceByOrderNumber(string orderNumber, double price);

        bool AllowDoubleSide(string objectID);

        bool NeedRebuildNormals(string objectID);

        bool NeedFlipNormalsAndFaces(string objectID);
        /// <summary>
        /// FlipObjectPart and InsertFlipObjectPart take a version string, but RemoveFlipObjectPart
        /// needs only the object and part IDs.
        /// </summary>
        bool FlipObjectPart(string objectID, uint geomerieID, string dbVersion);
        void InsertFlipObjectPart(string objectID, uint objectPartID, string drametroDBVersion);
        void RemoveFlipObjectPart(string objectID, uint objectPartID);
        PunktCollection ReadConnectionPoints(string objectID);
        void SaveConnectionPoints(PunktCollection listPunkts, string objectID);
        void UpdateConnectionPoint(Punkt connectionPoint, string objectID);
        uint GetSaniObjectTypeIDfromAdditionalInfo(string objectID);
        List<string> GetObjectsIdBySubCategoryType(SanitarySubCategory subCategory);
        List<uint> GetObjectTypeIds();
        bool? HasObjectsOfTypesInInfoDB(List<uint> objectTypeIds);
        void SaveObjectTypeIDToAdditionalInfo(string objectID, uint saniObjectTypeID);
        List<string> GetObjectsIdWithConnection(ConnectionPointTypes connectionType);
        void SaveEANCodeAdditionalInfo(string objectID, string ean);
        AdditionalInfoDrametro GetAdditionalInfo();
        void UpdateAdditionalInfo(AdditionalInfoDrametro infoDrametro);
        /// <summary>
        /// CacheableDbInfo is a type nested in the DrametroDB class.
        /// </summary>
        DrametroDB.CacheableDbInfo GetCacheableInfo();
        void UpdateAproximateObjectSizes(SceneObject obj);
        void SavePrices(List<DrametroPriceData> prices);

        double? GetSmoothingParameter(string objectId);

        void SetSmoothingParameter(string objectId, double? smoothingParameter);

        List<string> GetSeriesName();
        /// <summary>
        /// Templates are looked up by material alone or by object and material, each form with its
        /// own insert and remove.
        /// </summary>
        string GetMaterialTemplateName(string materialName);
        string GetObjectMaterialTemplateName(string objectID, string materialName);
        void InsertMaterialTemplate(string materialName, string templateName);
        void ReadMaterialTemplates();
        void RemoveMaterialTemplate(string materialName);
        void RemoveObjectMaterialTemplate(string objectID, string materialName);
        void InsertObjectMaterialTemplate(string objectID, string materialName, string templateName);
        /// <summary>
        /// IsDatabaseLoaded answers for the LoadDatabase step above it.
        /// </summary>
        void LoadDatabase();

        bool IsDatabaseLoaded();

        DrametroInfoObject GetAdditionalDrametroInfo(string objectID);

        void SetAdditionalDrametroInfo(string iD, DrametroInfoObject drametroInfoObject);

        DrametroAdditionalInfoTypes DrametroAdditionalInfoType { get; }

        void ConvertMDBInfoToXML();
        /// <summary>
        /// CreateNewUpdate returns an int; InsertObjectInUpdate and ReadAllObjectInUpdate take an
        /// int update ID, and ReadAllListUpdate keys its result by int.
        /// </summary>
        int CreateNewUpdate(string dataCreate);
        void InsertObjectInUpdate(int UpdateNewInDatabaseID, string ObjectID);
        Dictionary<int,string> ReadAllListUpdate();
        List<string> ReadAllObjectInUpdate(int updateNewInDatabaseID);
    }
}
