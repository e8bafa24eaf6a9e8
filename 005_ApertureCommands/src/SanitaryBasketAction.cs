/*
 * Adds the current selection, or else the current room object, to the selection basket held in
 * _basketItems. A non-empty room selection takes priority: murals are skipped, room objects and
 * groups are reduced to their main IDM product where one exists and then cloned, and other groups
 * are copied whole. Without a selection the current object is handled the same way, except that a
 * grouped object outside explorer mode brings in its root group. Reset clears the basket
 * reference.
 */
namespace ApertureCommands;

using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Sanitary.IDM.Helpers;

internal class SanitaryBasketAction : ActionBase
{
    /// <summary>
    /// Basket target for every item added; while it is null, OnInitialize adds nothing.
    /// </summary>
    private SelectionBasketItems _basketItems;

    public override bool IsAvailable
    {
        get
        {
            if (Get.CurRoom == null) {
                return false;
            }
            
            var sel = Get.CurRoom.GetSelectedElements();
            // With a selection, availability depends only on whether it holds any room object or
            // group, not on the basket.
            if (sel.Any()) {
                return sel.Any(c => c is RoomObject || c is GroupObject);
            }
            
            RoomObject currentRoomObject = Get.CurRoomObject;
            if (currentRoomObject == null) {
                return false;
            }

            // Grouped objects are offered without the basket check below.
            if (currentRoomObject.Group != null) {
                return true;
            }
            // An ungrouped object is offered only if a basket is set and does not already contain
            // that object.
            return _basketItems != null && !SelectionBasketManager.Instance.ContainSanitary(_basketItems, currentRoomObject, "");
        }
    }

    protected override void OnInitialize()
    {
        if (_basketItems == null)
            return;

        List<RoomElement> sel = Get.CurRoom.GetSelectedElements();
        if (sel.Any()) {
            foreach (RoomElement currentRoomElement in sel) {
                
                if (currentRoomElement is Priteza.Datamodel.Architect.Murals.Mural)
                    continue;

                if (currentRoomElement is RoomObject roomObject) {
                    var mainProduct = Priteza.Framework.Sanitary.IDM.Helpers.IDMUtils.GetMainIDMGroupObject(roomObject);
                    if (mainProduct != null) {
                        roomObject = mainProduct;
                    }
                    
                    RoomObject clone = (RoomObject)roomObject.DeepClone();
                    SelectionBasketManager.Instance.AddItem(_basketItems, clone, true, true, "");
                }
                else if (currentRoomElement is GroupObject grp) {
                    // A group with a main room object contributes a clone of that object;
                    // otherwise the whole group is copied with Copier and added through the group
                    // overload.
                    var mainProduct = IDMUtils.GetMainRoomObjectOfGroup(grp);

                    if (mainProduct != null) {
                        var clone = (RoomObject)mainProduct.DeepClone();
                        SelectionBasketManager.Instance.AddItem(_basketItems, clone, true, true, "");
                    }
                    else {
                        var copyGrp = Priteza.Framework.UI.Auxiliary.Copier.Copy(grp);
                        SelectionBasketManager.Instance.AddItem(_basketItems, copyGrp);
                    }
                }
            }
        }
        else {
            RoomObject curRoomObject = Get.CurRoomObject;
            // An IDM group's main object takes precedence and ends the action, so the group
            // handling below never applies to it.
            var IDMObject = Priteza.Framework.Sanitary.IDM.Helpers.IDMUtils.GetMainIDMGroupObject(curRoomObject);
            if (IDMObject != null)
            {
                var cloneObj = (RoomObject)IDMObject.DeepClone();
                SelectionBasketManager.Instance.AddItem(_basketItems, cloneObj, true, true, "");
                return;
            }

            if (curRoomObject.Group != null && Get.UIManager.ExplorerActivated() == false)
            {
                // The outermost parent group is preferred, with a fallback to the immediate group
                // when GetRootParentGroup returns null.
                var group = curRoomObject.GetRootParentGroup();
                
                if(group==null)
                    group = curRoomObject.Group;

                var rootGroup = Priteza.Framework.UI.Auxiliary.Copier.Copy(group);
                SelectionBasketManager.Instance.AddItem(_basketItems, rootGroup);
            }
            else
            {
                RoomObject clone = (RoomObject)curRoomObject.DeepClone();
                SelectionBasketManager.Instance.AddItem(_basketItems, clone, true, true, "");
            }
        }
    }

    public override void Reset()
    {
        base.Reset();
        _basketItems = null;
    }
}
