using System;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Geom3D;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Class that represents site objects of sanitary for visual rappresentation
    /// </summary>
    [Serializable]
    public class PortableSanitaryObject : ISerializable
    {
        /// <summary>
        /// Sanitary object containd in portable representation
        /// </summary>
        private ISanitary m_sanitaryObject;

        public PortableSanitaryObject(ISanitary sanitaryObject)
        {
            this.m_sanitaryObject = sanitaryObject;
        }

        /// <summary>
        /// The sanitary object contained in portable representation
        /// </summary>
        public ISanitary SanitaryObject => m_sanitaryObject;

		#region ISerializable-Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            info.AddValue("m_sanitaryObject", m_sanitaryObject);
        }
		#endregion
		#region ISerializable-Costructor
		protected PortableSanitaryObject(SerializationInfo info, StreamingContext context)
		{
            // The stored object is read back with the same key used in GetObjectData.
            this.m_sanitaryObject = (ISanitary)info.GetValue("m_sanitaryObject", typeof(ISanitary));
		}
		#endregion
	}
}
