using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Template;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// A kitchen template's rows of bottom cabinets, as the template builder fills them: the row's list and the links
    /// from each item to the next stay in the same order.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class DatamodelKitchenTemplateTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DatamodelKitchenTemplateTests_" + Guid.NewGuid().ToString("N"));

        public DatamodelKitchenTemplateTests()
        {
            // The walls the rows stand at take their building material from the framework's managers.
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static IDMObject Cabinet(uint shape) => new IDMObject { BasicProfile = new IDMBasicProfile(shape), TypeKey = new IDMTypeKey() };

        private static List<IDMKitchenRowItem> Chain(IDMKitchenRow row)
        {
            var chain = new List<IDMKitchenRowItem>();
            for (var item = row.RowItems[0]; item != null; item = item.Next) chain.Add(item);
            return chain;
        }

        /// <summary>
        /// In a row that joins two others, cabinets added after its corner cabinet go before it; in another row a cabinet
        /// added after the last one was taken out follows the first.
        /// </summary>
        [Fact]
        public void CabinetsAddedAfterACornerOrARemoval_StayInOneChain()
        {
            var row = new IDMKitchenRow(new Wall());
            row.ConnectedRows.Add(new IDMKitchenRow(new Wall()));
            row.ConnectedRows.Add(new IDMKitchenRow(new Wall()));
            row.AddBottomCabinet(Cabinet(1));
            IDMKitchenRowItem corner = row.AddBottomCabinet(Cabinet(27));
            row.AddBottomCabinet(Cabinet(1));
            row.AddBottomCabinet(Cabinet(1));

            Assert.Same(corner, row.RowItems[3]);
            Assert.Equal(row.RowItems, Chain(row));

            var other = new IDMKitchenRow(new Wall());
            other.AddBottomCabinet(Cabinet(1));
            IDMObject last = Cabinet(1);
            other.AddBottomCabinet(last);
            other.RemoveObject(last);
            other.AddBottomCabinet(Cabinet(1));

            Assert.Equal(2, other.RowItems.Count);
            Assert.Equal(other.RowItems, Chain(other));
        }
    }
}
