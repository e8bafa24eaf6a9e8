using System;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Geom3D;
using Priteza.Wrapper3D;
using VeltaZa.Exporter.RnderingStyles;
using GalmeRel;

namespace VeltaZa.Exporter
{
    /// <summary>
    /// This is what a view shows: a single 3D object, or one or more levels rendered as a single
    /// scene.
    /// </summary>
    public enum ViewContentKind
    {
        /// <summary>
        /// Content consists of single 3D-object
        /// </summary>
        Object3D,

        /// <summary>
        /// Content consists of level or multiple levels that should be displayed like single scene (e.g., in furnishing view)
        /// </summary>
        Level
    }

    /// <summary>
    /// Mode of filling the model
    /// </summary>
    [Flags]
    public enum FillMode
    {
        /// <summary>
        /// Flag values. Wireframe, Color, Normals and ObjectsID each take one bit and can be
        /// combined.
        /// </summary>
        Wireframe = 1,
        Color = 2,
        Normals = 4,
        ObjectsID = 8,
        /// <summary>
        /// The two gray modes include the Color bit, so a test for the Color flag is also true for
        /// them. They can be told apart only by bits 256 and 512.
        /// </summary>
        GrayConstructionFace = Color | 256,
        GraySanitary = Color | 512
    }

    /// <summary>
    /// Stereoscopic mode.
    /// </summary>
    public enum StereoscopicMode
    {
        /// <summary>
        ///  Stereoscopic mode is OFF.
        /// </summary>
        None,

        /// <summary>
        /// Both images placed parallel. Stereoscopy aspect ratio is added for each viewport (the distance between stereo pairs retains constant).
        /// </summary>
        SideBySideAspectRatioPerFrame,

        /// <summary>
        /// Both images placed parallel. Stereoscopy aspect ratio is added for each single pair (total distance between pairs increases).
        /// </summary>
        SideBySideAspectRatioPerSide,

        /// <summary>
        /// Both images placed vertically. Stereoscopy aspect ratio is added for each viewport (the distance between stereo pairs retains constant).
        /// </summary>
        TopAndBottomAspectRatioPerFrame,

        /// <summary>
        /// Both images placed vertically. Stereoscopy aspect ratio is added for each single pair (total distance between pairs increases).
        /// </summary>
        TopAndBottomAspectRatioPerSide,

        /// <summary>
        /// Red-cyan anaglyph in one viewport (older engine only).
        /// </summary>
        Anaglyphic,

        /// <summary>
        /// Shutter glasses, frames alternate (older engine only).
        /// </summary>
        Shutter,


        /// <summary>
        /// These share values with the per-frame members, so they compare equal to them. The name
        /// that ToString returns for those values is not defined by the enum.
        /// </summary>
        [Obsolete]
        SideBySide = SideBySideAspectRatioPerFrame,
        [Obsolete]
        TopAndBottom = TopAndBottomAspectRatioPerFrame
    }

    /// <summary>
    /// Real time 3D exporter
    /// </summary>
    public interface IRealTime3DExporter : IDisposable
    {
        /// <summary>
        /// Occurs when frame rendering began.
        /// </summary>
        event EventHandler FrameBegin;

        /// <summary>
        /// Occurs when frame rendering ended.
        /// </summary>
        event EventHandler<RealTime3DEngineStateInfo> FrameEnd;

        /// <summary>
        /// Gets creation info.
        /// </summary>
        CreationInfo CreationInfo { get; }


        /// <summary>
        /// Gets current camera view matrix.
        /// </summary>
        Float4x4 CameraViewMatrix { get; }

        /// <summary>
        /// Gets current camera projection matrix.
        /// </summary>
        Float4x4 CameraProjectionMatrix { get; }

        /// <summary>
        /// Returns camera info string for logging.
        /// </summary>
        string CameraViewProjectionInfoString { get; }


        /// <summary>
        /// Gets max width of 3D engine texture.
        /// </summary>
        int MaxTextureWidth { get; }

        /// <summary>
        /// Gets max height of 3D engine texture.
        /// </summary>
        int MaxTextureHeight { get; }

