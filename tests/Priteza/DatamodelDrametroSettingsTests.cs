using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Drametro;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// The files that a catalogue keeps beside its data: the per-object display settings (double side, flipped and
    /// rebuilt normals) and the price list.
    /// </summary>
    public class DatamodelDrametroSettingsTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "dmset" + Guid.NewGuid().ToString("N"));
        private readonly string folder;

        public DatamodelDrametroSettingsTests()
        {
            DrametroDBManager.Initialise(root);
            folder = Path.Combine(DrametroDBManager.Instance.RootDir, "TST");
            Directory.CreateDirectory(folder);
            File.WriteAllText(DrametroDBManager.Instance.RootDir + DrametroCommon.DrametroDBName.GetXmlVarName("TST"),
                "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Test</Name></Hersteller></VAR>");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>A setting changed before any query keeps the settings saved earlier.</summary>
        [Fact]
        public void SettingsChangedBeforeAnyQuery_KeepTheSavedOnes()
        {
            foreach (string file in new[] { "DoubleSideObjects.ds", "NormalsFlipObjects.nf", "NormalsRebuildWithSmoothingParameter.nrs" })
            {
                File.WriteAllLines(Path.Combine(folder, file), new[] { "OLD" });
            }
            var db = new DrametroDBXml("TST", DrametroDBManager.Instance);
            var changed = new List<string> { "NEW" };
            db.SetAsAllowDoubleSideObjects(changed, true);
            db.SetAsNormalsFlipObjects(changed, true);
            db.SetAsNormalsFlipObjects(changed, false);
            db.SetAsNormalsRebuildObjects(changed, true, null);

            var reopened = new DrametroDBXml("TST", DrametroDBManager.Instance);
            Assert.True(reopened.AllowDoubleSide("NEW"));
            Assert.True(reopened.AllowDoubleSide("OLD"));
            Assert.False(reopened.NeedFlipNormalsAndFaces("NEW"));
            Assert.True(reopened.NeedFlipNormalsAndFaces("OLD"));
            Assert.True(reopened.NeedRebuildNormals("NEW"));
            Assert.True(reopened.NeedRebuildNormals("OLD"));
        }

        /// <summary>A price list that holds an order number twice takes a new price for it, the one that is read back.</summary>
        [Fact]
        public void PriceOfAnOrderNumberListedTwice_IsSaved()
        {
            File.WriteAllText(DrametroDBManager.Instance.RootDir + DrametroCommon.DrametroDBName.GetXmlPriceName("TST"),
                "<Objects><Object><Order_Number>WB600</Order_Number><Price>120</Price></Object><Object><Order_Number>WB600</Order_Number><Price>130</Price></Object></Objects>");

            new DrametroDBXml("TST", DrametroDBManager.Instance).SavePriceByOrderNumber("WB600", 99);

            Assert.Equal(99.0, new DrametroDBXml("TST", DrametroDBManager.Instance).GetPriceByOrdernumber("WB600"));
        }
    }
}
