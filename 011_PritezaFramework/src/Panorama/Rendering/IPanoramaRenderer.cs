using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// Queues panorama render tasks. Each Add method returns true when the task was queued.
    /// StartFirstSelectedTaskInRenderingQueue then runs the queue.
    /// </summary>
    public interface IPanoramaRenderer
    {
        /// <summary>
        /// Adds the render task to the rendering queue using current room as source.
        /// </summary>
        /// <param name="isVrReady">IMAGE FOR VR</param>
        /// <param name="isStereoModeEnabled">Enable stereo mode</param>
        /// <param name="renderQuality">Rendering quality</param>
        /// <param name="resolution">Image resolution</param>
        /// <param name="fileName">Name of the output file</param>
        /// <param name="mode">Mode NPS to generate thumbnails or Images otherwise</param>
        bool AddCurrentSceneAsPanoramaTaskToRenderingQueue(bool isVrReady, bool isStereoModeEnabled, RenderQuality renderQuality, Size resolution, string fileName, string mode);

        /// <summary>
        /// Defines the scene to render as a collection of room variations.
        /// </summary>
        /// <param name="variations">Snapshot colection with variation information</param>
        /// <param name="isVrReady">IMAGE FOR VR</param>
        /// <param name="isStereoModeEnabled">Enable stereo mode</param>
        /// <param name="renderQuality">Rendering quality</param>
        /// <param name="resolution">Image resolution</param>
        /// <param name="fileName">Name of the output file</param>
        /// <param name="mode">Mode NPS to generate thumbnails or Images otherwise</param>
        bool AddProjectVariationsAsPanoramaTaskToRenderingQueue(List<RoomSnapshotParameters> variations, bool isVrReady, bool isStereoModeEnabled, RenderQuality renderQuality, Size resolution, string fileName, string mode);

        /// <summary>
        /// Defines the scene to render as a collection of viewpoints.
        /// </summary>
        /// <param name="viewpoints">List of viewpoints to render (abstract camera setups).</param>
        /// <param name="isVrReady">IMAGE FOR VR</param>
        /// <param name="isStereoModeEnabled">Enable stereo mode</param>
        /// <param name="renderQuality">Rendering quality</param>
        /// <param name="resolution">Image resolution</param>
        /// <param name="fileName">Name of the output file</param>
        /// <param name="mode">Mode NPS to generate thumbnails or Images otherwise</param>
        /// <param name="taskDirectory">The task directory (may contain the PGA file, that should be imported).</param>
        bool AddViewpointsAsPanoramaTaskToRenderingQueue(List<Viewpoint> viewpoints, bool isVrReady, bool isStereoModeEnabled, RenderQuality renderQuality, Size resolution, string fileName, string mode, out string taskDirectory);

        /// <summary>
        /// Runs the rendering process.
        /// </summary>
        void StartFirstSelectedTaskInRenderingQueue();

        /// <summary>
        /// Gets the last output name.
        /// </summary>
        /// <returns></returns>
        string GetLastOutputName();
    }
}
