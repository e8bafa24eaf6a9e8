/*
 * Holds the lookup tables shared across an import: parts indexed by tag and by connected-part
 * record, plus maps of variation properties, material groups and items, and materials. The part
 * extractor fills the two part maps, and the variation connector reads the connection map and
 * clears it. Each property hands out the live dictionary, so callers add and remove entries
 * directly rather than through this class. The two material maps are static, so every instance
 * shares them and they survive across imports, while the other maps start empty in each new
 * context.
 */
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Sani;
using System.Collections.Generic;

namespace SanitaryBrowser
{
    public class ImportContext
    {
        /// <summary>
        /// Maps a tag string to every part whose source object carried that tag; one tag can map to
        /// several parts.
        /// </summary>
        public Dictionary<string, List<Priteza.Datamodel.Sani.ObjectPart>> PartsByTag
        {
            get
            {
                return this.partsByTag;
            }
        }

        public Dictionary<string, Priteza.Datamodel.Drametro.Var.VariationProperty> PropertiesByName
        {
            get
            {
                return this.propertiesByName;
            }
        }

        public Dictionary<Priteza.Datamodel.Drametro.Var.VariationProperty, Priteza.Datamodel.Sani.MaterialVariationGroup> MaterialGroupsByProperty
        {
            get
            {
                return this.materialGroupsByProperty;
            }
        }

        public Dictionary<uint, Priteza.Datamodel.Drametro.Var.MaterialVariationItem> MaterialItemsById
        {
            get
            {
                return this.materialItemsById;
            }
        }

        public Dictionary<string, VariationPropertyItemMap> PropertyItemMapsByName
        {
            get
            {
                return this.propertyItemMapsByName;
            }
        }

        /// <summary>
        /// Filled while extracting parts under groups tagged with connection data; the variation
        /// step reads it to build part connections and then clears it.
        /// </summary>
        public Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, List<Priteza.Datamodel.Sani.ObjectPart>> PartsByConnection
        {
            get
            {
                return this.partsByConnection;
            }
        }

        /// <summary>
        /// Backed by a static field, so entries added through any context remain visible to later
        /// contexts, and the same holds for MaterialIds.
        /// </summary>
        public Dictionary<uint, SaniMaterial> MaterialsById
        {
            get
            {
                return ImportContext.materialsById;
            }
        }

        public Dictionary<Priteza.Datamodel.Materials.Material, uint> MaterialIds
        {
            get
            {
                return ImportContext.materialIds;
            }
        }

        private Dictionary<string, List<Priteza.Datamodel.Sani.ObjectPart>> partsByTag = new Dictionary<string, List<Priteza.Datamodel.Sani.ObjectPart>>();

        private Dictionary<string, Priteza.Datamodel.Drametro.Var.VariationProperty> propertiesByName = new Dictionary<string, Priteza.Datamodel.Drametro.Var.VariationProperty>();

        private Dictionary<Priteza.Datamodel.Drametro.Var.VariationProperty, Priteza.Datamodel.Sani.MaterialVariationGroup> materialGroupsByProperty = new Dictionary<Priteza.Datamodel.Drametro.Var.VariationProperty, Priteza.Datamodel.Sani.MaterialVariationGroup>();

        private Dictionary<uint, Priteza.Datamodel.Drametro.Var.MaterialVariationItem> materialItemsById = new Dictionary<uint, Priteza.Datamodel.Drametro.Var.MaterialVariationItem>();

        private Dictionary<string, VariationPropertyItemMap> propertyItemMapsByName = new Dictionary<string, VariationPropertyItemMap>();

        private Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, List<Priteza.Datamodel.Sani.ObjectPart>> partsByConnection = new Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, List<Priteza.Datamodel.Sani.ObjectPart>>();

        private static Dictionary<uint, SaniMaterial> materialsById = new Dictionary<uint, SaniMaterial>();

        private static Dictionary<Priteza.Datamodel.Materials.Material, uint> materialIds = new Dictionary<Priteza.Datamodel.Materials.Material, uint>();
    }
}
