using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.Sketchup;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// A model download of the SketchUp browser (SketchupDownloadHandler): its modal progress form closes when the browser
    /// reports the download cancelled, so the program is not left blocked behind it.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SketchupDownloadTests
    {
        private sealed class Callback : IBeforeDownloadCallback
        {
            public bool IsDisposed { get; private set; }

            public void Continue(string downloadPath, bool showDialog) { }

            public void Dispose() { IsDisposed = true; }
        }

        [Fact]
        public void ACancelledDownloadClosesTheProgressForm()
        {
            using (Form form = new Form())
            {
                SketchupWebBrowser browser = new SketchupWebBrowser();
                form.Controls.Add(browser);
                form.Show();
                var handler = new SketchupDownloadHandler(browser);
                Form progress = (Form)typeof(SketchupDownloadHandler).GetField("downloadProgressForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler);
                bool stillOpen = false;
                // Ends the modal loop of a form left open, so the test ends either way.
                var fallback = new System.Windows.Forms.Timer { Interval = 5000 };
                fallback.Tick += (s, e) => { fallback.Stop(); stillOpen = progress.Visible; progress.Hide(); };

                handler.OnBeforeDownload(null, null, new DownloadItem { SuggestedFileName = "Chair.zip", IsInProgress = true }, new Callback());
                // The browser reports the cancel on its own thread, once the progress form is up.
                Exception fromCef = null;
                var cef = new Thread(() =>
                {
                    while (!progress.IsHandleCreated) Thread.Sleep(50);
                    try { handler.OnDownloadUpdated(null, null, new DownloadItem { IsCancelled = true }, null); }
                    catch (Exception ex) { fromCef = ex; }
                });
                cef.Start();
                fallback.Start();
                DateTime end = DateTime.Now.AddSeconds(10);
                while ((cef.IsAlive || progress.Visible) && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                fallback.Stop();

                Assert.False(stillOpen);
                Assert.False(progress.Visible);
                Assert.Null(fromCef);
            }
        }
    }
}
