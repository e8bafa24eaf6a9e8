/*
 * Finds the colour most used across a room's sanitary objects. The room constructor collects the
 * room's distinct sanitary objects. GetCommonColor first picks the material variation group shared
 * by most database-backed objects. It then counts which item of that group each object has
 * selected, or the group default, and returns the most frequent item. Null is returned when no
 * group or no item is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.Variation;


namespace Priteza.Framework.Document
{
    public class SaniColorSelector
    {
        #region Fields

        private List<ISanitary> _SanitaryObjects;

        #endregion

        #region Manufactory & Constructors

        public SaniColorSelector(Room room) : this(GetSanitaryObjects(room))
        { 
        }

        /// <summary>
        /// Room objects without a sanitary object are skipped. An object linked from several room
        /// objects is kept once, as judged by List.Contains.
        /// </summary>
        private static List<ISanitary> GetSanitaryObjects(Room room)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            foreach (RoomObject roomObject in room.RoomObjects)
            {
                ISanitary sanitaryObject = roomObject.SanitaryObject;
                if (sanitaryObject != null)
                {
                    if (!sanitaryObjects.Contains(sanitaryObject))
                    {
                        sanitaryObjects.Add(sanitaryObject);
                    }
                }
            }
            return sanitaryObjects;
        }

        private SaniColorSelector(List<ISanitary> sanitaryObjects) : base()
        {
            _SanitaryObjects = sanitaryObjects;
        }

        #endregion

        #region Methods

        public ISanitaryVariationItem GetCommonColor()
        {
            ISanitaryVariationGroup commonSource = GetCommonColorVariationGroup();
            if (commonSource == null)
            {
                return null;
            }
            return GetColorVariationItem(commonSource);
        }

        public List<ISanitary> SanitaryObjects { get { return _SanitaryObjects; } }

        #endregion

        #region Helper Methods

        private ISanitaryVariationGroup GetCommonColorVariationGroup()
        {
            Dictionary<ISanitaryVariationGroup, int> sources = new Dictionary<ISanitaryVariationGroup, int>();
            foreach (ISanitary sanitaryObject in SanitaryObjects)
            {
                // Data is loaded before the database check. Objects not found in the database add
                // nothing to the group counts.
                sanitaryObject.LoadRequiredData();
                if (sanitaryObject.ExistInDatabase())
                {
                    SanitaryVariationManager manager = new SanitaryVariationManager(sanitaryObject);
                    foreach (ISanitaryVariationGroup group in manager.VariationGroups)
                    {
                        if (group.VariationType == SanitaryVariationTypes.Material)
                        {
                            // Material groups whose description contains "Abfluss" are left out of
                            // the count.
                            if (group.Description.IndexOf("Abfluss") == -1)
                            {
                                // Counts are kept per dictionary key, so groups are merged by the
                                // key's equality, not by IsEqualTo.
                                if (sources.ContainsKey(group))
                                {
                                    int count = sources[group];
                                    count++;
                                    sources[group] = count;
                                }
                                else
                                {
                                    sources.Add(group, 1);
                                }
                            }
                        }
                    }
                }
            }

            ISanitaryVariationGroup mostFoundGroup = null;
            int maxFound = 0;

            // maxFound starts at 0 and every count is at least 1, so the first entry always sets
            // mostFoundGroup before the tie branch can read it. On equal counts the group with
            // more variation items wins: two groups counted 3 each, with 5 and 8 items, give the
            // 8-item group. Fully equal ties keep the earlier entry.
            foreach (KeyValuePair<ISanitaryVariationGroup, int> entry in sources)
            {
                int found = entry.Value;
                if (found > maxFound)
                {
                    mostFoundGroup = entry.Key;
                    maxFound = found;
                }
                else if (found == maxFound)
                {
                    ISanitaryVariationGroup group = entry.Key;
                    if (group.VariationItems.Count > mostFoundGroup.VariationItems.Count)
                    {
                        mostFoundGroup = group;
                    }
                }
            }

            return mostFoundGroup;
        }

        private ISanitaryVariationItem GetColorVariationItem(ISanitaryVariationGroup group)
        {
            Dictionary<ISanitaryVariationItem, int> colorUsage = new Dictionary<ISanitaryVariationItem, int>();
            foreach (ISanitary sanitaryObject in SanitaryObjects)
            {
                // Membership is checked with IsEqualTo. Unlike the group count, objects are not
                // filtered by the database check here.
                bool containsGroup = false;

                SanitaryVariationManager manager = new SanitaryVariationManager(sanitaryObject);
                foreach (ISanitaryVariationGroup g in manager.VariationGroups)
                {
                    if (g.IsEqualTo(group))
                    {
                        containsGroup = true;
                        break;
                    }
                }

                if (containsGroup)
                {
                    // An object with no selection counts as the group's default item. If that is
                    // null too, the object is not counted.
                    ISanitaryVariationItem item = sanitaryObject.GetSelectedVariationItem(group);
                    if (item == null)
                    {
                        item = group.DefaultVariationItem;
                    }
                    if (item != null)
                    {
                        if (colorUsage.ContainsKey(item))
                        {
                            int count = colorUsage[item];
                            count++;
                            colorUsage[item] = count;
                        }
                        else
                        {
                            colorUsage.Add(item, 1);
                        }
                    }
                }
            }

            ISanitaryVariationItem mostUsedItem = null;
            int mostUsage = 0;
            foreach (KeyValuePair<ISanitaryVariationItem, int> entry in colorUsage)
            {
                int usage = entry.Value;
                // Strict greater-than keeps the first item that reached the highest count when
                // counts tie.
                if (usage > mostUsage)
                {
                    mostUsedItem = entry.Key;
                    mostUsage = usage;
                }
            }
            return mostUsedItem;
        }

        #endregion
    }
}
