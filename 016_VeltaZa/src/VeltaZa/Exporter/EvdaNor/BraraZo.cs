/*
 * Connects the application's real-time 3D view interface to the engine reached through
 * Evdanor.Instance. It keeps one Scene and turns lights, skies, reflection probes and
 * post-processing effects into SceneEntity objects, whose string-keyed parameter bags (and the
 * scene's own property bag) carry all settings to the engine. Drawing goes through DrawScene: it
 * subscribes an Application.Idle handler that watches refining progress, can start one extra
 * refine pass, and raises FrameEnd once rendering is done. The window render view is created
 * lazily on first use and rebuilt when its flags or size change. Offscreen capture in FillBitmap
 * uses a separate render view, tiled when the image exceeds the texture size. Static methods start
 * and stop the engine, which must be running before any instance is constructed.
 */
namespace VeltaZa.Exporter.EvdaNor
{
   using System;
   using System.Collections.Generic;
   using System.Drawing;
   using System.Drawing.Imaging;
   using System.Globalization;
   using System.IO;
   using System.Linq;
   using System.Threading;
   using System.Windows.Forms;
   using ExporterLights;
   using Priteza.Datamodel.Architect.Lights;
   using Priteza.Datamodel.Common;
   using Priteza.Framework.Document.Thumbnails;
   using Priteza.Framework.Diagnostics;
   using Priteza.Framework.UI.Auxiliary;
   using Priteza.Framework.Util;
   using Priteza.Framework.Coding;
   using Priteza.Geom3D;
   using Priteza.JALRILIO.Core;
   using Priteza.JALRILIO.Graphics;
   using Priteza.JALRILIO.Graphics.Direct3D11;
   using Priteza.JALRILIO.Graphics.Direct3D11.VXGI;
   using Priteza.JALRILIO.Parameters;
   using Priteza.JALRILIO.OpenVirtualReality;
   using Priteza.JALRILIO.Scene;
   using Priteza.JALRILIO.Tools;
   using Priteza.JALRILIO.Views;
   using Priteza.JALRILIO.Core.Win32;
   using VeltaZa.Core.Win32;
   using Priteza.Wrapper3D;
   using VeltaZa.Exporter;
   using VeltaZa.Exporter.RnderingStyles;
   using VeltaZa.Exporter.EvdaNor.Diagnostics;
   using VeltaZa.Exporter.EvdaNor.Gui;
   using VeltaZa.Exporter.EvdaNor.RenderingStyles;
   using GalmeRel;
   using GalmeRel.Shapes2;
   using global::Evdanor.OpenVirtualReality;
   using Priteza.Framework;

   /// <summary>
   /// <see cref="IRealTime3DExporter"/> implementation for PriteZa Engine 2 API.
   /// </summary>
   public class BraraZo : IRealTime3DExporter, IDisposable, IOpenVRExporter
   {
      #region Constants
      /// <summary>
      ///  The id for refreshing cubemaps.
      /// </summary>
      public const string SCENE_PARAMETER_CUBEMAP_REFRESH_ID = "RefreshCubemapID";

      /// <summary>
      /// Name of Operation to call update
      /// </summary>
      public const string OPERATION_UPDATE_STATE_3D_VIEW = "OperationUpdateState3DView";

      /// <summary>
      /// Minimum roughness written to a light's MinRoughness parameter. AddLight and
      /// CreatePortalLight use this 0.08 value when the light's IsVisibleSpecularHighlights is
      /// true, and the 0.6 value below when it is false, so visible highlights get the lower
      /// roughness floor.
      /// </summary>
      private const float MIN_ROUGHNESS_WHEN_HIGHLIGHT_IS_OFF = 0.08f;
      private const float MIN_ROUGHNESS_WHEN_HIGHLIGHT_IS_ON = 0.6f;

      /// <summary>
      /// Upper bound in radians for every OuterConeAngle computed from an angle in degrees; any
      /// larger result is clamped to it through Math.Min before being stored.
      /// </summary>
      private const double MAX_CONE_ANGLE = 3.1405926535897932;
      /// <summary>
      /// Task ID that GetName recognises and reports with the localized global-illumination
      /// initialization text; tasks with any other ID get an empty name in the async task info.
      /// </summary>
      private const uint GLOBAL_ILLUMINATION_TASK_ID = 222479u;

      /// <summary>
      /// Assembly-qualified type name of the render system, passed to Evdanor.Initialize and, when
      /// adding the VXGI plugin fails, to ChangeRenderSystem together with the fallback feature
      /// set.
      /// </summary>
      private const string DIRECT3D11_RENDER_SYSTEM = "Priteza.JALRILIO.Graphics.Direct3D11.Direct3D11RenderSystem, EvdaNor.Direct3D11RenderSystem";
      /// <summary>
      /// Feature sets used at engine start: InitiliazeEngine starts with the first and switches to
      /// the second only when adding the VXGI plugin throws.
      /// </summary>
      private const RenderFeatures DEFAULT_RENDER_FEATURES = (RenderFeatures)4087;
      private const RenderFeatures FALLBACK_RENDER_FEATURES = (RenderFeatures)2039;
      #endregion

      #region Fields
      /// <summary>
      /// Maps each exported source light object (datamodel light or Sun) to its scene entity.
      /// TransformLight looks entries up here and RemoveAllLights removes every mapped entity.
      /// AddLight and AddSunLight insert with Dictionary.Add, so exporting the same light object a
      /// second time without removing it first throws.
      /// </summary>
      private readonly Dictionary<object, SceneEntity> _lights = new Dictionary<object, SceneEntity>();
      /// <summary>
      /// One entity reused for the sun across calls; AddSunLight rewrites its parameters and adds
      /// it to both the scene and _lights, RemoveSunLight takes it out of both.
      /// </summary>
      private readonly SceneEntity sunLightEntity = new SceneEntity();

      /// <summary>
      /// Reflection probes already exported, keyed by probe object, so AddReflectionProbe ignores a
      /// probe it has seen; the same dictionary is handed to the VizrpConsoleCommand in the
      /// constructor.
      /// </summary>
      private readonly Dictionary<ReflectionProbe, SceneEntity> _probesEntities = new Dictionary<ReflectionProbe, SceneEntity>();

      /// <summary>
      /// Registers the window render view through CreateRenderViewProvider on the first read of
      /// Value. Members that only want to update an existing view check IsValueCreated first so
      /// they never register one as a side effect. DisposeResources replaces the whole Lazy, so the
      /// next read registers a new view.
      /// </summary>
      private Lazy<RenderView> _renderViewProvider;
      /// <summary>
      /// Holds the datamodel camera and the engine camera used for drawing, built over the same
      /// lazy render view; whenever _renderViewProvider is replaced this pair has to be rebuilt as
      /// well.
      /// </summary>
      private CameraPair _cameras;

      private readonly Scene _scene;
      /// <summary>
      /// Post-processing and GI entities created disabled in the constructor and added to the scene
      /// exactly once; the settings methods only toggle IsEnabled and rewrite parameters on them,
      /// never add or remove them.
      /// </summary>
      private readonly SceneEntity _hbaoEntity;
      private readonly SceneEntity _vxgiEntity;
      private readonly SceneEntity _taaEntity;
      private readonly SceneEntity _fxaaEntity;
      private readonly SceneEntity _guiFxaaEntity;
      /// <summary>
      /// Console GUI entity, toggled by the tilde key in ProcessKeyPressed, whose input processor
      /// carries the diagnostic console commands registered in the constructor.
      /// </summary>
      private readonly SceneEntity _guiScene;

      /// <summary>
      /// Significance flag from the last BeginEdit call, handed to Scene.EndEdit by EndEdit.
      /// </summary>
      private bool _significantChanges;
      /// <summary>
      /// Last known control size. CreateRenderViewProvider reads it, clamped to at least 1, when
      /// the view is first registered, so resizes before the first draw are not lost.
      /// </summary>
      private int _controlWidth;
      private int _controlHeight;
      /// <summary>
      /// Clear color. An alpha below 1 adds the back-buffer alpha flag in GetRenderViewFlags; it is
      /// also stored as the ClrCol scene parameter and as the color of solid environments built by
      /// SetSky.
      /// </summary>
      private Float4 _backgroundColor;
      private bool _controlBackgroundColorIsTransparent;

      /// <summary>
      /// Mirrors ViewProperties.ShowDebugInfo. Together with the dbuff console toggle it decides
      /// the diagnostics-buffer flag, and RestoreGuiAfterOffscreenRendering writes it back to
      /// DbgInf.
      /// </summary>
      private bool _provideDiagnosticsBuffers;
      private readonly DbuffConsoleCommand _dbuffCommand;
      private readonly LogConsoleCommand _logCommand;

      /// <summary>
      /// True while ApplicationIdle is subscribed to Application.Idle; OnDrawStart and StopDraw
      /// check it so the handler is attached at most once and detached only when attached.
      /// </summary>
      private bool _rendering;
      /// <summary>
      /// Progress of one refining run as seen by ApplicationIdle: Inactive at draw start, Started
      /// once the view reports requested refining steps, Finished when that count drops back to 0.
      /// </summary>
      private RefiningProgressState _refiningProgressState;
      /// <summary>
      /// Effects quality last applied by UpdateState; presets are swapped in only when
      /// ViewProperties reports a different value. It starts at the enum's default value.
      /// </summary>
      private VisualizationEffectsQuality _visualizationEffectsQuality;
      /// <summary>
      /// True between EnterFastOperationMode and ExitFastOperationMode. While set, planar and matte
      /// reflections, shadows and VXGI are written as off, and ApplyTonemapperSettings raises
      /// exposure from the GI intensity instead.
      /// </summary>
      private bool _fastRenderModeIsActive;
      /// <summary>
      /// Refining mode passed to EnterFastOperationMode; ExitFastOperationMode reads it to decide
      /// whether the FXAA forced for DoNotRefine has to be undone.
      /// </summary>
      private OffscreenFrameRefiningMode _frameRefiningMode;

      /// <summary>
      /// Render view used by FillBitmap. While IsOffscreenRenderMode is true it is kept and reused
      /// across FillBitmap calls; otherwise FillBitmap registers and unregisters it within one
      /// call.
      /// </summary>
      private RenderView _offscreenRenderView;
      /// <summary>
      /// Null outside offscreen mode. EnterOffscreenRenderMode sets it true only for DoNotRefine,
      /// which makes TemporalForceDisableWhileOffscreenRendering swap the TAA view flag for FXAA.
      /// </summary>
      private bool? _temporalAAEnabled;
      /// <summary>
      /// GUI entities with their IsEnabled value before offscreen rendering, filled by
      /// HideGuiWhileOffscreenRendering and emptied by RestoreGuiAfterOffscreenRendering.
      /// </summary>
      private readonly List<KeyValuePair<SceneEntity, bool>> _hideDialogsWhileOffscreenRendering = new List<KeyValuePair<SceneEntity, bool>>();
      /// <summary>
      /// Extra-refine handshake: RequestForExtraRefine sets Requested, ApplicationIdle moves it to
      /// InProgress when it starts the extra pass, and ReleaseExtraRefine resets it to Inactive
      /// once that pass has ended.
      /// </summary>
      private ExtraRefineState _extraRefineState;

      /// <summary>
      /// Created by RunOpenVR and null until then; UpdateRenderViewOnDemand and
      /// UpdateShadowsSettings act on it only while IsOpenVRRunning is also true.
      /// </summary>
      private OpenVRPlugin _openVRPlugin;
      #endregion Fields
      
      #region Autoimplemented properties and events
      /// <summary>
      /// Read by FillBitmap and UpdateAntialiasingSettings. DoNotRefine skips refining frames and
      /// forces FXAA, RefineFirstFrame draws one frame per tile, RefineEachFrame draws the full
      /// number of refining frames.
      /// </summary>
      public OffscreenFrameRefiningMode OffscreenFrameRefiningMode { get; set; } = OffscreenFrameRefiningMode.RefineEachFrame;

      /// <summary>
      /// Set only by EnterOffscreenRenderMode and ExitOffscreenRenderMode. While true, FillBitmap
      /// keeps _offscreenRenderView between calls and UpdateRenderViewOnDemand updates that view
      /// instead of the window view.
      /// </summary>
      public bool IsOffscreenRenderMode { get; private set; }

      #region Implementation of IRealTime3DExporter
      /// <summary>
      /// FrameBegin is raised just before an engine draw started by DrawScene; FrameEnd is raised
      /// from ApplicationIdle once rendering, refining and any extra refine pass have finished.
      /// </summary>
      public event EventHandler FrameBegin;
      public event EventHandler<RealTime3DEngineStateInfo> FrameEnd;

      public CreationInfo CreationInfo { get; }

      /// <summary>
      /// Starts as CreationInfo.Capabilities. UpdateState recomputes each availability flag from
      /// the creation values and the view's toggles, and the debug DrawScene overload swaps the
      /// creation values in for one draw.
      /// </summary>
      public ViewCapabilities ActualCaps { get; set; }

      /// <summary>
      /// Always reports viewport 0, so with several viewports the others are not reflected here.
      /// </summary>
      public Float4x4 CameraViewMatrix
      {
         get
         {
            var matrix = new Float4x4();
            _cameras.Ve2Camera.CalculateViewMatrix(0, out matrix);
            return matrix;
         }
      }

      public Float4x4 CameraProjectionMatrix
      {
         get
         {
            // Uses viewport 0 with near and far planes fitted to the current scene bounds; the
            // computed near and far values themselves are discarded.
            var sceneBounds = _scene.CalculateBounds();
            Float4x4 proj;
            float near, far;
            _cameras.Ve2Camera.CalculateProjectionMatrixNearFarPlanes(0, sceneBounds, out proj, out near, out far);
            return proj;
         }
      }

      public string CameraViewProjectionInfoString
      {
         get
         {
            // An unbounded sphere is passed so the resulting string does not depend on the scene's
            // extent.
            var bs = new BoundingSphere(Float3.Zero, float.MaxValue);
            return _cameras.Ve2Camera.GetViewProjectionMatrixString(0, bs);
         }
      }

      /// <summary>
      /// Read from the active render system's capabilities on every access, so it follows a
      /// render-system change.
      /// </summary>
      public int MaxTextureWidth
      {
         get { return Evdanor.Instance.RenderSystem.Capabilities.MaxTextureWidth; }
      }

      public int MaxTextureHeight
      {
         get { return Evdanor.Instance.RenderSystem.Capabilities.MaxTextureWidth; }
      }

      /// <summary>
      /// For debugging's purpose
      /// </summary>
      public int? MaxSaveImageTileWidth { get; set; }

      /// <summary>
      /// For debugging's purpose
      /// </summary>
      public int? MaxSaveImageTileHeight { get; set; }

      /// <summary>
      /// Cube-map probe limit offered to callers, combining device capability, the configured
      /// maximum and a hardware check.
      /// </summary>
      public int MaxReflectionProbes
      {
         get
         {
            // The lower of the device's cube reflection-map limit and the configured maximum
            // quantity. Example: device 16, settings 8 gives 8.
            int value = Math.Min(Evdanor.Instance.RenderSystem.Capabilities.MaxCubeReflectionMaps, this.Settings.Reflection.CubeMapMaxQuantity);
            // When the video-controller check on the Direct3D 11 device information returns true,
            // the limit is fixed at 2, replacing the minimum above whether it was smaller or
            // larger.
            if (HardwareInfo.Is_Intel_VideoController(((Direct3D11RenderSystem)Evdanor.Instance.RenderSystem).DeviceInformation))
            {
               value = 2;
            }

            return value;
         }
      }

      /// <summary>
      /// Reflects the scene's own edit state. BlinkDrawingObjectsByIDs opens its own edit only when
      /// this is exactly false, so a null value is treated like an edit already open.
      /// </summary>
      public bool? IsEditing
      {
         get { return this._scene.IsEditing; }
      }

      public bool LowGpuMemoryConsumingMode { get; set; }

      /// <summary>
      /// Reports the process-wide OpenVR core state, not whether this instance created
      /// _openVRPlugin.
      /// </summary>
      public bool IsOpenVRRunning
      {
         get
         {
            return OpenVRCore.IsInitialized;
         }
      }

      public RenderingStyleBase[] RenderingStyles { get; }

      public GuiFactory GuiFactory { get; }

      public bool CompensateAovForFillBitmap { get; set; }

      public ExporterSettings Settings { get; set; }

      /// <summary>
      /// Stored in the scene's property bag rather than a field, so the engine reads the same
      /// value; a parameter that was never set reads as false.
      /// </summary>
      public bool SuspendCubemapRefresh
      {
         get
         {
            bool value;
            if (!this._scene.Properties.TryGetParameter("SuspendCubemapRefresh", out value))
            {
               value = false;
            }
            return value;
         }
         set
         {
            this._scene.Properties.SetParameter("SuspendCubemapRefresh", value);
         }
      }

      /// <summary>
      /// Same storage scheme as SuspendCubemapRefresh, under its own scene property key; an unset
      /// value reads as false.
      /// </summary>
      public bool SuspendShadowmapRefresh
      {
         get
         {
            bool value;
            if (!this._scene.Properties.TryGetParameter("SuspendShadowmapRefresh", out value))
            {
               value = false;
            }
            return value;
         }
         set
         {
            this._scene.Properties.SetParameter("SuspendShadowmapRefresh", value);
         }
      }
      #endregion Implementation of IRealTime3DExporter
      #endregion Autoimplemented properties and events

      #region .ctor
      /// <summary>
      /// Initializes a new instance of the <see cref="BraraZo"/> class.
      /// </summary>
      /// <param name="creationInfo">The creation info.</param>
      /// <exception cref="InvalidOperationException">PriteZa Engine 2 is not initialized!</exception>
      public BraraZo(CreationInfo creationInfo)
      {
         // InitiliazeEngine must have run before construction; the instance relies on
         // Evdanor.Instance throughout its life.
         if (!Evdanor.IsInitialized)
         {
            throw new InvalidOperationException("PriteZa Engine 2 is not initialized!");
         }
         
         this.CreationInfo = creationInfo;
         this.ActualCaps = this.CreationInfo.Capabilities;
         // No render view is registered here: the Lazy defers registration until Value is first
         // read, for example by PreInitializeResources, drawing or picking.
         this._renderViewProvider = new Lazy<RenderView>(this.CreateRenderViewProvider);
         // The camera pair receives the same Lazy, so camera matrices refer to the view once it
         // exists.
         this._cameras = new CameraPair(this._renderViewProvider);
         this._scene = new Scene();
         // Graphics-limited views start with cube-map and shadow-map refresh suspended;
         // EnterFastOperationMode and ExitFastOperationMode later overwrite both flags.
         this.SuspendCubemapRefresh = creationInfo.Capabilities.IsGraphicsLimited;
         this.SuspendShadowmapRefresh = creationInfo.Capabilities.IsGraphicsLimited;

         this._controlWidth = this.CreationInfo.ControlWidth;
         this._controlHeight = this.CreationInfo.ControlHeight;
         this._backgroundColor = this.CreationInfo.ControlBackgroundColor;

         // The GUI factory builds its objects in this same scene and resolves object IDs through
         // the creation callback.
         this.GuiFactory = new GuiFactoryImplementation(this._scene, this.CreationInfo.GetObjectsIdsByAssociatiationCallback);

         // Rendering styles exist only on non-limited views that allow them; in every other case
         // RenderingStyles stays null, so callers must check it.
         if (!this.ActualCaps.IsGraphicsLimited)
         {
            if (this.ActualCaps.AreRenderingStylesAvailable)
            {
               this.RenderingStyles = new RenderingStyleBase[]
                                         {
                                            new HandDrawingStyle(this._scene),
                                            new ImageFiltersStyle(this._scene)
                                         };
            }
         }

         // Limited views get the limited settings preset; full views get the default preset, and
         // 3D object content additionally gets the object tonemapper.
         if (this.ActualCaps.IsGraphicsLimited)
         {
            this.Settings = ExporterSettings.Limited;
         }
         else
         {
            this.Settings = ExporterSettings.Default;
            if (this.ActualCaps.ContentKind == ViewContentKind.Object3D)
            {
               this.Settings.Tonemapper = TonemapperSettings.Object3D;
            }
         }

         // Each effect entity starts disabled and is enabled later by its Apply/Update method;
         // adding them here once means the settings code only ever toggles them.
         this._hbaoEntity = new SceneEntity();
         this._hbaoEntity.IsEnabled = false;
         this._scene.Entities.Add(this._hbaoEntity);

         this._vxgiEntity = new SceneEntity();
         this._vxgiEntity.IsEnabled = false;
         this._scene.Entities.Add(this._vxgiEntity);

         this._taaEntity = new SceneEntity();
         this._taaEntity.IsEnabled = false;
         this._scene.Entities.Add(this._taaEntity);

         this._fxaaEntity = new SceneEntity();
         this._fxaaEntity.IsEnabled = false;
         this._scene.Entities.Add(this._fxaaEntity);

         this._guiFxaaEntity = new SceneEntity();
         this._guiFxaaEntity.IsEnabled = false;
         this._scene.Entities.Add(this._guiFxaaEntity);

         this._guiScene = new SceneEntity();
         this._guiScene.IsEnabled = false;
         // The SE_GUI tag makes offscreen rendering hide this entity and makes PickGuiObjects test
         // it.
         this._guiScene.Parameters.SetParameter("SE_TYPE", "SE_GUI");
         this._guiScene.Parameters.SetParameter("GUI_TYPE", "GUI_CONSOLE");
         // Console commands registered on the GUI input processor. The dbuff and log commands are
         // also kept in fields because GetRenderViewFlags reads the dbuff toggle and viewport
         // changes and Dispose reach the log command.
         var inputProcessor = new ConsoleInputProcessor();
         inputProcessor.RegisterCommand(new DumpsConsoleCommand(this._scene));
         inputProcessor.RegisterCommand(new DumprConsoleCommand());
         inputProcessor.RegisterCommand(new VizrpConsoleCommand(this, this._scene, this._probesEntities));
         this._dbuffCommand = new DbuffConsoleCommand(this);
         inputProcessor.RegisterCommand(this._dbuffCommand);
         inputProcessor.RegisterCommand(new PerfConsoleCommand(this, this._renderViewProvider));
         this._logCommand = new LogConsoleCommand(this._scene, creationInfo.ControlWidth, creationInfo.ControlHeight);
         inputProcessor.RegisterCommand(this._logCommand);
         this._guiScene.InputProcessor = inputProcessor;
         this._scene.Entities.Add(this._guiScene);

         this.CompensateAovForFillBitmap = true;
      }
      #endregion

