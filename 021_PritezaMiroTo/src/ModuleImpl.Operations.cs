// Operations that ModuleImpl registers and the first commit lacks. Each one runs what the module's
// dialogs or the framework already hold for that job.
using Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.MiroTo.OnlineServices;
using System.IO;
using System.Windows.Forms;

namespace Priteza.MiroTo
{
    public partial class ModuleImpl
    {
        /// <summary>
        /// Reads the material library databases again from the configured folder, as the path
        /// dialog does when that folder changes.
        /// </summary>
        private object ReloadMaterialsDatabasesInBrowser(object[] parameters)
        {
            MaterialLibraryDBManager.Instance.ReloadDatabases(Get.PritezaSettings.MaterialLibraryPath);
            return null;
        }

        /// <summary>
        /// Parameter: the RoomSnapshot dropped on the view (DragDropHandler). Applies it as the
        /// variations dialog does; returns whether it was applied.
        /// </summary>
        private object ApplyProjectVariation(object[] parameters)
        {
            RoomSnapshot snapshot = (parameters != null && parameters.Length > 0) ? parameters[0] as RoomSnapshot : null;
            return SystemDialogController.Instance.ProjectVariationsDialog.ApplySnapshot(snapshot);
        }

        /// <summary>
        /// Parameter: the owner form. Publishes the open project to PriteZa 360; the upload adds the
        /// project's JSON room data, which the AR viewer reads.
        /// </summary>
        private object UploadProjectARDataToPriteza360(object[] parameters)
        {
            if (Get.Document == null || Get.CurRoom == null)
            {
                return null;
            }
            IWin32Window owner = (parameters != null && parameters.Length > 0 ? parameters[0] as IWin32Window : null) ?? mainForm;
            var project = new ProjectRecord(Path.GetFileName(Get.DocumentManager.CurrentProjectFolder));
            project.ProjectFolder = Get.DocumentManager.CurrentProjectFolder;
            Priteza360Helper.PublishOnTheWeb(owner, project);
            return null;
        }

        /// <summary>
        /// The view mode buttons set the mode here before they run "void ChangeViewMode(ViewMode)".
        /// </summary>
        internal static void SetViewMode(ViewModes viewMode)
        {
            Get.UIManager.ViewMode = viewMode;
        }
    }
}
