/*
 * Exports the room's murals as DXF in 2D or 3D according to the constructor flag. Which murals are
 * taken depends on the view: Room view uses every mural of the current room, while Structure view
 * uses only those RoomShell reports as nearest to the current wall face.
 */
namespace ApertureCommands;

using System.Linq;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.UI.Auxiliary;

public sealed class ExportMuralsDxfAction : DxfExportCommandBase
{
    /// <param name="is2DGeometry">Exports 2D outlines instead of 3D geometry.</param>
    public ExportMuralsDxfAction(bool is2DGeometry)
    {
        Is2DGeometry = is2DGeometry;
    }

    protected override void OnInitialize()
    {
        SaveFileDialog _fileDialog = new SaveFileDialog
        {
            Filter = GetFileFilter()
        };

        if (_fileDialog.ShowDialog() == DialogResult.OK) {
            if (Is2DGeometry) {
                var shapesList = new System.Collections.Generic.List<Priteza.Geom2D.Shapes.Area>();
                if (Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Room) {
                    // Room view exports each mural's footprint on the ground.
                    shapesList.AddRange(Get.CurRoom.Murals.Select(m => m.GetShapeOnGround()));
                }
                if (Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Structure) {
                    // Structure view projects each nearest mural onto the current wall face. Any
                    // other view mode leaves the list empty, so an empty shape list is passed to
                    // the exporter.
                    shapesList.AddRange(RoomShell.GetNearestMurals(Get.CurRoom.CurrentWallFace).Select(m => new MuralOnFaceEx(m, Get.CurRoom.CurrentWallFace)).Select(muralol => muralol.ShapeOnPlane));
                }
                Get.OperationManager.Execute("void ExportMuralToDXF2D()", _fileDialog.FileName, shapesList, Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Room);
            }
            else {
                Priteza.Datamodel.Architect.Murals.MuralCollection muralsCollection;
                // Only Structure view builds a new collection; every other view passes the room's
                // own Murals collection straight to the exporter.
                if (Get.UIManager.ViewMode == Priteza.Framework.UI.ViewModes.Structure) {
                    muralsCollection = new Priteza.Datamodel.Architect.Murals.MuralCollection();
                    foreach (var muralProto in RoomShell.GetNearestMurals(Get.CurRoom.CurrentWallFace)) {
                        muralsCollection.Add(muralProto);
                    }
                }
                else {
                    muralsCollection = Get.CurRoom.Murals;
                }
                Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", _fileDialog.FileName, muralsCollection);
            }
        }
    }
}
