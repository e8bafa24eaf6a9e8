using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Materials;
using System.Drawing;

namespace Priteza.Framework.DB.Grout
{
    using Grout = Priteza.Datamodel.Materials.Grout;

    /// <summary>
    /// Singleton front for the grout catalogue that forwards every call to the adapter set through
    /// InitializeAdapter; calls made before an IGroutDBAdapter is set fail on a null adapter,
    /// except CloseConnection and GetGroutByID.
    /// </summary>
    public class GroutDBManager : DBManager
    {
        private static GroutDBManager instance = new GroutDBManager();
        /// <summary>
        /// Resolves to null when no adapter has been set or the stored adapter does not implement
        /// IGroutDBAdapter, because of the "as" cast.
        /// </summary>
        IGroutDBAdapter GroutAdapter { get { return this.Adapter as IGroutDBAdapter; } }

        #region public methods

        /// <summary>
        /// The single shared instance, created eagerly when the class is first used.
        /// </summary>
        public static GroutDBManager Instance { get { return GroutDBManager.instance; } }

        public int InsertColor(string colorName, string colorRGB) {
            return this.GroutAdapter.InsertColor(colorName, colorRGB);
        }

        public int GetGroutID(uint colorID, long productID) {
            return this.GroutAdapter.GetGroutID(colorID, productID);
        }


        public int InsertGrout(uint colorID, long productID) {
            return GroutAdapter.InsertGrout(colorID, productID);
        }

        public int GetColorID(string colorName, string colorRGB) {
            return GroutAdapter.GetColorID(colorName, colorRGB);
        }


        /// <summary>
        /// Initializes the DB adapter
        /// </summary>
        /// <param name="adapter">The IGroutDBAdapter to use</param>
        public void InitializeAdapter(IGroutDBAdapter adapter)
        {
            // Stores the adapter in the base class; GroutAdapter reads it back from there on every
            // call.
            this.SetBaseAdapter(adapter);
        }

        /// <summary>
        /// Closes the connection the the db
        /// </summary>
        public void CloseConnection()
        {
            // Tolerates a missing adapter so shutdown can run even if no database was ever opened.
            if (this.GroutAdapter != null)
                this.GroutAdapter.CloseConnection();
        }

        #region list methods

        public List<Priteza.Datamodel.Materials.GroutBrand> GetBrands(){
            return this.GroutAdapter.GetBrands();
        }

        public long InsertProduct(Priteza.Datamodel.Materials.GroutProduct product)
        {
            return this.GroutAdapter.InsertProduct(product);
        }
        
        /// <summary>
        /// Gets a brand from it's id
        /// </summary>
        /// <param name="brandID">The brands id</param>
        /// <returns>The brand</returns>
        public GroutBrand GetBrandByID(uint brandID){
            return this.GroutAdapter.GetBrandByID(brandID);
        }

        /// <summary>
        /// Gets the products for a certain brand
        /// </summary>
        /// <param name="brand">The GroutBrand</param>
        /// <returns>A list with the products</returns>
        public List<Priteza.Datamodel.Materials.GroutProduct> GetProducts(Priteza.Datamodel.Materials.GroutBrand brand) 
        {
            // Checked here because the adapter reads brand.BrandID while building its query and
            // would otherwise fail with a null reference.
            if (brand == null) //to avoid null references
                throw new ArgumentException("brand == null");
            return this.GroutAdapter.GetProducts(brand);
        }

        /// <summary>
        /// Gets a product from it's client side object id
        /// </summary>
        /// <param name="productID">The products client side object id</param>
        /// <returns>The product</returns>
        public GroutProduct GetProductByID(Priteza.Datamodel.Materials.GroutBrand brand, uint productID){
            return this.GroutAdapter.GetProductByID(brand, productID);
        }

        /// <summary>
        /// Gets the greoutslist that is on product
        /// </summary>
        /// <param name="product">The product the grout is on</param>
        /// <returns>The grouts</returns>
        public List<Priteza.Datamodel.Materials.Grout> GetGrouts(GroutProduct product){
            // Checked here because the adapter reads product.ProductID while building its query.
            if (product == null) //to avoid null references
                throw new ArgumentException("product == null");
            return this.GroutAdapter.GetGrouts(product);
        }

        /// <summary>
        /// Updates the DB with the new product data
        /// </summary>
        /// <param name="product">The product to Update</param>
        public void UpdateProduct(Priteza.Datamodel.Materials.GroutProduct groutProduct) 
        {
            this.GroutAdapter.UpdateProduct(groutProduct);
        }

        /// <summary>
        /// Gets all the grouts a specific brand has.
        /// </summary>
        /// <param name="brand">The brand to get the grouts for</param>
        /// <returns>The grouts</returns>
        public List<Priteza.Datamodel.Materials.Grout> GetGrouts(Priteza.Datamodel.Materials.GroutBrand brand)
        {
            // The adapter looks up the brand's products first, so a null brand would fail further
            // down.
            if (brand == null) //to avoid null references
                throw new ArgumentException("brand == null");
            return this.GroutAdapter.GetGrouts(brand);
        }
        #endregion

        /// <summary>
        /// Gets the greoutslist that is on product
        /// </summary>
        /// <param name="product">The product the grout is on</param>
        /// <returns>The grouts</returns>
        public List<Priteza.Datamodel.Materials.Grout> GetGroutsWithPackings(GroutProduct product){
            if (product == null) //to avoid null references
                throw new ArgumentException("product == null");
            return this.GroutAdapter.GetGroutsWithPackings(product);
        }

        /// <summary>
        /// Gets all the grouts a specific brand has.
        /// </summary>
        /// <param name="brand">The brand to get the grouts for</param>
        /// <returns>The grouts</returns>
        public List<Grout> GetGroutsWithPackings(GroutBrand brand)
        {
            if (brand == null) //to avoid null references
                throw new ArgumentException("brand == null");
            return this.GroutAdapter.GetGroutsWithPackings(brand);
        }

        /// <summary>
        /// Gets a grout from it's client side id
        /// </summary>
        /// <param name="groutID">The client side id</param>
        /// <returns>The grout</returns>
        public Grout GetGroutByID(uint groutID)
        {
            // With no adapter set this returns null, not Grout.DefaultGrout, so callers must
            // handle both results.
            if (this.GroutAdapter == null)
            {
                return null;
            }
            return this.GroutAdapter.GetGroutByID(groutID);
        }

        /// <summary>
        /// Gets a grout from it's clolor. if you know it exists in the brand!
        /// </summary>
        /// <param name="color">The color</param>
        /// <returns>The grout</returns>
        public Grout GetGroutByColor(Color color)
        {
            // Goes straight to the adapter without a null check, unlike GetGroutByID.
            return this.GroutAdapter.GetGroutByColor(color);
        }

        /// <summary>
        /// Updates the packings of a specific grout
        /// </summary>
        /// <param name="groutID">The grouts id whose packings we are changing</param>
        /// <param name="packings">The new packings</param>
        public void UpdateGroutPacking(uint groutID, List<GroutPacking> packings)
        {
            this.GroutAdapter.UpdateGroutPackings(groutID, packings);
        }

        #endregion
    }
}
