/*
 * Fills an actions list for the current aperture in a fixed order set by the AddItem calls:
 * delete, reverse and edit; then opening edit and transom edit; then one view action; then transom
 * delete, for doors and double doors only. Null entries are added between these groups. Each
 * action is wrapped by CreateItem before it is added, and which view action is used depends on
 * whether the UI is in 3D mode.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Document;
using DralaVan;
using Priteza.Framework.UI;

namespace WPFControls.Explorers.AperturesExplorer
{
    public class ApertureActionsWrapper : ActionsWrapper
    {
        public override void CreateItems()
        {
            ActionItem openingEditAction = new DocumentActions.OpeningEditAction();
            ActionItem apertureEditAction = new DocumentActions.ApertureEditAction();
            ActionItem apertureReverseAction = new DocumentActions.ApertureReverseAction();
            ActionItem apertureDeleteAction = new DocumentActions.ApertureDeleteAction();
            ActionItem transomAction = new DocumentActions.TransomEditAction();
            ActionItem transomDeleteAction = new DocumentActions.TransomDeleteAction();

            ActionItem focusAction;

            // In 3D the view action focuses on Get.CurAperture; in any other view mode it is
            // ApertureOpenAction instead.
            bool view3D = Get.UIManager.ViewMode == ViewModes.View3D;

            if (view3D)
            {
                focusAction = new DocumentActions.ApertureFocusAction(Get.CurAperture);
            }
            else
            {
                focusAction = new DocumentActions.ApertureOpenAction();
            }

            AddItem(CreateItem(apertureDeleteAction));
            AddItem(CreateItem(apertureReverseAction));
            AddItem(CreateItem(apertureEditAction));
            AddItem(null);

            AddItem(CreateItem(openingEditAction));
            AddItem(CreateItem(transomAction));
            AddItem(null);
            AddItem(CreateItem(focusAction));
            if (Get.CurAperture.OpeningType == OpeningType.Door || Get.CurAperture.OpeningType == OpeningType.DoubleDoor)
            {
                AddItem(null);
                AddItem(CreateItem(transomDeleteAction));                
            }
        }
    }
}
