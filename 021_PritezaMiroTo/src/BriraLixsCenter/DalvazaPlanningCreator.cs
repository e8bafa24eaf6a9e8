/*
 * Turns the open project's part lists into a planning object. It reads the main document once and
 * then appends articles to one materialList in a fixed order: tiles, then sanitary packets, then
 * material packets, each group only when its flag is set. Nothing is cached between calls except
 * the single creator instance, so every call rebuilds the planning from the document's current
 * state.
 */
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Output.Dalvaza;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.BriraLixsCenter
{
    /// <summary>
    /// Builds the planning sent to the consultation portal from the part lists of the open project:
    /// one article per tile, sanitary and material packet. The first commit lacks it.
    /// </summary>
    public class DalvazaPlanningCreator
    {
        /// <summary>
        /// Shared creator. It is made on the first GetInstance call and reused after that.
        /// </summary>
        private static DalvazaPlanningCreator ms_instance;

        public static DalvazaPlanningCreator GetInstance()
        {
            return ms_instance ?? (ms_instance = new DalvazaPlanningCreator());
        }

        /// <summary>
        /// Tiles hidden in the part list are left out unless includeHidden is set.
        /// </summary>
        public DalvazaPlanning CreatePlanning(bool sanitary, bool tiles, bool materials, bool includeHidden)
        {
            var document = DocumentManager.MainDocument;
            var planning = new DalvazaPlanning { projectName = document.FileName };
            if (tiles)
            {
                // HiddenTiles is checked per packet by TileId, so every packet of a hidden tile is
                // dropped unless includeHidden is set.
                foreach (var packet in document.TilePartListData.TilePacketsData.Where(p => includeHidden || !document.TilePartListData.HiddenTiles.Contains(p.TileId)))
                {
                    // The lookup result may be null. The null-conditionals below then leave name,
                    // description, brand and collection null instead of failing.
                    var tile = Priteza.Framework.DB.Tile.TileDBManager.Instance.GetTileByID(packet.TileId);
                    // Size is width and height joined by "x", for example 300 and 600 giving
                    // "300x600".
                    var article = new DalvazaArticle { amount = packet.AmountToOrder, size = packet.TileWidth + "x" + packet.TileHeight, name = tile?.OrderNumber, description = tile?.Description, brand = tile?.Brand?.Name, collection = tile?.Series?.Name };
                    article.article.id = packet.TileId.ToString();
                    article.magnitude.width = new Quantity { unit = "mm", value = packet.TileWidth };
                    article.magnitude.height = new Quantity { unit = "mm", value = packet.TileHeight };
                    planning.materialList.Add(article);
                }
            }
            if (sanitary)
            {
                foreach (var packet in document.SanitaryPartListData.SanitaryPacketsData)
                {
                    // Every sanitary packet counts as one article, and its size string has three
                    // parts, width x thickness x height.
                    var article = new DalvazaArticle { amount = 1, name = packet.OrderNumber, description = packet.Comment, brand = packet.BrandID, size = packet.Width + "x" + packet.Thickness + "x" + packet.Height };
                    article.article.id = packet.SanitaryId;
                    article.magnitude.width = new Quantity { unit = "mm", value = (float)packet.Width };
                    // Thickness is sent as the length magnitude.
                    article.magnitude.length = new Quantity { unit = "mm", value = (float)packet.Thickness };
                    article.magnitude.height = new Quantity { unit = "mm", value = (float)packet.Height };
                    planning.materialList.Add(article);
                }
            }
            if (materials)
            {
                foreach (var packet in document.MaterialPackets)
                {
                    // Material articles get no size and no magnitudes, only an amount and their
                    // descriptive fields.
                    var article = new DalvazaArticle { amount = (float)packet.AmountToOrder, name = packet.OrderNumber, description = packet.Description, brand = packet.BrandName };
                    article.article.id = packet.ObjectId.ToString();
                    planning.materialList.Add(article);
                }
            }
            return planning;
        }
    }
}
