/*
 * Declares the contract for a store of per-object data keyed by string object IDs. It covers
 * connection points, material templates (global and per object), unsigned object type IDs, EAN
 * codes, DrametroInfoObject records, flipped object parts and numbered update batches. It also has
 * open and close control and a whole-store AdditionalInfoDrametro record that can be read, updated
 * or taken from DBInfo. DrametroAdditionalInfoType tells callers whether an implementation is Mdb-
 * or Xml-based.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
    using System.Collections.Generic;
    using global::Priteza.Datamodel.Priteza.Datamodel.drametro.Info;

    /// <summary>
    /// Storage formats an implementation reports through DrametroAdditionalInfoType; numbering starts
    /// at 1.
    /// </summary>
    public enum DrametroAdditionalInfoTypes
    {
        Mdb = 1,
        Xml = 2,
    }

    public interface IAdditionalInfoDB
    {
        DrametroAdditionalInfoTypes DrametroAdditionalInfoType { get; }

        void OpenConnection();
        void CloseConnection();
        bool IsOpen();
        void TryOpen();

        AdditionalInfoDrametro DBInfo { get; }

        /// <summary>
        /// The global:: prefix is required. Inside this namespace an unqualified Priteza resolves
        /// to Priteza.Datamodel.Priteza, so Priteza.Datamodel.Drametro.Geo would be looked up under
        /// the wrong root.
        /// </summary>
        global::Priteza.Datamodel.Drametro.Geo.PunktCollection ReadConnectionPoints(string objectID);
        void AppendConnectionPointr(global::Priteza.Datamodel.Drametro.Geo.PunktCollection listPunkts, string objectID);
        void UpdateConnectionPointr(global::Priteza.Datamodel.Drametro.Geo.Punkt conPoint, string objectID);

        void InsertMaterialTemplate(string material, string templateName);
        void RemoveMaterialTemplate(string material);
        void InsertObjectMaterialTemplate(string objectID, string material, string templateName);
        void RemoveObjectMaterialTemplate(string objectID, string material);

        void SaveObjectTypeID(string objectID, uint saniObjectTypeId);
        uint GetObjectTypeID(string objectID);
        Dictionary<string, uint> GetObjectIdToTypeID();
        List<string> GetObjectIDsByObjectTypeIds(List<uint> objectTypesIds);
        /// <summary>
        /// Unlike the other queries, this returns bool?, so callers must handle null as a third
        /// outcome besides true and false.
        /// </summary>
        bool? HasObjectsOfTypes(List<uint> objectTypesIds);
        List<uint> GetObjectTypeIDs();
        void UpdateObjectType(uint typeId, string objectID);

        string GetEANCode(string objectID);
        Dictionary<string, string> GetAllEANCodes();

        bool IsLoadedMaterialTemplates();
        void ReadAllMaterialTemplates();
        void ReadAllObjectMaterialTemplates();

        int SaveEANCode(string objectID, string ean);

        List<string> GetObjectsIdWithConnection(global::Priteza.Datamodel.Sani.ConnectionPointTypes connectionType);

        void UpdateInfo(AdditionalInfoDrametro infoDrametro);
        AdditionalInfoDrametro ReadInfo();

        string GetMaterialTemplateName(string materialName);
        string GetObjectMaterialTemplateName(string objectId, string materialName);

        bool ConvertDBStructureToLastVersion();

        Dictionary<string, DrametroInfoObject> GetAllMountingHeight();
        void SaveDrametroInfoObject(string objectID, DrametroInfoObject info);

        bool FlipObjectPart(string objectID, uint geomerieID, string dbVersion);
        void InsertFlipObjectPart(string objectID, uint objectPartID, string drametroDBVersion);
        void RemoveFlipObjectPart(string objectID, uint objectPartID);

        /// <summary>
        /// CreateNewUpdate returns an int, the same type taken by the update-ID parameters of
        /// InsertObjectInUpdate and ReadAllObjectInUpdate and used for the keys of
        /// ReadAllListUpdate.
        /// </summary>
        int CreateNewUpdate(string dataCreate);
        void InsertObjectInUpdate(int UpdateNewInDatabaseID, string ObjectID);
        Dictionary<int, string> ReadAllListUpdate();
        List<string> ReadAllObjectInUpdate(int UpdateNewInDatabaseID);
    }
}
