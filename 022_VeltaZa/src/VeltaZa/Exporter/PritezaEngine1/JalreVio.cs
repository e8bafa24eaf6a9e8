/*
 * Connects one rendering control to the real-time exporter interface. The constructor registers a
 * ControlAdapter with the shared PritezaEngine singleton and records the instance in a static
 * list. The other methods turn datamodel lights, skies, cameras and view settings into objects and
 * settings on that adapter's SceneGraph. DrawScene runs the engine's draw between the FrameBegin
 * and FrameEnd events. UpdateState takes the highest effects quality across all live instances
 * because the engine's ImageQuality is one shared value. Image export hides the debug overlay,
 * then renders in one pass or in tiles, and restores scene state in finally blocks.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GalmeRel;
using SceneExport;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Exporter.PritezaEngine1.Gui;
using VeltaZa.Exporter.PritezaEngine1.RenderingStyles;
using VeltaZa.Mediate;
using VeltaZa.Rendering;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Rendering.ScreenSpace;
using VeltaZa.Scene;
using Texture2DHolder = VeltaZa.Scene.Texture2DHolder;
using Priteza.Geom3D;
using Priteza.Wrapper3D;
using Datamodel = Priteza.Datamodel;
using Image = System.Drawing.Image;
using Light = VeltaZa.Scene.Light;
using SpotLight = Priteza.Datamodel.Architect.Lights.SpotLight;
using WorldBox = VeltaZa.Rendering.DrawingEffects.WorldBox;
using WorldSphere = VeltaZa.Rendering.DrawingEffects.WorldSphere;
using SkyImageFormat = Priteza.Framework.Util.SkyImageFormat;
using DirectionalLight = VeltaZa.Scene.DirectionalLight;
using System.Drawing;

namespace VeltaZa.Exporter.PritezaEngine1;

public class JalreVio : IRealTime3DExporter, IDisposable
{
    /// <summary>
    /// Holds every live instance: the constructor adds to it and Dispose removes from it.
    /// UpdateState scans it to find the highest effects quality requested by any instance. An
    /// instance that is never disposed stays here and keeps counting.
    /// </summary>
    private static readonly List<JalreVio> instances = [];

    /// <summary>
    /// Raised at the start of each parameterless DrawScene. FrameEnd is raised after the engine
    /// draws, with an empty collection and false; handlers run on the caller's thread.
    /// </summary>
    public event EventHandler FrameBegin;

    public event EventHandler<RealTime3DEngineStateInfo> FrameEnd;
    
    /// <summary>
    /// When true, UpdateState caps the engine quality at Balanced, turns off reflections and
    /// shadows, and shows the overlay text; the property setter also evicts GPU resources.
    /// </summary>
    private bool lowGpuMemoryConsumingMode;

    /// <summary>
    /// Overlay label shown while low GPU memory mode is on. UpdateState creates it lazily and
    /// disposes it when the mode turns off. Dispose also releases it, and image export hides it
    /// temporarily.
    /// </summary>
    private Text2D text;
    /// <summary>
    /// Sky effects. SetSky removes whichever of these exist, then creates at most one of worldBox,
    /// worldSphere or billboard for the new sky.
    /// </summary>
    private WorldBox worldBox;
    private WorldSphere worldSphere;

    private BillboardEffect billboard;
    
    /// <summary>
    /// Pairs the sun passed to AddSunLight with the directional light made for it, so a later
    /// AddSunLight or RemoveSunLight can take that light out of the scene graph; null when no sun
    /// light is tracked.
    /// </summary>
    private Tuple<Datamodel.Architect.Lights.Sun, DirectionalLight> currentSun;

    /// <summary>
    /// Quality most recently requested through UpdateState for this instance. Other instances read
    /// it when they compute the shared maximum.
    /// </summary>
    private VisualizationEffectsQuality visualizationEffectsQuality =
      VisualizationEffectsQuality.Medium;



    public JalreVio(CreationInfo creationInfo)
    {
        instances.Add(this);
        CreationInfo = creationInfo;

        ControlAdapter = new ControlAdapter(CreationInfo.ControlHandle);
        // A zero or negative control size is raised to 1 in each direction, so a 0×300 control is
        // set up as 1×300.
        int width = Math.Max(1, CreationInfo.ControlWidth);
        int height = Math.Max(1, CreationInfo.ControlHeight);
        ControlAdapter.ControlSize = new GalmeRel.Float2(width, height);
        ControlAdapter.SceneGraph.Settings.ClearColor = CreationInfo.ControlBackgroundColor;
        // Adds the adapter to the engine's list of adapters; Dispose removes it again before
        // disposing the adapter.
        PritezaEngine.Instance.ControlAdapters.Add(ControlAdapter);

        // Must come after ControlAdapter is assigned, because SceneGraph is read through the
        // adapter.
        GuiFactory = new GuiFactoryImplementation(CreationInfo.GetObjectsIdsByAssociatiationCallback, SceneGraph);

        // The clip range depends on depth buffer precision. With 24 or more bits it is 50 to
        // 1,500,000, a far/near ratio of 30,000. Otherwise it is 300 to 35,000, a ratio of about
        // 117, since a smaller ratio spreads fewer depth values over the range.
        if (PritezaEngine.Instance.DepthBits >= 24)
        {
            SceneGraph.Camera.Near = 50f;
            SceneGraph.Camera.Far = 1500000f;
        }
        else
        {
            SceneGraph.Camera.Near = 300f;
            SceneGraph.Camera.Far = 35000f;
        }

        // Exactly one rendering style, loaded from the effect file RenderingStyles.fx on this
        // adapter.
        RenderingStyles = [new SasRenderingStyle("RenderingStyles.fx", this.ControlAdapter, "RenderingStyles")];
        // On by default: tiled export recomputes the angle of view for the export size.
        CompensateAovForFillBitmap = true;
    }
    
    public CreationInfo CreationInfo { get; }

    #region properties

    public Float4x4 CameraViewMatrix => SceneGraph.Camera.ViewMatrix;

    public Float4x4 CameraProjectionMatrix => SceneGraph.Camera.ProjectionMatrix;

    #region not implemented

    public OffscreenFrameRefiningMode OffscreenFrameRefiningMode { get; set; }

    #endregion

    /// <summary>
    /// Engine texture limits. FillBitmap compares the bitmap size against these, optionally
    /// narrowed by the tile caps below, to choose between a single pass and tiles.
    /// </summary>
    public int MaxTextureWidth => PritezaEngine.Instance.MaxTextureWidth;

    public int MaxTextureHeight => PritezaEngine.Instance.MaxTextureHeight;

    /// <summary>
    /// Optional caps on tile size for perspective export; when set, the smaller of the cap and the
    /// texture limit is used, and null means only the texture limit applies.
    /// </summary>
    public int? MaxSaveImageTileWidth { get; set; }

    public int? MaxSaveImageTileHeight { get; set; }

    public int MaxReflectionProbes => 0;

    public GuiFactory GuiFactory { get; }

    /// <summary>
    /// Nullable; UpdateState and BlinkDrawingObjectsByIDs open their own edit only when this is
    /// exactly false, so null counts as an edit already open.
    /// </summary>
    public bool? IsEditing => SceneGraph.IsEditing;

    public bool LowGpuMemoryConsumingMode
    {
        get => lowGpuMemoryConsumingMode;
        // Setting true stores the flag and evicts this adapter's recreatable resources and
        // Direct3D 9 managed resources right away, but only when the device check passes. Setting
        // false only stores the flag. Quality, reflection, shadow and overlay changes take effect
        // on the next UpdateState.
        set
        {
            lowGpuMemoryConsumingMode = value;
            if (!lowGpuMemoryConsumingMode || !PritezaEngine.Instance.GraphicsDeviceManager.CheckDevice()) 
                return;
            
            ControlAdapter.Generation.EvictRecreatableResources();
            PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.EvictManagedResources();
        }
    }

    #endregion
    
    public RenderingStyleBase[] RenderingStyles { get; private set; }

	public Scene.SceneGraph SceneGraph => ControlAdapter.SceneGraph;

	public ControlAdapter ControlAdapter { get; }

	/// <summary>
	/// Writes the new clear color to the scene settings, then releases the adapter's swap chain.
	/// </summary>
	public void UpdateBackgroundColor(Float4 backgroundColor)
	{
        SceneGraph.Settings.ClearColor = backgroundColor;
        ControlAdapter.ReleaseSwapChain();
	}

	/// <summary>
	/// Zero or negative sizes become 1, the same clamp the constructor applies.
	/// </summary>
	public void UpdateViewportSize(int width, int height)
	{
		width = Math.Max(width, 1);
		height = Math.Max(height, 1);

		ControlAdapter.ControlSize = new Float2(width, height);
	}   
	
	public bool CompensateAovForFillBitmap { get; set; }
	
    #region drawing & processing
    /// <summary>
    /// Raises FrameBegin, has the shared engine draw this adapter, then raises FrameEnd. Events
    /// fire only when a handler is attached.
    /// </summary>
    public void DrawScene(bool waitUntilRendering = false)
    {
        FrameBegin?.Invoke(this, EventArgs.Empty);
        PritezaEngine.Instance.DrawScene(ControlAdapter);
        FrameEnd?.Invoke(this, new RealTime3DEngineStateInfo([], false));
    }

    public void DrawScene(VisualizationEffectsQuality effectsQuality, int maxNumberRefiningFrames = 0)
    {
        DrawScene();
    }

    #endregion

    #region Input processing

    /// <summary>
    /// Characters that count as white space, such as space, tab or newline, return false without
    /// reaching the debugger. Every other character goes to the scene debugger with the modifier
    /// flags, and its result is returned.
    /// </summary>
    public bool ProcessKeyPressed(int keyCode, char keyChar, bool control, bool alt, bool shift)
    {
        if (string.IsNullOrWhiteSpace(keyChar.ToString()))
            return false;

        return ControlAdapter.SceneDebugger.ProcessKey(keyChar, control, alt, shift);
    }

    public bool ProcessMouseMove(int x, int y) => false;

    public bool ProcessMouseDown(int x, int y) => throw new NotImplementedException();

    public bool ProcessMouseUp(int x, int y) => false;

    public bool ProcessMouseClick(int x, int y) => false;

    public bool ProcessMouseDoubleClick(int x, int y) => false;

    public bool ProcessMouseDoubleClick(int x, int y, int delta) => false;

    #endregion
    
    
    /// <summary>
    /// Same eviction as switching on low GPU memory mode, and skipped entirely when the device
    /// check fails.
    /// </summary>
    public void EvictRecreatableResources ()
    {
        if (PritezaEngine.Instance.GraphicsDeviceManager.CheckDevice ())
        {
            ControlAdapter.Generation.EvictRecreatableResources ();
            PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.EvictManagedResources ();
        }
    }

    #region drawing objects
    /// <summary>
    /// Builds a group whose drawing objects are created in this scene graph from the geometry,
    /// placed with the initial transform and linked to the associated object. RemoveObjectGroup
    /// later removes them by ID.
    /// </summary>
    public ObjectGroup CreateObjectGroup(WrapperObjectCollection geometry, ITransform3D initialTransform,
        AbstractChild assosiatedObject, bool visible)
    {
        var group = new ObjectGroupImplementation(SceneGraph, visible);
        group.BuildDrawingObjects (geometry, initialTransform, assosiatedObject);
        return group;
    }
    #endregion

    #region lights

    /// <summary>
    /// Checks the runtime type in a fixed order: spot, portal, then room-object and edge-profile
    /// lights, which both return null, then any other datamodel Light as a point light. The first
    /// match wins, so the order matters when one type derives from another. Only the spot branch
    /// records an original direction. Every other light keeps Vector3D.Zero, and TransformLight
    /// then moves it without rotating it.
    /// </summary>
    public ExportedLightElement CreateLight(ICommonLightPropertiesProvider light)
    {
        Scene.Light sceneLight = null;
        Vector3D originalDirection = Vector3D.Zero;
        if (light is SpotLight dmSpotLight)
        {
            sceneLight = CreateSpotLight(dmSpotLight);
            originalDirection = dmSpotLight.Direction;
        }
        else
        {
            if (light is PortalLight dmPortalLight)
            {
                sceneLight = CreatePortalLight(dmPortalLight);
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

                if (light is Datamodel.Architect.Lights.Light dmPointLight)
                {
                    sceneLight = CreatePointLight(dmPointLight);
                }
                else
                {
                    Debug.Fail("Should never reach this line.");
                }
            }
        }

        // Null when no branch produced a scene light, so callers of CreateLight must accept a null
        // result.
        if (sceneLight == null)
        {
            return null;
        }

        // The last argument is 0 here, whereas CreateObjectLight passes the ID of the drawing
        // object that owns the light.
        return new ExportedSceneLight(light, sceneLight, originalDirection, 0);
    }


    public void TransformDrawingObjectByID(int id, Float4x4 transform)
    {
        // Linear search over all drawing objects. An unknown ID is ignored silently, and with
        // duplicate IDs only the first match moves.
        if (SceneGraph.DrawingObjects.FirstOrDefault(d => d.ID == id) is { } drawingObject)
        {
            drawingObject.TransformMatrix = transform;
        }
    }


    /// <summary>
    /// Any element not created by this class is ignored. The position comes from the fourth row of
    /// the matrix (M41, M42, M43), the translation in this row-vector layout. Each call rotates the
    /// stored original direction, never the current one, so repeated calls do not add up.
    /// </summary>
    public void TransformLight(ExportedLightElement element, Float4x4 transform)
    {
        if (element is not ExportedSceneLight sceneExportedLightElement)
        {
            return;
        }
        
        sceneExportedLightElement.SceneLight.Position = new Float3(
            transform.M41, transform.M42, transform.M43);

        // Point, portal and object point lights carry a zero original direction, so they stop here
        // after the position update.
        if (element.OriginalDirection.IsZero () || element.Light is not SpotLight || ((SpotLight)element.Light) == null)
            return;
        
        // The original direction is converted, normalized, and rotated with TransformNormal, which
        // ignores translation. It is normalized again because the matrix may include scale.
        Float3 v1 = element.OriginalDirection.ToGalmeRelFloat3RightUpForward ();
        v1 = Float3.TransformNormal (v1.Normalize (), transform);
        Float3 direction = v1.Normalize ();
        // Reorders (x, y, z) to (x, −z, y) before converting back, the same steps
        // CreateObjectLight's spot branch uses; for example a rotated direction (0, 1, 0) becomes
        // (0, 0, 1).
        Vector3D directionForRender = new Vector3D (direction.X, -direction.Z, direction.Y);

        // A spot light with a NaN location was exported as a directional light, so it gets the new
        // position but keeps its direction.
        if (sceneExportedLightElement.SceneLight is not VeltaZa.Scene.SpotLight sceneSpotLight)
            return;
        
        sceneSpotLight.Direction = directionForRender.ToGalmeRelFloat3RightUpForward ().Normalize ();
    }

    /// <summary>
    /// Removes each drawing object whose ID the group reports. IDs the scene graph no longer has
    /// are left to RemoveDrawingObject to handle.
    /// </summary>
    public void RemoveObjectGroup(ObjectGroup group)
    {
        foreach (int id in group.GetAllDrawingObjectsIDs ())
		{
			SceneGraph.RemoveDrawingObject (id);
		}
    }

    /// <summary>
    /// Only lights wrapped by this class are removed; any other element is ignored.
    /// </summary>
    public void RemoveLight(ExportedLightElement light)
    {
        if (light is ExportedSceneLight sceneExportedLightElement)
        {
            SceneGraph.RemoveLight(sceneExportedLightElement.SceneLight);
        }
    }


    public void RemoveUnusedResource()
    {
    }

    /// <summary>
    /// The radius is raised to at least 1 so the attenuation never divides by zero.
    /// QuadraticAttenuation is 1/(3·r²): radius 100 gives 1/30,000, and a radius of 0 or 0.5 gives
    /// 1/3. The source radius is converted into the older shadow-softness scale.
    /// </summary>
    public Light CreatePointLight(Datamodel.Architect.Lights.Light dmLight)
    {
        var wrapperPointLight = SceneGraph.CreatePointLight();

        wrapperPointLight.Position = dmLight.Connector.Location.ToGalmeRelFloat3RightUpForward ();
        wrapperPointLight.Color = dmLight.Color.ToGalmeRelFloat4();
        float radius = (float) dmLight.GetFinalRadiusForOld3DEngine();
        if (radius < 1)
        {
            radius = 1;
        }

        wrapperPointLight.ConstAttenuation = 1;
        wrapperPointLight.LinearAttenuation = 0;
        wrapperPointLight.QuadraticAttenuation = 1 / (radius * radius * 3);
        wrapperPointLight.ShadowSource = dmLight.Shadow;
        wrapperPointLight.ShadowSoftness = (float) Datamodel.Architect.Lights.Light.ConvertSourceRadiusToLegacyShadowSoftness(dmLight.SourceRadius);
        wrapperPointLight.Enabled = true;

        return wrapperPointLight;
    }

    /// <summary>
    /// A NaN location means the spot light has no position and becomes a directional light. In both
    /// cases the light is added to the scene graph and is not returned.
    /// </summary>
    public void AddSpotLight(SpotLight dmLight)
    {
        if (dmLight.Connector.Location.IsNaN())
        {
            AddDirectionalLight(dmLight);
        }
        else
        {
            CreateSpotLight(dmLight);
        }
    }

    /// <summary>
    /// Also turns a NaN location into a directional light, so CreateLight gets that behaviour too.
    /// QuadraticAttenuation uses 6·r², twice the point light's divisor, so for the same radius the
    /// quadratic term is half as strong.
    /// </summary>
    private Light CreateSpotLight(SpotLight dmLight)
    {
        if (dmLight.Connector.Location.IsNaN())
        {
            return AddDirectionalLight(dmLight);
        }
        var wrapperSpotLight = SceneGraph.CreateSpotLight();
        wrapperSpotLight.Position = dmLight.Connector.Location.ToGalmeRelFloat3RightUpForward();
        wrapperSpotLight.Color = dmLight.Color.ToGalmeRelFloat4();
        
        float radius = (float) dmLight.GetFinalRadiusForOld3DEngine();
        if (radius < 1)
        {
            radius = 1;
        }

        wrapperSpotLight.ConstAttenuation = 1;
        wrapperSpotLight.LinearAttenuation = 0;
        wrapperSpotLight.QuadraticAttenuation = 1 / (radius * radius * 6);        
        // Cutoff is doubled into a full cone angle, capped at 180°, and spread by 10% each way.
        // With Cutoff 30 the cone is 60°, the inner angle 54° (0.942 rad) and the outer 66° (1.152
        // rad). With Cutoff 90 or more, the inner angle is 162° and the outer is held at π −
        // 0.001.
        double cutoff = dmLight.Cutoff * 2;
        cutoff = Math.Min(cutoff, 180.0);
        double Diff = cutoff * 0.1;

        wrapperSpotLight.InnerConeAngle = (float) (((cutoff - Diff) * Math.PI) / 180);
        wrapperSpotLight.OuterConeAngle = (float) Math.Min((cutoff + Diff) * Math.PI / 180, Math.PI - 0.001);

        wrapperSpotLight.Direction = dmLight.Direction.ToGalmeRelFloat3RightUpForward().Normalize();
        wrapperSpotLight.ShadowSoftness = (float) Datamodel.Architect.Lights.Light.ConvertSourceRadiusToLegacyShadowSoftness(dmLight.SourceRadius);
        wrapperSpotLight.ShadowSource = dmLight.Shadow;
        wrapperSpotLight.Enabled = true;

        return wrapperSpotLight;
    }

    /// <summary>
    /// Only shadow, color and direction come from the spot light. Position, radius, cone and shadow
    /// softness are not applied to the directional light.
    /// </summary>
    private Light AddDirectionalLight(SpotLight dmLight)
    {
        var wrapperDirectionalLight = SceneGraph.CreateDirectionalLight();
        wrapperDirectionalLight.ShadowSource = dmLight.Shadow;
        wrapperDirectionalLight.Color = dmLight.Color.ToGalmeRelFloat4();
        wrapperDirectionalLight.Direction = dmLight.Direction.ToGalmeRelFloat3RightUpForward();
        wrapperDirectionalLight.Enabled = true;
        
        return wrapperDirectionalLight;
    }

    /// <summary>
    /// The sun color is scaled by half the brightness multiplier: 2 leaves it as is and 1 halves
    /// it. The new light is created before the previous sun's light is removed. Only one sun is
    /// tracked at a time, and an earlier one is replaced.
    /// </summary>
    public void AddSunLight(Datamodel.Architect.Lights.Sun sun)
    {
        var directionalLight = SceneGraph.CreateDirectionalLight();
        directionalLight.Color = sun.Color.ToGalmeRelFloat4();
        directionalLight.Color *= sun.BrightnessMultiplier / 2;
        directionalLight.Direction = SunUtils.GetLightDirection(sun).ToGalmeRelFloat3RightUpForward();
        directionalLight.ShadowSoftness = (float) sun.ShadowSoftness;
        directionalLight.ShadowSource = sun.Shadow;
        directionalLight.Enabled = true;

        if (currentSun != null)
        {
            RemoveSunLight(currentSun.Item1);
        }
        
        currentSun = new Tuple<Datamodel.Architect.Lights.Sun, DirectionalLight>(sun, directionalLight);
    }

    /// <summary>
    /// The argument is only checked for null. Any non-null sun removes the tracked sun light, even
    /// if it is a different object from the one passed to AddSunLight.
    /// </summary>
    public void RemoveSunLight (Datamodel.Architect.Lights.Sun sun)
    {
        if (currentSun == null)
        {
            return;
        }

        if (sun == null)
        {
            return;
        }

        SceneGraph.RemoveLight(currentSun.Item2);
        currentSun = null;
    }

    /// <summary>
    /// A portal light is passed to CreatePointLight as an ordinary datamodel Light, so it gets the
    /// same position, attenuation and shadow settings as a point light.
    /// </summary>
    public Light CreatePortalLight(PortalLight light)
    {
        return CreatePointLight(light);
    }

    /// <summary>
    /// The drawing object with the given ID must already exist, otherwise the result is null. The
    /// light is placed by running the datamodel location through that object's current matrix. The
    /// returned element stores the object's ID. Geometry and spot lights only add a scene light,
    /// while sphere and rectangular lights also make the object itself glow. Any other primitive
    /// type throws. A disabled light or one with zero or negative lumens returns null without
    /// adding a light.
    /// </summary>
    public ExportedLightElement CreateObjectLight(ObjectLight dmLight, int drawingObjectID)
    {
        var objectDrawingObjectInfo = SceneGraph.DrawingObjects.FirstOrDefault(d => d.ID == drawingObjectID);
        if (objectDrawingObjectInfo == null) 
            return null;
        
        // The datamodel light is created before any check, and it is the one stored in the
        // returned element rather than dmLight.
        var datamodelLight = dmLight.CreateDatamodelLight();
        
        if (dmLight.PrimitiveType == PrimitiveType.Geometry)
        {
            if (!dmLight.IsEnabled || dmLight.IntensityLumen <= 0)
            {
                return null;
            }

            var wrapperPointLight = SceneGraph.CreatePointLight();
            wrapperPointLight.Position = Float3.TransformCoordinate(dmLight.Location.ToGalmeRelFloat3RightUpForward(), objectDrawingObjectInfo.TransformMatrix);
            wrapperPointLight.Color = dmLight.Color.ToGalmeRelFloat4();

            float radiusOfLight = (float) dmLight.GetFinalRadiusForOld3DEngine();
            wrapperPointLight.ConstAttenuation = 1;
            wrapperPointLight.LinearAttenuation = 0;
            wrapperPointLight.QuadraticAttenuation = 1 / (radiusOfLight * radiusOfLight * 3);
            wrapperPointLight.ShadowSource = dmLight.Shadow;
            wrapperPointLight.Enabled = true;

            return new ExportedSceneLight(datamodelLight, wrapperPointLight, Vector3D.Zero, objectDrawingObjectInfo.ID);
        }

        // Same cone and attenuation rules as CreateSpotLight. The direction is rotated by the
        // object's matrix and reordered as in TransformLight. The unrotated dmLight.Direction is
        // stored as the original direction for later transforms.
        if (dmLight.PrimitiveType == PrimitiveType.Spot)
        {

            if (!dmLight.IsEnabled || dmLight.IntensityLumen <= 0)
            {
                return null;
            }

            var wrapperSpotLight = SceneGraph.CreateSpotLight();
            wrapperSpotLight.Position = Float3.TransformCoordinate(dmLight.Location.ToGalmeRelFloat3RightUpForward(), objectDrawingObjectInfo.TransformMatrix);
            wrapperSpotLight.Color = dmLight.Color.ToGalmeRelFloat4();

            float radius = (float) dmLight.GetFinalRadiusForOld3DEngine();
            wrapperSpotLight.ConstAttenuation = 1;
            wrapperSpotLight.LinearAttenuation = 0;
            wrapperSpotLight.QuadraticAttenuation = 1 / (radius * radius * 6);

            double cutoff = dmLight.Cutoff * 2;
            cutoff = Math.Min(cutoff, 180.0);
            double Diff = cutoff * 0.1;

            wrapperSpotLight.InnerConeAngle = (float) (((cutoff - Diff) * Math.PI) / 180);
            wrapperSpotLight.OuterConeAngle = (float) Math.Min((cutoff + Diff) * Math.PI / 180, Math.PI - 0.001);

            Float3 v1 = dmLight.Direction.ToGalmeRelFloat3RightUpForward ();
            v1 = Float3.TransformNormal (v1.Normalize (), objectDrawingObjectInfo.TransformMatrix);
            Float3 direction = v1.Normalize ();
            Vector3D directionForRender = new Vector3D (direction.X, -direction.Z, direction.Y);
            

            wrapperSpotLight.Direction = directionForRender.ToGalmeRelFloat3RightUpForward().Normalize();
            wrapperSpotLight.ShadowSource = dmLight.Shadow;
            wrapperSpotLight.Enabled = true;

            return new ExportedSceneLight(datamodelLight, wrapperSpotLight, dmLight.Direction, objectDrawingObjectInfo.ID);
        }
        
        // When the light is off, the object's emissive value is reset to 0, so switching a light
        // off also stops the object glowing.
        if (dmLight.PrimitiveType is PrimitiveType.Sphere or PrimitiveType.Rectangular)
        {
            if (!dmLight.IsEnabled || dmLight.IntensityLumen <= 0)
            {
                objectDrawingObjectInfo.Material.Emissive = 0;
                return null;
            }

            // The emissive strength is lumens divided by 40: 800 lm gives 20 and 100 lm gives 2.5.
            // The material also takes the light's color.
            objectDrawingObjectInfo.Material.Emissive = (float) (dmLight.IntensityLumen/40);
            objectDrawingObjectInfo.Material.Color =  dmLight.Color.ToGalmeRelFloat4();

            var wrapperPointLight = SceneGraph.CreatePointLight();
            wrapperPointLight.Position = Float3.TransformCoordinate(dmLight.Location.ToGalmeRelFloat3RightUpForward(), objectDrawingObjectInfo.TransformMatrix);
            wrapperPointLight.Color = dmLight.Color.ToGalmeRelFloat4();

            float radiusOfLight = (float) dmLight.GetFinalRadiusForOld3DEngine();
            wrapperPointLight.ConstAttenuation = 1;
            wrapperPointLight.LinearAttenuation = 0;
            wrapperPointLight.QuadraticAttenuation = 1 / (radiusOfLight * radiusOfLight * 3);
            wrapperPointLight.ShadowSource = dmLight.Shadow;
            wrapperPointLight.Enabled = true;

            return new ExportedSceneLight(datamodelLight, wrapperPointLight, Vector3D.Zero, objectDrawingObjectInfo.ID);
        }
        
        throw new NotImplementedException("Add support for light primitive type");
    }

    public void RemoveAllLights()
    {
        SceneGraph.RemoveAllLights();
    }

    /// <summary>
    /// Whatever sky exists is torn down first: the box effect, the sphere effect and the billboard
    /// with their textures, and the physical-sky pre-process. Then the effect for the new sky is
    /// built. Sky.None stops right after the teardown. A physical sky is used only when the
    /// adapter's Generation is an AdvancedGeneration. Texture load failures are reported through
    /// ErrorManager, and the effect is still added with whatever loaded.
    /// </summary>
    public void SetSky(Datamodel.Architect.Lights.Sky sky, Float3 sunDirection)
    {
        if (worldBox != null)
        {
            SceneGraph.DrawingEffects.Remove(worldBox);
            worldBox = null;
        }

        if (worldSphere != null)
        {
            PritezaEngine.Instance.TextureManager.RemoveTexture(worldSphere.Texture);
            SceneGraph.DrawingEffects.Remove(worldSphere);
            worldSphere = null;
        }

        if (billboard != null)
        {
            PritezaEngine.Instance.TextureManager.RemoveTexture(billboard.BackgroundTexture);
            SceneGraph.DrawingEffects.Remove(billboard);
            billboard = null;
        }

        // Removing the pre-process here and adding it back only for a physical sky keeps at most
        // one copy in the list.
        AdvancedGeneration generation = ControlAdapter.Generation as AdvancedGeneration;
        if (generation != null)
        {
            generation.PreProcesses.Remove(generation.Sky);
        }

        if (sky == Datamodel.Architect.Lights.Sky.None)
        {
            return;
        }

        if (sky is PhysicalSky && generation != null)
        {
            var physicalSkyParameters = (PhysicalSky) sky;
            var skyScreenSpaceProcess = generation.Sky;
            if (!generation.PreProcesses.Contains(skyScreenSpaceProcess))
            {
                generation.PreProcesses.Add(skyScreenSpaceProcess);
            }

            skyScreenSpaceProcess.GroundColor = physicalSkyParameters.GroundColor;
            skyScreenSpaceProcess.Haze = physicalSkyParameters.Haze;
            skyScreenSpaceProcess.HorizonBlur = physicalSkyParameters.HorizonBlur;
            skyScreenSpaceProcess.HorizonHeight = physicalSkyParameters.HorizonHeight;
            // The multiplier is scaled down for the screen-space sky: a datamodel value of 1000
            // becomes 0.003.
            skyScreenSpaceProcess.Multiplier = physicalSkyParameters.Multiplier*0.000003f;
            skyScreenSpaceProcess.NightColor = physicalSkyParameters.NightColor;
            skyScreenSpaceProcess.RedBlueShift = physicalSkyParameters.RedBlueShift;
            skyScreenSpaceProcess.RgbUnitConversion = physicalSkyParameters.RgbUnitConversion;
            skyScreenSpaceProcess.Saturation = physicalSkyParameters.Saturation;
            skyScreenSpaceProcess.SunDirection = -sunDirection;
            skyScreenSpaceProcess.SunDiskIntensity = physicalSkyParameters.SunDiskIntensity;
            skyScreenSpaceProcess.SunDiskScale = physicalSkyParameters.SunDiskScale;
            skyScreenSpaceProcess.SunGlowIntensity = physicalSkyParameters.SunGlowIntensity;
        }
        else if (sky is Datamodel.Architect.Lights.WorldBox)
        {
            // A box 1,000,000 units across, tinted white. Its center is set again after the
            // textures load.
            worldBox = new WorldBox(SceneGraph, ControlAdapter.Generation.Wrapper)
            {
                Center = new Float3(0, 0, 0),
                Size = 1000000,
                Color = Color.White.ToGalmeRelFloat4()
            };

            var skyWorldBox = (Datamodel.Architect.Lights.WorldBox) sky;

            // The root path and sky name are joined with no separator, so the root must end with
            // one. Six faces are loaded from left, top, front, right, bottom and back .jpg files
            // in that folder.
            string directory = Get.PritezaSettings.CurrentUserSettings.WorldBoxRootPath + skyWorldBox.Name;
            Texture2DHolder leftTexture = null;
            Texture2DHolder topTexture = null;
            Texture2DHolder frontTexture = null;
            Texture2DHolder rightTexture = null;
            Texture2DHolder bottomTexture = null;
            Texture2DHolder backTexture = null;
            // If one face fails to load, the faces after it stay null and the box is still created
            // and added.
            try
            {
                leftTexture = SceneGraph.TextureManager.GetTexture(directory + "/left.jpg", false);
                topTexture = SceneGraph.TextureManager.GetTexture(directory + "/top.jpg", false);
                frontTexture = SceneGraph.TextureManager.GetTexture(directory + "/front.jpg", false);
                rightTexture = SceneGraph.TextureManager.GetTexture(directory + "/right.jpg", false);
                bottomTexture = SceneGraph.TextureManager.GetTexture(directory + "/bottom.jpg", false);
                backTexture = SceneGraph.TextureManager.GetTexture(directory + "/back.jpg", false);
            }
            catch (Exception ex)
            {
                ErrorManager.Report(nameof(JalreVio) + "::" + nameof(SetSky) + "()"
                    , "Unable to load texture.", ex, "", true);
            }

            worldBox.Create(leftTexture, topTexture, frontTexture, rightTexture, bottomTexture, backTexture);
            // The box is raised by 40,000 per unit of horizon height: HorizonHeight 0.5 puts its
            // center at y = 20,000.
            worldBox.Center = new Float3(0, 40000 * skyWorldBox.HorizonHeight, 0);
            if (!SceneGraph.DrawingEffects.Contains(worldBox))
            {
                SceneGraph.DrawingEffects.Add(worldBox);
            }
        }
        else if (sky is Datamodel.Architect.Lights.WorldSphere)
        {
            worldSphere = new WorldSphere(SceneGraph, ControlAdapter.Generation.Wrapper);
            var dmWorldSphereSky = (Datamodel.Architect.Lights.WorldSphere) sky;
            string textureName = SkyManager.GenerateKeyForWorldSphere(dmWorldSphereSky);
            
            // The image is read before the try block, so an error while reading propagates out of
            // SetSky instead of being reported.
            Get.Framework.SkyManager.ReadAndProcessWorldSphereImage(dmWorldSphereSky, HDImage.HDImage.FromFile,
                out Bitmap image, out HdrImage hdrImage, out SkyImageFormat format);
            
            Texture2DHolder texture = null;
            try
            {
                // HDR and EXR images are uploaded from the float data of hdrImage; every other
                // format is uploaded from the bitmap.
                if (format == SkyImageFormat.Hdr || format == SkyImageFormat.Exr)
                {
                    texture = SceneGraph.TextureManager.GetTexture(textureName, hdrImage.Data, hdrImage.Size.Width, hdrImage.Size.Height);
                }
                else
                {
                    texture = SceneGraph.TextureManager.GetTexture(textureName, image);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report(nameof(JalreVio) + "::" + nameof(SetSky) + "()"
                    , "Unable to load texture.", ex, "", true);
            }

            worldSphere.YawAngle = dmWorldSphereSky.YawAngle;
            worldSphere.Texture = texture;
            // Raised by 100,000 per unit of horizon height and drawn at scale 1000; the texture is
            // null when loading failed.
            worldSphere.Center = new Float3(0, 100000 * dmWorldSphereSky.HorizonHeight, 0);
            worldSphere.Scale = 1000;
            if (!SceneGraph.DrawingEffects.Contains(worldSphere))
            {
                SceneGraph.DrawingEffects.Add(worldSphere);
            }
        }
        else if (sky is PartialEnvironment)
        {
            // Shown as a depth-tested textured quad that turns only around the Y axis, with
            // automatic quad rotation turned off.
            billboard = new BillboardEffect(SceneGraph, false)
            {
                IsEnabled = true,
                IsZBufferEnabled = true,
                RotationAxis = Float3.UnitY,
                KeepTextRightOrder = false,
                IsQuadAutoRotationEnabled = false
            };

            var dmPartialEnvironmentSky = (PartialEnvironment) sky;

            string textureName = SkyManager.GenerateKeyForPartialEnvironment(dmPartialEnvironmentSky);
            
            HdrImage hdrPartialEnvironmentSkyImage = null;
            Bitmap partialEnvironmentSkyImage = null;
            Texture2DHolder texture = null;
            Size wrapperSize = Size.Empty;
            // The source images are disposed in finally, once the texture has been made from them,
            // whether or not loading succeeded.
            try
            {
                Get.Framework.SkyManager.ReadPartialEnvironmentImage(dmPartialEnvironmentSky, HDImage.HDImage.FromFile, out partialEnvironmentSkyImage, out hdrPartialEnvironmentSkyImage, out SkyImageFormat format);
                if (format == SkyImageFormat.Hdr || format == SkyImageFormat.Exr)
                {
                    texture = SceneGraph.TextureManager.GetTexture(textureName, hdrPartialEnvironmentSkyImage.Data, hdrPartialEnvironmentSkyImage.Size.Width, hdrPartialEnvironmentSkyImage.Size.Height);
                    wrapperSize = hdrPartialEnvironmentSkyImage.Size;
                }
                else
                {
                    texture = SceneGraph.TextureManager.GetTexture(textureName, partialEnvironmentSkyImage);
                    wrapperSize = partialEnvironmentSkyImage.Size;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report(nameof(JalreVio) + "::" + nameof(SetSky) + "()"
                    , "Unable to load texture.", ex, "", true);
            }
            finally
            {
                hdrPartialEnvironmentSkyImage?.Dispose();
                partialEnvironmentSkyImage?.Dispose();
            }

            // The quad sits on a circle of radius DistanceToCenterPoint at the yaw angle, and
            // 10,000 units up per unit of horizon height. Yaw 0 puts it at (distance, h, 0), and
            // yaw 90 at about (0, h, distance).
            int distance = Datamodel.Architect.Lights.PartialEnvironment.DistanceToCenterPoint;
            float rotation = dmPartialEnvironmentSky.YawAngle;
            float height = dmPartialEnvironmentSky.HorizonHeight* 10000.0f;
            float x = (float) (distance * Math.Cos(rotation * Math.PI / 180));
            float z = (float) (distance * Math.Sin(rotation * Math.PI / 180));
            billboard.QuadPosition = new Float3(x, height, z);
            billboard.BackgroundTexture = texture;
            
            // The quad width is DefaultWidth/100 times Scale, and the height follows the image's
            // aspect ratio. If DefaultWidth/100 were 20, Scale 1.5 and a 2000×1000 image would
            // give a quad of 30 by 15.
            float scale = dmPartialEnvironmentSky.Scale;
            double width = Datamodel.Architect.Lights.PartialEnvironment.DefaultWidth / 100.0;
            float aspect = (float) wrapperSize.Height / (float) wrapperSize.Width;
            billboard.QuadWidth = (int) (width*scale);
            billboard.QuadHeight = (int)(width*scale*aspect);

            if (!SceneGraph.DrawingEffects.Contains(billboard))
            {
                SceneGraph.DrawingEffects.Add(billboard);
            }
        }
    }

    #endregion

    #region camera
    /// <summary>
    /// ResetView runs first, so tilt and pan are applied from the reset orientation each time
    /// rather than added to the previous camera. The position is set after the rotations.
    /// </summary>
    public void SetCamera(Priteza.Geom3D.Camera camera)
    {
        Scene.Camera wrapperCamera = SceneGraph.Camera;
        wrapperCamera.ResetView();
        wrapperCamera.AngleOfView = (float)camera.AngleOfView;
        wrapperCamera.RotateUp((float)camera.Tilt);
        wrapperCamera.RotateLeftHorizontal((float)camera.Pan);
        wrapperCamera.Position = camera.Location.ToGalmeRelFloat3RightUpForward();
        wrapperCamera.Offset = (float)camera.Offset;

        // Near and far from the datamodel camera apply only to non-perspective projections that
        // are not NaN. Otherwise they fall back to 50 and 1,500,000, the constructor's 24-bit
        // values, whatever the depth buffer.
        if (camera.Projection != Priteza.Geom3D.Camera.ProjectionType.Perspective && !float.IsNaN(camera.Far))
        {
            wrapperCamera.Far = camera.Far;
        }
        else
        {
            SceneGraph.Camera.Far = 1500000;
        }

        if (camera.Projection != Priteza.Geom3D.Camera.ProjectionType.Perspective && !float.IsNaN(camera.Near))
        {
            wrapperCamera.Near = camera.Near;
        }
        else
        {
            SceneGraph.Camera.Near = 50;
        }

        // Perspective clears Reversed. Both orthogonal kinds map to Orthogonal with the camera's
        // width and height, and Reversed is true only for OrthogonalReversed. Any other projection
        // value leaves the projection as it was.
        if (camera.Projection == Priteza.Geom3D.Camera.ProjectionType.Perspective)
        {
            wrapperCamera.Projection = Scene.Camera.ProjectionType.Perspective;
            wrapperCamera.Reversed = false;
        }
        else if (camera.Projection == Priteza.Geom3D.Camera.ProjectionType.Orthogonal || camera.Projection == Priteza.Geom3D.Camera.ProjectionType.OrthogonalReversed)
        {
            wrapperCamera.Projection = Scene.Camera.ProjectionType.Orthogonal;
            wrapperCamera.Width = camera.Width;
            wrapperCamera.Height = camera.Height;
            wrapperCamera.Reversed = camera.Projection == Priteza.Geom3D.Camera.ProjectionType.OrthogonalReversed;
        }
    }
	#endregion

	#region rendering settings

	/// <summary>
	/// Applies all changes inside one edit session, which it opens only if IsEditing is exactly
	/// false and closes in finally. Every engine and scene setting below comes from the view
	/// properties, the capabilities, and the low GPU memory flag.
	/// </summary>
	public void UpdateState(ViewProperties viewProperties)
	{
		bool notEditing = SceneGraph.IsEditing == false;

		try
		{
			if (notEditing)
			{
				SceneGraph.BeginEdit(true);
			}

			// The engine quality is the highest of the new value and every instance's stored
			// value, compared by enum order. This instance's old value is still in that list. So
			// if this view drops from High to Low while another view is Medium, this call still
			// yields High, and the drop takes effect on the next UpdateState.
			VisualizationEffectsQuality newEffectsQuality = viewProperties.EffectsQuality;
            
			foreach (JalreVio exporter in instances)
			{
				if (newEffectsQuality < exporter.visualizationEffectsQuality)
				{
					newEffectsQuality = exporter.visualizationEffectsQuality;
				}
			}

            visualizationEffectsQuality = viewProperties.EffectsQuality;
			switch (newEffectsQuality)
			{
				case VisualizationEffectsQuality.Low:
					PritezaEngine.Instance.ImageQuality = ImageQuality.Performance;
					break;
				case VisualizationEffectsQuality.Medium:
					PritezaEngine.Instance.ImageQuality = ImageQuality.Balanced;
					break;
				// High and Ultra both map to the Quality level, except in low GPU memory mode,
				// where they fall back to Balanced.
				case VisualizationEffectsQuality.High:
				case VisualizationEffectsQuality.Ultra:
					if (lowGpuMemoryConsumingMode)
						PritezaEngine.Instance.ImageQuality = ImageQuality.Balanced;
					else
						PritezaEngine.Instance.ImageQuality = ImageQuality.Quality;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			ControlAdapter.RenderingMode = RenderingMode.Advanced;

				// The scene's detail level follows the engine-wide ImageQuality chosen above:
				// Performance gives Fast, and Balanced or Quality give Detailed.
				switch (PritezaEngine.Instance.ImageQuality)
				{
					case ImageQuality.Performance:
						SceneGraph.Settings.VisualisationQuality = Scene.Settings.VisualisationQuality.Fast;
						break;
					case ImageQuality.Balanced:
					case ImageQuality.Quality:
						SceneGraph.Settings.VisualisationQuality = Scene.Settings.VisualisationQuality.Detailed;
						break;
				}

				// Each reflection kind needs both the capability and the view flag, and all are
				// off in low GPU memory mode. Cube-map reflection turns on both Chrome and
				// Ceramics.
				Scene.Settings.Reflection reflectionSettings = Scene.Settings.Reflection.None;
				if (!lowGpuMemoryConsumingMode)
				{
					if (CreationInfo.Capabilities.IsPlanarReflectionAvailable && viewProperties.IsPlanarReflectionEnabled)
					{
						reflectionSettings |= Scene.Settings.Reflection.StencilMirror;
					}
	
					if (CreationInfo.Capabilities.IsCubeMapReflectionAvailable && viewProperties.IsCubeMapReflectionEnabled)
					{
						reflectionSettings |= Scene.Settings.Reflection.Chrome | Scene.Settings.Reflection.Ceramics;
					}
	
					if (CreationInfo.Capabilities.IsMatteReflectionAvailable && viewProperties.IsMatteReflectionEnabled)
					{
						reflectionSettings |= Scene.Settings.Reflection.Glossiness;
					}
				}
				SceneGraph.Settings.Reflection = reflectionSettings;

				// Shadow density is written only when shadows are on; otherwise the previous
				// density stays stored.
				if (CreationInfo.Capabilities.AreShadowsAvailable && viewProperties.AreShadowsEnabled && !lowGpuMemoryConsumingMode)
				{
					SceneGraph.Settings.Shadows = true; 
					SceneGraph.Settings.ShadowsDensity = viewProperties.ShadowsDensity;
				}
				else
				{
					SceneGraph.Settings.Shadows = false;
				}

				// GlobalHighlight is a percentage: 40 gives an ambient of 0.4 on each color
				// channel with alpha 1.
				float hightlight = viewProperties.GlobalHighlight / 100f;

				SceneGraph.Settings.GlobalAmbient = new Float4(hightlight, hightlight, hightlight, 1);
				ControlAdapter.SceneDebugger.Enabled = viewProperties.ShowDebugInfo;

				SceneGraph.Settings.DrawColor = (viewProperties.FillMode & FillMode.Color) != 0;
				SceneGraph.Settings.DrawWireframe = (viewProperties.FillMode & FillMode.Wireframe) != 0;
				SceneGraph.Settings.DrawNormals = (viewProperties.FillMode & FillMode.Normals) != 0;

				// Both the GraySanitary and Color bits must be set; GraySanitary alone gives
				// false. Gray construction faces below follow the same rule.
				SceneGraph.Settings.DrawTransparentSanitary =
					(viewProperties.FillMode & (FillMode.GraySanitary | FillMode.Color)) ==
					(FillMode.GraySanitary | FillMode.Color);

				SceneGraph.Settings.SanitaryTransparensy = viewProperties.SanitaryTransparency;

				SceneGraph.Settings.DrawGrayConstructionFace = (viewProperties.FillMode &
				                                                (FillMode.GrayConstructionFace | FillMode.Color)) ==
				                                               (FillMode.GrayConstructionFace | FillMode.Color);

				// StereoMode is written only when stereo is on, so None keeps the previous mode
				// while disabling stereo. Unknown values throw.
				switch (viewProperties.StereoscopicMode)
				{
					case StereoscopicMode.None:
						ControlAdapter.Stereoscopic = false;
						break;
					case StereoscopicMode.Anaglyphic:
						ControlAdapter.Stereoscopic = true;
						ControlAdapter.StereoMode = StereoMode.Anaglyphic;
						break;
					case StereoscopicMode.SideBySide:
						ControlAdapter.Stereoscopic = true;
						ControlAdapter.StereoMode = StereoMode.SideBySide;
						break;
					case StereoscopicMode.Shutter:
						ControlAdapter.Stereoscopic = true;
						ControlAdapter.StereoMode = StereoMode.Shutter;
						break;
					case StereoscopicMode.TopAndBottom:
						ControlAdapter.Stereoscopic = true;
						ControlAdapter.StereoMode = StereoMode.TopAndBottom;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

				ControlAdapter.StereoDepthAmount = viewProperties.StereoDepthAmount;
				
				// The overlay label is created once, added back if it is missing from the effects,
				// and removed and disposed when the mode turns off.
				if (lowGpuMemoryConsumingMode)
				{
					if (text == null)
					{
						text = new Text2D(
							SceneGraph,
							FrameworkStrings.LOW_GPU_MEMORY_CONSUMING_MODE_ENABLED,
							new Font("Arial", 10.0f, FontStyle.Regular),
							TextPosition.BottomLeft);
					}

					if (!SceneGraph.DrawingEffects.Contains(text))
					{
						SceneGraph.DrawingEffects.Add(text);
					}
				}
				else
				{
					if (text != null)
					{
						SceneGraph.DrawingEffects.Remove(text);
						text.Dispose();
						text = null;
					}
				}
		}
		finally
		{
			if (notEditing)
			{
				SceneGraph.EndEdit();
			}
		}
	}
	
	#endregion

	#region edit mode

	/// <summary>
	/// Opens a scene edit and puts the texture manager into deferred disposing mode. It must be
	/// paired with EndEdit, which closes the scene edit before leaving that mode.
	/// </summary>
	public void BeginEdit(bool significantChnages)
    {
        SceneGraph.BeginEdit(significantChnages);
        PritezaEngine.Instance.TextureManager.EnterDeferredResourcesDisposingMode();
    }

    public void EndEdit()
    {
        SceneGraph.EndEdit();
        PritezaEngine.Instance.TextureManager.ExitDeferredResourcesDisposingMode();
    }

    public void CalculatePickRay(int x, int y, int width, int height, out Float3 rayDirection, out Float3 rayOrigin)
    {
        SceneGraph.CalculatePickRay(x, y, width, height, out rayDirection, out rayOrigin);
    }

    /// <summary>
    /// When skipGuiObjects is true, the Gui effect kind is passed to the scene graph's Pick;
    /// otherwise null is passed. Each hit becomes a SceneIntersectHit in the order returned, with
    /// the polygon number cast to uint.
    /// </summary>
    public IList<IntersectHit> Pick(int x, int y, Float3 direction, Float3 origin, bool skipGuiObjects)
    {
        var effects = new[] { DrawingEffectKind.Gui };
        return ControlAdapter.SceneGraph.Pick (x, y, direction, origin, skipGuiObjects ? effects : null)
            .Select(hit=> new SceneIntersectHit(SceneGraph, hit.Effect, hit.ObjectID, (uint)hit.PolygonNumber, hit.U, hit.V, hit.Distance)).Cast<IntersectHit>().ToList();
    }
    #endregion

    /// <summary>
    /// Hides the matching objects, draws a frame, and blocks the calling thread for 20 ms. Then it
    /// restores each object's own earlier visibility and draws again, so objects that were already
    /// hidden stay hidden. IDs with no drawing object are ignored. Each visibility change uses its
    /// own edit, opened only when none is open, and closed before the DrawScene that follows.
    /// </summary>
    public void BlinkDrawingObjectsByIDs(IList<int> ids)
    {
        var objects = SceneGraph.DrawingObjects.Where(d => ids.Contains(d.ID)).ToList();
        var visibility = new bool[objects.Count];
        bool notEdittedYet = SceneGraph.IsEditing == false;
        try
        {
            if (notEdittedYet)
            {
                SceneGraph.BeginEdit(false);
            }

            for (int i = 0; i < objects.Count; ++i)
            {
                visibility[i] = objects[i].Visible;
                objects[i].Visible = false;
            }
        }
        finally
        {
            if (notEdittedYet)
            {
                SceneGraph.EndEdit();
            }
        }

        DrawScene();
        Thread.Sleep(20);

        try
        {
            if (notEdittedYet)
            {
                SceneGraph.BeginEdit(false);
            }

            for (int i = 0; i < objects.Count; ++i)
            {
                objects[i].Visible = visibility[i];
            }
        }
        finally
        {
            if (notEdittedYet)
            {
                SceneGraph.EndEdit();
            }
        }

        DrawScene();
    }


    #region image export

    /// <summary>
    /// Scene state is always restored afterwards, even on error or cancellation. Orthogonal cameras
    /// render in one pass. Perspective renders in one pass only if the bitmap fits the tile limit.
    /// For example, a texture limit of 4096 and a tile cap of 2048 give 2048, so a 3000-pixel-wide
    /// bitmap is tiled.
    /// </summary>
    public void FillBitmap(Bitmap bitmap, ProgressHandler progressHandler = null, int numberTaaRequestRefining = 0)
    {
        try
        {
            PrepareSceneForFillBitmapActions();
            var projectionType = SceneGraph.Camera.Projection;
            switch (projectionType)
            {
                case Scene.Camera.ProjectionType.Orthogonal:
                    FillBitmapOrthogonal(bitmap);
                    break;
                case Scene.Camera.ProjectionType.Perspective:
                {
                    int maxWidth = MaxSaveImageTileWidth.HasValue
                        ? Math.Min(MaxSaveImageTileWidth.Value, MaxTextureWidth)
                        : MaxTextureWidth;
                    int maxHeight = MaxSaveImageTileHeight.HasValue
                        ? Math.Min(MaxSaveImageTileHeight.Value, MaxTextureHeight)
                        : MaxTextureHeight;
                    if (bitmap.Width <= maxWidth && bitmap.Height <= maxHeight)
                        FillBitmapPerspective(bitmap, progressHandler);
                    else
                        FillBitmapOrthogonalByPieces(bitmap, maxWidth, maxHeight, progressHandler);
                }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        finally
        {
            RestoreSceneAfterFillBitmapActions();
        }
    }

    /// <summary>
    /// The progress handler gets exactly one step, taken in finally even when rendering fails.
    /// </summary>
    private void FillBitmapPerspective(Bitmap bitmap, ProgressHandler progressHandler)
    {
        try
        {
            progressHandler?.SetMaxValue(1);
            ControlAdapter.FillBitmap(bitmap);
        }
        finally
        {
            progressHandler?.PerformStep();
        }
    }

    /// <summary>
    /// Splits the bitmap into equal tiles no larger than the limits. Each tile is rendered with a
    /// projection zoomed by the part count and shifted to that tile, then drawn into the bitmap.
    /// Example: 5000×3000 with limits of 2048 gives 3×2 tiles of 1664×1500, covering 4992×3000, so
    /// the rightmost 8 columns stay as they were.
    /// </summary>
    private void FillBitmapOrthogonalByPieces(Bitmap bitmap, int maxWidth, int maxHeight,
        ProgressHandler progressHandler)
    {
        int width = bitmap.Width;
        int height = bitmap.Height;

        int actualWidth;
        double horizontalRealToMaxRatio = Math.Ceiling((double) width / maxWidth);
        int horizontalPartsNumber = (int) horizontalRealToMaxRatio;
        int childWidth = width / horizontalPartsNumber;

        int actualHeight;
        double verticalRealToMaxRatio = Math.Ceiling((double) height / maxHeight);
        int verticalPartsNumber = (int) verticalRealToMaxRatio;
        int childHeight = height / verticalPartsNumber;

        childWidth &= ~3; //clears last 2 bits, means rounding down to previous % 4 == 0 
        childHeight &= ~3;

        // Needed when a part is narrower than 4 pixels: a width of 3 in one part rounds down to 0
        // and becomes 1.
        if (childWidth < 1)
        {
            childWidth = 1;
        }

        if (childHeight < 1)
        {
            childHeight = 1;
        }

        actualWidth = childWidth * horizontalPartsNumber;
        actualHeight = childHeight * verticalPartsNumber;

        actualWidth &= ~3;
        actualHeight &= ~3;

        if (actualWidth < 1)
        {
            actualWidth = 1;
        }

        if (actualHeight < 1)
        {
            actualHeight = 1;
        }

        Graphics graphics = null;
        
        float initialAngleOfView = SceneGraph.Camera.AngleOfView;
        float initialAspectRatio = SceneGraph.Camera.AspectRatio;
        try
        {
            // When compensation is on, the angle of view is recomputed from the on-screen control
            // size to the export size using the second output of CalculateViewportAOV. The
            // original angle and aspect ratio are restored in finally.
            if (CompensateAovForFillBitmap)
            {
                Priteza.Geom3D.Camera.CalculateViewportAOV(new System.Drawing.Size((int) ControlAdapter.ControlSize.X, (int) ControlAdapter.ControlSize.Y), new System.Drawing.Size(actualWidth, actualHeight), initialAngleOfView, out _, out var calculatedPart);
                SceneGraph.Camera.AngleOfView = (float) calculatedPart;
            }

            SceneGraph.Camera.AspectRatio = (float) actualWidth / (float) actualHeight;
            // M11 and M22 are multiplied by the part counts so each tile shows 1/parts of the
            // view. In this row-vector perspective matrix, M31 and M32 multiply z, and after the
            // divide by w they become a constant screen offset, which selects the tile.
            Float4x4 projectionMatrix = SceneGraph.Camera.ProjectionMatrix;
            projectionMatrix.M11 *= horizontalPartsNumber;
            projectionMatrix.M22 *= verticalPartsNumber;
            projectionMatrix.M32 *= verticalPartsNumber;

            graphics = Graphics.FromImage(bitmap);
            progressHandler?.SetMaxValue(horizontalPartsNumber*verticalPartsNumber);
            for (int k = 0; k < horizontalPartsNumber; ++k)
            {
                // Cancellation is checked once per column. Returning leaves the bitmap partly
                // filled, and the camera is still restored.
                if (progressHandler != null && progressHandler.CheckCancelation())
                {
                    return;
                }

                // Horizontal offset for column k, in steps of 2 clip units (one full tile). With 3
                // columns the offsets are 2, 0 and −2, so column 0 shows the left third of the
                // view.
                projectionMatrix.M31 = horizontalPartsNumber - 1 - k*2.0f;
                for (int j = 0; j < verticalPartsNumber; ++j)
                {
                    // The vertical offset is added for this tile and subtracted afterwards, so M32
                    // is back at its base value for the next row. With 2 rows the offsets are −1
                    // and +1, so row 0 shows the top half.
                    float additionalHeight = -((verticalPartsNumber - 1 - j*2.0f));
                    projectionMatrix.M32 += additionalHeight;
                    try
                    {
                        Float4x4 view = SceneGraph.Camera.ViewMatrix;

                        // The camera is locked to the current view and the tile's projection for
                        // this render, and Unlock runs in finally for every tile.
                        SceneGraph.Camera.Lock(ref view, ref projectionMatrix);

                        // Each tile is rendered into its own childWidth×childHeight bitmap and
                        // drawn at column k times the tile width and row j times the tile height.
                        using (var bmp = new Bitmap(childWidth, childHeight))
                        {
                            ControlAdapter.FillBitmap(bmp);
                            graphics.DrawImage(bmp, k*childWidth, j*childHeight);
                        }

                        GC.Collect(GC.MaxGeneration);
                        GC.WaitForPendingFinalizers();

                        projectionMatrix.M32 -= additionalHeight;
                        if (progressHandler != null)
                            progressHandler.PerformStep();
                    }
                    finally
                    {
                        SceneGraph.Camera.Unlock();
                    }
                }
            }
        }
        finally
        {
            graphics?.Dispose();
            SceneGraph.Camera.AngleOfView = initialAngleOfView;
            SceneGraph.Camera.AspectRatio = initialAspectRatio;
        }
    }

    private void FillBitmapOrthogonal(Bitmap bitmap)
    {
        // Only the texture limits are checked here. The tile caps do not apply to orthogonal
        // export, and oversized bitmaps throw instead of being tiled.
        if (bitmap.Width > MaxTextureWidth || bitmap.Height > MaxTextureHeight)
        {
            throw new ArgumentException("Dimensions of image should be less or equal to maximum texture dimensions for orthogonal camera type.", nameof(bitmap));
        }
        ControlAdapter.FillBitmap(bitmap);
    }

    #region private helpers for FillBitmap
    /// <summary>
    /// Debugger and overlay states saved by PrepareSceneForFillBitmapActions for
    /// RestoreSceneAfterFillBitmapActions. FillBitmap always pairs the two through try/finally.
    /// </summary>
    private bool debugger;
    private bool debuggerTextWasVisible;

    /// <summary>
    /// Saves the debugger state and the overlay label's visibility, then hides the label and turns
    /// off on-screen rendering and the scene debugger until the restore step runs.
    /// </summary>
    private void PrepareSceneForFillBitmapActions()
    {
        debugger = ControlAdapter.SceneDebugger.Enabled;
        debuggerTextWasVisible = false;
        if (text != null)
        {
            debuggerTextWasVisible = text.Visible;
            text.Visible = false;
        }
        ControlAdapter.EnableRender = false;
        ControlAdapter.SceneDebugger.Enabled = false;
    }

    /// <summary>
    /// On-screen rendering is turned back on unconditionally rather than restored to an earlier
    /// value.
    /// </summary>
    private void RestoreSceneAfterFillBitmapActions()
    {
        ControlAdapter.EnableRender = true;
        ControlAdapter.SceneDebugger.Enabled = debugger;
        if (text != null)
        {
            text.Visible = debuggerTextWasVisible;
        }
    }
    #endregion
    #endregion
    public void AddReflectionProbe(ReflectionProbe reflectionProbe)
    {
    }

    public void RemoveAllReflectionsProbes()
    {
    }

    #region diagnostic control not implemented
    public IntPtr CreateDiagnosticsControl()
    {
        return IntPtr.Zero;
    }
    #endregion

    public AsyncTaskInfo[] GetAsyncTasksInfo()
    {
        return Array.Empty<AsyncTaskInfo>();
    }

    public bool IsOffscreenRenderMode { get; private set; }
    public string CameraViewProjectionInfoString { get; }

    #region not implemented
    public void EnterFastOperationMode(OffscreenFrameRefiningMode frameRefiningMode)
    {
    }

    public void ExitFastOperationMode()
    {
    }

    public void EnterOffscreenRenderMode(int viewWidth, int viewHeight,
        OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame)
    {
    }

    public void ExitOffscreenRenderMode()
    {
    }
    #endregion
    public void SampleAndLockExposure()
    {
    }

    public void UnlockExposure()
    {
    }


    public void PreInitializeResources()
    {
    }

    public void LogMessage(string message)
    {
    }

    public void DiscardRefining()
    {
    }

    public void EnterUltraFrameMode()
    {
    }

    public void ExitUltraFrameMode()
    {
    }

    public void RequestForExtraRefine()
    {
    }

    public void DisposeResources()
    {
    }

    /// <summary>
    /// Throws InvalidOperationException if the shared engine is already initialized, so it succeeds
    /// only once per engine lifetime.
    /// </summary>
    public static void InitiliazeEngine()
    {
        if (PritezaEngine.Instance.IsInitialized)
        {
            throw new InvalidOperationException();
        }

        PritezaEngine.Instance.Initialize();
    }

    /// <summary>
    /// Exits and then disposes the shared engine with no check, so it affects every instance that
    /// uses the engine.
    /// </summary>
    public static void ShutdownEngine()
    {
        PritezaEngine.Instance.Exit();
        PritezaEngine.Instance.Dispose();
    }

    /// <summary>
    /// Unregisters the adapter from the engine before disposing it, releases the overlay label, and
    /// removes this instance so its stored quality no longer counts in other instances'
    /// UpdateState.
    /// </summary>
    public void Dispose()
    {
        PritezaEngine.Instance.ControlAdapters.Remove(ControlAdapter);
        ControlAdapter.Dispose();
        if (text != null)
        {
            text.Dispose();
            text = null;
        }
        instances.Remove(this);
    }

    public static bool CheckAdvancedModeAvailable()
    {
        return false;
    }

    #region EffectsQualitySilent
    public void SetVisualizationEffectsQualitySilent (VisualizationEffectsQuality effectsQuality, bool storeOriginalQuality = false)
    {
    }

    public void RestoreOriginalVisualizationEffectsQualitySilent ()
    {
    }
    #endregion


    public void EnterEditMode (OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame)
    {
    }
}
