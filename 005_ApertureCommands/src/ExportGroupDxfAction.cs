/*
 * Exports every mural of the group that the current mural belongs to as DXF, in 2D or 3D according
 * to the constructor flag. Both branches first search the current room's group objects for that
 * group. If the current mural has no group or none matches, the freshly constructed GroupObject
 * stays in place and its murals are what gets exported. The 2D shapes depend on the view mode,
 * while 3D geometry is passed as a mural collection.
 */
namespace ApertureCommands;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

public sealed class ExportGroupDxfAction : DxfExportCommandBase
{
    /// <param name="is2DGeometry">Exports 2D outlines instead of 3D geometry.</param>
    public ExportGroupDxfAction(bool is2DGeometry)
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
                var list = new System.Collections.Generic.List<Priteza.Geom2D.Shapes.Area>();
                GroupObject groupObject = new GroupObject();
                foreach (var group in Get.CurRoom.GroupObjects)
                {
                    // The 2D branch matches groups by ID, while the 3D branch below uses IsEqual.
                    if (Get.CurMural.Group != null && Get.CurMural.Group.ID == group.ID)
                    {
                        groupObject = group;
                        break;
                    }
                }

                if (Get.UIManager.ViewMode == ViewModes.Room) {
                    list.AddRange(groupObject.Murals.Select(g => g.GetShapeOnGround()));
                }
                if (Get.UIManager.ViewMode == ViewModes.Structure) {
                    // In Structure view each mural is projected onto the room's current wall face
                    // and its planar outline is taken; view modes other than Room and Structure
                    // leave the list empty.
                    list.AddRange(groupObject.Murals.Select(g => new MuralOnFaceEx(g, Get.CurRoom.CurrentWallFace)).Select(muralol => muralol.ShapeOnPlane));
                }
                Get.OperationManager.Execute("void ExportMuralToDXF2D()", _fileDialog.FileName, list, Get.UIManager.ViewMode == ViewModes.Room);
            }
            else {
                GroupObject selectedGroup = new GroupObject();
                foreach (var group in Get.CurRoom.GroupObjects)
                {
                    if (Get.CurMural.Group != null && Get.CurMural.Group.IsEqual(group))
                    {
                        selectedGroup = group;
                        break;
                    }
                }

                {
                    var muralCollection = new Priteza.Datamodel.Architect.Murals.MuralCollection();
                    // The 3D export is given a MuralCollection, so the group's murals are copied
                    // into a new one.
                    foreach (var mural in selectedGroup.Murals)
                    {
                        muralCollection.Add(mural);
                    }

                    Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", _fileDialog.FileName, muralCollection);
                }
            }
        }
    }
}
