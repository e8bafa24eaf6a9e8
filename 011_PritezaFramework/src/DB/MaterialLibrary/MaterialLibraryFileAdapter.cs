/*
 * Exposes the application's material templates as a read-only library named Base Materials,
 * through the same adapter interfaces the database adapters implement. GetSeries turns template
 * categories into series with sequential IDs. GetMaterialObjects converts each series' templates,
 * plus their public variations, into material objects and caches them per series ID on first use.
 * The remaining lookups fill that cache if needed and then filter or search it.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Materials;
namespace Priteza.Framework.DB.MaterialLibrary
{
    /// <summary>
    /// Provides the material templates as a read-only material library
    /// </summary>
    public partial class MaterialLibraryFileAdapter : IMaterialLibraryDBAdapter, IDBAdapter
    {
        public MaterialLibraryFileAdapter()
        {
            // The brand ID is the upper-cased name, "BASE MATERIALS", in line with the upper-case
            // keys the database registry uses.
            MaterialBrand DBInfoData = new MaterialBrand("Base Materials".ToUpperInvariant());
            DBInfoData.Name = "Base Materials";
            DBInfoData.IsReadOnly = true;
            DBInfo = DBInfoData;
        }

        /// <summary>
        /// Converted objects keyed by series ID; null until the first GetMaterialObjects call and
        /// not rebuilt afterwards, so later template changes are not picked up.
        /// </summary>
        private Dictionary<uint, List<MaterialObject>> MaterialObjects;//key av series objects

        public MaterialBrand DBInfo
        {
            get;
            private set;
        }


        #region Series
        public List<MaterialSeries> GetSeries()
        {
            List<string> subCategories = Get.MaterialsManager.TemplatesStorage.GetCategories();

            List<MaterialSeries> results = new List<MaterialSeries>();
            // IDs count up across all categories, so they are unique within one call: a category
            // with subcategories A and B followed by Custom gives A=0, B=1, Custom=2. They depend
            // on storage order, so they match the cache only while the categories stay the same.
            uint seriesID = 0;
            foreach (string cat in subCategories)
            {
                // The Custom category becomes a single series instead of one series per
                // subcategory.
                if (cat == "Custom")
                {
                    MaterialSeries m =  new MaterialSeries(seriesID++, "Custom", "Custom");
	                m.Brand = DBInfo;
	                results.Add(m);
                }
                else
                {
	                foreach (string subCat in Get.MaterialsManager.TemplatesStorage.GetSubCategoriesFromCategory(cat))
	                {
		                MaterialSeries m = new MaterialSeries(seriesID++, subCat, subCat);
		                m.Brand = DBInfo;
		                results.Add(m);
	                }
                }
            }
            return results;
        }
        #endregion

        
        #region MaterialObject
        public static List<MaterialObject> GetCustomMaterialObjects()
        {
            return ReadMaterialObject(Get.MaterialsManager.TemplatesStorage.GetTemplatesByCategory("Custom"));
        }

        public List<MaterialObject> GetMaterialObjects()
        {
            if (MaterialObjects == null)
            {
                MaterialObjects = new Dictionary<uint, List<MaterialObject>>();
                foreach (MaterialSeries series in GetSeries())
                {
                    List<MaterialObject> seriesObjects = new List<MaterialObject>();
                    List<MaterialTemplate> templates = Get.MaterialsManager.TemplatesStorage.GetTemplatesBySubCategory(series.Name);

	                // Any series named Custom takes its templates by category, matching how
	                // GetSeries built that series.
	                if (series.Name == "Custom")
	                {
		                templates = Get.MaterialsManager.TemplatesStorage.GetTemplatesByCategory(series.Name);
	                }

                    seriesObjects = ReadMaterialObject(templates);
                    MaterialObjects.Add(series.SeriesID, seriesObjects);
                }
                
            }
            // Each call returns a new flattened list, but the objects in it are the cached
            // instances.
            List<MaterialObject> results = new List<MaterialObject>();
            foreach (List<MaterialObject> lst in MaterialObjects.Values)
            {
                results.AddRange(lst);
            }
            return results;
        }

        public static List<MaterialObject> ReadMaterialObject(List<MaterialTemplate> materialTemplates)
        {
            // Numbering restarts at 0 on every call, so object IDs are unique only within one
            // series: a template with a public variation X and a non-public variation Y yields
            // objects 0 (base) and 1 (X), and the next template starts at 2.
            uint objectID = 0;
            List<MaterialObject> seriesObjects = new List<MaterialObject>();
            foreach (MaterialTemplate template in materialTemplates)
            {
                MaterialObject baseVariation = new MaterialObject(objectID++);
                baseVariation.PreviewGeometryType = MaterialObject.PreviewGeometryTypes.Box;
                baseVariation.Name = template.Name;
                baseVariation.OrderNumber = template.Name;
                baseVariation.Description = template.Description;
                baseVariation.TextureWidth = (double)template.TexturePhysicalSize.Width;
                baseVariation.TextureHeight = (double)template.TexturePhysicalSize.Height;
                Material material = new Material();
                template.Apply(material);
                baseVariation.Material = material;
                baseVariation.ThumbnailFileName = Get.MaterialsManager.TemplatesStorage.GetTemplateAvatarFileName(template);
                baseVariation.MaterialTypeID = MaterialTypeManager.Instance.ConvertFrom(material.Description).TypeID;
                seriesObjects.Add(baseVariation);
                // Variations reuse the template's description and texture size and the base
                // material's type ID, but get their own material built from the variation.
                foreach (MaterialTemplateVariation variation in template.Variations)
                {
                    if (variation.IsPublic)
                    {
                        baseVariation = new MaterialObject(objectID++);
                        baseVariation.Name = variation.Name;
                        baseVariation.OrderNumber = variation.Name;
                        baseVariation.Description = template.Description;
                        baseVariation.TextureWidth = (double)template.TexturePhysicalSize.Width;
                        baseVariation.TextureHeight = (double)template.TexturePhysicalSize.Height;
                        baseVariation.MaterialTypeID = MaterialTypeManager.Instance.ConvertFrom(material.Description).TypeID;
                        Material materialVariation = new Material();
                        variation.Apply(materialVariation);
                        baseVariation.Material = materialVariation;
                        baseVariation.ThumbnailFileName = Get.MaterialsManager.TemplatesStorage.GetTemplateVariationAvatarFileName(template, variation);
                        seriesObjects.Add(baseVariation);
                    }
                }
            }
            return seriesObjects;
        }

        public List<MaterialObject> GetMaterialObjects(uint materaiTypeID)
        {
            // Keeps objects whose MaterialTypeID equals the given type ID; an unmatched ID gives
            // an empty list.
            List<MaterialObject> results = new List<MaterialObject>();

            List<MaterialObject> allObjects = GetMaterialObjects();

            foreach (MaterialObject matObject in GetMaterialObjects())
            {
                if (matObject.MaterialTypeID == materaiTypeID)
                {
                    results.Add(matObject);
                }
            }
            return results;
        }


        public List<MaterialObject> GetMaterialObjects(MaterialSeries series)
        {
            if (MaterialObjects == null)
                GetMaterialObjects();
            // The Dictionary indexer throws KeyNotFoundException for a series ID that GetSeries
            // did not produce.
            return  MaterialObjects[series.SeriesID];
        }


        public MaterialObject GetMaterialObject(uint objectID)
        {
            if (MaterialObjects == null)
                GetMaterialObjects();
            // Because IDs repeat across series, this returns the first object with that ID found
            // while enumerating the series.
            foreach (KeyValuePair<uint, List<MaterialObject>> kvp in MaterialObjects)
            {
                foreach (MaterialObject obj in kvp.Value)
                {
                    if (obj.ObjectID == objectID)
                        return obj;
                }
            }
            return null;
        }

        #endregion
    }
}