        /// <summary>
        /// Gets/Sets max width tile for save image operation
        /// </summary>
        int? MaxSaveImageTileWidth { get; set; }

        /// <summary>
        /// Gets/Sets max height tile for save image operation
        /// </summary>
        int? MaxSaveImageTileHeight { get; set; }


        /// <summary>
        /// Gets max total reflection probes count, supported by engine.
        /// </summary>
        int MaxReflectionProbes { get; }

        /// <summary>
        /// Get or set the value whether an editing is currently active. To start/end editing mode call BeginEdit and EndEdit methods.
        /// Editing flag sets IsInInteractiveMode flag of engine. This flag can be used for level of details ranges modifying and  any other behaviour optimizing and can be of use any other places also.
        /// </summary>
        [Obsolete("Save value in ViewAdapter and get it from here.")]
        bool? IsEditing { get; }

        /// <summary>
        /// Get or set the value whether an exporter for current process is sets in low memory consuming mode.
        /// Some engines may skip consuming an extra memory, that is not a strictly required, and use basic memory model in this case.
        /// Setting flag while editing been continued is not recommended and can lead to glitches.
        /// </summary>
        [Obsolete("Save value in ViewAdapter and get it from here.")]
        bool LowGpuMemoryConsumingMode { get; set; }

        /// <summary>
        /// Gets a collection of available rendering styles.
        /// </summary>
        RenderingStyleBase[] RenderingStyles { get; }

        /// <summary>
        /// Gets or sets whether bitmap compensation is needed for fill bitmap operation.
        /// </summary>
        bool CompensateAovForFillBitmap { get; set; }


        /// <summary>
        /// Gets gui factory.
        /// </summary>
        GuiFactory GuiFactory { get; }


        /// <summary>
        /// Draw scene.
        /// </summary>
        /// <param name="waitUntilRendering"></param>
        void DrawScene(bool waitUntilRendering = false);

        /// <summary>
        /// Draws scene using the specified effects quality
        /// </summary>
        /// <param name="effectsQuality"></param>
        void DrawScene(VisualizationEffectsQuality effectsQuality, int maxNumberRefiningFrames = default(int));


        /// <summary>
        /// Processes key pressed message. 
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="keyChar"></param>
        /// <param name="control"></param>
        /// <param name="alt"></param>
        /// <param name="shift"></param>
        /// <returns>Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessKeyPressed(int keyCode, char keyChar, bool control, bool alt, bool shift);


        /// <summary>
        /// Processes mouse movement message. Coordinates are in screen space. x and y 
        /// specifies the new position of the pointer, in client coordinates.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessMouseMove(int x, int y);

        /// <summary>
        /// Processes mouse down
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessMouseDown(int x, int y);

        /// <summary>
        /// Processes mouse up
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>/// Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessMouseUp(int x, int y);

        /// <summary>
        /// Processes mouse click.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessMouseClick(int x, int y);

        /// <summary>
        /// Processes mouse double click.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessMouseDoubleClick(int x, int y);

        /// <summary>
        /// Processes mouse double click with mouse wheel.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="delta"></param>
        /// <returns>Method returns true if view needs to be redrawn, otherwise false.</returns>
        bool ProcessMouseDoubleClick(int x, int y, int delta);

        /// <summary>
        /// Method scans through an engine's scene and applies re-creation of all resources that
        /// were removed from corresponding objects due to gpu memory evicting.
        /// Client code can call this method if a number of restorings are likely to be made at once or scheduled later.
        /// If referenced object wasn't removed, nothing performs.
        /// </summary>
        void EvictRecreatableResources();

        /// <summary>
        /// Creates group.
        /// </summary>
        /// <param name="geometry">Topologies that should be placed in group.</param>
        /// <param name="initialTransform">Initial transform.</param>
        /// <param name="assosiatedObject">3d object that assosiated with this group.</param>
        /// <returns></returns>
        ObjectGroup CreateObjectGroup(WrapperObjectCollection geometry, ITransform3D initialTransform, AbstractChild assosiatedObject, bool visible);

