/*
 * Keeps a single shared instance of each import and export dialog, so callers reuse the same form
 * objects and any state they hold instead of creating new ones. The mural dialog sits apart from
 * the others: it is a static field reached through the class, not through Instance.
 */
using System.Windows.Forms;

using Priteza.CylaRex.Export;
using Priteza.CylaRex.Import;

namespace Priteza.CylaRex
{
    public class DialogController
    {
        /// <summary>
        /// These instance fields are set up when the static instance below is constructed, so the
        /// first use of DialogController creates all six forms at once.
        /// </summary>
        private Import3DObjectForm import3DObjectForm = new Import3DObjectForm();
        private FbxExportDialog fbxExportDialog = new FbxExportDialog();
        private IfcRoomSelectorForm ifcRoomSelectorForm = new IfcRoomSelectorForm();
        private IfcExportDialog ifcExportDialog = new IfcExportDialog();
        private IfcObjectReplacementForm ifcObjectReplacementForm = new IfcObjectReplacementForm();
        private IfcProgressForm ifcProgressForm = new IfcProgressForm();

        public static DialogController Instance { get { return instance; } }
        public Import3DObjectForm Import3DObjectForm { get { return import3DObjectForm; } }
        public FbxExportDialog FbxExportDialog { get { return fbxExportDialog; } }
        public IfcRoomSelectorForm IfcRoomSelectorForm { get { return ifcRoomSelectorForm; } }
        public IfcExportDialog IfcExportDialog { get { return ifcExportDialog; } }
        public IfcObjectReplacementForm IfcObjectReplacementForm { get { return ifcObjectReplacementForm; } }
        public IfcProgressForm IfcProgressForm { get { return ifcProgressForm; } }
        public static ImportMuralDialog ImportMuralDialog { get { return importMuralDialog; } }

        /// <summary>
        /// Static initializers run in the order they are written, so this instance is created
        /// before importMuralDialog.
        /// </summary>
        private static DialogController instance = new DialogController();
        private static readonly ImportMuralDialog importMuralDialog = new ImportMuralDialog();
    }
}
