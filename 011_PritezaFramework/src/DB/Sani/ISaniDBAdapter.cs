using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Geom3D;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>
    /// Interfejs koji definise obavezne funkcije koje adapter za 
    /// bazu podataka objekata(proizvoda) treba da implementira
    /// </summary>
    public interface ISaniDBAdapter : IDBAdapter
    {
        #region Connection Functions

        /// <summary>
        /// Uspostavlja konekciju sa bazom
        /// </summary>
        /// <returns>true ako nije bilo problema prilikom uspostavljanja konekcije</returns>
        bool OpenConnection();

        /// <summary>
        /// Zatvara konekciju sa bazom 2 sekunde kasnije
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Zatvara bazu odmah
        /// </summary>
        void CloseConnectionImmediately();

        #endregion Connection Functions

        /// <summary>
        /// Glavne informacije o bazi opreme
        /// </summary>
        SaniDBInfo DBInfo { get; }

        /// <summary>
        /// Serije u bazi opreme
        /// </summary>
        IList<SaniSeries> Series { get; }

        /// <summary>
        /// Grupe serija u bazi opreme
        /// </summary>
        IList<SaniSeriesGroup> SeriesGroups { get; }

        #region Sani Objects

        /// <summary>
        /// Dobavlja sve sani objekte datog dbrenda        
        /// </summary>        
        List<SaniObject> GetAllSaniObject();

        /// <summary>
        /// Vraca objekte odredjene serije
        /// </summary>        
        List<SaniObject> GetSaniObjects(SaniSeries series);

        /// <summary>
        /// Vraca objekte odredjene grupe serija
        /// </summary>        
        List<SaniObject> GetSaniObjects(SaniSeriesGroup seriesGroup);

        /// <summary>
        /// Vraca objekte koji imaju prosledjeni objectTyeID.
        /// </summary>
        List<SaniObject> GetSaniObjects(uint objectTypeID);

        /// <summary>
        /// Vraca objekte koji imaju neki od prosledjenih tipova.
        /// </summary>
        List<SaniObject> GetSaniObjects(List<uint> objectTypeIDs);

        #endregion

        #region Single Sani Object


        /// <summary>
        /// Uzima jedan objekat(prozivod) sa prosledjenim ID-em
        /// </summary>
        SaniObject GetSaniObject(uint objectID);

        /// <summary>
        /// Uzima prozivod sa prosledjenim brojem artikla(order number)        
        /// </summary>
        /// <param name="orderNumber">Order number po kome se pretrazuje produkt</param>
        SaniObject GetSaniObject(string orderNumber);

        /// <summary>
        /// Uzima prozivod sa prosledjenim globalnim id-jem
        /// </summary>        
        SaniObject GetSaniObjectByGlobalUniqueID(string globalUniqueID);

        /// <summary>
        /// Uzima produkt na osnovu prosledjenog naziva
        /// </summary>        
        SaniObject GetSaniObjectByDescription(string description);


        /// <summary>
        /// Uzima produkt na osnovu prosledjenog DRAMETRO ID.
        /// </summary>     
        SaniObject GetSaniObjectByDrametroID(string drametroObjectID);

        #endregion


        /// <summary>
        /// Uzima sve objekte u studiju koji zavise od prosledjenog materiala
        /// </summary>
        /// <param name="materialID">ID materijala</param>
        List<SaniObject> GetSaniObjectsDependentFromMaterial(uint materialID);

        /// <summary>
        /// Uzima sve variation group items u studiju koji zavise od prosledjenog materiala
        /// </summary>
        /// <param name="materialID">ID materijala</param>
        List<MaterialVariationItem> GetMaterialVariationItemsDependentFromMaterial(uint materialID);

        /// <summary>
        /// Uzima globalni id objekta za svaki objekat upisan u bazi
        /// </summary>
        string GetGlobalUniqueID(uint saniObjectID);

        /// <summary>
        /// Vraca koliko SaniObjects ima u databaseu.
        /// </summary>
        int GetCountObjects();

        /// <summary>
        /// Returns the IDs of all objects using the given order number; the result is a list
        /// because one order number can map to more than one object.
        /// </summary>
        List<int> GetObjectID(string orderNumber);

        /// <summary>
        /// Returns the IDs of all objects whose price record carries the given EAN; a list because
        /// one EAN can match several objects.
        /// </summary>
        List<int> GetObjectIDForEAN(string ean);

        /// <summary>
        /// Vraca maksimalno ID sa funkcijom MAX
        /// </summary>
        uint GetMaxIDOfSaniObject();


        /// <summary>
        /// Vraca sve Serije u bazi na osnovu prosledjene datume sani baze.
        /// </summary>
        List<SaniSeries> GetSeries(SaniDBInfo saniDbInfo);

        /// <summary>
        /// Vraca seriju u bazi na osnovu prosledjene datume sani baze i seriesID.
        /// </summary>
        SaniSeries GetSeries(SaniDBInfo saniDbInfo, uint seriesID);


        /// <summary>
        /// Vraca serije u bazi sa prosledjenim nazivom
        /// </summary>
        List<SaniSeries> GetSeries(string seriesName);


        /// <summary>
        /// Vraca sve grupe serija u bazi
        /// </summary>
        List<SaniSeriesGroup> GetSeriesGroups();


        /// <summary>
        /// Vraca sve objekttype u bazi na osnovu prosledjene datume sani baze.
        /// </summary>
        ///  <param name="saniDbInfo">Sani info conatin objectSeriesID</param>
        /// <returns> List whit objects type for SeriesID</returns>
        List<SanitaryObjectType> GetObjectTypes(SaniDBInfo saniDbInfo);


        /// <summary>
        /// Provera da li postoji cena za prosledjeni sani objekat.
        /// </summary>
        /// <param name="objectID">ID objekta</param>
        /// <param name="orderNumber">Order number broj</param>
        Nullable<double> GetPrice(uint objectID, string orderNumber);


        /// <summary>
        /// Vraca EAN za prosledjeni sani objekat.
        /// </summary>
        /// <param name="objectID">ID objekta</param>
        /// <param name="orderNumber">Order number broj</param>
        string GetEAN(uint objectID, string orderNumber);


        /// <summary>
        /// Vraca listu cena za studio.
        /// </summary>
        List<SaniPrice> GetPrices();
  
      

        /// <summary>
        /// Vraca odgovor na Sql querry koji sadrzi pk ID upisa.
        /// </summary>
        uint ExecuteSqlQuerry(string sqlQuerry);

        /// <summary>
        /// Izvrsava prosledjen String kao sql upit i vraca rezultat ako je on samo u jednoj cesliji
        /// </summary>        
        object ExecuteSqlQuerryWithSingleResult(string sqlQuerry);


        /// <summary>
        /// Vraca collection ObjectPart-ova datog objekta
        /// </summary>        
        List<ObjectPart> GetObjectParts(uint objectID);

        /// <summary>
        /// Vraca collection ObjectPart-ova date grupe delova
        /// </summary>        
        List<ObjectPart> GetObjectPartsOfObjectPatGroup(uint objectPartGroupID);
  
        /// <summary>
        /// Vraca grupu svih sastavnih delova datog objekta
        /// </summary>        
        List<ObjectPartGroup> GetObjectPartGroups(uint objectID);

        /// <summary>
        /// Vraca grupu sastavnih delova sa prosledjenim id-jem
        /// </summary>
        ObjectPartGroup GetObjectPartGroup(uint objectPartGroupID);

        /// <summary>
        /// Vraca material na osnovu id-ja
        /// </summary>        
        SaniMaterial GetMaterial(uint materialID);

        /// <summary>
        /// Vraca material na osnovu imena, naime svaki materijal ima id i ime u zagradama
        /// </summary>
        SaniMaterial GetMaterial(string materialName);



        /// <summary>
        /// Vraca listu svih materijala
        /// </summary>        
        List<SaniMaterial> GetMaterials();


        #region Get Variations functions        


        /// <summary>
        /// Vraca listu svih Material Variation grupa, samo grupa!!.
        /// </summary>        
        List<MaterialVariationGroup> GetMaterialVariationGroups();

        /// <summary>
        /// Vraca listu svih Material Variation grupa pretraga se vrsi po object id-ju
        /// </summary>        
        List<MaterialVariationGroup> GetMaterialVariationGroups(uint saniObjectID); 

        /// <summary>
        /// Vraca variation group konkretnog id-ja
        /// </summary>        
        MaterialVariationGroup GetMaterialVariationGroup(uint materialVariationGroupID);

        #endregion

        /// <summary>
        /// Vraca sva imena texture file-ova koji treba da budu prekopirani sa zajedenicke studijske baze na lokalni hard disk
        /// </summary>
        /// <param name="saniObjectID">Object id koji se koristi u pretrazi</param>        
        List<string> GetTextureFileNamesOfObject(uint saniObjectID);

        /// <summary>
        /// Proverava da li postoji bilo koji sanitaru objekat koji referenciro prosledjen texture file        
        /// </summary>
        /// <param name="textureFileName">Ime texture file-a za koji treba ispitati da li je referenciran od strane objekata ili ne</param>
        bool HaveReferencesToTexture(string textureFileName);

        /// <summary>
        /// Vraca variation group id za prosledjen param string id.
        /// </summary>        
        /// <param name="stringID">Vrednost stringid-ja za trazenu grupu</param>
        /// <returns>Variation ID</returns>
        uint GetVariationGroupIDByStringID(string stringID);

        /// <summary>
        /// Vraca id-eve grupa varijacija koje sadrze prosledjenu varijaciju.
        /// </summary>        
        /// <param name="variationItemID">VariationItemID za chiji variation group ide trazimo</param>
        /// <returns>Variation Group ID</returns>
        List<uint> GetVariationGroupIDs(uint variationItemID);

        /// <summary>
        /// Ispituje da li postoje reference prosledjene grupe u studiju
        /// </summary>
        /// <param name="variationGroupID">ID grupe za koju se ispituje da li ima reference u modelima studija</param>    
        bool HaveReferencesToVariationGroup(uint variationGroupID);

        /// <summary>
        /// Proverava da li u bazi postoje saniobjektti sa prosledjenim tipom objekta
        /// </summary>
        /// <param name="objectTypeIDs">Vrsta objekta koji se trazi u bazi.</param>        
        bool HasObjectsOfTypes(List<uint> objectTypeIDs);

        /// <summary>
        /// Returns the IDs of the object types that occur among the sani objects in this database.
        /// </summary>
        List<uint> GetObjectsTypeIDs();
        

        /// <summary>
        /// Uzima string id za uosbu prosledjenog id-ja
        /// </summary>        
        /// <param name="variationGroupID">ID grupe za koju se uzima string id</param>        
        string GetStringIDOfVariationGroup(uint variationGroupID);


        /// <summary>
        /// Returns material variation groups without their variation items loaded, a lighter form
        /// of GetMaterialVariationGroups for listing groups.
        /// </summary>
        List<MaterialVariationGroup> GetMaterialVariationGroupsWithoutVariations();

        /// <summary>
        /// Uzima listu zavisima variacije
        /// </summary>        
        List<DependentVariation> GetDependentVariations(uint objectID);

        /// <summary>
        /// Uzima listu zavisima variacije
        /// </summary>        
        List<uint> GetDependentVariationGroupIDs(uint objectID);

        /// <summary>
        /// Uzima sve materijale koji imaju var group prosledjenu kao parametar
        /// </summary>
        List<MaterialVariationItem> GetMaterialVariationItems(uint variationGroupID);

        /// <summary>
        /// Uzima sve MaterialVariationItems iz baze sa prosledjenim opisom
        /// </summary>
        List<MaterialVariationItem> GetMaterialVariationItems(string description);
        
        /// <summary>
        /// Uzima sve MaterialVariationItems iz baze
        /// </summary>
        List<MaterialVariationItem> GetMaterialVariationItems();

        /// <summary>
        /// Vraca ID-eve svih varijacija date grupe
        /// </summary>
        List<uint> GetVariationItemIDs(uint variationGroupID);
       

        /// <summary>
        /// Vraca sve geometry variation grupe konkretnog id-ja
        /// </summary>        
        List<GeometryVariationGroup> GetGeometryVariationGroups(uint saniObjectID);

        /// <summary>
        /// Vraca geometry variation group konkretnog id-ja
        /// </summary>        
        GeometryVariationGroup GetGeometryVariationGroup(uint objectPartGroupID);

        /// <summary>
        /// Vraca material variation item konkretnog id-ja
        /// </summary>        
        MaterialVariationItem GetMaterialVariationItem(uint variationID);

        /// <summary>
        /// Vraca geometry variation item konkretnog id-ja
        /// </summary>        
        GeometryVariationItem GetGeometryVariationItem(uint variationID);

        /// <summary>
        /// Uzima sve geometry varijacije prosledjene grupe
        /// </summary>        
        List<GeometryVariationItem> GetGeometryVariationItems(uint variationGroupID);


        /// <summary>
        /// Returns geometry variation groups without their variation items loaded, for listing
        /// groups without the cost of loading items.
        /// </summary>
        List<GeometryVariationGroup> GetGeometryVariationGroupsWithoutVariations();

        #region Connections

        /// <summary>
        /// Uzima listu internih konekcija objekta
        /// </summary>        
        List<InternalObjectConnection> GetInternalObjectConnections(uint saniObjectID);

        /// <summary>
        /// Uzima listu konekcija internih
        /// </summary>        
        List<InternalObjectConnection> GetInternalObjectConnections(uint saniObjectID, uint objectpartGroupID);

        /// <summary>
        /// Uzima listu konekcija objekta
        /// </summary>        
        List<ObjectConnection> GetObjectConnections(uint saniObjectID);

        #endregion

        /// <summary>
        /// Uzimaju se brojevi artikla odredjenog prozivoda
        /// </summary>
        List<OrderNumberSchema> GetOrderNumberSchema(uint objectID);

        /// <summary>
        /// Uzimaju se brojevi artikla svih prozivoda
        /// </summary>
        Dictionary<string, List<OrderNumberSchema>> GetAllOrderNumberSchema();

        /// <summary>
        /// Vraca deo broja artikla koji je sadrzan u datoj varijaciji
        /// </summary>        
        /// <param name="variationGroupID">Variation group id</param>
        /// <param name="variationID"> Kljuc u bazi podataka</param>
        /// <returns> Broj artikla za varijaciju</returns>
        string GetOrderNumberPart(uint objectID, uint variationGroupID, uint variationID);

        /// <summary>
        /// Vraca deo broja artikla koji je sadrzan u datoj varijaciji
        /// </summary>        
        /// <param name="variationGroupID">Variation group id</param>
        /// <param name="variationID"> Kljuc u bazi podataka</param>
        /// <returns> Broj artikla za varijaciju</returns>
        int GetOrderNumberPartID(uint objectID, uint variationGroupID, uint variationID);

        /// <summary>
        /// Vraca deo broja artikla koji je sadrzan u datoj varijaciji
        /// </summary>        
        /// <param name="variationGroupID">Variation group id</param>        
        /// <returns> Broj artikla za varijaciju</returns>
        List<OrderNumberPart> GetOrderNumberParts(uint objectID, uint variationGroupID);

        /// <summary>
        /// Vraca defualt vrednost dela artikla koji predstavlja datu grupu varijacija
        /// </summary>        
        /// <param name="variationGroupID">Variation group id</param>                
        /// <returns> Broj artikla za varijaciju</returns>
        string GetDefaultOrderNumberPart(uint variationGroupID, uint variationID);

        /// <summary>
        /// Uzima default variation item ID-eve za saniObject
        /// </summary>
        Dictionary<uint, uint> GetDefaultVariationIDs(uint saniObjectID);

        /// <summary>
        /// Returns every translation stored in the sani database.
        /// </summary>
        List<SaniTranslation> GetTranslations();

        /// <summary>
        /// Vraca list ID-eva svih objekta koji imaju animaciju.
        /// </summary>        
        List<uint> GetObjectIdWithAnimation();

        /// <summary>
        /// Vraca list ID-eva svih objekata koji imaju prosledjenu konekciju.
        /// </summary>
        /// <param name="objectConnectionType">Naziv odredjene konekcije (kanalizaciona, vodovodna, cerada)</param>
        /// <param name="connectionPointType">Tip odredjene konekcije (cerada, gubitak, odzracnik, preliv)</param>
        List<uint> GetObjectIDWithConnection(ObjectConnectionTypes objectConnectionType, ConnectionPointTypes connectionPointType);

        /// <summary>
        /// Vraca sve objekte id-eve u kojima postoji OrderNumber u sadrzan u varijacionim order number-ima.
        /// </summary>
        List<uint> GetObjectIDsInVariationOrderNumbers(string orderNumber);


        /// <summary>
        /// Vraca sve variationID i variationGroupID odredjenog objekta za zadati ordernumber.
        /// </summary>
        Dictionary<uint, uint> GetVariationIDsOfObject(uint objectID, string orderNumber);


        #region Insert Functions

        /// <summary>
        /// Upisuje u bazu osnovne informacije o sani bazi podataka
        /// </summary>
        /// <param name="saniDbInfo">Objekat sa osnovinim informacijama komplet baze sani opreme</param>
        int InsertDBInfo(SaniDBInfo saniDbInfo);

        /// <summary>
        /// Upisuje seriju opreme u bazu
        /// </summary>
        /// <param name="series">Serija opreme koja treba uneti</param>
        int InsertSeries(SaniSeries series);


        /// <summary>
        /// Upise novu SeriesGroup u bazu
        /// </summary>
        int InsertSeriesGroup(SaniSeriesGroup seriesGroup);

        /// <summary>
        /// Upisuje u bazu objekat opreme
        /// </summary>
        /// <param name="saniObject">Objekat opreme koji treba da se upise u bazu</param>
        int InsertSaniObject(SaniObject saniObject);

        /// <summary>
        /// Azurira objekat opreme u bazi
        /// </summary>
        /// <param name="saniObject">Objekat opreme koji treba da se azurira u bazi</param>
        int UpdateSaniObject(SaniObject saniObject);

        /// <summary>
        /// Upisuje u bazu model opreme
        /// </summary>
        /// <param name="saniGeometry">Geometrija opreme koja treba da se upise u bazu</param>
        int InsertGeometry(SaniGeometry saniGeometry);

        /// <summary>
        /// Upisuje u bazu transformaciju
        /// </summary>
        /// <param name="transformation">Transformacija koja treba da se upise u bazu</param>
        int InsertTransformation(ITransform3D transformation);

        /// <summary>
        /// Upisuje u bazu efekat na model opreme
        /// </summary>
        /// <param name="saniEffect">Efekat opreme koji treba da se upise u bazu</param>
        int InsertEffect(SaniEffect saniEffect);

        /// <summary>
        /// Upisuje u bazu materijal opreme
        /// </summary>
        /// <param name="saniMaterial">Materijal opreme koji treba da se upise u bazu</param>
        int InsertMaterial(SaniMaterial saniMaterial);

        /// <summary>
        /// Upisuje u bazu sastavni deo opreme
        /// </summary>
        /// <param name="objectPart">Sastavni deo opreme koji treba da se upise u bazu</param>
        int InsertObjectPart(ObjectPart objectPart);

        /// <summary>
        /// Upisuje u bazu grupu sastavnih delova opreme
        /// </summary>
        /// <param name="objectPartGroup">Sastavni deo opreme koji treba da se upise u bazu</param>
        int InsertObjectPartGroup(ObjectPartGroup objectPartGroup);

        #region Variations

        /// <summary>
        /// Upisuje u bazu geometrijsku varijaciju
        /// </summary>
        /// <param name="geometryVariationItem">Geometrijska opcija opreme koja treba da se upise u bazu</param>
        int InsertGeometryVariationItem(GeometryVariationItem geometryVariationItem);

        /// <summary>
        /// Upisuje u bazu varijaciju materijala
        /// </summary>
        /// <param name="materialVariationItem">Varijacija materijala koja treba da se upise u bazu</param> 
        int InsertMaterialVariationItem(MaterialVariationItem materialVariationItem);

        /// <summary>
        /// Upisuje u bazu grupu varijacija materijala
        /// </summary>
        /// <param name="materialVariationGroup">grupa materijala koja treba da se upise u bazu</param>
        int InsertMaterialVariationGroup(MaterialVariationGroup materialVariationGroup);

        /// <summary>
        /// Insertuje nove DependedVariation koje podrazumevaju ovisnost varijacije
        /// </summary>
        /// <param name="dependentVariation">Depended variation objekat</param>		   
        int InsertDependedVariation(DependentVariation dependentVariation);

        /// <summary>
        /// Update Default order numbera
        /// </summary>
        /// <param name="variationGroupID"> Id grupe</param>
        /// <param name="variationID">Id variacije</param>
        /// <param name="defaultOrderNumberPart">Default deo broja artikla</param>
        void UpdateDefaultOrderNumberPart(uint variationGroupID, uint variationID, string defaultOrderNumberPart);

        /// <summary>
        /// Vrsi update izabrane varijacije(dependent variation item) u zavisnoj varijaciji(dependent variation)
        /// </summary>
        /// <param name="dependentVariationID">Id zavisne variacije u kojoj se menja parametar zavisne variacije izabrane varijacije zavisne grupe</param>
        /// <param name="dependVariationGroupID">Id grupe varijacija iz koje se menja izabrana varijacija</param>
        /// <param name="dependedVariationItemID">Id varijacije koja se menja ili brise</param>
        int UpdateDependentVariationItem(uint dependentVariationID, uint dependVariationGroupID, uint dependedVariationItemID);

        /// <summary>
        /// Vrsi update objekta DependentVariation
        /// </summary>
        /// <param name="dependentVariation">Objekat zavisne varijacije koja se menja</param>
        int UpdateDependentVariation(DependentVariation dependentVariation);

        /// <summary>
        /// Vrsi brisanje zavisne variacije konkretnog saniObject-a, i konkretne grupe zavisnih varijacija, ostala zavisna variacija istog objekta se ne brise
        /// </summary>
        /// <param name="saniObjectID">Id saniobject-a</param>        
        /// <param name="parentVarGroupID">Id grupe varijacija koje se cuvaju u urednim bazama</param>
        int DeleteDependentVariation(uint saniObjectID, uint parentVarGroupID);

        /// <summary>
        /// Vrsi brisanje zavisne variacije sa prosledjenim id-jem
        /// </summary>
        /// <param name="dependentVariationID">Id zavisne varijacije</param>
        int DeleteDependentVariation(uint dependentVariationID);
        
        /// <summary>
        /// Upisuje u bazu grupu geometrijskih varijacija
        /// </summary>
        /// <param name="geometryVariationGroup">grupa geometrijske varijacije koja treba da se upise u bazu</param>
        int InsertGeometryVariationGroup(GeometryVariationGroup geometryVariationGroup);

        #endregion

        #region Connections

        /// <summary>
        /// Upisuje u bazu informacije o animaciji objekta
        /// </summary>
        /// <param name="objectAnimation">Objekat sa properties za animaciju</param>
        int InsertAnimationProperties(AnimationProperties objectAnimation);

        /// <summary>
        /// Upisuje u bazu internu konekciju objekta
        /// </summary>
        /// <param name="internalObjectConnection">Interna konekcija objekta</param>
        int InsertInternalObjectConnection(InternalObjectConnection internalObjectConnection);

        /// <summary>
        /// Upisuje u bazu objektne konekcije objekta
        /// </summary>
        /// <param name="objectConnection">Konekcija objekta</param>
        int InsertObjectConnection(ObjectConnection objectConnection);

        /// <summary>
        /// Azurira internu konekciju objekta
        /// </summary>
        /// <param name="internalObjectConnection">Interna konekcija objekta</param>
        int UpdateInternalObjectConnection(InternalObjectConnection internalObjectConnection);

        #endregion

        #endregion Insert Functions

        #region Update Functions

        /// <summary>
        /// Azurira informacije upisane u dvostrani mod
        /// </summary>
        /// <param name="doubleSide">Da li je objekat dvostran</param>
        int UpdateDoubleSide(uint objectID, bool doubleSide);

        /// <summary>
        /// Azurira defaultnu varijaciju u grupi varijacija
        /// </summary> 
        int UpdateDefaultVariationItemInGroup(uint variationGroupID, uint defaultVariationItemID);

        /// <summary>
        /// Upisuje u bazu cenu prosledjenog saniobjekta
        /// </summary>
        int InsertPrice(uint objectID, string orderNumber, double price, Currency currency);


        /// <summary>
        /// Upisuje u bazu cenu i EAN  prosledjenog saniobjekta
        /// </summary>
        int InsertPriceAndEAN(uint objectID, string orderNumber, double price, Currency currency, string EAN);


        /// <summary>
        /// Provera da li postoji zapis cene za prosledjeni objekat i broj artikla
        /// </summary>        
        bool ContainsPriceRecord(uint objectID, string orderNumber);


        /// <summary>
        /// Upisuje u bazu EAN prosledjenog saniobjekta
        /// </summary>
        int InsertEAN(uint objectID, string orderNumber, string EAN);


        /// <summary>
        /// Upisuje u bazu brojeve artikla za prosledjeni saniobjekat
        /// </summary>        
        int InsertOrderNumberSchema(OrderNumberSchema orderNumberSchema);

        /// <summary>
        /// Upisuje u bazu deo brojeva artikla koji predsatvlja prosledjenu varijaciju
        /// </summary>        
        int InsertOrderNumberPart(OrderNumberPart orderNumberPart);

        /// <summary>
        /// Upisuje u bazu id-eve delova broja artikla za prosledjeni objekat i broj artikla
        /// </summary>        
        int InsertOrderNumberVariationPartIDs(uint objectID, string orderNumber, string variationPartIDs);

        /// <summary>
        /// Writes all fields of the given material back to the database; UpdateMaterialName below
        /// changes only its name.
        /// </summary>
        int UpdateMaterial(SaniMaterial saniMaterial);

        /// <summary>
        /// Changes only the name of the given material and leaves its other fields as they are.
        /// </summary>
        int UpdateMaterialName(SaniMaterial saniMaterial);

        /// <summary>
        /// Writes the fields of the given effect back to the database.
        /// </summary>
        int UpdateEffect(SaniEffect saniEffect);

        #region Update Variations

        /// <summary>
        /// Azurira prosledjenu material variation item
        /// </summary>        
        int UpdateMaterialVariationItem(MaterialVariationItem materialVariationItem);

        #endregion

        /// <summary>
        /// Azurira prosledjenu object part grupu podataka
        /// </summary>        
        int UpdateObjectPartGroup(ObjectPartGroup objectPartGroup);

        /// <summary>
        /// Azurira prosledjenu object part grupu podataka
        /// </summary>        
        int UpdateObjectPartGroupName(ObjectPartGroup objectPartGroup);

        /// <summary>
        /// Azurira prosledjenu object part  podataka
        /// </summary>        
        int UpdateObjectPart(ObjectPart objectPart);

        /// <summary>
        /// Azurira object part geometriju podataka
        /// </summary>        
        int UpdateGeometryOfObjectPart(ObjectPart objectPart);
        
        /// <summary>
        /// Updateuje variaiton grupu
        /// </summary>  
        int UpdateVariationGroup(VariationGroup variationGroup);

        /// <summary>
        /// Updateuje cenu
        /// </summary>
        int UpdatePrice(uint objectID, string orderNumber, double price);

        /// <summary>
        /// Updateuje cenu i EAN
        /// </summary>
        int UpdatePriceAndEAN(uint objectID, string orderNumber, double price, string ean);

        /// <summary>
        /// Updateuje EAN
        /// </summary>
        int UpdateEAN(uint objectID, string orderNumber, string EAN);

        /// <summary>
        /// Azurira informacije o bazi postojecim informacijama
        /// </summary>
        /// <param name="saniDbInfo">Objekat sa osnovnim informacijama studija</param>
        int UpdateDBInfo(SaniDBInfo saniDbInfo);

        /// <summary>
        /// Azurira seriju kolekcije
        /// </summary>
        /// <param name="series">Serija opreme</param>
        int UpdateSeries(SaniSeries series);

        /// <summary>
        /// Azurira grupu serija kolekcije
        /// </summary>
        /// <param name="seriesGroup">Grupa serija opreme</param>
        int UpdateSeriesGroup(SaniSeriesGroup seriesGroup);

        /// <summary>
        /// Azurira info animacije u bazi postojecim informacijama
        /// </summary>
        /// <param name="objectAnimation">Objekat sa properties za animaciju</param>
        int UpdateAnimationProperties(AnimationProperties objectAnimation);

        /// <summary>
        /// Azurira order Number schema u bazi postojecim informacijama
        /// </summary>
        /// <param name="orderNumberSchema">Objekat order Number sheme</param>
        int UpdatetOrderNumberSchema(OrderNumberSchema orderNumberSchema);

        /// <summary>
        /// Azurira deo broja artikla u bazi postojecim informacijama
        /// </summary>
        /// <param name="orderNumberPart">Objekat dela broja artikla</param>
        int UpdateOrderNumberPart(OrderNumberPart orderNumberPart);

        #endregion

        #region Add Functions

        /// <summary>
        /// Dodaje u bazu geometry variation iteme u grupu geometry
        /// </summary>        
        int AddGeometryVariationItemToGroup(uint geometryVariationGroupID, GeometryVariationItem geometryVariationItem);

        /// <summary>
        /// Dodaje u bazu material variation iteme u grupu materijala
        /// </summary>        
        int AddMaterialVariationItemToGroup(uint materialVariationGroupID, MaterialVariationItem materialVariationItem);

        #endregion

        #region Delete Functions

        /// <summary>
        /// Brise prosledjenu grupu iz baze podataka
        /// </summary>
        /// <param name="series">Serija opreme</param>        
        int DeleteSeries(SaniSeries series);

        /// <summary>
        /// Brise prosledjenu SeriesGroupu iz baze podataka
        /// </summary>
        /// <param name="seriesGroup">Grupa serija opreme</param>        
        int DeleteSeriesGroup(SaniSeriesGroup seriesGroup);


        /// <summary>
        /// Brise grupu sastavnih delova datog objekta
        /// </summary>
        int DeleteObjectPartGroup(ObjectPartGroup objectPartGroup);


        /// <summary>
        /// Brise grupu sastavnih delova(ObjectPart) datog objekta
        /// </summary>
        int DeleteObjectPart(ObjectPart objectPart);

        /// <summary>
        /// Brise sve informacije o prosledjenom sanitarnom objektu
        /// </summary>
        /// <param name="objectID">ID objekta</param>
        int DeleteSaniObject(uint objectID);

        /// <summary>
        /// Brise konekciju objekta datog tipa
        /// </summary>
        /// <param name="saniObjectID">ID objekta</param> 
        /// <param name="objectConnectionType">Tip konekcije</param> 
        int DeleteObjectConnection(uint saniObjectID, ObjectConnectionTypes objectConnectionType);

        /// <summary>
        /// Briste internu konekciju objekta
        /// </summary>
        /// <param name="internalObjectConnection">Objekat <see cref="InternalObjectConnection"/></param> 
        int DeleteInternalObjectConnection(InternalObjectConnection internalObjectConnection);

        /// <summary>
        /// Briste sve informacije o geometriji prosledjenog sanitarnog objekta
        /// </summary>
        /// <param name="saniObjectID">ID objekta</param>
        int DeleteGeometryOfSaniObject(uint saniObjectID);

        /// <summary>
        /// Brise item koji predstavlja varijaciju
        /// </summary>
        /// <param name="variationItemID">ID item-a</param>
        int DeleteVariationItem(uint variationItemID);

        /// <summary>
        /// Brise varijaciju iz grupe varijacija
        /// </summary>
        /// <param name="variationID">ID varijacije</param>
        /// <param name="variationGroupID">ID grupe</param>
        int DeleteVariationItemFromGroup(uint variationID, uint variationGroupID);

        /// <summary>
        /// Brise varijacionu grupu i sve vezane varijacije.
        /// </summary>
        /// <param name="variationGroup">Grupa varijacija</param>
        int DeleteVariationGroup(VariationGroup variationGroup);
        
        /// <summary>
        /// Brise objekat sa materialom
        /// </summary>
        /// <param name="materialID">ID materijala</param>
        int DeleteMaterial(uint materialID);

        /// <summary>
        /// Brise objekat sa effektom
        /// </summary>
        /// <param name="effectID">ID efekta</param>
        int DeleteEffect(uint effectID);

        /// <summary>
        /// Brise brojeve artikla
        /// </summary>
        int DeleteOrderNumberSchema(uint orderNumberSchemaID);

        /// <summary>
        /// Brise brojeve artikla odredjenog objekta
        /// </summary>
        /// <param name="objectID">Id objekta</param>
        int DeleteOrderNumberSchemas(uint objectID);

        /// <summary>
        /// Brise sve brojeve artikla delova
        /// </summary>        
        int DeleteOrderNumberVariationParts();


        #endregion DElete functions

        #region Translation functions

        /// <summary>
        /// Provera da li postoji translatiracija u bazi
        /// </summary>
        /// <returns>True ukoliko postoji u bazi</returns>
        bool ExistTranslation(SaniTranslation translation);


        /// <summary>
        /// Upisuje prevod u bazu
        /// </summary>
        /// <param name="translation">Prevod koji treba upisati</param>
        int InsertTranslation(SaniTranslation translation);


        /// <summary>
        /// Update translacije
        /// </summary>
        /// <param name="translation">Translacija koju treba updateovati</param> 
        int UpdateTranslation(SaniTranslation translation);

        #endregion Translation functions

        #region Misc

        /// <summary>
        /// Vrsi konverziju aktuelne strukture baze u poslednu verziju
        /// </summary>
        bool ConvertDBStructureToLastVersion();


        /// <summary>
        /// Upisuje nov objekat u secondary SaniObjectInSecondarySeries seriju u bazi.
        /// </summary>
        int InsertSaniObjectInSecondarySeries(SaniObject saniObject, SaniSeries series);

        /// <summary>
        /// Vraca sve seconday serije i to je u stvari istu funkciju izvrsava funkcija GetSeries - ali ima parametar SecondarySeries.
        /// </summary>
        List<SaniSeries> GetSecondarySeriesOfSaniObject(uint objectId);

        /// <summary>
        /// Brise saniobject u secondary seria table
        /// </summary>
        int DeleteSaniObjectFromSecondarySeries(uint objectId, uint seriesId);


        /// <summary>
        /// Vraca ObjectID sa MaterialVariationGroup
        /// </summary>
        Dictionary<uint, List<uint>> GetObjectIDsWithMaterialVariationGroups();

        /// <summary>
        /// Maps each object ID to one geometry variation group ID, unlike the material version
        /// above, which allows a list of groups per object.
        /// </summary>
        Dictionary<uint, uint> GetObjectIDsWithGeometryVariationGroups();

        /// <summary>
        /// Vraca sve geometrijske ID(ispostavilo se da svi imaju geometriju).
        /// </summary>
        List<uint> GetGeometryIDs();

        /// <summary>
        /// Brise geometriju iz baze.
        /// </summary>
        void RemoveGeometry(uint geometryID);

        /// <summary>
        /// compaktuje bazu i stavlja password. (same access provider)
        /// </summary>
        void CompactAccessDBAndSetPassword(string mdwfilename);

        #endregion
    }
}
