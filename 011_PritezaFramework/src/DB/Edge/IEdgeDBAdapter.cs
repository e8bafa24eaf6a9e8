/*
 * Declares the data access contract for an edge profile catalogue. It covers reads of brands,
 * series, shapes, surface types, base materials and configurations. It covers lookups of edge
 * objects with their sizes, lengths, corners and prices. It also covers inserts and updates that
 * fill the catalogue. The lookup parameters narrow step by step: from series and configuration,
 * through material variation and height, to an edge object and then to its price for a given
 * length. The Exist methods mostly take the same fields as the matching Insert methods and answer
 * with a uint, while Insert and Update return nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;

namespace Priteza.Framework.DB.Edge
{
    /// <summary>
    /// Adapter of the edge profile catalogue that EdgeDBManager forwards its queries and edits to.
    /// </summary>
    public interface IEdgeDBAdapter : IDBAdapter
    {
        /// <summary>
        /// Hands back a DbConnection, while CloseConnection takes no argument, so the adapter
        /// itself keeps the connection it opened.
        /// </summary>
        DbConnection OpenConnection();

        void CloseConnection();

        EdgeObject GetEdgeObjectByID(uint id);

        EdgeObject GetEdgeObject(ESeries serie, EShape shape, EShape shape2, EdgeMaterialVariation materialVariation, double height);

        EdgeConfigurationCollection GetEdgeConfigurationsBySerie(ESeries serie);

        EdgeBrandCollection GetBrands();

        /// <summary>
        /// Takes a brand collection, so series are read for the brands passed in, such as those
        /// from GetBrands.
        /// </summary>
        EdgeSeriesCollection GetSeries(EdgeBrandCollection brands);

        EdgeShapeCollection GetShapes();

        /// <summary>
        /// ArrayList results are untyped, so callers cast each element themselves.
        /// </summary>
        ArrayList GetSizeEdges(EdgeConfiguration configuration);

        ArrayList GetLengthesEdge(EdgeConfiguration configuration, EdgeMaterialVariation materialVariation, double height);

        EdgePrice GetPriceEdgeObject(EdgeObject edgeObject, double length);

        EdgePrice GetCornerPrice(EdgeObject edgeObject, EdgeType edgeType);

        EdgeObject GetCornerEdgeObject(EdgeObject edgeObject, EdgeType edgeType);

        ArrayList GetCornerTypeForEdgeObject(EdgeObject edgeObject);

        /// <summary>
        /// Finds corner types from configuration, material and height instead of from an existing
        /// edge object.
        /// </summary>
        ArrayList GetCornerTypeForEdgeObject(EdgeConfiguration config, EMaterial material, double height);

        /// <summary>
        /// Takes collections of the same types that GetSurfaceTypes and GetBaseMaterials return.
        /// </summary>
        List<EdgeMaterialVariation> GetEdgeMaterialVariations(EdgeConfiguration edgeConfig, ESurfaceTypeCollection surfaceTypes, EBaseMaterialCollection baseMaterials, double height);

        ESurfaceTypeCollection GetSurfaceTypes();

        EBaseMaterialCollection GetBaseMaterials();

        void InsertBrand(string brandName);

        void InsertSerie(string serieName, uint brandID);

        /// <summary>
        /// The nullable arguments are the second shape and material and the light fields.
        /// ExistEdgeObject checks the same fields except width and the two visible sizes.
        /// </summary>
        void InsertEdgeObject(uint eSeriesID, uint eShapeID, uint eMaterialID, double height, double width, double visibleHeight, double visibleWidth, int objectType, uint? shape2ID, uint? material2ID, int? _lightSourceType, string lightColor, double? eBrightness);

        void UpdateEdgeObject(uint edgeObjectID, uint eSeriesID, uint eShapeID, uint eMaterialID, double height, double width, double visibleHeight, double visibleWidth, int objectType, uint? shape2ID, uint? material2ID, int? _lightSourceType, string lightColor, double? eBrightness);

        void InsertPrice(uint edgeObjectID, double eLength, string orderNumber, int packing, double price, PriceUnits priceUnitID, string currencyName);

        void UpdatePrice(uint priceID, uint edgeObjectID, double eLength, string orderNumber, int packing, double price, PriceUnits priceUnitID, string currencyName);

        /// <summary>
        /// Short form that changes only the order number, packing and price of an existing price
        /// row.
        /// </summary>
        void UpdatePrice(uint priceID, string orderNumber, int packing, double price);

        void InsertShape(string data, string description, string imageFileName);

        void InsertBaseMaterial(string name, string shortName);

        void InsertSurfaceType(string name, string shortName, string texture, string color, uint brandID);

        void InsertMaterial(uint eBaseMaterialID, uint eSurfaceTypeID);

        void InsertTranslateSurfaceType(uint surfaceTypeID, string translateName, string language);

        /// <summary>
        /// Unlike ExistSurfaceType it takes no brand id, so the name alone selects what gets the
        /// new texture.
        /// </summary>
        void UpdateSurfaceType(string name, string texture);

        uint ExistSerie(string serieName, uint brandID);

        uint ExistBrand(string brandName);

        uint ExistShape(string imageFileName);

        uint ExistBaseMaterial(string name);

        uint ExistSurfaceType(string name, uint brandID);

        uint ExistColor(string name);

        uint ExistMaterial(uint eBaseMaterialID, uint eSurfaceTypeID);

        uint ExistEdgeObject(uint eSeriesID, uint eShapeID, uint eMaterialID, double height, int objectType, uint? eShapeID2, uint? eMaterialID2, int? lightSourceTypeID, string lightColor, double? eBrightness);

        uint ExistPrice(uint edgeObjectID, double eLength, string orderNumber, int packing, double price, PriceUnits priceUnitID, string currencyName);
    }
}
