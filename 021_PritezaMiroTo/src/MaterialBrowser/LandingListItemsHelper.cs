/*
 * Builds the sorted list of landing-page entries for the material browser; each entry's Tag holds
 * the object it stands for and its Name holds the display text. GetMaterialsLandingItems picks one
 * of four sources by testing its arguments in a fixed order: database mode first, then a material
 * group, then a brand, and otherwise a default view of the custom database plus all material
 * groups. GetPatternFolders adds folder entries to the database view that has no brand. The out
 * flag allBrands ends false whenever series or the default groups are listed, and true otherwise.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Forms.MaterialAssistant;
using Priteza.Framework.Materials;
using Priteza.Utils;
using Priteza.MiroTo.ProjectBrowser;
using WPFControls.LandingControl;
using WPFControls.Utils;

namespace Priteza.MiroTo.MaterialBrowser
{
    public class LandingListItemsHelper
    {
        /// <summary>
        /// Branch order matters: with IsDatabaseSelected true, materialGroup is ignored, and brand
        /// is consulted only after materialGroup is found null. Tags differ by branch
        /// (MaterialSeries, database info, folder path string or material group), so code reading
        /// an entry has to check the Tag's type.
        /// </summary>
        public static ObservableCollection<SeriesLandingListItem> GetMaterialsLandingItems(bool IsDatabaseSelected,
            out bool allBrands, MaterialBrand brand,
            MaterialLibraryGroup materialGroup)
        {
            // Starts true, so the brand and folder branches and the early returns for an unknown
            // brand leave it true; the series and default branches clear it.
            allBrands = true;
            var items = new List<SeriesLandingListItem>();
            if (IsDatabaseSelected)
            {
                if (brand != null)
                {
                    MaterialLibraryManufacturerDBManager dbManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(brand.BrandID);

                    // No manager for this brand ID: an empty list is returned before any sorting,
                    // and allBrands stays true.
                    if (dbManager == null) return new ObservableCollection<SeriesLandingListItem>();

                    List<MaterialSeries> series;
                    // The connection is closed in the finally block, so it is released even when
                    // GetSeries throws; the exception still reaches the caller.
                    try
                    {
                        dbManager.OpenConnection();
                        series = dbManager.GetSeries();
                    }
                    finally
                    {
                        dbManager?.CloseConnection();
                    }
                    foreach (var series1 in series)
                    {
                        var newLine = new SeriesLandingListItem();
                        newLine.Tag = series1;
                        newLine.Name = series1.Name;
                        items.Add(newLine);
                    }
                    allBrands = false;
                }
                else
                {
                    // One entry per registered manufacturer database, tagged with its info object;
                    // pattern folders are appended after, and the final sort mixes both by name.
                    var brands = MaterialLibraryDBManager.Instance.GetManufacturerDBManagers().Select(x => x.DBInfo).ToList();
                    foreach (var brand1 in brands)
                    {
                        var newLine = new SeriesLandingListItem();
                        newLine.Tag = brand1;
                        newLine.Name = brand1.Name;
                        items.Add(newLine);
                    }
                    items.AddRange(GetPatternFolders());
                }
            }
            else if (materialGroup != null)
            {
                // A group with null or empty Databases adds no database entries but can still
                // receive the fixed folder entries below.
                if (materialGroup.Databases != null && materialGroup.Databases.Count > 0)
                {
                    foreach (var brand1 in materialGroup.Databases)
                    {
                        var newLine = new SeriesLandingListItem();
                        newLine.Tag = brand1;
                        newLine.Name = brand1.Name;
                        items.Add(newLine);
                    }
                }
                // Stucco and wall-covering categories get extra fixed entries tagged with a full
                // path under the pattern folder; a category passing both checks would get all
                // three.
                if (MaterialTypeManager.Instance.IsStucco_Category(materialGroup.MaterialCategory))
                {
                    //__Adding additional system databases (Sopro)
                    var newLine = new SeriesLandingListItem();
                    newLine.Tag = Path.Combine(MaterialAssistant.PatternFolderAbsolutePath, @"Sopro");
                    newLine.Name = @"Sopro";
                    items.Add(newLine);

                    //__Adding additional system databases (Wellwall)
                    newLine = new SeriesLandingListItem();
                    newLine.Tag = Path.Combine(MaterialAssistant.PatternFolderAbsolutePath, @"Wellwall");
                    newLine.Name = @"Wellwall";
                    items.Add(newLine);
                }
                if (MaterialTypeManager.Instance.IsWallCovering_Category(materialGroup.MaterialCategory))
                {
                    //__Adding additional system databases (Erfurt)
                    var newLine = new SeriesLandingListItem();
                    newLine.Tag = Path.Combine(MaterialAssistant.PatternFolderAbsolutePath, @"Erfurt");
                    newLine.Name = @"Erfurt";
                    items.Add(newLine);
                }
            }
            else if (brand != null)
            {
                // Same series listing as the database branch, reached only when neither database
                // mode nor a group is given.
                MaterialLibraryManufacturerDBManager dbManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(brand.BrandID);

                if (dbManager == null) return new ObservableCollection<SeriesLandingListItem>();

                List<MaterialSeries> series = dbManager.GetSeries();
                foreach (var series1 in series)
                {
                    var newLine = new SeriesLandingListItem();
                    newLine.Tag = series1;
                    newLine.Name = series1.Name;
                    items.Add(newLine);
                }
                allBrands = false;
            }
            else
            {
                // Default view: the custom database, if registered and carrying info, plus every
                // material group.
                var customDB = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(MaterialBrand.CUSTOM_DATABASE_ID);
                if (customDB?.DBInfo != null)
                {
                    // This renames the manager's own DBInfo object to the localized label, so the
                    // new name stays on that object after this list is built.
                    customDB.DBInfo.Name = FrameworkStrings.CUSTOM_MATERIALS;
                    var newLine = new SeriesLandingListItem();
                    newLine.Tag = customDB.DBInfo;
                    newLine.Name = customDB.DBInfo.Name;
                    items.Add(newLine);
                }

                var groups = MaterialLibraryDBManager.Instance.GetMaterialGroups();

                foreach (var group in groups)
                {
                    var newLineGroup = new SeriesLandingListItem();
                    newLineGroup.Tag = group;
                    // Groups are labelled by their category description.
                    newLineGroup.Name = group.MaterialCategory.Description;
                    items.Add(newLineGroup);
                }
                allBrands = false;
            }

            // string.CompareTo is culture-sensitive; database, folder and group entries end up in
            // one alphabetical order.
            items.Sort((a, b) => a.Name.CompareTo(b.Name));
            return new ObservableCollection<SeriesLandingListItem>(items);
        }

        /// <summary>
        /// Lists only the immediate subdirectories of the pattern folder, each tagged with its full
        /// path; a missing folder makes Directory.GetDirectories throw out to the caller.
        /// </summary>
        private static List<SeriesLandingListItem> GetPatternFolders()
        {
            var retVal = new List<SeriesLandingListItem>();
            string[] directories = Directory.GetDirectories(MaterialAssistant.PatternFolderAbsolutePath);

            foreach (string directory in directories)
            {
                var newLineGroup = new SeriesLandingListItem();
                newLineGroup.Tag = directory;
                // A dot in a folder name is treated as an extension, so a folder named "a.b" is
                // shown as "a".
                newLineGroup.Name = Path.GetFileNameWithoutExtension(directory);
                retVal.Add(newLineGroup);
            }
            return retVal;
        }
    }
}
