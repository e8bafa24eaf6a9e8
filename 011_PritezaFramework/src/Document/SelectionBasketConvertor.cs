/*
 * Moves the contents of an old-format selection basket into a new-format basket, which is either
 * the one passed in or a fresh one named after the old basket.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework.Sanitary;

namespace Priteza.Framework.Document {
    public class SelectionBasketConvertor {
        static readonly SelectionBasketConvertor _Instance = new SelectionBasketConvertor();

        private SelectionBasketConvertor() {}

        public static SelectionBasketConvertor Instance { get { return _Instance; } }

        private SelectionBasketManager BasketManager { get { return SelectionBasketManager.Instance; } }

        public SelectionBasketItems ConvertOldBasketToNew(SelectionBasketData oldBasketData, SelectionBasketItems projectBasketDatd = null) {
            SelectionBasketItems projectBasketData = null;
            if (projectBasketDatd != null) {
                projectBasketData = projectBasketDatd;
            }
            else {
                projectBasketData = BasketManager.CreateNewBasket(oldBasketData.Name);
            }

            // Each sanitary room object is replaced by a new one built from its matching sanitary
            // database entry. Without a match, the old object is kept only if it reloads from the
            // database, and otherwise it is dropped.
            List<RoomObject> ros = new List<RoomObject>();
            foreach (RoomObject roomObject in oldBasketData.Sanitary) {
                ISanitary sanitary = SanitaryDatabaseManager.Instance.FindCorrespondingDrametroObjectInSANIDatabase(roomObject.SanitaryObject);
                if (sanitary != null) {
                    var newRo = new RoomObject(sanitary, true);
                    newRo.ReloadSanitaryObjectFromDatabase();
                    ros.Add(newRo);
                }
                else if (roomObject.ReloadSanitaryObjectFromDatabase()) {
                    ros.Add(roomObject);
                }
            }
            // Room objects, groups, tiles and textures are added in this order to the same target
            // basket, which is then returned.
            BasketManager.AddItem(projectBasketData, ros, false);
            BasketManager.AddItem(projectBasketData, oldBasketData.Groups);
            BasketManager.AddItem(projectBasketData, oldBasketData.Tiles, true);
            BasketManager.AddItem(projectBasketData, oldBasketData.Textures);
            return projectBasketData;
        }
    }
}