      #region Private maethods

      #region Implementation of IRealTime3DExporter

      /// <summary>
      /// The new color is stored before the view is updated, so the BackgroundAlpha flag reflects
      /// the new color.
      /// </summary>
      public void UpdateBackgroundColor(Float4 backgroundColor)
      {
         this._backgroundColor = backgroundColor;
         this.UpdateRenderViewOnDemand();
      }

      /// <summary>
      /// Maps the user's image-quality setting 0, 1, 2, 3 to Low, Medium, High, Ultra. Any other
      /// stored value throws NotImplementedException, which escapes from every caller that builds
      /// or updates a render view.
      /// </summary>
      private Priteza.JALRILIO.Views.ResourceQuality GetResourceQuality()
      {
         switch (Get.PritezaSettings.CurrentUserSettings.ImageQuality)
         {
            case 0:
               return Priteza.JALRILIO.Views.ResourceQuality.Low;
            case 1:
               return Priteza.JALRILIO.Views.ResourceQuality.Medium;
            case 2:
               return Priteza.JALRILIO.Views.ResourceQuality.High;
            case 3:
               return Priteza.JALRILIO.Views.ResourceQuality.Ultra;
            default:
               throw new NotImplementedException();
         }
      }

      /// <summary>
      /// Pushes the current flags and quality to whichever render view is active. In offscreen mode
      /// the offscreen view, if registered, is always rebuilt with its own size, viewport and tile
      /// settings; otherwise the window view is rebuilt only if it exists and its flags changed, so
      /// a change of quality alone leaves it as it is.
      /// </summary>
      public void UpdateRenderViewOnDemand()
      {
         ResourceQuality quality = GetResourceQuality();
         
         if (this.IsOffscreenRenderMode)
         {
            if (this._offscreenRenderView != null)
            {
               var info = (OffscreenRenderViewInfo)this._offscreenRenderView.Info;
               uint flags = (uint)this.GetRenderViewFlags();
               var newInfo = new OffscreenRenderViewInfo(info.Width, info.Height, flags, quality, info.MultiViewportMode, info.ViewportsPassMode, info.TileX, info.TileY, info.TileWidth, info.TileHeight);
               Evdanor.Instance.RenderViewManager.UpdateRenderView(this._offscreenRenderView, newInfo);
            }
         }
         else if (this._renderViewProvider.IsValueCreated)
         {
            var info = (WindowRenderViewInfo)this._renderViewProvider.Value.Info;
            uint flags = (uint)this.GetRenderViewFlags();
            if (flags != info.Flags)
            {
               // Only flags and quality change; size, handle and multi-viewport mode are taken
               // from the current view info.
               var newInfo = new WindowRenderViewInfo(info.Width, info.Height, info.Handle, flags, quality, info.MultiViewportMode, ViewportsPassMode.Serial);
               Evdanor.Instance.RenderViewManager.UpdateRenderView(this._renderViewProvider.Value, newInfo);
            }
         }

         // A running VR session receives the same flags and quality through its plugin.
         if (this._openVRPlugin != null && this.IsOpenVRRunning)
         {
            RenderViewFlags flags = this.GetRenderViewFlags();
            this._openVRPlugin.UpdateRenderViewOnDemand(flags, this.GetResourceQuality());
         }
      }

      /// <summary>
      /// Resizes the window view to the control size when the view exists and the size really
      /// changed.
      /// </summary>
      public void UpdateViewportSize(int width, int height)
      {
         if (this._renderViewProvider.IsValueCreated)
         {
            ResourceQuality quality = GetResourceQuality();
            var info = (WindowRenderViewInfo)this._renderViewProvider.Value.Info;
            // Both sides are clamped to at least 1 before comparing. Example: width 0, height 300
            // gives a 1×300 view, and a second call with the same size does nothing.
            int newWidth = Math.Max(1, width);
            int newHeight = Math.Max(1, height);

            if (info.Width != newWidth || info.Height != newHeight)
            {
               VE2Logger.WriteLine("Exporter:UpdateViewportSize(): W:" + newWidth + " H:" + newHeight + " (Old: W:" + info.Width + " H:" + info.Height + ")");
               // Keeps the view's existing flags; only size and the current quality are new.
               var newInfo = new WindowRenderViewInfo(newWidth, newHeight, info.Handle, info.Flags, quality, info.MultiViewportMode, ViewportsPassMode.Serial);
               Evdanor.Instance.RenderViewManager.UpdateRenderView(this._renderViewProvider.Value, newInfo);
            }

            // The log console is told the clamped size even when the view was not rebuilt.
            this._logCommand.UpdateViewportSize(newWidth, newHeight);
         }

         // The raw values are stored even when no view exists yet, so a later lazy creation uses
         // the latest size after clamping it again.
         this._controlWidth = width;
         this._controlHeight = height;
      }

      /// <summary>
      /// Factory behind the Lazy. Registers a monoscopic window view for the control handle with
      /// current flags, quality and clamped size. It runs once per Lazy instance; DisposeResources
      /// installs a new Lazy so the next Value read runs it again.
      /// </summary>
      private RenderView CreateRenderViewProvider()
      {
         ResourceQuality quality = GetResourceQuality();
         uint flags = (uint)this.GetRenderViewFlags();
         int width = Math.Max(1, this._controlWidth);
         int height = Math.Max(1, this._controlHeight);
         var windowRenderViewInfo = new WindowRenderViewInfo(width, height, this.CreationInfo.ControlHandle,
            flags, quality, MultiViewportMode.Monoscopic, ViewportsPassMode.Serial);
         
         RenderView res = Evdanor.Instance.RenderViewManager.RegisterRenderView(windowRenderViewInfo);
         // Keeps the log console overlay sized to the newly registered view.
         this._logCommand.UpdateViewportSize(width, height);
         
         return res;
      }

      /// <summary>
      /// Derives render-view feature flags from the clear color, ActualCaps and Settings. Limited
      /// views skip styles, HBAO, SSLR, cube maps, reflection blending and shadow maps but can
      /// still get diagnostics, antialiasing and GI flags. Example: a full view with HBAO, PCSS
      /// shadows, FXAA and an opaque clear color yields AdvancedRendering | HBAO | ShadowMapHQ |
      /// FXAA plus the blending flag for its type.
      /// </summary>
      private RenderViewFlags GetRenderViewFlags()
      {
         var flags = RenderViewFlags.None;

         // A translucent clear color needs an alpha channel in the back buffer; an alpha of
         // exactly 1 leaves it out.
         if (this._backgroundColor.A < 1)
         {
            flags |= RenderViewFlags.BackBufferAlphaChannel;
         }

         if (!this.ActualCaps.IsGraphicsLimited)
         {
            flags |= RenderViewFlags.AdvancedRendering;

            // Scans the scene's entities on each call, so enabling a rendering-style entity only
            // reaches the view once this method runs again.
            if (this.IsRenderStyleIsActive())
            {
               flags |= RenderViewFlags.RenderingStyles;
            }

            if (this.Settings.GlobalIllumination.HbaoIsEnabled)
            {
               flags |= RenderViewFlags.HBAO;
            }

            if (this.Settings.Reflection.LocalReflectionIsEnabled)
            {
               flags |= RenderViewFlags.SSLR;
            }

            // Cube-map flags need both the capability and the setting; both the HQ map and its
            // normal buffer are requested together.
            if (this.ActualCaps.IsCubeMapReflectionAvailable)
            {
               if (this.Settings.Reflection.CubeMapReflectionIsEnabled)
               {
                  flags |= RenderViewFlags.CubeMapHQ;
                  flags |= RenderViewFlags.CubeMapNormalBuffer;
               }
            }

            // Reflection blending types other than these four add no blending flag.
            switch (this.Settings.Reflection.ReflectionBlendingType)
            {
               case ReflectionBlendingType.SATBoxLQ:
                  flags |= RenderViewFlags.ReflectionBlendingSATBoxLQ;
                  break;
               case ReflectionBlendingType.SATBoxMQ:
                  flags |= RenderViewFlags.ReflectionBlendingSATBoxMQ;
                  break;
               case ReflectionBlendingType.SATBoxHQ:
                  flags |= RenderViewFlags.ReflectionBlendingSATBoxHQ;
                  break;
               case ReflectionBlendingType.Bokeh:
                  flags |= RenderViewFlags.ReflectionBlendingBokeh;
                  break;
            }

            if (this.ActualCaps.AreShadowsAvailable)
            {
               // Hard and PCF share the low-quality shadow map, PCSS gets the high-quality one; an
               // unknown technique throws and aborts the whole flag computation.
               switch (this.Settings.Shadows.Technique)
               {
                  case ShadowTechniqueType.Hard:
                  case ShadowTechniqueType.PCF:
                     flags |= RenderViewFlags.ShadowMapLQ;
                     break;
                  case ShadowTechniqueType.PCSS:
                     flags |= RenderViewFlags.ShadowMapHQ;
                     break;
                  default:
                     throw new ArgumentOutOfRangeException();
               }
            }
         }

         // Diagnostics buffers need both the ShowDebugInfo view property and the dbuff console
         // toggle.
         if (this._provideDiagnosticsBuffers && this._dbuffCommand.AreDiagnosticBuffersEnabled)
         {
            flags |= RenderViewFlags.DiagnosticsBufferStandard;
         }

         // TemporalForceDisableWhileOffscreenRendering is true only in offscreen DoNotRefine mode
         // with TAA enabled; in that case FXAA is added here and TAA is left out below, so the two
         // conditions swap one for the other.
         if (this.Settings.Antialiasing.FxaaIsEnabled || this.TemporalForceDisableWhileOffscreenRendering())
         {
            flags |= RenderViewFlags.FXAA;
         }

         if (this.Settings.Antialiasing.TemporalAAIsEnabled && !this.TemporalForceDisableWhileOffscreenRendering())
         {
            flags |= RenderViewFlags.TAA;
         }

         // GI flags depend on ActualCaps.IsGiAvailable, which UpdateState can turn off per view,
         // and not on IsGraphicsLimited.
         if (ActualCaps.IsGiAvailable && this.Settings.GlobalIllumination.VxgiIsEnabled)
         {
            flags |= RenderViewFlags.GI;

            if (this.Settings.GlobalIllumination.VxgiInCubemaps)
            {
               flags |= RenderViewFlags.GICubeMap;
            }

            // VxgiPMlevel is tested as a bit set, so mirror levels 1 and 2 can be requested
            // together.
            if ((this.Settings.GlobalIllumination.VxgiPMlevel & GIplaneMirrorLevel.PM1) == GIplaneMirrorLevel.PM1)
            {
               flags |= RenderViewFlags.GIPlaneMirrorLevel1;
            }

            if ((this.Settings.GlobalIllumination.VxgiPMlevel & GIplaneMirrorLevel.PM2) == GIplaneMirrorLevel.PM2)
            {
               flags |= RenderViewFlags.GIPlaneMirrorLevel2;
            }
         }

         return flags;
      }

      /// <summary>Draws the scene.</summary>
      public void DrawScene(bool waitUntilRendering = false)
      {
         // Nothing happens while the engine is missing or shutting down, and then FrameBegin is
         // not raised either. After the frame is handed to the engine, OnDrawStart begins
         // idle-time polling that ends with FrameEnd.
         if (Evdanor.IsInitialized && !Evdanor.Instance.IsShuttingDown)
         {
            this.FrameBegin?.Invoke(this, EventArgs.Empty);
            Evdanor.Instance.DrawScene(this._scene, this._cameras.Ve2Camera, waitUntilRendering);
            this.OnDrawStart();
         }
      }

      /// <summary>
      /// Guarded by _rendering so repeated draws do not attach ApplicationIdle twice; refining
      /// progress is reset only when a new polling run starts.
      /// </summary>
      private void OnDrawStart()
      {
         if (!this._rendering)
         {
            this._refiningProgressState = RefiningProgressState.Inactive;
            Application.Idle += this.ApplicationIdle;
            this._rendering = true;
         }
      }

      /// <summary>
      /// Detaches the idle handler; after it FrameEnd is raised only once another DrawScene starts
      /// polling again.
      /// </summary>
      private void StopDraw()
      {
         if (this._rendering)
         {
            this._refiningProgressState = RefiningProgressState.Inactive;
            Application.Idle -= this.ApplicationIdle;
            this._rendering = false;
         }
      }

      /// <summary>
      /// Runs on each WinForms idle while a draw is being polled. When the view has stopped
      /// rendering, or refining was seen to finish, it either starts a requested extra refine pass
      /// or stops polling and raises FrameEnd. While the view is still rendering it tracks the
      /// refining run through _refiningProgressState.
      /// </summary>
      private void ApplicationIdle(object sender, EventArgs e)
      {
         if (!this._renderViewProvider.Value.IsRendering || this._refiningProgressState == RefiningProgressState.Finished)
         {
            // A requested extra refine starts instead of finishing the frame; ExtraRefine calls
            // DrawScene, whose OnDrawStart sees _rendering already true, so polling simply
            // continues.
            if (this._extraRefineState == ExtraRefineState.Requested)
            {
               this._extraRefineState = ExtraRefineState.InProgress;
               this.ExtraRefine();
            }
            else
            {
               // The extra pass has ended: the Extra_refine scene flag is cleared before polling
               // stops and FrameEnd is raised.
               if (this._extraRefineState == ExtraRefineState.InProgress)
               {
                  this.ReleaseExtraRefine();
               }

               this.StopDraw();
               // FrameEnd carries the pending async tasks and whether the view still requests
               // refining steps.
               RealTime3DEngineStateInfo info = this.GetState(this._renderViewProvider.Value);
               this.FrameEnd?.Invoke(this, info);
            }
         }
         else
         {
            // Refining counts as started only from Inactive, so a run already marked Finished is
            // not restarted by a late step report.
            if (this._renderViewProvider.Value.NumberRequestedRefiningSteps > 0 && this._refiningProgressState == RefiningProgressState.Inactive)
            {
               this._refiningProgressState = RefiningProgressState.Started;
            }
         }

         // Example: requested steps read 3, 2, 1, 0 on successive idle calls; at 0 the state
         // becomes Finished, and the next idle call takes the finishing branch even if the view
         // still reports IsRendering.
         if (this._refiningProgressState == RefiningProgressState.Started && this._renderViewProvider.Value.NumberRequestedRefiningSteps == 0)
         {
            this._refiningProgressState = RefiningProgressState.Finished;
            if (this._extraRefineState == ExtraRefineState.Requested)
            {
               this._extraRefineState = ExtraRefineState.InProgress;
               this.ExtraRefine();
            }
         }
      }

      /// <summary>
      /// Sets the Extra_refine scene flag and draws again; ReleaseExtraRefine clears the flag once
      /// ApplicationIdle sees that draw finish.
      /// </summary>
      private void ExtraRefine()
      {
         this._scene.Properties.SetParameter("Extra_refine", true);
         this.DrawScene();
      }

      private void ReleaseExtraRefine()
      {
         this._scene.Properties.SetParameter("Extra_refine", false);
         this._extraRefineState = ExtraRefineState.Inactive;
      }

      private RealTime3DEngineStateInfo GetState(RenderView renderView)
      {
         return new RealTime3DEngineStateInfo(this.GetTasksInfo(), renderView.NumberRequestedRefiningSteps > 0);
      }

      /// <summary>
      /// Copies the scene's task list by index; an element whose read throws is skipped instead of
      /// failing the frame-end report.
      /// </summary>
      private AsyncTaskInfo[] GetTasksInfo()
      {
         var srcList = new List<IFrameTaskInterface>();
         for (int i = 0; i < this._scene.Tasks.Count; i++)
         {
            try
            {
               srcList.Add(this._scene.Tasks[i]);
            }
            catch
            {
               //// ignored
            }
         }

         // Only tasks still Created or Executing are reported at frame end; completed and
         // cancelled ones are dropped.
         var list = new List<IFrameTaskInterface>(srcList.Where(a => a.Status == RenderTaskStatus.Created || a.Status == RenderTaskStatus.Executing));
         return this.GetAsyncTasksInfo(list);
      }

      /// <summary>
      /// Gets info about async tasks.
      /// </summary>
      /// <returns>Returns async tasks infos.</returns>
      public AsyncTaskInfo[] GetAsyncTasksInfo()
      {
         return this.GetAsyncTasksInfo(this._scene.Tasks.ToList());
      }

      /// <summary>
      /// Builds one entry per task in input order. Statuses outside the four known ones are
      /// reported as Completed; names are empty except for the GI initialization task.
      /// </summary>
      private AsyncTaskInfo[] GetAsyncTasksInfo(List<IFrameTaskInterface> tasks)
      {  
         var ret = new AsyncTaskInfo[tasks.Count];
         for (int i = 0; i < tasks.Count; i++)
         {
            var task = tasks[i];
            ret[i] = new AsyncTaskInfo();

            AsyncTaskStatus status;
            switch (task.Status)
            {
               case RenderTaskStatus.Executing:
                  status = AsyncTaskStatus.Executing;
                  break;
               case RenderTaskStatus.Completed:
                  status = AsyncTaskStatus.Completed;
                  break;
               case RenderTaskStatus.Canceled:
                  status = AsyncTaskStatus.Canceled;
                  break;
               case RenderTaskStatus.Created:
                  status = AsyncTaskStatus.Created;
                  break;
               default:
                  status = AsyncTaskStatus.Completed;
                  break;
            }
            ret[i].Status = status;
            ret[i].Name = this.GetName(task);
         }

         return ret;
      }

      private string GetName(IFrameTaskInterface task)
      {
         if (task.ID == GLOBAL_ILLUMINATION_TASK_ID)
         {
            return FrameworkStrings.INITIALIZING_OF_GLOBAL_ILLUMINATION;
         }

         return string.Empty;
      }
      #endregion Method

      /// <summary>Cancels the refining progress.</summary>
      public void DiscardRefining()
      {
         // Only detaches idle polling: the engine frame is not cancelled and FrameEnd is not
         // raised for the abandoned draw.
         this.StopDraw();
      }

