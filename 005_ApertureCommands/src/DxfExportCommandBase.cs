/*
 * Abstract base for DXF export menu commands. The command is offered only in the mural page work
 * mode while the current room has at least one mural, and it is enabled only while the cursor
 * position is not NaN. Subclasses supply the export work. The base gives them two operation-name
 * strings and a file-dialog filter that lists DXF and DWG files.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI;
using System.Text;
using System.Linq;
namespace ApertureCommands
{
    /// <summary>
    /// Базовая команда экспорта в формат DXF.
    /// </summary>
    public abstract class DxfExportCommandBase : ActionBase
    {

        protected virtual bool Is2DGeometry { get; set; }
        protected const string Export3dOperationName = "void ExportToDXF3D(string filename, GroupObject group)";
        protected const string MuralExportOperationName = "void ExportMuralToDXF2D()";
        /// <summary>
        /// Флаг возможности экспорта муральных панелей в формат DXF.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                // CurRoom is tested first so the Murals count below never dereferences a missing
                // room.
                if (Priteza.Framework.Get.CurRoom == null) return false;
                return Priteza.Framework.Get.UIManager.WorkMode == WorkModes.pageMural && Priteza.Framework.Get.CurRoom.Murals.Count > 0;
            }
        }
        /// <summary>
        /// Флаг возможности команды: <see cref="DxfExportCommandBase"/>.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // A NaN cursor position disables the command, and any other position enables it.
                if (CursorPosition.IsNaN()) return false;
                return true;
            }
        }

        protected override void OnInitialize()
        {
        }

        protected string GetFileFilter()
        {
            var builder = new StringBuilder();
            // The filter is made of description|pattern pairs, so this string gives the dialog two
            // choices, *.dxf and *.dwg.
            builder.Append("DXF files (*.dxf) |*.dxf|DWG (*.dwg)|*.dwg");
            return builder.ToString();
        }
    }
}
