/*
 * Describes one part to be connected: its object, a variation object, its Baugruppe and, for the
 * PunktGeometry type, its own socket and pin. CompileTransform moves that socket by a matrix and
 * multiplies a copy of the matrix into RotationTransform, so repeated calls accumulate.
 * CompileTransform leaves the pin untouched.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.drametro.Geo
{
	[Serializable]
	public class ConnectedPartData
	{
		private Punkt m_socket;

		private Punkt m_pin;

		public global::Priteza.Geom3D.Objects3d.Object3D m_object3D = null;

		public string VariationPropertyDescription = "";

		public Matrix4D RotationTransform = new Matrix4D();

		public ConnectedPartData(ConnectedPartDataTypes connectedPartDataType, Object3D object3D, Socket socket, Pin pin, Baugruppe baugruppe, Object3D variationobject3D)
		{
			ConnectedPartDataType = connectedPartDataType;
			// The socket and pin are created only for PunktGeometry. For other types both stay
			// null, so the socket and pin arguments are not read.
			if (connectedPartDataType == ConnectedPartDataTypes.PunktGeometry)
			{
				// New Socket and Pin objects are built from the caller's fields.
				// CompileTransform's reassignments therefore do not change the caller's objects.
				m_socket = new Socket(socket.PunktTyp, socket.Location, socket.OrtX, socket.OrtZ);
				m_pin = new Pin(pin.PunktTyp, pin.Location, pin.OrtX, pin.OrtZ);
			}
			m_object3D = object3D;
			// baugruppe must not be null. Only the first entry of VariationPropertyItems is used,
			// and an empty or null list leaves the description empty and VariationPropertyItem
			// null.
			if (baugruppe.VariationPropertyItems != null && baugruppe.VariationPropertyItems.Count > 0)
			{
				VariationPropertyDescription = baugruppe.VariationPropertyItems[0].VariationProperty.Description;
				VariationPropertyItem = baugruppe.VariationPropertyItems[0];
			}
			Baugruppe = baugruppe;
			Variationobject3D = variationobject3D;
		}

		public ConnectedPartDataTypes ConnectedPartDataType { get; private set; }

		public OptionalBaugruppeVariationItem VariationPropertyItem { get; set; }

		public Baugruppe Baugruppe { get; private set; }

		public Object3D Variationobject3D { get; private set; }



		public Punkt Socket
		{
			get
			{
				return m_socket;
			}
			set
			{
				m_socket = value;
			}
		}

		public Punkt Pin
		{
			get
			{
				return m_pin;
			}
			set
			{
				m_pin = value;
			}
		}

		public void CompileTransform(Matrix4D transform)
		{
			// Types without a socket return early, so the socket is never dereferenced when it is
			// null.
			if (ConnectedPartDataType != ConnectedPartDataTypes.PunktGeometry)
			{
				return;
			}
			Point3D location = Socket.Location;
			Point3D location2 = transform.Transform(location);
			Socket.Location = location2;
			Vector3D positiveXPointVektor = transform.Transform(Socket.OrtX);
			// The axes are normalized again after transforming, so a matrix that scales still
			// leaves OrtX and OrtZ at unit length.
			positiveXPointVektor.Normalize();
			Socket.OrtX = positiveXPointVektor;
			positiveXPointVektor = transform.Transform(Socket.OrtZ);
			positiveXPointVektor.Normalize();
			Socket.OrtZ = positiveXPointVektor;
			// The matrix is cloned, so zeroing entries [3,0] to [3,2] does not change the caller's
			// matrix.
			Matrix4D rotationTransform = transform.Clone();
			rotationTransform[3, 0] = 0.0;
			rotationTransform[3, 1] = 0.0;
			rotationTransform[3, 2] = 0.0;
			RotationTransform *= rotationTransform;
		}

		public ObjectPartGroup ObjectPartGroupForConnect { get; set; }

		public List<ObjectPart> DefaultObjectParts { get; set; }
	}
}
