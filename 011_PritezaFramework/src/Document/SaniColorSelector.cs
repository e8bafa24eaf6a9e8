using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.Variation;


namespace Priteza.Framework.Document
{
    /// <summary>
    /// Finds the finish colour used most often among the distinct fixtures of a room.
    /// </summary>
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
        /// Several room objects can share one fixture, which is counted only once.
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

        /// <summary>
        /// Counts in how many fixtures each material variation group occurs, leaving out groups
        /// whose description contains "Abfluss".
        /// </summary>
        private ISanitaryVariationGroup GetCommonColorVariationGroup()
        {
            Dictionary<ISanitaryVariationGroup, int> sources = new Dictionary<ISanitaryVariationGroup, int>();
            foreach (ISanitary sanitaryObject in SanitaryObjects)
            {
                // Data is loaded before ExistInDatabase is asked, and fixtures not found in the
                // database are skipped.
                sanitaryObject.LoadRequiredData();
                if (sanitaryObject.ExistInDatabase())
                {
                    SanitaryVariationManager manager = new SanitaryVariationManager(sanitaryObject);
                    foreach (ISanitaryVariationGroup group in manager.VariationGroups)
                    {
                        if (group.VariationType == SanitaryVariationTypes.Material)
                        {
                            if (group.Description.IndexOf("Abfluss") == -1)
                            {
                                // Grouping depends on how ISanitaryVariationGroup defines
                                // equality, while GetColorVariationItem matches groups with
                                // IsEqualTo instead.
                                if (sources.ContainsKey(group))
                                {
                                    int num = sources[group];
                                    num++;
                                    sources[group] = num;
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

            ISanitaryVariationGroup val = null;
            int maxFound = 0;

            foreach (KeyValuePair<ISanitaryVariationGroup, int> entry in sources)
            {
                int found = entry.Value;
                if (found > maxFound)
                {
                    val = entry.Key;
                    maxFound = found;
                }
                else if (found == maxFound)
                {
                    ISanitaryVariationGroup group = entry.Key;
                    if (group.VariationItems.Count > val.VariationItems.Count)
                    {
                        val = group;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Finds the item most often selected in the group, or the group's default item when a
        /// fixture has made no selection. On a tie the item met first in the dictionary wins.
        /// </summary>
        private ISanitaryVariationItem GetColorVariationItem(ISanitaryVariationGroup group)
        {
            Dictionary<ISanitaryVariationItem, int> colorUsage = new Dictionary<ISanitaryVariationItem, int>();
            foreach (ISanitary sanitaryObject in SanitaryObjects)
            {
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
                    ISanitaryVariationItem val = sanitaryObject.GetSelectedVariationItem(group);
                    if (val == null)
                    {
                        val = group.DefaultVariationItem;
                    }
                    if (val != null)
                    {
                        if (colorUsage.ContainsKey(val))
                        {
                            int num = colorUsage[val];
                            num++;
                            colorUsage[val] = num;
                        }
                        else
                        {
                            colorUsage.Add(val, 1);
                        }
                    }
                }
            }

            ISanitaryVariationItem val2 = null;
            int mostUsage = 0;
            foreach (KeyValuePair<ISanitaryVariationItem, int> entry in colorUsage)
            {
                int num2 = entry.Value;
                if (num2 > mostUsage)
                {
                    val2 = entry.Key;
                    mostUsage = num2;
                }
            }
            return val2;
        }

        #endregion
    }
}
