using System.Collections.Generic;

//ArchitectClasses
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;


namespace Priteza.Framework.DB.MaterialLibrary
{
    /// <summary>
    /// Interfejs koji definise obavezne funkcije koje adapter za 
    /// bazu podataka pakovanja treba da implementira
    /// </summary>
    public interface IMaterialLibraryDBAdapter : IDBAdapter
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
        /// Glavne informacije o bazi pakovanja
        /// </summary>
        MaterialBrand DBInfo { get; }

        /// <summary>
        /// Serije u bazi pakovanja
        /// </summary>
        List<MaterialSeries> GetSeries();

        #region Material Objects

        /// <summary>
        /// Readonly lista svih objekata u studiju Definise te object prototype za studio
        /// </summary>
        List<MaterialObject> GetMaterialObjects();

        /// <summary>
        /// Readonly lista svih objekata u studiju odredjenog tipa
        /// </summary>
        List<MaterialObject> GetMaterialObjects(uint materaiTypeID);

        /// <summary>
        /// Svih objekata u studiju odredjene serije
        /// </summary>
        List<MaterialObject> GetMaterialObjects(MaterialSeries series);

        #endregion Material Objects

        /// <summary>
        /// Vrsi konverziju aktuelne strukture baze u poslednu verziju
        /// </summary>
        bool ConvertDBStructureToLastVersion();

        #region Single Material Object

        /// <summary>
        ///  Dobavlja objekat pakovanja
        /// </summary>
        /// <param name="objectID">ID objekta pakovanja</param>
        MaterialObject GetMaterialObject(uint objectID);


        /// <summary>
        /// Ucitava pakovanje na osnovu prosledjenog globalunique ida
        /// </summary>
        /// <param name="globalUniqueID">Globalni id</param>
        /// <returns>Pakovanje</returns>
        MaterialObject GetMaterialObject(string globalUniqueID);


        /// <summary>
        /// Dobavlja materilali objekat na osnovu imena texture fajla(DiffuseMap tekstura)
        /// </summary>        
        MaterialObject GetMaterialObjectByTextureName(string textureName);

        /// <summary>
        /// Dobavlja Material objekat na osnovu prosledjenog globalnog id-ja        
        /// </summary>
        MaterialObject GetMaterialObjectByGlobalUniqueID(string globalUniqueID);


        #endregion

        #region Insert Functions

        /// <summary>
        /// Upisuje u bazu osnovne informacije o Material Library bazi podataka
        /// </summary>
        /// <param name="dbInfo">Objekat sa osnovinim informacijama Libarry-ja</param> 
        int InsertDBInfo(MaterialBrand dbInfo);

        /// <summary>
        /// Azurira informacije o bazi 
        /// </summary>
        /// <param name="dbInfo">Objekat proizvodjaca</param>
        int UpdateDBInfo(MaterialBrand dbInfo);


        /// <summary>
        /// Upisuje seriju pakovanja u bazu
        /// </summary>
        /// <param name="series">Serija pakovanja koju treba uneti</param>
        int InsertSeries(MaterialSeries series);

        /// <summary>
        /// Upisuje u bazu objekat pakovanja
        /// </summary>
        /// <param name="materialObject">Objekat pakovanja koji treba da se upise u bazu</param>
        int InsertMaterialObject(MaterialObject materialObject);

        #endregion Insert Functions

        #region Update Functions

        /// <summary>
        /// Azurira objekat pakovanja
        /// </summary>
        /// <param name="materialObject">Objekat pakovanja</param>
        int UpdateMaterialObject(MaterialObject materialObject);
        #endregion

        #region Delete Functions

        /// <summary>
        /// Brise prosledjenu grupu iz baze podataka
        /// </summary>
        /// <param name="seriesID">ID serije pakovanja</param> 
        int DeleteSeries(uint seriesID);

        /// <summary>
        /// Brise objekat pakovanja
        /// </summary>
        /// <param name="materialID">ID objekta pakovanja</param>
        int DeleteMaterial(uint materialID);

        #endregion Delete Functions

        #region Texture Functions

        /// <summary>
        /// Za dati object u materijal biblioteci vraca kolekciju imena tekstura koje treba da budu prekopirani sa lokalno bazom pakovanja na lokalni hard disk
        /// </summary>        
        List<string> GetTextureFileNamesOfObject(uint materialObjectID);

        /// <summary>
        /// Ispituje da li postoje reference prosledjene teksture u objektima studia
        /// </summary>
        /// <param name="textureFileName">Ime texture file-a koja se ispituje</param>        
        bool HasReferencesToTexture(string textureFileName);

        #endregion Texture Functions

        #region Translations

        /// <summary>
        /// Uzima sve prevode dostupne u tabeli
        /// </summary>
        List<MaterialLibraryTranslation> GetTranslations();


        /// <summary>
        /// Provera da li postoji translatiracija u bazi
        /// </summary>
        /// <returns>True ukoliko postoji u bazi</returns>
        bool ExistTranslation(MaterialLibraryTranslation translation);


        /// <summary>
        /// Upisuje prevod u bazu
        /// </summary>
        /// <param name="translation">Prevod koji treba upisati</param>
        int InsertTranslation(MaterialLibraryTranslation translation);


        /// <summary>
        /// Update translacije
        /// </summary>
        /// <param name="translation">Translacija koju treba updateovati</param> 
        int UpdateTranslation(MaterialLibraryTranslation translation);


        #endregion Translations

        #region Misc.


        /// <summary>
        /// Resets the global unique ID kept by this library; callers that cache global IDs from
        /// GetMaterialObject(string) or GetMaterialObjectByGlobalUniqueID should not expect them to
        /// stay valid across this call.
        /// </summary>
        void ResetGlobalUniqueID();


        #endregion


    }
}
