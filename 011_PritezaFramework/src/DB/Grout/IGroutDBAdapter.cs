using System.Collections.Generic;
using Priteza.Datamodel.Materials;


namespace Priteza.Framework.DB.Grout
{
    using Grout = Priteza.Datamodel.Materials.Grout;

    /// <summary>
    /// Interfejs adaptera za bazu podataka fuga.
    /// </summary>
    public interface IGroutDBAdapter : IDBAdapter
    {
        #region Get Functions

        /// <summary>
        /// Vraca fuge na osnovu id-ja.
        /// </summary>
        Grout GetGroutByID(uint groutID);


        /// <summary>
        /// Brendovi na osnovu id-ja.
        /// </summary>
        GroutBrand GetBrandByID(uint brandID);

        /// <summary>
        /// UzimanjeP svih brendovova
        /// </summary>
        /// <returns>Lista svih brendova u bazi</returns>
        List<GroutBrand> GetBrands();


        /// <summary>
        /// Vraca proizvod na osnovu id-ja.        
        /// </summary>
        GroutProduct GetProductByID(GroutBrand brand, uint productID);

        /// <summary>
        /// Vraca sve proizvode datog brenda        
        /// </summary>
        List<GroutProduct> GetProducts(GroutBrand brand);


        /// <summary>
        /// Vraca identifikler tj. id boje, ukoliko ga nadje u bazi
        /// </summary>
        /// <param name="colorName">naziv boje</param>
        /// <param name="colorRGB">rgb vrednost boje</param>
        /// <returns>ID boje, ukoliko se ne nadje vraca -1</returns>
        int GetColorID(string colorName, string colorRGB);


        /// <summary>
        /// Uzima sve fuge sa prosledjenim id boje i ukoliko postoji proizvod
        /// </summary>
        /// <param name="colorID">id boje</param>
        /// <param name="productID">id proizvoda</param>
        int GetGroutID(uint colorID, long productID);


        /// <summary>
        /// Upisuje boju u bazu.
        /// </summary>
        /// <param name="colorName">naziv boje</param>
        /// <param name="colorRGB">rgb vrednost boje</param>
        int InsertColor(string colorName, string colorRGB);


        /// <summary>
        /// Vraca listu svih fuga dostupnih za određeni proizvod
        /// </summary>
        /// <param name="product">Proizvod fuge za koji se uzimaju fuge</param>
        /// <returns>List<Grout/> - Lista svih dostupnih fuga</returns>
        List<Grout> GetGrouts(GroutProduct product);


        /// <summary>
        /// Upisuje fugu u relaciju fuga sa id boje, i id proizvoda
        /// </summary>
        /// <param name="colorID">id boje</param>
        /// <param name="productID">id proizvoda</param>
        int InsertGrout(uint colorID, long productID);


        /// <summary>
        /// Vraca listu svih fuga dostupnih za dati brend
        /// </summary>
        /// <param name="brand">Brend za koji se uzimaju fuge</param>
        List<Grout> GetGrouts(GroutBrand brand);


        /// <summary>
        /// Upisuje proizvod u relaciju Product.
        /// </summary>
        /// <param name="product">Proizvod koji se upisuje</param>
        long InsertProduct(GroutProduct product);


        /// <summary>
        /// Vraca fugu ukoliko se nadje u tabeli boja, ili vraca vrednot null u suprotnom.
        /// </summary>
        /// <param name="color">Boja koja treba da se nadje u bazi</param>
        /// <returns>Fuga sa prosledjenom bojom</returns>
        Grout GetGroutByColor(System.Drawing.Color color);

        /// <summary>
        /// Dobavlja list svih fuga koje odgovaraju prosledjenom proizvodu
        /// </summary> 
        List<Grout> GetGroutsWithPackings(GroutProduct product);

        /// <summary>
        /// Returns the grouts of every product of the given brand with their packings loaded, the
        /// brand-wide counterpart of the product overload above.
        /// </summary>
        List<Grout> GetGroutsWithPackings(GroutBrand brand);

        /// <summary>
        /// Brise sva ostala pakovanja za fugu, osim prosladjeni
        /// </summary>
        void UpdateGroutPackings(uint groutID, List<GroutPacking> packings);

        #endregion Get Functions


        #region Update functions

        /// <summary>
        /// Azurira info proizvoda
        /// </summary>
        void UpdateProduct(GroutProduct groutProduct);

        #endregion Update functions 

        /// <summary>
        /// Closes the connection to the grout database; the interface declares no matching open
        /// call, so opening is left to the implementation or to IDBAdapter.
        /// </summary>
        void CloseConnection();

    }
}
