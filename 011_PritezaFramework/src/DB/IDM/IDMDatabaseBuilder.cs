/*
 * Turns kitchen planning objects from manufacturer databases into 3D geometry, model and preview
 * file paths, default mounting heights and positions for built-in appliances, all through one
 * lazily created shared instance. BuildGeometry first fills in missing variation properties. It
 * then sends plinths, worktops, recess elements and ceiling fillers to IDMGeometryBuilder, loads
 * stored .VeltaZa models for sinks, fittings and some electrical appliances through
 * GetPathToGeometry and LoadDatabase3DObject, and builds everything else procedurally. Thumbnails
 * are looked up in order: a per-product PNG under the database's Objects folder, then a generic
 * system image, then the Previews folder. Mounting heights come from the first IDM base cabinet in
 * Get.CurRoom, with fixed fallbacks when there is none, so results change as the room changes.
 * Appliance offsets come from walking the parent's front division cells up to the chosen recess
 * cell.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.DB.IDM
{
    /// <summary>
    /// Acts as both the IDM database builder and an external manager. Most geometry and dimension
    /// work is forwarded to the IDMGeometryBuilder singleton, while path lookup, preview choice and
    /// mounting rules are handled here.
    /// </summary>
    public class IDMDatabaseBuilder : IIDMDbBuilder, Priteza.Datamodel.ExternalManagment.IExternalManager
    {
        /// <summary>
        /// Compared with the URL of the current user's skin in GetDefaultSystemIDMObjectPreview; on
        /// a match, default previews come from the Dark folder instead of default.
        /// </summary>
        public static readonly string DARK_THEME_KEY = "Dark";
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static IDMDatabaseBuilder _instance = (IDMDatabaseBuilder)null;

        /// <summary>
        /// Mounting height returned for base cabinets, tall cabinets, working tables and non-veneer
        /// front elements. It is also the fallback plinth height when no brand variation value is
        /// found.
        /// </summary>
        public double DefaultBaseCabinetMounting { get; set; } = 100;

        public IDMWorktopConnectionTypes WorktopConnectionType { get; set; } = IDMWorktopConnectionTypes.None;

        public bool CanGenerateRecessElement { get; set; } = true;

        public bool CanGenerateCeilingFiller { get; set; } = true;

        /// <summary>
        /// The constructor is protected, so outside code reaches the shared object through Instance
        /// and never creates its own.
        /// </summary>
        protected IDMDatabaseBuilder()
        {
        }

        /// <summary>
        /// Creates the builder on first access and returns that same object on every later call.
        /// </summary>
        public static IDMDatabaseBuilder Instance
        {
            get
            {
                if (IDMDatabaseBuilder._instance == null)
                    IDMDatabaseBuilder._instance = new IDMDatabaseBuilder();
                return IDMDatabaseBuilder._instance;
            }
        }

        /// <summary>
        /// Builds &lt;SaniDatabasePath&gt;/&lt;database ID&gt;\Logo.jpg without checking that the
        /// file exists, so callers must handle a missing logo themselves.
        /// </summary>
        public string GetBrandLogoFileName(IDMDatabaseInfo dbInfo)
        {
            return Path.Combine(Get.PritezaSettings.SaniDatabasePath, dbInfo.ID) + "\\Logo.jpg";
        }

        /// <summary>
        /// Asks the IDMDbManager singleton for the manufacturer manager of the given database and
        /// returns it through the IIDMDatabaseManager interface.
        /// </summary>
        public IIDMDatabaseManager GetIDMDatabaseManager(IDMDatabaseInfo dbInfo)
        {
            return (IIDMDatabaseManager)IDMDbManager.Instance.GetManufacturerDBManager(dbInfo);
        }

        /// <summary>
        /// Same lookup as the overload above, but keyed by the brand ID string instead of a
        /// database info object.
        /// </summary>
        public IIDMDatabaseManager GetIDMDatabaseManager(string brandID)
        {
            return (IIDMDatabaseManager)IDMDbManager.Instance.GetManufacturerDBManager(brandID);
        }

        /// <summary>
        /// Every path out of this method assigns transformableParts. Only the final procedural
        /// build can return parts; the special-type and stored-model paths set it to null. The
        /// order of the checks matters: a plinth is never treated as an appliance, and a sink whose
        /// stored model is missing falls through to the procedural build.
        /// </summary>
        public Object3D BuildGeometry(IDMObject idmObject, out List<TransformableObject3DPart> transformableParts)
        {
            // With no manager for the object's database, nothing can be built, so the method
            // returns null geometry and null parts.
            IDMManufacturerDBManager manufacturerDbManager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.DatabaseInfo);
            if (manufacturerDbManager == null)
            {
                transformableParts = (List<TransformableObject3DPart>)null;
                return (Object3D)null;
            }
            // An object that is missing from its database, and is not an equipment proxy, is built
            // only if it still has a BasicProfile to describe its shape; otherwise the method
            // stops here with null.
            if (manufacturerDbManager?.GetIDMObject(idmObject.ID) == null && !(idmObject is IDMEquipmentProxy))
            {
                transformableParts = (List<TransformableObject3DPart>)null;
                if (idmObject.BasicProfile == null)
                    return (Object3D)null;
            }
            // The variation layer for the object's own base type is tried first. If there is none,
            // the brand's Undefyned layer is used as a general fallback, unless the type is
            // already Undefyned.
            IDMVariationPropertiesLayer variationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new IDMSanitaryDatabase(idmObject.DatabaseInfo), idmObject.BaseType);
            if (variationPropertiesLayer == null && idmObject.BaseType != IDMTypeKeys.Undefyned)
                variationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new IDMSanitaryDatabase(idmObject.DatabaseInfo), IDMTypeKeys.Undefyned);
            // Defaults are applied only when the object has no variation properties yet, so values
            // that are already set are never replaced.
            if (idmObject.IsVariarionPropertiesEpmty() && variationPropertiesLayer != null)
                idmObject.SetVariarionProperties(variationPropertiesLayer.Variations);
            // Plinths, worktops, recess elements and ceiling fillers each have their own builder
            // method and never produce transformable parts.
            if (idmObject is IDMPlinthObject)
            {
                IDMPlinthObject source = idmObject as IDMPlinthObject;
                transformableParts = (List<TransformableObject3DPart>)null;
                return IDMGeometryBuilder.Instance.BuildObjectPlinthBlind(source);
            }
            if (idmObject is IDMWorktopObject)
            {
                IDMWorktopObject source = idmObject as IDMWorktopObject;
                transformableParts = (List<TransformableObject3DPart>)null;
                return IDMGeometryBuilder.Instance.BuildObjectWorktop(source);
            }
            if (idmObject is IDMRecessElementObject)
            {
                IDMRecessElementObject source = idmObject as IDMRecessElementObject;
                transformableParts = (List<TransformableObject3DPart>)null;
                return IDMGeometryBuilder.Instance.BuildRecessElement(source);
            }
            if (idmObject is IDMCeilingFiller)
            {
                IDMCeilingFiller source = idmObject as IDMCeilingFiller;
                transformableParts = (List<TransformableObject3DPart>)null;
                return IDMGeometryBuilder.Instance.BuildCeilingFiller(source);
            }
            // Sinks and fittings use a stored model when one loads. If no model is found, control
            // skips the appliance branch and reaches the procedural BuildObject at the end.
            if (idmObject.BaseType == IDMTypeKeys.Sink || idmObject.BaseType == IDMTypeKeys.Fitting)
            {
                transformableParts = (List<TransformableObject3DPart>)null;
                Object3D database3Dobject = this.LoadDatabase3DObject(idmObject);
                // The loaded model becomes the object's geometry, and its bounding-box maxima are
                // written back as shape parameters: X goes to "b", Z to "h" and Y to "t". For
                // example, a model whose box reaches X=600, Z=850 and Y=560 sets b=600, h=850 and
                // t=560.
                if (database3Dobject != null)
                {
                    idmObject.SetGeometry(database3Dobject);
                    BoundingBox boundingBox = database3Dobject.CalculateBoundingBox();
                    idmObject.BasicProfile.SetShapeParameters("b", boundingBox.MaxX, false);
                    idmObject.BasicProfile.SetShapeParameters("h", boundingBox.MaxZ, false);
                    idmObject.BasicProfile.SetShapeParameters("t", boundingBox.MaxY, false);
                    return database3Dobject;
                }
            }
            else if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
      {
        IDMEquipmentTypes.Hob,
        IDMEquipmentTypes.Ceramic_hob,
        IDMEquipmentTypes.Oven,
        IDMEquipmentTypes.Steam_cooker,
        IDMEquipmentTypes.Fridge,
        IDMEquipmentTypes.Fridge__freezer_combination,
        IDMEquipmentTypes.Extractor_hood,
        IDMEquipmentTypes.Extractor,
        IDMEquipmentTypes.Microwave,
        IDMEquipmentTypes.Oven_Microwave_combination
      }))
            {
                // This branch is reached only for an electrical appliance that has at least one of
                // the listed equipment types. Each of those types has a matching folder in
                // GetPathToGeometry, and the same bounding-box write-back is applied when the
                // model loads.
                transformableParts = (List<TransformableObject3DPart>)null;
                Object3D database3Dobject = this.LoadDatabase3DObject(idmObject);
                if (database3Dobject != null)
                {
                    idmObject.SetGeometry(database3Dobject);
                    BoundingBox boundingBox = database3Dobject.CalculateBoundingBox();
                    idmObject.BasicProfile.SetShapeParameters("b", boundingBox.MaxX, false);
                    idmObject.BasicProfile.SetShapeParameters("h", boundingBox.MaxZ, false);
                    idmObject.BasicProfile.SetShapeParameters("t", boundingBox.MaxY, false);
                    return database3Dobject;
                }
            }
            // Fallback for every remaining object, and for any sink, fitting or listed appliance
            // whose stored model could not be loaded.
            return IDMGeometryBuilder.Instance.BuildObject(idmObject, out transformableParts);
        }

        /// <summary>
        /// Model path is &lt;database&gt;/Objects/&lt;category&gt;/&lt;OrderNumber&gt;.VeltaZa,
        /// chosen by the first matching equipment check. Other types return an empty string, which
        /// File.Exists rejects.
        /// </summary>
        public string GetPathToGeometry(IDMObject idmObject)
        {
            // Stays empty for base types that match no branch below. An empty path fails
            // File.Exists in LoadDatabase3DObject, which then returns null.
            string geometryPath = string.Empty;
            string extension = ".VeltaZa";
            string databasePath = Path.Combine(Get.PritezaSettings.SaniDatabasePath, idmObject.ProductGroup.Series.DatabaseInfo.ID);
            // The checks are tried in a fixed order and the first match wins. An appliance that
            // has both Hob and Oven equipment gets a path under Hob, and one with an extractor and
            // a hob gets a path under ExtractorHood.
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
      {
        IDMEquipmentTypes.Extractor_hood,
        IDMEquipmentTypes.Extractor
      }))
            {
                geometryPath = idmObject.OrderNumber + extension;
                geometryPath = Path.Combine(databasePath, "Objects", "ExtractorHood", geometryPath);
                return geometryPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
      {
        IDMEquipmentTypes.Hob,
        IDMEquipmentTypes.Ceramic_hob
      }))
            {
                geometryPath = idmObject.OrderNumber + extension;
                geometryPath = Path.Combine(databasePath, "Objects", "Hob", geometryPath);
                return geometryPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && (idmObject.HasEquipment(IDMEquipmentTypes.Oven) || idmObject.HasEquipment(IDMEquipmentTypes.Steam_cooker)))
            {
                geometryPath = idmObject.OrderNumber + extension;
                geometryPath = Path.Combine(databasePath, "Objects", "Oven", geometryPath);
                return geometryPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && (idmObject.HasEquipment(IDMEquipmentTypes.Microwave) || idmObject.HasEquipment(IDMEquipmentTypes.Oven_Microwave_combination)))
            {
                geometryPath = idmObject.OrderNumber + extension;
                geometryPath = Path.Combine(databasePath, "Objects", "Microwave", geometryPath);
                return geometryPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && (idmObject.HasEquipment(IDMEquipmentTypes.Fridge) || idmObject.HasEquipment(IDMEquipmentTypes.Fridge__freezer_combination)))
            {
                geometryPath = idmObject.OrderNumber + extension;
                geometryPath = Path.Combine(databasePath, "Objects", "Fridges", geometryPath);
                return geometryPath;
            }
            // For sinks and fittings the file name is still built from the order number, but the
            // folder is Armature for a fitting and Sink for a sink.
            if (idmObject.BaseType == IDMTypeKeys.Sink || idmObject.BaseType == IDMTypeKeys.Fitting)
            {
                geometryPath = idmObject.OrderNumber + extension;
                // A proxy takes the order number of the object it wraps. If OriginalIDMObject is
                // null, the null-conditional gives null, and concatenating null with the extension
                // leaves just ".VeltaZa" as the file name.
                if (idmObject is IDMEquipmentProxy)
                    geometryPath = (idmObject as IDMEquipmentProxy).OriginalIDMObject?.OrderNumber + extension;
                if (idmObject.BaseType == IDMTypeKeys.Fitting)
                    geometryPath = Path.Combine(databasePath, "Objects", "Armature", geometryPath);
                else if (idmObject.BaseType == IDMTypeKeys.Sink)
                    geometryPath = Path.Combine(databasePath, "Objects", "Sink", geometryPath);
            }
            return geometryPath;
        }

        /// <summary>
        /// Loads the per-product .VeltaZa model for the object. Sink sockets and fitting pins are
        /// copied from the loaded file onto the object as a side effect of loading.
        /// </summary>
        public Object3D LoadDatabase3DObject(IDMObject idmObject)
        {
            string path = GetPathToGeometry(idmObject);
            // A missing file, or the empty path returned for unsupported types, gives null without
            // attempting a load.
            if (!File.Exists(path))
                return (Object3D)null;
            try
            {
                // Only the sanitary object of the first room object in the file is used. Any step
                // that yields null makes the whole chain null.
                ISanitary sanitary = GroupObjectUtil.LoadVeltaZaFile(path, false)?.RoomObjects?.FirstOrDefault<RoomObject>()?.SanitaryObject;
                // Sockets are copied only when the file actually has some and the object is an
                // IDMSinkObject. Any exception in this block, including one raised by reading from
                // a null sanitary object, ends in the catch and returns null.
                if (idmObject.BaseType == IDMTypeKeys.Sink && sanitary.Sockets.Any<Socket>() && idmObject is IDMSinkObject)
                    (idmObject as IDMSinkObject).Sockets = sanitary.Sockets;
                if (idmObject.BaseType == IDMTypeKeys.Fitting && idmObject is IDMArmatureObject)
                    (idmObject as IDMArmatureObject).Pin = sanitary.Pin;
                // Returns the sanitary object's cached static geometry, or null when no sanitary
                // object was found.
                return sanitary?.GetCachedSataticGeometry();
            }
            catch (Exception ex)
            {
                return (Object3D)null;
            }
        }

        /// <summary>
        /// Works like LoadDatabase3DObject, but the model is a generic kitchen file chosen by the
        /// objectType key rather than by the product's order number.
        /// </summary>
        public Object3D LoadDefault3DObject(IDMObject idmObject, string objectType)
        {
            // A null or empty objectType gives an empty path, which fails File.Exists below.
            string path = this.GetPathToGeneralObject(objectType);
            if (!File.Exists(path))
                return (Object3D)null;
            try
            {
                ISanitary sanitary = GroupObjectUtil.LoadVeltaZaFile(path, false)?.RoomObjects?.FirstOrDefault<RoomObject>()?.SanitaryObject;
                if (idmObject.BaseType == IDMTypeKeys.Sink && sanitary.Sockets.Any<Socket>() && idmObject is IDMSinkObject)
                    (idmObject as IDMSinkObject).Sockets = sanitary.Sockets;
                if (idmObject.BaseType == IDMTypeKeys.Fitting && idmObject is IDMArmatureObject)
                    (idmObject as IDMArmatureObject).Pin = sanitary.Pin;
                return sanitary?.GetCachedSataticGeometry();
            }
            catch (Exception ex)
            {
                return (Object3D)null;
            }
        }

        /// <summary>
        /// Maps a type key to a fixed file under &lt;PritezaDataPath&gt;\Kitchen. Matching is exact
        /// and case-sensitive.
        /// </summary>
        private string GetPathToGeneralObject(string objectType)
        {
            // Guard that makes LoadDefault3DObject return null when no type is given.
            if (string.IsNullOrEmpty(objectType))
                return string.Empty;
            // KitchenSink.VeltaZa is the starting value, so any non-empty key that matches none of
            // the tests below, such as "sink", resolves to it.
            string path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\KitchenSink.VeltaZa";
            if (objectType == "smallSink")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\smallSink.VeltaZa";
            if (objectType == "Sink43")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Sink43.VeltaZa";
            if (objectType == "Sink60")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Sink60.VeltaZa";
            else if (objectType == "Hob")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Hob.VeltaZa";
            else if (objectType == "ExtractorHood100")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\ExtractorHood100.VeltaZa";
            else if (objectType == "ExtractorHood60")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\ExtractorHood60.VeltaZa";
            else if (objectType == "ExtractorHood80")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\ExtractorHood80.VeltaZa";
            else if (objectType == "ExtractorHood90")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\ExtractorHood90.VeltaZa";
            else if (objectType == "Armature")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Armature.VeltaZa";
            else if (objectType == "Oven")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Oven.VeltaZa";
            else if (objectType == "Microwave")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Microwave.VeltaZa";
            else if (objectType == "Microwave45")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Microwave45.VeltaZa";
            else if (objectType == "Fridge")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Fridge.VeltaZa";
            else if (objectType == "FridgeFreestanding")
                path = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\FridgeFreestanding.VeltaZa";
            // Each recognised key changes the path exactly once, because the key can equal only
            // one of the compared strings.
            return path;
        }

        /// <summary>
        /// Builds an empty box of size w by t by h. The object's default system preview, looked up
        /// without forcing, is passed to it as the overriding preview.
        /// </summary>
        public Object3D BuildSystemBox(int w, int t, int h, IDMObject iDMObject)
        {
            // Goes through the shared Instance rather than this object. Since the constructor is
            // protected, both normally refer to the same singleton.
            string overridenPreview = IDMDatabaseBuilder.Instance.GetDefaultSystemIDMObjectPreview(iDMObject, false);
            return IDMCarcaseBasicShape.BuildEmptyObject(w, t, h, overridenPreview);
        }

        /// <summary>
        /// Picks a thumbnail in three steps: a product-specific PNG from the database's Objects
        /// folder, then a generic system image, then the Previews folder.
        /// </summary>
        public string GetThumbnailFileName(IDMObject idmObject)
        {
            // Without database info there is nowhere to look, so an empty string is returned.
            if (idmObject.ProductGroup.Series.DatabaseInfo == null)
                return string.Empty;
            // This result is non-null only when the matching PNG file actually exists on disk.
            string integratedIdmObjectPreview = this.GetIntegratedIDMObjectPreview(idmObject);
            if (!string.IsNullOrEmpty(integratedIdmObjectPreview))
                return integratedIdmObjectPreview;
            // Sinks, fittings, chimneys, general accessories, lighting and every electrical
            // appliance always get a system image here. For those types, a product without an
            // integrated preview never reaches the Previews folder.
            string systemIdmObjectPreview = this.GetDefaultSystemIDMObjectPreview(idmObject, false);
            if (!string.IsNullOrEmpty(systemIdmObjectPreview))
                return systemIdmObjectPreview;
            // Path.Combine ends with "Previews\", and the ID is appended directly after it. The
            // .png is used only if it exists; otherwise the .jpg path is returned even if that
            // file is absent too.
            string path = Path.Combine(Get.PritezaSettings.SaniDatabasePath, idmObject.ProductGroup.Series.DatabaseInfo.ID, "Previews\\") + idmObject.ID;
            if (File.Exists(path + ".png"))
                path += ".png";
            else
                path += ".jpg";
            return path;
        }

        /// <summary>
        /// Returns a path only when
        /// &lt;database&gt;/Objects/&lt;category&gt;/&lt;OrderNumber&gt;.png exists; otherwise
        /// returns null. The categories and their checking order match GetPathToGeometry.
        /// </summary>
        public string GetIntegratedIDMObjectPreview(IDMObject idmObject)
        {
            // A null object gives null, which GetThumbnailFileName treats as "no integrated
            // preview".
            if (idmObject == null)
                return null;
            string databasePath = Path.Combine(Get.PritezaSettings.SaniDatabasePath, idmObject.DatabaseInfo.ID);
            string previewPath = null;
            // Each appliance branch returns straight away, giving null when the file is missing so
            // the caller moves on to the next source.
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
      {
        IDMEquipmentTypes.Extractor_hood,
        IDMEquipmentTypes.Extractor
      }))
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "ExtractorHood", previewPath);
                if (!File.Exists(previewPath))
                    return null;
                return previewPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && (idmObject.HasEquipment(IDMEquipmentTypes.Hob) || idmObject.HasEquipment(IDMEquipmentTypes.Ceramic_hob)))
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "Hob", previewPath);
                if (!File.Exists(previewPath))
                    return null;
                return previewPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && (idmObject.HasEquipment(IDMEquipmentTypes.Oven) || idmObject.HasEquipment(IDMEquipmentTypes.Steam_cooker)))
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "Oven", previewPath);
                if (!File.Exists(previewPath))
                    return null;
                return previewPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && (idmObject.HasEquipment(IDMEquipmentTypes.Microwave) || idmObject.HasEquipment(IDMEquipmentTypes.Oven_Microwave_combination)))
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "Microwave", previewPath);
                if (!File.Exists(previewPath))
                    return null;
                return previewPath;
            }
            if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance && idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
      {
        IDMEquipmentTypes.Fridge,
        IDMEquipmentTypes.Fridge__freezer_combination
      }))
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "Fridges", previewPath);
                if (!File.Exists(previewPath))
                    return null;
                return previewPath;
            }
            // The sink and fitting branches return null for a missing file. Otherwise they fall
            // through to the shared return with the checked path.
            if (idmObject.BaseType == IDMTypeKeys.Sink)
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "Sink", previewPath);
                if (!File.Exists(previewPath))
                    return null;
            }
            else if (idmObject.BaseType == IDMTypeKeys.Fitting)
            {
                previewPath = idmObject.OrderNumber + ".png";
                previewPath = Path.Combine(databasePath, "Objects", "Armature", previewPath);
                if (!File.Exists(previewPath))
                    return null;
            }
            // Still null here for any base type that no branch above covered.
            return previewPath;
        }

        /// <summary>
        /// Returns a generic preview image path for the object's base type, or an empty string when
        /// no rule applies. For most cabinet-like types the generic image is used only when force
        /// is set, the object has no BasicProfile, or its CarcaseShapeNumber is "0". FrontElement
        /// ignores force; sinks, fittings, chimneys, accessories, lighting and appliances ignore
        /// all three.
        /// </summary>
        public string GetDefaultSystemIDMObjectPreview(IDMObject idmObject, bool force = false)
        {
            string path = string.Empty;
            // The default folder path ends in a backslash while the Dark folder is built with
            // Path.Combine. Both work as the first argument to the Path.Combine calls below.
            string str = Get.PritezaSettings.PritezaDataPath + "\\Kitchen\\Preview\\default\\";
            // Theme selection: when the current skin's URL equals DARK_THEME_KEY, the images come
            // from the Dark folder.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == IDMDatabaseBuilder.DARK_THEME_KEY)
                str = Path.Combine(Get.PritezaSettings.PritezaDataPath, "Kitchen", "Preview", "Dark");
            // The else-if chain is tested in order and the first match sets the path.
            // Miscellaneous and Opening share Miscellaneous.png, WallCabinet and WorktopTopCabinet
            // share WallCabinet.png, and both gallery shelf types share GalleryShelf.png.
            if (idmObject.BaseType == IDMTypeKeys.GeneralAccesories)
                path = Path.Combine(str, "GeneralAccesories.png");
            else if (idmObject.BaseType == IDMTypeKeys.Miscellaneous && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "Miscellaneous.png");
            else if (idmObject.BaseType == IDMTypeKeys.Opening && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "Miscellaneous.png");
            else if (idmObject.BaseType == IDMTypeKeys.Chimney)
                path = Path.Combine(str, "Chimney.png");
            else if (idmObject.BaseType == IDMTypeKeys.Sink)
                path = Path.Combine(str, "Sink.png");
            else if (idmObject.BaseType == IDMTypeKeys.Fitting)
                path = Path.Combine(str, "Fitting.png");
            else if (idmObject.BaseType == IDMTypeKeys.BaseCabinet && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "BaseCabinet.png");
            else if (idmObject.BaseType == IDMTypeKeys.WallCabinet && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "WallCabinet.png");
            else if (idmObject.BaseType == IDMTypeKeys.WorktopTopCabinet && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "WallCabinet.png");
            else if (idmObject.BaseType == IDMTypeKeys.TallCabinet && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "TallCabinet.png");
            else if (idmObject.BaseType == IDMTypeKeys.FrontElement && (idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "FrontElement.png");
            else if (idmObject.BaseType == IDMTypeKeys.Worktop && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "worktop.png");
            else if (idmObject.BaseType == IDMTypeKeys.PlinthBlind && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "plinth.png");
            else if (idmObject.BaseType == IDMTypeKeys.RecessElements && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "RecessElements.png");
            else if (idmObject.BaseType == IDMTypeKeys.WorktopUpstandProfile && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "WorktopUpstandProfile.png");
            else if (idmObject.BaseType == IDMTypeKeys.GalleryShelf_Canopy && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "GalleryShelf.png");
            else if (idmObject.BaseType == IDMTypeKeys.GalleryShelf_Over_shelf && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "GalleryShelf.png");
            else if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance)
            {
                // Equipment is tested in this fixed order and the first match decides the image.
                // An appliance with both a Fridge and a Hob shows Fridge.png. If none of the
                // listed equipment is present, the appliance still gets the generic
                // ElectricalAppliance.png.
                if (idmObject.HasEquipment(IDMEquipmentTypes.Extractor_hood))
                    path = Path.Combine(str, "Electric", "extractor_hood.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Extractor))
                    path = Path.Combine(str, "Electric", "extractor_hood.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Freezer))
                    path = Path.Combine(str, "Electric", "freezer.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Fridge))
                    path = Path.Combine(str, "Electric", "Fridge.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Fridge__freezer_combination))
                    path = Path.Combine(str, "Electric", "Fridge_Freezer.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Hob))
                    path = Path.Combine(str, "Electric", "Hob.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Ceramic_hob))
                    path = Path.Combine(str, "Electric", "Hob.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Oven__Warming))
                    path = Path.Combine(str, "Electric", "oven.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Oven))
                    path = Path.Combine(str, "Electric", "oven.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Microwave))
                    path = Path.Combine(str, "Electric", "Microwave.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Oven_Microwave_combination))
                    path = Path.Combine(str, "Electric", "oven-microwave.png");
                else if (idmObject.HasEquipment(IDMEquipmentTypes.Dishwasher))
                    path = Path.Combine(str, "Electric", "Dishwasher.png");
                else
                    path = Path.Combine(str, "ElectricalAppliance.png");
            }
            else if (idmObject.BaseType == IDMTypeKeys.Lighting)
                path = Path.Combine(str, "Lighting.png");
            else if (idmObject.BaseType == IDMTypeKeys.LightPelmet && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "LightPelmet.png");
            else if (idmObject.BaseType == IDMTypeKeys.CeilingFiller && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "CeilingFiller.png");
            else if (idmObject.BaseType == IDMTypeKeys.CorniceProfile && (force || idmObject.BasicProfile == null || idmObject.CarcaseShapeNumber == "0"))
                path = Path.Combine(str, "CorniceProfile.png");
            // An empty string means "no system preview" to GetThumbnailFileName and
            // BuildSystemBox.
            return path;
        }

        /// <summary>
        /// Forwards the numeric type key to IDMStringHelper to get its display name.
        /// </summary>
        public string GetTypeKeyName(uint typeKeyid)
        {
            return IDMStringHelper.GetTypeKeyName(typeKeyid);
        }

        /// <summary>
        /// Returns the default height at which an object of the given base type is placed. Many
        /// values are built from DefaultWallCabinetMounting and GetDefaultAppliancesMounting, which
        /// depend on the first base cabinet in the current room. Base types not listed, such as
        /// Lighting, keep 0.0.
        /// </summary>
        public double GetMountingHeight(IDMObject idmObject)
        {
            // Worked with the no-base-cabinet fallbacks of 1494 for wall mounting and 896 for
            // appliances: a wall panel gets 1494 - 279.5 = 1214.5, a cornice profile gets 1494 +
            // 559 = 2053, and a fitting gets 896 - 2 = 894.
            double mountingHeight = 0.0;
            // Base cabinets, tall cabinets and working tables share DefaultBaseCabinetMounting. A
            // front element uses it too, unless its appearance is VeneerList, in which case it
            // gets 0. A worktop is fixed at 800, and a ceiling filler sits at wall mounting plus
            // the wall cabinet height found in the room.
            if (idmObject.BaseType == IDMTypeKeys.BaseCabinet)
                mountingHeight = this.DefaultBaseCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.TallCabinet)
                mountingHeight = this.DefaultBaseCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.WorkingTable)
                mountingHeight = this.DefaultBaseCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.WallCabinet)
                mountingHeight = this.DefaultWallCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.WorktopTopCabinet)
                mountingHeight = this.GetDefaultAppliancesMounting();
            else if (idmObject.BaseType == IDMTypeKeys.FrontElement)
                mountingHeight = idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.VeneerList ? 0.0 : this.DefaultBaseCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.CeilingFiller)
                mountingHeight = this.DefaultWallCabinetMounting + this.GetWallCabinetHeightInRoom();
            else if (idmObject.BaseType == IDMTypeKeys.Chimney)
                mountingHeight = this.DefaultWallCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.Worktop)
                mountingHeight = 800.0;
            else if (idmObject.BaseType == IDMTypeKeys.RecessElements)
                mountingHeight = this.GetDefaultAppliancesMounting();
            else if (idmObject.BaseType == IDMTypeKeys.WorktopUpstandProfile)
                mountingHeight = this.GetDefaultAppliancesMounting();
            else if (idmObject.BaseType == IDMTypeKeys.LightPelmet)
                mountingHeight = this.DefaultWallCabinetMounting;
            else if (idmObject.BaseType == IDMTypeKeys.WallPanel)
                mountingHeight = this.DefaultWallCabinetMounting - 279.5;
            else if (idmObject.BaseType == IDMTypeKeys.CorniceProfile)
                mountingHeight = this.DefaultWallCabinetMounting + 559.0;
            else if (idmObject.BaseType == IDMTypeKeys.ElectricalAppliance)
            {
                // Hoods and extractors hang at wall-cabinet height. A hob is lowered by 559 and by
                // a quarter of its own height; with the 1494 fallback and a 40-high hob this gives
                // 1494 - 559 - 10 = 925. Other appliances keep 0.
                if (idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
        {
          IDMEquipmentTypes.Extractor_hood,
          IDMEquipmentTypes.Extractor
        }))
                    mountingHeight = this.DefaultWallCabinetMounting;
                else if (idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>()
        {
          IDMEquipmentTypes.Hob,
          IDMEquipmentTypes.Ceramic_hob
        }))
                    mountingHeight = this.DefaultWallCabinetMounting - 559.0 - idmObject.Height / 4.0;
            }
            else if (idmObject.BaseType == IDMTypeKeys.Sink)
            {
                // A sink's top is aligned to appliance height, so its own height is subtracted. An
                // IDMSinkObject adds its own armature correction, while any other sink adds 15.
                // For example, with the 896 fallback, a plain 200-high sink gets 896 - 200 + 15 =
                // 711.
                mountingHeight = this.GetDefaultAppliancesMounting() - idmObject.Height;
                if (idmObject is IDMSinkObject)
                    mountingHeight += (idmObject as IDMSinkObject).PositionCorectionForArmature;
                else
                    mountingHeight += 15.0;
            }
            else if (idmObject.BaseType == IDMTypeKeys.Fitting)
                mountingHeight = this.GetDefaultAppliancesMounting() - 2.0;
            // The same object can get a different value once cabinets are added to or removed from
            // the room.
            return mountingHeight;
        }

        /// <summary>
        /// Takes the plinth height from the parent's brand variation layer for Undefyned and uses
        /// DefaultBaseCabinetMounting when that value is unavailable.
        /// </summary>
        public double GetHeightOfPlinth(IDMObject idmObject)
        {
            // A parent with selected variations and database info is required before the brand
            // layers are looked up.
            if (idmObject?.Parent?.SelectedVariationIDs != null && idmObject.Parent.DatabaseInfo != null)
            {
                IDMBrandVariationPropertiesLayers propertiesLayers = IDMVariationManager.GetBrandVariationPropertiesLayers(idmObject.Parent.DatabaseInfo.ID);
                if (propertiesLayers != null && propertiesLayers.ContainsKey(IDMTypeKeys.Undefyned) && propertiesLayers[IDMTypeKeys.Undefyned].Variations != null)
                {
                    IDMVariationProperties variations = propertiesLayers[IDMTypeKeys.Undefyned].Variations;
                    int result;
                    // The value is used only when the key exists and parses as an integer. For
                    // example, "150" gives 150.0, while "150.5" fails TryParse and falls through
                    // to the default.
                    if (variations.ContainsKey(402.ToString()) && int.TryParse(variations[402.ToString()], out result))
                        return (double)result;
                }
            }
            return this.DefaultBaseCabinetMounting;
        }

        /// <summary>
        /// Finds the worktop that belongs to the object and asks IDMCarcaseBasicShape for its
        /// height.
        /// </summary>
        public double GetHeightOfWorktop(IDMObject idmObject)
        {
            IDMWorktopObject source = null;
            // Base cabinets and front elements with children use their Main worktop child, and a
            // worktop object uses itself. Every other case passes null to GetWorktopHeight.
            if (idmObject.Children.Count > 0 && (idmObject.BaseType == IDMTypeKeys.BaseCabinet || idmObject.BaseType == IDMTypeKeys.FrontElement))
                source = IDMDatabaseBuilder.GetWorktop(idmObject, IDMWorktopObject.WorktopTypes.Main);
            else if (idmObject is IDMWorktopObject)
                source = idmObject as IDMWorktopObject;
            return IDMCarcaseBasicShape.GetWorktopHeight(source);
        }

        /// <summary>
        /// Returns the first child that is a worktop of the requested type, or null when the parent
        /// is null or has no such child.
        /// </summary>
        public static IDMWorktopObject GetWorktop(IDMObject parent, IDMWorktopObject.WorktopTypes worktopType = IDMWorktopObject.WorktopTypes.Main)
        {
            if (parent == null)
                return null;
            foreach (IDMObject child in parent.Children)
            {
                if (child is IDMWorktopObject && ((IDMWorktopObject)child).WorktopType == worktopType)
                    return (IDMWorktopObject)child;
            }
            return null;
        }

        /// <summary>
        /// Chooses the worktop for the left or right side of the parent. Side worktops are
        /// considered only when worktop connection is enabled for the parent; otherwise the Main
        /// worktop is always returned.
        /// </summary>
        public static IDMWorktopObject GetWorktop(IDMObject parent, bool left)
        {
            if (!IDMWorktopObject.EnabledWorktopConnection(parent))
                return IDMDatabaseBuilder.GetWorktop(parent);
            // On a right-shaped construction, left maps to Main and right maps to SideRight.
            // Otherwise, left maps to SideLeft and right maps to Main.
            bool rightShape = IDMCarcaseBasicShape.IsRightShape(parent.CONSTRUCTION_ID);
            return left ? (rightShape ? IDMDatabaseBuilder.GetWorktop(parent) : IDMDatabaseBuilder.GetWorktop(parent, IDMWorktopObject.WorktopTypes.SideLeft)) : (rightShape ? IDMDatabaseBuilder.GetWorktop(parent, IDMWorktopObject.WorktopTypes.SideRight) : IDMDatabaseBuilder.GetWorktop(parent));
        }

        /// <summary>
        /// Connectors come only from plinths; any other object returns null.
        /// </summary>
        public Priteza.Datamodel.Architect.Connectors.AbstractConnector GetConnector(IDMObject idmObject)
        {
            if (idmObject is IDMPlinthObject)
                return (Priteza.Datamodel.Architect.Connectors.AbstractConnector)IDMGeometryBuilder.Instance.GetPlinthConnector(idmObject as IDMPlinthObject);
            return null;
        }

        /// <summary>
        /// Wall-cabinet mounting height, derived from the first IDM base cabinet in the room: its
        /// default mounting height plus its height plus 39 plus 559. For example, a cabinet with
        /// mounting 100 and height 720 gives 100 + 720 + 39 + 559 = 1418. With no such cabinet the
        /// value is 1494.
        /// </summary>
        public double DefaultWallCabinetMounting
        {
            get
            {
                IDMObjectData validForAlgorithms = this.getValidWallCabinetForAlgorithms();
                return validForAlgorithms != null ? validForAlgorithms.GetDefaultMountingHeight(validForAlgorithms.Height) + validForAlgorithms.Height + 39.0 + 559.0 : 1494.0;
            }
        }

        /// <summary>
        /// Scans the current room's objects in order and returns the data of the first IDM object
        /// whose base type is BaseCabinet. Returns null when there is no room, no object list, or
        /// no match.
        /// </summary>
        private IDMObjectData getValidWallCabinetForAlgorithms()
        {
            if (Get.CurRoom == null || Get.CurRoom.RoomObjects == null)
                return null;
            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                // Non-IDM sanitary objects are skipped before asking for IDM data.
                if (roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                {
                    IDMObjectData idmObjectData = roomObject.SanitaryObject?.GetIDMObjectData();
                    if (idmObjectData != null && idmObjectData.IDMObject.BaseType == IDMTypeKeys.BaseCabinet)
                        return idmObjectData;
                }
            }
            return null;
        }

        /// <summary>
        /// Height of the top of the worktop on the first base cabinet: its mounting height plus its
        /// height plus its worktop height. For example, 100 + 720 + 40 = 860. With no base cabinet
        /// in the room the value is 896.
        /// </summary>
        private double GetDefaultAppliancesMounting()
        {
            IDMObjectData validForAlgorithms = this.getValidWallCabinetForAlgorithms();
            return validForAlgorithms != null ? validForAlgorithms.GetDefaultMountingHeight(validForAlgorithms.Height) + validForAlgorithms.Height + this.GetHeightOfWorktop(validForAlgorithms.IDMObject) : 896.0;
        }

        /// <summary>
        /// Copies the current room's objects into a new list and hands it to IDMUtils to measure
        /// the wall cabinet height.
        /// </summary>
        public double GetWallCabinetHeightInRoom()
        {
            return IDMUtils.GetWallCabinetsHeight(new List<RoomObject>((IEnumerable<RoomObject>)Get.CurRoom.RoomObjects));
        }

        /// <summary>
        /// Picks the longest recess cell in the parent's front division. See
        /// GetIntegratedPositionInfo for the offset rules.
        /// </summary>
        public (double Width, double Height) GetOvenMountingInfo(IDMObject idmObject)
        {
            return this.GetIntegratedPositionInfo(idmObject, "Oven");
        }

        /// <summary>
        /// Picks the shortest recess cell when there is more than one, and adds 6 to the offset
        /// instead of 4.
        /// </summary>
        public (double Width, double Height) GetMicrowaveMountingInfo(IDMObject idmObject)
        {
            return this.GetIntegratedPositionInfo(idmObject, "Microwave");
        }

        /// <summary>
        /// The first item of the returned pair is the offset from the start of the front division
        /// to the chosen cell plus 16; the second is that cell's length. Only the first front
        /// division of the first front group of the parent is read.
        /// </summary>
        public (double Width, double Height) GetFridgeMountingInfo(IDMObject idmObject)
        {
            double offset = 0.0;
            double chosenLength = 0.0;
            // If the parent has no front division, the method returns (0, 0) and skips the 16 that
            // is added at the end of the block.
            IDMFrontDivision frontDivision = IDMCarcaseBasicShape.GetObjectFrontDivisions(idmObject.Parent)?.FRONT_GROUP?.FirstOrDefault<IDMFrontGroup>()?.FRONT_DIVISION?.FirstOrDefault<IDMFrontDivision>();
            if (frontDivision != null)
            {
                // ToDictionary throws on duplicate keys, so every front cell number, and every
                // parsed division's cell number, must be unique and non-null.
                Dictionary<string, IDMFrontCell> cellsByNumber = frontDivision.FRONT_CELL.ToDictionary<IDMFrontCell, string>(a => a.FRONT_CELL_NO.ToString());
                List<IdmDivision> source = IDMCarcaseBasicShape.ParseFrontDivisions(frontDivision.FRONT_DIVISION_DEF, 'Z');
                Dictionary<string, IdmDivision> lookUpCellDivision = source.ToDictionary<IdmDivision, string>(a => a.CellNumber);
                // Candidates are cells of type Recess_Without_Blind, which are the openings where
                // the appliance sits.
                List<IDMFrontCell> insideCells = frontDivision.FRONT_CELL.Where<IDMFrontCell>(a => a.FrontCellType == IDMFrontCellTypes.Recess_Without_Blind).ToList<IDMFrontCell>();
                string chosenKey = string.Empty;
                // The longest recess cell wins. Because the comparison is strict, the first cell
                // listed wins a tie.
                if (insideCells.Count > 0)
                {
                    chosenKey = insideCells[0].FRONT_CELL_NO.ToString();
                    double length = lookUpCellDivision[chosenKey].Length;
                    foreach (IDMFrontCell insideCell in insideCells)
                    {
                        string cellKey = insideCell.FRONT_CELL_NO.ToString();
                        double cellLength = lookUpCellDivision[insideCell.FRONT_CELL_NO.ToString()].Length;
                        if (cellLength > length)
                        {
                            chosenKey = cellKey;
                            length = cellLength;
                        }
                    }
                    chosenLength = length;
                }
                // The offset is the sum of the lengths of all divisions that come before the
                // chosen cell. For example, with divisions 200 (cell 1), 600 (cell 2, recess) and
                // 150 (cell 3, recess), cell 2 is chosen and the result is (200 + 16, 600) = (216,
                // 600).
                if (!string.IsNullOrEmpty(chosenKey))
                {
                    foreach (IdmDivision idmDivision in source)
                    {
                        if (idmDivision.CellNumber == chosenKey)
                            break;
                        offset += idmDivision.Length;
                    }
                }
                // Added whenever a front division exists, so a front with no recess cell returns
                // (16, 0).
                offset += 16.0;
            }
            return (offset, chosenLength);
        }

        /// <summary>
        /// Shared by the oven and microwave lookups. It returns the offset to the chosen recess
        /// cell and that cell's length, with brand-specific margins and a per-type extra added to
        /// the offset.
        /// </summary>
        private (double leftPosition, double mountingHeight) GetIntegratedPositionInfo(
          IDMObject idmObject,
          string type)
        {
            double offset = 0.0;
            double chosenLength = 0.0;
            IDMFrontDivision frontDivision = IDMCarcaseBasicShape.GetObjectFrontDivisions(idmObject.Parent)?.FRONT_GROUP?.FirstOrDefault<IDMFrontGroup>()?.FRONT_DIVISION?.FirstOrDefault<IDMFrontDivision>();
            if (frontDivision != null)
            {
                Dictionary<string, IDMFrontCell> cellsByNumber = frontDivision.FRONT_CELL.ToDictionary<IDMFrontCell, string>(a => a.FRONT_CELL_NO.ToString());
                List<IdmDivision> source = IDMCarcaseBasicShape.ParseFrontDivisions(frontDivision.FRONT_DIVISION_DEF, 'Z');
                // Divisions without a cell number are left out of the lookup, but the offset loop
                // below still adds their lengths.
                Dictionary<string, IdmDivision> lookUpCellDivision = source.Where<IdmDivision>(a => a.CellNumber != null).ToDictionary<IdmDivision, string>(a => a.CellNumber);
                List<IDMFrontCell> insideCells = frontDivision.FRONT_CELL.Where<IDMFrontCell>(a => a.FrontCellType == IDMFrontCellTypes.Recess_Without_Blind).ToList<IDMFrontCell>();
                string chosenKey = string.Empty;
                // A single recess cell is taken as it is, whatever the type.
                if (insideCells.Count == 1)
                {
                    chosenKey = insideCells[0].FRONT_CELL_NO.ToString();
                    chosenLength = lookUpCellDivision[chosenKey].Length;
                }
                else if (insideCells.Count > 1)
                {
                    // With several recess cells, "Oven" keeps the longest and "Microwave" the
                    // shortest; ties go to the earlier cell. For example, with divisions 150 (cell
                    // 1), 600 (cell 2, recess) and 380 (cell 3, recess) on a non-BURGER database,
                    // an oven gets (150 + 4, 600) = (154, 600) and a microwave gets (150 + 600 +
                    // 6, 380) = (756, 380). Any other type string keeps the first cell.
                    chosenKey = insideCells[0].FRONT_CELL_NO.ToString();
                    double bestLength = lookUpCellDivision[chosenKey].Length;
                    foreach (IDMFrontCell insideCell in insideCells)
                    {
                        string cellKey = insideCell.FRONT_CELL_NO.ToString();
                        double length = lookUpCellDivision[insideCell.FRONT_CELL_NO.ToString()].Length;
                        if (type == "Oven" && length > bestLength)
                        {
                            chosenKey = cellKey;
                            bestLength = length;
                        }
                        else if (type == "Microwave" && length < bestLength)
                        {
                            chosenKey = cellKey;
                            bestLength = length;
                        }
                    }
                    chosenLength = bestLength;
                }
                // The offset walks the divisions in order and stops at the chosen cell. With no
                // recess cell the key stays empty and no lengths are added.
                if (!string.IsNullOrEmpty(chosenKey))
                {
                    foreach (IdmDivision idmDivision in source)
                    {
                        if (idmDivision.CellNumber == chosenKey)
                            break;
                        offset += idmDivision.Length;
                        // For BURGER manufacturer databases, each division passed also adds the
                        // margins of its cell type, queried with 1.0 for both inputs. Cell "1"
                        // adds only its bottom margin; every other cell adds both bottom and top.
                        if (idmObject.ProductGroup.Series.DatabaseInfo.Is_BURGER_ManufacturerDB())
                        {
                            IDMFrontCell cell = cellsByNumber[idmDivision.CellNumber];
                            (double Top, double Bottom) cellMarginsTopBottomByType = IDMCarcaseBasicShape.GetCellMarginsTopBottomByType(1.0, 1.0, cell.FrontCellType);
                            offset = !(idmDivision.CellNumber == "1") ? offset + cellMarginsTopBottomByType.Bottom + cellMarginsTopBottomByType.Top : offset + cellMarginsTopBottomByType.Bottom;
                        }
                    }
                }
                // The type extra is added whenever the chosen cell is not "1", including when no
                // cell was chosen because the key is then empty.
                if (chosenKey != "1")
                {
                    if (type == "Oven")
                        offset += 4.0;
                    else if (type == "Microwave")
                        offset += 6.0;
                }
            }
            return (offset, chosenLength);
        }

        /// <summary>
        /// Uses the first recess cell without comparing lengths. The offset is the sum of the
        /// division lengths before that cell plus 16, and the second value is the cell's length.
        /// The keys must be unique, as in GetFridgeMountingInfo.
        /// </summary>
        public (double LocationZ, double Height) GetDishwasherMountingInfo(
          IDMObject idmObject)
        {
            double offset = 0.0;
            double chosenLength = 0.0;
            IDMFrontDivision frontDivision = IDMCarcaseBasicShape.GetObjectFrontDivisions(idmObject.Parent)?.FRONT_GROUP?.FirstOrDefault<IDMFrontGroup>()?.FRONT_DIVISION?.FirstOrDefault<IDMFrontDivision>();
            if (frontDivision != null)
            {
                Dictionary<string, IDMFrontCell> cellsByNumber = frontDivision.FRONT_CELL.ToDictionary<IDMFrontCell, string>(a => a.FRONT_CELL_NO.ToString());
                List<IdmDivision> source = IDMCarcaseBasicShape.ParseFrontDivisions(frontDivision.FRONT_DIVISION_DEF, 'Z');
                Dictionary<string, IdmDivision> lookUpCellDivision = source.ToDictionary<IdmDivision, string>(a => a.CellNumber);
                List<IDMFrontCell> insideCells = frontDivision.FRONT_CELL.Where<IDMFrontCell>(a => a.FrontCellType == IDMFrontCellTypes.Recess_Without_Blind).ToList<IDMFrontCell>();
                string chosenKey = string.Empty;
                // A dishwasher always takes the first recess cell in FRONT_CELL order, even when
                // longer ones exist.
                if (insideCells.Count > 0)
                {
                    chosenKey = insideCells[0].FRONT_CELL_NO.ToString();
                    chosenLength = lookUpCellDivision[chosenKey].Length;
                }
                if (!string.IsNullOrEmpty(chosenKey))
                {
                    foreach (IdmDivision idmDivision in source)
                    {
                        if (idmDivision.CellNumber == chosenKey)
                            break;
                        offset += idmDivision.Length;
                    }
                }
                // As with the fridge, 16 is added whenever a front division exists, so a front
                // with no recess cell returns (16, 0).
                offset += 16.0;
            }
            return (offset, chosenLength);
        }

        /// <summary>
        /// Forwards to IDMGeometryBuilder; right selects the right side's box, otherwise the left
        /// side's, under the given transform.
        /// </summary>
        public Priteza.Geom3D.Objects3d.BoundingBox GetBoundingBoxOfLeftOrRightSide(
          Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject,
          Matrix4D transform,
          bool right)
        {
            return IDMGeometryBuilder.Instance.GetBoundingBoxOfLeftOrRightSide(idmObject, transform, right);
        }

        /// <summary>
        /// A new IDMPriceBuilder is created for every call, so no pricing state is shared between
        /// calls.
        /// </summary>
        public double CalcutarePrice(IDMObject idmObject)
        {
            IDMPriceBuilder idmPriceBuilder = new IDMPriceBuilder();
            return idmPriceBuilder.CalculatePrice(idmObject);
        }

        /// <summary>
        /// This and the carcase dimension, range and side-thickness getters below forward unchanged
        /// to the IDMGeometryBuilder singleton.
        /// </summary>
        public double GetCarcaseWidth(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseWidth(idmObject);
        }

        public double GetCarcaseThickness(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseThickness(idmObject);
        }

        public double GetCarcaseHeight(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseHeight(idmObject);
        }

        public IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseThicknessRange(idmObject);
        }

        public IDMProfileShapeParameter GetCarcaseHeightRange(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseHeightRange(idmObject);
        }

        public IDMProfileShapeParameter GetCarcaseWidthRange(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseWidthRange(idmObject);
        }

        public double GetCarcaseThicknessLeft(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseThicknessLeft(idmObject);
        }

        public double GetCarcaseThicknessRight(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetCarcaseThicknessRight(idmObject);
        }

        /// <summary>
        /// Also forwarded to IDMGeometryBuilder; it supplies the basic profile used for the
        /// object's worktop.
        /// </summary>
        public IDMBasicProfile GetWorktopBasicProfile(IDMObject idmObject)
        {
            return IDMGeometryBuilder.Instance.GetWorktopBasicProfile(idmObject);
        }
    }
}