      /// <summary>
      /// For debugging's purpose.
      /// Draws the scene with manual setup of rendering effects.
      /// </summary>
      /// <param name="effectsQuality">The effects quality.</param>
      /// <param name="maxNumberRefiningFrames">The max number refining frames.</param>
      public void DrawScene(VisualizationEffectsQuality effectsQuality, int maxNumberRefiningFrames = 0)
      {
         // Renders once with a preset quality level regardless of the current view settings, then
         // puts everything back. Capabilities are reset to their creation values so per-view
         // restrictions do not apply, and the finally block restores the saved setting groups and
         // capabilities even when drawing throws.
         this.FrameBegin?.Invoke(this, EventArgs.Empty);

         var actualCapsBackup = this.ActualCaps;
         this.ActualCaps = this.CreationInfo.Capabilities;

         var antialiasingSettings = this.Settings.Antialiasing;
         var giSettings = this.Settings.GlobalIllumination;
         var reflectionSettings = this.Settings.Reflection;
         var shadowsSettings = this.Settings.Shadows;
         try
         {
            // Silences settings-change notifications while presets are swapped in and out; they
            // are re-enabled at the end of the finally block.
            this.Settings.FireSettingsChangedOnChange = false;
            switch (effectsQuality)
            {
               case VisualizationEffectsQuality.Low:
                  this.Settings.Reflection = ReflectionSettings.Low;
                  this.Settings.Antialiasing = AntialiasingSettings.Low;
                  this.Settings.GlobalIllumination = GlobalIlluminationSettings.Low;
                  this.Settings.Shadows = ShadowSettings.Low;
                  break;
               case VisualizationEffectsQuality.Medium:
                  this.Settings.Reflection = ReflectionSettings.Medium;
                  this.Settings.Antialiasing = AntialiasingSettings.Medium;
                  this.Settings.GlobalIllumination = GlobalIlluminationSettings.Medium;
                  this.Settings.Shadows = ShadowSettings.Medium;
                  break;
               case VisualizationEffectsQuality.High:
                  this.Settings.Reflection = ReflectionSettings.High;
                  this.Settings.Antialiasing = AntialiasingSettings.High;
                  this.Settings.GlobalIllumination = GlobalIlluminationSettings.High;
                  this.Settings.Shadows = ShadowSettings.High;
                  break;
               case VisualizationEffectsQuality.Ultra:
                  this.Settings.Reflection = ReflectionSettings.Ultra;
                  this.Settings.Antialiasing = AntialiasingSettings.Ultra;
                  this.Settings.GlobalIllumination = GlobalIlluminationSettings.Ultra;
                  this.Settings.Shadows = ShadowSettings.Ultra;
                  break;
               default:
                  throw new ArgumentOutOfRangeException("effectsQuality", effectsQuality, null);
            }

            // Presets reach the scene only through these apply calls and the render-view flag
            // update; assigning Settings alone changes nothing on screen.
            this.UpdateReflectionSettings();
            this.UpdateAntialiasingSettings();
            this.ApplyGlobalIlluminationSettings();
            this.UpdateShadowsSettings();
            this.UpdateRenderViewOnDemand();
         
            // With maxNumberRefiningFrames 0 the first draw does not wait and no refining frames
            // follow. Example: 4 gives one waiting draw plus at most 3 more, each only while the
            // view still requests refining steps.
            Evdanor.Instance.DrawScene(this._scene, this._cameras.Ve2Camera, maxNumberRefiningFrames > 0);
            for(int i = 1; i < maxNumberRefiningFrames; ++i)
            {
               this._renderViewProvider.Value.WaitFrame();
               if (this._renderViewProvider.Value.NumberRequestedRefiningSteps > 0)
               {
                  Evdanor.Instance.DrawScene(this._scene, this._cameras.Ve2Camera, true);
               }
               else
               {
                  break;
               }
            }
         }
         finally
         {
            // Capabilities come back first so the reapplied groups and the recomputed view flags
            // use the per-view restrictions again.
            this.ActualCaps = actualCapsBackup;
            this.Settings.Reflection = reflectionSettings;
            this.UpdateReflectionSettings();
            this.UpdateShadowsSettings();
            this.Settings.Antialiasing = antialiasingSettings;
            this.UpdateAntialiasingSettings();
            this.Settings.GlobalIllumination = giSettings;
            this.ApplyGlobalIlluminationSettings();
            this.Settings.Shadows = shadowsSettings;
            this.UpdateShadowsSettings();
            this.UpdateRenderViewOnDemand();
            this.Settings.FireSettingsChangedOnChange = true;
         }

         // Starts idle polling so this debug draw also ends with FrameEnd like a normal one.
         this.OnDrawStart();
      }

      /// <summary>Processes the key pressed event.</summary>
      /// <param name="keyCode">The key code.</param>
      /// <param name="keyChar">The key char.</param>
      /// <param name="control">if set to <c>true</c> [control].</param>
      /// <param name="alt">if set to <c>true</c> [alt].</param>
      /// <param name="shift">if set to <c>true</c> [shift].</param>
      /// <returns>Returns true, if input event should be finished.</returns>
      public bool ProcessKeyPressed(int keyCode, char keyChar, bool control, bool alt, bool shift)
      {
         // The tilde key toggles the console GUI and always consumes the event.
         bool ret = false;
         if (keyCode == (int)Keys.Oemtilde)
         {
            this._guiScene.IsEnabled = !this._guiScene.IsEnabled;
            ret = true;
         }
         else
         {
            // Other keys go, in scene order, to enabled entities with an input processor, stopping
            // at the first one that reports the key handled.
            foreach (SceneEntity item in this._scene.Entities)
            {
               if (item.IsEnabled && item.InputProcessor != null)
               {
                  ret |= item.InputProcessor.ProcessKeyPressed(keyCode, keyChar, control, alt, shift);
               }

               if (ret)
               {
                  break;
               }
            }
         }

         return ret;
      }

      /// <summary>Processes the mouse move event.</summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <returns>Returns true, if input event should be finished.</returns>
      public bool ProcessMouseMove(int x, int y)
      {
         bool ret = false;
         // Unlike keys, mouse events reach every entity with an input processor, enabled or not,
         // and none stops the loop; the result is true if any of them handled the event.
         foreach (SceneEntity item in this._scene.Entities)
         {
            if (item.InputProcessor != null)
            {
               ret |= item.InputProcessor.ProcessMouseMove(x, y);
            }
         }
         return ret;
      }

      /// <summary>Processes the mouse down event.</summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <returns>Returns true, if input event should be finished.</returns>
      public bool ProcessMouseDown(int x, int y)
      {
         bool ret = false;
         // Same dispatch as the mouse move: every processor sees the event and the results are
         // OR-ed.
         foreach (SceneEntity item in this._scene.Entities)
         {
            if (item.InputProcessor != null)
            {
               ret |= item.InputProcessor.ProcessMouseDown(x, y);
            }
         }
         return ret;
      }

      /// <summary>Processes the mouse up event.</summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <returns>Returns true, if input event should be finished.</returns>
      public bool ProcessMouseUp(int x, int y)
      {
         bool ret = false;
         // Same dispatch as the mouse move: every processor sees the event and the results are
         // OR-ed.
         foreach (SceneEntity item in this._scene.Entities)
         {
            if (item.InputProcessor != null)
            {
               ret |= item.InputProcessor.ProcessMouseUp(x, y);
            }
         }
         return ret;
      }

      /// <summary>Processes the mouse click event.</summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <returns>Returns true, if input event should be finished.</returns>
      public bool ProcessMouseClick(int x, int y)
      {
         bool ret = false;
         // Same dispatch as the mouse move: every processor sees the event and the results are
         // OR-ed.
         foreach (SceneEntity item in this._scene.Entities)
         {
            if (item.InputProcessor != null)
            {
               ret |= item.InputProcessor.ProcessMouseClick(x, y);
            }
         }
         return ret;
      }

      /// <summary>Processes the mouse double click.</summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <returns>Returns true, if input event should be finished.</returns>
      public bool ProcessMouseDoubleClick(int x, int y)
      {
         bool ret = false;
         // Same dispatch as the mouse move: every processor sees the event and the results are
         // OR-ed.
         foreach (SceneEntity item in this._scene.Entities)
         {
            if (item.InputProcessor != null)
            {
               ret |= item.InputProcessor.ProcessMouseDoubleClick(x, y);
            }
         }
         return ret;
      }

      /// <summary>
      /// Processes the mouse double click.
      /// </summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <param name="delta">The delta.</param>
      /// <returns>
      /// Returns true, if input event should be finished.
      /// </returns>
      public bool ProcessMouseDoubleClick(int x, int y, int delta)
      {
         bool ret = false;
         // Same dispatch as the mouse move, passing the wheel delta on to every processor.
         foreach (SceneEntity item in this._scene.Entities)
         {
            if (item.InputProcessor != null)
            {
               ret |= item.InputProcessor.ProcessMouseDoubleClick(x, y, delta);
            }
         }
         return ret;
      }

      /// <summary>
      /// Evicts the recreatable resources.
      /// </summary>
      public void EvictRecreatableResources()
      {
      }

      /// <summary>Creates the object.</summary>
      /// <param name="geometry">The geometry.</param>
      /// <param name="initialTransform">The initial transform.</param>
      /// <param name="associatedObject">The associated object.</param>
      /// <param name="visible">if true, object will be created visible.</param>
      /// <returns></returns>
      public ObjectGroup CreateObjectGroup(WrapperObjectCollection geometry, Priteza.Geom3D.ITransform3D initialTransform, AbstractChild associatedObject, bool visible)
      {
         // The group places its entities in this exporter's scene; BuildDrawingObjects converts
         // the wrapper geometry using the initial transform and associated object.
         var group = new SceneObjectGroup(this._scene, visible);
         group.BuildDrawingObjects(geometry, initialTransform, associatedObject);
         return group;
      }

      /// <summary>Transforms the drawing object by ID.</summary>
      /// <param name="id">The drawing object ID.</param>
      /// <param name="transform">The drawing object transform.</param>
      public void TransformDrawingObjectByID(int id, Float4x4 transform)
      {
         // Drawing-object entities are named with the invariant-culture ID, so the lookup formats
         // the same way. Only the first entity with that name is moved; an unknown ID does
         // nothing.
         var idText = id.ToString(CultureInfo.InvariantCulture);

         var entity = this._scene.Entities.FirstOrDefault(a => a.Name == idText);
         if (entity != null)
         {
            entity.Transform = transform;
         }
      }

      /// <summary>Transforms the light by ID.</summary>
      /// <param name="element">element.</param>
      /// <param name="transform">The light transform.</param>
      public void TransformLight(ExportedLightElement element, Float4x4 transform)
      {
         // Position comes from the matrix translation row M41–M43. Spot lights with a non-zero
         // original direction also get that direction rotated by the matrix. Lights without an
         // entry are ignored.
         if (this._lights.ContainsKey(element.Light))
         {
            SceneEntity light = this._lights[element.Light];
            var position = new Float3(transform.M41, transform.M42, transform.M43);
            light.Parameters.SetParameter("Position", position);

            if (!element.OriginalDirection.IsZero())
            {
               if (element.Light is SpotLight)
               {
                  // The original direction is converted to the engine's right-up-forward axes,
                  // normalised, and rotated by the matrix without translation.
                  var direction = element.OriginalDirection.ToGalmeRelFloat3RightUpForward();
                  direction = Float3.TransformNormal(direction.Normalize(), transform);

                  Float3 f = direction.Normalize();
                  // Converted back to datamodel axes: engine (x, y, z) becomes (x, -z, y). The
                  // datamodel spot light is updated too, so a later re-export uses the moved
                  // direction.
                  var v3d = new Priteza.Geom3D.Vector3D(f[0], -f[2], f[1]);
                  var pl = (SpotLight)element.Light;
                  pl.Direction = v3d;

                  // The direction is read back from the datamodel light and converted again, so
                  // the entity receives exactly what the datamodel stored.
                  direction = pl.Direction.ToGalmeRelFloat3RightUpForward();
                  f = direction.Normalize();
                  // With an IES map each component is rounded to two decimals, matching
                  // AddSpotLights. Example: (0.7071, -0.7071, 0) becomes (0.71, -0.71, 0).
                  if (element.Light.IesMap != null)
                  {
                     var t1 = (float)Math.Round(f.X, 2);
                     var t2 = (float)Math.Round(f.Y, 2);
                     var t3 = (float)Math.Round(f.Z, 2);
                     f = new Float3(t1, t2, t3);
                  }

                  light.Parameters.SetParameter("Direction", f);
               }
            }
         }
      }

      /// <summary>Removes the drawing object.</summary>
      /// <param name="group">The object group whose drawing objects are removed.</param>
      public void RemoveObjectGroup(ObjectGroup group)
      {
         // For every drawing-object ID of the group, each entity with that name has all of its
         // resource keys freed before it is removed from the scene.
         foreach (int doID in group.GetAllDrawingObjectsIDs())
         {
            string idSrt = doID.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < this._scene.Entities.Count; i++)
            {
               if (idSrt == this._scene.Entities[i].Name)
               {
                  // Resources are freed while the entity is still present, because its parameter
                  // bag is what lists the keys.
                  foreach (string resKey in this._scene.Entities[i].Parameters.GetAllResourceKeys())
                  {
                     Evdanor.Instance.RenderSystem.AssetManager.Free(resKey, true);
                  }

                  this._scene.Entities.RemoveAt(i);
               }
            }
         }
      }

      /// <summary>
      /// Removes the light.
      /// </summary>
      /// <param name="light">Light to remove.</param>
      public void RemoveLight(ExportedLightElement light)
      {
         // Only elements created here (SceneLightElement) can be removed; any other element is
         // ignored. Each of its entities has its resources freed and leaves the scene, and the
         // source light's entry leaves _lights.
         SceneLightElement element = light as SceneLightElement;
         if (element == null)
         {
            return;
         }

         for (int i = 0; i < element.SceneLight.Count; ++i)
         {
            foreach (string resKey in element.SceneLight[i].Parameters.GetAllResourceKeys())
            {
               Evdanor.Instance.RenderSystem.AssetManager.Free(resKey, false);
            }

            this._scene.Entities.Remove(element.SceneLight[i]);
            this._lights.Remove(element.Light);
         }
      }

      /// <summary>
      /// Removes the unused resource.
      /// </summary>
      public void RemoveUnusedResource()
      {
         Evdanor.Instance.RenderSystem.AssetManager.FreeNotUsedTextures();
      }

      /// <summary>Creates the point light.</summary>
      /// <param name="light">The light.</param>
      /// <returns></returns>
      public SceneEntity CreatePointLight(Priteza.Datamodel.Architect.Lights.Light light)
      {
         // Room-object lights and edge-profile containers get no entity; null is returned for
         // them.
         if (light is RoomObjectLight)
         {
            return null;
         }

         if (light is EdgeProfileLightContainer)
         {
            return null;
         }

         // AddLight already placed the entity in the scene and in _lights; only the light type and
         // IES cone parameters are added here.
         SceneEntity scLight = this.AddLight(light);

         scLight.Parameters.SetParameter("LS_TYPE", "LS_P");
         // IES lights follow the IES data: up to 90 degrees the largest angle is doubled and
         // spread by ±10% into inner and outer cone angles in radians, outer capped by
         // MAX_CONE_ANGLE. Example: 30 degrees gives 60, so inner 54 degrees (0.942 rad) and outer
         // 66 degrees (1.152 rad). Above 90 degrees inner 0 and outer 1 are used.
         if (light.IesMap != null)
         {
            float inner;
            float outer;

            double angle = light.IesMap.GetMaxAngle();
            if (angle <= 90d)
            {
               double fullAngle = angle * 2d;
               double randomDiff = fullAngle * 0.1;
               inner = (float)((fullAngle - randomDiff) * Math.PI / 180d);
               outer = (float)Math.Min((fullAngle + randomDiff) * Math.PI / 180d, MAX_CONE_ANGLE);
            }
            else
            {
               inner = 0;
               outer = 1;
            }

            scLight.Parameters.SetParameter("InnerConeAngle", inner);
            scLight.Parameters.SetParameter("OuterConeAngle", outer);
         }

         return scLight;
      }

      /// <summary>
      /// Common base for every datamodel light: fills the shared light parameters, adds the entity
      /// to the scene and records it in _lights. Callers then add LS_TYPE and any direction or cone
      /// parameters, or overwrite values such as Position and Radius.
      /// </summary>
      private SceneEntity AddLight(Priteza.Datamodel.Architect.Lights.Light light)
      {
         var scLight = new SceneEntity { IsEnabled = light.IsEnabled };
         scLight.Parameters.SetParameter("SE_TYPE", "SE_LIGHT");
         // Positions and colors are converted to the engine's right-up-forward axes and Float4
         // colors before storing.
         scLight.Parameters.SetParameter("Position", light.Connector.Location.ToGalmeRelFloat3RightUpForward());
         scLight.Parameters.SetParameter("Color", light.Color.ToGalmeRelFloat4());
         scLight.Parameters.SetParameter("Lumen", (float)light.IntensityLumen);
         scLight.Parameters.SetParameter("Radius", (float)light.Radius);
         scLight.Parameters.SetParameter("IsShadowSource", light.Shadow);
         scLight.Parameters.SetParameter("IsGISource", light.IsGiSource);
         scLight.Parameters.SetParameter("InternalID", light.InternalID);
         scLight.Parameters.SetParameter("SourceRadius", (float)light.SourceRadius);
         scLight.Parameters.SetParameter("SourceLength", (float)light.SourceLength);
         scLight.Parameters.SetParameter("IsRecessedLight", light.IsRecessedSource);

         bool iesMapExists = light.IesMap != null;
         scLight.Parameters.SetParameter("IesMap", iesMapExists);
         if (iesMapExists)
         {
            // Only the first horizontal column (index 0) of the candela table is exported, as one
            // AngleCandelasItem<i> per vertical angle packed as (horizontal angle, vertical angle,
            // candela).
            scLight.Parameters.SetParameter("VerticalAnglesCount", (int)light.IesMap.VerticalAnglesCount);
            for (int i = 0; i < light.IesMap.VerticalAnglesCount; i++)
            {
               var item = light.IesMap.AngleCandelas[i, 0];
               scLight.Parameters.SetParameter("AngleCandelasItem" + i, new Float3((float)item.horizontalAngle, (float)item.verticalAngle, (float)item.candela));
            }

            // The IES candela multiplier is scaled by the light's lumens relative to the lamp
            // lumens. Example: 1600 lm with 800 lm per lamp and multiplier 1 gives 2. A zero
            // LumensPerLamp yields an infinite or NaN double rather than an exception.
            double lumenPerLamp = light.IntensityLumen / light.IesMap.LumensPerLamp;
            double candelaWithLumen = light.IesMap.CandelaMultiplier * lumenPerLamp;
            scLight.Parameters.SetParameter("CandelaMultiplier", (float)candelaWithLumen);
         }

         // Fixed falloff for every datamodel light: exponent 8, zero distance fade and
         // inverse-square falloff; the sun sets its own values instead.
         scLight.Parameters.SetParameter("FalloffExponent", 8f);
         scLight.Parameters.SetParameter("DistanceFadeMAD", new Float2(0f));
         scLight.Parameters.SetParameter("InverseSquaredFalloff", true);
         scLight.Parameters.SetParameter("MinRoughness", light.IsVisibleSpecularHighlights ? MIN_ROUGHNESS_WHEN_HIGHLIGHT_IS_OFF : MIN_ROUGHNESS_WHEN_HIGHLIGHT_IS_ON);
         this._scene.Entities.Add(scLight);
         // Dictionary.Add throws if this light object already has an entity, and by then the
         // entity is already in the scene, so a light must be removed before it is exported again.
         this._lights.Add(light, scLight);

         return scLight;
      }

      /// <summary>Creates the spot light.</summary>
      /// <param name="light">The light.</param>
      /// <returns></returns>
      private SceneEntity AddSpotLight(SpotLight light)
      {
         // Directional fallback used when a spot light's location is NaN: type LS_D with a
         // normalised direction and no cone angles.
         SceneEntity scLight = this.AddLight(light);
         scLight.Parameters.SetParameter("LS_TYPE", "LS_D");
         scLight.Parameters.SetParameter("Direction", light.Direction.ToGalmeRelFloat3RightUpForward().Normalize());
         return scLight;
      }

      /// <summary>
      /// Builds the entity for a spot light; the returned list always holds exactly one entity. A
      /// NaN location takes the directional fallback, an IES map takes the IES cone rules,
      /// otherwise the cutoff defines the cone.
      /// </summary>
      private List<SceneEntity> AddSpotLights(SpotLight light)
      {
         List<SceneEntity> list = new List<SceneEntity>();
         if (light.Connector.Location.IsNaN())
         {
            list.Add(this.AddSpotLight(light));
            return list;
         }

         if (light.IesMap != null)
         {
            SceneEntity spL = this.AddLight(light);
            float inner;
            float outer;
            string type;

            // The IES angle is limited by the cutoff. Up to 90 degrees the light is LS_S with the
            // doubled ±10% cone; above it becomes LS_S_OD with inner 0 and outer 1.
            double angle = Math.Min(light.IesMap.GetMaxAngle(), light.Cutoff);
            if (angle <= 90d)
            {
               double fullAngle = angle * 2d;
               double randomDiff = fullAngle * 0.1;
               inner = (float)((fullAngle - randomDiff) * Math.PI / 180d);
               outer = (float)Math.Min((fullAngle + randomDiff) * Math.PI / 180d, MAX_CONE_ANGLE);
               type = "LS_S";
            }
            else
            {
               inner = 0;
               outer = 1;
               type = "LS_S_OD";
            }

            Float3 d = light.Direction.ToGalmeRelFloat3RightUpForward().Normalize();
            // The direction is rounded to two decimals per component for IES spots; TransformLight
            // applies the same rounding so updates produce identical values.
            var t1 = (float)Math.Round(d.X, 2);
            var t2 = (float)Math.Round(d.Y, 2);
            var t3 = (float)Math.Round(d.Z, 2);
            spL.Parameters.SetParameter("Direction", new Float3(t1, t2, t3));

            spL.Parameters.SetParameter("LS_TYPE", type);
            spL.Parameters.SetParameter("InnerConeAngle", inner);
            spL.Parameters.SetParameter("OuterConeAngle", outer);
            list.Add(spL);
         }
         else
         {
            SceneEntity spL = this.AddLight(light);
            spL.Parameters.SetParameter("LS_TYPE", "LS_S");
            spL.Parameters.SetParameter("Direction", light.Direction.ToGalmeRelFloat3RightUpForward().Normalize());

            // Without IES data the cutoff is doubled and spread by ±10%. Example: cutoff 45 gives
            // 90 degrees, so inner 81 degrees (1.414 rad) and outer 99 degrees (1.728 rad), below
            // the cap.
            double a = light.Cutoff * 2d;
            double b = a * 0.1;
            spL.Parameters.SetParameter("InnerConeAngle", (float)((a - b) * Math.PI / 180d));
            spL.Parameters.SetParameter("OuterConeAngle", (float)Math.Min((a + b) * Math.PI / 180d, MAX_CONE_ANGLE));
            list.Add(spL);
         }

         return list;
      }

