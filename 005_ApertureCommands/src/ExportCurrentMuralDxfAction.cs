/*
 * Exports only the current mural to a DXF file the user picks, either as a 2D outline or as 3D
 * geometry depending on the flag set at construction.
 */
namespace ApertureCommands;

using System.Windows.Forms;

using Priteza.Framework;

public sealed class ExportCurrentMuralDxfAction : DxfExportCommandBase
{
    /// <param name="is2DGeometry">Exports 2D outlines instead of 3D geometry.</param>
    public ExportCurrentMuralDxfAction(bool is2DGeometry)
    {
        Is2DGeometry = is2DGeometry;
    }

    protected override void OnInitialize()
    {
        SaveFileDialog _fileDialog = new SaveFileDialog
        {
            Filter = GetFileFilter()
        };

        // Cancelling the dialog exports nothing.
        if (_fileDialog.ShowDialog() == DialogResult.OK) {
            if (Is2DGeometry) {
                var shapesList = new System.Collections.Generic.List<Priteza.Geom2D.Shapes.Area>();
                // Room view exports the mural's ground footprint and Structure view its outline on
                // the room's currently visible face. In any other view mode the list stays empty
                // but the export still runs.
                if (Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Room) {
                    shapesList.Add(Get.CurMural.GetShapeOnGround());
                }
                if (Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Structure) {
                    var muralol = new Priteza.Framework.UI.Auxiliary.MuralOnFaceEx(Get.CurMural, Get.CurRoom.CurrentVisibleFace);
                    shapesList.Add(new(muralol.ShapeOnFace));
                }
                // The trailing flag is true only in Room view.
                Get.OperationManager.Execute("void ExportMuralToDXF2D()", _fileDialog.FileName, shapesList, Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Room);
            }
            else {
                // The 3D exporter is given a mural collection, so the single mural is wrapped in
                // one.
                var muralsCollection = new Priteza.Datamodel.Architect.Murals.MuralCollection
                          {
                              Get.CurMural
                          };
                Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", _fileDialog.FileName, muralsCollection);
            }
        }
    }
}
