using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.MiroTo;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The rename dialog ("void MiroTo::ShowRenameElementDialog(string name, object curObject)"): closed with OK, it
    /// renames what the current work mode names, here the viewpoint handed in from the viewpoints explorer.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class RenameRoomElementDialogTests
    {
        [Fact]
        public void ViewpointOfTheExplorerGetsTheTypedNameAndBlankInputKeepsTheOldOne()
        {
            Get.DocumentManager.NewMainDocument();
            WorkModes before = Get.UIManager.WorkMode;
            var viewpoint = new Viewpoint("Camera 1");
            try
            {
                Get.UIManager.WorkMode = WorkModes.ViewpointsExplorer;
                using (var dialog = new RenameRoomElementDialog())
                {
                    dialog.SetName = "Camera 1";
                    dialog.SetObject = viewpoint;

                    Type(dialog, "Kitchen view");
                    Close(dialog);
                    Assert.Equal("Kitchen view", viewpoint.Description);

                    // Blank input is no name: the one held last is given again.
                    Type(dialog, "   ");
                    Close(dialog);
                    Assert.Equal("Kitchen view", viewpoint.Description);
                }
            }
            finally
            {
                Get.UIManager.WorkMode = before;
            }
        }

        private static void Type(RenameRoomElementDialog dialog, string text)
        {
            var box = (TextBox)typeof(RenameRoomElementDialog).GetField("m_textBoxElementName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            box.Text = text;
        }

        // What OK runs: the input is checked, then the result is applied.
        private static void Close(RenameRoomElementDialog dialog)
        {
            Assert.Equal(string.Empty, Invoke(dialog, "CheckValidInputData"));
            Invoke(dialog, "FormResult");
        }

        private static object Invoke(RenameRoomElementDialog dialog, string method)
        {
            return typeof(RenameRoomElementDialog).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
        }
    }
}