        /// <summary>
        /// Creates light.
        /// </summary>
        ExportedLightElement CreateLight(ICommonLightPropertiesProvider assosiatedObject);
		
        /// <summary>
        /// Changes the transformation matrix of the object in the scene
        /// </summary>
        /// <param name="id">Drawing object ID</param>
        /// <param name="transform">New transformation</param>
        void TransformDrawingObjectByID(int id, Float4x4 transform);

        /// <summary>
        /// Changes the position matrix of the light source in the scene
        /// </summary>
        /// <param name="element">Light source</param>
        /// <param name="transform">New transformation</param>
        void TransformLight(ExportedLightElement element, Float4x4 transform);

        /// <summary>
        /// Removes the object group.
        /// </summary>
        /// <param name="group"></param>
        void RemoveObjectGroup(ObjectGroup group);

        /// <summary>
        /// Removes the light.
        /// </summary>
        /// <param name="light"></param>
        void RemoveLight(ExportedLightElement light);

        /// <summary>
        /// Removes the unused resources.
        /// </summary>
        void RemoveUnusedResource();

        #region Sky-light methods

        /// <summary>
        /// Creates a sounlight.
        /// </summary>
        /// <param name="sun"></param>
        void AddSunLight(Sun sun);

        /// <summary>
        /// Removes a sunlight.
        /// </summary>
        /// <param name="sun"></param>
        void RemoveSunLight(Sun sun);

        /// <summary>
        /// Creates an object light.
        /// </summary>
        ExportedLightElement CreateObjectLight(ObjectLight objectLight, int drawingObjectID);

        /// <summary>
        /// Removes all lights.
        /// </summary>
        void RemoveAllLights();

        /// <summary>
        /// Sets sky.
        /// </summary>
        void SetSky(Sky sky, Float3 sunDirection);

        #endregion // Sky-light methods

        /// <summary>
        /// Sets camera.
        /// </summary>
        /// <param name="camera"></param>
        void SetCamera(Camera camera);

        /// <summary>
        /// Updates state of engine
        /// </summary>
        /// <param name="viewProperties">View properties</param>
        void UpdateState(ViewProperties viewProperties);

        /// <summary>
        /// Updates current state background color from its preferences.
        /// </summary>
        /// <param name="backgroundColor"></param>
        void UpdateBackgroundColor(Float4 backgroundColor);

        /// <summary>
        /// Updates viewport size.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void UpdateViewportSize(int width, int height);

        /// <summary>
        /// Begin scene editing
        /// </summary>
        /// <param name="significantChnages">Does changes made cause lighting reconfiguring?</param>
        void BeginEdit(bool significantChnages);

        /// <summary>
        /// End scene editing
        /// </summary>
        void EndEdit();

        /// <summary>
        /// Calculates pick ray.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width">Screen width which ray direction will be calculated for</param>
        /// <param name="height">Screen height which ray direction will be calculated for</param>
        /// <param name="rayDirection"></param>
        /// <param name="rayOrigin"></param>
        void CalculatePickRay(int x, int y, int width, int height, out Float3 rayDirection, out Float3 rayOrigin);

        /// <summary>
        /// Pick objects.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="direction"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        IList<IntersectHit> Pick(int x, int y, Float3 direction, Float3 origin, bool skipGuiObjects);

        /// <summary>
        /// Blinks objects with specified ids.
        /// </summary>
        /// <param name="ids"></param>
        void BlinkDrawingObjectsByIDs(IList<int> ids);

        /// <summary>
        /// Fills bitmap.
        /// </summary>
        void FillBitmap(System.Drawing.Bitmap bitmap, ProgressHandler progressHandler = null, int numberTaaRequestRefining = 0);

        /// <summary>
        /// Adds reflection probe.
        /// </summary>
        /// <param name="reflectionProbe"></param>
        void AddReflectionProbe(ReflectionProbe reflectionProbe);


        /// <summary>
        /// Removes all reflections probes.
        /// </summary>
        void RemoveAllReflectionsProbes();

