using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalmeRel;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using VeltaZa.Exporter;
using VeltaZa.Exporter.PritezaEngine1;
using VeltaZa.Rendering.DrawingEffects;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// GUI primitives handed to a view of the legacy engine through its GUI factory, as the editors
    /// hand their lines and cones to the view.
    /// </summary>
    public class GuiPrimitivesTests
    {
        /// <summary>
        /// A pickable line from (1000, 0, 0) to (3000, 0, 0) with a pick radius of 20: a ray crossing it
        /// between its ends picks it 20 short of the axis, a ray crossing the axis just past its end
        /// does not.
        /// </summary>
        [Fact]
        public void PickableLine_IsPickedBetweenItsEndsOnly()
        {
            var lines = new ColoredLines3DPrimitive { IsEnabled = true, IsPickable = true, PickRadius = 20, Color = Color.Red };
            lines.Lines.Add(new StreightLine3D(new Point3D(1000, 0, 0), new Point3D(3000, 0, 0)));

            WithView(view =>
            {
                AddElement(view, lines);

                var hit = Assert.Single(view.Pick(0, 0, new Float3(0, -1, 0), new Float3(2000, 500, 0), false));
                Assert.Equal(480f, hit.Distance, 2);
                Assert.Empty(view.Pick(0, 0, new Float3(0, -1, 0), new Float3(3010, 500, 0), false));
            });
        }

        /// <summary>
        /// A cone of base radius 3 and height 4 (apex 4 above the base centre) is culled against a
        /// sphere that holds the apex and the base rim.
        /// </summary>
        [Fact]
        public void Cone_CullingSphereHoldsApexAndBase()
        {
            var cone = new ColoredCone3DPrimitive { IsEnabled = true, BasePoint = new Point3D(0, 0, 0), ApexPoint = new Point3D(0, 0, 4), BaseRadius = 3, NumberSegments = 16, Color = Color.Blue };

            WithView(view =>
            {
                AddElement(view, cone);

                var effect = view.SceneGraph.DrawingEffects.OfType<Cone3DEffect>().Single();
                BoundingSphere sphere = effect.GetBoundingSphereInWorldSpace(view.SceneGraph.Camera);
                foreach (var point in new[] { effect.ApexPoint, new Float3(3, 0, 0), new Float3(0, 0, -3) })
                    Assert.True(Float3.Distance(sphere.Center, point) <= sphere.Radius + 1e-4f, $"{point} lies outside the sphere");
            });
        }

        /// <summary>
        /// Two labels share one background picture: clearing the first label's background and then
        /// changing its text leaves the picture loaded for the second.
        /// </summary>
        [Fact]
        public void ClearedBillboardBackground_LeavesTheSharedPictureLoaded()
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            var picture = new MemoryTextureSource(stream, "label.png");
            var first = new BillboardPrimitive { IsEnabled = true, Text = "A", Width = 40, Height = 20, BackgroundTexture = picture };
            var second = new BillboardPrimitive { IsEnabled = true, Text = "B", Width = 40, Height = 20, BackgroundTexture = picture };
            var element = new CustomGuiElement("labels");
            element.AddPrimitive(first);
            element.AddPrimitive(second);

            WithView(view =>
            {
                view.GuiFactory.AddGuiElement(element);
                var shared = view.SceneGraph.DrawingEffects.OfType<BillboardEffect>().Single(e => e.Text == "B").BackgroundTexture;

                first.BackgroundTexture = null;
                view.GuiFactory.UpdateGuiElement(element);
                first.Text = "C";
                view.GuiFactory.UpdateGuiElement(element);

                Assert.False(shared.BaseTexture.Disposed);
            });
        }

        private static void AddElement(JalreVio view, GuiPrimitive primitive)
        {
            var element = new CustomGuiElement("test");
            element.AddPrimitive(primitive);
            view.GuiFactory.AddGuiElement(element);
        }

        private static void WithView(System.Action<JalreVio> test)
        {
            RealTime3DExportersFactory factory = RealTime3DExportersFactory.Instance;
            var control = new Control { Width = 64, Height = 48 };
            factory.AllocateExporter(control, new ViewCapabilities(), null);
            try
            {
                test(Assert.IsType<JalreVio>(factory.GetExporter(control)));
            }
            finally
            {
                factory.ReleaseExporter(control);
                control.Dispose();
            }
        }
    }
}
