/*
 * Keeps per-brand default variation layers in a shared static map, and filters the options of
 * sanitary product features against manufacturer restriction rules. The singleton is created on
 * first use of Instance and subscribes to the document manager, so each new main document empties
 * the layer map. The static layer methods read, create and fill entries keyed by database or brand
 * id; a layer for a specific type key is seeded from the brand's Undefyned layer. Feature lists
 * come from IDMManufacturerDBManager objects obtained through IDMDbManager, and
 * m_defaultFeatureKeys decides which features count as basic and how IDMFeatureComparer orders
 * them. ProcessingRestrictions chains the applicable restriction rules by level to narrow a
 * feature's options to the current selections. VBReferences supplies cached Base64 front-shape
 * pictures for style previews.
 */
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Document;

namespace Priteza.Framework.Sanitary.IDM.Variation
{
    /// <summary>
    /// managing all IDM variation informations
    /// </summary>
    public class IDMVariationManager
    {
        #region private members
        /// <summary>
        /// Created on the first read of Instance; creating it is what registers the
        /// new-main-document handler in the constructor.
        /// </summary>
        private static IDMVariationManager s_Instance;
        #endregion

        #region private static members
        /// <summary>
        /// Maps a parent variation type to the set of types that depend on it. It stays null until
        /// InitMapFeatureDependecyIfNessesary builds it, and it is never rebuilt after that.
        /// </summary>
        private static Dictionary<IDMVariationTypes, HashSet<IDMVariationTypes>> s_MapFeatureDependency;

        /// <summary>
        /// Shared by every caller. Add and RemoveBrandVariationPropertiesLayers key it by the
        /// layers' DatabaseID, while GetVariationPropertiesLayer and
        /// CreateVariationPropertiesLayerFromDefault look it up by an IDMSanitaryDatabase's
        /// BrandID.
        /// </summary>
        private static Dictionary<string, IDMBrandVariationPropertiesLayers> MapBrandsVariationPropertiesLayers { set; get; } = new Dictionary<string, IDMBrandVariationPropertiesLayers>();
        #endregion

        #region public members
        /// <summary>
        /// When false, ProcessingRestrictions returns a feature's options without applying any
        /// rule, so filter and filterIDMObject also stop narrowing.
        /// </summary>
        public static bool FilteredVariants { set; get; } = true;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public IDMVariationManager()
        {
            // Each new main document empties the shared layer map, so layers of the previous
            // document are not reused. The handler is attached here, which means the clearing only
            // happens once Instance or this constructor has run.
            Get.DocumentManager.OnNewMainDocumentCreated += () => MainDocumentCreated();
        }

        /// <summary>
        /// Static Instance object
        /// </summary>
        public static IDMVariationManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new IDMVariationManager();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// MainDocumentCreated
        /// </summary>
        private void MainDocumentCreated()
        {
            // Only the shared static map is cleared; the layer map held on Get.Document is left as
            // it is.
            MapBrandsVariationPropertiesLayers.Clear();
        }


