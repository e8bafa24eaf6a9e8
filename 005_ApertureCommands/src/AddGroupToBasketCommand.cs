/*
 * Adds a group of room elements to a selection basket. IsAvailable requires a current room, a set
 * _basketItems and, depending on the work mode, a current mural or room object that belongs to a
 * group. OnInitialize then picks the group and passes the result of Copier.Copy on it, not the
 * group itself, to SelectionBasketManager. Reset clears the target basket items.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    /// <summary>
    /// Команда добавления группы объектов в корзину выбора.
    /// </summary>
    internal class AddGroupToBasketCommand : BasketCommandBase
    {
        /// <summary>
        /// Target basket list for the added group. While it is null, IsAvailable returns false, and
        /// Reset sets it back to null.
        /// </summary>
        private SelectionBasketItems _basketItems;

        public override bool IsAvailable
        {
            get
            {
                if (Get.CurRoom == null)
                    return false;

                if (_basketItems == null)
                    return false;

                if (Get.UIManager.WorkMode == WorkModes.Mural)
                    return Get.CurMural != null && Get.CurMural.Group != null;

                return Get.UIManager.WorkMode == WorkModes.Object
                    && Get.CurRoomObject != null
                    && Get.CurRoomObject.Group != null;
            }
        }

        protected override void OnInitialize()
        {
            RoomElement element = null;
            if (Get.UIManager.WorkMode == WorkModes.Mural)
                element = Get.CurMural;
            else if (Get.UIManager.WorkMode == WorkModes.Object)
                element = Get.CurRoomObject;

            GroupObject group;
            // A group chosen in the current room takes precedence. Otherwise the explorer state
            // decides: when the explorer is not activated the element's root parent group is used,
            // and when it is activated the element's own group is used. element stays null in work
            // modes other than Mural and Object, and IsAvailable excludes those modes.
            if (Get.CurRoom.CurrentGroupObject != null)
                group = Get.CurRoom.CurrentGroupObject;
            else
                group = !Get.UIManager.ExplorerActivated() ? element.GetRootParentGroup() : element.Group;

            GroupObject groupCopy = Copier.Copy(group);
            SelectionBasketManager.Instance.AddItem(_basketItems, groupCopy);
        }

        public override void Reset()
        {
            base.Reset();
            _basketItems = null;
        }
    }
}
