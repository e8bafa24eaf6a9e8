/*
 * Presents the light-emitting parts of a room object's 3D model as a single Light. Most getters
 * read from one main light material chosen by GetMainLightMaterialObject3D and fall back to a
 * default when the model has none. Setters write either every light material or only the main one.
 * Construction, deserialization and AssignRoomObjectInternal set the room object, and the last two
 * also register this light on it. Invalidate pushes the enabled flag down to every material light,
 * and cloning can either deep-clone the room object or leave the copy without one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public sealed class RoomObjectLight : Light
    {
        /// <summary>
        /// Null after CopyWithoutRoomObject, or after deserializing without a room object; the
        /// getters that go through the main light then return their defaults.
        /// </summary>
        private RoomObject m_roomObject;

        /// <summary>
        /// The field must be set before InitLightSettings, which reads the model through the
        /// RoomObject property. Invalidate then copies this light's IsEnabled onto every light
        /// material.
        /// </summary>
        public RoomObjectLight(RoomObject roomObject)
        {
            m_roomObject = roomObject;
            InitLightSettings(roomObject);
            Invalidate();
        }

        /// <summary>
        /// Adds one LightSettings for the document's current lighting mode, or for the Nightlight
        /// mode when none is current, only if at least half of the material lights are enabled.
        /// With 3 lights, 2 enabled passes (2 &gt;= 1.5) but 1 does not. With 2 lights, 1 enabled
        /// passes (1 &gt;= 1). Dividing by 2f keeps the half exact, because integer 3/2 would be 1.
        /// A model without light materials adds nothing.
        /// </summary>
        private void InitLightSettings(RoomObject roomObject)
        {
            List<LightMaterialObject3D> lightList = RoomObject.Object3D.GetLightMaterialObject3Ds();

            LightingMode lightMode = roomObject.Document.CurrentLightingMode ?? Lights.LightingMode.GetLightMode(roomObject.Document, LightingModeTypes.Nightlight);
            if (lightList != null && lightList.Count > 0)
            {
                int enabled = 0;
                foreach (LightMaterialObject3D mainLightMaterialObject in lightList)
                {
                    if (mainLightMaterialObject.ObjectLight.IsEnabled)
                        enabled++;
                }

                if (enabled >= lightList.Count / 2f)
                    LightSettings.Add(new LightSettings(lightMode, this));
            }

        }

        /// <summary>
        /// Reads from the main light, or gives 14 when the model has no light material; the setter
        /// writes every light material.
        /// </summary>
        public override int Samples
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                    return mainLight.ObjectLight.Samples;
                return 14;
            }
            set
            {
                foreach (var lo in GetLights())
                    lo.ObjectLight.Samples = value;
            }
        }

        public override bool IsVisibleToRender
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();

                return mainLight != null && mainLight.ObjectLight.IsVisibleToRender;
            }
            set
            {
                foreach (var lo in GetLights())
                    lo.ObjectLight.IsVisibleToRender = value;
            }
        }

        /// <summary>
        /// Built fresh on each read. It sits at the centre of the model's bounding box transformed
        /// by the room object's global matrix, or keeps the DefaultConnector's initial location
        /// when the room object has no connector.
        /// </summary>
        public override AbstractConnector Connector
        {
            get
            {
                var boundingBox = RoomObject.Object3D.CalculateBoundingBox();
                var result = new DefaultConnector();
                if (RoomObject.Connector != null)
                    result.Location = RoomObject.GlobalMatrix.Transform(boundingBox.CenterPoint);
                return result;
            }
        }

        /// <summary>
        /// Reads white without a main light; the setter writes every light material, so differing
        /// colours become one.
        /// </summary>
        public override Color Color
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.Color ?? Color.White;
            }
            set
            {
                var lights = RoomObject.Object3D.GetLightMaterialObject3Ds();


                foreach (var light in lights)
                {
                    light.ObjectLight.Color = value;
                }
            }
        }

        public override double IntensityLumen
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.IntensityLumen ?? 0d;
            }
            // Scales every material light by the ratio to the main light so their relative
            // brightness is kept. Example: main 1000 and other 500, set to 2000, gives a ratio of
            // 2, so the lights become 2000 and 1000. With no main light, or a ratio of zero, NaN
            // (0/0) or infinity, every light is set to the value directly.
            set
            {
                double check = 0;
                var mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                    check = value / mainLight.ObjectLight.IntensityLumen;
                foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                {
                    if (check != 0 && !double.IsNaN(check) && !double.IsInfinity(check))
                        lo.ObjectLight.IntensityLumen *= check;
                    else
                        lo.ObjectLight.IntensityLumen = value;
                }
            }
        }

        /// <summary>
        /// Boolean getters read false without a main light. The setters of Shadow, ShadowsQuality,
        /// Radius, Color and Samples reach the model through RoomObject without a null check, so
        /// they need a room object. The IsGiSource, IsVisibleSpecularHighlights and SourceRadius
        /// setters do nothing without one.
        /// </summary>
        public override bool Shadow
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight != null && mainLight.ObjectLight.Shadow;
            }
            set
            {
                foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                    lo.ObjectLight.Shadow = value;
            }
        }
         public override bool IsGiSource
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight != null && mainLight.ObjectLight.IsGiSource;
            }
            set
            {
                if (RoomObject != null)
                    foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                        lo.ObjectLight.IsGiSource = value;
            }
        }
      public override bool IsVisibleSpecularHighlights
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight != null && mainLight.ObjectLight.IsVisibleSpecularHighlights;
            }
            set
            {
                if (RoomObject != null)
                    foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                        lo.ObjectLight.IsVisibleSpecularHighlights = value;
            }
        }

        public override double SourceRadius
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.SourceRadius ?? 0d;
            }
            set
            {
                if (RoomObject != null)
                    foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                        lo.ObjectLight.SourceRadius = value;
            }
        }

        public override int ShadowsQuality
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.ShadowsQuality ?? 0;
            }
            set
            {
                foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                    lo.ObjectLight.ShadowsQuality = value;
            }
        }

        public override double Radius
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.Radius ?? 0d;
            }
            set
            {
                foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                    lo.ObjectLight.Radius = value;
            }
        }

        /// <summary>
        /// Read-only; Sphere when the model has no light material.
        /// </summary>
        public PrimitiveType PrimitiveType
        {
            get
            {
                var mainLight = GetMainLightMaterialObject3D();
                return mainLight?.ObjectLight.PrimitiveType ?? PrimitiveType.Sphere;
            }
        }

        private LightMaterialObject3D GetMainLightMaterialObject3D()
        {
            return GetMainLightMaterialObject3D(RoomObject);
        }

        /// <summary>
        /// Picks the light material that stands for the whole object. A single material is returned
        /// as is. With several, Sphere and Spot materials are preferred if any exist, and among the
        /// candidates the one with the highest IntensityLumen wins, the earliest on ties since the
        /// comparison is strict. Example: Rectangular 3000, Sphere 800 and Spot 1200 give the Spot.
        /// Rectangular 3000 with Geometry 4000 gives the Geometry. A null room object or an empty
        /// list gives null.
        /// </summary>
        public static LightMaterialObject3D GetMainLightMaterialObject3D(RoomObject roomObject)
        {
            if (roomObject == null)
                return null;
            var list = roomObject.Object3D.GetLightMaterialObject3Ds();
            if (list == null || list.Count == 0)
                return null;
            if (list.Count == 1)
                return list[0];
            var mainLights = list.Where(l => l.ObjectLight.PrimitiveType == PrimitiveType.Sphere || l.ObjectLight.PrimitiveType == PrimitiveType.Spot).ToList();
            if (mainLights.Count > 0)
                list = mainLights;
            LightMaterialObject3D mainLight = list[0];
            foreach (var l in list)
            {
                if (l.ObjectLight.IntensityLumen > mainLight.ObjectLight.IntensityLumen)
                    mainLight = l;
            }
            return mainLight;
        }

        /// <summary>
        /// Returns the model's light material list and needs a non-null RoomObject.
        /// </summary>
        public List<LightMaterialObject3D> GetLights()
        {
            return RoomObject.Object3D.GetLightMaterialObject3Ds();
        }

        public RoomObject RoomObject
        {
            get { return m_roomObject; }
        }

        public override Document.Document Document
        {
            get
            {
                if (m_roomObject == null)
                    return null;

                if (m_roomObject.Document == null)
                    return null;

                return m_roomObject.Document;
            }
        }

        /// <summary>
        /// IsEnabled is read first, then copied onto every light material before the base
        /// invalidation runs, so the materials follow this light's switch. Without a room object
        /// only the base part runs.
        /// </summary>
        public override void Invalidate()
        {
            bool enabled = IsEnabled;
            if (RoomObject != null)
                foreach (var lo in RoomObject.Object3D.GetLightMaterialObject3Ds())
                    lo.ObjectLight.IsEnabled = enabled;
            base.Invalidate();
        }

        /// <summary>
        /// Получить источник света объекта сцены
        /// </summary>
        /// <param name="lights">Источники света сцены</param>
        /// <param name="roomObject">Объект сцены</param>
        /// <returns></returns>
        public static RoomObjectLight GetRoomObjectLight(LightCollection lights, RoomObject roomObject)
        {
            // Linear search for the first RoomObjectLight whose RoomObject compares equal with ==.
            // Other light types are skipped, and null means none matched.
            foreach (var light in lights)
                if (light is RoomObjectLight)
                {
                    var roomObjectLight = light as RoomObjectLight;
                    if (roomObjectLight.RoomObject == roomObject)
                        return roomObjectLight;
                }
            return null;
        }

        /// <summary>
        /// Связанная IES-карта источника
        /// </summary>
        public override IesLightMap IesMap
        {
            // IesMap, UseTemperature, Temperature, SourceLength and IsRecessedSource read from and
            // write to the main light material only, so the other materials keep their own values.
            // Getters give null, false or 0 when there is no main light.
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return null;

                var materialLight = mainLight;
                return materialLight.ObjectLight.IesMap;
            }

            // Without a main light the value is dropped.
            set
            {
               LightMaterialObject3D materialLight = GetMainLightMaterialObject3D();
                if (materialLight != null)
                    materialLight.ObjectLight.IesMap = value;
            }
        }

        public override bool UseTemperature
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return false;
                var mLight = mainLight;
                return mLight.ObjectLight.UseTemperature;
            }
            set
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                {
                    var mLight = mainLight;
                    mLight.ObjectLight.UseTemperature = value;
                }
            }
        }

        public override double Temperature
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return 0;
                var mLight = mainLight;
                return mLight.ObjectLight.Temperature;
            }
            set
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                    mainLight.ObjectLight.Temperature = value;
            }
        }

        public override double SourceLength
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return 0;
                var mLight = mainLight ;
                return mLight.ObjectLight.SourceLength;
            }
            set
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                    mainLight.ObjectLight.SourceLength = value;
            }
        }

        public override bool IsRecessedSource
        {
            get
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight == null)
                    return false;
                var mLight = mainLight ;
                return mLight.ObjectLight.IsRecessedSource;
            }
            set
            {
                LightMaterialObject3D mainLight = GetMainLightMaterialObject3D();
                if (mainLight != null)
                    mainLight.ObjectLight.IsRecessedSource = value;
            }
        }

        /// <summary>
        /// m_autoSettings is read with SerializationInfo.GetBoolean, which throws if the entry is
        /// missing, while the other entries have fallbacks. A restored room object is told about
        /// this light so the link works from both sides again.
        /// </summary>
        protected RoomObjectLight(SerializationInfo info, StreamingContext context)
        {
            var infoEx = new SerializationInfoEx(info);

            m_roomObject = (RoomObject)info.GetValue("m_roomObject", typeof(RoomObject));
            AutoSettings = info.GetBoolean("m_autoSettings");
            AutoCreated = infoEx.GetValue("m_autoCreated", false);
            m_lightSettings = infoEx.GetValue("m_lightSettings", new LightSettingsList());
            m_roomObject?.AssignRoomObjectLight(this);
            Container = infoEx.GetValue<LightContainer>("Container", default(LightContainer));
        }

        /// <summary>
        /// Adds only the room object on top of the base data, under the key the deserialization
        /// constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_roomObject", m_roomObject);
        }

        /// <summary>
        /// The copy starts without a room object, so its main-light getters return defaults until
        /// AssignRoomObjectInternal links one.
        /// </summary>
        public RoomObjectLight CopyWithoutRoomObject(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RoomObjectLight(this, mapDict, false);
            
        }

        /// <summary>
        /// Full clone, including a deep clone of the room object through the same mapDict.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RoomObjectLight(this, mapDict,true);
        }

        /// <summary>
        /// The property assignments after the room object run through this class's overrides, so
        /// they land on the light materials of the newly assigned room object. When no room object
        /// was copied they are dropped, since each of those setters then finds no main light or
        /// checks RoomObject for null.
        /// </summary>
        private RoomObjectLight(RoomObjectLight s, IDictionary<DeepCloneable, DeepCloneable> mapDict, bool copyRoomObject = true)
            : base(s, mapDict)
        {
            if (copyRoomObject && s.m_roomObject != null)
                m_roomObject = (RoomObject)s.m_roomObject.DeepClone(mapDict);
            IesMap = CopyIfNotNull(s.IesMap, mapDict);
            UseTemperature = s.UseTemperature;
            Temperature = s.Temperature;
            SourceRadius = s.SourceRadius;
            SourceLength = s.SourceLength;
            IsRecessedSource = s.IsRecessedSource;
        }

        /// <summary>
        /// True as soon as any light material is Rectangular; false for a model with none.
        /// </summary>
        public bool ContainsRectangularObjectLight()
        {
            foreach (var lo in GetLights())
            {
                if (lo.ObjectLight.PrimitiveType == PrimitiveType.Rectangular)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Null is rejected before any state changes. Otherwise the field is set first and the room
        /// object is then told about this light, completing the two-way link.
        /// </summary>
        public void AssignRoomObjectInternal(RoomObject roomObject)
        {
            if (roomObject == null)
            {
                throw new ArgumentNullException("roomObject");
            }
            m_roomObject = roomObject;
            m_roomObject.AssignRoomObjectLight(this);
        }
    }
}