      /// <summary>Creates the light.</summary>
      /// <param name="light">The light.</param>
      /// <returns></returns>
      public ExportedLightElement CreateLight(ICommonLightPropertiesProvider light)
      {
         // Dispatches on the runtime type and wraps the created entities in a SceneLightElement
         // with drawing-object ID 0. Null comes back when nothing was created, including for
         // room-object lights, edge-profile containers and providers that are no datamodel light.
         // Only spot lights record a direction; the rest store the zero vector, so TransformLight
         // never rotates them.
         List<SceneEntity> list = new List<SceneEntity>();
         Vector3D dir = Vector3D.Zero;
         if (light is SpotLight)
         {
            SpotLight sp = (SpotLight)light;
            list = this.AddSpotLights(sp);
            dir = sp.Direction;
         }
         else if (light is PortalLight)
         {
            SceneEntity portalLightEntity = this.CreatePortalLight((PortalLight)light);
            if (portalLightEntity != null)
            {
               list.Add(portalLightEntity);
            }
         }
         else
         {
            if (light is RoomObjectLight)
            {
               return null;
            }

            if (light is EdgeProfileLightContainer)
            {
               return null;
            }

            if (light is Priteza.Datamodel.Architect.Lights.Light)
            {
               SceneEntity pointLightEntity = this.CreatePointLight((Priteza.Datamodel.Architect.Lights.Light)light);
               if (pointLightEntity != null)
               {
                  list.Add(pointLightEntity);
               }
            }
         }

         if (list.Count <= 0)
         {
            return null;
         }

         return new SceneLightElement(light, list, dir, 0);
      }

      /// <summary>
      /// Adds the sun light.
      /// </summary>
      /// <param name="sun">The sun light.</param>
      public void AddSunLight(Sun sun)
      {
         // Configures the shared sun entity as a directional LS_D light with a very large source,
         // the sun color scaled by its brightness multiplier and the direction from SunUtils, then
         // registers it. Calling this twice without RemoveSunLight throws from Dictionary.Add.
         this.sunLightEntity.Parameters.SetParameter("SourceRadius", 1e6f);
         this.sunLightEntity.Parameters.SetParameter("SourceLength", 1000f);
         this.sunLightEntity.Parameters.SetParameter("SE_TYPE", "SE_LIGHT");
         this.sunLightEntity.Parameters.SetParameter("LS_TYPE", "LS_D");
         Float4 color = sun.Color.ToGalmeRelFloat4() * sun.BrightnessMultiplier;
         this.sunLightEntity.Parameters.SetParameter("Color", color);
         this.sunLightEntity.Parameters.SetParameter("Direction", SunUtils.GetLightDirection(sun).ToGalmeRelFloat3RightUpForward());
         this.sunLightEntity.Parameters.SetParameter("IsShadowSource", sun.Shadow);
         this.sunLightEntity.Parameters.SetParameter("ShadowSoftness", (float)sun.ShadowSoftness);
         // Distance fade comes from the lighting settings, with a falloff exponent of 0 instead of
         // the 8 used for datamodel lights; the sun always counts as a GI source.
         this.sunLightEntity.Parameters.SetParameter("DistanceFadeMAD", this.Settings.Lighting.SunDistanceFadeMAD);
         this.sunLightEntity.Parameters.SetParameter("FalloffExponent", 0F);
         this.sunLightEntity.Parameters.SetParameter("MinRoughness", 0.08f);
         this.sunLightEntity.Parameters.SetParameter("InternalID", sun.InternalID);
         this.sunLightEntity.Parameters.SetParameter("IsGISource", true);
         this.sunLightEntity.IsEnabled = sun.Visible;

         this._lights.Add(sun, this.sunLightEntity);
         this._scene.Entities.Add(this.sunLightEntity);
      }
      
      /// <summary>
      /// Removes the sun light entity.
      /// </summary>
      public void RemoveSunLight(Sun sun)
      {
         if (this.sunLightEntity == null)
         {
            return;
         }

         // Iterates a copy because a dictionary cannot be changed while it is enumerated. Every
         // Sun key is dropped and its entity leaves the scene; all other entries are put back.
         var copy = new Dictionary<object, SceneEntity>(this._lights);
         this._lights.Clear();
         foreach (KeyValuePair<object, SceneEntity> item in copy)
         {
            if (item.Key is Sun)
            {
               this._scene.Entities.Remove(item.Value);
            }
            else
            {
               this._lights.Add(item.Key, item.Value);
            }
         }

         this._scene.Entities.Remove(this.sunLightEntity);
      }

      /// <summary>
      /// Creates the portal light entity.
      /// </summary>
      /// <param name="light">The portal light to create entity for.</param>
      public SceneEntity CreatePortalLight(PortalLight light)
      {
         // Portal lights are spot-type entities facing the aperture plane's normal, or the current
         // half's plane normal when the aperture has no plane. The radius, source radius and
         // position set by AddLight are overwritten here.
         SceneEntity scLight = this.AddLight(light);

         scLight.Parameters.SetParameter("Radius", 10000F);
         scLight.Parameters.SetParameter("LS_TYPE", "LS_S");
         scLight.Parameters.SetParameter("SourceRadius", (float)light.SourceRadius);
         var dir = light.Aperture.BasePlane != null
                      ? light.Aperture.BasePlane.Normal
                      : light.Aperture.CurrentHalf.BasePlane.Normal;

         scLight.Parameters.SetParameter("Direction", dir.ToGalmeRelFloat3RightUpForward().Normalize());
         // Placed half the aperture width back along the normal from the connector. Example: width
         // 1.2 moves the light 0.6 units behind the connector.
         Point3D position = light.GlobalConnector.Location - dir * light.Aperture.Width / 2d;
         scLight.Parameters.SetParameter("Position", position.ToGalmeRelFloat3RightUpForward());
         scLight.Parameters.SetParameter("MinRoughness", light.IsVisibleSpecularHighlights ? MIN_ROUGHNESS_WHEN_HIGHLIGHT_IS_OFF : MIN_ROUGHNESS_WHEN_HIGHLIGHT_IS_ON);
         double tweak = 150d;
         // Both cone angles use 150 degrees, which is 2.618 rad and below the cap, so inner and
         // outer end up equal.
         scLight.Parameters.SetParameter("InnerConeAngle", (float)(tweak * Math.PI / 180d));
         scLight.Parameters.SetParameter("OuterConeAngle", (float)Math.Min((tweak) * Math.PI / 180d, MAX_CONE_ANGLE));
         return scLight;
      }

      /// <summary>
      /// Makes a light of an already exported drawing object.
      /// </summary>
      /// <param name="objectLight">Simple geometry + some additional properties</param>
      /// <param name="drawingObjectID">ID of the drawing object that should be made a light.</param>
      public ExportedLightElement CreateObjectLight(ObjectLight objectLight, int drawingObjectID)
      {
         // Disabled or zero-intensity object lights produce nothing unless they are spheres or
         // rectangles, which always continue because they switch the drawing object's emission on
         // or off instead.
         if (objectLight.PrimitiveType != PrimitiveType.Sphere && objectLight.PrimitiveType != PrimitiveType.Rectangular)
         {
            if (!objectLight.IsEnabled || objectLight.IntensityLumen <= 0.0)
            {
               return null;
            }
         }

         string s = drawingObjectID.ToString(CultureInfo.InvariantCulture);
         // The drawing object must already be exported under its invariant-culture ID; otherwise
         // there is nothing to attach the light to and null is returned.
         SceneEntity entity = this._scene[s];
         if (entity == null)
         {
            return null;
         }

         Priteza.Datamodel.Architect.Lights.Light light = objectLight.CreateDatamodelLight();
         List<SceneEntity> list = new List<SceneEntity>();

         SpotLight sp = light as SpotLight;
         if (sp != null)
         {
            // The object light's direction is rotated by the drawing object's transform and stored
            // on the new datamodel spot light in datamodel axes, using the same (x, -z, y)
            // conversion as TransformLight.
            var direction = objectLight.Direction.ToGalmeRelFloat3RightUpForward();
            direction = Float3.TransformNormal(direction.Normalize(), entity.Transform);

            Float3 f = direction.Normalize();
            sp.Direction = new Priteza.Geom3D.Vector3D(f[0], -f[2], f[1]);
            List<SceneEntity> l = this.AddSpotLights(sp);
            list.AddRange(l);
         }
         else if (objectLight.PrimitiveType == PrimitiveType.Sphere || objectLight.PrimitiveType == PrimitiveType.Rectangular)
         {
            // Spheres and rectangles add no light entity: a disabled or zero-intensity one sets
            // Emissive to 0, otherwise emission is the lumen value capped at 10000 and the diffuse
            // color becomes the light color. The list stays empty, so null is returned in this
            // branch.
            if (!objectLight.IsEnabled || objectLight.IntensityLumen <= 0.0)
            {
               entity.Parameters.SetParameter("Emissive", 0f);
            }
            else
            {
               var power = (float)Math.Min(objectLight.IntensityLumen, 10000f);
               entity.Parameters.SetParameter("Emissive", power);
               entity.Parameters.SetParameter("Diffuse", objectLight.Color.ToGalmeRelFloat4());
            }
         }
         else
         {
            // Every other shape becomes a point light without IES cone data.
            SceneEntity pLight = this.AddLight(light);
            pLight.Parameters.SetParameter("LS_TYPE", "LS_P");
            list.Add(pLight);
         }

         foreach (SceneEntity s1 in list)
         {
            // Every created entity is moved to the object light's location transformed by the
            // drawing object's transform, replacing the position AddLight set.
            var transformedPosition = Float3.TransformCoordinate(objectLight.Location.ToGalmeRelFloat3RightUpForward(), entity.Transform);
            s1.Parameters.SetParameter("Position", transformedPosition);
         }

         if (list.Count != 0)
         {
            return new SceneLightElement(light, list, objectLight.Direction, drawingObjectID);
         }

         return null;
      }

      /// <summary>
      /// Removes the all lights.
      /// </summary>
      public void RemoveAllLights()
      {
         // Removes every mapped entity, the sun's included, from the scene; unlike RemoveLight, no
         // resources are freed here.
         foreach (var item in this._lights.Values)
         {
            this._scene.Entities.Remove(item);
         }

         this._lights.Clear();
      }

      /// <summary>
      /// Replaces the environment of the scene by the given sky.
      /// </summary>
      /// <param name="sky">The sky.</param>
      /// <param name="sunDirection">The sun direction.</param>
      public void SetSky(Sky sky, Float3 sunDirection)
      {
         // Removes existing environment entities with their resources, then builds the ones for
         // the given sky. Sky.None gives a solid backdrop in the clear color; a physical sky, a
         // textured world sphere, or a partial environment with a solid backdrop plus textured
         // quad get their own entities. WorldBox and any other type leave the scene without
         // environment.
         this.RemoveSkyEntities();

         // Multiplier for world spheres and partial environments: 15 when the stored lighting
         // setup version is below 2, 5 otherwise, including when no version is stored yet.
         // UpdateState stores the version, so it must run before this to take effect.
         int environmentMultiplier = 5;
         int lightingSetupVersion;
         if (this._scene.Properties.TryGetParameter("LightningSetupVersion", out lightingSetupVersion))
         {
            if (lightingSetupVersion < 2)
            {
               environmentMultiplier = 15;
            }
            else
            {
               environmentMultiplier = 5;
            }
         }

         if (Sky.None.Equals(sky))
         {
            var solidEntity = new SceneEntity();
            solidEntity.Parameters.SetParameter("SE_TYPE", "SE_ENVIRONMENT");
            solidEntity.Parameters.SetParameter("EN_TYPE", "EN_SOLID");
            solidEntity.Parameters.SetParameter("RgbUnitConversion", this._backgroundColor);
            // The solid environment uses 100 times the settings' environment multiplier.
            solidEntity.Parameters.SetParameter("Multiplier", 100f * this.Settings.Lighting.EnvironmentMultiplier);
            solidEntity.Parameters.SetParameter("InternalID", sky.InternalID);
            solidEntity.IsEnabled = true;
            this._scene.Entities.Add(solidEntity);
            return;
         }

         var physicalSky = sky as PhysicalSky;
         if (physicalSky != null)
         {
            var skyEntity = new SceneEntity();
            skyEntity.Parameters.SetParameter("SE_TYPE", "SE_ENVIRONMENT");
            // Sphere of radius 1e6 with 100 by 100 segments; the MBS parameter below holds the
            // same radius around the origin.
            TriangleMesh sphere = MeshBuilder.BuildUVSphere(1e6f, 100, 100);
            string meshKey;
            Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(sphere.Indices, sphere.Points, sphere.Normals, sphere.TextureCoordinates, out meshKey);
            skyEntity.Parameters.SetParameter("EN_TYPE", "EN_PHYSICALSKY");
            skyEntity.Parameters.SetParameter("GroundColor", physicalSky.GroundColor.ToGalmeRelFloat4());
            skyEntity.Parameters.SetParameter("Haze", physicalSky.Haze);
            skyEntity.Parameters.SetParameter("HorizonBlur", physicalSky.HorizonBlur);
            skyEntity.Parameters.SetParameter("HorizonHeight", physicalSky.HorizonHeight);
            // Brightness is the sky's own multiplier times the correction and environment
            // multipliers from the lighting settings; the version-based multiplier is not part of
            // it.
            skyEntity.Parameters.SetParameter("Multiplier", physicalSky.Multiplier * this.Settings.Lighting.PhysicalSkyMultiplierCorrection * this.Settings.Lighting.EnvironmentMultiplier);
            skyEntity.Parameters.SetParameter("NightColor", physicalSky.NightColor.ToGalmeRelFloat4());
            skyEntity.Parameters.SetParameter("RedBlueShift", physicalSky.RedBlueShift);
            skyEntity.Parameters.SetParameter("RgbUnitConversion", physicalSky.RgbUnitConversion.ToGalmeRelFloat4());
            skyEntity.Parameters.SetParameter("Saturation", physicalSky.Saturation);
            skyEntity.Parameters.SetParameter("SunDirection", sunDirection);
            skyEntity.Parameters.SetParameter("SunDiskIntensity", physicalSky.SunDiskIntensity);
            skyEntity.Parameters.SetParameter("SunDiskScale", physicalSky.SunDiskScale);
            skyEntity.Parameters.SetParameter("SunGlowIntensity", physicalSky.SunGlowIntensity);
            skyEntity.Parameters.SetParameterResourceKey("Mesh", meshKey);
            skyEntity.Parameters.SetParameter("MBS", new Float4(0f, 0f, 0f, 1e6f));
            skyEntity.Parameters.SetParameter("InternalID", physicalSky.InternalID);
            skyEntity.IsEnabled = true;
            this._scene.Entities.Add(skyEntity);
            return;
         }

         if (sky is WorldBox)
         {
            return;
         }

         var worldSphere = sky as WorldSphere;
         if (worldSphere != null)
         {
            // Tracks what was allocated so the catch block frees exactly those resources; on
            // failure the error is reported and the scene is left without environment.
            string textureKey = string.Empty;
            string meshKey = string.Empty;
            bool textureAllocated = false;
            bool meshAllocated = false;
            try
            {
               Bitmap bitmap = null;
               HdrImage hdrImage = null;
               try
               {
                  SkyImageFormat format;
                  Get.Framework.SkyManager.ReadAndProcessWorldSphereImage(worldSphere, global::HDImage.HDImage.FromFile, out bitmap, out hdrImage, out format);
                  string key = SkyManager.GenerateKeyForWorldSphere(worldSphere);
                  // HDR and EXR images are loaded by the asset manager from the key cut right
                  // after its last ".hdr"; other formats are re-encoded as BMP in memory and
                  // uploaded from that stream.
                  if (format == SkyImageFormat.Hdr || format == SkyImageFormat.Exr)
                  {
                     int extensionIndex = key.LastIndexOf(".hdr", StringComparison.InvariantCulture);
                     key = key.Substring(0, extensionIndex + ".hdr".Length);
                     Evdanor.Instance.RenderSystem.AssetManager.AllocateHDRTexture(key, out textureKey);
                     textureAllocated = true;
                  }
                  else
                  {
                     using (var stream = new MemoryStream())
                     {
                        bitmap.Save(stream, ImageFormat.Bmp);
                        // The bitmap is disposed and nulled right after encoding, so the finally
                        // block finds nothing left to dispose.
                        bitmap.Dispose();
                        bitmap = null;
                        Evdanor.Instance.RenderSystem.AssetManager.AllocateTexture2D(key, stream, out textureKey);
                     }

                     textureAllocated = true;
                  }
               }
               finally
               {
                  hdrImage?.Dispose();
                  bitmap?.Dispose();
               }

               TriangleMesh sphere = MeshBuilder.BuildUVSphere(1e6f, 100, 100);
               // Negating U mirrors the texture horizontally across the sphere.
               for (int i = 0; i < sphere.TextureCoordinates.Length; i++)
               {
                  sphere.TextureCoordinates[i] = new Float2(sphere.TextureCoordinates[i].X * -1f, sphere.TextureCoordinates[i].Y);
               }

               Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(sphere.Indices, sphere.Points, sphere.Normals, sphere.TextureCoordinates, out meshKey);
               meshAllocated = true;

               var sphereEntity = new SceneEntity();
               sphereEntity.Parameters.SetParameter("SE_TYPE", "SE_ENVIRONMENT");
               sphereEntity.Parameters.SetParameter("EN_TYPE", "EN_WORLDSPHERE");
               // The yaw is stored as 3.1415927 minus the sphere's yaw with no unit conversion,
               // whereas the partial environment converts its yaw from degrees.
               sphereEntity.Parameters.SetParameter("Yaw", 3.1415927f - worldSphere.YawAngle);
               // Example: horizon height 0.02 gives 100000 × (0.02 + 0.18) = 20000.
               sphereEntity.Parameters.SetParameter("HorizonHeight", 100000f * (worldSphere.HorizonHeight + 0.18f));
               sphereEntity.Parameters.SetParameterResourceKey("Texture", textureKey);
               sphereEntity.Parameters.SetParameterResourceKey("Mesh", meshKey);
               sphereEntity.Parameters.SetParameter("MBS", new Float4(0f, 0f, 0f, 1e6f));
               sphereEntity.Parameters.SetParameter("RgbUnitConversion", new Float4(1f, 1f, 1f, 1f));
               sphereEntity.Parameters.SetParameter("Multiplier", environmentMultiplier * this.Settings.Lighting.EnvironmentMultiplier);
               sphereEntity.Parameters.SetParameter("InternalID", worldSphere.InternalID);
               sphereEntity.IsEnabled = true;
               this._scene.Entities.Add(sphereEntity);
            }
            catch (Exception ex)
            {
               ErrorManager.Report("BraraZo::SetSky()", "Unable to load texture or allocate other resources.", ex, "", true);
               if (textureAllocated)
               {
                  Evdanor.Instance.RenderSystem.AssetManager.Free(textureKey, false);
               }

               if (meshAllocated)
               {
                  Evdanor.Instance.RenderSystem.AssetManager.Free(meshKey, false);
               }
            }

            return;
         }

         var partialEnvironment = sky as PartialEnvironment;
         if (partialEnvironment != null)
         {
            string textureKey = string.Empty;
            string meshKey = string.Empty;
            bool textureAllocated = false;
            bool meshAllocated = false;
            try
            {
               // The image size is needed below to give the quad the image's aspect ratio.
               System.Drawing.Size imageSize;
               HdrImage hdrImage = null;
               Bitmap bitmap = null;
               try
               {
                  SkyImageFormat format;
                  Get.Framework.SkyManager.ReadPartialEnvironmentImage(partialEnvironment, global::HDImage.HDImage.FromFile, out bitmap, out hdrImage, out format);
                  string key = SkyManager.GenerateKeyForPartialEnvironment(partialEnvironment);
                  if (format == SkyImageFormat.Hdr || format == SkyImageFormat.Exr)
                  {
                     imageSize = hdrImage.Size;
                  }
                  else
                  {
                     using (var stream = new MemoryStream())
                     {
                        bitmap.Save(stream, ImageFormat.Bmp);
                        imageSize = bitmap.Size;
                        bitmap.Dispose();
                        bitmap = null;
                        Evdanor.Instance.RenderSystem.AssetManager.AllocateTexture2D(key, stream, out textureKey);
                     }

                     textureAllocated = true;
                  }
               }
               finally
               {
                  hdrImage?.Dispose();
                  bitmap?.Dispose();
               }

               // The quad center lies at distance DistanceToCenterPoint in the direction of the
               // yaw, converted from degrees, raised by 10000 times the horizon height. Example:
               // yaw 90 gives x about 0 and z equal to the distance.
               float distance = PartialEnvironment.DistanceToCenterPoint;
               float yaw = partialEnvironment.YawAngle;
               float centerX = distance * MathF.Cos(yaw * 3.1415927f / 180f);
               float centerY = partialEnvironment.HorizonHeight * 10000f;
               float centerZ = distance * MathF.Sin(yaw * 3.1415927f / 180f);
               var center = new Float3(centerX, centerY, centerZ);
               // Width is DefaultWidth/100 times the scale; height follows the image aspect ratio;
               // both are truncated to whole numbers. Example: if DefaultWidth/100 is 2000 and
               // scale 1.5, the quad is 3000 wide, and a 2000×1000 image makes it 1500 high.
               double defaultWidth = PartialEnvironment.DefaultWidth / 100d;
               float aspectRatio = (float)imageSize.Height / imageSize.Width;
               float scale = partialEnvironment.Scale;
               int quadWidth = (int)(defaultWidth * scale);
               int quadHeight = (int)(defaultWidth * scale * aspectRatio);
               TriangleMesh quad = MeshBuilder.BuildQuadZV(center, quadWidth, quadHeight);
               Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(quad.Indices, quad.Points, quad.Normals, quad.TextureCoordinates, out meshKey);
               meshAllocated = true;
               BoundingSphere quadBounds = BoundingSphere.FromPoints(quad.Points);

               // A solid backdrop in the clear color is added alongside the quad, with InternalID
               // -1.
               var solidEntity = new SceneEntity();
               solidEntity.Parameters.SetParameter("SE_TYPE", "SE_ENVIRONMENT");
               solidEntity.Parameters.SetParameter("EN_TYPE", "EN_SOLID");
               solidEntity.Parameters.SetParameter("RgbUnitConversion", this._backgroundColor);
               solidEntity.Parameters.SetParameter("Multiplier", 100f * this.Settings.Lighting.EnvironmentMultiplier);
               solidEntity.Parameters.SetParameter("InternalID", -1);
               solidEntity.IsEnabled = true;
               this._scene.Entities.Add(solidEntity);

               var environmentEntity = new SceneEntity();
               environmentEntity.Parameters.SetParameter("SE_TYPE", "SE_ENVIRONMENT");
               environmentEntity.Parameters.SetParameter("EN_TYPE", "EN_PARTIALENVIRONMENT");
               environmentEntity.Parameters.SetParameter("Yaw", partialEnvironment.YawAngle / 180f * 3.1415927f);
               environmentEntity.Parameters.SetParameter("HorizonHeight", partialEnvironment.HorizonHeight);
               environmentEntity.Parameters.SetParameterResourceKey("Texture", textureKey);
               environmentEntity.Parameters.SetParameterResourceKey("Mesh", meshKey);
               // The bounding sphere is taken from the quad's own points, unlike the fixed 1e6
               // sphere of full-sphere skies.
               environmentEntity.Parameters.SetParameter("MBS", new Float4(quadBounds.Center, quadBounds.Radius));
               environmentEntity.Parameters.SetParameter("RgbUnitConversion", new Float4(1f, 1f, 1f, 1f));
               environmentEntity.Parameters.SetParameter("Multiplier", environmentMultiplier * this.Settings.Lighting.EnvironmentMultiplier);
               environmentEntity.Parameters.SetParameter("InternalID", partialEnvironment.InternalID);
               environmentEntity.IsEnabled = true;
               this._scene.Entities.Add(environmentEntity);
            }
            catch (Exception ex)
            {
               ErrorManager.Report("BraraZo::SetSky()", "Unable to load texture or allocate other resources.", ex, "", true);
               if (textureAllocated)
               {
                  Evdanor.Instance.RenderSystem.AssetManager.Free(textureKey, false);
               }

               if (meshAllocated)
               {
                  Evdanor.Instance.RenderSystem.AssetManager.Free(meshKey, false);
               }
            }
         }
      }

