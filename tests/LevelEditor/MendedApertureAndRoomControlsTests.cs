/*
 * Opens the quick room dialog on a new main document and drives one wall length box of its
 * rectangular room through reflection. The test types a length into the box's inner text box,
 * sends Enter through its ProcessCmdKey, and checks that the wall took a new length while the same
 * box, still alive and still first in the view's list, shows that length.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Program.Tests.PritezaWrapper3D;
using QuickRoom;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The quick room preview's wall length boxes, as the quick room dialog shows them.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedApertureAndRoomControlsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedApertureAndRoomControlsTests-" + Guid.NewGuid().ToString("N"));
        private readonly QuickRoomDialog dialog;

        public MendedApertureAndRoomControlsTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Get.DocumentManager.NewMainDocument();
            dialog = new QuickRoomDialog();
            dialog.ShowDialog(null, null);
            // Lets queued window messages run so the shown dialog's controls exist before a test
            // reaches into them.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Disposed before the level is stopped, the reverse of the order they were set up in.
            dialog.Dispose();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Reads a private instance field by name from the owner's runtime type; a wrong name
        /// throws, since GetField then returns null.
        /// </summary>
        private static object Field(object owner, string name) => owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void TypingAWallLengthAndPressingEnterKeepsTheBoxBeingTypedIn()
        {
            dialog.SelectRoom(FrameworkStrings.RECTANGULAR_ROOM);
            var view = (RoomDesignView)Field(dialog, "m_quickRoomView");
            var boxes = (System.Collections.ArrayList)Field(view, "_wallsNumericUpDowns");
            var box = (NumericUpDownEx)boxes[0];
            var wall = (Wall)box.Tag;
            double before = wall.Length;
            var text = (TextBox)Field(box, "_textBoxNumeric");
            text.Text = "500";

            // A message carrying Enter is built on the text box's own handle and handed straight
            // to its ProcessCmdKey, the way a keystroke would reach it.
            var msg = Message.Create(text.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            text.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, new object[] { msg, Keys.Enter });

            Assert.NotEqual(before, wall.Length, 3);
            Assert.False(box.IsDisposed);
            Assert.Same(box, boxes[0]);
            Assert.Equal(wall.Length, box.GetValue(), 3);
        }
    }
}
