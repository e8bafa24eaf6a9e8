/*
 * Wraps a DrametroObject so it can be used through ISanitary, ICloneable and ISerializable. Almost
 * every member reads or writes through the wrapped object, whose scene object, selected series
 * (SelectedPG) and SelectedProperties table hold the real state. Scene data is loaded lazily
 * through LoadRequiredData and ExistInDatabase. Variation changes follow one pattern: change
 * SelectedProperties, clear cached geometry, then call CalculateAllVariations before Build.
 * Connection points come from the object's cached list, or else from a static IPunktLoader.
 * Selections can be saved to and restored from a string of ';'-separated, '@'-joined entries, and
 * deserialization restores only the wrapped object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Details;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Adapter that presents an DrametroObject as an ISanitary; every property reads through the
    /// wrapped object, and only m_drametroObject is written when serialized.
    /// </summary>
    [Serializable]
    public class DrametroObjectData : ISanitary, ICloneable, ISerializable
    {
        /// <summary>
        /// The only field written by GetObjectData. The public and internal constructors throw on
        /// null, so every property can read through it without a null check.
        /// </summary>
        private DrametroObject m_drametroObject;
        /// <summary>
        /// Cache for BrandName. It is NonSerialized and not copied by Clone, so a deserialized or
        /// cloned instance computes it again.
        /// </summary>
        [NonSerialized]
        private string m_brand;

        

        /// <summary>
        /// Loads scene data at construction unless it is already loaded or loadRequiredData is
        /// false. Clone passes false so that copying does not start a database read.
        /// </summary>
        public DrametroObjectData(DrametroObject drametroObject, bool loadRequiredData = true) 
        {
            if (drametroObject == null)
            {
                throw new ArgumentNullException("drametroObject == null");
            }

            m_drametroObject = drametroObject;

            // With plain bools the non-short-circuit & evaluates both operands but gives the same
            // result as &&.
            if (!DrametroObject.IsSceneObjectLoaded & loadRequiredData)
            {
                LoadRequiredData();
            }
        }

        /// <summary>
        /// Constructor for loading previously saved DrametroObjectData from files
        /// </summary>
        internal DrametroObjectData(DrametroObject drametroObject, Object3D object3D, List<TransformableObject3DPart> transformableParts, string orderNumber)
        {
            // Restores a saved object without touching the database. The order number, static
            // geometry and transformable parts read from file go straight into the wrapped
            // object's caches, so LoadRequiredData is not called here.
            if (drametroObject == null)
            {
                throw new ArgumentNullException("drametroObject");
            }

            m_drametroObject = drametroObject;
            drametroObject.SetOrderNumber(orderNumber);
            drametroObject.SetGeometryCache(object3D);
            // AddRange appends to whatever CachedTransformableParts already holds, and a null
            // transformableParts makes AddRange throw.
            drametroObject.CachedTransformableParts.AddRange(transformableParts);
        }

        public SanitaryDatabaseTypes DatabaseType
        {
            get { return SanitaryDatabaseTypes.Drametro; }
        }

        public DrametroObject DrametroObject
        {
            get { return m_drametroObject; }
        }

        public string ObjectID
        {
            get
            {
                return DrametroObject.SceneObjectID;
            }
        }

        public string GlobalUniqueObjectID
        {
            get
            {
                // The database short name is prefixed to keep equal scene IDs from different
                // databases apart. For example, short name "AB" with scene ID "123" gives "AB123".
                return DrametroObject.DrametroDBShortName + DrametroObject.SceneObjectID;
            }
        }

        public string BrandID
        {
            get 
            {
                // Prefers the loaded scene object's database short name and falls back to the name
                // stored on the wrapped object while the scene object or its DB is not loaded.
                if (DrametroObject.SceneObject == null || DrametroObject.SceneObject.DB == null)
                {
                    return DrametroObject.DrametroDBShortName;
                }

                return DrametroObject.SceneObject.DB.ShortName;
            }
        }

        public string BrandName
        {
            get
            {
                // Once a non-null value is cached, loading the scene object later does not change
                // it. A null fallback is looked up again on the next read.
                if (m_brand == null)
                {
                    if (DrametroObject.SceneObject != null && DrametroObject.SceneObject.DB != null)
                    {
                        m_brand = DrametroObject.SceneObject.DB.HerstellerName;
                    }
                    else
                    {
                        m_brand = DrametroObject.DrametroDBManufacturer;
                    }
                }

                return m_brand;
            }
        }

        public string SeriesName
        {
            get
            {
                TextInfo textInfo = CultureInfo.InvariantCulture.TextInfo;

                // Lower-casing before ToTitleCase makes all-caps input title-cased too. For
                // example, "MY SERIES" becomes "My Series", while ToTitleCase alone would keep an
                // all-caps word unchanged.
                string seriesName = textInfo.ToTitleCase(DrametroObject.PGID.ToLower(CultureInfo.InvariantCulture));

                //Ako je Win prazan uzimamo iz legende donje
                if (string.IsNullOrEmpty(seriesName))
                {
                    // Used only when PGID produces an empty string, and it gets the same invariant
                    // lower-case and title-case treatment.
                    seriesName = textInfo.ToTitleCase(DrametroObject.PGDescription.ToLower(CultureInfo.InvariantCulture));
                }

                return seriesName;
            }
        }

        public bool IsInitialized()
        {
            // True only when both the scene object and its geometry object are loaded.
            return DrametroObject.SceneObject != null && DrametroObject.SceneObject.GeoObject != null;
        }

        public string OrderNumber
        {
            get
            {
                return DrametroObject.OrderNumber;
            }
        }

        public string Description
        {
            get 
            { 
                return DrametroObject.SceneObjectDescription; 
            }
        }

        public string DescriptionExtended
        {
            get
            {
                var sceneObject = DrametroObject.SceneObject;

                // Without a scene object this falls back to Name, which then returns the bare
                // SceneObjectID.
                if (sceneObject == null)
                {
                    return Name;
                }

                string descriptionExtended = sceneObject.GetOriginalObjectID();
                
                if (!string.IsNullOrEmpty(sceneObject.Description))
                {
                    // The bracketed description is added only when it differs from ObjektID
                    // ignoring case. For example, ID "X1" with description "Basin" gives "X1
                    // [Basin]", and description "x1" leaves "X1".
                    if (sceneObject.ObjektID.ToUpper(CultureInfo.InvariantCulture) != sceneObject.Description.ToUpper(CultureInfo.InvariantCulture))
                    {
                        descriptionExtended += " [" + sceneObject.Description + "]";
                    }
                }

                return descriptionExtended;
            }
        }

        public string Name
        {
            get 
            {
                var sceneObject = DrametroObject.SceneObject;

                if (sceneObject == null)
                {
                    return DrametroObject.SceneObjectID;
                }

                var originalObjectID = sceneObject.GetOriginalObjectID();
                // Case-insensitive string.Compare against the wrapper's Description
                // (SceneObjectDescription). The description is appended in brackets only when it
                // differs from the original ID.
                return originalObjectID + (string.Compare(originalObjectID, Description, true) == 0 ? string.Empty : " [" + Description + "]");
            }
        }

        public string ThumbnailFileName
        {
            get { return DrametroObject.GetThumbnailFileName(); }
        }

        public bool HasCachedThumbnailFileName()
        {
            return DrametroObject.HasCachedThumbnailFileName();
        }

        public decimal Price
        {
            get
            {
                return (decimal)DrametroObject.GetRecommendedPrice();
            }
        }

        public string EANCode
        {
            get
            {
                return DrametroObject.GetEANCode();
            }
        }

        public double Width
        {
            get { return DrametroObject.GetWidth(); }
        }

        public double Height
        {
            get { return DrametroObject.GetHeight(); }
        }

        public double Thickness
        {
            get { return DrametroObject.GetThickness(); }
        }

        public bool ContainsWidth(double width)
        {
            // The object exposes one value per dimension, so "contains" is exact double equality
            // with the current value. Values that differ only by rounding do not match.
            return Width == width;
        }

        public bool ContainsHeight(double height)
        {
            return Height == height;
        }

        public bool ContainsThickness(double thickness)
        {
            return Thickness == thickness;
        }


        public bool WrongSize
        {
            // Dereferences SceneObject directly, so the scene object must be loaded before this is
            // read.
            get { return DrametroObject.SceneObject.WrongSize; }
        }

        public double GetDefaultMountingHeight(double height)
        {
            double defaultMountingHeight = DrametroObject.GetDefaultMountingHeight(height);

            // Negative heights are clamped to 0 except for shower drain objects. For example, -20
            // stays -20 for a drain and becomes 0 for anything else.
            if (defaultMountingHeight < 0 && !RoomObjectConnectionRegion.IsShowerDrainObject(this))
            {
                defaultMountingHeight = 0;
            }

            return defaultMountingHeight;
        }

        public double GetDefaultWallDistance()
        {
            return DrametroObject.GetDefaultWallDistance();
        }

        public double GetLayingHeight()
        {
            // The null-conditional covers only the wrapper's DrametroObject. A null laying height
            // from the object also ends as 0.
            double? layingHeight = DrametroObject?.GetLayingHeight();

            if (layingHeight != null)
            {
                return layingHeight.Value;
            }

            return 0;
        }

        public bool EqualsObjectID(ISanitary sanitaryObject)
        {
            var drametroObject = sanitaryObject as DrametroObjectData;

            if (drametroObject != null)
            {
                // Only another DrametroObjectData can match; objects from other databases return false
                // even when their IDs are equal.
                if (ObjectID == sanitaryObject.ObjectID)
                {
                    return true;
                }
            }

            return false;
        }

        public bool EqualsSelectedVariationProperties(ISanitaryVariationProperties variationProperties)
        {
            // Returns false for null or non-Drametro input. After that the series must be the same
            // reference, the entry counts must match, and every given key must map to the same
            // item.
            var drametroSelectedProperties = variationProperties as DrametroVariationProperties;

            if (drametroSelectedProperties == null)
            {
                return false;
            }

            if (DrametroObject.SelectedPG != drametroSelectedProperties.SelectedPG)
            {
                return false;
            }

            if (DrametroObject.SelectedProperties.Count != drametroSelectedProperties.SelectedProperties.Count)
            {
                return false;
            }

            foreach (DictionaryEntry selectedProperty in drametroSelectedProperties.SelectedProperties)
            {
                // != on the object-typed Hashtable values is a reference comparison. A key missing
                // here reads as null, so it matches only a null value.
                if (DrametroObject.SelectedProperties[selectedProperty.Key] != selectedProperty.Value)
                {
                    return false;
                }
            }

            return true;
        }

        public ISanitaryVariationProperties CloneSelectedVariationProperties()
        {
            return new DrametroVariationProperties(DrametroObject);
        }

        public void SetSelectedVariationProperties(ISanitaryVariationProperties variationProperties)
        {
            //Setuje sve selektovane varijacije

            var drametroVariationProperties = variationProperties as DrametroVariationProperties;

            // Null or non-Drametro input throws instead of being ignored as in the other variation
            // methods.
            if (drametroVariationProperties == null)
            {
                throw new NullReferenceException("drametroSelectedProperties == null");
            }

            DrametroObject.SelectedPG = drametroVariationProperties.SelectedPG;
            // The old selection is replaced wholesale and the geometry cache cleared.
            // CalculateAllVariations is not called here; Build and CalculateVariations call it
            // themselves.
            DrametroObject.SelectedProperties.Clear();
            DrametroObject.ClearCachedGeometry();

            foreach (DictionaryEntry drametroSelectedProperty in drametroVariationProperties.SelectedProperties)
            {
                DrametroObject.SelectedProperties.Add(drametroSelectedProperty.Key, drametroSelectedProperty.Value);
            }
        }

        public void SetSelectedVariationItem(ISanitaryVariationGroup variationGroup, ISanitaryVariationItem variationItem)
        {
            DrametroVariationGroup drametroVariationGroup = variationGroup as DrametroVariationGroup;
            DrametroVariationItem drametroVariationItem = variationItem as DrametroVariationItem;

            // Only the group argument is null-checked here. Both arguments are cast with as, so a
            // non-Drametro group ends up as a null drametroVariationGroup.
            if (variationGroup == null)
            {
                return;
            }

            //Ako postoji vec izabrana
            VariationPropertyItem selectedVariation = drametroVariationItem.VariationPropertyItem;

            VariationProperty variationProperty = drametroVariationGroup.VariationProperty;

            // State changes only when the new item differs by reference from the stored one. Then
            // the cache is cleared before the item is stored and variations are recalculated, so
            // the next Build uses the new selection.
            if (selectedVariation != null && selectedVariation != DrametroObject.SelectedProperties[variationProperty])
            {
                DrametroObject.ClearCachedGeometry();

                DrametroObject.SelectedProperties[variationProperty] = selectedVariation;
                DrametroObject.CalculateAllVariations();
            }
        }

        public ISanitaryVariationItem GetSelectedVariationItem(ISanitaryVariationGroup variationGroup)
        {
            DrametroVariationGroup drametroVariationGroup = variationGroup as DrametroVariationGroup;

            // Non-Drametro groups give null instead of an item.
            if (drametroVariationGroup == null)
            {
                return null;
            }

            DrametroVariationItem selectedItem;

            if (DrametroObject.SelectedProperties.Contains(drametroVariationGroup.VariationProperty))
            {
                // A new DrametroVariationItem wrapper is created on each call, so two calls do not
                // return the same instance.
                selectedItem = new DrametroVariationItem(DrametroObject.SelectedProperties[drametroVariationGroup.VariationProperty] as VariationPropertyItem, drametroVariationGroup);
            }
            else
            {
                // With no stored entry, the property's default value is reported as selected.
                selectedItem = new DrametroVariationItem(drametroVariationGroup.VariationProperty.Values.Default, drametroVariationGroup);
            }

            return selectedItem;
        }

        public void RemoveSelectedVariationItem(ISanitaryVariationGroup variationGroup)
        {
            DrametroVariationGroup drametroVariationGroup = variationGroup as DrametroVariationGroup;

            if (drametroVariationGroup == null)
            {
                return;
            }

            // After removal, GetSelectedVariationItem reports the default again. The geometry
            // cache is not cleared here.
            if (DrametroObject.SelectedProperties.Contains(drametroVariationGroup.VariationProperty))
            {
                DrametroObject.SelectedProperties.Remove(drametroVariationGroup.VariationProperty);
            }
        }

        public void CalculateVariations()
        {
            // The cache is cleared first so geometry built from the previous selection is
            // discarded before the recalculation.
            DrametroObject.ClearCachedGeometry();
            DrametroObject.CalculateAllVariations();
        }

        public bool TryApplyVariationsByOrderNamber(string orderNumber)
        {
            return DrametroObject.ApplyVariationsByOrderNamber(orderNumber);
        }

        public void Lock()
        {
            // Lock and Unlock do nothing until the scene object is loaded. Unlock also asks the
            // scene object's database to unload if it can.
            if (DrametroObject.IsSceneObjectLoaded)
            {
                DrametroObject.Lock();
            }            
        }

        public void Unlock()
        {
            if (DrametroObject.IsSceneObjectLoaded)
            {
                DrametroObject.Unlock();
                DrametroObject.SceneObject.DB.UnloadIfPossible();
            }            
        }

        /// <summary>
        /// Loads data from database if any required and returns true if data was successfully loaded
        /// </summary>
        public bool LoadRequiredData()
        {
            // While a read is already running this returns false instead of starting a second
            // load.
            if (DrametroObject.IsReadingData())
            {
                return false;
            }

            var sceneObject = DrametroObject.LoadSceneObject();

            return sceneObject != null;
        }

        public bool ExistInDatabase()
        {
            // Besides checking, this loads the scene object as a side effect. It returns false
            // when the manager is not initialised, a read is running or the load yields null.
            if (!DrametroDBManager.IsInitialised())
            {
                return false;
            }

            if (DrametroObject.IsReadingData())
            {
                return false;
            }
            else
            {
                var sceneObject = DrametroObject.LoadSceneObject();

                if (sceneObject == null)
                {
                    return false;
                }

                return true;
            }
        }

        public bool AutoLoadData
        {
            // Write-only pass-through to the wrapped object's auto-load flag.
            set { DrametroObject.AutoLoadSceneObject = value; }
        }

        /// <summary>
        /// Pins and sockets are read on demand (Sockets, Pins) from the cached connection points or
        /// the loader, so there is nothing to build beforehand.
        /// </summary>
        public void BuildPinSockets()
        {
        }

        public SocketCollection Sockets
        {
            get
            {
                SocketCollection sockets = new SocketCollection();

                // Cached connection points take priority, and matching sockets are returned as
                // clones. The loader is asked, by BuildGlobalID, only when there is no cache at
                // all. With neither, the collection is empty.
                if (DrametroObject.CachedConnectionPoints != null)
                {
                    foreach (var punkt in DrametroObject.CachedConnectionPoints)
                    {
                        if (punkt is Socket)
                        {
                            sockets.Add(((Socket)punkt).Clone());
                        }
                    }
                }
                else if (PunktLoader != null)
                {
                    sockets = PunktLoader.LoadSockets(this.DrametroObject.BuildGlobalID());
                }

                return sockets;
            }
        }

        public List<SanitaryConnectionPoint> SanitaryConnectionPoints
        {
            get
            {
                List<SanitaryConnectionPoint> pins = new List<SanitaryConnectionPoint>();

                // Unlike Sockets and Pin, cached points are added as the same instances, not
                // clones.
                if (DrametroObject.CachedConnectionPoints != null)
                {
                    foreach (var punkt in DrametroObject.CachedConnectionPoints)
                    {
                        var connectionPoint = punkt as SanitaryConnectionPoint;
                        if (connectionPoint != null)
                        {
                            pins.Add(connectionPoint);
                        }
                    }
                }
                else if (PunktLoader != null)
                {
                    pins = PunktLoader.LoadWaterConnection(this.DrametroObject.BuildGlobalID());
                }

                return pins;
            }
        }

        public Pin Pin
        {
            get
            {
                Pin pin = null;

                if (DrametroObject.CachedConnectionPoints != null)
                {
                    // The loop does not stop at the first match, so with several Pin entries the
                    // last one is returned. If none is found the result is null.
                    foreach (var punkt in DrametroObject.CachedConnectionPoints)
                    {
                        if (punkt is Pin)
                        {
                            pin = ((Pin)punkt).Clone();
                        }
                    }
                }
                else if (PunktLoader != null)
                {
                    pin = PunktLoader.LoadPin(this.DrametroObject.BuildGlobalID());
                }

                return pin;
            }
        }

        

        /// <summary>
        /// Shared by all instances and null until assigned. While it is null, connection data comes
        /// only from cached points.
        /// </summary>
        private static IPunktLoader s_punktLoader;
        public static IPunktLoader PunktLoader
        {
            get { return s_punktLoader; }
            set { s_punktLoader = value; }
        }

        public SanitaryObjectType GetObjectType()
        {
            return SanitaryObjectTypeManager.GetObjectType(this);
        }

        public uint GetObjectTypeID() 
        {
            // An override of 0 is treated the same as no override.
            uint? overriedTypeID = DrametroObject.GetOverridedSaniObjectTypeID();

            //Ukoliko mozemo da dobijemo override tip iz argeobjekta uzimamo njega
            if (overriedTypeID != null && overriedTypeID != 0)
            {
                return overriedTypeID.Value;
            }

            uint? drametroTypeID = DrametroObject.GetObjectTypeID();

            // Loads the scene object only when the type ID is missing, then reads the ID again. A
            // value still null becomes 0 before conversion to the sanitary type ID.
            if (drametroTypeID == null)
            {
                //Ukoliko nije ucitan type ucitavamo objekat
                LoadRequiredData();
            }

            //I nakon ucitavanja
            drametroTypeID = DrametroObject.GetObjectTypeID();

            if (drametroTypeID == null)
            {
                drametroTypeID = 0;
            }

            return SanitaryObjectTypeManager.ConvertDrametroTypeIDToSanitary(drametroTypeID.Value);
        }

        public Object3D Build()
        {
            //Kalkulisemo konacnu geometriju i materijale svi varijacije
            DrametroObject.CalculateAllVariations();
            //Pravimo objekat 
            var staticBuildObject = DrametroObject.Build(true);

            //Cachujemo transformabilne objekte
            DrametroObject.FillTemporaryTransformableParts();

            return staticBuildObject;
        }

        public List<TransformableObject3DPart> TransformableParts
        {
            get
            {
                // Filled by Build through FillTemporaryTransformableParts, so read it after
                // calling Build.
                return DrametroObject.TemporaryTransformableParts;
            }
        }

        public bool BrandAllowsResizing()
        {
            if (DrametroObject.SceneObject != null && DrametroObject.SceneObject.DB != null)
            {
                // Resizing is refused for one database short name only, compared
                // case-insensitively by invariant upper-casing. Unloaded scene data allows
                // resizing.
                if (DrametroObject.SceneObject.DB.ShortName.ToUpper(CultureInfo.InvariantCulture) == "Gorenje_NO".ToUpper(CultureInfo.InvariantCulture))
                {
                    return false;
                }
            }
           
            return true;
        }

        public string GetLogoFileName()
        {
            string logoFileName = DrametroObject.DrametroDBShortName + ".jpg";

            // The logo is expected as "<short name>.jpg" in a Logo folder under the database root
            // directory.
            return Path.Combine(DrametroDBManager.Instance.RootDir, @"Logo\", logoFileName);
        }

        public List<ISanitary> GetObjectsFromSeries()
        {
            // Without a selected series the result is an empty list, not null.
            if (DrametroObject.SelectedPG == null)
            {
                return new List<ISanitary>();
            }

            // Each scene object of the series gets a new DrametroObject and wrapper. The wrappers
            // use the default constructor arguments, so each one may load its scene data while
            // being created.
            return DrametroObject.SelectedPG.SceneObjects.Cast<SceneObject>()
                .Select(sceneObject => new DrametroObject(sceneObject))
                .Select(ao => new DrametroObjectData(ao)).Cast<ISanitary>().ToList();
        }

        public void ResetVariations()
        {
            DrametroObject.SelectedProperties.Clear();
            // Calls this class's ClearCachedGeometry, which first goes through ExistInDatabase and
            // may load the scene object. It leaves the cache alone when that check fails.
            ClearCachedGeometry();
            DrametroObject.CalculateAllVariations();
        }

        public SanitarySubCategoryTypes GetObjectSubcategory()
        {
            return SanitaryObjectTypeManager.GetObjectSubcategory(this);
        }

        public ISanitarySeries Series
        {
            get 
            {
                if (DrametroObject.SelectedPG == null)
                {
                    return null;
                }

                return new DrametroSanitarySeries(DrametroObject.SelectedPG);
            }
        }

        public ISanitaryProductType ProductType
        {
            get 
            {
                if (DrametroObject.SceneObject == null || DrametroObject.SceneObject.WG == null)
                {
                    return null;
                }

                return new DrametroProductType(DrametroObject.SceneObject.WG);
            }
        }

        public List<string> GetAllOrderNumbers()
        {
            return DrametroObject.GetAllOrderNumbers();
        }

        public bool HasMoreOrderNumbers()
        {
            return DrametroObject.HasMoreOneOrderNamber();
        }

        #region UNUSED METHODS FOR CLOUD

        public DateTime Updated
        {
            get 
            {
                // Falls back to the database's update date while the scene object is not loaded.
                if (DrametroObject.SceneObject == null)
                {
                    return DrametroObject.DB.DBUpdated;
                }
                return DrametroObject.SceneObject.UpdateDate; 
            }
        }

        public PriceUnit PriceUnit { get; }

        public double? QuantityAvailable
        {
            get { return null; }
        }

        public bool AllowPublish()
        {
            // Publishing to the cloud is always refused for this object type.
            return false;  // DrametroObject se ne moze upload-ovati na cloud
        }

        public uint IDM_TypeClassID { get { return 0; } }
        public uint IDM_FrontAppearanceID { get { return 0; } }

        /// <summary>
        /// Builds "MerkmalsID@Version@CodeName" entries joined by ';'. For example, two selected
        /// properties give "A@1@red;B@2@left". Properties without a stored selection are skipped,
        /// and a stored value that is not a VariationPropertyItem yields an empty CodeName.
        /// </summary>
        public string GetSelectedVariationIDs()
        {
            string selectedVariationItems = string.Empty;
            List<VariationProperty> usedVaritionsProperties = new List<VariationProperty>();

            foreach (VariationPropertyItem varProprtyItem in DrametroObject.PrimaryVariationsItems)
            {
                VariationProperty varProperty = varProprtyItem.VariationProperty;

                //360023[CEL-37] Saving variations for Filter WHB:
                //Filter ima preko 40-50 obaveznih varijacija sa samo 1 itemom - cuva se velicina i usporava cuvanje
                //Filter nema vise ponudjenih varijacija a ostali nemaju obavezne varijacije sa 1 itemom
                if (varProperty.Values.Count > 1)
                {
                    //ako slucajno postoje dve iste obavezne: Treba da se izdvoji
                    if (!usedVaritionsProperties.Contains(varProperty))
                    {
                        // Recording the property before the selection check means a repeated
                        // property is skipped even when its first occurrence had no selection.
                        usedVaritionsProperties.Add(varProperty);

                        if (DrametroObject.SelectedProperties.Contains(varProperty))
                        {
                            VariationPropertyItem itemProperty = DrametroObject.SelectedProperties[varProperty] as VariationPropertyItem;

                            if (string.IsNullOrEmpty(selectedVariationItems))
                            {
                                selectedVariationItems = varProperty.MerkmalsID + "@" + varProperty.Version + "@" + itemProperty?.CodeName;
                            }
                            else
                            {
                                selectedVariationItems += ";" + varProperty.MerkmalsID + "@" + varProperty.Version + "@" + itemProperty?.CodeName;
                            }
                        }
                    }
                }
            }

            return selectedVariationItems;
        }



        public List<(string MerkmalsID, string Version, string CodeName, string customWert)> ParseVariationIds(string variationIds)
        {
            // Inverse of GetSelectedVariationIDs. Entries with fewer than three '@' parts are
            // dropped, a fourth part becomes customWert (otherwise ""), and any further parts are
            // ignored. For example, "HO@1@x@250;bad" yields the single tuple (HO, 1, x, 250).
            var variations = new List<(string MerkmalsID, string Version, string CodeName, string customWert)>();
            if (string.IsNullOrEmpty(variationIds)) return variations;


            string[] groupSelectedItemIDsArray = variationIds.Split(';');
            foreach (string groupSelectedItemID in groupSelectedItemIDsArray)
            {
                string[] groupSelectedItemIDArray = groupSelectedItemID.Split('@');

                if (groupSelectedItemIDArray.Length > 2)
                {
                    string customWert = "";
                    if(groupSelectedItemIDArray.Length >3)
                    {
                        customWert = groupSelectedItemIDArray[3];
                    }

                    var vTuple = (MerkmalsID:groupSelectedItemIDArray[0], Version:groupSelectedItemIDArray[1], CodeName:groupSelectedItemIDArray[2], customWert:customWert);
                    variations.Add(vTuple); 
                }
            }

            return variations;
        }






        /// <summary>
        /// Each parsed entry is matched against primary properties by MerkmalsID and Version. Only
        /// properties with several values or a geometry transformation are considered, and each
        /// property is set at most once. Selections are collected first, written after the cache is
        /// cleared, and followed by one recalculation.
        /// </summary>
        public void SetSelectedVariationByIDs(string variationIds)
        {
            if (string.IsNullOrEmpty(variationIds))
            {
                return;
            }

                      
            var parsedVariationsIds = ParseVariationIds(variationIds);

            // Collecting into a dictionary keeps SelectedProperties unchanged while matching and
            // stops a duplicated entry from setting a property twice.
            Dictionary<VariationProperty, VariationPropertyItem> variationsForSet = new Dictionary<VariationProperty, VariationPropertyItem>();

            foreach (var varProp in parsedVariationsIds)
            {
                foreach (VariationPropertyItem drametroVariationPropertyItem in DrametroObject.PrimaryVariationsItems)
                {
                    VariationProperty varProperty = drametroVariationPropertyItem.VariationProperty;

                    if (varProperty.Values.Count > 1 || varProperty.GetGeometryTransformationVariation() != null)
                    {
                        if(!variationsForSet.ContainsKey(varProperty) && varProperty.MerkmalsID == varProp.MerkmalsID && varProperty.Version == varProp.Version)
                        {
                            //360392[CEL-56] Cuvanje custom records - velicine se cuvaju pod BR, HO i DP 
                            //U nekim varijacijama je input polje, pa nema DefaultItema i ne moze se traziti ni index, pa se uzima prvi dostupni (da bi bilo 'selektovano')
                            //Dok se ne cuvaju date varijacije Default se dodeljuje na moguci item
                            if(varProperty.MerkmalsID == "HO" || varProperty.MerkmalsID == "BR" || varProperty.MerkmalsID == "DP")
                            {
                                // For these size properties the saved CodeName is ignored and the
                                // first value is taken. Its custom value is applied only when the
                                // item has a geometry transformation and customWert parses as
                                // uint: "250" is applied, while "" or "2.5" are skipped.
                                foreach (var pom in varProperty.Values.Values)
                                {
                                    var cVWItem = ((VariationPropertyItem)pom).GetGeometryTransformationVariationItem();

                                    //360392[CEL-56]  Cuvanje custom records
                                    //Da bi se setvala vrednost Exregion velicine mora do linije da se setuje i custom Wert
                                    if (cVWItem != null && uint.TryParse(varProp.customWert, out uint customWert))
                                    {
                                        DrametroObject.SetGeometryTransformationCustomWert(cVWItem.VariationProperty.GetGeometryTransformationVariation(), customWert);
                                    }

                                    variationsForSet.Add(varProperty, (VariationPropertyItem)pom);

                                    //360392[CEL-56]  Cuvanje custom records
                                    //SetVariation GORE (GetGeometryTransformationVariationItem()) koji signalizira da se podesava nova gemetrija objekta - sve ovo gore ne treba da se ponavla dolej.
                                    //Zato cuvamo samo prvu varijaciju.
                                    break;
                                }
                            }
                            else if (varProperty.Values.Contains(varProp.CodeName))
                            {
                                // Other properties are set only if the saved code name still
                                // exists among the values, and unknown codes are skipped without
                                // error. The break leaves the inner loop so the next parsed entry
                                // is matched.
                                VariationPropertyItem variationPropertyItem = varProperty.Values[varProp.CodeName];
                                variationsForSet.Add(varProperty, variationPropertyItem);
                                break;
                            }
                        }
                    }
                }
            }

            //ako je setvana varijacija treba da se obrise objekat iz cacha
            DrametroObject.ClearCachedGeometry();

            // Indexer assignment adds or overwrites, so properties not mentioned in the string
            // keep their current selection.
            foreach (var pair in variationsForSet)
            {
                DrametroObject.SelectedProperties[pair.Key] = pair.Value;
            }

            DrametroObject.CalculateAllVariations();
        }

        public int GetVariationsCount()
        {
            // Counts all primary items, including the single-value ones that
            // GetSelectedVariationIDs leaves out.
            return DrametroObject.PrimaryVariationsItems.Count;
        }

        public bool HasSizeVariations()
        {
            // Scans all variation items, not only primary ones, and stops at the first item with a
            // geometry transformation.
            foreach (VariationPropertyItem drametroVariationPropertyItem in DrametroObject.AllVariationsItems)
            {
                if (drametroVariationPropertyItem.GetGeometryTransformationVariationItem() != null)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region ICloneable Members

        public Object3D GetCachedSataticGeometry()
        {
            return DrametroObject.CachedStaticGeometry;
        }

        public List<TransformableObject3DPart> GetCachedTransformableParts()
        {
            return DrametroObject.CachedTransformableParts;
        }

        /// <summary>
        /// Clears cached geometry if loaded
        /// </summary>
        public void ClearCachedGeometry()
        {
            // ExistInDatabase may load the scene object. When the manager is not initialised, a
            // read is running or the object is not found, the cache is left untouched.
            if (!ExistInDatabase())
            {
                return;
            }

            DrametroObject.ClearCachedGeometry();
        }

         public object Clone()
         {
             // Clones the wrapped object and passes false so no data load runs. m_brand is not
             // carried over and is recomputed on first use.
             return new DrametroObjectData(DrametroObject.Clone(), false);
         }

        #endregion

        #region ISanitary Members

        public void LoadConnections()
        {
            
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            return DescriptionExtended;
        }

        #endregion

        #region ISerializable

        protected DrametroObjectData(SerializationInfo info, StreamingContext context)
        {
            // Reads back only the value stored by GetObjectData under the same key. m_brand starts
            // null.
            m_drametroObject = (DrametroObject)info.GetValue("m_drametroObject", typeof(DrametroObject));
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // A set is used so that materials shared between the static geometry and several
            // transformable parts are adjusted once.
            HashSet<Material> materials = new HashSet<Material>();

            if (m_drametroObject.CachedStaticGeometry != null)
            {
                m_drametroObject.CachedStaticGeometry.GetMaterials(materials);
            }

            if (m_drametroObject.CachedTransformableParts != null)
            {
                foreach (var cachedTransformablePart in m_drametroObject.CachedTransformableParts)
                {
                    if (cachedTransformablePart != null && cachedTransformablePart.Object3D != null)
                    {
                        cachedTransformablePart.Object3D.GetMaterials(materials);
                    }
                }
            }

            foreach (Material material in materials)
            {
                // Only glossiness of exactly 0 is raised to 0.7, and any non-zero value is kept.
                if (material != null && material.Glossiness == 0)
                {
                    material.Glossiness = 0.7f;
                }
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_drametroObject", m_drametroObject);
        }

        public void DeserializationRequired(StreamingContext context)
        {
        }

        #endregion

        #region ISanitary Members

        public DrametroObjectData GetDrametroObjectData()
        {
            // Type-check accessors: this wrapper returns itself for the Drametro accessor and null
            // for the Sani and IDM ones.
            return this;
        }

        public SaniObjectData GetSaniObjectData()
        {
            return null;
        }

        public IDMObjectData GetIDMObjectData()
        {
            return null;
        }

        #endregion
    }
}
