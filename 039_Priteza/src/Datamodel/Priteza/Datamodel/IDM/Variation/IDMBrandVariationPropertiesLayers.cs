/*
 * Holds, for one database, a map from type key to variation properties layer, with lookups that
 * return null for missing keys. The one-argument constructor leaves ID null and the map empty. The
 * layer constructor sets ID to the database id and adds one entry under the layer's own TypeKey.
 * Clone uses the one-argument form and copies each layer through its own Clone, so Name, ID and
 * Description are not carried over.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Variation
{
    [Serializable()]
    public class IDMBrandVariationPropertiesLayers : ISerializable
    {
        public Dictionary<Priteza.Datamodel.IDM.Enums.IDMTypeKeys, IDMVariationPropertiesLayer> MapVariationPropertiesLayers { get; private set; } = new Dictionary<Enums.IDMTypeKeys, IDMVariationPropertiesLayer>();
        public IDMBrandVariationPropertiesLayers(string databaseID)
        {
            DatabaseID = databaseID;
        }
        public IDMBrandVariationPropertiesLayers(string databaseID, IDMVariationPropertiesLayer layer)
        {
            DatabaseID = databaseID;
            ID = databaseID;
            MapVariationPropertiesLayers.Add(layer.TypeKey, layer);
        }

        public string DatabaseID { get; private set; }
        public string Name { get; set; }
        public string ID { get; set; }
        public string Description { get; set; }

        public IDMBrandVariationPropertiesLayers Clone()
        {
            IDMBrandVariationPropertiesLayers list = new IDMBrandVariationPropertiesLayers(DatabaseID);

            foreach (var x in MapVariationPropertiesLayers)
                list.Add(x.Key, x.Value.Clone());

            return list;
        }
        /// <summary>
        /// Replaces the entry if the key exists and adds it otherwise, unlike Add, which throws
        /// ArgumentException on a duplicate key.
        /// </summary>
        public void SetVariationLayer(Priteza.Datamodel.IDM.Enums.IDMTypeKeys typeKey, IDMVariationPropertiesLayer layer)
        {
            MapVariationPropertiesLayers[typeKey] = layer;
        }

        /// <summary>
        /// Read-only lookup that goes through GetValue, so a missing key gives null instead of
        /// KeyNotFoundException.
        /// </summary>
        public IDMVariationPropertiesLayer this[Priteza.Datamodel.IDM.Enums.IDMTypeKeys typeKey]
        {
            get { return GetValue(typeKey); }
        }

        public IDMVariationPropertiesLayer GetValue(Priteza.Datamodel.IDM.Enums.IDMTypeKeys typeKey)
        {
            if (!MapVariationPropertiesLayers.ContainsKey(typeKey))
            {
                return null;
            }
            return MapVariationPropertiesLayers[typeKey];
        }

        public void Add(Priteza.Datamodel.IDM.Enums.IDMTypeKeys typeKey, IDMVariationPropertiesLayer variationPropertiesLayer)
        {
            MapVariationPropertiesLayers.Add(typeKey, variationPropertiesLayer);
        }
        public bool ContainsKey(Priteza.Datamodel.IDM.Enums.IDMTypeKeys typeKey)
        {
            return MapVariationPropertiesLayers.ContainsKey(typeKey);
        }

        #region ISerializable Members

        /// <summary>
        /// DatabaseID, the map, Name and Description are read with the plain SerializationInfo,
        /// which throws SerializationException if a name is absent. Only ID goes through
        /// SerializationInfoEx. Assigning the map here replaces the dictionary created by the
        /// initializer.
        /// </summary>
        protected IDMBrandVariationPropertiesLayers(SerializationInfo info, StreamingContext context)
        {
            DatabaseID = info.GetString("DatabaseID");
            MapVariationPropertiesLayers = (Dictionary<Enums.IDMTypeKeys, IDMVariationPropertiesLayer>)info.GetValue("MapVariationPropertiesLayers", typeof(Dictionary<Enums.IDMTypeKeys, IDMVariationPropertiesLayer>));
            Name = info.GetString("Name");
            Description = info.GetString("Description");

            SerializationInfoEx aSerInfo = new SerializationInfoEx(info);
            ID = aSerInfo.GetValue("ID", "");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DatabaseID", DatabaseID);
            info.AddValue("MapVariationPropertiesLayers", MapVariationPropertiesLayers);
            info.AddValue("Name", Name);
            info.AddValue("Description", Description);
            info.AddValue("ID", ID);
        }

        #endregion
    }
}
