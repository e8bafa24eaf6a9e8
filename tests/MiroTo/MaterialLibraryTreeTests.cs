/*
 * Creates two template folders in the material storage, plus an empty material library with one
 * manufacturer database on a file adapter. It fills MaterialLibraryDatabaseTreeView on a shown
 * form with that database. It checks that the base materials node lists the folders as series, and
 * that selecting a series by object reports both the series and its database. The finally block
 * unloads the database and deletes only what the test made.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Forms.MaterialAssistant;
using Priteza.MiroTo.MaterialBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The material browser's library tree on a small library: the base materials, whose series are the
    /// template folders of the material storage.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MaterialLibraryTreeTests
    {
        [Fact]
        public void ChoosingASeriesReportsItAndItsLibrary()
        {
            string storage = Path.Combine(Get.MaterialsManager.TemplatesStorage.Location, "MaterialTemplatesStorage");
            // Oak and Walnut under Woods become series of the base materials.
            Directory.CreateDirectory(Path.Combine(storage, "Woods", "Oak"));
            Directory.CreateDirectory(Path.Combine(storage, "Woods", "Walnut"));
            // The tree lists the material assistant's pattern folders after the libraries.
            bool patternFolderMade = !Directory.Exists(MaterialAssistant.PatternFolderAbsolutePath);
            Directory.CreateDirectory(MaterialAssistant.PatternFolderAbsolutePath);
            // The library starts empty, in English, before the one database is registered.
            MaterialLibraryDBManager.InitialiseEmpty("en");
            MaterialLibraryFileAdapter adapter = new MaterialLibraryFileAdapter();
            MaterialLibraryManufacturerDBManager library = new MaterialLibraryManufacturerDBManager();
            library.InitializeAdapter(adapter);
            // Only after registration does the database belong to the shared library the tree and
            // series lookups use.
            MaterialLibraryDBManager.Instance.RegisterDBManager(library);
            try
            {
                using (Form form = new Form())
                {
                    MaterialLibraryDatabaseTreeView tree = new MaterialLibraryDatabaseTreeView();
                    form.Controls.Add(tree);
                    form.Show();
                    tree.Fill(new List<MaterialBrand> { adapter.DBInfo });

                    TreeNode brandNode = tree.Nodes[0];
                    Assert.Equal("Base Materials", brandNode.Text);
                    // Other child nodes may sit beside them, so only Oak and Walnut are picked out
                    // and sorted before comparing.
                    Assert.Equal(new[] { "Oak", "Walnut" }, brandNode.Nodes.Cast<TreeNode>().Select(n => n.Text).Where(n => n == "Oak" || n == "Walnut").OrderBy(n => n));

                    // The series object comes from the same library the tree was filled from.
                    MaterialSeries walnut = library.GetSeries().Single(s => s.Name == "Walnut");
                    tree.SelectNodeBySeries(walnut);

                    Assert.Equal("Walnut", tree.SelectedSeries.Name);
                    Assert.Same(adapter.DBInfo, tree.SelectedDatabase);
                }
            }
            finally
            {
                // Unloading by brand id keeps this database out of later tests.
                MaterialLibraryDBManager.Instance.UnloadDatabase(adapter.DBInfo.BrandID);
                // Only the Woods folder is removed; the storage folder itself may have been there
                // before.
                Directory.Delete(Path.Combine(storage, "Woods"), true);
                if (patternFolderMade)
                {
                    Directory.Delete(MaterialAssistant.PatternFolderAbsolutePath);
                }
            }
        }
    }
}
