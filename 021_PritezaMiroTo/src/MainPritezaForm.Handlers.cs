// Event handlers that MainPritezaForm.Designer.cs wires and the first commit lacks. Each one runs the
// operation that MainPritezaOperations or the form already holds for its menu item or button.
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using WPFControls.Explorers;

namespace Priteza.MiroTo
{
    public partial class MainPritezaForm
    {
        /// <summary>
        /// Saves through MainPritezaOperations with this form as owner, then refreshes the project
        /// name label so it shows the project as it stands once the save returns.
        /// </summary>
        private void OnFileSave(object sender, EventArgs e)
        {
            MainPritezaOperations.SaveProject(this);
            UpdateProjectNameLabel();
        }

        /// <summary>
        /// The toolbar button forwards its sender and arguments unchanged to the menu's save
        /// handler, so both paths save and refresh the label the same way.
        /// </summary>
        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            OnFileSave(sender, e);
        }

        private void OnCustomerInfo(object sender, EventArgs e)
        {
            MainPritezaOperations.CustomerInfo();
        }

        private void OnEditPreferences(object sender, EventArgs e)
        {
            MainPritezaOperations.ShowPreferences();
        }

        /// <summary>
        /// The label is refreshed after the import returns on every path, whether or not a project
        /// was actually imported.
        /// </summary>
        private void OnImportProject(object sender, EventArgs e)
        {
            MainPritezaOperations.ImportProject(this);
            UpdateProjectNameLabel();
        }

        /// <summary>
        /// As with import, the label refresh runs unconditionally once the template operation
        /// returns.
        /// </summary>
        private void OnCreateProjectFromTemplate(object sender, EventArgs e)
        {
            MainPritezaOperations.CreateProjectFromTemplate(this);
            UpdateProjectNameLabel();
        }

        /// <summary>
        /// Passing false writes the archive without handing it to the mail client.
        /// </summary>
        private void OnDocumentPackAndSave(object sender, EventArgs e)
        {
            MainPritezaOperations.ExportToVpr(this, false);
        }

        private void OnSendReportByMail(object sender, EventArgs e)
        {
            // The second argument of ExportToVpr hands the written archive to the mail client.
            MainPritezaOperations.ExportToVpr(this, true);
        }

        private void OnExportViewer(object sender, EventArgs e)
        {
            MainPritezaOperations.ExportViewerFile();
        }

        private void OnExport2D(object sender, EventArgs e)
        {
            MainPritezaOperations.DXFExport2D();
        }

        private void OnPublishGeometryTo360(object sender, EventArgs e)
        {
            MainPritezaOperations.Publish3DProjectToPriteZa360(this);
        }

        private void OnRunViewer(object sender, EventArgs e)
        {
            MainPritezaOperations.StartLorleRel();
        }

        private void OnViewConfigurator(object sender, EventArgs e)
        {
            ShowConfigurator();
        }

        /// <summary>
        /// Shows the recovery form modally, owned by this form; m_recoverForm must already be set
        /// when the handler runs, or the call throws.
        /// </summary>
        private void OnLoadAutoRecovery(object sender, EventArgs e)
        {
            m_recoverForm.ShowDialog(this);
        }

        private void OnSelectionBasketShow(object sender, EventArgs e)
        {
            DockUnDockBrowserClick();
        }

        /// <summary>
        /// Each explorer entry of the View menu brings the explorer to the side panel and shows
        /// the panel of its kind.
        /// </summary>
        private void OnShowExplorerTabPage(object sender, EventArgs e)
        {
            // The sender is compared by reference with each View menu item. The room element item
            // maps to Objects and the kitchen element item to CompositionElement. A sender
            // matching none of them returns before any explorer work is done.
            ExplorerType type;
            if (sender == m_menuItemExplorerProjectVariations)
                type = ExplorerType.ProjectVariation;
            else if (sender == m_menuItemExplorerWalls)
                type = ExplorerType.Walls;
            else if (sender == m_menuItemExplorerAperture)
                type = ExplorerType.Apertures;
            else if (sender == m_menuItemExplorerRoofs)
                type = ExplorerType.Roofs;
            else if (sender == m_menuItemExplorerTiles)
                type = ExplorerType.Tiles;
            else if (sender == m_menuItemExplorerMaterials)
                type = ExplorerType.Materials;
            else if (sender == m_menuItemExplorerEdges)
                type = ExplorerType.Edges;
            else if (sender == m_menuItemExplorerRoomElement)
                type = ExplorerType.Objects;
            else if (sender == m_menuItemExplorerKitchenElement)
                type = ExplorerType.CompositionElement;
            else if (sender == m_menuItemExplorerLights)
                type = ExplorerType.Lights;
            else if (sender == m_menuItemExplorerViewpoints)
                type = ExplorerType.Viewpoints;
            else if (sender == m_menuItemExplorerOutput)
                type = ExplorerType.OutputPages;
            else
                return;

            // Both calls run only once a type has matched. For example, clicking the walls item
            // activates the explorer first and then updates the shared explorer control to
            // ExplorerType.Walls.
            MainPritezaOperations.ActivateExplorer();
            SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(type);
        }

        /// <summary>
        /// The entries of the Views menu switch the main view as the view mode buttons do.
        /// </summary>
        private void OnView(object sender, EventArgs e)
        {
            // Matching works as in OnShowExplorerTabPage: the dormer item gives RoofDormer, the 3D
            // item gives View3D, and any other sender leaves without changing the view.
            ViewModes mode;
            if (sender == m_menuItemFloorView)
                mode = ViewModes.Floor;
            else if (sender == m_menuItemWallView)
                mode = ViewModes.Wall;
            else if (sender == m_menuItemMuralsView)
                mode = ViewModes.Mural;
            else if (sender == m_menuItemMuralCapsView)
                mode = ViewModes.MuralCaps;
            else if (sender == m_menuItemApertureSidesView)
                mode = ViewModes.ApertureSide;
            else if (sender == m_menuItemCeilingView)
                mode = ViewModes.Ceiling;
            else if (sender == m_menuItemDormerView)
                mode = ViewModes.RoofDormer;
            else if (sender == m_menuItem3DView)
                mode = ViewModes.View3D;
            else
                return;

            // The operation is named by its signature text and receives the chosen mode as its
            // single argument.
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", mode);
        }

        /// <summary>
        /// A mouse-event entry point for the same action as OnOpenWelcomeScreenButton; both call
        /// ShowStartupScreen with true.
        /// </summary>
        private void OnOpenWelcomeScreen(object sender, MouseEventArgs e)
        {
            ShowStartupScreen(true);
        }

        private void OnOpenWelcomeScreenButton(object sender, EventArgs e)
        {
            ShowStartupScreen(true);
        }

        private void OnNavigationPanel(object sender, EventArgs e)
        {
            // Sends the Checked state the button has when this handler runs. For example, a
            // checked button passes true, so the panel's visibility follows the toggle.
            Get.OperationManager.Execute("void SetNavigationPanelVisibility(bool)", m_buttonNavigationPanel.Checked);
        }

        private void OnShowVariationsListDialog(object sender, EventArgs e)
        {
            // The variations dialog is modal, so the label is refreshed only after it closes,
            // whatever its result.
            SystemDialogController.Instance.ProjectVariationsDialog.ShowDialog(this);
            UpdateProjectNameLabel();
        }
    }
}