      /// <summary>
      /// Frees the texture and mesh of every SE_ENVIRONMENT entity, then removes them from the
      /// scene.
      /// </summary>
      private void RemoveSkyEntities()
      {
         var skyEntities = new List<SceneEntity>();
         // A lazy query over the entity collection; removal waits for the second loop because the
         // collection must not change while this query is being enumerated.
         IEnumerable<SceneEntity> environmentEntities = this._scene.Entities.Where(e =>
         {
            string entityType;
            return e.Parameters.TryGetParameter("SE_TYPE", out entityType) && entityType == "SE_ENVIRONMENT";
         });

         foreach (SceneEntity entity in environmentEntities)
         {
            string resourceKey;
            if (entity.Parameters.TryGetParameterResourceKey("Texture", out resourceKey) && !string.IsNullOrWhiteSpace(resourceKey))
            {
               Evdanor.Instance.RenderSystem.AssetManager.Free(resourceKey, false);
            }

            if (entity.Parameters.TryGetParameterResourceKey("Mesh", out resourceKey) && !string.IsNullOrWhiteSpace(resourceKey))
            {
               Evdanor.Instance.RenderSystem.AssetManager.Free(resourceKey, false);
            }

            skyEntities.Add(entity);
         }

         foreach (SceneEntity entity in skyEntities)
         {
            this._scene.Entities.Remove(entity);
         }
      }

      /// <summary>
      /// Sets the camera.
      /// </summary>
      /// <param name="camera">The camera.</param>
      public void SetCamera(Priteza.Geom3D.Camera camera)
      {
         // The camera pair receives a clone of the given camera.
         this._cameras.DmCamera = camera.Clone();
      }

      /// <summary>
      /// Updates the scene state from the view properties.
      /// </summary>
      /// <param name="viewProperties">The view properties.</param>
      public void UpdateState(ViewProperties viewProperties)
      {
         // Applies a full set of view properties inside one scene edit: recomputes ActualCaps,
         // writes scene-wide parameters, swaps quality presets when the effects quality changed,
         // reapplies every settings group and updates the render view. EndEdit(false) runs in the
         // finally block even when a step throws.
         this._scene.BeginEdit();
         try
         {
            // Each availability flag is recomputed from CreationInfo and the view toggle, so a
            // feature turned off by one call can come back on the next.
            ViewCapabilities caps = this.ActualCaps;
            caps.IsPlanarReflectionAvailable = this.CreationInfo.Capabilities.IsPlanarReflectionAvailable && viewProperties.IsPlanarReflectionEnabled;
            caps.IsCubeMapReflectionAvailable = this.CreationInfo.Capabilities.IsCubeMapReflectionAvailable;
            caps.IsMatteReflectionAvailable = this.CreationInfo.Capabilities.IsMatteReflectionAvailable && viewProperties.IsMatteReflectionEnabled;
            caps.AreShadowsAvailable = this.CreationInfo.Capabilities.AreShadowsAvailable && viewProperties.AreShadowsEnabled;
            caps.IsGiAvailable = this.CreationInfo.Capabilities.IsGiAvailable && viewProperties.IsGlobalIlluminationEnabled;
            caps.IsAntialiasingAvailable = viewProperties.IsAntialiasingAvailable;
            this.ActualCaps = caps;

            // The same ambient intensity is stored twice; ApplyTonemapperSettings copies the
            // second value into GAIntens outside fast mode and derives GAIntens from GI intensity
            // in fast mode.
            this._scene.Properties.SetParameter("GAIntens", this.CalculateGlobalAmbientIntensity(viewProperties));
            this._scene.Properties.SetParameter("GAIntensForRestInPerfomanceMode", this.CalculateGlobalAmbientIntensity(viewProperties));
            this._scene.Properties.SetParameter("ClrCol", this._backgroundColor);
            this._scene.Properties.SetParameter("ScnScl", 5000f);
            this._scene.Properties.SetParameter("Shadows_Density", viewProperties.ShadowsDensity);
            this._scene.Properties.SetParameter("GIIntensity", viewProperties.GIIntensity);
            this._scene.Properties.SetParameter("GlobalIlluminationEnabled", viewProperties.IsGlobalIlluminationEnabled);
            this._scene.Properties.SetParameter("GlobalReflectionEnabled", viewProperties.IsPlanarReflectionEnabled);
            this._scene.Properties.SetParameter("GeometryEntitiesAmount", this.CountEnabledGeometryEntities());
            this._scene.Properties.SetParameter("LightningSetupVersion", viewProperties.LightingSetupVersion);

            // Presets are reassigned only when the quality changes, so later edits to individual
            // setting groups survive repeated UpdateState calls with the same quality.
            if (viewProperties.EffectsQuality != this._visualizationEffectsQuality)
            {
               switch (viewProperties.EffectsQuality)
               {
                  case VisualizationEffectsQuality.Low:
                     this.Settings.Antialiasing = AntialiasingSettings.Low;
                     this.Settings.GlobalIllumination = GlobalIlluminationSettings.Low;
                     this.Settings.Reflection = ReflectionSettings.Low;
                     this.Settings.Shadows = ShadowSettings.Low;
                     break;
                  case VisualizationEffectsQuality.Medium:
                     this.Settings.Antialiasing = AntialiasingSettings.Medium;
                     this.Settings.GlobalIllumination = GlobalIlluminationSettings.Medium;
                     this.Settings.Reflection = ReflectionSettings.Medium;
                     this.Settings.Shadows = ShadowSettings.Medium;
                     break;
                  case VisualizationEffectsQuality.High:
                     this.Settings.Antialiasing = AntialiasingSettings.High;
                     this.Settings.GlobalIllumination = GlobalIlluminationSettings.High;
                     this.Settings.Reflection = ReflectionSettings.High;
                     this.Settings.Shadows = ShadowSettings.High;
                     break;
                  case VisualizationEffectsQuality.Ultra:
                     this.Settings.Antialiasing = AntialiasingSettings.Ultra;
                     this.Settings.GlobalIllumination = GlobalIlluminationSettings.Ultra;
                     this.Settings.Reflection = ReflectionSettings.Ultra;
                     this.Settings.Shadows = ShadowSettings.Ultra;
                     break;
                  default:
                     throw new ArgumentOutOfRangeException();
               }

               this._visualizationEffectsQuality = viewProperties.EffectsQuality;
            }

            this.ApplyRenderingTechnique();
            this.ApplyTonemapperSettings();
            this.UpdateReflectionSettings();
            this.UpdateShadowsSettings();
            // Antialiasing is reapplied here without forcing FXAA.
            this.UpdateAntialiasingSettings(false);
            this.ApplyGlobalIlluminationSettings();

            // Fill-mode bits become separate boolean scene parameters; the sanitary transparency
            // flag is set when either the color or the gray-sanitary bit is present.
            this._scene.Properties.SetParameter("FMCl", (viewProperties.FillMode & FillMode.Color) != 0);
            this._scene.Properties.SetParameter("FMWf", (viewProperties.FillMode & FillMode.Wireframe) != 0);
            this._scene.Properties.SetParameter("FMNr", (viewProperties.FillMode & FillMode.Normals) != 0);
            this._scene.Properties.SetParameter("FM_Transparent_Sanitary", (viewProperties.FillMode & (FillMode.Color | FillMode.GraySanitary)) != 0);
            this._scene.Properties.SetParameter("FM_Transparent_Sanitary_Value", viewProperties.SanitaryTransparency);
            this._scene.Properties.SetParameter("DbgInf", viewProperties.ShowDebugInfo);

            this._cameras.StereoscopicMode = viewProperties.StereoscopicMode;
            this._cameras.StereoDepthAmount = viewProperties.StereoDepthAmount;
            this._provideDiagnosticsBuffers = viewProperties.ShowDebugInfo;
            this.UpdateRenderViewOnDemand();

            // For older lighting setups on full views, the multipliers ApplyRenderingTechnique
            // wrote above are overwritten with fixed values 25 and 1.
            if (!this.ActualCaps.IsGraphicsLimited && viewProperties.LightingSetupVersion < 2)
            {
               this._scene.Properties.SetParameter("InsideLightColorMultiplier", 25f);
               this._scene.Properties.SetParameter("SunColorMultiplier", 1f);
            }

            // Engine logging follows the developer-mode user setting on every update.
            VE2Logger.IsEnabled = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
         }
         finally
         {
            this._scene.EndEdit(false);
         }
      }

      /// <summary>
      /// Maps the rendering technique to the codes D, D+ or F and copies the lighting multipliers
      /// and parallax parameters. An unknown technique throws before any of these are written.
      /// </summary>
      internal void ApplyRenderingTechnique()
      {
         switch (this.Settings.Lighting.RenderingTechnique)
         {
            case RenderingTechnique.Defered:
               this._scene.Properties.SetParameter("RNDRTech", "D");
               break;
            case RenderingTechnique.DeferedPlus:
               this._scene.Properties.SetParameter("RNDRTech", "D+");
               break;
            case RenderingTechnique.Forward:
               this._scene.Properties.SetParameter("RNDRTech", "F");
               break;
            default:
               throw new ArgumentOutOfRangeException();
         }

         this._scene.Properties.SetParameter("InsideLightColorMultiplier", this.Settings.Lighting.InsideLightColorMultiplier);
         this._scene.Properties.SetParameter("SunColorMultiplier", this.Settings.Lighting.SunColorMultiplier);
         this._scene.Properties.SetParameter("ParallaxFactorMultiplier", this.Settings.Lighting.ParallaxFactorMultiplier);
         this._scene.Properties.SetParameter("ParallaxLODThreshold", this.Settings.Lighting.ParallaxLODThreshold);
         this._scene.Properties.SetParameter("ParallaxMinSamples", this.Settings.Lighting.ParallaxMinSamples);
         this._scene.Properties.SetParameter("ParallaxMaxSamples", this.Settings.Lighting.ParallaxMaxSamples);
      }

