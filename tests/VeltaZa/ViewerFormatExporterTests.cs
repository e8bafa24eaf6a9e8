using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Viewpoints;
using Priteza.Wrapper3D;
using Program.Tests.PritezaWrapper3D;
using VeltaZa.Exporter;
using VeltaZa.Exporter.PritezaEngine1;
using VeltaZa.Scene;
using VeltaZa.Viewer;
using VeltaZa.Viewer.Images;
using VeltaZa.Viewer.Serialization;
using Xunit;

namespace Program.Tests.VeltaZa
{
    [Collection(FrameworkCollection.Name)]
    public class ViewerFormatExporterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ViewerFormatExporterTests_" + Guid.NewGuid().ToString("N"));

        public ViewerFormatExporterTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The small level shown in a level view of the legacy engine (the level's wrapper hands its
        /// geometry to the view) and written by ViewerFormatExporter: the viewer's reader gets back every
        /// drawing object of the view's scene, with its geometry and visibility, and the level's light.
        /// </summary>
        [Fact]
        public void SmallLevel_InALegacyView_IsWrittenAndReadBackWithEveryDrawingObject()
        {
            Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
            var view = new LevelViewAdapter();
            var control = new Control { Width = 64, Height = 48 };
            view.Initialize(control);
            try
            {
                new LevelWrapper { Acceptor = view }.ProcessLevel(level);
                var stream = new MemoryStream();

                ViewerFormatExporter.ToStream(stream, view, null, null);

                stream.Seek(0, SeekOrigin.Begin);
                SerializationManager.Deserialize(stream, out SceneImage read, null);
                var drawn = ((JalreVio)view.Exporter).SceneGraph.DrawingObjects;
                Assert.NotEmpty(drawn);
                Assert.Equal(drawn.Select(o => o.ID), read.DrawingObjects.Select(o => o.ID));
                Assert.Equal(drawn.Select(o => o.Visible), read.DrawingObjects.Select(o => o.Visible));
                Assert.Equal(drawn.SelectMany(o => o.Points).Select(p => (p.X, p.Y, p.Z)), read.DrawingObjects.SelectMany(o => o.GeometryImage.Points).Select(p => (p.X, p.Y, p.Z)));
                Assert.Equal(drawn.SelectMany(o => o.Indices).Select(i => (int)i), read.DrawingObjects.SelectMany(o => o.GeometryImage.Indices).Select(i => (int)i));
                Assert.Single(read.Lights);
            }
            finally
            {
                // The view leaves its paint handlers on the control: the control goes with it, as the view's window would.
                view.Dispose();
                control.Dispose();
            }
        }

        /// <summary>
        /// A drawing object without geometry is left out of the file, and the objects a viewpoint hides are
        /// named by their place among the drawing objects written.
        /// </summary>
        [Fact]
        public void ViewpointHidesTheRightObject_WhenAnEmptyDrawingObjectIsLeftOut()
        {
            Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
            var view = new LevelViewAdapter();
            var control = new Control { Width = 64, Height = 48 };
            view.Initialize(control);
            try
            {
                var sceneGraph = ((JalreVio)view.Exporter).SceneGraph;
                var empty = sceneGraph.CreateDrawingObject(DrawingObjectType.Common);
                new LevelWrapper { Acceptor = view }.ProcessLevel(level);
                var hidden = sceneGraph.DrawingObjects.Last();
                var stream = new MemoryStream();

                ViewerFormatExporter.ToStream(stream, view, new List<Viewpoint> { new CustomViewpoint("Entrance", 0) }, viewpoint => hidden.Visible = false);

                stream.Seek(0, SeekOrigin.Begin);
                SerializationManager.Deserialize(stream, out SceneImage read, null);
                Assert.Equal(sceneGraph.DrawingObjects.Where(o => o != empty && !o.Visible).Select(o => o.ID),
                    read.Viewpoints[0].InvisibleDrawingObjectIndexes.Select(i => read.DrawingObjects[i].ID));
            }
            finally
            {
                view.Dispose();
                control.Dispose();
            }
        }
    }
}
