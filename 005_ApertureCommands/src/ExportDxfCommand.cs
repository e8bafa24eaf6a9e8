/*
 * Exports the current region with DXFExporter2D to a file picked in a save dialog. It is offered
 * when the current region is visible with an area of at least 1. It is enabled only with at most
 * one selected region, a view and a valid cursor position. Export failures are reported to the
 * error log and shown to the user instead of propagating.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util.DXF;

namespace ApertureCommands
{
    public class ExportDxfCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                // Two or more selected regions disable the command; zero or one pass, since only
                // the current region is exported.
                if (RegionCommands.GetSelectedRegions().Count > 1)
                {
                    return false;
                }

                if (View != null)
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
            SaveFileDialog myDialog = new SaveFileDialog()
                                      {
                                          Filter            = BuildDxfFilter(),
                                          RestoreDirectory  = true
                                      };
            // Cancelling the dialog ends the command without exporting anything.
            if (myDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var filePath = myDialog.FileName;

                    DXFExporter2D.Instance.Export(filePath, RegionCommands.CurrentRegion);
                }
                catch (Exception ex)
                {
                    // The exception goes to ErrorManager under a fixed source tag before the user
                    // sees a localized message.
                    ErrorManager.Report("MainPritezaOperations::DXFExport", "Error exporting to DXF", ex,
                        "", true);
                    PritezaMessageBox.Show(CommandsStrings.ERROR_EXPORT_DXF, PritezaMessageBoxTypes.MessageEx,
                        false, null);
                }
            }
        }

        /// <summary>
        /// Returns a save-dialog filter of description|pattern pairs that gives two choices: DXF
        /// and DWG.
        /// </summary>
        public static string BuildDxfFilter()
        {
            StringBuilder filterString = new StringBuilder();
            filterString.Append("DXF files (*.dxf) |*.dxf|DWG (*.dwg)|*.dwg");
            return filterString.ToString();
        }
    }
}
