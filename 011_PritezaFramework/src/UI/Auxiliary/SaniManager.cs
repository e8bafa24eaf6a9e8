/*
 * Finds and caches the schematic picture for a sanitary subcategory, and tells whether a room
 * object belongs to certain brands. A subcategory lookup runs in stages. Subcategories that never
 * have a schematic return null at once. Next comes the cache, then a scan of the schematics folder
 * from the settings for a matching .emf file, then Unknown.emf from the same folder. Loaded images
 * are kept in one dictionary on the single shared instance, so later calls for that subcategory
 * reuse them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI.Auxiliary
{
    public class SaniManager
    {
        #region Singleton

        private static SaniManager _instance;

        public static SaniManager Instance
        {
            get { return _instance ?? (_instance = new SaniManager()); }
        }

        #endregion  Singleton

        /// <summary>
        /// Cache keyed by subcategory. It also receives the Unknown.emf image for subcategories
        /// without their own file, so later calls skip the folder scan. The field and the property
        /// share it.
        /// </summary>
        public Dictionary<SanitarySubCategoryTypes, Image> m_saniSchematicImages = new Dictionary<SanitarySubCategoryTypes, Image>();

        public Dictionary<SanitarySubCategoryTypes, Image> SaniSchematicImages
        {
            get { return m_saniSchematicImages; }
        }

        /// <summary>
        /// A null object, or one without a sanitary object, gives null; otherwise the lookup runs
        /// on the object's subcategory.
        /// </summary>
        public Image GetSaniSchematicImage(RoomObject roomObject)
        {
            if (roomObject == null || roomObject.SanitaryObject == null)
            {
                return null;
            }

            return GetSaniSchematicImage(roomObject.SanitaryObject.GetObjectSubcategory());
        }

        public Image GetSaniSchematicImage(SanitarySubCategoryTypes subcategory)
        {
            // Fixtures, taps, showers and bathtubs get no schematic: null is returned before the
            // cache or the disk is touched, and nothing is cached for them.
            if (subcategory == SanitarySubCategoryTypes.Fixture)
            {
                return null;
            }
            if (subcategory == SanitarySubCategoryTypes.Tap || subcategory == SanitarySubCategoryTypes.Shower || subcategory == SanitarySubCategoryTypes.Bathtub)
            {
                return null;
            }

            if (this.SaniSchematicImages.ContainsKey(subcategory))
            {
                return this.SaniSchematicImages[subcategory];
            }

            try
            {
                // Any error while listing or loading, such as a missing folder or an unreadable
                // file, is reported, and control falls through to the Unknown.emf fallback.
                var emffiles = Directory.GetFiles(Get.PritezaSettings.SaniSchematicsPath, "*.emf");

                foreach (var file in emffiles)
                {
                    var filename = Path.GetFileNameWithoutExtension(file);
                    // A file named only ".emf" gives an empty name and is skipped.
                    if (string.IsNullOrEmpty(filename))
                        continue;

                    // The file name must name the subcategory, ignoring case: any of the names its
                    // value carries, since ToString gives only one of them.
                    SanitarySubCategoryTypes fileSubcategory;
                    if (string.Compare(subcategory.ToString(), filename, true) == 0 ||
                        (Enum.TryParse(filename, true, out fileSubcategory) && fileSubcategory == subcategory))
                    {
                        // The first matching file in listing order wins, and the loop ends here.
                        var image = new Metafile(file);

                        if (!this.SaniSchematicImages.ContainsKey(subcategory))
                        {
                            this.SaniSchematicImages.Add(subcategory, image);
                        }
                        return image;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("SaniManager::GetSaniSchematicImage",
                    "Error getting sani image from file", e, "", true);
            }

            //no image have been found for this subcategory, so we will take a general unknown image
            try
            {
                // If this load also fails, the error is reported, null is returned and nothing is
                // cached, so the next call scans the folder again.
                var image = new Metafile(Get.PritezaSettings.SaniSchematicsPath + "\\Unknown.emf");

                if (!this.SaniSchematicImages.ContainsKey(subcategory))
                {
                    this.SaniSchematicImages.Add(subcategory, image);
                }

                return image;
            }
            catch (Exception e)
            {
                ErrorManager.Report("SaniManager::GetSaniSchematicImage",
                    "Error getting sani image from hashtable", e, "", true);
            }

            return null;
        }

        /// <summary>
        /// True for the first three brand IDs, and for the bathroom brand only when the type
        /// manager classes the object as a decoration; false for any other brand or a missing
        /// sanitary object.
        /// </summary>
        public bool IsPriteZaObject(RoomObject obj)
        {
            if (obj?.SanitaryObject == null)
            {
                return false;
            }

            switch (obj.SanitaryObject.BrandID)
            {
                case "DE":
                case "VD":
                case "PriteZa_Dekoration":
                    return true;
                case "PriteZa_Bathroom":
                    if (SanitaryObjectTypeManager.Instance.IsDecoration(obj.SanitaryObject))
                    {
                        return true;
                    }
                    break;
                default:
                    return false;
            }

            return false;
        }
    }
}
