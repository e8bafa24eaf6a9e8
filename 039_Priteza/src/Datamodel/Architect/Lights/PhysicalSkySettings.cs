/*
 * Pairs a lighting mode with physical sky properties so the two can be serialized and deep-cloned
 * as one unit. Serialization stores both under their field names, and cloning deep-clones each
 * part with the shared mapDict.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class PhysicalSkySettings : DeepCloneable, System.Runtime.Serialization.ISerializable
    {
        private LightingMode m_lightingMode;

        private PhysicalSkyProperties m_skyProperties;

        /// <summary>
        /// Stores the given mode and properties as they are, without cloning them.
        /// </summary>
        public PhysicalSkySettings(LightingMode mode, PhysicalSkyProperties properties)
        {
            LightingMode = mode;
            SkyProperties = properties;
        }

        public LightingMode LightingMode
        {
            get { return m_lightingMode; }
            set { m_lightingMode = value; }
        }

        public PhysicalSkyProperties SkyProperties
        {
            get { return m_skyProperties; }
            set { m_skyProperties = value; }
        }
        #region ISerializable Members

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_lightingMode", m_lightingMode);
            info.AddValue("m_skyProperties", m_skyProperties);
        }

        /// <summary>
        /// Reads back the two entries GetObjectData writes; the key names must stay in step with
        /// it.
        /// </summary>
        protected PhysicalSkySettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            m_skyProperties = (PhysicalSkyProperties)info.GetValue("m_skyProperties", typeof (PhysicalSkyProperties));
            m_lightingMode = (LightingMode) info.GetValue("m_lightingMode", typeof (LightingMode));
        }

        #endregion
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new PhysicalSkySettings(this, mapDict);
        }

        /// <summary>
        /// Each part is cloned with the same mapDict as this object. Both fields must be non-null
        /// here, since DeepClone is called on each.
        /// </summary>
        private PhysicalSkySettings(PhysicalSkySettings s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_lightingMode = (LightingMode) s.m_lightingMode.DeepClone(mapDict);
            m_skyProperties = (PhysicalSkyProperties) s.m_skyProperties.DeepClone(mapDict);
        }

    }
}
