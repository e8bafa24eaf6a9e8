/*
 * Copies the current mural's outermost group into the active selection basket. IsActive requires a
 * current room, an active basket, and a current mural that belongs to a group. Execute then uses
 * all three without null checks of its own.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Document;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public class CopyGroupToBasketCommand : MuralCommandBase
    {
        public override bool IsActive
        {
            get
            {
                if (Priteza.Framework.Get.CurRoom == null)
                {
                    return false;
                }

                if (SelectionBasketManager.Instance.ActiveBasket == null)
                {
                    return false;
                }

                if (Priteza.Framework.Get.CurMural == null || Priteza.Framework.Get.CurMural.Group == null)
                {
                    return false;
                }

                return true;
            }
        }

        protected override void Execute()
        {
            GroupObject grp = Copier.Copy(Priteza.Framework.Get.CurMural.GetRootParentGroup());
            Priteza.Framework.Document.SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.ActiveBasket, grp);
        }
    }
}
