/*
 * Exposes the lights embedded in an edge profile's 3D object as a single Light in the light list.
 * Each getter reads one main light, picked by GetMainLightMaterialObject3D as the brightest sphere
 * or spot light, or the brightest of all when there is none of those, and returns a fixed default
 * when the profile has no lights. Most setters write the value to every light of the profile's 3D
 * object, and Color and IntensityLumen also mirror it onto the edge object. The IES, temperature,
 * source length and recessed settings change only the main light. Invalidate pushes the
 * container's IsEnabled state down to every light once the edge belongs to a document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;

using Point = Priteza.Geom2D.Point2D;

namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>
    /// Serialized through the protected SerializationInfo constructor and GetObjectData below,
    /// which store the edge profile under the key m_edgeProfile.
    /// </summary>
    [Serializable]
    public sealed class EdgeProfileLightContainer : Light
    {
        /// <summary>
        /// The profile whose lights this container wraps. It is set by the public constructor,
        /// AssignEdgeProfileInternal, deserialization or a deep clone, and is left null by
        /// CopyWithoutEdgeProfile.
        /// </summary>
        private BaseEdgeProfile m_edgeProfile;

        public EdgeProfileLightContainer(BaseEdgeProfile edgeProfile)
            : base()
        {
            // Must be stored before InitLightSettings runs, because that method reads the lights
            // through the EdgeProfile property and not through its parameter.
            m_edgeProfile = edgeProfile;

            InitLightSettings(edgeProfile);

            // Copies this container's IsEnabled onto every light, but only when the edge already
            // has a document; otherwise the lights keep their own flags.
            Invalidate();
        }

        /// <summary>
        /// The position is derived from the edge itself (see Connector), so it cannot be moved like
        /// a free-standing light.
        /// </summary>
        public override Boolean EnabledEditLocation => false;

        /// <summary>
        /// Passen die LightSettings zu den Objektlights. Wenn nicht, Problem mit z.B. IsEnabled.
        /// Würde der Light-Container muss auch eine Light Settings haben, aber das wollen wir nicht.
        /// </summary>
        /// <param name="edgeProfile"></param>
        private void InitLightSettings(BaseEdgeProfile edgeProfile)
        {
            var allLights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();

            // LightMode dazu nehmen oder Night!
            var lightMode = edgeProfile.Edge.Document.CurrentLightingMode ?? LightingMode.GetLightMode(edgeProfile.Edge.Document, LightingModeTypes.Nightlight);

            // Wenn hier nur Lights nicht enabled sind, sollten diese auch LighSetting mäßig nicht von Interesse sein?
            if (allLights != null && allLights.Count > 0)
            {
                // With a null or empty light list no settings entry is added. Otherwise one entry
                // is added only when at least half of the lights are enabled: with 3 lights, 2
                // enabled gives 2 >= 1.5 and adds one, and 1 enabled gives 1 < 1.5 and adds none;
                // with 4 lights, 2 enabled is enough.
                var anzLightIsEnable = 0;

                foreach (var light in allLights)
                {
                    if (light.ObjectLight.IsEnabled)
                    {
                        anzLightIsEnable++;
                    }
                }

                if (anzLightIsEnable >= allLights.Count / 2.0)
                {
                    this.LightSettings.Add(new LightSettings(lightMode, this));
                }
            }
        }

        #region Override

        /// <summary>
        /// Reads the main light's sample count, or 14 when the profile has no lights; writing sets
        /// the count on every light of the profile.
        /// </summary>
        public override Int32 Samples
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                    return mainLight.ObjectLight.Samples;
                return 14;
            }
            set
            {
                foreach (var lightMaterialObject3D in GetLights())
                    lightMaterialObject3D.ObjectLight.Samples = value;
            }
        }

        /// <summary>
        /// True only when a main light exists and is itself visible to render; the setter applies
        /// the flag to all lights.
        /// </summary>
        public override Boolean IsVisibleToRender
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                return mainLight != null && mainLight.ObjectLight.IsVisibleToRender;
            }
            set
            {
                foreach (var lightMaterialObject3D in GetLights())
                    lightMaterialObject3D.ObjectLight.IsVisibleToRender = value;
            }
        }

        /// <summary>
        /// Builds a new connector on every read and places it at the centre of the bounding box
        /// around the edge's start and end, which is the midpoint of the edge: an edge from (0,0)
        /// to (4,2) puts it at (2,1).
        /// </summary>
        public override AbstractConnector Connector
        {
            get
            {
                DefaultConnector connector = new DefaultConnector();
                BoundingBox bb = new BoundingBox();
                bb.Add(EdgeProfile.Edge.Start.Location);
                bb.Add(EdgeProfile.Edge.End.Location);
                connector.Location = bb.CenterPoint;
                return connector;
            }
        }

        /// <summary>
        /// Returns White when there is no main light. Setting the colour changes every light and
        /// also stores it as the edge object's LightColor, so the edge and its lights keep the same
        /// colour.
        /// </summary>
        public override Color Color
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return Color.White;
                return mainLight.ObjectLight.Color;
            }
            set
            {
                var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                foreach (var lightMaterialObject3D in lights)
                    lightMaterialObject3D.ObjectLight.Color = value;

                EdgeProfile.EdgeObject.LightColor = value;
            }
        }

        /// <summary>
        /// Reads 0 when there is no main light.
        /// </summary>
        public override Double IntensityLumen
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return 0;
                return mainLight.ObjectLight.IntensityLumen;
            }
            set
            {
                // The setter scales all lights by the ratio of the new value to the main light's
                // current lumen, which keeps their relative brightness. For example, a main light
                // at 1000 and another light at 500 with a value of 1500 give a factor of 1.5, so
                // the lights end up at 1500 and 750.
                Double oldIntensity = 0;
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    oldIntensity = value / mainLight.ObjectLight.IntensityLumen;
                }

                var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                foreach (var lightMaterialObject3D in lights)
                {
                    // A factor of 0, NaN or infinity (no main light, a value of 0, or a main light
                    // at 0 lumen) falls back to setting every light to the value itself.
                    if (oldIntensity != 0 && !Double.IsNaN(oldIntensity) && !Double.IsInfinity(oldIntensity))
                        lightMaterialObject3D.ObjectLight.IntensityLumen = lightMaterialObject3D.ObjectLight.IntensityLumen * oldIntensity;
                    else
                        lightMaterialObject3D.ObjectLight.IntensityLumen = value;
                }

                // The edge object's Brightness receives the value truncated to an integer, so
                // 1500.9 becomes 1500.
                EdgeProfile.EdgeObject.Brightness = (int)value;
            }
        }

        /// <summary>
        /// Reads false when there is no main light; the setter applies the flag to all lights.
        /// </summary>
        public override Boolean Shadow
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return false;
                return mainLight.ObjectLight.Shadow;
            }
            set
            {
                var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                foreach (var lightMaterialObject3D in lights)
                    lightMaterialObject3D.ObjectLight.Shadow = value;
            }
        }

        /// <summary>
        /// Reads false when there is no main light. The setter does nothing while no edge profile
        /// is assigned and otherwise writes to all lights.
        /// </summary>
        public override Boolean IsGiSource
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return false;
                return mainLight.ObjectLight.IsGiSource;
            }
            set
            {
                if (EdgeProfile != null)
                {
                    var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                    foreach (var lightMaterialObject3D in lights)
                        lightMaterialObject3D.ObjectLight.IsGiSource = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as IsGiSource: false without a main light, and writes only happen while a
        /// profile is assigned.
        /// </summary>
        public override Boolean IsVisibleSpecularHighlights
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return false;
                return mainLight.ObjectLight.IsVisibleSpecularHighlights;
            }
            set
            {
                if (EdgeProfile != null)
                {
                    var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                    foreach (var lightMaterialObject3D in lights)
                        lightMaterialObject3D.ObjectLight.IsVisibleSpecularHighlights = value;
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no main light. Writes go to all lights and are skipped while no
        /// profile is assigned.
        /// </summary>
        public override Double SourceRadius
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return 0;
                return mainLight.ObjectLight.SourceRadius;
            }
            set
            {
                if (EdgeProfile != null)
                {
                    var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                    foreach (var lightMaterialObject3D in lights)
                        lightMaterialObject3D.ObjectLight.SourceRadius = value;
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no main light; the setter writes to all lights.
        /// </summary>
        public override int ShadowsQuality
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return 0;
                return mainLight.ObjectLight.ShadowsQuality;
            }
            set
            {
                var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                foreach (var lightMaterialObject3D in lights)
                    lightMaterialObject3D.ObjectLight.ShadowsQuality = value;
            }
        }

        /// <summary>
        /// Reads 0 when there is no main light; the setter writes to all lights.
        /// </summary>
        public override Double Radius
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return 0;
                return mainLight.ObjectLight.Radius;
            }
            set
            {
                var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                foreach (var lightMaterialObject3D in lights)
                    lightMaterialObject3D.ObjectLight.Radius = value;
            }
        }

        /// <summary>
        /// Not an override and read-only: it reports the main light's primitive type, or Sphere
        /// when there is none.
        /// </summary>
        public PrimitiveType PrimitiveType
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return PrimitiveType.Sphere;
                return mainLight.ObjectLight.PrimitiveType;
            }
        }

        #endregion

        #region Helper

        private LightMaterialObject3D GetMainLightMaterialObject3D()
        {
            return GetMainLightMaterialObject3D(EdgeProfile);
        }

        /// <summary>
        /// Returns null for a null profile or a profile without lights, and the sole light when
        /// there is exactly one. With several lights, the candidates narrow to Sphere and Spot
        /// lights if any exist, and the one with the highest IntensityLumen wins, with ties going
        /// to the earliest in the list. For example, a rectangular light at 2000, a sphere at 800
        /// and a spot at 900 yield the spot.
        /// </summary>
        public static LightMaterialObject3D GetMainLightMaterialObject3D(BaseEdgeProfile edgeProfile)
        {
            if (edgeProfile == null)
                return null;

            var lights = edgeProfile.Object3D.GetLightMaterialObject3Ds();
            if (lights == null || lights.Count == 0)
                return null;

            if (lights.Count == 1)
                return lights[0];

            var preferredLights = lights.Where(l => l.ObjectLight.PrimitiveType == PrimitiveType.Sphere || l.ObjectLight.PrimitiveType == PrimitiveType.Spot).ToList();
            if (preferredLights.Count > 0)
                lights = preferredLights;

            LightMaterialObject3D mainLight = lights[0];
            foreach (var light in lights)
            {
                if (light.ObjectLight.IntensityLumen > mainLight.ObjectLight.IntensityLumen)
                    mainLight = light;
            }
            return mainLight;
        }

        /// <summary>
        /// The lights of the profile's 3D object, which is the set that Samples, IsVisibleToRender
        /// and ContainsRectangularObjectLight work on.
        /// </summary>
        private List<LightMaterialObject3D> GetLights()
        {
            var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
            return lights;
        }

        #endregion

        #region Properties

        public BaseEdgeProfile EdgeProfile => m_edgeProfile;

        /// <summary>
        /// Returns null while no profile is assigned or its edge has no document.
        /// </summary>
        public override Document.Document Document
        {
            get
            {
                if (m_edgeProfile == null || m_edgeProfile.Edge.Document == null)
                    return null;

                return m_edgeProfile.Edge.Document;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Diese Methode ruft die Basis Methode auf, und updated die Lichter für die Soft. Der Aufruf
        /// muss erfolgen solange noch das Document in den m_EdgeProfile.Edge.Document gesetzt wurde.
        /// Dies gilt es zu beachten, wenn die Methode ausserhalb dieser Klasse aufgerufen wird.
        /// </summary>
        public override void Invalidate()
        {
            // IsEnabled is read once before the loop so every light gets the same value;
            // base.Invalidate runs afterwards in every case, with or without a document.
            var enabled = IsEnabled;

            if (EdgeProfile != null && EdgeProfile.Edge.Document != null)
            {
                var lights = EdgeProfile.Object3D.GetLightMaterialObject3Ds();
                foreach (var lightMaterialObject3D in lights)
                    lightMaterialObject3D.ObjectLight.IsEnabled = enabled;
            }
            base.Invalidate();
        }

        /// <summary>
        /// Anhand des edgeprofiles wird der rownObject container gesucht der zu dem edgeprofiel gehört
        /// </summary>
        /// <param name="edgeProfile"></param>
        /// <param name="lights"></param>
        /// <returns></returns>
        public static EdgeProfileLightContainer GetRoomObjectLight(LightCollection lights, Edges.EdgeProfile edgeProfile)
        {
            // Linear scan that returns the first container whose profile compares equal (==) to
            // the given one, or null when none matches; other kinds of light are skipped.
            foreach (var li in lights)
            {
                if (li is EdgeProfileLightContainer)
                {
                    EdgeProfileLightContainer rolc = li as EdgeProfileLightContainer;

                    if (rolc.EdgeProfile == edgeProfile)
                    {
                        return rolc;
                    }
                }
            }

            return null;
        }


        public override IesLightMap IesMap
        {
            get
            {
                // Only the main light carries the IES map here: reads return null when there is no
                // main light, and writes are dropped in that case.
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.IesMap;
            }
            set
            {
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    mainLight.ObjectLight.IesMap = value;
                }
            }
        }

        /// <summary>
        /// Ob die Farbtemperatur genutzt wird. Dann entspricht die Farbe der
        /// Farbtemperatur. Ansonsten entspricht die Temperatur der Farbe.
        /// </summary>
        public override bool UseTemperature
        {
            get
            {
                // Like IesMap, this reads and writes only the main light; the other lights of the
                // profile keep their own value.
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight != null && mainLight.ObjectLight.UseTemperature;
            }
            set
            {
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    mainLight.ObjectLight.UseTemperature = value;
                }
            }
        }

        /// <summary>
        /// Temperatur in Kelvin
        /// </summary>
        public override double Temperature
        {
            get
            {
                // Reads 0 when there is no main light; writes reach only the main light.
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.Temperature ?? 0;
            }
            set
            {
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    mainLight.ObjectLight.Temperature = value;
                }
            }
        }

        /// <summary>
        /// Eigenschaft ist für die Lichter im Roman Tube gedacht. Mittig wird in beide Richtungen die Länge berechnet
        /// </summary>
        public override double SourceLength
        {
            get
            {
                // Reads 0 when there is no main light; writes reach only the main light.
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.SourceLength ?? 0;
            }
            set
            {
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    mainLight.ObjectLight.SourceLength = value;
                }
            }
        }

        /// <summary>
        /// Boolean ob die Quelle für die Ankommenden Lichtstrahlen raus schaut, oder im Gehause des Edges bzw. der Funzeln
        /// drine steckt.
        /// </summary>
        public override bool IsRecessedSource
        {
            get
            {
                // False when there is no main light; writes reach only the main light.
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight != null && mainLight.ObjectLight.IsRecessedSource;
            }
            set
            {
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    mainLight.ObjectLight.IsRecessedSource = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Prüfen ob auf dem Material der Edge ein Rectangular Light ist
        /// </summary>
        /// <returns></returns>
        public bool ContainsRectangularObjectLight()
        {
            // True as soon as any light of the profile has the Rectangular primitive type, and
            // false for an empty list.
            var lights = GetLights();
            foreach (var lightMaterialObject3D in lights)
            {
                if (lightMaterialObject3D.ObjectLight.PrimitiveType == PrimitiveType.Rectangular)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// diese Methode von aussen weg zu lassen ist wohl vermutlich der vernünftigste Weg, da das Objekt RoomObjectLight im RoomObject erzeugt wird
        /// </summary>
        /// <param name="edgeProfile"></param>
        public void AssignEdgeProfileInternal(BaseEdgeProfile edgeProfile)
        {
            // A null profile is rejected before the field changes. Afterwards the profile gets a
            // back-reference to this container through AssignEdgeObjectLightContainer.
            if (edgeProfile == null)
                throw new ArgumentNullException(nameof(edgeProfile));

            m_edgeProfile = edgeProfile;
            m_edgeProfile.AssignEdgeObjectLightContainer(this);
        }

        #region ISerializable

        /// <summary>
        /// Restores the state written by GetObjectData and the base class. The m_autoSettings entry
        /// must be present, while m_autoCreated, m_lightSettings and Container fall back to false,
        /// an empty list and the default value when missing.
        /// </summary>
        protected EdgeProfileLightContainer(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx sinfo = new SerializationInfoEx(info);
            m_edgeProfile = (BaseEdgeProfile)info.GetValue("m_edgeProfile", typeof(BaseEdgeProfile));
            AutoSettings = (Boolean)info.GetBoolean("m_autoSettings");
            AutoCreated = sinfo.GetValue("m_autoCreated", false);
            m_lightSettings = sinfo.GetValue("m_lightSettings", new LightSettingsList());

            if (m_edgeProfile != null)
            {
                // A restored profile is linked back to this container, just as in
                // AssignEdgeProfileInternal.
                m_edgeProfile.AssignEdgeObjectLightContainer(this);
            }

            Container = sinfo.GetValue<LightContainers.LightContainer>("Container", default(LightContainers.LightContainer));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own fields first; only the edge profile is added here.
            base.GetObjectData(info, context);
            info.AddValue("m_edgeProfile", m_edgeProfile);
        }

        #endregion


        /// <summary>
        /// Copies the base state and the main-light settings but leaves m_edgeProfile null until
        /// AssignEdgeProfileInternal sets one.
        /// </summary>
        public EdgeProfileLightContainer CopyWithoutEdgeProfile(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeProfileLightContainer(this, mapDict, false);
        }

        #region DeepCloneable

        /// <summary>
        /// Full deep clone, which also clones the edge profile through the same map.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeProfileLightContainer(this, mapDict);
        }

        private EdgeProfileLightContainer(EdgeProfileLightContainer s, IDictionary<DeepCloneable, DeepCloneable> mapDict, bool copyEdgeProfile = true) : base(s, mapDict)
        {
            if (copyEdgeProfile && s.m_edgeProfile != null)
            {
                // The profile is cloned with the shared map only when copyEdgeProfile is true and
                // the source has a profile.
                m_edgeProfile = (BaseEdgeProfile)s.m_edgeProfile.DeepClone(mapDict);
            }
            // These values are read through the source's getters and written through this object's
            // setters, which target the main light of the clone's profile; without a profile they
            // find no main light and change nothing.
            IesMap = CopyIfNotNull(s.IesMap, mapDict);
            UseTemperature = s.UseTemperature;
            Temperature = s.Temperature;
            SourceRadius = s.SourceRadius;
            SourceLength = s.SourceLength;
            IsRecessedSource = s.IsRecessedSource;
        }
        #endregion
    }
}
