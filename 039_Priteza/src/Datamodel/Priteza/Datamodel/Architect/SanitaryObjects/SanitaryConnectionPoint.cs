/*
 * Adds a connection kind to a Punkt, the location plus orientation vectors used for sanitary
 * lines. The kind is stored as ConnectionPointTypes and translated to and from the sanitary
 * ConnectionType enum. Socket and Pin are mapped by name, and every other value is cast across by
 * its number. Serialization writes the kind under "m_connectionType" after the base data. Deep
 * cloning rebuilds the point from its location, its X and Z vectors and its kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Geom3D;
using SanitaryConnectionType = Priteza.Datamodel.Priteza.Datamodel.Sanitary.ConnectionType;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects
{
	/// <summary>
	/// Class that reappresent a sanitary connection point for sanitary lines
	/// </summary>
	[Serializable]
	public class SanitaryConnectionPoint : Punkt, ISerializable
	{
		private ConnectionPointTypes m_connectionType;

		#region Constructors
		public SanitaryConnectionPoint(ConnectionPointTypes waterConnectionType, double coordX, double coordY, double coordZ,
			double v1X, double v1Y, double v1Z, double v2X, double v2Y, double v2Z)
			: base(coordX, coordY, coordZ, v1X, v1Y, v1Z, v2X, v2Y, v2Z)
		{
			m_connectionType = waterConnectionType;
		}
		public SanitaryConnectionPoint(ConnectionPointTypes waterConnectionType, Point3D location, Vector3D vectorOrtX, Vector3D vectorOrtZ)
			: base(location.X, location.Y, location.Z, vectorOrtX.X, vectorOrtX.Y, vectorOrtX.Z, vectorOrtZ.X, vectorOrtZ.Y, vectorOrtZ.Z)
		{
			this.m_connectionType = waterConnectionType;
		}
		#endregion

		#region ISerializable-Constructor
		/// <summary>
		/// Unlike the protected deserialization constructor, this one ignores any stored kind and
		/// uses the caller's value instead.
		/// </summary>
		public SanitaryConnectionPoint(ConnectionPointTypes waterConnectionType, SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_connectionType = waterConnectionType;
		}

		protected SanitaryConnectionPoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_connectionType = (ConnectionPointTypes)info.GetValue("m_connectionType", typeof(ConnectionPointTypes));
		}
		#endregion

		#region ISerializable-Implementation
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Must use the same key that the protected constructor reads.
			info.AddValue("m_connectionType", m_connectionType);
		}
		#endregion

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SanitaryConnectionPoint(this, mapDict);
		}

		/// <summary>
		/// Goes through the Point3D constructor, so only the location, OrtX, OrtZ and the kind are
		/// copied to the clone.
		/// </summary>
		protected SanitaryConnectionPoint(SanitaryConnectionPoint s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: this(s.ConnectionType, s.Location, s.OrtX, s.OrtZ)
		{ }

		/// <summary>
		/// The type of water connection from the point
		/// </summary>
		public ConnectionPointTypes ConnectionType => m_connectionType;

		public SanitaryConnectionType GetConnectionType()
		{
			switch (m_connectionType)
			{
                case ConnectionPointTypes.Socket:
					return SanitaryConnectionType.Socket;
				case ConnectionPointTypes.Pin:
					return SanitaryConnectionType.Pin;
				default:
					// The cast keeps the numeric value, so for kinds other than Socket and Pin
					// both enums must use the same numbers.
					return (SanitaryConnectionType)ConnectionType;

			}
		}

		/// <summary>
		/// Mirrors GetConnectionType: Pin and Socket are mapped by name, and other values are cast
		/// by number.
		/// </summary>
		public SanitaryConnectionPoint(SanitaryConnectionType connType, Point3D location, Vector3D vectorOrtX, Vector3D vectorOrtZ)
			: base(location.X, location.Y, location.Z, vectorOrtX.X, vectorOrtX.Y, vectorOrtX.Z, vectorOrtZ.X, vectorOrtZ.Y, vectorOrtZ.Z)
		{
			switch (connType)
			{
				case SanitaryConnectionType.Pin:
					this.m_connectionType = ConnectionPointTypes.Pin;
					break;
				case SanitaryConnectionType.Socket:
					this.m_connectionType = ConnectionPointTypes.Socket;
					break;
				default:
					this.m_connectionType = (ConnectionPointTypes)connType;
					break;
			}
		}
	}
}
