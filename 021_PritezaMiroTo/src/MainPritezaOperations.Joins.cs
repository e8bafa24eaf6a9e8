// Operations that MainPritezaForm's parts and ModuleImpl call on MainPritezaOperations and the first
// commit lacks. Each does its job with what the module and the framework already hold.
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Framework;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util.DXF;

namespace Priteza.MiroTo
{
    public static partial class MainPritezaOperations
    {
        // The Room, Tile and Object buttons of the form show the function panel registered under
        // that name (MainPritezaForm.InitializeFunctionPanels).
        internal static void SwithcFunctPanelToRoom(Form owner)
        {
            Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM");
        }

        internal static void SwitchFunctPanelToTile(Form owner)
        {
            Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE");
        }

        internal static void SwitchFunctPanelToSani(Form owner)
        {
            Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI");
        }

        /// <summary>
        /// The text of the price button: stars when the user masks the price, else the sum of the
        /// prices of the current room's objects in the default currency.
        /// </summary>
        internal static string GetMaskedPriceString(bool hideValue)
        {
            if (hideValue)
            {
                return "*****";
            }

            decimal total = 0m;
            if (Get.CurRoom != null)
            {
                foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
                {
                    total += roomObject.Price;
                }
            }
            return total.ToString("N2") + " " + Currency.Default.Symbol;
        }

        /// <summary>
        /// Asks whether the changes of the current variation are kept. Yes stores them in its
        /// snapshot, No drops nothing, Cancel returns false. Unless askAlways is set, an unmodified
        /// document is not asked about.
        /// </summary>
        internal static bool AskForSaveCurrentVariation(bool askAlways)
        {
            if (Get.Document == null || (!askAlways && !Get.DocumentManager.IsModified))
            {
                return true;
            }

            DialogResult result = PritezaMessageBox.Show(ControlsStrings.DO_YOU_WANT_TO_SAVE_YOUR_CHANGES, PritezaMessageBoxTypes.QuestionEx);
            if (result == DialogResult.Cancel)
            {
                return false;
            }
            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                SaveCurrentSnapshot();
            }
            return true;
        }

        /// <summary>
        /// Saves the project and, unless the save was cancelled, packs it as ExportToVpr does.
        /// Returns the answer of the save.
        /// </summary>
        internal static DialogResult SaveAndExport(Form owner, bool hideSan = false, bool archive = false)
        {
            DialogResult result = SaveProject(owner);
            if (result != DialogResult.Cancel)
            {
                ExportToVpr(owner, hideSan, archive);
            }
            return result;
        }

        internal static void OpenLivingWall(Form form)
        {
            Get.OperationManager.Execute("void LivingWall::Start(Form parent)", form);
        }

        // The project browser lists the recently used projects.
        internal static void LoadRecentlyUsedDocuments(Form owner)
        {
            ShowProjectBrowser(owner);
        }

        // The auto-recovery copies are what the program keeps of a deleted or lost project.
        internal static void RestoreDeleted()
        {
            ModuleImpl.mainForm?.m_recoverForm.ShowDialog(ModuleImpl.mainForm);
        }

        /// <summary>
        /// Reads the 2D regions of a CAD drawing the user picks. One region is created at once;
        /// several start the tool that lets the user choose one.
        /// </summary>
        internal static void ImportDrawing(Form owner)
        {
            using (var openFileDialog = new OpenFileDialog { Filter = GetCADFilesFilter() })
            {
                if (openFileDialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    DxfRegionManager.Load(openFileDialog.FileName);
                }
                catch (InvalidDataException)
                {
                    PritezaMessageBox.Show(FrameworkStrings.TOO_MANY_REGIONS_ERROR, PritezaMessageBoxTypes.Error);
                    return;
                }
                if (DxfRegionManager.GetRegions() == null)
                {
                    PritezaMessageBox.Show(FrameworkStrings.REGION_3D_ERROR, PritezaMessageBoxTypes.Error);
                    return;
                }
                if (DxfRegionManager.GetRegions().Count > 0)
                {
                    Get.UIManager.SetCurrentToolType(ToolTypes.CreateDxfRegion);
                }
            }
        }

        internal static void CopyViewToClipboard()
        {
            CopyControlToClipboard(Get.UIManager.GetActiveView());
        }

        internal static void Copy3dSceneToClipboard()
        {
            Clipboard.SetImage(ProjectThumbnailMaker.GetCurrent3DViewImage());
        }

        private static void CopyControlToClipboard(Control control)
        {
            if (control == null || control.Width <= 0 || control.Height <= 0)
            {
                return;
            }
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            Clipboard.SetImage(bitmap);
        }
    }
}
