/*
 * Connects the scene data model to a real-time 3D exporter that the exporter factory allocates per
 * WinForms control; the Exporter property looks it up again on each access. Model objects and
 * lights are mirrored into exporter object groups and light elements, which are kept in two
 * dictionaries. View properties, rendering style, sun, sky and camera are pushed only when
 * something has changed: InvalidateState and InvalidateLights set flags, and painting runs
 * UpdateState and UpdateLights before the exporter draws. Picking casts a ray through the exporter
 * and maps the hits back to model objects, filtering them by type and geometry. Offscreen
 * rendering fills bitmaps with optional supersampling and drives panorama previews and six-face
 * cube panoramas; these change camera, quality, exposure and refining mode for the duration and
 * restore them in finally blocks.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using Priteza.Wrapper3D.Exceptions;
using Priteza.Wrapper3D.MaterialEditing;
using VeltaZa.Exporter.RnderingStyles;
using Region = Priteza.Datamodel.Regions.Region;

namespace VeltaZa.Exporter
{
    /// <summary>
    /// Implements the accepter overrides by forwarding each one to the exporter and recording what
    /// it created. IDisposable releases the exporter and detaches the control handlers.
    /// </summary>
    public class ViewAdapter : AbstractWrapperObjectAccepter, IImageProvider, IDisposable
    {
        public const int NUMBER_CUBE_SIDES = 6;

        #region RayTraycer
        private const int FSFX_TYPE_DIRLIGHT = 0;
        private const int FSFX_TYPE_SPOTLIGHT = 1;
        private const int FSFX_TYPE_OMNILIGHT = 2;
        private const int FSFX_TYPE_INDEXED_TEXTURE = 3;
        private const int FSFX_TYPE_ENVIRONMENT_MAP = 4;
        private const int FSFX_TYPE_SIERRA_LIGHT = 5;

        /// <summary>
        /// Per-pixel accumulator for GetBitmap's supersampling. The channels are int so that sums
        /// of several 0–255 samples do not wrap: four samples of 255 add up to 1020 before the
        /// division.
        /// </summary>
        private struct Argb
        {
            internal int A;
            internal int R;
            internal int G;
            internal int B;
        }
        #endregion

        /// <summary>
        /// Fixed at construction. It decides whether picking runs at all, whether geometry is
        /// registered with the material dependency manager, and whether rendering styles from the
        /// view properties are applied.
        /// </summary>
        private readonly ViewCapabilities m_Capabilities;
        private ProgressHandler progressHandler;

        /// <summary>
        /// Not cached: each access asks the factory for the exporter registered for Control. It
        /// returns null before Initialize and after Dispose, so members that dereference it without
        /// a check need an initialized adapter.
        /// </summary>
        public IRealTime3DExporter Exporter
        {
            get
            {
                if(!IsInitialized)
                    return null;
                return RealTime3DExportersFactory.Instance.GetExporter(Control);
            }
        }

        /// <summary>
        /// The getter reads straight from the control, so Control must already be set. Setting the
        /// value raises the control's BackColorChanged, which control_BackColorChanged forwards to
        /// the exporter.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return Control.BackColor;
            }
            set
            {
                if (Control != null)
                    Control.BackColor = value;
            }
        }

        public bool IsInitialized { get; private set; }

        private RenderingStyleBase m_Style;
        /// <summary>
        /// Swapping styles unapplies the old style before applying the new one. The new style's
        /// string is kept in oldStyleStr (an empty string for null) so UpdateState can tell whether
        /// the style requested by the view properties has changed.
        /// </summary>
        public RenderingStyleBase Style
        {
            get { return m_Style; }
            set
            {
                if (m_Style != null)
                    m_Style.UnApply();

                m_Style = value;

                if (m_Style != null)
                {
                    oldStyleStr = m_Style.ToString();
                    m_Style.Apply();
                }
                else
                {
                    oldStyleStr = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns an empty array rather than null when no exporter is available, so
        /// RenderingStyleBase.GetFromString always gets a list to search.
        /// </summary>
        public RenderingStyleBase[] RenderingStyles
        {
            get
            {
                if (Exporter != null)
                    return Exporter.RenderingStyles;

                return new RenderingStyleBase[0];
            }
        }

        private ViewProperties m_ViewProperties;
        /// <summary>
        /// Assigning a value that compares unequal to the current one calls OnPropertiesChanged,
        /// which marks the state for update. An equal value is ignored.
        /// </summary>
        public ViewProperties Properties
        {
            get { return m_ViewProperties; }
            set
            {
                if (m_ViewProperties != value)
                {
                    m_ViewProperties = value;
                    OnPropertiesChanged();
                }
            }
        }

        public Control Control { get; private set; }

        public bool UseLimitedMaxImageSize { get; set; }

        /// <summary>
        /// Capped at 1024 while UseLimitedMaxImageSize is set, which the constructor turns on. A
        /// texture limit of 16384 gives 1024, while a limit of 512 stays 512. Needs an initialized
        /// adapter because Exporter is dereferenced.
        /// </summary>
        public int MaxImageWidth
        {
            get
            {
                if (!UseLimitedMaxImageSize)
                    return Exporter.MaxTextureWidth;
                return Math.Min(Exporter.MaxTextureWidth, 1024);
            }
        }

        /// <summary>
        /// Applies the same cap as MaxImageWidth to the exporter's texture height.
        /// </summary>
        public int MaxImageHeight
        {
            get
            {
                if (!UseLimitedMaxImageSize)
                    return Exporter.MaxTextureHeight;
                return Math.Min(Exporter.MaxTextureHeight, 1024);
            }
        }

        private bool lowGpuMemoryConsumingMode;
        /// <summary>
        /// Forwarded to the exporter, then the state is invalidated, because UpdateState reads this
        /// flag too. While it is set, the requested rendering style is replaced by an empty style
        /// string.
        /// </summary>
        public bool LowGpuMemoryConsumingMode
        {
            get { return lowGpuMemoryConsumingMode; }
            set
            {
                lowGpuMemoryConsumingMode = value;
                Exporter.LowGpuMemoryConsumingMode = value;
                InvalidateState();
            }
        }

        /// <summary>
        /// Holds one exporter object group per model object. Besides the accepter overrides,
        /// picking, blinking and drawing-object ID lookups all resolve model objects through this
        /// map.
        /// </summary>
        protected Dictionary<AbstractChild, ObjectGroup> ObjectGroups = new Dictionary<AbstractChild, ObjectGroup>();
        /// <summary>
        /// Exported lights keyed by their source, covering both lights added directly and lights
        /// found inside object groups. GetLightByDrawingObjectId searches it linearly by drawing
        /// object ID.
        /// </summary>
        protected Dictionary<ICommonLightPropertiesProvider, ExportedLightElement> LightElements = new Dictionary<ICommonLightPropertiesProvider, ExportedLightElement>();
        /// <summary>
        /// Set by InvalidateState and cleared only at the end of a completed UpdateState. An
        /// exception midway therefore leaves the state to be pushed again on the next draw.
        /// </summary>
        private bool shouldUpdate = true;
        /// <summary>
        /// Starts true so the first UpdateLights runs AddStaticLights. It is cleared only after
        /// AddStaticLights returns.
        /// </summary>
        protected bool AreLightsDirty = true;

        /// <summary>
        /// Hash of the sun last sent by SetSun; a null sun hashes to 0. The value -1 forces the
        /// next SetSun to send again, and UpdateSorting puts it back to -1.
        /// </summary>
        private int lastSunHash = -1;
        private Sun lastSun = null;

        /// <summary>
        /// Last sky requested through SetSky. It is kept even when Sky.None was sent instead, so
        /// UpdateState can replay it later.
        /// </summary>
        private Sky lastSky = Sky.None;
        /// <summary>
        /// Combined sky-and-sun hash of the last sky sent. The value -1 forces the next SetSky to
        /// send.
        /// </summary>
        private int skyUpdateHash = -1;

        /// <summary>
        /// Camera pushed to the exporter by SetCamera. The bitmap and panorama methods change it in
        /// place and put the old values back afterwards.
        /// </summary>
        protected Camera ViewCamera = new Camera();

        /// <summary>
        /// Properties saved by EnterOffscreenRenderMode and handed back to the exporter by
        /// ExitOffscreenRenderMode.
        /// </summary>
        private ViewProperties lastProperties;
        /// <summary>
        /// Style string last applied through Style. UpdateState compares it with the currently
        /// requested string.
        /// </summary>
        private string oldStyleStr = string.Empty;

        /// <summary>
        /// True after EnterFastOperationMode until an exit call. While true, BeginOperationsBatch
        /// opens non-significant edits when the caller gives no preference.
        /// </summary>
        private bool lazyOperations;
        /// <summary>
        /// Re-entrancy guard for FillBitmap: while one fill is running, a nested call returns false
        /// at once.
        /// </summary>
        private bool m_SaveImage;

        /// <summary>
        /// Fed only when picking is supported. It maps materials to the objects whose geometry uses
        /// them.
        /// </summary>
        private readonly MaterialDependenciesManager m_MaterialDependenciesManager = new MaterialDependenciesManager();

        /// <summary>
        /// Subscribes to the system-closed event at once so the adapter can dispose itself when the
        /// application closes. The exporter is not created until Initialize.
        /// </summary>
        public ViewAdapter(ViewCapabilities capabilities)
        {
            m_Capabilities = capabilities;

            UseLimitedMaxImageSize = true;

            Priteza.Framework.Get.UIManager.SystemClosedEvent += manager_SystemClosedEvent;
        }

        /// <summary>
        /// Binds the adapter to a control; a second call throws. GetObjectsIdsByAssociatiation is
        /// handed to the factory as a callback so the exporter can resolve model objects to drawing
        /// object IDs.
        /// </summary>
        public void Initialize(Control control)
        {
            if (IsInitialized)
                throw new InvalidOperationException("Graphics has already been initialized.");

            Control = control;

            // Must come before the allocation and the tile settings below, because the Exporter
            // property returns null until IsInitialized is true.
            IsInitialized = true;
            RealTime3DExportersFactory.Instance.AllocateExporter(control, m_Capabilities, GetObjectsIdsByAssociatiation);
            // Paint and SizeChanged bind to different control_Paint overloads. Paint gets the
            // PaintEventArgs overload, which draws. SizeChanged's EventHandler only fits the
            // EventArgs overload, which resizes the viewport.
            control.Paint += control_Paint;
            control.BackColorChanged += control_BackColorChanged;
            control.SizeChanged += control_Paint;

            // Устанавливается по умолчанию на максимум, который может видеокарта или 2048*2048
            if (UseLimitedMaxImageSize)
            {
                Exporter.MaxSaveImageTileWidth = 2048;
                Exporter.MaxSaveImageTileHeight = 2048;

                // The checks run in order and each later match overwrites the earlier tile size. A
                // Ram value of 3000 gives 4096 and 10000 gives 8192, while on the Studio platform
                // every case ends at 2048.
                if (HardwareInfo.GetBestVideoController().Ram > 2048)
                {
                    Exporter.MaxSaveImageTileWidth = 4096;
                    Exporter.MaxSaveImageTileHeight = 4096;
                }

                if (HardwareInfo.GetBestVideoController().Ram > 8000)
                {
                    Exporter.MaxSaveImageTileWidth = 8192;
                    Exporter.MaxSaveImageTileHeight = 8192;
                }

                if (ApplicationPlatform.GetPlatform() == Platform.Studio)
                {
                    Exporter.MaxSaveImageTileWidth = 2048;
                    Exporter.MaxSaveImageTileHeight = 2048;
                }
            }

            // Marks the state dirty and invalidates the control so the first paint pushes the view
            // properties.
            InvalidateState();
        }

        /// <summary>
        /// Handles SizeChanged only (see Initialize), keeping the exporter viewport equal to the
        /// control's width and height.
        /// </summary>
        private void control_Paint(object sender, EventArgs e)
        {
            Exporter.UpdateViewportSize(Control.Width, Control.Height);
        }

        /// <summary>
        /// Converts the 0–255 channels to the 0–1 floats the exporter takes. For example, a red of
        /// 128 becomes about 0.502 and 255 becomes 1.0.
        /// </summary>
        private void control_BackColorChanged(object sender, EventArgs e)
        {
            var c = Control.BackColor;
            GalmeRel.Float4 clearColor = new GalmeRel.Float4(c.R / 255f, c.G / 255f, c.B / 255f, c.A / 255f);
            Exporter.UpdateBackgroundColor(clearColor);
        }

        #region IGuiObjectsFactory

        /// <summary>
        /// A group object is expanded into the children of all its subgroups; any other value is
        /// searched on its own. A child with its own object group contributes all its drawing
        /// object IDs, or only those using the given material. The result is an empty list when
        /// nothing matches.
        /// </summary>
        public IList<int> GetObjectsIdsByAssociatiation(object association, Material material = null)
        {
            var objGroup = association as GroupObject;
            IEnumerable<object> objectsToSearch;
            if (objGroup == null)
                objectsToSearch = new[] { association };
            else
                objectsToSearch = objGroup.GetAllSubgroupsChildren();

            var result = new List<int>();
            foreach (var child in objectsToSearch)
            {
                var objAssoc = child as AbstractChild;
                ObjectGroup objGr;
                if (objAssoc != null && ObjectGroups.TryGetValue(objAssoc, out objGr))
                {
                    result.AddRange(material == null ? objGr.GetAllDrawingObjectsIDs() : objGr.GetDrawingObjectsIDsByMaterial(material));
                }
                else
                {
                    // Fallback for values that are not keys of ObjectGroups. Every group is asked
                    // in turn with no material filter, so the cost grows with the number of
                    // groups.
                    List<int> ids = null;
                    foreach (var objGroup2 in ObjectGroups.Values)
                        if (objGroup2.TryGetDrawingObjectIDsByAssociatedObject(child, out ids))
                            result.AddRange(ids);
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Skips drawing while IsEditing reports true or an offscreen render is active, so ordinary
        /// repaints in those modes start no draw.
        /// </summary>
        private void control_Paint(object sender, PaintEventArgs e)
        {
            var isGrabberDraggingNow = Exporter.IsEditing == true;
            if (!isGrabberDraggingNow && !IsOffscreenRenderMode)
                DrawScene();
        }

        #region Public Methods

        /// <summary>
        /// While set, InvalidateState does nothing, not even marking shouldUpdate.
        /// </summary>
        bool suspended;
        public void SuspendInvalidate()
        {
            suspended = true;
        }

        /// <summary>
        /// Outside those two cases it marks the state dirty and, once initialized, invalidates the
        /// control. The next paint then calls DrawScene, which runs UpdateState.
        /// </summary>
        public void InvalidateState()
        {
            if (suspended || Updator.IsOffscreenDrawing)
                return;

            shouldUpdate = true;
            if(IsInitialized)
                Control.Invalidate();
        }

        /// <summary>
        /// Only clears the flag. Changes made while suspended are not flagged afterwards, so a
        /// caller that needs a redraw has to call InvalidateState.
        /// </summary>
        public void ResumeInvalidate()
        {
            suspended = false;
        }

        /// <summary>
        /// Returns at once when not initialized or when nothing changed since the last run. A style
        /// is taken from the properties only when styles are available and low-GPU-memory mode is
        /// off. A new style object is built only when the requested string differs from
        /// oldStyleStr.
        /// </summary>
        public virtual void UpdateState()
        {
            if (!IsInitialized || !shouldUpdate)
                return;

            if (RealTime3DExportersFactory.Instance.EngineType == RealTime3DEngines.EvdaNor)
            {
                // For EvdaNor the properties go first. Both hashes are then reset, so
                // SetSky(lastSky) sends the sky again even though it has not changed.
                Exporter.UpdateState(Properties);
                UpdateSorting();

                SetSky(lastSky);

                var styleStr = m_Capabilities.AreRenderingStylesAvailable && !LowGpuMemoryConsumingMode
                    ? Properties.RenderingStyle
                    : string.Empty;
                if (oldStyleStr != styleStr)
                    Style = RenderingStyleBase.GetFromString(styleStr, RenderingStyles);
            }
            else
            {
                // For other engines the style is applied before the properties are sent, and the
                // sky is not replayed.
                var curStyleStr = m_Capabilities.AreRenderingStylesAvailable && !LowGpuMemoryConsumingMode
                    ? Properties.RenderingStyle
                    : string.Empty;
                if (oldStyleStr != curStyleStr)
                    Style = RenderingStyleBase.GetFromString(curStyleStr, RenderingStyles);


                Exporter.UpdateState(Properties);
            }

            shouldUpdate = false;
        }

        /// <summary>
        /// Resets both change hashes to -1, so the next SetSun and SetSky calls send their values
        /// even when they are unchanged.
        /// </summary>
        private void UpdateSorting()
        {
            skyUpdateHash = -1;
            lastSunHash = -1;
        }

        /// <summary>
        /// Pushes the state at once instead of waiting for the next paint.
        /// </summary>
        internal void RefreshState()
        {
            InvalidateState();
            UpdateState();
        }

        /// <summary>
        /// True when the values differ by less than 1e-4: 0.50005f against 0.5 passes, 0.5002f does
        /// not.
        /// </summary>
        protected static bool IsApproximatelyEqual(float left, double right)
        {
            return Math.Abs(left - right) < 1e-4f;
        }

        /// <summary>
        /// Brings state and then lights up to date before drawing, so every invalidation since the
        /// last frame is applied. Does nothing before Initialize.
        /// </summary>
        public void DrawScene(bool waitUntilRendering = false)
        {
            if (!IsInitialized)
                return;

            UpdateState();
            UpdateLights();

            Exporter.DrawScene(waitUntilRendering);
        }

        /// <summary>
        /// draws the scene with the given effects quality
        /// </summary>
        /// <param name="effectsQuality"></param>
        /// <param name="maxNumberRefiningFrames">0 means infinite number of frames (used to remove all artifacts); for quick rendering best set to 32 frames</param>
        /// <param name="discardAterRefining">if true, discards the offscreen buffer after refining, so that can switch back to normal drawing</param>
        public void DrawScene(VisualizationEffectsQuality effectsQuality, int maxNumberRefiningFrames = 0, bool discardAterRefining = false)
        {
            if (!IsInitialized)
                return;

            // Unlike the other overload, this one runs neither UpdateState nor UpdateLights first;
            // the exporter draws with the state it already has.
            Exporter.DrawScene(effectsQuality, maxNumberRefiningFrames);
            if (discardAterRefining)
                Exporter.DiscardRefining();
        }

        /// <summary>
        /// The virtual key code is translated to a character. Both are handed to the exporter with
        /// the modifier flags, and the exporter's answer is returned as is.
        /// </summary>
        public bool ProcessKey(int keyCode, bool control, bool alt, bool shift)
        {
            char c = WinVirtualKeyConverter.Convert(keyCode);
            return Exporter.ProcessKeyPressed(keyCode, c, control, alt, shift);
        }

        #endregion

        /// <summary>
        /// Gathers the manager's objects into a new list. The list is empty when picking is
        /// unsupported, since the manager is then never fed.
        /// </summary>
        public IEnumerable<object> GetDependentObjectsForMaterial(Material material)
        {
            List<object> result = new List<object>();
            foreach (var o in m_MaterialDependenciesManager.GetDependentObjectsListFor(material))
                result.Add(o);

            return result;
        }

        #region Helpers

        /// <summary>
        /// Returns null instead of throwing for unknown keys; Contains and CheckVisibility rely on
        /// that.
        /// </summary>
        private ObjectGroup GetObjectGroup(AbstractChild key)
        {
            if (!ObjectGroups.ContainsKey(key))
                return null;
            return ObjectGroups[key];
        }

        /// <summary>
        /// Asks the object groups first. Only when that yields nothing and resolve is false is the
        /// exporter's GUI factory asked for a GUI object at the pick. Pick passes skipGuiObjects as
        /// resolve, so GUI objects are found only when they are not skipped.
        /// </summary>
        private object GetAssociatedObject(IntersectHit hit, bool resolve)
        {
            object obj;
            Material material;
            bool isFrontSideMaterial;
            ActualAssociatedData(hit.ObjectID, hit.PolygonNumber, out obj, out material, out isFrontSideMaterial);

            if (obj == null && !resolve)
                Exporter.GuiFactory.TryGetAssociatedObjectByPick(hit, out obj);

            return obj;
        }

        /// <summary>
        /// Asks the groups in dictionary order and stops at the first one that reports a parent.
        /// That group's material and side flag are returned with the parent.
        /// </summary>
        private void ActualAssociatedData(int hitObjectID, uint polygonNumber, out object parent, out Material material, out bool isFrontSideMaterial)
        {
            parent = null;
            material = null;
            isFrontSideMaterial = false;
            foreach (var obj in ObjectGroups.Values)
            {
                obj.GetAssociatedData(hitObjectID, polygonNumber, out parent, out material, out isFrontSideMaterial);

                if (parent != null)
                    return;
            }
        }

        #endregion

        public override bool Contains(AbstractChild key)
        {
            return GetObjectGroup(key) != null;
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return LightElements.ContainsKey(light);
        }

        /// <summary>
        /// Creates the exporter group with an identity transform and the association's current
        /// visibility. Adding an association that is already a key throws from Dictionary.Add.
        /// Lights embedded in the geometry are exported one by one, each with the drawing object
        /// that carries it.
        /// </summary>
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            var objGroup = Exporter.CreateObjectGroup(geometry, IdentityTransform.Instance, association, association.Visible);
            ObjectGroups.Add(association, objGroup);
            if (m_Capabilities.IsPickingSupported)
                m_MaterialDependenciesManager.ProcessObjectGroup(geometry, association);

            if (objGroup.MapObjectLightToDrawingObject.Count > 0)
            {
                foreach (var objectLightPair in objGroup.MapObjectLightToDrawingObject)
                {
                    AddLight(objectLightPair.Key, objectLightPair.Value);
                }
            }
        }

        /// <summary>
        /// The exporter may decline to create a light, and then nothing is recorded. Otherwise the
        /// entry is keyed by the exporter's Light reference, so the same source added twice throws
        /// from Dictionary.Add.
        /// </summary>
        private void AddLight(ObjectLight objectLight, int drawingObjectID)
        {
            var exportedLight = Exporter.CreateObjectLight(objectLight, drawingObjectID);
            if (exportedLight != null)
                LightElements.Add(exportedLight.Light, exportedLight);
        }

        /// <summary>
        /// Same steps as the overload without a transform, but the group starts with
        /// initialTransform instead of the identity.
        /// </summary>
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            var objGroup = Exporter.CreateObjectGroup(geometry, initialTransform, association, association.Visible);
            ObjectGroups.Add(association, objGroup);
            if (m_Capabilities.IsPickingSupported)
                m_MaterialDependenciesManager.ProcessObjectGroup(geometry, association);

            if (objGroup.MapObjectLightToDrawingObject.Count > 0)
            {
                foreach (var objectLightPair in objGroup.MapObjectLightToDrawingObject)
                {
                    AddLight(objectLightPair.Key, objectLightPair.Value);
                }
            }
        }

        [Obsolete("Better to use corresponding extension method.")]
        private static GalmeRel.Float4x4 float4x4FromITransform3D(ITransform3D initialTransform)
        {
            Matrix4D m = initialTransform.BuildMatrix();

            // Conjugates the matrix with quarter turns about X, carrying the model-space transform
            // into the engine's axis convention.
            m = Matrix4D.BuildRotationX(Math.PI / 2) * m * Matrix4D.BuildRotationX(-Math.PI / 2);

            // Only the upper 3×3 block and the translation row are copied. The last column is
            // forced to (0, 0, 0, 1), so any projective part of the source is dropped.
            return new GalmeRel.Float4x4
            {
                M11 = (float)m[0, 0],
                M12 = (float)m[0, 1],
                M13 = (float)m[0, 2],
                M14 = 0,

                M21 = (float)m[1, 0],
                M22 = (float)m[1, 1],
                M23 = (float)m[1, 2],
                M24 = 0,

                M31 = (float)m[2, 0],
                M32 = (float)m[2, 1],
                M33 = (float)m[2, 2],
                M34 = 0,

                M41 = (float)m[3, 0],
                M42 = (float)m[3, 1],
                M43 = (float)m[3, 2],
                M44 = 1,
            };
        }

        /// <summary>
        /// Removes the group from the exporter and the map, then removes each light the group
        /// carried, found by drawing object ID; RemoveLight invalidates the state each time.
        /// </summary>
        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
            var objectGroup = ObjectGroups[key];
            if (objectGroup == null)
                return;

            Exporter.RemoveObjectGroup(objectGroup);
            ObjectGroups.Remove(key);

            if (objectGroup.MapObjectLightToDrawingObject.Count > 0)
            {
                foreach (var pair in objectGroup.MapObjectLightToDrawingObject)
                {
                    var light = GetLightByDrawingObjectId(pair.Value);
                    if (light != null)
                    {
                        RemoveLight(light);
                    }
                }
            }
            else if (key is Object3D && (key as Object3D).GetLightMaterialObject3Ds().Count > 0)
            {
                // A group without embedded lights whose key is an Object3D with light-material
                // parts instead marks the lights dirty so the lighting is rebuilt.
                InvalidateLights();
            }
        }

        /// <summary>
        /// Returns false when the key maps to null or the visibility already matches; otherwise it
        /// returns true after the update.
        /// </summary>
        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
        {
            var oldObject = ObjectGroups[key];
            if (oldObject == null)
                return false;

            if (visible && oldObject.IsVisible)
                return false;

            if (!visible && !oldObject.IsVisible)
                return false;

            // Normal and reflection visibility are set together here, unlike in CheckVisibility,
            // which can keep reflections visible.
            oldObject.IsVisible = visible;
            oldObject.IsVisibleInReflection = visible;

            TransformableGeometryList transformableGeometries = null;

            // For a room object, each transformable geometry that has geometry gets the same
            // normal visibility through its own group. Their reflection visibility is left as it
            // was.
            RoomObject roomObj = key as RoomObject;
            if (roomObj != null)
            {
                transformableGeometries = roomObj.GetTransformableGeometries();
            }

            if (transformableGeometries != null && transformableGeometries.Count > 0)
            {
                foreach (var transformableGeometry in transformableGeometries)
                {
                    if (transformableGeometry.Geometry == null)
                    {
                        continue;
                    }

                    ObjectGroup group = ObjectGroups[transformableGeometry];
                    group.IsVisible = visible;
                }
            }

            return true;
        }


        /// <summary>
        /// Linear scan over all exported lights: the first element whose drawing object ID matches
        /// wins, and null is returned when none does.
        /// </summary>
        private ICommonLightPropertiesProvider GetLightByDrawingObjectId(int drawingObjectID)
        {
            foreach (var pair in LightElements)
            {
                if (pair.Value.DrawingObjectID == drawingObjectID)
                {
                    return pair.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Disabled lights and lights with zero or negative lumen output are neither exported nor
        /// recorded, so ContainsLight stays false for them. The same holds when the exporter
        /// returns null. Adding the same light twice throws from Dictionary.Add.
        /// </summary>
        public override void AddLight(ICommonLightPropertiesProvider light)
        {
            if (!light.IsEnabled || light.IntensityLumen <= 0)
                return;

            var exportedLight = Exporter.CreateLight(light);
            if (exportedLight == null)
                return;

            LightElements.Add(light, exportedLight);

            InvalidateState();
        }

        /// <summary>
        /// Returns false for unknown lights. Otherwise it removes the light from the exporter and
        /// the map and invalidates the state.
        /// </summary>
        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            ExportedLightElement exportedLight;
            if (!LightElements.TryGetValue(light, out exportedLight) || exportedLight == null)
                return false;

            Exporter.RemoveLight(exportedLight);
            LightElements.Remove(light);

            InvalidateState();
            return true;
        }

        /// <summary>
        /// Clears geometry only: entries in LightElements stay until RemoveAllLights is called.
        /// </summary>
        public override void RemoveAll()
        {
            foreach (var objectGroup in ObjectGroups.Values)
            {
                Exporter.RemoveObjectGroup(objectGroup);
            }

            ObjectGroups.Clear();
            m_MaterialDependenciesManager.ClearMapping();

            // The remembered sun and sky references are dropped, but their change hashes are kept.
            lastSky = null;
            lastSun = null;
        }

        /// <summary>
        /// Removes every exported light from the exporter and empties the map without invalidating
        /// the state.
        /// </summary>
        public override void RemoveAllLights()
        {
            foreach (var pair in LightElements)
            {
                Exporter.RemoveLight(pair.Value);
            }

            LightElements.Clear();
        }

        public override void RemoveUnusedResource()
        {
            Exporter.RemoveUnusedResource();
        }

        /// <summary>
        /// Syncs a group's visibility with its model object and returns true only when the
        /// visibility changed.
        /// </summary>
        public override bool CheckVisibility(AbstractChild child)
        {
            var objectGroup = GetObjectGroup(child);

            if (objectGroup == null || objectGroup.IsVisible == child.Visible)
                return false;

            objectGroup.IsVisible = child.Visible;
            // Hidden types listed in IsExtraInvisible stay visible in reflections. A hidden wall
            // gets IsVisible false and IsVisibleInReflection true, while a hidden object of any
            // unlisted type gets false for both.
            if (!objectGroup.IsVisible && IsExtraInvisible(child))
                objectGroup.IsVisibleInReflection = true;
            else
                objectGroup.IsVisibleInReflection = objectGroup.IsVisible;

            return true;
        }

        /// <summary>
        /// These types keep reflection visibility when hidden: walls and wall faces, construction
        /// faces, level and room ceilings, apertures, half apertures and rotatable geometry.
        /// </summary>
        private bool IsExtraInvisible(object child)
        {
            return child is WallFace || child is Wall || child is ConstructionFace || child is LevelCeil ||
                   child is RoomCeil || child is Aperture || child is HalfAperture || child is RotatableGeometry;
        }

        /// <summary>
        /// Stores the camera even before Initialize. The exporter only gets it when one exists;
        /// otherwise it gets the camera with a later SetCamera or bitmap call.
        /// </summary>
        public override void SetCamera(Camera camera)
        {
            ViewCamera = camera;
            Exporter?.SetCamera(ViewCamera);
        }

        /// <summary>
        /// Acts only when the sun's hash changes. The previous sun is removed, and the new one is
        /// added only if it is visible and its altitude is not negative; an altitude of -5 leaves
        /// no sun light.
        /// </summary>
        public override void SetSun(Sun sun)
        {
            int sunHash = sun != null ? sun.GetHashCode() : 0;

            if (sunHash != lastSunHash)
            {
                Exporter.RemoveSunLight(lastSun);

                lastSun = sun;

                if (lastSun != null && lastSun.Visible && lastSun.Altitude >= 0)
                    Exporter.AddSunLight(lastSun);

                lastSunHash = sunHash;
            }
        }

        public override void SetSky(Sky sky)
        {
            // On engines other than EvdaNor, a physical sky at Low effects quality is replaced by
            // Sky.None. Every other combination sends the sky itself.
            bool useSky = (Properties.EffectsQuality != VisualizationEffectsQuality.Low || !(sky is PhysicalSky));
            if (RealTime3DExportersFactory.Instance.EngineType == RealTime3DEngines.EvdaNor)
                useSky = true;
            int skyHash = (sky == null || !useSky) ? 0 : sky.GetHashCode();
            // Mixes in the sun's hash as (skyHash * 397) ^ sunHash, since * binds tighter than ^.
            // A sky hash of 10 and a sun hash of 3 give 3970 ^ 3 = 3969. A null or unused sky
            // counts as 0, so without a sun the result is 0.
            skyHash = skyHash * 397 ^ (lastSun?.GetHashCode() ?? 0);

            if (skyHash == skyUpdateHash)
                return;

            skyUpdateHash = skyHash;

            var sun = lastSun;

            // Without a sun, the sky is lit from straight down the engine's Y axis.
            var sunDirection = sun != null
                ? SunUtils.GetLightDirection(sun).ToGalmeRelFloat3RightUpForward()
                : new GalmeRel.Float3(0f, -1f, 0f);

            Exporter.SetSky(useSky ? sky : Sky.None, sunDirection);

            // Stores the requested sky rather than the one sent, so UpdateState's replay can
            // switch back to it once the quality allows.
            lastSky = sky;
        }

        /// <summary>
        /// The transform is converted to an engine matrix once. A Light key only moves its exported
        /// light. Any other key transforms every drawing object of its group inside an operations
        /// batch and moves the group's embedded lights along.
        /// </summary>
        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
            GalmeRel.Float4x4 transform = float4x4FromITransform3D(initialTransform.BuildMatrix());

            if (key is Light)
            {
                TransformLight((Light)key, transform);
                return;
            }

            // Only the call that actually opened the batch closes it. The finally block also runs
            // on the early return for an unknown key.
            bool hasBeenBatched = BeginOperationsBatch();
            try
            {

                if (!ObjectGroups.ContainsKey(key))
                    return;
                ObjectGroup objectGroup = ObjectGroups[key];

                foreach (int drawingObjectID in objectGroup.GetAllDrawingObjectsIDs())
                {
                    Exporter.TransformDrawingObjectByID(drawingObjectID, transform);

                    if (objectGroup.MapObjectLightToDrawingObject.Count > 0)
                    {
                        foreach (var pair in objectGroup.MapObjectLightToDrawingObject)
                        {
                            var drawingObjectLight = GetLightByDrawingObjectId(pair.Value);
                            if (drawingObjectLight != null)
                            {
                                var sourceLight = pair.Key;

                                // The lamp keeps the transform's rotation and scale but takes the
                                // transformed light location as its translation. With no rotation,
                                // a translation of (2, 0, 0) and a light at (1, 0, 0) in engine
                                // axes give a translation row of (3, 0, 0).
                                GalmeRel.Float3 newPosition =
                                    GalmeRel.Float3.TransformCoordinate(
                                        sourceLight.Location.ToGalmeRelFloat3RightUpForward(), transform);

                                var transformLamp = new GalmeRel.Float4x4(transform.M11, transform.M12, transform.M13, transform.M14,
                                            transform.M21, transform.M22, transform.M23, transform.M24,
                                            transform.M31, transform.M32, transform.M33, transform.M34,
                                            newPosition.X, newPosition.Y, newPosition.Z, transform.M44);

                                TransformLight(drawingObjectLight as Light, transformLamp);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (hasBeenBatched)
                    EndOperationsBatch();
            }
        }

        /// <summary>
        /// Ignores null lights, which come from the as cast, and lights that were never exported.
        /// </summary>
        private void TransformLight(Light light, GalmeRel.Float4x4 transform)
        {
            if (light == null)
                return;

            if (!LightElements.ContainsKey(light))
                return;

            var exportedLight = LightElements[light];
            Exporter.TransformLight(exportedLight, transform);
        }

        /// <summary>
        /// The three GUI element methods throw InvalidOperationException before Initialize, because
        /// the GUI factory belongs to the exporter.
        /// </summary>
        public void AddGuiElement(GuiElement guiElement)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("This method can be used for initialized view adapters only.");

            Exporter.GuiFactory.AddGuiElement(guiElement);
        }

        public void UpdateGuiElement(GuiElement guiElement)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("This method can be used for initialized view adapters only.");

            Exporter.GuiFactory.UpdateGuiElement(guiElement);
        }

        public bool RemoveGuiElement(GuiElement guiElement)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("This method can be used for initialized view adapters only.");

            return Exporter.GuiFactory.RemoveGuiElement(guiElement);
        }

        /// <summary>
        /// IsEditing has three states. Lights are rebuilt at once only when it is null; when it is
        /// true or false, the dirty flag waits for the next UpdateLights.
        /// </summary>
        public void InvalidateLights()
        {
            AreLightsDirty = true;
            if(Exporter.IsEditing == null)
                UpdateLights();
        }

        /// <summary>
        /// Rebuilds lights once per invalidation. The dirty flag is cleared only when
        /// AddStaticLights returns normally.
        /// </summary>
        public virtual void UpdateLights()
        {
            if(IsInitialized && AreLightsDirty)
            {
                // When the exporter reports IsEditing false, the rebuild is wrapped in a
                // significant edit. The finally block closes that edit even if AddStaticLights
                // throws.
                var lazyBatched = Exporter.IsEditing == false;
                try
                {
                    if (lazyBatched) Exporter.BeginEdit(true);

                    AddStaticLights();
                    AreLightsDirty = false;
                }
                finally
                {
                    if (lazyBatched) Exporter.EndEdit();
                }
            }
        }

        /// <summary>
        /// Extension point for subclasses that add lights not tied to object groups; the base class
        /// adds none.
        /// </summary>
        protected virtual void AddStaticLights()
        {
        }

        /// <summary>
        /// Returns the base's answer on whether a batch was opened, and only then starts an
        /// exporter edit.
        /// </summary>
        public override bool BeginOperationsBatch(bool? significantOperations = null)
        {
            bool result = base.BeginOperationsBatch();
            if (result)
            {
                // An explicit significantOperations value wins. Otherwise the edit is significant
                // except in fast operation mode.
                if (significantOperations != null)
                    Exporter.BeginEdit(significantOperations.Value);
                else
                    Exporter.BeginEdit(!lazyOperations);
            }

            return result;
        }

        /// <summary>
        /// Always ends an exporter edit, so it pairs with a BeginOperationsBatch call that returned
        /// true, as in TransformObjectGroupByKey.
        /// </summary>
        public override void EndOperationsBatch()
        {
            base.EndOperationsBatch();

            Exporter.EndEdit();
        }

        #region Events Handlers

        /// <summary>
        /// The base class only marks the state dirty; the new properties reach the exporter at the
        /// next UpdateState.
        /// </summary>
        protected virtual void OnPropertiesChanged()
        {
            InvalidateState();
        }

        #endregion

        #region Picking

        /// <summary>
        /// Builds a ray through pixel (x, y) of the control and returns the first hit that passes
        /// the filters. It returns null when there is no exporter, picking is unsupported or no hit
        /// qualifies.
        /// </summary>
        public object Pick(int x, int y, bool skipGuiObjects = true, ICollection<Type> expectedTypes = null, ICollection<Type> unxpectedTypes = null)
        {
            if (Exporter == null) return null;

            if (!m_Capabilities.IsPickingSupported)
                return null;

            GalmeRel.Float3 rayOrigin = default(GalmeRel.Float3), rayDirection = default(GalmeRel.Float3);
            Exporter.CalculatePickRay(x, y, Control.Width, Control.Height, out rayOrigin, out rayDirection);
            object pickedObject;
            IntersectHit hit;
            Pick(x, y, rayOrigin, rayDirection, skipGuiObjects, expectedTypes, unxpectedTypes, out pickedObject, out hit);

            return pickedObject;
        }

        /// <summary>
        /// Uses the same ray and filters as Pick but returns the hit's pick info; null when picking
        /// is unsupported or no hit qualifies.
        /// </summary>
        public PickInfo PickWithInfo(int x, int y, bool skipGuiObjects = true, ICollection<Type> expectedTypes = null, ICollection<Type> unexpectedTypes = null)
        {
            if (!m_Capabilities.IsPickingSupported)
                return null;
            GalmeRel.Float3 rayOrigin = default(GalmeRel.Float3), rayDirection = default(GalmeRel.Float3);
            Exporter.CalculatePickRay(x, y, Control.Width, Control.Height, out rayOrigin, out rayDirection);

            object pickedObject;
            IntersectHit hit;
            Pick(x, y, rayOrigin, rayDirection, skipGuiObjects, expectedTypes, unexpectedTypes, out pickedObject, out hit);

            return pickedObject != null ? hit.CreatePickInfo(pickedObject) : null;
        }

        public PickInfo PickWithInfo(Point3D rayOrigin, Vector3D rayDirection, ICollection<Type> expectedTypes = null, ICollection<Type> unexpectedTypes = null)
        {
            if (!m_Capabilities.IsPickingSupported)
                return null;

            GalmeRel.Float3 rd = rayDirection.ToGalmeRelFloat3RightUpForward(), ro = rayOrigin.ToGalmeRelFloat3RightUpForward();
            object pickedObject;
            IntersectHit hit;
            // As in the overload with the direction first, the direction goes in the rayOrigin slot
            // and the origin in the rayDirection slot of Pick, which hands them on to the
            // exporter's Pick (direction first).
            Pick(0, 0, rd, ro, true, expectedTypes, unexpectedTypes, out pickedObject, out hit);

            return pickedObject != null ? hit.CreatePickInfo(pickedObject) : null;
        }

        /// <summary>
        /// Pixel coordinates of -1 are passed, since the ray is given explicitly.
        /// </summary>
        public PickInfo PickWithInfo(Vector3D rayDirection, Point3D rayOrigin, bool skipGuiObjects = true, ICollection<Type> expectedTypes = null, ICollection<Type> unexpectedTypes = null)
        {
            if (!m_Capabilities.IsPickingSupported)
                return null;

            GalmeRel.Float3 rd = rayDirection.ToGalmeRelFloat3RightUpForward(),
                              ro = rayOrigin.ToGalmeRelFloat3RightUpForward();
            object pickedObject;
            IntersectHit hit;
            Pick(-1, -1, rd, ro, skipGuiObjects, expectedTypes, unexpectedTypes, out pickedObject, out hit);

            return pickedObject != null ? hit.CreatePickInfo(pickedObject) : null;
        }

        /// <summary>
        /// Picks with GUI objects skipped and no type filters, then asks the object groups again
        /// for the hit polygon's material and side. Returns null when picking is unsupported or
        /// nothing was hit.
        /// </summary>
        public Priteza.Datamodel.Priteza.Geom3D.PickInfoWithMaterial PickWithInfoAndMaterial(int x, int y, bool skipGuiObjects = true, ICollection<Type> expectedTypes = null, ICollection<Type> unexpectedTypes = null)
        {
            GalmeRel.Float3 rayOrigin = default(GalmeRel.Float3), rayDirection = default(GalmeRel.Float3);
            if (m_Capabilities.IsPickingSupported)
            {
                Exporter.CalculatePickRay(x, y, Control.Width, Control.Height, out rayOrigin, out rayDirection);
                object obj;
                IntersectHit hit;
                Pick(x, y, rayOrigin, rayDirection, true, null, null, out obj, out hit);
                if (hit != null)
                {
                    object associatedObj;
                    Material material;
                    bool isFront;
                    ActualAssociatedData(hit.ObjectID, hit.PolygonNumber, out associatedObj, out material, out isFront);

                    return new Priteza.Datamodel.Priteza.Geom3D.PickInfoWithMaterial(hit.CreatePickInfo(obj), material, isFront);
                }
            }
            return null;
        }

        /// <summary>
        /// After a successful pick, if the picked object has its own group with at least one
        /// drawing object, the exporter blinks all of them. The pick info is returned either way.
        /// </summary>
        public PickInfo PickAndBlinkObject(int x, int y)
        {
			if (!m_Capabilities.IsPickingSupported)
				return null;

            var pick = PickWithInfo(x, y);
            if (pick != null)
            {
                var dataChild = pick.PickObject as AbstractChild;
                ObjectGroup objGroup;
                if (dataChild != null && ObjectGroups.TryGetValue(dataChild, out objGroup))
                {
                    var drawingObjectsIDs = objGroup.GetAllDrawingObjectsIDs();
                    if (drawingObjectsIDs != null && drawingObjectsIDs.Count > 0)
                        Exporter.BlinkDrawingObjectsByIDs(drawingObjectsIDs);
                }
            }

            return pick;
        }

        /// <summary>
        /// Projects a model point to control pixels: view matrix, then projection with M44 forced
        /// to 1, then normalized coordinates to pixels.
        /// </summary>
        public Vector2D ProjectToOriginPlane(Point3D point3D)
        {
            GalmeRel.Float3 point = point3D.ToGalmeRelFloat3RightUpForward();
            var c_p_m = Exporter.CameraProjectionMatrix;
            c_p_m.M44 = 1;
            int w = Control.Width;
            int h = Control.Height;

            GalmeRel.Float3 t1 = point.TransformCoordinate(Exporter.CameraViewMatrix);
            GalmeRel.Float3 p = t1.TransformCoordinate(c_p_m);
            // Y is flipped because screen Y grows downward. For an 800×600 control, (0, 0) maps to
            // (400, 300) and (1, 1) to the top-right corner (800, 0).
            GalmeRel.Float2 scr = new GalmeRel.Float2(
                ((w / 2f) * (p.X + 1f)),
                (h - (h / 2f) * (p.Y + 1f)));

            return new Vector2D(scr.X, scr.Y);
        }

        /// <summary>
        /// Turns the exporter's ray back into the model's axis convention for callers that work
        /// with Point3D and Vector3D.
        /// </summary>
        public void CalculatePickRay(int x, int y, out Point3D rayOrigin, out Vector3D rayDirection)
        {
            GalmeRel.Float3 origin = default(GalmeRel.Float3);
            GalmeRel.Float3 direction = default(GalmeRel.Float3);
            // The exporter fills its first out argument with the direction and its second with the
            // origin.
            Exporter.CalculatePickRay(x, y, Control.Width, Control.Height, out direction, out origin);
            rayOrigin = origin.ToGeom3DPoint3DRightBackwardUp();
            rayDirection = direction.ToGeom3DVector3DRightBackwardUp();
        }

        /// <summary>
        /// Walks the exporter's hits in the order given and keeps the first one that passes every
        /// test; otherwise both outputs stay null. Any exception ends the search with nothing
        /// picked, since the outputs are set only right before the loop exits.
        /// </summary>
        private void Pick(int x, int y, GalmeRel.Float3 rayOrigin, GalmeRel.Float3 rayDirection, bool skipGuiObjects, ICollection<Type> expectedTypes, ICollection<Type> unxpectedTypes, out object pickedObject, out IntersectHit pickHit)
        {
            pickedObject = null;
            pickHit = null;
            bool side = false, hasGeometry = false;
            try
            {
                var hits = Exporter.Pick(x, y, rayOrigin, rayDirection, skipGuiObjects);

                foreach (var intersectHit in hits)
                {
                    // Hits closer than 10 units along the ray are ignored.
                    if (intersectHit.Distance < 10f)
                        continue;

                    var obj = GetAssociatedObject(intersectHit, skipGuiObjects);
                    if (obj == null)
                        continue;

                    var actualType = obj.GetType();

                    // An expected type matches either exactly or as a base class of the object's
                    // type. Unexpected types below match exactly only.
                    if (expectedTypes != null)
                    {
                        bool derivesFromExpected = false;
                        foreach (var type in expectedTypes)
                        {
                            if (actualType.IsSubclassOf(type))
                            {
                                derivesFromExpected = true;
                                break;
                            }
                        }

                        if (!expectedTypes.Contains(actualType) && !derivesFromExpected)
                        {
                            continue;
                        }
                    }

                    if (unxpectedTypes != null && unxpectedTypes.Contains(actualType))
                        continue;

                    // Because && binds tighter than ||, a hit passes when the geometry check
                    // returns false. It also passes when side is true and any listed condition
                    // holds: geometry present, one of the listed object kinds, a ceiling-connected
                    // region, or the front side picked from rayOrigin.
                    if (!intersectHit.CheckHitHasGeometry(out side, out hasGeometry) || side &&
                        (hasGeometry ||
                         obj is RoomObject || obj is Wall || obj is Mural || obj is RoofBevel ||
                         obj is RoofDormer || obj is Aperture || obj is Light || IsFlatRectGeometry(obj) ||
                         intersectHit.CheckFrontSidePicked(rayOrigin)))
                    {
                        // A region without a surface is skipped, and the search goes on to the
                        // next hit.
                        Region region = obj as Region;
                        if (region == null || region.Surface != null)
                        {
                            pickedObject = obj;
                            pickHit = intersectHit;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// True for a region, or a tile region's tiled region, whose surface construction uses a
        /// ceiling connector. Anything else gives false, including a missing surface or
        /// construction.
        /// </summary>
        private static bool IsFlatRectGeometry(object obj)
        {
            var region = obj as Region;
            if (region == null)
            {
                var tileRegion = obj as TileRegion;
                if (tileRegion != null)
                    region = tileRegion.TiledRegion;
                else
                    return false;
            }
            var construction = region.Surface != null ? region.Surface.Construction : null;
            return construction != null && construction.Connector is CeilingConnector;
        }

        #endregion

        #region Batcher support

        /// <summary>
        /// Puts the exporter in fast mode and makes later batches default to non-significant edits;
        /// ExitFastOperationMode reverses both.
        /// </summary>
        public void EnterFastOperationMode()
        {
            lazyOperations = true;
            Exporter.EnterFastOperationMode();
        }

        public void ExitFastOperationMode()
        {
            lazyOperations = false;
            Exporter.ExitFastOperationMode();
        }

        public void EnterEditMode()
        {
            Exporter.EnterEditMode();
        }

        public void ExitEditMode()
        {
            lazyOperations = false;
            Exporter.ExitFastOperationMode();
        }

        #endregion

        #region OffscreenRender support

        /// <summary>
        /// Reads the exporter directly, so it needs an initialized adapter.
        /// </summary>
        public bool IsOffscreenRenderMode { get { return Exporter.IsOffscreenRenderMode; } }

        /// <summary>
        /// Sends the properties with the new effects quality straight to the exporter. The
        /// Properties setter is bypassed, so no invalidation happens. ExitOffscreenRenderMode must
        /// follow to hand the saved properties back.
        /// </summary>
        public void EnterOffscreenRenderMode(int viewWidth, int viewHeight, VisualizationEffectsQuality effectsQuality, OffscreenFrameRefiningMode frameRefiningMode = OffscreenFrameRefiningMode.RefineEachFrame)
        {
            Exporter.EnterOffscreenRenderMode(viewWidth, viewHeight, frameRefiningMode);

            lastProperties = Properties;
            var properties = Properties;
            properties.EffectsQuality = effectsQuality;
            Exporter.UpdateState(properties);
        }

        /// <summary>
        /// Sends the properties saved on entry, not the current ones.
        /// </summary>
        public void ExitOffscreenRenderMode()
        {
            Exporter.ExitOffscreenRenderMode();
            Exporter.UpdateState(lastProperties);
        }

        /// <summary>
        /// Renders without supersampling and without progress reporting.
        /// </summary>
        public bool GetBitmap(int bmpWidth, int bmpHeight, out Bitmap bitmap)
        {
            return GetBitmap(bmpWidth, bmpHeight, 1, 1, null, out bitmap);
        }


        internal bool GetBitmapWithProgress(int bmpWidth, int bmpHeight, ProgressHandler progressHandler, out Bitmap bitmap)
        {
            return GetBitmap(bmpWidth, bmpHeight, 1, 1, progressHandler, out bitmap);
        }

        public bool GetBitmap(int bmpWidth, int bmpHeight, int aax, int aay, out Bitmap bitmap)
        {
            return GetBitmap(bmpWidth, bmpHeight, aax, aay, null, out bitmap);
        }

        /// <summary>
        /// Supersamples by rendering at aax × aay times the size and averaging back: 800×600 with
        /// aax = aay = 2 renders 1600×1200 and averages each 2×2 block into one pixel. A failed
        /// render returns false and leaves bitmap null.
        /// </summary>
        public unsafe bool GetBitmap(int bmpWidth, int bmpHeight, int aax, int aay, ProgressHandler progressHandler, out Bitmap bitmap, int numberTaaRequestRefining = 10)
        {
            bool result = false;

            bitmap = null;
            // Kept in a field because the full-render and tile-render helpers read it from there.
            this.progressHandler = progressHandler;
            var width = bmpWidth * aax;
            var height = bmpHeight * aay;

            // Sizes below 1, such as a width of 0, are raised to 1 so the Bitmap constructor gets
            // valid values.
            if (width < 1) width = 1;
            if (height < 1) height = 1;

            try
            {
                Bitmap unscaledBmp = new Bitmap(width, height);

                if (FillBitmap(unscaledBmp, numberTaaRequestRefining))
                {
                    var scale = aax * aay;
                    // With a factor of 1, the rendered bitmap itself is returned and not disposed.
                    if (scale == 1)
                    {
                        bitmap = unscaledBmp;
                        return true;
                    }
                    using (unscaledBmp)
                    {

                        bmpWidth = width / aax;
                        bmpHeight = height / aay;
                        bitmap = new Bitmap(bmpWidth, bmpHeight);

                        // One accumulator per output pixel of the current row, plus a byte buffer
                        // that holds the row in memory order.
                        Argb[] argbLine = new Argb[bmpWidth];
                        byte[] bytes = new byte[bmpWidth * 4];
                        using (FastAccessBitmapWrapper unscaledData = new FastAccessBitmapWrapper(unscaledBmp, false))
                        {
                            using (FastAccessBitmapWrapper rgbData = new FastAccessBitmapWrapper(bitmap, false))
                            {
                                byte* scan0 = (byte*)rgbData.Scan0;
                                byte* rgb = (byte*)rgbData.Scan0;

                                // Each output row sums aay source rows of aax samples per pixel
                                // into argbLine, then divides the sums and writes the row.
                                for (int y = 0; y < bmpHeight; ++y)
                                {
                                    for (int yy = 0; yy < aay; ++yy)
                                    {
                                        for (int x = 0; x < bmpWidth; ++x)
                                        {
                                            for (int xx = 0; xx < aax; ++xx)
                                            {
                                                int sampleY = y * aay + yy;
                                                int sampleX = x * aax + xx;

                                                Color sample = unscaledData.GetPixelColor(sampleX, sampleY);
                                                // Colour channels are summed, but alpha is
                                                // overwritten, so each output pixel takes the alpha
                                                // of its last sample.
                                                argbLine[x].A = sample.A;
                                                argbLine[x].R += sample.R;
                                                argbLine[x].G += sample.G;
                                                argbLine[x].B += sample.B;
                                            }
                                        }
                                    }

                                    // Writes B, G, R, A, the in-memory byte order of the 32-bit
                                    // ARGB format that new Bitmap(width, height) uses on
                                    // little-endian machines. For example, four red samples of
                                    // 200, 210, 220 and 230 sum to 860, and 860 / 4 = 215. The
                                    // colour sums are then zeroed for the next row.
                                    for (int i = 0; i < argbLine.Length; ++i)
                                    {
                                        bytes[i * 4] = (byte)((argbLine[i].B /= scale));
                                        bytes[i * 4 + 1] = (byte)((argbLine[i].G /= scale));
                                        bytes[i * 4 + 2] = (byte)((argbLine[i].R /= scale));
                                        bytes[i * 4 + 3] = (byte)(argbLine[i].A);

                                        argbLine[i].R = 0;
                                        argbLine[i].G = 0;
                                        argbLine[i].B = 0;
                                    }

                                    // Rows are addressed through Stride, because the padded row
                                    // length can differ from width × 4.
                                    rgb = scan0 + (y * rgbData.Stride);
                                    System.Runtime.InteropServices.Marshal.Copy(bytes, 0, new IntPtr(rgb), bytes.Length);
                                }
                            }
                        }

                        result = true;
                    }
                }
            }
            catch (ArgumentException ex)
            {
                // An ArgumentException, such as the one Bitmap throws for sizes it cannot
                // allocate, disposes any output already built and is rethrown as
                // ImageTooLargeException.
                if (bitmap != null)
                    bitmap.Dispose();
                throw new ImageTooLargeException(string.Format("Can't create image with dimension {0}*{1} is too large.", height, width), ex);
            }

            return result;
        }

        /// <summary>
        /// Fills the given Bitmap with the current rendering
        /// </summary>
        /// <returns>Whether the fill was successfull.</returns>
        public bool FillBitmap(Bitmap bitmap, int numberTAARequestRefining)
        {
            // Returns false when there is no bitmap, no camera, or another fill is already
            // running.
            if (bitmap == null || ViewCamera == null) return false;

            if (m_SaveImage) return false;

            int width = bitmap.Width;
            int height = bitmap.Height;
            Size originalControlSize = Control.Size;

            m_SaveImage = true;
            try
            {
                // Orthogonal cameras render in one pass. Perspective cameras go through
                // FillBitmapTileRender, which first fits the camera size to the bitmap.
                if (ViewCamera.Projection == Camera.ProjectionType.Orthogonal)
                    FillBitmapFullRender(bitmap, numberTAARequestRefining);
                else
                    FillBitmapTileRender(bitmap, height, width, numberTAARequestRefining);


                return true;
            }
            catch (Exception ex)
            {
                // Failures are reported and turned into false. The finally block restores the
                // control size if rendering changed it and releases the guard.
                ErrorManager.Report("ViewAdapter::FillBitmap()", ex);
                return false;
            }
            finally
            {
                if (Control.Size != originalControlSize)
                    Control.Size = originalControlSize;
                m_SaveImage = false;
            }
        }
        #endregion

        #region Photo Camera support

        /// <summary>
        /// With no quality given, the current effects quality is kept. Otherwise Low and Medium map
        /// to Low, High to Medium and Ultra to High, and offscreen mode starts at the given size.
        /// </summary>
        public void StartImageGeneration(int width, int height, RenderQuality? renderQuality = null)
        {
            var effectsQuality = Properties.EffectsQuality;
            if (renderQuality != null)
                switch (renderQuality)
                {
                    case RenderQuality.Low: effectsQuality = VisualizationEffectsQuality.Low; break;
                    case RenderQuality.Medium: effectsQuality = VisualizationEffectsQuality.Low; break;
                    case RenderQuality.High: effectsQuality = VisualizationEffectsQuality.Medium; break;
                    case RenderQuality.Ultra: effectsQuality = VisualizationEffectsQuality.High; break;
                    default: throw new NotImplementedException("unknown render quality");
                }

            EnterOffscreenRenderMode(width, height, effectsQuality);
        }

        public void FinishImageGeneration()
        {
            ExitOffscreenRenderMode();
        }

        #region Private helpers

        /// <summary>
        /// Follows DrawScene's update order, then the exporter renders into the bitmap, reporting
        /// to the stored progress handler.
        /// </summary>
        private void FillBitmapFullRender(Bitmap resultBitmap, int numberTAARequestRefining)
        {
            UpdateState();
            UpdateLights();
            Exporter.FillBitmap(resultBitmap, progressHandler, numberTAARequestRefining);
        }

        /// <summary>
        /// Temporarily resizes the camera to the bitmap's proportions via Util.ScaleBySize, sends
        /// the camera and renders. The finally block puts the original camera width and height
        /// back.
        /// </summary>
        private void FillBitmapTileRender(Bitmap resultBitmap, int height, int width, int numberTAARequestRefining)
        {
            float tempWidth = ViewCamera.Width;
            float tempHeight = ViewCamera.Height;
            try
            {
                var newSize = Util.ScaleBySize(new SizeF(width, height), new SizeF(ViewCamera.Width, ViewCamera.Height));
                ViewCamera.Width = newSize.Width;
                ViewCamera.Height = newSize.Height;
                Exporter.SetCamera(ViewCamera);
                UpdateState();
                UpdateLights();
                Exporter.FillBitmap(resultBitmap, progressHandler, numberTAARequestRefining);
            }
            finally
            {
                ViewCamera.Width = tempWidth;
                ViewCamera.Height = tempHeight;
            }
        }

        #endregion

        /// <summary>
        /// Renders one 90° view at the given tilt and pan with 2×2 supersampling. The offscreen
        /// size is doubled to match the render that GetBitmap makes. Returns false with a null
        /// result on failure.
        /// </summary>
        public bool GeneratePanoramaPreview(int width, int height, float cameraTilt, float cameraPan, float fov, RenderQuality? renderQuality, out Bitmap result)
        {
            if (width <= 0)
                throw new ArgumentException("Width should be greater than 0", "width");
            if (height <= 0)
                throw new ArgumentException("Height should be greater than 0", "height");

            result = null;

            VisualizationEffectsQuality? oldEffectsQuality = null;

            double oldTilt = ViewCamera.Tilt;
            double oldPan = ViewCamera.Pan;
            double oldAov = ViewCamera.AngleOfView;

            // Exposure is sampled from the current view and locked before the camera turns, and
            // frame refining is switched off. The finally block undoes both.
            Exporter.SampleAndLockExposure();

            var oldFrameRefiningMode = Exporter.OffscreenFrameRefiningMode;
            Exporter.OffscreenFrameRefiningMode = OffscreenFrameRefiningMode.DoNotRefine;
            StartImageGeneration(width * 2, height * 2, renderQuality);

            try
            {
                // EvdaNor renders the preview at Low quality, set through the Properties setter;
                // the old quality is put back in finally.
                if (RealTime3DExportersFactory.Instance.EngineType == RealTime3DEngines.EvdaNor)
                {
                    oldEffectsQuality = Properties.EffectsQuality;
                    var properties = Properties;
                    properties.EffectsQuality = VisualizationEffectsQuality.Low;
                    Properties = properties;
                }

                ViewCamera.Tilt = cameraTilt;
                ViewCamera.Pan = cameraPan;
                ViewCamera.AngleOfView = Math.PI / 2;
                Exporter.SetCamera(ViewCamera);

                // When GetBitmap fails, false is returned and result stays null.
                if (!GetBitmap(width, height, 2, 2, out result))
                    return false;
            }
            catch
            {
                if (result != null)
                {
                    result.Dispose();
                    result = null;
                }
                return false;
            }
            finally
            {
                // Leaves offscreen mode first, which hands back the properties saved on entry;
                // then the quality, camera, exposure and refining mode are restored.
                FinishImageGeneration();

                if (oldEffectsQuality != null)
                {
                    var properties = Properties;
                    properties.EffectsQuality = oldEffectsQuality.Value;
                    Properties = properties;
                }

                ViewCamera.Tilt = oldTilt;
                ViewCamera.Pan = oldPan;
                ViewCamera.AngleOfView = oldAov;
                Exporter.SetCamera(ViewCamera);
                Exporter.UnlockExposure();
                Exporter.OffscreenFrameRefiningMode = oldFrameRefiningMode;
            }

            return true;
        }

        /// <summary>
        /// Renders the six 90° cube faces into the out bitmaps, each with 2×2 supersampling. If any
        /// face fails, every face rendered so far is disposed and false is returned. Camera,
        /// quality, exposure, refining mode and AOV compensation are restored in finally.
        /// </summary>
        public bool GenerateCubicPanorama(int width, int height,
            out Bitmap nxBmp, out Bitmap pxBmp,
            out Bitmap nyBmp, out Bitmap pyBmp,
            out Bitmap nzBmp, out Bitmap pzBmp, ProgressHandler progressHandler = null, RenderQuality? renderQuality = null)
        {
            if (width <= 0)
                throw new ArgumentException("Width should be greater than 0", "width");
            if (height <= 0)
                throw new ArgumentException("Height should be greater than 0", "height");

            nxBmp = null;
            pxBmp = null;
            nyBmp = null;
            pyBmp = null;
            nzBmp = null;
            pzBmp = null;

            VisualizationEffectsQuality? oldEffectsQuality = null;

            double oldTilt = ViewCamera.Tilt;
            double oldPan = ViewCamera.Pan;
            double oldAov = ViewCamera.AngleOfView;
            double oldOffset = ViewCamera.Offset;

            double tilt, pan;

            // From lighting setup version 2 on, exposure is sampled with the camera at cube side 3
            // (tilt -π/2, no pan offset). The original camera is then put back, and one frame is
            // drawn and waited for before offscreen mode starts.
            if (Properties.LightingSetupVersion >= 2)
            {
                // more robust method
                GetTiltAndPanByCubeSideIndex(3, out tilt, out pan);

                ViewCamera.Tilt = tilt;
                ViewCamera.Pan = pan;
                Exporter.SetCamera(ViewCamera);
                Exporter.SampleAndLockExposure();

                ViewCamera.Tilt = oldTilt;
                ViewCamera.Pan = oldPan;
                ViewCamera.AngleOfView = oldAov;
                ViewCamera.Offset = oldOffset;
                Exporter.SetCamera(ViewCamera);
                Exporter.DrawScene(true);
            }
            else
            {
                // old method with wrong results
                Exporter.SampleAndLockExposure();
            }

            var oldFrameRefiningMode = Exporter.OffscreenFrameRefiningMode;
            Exporter.OffscreenFrameRefiningMode = OffscreenFrameRefiningMode.DoNotRefine;
            StartImageGeneration(width * 2, height * 2, renderQuality);

            try
            {
                // AOV compensation for bitmap fills is off while the faces render and is turned
                // back on in finally.
                Exporter.CompensateAovForFillBitmap = false;
                if (RealTime3DExportersFactory.Instance.EngineType == RealTime3DEngines.EvdaNor)
                {
                    oldEffectsQuality = Properties.EffectsQuality;
                    var properties = Properties;
                    properties.EffectsQuality = VisualizationEffectsQuality.Low;
                    Properties = properties;
                }

                // A 90° angle of view with no offset lets the six faces meet at the cube edges.
                ViewCamera.AngleOfView = Math.PI / 2;
                ViewCamera.Offset = 0;

                progressHandler?.SetMaxValue(6);
                for (int cubeSideIndex = 0; cubeSideIndex < 6; cubeSideIndex++)
                {
                    // oldPan is added to every face's pan, so the cube turns with the user's
                    // heading while the tilts stay absolute.
                    GetTiltAndPanByCubeSideIndex(cubeSideIndex, out tilt, out pan, oldPan);
                    ViewCamera.Tilt = tilt;
                    ViewCamera.Pan = pan;
                    Exporter.SetCamera(ViewCamera);

                    Bitmap curBmp;
                    // A failed face throws, so the catch disposes the faces made so far.
                    if (!GetBitmap(width, height, 2, 2, out curBmp))
                        throw new InvalidOperationException("Cube face rendering failed.");

                    switch (cubeSideIndex)
                    {
                        case 0:
                            pxBmp = curBmp;
                            break;
                        case 1:
                            nxBmp = curBmp;
                            break;
                        case 2:
                            pyBmp = curBmp;
                            break;
                        case 3:
                            nyBmp = curBmp;
                            break;
                        case 4:
                            pzBmp = curBmp;
                            break;
                        case 5:
                            nzBmp = curBmp;
                            break;
                    }

                    progressHandler?.PerformStep();
                }
            }
            catch
            {
                if (nxBmp != null)
                {
                    nxBmp.Dispose();
                    nxBmp = null;
                }
                if (pxBmp != null)
                {
                    pxBmp.Dispose();
                    pxBmp = null;
                }

                if (nyBmp != null)
                {
                    nyBmp.Dispose();
                    nyBmp = null;
                }
                if (pyBmp != null)
                {
                    pyBmp.Dispose();
                    pyBmp = null;
                }

                if (nzBmp != null)
                {
                    nzBmp.Dispose();
                    nzBmp = null;
                }
                if (pzBmp != null)
                {
                    pzBmp.Dispose();
                    pzBmp = null;
                }

                return false;
            }
            finally
            {
                FinishImageGeneration();

                if (oldEffectsQuality != null)
                {
                    var properties = Properties;
                    properties.EffectsQuality = oldEffectsQuality.Value;
                    Properties = properties;
                }

                ViewCamera.Tilt = oldTilt;
                ViewCamera.Pan = oldPan;
                ViewCamera.AngleOfView = oldAov;
                ViewCamera.Offset = oldOffset;
                Exporter.SetCamera(ViewCamera);
                Exporter.CompensateAovForFillBitmap = true;
                Exporter.UnlockExposure();
                Exporter.OffscreenFrameRefiningMode = oldFrameRefiningMode;
            }

            return true;
        }

        /// <summary>
        /// Cube-side angles with no pan offset, as used for exposure sampling.
        /// </summary>
        private static void GetTiltAndPanByCubeSideIndex(int cubeSideIndex, out double tilt, out double pan)
        {
            GetTiltAndPanByCubeSideIndex(cubeSideIndex, out tilt, out pan, 0);
        }

        /// <summary>
        /// Angles are in radians, and addPan shifts the pan of every face. For example, index 1
        /// with addPan 0.3 gives tilt 0 and pan -π/2 + 0.3 ≈ -1.2708. Indices 2 and 3 use tilt
        /// ±π/2, and indices outside 0–5 throw ArgumentOutOfRangeException.
        /// </summary>
        private static void GetTiltAndPanByCubeSideIndex(int cubeSideIndex, out double tilt, out double pan, double addPan)
        {
            switch (cubeSideIndex)
            {
                case 0: // (0|0), (0|90)
                    tilt = 0.000000f;
                    pan = ((Math.PI / 2) + addPan);
                    break;
                case 1: // (0|0), (0|-90)
                    tilt = 0.000000f;
                    pan = ((-Math.PI / 2) + addPan);
                    break;
                case 2: //(90|0), (0|180)
                    tilt = (Math.PI / 2);
                    pan = 0.000000 + addPan;
                    break;
                case 3: //(-90|0), (0|180)
                    tilt = (-Math.PI / 2);
                    pan = 0.000000 + addPan;
                    break;
                case 4: //(0|0), (0|0)
                    tilt = 0.000000f;
                    pan = 0.000000f + addPan;
                    break;
                case 5: //(0|0), 180, 0)
                    tilt = 0.000000f;
                    pan = ((Math.PI) + addPan);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// False when the exporter is null or does not implement IOpenVRExporter.
        /// </summary>
        public bool IsOpenVRRunning
        {
            get
            {
                var openVrExporter = Exporter as IOpenVRExporter;
                return openVrExporter?.IsOpenVRRunning == true;
            }
        }

        /// <summary>
        /// This call and the other OpenVR calls do nothing when the exporter is not an
        /// IOpenVRExporter.
        /// </summary>
        public void RunOpenVR()
        {
            (Exporter as IOpenVRExporter)?.RunOpenVR();
        }

        /// <summary>
        /// Needs an initialized adapter, since the string comes straight from the exporter.
        /// </summary>
        public string GetViewProjectionInfoString()
        {
            return Exporter.CameraViewProjectionInfoString;
        }

        public void ShutdownOpenVR()
        {
            (Exporter as IOpenVRExporter)?.ShutdownOpenVR();
        }

        public void UpdateOpenVR()
        {
            (Exporter as IOpenVRExporter)?.SyncOpenVRWithSettings();
        }

        #endregion

        /// <summary>
        /// Detaches the handlers, releases the control's exporter and clears IsInitialized, after
        /// which Exporter returns null. A second call does nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (IsInitialized)
            {
                Priteza.Framework.Get.UIManager.SystemClosedEvent -= manager_SystemClosedEvent;
                Control.Paint -= control_Paint;
                Control.BackColorChanged -= control_BackColorChanged;
                Control.SizeChanged -= control_Paint;
                RealTime3DExportersFactory.Instance.ReleaseExporter(Control);
                IsInitialized = false;
            }
        }

        /// <summary>
        /// Unsubscribes first so the handler runs once; Dispose then detaches the rest if the
        /// adapter is still initialized.
        /// </summary>
        private void manager_SystemClosedEvent()
        {
            Priteza.Framework.Get.UIManager.SystemClosedEvent -= manager_SystemClosedEvent;
            if (IsInitialized)
            {
                Dispose();
            }
        }
    }
}
