/*
 * Fills the wall explorer's menu list with seven commands in four groups. Each null added becomes
 * a separator when ExplorerBase.AddItemsToContextMenu copies the list into the menu.
 */
using System.Windows.Controls;
using DralaVan;

namespace WPFControls.Explorers.WallExplorer
{
    public class WallActionsWrapper : ActionsWrapper
    {
        #region ActionCreator

        /// <summary>
        /// Each call appends to the existing list, so calling it again before Dispose repeats the
        /// entries. The order of the AddItem calls is the order in the menu.
        /// </summary>
        public override void CreateItems()
        {
            ApplyTreeDataOnRibbonAction applyTreeDataOnRibbon = new ApplyTreeDataOnRibbonAction();
            AttributesAction attributes = new AttributesAction();
            OpenInFormDialogAction openInFormDialog = new OpenInFormDialogAction();

            LoadDefaultsAction loadDefaults = new LoadDefaultsAction();
            GoToOwnProductAction goToOwnProduct = new GoToOwnProductAction();

            ManageSkinsAction manageSkins = new ManageSkinsAction();
            CreateSkinsWithEdgesAction createSkinsWithEdges = new CreateSkinsWithEdgesAction();

            AddItem(CreateItem(applyTreeDataOnRibbon));
            AddItem(CreateItem(attributes));
            AddItem(CreateItem(openInFormDialog));
            AddItem(null);
            AddItem(CreateItem(loadDefaults));
            AddItem(null);
            AddItem(CreateItem(manageSkins));
            AddItem(CreateItem(createSkinsWithEdges));
            AddItem(null);
            AddItem(CreateItem(goToOwnProduct));
        }
        #endregion
    }
}
