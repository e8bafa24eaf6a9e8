/*
 * Holds a named kitchen template: its rows by key, rows for an island, brand variation layers, the
 * row to start from and the worktops recorded for each bottom cabinet.
 * DetachObjectsBeforeSerialization moves the walls and cabinet children of the given rows into two
 * non-serialized maps, recording worktop children in the serialized MapWorkTopOfIDMObject.
 * AttachObjectsAfterSerialization puts them back. Both calls must run on the same instance with
 * the same rows, because the maps are not serialized and are not rebuilt when a template is read
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Template
{
    [Serializable]
    public class IDMKitchenTemplate : ISerializable
    {
        /// <summary>
        /// Keyed by WallInfo so each wall can be put back onto the object it came from.
        /// </summary>
        [NonSerialized] private Dictionary<IDMWallInfo, Wall> m_mapWals;
        [NonSerialized] private Dictionary<IDMObject, List<IDMObject>> m_mapChildernOfIDMObject;

        public IDMKitchenTemplate() { }

        public string Name { get; set; }
        public string Description { get; set; }

        public Dictionary<string, IDMBrandVariationPropertiesLayers> MapIDMBrandVariationPropertiesLayers { get; set; }

        public Dictionary<string, IDMKitchenRow> MapKitchenRow = new Dictionary<string, IDMKitchenRow>();
        public Dictionary<string, IDMKitchenRow> MapKitchenRowsForIsland = new Dictionary<string, IDMKitchenRow>();

        /// <summary>
        /// Keeps the worktop children of each bottom cabinet, so they travel with the template even
        /// though Detach clears the cabinets' Children lists.
        /// </summary>
        public Dictionary<IDMObject, List<IDMObject>> MapWorkTopOfIDMObject =
            new Dictionary<IDMObject, List<IDMObject>>();

        public IDMKitchenRow KitchenRowToStart { get; set; }

        /// <summary>
        /// Each row's WallInfo must be distinct, since a second Add with the same key throws
        /// ArgumentException. A cabinet found in several row items is stored once, when first seen.
        /// </summary>
        public void DetachObjectsBeforeSerialization(List<IDMKitchenRow> kitchenRows)
        {
            m_mapWals = new Dictionary<IDMWallInfo, Wall>();
            foreach (var kitchenRow in kitchenRows)
            {
                m_mapWals.Add(kitchenRow.WallInfo, kitchenRow.WallInfo.Wall);
                // With the wall set to null, serialization does not reach it through this row.
                kitchenRow.WallInfo.Wall = null;
            }

            m_mapChildernOfIDMObject = new Dictionary<IDMObject, List<IDMObject>>();
            foreach (var kitchenRow in kitchenRows)
            {
                foreach (var rowItem in kitchenRow.RowItems)
                {
                    foreach (var cabinet in rowItem.BottomCabintes)
                    {
                        if (!m_mapChildernOfIDMObject.ContainsKey(cabinet))
                        {
                            // Worktops are picked out before Children is cleared. The saved copy
                            // of all children is a new list, so clearing Children does not empty
                            // it.
                            List<IDMObject> tmpWorkTops =
                                cabinet.Children.Where(o => o.BaseType == IDMTypeKeys.Worktop).ToList();

                            m_mapChildernOfIDMObject.Add(cabinet, new List<IDMObject>(cabinet.Children));
                            cabinet.Children.Clear();

                            // An existing worktop entry for the cabinet is kept, not overwritten.
                            if (!this.MapWorkTopOfIDMObject.ContainsKey(cabinet))
                            {
                                this.MapWorkTopOfIDMObject.Add(cabinet, tmpWorkTops);
                            }
                        }
                    }

                    // Wall cabinets have their children saved and cleared as well, but no worktops
                    // are recorded for them.
                    foreach (var cabinet in rowItem.TopCabintes)
                    {
                        if (!m_mapChildernOfIDMObject.ContainsKey(cabinet))
                        {
                            m_mapChildernOfIDMObject.Add(cabinet, new List<IDMObject>(cabinet.Children));
                            cabinet.Children.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the walls first, then appends the saved children to each cabinet found in the
        /// rows; cabinets missing from the saved map are left as they are. Both maps are emptied at
        /// the end.
        /// </summary>
        public void AttachObjectsAfterSerialization(List<IDMKitchenRow> kitchenRows)
        {
            foreach (var objectKVP in m_mapWals)
            {
                objectKVP.Key.Wall = objectKVP.Value;
            }

            foreach (var kitchenRow in kitchenRows)
            {
                foreach (var rowItem in kitchenRow.RowItems)
                {
                    foreach (var cabinet in rowItem.BottomCabintes)
                    {
                        if (m_mapChildernOfIDMObject.ContainsKey(cabinet))
                        {
                            cabinet.Children.AddRange(m_mapChildernOfIDMObject[cabinet]);
                        }
                    }

                    foreach (var cabinet in rowItem.TopCabintes)
                    {
                        if (m_mapChildernOfIDMObject.ContainsKey(cabinet))
                        {
                            cabinet.Children.AddRange(m_mapChildernOfIDMObject[cabinet]);
                        }
                    }
                }
            }

            m_mapWals.Clear();
            m_mapChildernOfIDMObject.Clear();
        }

        #region Serialization

        /// <summary>
        /// Reads the same keys that GetObjectData writes; the non-serialized maps stay null on a
        /// template read back this way.
        /// </summary>
        protected IDMKitchenTemplate(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            this.Name = info.GetString("Name");
            this.Description = info.GetString("Description");
            this.MapIDMBrandVariationPropertiesLayers =
                (Dictionary<string, IDMBrandVariationPropertiesLayers>)info.GetValue(
                    "MapIDMBrandVariationPropertiesLayers",
                    typeof(Dictionary<string, IDMBrandVariationPropertiesLayers>));
            this.KitchenRowToStart = (IDMKitchenRow)info.GetValue("KitchenRowToStart", typeof(IDMKitchenRow));
            this.MapKitchenRow =
                (Dictionary<string, IDMKitchenRow>)info.GetValue("MapKitchenRow",
                    typeof(Dictionary<string, IDMKitchenRow>));
            this.MapKitchenRowsForIsland =
                (Dictionary<string, IDMKitchenRow>)info.GetValue("MapKitchenRowsForIsland",
                    typeof(Dictionary<string, IDMKitchenRow>));
            this.MapWorkTopOfIDMObject =
                (Dictionary<IDMObject, List<IDMObject>>)info.GetValue("MapWorkTopOfIDMObject",
                    typeof(Dictionary<IDMObject, List<IDMObject>>));
        }

        /// <summary>
        /// Only these seven entries are written, and the non-serialized maps are left out.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("Description", this.Description);
            info.AddValue("MapIDMBrandVariationPropertiesLayers", this.MapIDMBrandVariationPropertiesLayers);
            info.AddValue("KitchenRowToStart", this.KitchenRowToStart);
            info.AddValue("MapKitchenRow", this.MapKitchenRow);
            info.AddValue("MapKitchenRowsForIsland", this.MapKitchenRowsForIsland);
            info.AddValue("MapWorkTopOfIDMObject", this.MapWorkTopOfIDMObject);
        }

        #endregion Serialization
    }
}
