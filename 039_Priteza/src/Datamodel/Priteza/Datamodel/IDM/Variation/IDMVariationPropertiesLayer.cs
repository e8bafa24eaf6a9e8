/*
 * Binds a set of variation properties to a database and a type key. All three are get-only and
 * fixed when the layer is built. The dictionary constructor wraps the given map in a new
 * IDMVariationProperties, while the other two constructors store a clone of the properties they
 * are given. Clone goes through the copy constructor, and serialization writes and reads the three
 * values by name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Variation
{
    [Serializable()]
    public class IDMVariationPropertiesLayer : ISerializable
    {
        public IDMVariationPropertiesLayer(IDMDatabaseInfo database, IDMTypeKeys typeKey, Dictionary<string, string> variations)
        {
            Database = database;
            this.Variations = new IDMVariationProperties(variations);
            this.TypeKey = typeKey;
        }

        public IDMVariationPropertiesLayer(IDMDatabaseInfo database, IDMTypeKeys typeKey, IDMVariationProperties variations)
        {
            Database = database;
            this.Variations = variations.Clone();
            TypeKey = typeKey;
        }

        /// <summary>
        /// Keeps the same Database and TypeKey, and gives the copy its own cloned properties, which
        /// IDMBrandVariationPropertiesLayers.Clone relies on.
        /// </summary>
        public IDMVariationPropertiesLayer(IDMVariationPropertiesLayer variationLayer)
        {
            Database = variationLayer.Database;
            this.Variations = variationLayer.Variations.Clone();
            TypeKey = variationLayer.TypeKey;
        }

        public IDMDatabaseInfo Database { get; }

        public IDMTypeKeys TypeKey { get; }

        public IDMVariationProperties Variations { get; }
        public IDMVariationPropertiesLayer Clone()
        {
            return new IDMVariationPropertiesLayer(this);
        }

        #region ISerializable Members

        /// <summary>
        /// TypeKey is read back through GetValue and cast to the enum type.
        /// </summary>
        protected IDMVariationPropertiesLayer(SerializationInfo info, StreamingContext context)
        {
            Database = (IDMDatabaseInfo)info.GetValue("Database", typeof(IDMDatabaseInfo));
            TypeKey = (IDMTypeKeys)info.GetValue("TypeKey", typeof(IDMTypeKeys));
            Variations = (IDMVariationProperties)info.GetValue("Variations", typeof(IDMVariationProperties));
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Database", Database);
            info.AddValue("TypeKey", TypeKey);
            info.AddValue("Variations", Variations);
        }
        #endregion
    }
}
