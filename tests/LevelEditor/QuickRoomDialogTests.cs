/*
 * Opens the quick room dialog modeless over a new document and selects rooms from its gallery. It
 * checks the walls built in its preview level. It also presses the rotate button through
 * reflection and compares the preview's bounding box before and after. The dialog lives for the
 * whole test and is disposed before the small level is stopped.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using QuickRoom;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The quick room dialog: its gallery selection builds the room in its preview.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class QuickRoomDialogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "QuickRoomDialogTests-" + Guid.NewGuid().ToString("N"));
        private readonly QuickRoomDialog dialog;

        public QuickRoomDialogTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            // The dialog is opened from a project: a document is open.
            Get.DocumentManager.NewMainDocument();
            dialog = new QuickRoomDialog();
            // Shown modeless, as LevelEditorModule.OpenQuickRoom shows it (Show() is the modal loop).
            dialog.ShowDialog(null, null);
            // Runs pending window messages so the dialog has finished showing before a test
            // touches it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The dialog goes before the framework it was built on is stopped.
            dialog.Dispose();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The same Level instance is returned after selection, so later changes to the preview,
        /// such as rotation, show up in it.
        /// </summary>
        private Level Show(string roomName)
        {
            dialog.SelectRoom(roomName);
            return dialog.CurrentLevel;
        }

        [Fact]
        public void SelectingAShapeBuildsItsWallsInThePreview()
        {
            Level level = Show(FrameworkStrings.LSHAPE_ROOM);

            Assert.Equal(6, level.Walls.Count);
            // None of the preview walls may have an available roof bevel.
            Assert.All(level.Walls.Cast<Wall>(), wall => Assert.False(wall.RoofBevel.IsAvailable));
        }

        [Fact]
        public void RotatingTurnsThePreviewRoomAQuarter()
        {
            Level level = Show(FrameworkStrings.RECTANGULAR_ROOM);
            SmallLevel.Update();
            var bounds = Bounds(level);

            // The click handler is private, so it is called through reflection with a null sender
            // and empty event arguments.
            typeof(QuickRoomDialog).GetMethod("OnButtonRotateCW_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });

            // The level is measured again in place, since rotation changes the same preview level.
            var rotated = Bounds(level);
            // A quarter turn swaps the sides: a 4000 by 3000 box must come back 3000 by 4000,
            // compared to 3 decimal places.
            Assert.Equal(bounds.Width, rotated.Height, 3);
            Assert.Equal(bounds.Height, rotated.Width, 3);
        }

        /// <summary>
        /// Gives the axis-aligned box around all wall end points; only end points count. For
        /// example, ends (0,0) and (4000,3000) give Rectangle2D(0, 0, 4000, 3000).
        /// </summary>
        private static global::Priteza.Geom2D.Shapes.Rectangle2D Bounds(Level level)
        {
            var points = level.Walls.Cast<Wall>().SelectMany(w => new[] { w.StartPoint, w.EndPoint }).ToList();
            double minX = points.Min(p => p.X), minY = points.Min(p => p.Y);
            return new global::Priteza.Geom2D.Shapes.Rectangle2D(minX, minY, points.Max(p => p.X) - minX, points.Max(p => p.Y) - minY);
        }
    }
}
