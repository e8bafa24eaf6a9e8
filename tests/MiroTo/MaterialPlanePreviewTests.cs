/*
 * Shows a material with no picture in MaterialObjectViewer on a shown form and clicks its plane
 * button through the protected OnClick. It then measures the object the preview holds. The level
 * is started in a temporary folder first and stopped afterwards, with the checks in a separate
 * method so the finally block always runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo.MaterialBrowser;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The material viewer's Plane button: the preview holds a plane (a flat board, 2000 by 2000 when the material has
    /// no picture), not the sphere.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MaterialPlanePreviewTests
    {
        [Fact]
        public void PlaneButton_ShowsAPlane()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MaterialPlanePreviewTests_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            try
            {
                PlaneButtonShowsAPlane();
            }
            finally
            {
                SmallLevel.Stop();
                System.IO.Directory.Delete(folder, true);
            }
        }

        private static void PlaneButtonShowsAPlane()
        {
            // The preview starts on the sphere, so a plane can only come from the click; a new
            // Material carries no picture.
            MaterialObject materialObject = new MaterialObject(0) { Material = new Material(), PreviewGeometryType = MaterialObject.PreviewGeometryTypes.Sphere };
            using (Form form = new Form())
            {
                MaterialObjectViewer viewer = new MaterialObjectViewer();
                form.Controls.Add(viewer);
                form.Show();
                viewer.Show(materialObject);

                Control plane = viewer.Controls.Find("m_buttonPlaneMode", true)[0];
                // OnClick is protected on Control, so reflection raises the Click handlers as a
                // user click would.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plane, new object[] { EventArgs.Empty });

                // Object3DViewer is a non-public property, and OriginalObject3D is read by name
                // from whatever object it returns.
                object preview = typeof(MaterialObjectViewer).GetProperty("Object3DViewer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(viewer);
                var shown = (Object3D)preview.GetType().GetProperty("OriginalObject3D").GetValue(preview);
                BoundingBox box = shown.CalculateBoundingBox();
                double[] sides = { box.MaxX - box.MinX, box.MaxY - box.MinY, box.MaxZ - box.MinZ };
                // Sorting the extents makes the check independent of the plane's axis: the
                // thinnest must be about 1 and the other two about 2000, each to one decimal.
                Array.Sort(sides);
                Assert.Equal(1, sides[0], 1);
                Assert.Equal(2000, sides[1], 1);
                Assert.Equal(2000, sides[2], 1);
            }
        }
    }
}
