/*
 * Loads regions from a DXF or DWG file through DxfRegionManager and, if loading yields regions,
 * switches to the DXF import tool. It is enabled only in the AddRegionPolygons work mode, with a
 * valid cursor position and at most one selected region. It is offered only when the current
 * region is visible with an area of at least 1.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util.DXF;

namespace ApertureCommands
{
    public class ImportDxfCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                if (RegionCommands.GetSelectedRegions().Count > 1)
                {
                    return false;
                }

                if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.AddRegionPolygons)
                {
                    return !CursorPosition.IsNaN();
                }

                return false;
            }
        }

        public override bool IsAvailable

        {
            get
            {
                VisibleRegion vr = RegionCommands.CurrentRegion as VisibleRegion;

                if (vr == null)
                {
                    return false;
                }

                if (vr.Area.CalculateArea() < 1)
                {
                    return false;
                }

                return true;
            }
        }

        protected override void OnInitialize()
        {
            OpenFileDialog myDialog = new OpenFileDialog()
                                      {
                                          Filter = BuildDxfOpenFilter()
                                      };
            if (myDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var filePath = myDialog.FileName;

                    // Only InvalidDataException is caught here, and it is shown as the
                    // too-many-regions message; any other exception leaves this method.
                    DxfRegionManager.Load(filePath);
                }
                catch (InvalidDataException)
                {
                    PritezaMessageBox.Show(Priteza.Framework.FrameworkStrings.TOO_MANY_REGIONS_ERROR,
                        PritezaMessageBoxTypes.MessageEx, false, null);
                    return;
                }

                // A null region list after loading is reported with the 3D-region message, and the
                // tool is not switched.
                if (DxfRegionManager.GetRegions() == null)
                {
                    PritezaMessageBox.Show(Priteza.Framework.FrameworkStrings.REGION_3D_ERROR,
                        PritezaMessageBoxTypes.MessageEx, false, null);
                    return;
                }

                Priteza.Framework.Get.UIManager.SetCurrentToolType(ToolTypes.DXFImportRegionsTool);
            }
        }

        /// <summary>
        /// Builds three filter entries: a combined one matching both extensions, then DXF alone,
        /// then DWG alone. The combined entry comes first, so it is the one the dialog shows
        /// initially.
        /// </summary>
        public static string BuildDxfOpenFilter()
        {
            StringBuilder filterString = new StringBuilder();
            filterString.Append("All CAD files | *.dxf; *.dwg|");
            filterString.Append("DXF files (*.dxf) |*.dxf|DWG (*.dwg)|*.dwg");
            return filterString.ToString();
        }
    }
}
