/*
 * Describes a lighting template: a fill light and an optional focus light, given as ISanitary
 * objects or only by ID, with brightness values, a focus IES map, and rules for placing focus
 * lights on apertures and walls. It also caches values computed from those settings: fill, wall
 * and hollow point lists, a preview image and 2D outline shapes of the lights. Point caches and
 * the preview are linked, because replacing or clearing the points disposes the preview rendered
 * from them. SetProperties copies another template into this one and drops only the caches whose
 * inputs changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Lights
{
    public class LightTemplateProperties
    {
        /// <summary>
        /// Cached fill light placements. SetProperties clears them when the fill inputs change, and
        /// CleanLightPoints clears them as well.
        /// </summary>
        private List<Tuple<List<Point2D>, double>> m_fillLightsPoints;
        private List<ApertureLightsData> m_focusHollowPoints;
        /// <summary>
        /// This instance owns the image: each point-cache setter, SetLongestWallData and the
        /// Preview setter dispose it first, so a preview never outlives the points it was drawn
        /// from.
        /// </summary>
        private Image m_preview;
        /// <summary>
        /// Built on demand by FillLightShape and reset by SetFillLight; m_focusLightShape follows
        /// the same scheme with FocusLightShape and SetFocusLight.
        /// </summary>
        private GeneralPath m_fillLightShape;
        private GeneralPath m_focusLightShape;

        public LightTemplateProperties(string filepath, string name, ISanitary fillLight, string focusLightId)
        {
            // Throws when fillLight is null. The focus light is known only by its ID here, so
            // FocusLight and FocusLightShape stay null until SetFocusLight is called.
            this.FillLight = fillLight ?? throw new ArgumentNullException();
            FillLightId = fillLight.ObjectID;
            Name = name;
            this.FocusLightId = focusLightId;
            Filepath = filepath;
        }

        public LightTemplateProperties(
            ISanitary fillLight,
            ISanitary focusLight,
            double intensityPerSqm,
            double fillIntensity,
            double focusIntensity,
            IesLightMap focusIesMap)
        {
            this.FillLight = fillLight ?? throw new ArgumentNullException();
            // fillLight is non-null after the previous line, so ObjectID is always read here; the
            // focus light, its ID and the IES map ID may all end up null.
            FillLightId = fillLight?.ObjectID;
            FillLightBrightnessPerSqm = intensityPerSqm;
            FillLightBrightness = fillIntensity;
            this.FocusLight = focusLight;
            FocusLightId = focusLight?.ObjectID;
            FocusLightBrightness = focusIntensity;
            FocusLightIesMap = focusIesMap;
            FocusLightIesMapId = FocusLightIesMap?.UniqueId;
        }

        public LightTemplateProperties(string filepath, string name, string fillLightId, string focusLightId)
        {
            // Rejects both null and empty IDs. With this constructor FillLight stays null, so
            // FillLightShape returns null until SetFillLight supplies an object.
            if (string.IsNullOrEmpty(fillLightId))
            {
                throw new ArgumentNullException();
            }
            Name = name;
            FillLightId = fillLightId;
            FocusLightId = focusLightId;
            Filepath = filepath;
        }

        public string Name { get; private set; }

        public string Filepath { get; }

        public string FillLightId { get; private set; }

        public string FocusLightId { get; private set; }

        public ISanitary FillLight { get; private set; }

        public ISanitary FocusLight { get; private set; }

        public double FillLightBrightness { get; set; }

        public double FillLightBrightnessPerSqm { get; set; }

        public IesLightMap FocusLightIesMap { get; private set; }

        /// <summary>
        /// Starts empty so that SetFocusLightIesMap fills it the first time a map is set.
        /// </summary>
        public string FocusLightIesMapId { get; set; } = string.Empty;

        public double FocusLightBrightness { get; set; }
        
        public double MinDistanceBetweenLightsForHollows { get; set; } = 300d;

        public bool ApplyFocusLightsForHollows
        {
            get
            {
                // Niche and TypeA have the same value as Focus, so they also read as true here.
                return ApertureLightType == ApertureLightTypes.Focus;
            }
            set
            {
                // Only true has an effect; assigning false leaves ApertureLightType as it was, so
                // turning hollow focus lights off means setting ApertureLightType directly.
                if (value)
                {
                    ApertureLightType = ApertureLightTypes.Focus;
                }
            }
        }

        public bool ApplyFocusLightsForWalls { get; set; }

        public double MinDistanceBetweenLightsForWalls { get; set; } = 600d;

        public bool IlluminateCeiling { get; set; } = true;

        public uint LedProfileId { get; set; } = 0x1110;

        public enum ApertureLightTypes
        {
            None = 0,
            Focus = 1,
            LED = 2,
            /// <summary>
            /// These aliases share the numeric value of Focus or LED, so any comparison treats an
            /// alias and its target as the same value.
            /// </summary>
            Niche = Focus,
            TypeA = Focus,
            TypeB = LED,
        }

        public ApertureLightTypes ApertureLightType { get; set; }

        public enum NicheLedLocations
        {
            /// <summary>
            /// Placed on the back 
            /// </summary>
            Back = 0,
            /// <summary>
            /// Placed in the middle
            /// </summary>
            Center = 1,
            /// <summary>
            /// Placed on the front
            /// </summary>
            Front = 2,
            /// <summary>
            /// AtCorner, BottomCorner and HalfCorner reuse the values of Front, Back and Center and
            /// compare equal to them.
            /// </summary>
            AtCorner = Front,
            Bottom = 4,
            BottomCorner = Back,
            HalfCorner = Center,
            Top = 7,
            TopAndBottom = 8,
        }

        public NicheLedLocations NicheLedLocation { get; set; }

        public void Rename(string name)
        {
            Name = name;
        }

        public void SetProperties(LightTemplateProperties p)
        {
            if (p == null)
            {
                throw new ArgumentNullException("LightTemplateProperties");
            }
            // The cache checks compare the old values with p before the assignments below
            // overwrite them, so this block must stay ahead of those assignments. A brightness
            // counts as changed only when it differs by more than 1: 100 against 101.5 clears the
            // fill points and the preview, while 100 against 100.8 keeps them.
            if (FillLightId != p.FillLightId ||
                Math.Abs(FillLightBrightness - p.FillLightBrightness) > 1 ||
                Math.Abs(FillLightBrightnessPerSqm - p.FillLightBrightnessPerSqm) > 1)
            {
                DisposePreview();
                m_fillLightsPoints = null;
            }
            // Always resets the cached fill shape, even when the same light is passed in; a null
            // p.FillLight keeps the old FillLightId.
            SetFillLight(p.FillLight);

            if (FocusLightId != p.FocusLightId)
            {
                // A different focus light makes both the wall points and the hollow points
                // invalid.
                CleanFocusPoints();
            }
            else
            {
                // && binds tighter than ||. Hollow points are therefore cleared when the option is
                // switched on or off, or when it stays on and the minimum distance moves by more
                // than 1; while it stays off, distance changes are ignored. The wall check below
                // follows the same rule.
                if (ApplyFocusLightsForHollows && p.ApplyFocusLightsForHollows && Math.Abs(MinDistanceBetweenLightsForHollows - p.MinDistanceBetweenLightsForHollows) > 1 ||
                    ApplyFocusLightsForHollows && !p.ApplyFocusLightsForHollows || !ApplyFocusLightsForHollows && p.ApplyFocusLightsForHollows)
                {
                    FocusHollowPoints = null;
                }
                if (ApplyFocusLightsForWalls && p.ApplyFocusLightsForWalls && Math.Abs(MinDistanceBetweenLightsForWalls - p.MinDistanceBetweenLightsForWalls) > 1 ||
                    ApplyFocusLightsForWalls && !p.ApplyFocusLightsForWalls || !ApplyFocusLightsForWalls && p.ApplyFocusLightsForWalls)
                {
                    SetLongestWallData(null, null);
                }
            }
            SetFocusLight(p.FocusLight);

            FillLightBrightness = p.FillLightBrightness;
            FillLightBrightnessPerSqm = p.FillLightBrightnessPerSqm;

            FocusLightBrightness = p.FocusLightBrightness;
            FocusLightIesMap = p.FocusLightIesMap;
            FocusLightIesMapId = p.FocusLightIesMapId;

            // Assigning false has no effect here (see the setter); ApertureLightType is copied a
            // few lines below in any case.
            ApplyFocusLightsForHollows = p.ApplyFocusLightsForHollows;
            MinDistanceBetweenLightsForHollows = p.MinDistanceBetweenLightsForHollows;

            ApplyFocusLightsForWalls = p.ApplyFocusLightsForWalls;
            MinDistanceBetweenLightsForWalls = p.MinDistanceBetweenLightsForWalls;

            LedProfileId = p.LedProfileId;

            ApertureLightType = p.ApertureLightType;
            NicheLedLocation = p.NicheLedLocation;
            IlluminateCeiling = p.IlluminateCeiling;
        }

        public void SetFillLight(ISanitary sani)
        {
            FillLight = sani;
            // Passing null clears the light object, but FillLightId keeps its previous value;
            // SetFocusLight behaves the same way.
            if (FillLight != null)
            {
                FillLightId = FillLight.ObjectID;
            }
            m_fillLightShape = null;
        }

        public void SetFocusLight(ISanitary sani)
        {
            FocusLight = sani;
            if (FocusLight != null)
            {
                FocusLightId = FocusLight.ObjectID;
            }
            m_focusLightShape = null;
        }

        public void SetFocusLightIesMap(IesLightMap iesMap)
        {
            FocusLightIesMap = iesMap;
            // The ID is filled only while it is empty, so a later map keeps the earlier ID. A null
            // map clears the object but not the ID.
            if (FocusLightIesMap != null && string.IsNullOrEmpty(FocusLightIesMapId))
            {
                FocusLightIesMapId = iesMap.UniqueId;
            }
        }

        public class ApertureLightsData
        {
            public ApertureLightsData(Aperture aperture, List<Tuple<List<Point2D>, double>> locationsData)
            {
                // The aperture is required, but the location list may be null.
                Aperture = aperture ?? throw new ArgumentNullException();
                LocationsData = locationsData;
            }

            public Aperture Aperture { get; }

            public List<Tuple<List<Point2D>, double>> LocationsData { get; }
        }

        public List<Tuple<List<Point2D>, double>> FillLightsPoints
        {
            get
            {
                return m_fillLightsPoints;
            }
            set
            {
                // The current preview is disposed before the points are replaced, because it was
                // drawn from the old points.
                DisposePreview();
                m_fillLightsPoints = value;
            }
        }

        public WallFace LongestWallFace { get; private set; }

        public List<Tuple<List<Point2D>, double>> FocusWallPoints { get; private set; }

        public void SetLongestWallData(List<Tuple<List<Point2D>, double>> points, WallFace face)
        {
            DisposePreview();
            // Without a wall face the points are dropped, so FocusWallPoints is never set while
            // LongestWallFace is null.
            FocusWallPoints = (face == null) ? null : points;
            LongestWallFace = face;
        }

        public List<ApertureLightsData> FocusHollowPoints
        {
            get
            {
                return m_focusHollowPoints;
            }
            set
            {
                DisposePreview();
                m_focusHollowPoints = value;
            }
        }

        public Image Preview
        {
            get
            {
                return m_preview;
            }
            set
            {
                // The old image is disposed before the new one is stored, so callers must not keep
                // using an image after replacing it here.
                DisposePreview();
                m_preview = value;
            }
        }

        public void CleanLightPoints()
        {
            // Clears every point cache and the wall face; unlike CleanFocusPoints, this also drops
            // the fill points.
            DisposePreview();
            m_fillLightsPoints = null;
            FocusWallPoints = null;
            m_focusHollowPoints = null;
            LongestWallFace = null;
        }

        public void CleanFocusPoints()
        {
            SetLongestWallData(null, null);
            // Set through the field, not the property; SetLongestWallData has already disposed the
            // preview.
            m_focusHollowPoints = null;
        }

        private void DisposePreview()
        {
            if (m_preview == null)
            {
                return;
            }
            // The field is set to null after disposing, so a second call does nothing.
            m_preview.Dispose();
            m_preview = null;
        }

        public GeneralPath FillLightShape
        {
            get
            {
                // Built on first read and kept until SetFillLight resets it; it stays null while
                // FillLight is null.
                if (m_fillLightShape == null && FillLight != null)
                {
                    m_fillLightShape = GetShape(FillLight);
                }
                return m_fillLightShape;
            }
        }

        public GeneralPath FocusLightShape
        {
            get
            {
                if (m_focusLightShape == null && FocusLight != null)
                {
                    m_focusLightShape = GetShape(FocusLight);
                }
                return m_focusLightShape;
            }
        }

        private GeneralPath GetShape(ISanitary sani)
        {
            // Builds the full 3D object on each call and projects it onto the plane through the
            // origin spanned by the X and Y unit vectors, giving the light's outline in that
            // plane.
            Object3D obj = sani.Build();
            var p = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            GeneralPath shape = obj.BuildProjection(p);
            return shape;
        }
    }
}