      /// <summary>
      /// Enables and fills the HBAO and VXGI entities when their settings and ActualCaps allow;
      /// otherwise only IsEnabled is cleared and the old parameters stay in place. HBAO, too,
      /// depends on IsGiAvailable.
      /// </summary>
      internal void ApplyGlobalIlluminationSettings()
      {
         GlobalIlluminationSettings settings = this.Settings.GlobalIllumination;
         if (settings.HbaoIsEnabled && this.ActualCaps.IsGiAvailable)
         {
            this._hbaoEntity.IsEnabled = true;
            this._hbaoEntity.Parameters.SetParameter("SE_TYPE", "SE_HBAO");
            this._hbaoEntity.Parameters.SetParameter("hbao_radius", settings.HbaoRadius);
            this._hbaoEntity.Parameters.SetParameter("hbao_stepSize", settings.HbaoStepSize);
            this._hbaoEntity.Parameters.SetParameter("hbao_angleBias", settings.HbaoAngleBias);
            this._hbaoEntity.Parameters.SetParameter("hbao_strength", settings.HbaoStrength);
            this._hbaoEntity.Parameters.SetParameter("hbao_powerExponent", settings.HbaoPowerExponent);
            switch (settings.HbaoResolutionMode)
            {
               case HbaoResolutionModes.HALF_RES_AO:
                  this._hbaoEntity.Parameters.SetParameter("hbao_resolutionMode", "hbao_rm_hrAO");
                  break;
               case HbaoResolutionModes.FULL_RES_AO:
                  this._hbaoEntity.Parameters.SetParameter("hbao_resolutionMode", "hbao_rm_frAO");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            this._hbaoEntity.Parameters.SetParameter("hbao_blurRadius", settings.HbaoBlurRadius);
            this._hbaoEntity.Parameters.SetParameter("hbao_blurSharpness", settings.HbaoBlurSharpness);
            this._hbaoEntity.Parameters.SetParameter("hbao_useBlending", settings.HbaoUseBlending);
            // Negative InternalIDs mark the internal entities: -100 HBAO, -101 VXGI, -102 TAA,
            // -103 FXAA, -2 reflection probes, -1 the partial environment's backdrop.
            this._hbaoEntity.Parameters.SetParameter("InternalID", -100);
         }
         else
         {
            this._hbaoEntity.IsEnabled = false;
         }

         // VXGI is additionally off during fast operation mode; ExitFastOperationMode calls this
         // method again to turn it back on.
         if (settings.VxgiIsEnabled && this.ActualCaps.IsGiAvailable && !this._fastRenderModeIsActive)
         {
            SceneEntity vxgi = this._vxgiEntity;
            vxgi.IsEnabled = true;
            vxgi.Parameters.SetParameter("SE_TYPE", "SE_VXGI");
            switch (settings.VxgiDebugMode)
            {
               case DebugMode.NoDebugRendering:
                  vxgi.Parameters.SetParameter("VXGIDebugMode", "VXGIDM_NODEBUGRENDERING");
                  break;
               case DebugMode.ALLOCATION_MAP:
                  vxgi.Parameters.SetParameter("VXGIDebugMode", "VXGIDM_ALLOCATION_MAP");
                  break;
               case DebugMode.OPACITY_TEXTURE:
                  vxgi.Parameters.SetParameter("VXGIDebugMode", "VXGIDM_OPACITY_TEXTURE");
                  break;
               case DebugMode.EMITTANCE_TEXTURE:
                  vxgi.Parameters.SetParameter("VXGIDebugMode", "VXGIDM_EMITTANCE_TEXTURE");
                  break;
               case DebugMode.IRRADIANCE_TEXTURE:
                  vxgi.Parameters.SetParameter("VXGIDebugMode", "VXGIDM_IRRADIANCE_TEXTURE");
                  break;
               case DebugMode.VoxelizationOutput:
                  vxgi.Parameters.SetParameter("VXGIDebugMode", "VXGIDM_VOXELIZATIONOUTPUT");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            vxgi.Parameters.SetParameter("VXGIDebugLevel", settings.VxgiDebugLevel);
            vxgi.Parameters.SetParameter("VXGIVoxelizeDebugScene", settings.VxgiVoxelizeDebugScene);
            vxgi.Parameters.SetParameter("VXGIClipmapRange", settings.VxgiClipmapRange);
            vxgi.Parameters.SetParameter("VXGIMaxSamples", settings.VxgiMaxSamples);
            vxgi.Parameters.SetParameter("VXGIStackLevels", settings.VxgiStackLevels);
            vxgi.Parameters.SetParameter("VXGIReflDOFDist", settings.VxgiReflectionDOFDistance);
            vxgi.Parameters.SetParameter("VxgiPMLevel1ReflectionThreshold", settings.VxgiPMLevel1ReflectionThreshold);
            vxgi.Parameters.SetParameter("VxgiPMLevel2ReflectionThreshold", settings.VxgiPMLevel2ReflectionThreshold);
            vxgi.Parameters.SetParameter("Vxgi_VoxelizationEntityVolumeThreshold", settings.VxgiVoxelizationEntityVolumeThreshold);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingIsEnabled", settings.VxgiDiffuseTracingIsEnabled);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingIndirectLightingIntensity", settings.VxgiDiffuseTracingIndirectLightingIntensity);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingMaxSampleCount", settings.VxgiDiffuseTracingMaxSampleCount);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingTracingStep", settings.VxgiDiffuseTracingTracingStep);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingInitialOffsetDistanceFactor", settings.VxgiDiffuseTracingInitialOffsetDistanceFactor);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingInitialOffsetBias", settings.VxgiDiffuseTracingInitialOffsetBias);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingEnvironmentMapTint", settings.VxgiDiffuseTracingEnvironmentMapTint);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingMultiBounceIrradianceScale", settings.VxgiDiffuseTracingMultiBounceIrradianceScale);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingNumberOfCones", settings.VxgiDiffuseTracingNumberOfCones);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAutoConeAngle", settings.VxgiDiffuseTracingAutoConeAngle);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingTracingSparsity", settings.VxgiDiffuseTracingTracingSparsity);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingConeAngle", settings.VxgiDiffuseTracingConeAngle);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingConeRotation", settings.VxgiDiffuseTracingConeRotation);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingRefineSparceTracing", settings.VxgiDiffuseTracingRefineSparceTracing);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingFlipOpacityDirections", settings.VxgiDiffuseTracingFlipOpacityDirections);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingRandomConeOffsets", settings.VxgiDiffuseTracingRandomConeOffsets);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingOpacityCorrectionFactor", settings.VxgiDiffuseTracingOpacityCorrectionFactor);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingConeOffsetAlongNormal", settings.VxgiDiffuseTracingConeOffsetAlongNormal);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingConeGroupingAroundNormal", settings.VxgiDiffuseTracingConeGroupingAroundNormal);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingUseTemporalFiltering", settings.VxgiDiffuseTracingUseTemporalFiltering);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingTemporalFilterPreviousFrameWeight", settings.VxgiDiffuseTracingTemporalFilterPreviousFrameWeight);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingTemporalFilterMaxSurfaceDistance", settings.VxgiDiffuseTracingTemporalFilterMaxSurfaceDistance);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingTemporalFilterNormalDifferenceExponent", settings.VxgiDiffuseTracingTemporalFilterNormalDifferenceExponent);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAmbientRange", settings.VxgiDiffuseTracingAmbientRange);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAmbientScale", settings.VxgiDiffuseTracingAmbientScale);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAmbientBias", settings.VxgiDiffuseTracingAmbientBias);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAmbientPower", settings.VxgiDiffuseTracingAmbientPower);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAmbientDistanceDarkening", settings.VxgiDiffuseTracingAmbientDistanceDarkening);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingEnableReprojectionFromSameFrame", settings.VxgiDiffuseTracingEnableReprojectionFromSameFrame);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingEnableSparseTracingRefinement", settings.VxgiDiffuseTracingEnableSparseTracingRefinement);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingInterpolationWeightThreshold", settings.VxgiDiffuseTracingInterpolationWeightThreshold);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingBackgroundColor", settings.VxgiDiffuseTracingBackgroundColor);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAltInitilOffsetBias", settings.VxgiDiffuseTracingAltInitialOffsetBias);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAltInitialOffsetDistanceFactor", settings.VxgiDiffuseTracingAltInitiAlOffsetDistanceFactor);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAltNormalOffsetFactor", settings.VxgiDiffuseTracingAltNormalOffsetFactor);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingAltTracingStep", settings.VxgiDiffuseTracingAltTracingStep);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingEnableSSAO", settings.VxgiDiffuseTracingEnableSSAO);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingSSAOsurfaceBias", settings.VxgiDiffuseTracingSSAOsurfaceBias);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingSSAOradiusWorld", settings.VxgiDiffuseTracingSSAOradiusWorld);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingSSAObackgroundViewDepth", settings.VxgiDiffuseTracingSSAObackgroundViewDepth);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingSSAOscale", settings.VxgiDiffuseTracingSSAOscale);
            vxgi.Parameters.SetParameter("VXGIDiffuseTracingSSAOpowerExponent", settings.VxgiDiffuseTracingSSAOpowerExponent);
            vxgi.Parameters.SetParameter("VXGISpecularTracingIsEnabled", settings.VxgiSpecularTracingIsEnabled);
            vxgi.Parameters.SetParameter("VXGISpecularTracingIndirectLightingIntensity", settings.VxgiSpecularTracingIndirectLightingIntensity);
            vxgi.Parameters.SetParameter("VXGISpecularTracingMaxSampleCount", settings.VxgiSpecularTracingMaxSampleCount);
            vxgi.Parameters.SetParameter("VXGISpecularTracingTracingStep", settings.VxgiSpecularTracingTracingStep);
            vxgi.Parameters.SetParameter("VXGISpecularTracingInitialOffsetDistanceFactor", settings.VxgiSpecularTracingInitialOffsetDistanceFactor);
            vxgi.Parameters.SetParameter("VXGISpecularTracingInitialOffsetBias", settings.VxgiSpecularTracingInitialOffsetBias);
            vxgi.Parameters.SetParameter("VXGISpecularTracingEnvironmentMapTint", settings.VxgiSpecularTracingEnvironmentMapTint);
            switch (settings.VxgiSpecularFilter)
            {
               case SpecularTracingFilter.FILTER_NONE:
                  vxgi.Parameters.SetParameter("VXGISpecularFilter", "VXGISF_FILTER_NONE");
                  break;
               case SpecularTracingFilter.FILTER_TEMPORAL:
                  vxgi.Parameters.SetParameter("VXGISpecularFilter", "VXGISF_FILTER_TEMPORAL");
                  break;
               case SpecularTracingFilter.FILTER_SIMPLE:
                  vxgi.Parameters.SetParameter("VXGISpecularFilter", "VXGISF_FILTER_SIMPLE");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            vxgi.Parameters.SetParameter("VXGISpecularTracingSamplePositionJitter", settings.VxgiSpecularTracingSamplePositionJitter);
            vxgi.Parameters.SetParameter("VXGISpecularTracingTemporalReprojectionWeight", settings.VxgiSpecularTracingTemporalReprojectionWeight);
            vxgi.Parameters.SetParameter("VXGISpecularTracingTemporalFilterMaxSurfaceDistance", settings.VxgiSpecularTracingTemporalFilterMaxSurfaceDistance);
            vxgi.Parameters.SetParameter("VXGISpecularTracingTemporalFilterNormalDifferenceExponent", settings.VxgiSpecularTracingTemporalFilterNormalDifferenceExponent);
            vxgi.Parameters.SetParameter("VXGISpecularTracingEnableReprojectionFromSameFrame", settings.VxgiSpecularTracingEnableReprojectionFromSameFrame);
            vxgi.Parameters.SetParameter("InternalID", -101);
         }
         else
         {
            this._vxgiEntity.IsEnabled = false;
         }
      }

      /// <summary>
      /// Writes tonemapper parameters to the scene. Exposure correction comes from the open
      /// document, or from user settings without one. For level content the exposure-derived values
      /// replace the configured auto-exposure limits and bloom.
      /// </summary>
      internal void ApplyTonemapperSettings()
      {
         float exposureCorrection = Get.Document != null
                                       ? Get.Document.ExposureCorrection
                                       : Get.PritezaSettings.CurrentUserSettings.ExposureCorrection;

         // In fast mode with GI available, exposure and ambient intensity are raised in proportion
         // to the stored GI intensity; otherwise GAIntens is restored from the value UpdateState
         // saved.
         if (this._fastRenderModeIsActive && this.ActualCaps.IsGiAvailable)
         {
            float ambientIntensity = 0.001f;
            float giIntensity;
            if (this._scene.Properties.TryGetParameter("GIIntensity", out giIntensity))
            {
               // Example: GIIntensity 1 adds 4.3 to the exposure correction and sets GAIntens to
               // 0.001 + 0.0024 = 0.0034. Without a stored GIIntensity, GAIntens is left
               // unchanged.
               exposureCorrection += 4.3f * giIntensity;
               ambientIntensity += 2.4f * giIntensity / 1000f;
               this._scene.Properties.SetParameter("GAIntens", ambientIntensity);
            }
         }
         else
         {
            float ambientIntensity;
            this._scene.Properties.TryGetParameter("GAIntensForRestInPerfomanceMode", out ambientIntensity);
            this._scene.Properties.SetParameter("GAIntens", ambientIntensity);
         }

         // Without a document the newer lighting setup (version 2) is assumed.
         int lightingSetupVersion = Get.Document != null ? Get.Document.LightingSetupVersion : 2;
         TonemapperSettings settings = this.Settings.Tonemapper;
         if (this.CreationInfo.Capabilities.ContentKind == ViewContentKind.Level)
         {
            settings = this.AdjustTonemapperToExposure(exposureCorrection, settings, lightingSetupVersion);
         }

         // Any exposure mode not listed keeps the automatic default.
         string exposureMode = "TMExposureModeAuto";
         switch (settings.AutoExposureMode)
         {
            case TonemapperExposureMode.Disabled:
               exposureMode = "TMExposureModeDisabled";
               break;
            case TonemapperExposureMode.Auto:
               exposureMode = "TMExposureModeAuto";
               break;
            case TonemapperExposureMode.AutoLockedWrite:
               exposureMode = "TMExposureModeAutoLockedWrite";
               break;
            case TonemapperExposureMode.LockedRead:
               exposureMode = "TMExposureModeLockedRead";
               break;
         }

         // Tonemapper IDs outside 0 to 2 are replaced by 0 before being written.
         int tonemapperId = (int)settings.TonemapperID;
         if (tonemapperId < 0 || tonemapperId > 2)
         {
            tonemapperId = 0;
         }

         this._scene.Properties.SetParameter("TMExposureMode", exposureMode);
         this._scene.Properties.SetParameter("TmTonemapperID", tonemapperId);
         this._scene.Properties.SetParameter("TmAEMiddleGrey", settings.AutoExposureMiddleGrey);
         this._scene.Properties.SetParameter("TMExposureCorrectionValue", settings.ExposureCorrectionValue);
         this._scene.Properties.SetParameter("TmAELowRangeLimit", settings.AutoExposureLowRangeLimit);
         this._scene.Properties.SetParameter("TmAEHighRangeLimit", settings.AutoExposureHighRangeLimit);
         this._scene.Properties.SetParameter("TmCcEnabled", settings.ColorCorrectionIsEnabled);
         this._scene.Properties.SetParameter("TmCcCm2", settings.ColorCorrectionCM2Factor);
         this._scene.Properties.SetParameter("TmFilmicU2ShoulderStrength", settings.TonemapperShoulderStrength);
         this._scene.Properties.SetParameter("TmFilmicU2LinearStrength", settings.TonemapperLinearStrength);
         this._scene.Properties.SetParameter("TmFilmicU2LinearAngle", settings.TonemapperLinearAngle);
         this._scene.Properties.SetParameter("TmFilmicU2ToeStrength", settings.TonemapperToeStrength);
         this._scene.Properties.SetParameter("TmFilmicU2ToeNumerator", settings.TonemapperToeNumerator);
         this._scene.Properties.SetParameter("TmFilmicU2ToeDenominator", settings.TonemapperToeDenominator);
         this._scene.Properties.SetParameter("TmCcSat", settings.ColorCorrectionSaturation);
         this._scene.Properties.SetParameter("TmCcBH", settings.ColorCorrectionBurnHighlights);
         this._scene.Properties.SetParameter("TmCcCB", settings.ColorCorrectionCrushBlacks);
         this._scene.Properties.SetParameter("TmCcsRgbG", settings.SrgbGammaCorrectionEnabled);
         this._scene.Properties.SetParameter("TmBlEnabled", settings.BloomIsEnabled);
         this._scene.Properties.SetParameter("TmBlThresh", settings.BloomThreshold);
         this._scene.Properties.SetParameter("TmBlMultipl", settings.BloomMultiplier);
         this._scene.Properties.SetParameter("AcesFilmicEnabled", settings.AcesFilmicEnabled);
         this._scene.Properties.SetParameter("AddGrainEnabled", settings.AddGrainEnabled);
      }

      /// <summary>
      /// Derives auto-exposure middle grey, range limits and bloom from the exposure correction,
      /// shifted by 8 so that a correction of 0 selects fixed defaults. The stored correction value
      /// is a quarter of the input. Below that point linear and exponential fits apply; above it,
      /// separate fits for setup versions before and from 2, and bloom keeps its configured value.
      /// </summary>
      private TonemapperSettings AdjustTonemapperToExposure(float exposure, TonemapperSettings settings, int lightingSetupVersion)
      {
         float epsilon = 0.0001f;
         int divisor = 4;
         settings.ExposureCorrectionValue = exposure / divisor;
         exposure += 8f;
         // Example: exposure -2 becomes 6, giving correction value -0.5, middle grey 6 × 0.04375 +
         // 0.05 = 0.3125 and bloom 6 × 0.0002375 + 0.0001 = 0.001525.
         if (Math.Abs(exposure - 8f) < epsilon)
         {
            settings.AutoExposureMiddleGrey = 0.4f;
            settings.AutoExposureLowRangeLimit = 0.05f;
            settings.AutoExposureHighRangeLimit = 0.35f;
            settings.BloomMultiplier = 0.002f;
         }
         else
         {
            if (exposure < 8f)
            {
               settings.AutoExposureMiddleGrey = exposure * 0.04375f + 0.05f;
               settings.AutoExposureHighRangeLimit = (float)(Math.Pow(1.2754, exposure) * 0.05);
               settings.AutoExposureLowRangeLimit = (float)(Math.Pow(1.2786, exposure) * 0.007);
               settings.BloomMultiplier = exposure * 0.0002375f + 0.0001f;
            }

            // Example for version 2: exposure 2 becomes 10, giving middle grey 10 / 5 = 2; version
            // 1 would give 10 / 20 = 0.5.
            if (exposure > 8f)
            {
               if (lightingSetupVersion >= 2)
               {
                  settings.AutoExposureMiddleGrey = exposure / 5f;
                  settings.AutoExposureHighRangeLimit = (float)(Math.Pow(1.1402, exposure) * 0.1225);
                  settings.AutoExposureLowRangeLimit = (float)(Math.Pow(1.3335, exposure) * 0.005);
               }
               else
               {
                  settings.AutoExposureMiddleGrey = exposure / 20f;
                  settings.AutoExposureHighRangeLimit = (float)(Math.Pow(1.0451, exposure) * 0.2468);
                  settings.AutoExposureLowRangeLimit = (float)(Math.Pow(1.0905, exposure) * 0.025);
               }
            }
         }

         return settings;
      }

      /// <summary>
      /// Applies the reflection settings to the scene.
      /// </summary>
      public void UpdateReflectionSettings()
      {
         // Each enable flag combines the setting with ActualCaps. Planar and matte reflections are
         // also off in fast mode, while cube-map and screen-space reflections are not.
         ReflectionSettings settings = this.Settings.Reflection;
         this._scene.Properties.SetParameter("PREnabled", settings.PlanarReflectionIsEnabled && this.ActualCaps.IsPlanarReflectionAvailable && !this._fastRenderModeIsActive);
         this._scene.Properties.SetParameter("PRL1Lim", settings.PlanarReflectionL1MinRefl);
         this._scene.Properties.SetParameter("PRL2Lim", settings.PlanarReflectionL2MinRefl);
         this._scene.Properties.SetParameter("PRL1LimGloss", settings.PlanarReflectionL1MinGloss);
         this._scene.Properties.SetParameter("PRL2LimGloss", settings.PlanarReflectionL2MinGloss);
         this._scene.Properties.SetParameter("PRExtLim", settings.PlanarReflectionMinExtent);
         this._scene.Properties.SetParameter("NormDevPmCmMult", settings.PlanarNormalCubeMapDeviationMultiplier);
         this._scene.Properties.SetParameter("PRMergeDistance", settings.PlanarReflectionMergeDistance);
         this._scene.Properties.SetParameter("PRMergeObjectDistance", settings.PlanarReflectionMergeObjectDistance);
         this._scene.Properties.SetParameter("SREnabled", settings.CubeMapReflectionIsEnabled && this.ActualCaps.IsCubeMapReflectionAvailable);
         this._scene.Properties.SetParameter("SRReflLim", settings.CubeMapReflectionMinRefl);
         this._scene.Properties.SetParameter("RefMatteIsEn", this.ActualCaps.IsMatteReflectionAvailable && !this._fastRenderModeIsActive);
         this._scene.Properties.SetParameter("RefRoughCurve", settings.MatteRoughnessCurve);
         this._scene.Properties.SetParameter("RefDOFCurve", settings.MatteDofCurve);
         this._scene.Properties.SetParameter("RefDOFMaxDist", settings.MatteDofMaxDistance);
         this._scene.Properties.SetParameter("RefMaxCoC", settings.MatteMaxCoc);
         this._scene.Properties.SetParameter("RefSATCutoff", settings.MatteSATLuminanceCutOff);
         // Screen-space reflections need the setting plus either planar or cube-map reflection to
         // be available.
         this._scene.Properties.SetParameter("SSLRIsEnabled", settings.LocalReflectionIsEnabled && (this.ActualCaps.IsPlanarReflectionAvailable || this.ActualCaps.IsCubeMapReflectionAvailable));
         this._scene.Properties.SetParameter("SSLRZThickness", settings.LocalReflectionZThickness);
         this._scene.Properties.SetParameter("SSLRStride", settings.LocalReflectionStride);
         this._scene.Properties.SetParameter("SSLRMaxSteps", settings.LocalReflectionMaxSteps);
         this._scene.Properties.SetParameter("SSLRMaxDistance", settings.LocalReflectionMaxDistance);
         this._scene.Properties.SetParameter("SSLRStrideZCutoff", settings.LocalReflectionStrideZCutoff);
         this._scene.Properties.SetParameter("HLinR", settings.EnvironmentInReflectionHighlightMutliplier);
      }

      /// <summary>
      /// Applies the shadow settings to the scene.
      /// </summary>
      public void UpdateShadowsSettings()
      {
         // Shadows are on only when available and outside fast mode; the remaining parameters are
         // written either way.
         this._scene.Properties.SetParameter("ShEnabled", this.ActualCaps.AreShadowsAvailable && !this._fastRenderModeIsActive);
         ShadowSettings settings = this.Settings.Shadows;
         // While a VR session started here is running, hard shadows replace the configured
         // technique; RunOpenVR and ShutdownOpenVR call this so the choice follows the session.
         if (this._openVRPlugin != null && this.IsOpenVRRunning)
         {
            this._scene.Properties.SetParameter("Shadows_Type", "Shadows_Hard");
         }
         else
         {
            switch (settings.Technique)
            {
               case ShadowTechniqueType.Hard:
                  this._scene.Properties.SetParameter("Shadows_Type", "Shadows_Hard");
                  break;
               case ShadowTechniqueType.PCF:
                  this._scene.Properties.SetParameter("Shadows_Type", "Shadows_PCF");
                  break;
               case ShadowTechniqueType.PCSS:
                  this._scene.Properties.SetParameter("Shadows_Type", "Shadows_PCSS");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }
         }

         // Poisson quality is written for every technique; an unknown value throws after ShEnabled
         // and Shadows_Type were already set.
         switch (settings.PoissonQuality)
         {
            case ShadowPoissonQuality.Low:
               this._scene.Properties.SetParameter("Shadows_PoissonQuality", "Shadows_PoissonLow");
               break;
            case ShadowPoissonQuality.Average:
               this._scene.Properties.SetParameter("Shadows_PoissonQuality", "Shadows_PoissonAverage");
               break;
            case ShadowPoissonQuality.High:
               this._scene.Properties.SetParameter("Shadows_PoissonQuality", "Shadows_PoissonHigh");
               break;
            case ShadowPoissonQuality.Ultra:
               this._scene.Properties.SetParameter("Shadows_PoissonQuality", "Shadows_PoissonUltra");
               break;
            default:
               throw new ArgumentOutOfRangeException();
         }

         this._scene.Properties.SetParameter("Shadows_LightSizeX", settings.LightSize.X);
         this._scene.Properties.SetParameter("Shadows_LightSizeY", settings.LightSize.Y);
         this._scene.Properties.SetParameter("Shadows_DepthGradient", settings.DepthGradient);
      }

      /// <summary>
      /// Applies the antialiasing settings to the scene.
      /// </summary>
      /// <param name="forceFXAA">if set to <c>true</c>, FXAA is used instead of temporal antialiasing.</param>
      public void UpdateAntialiasingSettings(bool forceFXAA = false)
      {
         // FXAA is used when configured, when forced, or in offscreen DoNotRefine mode; TAA only
         // when neither of the latter applies, so a forced or unrefined frame never gets TAA. Both
         // need ActualCaps.IsAntialiasingAvailable; the GUI FXAA entity depends only on its own
         // setting.
         AntialiasingSettings settings = this.Settings.Antialiasing;
         bool offscreenWithoutRefining = this.IsOffscreenRenderMode && this.OffscreenFrameRefiningMode == OffscreenFrameRefiningMode.DoNotRefine;

         if (this.ActualCaps.IsAntialiasingAvailable && (settings.FxaaIsEnabled || forceFXAA || offscreenWithoutRefining))
         {
            this._fxaaEntity.IsEnabled = true;
            this._fxaaEntity.Parameters.SetParameter("SE_TYPE", "SE_FXAA");
            this._fxaaEntity.Parameters.SetParameter("InternalID", -103);
            switch (settings.FxaaPreset)
            {
               case FxaaPreset.Three:
                  this._fxaaEntity.Parameters.SetParameter("FXAA_PRESET", 3);
                  break;
               case FxaaPreset.Five:
                  this._fxaaEntity.Parameters.SetParameter("FXAA_PRESET", 5);
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }
         }
         else
         {
            this._fxaaEntity.IsEnabled = false;
         }

         if (settings.GuiFxaaEnabled)
         {
            this._guiFxaaEntity.IsEnabled = true;
            this._guiFxaaEntity.Parameters.SetParameter("SE_TYPE", "SE_GUI_FXAA");
         }
         else
         {
            this._guiFxaaEntity.IsEnabled = false;
         }

         // All TAA parameters are rewritten each time it is enabled; an unknown enum value in any
         // switch throws partway through, after IsEnabled was already set.
         if (this.ActualCaps.IsAntialiasingAvailable && settings.TemporalAAIsEnabled && !forceFXAA && !offscreenWithoutRefining)
         {
            this._taaEntity.IsEnabled = true;
            this._taaEntity.Parameters.SetParameter("SE_TYPE", "SE_TAA");
            switch (settings.TemporalAAFilterType)
            {
               case FilterTypes.Box:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_BOX");
                  break;
               case FilterTypes.Triangle:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_TRIANGLE");
                  break;
               case FilterTypes.Gaussian:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_GAUSSIAN");
                  break;
               case FilterTypes.BlackmanHarris:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_BLACKMANHARRIS");
                  break;
               case FilterTypes.Smoothstep:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_SMOOTHSTEP");
                  break;
               case FilterTypes.BSpline:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_BSPLINE");
                  break;
               case FilterTypes.CatmullRom:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_CATMULLROM");
                  break;
               case FilterTypes.Mitchell:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_MITCHELL");
                  break;
               case FilterTypes.GeneralizedCubic:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_GENERALIZEDCUBIC");
                  break;
               case FilterTypes.Sinc:
                  this._taaEntity.Parameters.SetParameter("TAA_FilterType", "TAA_FT_SINC");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            this._taaEntity.Parameters.SetParameter("TAA_FilterSize", settings.TemporalAAFilterSize);
            this._taaEntity.Parameters.SetParameter("TAA_GaussianSigma", settings.TemporalAAGaussianSigma);
            this._taaEntity.Parameters.SetParameter("TAA_Cubic_B", settings.TemporalAACubicB);
            this._taaEntity.Parameters.SetParameter("TAA_Cubic_C", settings.TemporalAACubicC);
            this._taaEntity.Parameters.SetParameter("TAA_InverseLuminanceFiltering", settings.TemporalAAInverseLuminanceFiltering);
            this._taaEntity.Parameters.SetParameter("TAA_UseExplosureFiltering", settings.TemporalAAUseExposureFiltering);
            this._taaEntity.Parameters.SetParameter("TAA_ExplosureScale", settings.TemporalAAExposureScale);
            this._taaEntity.Parameters.SetParameter("TAA_ManualExplosure", settings.TemporalAAManualExposure);
            this._taaEntity.Parameters.SetParameter("TAA_ExposureFilterOffset", settings.TemporalAAExposureFilterOffset);
            this._taaEntity.Parameters.SetParameter("TAA_blend_factor", settings.TemporalAABlendFactor);
            this._taaEntity.Parameters.SetParameter("TAA_UseTemporalColorWeighting", settings.TemporalAAUseTemporalColorWeighting);
            switch (settings.TemporalAANeighborhoodClampMode)
            {
               case NeighborhoodClampModes.Disabled:
                  this._taaEntity.Parameters.SetParameter("TAA_NeighborhoodClampMode", "TAA_NCM_DISABLED");
                  break;
               case NeighborhoodClampModes.RGB_Clamp:
                  this._taaEntity.Parameters.SetParameter("TAA_NeighborhoodClampMode", "TAA_NCM_RGB_CLAMP");
                  break;
               case NeighborhoodClampModes.RGB_Clip:
                  this._taaEntity.Parameters.SetParameter("TAA_NeighborhoodClampMode", "TAA_NCM_RGB_CLIP");
                  break;
               case NeighborhoodClampModes.Variance_Clip:
                  this._taaEntity.Parameters.SetParameter("TAA_NeighborhoodClampMode", "TAA_NCM_VARIANCE_CLIP");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            this._taaEntity.Parameters.SetParameter("TAA_VarianceClipGamma", settings.TemporalAAVarianceClipGamma);
            switch (settings.TemporalAAJitterMode)
            {
               case JitterModes.None:
                  this._taaEntity.Parameters.SetParameter("TAA_JitterMode", "TAA_JM_None");
                  break;
               case JitterModes.Uniform2x:
                  this._taaEntity.Parameters.SetParameter("TAA_JitterMode", "TAA_JM_U2x");
                  break;
               case JitterModes.Hammersley4x:
                  this._taaEntity.Parameters.SetParameter("TAA_JitterMode", "TAA_JM_H4x");
                  break;
               case JitterModes.Hammersley8x:
                  this._taaEntity.Parameters.SetParameter("TAA_JitterMode", "TAA_JM_H8x");
                  break;
               case JitterModes.Hammersley16x:
                  this._taaEntity.Parameters.SetParameter("TAA_JitterMode", "TAA_JM_H16x");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            this._taaEntity.Parameters.SetParameter("TAA_JitterScale", settings.TemporalAAJitterScale);
            this._taaEntity.Parameters.SetParameter("TAA_LowFreqWeight", settings.TemporalAALowFreqWeight);
            this._taaEntity.Parameters.SetParameter("TAA_HiFreqWeight", settings.TemporalAAHiFreqWeight);
            switch (settings.TemporalAADilationMode)
            {
               case DilationModes.CenterAverate:
                  this._taaEntity.Parameters.SetParameter("TAA_DilationMode", "TAA_DM_CA");
                  break;
               case DilationModes.DilateNearestDepth:
                  this._taaEntity.Parameters.SetParameter("TAA_DilationMode", "TAA_DM_DND");
                  break;
               case DilationModes.DilateGreatestVelocity:
                  this._taaEntity.Parameters.SetParameter("TAA_DilationMode", "TAA_DM_DGV");
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }

            this._taaEntity.Parameters.SetParameter("Velocity_enabled", settings.TemporalAAVelocityEnabled);
            this._taaEntity.Parameters.SetParameter("AdaptiveClampModeEnabled", settings.TemporalAAAdaptiveClampModeIsEnabled);
            this._taaEntity.Parameters.SetParameter("InternalID", -102);
         }
         else
         {
            this._taaEntity.IsEnabled = false;
         }
      }

      /// <summary>
      /// Limited views scale the global highlight linearly by 0.05; full views map it from a 0–100
      /// range through a power curve to the configured maximum. Example: highlight 50, power 2,
      /// maximum 0.4 gives 0.25 × 0.4 = 0.1.
      /// </summary>
      private float CalculateGlobalAmbientIntensity(ViewProperties viewProperties)
      {
         float intensity = viewProperties.GlobalHighlight;
         if (this.ActualCaps.IsGraphicsLimited)
         {
            intensity *= 0.05f;
         }
         else
         {
            float curvePower = this.Settings.GlobalIllumination.GlobalAmbientCurvePower;
            float maxValue = this.Settings.GlobalIllumination.GlobalAmbientMaxValue;
            intensity = MathF.Pow(viewProperties.GlobalHighlight / 100f, curvePower) * maxValue;
         }

         return intensity;
      }

      /// <summary>
      /// Begins the editing of the scene.
      /// </summary>
      /// <param name="significantChnages">if set to <c>true</c>, the changes are significant.</param>
      public void BeginEdit(bool significantChnages)
      {
         // Must be paired with EndEdit; the flag is remembered until EndEdit passes it to the
         // scene, and a later BeginEdit overwrites it.
         this._significantChanges = significantChnages;
         this._scene.BeginEdit();
      }

      /// <summary>
      /// Ends the editing of the scene.
      /// </summary>
      public void EndEdit()
      {
         this._scene.EndEdit(this._significantChanges);
      }

      /// <summary>
      /// Calculates the pick ray for the given screen position.
      /// </summary>
      public void CalculatePickRay(int x, int y, int width, int height, out Float3 rayDirection, out Float3 rayOrigin)
      {
         // The first viewport that contains the point selects the camera; viewport 0 is used when
         // none does.
         int viewportIndex = 0;
         for (int i = 0; i < this._renderViewProvider.Value.Info.Viewports.Length; i++)
         {
            if (this._renderViewProvider.Value.Info.Viewports[i].Contains(x, y))
            {
               viewportIndex = i;
               break;
            }
         }

         // Maps the point to normalized device coordinates over the given width and height, with y
         // flipped. Example: x 400 of width 800 gives 0; y 0 of height 600 gives +1.
         float screenX = 2f * x / width - 1f;
         float screenY = -(2f * y / height - 1f);
         rayDirection = new Float3(screenX, screenY, 1f);

         // An unbounded sphere keeps the near plane independent of the scene contents.
         var bs = new BoundingSphere(Float3.Zero, float.MaxValue);
         Float4x4 view;
         Float4x4 proj;
         float near, far;
         this._cameras.Ve2Camera.CalculateViewMatrix(viewportIndex, out view);
         this._cameras.Ve2Camera.CalculateProjectionMatrixNearFarPlanes(viewportIndex, bs, out proj, out near, out far);
         // The projection's last row is reset before inverting, so the inverse only undoes the
         // linear part and turns the screen point into a view-space direction.
         proj.M41 = 0f;
         proj.M42 = 0f;
         proj.M43 = 0f;
         proj.M44 = 1f;
         proj.Invert();
         rayDirection = Float3.TransformNormal(rayDirection, proj);

         view.Invert();
         rayDirection = Float3.TransformNormal(rayDirection, view).Normalize();
         // After inversion the view matrix's translation row is the camera position; the origin is
         // then moved along the ray to the near plane.
         rayOrigin = new Float3(view.M41, view.M42, view.M43);
         rayOrigin = rayOrigin + rayDirection * near;
      }

      /// <summary>
      /// Picks the scene objects hit by the ray.
      /// </summary>
      public IList<IntersectHit> Pick(int x, int y, Float3 direction, Float3 origin, bool skipGuiObjects)
      {
         // Scene hits come first and GUI hits are appended, each list sorted by distance on its
         // own, so the combined list is ordered only within each part. The skip flag also drops
         // 3D-tool light objects.
         var hits = new List<IntersectHit>();
         hits.AddRange(this.PickSceneObjects(direction, origin, skipGuiObjects));
         if (!skipGuiObjects)
         {
            hits.AddRange(this.PickGuiObjects(x, y, direction, origin));
         }

         return hits;
      }

      private IEnumerable<IntersectHit> PickGuiObjects(int x, int y, Float3 direction, Float3 origin)
      {
         var hits = new List<IntersectHit>();
         foreach (SceneEntity entity in this._scene.Entities)
         {
            string entityType;
            if (entity.Parameters.TryGetParameter("SE_TYPE", out entityType) && entityType == "SE_GUI")
            {
               var ray = new Ray<Float3>(origin, direction);
               IntersectInformation[] intersections;
               if (entity.Pickable != null && entity.Pickable.TestRayIntersection(entity.Transform, ray, out intersections))
               {
                  foreach (IntersectInformation intersection in intersections)
                  {
                     int id;
                     // Entity names are numeric drawing-object IDs; a name that does not parse
                     // leaves the ID at 0.
                     int.TryParse(entity.Name, out id);
                     hits.Add(new SceneEntityIntersectHit(entity, id, intersection.PrimitiveIndex, intersection.U, intersection.V, intersection.Distance));
                  }
               }
            }
         }

         hits.Sort(IntersectHitDistanceComparer.Instance);
         return hits;
      }

      private IEnumerable<IntersectHit> PickSceneObjects(Float3 direction, Float3 origin, bool skipLightObjects)
      {
         var hits = new List<IntersectHit>();
         foreach (SceneEntity entity in this._scene.Entities)
         {
            // With the flag set, entities that are 3D-tool light objects are not tested for
            // intersection.
            if (!skipLightObjects || !SceneObjectGroup.CheckSceneEntityIs3DToolLightObject(entity))
            {
               var ray = new Ray<Float3>(origin, direction);
               IntersectInformation[] intersections;
               if (entity.Pickable != null && entity.Pickable.TestRayIntersection(entity.Transform, ray, out intersections))
               {
                  foreach (IntersectInformation intersection in intersections)
                  {
                     int id;
                     int.TryParse(entity.Name, out id);
                     hits.Add(new SceneEntityIntersectHit(entity, id, intersection.PrimitiveIndex, intersection.U, intersection.V, intersection.Distance));
                  }
               }
            }
         }

         hits.Sort(IntersectHitDistanceComparer.Instance);
         return hits;
      }

      /// <summary>
      /// True when any enabled entity is tagged as a rendering-style post-process;
      /// GetRenderViewFlags uses it to request the styles flag.
      /// </summary>
      private bool IsRenderStyleIsActive()
      {
         if (this._scene == null)
         {
            throw new NullReferenceException("Scene == null");
         }

         foreach (SceneEntity entity in this._scene.Entities)
         {
            string postProcessType;
            if (entity.IsEnabled && entity.Parameters.TryGetParameter("PP_TYPE", out postProcessType) && postProcessType == "PP_RENDERINGSTYLE")
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Hides the drawing objects for a moment.
      /// </summary>
      /// <param name="ids">The drawing object ids.</param>
      public void BlinkDrawingObjectsByIDs(IList<int> ids)
      {
         // Hides the matching entities, draws a frame, blocks the calling thread for 20 ms, then
         // restores each entity's previous IsEnabled and draws again.
         List<string> idsStr = ids.Select(id => id.ToString(CultureInfo.InvariantCulture)).ToList();
         List<SceneEntity> entities = this._scene.Entities.Where(e => idsStr.Contains(e.Name)).ToList();
         bool[] wasEnabled = new bool[entities.Count];
         // An edit is opened only when the scene reports exactly false; otherwise the changes join
         // the caller's open edit.
         bool editHere = this.IsEditing == false;
         try
         {
            if (editHere)
            {
               this.BeginEdit(false);
            }

            for (int i = 0; i < entities.Count; i++)
            {
               wasEnabled[i] = entities[i].IsEnabled;
               entities[i].IsEnabled = false;
            }
         }
         finally
         {
            if (editHere)
            {
               this.EndEdit();
            }
         }

         this.DrawScene(false);
         Thread.Sleep(20);

         try
         {
            if (editHere)
            {
               this.BeginEdit(false);
            }

            for (int i = 0; i < entities.Count; i++)
            {
               entities[i].IsEnabled = wasEnabled[i];
            }
         }
         finally
         {
            if (editHere)
            {
               this.EndEdit();
            }
         }

         this.DrawScene(false);
      }

      /// <summary>
      /// Renders the scene into the bitmap.
      /// </summary>
      /// <param name="bitmap">The target bitmap.</param>
      /// <param name="progressHandler">The progress handler.</param>
      /// <param name="numberTaaRequestRefining">The max number of refining frames.</param>
      public void FillBitmap(Bitmap bitmap, ProgressHandler progressHandler = null, int numberTaaRequestRefining = 10)
      {
         // Renders the current view into the bitmap through an offscreen render view. Perspective
         // views are split into tiles no larger than the maximum texture size or the smaller debug
         // limits; each tile is drawn, refined and copied into place. GUI entities are hidden
         // throughout and restored in the finally block, which also unregisters the view unless
         // offscreen mode keeps it.
         VE2Logger.WriteLine(string.Format("BraraZo::FillBitmap({0}x{1}), numberTAARequestRefining({2})", bitmap.Width, bitmap.Height, numberTaaRequestRefining));
         int tileWidth = bitmap.Width;
         int tileHeight = bitmap.Height;
         bool isTiled = false;
         Bitmap tileBitmap = null;
         System.Drawing.Graphics graphics = null;
         bool exposureLocked = false;
         try
         {
            this.HideGuiWhileOffscreenRendering();
            uint flags = (uint)this.GetRenderViewFlags();
            ResourceQuality quality = this.GetResourceQuality();
            OffscreenRenderViewInfo info;
            if (this._cameras.DmCamera.Projection == Priteza.Geom3D.Camera.ProjectionType.Perspective)
            {
               tileWidth = this.MaxSaveImageTileWidth.HasValue ? Math.Min(this.MaxSaveImageTileWidth.Value, this.MaxTextureWidth) : this.MaxTextureWidth;
               tileHeight = this.MaxSaveImageTileHeight.HasValue ? Math.Min(this.MaxSaveImageTileHeight.Value, this.MaxTextureHeight) : this.MaxTextureHeight;
               info = new OffscreenRenderViewInfo(bitmap.Width, bitmap.Height, flags, quality, MultiViewportMode.Monoscopic, ViewportsPassMode.Serial, 0, 0, tileWidth, tileHeight);
               // The view info computes the tile counts from bitmap and tile sizes; only when
               // either count exceeds 1 are tile bitmaps and a Graphics on the target needed.
               if (info.NumTilesH[0] > 1 || info.NumTilesV[0] > 1)
               {
                  isTiled = true;
                  graphics = System.Drawing.Graphics.FromImage(bitmap);
               }
            }
            else
            {
               // Orthographic views use one untiled view of the full bitmap size.
               info = new OffscreenRenderViewInfo(bitmap.Width, bitmap.Height, flags, quality, MultiViewportMode.Monoscopic, ViewportsPassMode.Serial);
            }

            // A kept offscreen view is only resized when the bitmap size differs; its flags and
            // quality are left to UpdateRenderViewOnDemand. A kept view with more than one
            // viewport throws NotImplementedException.
            if (this.IsOffscreenRenderMode && this._offscreenRenderView != null)
            {
               int viewWidth;
               int viewHeight;
               if (this._offscreenRenderView.Info.Viewports.Length == 1)
               {
                  viewHeight = this._offscreenRenderView.Info.Viewports[0].Height;
                  viewWidth = this._offscreenRenderView.Info.Viewports[0].Width;
               }
               else
               {
                  throw new NotImplementedException();
               }

               if (viewWidth != bitmap.Width || viewHeight != bitmap.Height)
               {
                  var currentInfo = (OffscreenRenderViewInfo)this._offscreenRenderView.Info;
                  var newInfo = new OffscreenRenderViewInfo(bitmap.Width, bitmap.Height, currentInfo.Flags, currentInfo.Quality, currentInfo.MultiViewportMode, currentInfo.ViewportsPassMode, 0, 0, currentInfo.TileWidth, currentInfo.TileHeight);
                  Evdanor.Instance.RenderViewManager.UpdateRenderView(this._offscreenRenderView, newInfo);
               }
            }
            else
            {
               this._offscreenRenderView = Evdanor.Instance.RenderViewManager.RegisterRenderView(info);
            }

            // Cameras are duplicated onto the offscreen view, so the window cameras stay bound to
            // the window view.
            CameraPair offscreenCameras = this._cameras.Duplicate(new Lazy<RenderView>(() => this._offscreenRenderView), true);
            // Refining frames are capped at 50 per tile.
            numberTaaRequestRefining = Math.Min(50, numberTaaRequestRefining);
            for (int row = 0; row < info.NumTilesV[0]; row++)
            {
               for (int column = 0; column < info.NumTilesH[0]; column++)
               {
                  if (isTiled)
                  {
                     // The first tile uses the info built above; later tiles rebuild it with their
                     // column and row so the view renders that part of the image.
                     if (row > 0 || column > 0)
                     {
                        info = new OffscreenRenderViewInfo(bitmap.Width, bitmap.Height, flags, quality, MultiViewportMode.Monoscopic, ViewportsPassMode.Serial, column, row, tileWidth, tileHeight);
                        Evdanor.Instance.RenderViewManager.UpdateRenderView(this._offscreenRenderView, info);
                     }

                     if (this._offscreenRenderView.Info.Viewports.Length > 1)
                     {
                        throw new NotImplementedException("Tiled fill bitmap with multiple viewport is not supported!");
                     }

                     int width = this._offscreenRenderView.Info.Viewports[0].Width;
                     int height = this._offscreenRenderView.Info.Viewports[0].Height;
                     // The tile buffer is reused across tiles and recreated only when a tile has a
                     // different size from the previous one.
                     if (tileBitmap != null)
                     {
                        if (tileBitmap.Width != width || tileBitmap.Height != height)
                        {
                           tileBitmap.Dispose();
                           tileBitmap = null;
                        }
                     }

                     if (tileBitmap == null)
                     {
                        tileBitmap = new Bitmap(width, height);
                     }
                  }
                  else
                  {
                     // Untiled renders copy straight into the target bitmap.
                     tileBitmap = bitmap;
                  }

                  bool isFirstTile = row == 0 && column == 0;
                  try
                  {
                     // For tiled renders with automatic exposure, the first tile samples exposure
                     // in AutoLockedWrite mode and the finally block switches to LockedRead, so
                     // every tile uses the same exposure; the outer finally returns to Auto.
                     if (isFirstTile && isTiled)
                     {
                        TonemapperSettings tonemapper = this.Settings.Tonemapper;
                        if (tonemapper.AutoExposureMode == TonemapperExposureMode.Auto)
                        {
                           tonemapper.AutoExposureMode = TonemapperExposureMode.AutoLockedWrite;
                           this.Settings.Tonemapper = tonemapper;
                           this.ApplyTonemapperSettings();
                           exposureLocked = true;
                        }
                     }

                     Evdanor.Instance.DrawScene(this._scene, offscreenCameras.Ve2Camera, true);
                     if (isFirstTile)
                     {
                        // Progress maximum starts as initial steps times tile count and is raised
                        // once the number of requested refining steps is known.
                        progressHandler?.SetMaxValue(progressHandler.InitialStepsCount * info.NumTilesH[0] * info.NumTilesV[0]);
                     }

                     progressHandler?.PerformStep();
                     if (this.OffscreenFrameRefiningMode != OffscreenFrameRefiningMode.DoNotRefine)
                     {
                        // RefineFirstFrame breaks before any extra frame, so each tile then gets a
                        // single draw; RefineEachFrame always draws numberTaaRequestRefining more
                        // frames, each after waiting for the previous one. Example: the default 10
                        // gives 11 draws per tile.
                        for (int i = 0; i < numberTaaRequestRefining; i++)
                        {
                           if (this.OffscreenFrameRefiningMode == OffscreenFrameRefiningMode.RefineFirstFrame)
                           {
                              break;
                           }

                           this._offscreenRenderView.WaitFrame();
                           Evdanor.Instance.DrawScene(this._scene, offscreenCameras.Ve2Camera, true);
                           if (isFirstTile)
                           {
                              progressHandler?.SetMaxValue(progressHandler.InitialStepsCount * this._offscreenRenderView.NumberRequestedRefiningSteps * info.NumTilesH[0] * info.NumTilesV[0]);
                           }

                           progressHandler?.PerformStep();
                        }
                     }
                  }
                  finally
                  {
                     // Runs after every tile; once exposure is locked each later tile simply
                     // reapplies LockedRead.
                     if (exposureLocked)
                     {
                        TonemapperSettings tonemapper = this.Settings.Tonemapper;
                        tonemapper.AutoExposureMode = TonemapperExposureMode.LockedRead;
                        this.Settings.Tonemapper = tonemapper;
                        this.ApplyTonemapperSettings();
                     }
                  }

                  // The last frame must finish before its pixels are copied into the tile bitmap.
                  this._offscreenRenderView.WaitFrame();
                  this._offscreenRenderView.CopyToBitmap(tileBitmap);
                  if (isTiled)
                  {
                     graphics.DrawImage(tileBitmap, column * info.Viewports[0].Width, row * info.Viewports[0].Height);
                  }
               }
            }
         }
         finally
         {
            this.RestoreGuiAfterOffscreenRendering();
            if (isTiled)
            {
               if (exposureLocked)
               {
                  TonemapperSettings tonemapper = this.Settings.Tonemapper;
                  tonemapper.AutoExposureMode = TonemapperExposureMode.Auto;
                  this.Settings.Tonemapper = tonemapper;
                  this.ApplyTonemapperSettings();
               }

               tileBitmap?.Dispose();
               graphics?.Dispose();
            }

            // Outside offscreen mode the view lives only for this call.
            if (!this.IsOffscreenRenderMode && this._offscreenRenderView != null)
            {
               Evdanor.Instance.RenderViewManager.UnregisterRenderView(this._offscreenRenderView);
               this._offscreenRenderView = null;
            }
         }
      }

      /// <summary>
      /// Adds the reflection probe.
      /// </summary>
      /// <param name="reflectionProbe">The reflection probe.</param>
      public void AddReflectionProbe(ReflectionProbe reflectionProbe)
      {
         // Adds one cube-map entity per probe object; a probe already added is ignored. An unknown
         // quality throws before the entity is added to either collection.
         if (this._probesEntities.ContainsKey(reflectionProbe))
         {
            return;
         }

         var probeEntity = new SceneEntity();
         probeEntity.Parameters.SetParameter("SE_TYPE", "SE_CM");
         probeEntity.Parameters.SetParameter("CM_IsGl", reflectionProbe.IsGlobal);
         probeEntity.Parameters.SetParameter("CM_POS", reflectionProbe.Origin);
         probeEntity.Parameters.SetParameter("CM_LOID", reflectionProbe.LinkedObjectID);
         switch (reflectionProbe.Quality)
         {
            case ReflectionProbeQuality.Low:
               probeEntity.Parameters.SetParameter("CM_Q", "CM_LQ");
               break;
            case ReflectionProbeQuality.High:
               probeEntity.Parameters.SetParameter("CM_Q", "CM_HQ");
               break;
            default:
               throw new ArgumentOutOfRangeException();
         }

         // Only AABB proxies add bounds; other proxy types and a null proxy add no proxy
         // parameters.
         if (reflectionProbe.Proxy != null)
         {
            var aabbProxy = reflectionProbe.Proxy as ReflectionProbeAabbProxy;
            if (aabbProxy != null)
            {
               probeEntity.Parameters.SetParameter("CM_PT", "CM_PT_AABB");
               probeEntity.Parameters.SetParameter("CM_AABB_MIN", aabbProxy.Aabb.Minimum);
               probeEntity.Parameters.SetParameter("CM_AABB_MAX", aabbProxy.Aabb.Maximum);
            }
         }

         probeEntity.Parameters.SetParameter("InternalID", -2);
         this._scene.Entities.Add(probeEntity);
         this._probesEntities.Add(reflectionProbe, probeEntity);
      }

      /// <summary>
      /// Removes all reflection probes entities from the scene.
      /// </summary>
      public void RemoveAllReflectionsProbes()
      {
         // Iterates a copy of the values, then clears the dictionary, so AddReflectionProbe can
         // add those probes again afterwards.
         foreach (SceneEntity probeEntity in new List<SceneEntity>(this._probesEntities.Values))
         {
            this._scene.Entities.Remove(probeEntity);
         }

         this._probesEntities.Clear();
      }

      /// <summary>
      /// Creates the diagnostics control.
      /// </summary>
      /// <returns>Returns the handle of the control.</returns>
      public IntPtr CreateDiagnosticsControl()
      {
         // Reading Handle forces the tab page's native window to be created; the handle is what
         // the caller receives.
         return new VE2SettingsTabPage(this, this._scene).Handle;
      }

      /// <summary>
      /// Enters the fast operation mode.
      /// </summary>
      /// <param name="frameRefiningMode">The frame refining mode.</param>
      public void EnterFastOperationMode(OffscreenFrameRefiningMode frameRefiningMode)
      {
         // Cancels the current window frame and suspends render threads while switching: VXGI,
         // shadow-map and cube-map refresh are suspended, the fast-mode flag turns off planar and
         // matte reflections, shadows and VXGI, the tonemapper compensates exposure, and
         // DoNotRefine forces FXAA. The scene cache is cleared, and rendering resumes in the
         // finally block even after an exception.
         VE2Logger.WriteLine("BraraZo::EnterFastOperationMode()");
         this._renderViewProvider.Value.CancelFrame();
         Evdanor.Instance.ThreadsSynchronizer.SuspendRendering();
         try
         {
            this._scene.DissableRefreshEffects_VXGI_ShadowMap = true;
            this._scene.AllowRefreshShadowEffectInFirstFrame = false;
            this._fastRenderModeIsActive = true;
            this.SuspendCubemapRefresh = true;
            this.SuspendShadowmapRefresh = true;
            this._frameRefiningMode = frameRefiningMode;
            this._scene.Properties.SetParameter("isFastRenderMode", true);
            this.UpdateReflectionSettings();
            this.UpdateShadowsSettings();
            this.ApplyGlobalIlluminationSettings();
            this.ApplyTonemapperSettings();
            if (frameRefiningMode == OffscreenFrameRefiningMode.DoNotRefine)
            {
               this.UpdateAntialiasingSettings(true);
            }

            this._scene.SceneCache?.Clear();
         }
         finally
         {
            Evdanor.Instance.ThreadsSynchronizer.ResumeRendering();
         }
      }

      /// <summary>
      /// Exits the fast operation mode.
      /// </summary>
      public void ExitFastOperationMode()
      {
         // Reverses EnterFastOperationMode using the refining mode saved on entry;
         // AllowRefreshShadowEffectInFirstFrame keeps the value the last enter call gave it.
         VE2Logger.WriteLine("BraraZo::ExitFastOperationMode()");
         this._renderViewProvider.Value.CancelFrame();
         Evdanor.Instance.ThreadsSynchronizer.SuspendRendering();
         try
         {
            this._scene.DissableRefreshEffects_VXGI_ShadowMap = false;
            this._fastRenderModeIsActive = false;
            this.SuspendCubemapRefresh = false;
            this.SuspendShadowmapRefresh = false;
            this._scene.Properties.SetParameter("isFastRenderMode", false);
            this.UpdateReflectionSettings();
            this.UpdateShadowsSettings();
            this.ApplyGlobalIlluminationSettings();
            this.ApplyTonemapperSettings();
            if (this._frameRefiningMode == OffscreenFrameRefiningMode.DoNotRefine)
            {
               this.UpdateAntialiasingSettings(false);
            }

            this._scene.SceneCache?.Clear();
         }
         finally
         {
            Evdanor.Instance.ThreadsSynchronizer.ResumeRendering();
         }
      }

      /// <summary>
      /// Enters the edit mode.
      /// </summary>
      /// <param name="frameRefiningMode">The frame refining mode.</param>
      public void EnterEditMode(OffscreenFrameRefiningMode frameRefiningMode)
      {
         VE2Logger.WriteLine("BraraZo::EnterFastOperationMode()");
         // Lighter than fast mode: suspends VXGI, shadow-map and cube-map refresh but lets shadows
         // refresh in the first frame, without touching the fast-mode flag or the render threads.
         this._scene.DissableRefreshEffects_VXGI_ShadowMap = true;
         this._scene.AllowRefreshShadowEffectInFirstFrame = true;
         this.SuspendCubemapRefresh = true;
      }

      /// <summary>
      /// Exits the edit mode.
      /// </summary>
      public void ExitEditMode()
      {
         // Ends edit mode through ExitFastOperationMode, which re-enables all refresh and
         // reapplies the settings; _frameRefiningMode still holds the mode of the last fast-mode
         // entry.
         this._scene.DissableRefreshEffects_VXGI_ShadowMap = false;
         VE2Logger.WriteLine("BraraZo::ExitEditMode()");
         this.ExitFastOperationMode();
      }

      /// <summary>
      /// Checks whether DirectX 11 is available.
      /// </summary>
      public static bool CheckDirectX11Available()
      {
         // Any exception from the device check counts as Direct3D 11 being unavailable.
         try
         {
            GraphicsDeviceManager.EnsureD3D11();
            return true;
         }
         catch
         {
            return false;
         }
      }

      /// <summary>
      /// Cancels the pending tasks and releases the resources of the scene.
      /// </summary>
      public void Dispose()
      {
         // Cancels tasks that are still pending before the resources they may use are released.
         foreach (IFrameTaskInterface task in this._scene.Tasks)
         {
            if (task.Status == RenderTaskStatus.Created || task.Status == RenderTaskStatus.Executing)
            {
               task.Cancel();
            }
         }

         this._logCommand.Dispose();
         this.RemoveSkyEntities();

         string meshKey;
         // Frees the mesh whose key is stored under VrpMshK in the scene properties, when one was
         // stored.
         if (this._scene.Properties.TryGetParameterResourceKey("VrpMshK", out meshKey))
         {
            Evdanor.Instance.RenderSystem.AssetManager.Free(meshKey, false);
         }

         // The window view is unregistered only if it was ever created, so disposal never
         // registers one.
         if (this._renderViewProvider.IsValueCreated)
         {
            Evdanor.Instance.RenderViewManager.UnregisterRenderView(this._renderViewProvider.Value);
         }

         this._scene.Entities.Clear();
      }

      /// <summary>
      /// Initializes the engine.
      /// </summary>
      public static void InitiliazeEngine()
      {
         // Initializing twice throws. If adding the VXGI plugin fails, the error is reported and
         // the engine switches to the same render system with the fallback feature set; the engine
         // is activated in both cases.
         if (Evdanor.IsInitialized)
         {
            throw new InvalidOperationException();
         }

         Evdanor.Initialize(new InitInfo
                                     {
                                        RenderSystems = new List<string> { DIRECT3D11_RENDER_SYSTEM },
                                        InitialRenderSystemIndex = 0,
                                        InitialRenderFeatures = DEFAULT_RENDER_FEATURES
                                     });
         try
         {
            Evdanor.Instance.Plugins.Add(new VxgiPlugin());
         }
         catch (Exception ex)
         {
            ErrorManager.Report("BraraZo::InitiliazeEngine()", ex.Message, true, true, "");
            Evdanor.Instance.ChangeRenderSystem(DIRECT3D11_RENDER_SYSTEM, FALLBACK_RENDER_FEATURES);
         }

         Evdanor.Instance.IsActive = true;
      }

      /// <summary>
      /// Shuts the engine down.
      /// </summary>
      public static void ShutdownEngine()
      {
         // Does nothing when the engine is not initialized or already shutting down, so repeated
         // calls do not shut it down twice.
         if (Evdanor.IsInitialized && !Evdanor.Instance.IsShuttingDown)
         {
            Evdanor.Instance.Shutdown();
            Evdanor.Instance.Dispose();
         }
      }

      private void HideGuiWhileOffscreenRendering()
      {
         // Records each GUI entity's state before disabling it and turns off the debug-info
         // overlay; RestoreGuiAfterOffscreenRendering puts both back.
         foreach (SceneEntity entity in this._scene.Entities)
         {
            string entityType;
            if (entity.Parameters.TryGetParameter("SE_TYPE", out entityType) && entityType == "SE_GUI")
            {
               this._hideDialogsWhileOffscreenRendering.Add(new KeyValuePair<SceneEntity, bool>(entity, entity.IsEnabled));
               entity.IsEnabled = false;
            }
         }

         this._scene.Properties.SetParameter("DbgInf", false);
      }

      private void RestoreGuiAfterOffscreenRendering()
      {
         foreach (KeyValuePair<SceneEntity, bool> item in this._hideDialogsWhileOffscreenRendering)
         {
            item.Key.IsEnabled = item.Value;
         }

         this._hideDialogsWhileOffscreenRendering.Clear();
         // Debug info is restored from the ShowDebugInfo value, not from its state before hiding.
         this._scene.Properties.SetParameter("DbgInf", this._provideDiagnosticsBuffers);
      }

      /// <summary>
      /// Invalidates the control.
      /// </summary>
      public void InvalidateControl()
      {
         Control.FromHandle(this.CreationInfo.ControlHandle).Invalidate();
      }

      private bool TemporalForceDisableWhileOffscreenRendering()
      {
         // True only between EnterOffscreenRenderMode with DoNotRefine and
         // ExitOffscreenRenderMode, and only while TAA is enabled in settings.
         return this._temporalAAEnabled.HasValue && this._temporalAAEnabled.Value && this.Settings.Antialiasing.TemporalAAIsEnabled;
      }

      /// <summary>
      /// Enters the offscreen render mode.
      /// </summary>
      public void EnterOffscreenRenderMode(int viewWidth, int viewHeight, OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame)
      {
         // Only sets the mode flags; the size is logged but the offscreen view is created and
         // sized by the next FillBitmap. Entering twice throws.
         if (this.IsOffscreenRenderMode)
         {
            throw new InvalidOperationException("Offscreen render mode is already entered.");
         }

         VE2Logger.WriteLine(string.Format("BraraZo::EnterOffscreenRenderMode({0}, {1})", viewWidth, viewHeight));
         this.IsOffscreenRenderMode = true;
         this._temporalAAEnabled = frameRefiningMode == OffscreenFrameRefiningMode.DoNotRefine;
      }

      /// <summary>
      /// Exits the offscreen render mode.
      /// </summary>
      public void ExitOffscreenRenderMode()
      {
         VE2Logger.WriteLine("BraraZo::ExitOffscreenRenderMode()");
         // Leaving without entering throws; any kept offscreen view is unregistered.
         if (!this.IsOffscreenRenderMode)
         {
            throw new InvalidOperationException("Offscreen render mode hasn't entered before.");
         }

         this.IsOffscreenRenderMode = false;
         this._temporalAAEnabled = null;
         if (this._offscreenRenderView != null)
         {
            Evdanor.Instance.RenderViewManager.UnregisterRenderView(this._offscreenRenderView);
            this._offscreenRenderView = null;
         }
      }

      /// <summary>
      /// Samples the exposure in one frame and locks it.
      /// </summary>
      public void SampleAndLockExposure()
      {
         // Draws one frame in AutoLockedWrite mode, waiting for it, so exposure is measured, then
         // switches to LockedRead so later frames reuse it until UnlockExposure.
         TonemapperSettings tonemapper = this.Settings.Tonemapper;
         tonemapper.AutoExposureMode = TonemapperExposureMode.AutoLockedWrite;
         this.Settings.Tonemapper = tonemapper;
         this.ApplyTonemapperSettings();
         this.DrawScene(true);

         tonemapper = this.Settings.Tonemapper;
         tonemapper.AutoExposureMode = TonemapperExposureMode.LockedRead;
         this.Settings.Tonemapper = tonemapper;
         this.ApplyTonemapperSettings();
      }

      /// <summary>
      /// Unlocks the exposure.
      /// </summary>
      public void UnlockExposure()
      {
         TonemapperSettings tonemapper = this.Settings.Tonemapper;
         tonemapper.AutoExposureMode = TonemapperExposureMode.Auto;
         this.Settings.Tonemapper = tonemapper;
         this.ApplyTonemapperSettings();
      }

      /// <summary>
      /// Creates the render view in advance.
      /// </summary>
      public void PreInitializeResources()
      {
         // Reading Value registers the window view now instead of on the first draw.
         _ = this._renderViewProvider.Value;
      }

      /// <summary>
      /// Writes the message to the engine log.
      /// </summary>
      /// <param name="message">The message.</param>
      public void LogMessage(string message)
      {
         VE2Logger.WriteLine(message);
      }

      public void EnterUltraFrameMode()
      {
         // Sets the Ultra_frame scene flag; ExitUltraFrameMode clears it again.
         this._scene.Properties.SetParameter("Ultra_frame", true);
      }

      public void ExitUltraFrameMode()
      {
         this._scene.Properties.SetParameter("Ultra_frame", false);
      }

      /// <summary>
      /// Requests an extra refining pass after the current rendering.
      /// </summary>
      public void RequestForExtraRefine()
      {
         // Takes effect only while a draw is being polled: ApplicationIdle starts the extra pass
         // once refining ends.
         this._extraRefineState = ExtraRefineState.Requested;
      }

      /// <summary>
      /// Releases the render view; a new one is created on demand.
      /// </summary>
      public void DisposeResources()
      {
         // Waits for the current frame and unregisters the window view; reading Value first
         // registers a view if none existed yet.
         this._renderViewProvider.Value.WaitFrame();
         Evdanor.Instance.RenderViewManager.UnregisterRenderView(this._renderViewProvider.Value);
         this._renderViewProvider = new Lazy<RenderView>(this.CreateRenderViewProvider);
         // The camera pair was built over the old Lazy, so it is rebuilt over the new one.
         this._cameras = new CameraPair(this._renderViewProvider);
      }

      /// <summary>
      /// Requests the refresh of the reflection probes.
      /// </summary>
      public void RefreshReflectionProbes()
      {
         int refreshId;
         // Increments the cube-map refresh counter stored in the scene properties, then runs the
         // 3D view update operation.
         this._scene.Properties.TryGetParameter(SCENE_PARAMETER_CUBEMAP_REFRESH_ID, 0, out refreshId);
         refreshId++;
         this._scene.Properties.SetParameter(SCENE_PARAMETER_CUBEMAP_REFRESH_ID, refreshId);
         Get.OperationManager.Execute(OPERATION_UPDATE_STATE_3D_VIEW, null);
      }

      private int CountEnabledGeometryEntities()
      {
         // Counts enabled SE_GEOMETRY entities; UpdateState stores the count as
         // GeometryEntitiesAmount.
         int count = 0;
         foreach (SceneEntity entity in this._scene.Entities)
         {
            string entityType;
            if (entity.Parameters.TryGetParameter("SE_TYPE", out entityType) && entityType == "SE_GEOMETRY" && entity.IsEnabled)
            {
               count++;
            }
         }

         return count;
      }

      /// <summary>
      /// Checks whether feature level 11.1 is supported.
      /// </summary>
      public static bool IsFeature11_1Available()
      {
         return GraphicsDeviceManager.SupportsFeatureLevel_11_1();
      }

      /// <summary>
      /// Starts the rendering to the VR headset.
      /// </summary>
      public void RunOpenVR()
      {
         // Throws if the OpenVR core is already running. Adds the plugin, initializes it with the
         // current flags and quality, applies the room rotation and starts an idle loop drawing to
         // the headset. Failures are shown in a message box instead of being thrown.
         if (OpenVRCore.IsInitialized)
         {
            throw new InvalidOperationException("OpenVR is already run.");
         }

         try
         {
            this._openVRPlugin = new OpenVRPlugin();
            Evdanor.Instance.Plugins.Add(this._openVRPlugin);
            RenderViewFlags flags = this.GetRenderViewFlags();
            this._openVRPlugin.InitOpenVR(flags, this.GetResourceQuality());
            this.SyncOpenVRWithSettings();
            Application.Idle += this.OpenVRApplicationIdle;
            this.UpdateShadowsSettings();
         }
         catch (Exception ex)
         {
            MessageBox.Show("Unable to initialize OpenVR. Reason: " + ex.Message, "OpenVR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
         }
      }

      /// <summary>
      /// Stops the rendering to the VR headset.
      /// </summary>
      public void ShutdownOpenVR()
      {
         if (!OpenVRCore.IsInitialized)
         {
            throw new InvalidOperationException("OpenVR isn't run.");
         }

         // Stops the idle loop and suspends the core, then waits 100 ms before removing the
         // plugin; shadows are reapplied in the finally block even if removal throws.
         Application.Idle -= this.OpenVRApplicationIdle;
         OpenVRCore.Suspend();
         Thread.Sleep(100);
         try
         {
            Evdanor.Instance.Plugins.Remove(this._openVRPlugin);
         }
         finally
         {
            this.UpdateShadowsSettings();
         }
      }

      /// <summary>
      /// Applies the user settings to the VR rendering.
      /// </summary>
      public void SyncOpenVRWithSettings()
      {
         // The room rotation from user settings is applied with its sign flipped.
         this._openVRPlugin?.SetInitialRotation(-Get.PritezaSettings.CurrentUserSettings.OpenVRRoomRotationAngle);
      }

      private void OpenVRApplicationIdle(object sender, EventArgs e)
      {
         NativeMessage message;
         // Draws VR frames back to back while the thread's message queue is empty, returning to
         // WinForms when a message arrives, VR stops or the core is suspended. PeekMessage with
         // flag 0 only checks and removes nothing.
         while (!NativeMethods.PeekMessage(out message, IntPtr.Zero, 0, 0, 0) && this.IsOpenVRRunning)
         {
            if (OpenVRCore.IsSuspended)
            {
               break;
            }

            this._openVRPlugin.DrawScene(this._scene, this._cameras.Ve2Camera);
            // When camera direction lines are shown, the desktop view is redrawn after each
            // headset frame.
            if (this._openVRPlugin.ShowCameraDirectionLines())
            {
               this.DrawScene(false);
            }
         }
      }
      #endregion Methods

      private class IntersectHitDistanceComparer : IComparer<IntersectHit>
      {
         internal static readonly IntersectHitDistanceComparer Instance = new IntersectHitDistanceComparer();

         /// <summary>
         /// Orders hits by ascending distance, nearest first.
         /// </summary>
         public int Compare(IntersectHit x, IntersectHit y)
         {
            return x.Distance.CompareTo(y.Distance);
         }
      }

      /// <summary>
      /// Handshake between RequestForExtraRefine, ApplicationIdle and ReleaseExtraRefine.
      /// </summary>
      private enum ExtraRefineState
      {
         Inactive = 0,
         Requested = 1,
         InProgress = 2,
      }

      /// <summary>
      /// Progress of one refining run as seen from ApplicationIdle.
      /// </summary>
      private enum RefiningProgressState
      {
         Inactive = 0,
         Started = 1,
         Finished = 2,
      }
   }
}