        /// <summary>
        /// GetSelectedProgramID
        /// </summary>
        /// <param name="databaseID"></param>
        /// <returns></returns>
        public string GetSelectedProgramID(string databaseID)
        {
            // A null or empty id returns before any lookup, because Dictionary.ContainsKey throws
            // for a null key.
            if (string.IsNullOrEmpty(databaseID))
            {
                return string.Empty;
            }
            IDMBrandVariationPropertiesLayers brandVariatinlayers = GetBrandVariationPropertiesLayers(databaseID);

            // A layer set stored on the current document takes precedence over the shared one for
            // the same id, so the document's value wins when both exist.
            if (Get.Document != null && Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(databaseID))
            {
                brandVariatinlayers = Get.Document.MapIDMBrandVariationPropertiesLayers[databaseID];
            }

            // Reached as null when neither the shared map nor the document knows the id.
            if (brandVariatinlayers == null)
            {
                return string.Empty;
            }
            // The program style is read only from the brand's Undefyned layer; type-specific
            // layers are not consulted. A layer that lacks a Programm_Style entry gives an empty
            // string, just as a missing Undefyned layer does.
            if (brandVariatinlayers.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.Undefyned))
            {
                IDMVariationProperties props = brandVariatinlayers.MapVariationPropertiesLayers[IDMTypeKeys.Undefyned].Variations;
                if (props.ContainsKey(IDMVariationTypes.Programm_Style))
                {
                    return props.GetValue(IDMVariationTypes.Programm_Style);
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// GetBrandVariationPropertiesLayers
        /// </summary>
        /// <param name="databaseID"></param>
        /// <returns></returns>
        public static IDMBrandVariationPropertiesLayers GetBrandVariationPropertiesLayers(string databaseID)
        {
            // An unknown id gives null instead of throwing; a null id still throws inside
            // ContainsKey.
            if (!MapBrandsVariationPropertiesLayers.ContainsKey(databaseID))
            {
                return null;
            }
            return MapBrandsVariationPropertiesLayers[databaseID];
        }

        /// <summary>
        /// RemoveBrandVariationPropertiesLayers
        /// </summary>
        /// <param name="databaseID"></param>
        public static void RemoveBrandVariationPropertiesLayers(string databaseID)
        {
            if (MapBrandsVariationPropertiesLayers.ContainsKey(databaseID))
            {
                // Removing an id that is not present does nothing.
                MapBrandsVariationPropertiesLayers.Remove(databaseID);
            }
        }

        /// <summary>
        /// AddBrandVariationPropertiesLayers
        /// </summary>
        /// <param name="brandVariatinlayers"></param>
        public static void AddBrandVariationPropertiesLayers(IDMBrandVariationPropertiesLayers brandVariatinlayers)
        {
            // Dictionary.Add throws for a DatabaseID that is already present, so an existing entry
            // has to be removed with RemoveBrandVariationPropertiesLayers before a replacement is
            // added.
            MapBrandsVariationPropertiesLayers.Add(brandVariatinlayers.DatabaseID, brandVariatinlayers);
        }


        /// <summary>
        /// GetDefaultVariationPropertiesLayer
        /// </summary>
        /// <param name="idmDatabase"></param>
        /// <param name="typeKey"></param>
        /// <returns></returns>
        public static IDMVariationPropertiesLayer GetDefaultVariationPropertiesLayer(IDMSanitaryDatabase idmDatabase, IDMTypeKeys typeKey)
        {
            // Looks the layer up in the shared map by the database's BrandID. The result is null
            // when either the brand or the type key is missing.
            return GetVariationPropertiesLayer(idmDatabase, typeKey, MapBrandsVariationPropertiesLayers);
        }

        /// <summary>
        /// GetDefaultVariationPropertiesLayer
        /// </summary>
        /// <param name="idmDatabase"></param>
        /// <param name="typeKey"></param>
        /// <param name="defaultTypeKey"></param>
        /// <returns></returns>
        public static IDMVariationPropertiesLayer GetDefaultVariationPropertiesLayer(IDMSanitaryDatabase idmDatabase, IDMTypeKeys typeKey, IDMTypeKeys defaultTypeKey)
        {
            IDMVariationPropertiesLayer variationProperiesLayer = GetVariationPropertiesLayer(idmDatabase, typeKey, MapBrandsVariationPropertiesLayers);
            // Falls back to the defaultTypeKey layer only when the requested layer is missing.
            // When the two keys are equal, the second lookup is skipped because it would give the
            // same null. Example: with typeKey missing and an Undefyned layer present, passing
            // Undefyned as defaultTypeKey returns the Undefyned layer.
            if (variationProperiesLayer == null && typeKey != defaultTypeKey)
            {
                variationProperiesLayer = GetVariationPropertiesLayer(idmDatabase, defaultTypeKey, MapBrandsVariationPropertiesLayers);
            }
            return variationProperiesLayer;
        }

        /// <summary>
        /// SetDefaultVariationPropertiesLayer
        /// </summary>
        /// <param name="idmDatabase"></param>
        /// <param name="typeKey"></param>
        /// <param name="variationProperiesLaye"></param>
        public static void SetDefaultVariationPropertiesLayer(IDMSanitaryDatabase idmDatabase, IDMTypeKeys typeKey, IDMVariationPropertiesLayer variationProperiesLaye)
        {
            IDMVariationPropertiesLayer defaultVariationProperiesLayer = GetVariationPropertiesLayer(idmDatabase, typeKey, MapBrandsVariationPropertiesLayers);
            // When the shared map has no layer for this brand and type, one is created, seeded
            // from the brand's defaults and inserted into the shared map. Every case that makes
            // the lookup null is one in which creation returns the new layer.
            if (defaultVariationProperiesLayer == null)
            {
                defaultVariationProperiesLayer = CreateVariationPropertiesLayerFromDefault(idmDatabase, typeKey, MapBrandsVariationPropertiesLayers);
            }
            // The stored layer object stays in place and only its variations are updated. Any
            // reference to that layer already handed out by GetDefaultVariationPropertiesLayer
            // therefore keeps pointing at the updated layer.
            defaultVariationProperiesLayer.Variations.SetVariationProperties(variationProperiesLaye.Variations.Clone());
        }


        /// <summary>
        /// GetVariationPropertiesLayer
        /// </summary>
        /// <param name="idmDatabase"></param>
        /// <param name="typeKey"></param>
        /// <param name="mapBrandVariationLayers"></param>
        /// <returns></returns>
        public static IDMVariationPropertiesLayer GetVariationPropertiesLayer(IDMSanitaryDatabase idmDatabase, IDMTypeKeys typeKey, Dictionary<string, IDMBrandVariationPropertiesLayers> mapBrandVariationLayers)
        {
            IDMVariationPropertiesLayer resultLayer = null;
            // A brand key may be present with a null container, a case
            // CreateVariationPropertiesLayerFromDefault also handles. Both the key and the value
            // are therefore checked before the type key is looked up.
            if (mapBrandVariationLayers.ContainsKey(idmDatabase.BrandID))
            {
                IDMBrandVariationPropertiesLayers idmBrandVariationPropertiesLayers = mapBrandVariationLayers[idmDatabase.BrandID];
                if (idmBrandVariationPropertiesLayers != null)
                {
                    if (idmBrandVariationPropertiesLayers.ContainsKey(typeKey))
                    {
                        resultLayer = idmBrandVariationPropertiesLayers[typeKey];
                    }
                }
            }
            return resultLayer;
        }

        /// <summary>
        /// CreateVariationPropertiesLayerFromDefault
        /// </summary>
        /// <param name="idmDatabase"></param>
        /// <param name="typeKey"></param>
        /// <param name="mapVariationLayers"></param>
        /// <param name="createDefaultFromGlobalMap"></param>
        /// <returns></returns>
        public static IDMVariationPropertiesLayer CreateVariationPropertiesLayerFromDefault(IDMSanitaryDatabase idmDatabase, IDMTypeKeys typeKey, Dictionary<string, IDMBrandVariationPropertiesLayers> mapVariationLayers, bool createDefaultFromGlobalMap = false)
        {
            // The result stays null when the brand already has a layer for typeKey; only a newly
            // created layer is ever returned.
            IDMVariationPropertiesLayer variationProperiesLayer = null;


            // d is the map the seed values are read from, while mapVariationLayers is always the
            // map that receives the new layer. With createDefaultFromGlobalMap set, a caller's own
            // map can be filled from the shared defaults.
            var d = mapVariationLayers;
            if (createDefaultFromGlobalMap)
            {
                d = MapBrandsVariationPropertiesLayers;
            }


            // Three cases are handled. With no brand entry, a new container is added. With an
            // existing container that lacks typeKey, only the new layer is added to it. With an
            // entry holding a null container, the container is replaced.
            if (!mapVariationLayers.ContainsKey(idmDatabase.BrandID))
            {
                IDMBrandVariationPropertiesLayers newIDMBrandVariationPropertiesLayersank = CreateIDMBrandVariationPropertiesLayers(idmDatabase, typeKey, d);
                // The new container holds exactly one layer, the one for typeKey, so the indexer
                // on the next line finds it.
                mapVariationLayers.Add(idmDatabase.BrandID, newIDMBrandVariationPropertiesLayersank);
                variationProperiesLayer = newIDMBrandVariationPropertiesLayersank[typeKey];
            }
            else
            {
                IDMBrandVariationPropertiesLayers idmBrandVariationPropertiesLayers = mapVariationLayers[idmDatabase.BrandID];
                if (idmBrandVariationPropertiesLayers != null)
                {
                    // A full container is built only to take its single layer, which is then added
                    // to the existing container under its own TypeKey.
                    if ((!mapVariationLayers[idmDatabase.BrandID].ContainsKey(typeKey)))
                    {
                        IDMVariationPropertiesLayer newVariationProperiesLayer = CreateIDMBrandVariationPropertiesLayers(idmDatabase, typeKey, d)[typeKey];
                        mapVariationLayers[idmDatabase.BrandID].Add(newVariationProperiesLayer.TypeKey, newVariationProperiesLayer);
                        variationProperiesLayer = newVariationProperiesLayer;
                    }
                }
                else
                {
                    IDMBrandVariationPropertiesLayers newIDMBrandVariationPropertiesLayersck = CreateIDMBrandVariationPropertiesLayers(idmDatabase, typeKey, d);
                    // The indexer assignment overwrites the entry that holds null; Add would throw
                    // here because the key already exists.
                    mapVariationLayers[idmDatabase.BrandID] = newIDMBrandVariationPropertiesLayersck;
                    variationProperiesLayer = newIDMBrandVariationPropertiesLayersck[typeKey];
                }
            }
            return variationProperiesLayer;
        }

        /// <summary>
        /// Builds a container with one new layer for typeKey. Its seed is chosen in order: an empty
        /// set; then the brand's existing typeKey layer in the source map, if there is one; then,
        /// for any typeKey other than Undefyned, the brand's Undefyned layer, which replaces the
        /// earlier choice.
        /// </summary>
        private static IDMBrandVariationPropertiesLayers CreateIDMBrandVariationPropertiesLayers(IDMSanitaryDatabase idmDatabase, IDMTypeKeys typeKey, Dictionary<string, IDMBrandVariationPropertiesLayers> mapVariationLayers)
        {
            IDMVariationProperties defaultvariations = new IDMVariationProperties(new Dictionary<string, string>());
            IDMVariationPropertiesLayer variationProperiesLayer = GetVariationPropertiesLayer(idmDatabase, typeKey, mapVariationLayers);
            if (variationProperiesLayer != null)
            {
                defaultvariations = variationProperiesLayer.Variations;
            }

            // For any key other than Undefyned, the source map is expected to hold an Undefyned
            // layer for the brand, because its Variations is read directly. Example: asking for a
            // specific type key seeds from the Undefyned layer even when a layer for that type key
            // already exists.
            if (typeKey != IDMTypeKeys.Undefyned)
            {
                defaultvariations = GetVariationPropertiesLayer(idmDatabase, IDMTypeKeys.Undefyned, mapVariationLayers).Variations;
            }

            IDMBrandVariationPropertiesLayers brandVariatinlayers = new IDMBrandVariationPropertiesLayers(idmDatabase.BrandID);
            // The layer is tied to idmDatabase.Database, while the container carrying it is keyed
            // by BrandID.
            IDMVariationPropertiesLayer newVariationProperiesLayer = new IDMVariationPropertiesLayer(idmDatabase.Database, typeKey, defaultvariations);
            brandVariatinlayers.Add(newVariationProperiesLayer.TypeKey, newVariationProperiesLayer);
            return brandVariatinlayers;
        }
        #region Generic variation methods

        #region IDMFeature

        /// <summary>
        /// Comparator der die Reihenfolge der Merkmale bestimmt.
        /// Die Reihenfolge ist in der Liste anwendungsabhängig festgelegt.
        /// Variable m_defaultFeatureKeys
        /// </summary>
        public class IDMFeatureComparer : IComparer<IDMFeature>
        {
            /// <summary>
            /// Compare two features from one product
            /// </summary>
            /// <param name="first"></param>
            /// <param name="second"></param>
            /// <returns>
            /// 1 if the first feature has been priorly in the chain back another
            ///
            /// </returns>
            public int Compare(IDMFeature first, IDMFeature second)
            {
                // check features id in priority order and return results 0 = euql  1 second befor the first   -1 if first before the second     - // sort ascend
                int firstIndex = m_defaultFeatureKeys.IndexOf((IDMVariationTypes)first.FeatureID);
                int secondIndex = m_defaultFeatureKeys.IndexOf((IDMVariationTypes)second.FeatureID);
                // IndexOf gives -1 for a type missing from m_defaultFeatureKeys. Unlisted features
                // therefore sort ahead of every listed one and compare equal to each other.
                // Example: Programm_Style at index 0 against COLOR_ID at index 2 gives -1, so
                // Programm_Style comes first.
                if (firstIndex == secondIndex)
                    return 0;
                if (firstIndex > secondIndex)
                    return 1;
                return -1;
            }
        }

        /// <summary>
        /// A feature together with its restrictions and the options remaining after filtering
        /// </summary>
        public class IDMFeatureRestriction
        {
            public IDMFeature Feature { get; set; }

            public List<IDMOption> FilteredOptions { get; set; }

            public override string ToString()
            {
                // The null-conditional call makes an instance without a feature give null instead
                // of throwing.
                return Feature?.ToString();
            }

            /// <summary>
            /// Starts as an empty list, so restrictions can be added without a null check.
            /// </summary>
            public List<IDMRestriction> Restrictions { get; set; } = new List<IDMRestriction>();
        }

        /// <summary>
        /// GetFeatures
        /// </summary>
        /// <param name="databaseInfo"></param>
        /// <param name="defaultFeatures"></param>
        /// <returns></returns>

        public List<IDMFeature> GetFeatures(IDMDatabaseInfo databaseInfo, bool defaultFeatures = false)
        {
            // An unknown database gives an empty list rather than null.
            IDMManufacturerDBManager idmManufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(databaseInfo);
            if (idmManufacturerDBManager == null)
            {
                return new List<IDMFeature>();
            }
            // Makes sure the manager's variation data has been read before MapFeatures is
            // enumerated.
            idmManufacturerDBManager.ReadVariationsDataIfNecessary();

            List<IDMFeature> features = idmManufacturerDBManager.MapFeatures.Values.ToList();

            if (defaultFeatures)
            {
                // The filter keeps the MapFeatures order. m_defaultFeatureKeys decides membership
                // only, so sorting by the preferred order needs IDMFeatureComparer.
                List<IDMFeature> defaultFeaturelst = new List<IDMFeature>();
                foreach (var feature in features)
                {
                    if (m_defaultFeatureKeys.Contains((IDMVariationTypes)feature.FeatureID))
                    {
                        defaultFeaturelst.Add(feature);
                    }
                }
                features = defaultFeaturelst;
            }

            return features;
        }
        /// <summary>
        /// Applies the same membership test as GetFeatures with defaultFeatures set, but to a list
        /// that is already loaded. The input order is kept, and an empty input gives an empty list.
        /// </summary>
        public List<IDMFeature> FilteredToBasicFeatures(List<IDMFeature> features)
        {
            List<IDMFeature> defaultFeaturelist = new List<IDMFeature>();
            foreach (var feature in features)
            {
                if (m_defaultFeatureKeys.Contains((IDMVariationTypes)feature.FeatureID))
                {
                    defaultFeaturelist.Add(feature);
                }
            }
            return defaultFeaturelist;
        }
        /// <summary>
        /// Complement of FilteredToBasicFeatures, narrowed to features that already have an entry
        /// in variationProperties. A feature outside m_defaultFeatureKeys with no stored selection
        /// is left out.
        /// </summary>
        public List<IDMFeature> GetAdditionalFeatures(List<IDMFeature> features, IDMVariationProperties variationProperties)
        {
            List<IDMFeature> additionalFeatures = new List<IDMFeature>();
            foreach (var feature in features)
            {
                if (!m_defaultFeatureKeys.Contains((IDMVariationTypes)feature.FeatureID))
                {
                    if (variationProperties.ContainsKey(feature.FeatureID))
                    {
                        additionalFeatures.Add(feature);
                    }
                }
            }
            return additionalFeatures;
        }
        /// <summary>
        /// Picks a Base64 preview in three steps. First comes the front shape of the option's
        /// style. Next comes a fixed option-key mapping, used only where Is_BURGER_ManufacturerDB
        /// is true. The A1 shape is the last step. VBReferences returns an empty string for a
        /// missing file, and that empty string is what moves the search on to the next step.
        /// </summary>
        public static string GetStylePreview(IDMDatabaseInfo database, IDMOption option)
        {
            string stylePreview = null;
            if (option.Style != null && !string.IsNullOrEmpty(option.Style.BASIC_FRONT_SHAPE_ID) )
            {
                stylePreview = VBReferences.Instance.GetPreviewBase64(option.Style.BASIC_FRONT_SHAPE_ID);
            }

            // Manufacturer specific fallback
            if (string.IsNullOrEmpty(stylePreview) && database.Is_BURGER_ManufacturerDB())
            {
                string previewKey = null;

                // Example: key M14 with no front-shape preview gives A15, N15 and M19 both give
                // A16, and S13 and L24 give A5. Any other key leaves previewKey null, which
                // VBReferences answers with an empty string, so A1 is used.
                if (option.OptionKey == "S13")
                {
                    previewKey = "A5";
                }
                else if (option.OptionKey == "N15")
                {
                    previewKey = "A16";
                }
                else if (option.OptionKey == "M14")
                {
                    previewKey = "A15";
                }
                else if (option.OptionKey == "M19")
                {
                    previewKey = "A16";
                }
                else if (option.OptionKey == "L24")
                {
                    previewKey = "A5";
                }

                stylePreview = VBReferences.Instance.GetPreviewBase64(previewKey);
            }

            if (string.IsNullOrEmpty(stylePreview))
            {
                // A1 is the last resort; if its file is missing as well, the result is an empty
                // string.
                stylePreview = VBReferences.Instance.GetPreviewBase64("A1");
            }
            return stylePreview;
        }


        /// <summary>
        /// Uses the same three-step fallback as the option overload, but the manufacturer mapping
        /// is keyed by the style's STYLE_NO instead of the option key.
        /// </summary>
        public static string GetStylePreview(IDMDatabaseInfo database, IDMStyle style)
        {
            string stylePreview = null;
            if (style != null && !string.IsNullOrEmpty(style.BASIC_FRONT_SHAPE_ID))
            {
                stylePreview = VBReferences.Instance.GetPreviewBase64(style.BASIC_FRONT_SHAPE_ID);
            }

            // Manufacturer specific fallback
            if (string.IsNullOrEmpty(stylePreview) && database.Is_BURGER_ManufacturerDB())
            {
                string previewKey = null;

                if (style.STYLE_NO == "S13")
                {
                    previewKey = "A5";
                }
                else if (style.STYLE_NO == "N15")
                {
                    previewKey = "A16";
                }
                else if (style.STYLE_NO == "M14")
                {
                    previewKey = "A15";
                }
                else if (style.STYLE_NO == "M19")
                {
                    previewKey = "A16";
                }
                else if (style.STYLE_NO == "L24")
                {
                    previewKey = "A5";
                }

                stylePreview = VBReferences.Instance.GetPreviewBase64(previewKey);
            }

            if (string.IsNullOrEmpty(stylePreview))
            {
                stylePreview = VBReferences.Instance.GetPreviewBase64("A1");
            }
            return stylePreview;
        }


        /// <summary>
        /// GetFeatures
        /// </summary>
        /// <param name="iDMObject"></param>
        /// <returns></returns>
        public static List<IDMFeature> GetFeatures(IDMObject iDMObject)
        {
            // Gives an empty list when the manager or the product group's feature class cannot be
            // found.
            List<IDMFeature> results = new List<IDMFeature>();
            IDMManufacturerDBManager idmManufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(iDMObject.ProductGroup.Series.DatabaseInfo);

            IDMFeatureClass featureClass = idmManufacturerDBManager?.GetIDMFeatureClass(iDMObject.ProductGroup.FeatureClassID);
            if (featureClass == null)
            {
                return results;
            }

            List<IDMFeature> additionalFeatures = new List<IDMFeature>();
            IDMFeature colorFeature = null;
            // Feature 1 from the manager's map is placed first unless the class already lists it,
            // so it appears at most once. The ToDictionary check expects each FeatureID to occur
            // only once within the class.
            if (idmManufacturerDBManager.MapFeatures.ContainsKey(1))
            {
                colorFeature = idmManufacturerDBManager.MapFeatures[1];
            }
            if (colorFeature != null)
            {
                if (!featureClass.Features.ToDictionary(x => x.FeatureID).ContainsKey(colorFeature.FeatureID))
                {
                    additionalFeatures.Add(colorFeature);
                }
            }
            // The class's own features follow in their stored order after any prepended feature.
            additionalFeatures.AddRange(featureClass.Features);
            return additionalFeatures;
        }

        /// <summary>
        /// GetAdditionGraphicalRelevantColorOption
        /// </summary>
        /// <param name="iDMObject"></param>
        /// <returns></returns>
        public IDMOption GetAdditionGraphicalRelevantColorOption(IDMObject iDMObject)
        {
            // The object's features are searched in GetFeatures order for the first one with
            // option type A and an id from 930 to 939 inclusive.
            List<IDMFeature> features = GetFeatures(iDMObject);
            uint startId = 930;
            uint endId = 939;
            IDMFeature colorFeature = features.Where(a => IDMVariationDictionary.GetVariationInfoType(a.FeatureID).OptionType == IDMVarOptionTypes.A).ToList().Where(x => x.FeatureID >= startId && x.FeatureID <= endId).ToList().FirstOrDefault();

            if (colorFeature != null)
            {
                // Selections are keyed by the feature id as a string. The result is null when the
                // found feature has no selection, and also when none of its option keys equals the
                // selected one.
                if (iDMObject.SelectedVariationIDs.ContainsKey(colorFeature.FeatureID.ToString()))
                {
                    return colorFeature.Options.Where(a => a.OptionKey == iDMObject.SelectedVariationIDs[a.FeatureID]).FirstOrDefault();
                }
            }
            return null;
        }

        /// <summary>
        /// GetAdditionMiscellaneousColorOption
        /// </summary>
        /// <param name="iDMObject"></param>
        /// <returns></returns>
        public IDMOption GetAdditionMiscellaneousColorOption(IDMObject iDMObject)
        {
            // Performs the same lookup as GetAdditionGraphicalRelevantColorOption, but for feature
            // ids 950 to 989 inclusive.
            List<IDMFeature> features = GetFeatures(iDMObject);
            uint startId = 950;
            uint endId = 989;
            IDMFeature colorFeature = features.Where(a => IDMVariationDictionary.GetVariationInfoType(a.FeatureID).OptionType == IDMVarOptionTypes.A).ToList().Where(x => x.FeatureID >= startId && x.FeatureID <= endId).ToList().FirstOrDefault();

            if (colorFeature != null)
            {
                if (iDMObject.SelectedVariationIDs.ContainsKey(colorFeature.FeatureID.ToString()))
                {
                    return colorFeature.Options.Where(a => a.OptionKey == iDMObject.SelectedVariationIDs[a.FeatureID]).FirstOrDefault();
                }
            }
            return null;
        }

        /// <summary>
        /// FilterObjectsByRestrictions
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="selectedOptionKey"></param>
        /// <param name="dbInfo"></param>
        /// <param name="objects"></param>
        /// <returns></returns>
        public static List<ISanitary> FilterObjectsByRestrictions(
            IDMFeature feature, 
            string selectedOptionKey, 
            IDMDatabaseInfo dbInfo, 
            List<ISanitary> objects)
        {

            // Get settings
            IDMManufacturerDBManager idmManufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(dbInfo);
            // Each object is tested on its own. The per-object list below is a fresh copy, so one
            // object's restrictions never reach the next one.
            List<IDMRestriction> bfrestrictionList = new List<IDMRestriction>();
            List<ISanitary> filteredResult = new List<ISanitary>();
            foreach (ISanitary sanitary in objects)
            {
                // Copy restriction list containing base list of restrictions
                List<IDMRestriction> restrictions = new List<IDMRestriction>(bfrestrictionList);

                // Add all restrictions for this object to the copy of the variant specific
                // restriction list, which also still contains the base restriction list
                IDMObjectData idmObjectData = sanitary as IDMObjectData;
                // Objects are read as IDMObjectData, and only restriction numbers found in the
                // manager's MapRestrictions are collected.
                foreach (IDMRestrictionRef restrictionRef in idmObjectData.IDMObject.Restrictions)
                {
                    if (idmManufacturerDBManager.MapRestrictions.ContainsKey(restrictionRef.RESTRICTION_NO) == true)
                    {
                        restrictions.Add(idmManufacturerDBManager.MapRestrictions[restrictionRef.RESTRICTION_NO]);
                    }
                }

                //Only process L1 Rules
                (bool HasRestrictionRule, bool IsValidOption) = IsFeatureContainsInRestrictionsL1(feature, selectedOptionKey, restrictions);
                // if a variation of level1 is selected and valid, add item
                if (HasRestrictionRule && IsValidOption)
                {
                    // The tuple's first element is true when selectedOptionKey survives the
                    // level-1 rules, and the second is true when at least one level-1 rule for the
                    // feature exists. An object is kept here when it has such a rule and the
                    // selected option passes it.
                    filteredResult.Add(sanitary);
                }
                // if the variation is not valid then add also all objects from the series level rule.
                // So a level one got not processing & the farest stays the same 
                else if (!IsValidOption)
                {
                    // An object reaches this branch only when none of its restrictions is a
                    // level-1 rule for the feature. It is then kept when selectedOptionKey is
                    // among the feature's own options. Objects whose level-1 rule rejects the
                    // option fall through both branches and are dropped.
                    List<IDMRestriction> lvl3RestrictionList = new List<IDMRestriction>();
                    foreach (IDMRestrictionRef restrictionRef in idmObjectData.IDMObject.ProductGroup.Series.Restrictions)
                    {
                        // Series-level restriction numbers are read with the indexer, so each one
                        // has to exist in MapRestrictions.
                        lvl3RestrictionList.Add(idmManufacturerDBManager.MapRestrictions[restrictionRef.RESTRICTION_NO]);
                    }
                    IsFeatureContainsInRestrictionsL1(feature, selectedOptionKey, lvl3RestrictionList);
                    if (HasRestrictionRule)
                    {
                        filteredResult.Add(sanitary);
                    }
                }
            }
            return filteredResult;
        }
        /// <summary>
        /// Makes the same keep-or-drop decision as FilterObjectsByRestrictions for plain IDMObject
        /// items, using the manager passed in instead of looking it up from a database info.
        /// </summary>
        public static List<IDMObject> FilterObjectsByRestrictions2IDM(
            IDMFeature feature, 
            string selectedOptionKey, 
            IDMManufacturerDBManager dbManager, 
            List<IDMObject> objects)
        {

            List<IDMRestriction> bfrestrictionList = new List<IDMRestriction>();
            List<IDMObject> filteredResult = new List<IDMObject>();
            foreach (IDMObject sanitary in objects)
            {
                // Copy restriction list containing base list of restrictions
                List<IDMRestriction> restrictions = new List<IDMRestriction>(bfrestrictionList);

                // Add all restrictions for this object to the copy of the variant specific
                // restriction list, which also still contains the base restriction list
                IDMObject idmObjectData = sanitary;
                foreach (IDMRestrictionRef restrictionRef in idmObjectData.Restrictions)
                {
                    // Restriction numbers that the passed manager does not know are skipped.
                    if (dbManager.MapRestrictions.ContainsKey(restrictionRef.RESTRICTION_NO) == true)
                    {
                        restrictions.Add(dbManager.MapRestrictions[restrictionRef.RESTRICTION_NO]);
                    }
                }

                //Only process L1 Rules
                (bool HasRestrictionRule, bool IsValidOption) = IsFeatureContainsInRestrictionsL1(feature, selectedOptionKey, restrictions);
                // if a variation of level1 is selected and valid, add item
                if (HasRestrictionRule && IsValidOption)
                {
                    filteredResult.Add(sanitary);
                }
                // if the variation is not valid then add also all objects from the series level rule.
                // So a level one got not processing & the farest stays the same 
                else if (!IsValidOption)
                {
                    List<IDMRestriction> lvl3RestrictionList = new List<IDMRestriction>();
                    foreach (IDMRestrictionRef restrictionRef in idmObjectData.ProductGroup.Series.Restrictions)
                    {
                        lvl3RestrictionList.Add(dbManager.MapRestrictions[restrictionRef.RESTRICTION_NO]);
                    }
                    IsFeatureContainsInRestrictionsL1(feature, selectedOptionKey, lvl3RestrictionList);
                    if (HasRestrictionRule)
                    {
                        filteredResult.Add(sanitary);
                    }
                }
            }
            return filteredResult;
        }


        /// <summary>
        /// Only process L1 Rules
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="selectedOptionKey"></param>
        /// <param name="restrictions"></param>
        /// <returns></returns>
        public static (bool HasRestrictionRule, bool IsValidOption) IsFeatureContainsInRestrictionsL1(IDMFeature feature, string selectedOptionKey, List<IDMRestriction> restrictions)
        {
            bool feautureContainsInRestrictions = false;
            // Working set of the feature's options keyed by OptionKey; ToDictionary expects the
            // keys to be unique. Each matching level-1 rule narrows this set in turn.
            Dictionary<string, IDMOption> mapOption = new List<IDMOption>(feature.Options).ToDictionary(x => x.OptionKey);
            foreach (IDMRestriction restriction in restrictions)
            {

                // A level-1 rule names this feature as FEATURE_1_NO and has no second or third
                // feature.
                if (restriction.FEATURE_1_NO == feature.FeatureID && restriction.FEATURE_2_NO == 0 && restriction.FEATURE_3_NO == 0 && feature.FeatureID == restriction.FEATURE_1_NO)
                {
                    feautureContainsInRestrictions = true;
                    List<IDMOption> filterdMapOptions = new List<IDMOption>();
                    // This is the same dictionary object as mapOption, so removals in the branch
                    // without TestID change mapOption directly until it is rebuilt below.
                    Dictionary<string, IDMOption> filterdMapOptionsLocal = mapOption;
                    // With TestID set, only options named by combinations whose entry for this
                    // feature equals selectedOptionKey are kept. Because FEATURE_1_NO is the
                    // feature itself, the result holds at most the selected option. Example:
                    // selected M31 and a combination with this feature at M31 keep only M31; with
                    // no such combination the set becomes empty.
                    if (restriction.TestID)
                    {

                        // die nackte Matrix ausrechnen; mapOPtions: alle Variationen des aktuelle FEATURES, welche zur aktuellen MODEL  verbaut werden können
                        // hier wird nun nun aus den zugewiesenen Rules eine filterMapOptions gebildet 
                        foreach (IDMOptionCombination optionCombination in restriction.OptionCombinations)
                        {
                            // 1. es muss sich um das eigene feature handeln
                            if (optionCombination.OptionRef.ContainsKey(feature.FeatureID))
                            {
                                // 2. der aktuelle aus selektierte Optionsschlüssel fallen unter die Rules   
                                if (optionCombination.OptionRef[restriction.FEATURE_1_NO].OptionKey == selectedOptionKey)
                                {
                                    IDMOptionRef featureOptionRef = optionCombination.OptionRef[feature.FeatureID];
                                    // check ob der aktueller OptionRef-Schlüssel in der Mapp der aktuell verbaubaren Variationen vorhanden ist

                                    if (filterdMapOptionsLocal.ContainsKey(featureOptionRef.OptionKey))
                                    {
                                        // Duplicates are skipped, so several combinations naming
                                        // the same option add it once.
                                        IDMOption mapedOption = filterdMapOptionsLocal[featureOptionRef.OptionKey];
                                        if (!filterdMapOptions.Contains(mapedOption))
                                        {
                                            filterdMapOptions.Add(mapedOption);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //ignore restriction is not valid
                    else
                    {
                        // die nackte Matrix ausrechnen; mapOPtions: alle Variationen des aktuelle FEATURES, welche zur aktuellen MODEL  verbaut werden können
                        // hier wird nun nun aus den zugewiesenen Rules eine filterMapOptions gebildet 
                        foreach (IDMOptionCombination optionCombination in restriction.OptionCombinations)
                        {
                            // 1. es muss sich um das eigene feature handeln
                            if (optionCombination.OptionRef.ContainsKey(feature.FeatureID))
                            {
                                // Without TestID, the combinations act as exclusions: every option
                                // they name for this feature is removed and the rest are kept.
                                // Example: options A, B and C with combinations naming A leave B
                                // and C.
                                IDMOptionRef featureOptionRef = optionCombination.OptionRef[restriction.FEATURE_1_NO];
                                if (filterdMapOptionsLocal.ContainsKey(featureOptionRef.OptionKey))
                                {
                                    filterdMapOptionsLocal.Remove(featureOptionRef.OptionKey);
                                }
                            }
                        }

                        // the remaining options belong to the non-ignoring rule assorted combinations are add to the options list
                        filterdMapOptions.AddRange(filterdMapOptionsLocal.Values);
                    }
                    // Rebuilt from this rule's result, so a later level-1 rule only sees the
                    // options that survived the earlier ones.
                    mapOption = filterdMapOptions.ToDictionary(x => x.OptionKey);
                }
            }
            // The first element tells whether the selected key is still present; with no level-1
            // rule, this is simply whether the feature offers that key. The second element tells
            // whether any level-1 rule for the feature was found.
            return (mapOption.ContainsKey(selectedOptionKey), feautureContainsInRestrictions);
        }

        /// <summary>
        /// Combines the object's own restrictions with the manager-wide RestrictionRefs, skipping
        /// numbers missing from MapRestrictions, and filters the feature's options against the
        /// given selections.
        /// </summary>
        public static List<IDMOption> filterIDMObject(IDMObject idmObject, IDMFeature feature, IDMDatabaseInfo dbInfo, IDMVariationProperties variations)
        {
            IDMManufacturerDBManager idmManufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(dbInfo);
            List<IDMRestriction> restrictions = new List<IDMRestriction>();
            foreach (IDMRestrictionRef restrictionRef in idmObject.Restrictions)
            {
                if (idmManufacturerDBManager.MapRestrictions.ContainsKey(restrictionRef.RESTRICTION_NO) == true)
                {
                    IDMRestriction restriction = idmManufacturerDBManager.MapRestrictions[restrictionRef.RESTRICTION_NO];
                    restrictions.Add(restriction);
                }
            }

            // The manager-wide rules follow the object's rules. Their order matters because
            // ProcessingRestrictions chains the applicable rules in list order.
            foreach (IDMRestrictionRef restrictionRef in idmManufacturerDBManager.RestrictionRefs)
            {
                if (idmManufacturerDBManager.MapRestrictions.ContainsKey(restrictionRef.RESTRICTION_NO) == true)
                {
                    IDMRestriction restriction = idmManufacturerDBManager.MapRestrictions[restrictionRef.RESTRICTION_NO];
                    restrictions.Add(restriction);
                }
            }
            return ProcessingRestrictions(feature, dbInfo, variations, restrictions);
        }
        /// <summary>
        /// Uses only the manager-wide rules. Each RESTRICTION_NO is read with the indexer here, so
        /// it has to be present in MapRestrictions.
        /// </summary>
        public static List<IDMOption> filter(IDMFeature feature, IDMDatabaseInfo dbInfo, IDMVariationProperties idmVariation)
        {
            IDMManufacturerDBManager idmManufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(dbInfo);
            List<IDMRestrictionRef> restrictionRefs = idmManufacturerDBManager.RestrictionRefs;

            List<IDMRestriction> restrictions = new List<IDMRestriction>();
            foreach (IDMRestrictionRef restrictionRef in restrictionRefs)
            {
                restrictions.Add(idmManufacturerDBManager.MapRestrictions[restrictionRef.RESTRICTION_NO]);
            }
            return ProcessingRestrictions(feature, dbInfo, idmVariation, restrictions);
        }

        /// <summary>
        /// ProcessingRestrictions
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="dbInfo"></param>
        /// <param name="variation"></param>
        /// <param name="restrictions"></param>
        /// <returns></returns>
        public static List<IDMOption> ProcessingRestrictions(IDMFeature feature, IDMDatabaseInfo dbInfo, IDMVariationProperties variation, List<IDMRestriction> restrictions)
        {

            // Null options give an empty list. With FilteredVariants off, the feature's own list
            // object is returned, not a copy.
            if (feature.Options == null)
            {
                return new List<IDMOption>();
            }
            if (!FilteredVariants)
            {
                return feature.Options;
            }


            // A restriction filters this feature only when its deepest non-zero feature number
            // equals this feature's id.
            uint variationLayerNumber = feature.FeatureID;
            var filteredMapOption = new Dictionary<IDMRestriction, List<IDMOption>>();
            List<IDMOption> filterdOptions = new List<IDMOption>(feature.Options);

            foreach (IDMRestriction restriction in restrictions)
            {
                // The level is the deepest feature number that is not zero. Example: FEATURE_1_NO
                // 101, FEATURE_2_NO 201 and FEATURE_3_NO 0 give rest 201 at level 2; with 101, 0
                // and 0 it becomes rest 101 at level 1.
                uint rest = restriction.FEATURE_3_NO;
                string level = "3";
                if (rest == 0)
                {
                    rest = restriction.FEATURE_2_NO;
                    level = "2";
                }
                if (rest == 0)
                {
                    rest = restriction.FEATURE_1_NO;
                    level = "1";
                }

                // 'Processing only existing keys 
                if (level == "2" && !variation.ContainsKey(restriction.FEATURE_1_NO))
                {
                    continue; //Nothing for example Only GGG Tag is not processed if F201 is not set
                }
                if (level == "3" && (!variation.ContainsKey(restriction.FEATURE_1_NO) || !variation.ContainsKey(restriction.FEATURE_2_NO)))
                {
                    continue; //Nothing for example Only GGG Tag is not processed if F201 is not set
                }

                if (variationLayerNumber != rest)
                {
                    continue;
                }

                List<IDMOption> filterOptions = new List<IDMOption>();
                // Keyed from the options left so far, so a TestID rule can only keep options that
                // earlier rules kept.
                Dictionary<string, IDMOption> mapOptions = filterdOptions.ToDictionary(x => x.OptionKey);

                //Collect all options user selected Options like F101->M31
                if (restriction.TestID == true)
                {
                    string levelOneKeySelected = "";
                    string levelTwoKeySelected = "";

                    // The selection lookups are guarded, but the level checks above already ensure
                    // that the keys a level-2 or level-3 comparison needs are present.
                    if (variation.ContainsKey(restriction.FEATURE_1_NO))
                    {
                        levelOneKeySelected = variation[restriction.FEATURE_1_NO];
                    }

                    if (restriction.FEATURE_2_NO != 0)
                    {
                        if (variation.ContainsKey(restriction.FEATURE_2_NO))
                        {
                            levelTwoKeySelected = variation[restriction.FEATURE_2_NO];
                        }
                    }


                    foreach (IDMOptionCombination optionCombination in restriction.OptionCombinations)
                    {
                        if (optionCombination.OptionRef.ContainsKey(feature.FeatureID))
                        {
                            // Example: feature 201 with options A, B and C under a level-2 rule on
                            // 101 and 201, with 101 selected as M31. Combinations (101 M31, 201
                            // A), (101 M31, 201 B) and (101 X, 201 C) keep A and B.
                            if (
                                ((level == "1") || (optionCombination.OptionRef[restriction.FEATURE_1_NO].OptionKey == levelOneKeySelected)) &&
                                (level != "3" || (optionCombination.OptionRef[restriction.FEATURE_2_NO].OptionKey == levelTwoKeySelected))
                              )
                            {
                                IDMOptionRef featureOptionRef = optionCombination.OptionRef[feature.FeatureID];
                                if (mapOptions.ContainsKey(featureOptionRef.OptionKey))
                                {
                                    IDMOption mapedOption = mapOptions[featureOptionRef.OptionKey];
                                    if (!filterOptions.Contains(mapedOption))
                                    {
                                        filterOptions.Add(mapedOption);
                                    }
                                }

                            }

                        }
                    }
                }
                else
                {
                    // A rule without TestID resets the working set to all of the feature's
                    // options, undoing what earlier rules removed.
                    filterOptions.AddRange(feature.Options);
                }
                // Chaining: the next applicable rule starts from this result.
                filterdOptions = filterOptions;
                if (!filteredMapOption.ContainsKey(restriction))
                {
                    // Only the first result per restriction is stored, for the fallback below.
                    filteredMapOption.Add(restriction, new List<IDMOption>(filterOptions));
                }
            }

            // If the chain ends empty, the first non-empty per-rule result in dictionary
            // enumeration order is returned instead. When no rule applied, the loop body never ran
            // and the copy of all options is returned.
            if (filterdOptions.Count == 0)
            {
                foreach (var item in filteredMapOption)
                {
                    if (item.Value.Count > 0)
                    {
                        filterdOptions = item.Value;
                        break;
                    }

                }
            }

            return filterdOptions;
        }


        #region IDMVariation Depend Methods

        /// <summary>
        /// Define dependencys and rules for variations.
        /// key has dependency from values
        /// </summary>
        public static void InitMapFeatureDependecyIfNessesary()
        {
            // avoid multiple creation
            if (s_MapFeatureDependency != null)
            {
                // Built once; later calls return here, so the dependencies stay fixed for the rest
                // of the process.
                return;
            }

            // Key is the parent and the values are its dependents. Example: COLOR_ID and
            // HANDLE_GEOMETRY_ID depend on Programm_Style.
            s_MapFeatureDependency = new Dictionary<IDMVariationTypes, HashSet<IDMVariationTypes>>();

            HashSet<IDMVariationTypes> dependecy = new HashSet<IDMVariationTypes>();
            dependecy.Add(IDMVariationTypes.COLOR_ID);
            dependecy.Add(IDMVariationTypes.HANDLE_GEOMETRY_ID);
            s_MapFeatureDependency.Add(IDMVariationTypes.Programm_Style, dependecy);

            dependecy = new HashSet<IDMVariationTypes>();
            dependecy.Add(IDMVariationTypes.TYPE_ID_1);
            dependecy.Add(IDMVariationTypes.Carcase_colour_inside);
            s_MapFeatureDependency.Add(IDMVariationTypes.Carcase_finish, dependecy);

            dependecy = new HashSet<IDMVariationTypes>();
            dependecy.Add(IDMVariationTypes.ShelveDefRimAluminium);
            dependecy.Add(IDMVariationTypes.Worktop_colour);
            s_MapFeatureDependency.Add(IDMVariationTypes.Worktop_shape, dependecy);

            dependecy = new HashSet<IDMVariationTypes>();
            dependecy.Add(IDMVariationTypes.Worktop_edge_color);
            s_MapFeatureDependency.Add(IDMVariationTypes.Worktop_edge_finish, dependecy);

            dependecy = new HashSet<IDMVariationTypes>();
            dependecy.Add(IDMVariationTypes.EDGE_TYPE);
            s_MapFeatureDependency.Add(IDMVariationTypes.COLOR_MISC_ID, dependecy);

            dependecy = new HashSet<IDMVariationTypes>();
            dependecy.Add(IDMVariationTypes.Handle_positions);
            s_MapFeatureDependency.Add(IDMVariationTypes.Handle_combination, dependecy);
        }

        /// <summary>
        /// GetParentVariationType
        /// </summary>
        /// <param name="variationType"></param>
        /// <returns></returns>
        public IDMVariationTypes? GetParentVariationType(IDMVariationTypes variationType)
        {
            // Builds the dependency map on first use, so callers need no set-up call.
            InitMapFeatureDependecyIfNessesary();

            // Returns the first parent whose set contains the type, or null for a type without a
            // parent. Example: Worktop_edge_color gives Worktop_edge_finish, while Programm_Style
            // gives null. No dependent is listed under two parents, so the first match is the only
            // one.
            foreach (KeyValuePair<IDMVariationTypes, HashSet<IDMVariationTypes>> pair in s_MapFeatureDependency)
            {
                if (pair.Value.Contains(variationType))
                {
                    return pair.Key;
                }
            }
            return null;
        }
        #endregion
        #endregion

        #endregion

        #region default Feature keys

        /// <summary>
        /// definition of prefered order of Features
        /// </summary>
        public readonly static List<IDMVariationTypes> m_defaultFeatureKeys = new List<IDMVariationTypes>()
            {
                IDMVariationTypes.Programm_Style,
                IDMVariationTypes.Front_finish,
                IDMVariationTypes.COLOR_ID,
                IDMVariationTypes.HANDLE_GEOMETRY_ID,
                IDMVariationTypes.Carcase_finish,
                IDMVariationTypes.TYPE_ID_1,
                IDMVariationTypes.Carcase_colour_inside,
                IDMVariationTypes.Handle_combination,
                IDMVariationTypes.Handle_positions,
                IDMVariationTypes.Handle_colour_1,
                IDMVariationTypes.Plinth_finish,
                IDMVariationTypes.Plinth_height,
                IDMVariationTypes.Plinth_colour,
                IDMVariationTypes.Worktop_shape,
                IDMVariationTypes.ShelveDefRimAluminium,
                IDMVariationTypes.Worktop_colour,
                IDMVariationTypes.Worktop_edge_finish,
                IDMVariationTypes.Worktop_edge_color,
                IDMVariationTypes.Glass_finish,
                IDMVariationTypes.COLOR_MISC_ID,
                IDMVariationTypes.EDGE_TYPE,
                IDMVariationTypes.Carcase_finish_inside_for_glass_door,
                IDMVariationTypes.Carcase_colour_inside_for_glass_door,
                IDMVariationTypes.Open_shelf_finish,
                IDMVariationTypes.Open_shelf_colour,
                IDMVariationTypes.Visible_sides_finish,
                IDMVariationTypes.Visible_sides_colour,
                IDMVariationTypes.Type_recess,
                IDMVariationTypes.Colour_recess,
                IDMVariationTypes.Type_side_panels_bars,
                IDMVariationTypes.Colour_side_panels_bars,
                IDMVariationTypes.Type_ceiling_filler,
                IDMVariationTypes.Colour_ceiling_filler,
                IDMVariationTypes.Drawer_shape,
                IDMVariationTypes.Colour_drawer,
                IDMVariationTypes.Type_miscellaneous_3,
                IDMVariationTypes.LOWER_WIDTH,
                IDMVariationTypes.Type_cover_shelf,
                IDMVariationTypes.RELEASE_CODE
            };

        #endregion

    }
    /// <summary>
    /// Preview images of the basic front shapes (A1, A5, A15, ...): PNG files named by the shape id
    /// in the Previews\FrontShapes folder of the sanitary database path, handed out Base64
    /// encoded. A shape without a preview file (or without an id) gives an empty string.
    /// </summary>
    internal class VBReferences
    {
        /// <summary>
        /// Created on the first read of Instance.
        /// </summary>
        private static VBReferences s_Instance;

        /// <summary>
        /// Caches Base64 text per front-shape id, with missing files stored as empty strings.
        /// Entries are never removed, so each id reaches the file system at most once per process.
        /// </summary>
        private readonly Dictionary<string, string> m_previews = new Dictionary<string, string>();

        public static VBReferences Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new VBReferences();
                }
                return s_Instance;
            }
        }

        public string GetPreviewBase64(string basicFrontShapeID)
        {
            // A null or empty id gives an empty string and is not cached.
            if (string.IsNullOrEmpty(basicFrontShapeID))
            {
                return string.Empty;
            }
            if (!m_previews.TryGetValue(basicFrontShapeID, out string preview))
            {
                // The path is built from the sanitary database folder setting, with the id as the
                // file name plus a .png extension.
                string path = System.IO.Path.Combine(Get.PritezaSettings.SaniDatabasePath, "Previews", "FrontShapes", basicFrontShapeID + ".png");
                // The whole file is read and Base64 encoded. A missing file yields an empty
                // string, which GetStylePreview treats as no preview and answers by trying its
                // next fallback.
                preview = System.IO.File.Exists(path) ? System.Convert.ToBase64String(System.IO.File.ReadAllBytes(path)) : string.Empty;
                m_previews[basicFrontShapeID] = preview;
            }
            return preview;
        }
    }
}
