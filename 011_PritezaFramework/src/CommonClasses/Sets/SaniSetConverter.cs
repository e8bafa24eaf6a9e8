/*
 * Rewrites object sets in place so that each set whose stored database name matches a sanitary
 * database takes that database's brand ID and holds items rebuilt from the brand's catalogue.
 * ConvertSetsToSaniDBFormat calls GetRelatedSaniDatabase once per set. It then renames the set
 * and, in each type group, swaps every item found by order number in the brand's manufacturer
 * manager for a new SaniObjectData. Both methods read the shared database manager singletons, so
 * those must already be loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Edition;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using GalmeRel;
using Priteza.Utils;
using Priteza.Datamodel;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Database;
namespace CommonClasses.Sets
{
	internal static class SaniSetConverter
    {
        /// <summary>
        /// The sets are changed in place. A set whose DBName matches no database's OriginalDrametroID
        /// is left untouched, name and items alike.
        /// </summary>
        public static void ConvertSetsToSaniDBFormat(List<ObjectSet> sets)
        {
            foreach (ObjectSet objectSet in sets)
            {
                // Each call enumerates every sanitary database again, so converting many sets
                // repeats the whole scan once per set.
                ISanitaryDatabase relatedSaniDatabase = GetRelatedSaniDatabase(objectSet.DBName);
                if (relatedSaniDatabase != null)
                {
                    // The set is renamed before any item is looked up, so it takes the brand ID
                    // even when none of its items is found in that brand's catalogue.
                    objectSet.SetDBName(relatedSaniDatabase.BrandID);
                    SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(relatedSaniDatabase.BrandID);
                    foreach (TypeGroup typeGroup in objectSet.TypeGroups)
                    {
                        // Matches and their replacements are only collected during this loop, and
                        // the group is edited after enumeration ends, so it is never changed while
                        // it is being iterated.
                        List<ISanitary> replacements = new List<ISanitary>();
                        List<ISanitary> replacedItems = new List<ISanitary>();
                        foreach (ISanitary sanitary in typeGroup)
                        {
                            // An item whose order number is not in this brand's catalogue returns
                            // null and stays in the group unchanged.
                            SaniObject saniObject = manufacturerDBManager.GetSaniObject(sanitary.OrderNumber);
                            if (saniObject != null)
                            {
                                replacedItems.Add(sanitary);
                                replacements.Add(new SaniObjectData(saniObject));
                            }
                        }
                        foreach (ISanitary replacedItem in replacedItems)
                        {
                            typeGroup.Remove(replacedItem);
                        }
                        // Replacements are appended after all removals, so converted items move to
                        // the end of the group: [A, B, C] with only B found becomes [A, C, B'].
                        foreach (ISanitary replacement in replacements)
                        {
                            typeGroup.Add(replacement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only databases that are SaniDatabase instances are considered, and the first one whose
        /// OriginalDrametroID equals the given ID is returned. If there is none the result is null,
        /// which makes the converter skip that set.
        /// </summary>
        public static ISanitaryDatabase GetRelatedSaniDatabase(string drametroId)
        {
            // Each database is paired with its SaniDatabase cast so the filter can read
            // Database.OriginalDrametroID, while the uncast interface reference is what gets
            // returned.
            return (from e in (from sdb in SanitaryDatabaseManager.Instance.GetSaniDatabases()
                               select new
                               {
                                   sanitaryDatabase = sdb,
                                   saniDatabase = (sdb as SaniDatabase)
                               }).Where(e => e.saniDatabase != null)
                    where e.saniDatabase.Database.OriginalDrametroID == drametroId
                    select e.sanitaryDatabase).FirstOrDefault();
        }

    }
}
