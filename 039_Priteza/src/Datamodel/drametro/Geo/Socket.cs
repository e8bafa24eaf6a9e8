using Priteza.Datamodel.Details.Common;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Ein Punkt.
	/// </summary>
	[System.Serializable]
	public class Socket : Punkt
	{
		/// <summary>
		/// The type is not written by the serialization, so after deserialization PunktTyp is null
		/// until someone sets it again.
		/// </summary>
		[System.NonSerialized]
		private SocketTyp m_punktTyp;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="punktTyp">
			/// Ein PunktTyp.
		/// </param>
		/// <param name="coordX">Koodinate X.</param>
		/// <param name="coordY">Koodinate Y.</param>
		/// <param name="coordZ">Koodinate Z.</param>
		/// <param name="v1X">Vektor1 X.</param>
		/// <param name="v1Y">Vektor1 Y.</param>
		/// <param name="v1Z">Vektor1 Z.</param>
		/// <param name="v2X">Vektor2 X.</param>
		/// <param name="v2Y">Vektor2 Y.</param>
		/// <param name="v2Z">Vektor2 Z.</param>
		public Socket(SocketTyp punktTyp, double coordX, double coordY, double coordZ, double v1X, double v1Y, double v1Z, double v2X, double v2Y, double v2Z)
			: base(coordX, coordY, coordZ, v1X, v1Y, v1Z, v2X, v2Y, v2Z)
		{
			m_punktTyp = punktTyp;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="punktTyp">
			/// Ein PunktTyp.
		/// </param>
		/// <param name="location">Coordinates.</param>
		/// <param name="vectorOrtX"><c>Ort</c> X.</param>
		/// <param name="vectorOrtZ"><c>Ort</c> Z.</param>
		public Socket(SocketTyp punktTyp, Point3D location, Vector3D vectorOrtX, Vector3D vectorOrtZ) :
			base(location.X, location.Y, location.Z, vectorOrtX.X, vectorOrtX.Y, vectorOrtX.Z, vectorOrtZ.X, vectorOrtZ.Y, vectorOrtZ.Z)
		{
			m_punktTyp = punktTyp;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="punktTyp">
			/// Ein PunktTyp.
		/// </param>
		/// <param name="punktTypID">Ein PunktTyp Id.</param>
		/// <param name="punkt">Ein Punkt.</param>
		public Socket(SocketTyp punktTyp, uint punktTypID, Punkt punkt): base(punktTypID, punkt)
		{
			m_punktTyp = punktTyp;
		}

		/// <summary>
		/// Die Punkt Typ Objekt des aktuellen Objektes.
		/// </summary>
		public SocketTyp PunktTyp
		{
			get
			{
				return m_punktTyp;
			}
		}

		/// <summary>
		/// Returns false only when both sides name a variant and they differ; a missing DrametroObject
		/// or an empty value on either side counts as active.
		/// </summary>
		public bool IsActive(BuildData data)
		{
			// PunktTyp is dereferenced unguarded once DrametroObject is present, so a null type (e.g.
			// after deserialization) throws here.
			if (data.DrametroObject != null &&
				!string.IsNullOrEmpty(PunktTyp.VarAuswahl) &&
				!string.IsNullOrEmpty(data.DrametroObject.LeftRight) &&
				data.DrametroObject.LeftRight != PunktTyp.VarAuswahl)
			{
				return false;
			}
			return true;
		}



		/// <summary>
		/// Die Kopie des Punkt-Objektes zurueckgeben.
		/// </summary>
		/// <returns>die Kopie des aktuellen Objektes.</returns>
		public Socket Clone()
		{
			// Shallow copy: the clone shares the same SocketTyp instance and any reference fields
			// of Punkt.
			return (Socket) MemberwiseClone();
		}

		/// <summary>
		/// Konstruktor fuer die serialisierung
		/// </summary>
		protected Socket( SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
		}

		/// <summary>
		/// Adds nothing beyond the base, which matches the type being excluded from serialization.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Socket(this, mapDict);
		}

		private Socket(Socket s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			// The shared mapDict makes sockets that referenced one SocketTyp still share a single
			// copy of it after a deep clone.
			m_punktTyp = DeepCloneable.CopyIfNotNull(s.m_punktTyp, mapDict);
		}
	}
}
