/*
 * Collects the state for the next B3 document request and then builds it. Callers set the
 * customer, document status and number, file path and project id through the setters before
 * calling CreateAltDocumentRequest. That method lists visible tile packets and then sanitary
 * packets as items. Each item reuses the position id of a matching item that was sent before, or
 * gets a new id above the highest previous one. The item list of the last request is kept in
 * m_objectsInfo, so CreateObjectsInfo must follow the request it belongs to.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Web.Services.PriviVelServices;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
    /// <summary>
    /// Holds what the next B3 document request is made of (customer, document number and status,
    /// project file and id) and builds the request with one item per tile and sanitary packet of
    /// the open project.
    /// </summary>
    public class DalvazaB3DocumentManager
    {
        private long? m_customerId;
        private string m_documentStatus;
        private long? m_documentId;
        private string m_fullDocumentPath;
        private string m_projectId;
        private List<PostenObjectInfo> m_objectsInfo = new List<PostenObjectInfo>();

        public static DalvazaB3DocumentManager Instance { get; } = new DalvazaB3DocumentManager();

        /// <summary>
        /// An unset customer reads as 0. In that case the request also marks the customer number as
        /// not specified.
        /// </summary>
        public long CustomerId { get { return m_customerId ?? 0; } }

        /// <summary>True once a customer is set for the next document.</summary>
        public bool IsNewCustomer()
        {
            return m_customerId.HasValue;
        }

        public void SetCurrentBusinessPartnerInfo(long customerId)
        {
            m_customerId = customerId;
        }

        /// <summary>A null document number asks for a new document.</summary>
        public void AddDocumentToProcessUnit(string status, long? documentId)
        {
            m_documentStatus = status;
            m_documentId = documentId;
        }

        public void SetFullDocumentPath(string path)
        {
            m_fullDocumentPath = path;
        }

        public void SetCurrentProjectId(string projectId)
        {
            m_projectId = projectId;
        }

        /// <summary>
        /// Items already sent (previousObjects) keep their position ids; new ones get the next.
        /// </summary>
        public auftragAltClientApiUniversalBeleganlageUndAenderungVO CreateAltDocumentRequest(List<PostenObjectInfo> previousObjects)
        {
            // A null document id is sent as 0 with belegnummerSpecified false.
            var request = new auftragAltClientApiUniversalBeleganlageUndAenderungVO
            {
                kundennummer = CustomerId,
                kundennummerSpecified = IsNewCustomer(),
                belegnummer = m_documentId ?? 0,
                belegnummerSpecified = m_documentId.HasValue,
                bearbeitungskennzeichen = m_documentStatus,
                externeBelegnummer = m_projectId,
                infoTexte = new[] { new auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO { name = "Datei", text = m_fullDocumentPath } }
            };

            var previous = previousObjects ?? new List<PostenObjectInfo>();
            // The new-id counter starts at the highest numeric previous position id. Ids that are
            // not numbers count as 0, and an empty list gives 0. For example, ids "3", "7" and "x"
            // give 7, so the first new item gets "8".
            int nextId = previous.Select(p => int.TryParse(p.PositionId, out var id) ? id : 0).DefaultIfEmpty(0).Max();
            // The list is reset before the loops because AddObject checks it for position ids
            // already used in this request.
            m_objectsInfo = new List<PostenObjectInfo>();
            var document = Get.Document;
            // Hidden tiles are always left out here, since there is no flag to include them.
            foreach (var packet in document.TilePartListData.TilePacketsData.Where(p => !document.TilePartListData.HiddenTiles.Contains(p.TileId)))
            {
                var tile = Priteza.Framework.DB.Tile.TileDBManager.Instance.GetTileByID(packet.TileId);
                // Without an order number, the tile id becomes the article number. nextId is
                // shared by both loops, so tile and sanitary items never get the same new id.
                AddObject(PostenObjectInfo.PostenObjectType.Tile, tile?.OrderNumber ?? packet.TileId.ToString(), (decimal)packet.AmountToOrder, previous, ref nextId);
            }
            foreach (var packet in document.SanitaryPartListData.SanitaryPacketsData)
            {
                AddObject(PostenObjectInfo.PostenObjectType.Sani, packet.OrderNumber ?? packet.SanitaryId, 1, previous, ref nextId);
            }

            // Previous items with no match in the current packets are not carried into the
            // request.
            request.posten = m_objectsInfo.Select(o => new auftragAltClientApiUniversalBeleganlageUndAenderungPostenVO
            {
                artikelnummer = o.ArticleNumber, ean = o.EAN, menge = o.AmountToOrder, positionsID = o.PositionId
            }).ToArray();
            return request;
        }

        /// <summary>The items of the last request, to be kept with the project.</summary>
        public List<PostenObjectInfo> CreateObjectsInfo()
        {
            // Returns a copy, so callers cannot change the list the last request was built from.
            return new List<PostenObjectInfo>(m_objectsInfo);
        }

        private void AddObject(PostenObjectInfo.PostenObjectType type, string articleNumber, decimal amount, List<PostenObjectInfo> previous, ref int nextId)
        {
            // A previous item matches on type and article number, but only if its position id is
            // not yet used in this request. For example, if one tile "A" was sent earlier at
            // position "2" and two packets now have "A", the first reuses "2" and the second gets
            // a new id.
            var sent = previous.FirstOrDefault(p => p.ObjectType == type && p.ArticleNumber == articleNumber && m_objectsInfo.All(o => o.PositionId != p.PositionId));
            // The EAN is copied only from a matched previous item. New items have no EAN.
            m_objectsInfo.Add(new PostenObjectInfo
            {
                ObjectType = type, ArticleNumber = articleNumber, AmountToOrder = amount, EAN = sent?.EAN,
                PositionId = sent != null ? sent.PositionId : (++nextId).ToString()
            });
        }
    }
}
