using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.MiroTo.ProjectVariations;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The variation dialog in preview mode, as the variations dialog's "preview" step shows it (the hub that holds it,
    /// SystemDialogController, cannot load on Mono; the dialog itself does).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class NewSnapshotDialogTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "new-snapshot-dialog-" + Guid.NewGuid().ToString("N"));

        public NewSnapshotDialogTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            // The viewer's module: its main 3D view makes the previews.
            MelneNix.View3DTests.LoadModule();
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A new project's variation, which has no name yet: the preview chosen and OK pressed, the dialog answers OK with
        /// the preview and asks nothing about the name (its box is disabled there).
        /// </summary>
        [Fact]
        public void PreviewOfAnUnnamedVariation_OkIsAccepted()
        {
            SmallLevel.Build(out _, out _);
            Assert.Equal(string.Empty, Get.Document.CurrentProjectVariationInfo.Name);

            string told = null;
            DialogResult result;
            using (var dialog = new NewSnapshotDialog())
            using (var timer = new Timer { Interval = 100 })
            {
                bool pressed = false;
                timer.Tick += (s, e) =>
                {
                    if (PritezaMessageBox.MessageBox.Visible)
                    {
                        told = ((Label)typeof(PritezaMessageBox).GetField("m_labelText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PritezaMessageBox.MessageBox)).Text;
                        PritezaMessageBox.MessageBox.Close();
                        return;
                    }
                    if (!dialog.Visible)
                        return;
                    // A refused OK leaves the dialog's OK flag set, so its first close is ignored; it is closed until it goes.
                    if (told != null)
                        dialog.Close();
                    if (pressed)
                        return;
                    pressed = true;
                    dialog.BeginInvoke((Action)dialog.PerformOkButtonClick);
                };
                timer.Start();
                result = dialog.ShowDialogInPreviewMode();
                timer.Stop();
                Get.DocumentManager.OnClosedMainDocument -= (DocumentManager.MainDocumentHandler)Delegate.CreateDelegate(typeof(DocumentManager.MainDocumentHandler), dialog, "Clear");

                Assert.Null(told);
                Assert.Equal(DialogResult.OK, result);
                Assert.NotNull(dialog.GetResultThumbnail());
            }
        }
    }
}
