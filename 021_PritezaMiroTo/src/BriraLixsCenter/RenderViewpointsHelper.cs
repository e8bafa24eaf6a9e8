/*
 * Renders viewpoint thumbnails to JPEG files in the current project's pictures folder and
 * refreshes an image list view to show them. StartRendereingAsync runs RenderViewpoints on a
 * background task after a delay, and each thumbnail is made and saved on the UI thread through
 * Invoke. Stop cancels that run through the shared token source. RenderViewpoits does the same
 * work synchronously for a given list, without UI marshalling. Picture paths come from
 * GetViewpointPictureFileName, built from the current project folder and the viewpoint's name and
 * id.
 */
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Priteza.MiroTo.BriraLixsCenter
{
    internal class RenderViewpointsHelper
    {
        Task task;
        /// <summary>
        /// Replaced on each start, so Stop cancels only the latest run.
        /// </summary>
        CancellationTokenSource source;
        ImageListView ImageListView { get; set; }

        public Task StartRendereingAsync(ImageListView imageListView, Size resolution, bool renderSelected = false, int delay = 1000)
        {
            ImageListView = imageListView;
            source = new CancellationTokenSource();

            // The token is checked only between items, so cancelling during the initial delay
            // takes effect at the first item.
            task = new Task(() => 
            {
                Task.Delay(delay).Wait();

                RenderViewpoints(source.Token, resolution, renderSelected);
            });

            task.Start();
            return task;
        }

        void RenderViewpoints(CancellationToken token, Size resolution, bool renderSelected = false)
        {
            // A snapshot of the items is taken, so the loop works on a fixed list.
            var items = new List<ImageListViewItem>(ImageListView.Items);
            var processedItems = new List<ImageListViewItem>();
            List<ImageListViewItem> selectedItems = new List<ImageListViewItem>();
            // The selection is read once on the UI thread, before any rendering starts.
            ImageListView.Invoke(new Action(() => 
            {
                selectedItems = ImageListView.SelectedItems.ToList();
            }));
            foreach (var item in items)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // When renderSelected is true, unselected items are skipped.
                if (renderSelected & !selectedItems.Contains(item))
                {
                    continue;
                }
                if (!(item.Tag is Viewpoint viewpoint))
                {
                    continue;
                }
                var fileName = GetViewpointPictureFileName(viewpoint);
                // With renderSelected, existing pictures are overwritten; otherwise only missing
                // files are rendered.
                if (!File.Exists(fileName) | renderSelected)
                {
                    // Invoke blocks until the UI thread has saved the file, so processedItems is
                    // only changed on the UI thread.
                    ImageListView.Invoke(new Action(() => 
                    {
                        var image = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetThumbnail(resolution, viewpoint);
                        var directoryName = Path.GetDirectoryName(fileName);
                        if (!Directory.Exists(directoryName))
                        {
                            Directory.CreateDirectory(directoryName);
                        }

                        image.Save(fileName);
                        processedItems.Add(item);
                    }));
                }
                // Pauses after every item, including items that were skipped for an existing file.
                Task.Delay(20).Wait();
            }

            // No refresh is queued if the control has no window handle.
            if (ImageListView.IsHandleCreated)
            {
                ImageListView.BeginInvoke(new Action(() => 
                {
                    // A full refresh is used only when every item was rendered; for example, with
                    // 10 items and 3 rendered, the 3 items are refreshed one by one.
                    if (processedItems.Count == items.Count)
                    {
                        ImageListView.Refresh();
                    }
                    else
                    {
                        foreach (var item in processedItems)
                        {
                            ImageListView.RefreshSingleItem(item);
                        }
                    }
                }));
            }
        }

        public static void RenderViewpoits(List<ImageListViewItem> items, Size resolution, bool forceRender = true)
        {
            foreach (var item in items)
            {
                if (!(item.Tag is Viewpoint viewpoint))
                {
                    continue;
                }

                var fileName = GetViewpointPictureFileName(viewpoint);
                // forceRender defaults to true, so by default every viewpoint picture is
                // rewritten.
                if (!File.Exists(fileName) | forceRender)
                {
                    var image = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetThumbnail(resolution, viewpoint);
                    var directoryName = Path.GetDirectoryName(fileName);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    image.Save(fileName);
                }
            }
        }

        public void Stop()
        {
            if (source != null)
            {
                source.Cancel();
            }
        }

        /// <summary>
        /// The project name is the last part of the folder path without its extension; a viewpoint
        /// named Front with id 42 maps to Front_42.jpg in the pictures folder.
        /// </summary>
        public static string GetViewpointPictureFileName(Viewpoint viepoint)
        {
            var projectName = Path.GetFileNameWithoutExtension(Priteza.Framework.Get.DocumentManager.CurrentProjectFolder);
            var projectFolder = Priteza.Framework.Get.DocumentManager.CurrentProjectFolder;
            var project = new ProjectRecord(projectName);
            project.ProjectFolder = projectFolder;
            return Path.Combine(project.PicturesFolder, viepoint.InnerName + "_" + viepoint.UniqueId + ".jpg");
        }
        public static string GetViewpointPanoramaFileName(Viewpoint viepoint)
        {
            var projectName = Path.GetFileNameWithoutExtension(Priteza.Framework.Get.DocumentManager.CurrentProjectFolder);
            var projectFolder = Priteza.Framework.Get.DocumentManager.CurrentProjectFolder;
            var project = new ProjectRecord(projectName);
            project.ProjectFolder = projectFolder;
            // Uses the panoramas folder and a .vipr extension, joined with a backslash rather than
            // Path.Combine.
            return project.PanoramasFolder + "\\" + viepoint.InnerName + "_" + viepoint.UniqueId+ ".vipr";
        }
    }
}
