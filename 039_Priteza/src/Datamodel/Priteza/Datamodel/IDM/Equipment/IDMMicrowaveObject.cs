/*
 * Places a microwave inside a host object. The constructor picks the first model available, in
 * this order: the model of a previous microwave that is still valid, then the database model for
 * the original object, then a default model chosen by the mounting info. It then sizes the
 * microwave from the bounding box and positions it. Default models are shifted 30 in Y after
 * clamping the offset at 0. Other models are shifted 31 in Y without clamping. Changing the
 * original object marks the geometry as invalid, resets Location, and fills empty equipment type
 * keys from the original.
 */
using System;
using System.Runtime.Serialization;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
	[Serializable]
	public class IDMMicrowaveObject : IDMEquipmentProxy
	{
		public IDMMicrowaveObject(IDMObject iDMObject, IDMObject originalIDMObject,
			IDMMicrowaveObject idmMicrowaveObject) : base(iDMObject)
		{
			ID = "PriteZaMicrowave";
			OrderNumber = "PriteZa Microwave ";
			ItemText = new IDMItemText("PriteZa Microwave","PriteZa Microwave");
			TypeKey = new IDMTypeKey()
			{
				TK_TYPE = 26
				,TK_EQUIPMENTS = new System.Collections.Generic.List<IDMTkEquipment>()
					{ new IDMTkEquipment() { TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.Microwave }}
			};

			m_object3D = null;
			// Assigning OriginalIDMObject runs OriginalIDMObjectChanged on this new object. That
			// sets this object's GeometrNotValid and zeroes Location, which is assigned again at
			// the end of this constructor.
			OriginalIDMObject = originalIDMObject;

			bool standardObject = false;
			// The previous model is reused only if that object has one and its own GeometrNotValid
			// flag is false.
			if (idmMicrowaveObject != null && idmMicrowaveObject.m_object3D != null && !idmMicrowaveObject.GeometrNotValid)
			{
				m_object3D = idmMicrowaveObject.m_object3D;
			}

			if (m_object3D == null && OriginalIDMObject != null)
				m_object3D = IDMDbBuilder.LoadDatabase3DObject(this);

			// Item1 gives the Z position. Item2 selects the default model: above 390 gives
			// Microwave45, and 390 or less gives Microwave.
			var info = IDMDbBuilder.GetMicrowaveMountingInfo(this);
			if (m_object3D == null)
			{
				if(info.Item2 > 390)
					m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Microwave45");
				else
					m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Microwave");
				standardObject = true;
			}
			var b = m_object3D.CalculateBoundingBox();
			BoundingBox = b;
			m_width = b.SizeX;
			m_height = b.SizeZ;
			m_thikness = b.SizeY;

			var xPos = Parent.Width/2 - b.SizeX/2;
			var yPos = Parent.Thickness - b.SizeY;
			// For example, a parent 560 deep with a default model 600 deep has a raw offset of
			// -40. It is clamped to 0 and becomes 30. A database model of the same depth would end
			// at -9.
			if (standardObject)
			{
				if (yPos < 0)
					yPos = 0;
				yPos = yPos + 30;
			}
			else
			{
				yPos = yPos + 31;
			}


			Location = new Point3D(xPos,yPos, info.Item1);
		}

		private bool GeometrNotValid = false;
		
		/// <summary>
		/// Equipment types are copied from the original only when TK_EQUIPMENTS is empty. The
		/// constructor has already put one entry in it, so a freshly built microwave keeps its
		/// Microwave key.
		/// </summary>
		protected override void OriginalIDMObjectChanged()
		{
			base.OriginalIDMObjectChanged();
			if (OriginalIDMObject != null)
			{
				if (this.TypeKey.TK_EQUIPMENTS.Count == 0)
				{
					this.TypeKey.TK_EQUIPMENTS.Clear();
					foreach (var oiEquipmentType in OriginalIDMObject.EquipmentTypes)
					{
						this.TypeKey.TK_EQUIPMENTS.Add(new IDMTkEquipment(){TK_EQUIPMENT_NO = (uint)oiEquipmentType});
					}
				}
			}

			GeometrNotValid = true;
			Location = Point3D.Zero;
		}
		
		/// <summary>
		/// Adds the Z offset that the constructor took from Item1.
		/// </summary>
		public override double GetMountingHeight()
		{
			return Parent.GetMountingHeight() + Location.Z;
		}

		#region serialization

		protected IDMMicrowaveObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		
		#endregion
	}
}
