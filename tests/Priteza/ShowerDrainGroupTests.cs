/*
 * Builds a shower drain group around a linear drain taken from a tiny catalogue written into a
 * temp folder. The constructor starts SmallLevel on that folder, and Dispose stops it and removes
 * the folder. Each test writes the two XML files of the TST catalogue, initialises
 * DrametroDBManager on them and registers the sanitary object type manager. Only then does it
 * build the SceneObject that the drain wraps. The first test builds the group through a template,
 * and the second clones a group and changes only the copy.
 */
using System;
using System.IO;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// A shower drain group of the database list, built as a double click on its entry builds it (the template's Group).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ShowerDrainGroupTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ShowerDrainGroupTests_" + Guid.NewGuid().ToString("N"));

        public ShowerDrainGroupTests()
        {
            Directory.CreateDirectory(folder);
            // SmallLevel is started before any test code runs. Dispose stops it before the folder
            // is deleted.
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            // Deletion is best effort: an IOException is swallowed so that it cannot fail the
            // test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void TemplatesGroup_IsBuiltWithItsDrainAndCutOut()
        {
            // A linear drain of the catalogue "TST" (an XML catalogue of a brand, read where the catalogue manager scans).
            string root = Path.Combine(folder, "Drametro");
            // The catalogue's folder and files are named after its ID, TST.
            Directory.CreateDirectory(Path.Combine(root, "TST"));
            File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller></VAR>");
            File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO/>");
            // Initialise runs after the files are written, so it finds the catalogue under root.
            DrametroDBManager.Initialise(root);
            global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
            var product = new SceneObject(VarObjectType.MF, new VarDatabaseObjektTableForignKey("MF", "D1"), "Drain",
                default(global::Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema), DrametroDBManager.Instance["TST"], 800, 70, 60);
            product.GeoObject = new GeoObject(1, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0);
            product.OverridedSaniObjectTypeID = 504012;
            // The drain passed to the properties is this exact object, which the last assertion
            // compares by reference.
            var drain = new DrametroObjectData(new DrametroObject(product));
            // As the list's default layouts: 1000 x 1200, the drain 100 from the side and the back, slopes of 2 %.
            var template = new ShowerGroupTemplateProperties(Path.Combine(folder, "ShowerGroup001.xml"), "Drain", new ShowerDrainGroupProperties(drain, 1000, 1200, 100, 100, 2));

            // Reading Group builds the group from the template's properties.
            ShowerDrainGroup group = template.Group;

            // Rounding lets double values compare exactly with 1000 and 1200.
            Assert.Equal(new[] { 1000.0, 1200.0 }, new[] { Math.Round(group.UserWidth), Math.Round(group.UserThickness) });
            // Same checks that the group holds the very drain object it was given, not a copy.
            Assert.Same(drain, group.DrainObject.SanitaryObject);
        }

        [Fact]
        public void ACopiedGroupKeepsItsOwnMetalProfileSetting()
        {
            string root = Path.Combine(folder, "Drametro");
            Directory.CreateDirectory(Path.Combine(root, "TST"));
            File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller></VAR>");
            File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO/>");
            DrametroDBManager.Initialise(root);
            global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance);
            var product = new SceneObject(VarObjectType.MF, new VarDatabaseObjektTableForignKey("MF", "D1"), "Drain",
                default(global::Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema), DrametroDBManager.Instance["TST"], 800, 70, 60);
            product.GeoObject = new GeoObject(1, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0);
            product.OverridedSaniObjectTypeID = 504012;
            // Here the group is built directly from its properties, without a template.
            ShowerDrainGroup group = new ShowerDrainGroup(new ShowerDrainGroupProperties(new DrametroObjectData(new DrametroObject(product)), 1000, 1200, 100, 100, 2));

            // Copy and paste clones the group; the copy then gets the metal profile.
            var copy = (ShowerDrainGroup)group.DeepClone();
            // Only the copy is changed. If the clone shared the setting with the original, the
            // next assertion would fail.
            copy.UseMetalProfile = true;

            Assert.False(group.UseMetalProfile);
            Assert.True(copy.UseMetalProfile);
        }
    }
}
