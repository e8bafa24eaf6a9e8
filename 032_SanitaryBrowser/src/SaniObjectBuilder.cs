using System;
using System.Collections.Generic;
using System.IO;

using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Sani;

using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using ConnectionPoint = Priteza.Datamodel.Sani.ConnectionPoint;

using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{

	public class SaniObjectBuilder
	{
		/// <summary>
		/// Lookup tables shared by the conversion steps.
		/// </summary>
		internal static ImportContext CacheStore = new ImportContext();

		/// <summary>
		/// Determines whether this converter will "clone" the variation groups from the base object.
		/// </summary>
		public static bool CloneVariationGroups { get; set; }

		/// <summary>
		/// Resets the caches.
		/// Call before doing a series of objects conversions.
		/// </summary>
		public static void ClearCaches()
		{
			// Only the material tables are reset here; the per-object tables are cleared inside
			// CreateSaniObject for each conversion.
			CacheStore.MaterialIds.Clear();
			CacheStore.MaterialsById.Clear();
			CacheStore.MaterialGroupsByProperty.Clear();
			CacheStore.MaterialItemsById.Clear();
		}

		public static SaniObject CreateSaniObjectFromSanitary(SaniSeries series, ISanitary sanitary, bool convertDrametroObjectConnections = false)
		{
			var datamodel = sanitary as DrametroObjectData;
			// Only DRAMETRO-backed sanitaries can be converted; any other ISanitary gives null, and
			// the source object ID is always recorded on this path.
			return datamodel != null ? CreateSaniObject(series, datamodel.DrametroObject, convertDrametroObjectConnections, true) : null;
		}

		public static void CreateSaniObjectFromSeries(ISanitarySeries series, ISanitary sanitary, bool convertDrametroObjectConnections)
		{
			// Throws if the series is not a SaniSanitarySeries, and the created object is
			// discarded.
			CreateSaniObjectFromSanitary((series as SaniSanitarySeries).Series, sanitary, convertDrametroObjectConnections);
		}

		/// <summary>
		/// Creates a sanitary object from the DRAMETRO sanitary object.
		/// </summary>
		/// <param name="convertDrametroObjectConnections">True if want to convert the DRAMETRO object connections </param>
		/// <returns>SaniObject.</returns>
		public static SaniObject CreateSaniObject(SaniSeries series, DrametroObject drametroObject, bool convertDrametroObjectConnections = false, bool addSourceObjectData = false)
		{
			// Falls back to the ID so the description is never empty; the order number below falls
			// back the same way.
			string objectDescription = drametroObject.SceneObjectDescription;
			if (String.IsNullOrEmpty(objectDescription))
				objectDescription = drametroObject.ID;

			var id = drametroObject.ID;
			var orderNumber = drametroObject.OrderNumber;
			if (String.IsNullOrEmpty(orderNumber))
				orderNumber = id;

			// ID 0 and an empty name are placeholders; the real ObjectID is known only after
			// InsertSaniObject, and every later insert depends on it.
			var saniObject = new SaniObject(0, string.Empty, series, orderNumber, id, objectDescription, 0);

			// Convert the DRAMETRO to sanitary values.
			saniObject.MountingHeight = drametroObject.SceneObject.GeoObject.Einbauhoehe * 1000; // From m to mm.
			saniObject.MountingPivotLocation = drametroObject.SceneObject.GeoObject.Bezugshoehe;

			// A zero mounting height means none was set, so a default based on the object height
			// is used instead.
			if (saniObject.MountingHeight == 0)
				saniObject.MountingHeight = drametroObject.GetDefaultMountingHeight(drametroObject.SceneObject.MassZ);

			if (addSourceObjectData)
				saniObject.DrametroObjectID = drametroObject.BuildGlobalID();

			// Open a database.
			SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(series.DBInfo);
			try
			{
				dbManager.OpenConnection();

				// Make sure we use all connected parts.
				drametroObject.AllowAddConnectedPart = true;

				// Connected parts are cleared and then allowed so Build collects a fresh set for
				// this object; the finally block turns the flag back off even if the conversion
				// fails.
				drametroObject.ConnectedParts.Clear();

				// Build an object.
				var object3d = drametroObject.Build(true);

				var width = drametroObject.SceneObject.MassX;
				var depth = drametroObject.SceneObject.MassY;
				var height = drametroObject.SceneObject.MassZ;

				// If the object has a wrong size then calculate it manually.
				if (drametroObject.SceneObject.WrongSize)
				{
					// The bounding box of the built geometry replaces the stored dimensions when
					// they are flagged wrong.
					BoundingBox boundingBox = object3d.CalculateBoundingBox();
					width = boundingBox.SizeX;
					depth = boundingBox.SizeY;
					height = boundingBox.SizeZ;
				}

				// Use the sanitary units.
				saniObject.Width = width;
				saniObject.Height = height;
				// The sanitary model calls the Y dimension thickness.
				saniObject.Thickness = depth;

				var type = drametroObject.SceneObject.GeoObject.Type;
				saniObject.ObjectTypeID = Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance.ConvertDrametroTypeIDToSanitary(type);

				// Insert the object into a database.
				dbManager.InsertSaniObject(saniObject);

				// Clean up previous conversions
				CacheStore.PartsByTag.Clear();
				// These tables are per object and must be empty before CreateVariationGroups fills
				// them, or entries from the previous object would be mapped onto this one.
				CacheStore.PropertiesByName.Clear();
				CacheStore.PropertyItemMapsByName.Clear();
				CacheStore.PartsByConnection.Clear();

				// Create variation groups before we map the object parts and connection points to their variations.
				CreateVariationGroups(drametroObject);
				
				// Insert the object parts.
				PartExtractor.ExtractParts(dbManager, saniObject.ObjectID, object3d as Object3DGroup, CacheStore, null, false);

				// Transform to object3d
				AnimationPartExporter.ExportObjectParts(dbManager, saniObject.ObjectID, drametroObject.CachedTransformableParts, CacheStore, null);

				List<InternalObjectConnection> internalObjectConnections = null;

				if (convertDrametroObjectConnections)
					// Convert all internal object connections.
					internalObjectConnections = VariationConnector.BuildVariationConnections(dbManager, series, drametroObject, saniObject, CacheStore);

				List<ObjectPartGroup> objectGroups = null;

				// When cloning, the material group IDs inherited from the base object are dropped
				// so new groups are created.
				if (CloneVariationGroups)
				{
					// Ignore the ID map from the base object.
					CacheStore.MaterialGroupsByProperty.Clear();
				}

				// Generate the variation group database information from the variation groups in the object.
				objectGroups = SanitaryMaterialResolver.CommonConvert(dbManager, saniObject.ObjectID, drametroObject, CacheStore);

				// Every internal connection is tied to the first group; an empty group list would
				// throw here.
				if (internalObjectConnections != null && objectGroups != null)
				{
					// Associate the internal connection points with the variation groups.
					foreach (InternalObjectConnection connection in internalObjectConnections)
					{
						// Here we use the general variation group.
						connection.ObjectPartGroupID = objectGroups[0].ObjectPartGroupID;
						dbManager.UpdateInternalObjectConnection(connection);
					}
				}

				// Add all object connection information into the database.
				InsertObjectConnections(drametroObject, saniObject, dbManager);

				// Add a recommended price to the object.
				var recommendedPrice = drametroObject.GetRecommendedPrice();

				// Only a positive recommended price is stored, so zero or negative means no price
				// row.
				if (recommendedPrice > 0)
					dbManager.InsertPrice(saniObject.ObjectID, saniObject.OrderNumber, recommendedPrice, Currency.Default);

				// Copy off the thumbnail picture from the DRAMETRO object to the sanitaries database. 
				CopyThumbnail(drametroObject, saniObject);
			}
			finally
			{
				// Runs on every path, so the connection is closed even when a step throws.
				dbManager.CloseConnection();

				drametroObject.AllowAddConnectedPart = false;
			}

			return saniObject;
		}

		/// <summary>
		/// Create Variation groups for this object.
		/// </summary>
		private static void CreateVariationGroups(DrametroObject drametroObject)
		{
			// Get variation groups IDs
			foreach (VariationPropertyItem property in drametroObject.AllVariationsItems)
			{
				// Only properties with two or more values form variation groups; a single value is
				// no choice.
				var variationProperty = property.VariationProperty;

				// Multiple values
				if (variationProperty.Values.Count <= 1)
					continue;

				var variation = variationProperty as MaterialVariation;
				var version = variationProperty as OptionalBaugruppeVariation;

				// Save off the variation for the geometry group.
				if (variation != null)
				{
					// The first variation seen for a geometry group wins; later ones with the same
					// group are ignored, and its secondary chain is collected only then.
					if (!CacheStore.PropertiesByName.ContainsKey(variation.Geometriegruppe))
					{
						CacheStore.PropertiesByName.Add(variation.Geometriegruppe, variationProperty);

						// If exist then save off the associated material for later
						MaterialVariation material = variation.Secondary as MaterialVariation;
						if (material != null)
						{
							if (!CacheStore.PropertiesByName.ContainsKey(material.Geometriegruppe))
								CacheStore.PropertiesByName.Add(material.Geometriegruppe, material);

							foreach (MaterialVariation secondaryMaterial in GetSecondaryMaterials(material))
							{
								if (!CacheStore.PropertiesByName.ContainsKey(secondaryMaterial.Geometriegruppe))
									CacheStore.PropertiesByName.Add(secondaryMaterial.Geometriegruppe, secondaryMaterial);
							}
						}
					}
				}

				// Optional assemblies without a description are skipped, and the first value list
				// per version wins.
				if (version != null && version.Description != null &&
				    !CacheStore.PropertyItemMapsByName.ContainsKey(version.Version))
				{
					CacheStore.PropertyItemMapsByName.Add(version.Version, variationProperty.Values);
				}
			}
		}

		private static List<MaterialVariation> GetSecondaryMaterials(MaterialVariation baseMateriaVariation, int recursiveProtection = 0)
		{
			List<MaterialVariation> materialCollection = new List<MaterialVariation>();

			if (baseMateriaVariation.Secondary != null)
			{
				MaterialVariation variation = baseMateriaVariation.Secondary as MaterialVariation;
				
				// A secondary that is not a material ends the chain.
				if (variation == null)
					return materialCollection;

				materialCollection.Add(variation);

				// Caps the depth of the secondary chain, so a cyclic chain stops after about 257
				// entries instead of overflowing the stack.
				if (recursiveProtection > 256) 
					return materialCollection;

				recursiveProtection++;

				List<MaterialVariation> fromRecursiveORU = GetSecondaryMaterials(variation, recursiveProtection);
				materialCollection.AddRange(fromRecursiveORU);
			}

			return materialCollection;
		}

		/// <summary>
		/// Adds the DRAMETRO object connection connection to the sanitary object database.
		/// </summary>
		/// <param name="drametroObject">Drametro object.</param>
		/// <param name="sanitaryObject">Sanitary objec that acts as a container.</param>
		/// <param name="dBManager">Sanitary database manager that acts as a target.</param>
		public static void InsertObjectConnections(DrametroObject drametroObject, SaniObject sanitaryObject, SaniManufacturerDBManager dBManager)
		{
			foreach (Priteza.Datamodel.Drametro.Geo.Punkt point in drametroObject.CachedConnectionPoints)
			{
				// Points that are neither pin, socket nor sanitary connection point default to
				// plug.
				var type = ConnectionPointTypes.Pin;

				// Identify the connection type.
				switch (point)
				{
					case Priteza.Datamodel.Drametro.Geo.Pin _:
						type = ConnectionPointTypes.Pin;
						break;
					case Priteza.Datamodel.Drametro.Geo.Socket _:
						type = ConnectionPointTypes.Socket;
						break;
					default:
						var connectionPoint = point as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryConnectionPoint;
						if (connectionPoint != null)
							type = connectionPoint.ConnectionType;

						break;
				}

				// ID 0 lets the database assign the real ID on insert.
				var saniConnectionPoint = new ConnectionPoint(
					0, // Invalid ID.
					point.Location,
					point.OrtX,
					point.OrtZ,
					type);

				var saniObjectCon = new ObjectConnection(0, sanitaryObject.ObjectID, saniConnectionPoint, ObjectConnectionTypes.Sanitary);

				dBManager.InsertObjectConnection(saniObjectCon);
			}
		}

		/// <summary>
		/// Copies a DRAMETRO sanitary object picture that is displayed in the object tree control
		/// to the sanitary database specific main path.
		/// </summary>
		/// <param name="drametroObject">Source object.</param>
		/// <param name="saniObject">Destination database.</param>
		internal static void CopyThumbnail(DrametroObject drametroObject, SaniObject saniObject)
		{
			try
			{
				// Sanitary database directory + "Data/SANI_DB_XX/Previews//
				string saniPicturePath = GetPreviewPath(saniObject, drametroObject.SceneObject.ThumbnailFileName);

				string pathName = Path.GetDirectoryName(saniPicturePath);

				// Create a directory for the sanitary previews if they do not exist.
				if (!Directory.Exists(pathName))
					Directory.CreateDirectory(pathName);

				// An existing preview is deleted first because File.Copy without overwrite throws
				// when the target exists.
				if (File.Exists(saniPicturePath))
					File.Delete(saniPicturePath);
			
				// Scene object thumbnail file is the drametro object picture.
				File.Copy(drametroObject.SceneObject.ThumbnailFileName, saniPicturePath);
			}
			catch (IOException ex)
			{
				// Only IO errors are reported and swallowed, so a missing thumbnail does not abort
				// the conversion; other exceptions propagate.
				ErrorManager.Report("ConverterDrametroObjectToSaniObject::CopySaniObjectToDatabase", ex);
			}
		} // End of CopyThumbnail

		/// <summary>
		/// Returns the expected full path to thumbnail of the Sani object.
		/// </summary>
		/// <param name="saniObject">Sanitary data.</param>
		/// <returns>Full path/file to the preview.</returns>
		public static string GetPreviewPath(SaniObject saniObject, string filename = "")
		{
			// Sanitary database directory + "Data/SANI_DB_XX/Previews/"
			var previewPath = Path.Combine(PritezaSettings.SaniDatabasePath, saniObject.DBInfo.BrandID, @"Previews\");
			var saniPicturePath = "";
			// With no file name the preview is assumed to be a JPEG; otherwise the source
			// extension is kept, e.g. ObjectID 42 and "a.png" give "42.png" under the brand's
			// Previews folder.
			if (filename == "")
			{
				saniPicturePath = previewPath + saniObject.ObjectID + ".jpg";
			}
			else
			{
				saniPicturePath = previewPath + saniObject.ObjectID + Path.GetExtension(filename);
			}
			return saniPicturePath;
		} // End of GetPreviewPath
	}
}
