/*
 * Contract for one sanitary catalogue product. It ties together identity and catalogue data
 * (brand, series, order number, price, sizes), the selection of variations across groups,
 * connection data as sockets, a pin and connection points, and 3D geometry that is built or taken
 * from caches. Each implementer reports the database type it comes from and can hand back its data
 * as Drametro, Sani or IDM objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Details;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Cloning comes from ICloneable, so Clone returns object and callers must cast it back.
    /// </summary>
    public interface ISanitary : ICloneable
    {
        bool IsInitialized();
        bool EqualsObjectID(ISanitary sanitaryObject);

        SanitaryDatabaseTypes DatabaseType { get; }

        /// <summary>
        /// EqualsSelectedVariationProperties, CloneSelectedVariationProperties and
        /// SetSelectedVariationProperties let a caller copy the current variation selection,
        /// compare against the copy and apply it again.
        /// </summary>
        bool EqualsSelectedVariationProperties(ISanitaryVariationProperties variationProperties);

        ISanitaryVariationProperties CloneSelectedVariationProperties();

        void SetSelectedVariationProperties(ISanitaryVariationProperties variationProperties);

        ISanitaryVariationItem GetSelectedVariationItem(ISanitaryVariationGroup variationGroup);

        string GetSelectedVariationIDs();
        void SetSelectedVariationItem(ISanitaryVariationGroup variationGroup, ISanitaryVariationItem variationItem);
        void SetSelectedVariationByIDs(string variationIds);
        void RemoveSelectedVariationItem(ISanitaryVariationGroup variationGroup);

        void CalculateVariations();

        /// <summary>
        /// Order-number lookup reports success as a bool; GetAllOrderNumbers and
        /// HasMoreOrderNumbers expose the full list of numbers.
        /// </summary>
        bool TryApplyVariationsByOrderNamber(string orderNumber);
        List<string> GetAllOrderNumbers();
        bool HasMoreOrderNumbers();

        string ObjectID { get; }

        string GlobalUniqueObjectID { get; }

        string BrandID { get; }

        string BrandName { get; }

        string SeriesName { get; }
        ISanitarySeries Series { get; }

        string OrderNumber { get; }

        string Description { get; }
        string DescriptionExtended { get; }

        string Name { get; }

        /// <summary>
        /// Represents the thumbnail file name of the object in the de category
        /// </summary>
        string ThumbnailFileName { get; }

        bool HasCachedThumbnailFileName();
        decimal Price { get; }

        string EANCode { get; }

        double Width { get; }

        double Height { get; }

        double Thickness { get; }

        bool ContainsWidth(double width);
        bool ContainsHeight(double height);
        bool ContainsThickness(double thickness);
        ISanitaryProductType ProductType { get; }

        DateTime Updated { get; }

        bool WrongSize { get; }

        double GetDefaultMountingHeight(double height);

        double GetDefaultWallDistance();

        double GetLayingHeight();

        void Lock();

        void Unlock();

        bool LoadRequiredData();
        bool ExistInDatabase();

        /// <summary>
        /// AutoLoadData has only a setter here, so its current value can't be read through this
        /// interface.
        /// </summary>
        bool AutoLoadData
        {
            set;
        }

        SocketCollection Sockets { get; }

        Pin Pin { get; }

        /// <summary>
        /// The leading Priteza binds to the nested Priteza.Datamodel.Priteza namespace, because C#
        /// resolves the first name from the enclosing namespaces outward.
        /// </summary>
        List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryConnectionPoint> SanitaryConnectionPoints { get; }

        void LoadConnections();

        uint GetObjectTypeID();

        SanitaryObjectType GetObjectType();

        int GetVariationsCount();

        bool HasSizeVariations();

        SanitarySubCategoryTypes GetObjectSubcategory();

        Object3D Build();

        void BuildPinSockets();

        List<TransformableObject3DPart> TransformableParts { get; }

        bool BrandAllowsResizing();

        string GetLogoFileName();

        List<ISanitary> GetObjectsFromSeries();

        void ResetVariations();

        Object3D GetCachedSataticGeometry();
        void ClearCachedGeometry();
        List<TransformableObject3DPart> GetCachedTransformableParts();
        void DeserializationRequired(StreamingContext context);

        bool AllowPublish();
        PriceUnit PriceUnit { get; }
        /// <summary>
        /// QuantityAvailable is nullable, so an unknown quantity can be told apart from zero.
        /// </summary>
        double? QuantityAvailable { get; }
        DrametroObjectData GetDrametroObjectData();
        SaniObjectData GetSaniObjectData();

        IDMObjectData GetIDMObjectData();
        uint IDM_TypeClassID { get; }
        uint IDM_FrontAppearanceID { get; }

        /// <summary>
        /// Redeclaring ToString adds nothing to implement, since every class inherits it from
        /// object.
        /// </summary>
        string ToString();
    }
}
