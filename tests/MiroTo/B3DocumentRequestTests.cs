/*
 * Builds a new main document holding one tile packet and one sanitary packet, then gives the B3
 * document manager its partner, document, path and project. It checks that
 * CreateAltDocumentRequest carries these into the request's fields and makes one item per packet.
 * The sanitary item keeps the position id it had in the list of items sent before, and
 * CreateObjectsInfo reports the same ids afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Document.PartList;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.MiroTo.CalleRen3ComunicationForms;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The B3 document dialog's request: customer, document number and status, project file, and one
    /// item per part-list packet, items sent before keeping their position ids.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class B3DocumentRequestTests
    {
        [Fact]
        public void RequestCarriesTheDocumentAndKeepsPositionsOfItemsSentBefore()
        {
            // A fresh main document, so only the two packets added below reach the request.
            Get.DocumentManager.NewMainDocument();
            var document = Get.DocumentManager.MainDocument;
            document.TilePartListData.TilePacketsData.Add(new TilePacketData(11, 300, 600, 40, 8.5f));
            document.SanitaryPartListData.SanitaryPacketsData.Add(new SanitaryPacketData("WC-7", "VB", "7001", 360, 540, 400));
            var manager = DalvazaB3DocumentManager.Instance;
            manager.SetCurrentBusinessPartnerInfo(4711);
            manager.AddDocumentToProcessUnit("A", 99);
            manager.SetFullDocumentPath("K1");
            manager.SetCurrentProjectId("P1");
            // Sanitary article 7001 was sent before as position 3, so its item must come back with
            // id 3, not a new one.
            var sent = new List<PostenObjectInfo> { new PostenObjectInfo { ObjectType = PostenObjectInfo.PostenObjectType.Sani, ArticleNumber = "7001", PositionId = "3" } };

            var request = manager.CreateAltDocumentRequest(sent);

            Assert.True(request.kundennummerSpecified && request.belegnummerSpecified);
            // The full document path set above comes back as the first info text.
            Assert.Equal(new object[] { 4711L, 99L, "A", "P1", "K1" }, new object[] { request.kundennummer, request.belegnummer, request.bearbeitungskennzeichen, request.externeBelegnummer, request.infoTexte[0].text });
            // The tile item comes first with id 4, while the sanitary item keeps 3.
            Assert.Equal(new[] { "4", "3" }, request.posten.Select(p => p.positionsID));
            // The tile quantity is the packet's last argument, 8.5; the sanitary item counts as
            // one.
            Assert.Equal(new[] { 8.5m, 1m }, request.posten.Select(p => p.menge));
            // The manager reports the ids the request assigned when asked again.
            Assert.Equal(new[] { "4", "3" }, manager.CreateObjectsInfo().Select(o => o.PositionId));
        }
    }
}