        /// <summary>
        /// Creates diagnostics control.
        /// </summary>
        /// <returns></returns>
        IntPtr CreateDiagnosticsControl();

        /// <summary>
        /// Returns an information about currently added asynchronous tasks.
        /// This method is used for debugging and estimating asynchronous loading progress of an objects that were 
        /// added to an exporter by calling an exporter's functions with assyncronous flag enabled.
        /// </summary>
        /// <returns></returns>
        AsyncTaskInfo[] GetAsyncTasksInfo();

        /// <summary>
        /// Rendering mode depends on offscreen/online AND refining modes setting
        /// </summary>
        /// <remarks>
        /// <code>
        ///     +----------------+-----------+-----------+--------------+-------------+
        ///     |   Value        | OpOnline  | OpOffline | ANDed result | Best result |
        ///     +----------------+-----------+-----------+--------------+-------------+
        ///     | DoNotRefine    | 0         | 0         | 000          |             |
        ///     | NotDefined     | free      | free      | free         | free        |
        ///     | RefineFirst    | 1         | 1         | 001          |             |
        ///     | RefineEachFrame| 2         | 2         | 010          |             |
        ///     +----------------+-----------+-----------+--------------+-------------+
        /// </code>
        ///  DoNotRefine selected by default. Because if it doesn't changed in exporter itself and doesn't passed at 
        ///  enter/exit methods, then it will be 'free' and resulted value will be the same as OpOnline or OpOffline mode.
        ///  If some mode does changed in Exporter, it overrules the same field (OpOnline or OpOffline) by itself but leave the other one (OpOffline or OpOnline) 'free'
        /// </remarks>
        OffscreenFrameRefiningMode OffscreenFrameRefiningMode { get; set; }

        /// <summary>
        /// Gets whether Editing or FastOperation mode are on (picking, moving, dragging etc.)
        /// </summary>
        bool IsOffscreenRenderMode { get; }

        /// <summary>
        /// Enters in fast operation mode; e.g. on picking, moving snapping and so on
        /// </summary>
        void EnterFastOperationMode(OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame);

        /// <summary>
        /// Enters in edit mode; e.g. on entering editing, flyby, walkthrough and so on
        /// </summary>
        void EnterEditMode(OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame);

        /// <summary>
        /// Exits fast operation mode
        /// </summary>
        void ExitFastOperationMode();

        /// <summary>
        /// Enters in offscreen render mode.
        /// Method usable when skip the editing/fastx modes and require view crop some image by any reason in offscreen way.
        /// </summary>
        void EnterOffscreenRenderMode(int viewWidth, int viewHeight, OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame);

        /// <summary>
        /// Exits offscreen render mode.
        /// </summary> 
        void ExitOffscreenRenderMode();

        /// <summary>
        /// Takes average exposure and locks exposure until the unlock exposure going.
        /// </summary>
        void SampleAndLockExposure();

        /// <summary>
        /// Unlocks exposure then should be controled by renderer itself.
        /// </summary>
        void UnlockExposure();

        #region Resource management
        /// <summary>
        /// Preinitializes resources such as pre-build some levels of detail and so on.
        /// </summary>
        void PreInitializeResources();
        #endregion

        /// <summary>
        /// Logs message.
        /// </summary>
        /// <param name="message"></param>
        void LogMessage(string message);

        /// <summary>
        /// Normally Exporter preserves refining state on exit mode, because edit sessions can be 
        /// started with a small time gaps and "continued" rather starting from "zero". But such, 
        /// when that, on full 3D Screenshot operations the "history" should be preserved same manner 
        /// to make sure that progressive screenshots started from point zero, this method should be called
        /// </summary>
        void DiscardRefining();

        /// <summary>
        /// Enters ultra frame mode.
        /// </summary>
        void EnterUltraFrameMode();

        /// <summary>
        /// Exits ultra frame mode.
        /// </summary>
        void ExitUltraFrameMode();

        /// <summary>
        /// Requests an extra refine.
        /// </summary>
        void RequestForExtraRefine();

        /// <summary>
        /// Disposes resources.
        /// </summary>
        void DisposeResources();
    }
}
