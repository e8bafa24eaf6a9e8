/*
 * Lets the user pick a Collada file and import it as a GeometryMural if it has between 1 and
 * MAX_FACES faces. It then gives the mural base, top and bottom planes and cap faces, and moves it
 * so its bounding-box minimum corner sits at the origin. The mural is wrapped in a GroupObject and
 * previewed in the import dialog. On OK that group becomes the current selection and the mural
 * edit tool is activated.
 */
using System.Windows.Forms;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.CylaRex;
using Priteza.CylaRex.Import;
using DralaVan;

namespace GeometryMuralImport
{
    static class MuralImportActions
    {
        /// <summary>
        /// Files whose face count exceeds this are rejected before the model is imported.
        /// </summary>
        const int MAX_FACES = 100;

        public static void ImportGeometryMural()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            string filter = "All support formats|*.dae|Collada (*.dae)|*.dae|All files (*.*)|*.*";
            dialog.Filter = filter;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            string file = dialog.FileName;

            // The face count is read before the full import so that too many faces and no faces
            // each abort with their own message.
            int faces = AssimpModelImporter.GetFaceCount(file);
            if (faces > MAX_FACES)
            {
                PritezaMessageBox.Show(FrameworkStrings.IMPORT_MURAL_MANY_FACES);
                return;
            }
            if (faces == 0)
            {
                PritezaMessageBox.Show(FrameworkStrings.IMPORT_MURAL_NO_FACES);
                return;
            }
            GeometryMural mural = AssimpModelImporter.ImportMural(file);
            // A null import ends the action silently.
            if (mural == null) return;

            Plane basePlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);

            // The bottom plane is built at offset 0 with the flip flag set; the top plane sits at
            // mural.Height, so it needs the imported mural.
            Plane bottomPlane = BaseTool3D.BuildCutPlane(basePlane, 0, true);//"Bottom is upside down" - bool = true
            Plane topPlane = BaseTool3D.BuildCutPlane(basePlane, mural.Height);

            mural.BasePlane = basePlane;
            mural.TopPlane = topPlane;
            mural.BottomPlane = bottomPlane;
            mural.SetDefaultMaterial();
            mural.UpdateCapSurfaces(true);

            // The top and bottom faces take the shape of the first imported face, each with an
            // empty full area.
            mural.TopFace = new ConstructionFace(new Area(), new Priteza.Datamodel.Architect.PlaneSurface(Priteza.Datamodel.Architect.SurfaceType.CeilingSurface));
            mural.TopFace.Surface.MainRegion.FullArea = new Area();
            mural.TopFace.Shape = mural.Faces[0].Shape;

            mural.BottomFace = new ConstructionFace(new Area(), new Priteza.Datamodel.Architect.PlaneSurface(Priteza.Datamodel.Architect.SurfaceType.FloorSurface));
            mural.BottomFace.Surface.MainRegion.FullArea = new Area();
            mural.BottomFace.Shape = mural.Faces[0].Shape;

            foreach (var f in mural.Faces)
                f.CalculateFaceArea(false);

            // Translating by the negated minimum corner moves that corner to the origin; e.g. a
            // minimum of (2, -1, 0.5) shifts the group by (-2, 1, -0.5).
            BoundingBox box = mural.GetBoundingBox();
            var origin = new Vector3D(box.MinX, box.MinY, box.MinZ);

            GroupObject group = new GroupObject();
            group.Add(mural);
            group.TranslateBy(-origin);

            DialogController.ImportMuralDialog.SetGroup(group);
            // If the dialog is cancelled, the group is left unused and no selection or tool change
            // happens.
            var chosen = DialogController.ImportMuralDialog.ShowDialog() ==DialogResult.OK;
            if (chosen)
            {
                Get.GroupObjectSelector.Current = group;
                Get.UIManager.SetCurrentToolType(ToolTypes.GroupMuralEditTool);
                
            }

        }
    }
}
