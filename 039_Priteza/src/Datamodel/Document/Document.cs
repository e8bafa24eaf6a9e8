/*
 * Holds a whole project as one serializable object graph: the land area with its buildings, the
 * lights, sun and lighting modes, viewpoints, draft elements, material and part list data, output
 * settings and rendering setting streams. New documents get their defaults from Init, which builds
 * the lighting modes before the default light and the sun because both attach settings to a
 * lighting mode. Loading runs the serialization constructor, which also calls Init and then
 * overwrites most fields from stored entries, using defaults for entries that older files lack.
 * OnDeserializedMethod then upgrades lights, sun, ceiling height and viewpoints once the whole
 * graph exists, and GetObjectData writes the keys the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Document.PartList;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Document.Variations;
using System.IO;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Datamodel.ExternalManagment;
using System.Text.RegularExpressions;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Document
{
    /// <summary>
    /// Root object of a project, with custom ISerializable handling. Every key written in
    /// GetObjectData must be read under the same name in the protected constructor, or the value is
    /// lost on the next load.
    /// </summary>
    [Serializable()]
    public class Document : AbstractChild, IDisposable
    {        
        private string m_author;
        private DateTime m_creationDate;
        private DateTime m_modifiedDate;
        private string m_fileName;
        [NonSerialized] private string m_folderPath;

        /// <summary>
        /// Written by GetObjectData and read back by the serialization constructor; files without
        /// the entry load as false.
        /// </summary>
        private bool m_isReadOnly = false;// indika ifall dokumentet sparats undan som readonly
        [NonSerialized]
        public bool m_askSaveAs = false;// indika ifall dokumentet skall sparast som nytt dokument


        private LandArea m_landArea;
        private string m_description;
        private Sun m_sun;
        private LightCollection m_lights;
        private LightingMode m_currentLightingMode;

        /// <summary>
        /// Stored under the key m_isEnvironmentSyncronized, which is spelled differently from the
        /// field, so the writer and the reader must keep that spelling for existing files to load.
        /// </summary>
        private bool m_isEnvironmentSynchronized = true;
        
        /// <summary>
        /// Zero stands for unset. The getter replaces zero with GLOBAL_HIGHLIGHT_DEFAULT_VALUE on
        /// first read, and the setter turns an assigned zero into GLOBAL_HIGHLIGHT_MIN_VALUE.
        /// </summary>
        private double m_globalHighlight = 0;
        public const double GLOBAL_HIGHLIGHT_DEFAULT_VALUE = 10;
        public const double GLOBAL_HIGHLIGHT_MIN_VALUE = 1;
        

        /// <summary>
        /// Both start as NaN and stay NaN until assigned. The setters clamp only real numbers,
        /// because every comparison with NaN is false.
        /// </summary>
        private double m_globalIllumination = double.NaN;
        private double m_shadowDensity = double.NaN;
        private float m_exposureCorrection = 0f;
        public const int CURRENT_LIGHTING_SETUP_VERSION = 2;
        /// <summary>
        /// New documents start at the current setup version, which is 2. Loaded files that have no
        /// stored version read 0, so code can tell a document that predates this value from a
        /// current one.
        /// </summary>
        private int m_lightingSetupVersion = CURRENT_LIGHTING_SETUP_VERSION;

        // The SelectionBasketData is being discarded after loading them to projectSelectionBasketItems.
        private SelectionBasketData m_selectionBasketData;
        /// <summary>
        /// The field is readonly, but it is still assigned in the serialization constructor, which
        /// C# allows inside any constructor.
        /// </summary>
        private readonly SelectionBasketItems m_projectSelectionBasketItems = new SelectionBasketItems(SelectionBasket.ProjectBasketName, string.Empty, true);

        /// <summary>
        /// NaN means no height has been chosen yet. OnDeserializedMethod replaces NaN with the
        /// current level's height when a level exists.
        /// </summary>
        private double m_ceilingProjectionHeight = double.NaN;
        private DraftElementCollection m_draftElements;
        private AdditionalDocumentSettings m_additionalSettings;

        private readonly Camera m_camera = new Camera();
        /// <summary>
        /// Filled in Init by CreateAutoViewpoints. Slots are replaced in place by ClearViewpoints
        /// and ConvertOldViewpoints, so an index keeps pointing at the same slot.
        /// </summary>
        private readonly ViewpointCollection m_viewpoints = new ViewpointCollection(10);
        private List<LightContainer> m_lightContainers = new List<LightContainer>();
        private List<LightingMode> m_lightingModes = new List<LightingMode>();

        /// <summary>
        /// Keyed by AssociatedMode and stored as a whole by GetObjectData. Loaded files without the
        /// entry get an empty dictionary.
        /// </summary>
        private readonly Dictionary<AssociatedMode, List<LegendProperties>> m_outputLegendProperties = new Dictionary<AssociatedMode, List<LegendProperties>>();

        private readonly List<Underlay> m_underlayImages = new List<Underlay>();
        
        private string m_pictureHeaderText = string.Empty;
        private string m_pictureFooterText = string.Empty;

        /// <summary>
        /// Both collections can be swapped as a whole through SetMaterialPacketsDataExplicitely,
        /// which ignores a null argument.
        /// </summary>
        private MaterialPacketCollection m_customMaterialPackets = new MaterialPacketCollection();
        private MaterialPacketCollection m_materialPackets = new MaterialPacketCollection();
        public List<MaterialPartListDataInfo> HiddenMaterialPacketsData = new List<MaterialPartListDataInfo>();
        private TilePartListData m_tilePartListData = new TilePartListData();
        private SanitaryPartListData m_sanitaryPartListData = new SanitaryPartListData();

        /// <summary>
        /// Starts with the five default labels from CreateDefaultPageBottomFrameLabels. The same
        /// factory supplies the default when a loaded file lacks the entry.
        /// </summary>
        private List<IValuable> m_pageBottomFrameLabels = CreateDefaultPageBottomFrameLabels();

        /// <summary>
        /// The key pairs a work mode category with a view mode. SetGridProperties adds a Grid for a
        /// new pair and updates the origin and density of an existing one.
        /// </summary>
        private readonly Dictionary<KeyValuePair<int, int>, Grid> m_gridSettings = new Dictionary<KeyValuePair<int, int>, Grid>();
        /// <summary>
        /// Holds viewpoint type names followed by a number. ConvertOldViewpoints builds the same
        /// form of string to decide which converted viewpoint starts checked.
        /// </summary>
        private readonly List<string> m_checkedViewpoints = new List<string>();
        private readonly Dictionary<AssociatedMode, PlanPageNodeSettings> m_planPageNodeSettings = new Dictionary<AssociatedMode, PlanPageNodeSettings>();
        /// <summary>
        /// Stored under the key ProjectInfo. Loaded files without it get a fresh ProjectInfo.
        /// </summary>
        public ProjectInfo ProjectInfo { get; set; } = new ProjectInfo();

        //Set to false to fix the kitchen backsplash not being visible when rendered
        //Set to true to fix the rendering problem for kitchen bachsplash tiles
        public bool CreateKitchenBacksplashRegion = true;

        /// <summary>
        /// Marked NonSerialized, yet GetObjectData writes it explicitly and the serialization
        /// constructor reads it back. Because of that custom handling it is still stored with the
        /// document.
        /// </summary>
        [NonSerialized]
        private CustomerInfo m_customer = new CustomerInfo();

        /// <summary>
        /// Readonly and never reassigned. VariationsCount reads its RoomSnapshots to count
        /// variations.
        /// </summary>
        private readonly VariationsManager m_variationsManager = new VariationsManager();

        /// <summary>
        /// Builds a complete default document through Init. Loaded documents take the serialization
        /// constructor instead, which calls Init too.
        /// </summary>
        public Document()
        {
            Init();
        }

        /// <summary>
        /// Collects the document's direct children into one queue and passes it to the base
        /// overload: sun, current sky, land area, every light, each custom output page keyed in
        /// PlanPageNodeSettings, and every draft element.
        /// </summary>
        public void RemoveLostObjects()
        {
            var removalQueue = new List<AbstractChild> { Sun, Sky, LandArea };
            removalQueue.AddRange(Lights);
            removalQueue.AddRange(GetCustomOutputPages());
            removalQueue.AddRange(DraftElements);
            RemoveLostObjects(removalQueue);
        }

        /// <summary>
        /// Public wrapper around the base class's GetParentRemoverInternal, which returns the
        /// disposable.
        /// </summary>
        public IDisposable GetParentRemover()
        {
            return GetParentRemoverInternal();
        }

        /// <summary>
        /// The order is required. The land area and draft collection come first, then the lighting
        /// modes. CreateDefaultLights attaches settings for CurrentLightingMode, and CreateSun
        /// looks up the Daylight mode, so both fail or attach to nothing if the modes are not built
        /// yet.
        /// </summary>
        private void Init()
        {
            m_landArea = new LandArea(200, 200);
            m_landArea.SetParent(this);

            m_draftElements = new DraftElementCollection(this);
            m_additionalSettings = new AdditionalDocumentSettings();
            CreationDate = ModifiedDate = DateTime.Now;
            // Stamps new documents with the running VersionInfo.DocumentVersion. The serialization
            // constructor overwrites this with the version carried by the streaming context.
            DocumentVersion = VersionInfo.DocumentVersion;

            CreateDefaultLightingModes();
            CreateDefaultLights();
            CreateSun();
            CreateSky();
            CreateAutoViewpoints();

            // The default project variation has an empty name, null as its second argument, and
            // true as its third. VariationsCount counts it as one extra variation while its
            // IsDefault is true.
            CurrentProjectVariationInfo = new SnapshotInfo(string.Empty, null, true);
            
        }

        #region Properties 
        /// <summary>
        /// Casts Parent explicitly. A null parent gives null, and a parent of any other type throws
        /// InvalidCastException.
        /// </summary>
        public DocumentsOwner DocumentsOwner
        {
            get { return (DocumentsOwner)Parent; }
        }

        

        public string Author
        {
            get { return m_author; }
            set { m_author = value; }
        }

        public CustomerInfo CustomerInfo
        {
            get { return m_customer; }
            set { m_customer = value; }
        }

        public void SetCustomerInfo(CustomerInfo customerInfo)
        {
            m_customer = customerInfo;
        }

        public DateTime CreationDate
        {
            get { return m_creationDate; }
            set { m_creationDate = value; }
        }

        public DateTime ModifiedDate
        {
            get { return m_modifiedDate; }
            set { m_modifiedDate = value; }
        }

        public string FileName
        {
            set 
            {
                m_fileName = value;
            }
            get { return m_fileName; }
        }

        /// <summary>
        /// FolderPath to file
        /// </summary>
        public string FolderPath
        {
            get { return m_folderPath; }
            set { m_folderPath = value; }
        }

        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
            set { m_isReadOnly = value; }
        }

        public bool AskSaveAs
        {
            get { return m_askSaveAs; }
            set { m_askSaveAs = value; }
        }

        public LandArea LandArea
        {
            get { return m_landArea; }
        }

        public Building CurrentBuilding
        {
            get { return LandArea.Buildings.Current; }
        }

        /// <summary>
        /// Each Current property walks down the same chain: land area, current building, current
        /// level, then room, wall or dormer. It returns null as soon as one link is missing instead
        /// of throwing.
        /// </summary>
        public Level CurrentLevel
        {
            get
            {
                Building building = CurrentBuilding;
                if (building != null)
                    return building.Levels.Current;
                return null;
            }
        }

        public Room CurrentRoom
        {
            get
            {
                Level level = CurrentLevel;
                if (level == null)
                    return null;
                return level.Rooms.Current;
            }
        }

        public Mural CurrentMural
        {
            get
            {
                Room room = CurrentRoom;
                if (room == null)
                    return null;
                return room.CurrentMural;
            }
        }

        public HalfAperture CurrentHalfAperture
        {
            get
            {
                Room room = CurrentRoom;
                if (room == null)
                    return null;
                return room.CurrentHalfAperture;
            }
        }
        public RoofDormer CurrentRoofDormer
        {
            get
            {
                Level level = CurrentLevel;
                if (level == null)
                    return null;
                return level.CurrentRoofDormer;
            }
        }

        public Wall CurrentWall
        {
            get 
            {
                Level level = CurrentLevel;
                if ( level == null )
                    return null;
                return level.Walls.Current; 
            }
        }

        public DraftElement CurrentDraftElement
        {
            get { return this.DraftElements.Current; }
            set { this.DraftElements.Current = value; }
        }

        /// <summary>
        /// Returns null without a current room. Otherwise it returns whichever face the room marks
        /// as visible.
        /// </summary>
        public ConstructionFace CurrentVisibleFace
        {
            get
            {
                Room room = CurrentRoom;
                if (room == null)
                {
                    return null;
                }
                return room.CurrentVisibleFace;
            }
        }

        /// <summary>
        /// Reads CurrentRoom twice, and each read walks the full building and level chain again.
        /// </summary>
        public RoomCeil CurrentCeil
        {
            get
            {
                if (CurrentRoom == null)
                {
                    return null;
                }
                return CurrentRoom.Ceil;
            }
            
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public Camera Camera
        {
            get { return m_camera; }
        }

        public ViewpointCollection Viewpoints
        {
            get { return m_viewpoints; }
        }

        /// <summary>
        /// Blanks only user viewpoints, by putting Viewpoint.Empty into their slots. Auto
        /// viewpoints stay, and the count and indexes do not change.
        /// </summary>
        public void ClearViewpoints()
        {
            for (int i = 0; i < Viewpoints.Count; i++)
            {
                if (!(Viewpoints[i] is AutoViewpoint))
                    Viewpoints[i] = Viewpoint.Empty;
            }
        }

        public List<LightContainer> LightContainers
        {
            get
            {
                return m_lightContainers;
            }
        }

        /// <summary>
        /// Keeps the parent link consistent. The old sun is detached first, and the new sun is
        /// detached from any previous parent before it is attached to this document. Null clears
        /// the sun without attaching anything.
        /// </summary>
        public Sun Sun
        {
            get { return m_sun; }
            set
            {
                if (m_sun!=null && m_sun.Parent != null)
                    m_sun.SetParent(null);

                m_sun = value;

                if (m_sun!=null)
                {
                    if (m_sun.Parent != null)
                        m_sun.SetParent(null);

                    m_sun.SetParent(this);
                }
            }
        }

        /// <summary>
        /// The sky is not stored here but in the current lighting mode. Reads give Sky.None when
        /// there is no mode, and writes are dropped then.
        /// </summary>
        public Sky Sky
        {
            get 
            {
                if (CurrentLightingMode != null)
                    return CurrentLightingMode.Sky;
                return Sky.None;
            }
            set
            {
                if (CurrentLightingMode != null)
                    CurrentLightingMode.Sky = value;
            }
        }

        public LightCollection Lights
        {
            get { return m_lights; }
        }
       
        /// <summary>
        /// Replaces the light collection with a single auto-created light. That light gets one
        /// LightSettings for CurrentLightingMode, so the lighting modes must already exist.
        /// </summary>
        private void CreateDefaultLights()
        {
            m_lights = new LightCollection(this);
            m_lights.Add(new Light() { AutoSettings = true, AutoCreated = true });

            m_lights[0].LightSettings.Add(new LightSettings(CurrentLightingMode, m_lights[0]));
        }

        /// <summary>
        /// Creates the sun through the Sun property so it is parented to this document. It seeds
        /// one SunSettings for the Daylight mode, using the new sun's own azimuth, altitude, colour
        /// and brightness.
        /// </summary>
        private void CreateSun()
        {
            Sun = new Sun();
            Sun.Settings.Add(new SunSettings(LightingMode.GetLightMode(this,LightingModeTypes.Daylight), Sun.Azimuth, Sun.Altitude, Sun.Color, Sun.BrightnessMultiplier, true));
        }

        private void CreateSky()
        {
            // Goes through the Sky property, which writes into the current lighting mode, so the
            // new mode starts with Sky.None.
            Sky = Sky.None;
        }

        private void CreateAutoViewpoints()
        {
            m_viewpoints.AddRange(GetAllViewpoints());
        }

        /// <summary>
        /// Produces the full auto viewpoint set in a fixed order: the top view, the main views, the
        /// center, left, right, back and front views, then the secondary views.
        /// OnDeserializedMethod uses this list to add any viewpoint type a loaded file lacks.
        /// </summary>
        private List<Viewpoint> GetAllViewpoints()
        {
            List<Viewpoint> viewpoints = new List<Viewpoint>
                                             {
                                                 new TopViewpoint()
                                             };
            viewpoints.AddRange(AutoViewpointEx.GetMainViewPoints());
            viewpoints.Add(new CenterViewpoint());
            viewpoints.Add(new LeftViewpoint());
            viewpoints.Add(new RightViewpoint());
            viewpoints.Add(new BackViewpoint());
            viewpoints.Add(new FrontViewpoint());
            viewpoints.AddRange(AutoViewpointEx.GetSecondaryViewPoints());
            return viewpoints;
        }

        /// <summary>
        /// List of all LightingModes
        /// </summary>
        public List<LightingMode> LightingModes
        {
            get { return m_lightingModes; }
        }

        /// <summary>
        /// The currentLightingMode wich is set in the Environment tab
        /// </summary>
        public LightingMode CurrentLightingMode
        {
            get { return m_currentLightingMode; }
            set { m_currentLightingMode = value; }
        }


        public bool IsEnvironmentSynchronized
        {
            get { return m_isEnvironmentSynchronized; }
            set
            {
                m_isEnvironmentSynchronized = value;
            }
        }

        /// <summary>
        /// Nightlight is placed first and becomes the current mode. Daylight is second and is
        /// reached through LightingMode.GetLightMode.
        /// </summary>
        private void CreateDefaultLightingModes()
        {
            m_lightingModes = new LightingModeList()
                                  {
                                      new LightingMode(LightingModeTypes.Nightlight),
                                      new LightingMode(LightingModeTypes.Daylight)
                                  };

            CurrentLightingMode = m_lightingModes[0];
        }

        /// <summary>
        /// For example, assigning 0 stores 1, the minimum. Reading a fresh document, whose field is
        /// 0, stores and returns 10, the default.
        /// </summary>
        public double GlobalHighlight
        {
            set
            {
                m_globalHighlight = value == 0 ? GLOBAL_HIGHLIGHT_MIN_VALUE : value;
            }
            get
            {
                if (m_globalHighlight == 0)
                    m_globalHighlight = GLOBAL_HIGHLIGHT_DEFAULT_VALUE;
                return m_globalHighlight;
            }
        }

       

        /// <summary>
        /// For example, 0.005 is stored as 0.01 and 1.4 as 1.0, so the value stays within 1% to
        /// 100%. NaN passes through unchanged.
        /// </summary>
        public double GlobalIllumination
        {
            get { return m_globalIllumination; }
            set
            {
                // Max 100% Min 1%
                if(value < 0.01)
                    value = 0.01;
                else if(value > 1.0)
                    value = 1.0;
                m_globalIllumination = value;
            }
        }

        /// <summary>
        /// Clamped to the range 0 to 1. For example, -0.2 is stored as 0 and 3 as 1.
        /// </summary>
        public double ShadowDensity
        {
            get { return m_shadowDensity; }
            set
            {
                if (value < 0.0)
                    value = 0.0;
                else if (value > 1.0)
                    value = 1.0;
                m_shadowDensity = value;
            }
        }

        public float ExposureCorrection
        {
            get { return m_exposureCorrection; }
            set { m_exposureCorrection = value; }
        }

        public int LightingSetupVersion
        {
            get { return m_lightingSetupVersion; }
            set { m_lightingSetupVersion = value; }
        }

        public SelectionBasketData ProjectBasedSelectionBasketData //Used to be ProjectSelectionBasketData
        {
            get { return m_selectionBasketData; }
        }

        /// <summary>
        /// Drops the basket data read from the file. Only the ProjectSelectionBasketItems remain,
        /// and GetObjectData does not write the old basket back.
        /// </summary>
        public void ClearOldBasket()
        {
            m_selectionBasketData = null;
        }

        public SelectionBasketItems ProjectSelectionBasketItems
        {
            get { return m_projectSelectionBasketItems; }
        }

        public double CeilingProjectionHeight
        {
            get { return m_ceilingProjectionHeight; }
            set { m_ceilingProjectionHeight = value; }
        }

        public DraftElementCollection DraftElements
        {
            get { return m_draftElements; }
        }

        public Dictionary<AssociatedMode, List<LegendProperties>> OutputLegendProperties
        {
            get { return m_outputLegendProperties; }
        }

        public List<Underlay> UnderlayImages
        {
            get { return m_underlayImages; }
        }

        public string PictureHeaderText
        {
            get { return m_pictureHeaderText; }
            set { m_pictureHeaderText = value; }
        }

        public string PictureFooterText
        {
            get { return m_pictureFooterText; }
            set { m_pictureFooterText = value; }
        }

        public MaterialPacketCollection CustomMaterialPackets
        {
            get { return m_customMaterialPackets; }
        }

        public MaterialPacketCollection MaterialPackets
        {
            get { return m_materialPackets; }
        }

        public TilePartListData TilePartListData
        {
            get { return m_tilePartListData; }
        }

        /// <summary>
        /// Rejects null so the getter never hands out a null part list. Material packets, by
        /// contrast, silently keep their old value on null.
        /// </summary>
        public void SetTilePartListDataExplicitely(TilePartListData data)
        {
            if(data==null)
                throw new ArgumentNullException("data");
            
            m_tilePartListData = data;
        }

        public SanitaryPartListData SanitaryPartListData
        {
            get { return m_sanitaryPartListData; }
        }

        /// <summary>
        /// Each argument is applied on its own. A null argument keeps the collection already held,
        /// so one collection can be replaced without touching the other.
        /// </summary>
        public void SetMaterialPacketsDataExplicitely(MaterialPacketCollection materials, MaterialPacketCollection customMaterials)
        {
            if (materials != null)
                m_materialPackets = materials;
            if (customMaterials != null)
                m_customMaterialPackets = customMaterials;
        }

        public List<IValuable> PageBottomFrameLabels
        {
            get
            {
                return m_pageBottomFrameLabels;
            }
        }

        /// <summary>
        /// Returns a new list on every call, with labels numbered 1 to 5, so documents never share
        /// label instances.
        /// </summary>
        public static List<IValuable> CreateDefaultPageBottomFrameLabels()
        {
            return new List<IValuable>()
                       {
                           new PageBottomFrameLabel(1),
                           new PageBottomFrameLabel(2),
                           new PageBottomFrameLabel(3),
                           new PageBottomFrameLabel(4),
                           new PageBottomFrameLabel(5),
                       };
            
        }

        public Dictionary<KeyValuePair<int, int>, Grid> GridSettings
        {
            get { return m_gridSettings; }
        }

        /// <summary>
        /// For example, calling this with (2, 1) twice first adds a Grid and then changes that same
        /// Grid's origin and density. No second entry is created.
        /// </summary>
        public void SetGridProperties(int workModeCategory, int viewMode, Point2D gridOrigin, double gridDensity)
        {
            var key = new KeyValuePair<int, int>(workModeCategory, viewMode);
            if (!GridSettings.ContainsKey(key))
            {
                GridSettings.Add(key, new Grid(gridOrigin, gridDensity));
            }
            else
            {
                GridSettings[key].Origin = gridOrigin;
                GridSettings[key].Density = gridDensity;
            }
        }

        public List<string> CheckedViewpoints
        {
            get { return m_checkedViewpoints; }
        }

        public Dictionary<AssociatedMode, PlanPageNodeSettings> PlanPageNodeSettings
        {
            get
            {
                return m_planPageNodeSettings;
            }
        }

        /// <summary>
        /// Selects only those PlanPageNodeSettings keys whose Object is a CustomOutputPage. ToList
        /// returns a snapshot that does not change with the dictionary.
        /// </summary>
        private IEnumerable<CustomOutputPage> GetCustomOutputPages()
        {
            return PlanPageNodeSettings.Where(setting => setting.Key.Object is CustomOutputPage).Select(setting => (CustomOutputPage)setting.Key.Object).ToList();
        }


        public AdditionalDocumentSettings AdditionalSettings
        {
            get { return m_additionalSettings; }
        }

        public Version DocumentVersion { get; set; }
        
        public VariationsManager VariationsManager
        {
            get { return m_variationsManager; }
        }

        public SnapshotInfo CurrentProjectVariationInfo
        {
            get
            {
                return m_currentProjectVariationInfo;
            }
            internal set
            {
                m_currentProjectVariationInfo = value;
            }
        }

        /// <summary>
        /// Counts the stored room snapshots, plus one while the current project variation is the
        /// default one. For example, 3 snapshots with a default current variation give 4.
        /// </summary>
        public int VariationsCount
        {
            get
            {
                int result = VariationsManager.RoomSnapshots.Count;
                if (CurrentProjectVariationInfo.IsDefault)
                    result++;
                return result;
            }
        }
        #endregion

        #region IDisposable Members
        public bool IsDisposed
        {
            get
            {
                return m_isDisposed;
            }
        }
        /// <summary>
        /// Only sets the IsDisposed flag. The rendering setting streams are not disposed here.
        /// </summary>
        public void Dispose()
        {
            m_isDisposed = true;
        }
        #endregion


        private SnapshotInfo m_currentProjectVariationInfo;

        /// <summary>
        /// Runs Init first, so that every field has a default and the land area and lights exist.
        /// It then overwrites them from the stored entries and falls back to those defaults
        /// wherever an older file lacks an entry.
        /// </summary>
        protected Document(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Init();

            // Requires the StreamingContext to carry a SerializationContext. Any other context
            // object makes this cast throw and stops the load.
            DocumentVersion = ((SerializationContext)context.Context).DataVersion;
            
            m_author = info.GetString("m_author");
            m_camera = (Camera)info.GetValue("m_camera", typeof(Camera));
            m_customer = (CustomerInfo)info.GetValue("m_customer", typeof(CustomerInfo));
            m_description = info.GetString("m_description");
            m_fileName = info.GetString("m_fileName");
            m_landArea = (LandArea)info.GetValue("m_landArea", typeof(LandArea));
            m_creationDate = info.GetDateTime("m_creationDate");
            m_modifiedDate = info.GetDateTime("m_modifiedDate");

            m_viewpoints = (ViewpointCollection)info.GetValue("m_viewpoints", typeof (ViewpointCollection));
            // Files holding eight viewpoints get two empty slots appended, so their slot count
            // matches the later ten-slot layout.
            if (m_viewpoints.Count == 8)
            {
                // Due to that a new ClockTopDown Viewpoint is added, we need to create a default 
                //viewpoint if old saved document
                m_viewpoints.Add(Viewpoint.Empty);
                m_viewpoints.Add(Viewpoint.Empty);
            }
            var infoEx = new SerializationInfoEx(info);
            // The two lighting entries are treated as a pair. If either is missing, both are
            // rebuilt by CreateDefaultLightingModes, so the current mode always belongs to the
            // list.
            if (!infoEx.ContainsEntry("m_lightingModes") || !infoEx.ContainsEntry("m_currentLightingMode"))
            {
                CreateDefaultLightingModes();
            }
            else
            {
                m_lightingModes = (LightingModeList)info.GetValue("m_lightingModes", typeof(LightingModeList));
                m_currentLightingMode = (LightingMode)info.GetValue("m_currentLightingMode", typeof(LightingMode));
            }

            if (infoEx.ContainsEntry("m_isEnvironmentSyncronized"))
                m_isEnvironmentSynchronized = infoEx.GetValue<bool>("m_isEnvironmentSyncronized");

            m_isReadOnly = infoEx.GetValue("m_isReadOnly", false);

            // A missing highlight entry loads as the default of 10 rather than the zero used for
            // unset.
            if (infoEx.ContainsEntry("m_globalHighlight"))
                m_globalHighlight = infoEx.GetValue<double>("m_globalHighlight");
            else
                m_globalHighlight = GLOBAL_HIGHLIGHT_DEFAULT_VALUE;
            
            m_globalIllumination = infoEx.GetValue<double>("m_globalIllumination", double.NaN);
            m_shadowDensity = infoEx.GetValue<double>("m_shadowDensity", double.NaN);
            m_exposureCorrection = infoEx.GetValue<float>("m_exposureCorrection", 0f);
            // The fallback here is 0, not CURRENT_LIGHTING_SETUP_VERSION, so files without the
            // entry read as an older setup version.
            m_lightingSetupVersion = infoEx.GetValue<int>("m_lightingSetupVersion", 0);
            if(infoEx.ContainsEntry("m_vRayRenderingSettings"))
                m_vRayRenderingSettings = (System.IO.MemoryStream)info.GetValue("m_vRayRenderingSettings", typeof(System.IO.MemoryStream));

            // The entry under the older key m_renderingSettings is read first. If
            // m_mentalRayRenderingSettings is also present, its stream replaces it.
            if (infoEx.ContainsEntry("m_renderingSettings"))
                m_mentalRayRenderingSettings = (System.IO.MemoryStream)info.GetValue("m_renderingSettings", typeof(System.IO.MemoryStream));

            if (infoEx.ContainsEntry("m_mentalRayRenderingSettings"))
                m_mentalRayRenderingSettings = (System.IO.MemoryStream)info.GetValue("m_mentalRayRenderingSettings", typeof(System.IO.MemoryStream));


            /* Sunlight from sun stuff */
            if (infoEx.ContainsEntry("Sky"))
            {
                // A stored sky is copied into every lighting mode, not just the current one, so
                // every mode starts from the same sky.
                Sky = infoEx.GetValue<Sky>("Sky", Sky.None);
                foreach (var lightingMode in m_lightingModes)
                {
                    lightingMode.Sky = Sky;
                }
            }

            // Assigned through the Sun property so the parent link is set. If the entry is
            // missing, the sun stays null, and OnDeserializedMethod builds a new one.
            Sun = infoEx.GetValue<Sun>("m_sun", default(Sun));
            // Can be null for files without the entry. OnDeserializedMethod creates the default
            // lights in that case.
            m_lights = infoEx.GetValue<LightCollection>("m_lights", default(LightCollection));

            // Only older files carry this entry, because GetObjectData never writes it.
            // ClearOldBasket drops it after use.
            m_selectionBasketData = infoEx.GetValue<SelectionBasketData>("m_selectionBasketData", default(SelectionBasketData));
            m_projectSelectionBasketItems = infoEx.GetValue<SelectionBasketItems>("m_projectSelectionBasketItems", new SelectionBasketItems(SelectionBasket.ProjectBasketName, string.Empty, true));
            m_draftElements = infoEx.GetValue<DraftElementCollection>("m_draftElements", new DraftElementCollection(this));
            
            // Read as any enumerable and copied into a fresh list, whatever collection type was
            // stored.
            var underlayImages = infoEx.GetValue<IEnumerable<Underlay>>("m_underlayImages", new List<Underlay>());
            m_underlayImages = new List<Underlay>(underlayImages);
            
            m_customMaterialPackets = infoEx.GetValue<MaterialPacketCollection>("m_customMaterialPackets",new MaterialPacketCollection());
            m_materialPackets = infoEx.GetValue("m_materialPackets",new MaterialPacketCollection());
            HiddenMaterialPacketsData = infoEx.GetValue("HiddenMaterialPacketsData",new List<MaterialPartListDataInfo>());
            // CreateDefaultPageBottomFrameLabels is passed as a method group, not as a list, to
            // supply the default.
            m_pageBottomFrameLabels = infoEx.GetValue("m_pageBottomFrameLabels", CreateDefaultPageBottomFrameLabels);

            // Additional settings are stored as an XML string. An empty or missing string keeps
            // the instance that Init created.
            string additionalSettings = infoEx.GetValue("m_additionalSettings", string.Empty);
            if(additionalSettings!=string.Empty)
                m_additionalSettings = XmlSerializer.Deserialize<AdditionalDocumentSettings>(additionalSettings, "AdditionalSettings");

            //Old settings
            var oldSettings = infoEx.GetValue<object>("m_mentalraySettings", default(object)) as string;
            // An older separate settings string is moved into the additional settings under the
            // key mentalraySettings.
            if (oldSettings != null)
                m_additionalSettings["mentalraySettings"] = oldSettings;

            m_pictureHeaderText = infoEx.GetValue("m_pictureHeaderText", string.Empty);
            m_pictureFooterText = infoEx.GetValue("m_pictureFooterText", string.Empty);

            // The stored dictionary is used only when its recorded type can be assigned to the
            // current dictionary type. Any other stored type is ignored, and the settings start
            // empty.
            if (infoEx.ContainsEntry("m_planPageNodeSettings") && 
                typeof (Dictionary<AssociatedMode, PlanPageNodeSettings>).IsAssignableFrom(
                    infoEx.GetEntryType("m_planPageNodeSettings")))
                m_planPageNodeSettings = infoEx.GetValue("m_planPageNodeSettings",
                                                         new Dictionary<AssociatedMode, PlanPageNodeSettings>());
            else
                m_planPageNodeSettings = new Dictionary<AssociatedMode, PlanPageNodeSettings>();

            m_outputLegendProperties = infoEx.GetValue("m_outputLegendProperties", new Dictionary<AssociatedMode, List<LegendProperties>>());
            m_gridSettings = infoEx.GetValue("m_gridSettings", new Dictionary<KeyValuePair<int, int>, Grid>());
            m_tilePartListData = infoEx.GetValue("m_tilePartListData", new TilePartListData());
            m_sanitaryPartListData = infoEx.GetValue("m_sanitaryPartListData", new SanitaryPartListData());
            m_checkedViewpoints = infoEx.GetValue("m_checkedViewpoints", new List<string>());
            m_currentProjectVariationInfo = infoEx.GetValue("m_currentProjectVariationInfo",new SnapshotInfo(string.Empty,null,true));
            
            m_ceilingProjectionHeight = infoEx.GetValue("m_ceilingProjectionHeight", double.NaN);
            m_lightContainers = infoEx.GetValue("m_lightContainers", new List<LightContainer>());

            ProjectInfo = infoEx.GetValue("ProjectInfo", new ProjectInfo());

            MapIDMBrandVariationPropertiesLayers = infoEx.GetValue<Dictionary<string, IDMBrandVariationPropertiesLayers>>("MapIDMBrandVariationPropertiesLayers", default(Dictionary<string, IDMBrandVariationPropertiesLayers>));

            // A missing entry loads as false, while new documents start as true, so older files
            // keep their previous behaviour.
            CreateKitchenBacksplashRegion = infoEx.GetValue("CreateKitchenBacksplashRegion", false);      // if set to true face splits on apertures, if not work as intended



            // If document is older than 2014.2.0, convert old viewpoints to new
            if (DocumentVersion < new Version(2014, 2, 0, 0))
            {
                // Runs only for documents whose version is below 2014.2.0.0, taken from the
                // streaming context.
                ConvertOldViewpoints();
            }
        }

        /// <summary>
        /// Wraps every non-empty viewpoint in a favourite CustomViewpoint at the same index. It
        /// then appends the full auto viewpoint set through CreateAutoViewpoints.
        /// </summary>
        private void ConvertOldViewpoints()
        {
            for (int i = 0; i < m_viewpoints.Count; i++)
            {
                if (!(m_viewpoints[i] is EmptyViewpoint))
                {
                    var customViewPoint = new CustomViewpoint("", m_viewpoints[i], i);
                    customViewPoint.Favorite = true;
                    
                    // Splits the description on runs of non-digits and keeps the last piece. For
                    // example, "View 3" gives "3", so the key becomes the viewpoint's type name
                    // followed by 3. A description ending in a letter gives an empty piece and is
                    // skipped.
                    string numberString = Regex.Split(m_viewpoints[i].Description, "\\D+").Last();
                    int number;
                    if (!string.IsNullOrEmpty(numberString) && int.TryParse(numberString, out number))
                    {
                        var viewPointString = string.Format("{0}{1}", m_viewpoints[i].GetType().Name, number);
                        if (CheckedViewpoints.Contains(viewPointString))
                        {
                            customViewPoint.IsChecked = true;
                        }
                    }
                    // Replaces the entry in place with RemoveAt and Insert, so the count and the
                    // loop index stay aligned.
                    m_viewpoints.RemoveAt(i);
                    m_viewpoints.Insert(i, customViewPoint);
                }
            }
            CreateAutoViewpoints();
        }

        /// <summary>
        /// Turns an old light into sun settings and then removes that light from the collection.
        /// </summary>
        private void CreateSunFromLight(Light light, bool createFromSunlight)
        {
            // The azimuth is measured from the centre of the buildings' bounds to the light's X/Y
            // position.
            var center = m_landArea.GetBuildingsBounds().Center;
            Vector2D lampVector = new Vector2D(light.DistanceX - center.X, light.DistanceY - center.Y);
            // The angle to the north direction, projected onto the land surface plane, comes back
            // in radians and is converted to degrees.
            double lightAzimuth =
                lampVector.GetAngle(m_landArea.Surface.Plane.Project(m_landArea.NorthDirection)) * 180 / Math.PI;

            if (createFromSunlight)
            {
                foreach (var lightSetting in light.LightSettings)
                {
                    // One sun setting is made per light setting, keeping its mode, colour and
                    // shadow. The intensity is divided by 15 to give the brightness multiplier,
                    // and the altitude is taken from the current sun.
                    SunSettings sunSettings = new SunSettings(lightSetting.LightingMode, lightAzimuth, Sun.Altitude,
                                                              lightSetting.Color, ((float) lightSetting.Intensity/15f), lightSetting.Shadow);
                    Sun.Settings.Add(sunSettings);
                }
            }
            else
            {
                // This branch reads the sixth light, m_lights[5], whatever light was passed in.
                // Its lumen intensity is converted to incandescent watts and divided by 15 for the
                // Daylight mode.
                float incadescentWatt = (float)Light.ConvertToIncandescentLightBulbWattsFromLumen(m_lights[5].IntensityLumen);
                SunSettings sunSettings = new SunSettings(LightingMode.GetLightMode(this,LightingModeTypes.Daylight), lightAzimuth, Sun.Altitude,
                                                          m_lights[5].Color, (incadescentWatt / 15f), m_lights[5].Shadow);
                Sun.Settings.Add(sunSettings);
            }


            m_lights.Remove(light);
        }



        /// <summary>
        /// Runs after the whole object graph has been deserialized, so lights, levels and apertures
        /// are all available for the upgrades below.
        /// </summary>
        [OnDeserialized()]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Files without stored lights get the single default light here, before any of the
            // checks below read m_lights.
            if(m_lights == null)
                CreateDefaultLights();
            
            //2010-09-23 to upgrade from v3.3 in 3.5
            if (Sun == null)
            {
                // A missing sun marks a file from before the separate sun object. A new sun is
                // created, and one light is converted into its settings.
                Sun = new Sun();

                // If the last light is a SunLight, each of its light settings becomes sun
                // settings.
                if (m_lights[m_lights.Count - 1] is SunLight)
                {
                    CreateSunFromLight(m_lights[m_lights.Count - 1], true);
                }
                else if (m_lights.Count > 5)
                {
                    // Otherwise, with more than five lights, the sixth light is converted. Each
                    // remaining light then gets settings for the current lighting mode, and a
                    // portal light is added per eligible aperture.
                    CreateSunFromLight(m_lights[5], false);

                    // Add settings to lights from versions older than 3.5
                    foreach (var light in m_lights)
                    {
                        light.LightSettings.Add(new LightSettings(CurrentLightingMode,light));
                    }

                    // Create portal lights to upgrade from versions older than 3.5
                    foreach (var building in m_landArea.Buildings)
                    {
                        foreach (var level in building.Levels)
                        {
                            foreach (var aperture in level.Apertures)
                            {
                                if (!(aperture is Hollow) && !(aperture.Owner is Mural)) // not necessary for hollows and murals because they never have a portal light
                                {
                                    // The connector of the construction behind the aperture is
                                    // recalculated before the portal light is built. A failure on
                                    // one aperture is written to the console and skipped, so the
                                    // others still get their portal lights.
                                    try
                                    {
                                        if (aperture.BackHalf != null && aperture.BackHalf.Face != null)
                                        {
                                        	var construction = aperture.BackHalf.Face.Construction;
                                        	if (construction != null)
                                        		construction.CalculateGlobalConnectorAfterDeserialization();
                                        }
                                        m_lights.Add(new PortalLight(aperture, this));
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine("Error adding portal light. " + e.Message);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //2010-08-26
            //standard height = 0 this means it doesn't work with sloped ceilings
            if (double.IsNaN(m_ceilingProjectionHeight) && CurrentLevel != null)
            {
                // A NaN height, meaning unset, is filled from the current level's height. It stays
                // NaN when there is no current level.
                m_ceilingProjectionHeight = CurrentLevel.Height;
            }

            // Add potential new viewpoints to the viewpoint collection
            List<Viewpoint> allViewpoints = GetAllViewpoints();
            // Matching is by concrete viewpoint type. Only types missing from the loaded
            // collection are appended from GetAllViewpoints, so existing slots and their order are
            // kept.
            List<Type> types = new List<Type>();
            foreach (Viewpoint viewpoint in m_viewpoints)
            {
                types.Add(viewpoint.GetType());
            }
            foreach (Viewpoint viewpoint in allViewpoints)
            {
                if (!types.Contains(viewpoint.GetType()))
                {
                    m_viewpoints.Add(viewpoint);
                }
            }
            
           
        }

        

        /// <summary>
        /// Writes the entries that the serialization constructor reads. The folder path, the
        /// ask-save-as flag and the old basket data are not written.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_author", m_author);
            info.AddValue("m_camera", m_camera);
            info.AddValue("m_creationDate", m_creationDate);
            info.AddValue("m_customer", m_customer);
            info.AddValue("m_description", m_description);
            info.AddValue("m_fileName", m_fileName);
            info.AddValue("m_isReadOnly", m_isReadOnly);
            info.AddValue("m_landArea", m_landArea);
            info.AddValue("m_modifiedDate", m_modifiedDate);
            

            info.AddValue("m_viewpoints", m_viewpoints);

            info.AddValue("m_lightingModes", m_lightingModes);
            info.AddValue("m_currentLightingMode", m_currentLightingMode);
            // The key keeps the spelling m_isEnvironmentSyncronized, to match what the constructor
            // looks for.
            info.AddValue("m_isEnvironmentSyncronized", m_isEnvironmentSynchronized);
            info.AddValue("m_lights", m_lights);
            // Written as m_sun through the property. A missing sun on load leads to the upgrade in
            // OnDeserializedMethod.
            info.AddValue("m_sun", Sun);

            // The streams are written as they are and may be null. The constructor reads each one
            // only when its key exists.
            info.AddValue("m_vRayRenderingSettings", m_vRayRenderingSettings);
            info.AddValue("m_mentalRayRenderingSettings", m_mentalRayRenderingSettings);

            info.AddValue("m_globalHighlight", m_globalHighlight);
            info.AddValue("m_globalIllumination", m_globalIllumination);
            info.AddValue("m_shadowDensity", m_shadowDensity);
            info.AddValue("m_exposureCorrection", m_exposureCorrection);
            info.AddValue("m_lightingSetupVersion", m_lightingSetupVersion);

            info.AddValue("m_projectSelectionBasketItems", m_projectSelectionBasketItems);

            info.AddValue("m_draftElements", m_draftElements);

            info.AddValue("m_customMaterialPackets", m_customMaterialPackets);
            info.AddValue("m_materialPackets", m_materialPackets);
            info.AddValue("HiddenMaterialPacketsData", HiddenMaterialPacketsData);

            info.AddValue("m_underlayImages", m_underlayImages);
            
            info.AddValue("m_pictureHeaderText", m_pictureHeaderText);
            info.AddValue("m_pictureFooterText", m_pictureFooterText);
            info.AddValue("m_pageBottomFrameLabels", m_pageBottomFrameLabels);
            info.AddValue("m_outputLegendProperties", m_outputLegendProperties);

            // Stored as an XML string under the root name AdditionalSettings. The constructor
            // deserializes it with the same root name.
            var serializedAdditionalSettings = XmlSerializer.SerializeToString("AdditionalSettings", m_additionalSettings);
            info.AddValue("m_additionalSettings", serializedAdditionalSettings);

            info.AddValue("m_planPageNodeSettings", m_planPageNodeSettings);
            info.AddValue("m_gridSettings", m_gridSettings);
            info.AddValue("m_tilePartListData", m_tilePartListData);
            info.AddValue("m_sanitaryPartListData", m_sanitaryPartListData);
            info.AddValue("m_checkedViewpoints", m_checkedViewpoints);
            info.AddValue("m_currentProjectVariationInfo", m_currentProjectVariationInfo);
            info.AddValue("m_ceilingProjectionHeight", m_ceilingProjectionHeight);
            info.AddValue("m_lightContainers", m_lightContainers);
            info.AddValue("ProjectInfo", ProjectInfo);
            info.AddValue("MapIDMBrandVariationPropertiesLayers", MapIDMBrandVariationPropertiesLayers);

            // Once written, this entry makes later loads keep the saved value instead of the false
            // fallback.
            info.AddValue("CreateKitchenBacksplashRegion", CreateKitchenBacksplashRegion);	// not added before
        }

        /// <summary>
        /// Loaded with a null default, so this property is null for files without the entry.
        /// </summary>
        public Dictionary<string, IDMBrandVariationPropertiesLayers> MapIDMBrandVariationPropertiesLayers { get; set; }

        private bool m_isDisposed;

        #region Rendering Settings
        /// <summary>
        /// V-Ray中設定用のストリーム
        /// 各デバイスごとの設定を利用するため
        /// </summary>
        private System.IO.MemoryStream m_vRayRenderingSettings;
        /// <summary>
        /// The setter disposes the stream held so far before storing the new one. Callers must
        /// therefore not keep using a stream after replacing it.
        /// </summary>
        public System.IO.MemoryStream VRayRenderingSettings
        {
            get { return m_vRayRenderingSettings; }
            set
            {
                if (m_vRayRenderingSettings != null)
                    m_vRayRenderingSettings.Dispose();

                m_vRayRenderingSettings = value;
            }
        }

        /// <summary>
        /// Mentalray中設定用のストリーム
        /// </summary>
        private System.IO.MemoryStream m_mentalRayRenderingSettings;
        /// <summary>
        /// Same replace rule as the other stream: the previous stream is disposed when a new one is
        /// assigned.
        /// </summary>
        public System.IO.MemoryStream MentalRayRenderingSettings
        {
            get { return m_mentalRayRenderingSettings; }
            set
            {
                if (m_mentalRayRenderingSettings != null)
                    m_mentalRayRenderingSettings.Dispose();

                m_mentalRayRenderingSettings = value;
            }
        }
        #endregion

        /// <summary>
        /// Ignores mapDict and delegates the whole copy to SerializationCloner.SerializationClone
        /// with this document.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return SerializationCloner.SerializationClone(this);
        }
    }
}
