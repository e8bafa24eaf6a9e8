/*
 * Places a fitting as a child of a host object. The constructor reuses the 3D model and Pin of a
 * given armature when that armature has a model. Otherwise it loads the model from the database
 * for the original object, or a default "Armature" model. It then takes the size from the model's
 * bounding box. If the original object changes, the model is dropped and is loaded again lazily in
 * BuildGeometry. The mounting height is measured from the parent's top, plus the worktop
 * thickness, plus a stored correction.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
	[Serializable]
	public class IDMArmatureObject : IDMEquipmentProxy
	{
		public IDMArmatureObject(IDMObject parentIDMObject, IDMObject originalIDMObject, IDMArmatureObject idmArmatureObject) : base(parentIDMObject)
		{
			ID = "PritezaArmature";
			OrderNumber = "PriteZa Armature";
			// OriginalIDMObject must be set before the geometry is copied or loaded. Its setter
			// calls OriginalIDMObjectChanged, which clears m_object3D, so setting it later would
			// throw away the model.
			OriginalIDMObject = originalIDMObject;
			ItemText = new IDMItemText("PriteZa Armature","PriteZa Armature");
			TypeKey = new IDMTypeKey() {TK_TYPE = 30u};
			if (idmArmatureObject != null && idmArmatureObject.m_object3D != null)
			{
				m_object3D = idmArmatureObject.m_object3D;
				Pin = idmArmatureObject.Pin.Clone();
			}
            if (m_object3D == null)
            {
                LoadGeometry();
            }
			// Unlike the hood and fridge classes, this class uses SizeY as the height and SizeZ as
			// the thickness.
			var b = m_object3D.CalculateBoundingBox();
			BoundingBox = b;
			m_width = b.SizeX;
			m_height = b.SizeY;
			m_thikness = b.SizeZ;
		}

		/// <summary>
		/// A database model is tried only when an original object exists. The default "Armature"
		/// model is the last fallback.
		/// </summary>
		private void LoadGeometry()
		{
			if(m_object3D == null && OriginalIDMObject != null)
				m_object3D = IDMDbBuilder.LoadDatabase3DObject(this);
			if(m_object3D == null)
				m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Armature");
		}

		public global::Priteza.Datamodel.Drametro.Geo.Pin Pin { get; set; }

		/// <summary>
		/// Clears the model so that the next BuildGeometry call loads the one for the new original
		/// object.
		/// </summary>
		protected override void OriginalIDMObjectChanged()
		{
			base.OriginalIDMObjectChanged();
			m_object3D = null;
		}

		public AbstractConnector GetDefaultConnector(Point2D sinkCenter)
		{
			return new DefaultConnector();
		}

		/// <summary>
		/// Only the serialization constructor assigns this value, so a newly built armature keeps 0
		/// here.
		/// </summary>
		private double PositionCorectionForSink { get; set; }

		/// <summary>
		/// The result is relative to the parent's mounting height. For example, a parent 720 high
		/// with a worktop 40 thick and a correction of 0 gives 760.
		/// </summary>
		public double GetDefaultMountingHeight()
		{
			return Parent.Height + IDMDbBuilder.GetHeightOfWorktop(Parent) + PositionCorectionForSink;
		}

		/// <summary>
		/// Adds the parent's own mounting height. With the example above and a parent at 100, the
		/// result is 860.
		/// </summary>
		public override double GetMountingHeight()
		{
			return Parent.GetMountingHeight() + GetDefaultMountingHeight();
		}

		/// <summary>
		/// Reloads the model if a change of the original object cleared it, then lets the base
		/// class clone it into the cache.
		/// </summary>
		public override Object3D BuildGeometry(bool withTransformableParts = false)
		{
            if (m_object3D == null)
            {
                LoadGeometry();
            }
			return base.BuildGeometry(withTransformableParts);
		}

		#region serialization
		protected IDMArmatureObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// GetDouble needs the key to be present. Pin, in contrast, is read with default(Pin)
			// as its fallback.
			PositionCorectionForSink = info.GetDouble("PositionCorectionForSink");
			SerializationInfoEx ex = new SerializationInfoEx(info);
			Pin = ex.GetValue<global::Priteza.Datamodel.Drametro.Geo.Pin>("Pin", default(global::Priteza.Datamodel.Drametro.Geo.Pin));
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("PositionCorectionForSink", PositionCorectionForSink);
			info.AddValue("Pin", Pin);
		}
		
		#endregion
	}
}
