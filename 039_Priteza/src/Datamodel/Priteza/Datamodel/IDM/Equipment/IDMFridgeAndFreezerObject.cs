/*
 * Places a default fridge-freezer model inside a host object. The model is centred in width and
 * pushed so that its maximum-Y face meets the parent's thickness, with the offset never below 0.
 * The Z offset comes from the fridge mounting info that IDMDbBuilder supplies. The mounting height
 * is the parent's mounting height plus that Z offset. The class serializes nothing beyond the base
 * class.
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
	public class IDMFridgeAndFreezerObject : IDMEquipmentProxy
	{
		public IDMFridgeAndFreezerObject(IDMObject iDMObject) : base(iDMObject)
		{
			ID = "PriteZaFridgeAndFreezer";
			OrderNumber = "PriteZa Fridge &  Freezer ";
			ItemText = new IDMItemText("PriteZa Fridge & Freezer", "PriteZa Fridge & Freezer");
			TypeKey = new IDMTypeKey()
			{
				TK_TYPE = 26
				,TK_EQUIPMENTS = new System.Collections.Generic.List<IDMTkEquipment>()
					{ new IDMTkEquipment() { TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.Fridge__freezer_combination }}
			};

			// Only Item1 of the mounting info is used, as the Z position.
			var mountingInfo= IDMDbBuilder.GetFridgeMountingInfo(this);
			m_object3D = null;
			m_object3D = IDMDbBuilder.LoadDefault3DObject(this,"Fridge");

			var b = m_object3D.CalculateBoundingBox();
			BoundingBox = b;
			m_width = b.SizeX;
			m_height = b.SizeZ;
			m_thikness = b.SizeY;

			var xPos = Parent.Width/2 - b.SizeX/2;
			// For example, a parent 600 deep and a model 560 deep give 40. A model deeper than the
			// parent is clamped to 0.
			var yPos = Parent.Thickness - b.SizeY;
			if (yPos < 0)
				yPos = 0;
			yPos = yPos +0;

			Location = new Point3D(xPos, yPos, mountingInfo.Item1);
		}
		
		/// <summary>
		/// Works because Location.Z holds the mounting offset from Item1.
		/// </summary>
		public override double GetMountingHeight()
		{
			return Parent.GetMountingHeight() + Location.Z;
		}

		#region serialization

		/// <summary>
		/// This constructor is needed so that deserialization reaches the base constructor, even
		/// though the class adds no fields of its own.
		/// </summary>
		protected IDMFridgeAndFreezerObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		
		#endregion
	}
}
