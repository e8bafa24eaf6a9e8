/*
 * Holds a scene's drawing objects, lights and drawing effects, and drives them through a device
 * lifecycle: construct, Initialize with a graphics device, OnLoadContent and OnUnloadContent, then
 * per frame OnUpdate followed by OnRender. OnUpdate applies queued scene changes through the
 * effects-generation bridge and rebuilds the view frustum from the camera. OnRender then draws
 * each effect kind in a fixed order against that frustum. Edits between BeginEdit and EndEdit are
 * queued or dropped according to IsEditing. Picking turns a screen point into a ray and collects
 * sorted hits from pickable effects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SlimDX.Direct3D9;
using VeltaZa.Core;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Scene.Culling;
using VeltaZa.Scene.UpdateManagment;
using VeltaZa.Tools;
using GalmeRel;

namespace VeltaZa.Scene
{
    public class SceneGraph
    {
        #region Variables

        /// <summary>
        /// Shared by all instances; each constructed scene takes the current value as its ID and
        /// advances it, so the first scene gets 0 and the next gets 1.
        /// </summary>
        static int s_idCounter = 0;
        /// <summary>
        /// Next ID handed out by CreateDrawingObject. Only RemoveAllDrawingObjects resets it to 0,
        /// so removing single objects leaves gaps that are not reused.
        /// </summary>
        int newDrawingObjectID; //number of drawing objects created
        //number of lights created
        int newLightID;

        readonly int m_id = s_idCounter++;

        /// <summary>
        /// Null until Initialize runs. OnRender reaches the Direct3D9 state through it, so
        /// Initialize must come first.
        /// </summary>
        GraphicsDeviceManager graphicsDeviceManager;
        readonly IEffectsGenerationBridge m_effectsGenerationBridge; 

        readonly ChangeObservableCollection<Light> lights;
        internal readonly ChangeObservableResourceCollection<DrawingObject> m_drawingObjects;

        /// <summary>
        /// These draw statistics are reset to zero at the start of each OnRender and exposed
        /// through the read-only properties below.
        /// </summary>
        internal int m_ActualDrawedObjects;
        internal int m_TotalDrawedObjects;
        internal int m_ActualDrawedPolygons;
        internal int m_TotalDrawedPolygons;
        Float2 dimensions;

        /// <summary>
        /// NotifyChange adds changes to this queue, and ProcessChanges drains it on the next
        /// OnUpdate or EndEdit.
        /// </summary>
        readonly ChangesCollection m_pendingChanges;

        #endregion

        #region Properties
        /// <summary>
        /// get a unique ID for this scene object
        /// </summary>
        public int ID
        {
            get { return m_id; }
        }
        public TextureManager TextureManager
        {
            get;
            private set;
        }
        public Camera Camera
        {
            get;
            private set;
        }
        public Settings.SceneSettings Settings
        {
            get;
            private set;
        }
        public DrawingEffectCollection DrawingEffects
        {
            get;
            private set;
        }
        public ReadOnlyCollection<Light> Lights
        {
            // Wraps the list in a new read-only view on each call, so callers cannot add or remove
            // lights through it.
            get { return lights.AsReadOnly(); }
        }
        public ReadOnlyCollection<DrawingObject> DrawingObjects
        {
            get { return this.m_drawingObjects.AsReadOnly(); }
        }
        public int ActualDrawedObjects
        {
            get { return this.m_ActualDrawedObjects; }
        }
        public int TotalDrawedObjects
        {
            get { return this.m_TotalDrawedObjects; }
        }
        public int ActualDrawedPolygons
        {
            get { return this.m_ActualDrawedPolygons; }
        }
        public int TotalDrawedPolygons
        {
            get { return this.m_TotalDrawedPolygons; }
        }
        public int NumberMirrorEffects
        {
            get;
            set;
        }
        public int NumberMirrors
        {
            get;
            set;
        }
        public Float2 Dimensions
        {
            get
            {
                return dimensions;
            }
            set
            {
                dimensions = value;
                // Keeps the camera aspect ratio in step with the size: 1280 by 720 gives 1280 /
                // 720 ≈ 1.78. A zero Y is float division, so it yields infinity or NaN rather than
                // an exception.
                Camera.AspectRatio = dimensions.X / dimensions.Y;
            }
        }
        public bool ShowGui
        {
            get;
            set;
        }
        /// <summary>
        /// Has three states: false when not editing, true during a significant edit, and null
        /// during a non-significant edit. NotifyChange drops changes only in the null state.
        /// </summary>
        public bool? IsEditing
        {
            get;
            private set;
        }

        public EngineTime LastUpdateTime
        {
            get;
            set;
        }

        public ViewFrustum LastFrustum
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the collections, the effects and the camera before any device exists. IsEditing
        /// starts false, so changes are queued from the start, and ShowGui starts true.
        /// </summary>
        internal SceneGraph(TextureManager textureManager, IEffectsGenerationBridge effectsGenerationBridge)
        {
            TextureManager = textureManager;
            m_effectsGenerationBridge = effectsGenerationBridge;

            //settings
            this.Settings = new Settings.SceneSettings(this);

            //camera
            this.Camera = new Camera();

            //set vars
            newDrawingObjectID = 0;
            newLightID = 0;

            //create lights list
            lights = new ChangeObservableCollection<Light>(this);
            //create drawingObject list
            m_drawingObjects = new ChangeObservableResourceCollection<DrawingObject>(this);
            //create drawing effects
            DrawingEffects = new DrawingEffectCollection(this);

            m_pendingChanges = new ChangesCollection();

            LastUpdateTime = new EngineTime();
            //flag to show we are not editing
            IsEditing = false;

            //for culling
            LastFrustum = new ViewFrustum();

            //show gui
            ShowGui = true;

        }

        /// <summary>
        /// Initializes scene graph resources
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            this.graphicsDeviceManager = graphicsDeviceManager;
            //set near and far planes, depending on the depth bits available for the zbuffer
            if (Util.GetDepthBits(this.graphicsDeviceManager.CurrentSettings.DepthStencilFormat) >= 24)
            {
                Camera.Near = 50f;
                Camera.Far = 1500000f;
            }
            else
            {
                Camera.Near = 300f;
                Camera.Far = 35000f;
            }
            // Reset to 1 here; the Dimensions setter later overwrites it with width / height.
            Camera.AspectRatio = (float)(1.0);

            this.Settings.Reflection = VeltaZa.Scene.Settings.Reflection.All;
            //initialize drawing objects
            m_drawingObjects.Initialize(this.graphicsDeviceManager);
            //initilize effects
            DrawingEffects.Initialize(this.graphicsDeviceManager);
        }

        #endregion

        #region Resources management
        /// <summary>
        /// Loads resources into memory
        /// </summary>
        public void OnLoadContent()
        {
            //load drawingObjects resources
            m_drawingObjects.OnLoadContent();
            //load drawing effects
            DrawingEffects.OnLoadContent();

        }

        /// <summary>
        /// Unloads resources from memory
        /// </summary>
        public void OnUnloadContent()
        {
            //unload drawingObjects resources
            m_drawingObjects.OnUnloadContent();
            //unload effects resources
            DrawingEffects.OnUnloadContent();
        }
        #endregion

        #region Update and Redraw

        public void OnUpdate(EngineTime engineTime)
        {
            LastUpdateTime = engineTime;
            // Queued changes are applied before the frustum is built, so the frame sees the edited
            // scene. This also runs while IsEditing is true, so changes from a significant edit
            // can be applied before EndEdit.
            ProcessChanges();
            Float4x4 viewMatrix = Camera.ViewMatrix;
            Float4x4 projectionMatrix = Camera.ProjectionMatrix;
            // OnRender culls against this frustum, so a camera moved after OnUpdate is not
            // reflected until the next update.
            LastFrustum.Init(ref viewMatrix, ref projectionMatrix);
            //sort services by order
            DrawingEffects.Sort();
            //update services
            DrawingEffects.OnUpdate(engineTime.ElapsedEngineTime);
        }

        public void OnRender()
        {
            m_TotalDrawedObjects = 0;
            m_ActualDrawedObjects = 0;
            m_TotalDrawedPolygons = 0;
            m_ActualDrawedPolygons = 0;

            // Refreshes the mirror counts from the current Middle effects before any pass runs.
            CalculateMirrorsNumber();

            //1-DrawingServices pass
            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Services);
            //2-Draw opaque pass
            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Opaque);
            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Pre);

            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Middle);

            //activate alpha blending
            Direct3D9Manager d3d9 = graphicsDeviceManager.Direct3D9;
            d3d9.AlphaBlendEnable = true;
            // Source-over blending: result = src × srcAlpha + dst × (1 − srcAlpha). For example,
            // alpha 0.25 keeps 75% of what the earlier passes drew.
            d3d9.SourceBlend = Blend.SourceAlpha;
            d3d9.DestinationBlend = Blend.InverseSourceAlpha;
            //3-Draw alpha pass
            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Transparent);
            //Dynamic
            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Dynamic);

            //disable alpha blending
            d3d9.AlphaBlendEnable = false;
            // The post-process pass runs with no depth-stencil surface bound. If ShowGui is false,
            // OnRender returns with it still unbound.
            d3d9.Device.DepthStencilSurface = null;
            //Post process pass
            DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Post);

            if (ShowGui)
            {
                //gui draw pass
                //activate alpha blending
                d3d9.AlphaBlendEnable = true;
                //enable z buffer back
                d3d9.Device.DepthStencilSurface = graphicsDeviceManager.Direct3D9.ZBuffer;
                // The GUI pass restores the device's ZBuffer before drawing and leaves it bound
                // afterwards.
                DrawingEffects.OnRender(LastFrustum, DrawingEffectKind.Gui);
                //disable alpha blending
                d3d9.AlphaBlendEnable = false;
            }
        }

        /// <summary>
        /// Scans only effects of kind Middle in the First drawing order. Each MirrorEffect among
        /// them adds 1 to NumberMirrorEffects and its NumberMirrorsTotal to NumberMirrors; for
        /// example, two mirror effects with 3 and 1 mirrors give 2 and 4.
        /// </summary>
        void CalculateMirrorsNumber()
        {
            int numberMirrors = 0;
            int numberMirrorsTotal = 0;
            foreach (var effect in DrawingEffects.GetEffects(DrawingEffectKind.Middle, DrawingOrderType.First))
            {
                if (effect is MirrorEffect)
                {
                    numberMirrors++;
                    numberMirrorsTotal += ((MirrorEffect)effect).NumberMirrorsTotal;
                }
            }

            NumberMirrorEffects = numberMirrors;
            NumberMirrors = numberMirrorsTotal;
        }

        #endregion

        #region Lights and DrawingObjects management

        /// <summary>
        /// Create a drawing object
        /// </summary>
        public DrawingObject CreateDrawingObject(DrawingObjectType type)
        {
            // IDs come from the scene's counter, so they are unique until RemoveAllDrawingObjects
            // resets it. The object is added to the collection before the bridge assigns its
            // effect.
            var dr = new DrawingObject(this) { ID = newDrawingObjectID++, Type = type};
            m_drawingObjects.Add(dr);
            m_effectsGenerationBridge.SetEffect(dr);
            return dr;
        }
        /// <summary>
        /// Create a directional light
        /// </summary>
        public DirectionalLight CreateDirectionalLight()
        {
            // All three light kinds share newLightID, so a directional, a point and a spot light
            // created in turn get 0, 1 and 2.
            DirectionalLight l = new DirectionalLight() { ID = newLightID++ };
            lights.Add(l);
            return l;
        }
        /// <summary>
        /// Create a point light
        /// </summary>
        public PointLight CreatePointLight()
        {
            PointLight l = new PointLight() { ID = newLightID++ };
            lights.Add(l);
            return l;
        }
        /// <summary>
        /// Create a spot light
        /// </summary>
        public SpotLight CreateSpotLight()
        {
            SpotLight l = new SpotLight() { ID = newLightID++ };
            lights.Add(l);
            return l;
        }

        /// <summary>
        /// remove all lights from scene
        /// </summary>
        public void RemoveAllLights()
        {
            // Each light is disabled before the list is cleared, and then the ID counter restarts
            // at 0.
            foreach (var l in lights)
                l.Enabled = false;
            lights.Clear();
            newLightID = 0;
        }
        /// <summary>
        /// Remove a light from the scene
        /// </summary>
        public void RemoveLight(Light light)
        {
            // A null light is ignored, and removing a light does not rewind the ID counter.
            if (light != null)
            {
                lights.Remove(light);
            }
        }

        /// <summary>
        /// Remove drawing object from scene
        /// </summary>
        public void RemoveDrawingObject(int id)
        {
            // An unknown ID is ignored.
            DrawingObject dr = GetDrawingObjectByID(id);
            if (dr != null)
            {
                RemoveDrawingObject(dr);
            }
        }

        /// <summary>
        /// Remove drawing object from scene
        /// </summary>
        public void RemoveDrawingObject(DrawingObject dr)
        {
            //remove drawing from effects lookup table
            if (dr.Effect != null)
            {
                // The object is detached from its effect before it leaves the collection. dr must
                // not be null, because dr.Effect is read first.
                dr.Effect.RemoveDrawingObject(dr);
            }
            m_drawingObjects.Remove(dr);
        }

        /// <summary>
        /// remove all drawing objects from scene
        /// </summary>
        public void RemoveAllDrawingObjects()
        {
            // Removes index 0 repeatedly instead of enumerating, because RemoveDrawingObject
            // changes the collection. The loop ends only because each call shrinks it.
            while (m_drawingObjects.Count > 0)
            {
                RemoveDrawingObject(m_drawingObjects[0]);
            }
            newDrawingObjectID = 0;
        }

        #endregion

        #region Utils

        /// <summary>
        /// Merges the world-space bounding spheres of all objects, starting from the first one.
        /// With no objects it returns default(BoundingSphere).
        /// </summary>
        public BoundingSphere CalculateSceneBounds()
        {
            if (DrawingObjects.Count > 0)
            {
                BoundingSphere boundingSphere = DrawingObjects[0].GetBoundingSphereInWorldSpace(Camera);

                for (int i = 1; i < DrawingObjects.Count; i++)
                {
                    boundingSphere = BoundingSphere.Merge(boundingSphere, DrawingObjects[i].GetBoundingSphereInWorldSpace(Camera));
                }

                return boundingSphere;
            }
            return default(BoundingSphere);
        }

        /// <summary>
        /// get drawing object by ID
        /// </summary>
        public DrawingObject GetDrawingObjectByID(int id)
        {
            // Linear scan that returns the first object with that ID, or null if none has it.
            return m_drawingObjects.FirstOrDefault(dro => dro.ID == id);
        }

        /// <summary>
        /// get light by ID
        /// </summary>
        public Light GetLightByID(int id)
        {
            return lights.FirstOrDefault(light => light.ID == id);
        }

        /// <summary>
        /// Cleanups scene, removing everything from it
        /// </summary>
        public void Dispose()
        {
            // Objects are removed first, so each is detached from its effect before the effects
            // are cleared. Lights go last.
            RemoveAllDrawingObjects();
            DrawingEffects.Clear();
            RemoveAllLights();
        }

        public void NotifyChange(Change change)
        {
            const bool significantChanges = true;
            // The test reduces to IsEditing.HasValue. Changes are queued when IsEditing is false
            // or true and dropped while it is null, which is the state after BeginEdit(false).
            if (IsEditing.HasValue && (!IsEditing.GetValueOrDefault() || IsEditing.GetValueOrDefault() == significantChanges))
            {
                m_pendingChanges.Add(change);
            }
        }

        /// <summary>
        /// Allows scene graph editing that can cause full rebuilt of some effects
        /// </summary>
        public void BeginEdit(bool significantChnages)
        {
            // Sets true for a significant edit and null otherwise, so a non-significant edit
            // discards the changes notified during it.
            IsEditing = significantChnages ? true : (bool?)null;
        }

        /// <summary>
        /// Ends scene graph editing
        /// </summary>
        public void EndEdit()
        {
            // Queued changes are applied immediately instead of waiting for the next OnUpdate.
            IsEditing = false;
            
            ProcessChanges();
        }

        /// <summary>
        /// Proccess the queued changes on scene
        /// </summary>
        void ProcessChanges()
        {
            // Each change goes to the bridge in queue order, and then the queue is emptied.
            if (m_pendingChanges.Count > 0)
            {
                foreach (var c in m_pendingChanges)
                {
                    m_effectsGenerationBridge.ProcessChange(c);
                }
                m_pendingChanges.Clear();
            }
        }

        /// <summary>
        /// Evict non static textures above the limit
        /// </summary>
        public void EvictResources()
        {
            // Every object whose cube texture holder is not static has that holder removed from
            // the TextureManager. Static holders and objects without one are skipped, and no count
            // is checked here.
            foreach (var drawingObject in DrawingObjects)
            {
                if (drawingObject.CubeTextureHolder != null && !drawingObject.CubeTextureHolder.IsStatic)
                {
                    TextureManager.RemoveTexture(drawingObject.CubeTextureHolder);
                }
            }
        }

        private class HitsDistanceSorter : IComparer<IntersectHit>
        {
          /// <summary>
          /// The comparer holds no state, so one shared instance serves every sort.
          /// </summary>
          internal static readonly HitsDistanceSorter Instance = new HitsDistanceSorter();

          public int Compare(IntersectHit x, IntersectHit y)
          {
            // Ascending distance puts the nearest hit first.
            return x.Distance.CompareTo(y.Distance);
          }
        }

        #endregion

        /// <summary>
        /// Collects hits from every pickable effect whose Kind is not in skipKinds (null skips
        /// none), then sorts them nearest first. An empty list means nothing was hit.
        /// </summary>
        public IList<IntersectHit> Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, DrawingEffectKind[] skipKinds = null)
        {
          var result = new List<IntersectHit>();
          foreach (var effect in DrawingEffects)
          {
            if (!effect.IsPickable) continue;
            if (!(skipKinds == null || !skipKinds.Contains(effect.Kind))) continue;
            IEnumerable<IntersectHit> hits;
            if (!effect.Pick(x, y, rayDirection, rayOrigin, out hits)) continue;

            foreach (var hit in hits) result.Add(hit);
          }
          result.Sort(HitsDistanceSorter.Instance);
          return result;
        }

        public void CalculatePickRay(int x, int y, int screenWidth, int screenHeight, out Float3 pickRayDir, out Float3 pickRayOrig)
        {
          // Maps the pixel to normalized device coordinates, with y flipped because screen rows
          // grow downward. On an 800 by 600 screen, (400, 300) gives (0, 0, 1) and (0, 0) gives
          // (−1, 1, 1).
          pickRayDir = new Float3(2f * x / screenWidth - 1f, -(2f * y / screenHeight - 1f), 1f);
          Float4x4 a = Camera.ProjectionMatrix;
          // Clearing the fourth row and setting M44 to 1 leaves only the projection's scaling
          // part. Inverting that turns the screen direction back into view space.
          a.M41 = 0;
          a.M42 = 0;
          a.M43 = 0;
          a.M44 = 1;
          a.Invert();
          pickRayDir = Float3.TransformNormal(pickRayDir, a);
          Float4x4 viewMatrix = Camera.ViewMatrix;
          // The inverted view matrix takes the direction into world space, and its fourth row
          // holds the camera position used as the ray origin.
          viewMatrix.Invert();
          pickRayDir = Float3.TransformNormal(pickRayDir, viewMatrix);
          pickRayDir = pickRayDir.Normalize();
          pickRayOrig = new Float3(viewMatrix.M41, viewMatrix.M42, viewMatrix.M43);
          // The origin is moved forward along the ray by the near-plane distance, so the ray
          // starts at the near plane.
          pickRayOrig = pickRayOrig + pickRayDir * this.Camera.Near;
        }
    }

}
