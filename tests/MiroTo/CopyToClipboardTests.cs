using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// Tools > Copy view to clipboard and Copy 3D scene to clipboard in the designer, with the modules loaded and the work area
    /// registered as in <see cref="DesignerViewSwitchTests"/>.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class CopyToClipboardTests : IDisposable
    {
        private static readonly Type Operations = typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.MainPritezaOperations");

        private readonly DesignerViewSwitchTests m_designer = new DesignerViewSwitchTests();

        public void Dispose()
        {
            Clipboard.Clear();
            m_designer.Dispose();
        }

        /// <summary>
        /// The view shown and copied; the picture Clipboard.GetImage gives back. Mono's X11 clipboard serves a picture to a
        /// reader (itself too: a disposed picture fails there) but reads none back (GetImage gives null, its FIXME), so there
        /// the picture it serves is taken from its store.
        /// </summary>
        private static Bitmap CopyShown(ViewModes viewMode, string copy)
        {
            DesignerViewSwitchTests.Switch(viewMode);
            Operations.GetMethod(copy, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            if (Clipboard.GetImage() is Bitmap picture)
                return picture;
            object clipboard = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Clipboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return (Bitmap)clipboard.GetType().GetMethod("GetSource").Invoke(clipboard, new object[] { DataFormats.GetFormat(DataFormats.Bitmap).Id });
        }

        /// <summary>
        /// Copy view with the room's floor view shown leaves a picture of the view; Copy 3D scene the engine's picture of the
        /// main 3D view; each of the view's size, read back from the clipboard.
        /// </summary>
        [Fact]
        public void CopyViewAndCopy3dScene_LeaveAPictureOfTheViewsSize()
        {
            // The room editor's views, registered as it registers them; its floor view in the room's work mode.
            Get.ModuleManager.GetModule("[" + typeof(global::RoomEditor.ModuleImpl).Assembly.Location + "][1.0][{0cf80484-866d-4104-89d3-963fbb05dac3}]").ResourceInitCompleted();
            Get.UIManager.WorkMode = WorkModes.RoomObject;
            // As the main form lays its work area out.
            ViewPanelContainer workArea = Get.ViewPanelManager.Containers["MAINVIEW"];
            workArea.Size = new Size(64, 48);
            workArea.PerformLayout();

            Assert.Equal(new Size(64, 48), CopyShown(ViewModes.Floor, "CopyViewToClipboard").Size);
            Bitmap scene = CopyShown(ViewModes.View3D, "Copy3dSceneToClipboard");
            Assert.Equal(View3DCore.View3DManager.GetMainView().Size, scene.Size);
            // The engine's picture, blank on its stand-in (the View3D control drawn gives its white background).
            Assert.Equal(0, scene.GetPixel(scene.Width / 2, scene.Height / 2).ToArgb());
        }
    }
}
