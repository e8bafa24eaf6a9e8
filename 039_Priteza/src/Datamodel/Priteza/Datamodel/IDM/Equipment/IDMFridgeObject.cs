/*
 * Places a fridge inside a host object. A host up to 890 high gets a system box built to fit
 * inside it at Z 0. A taller host gets the default "Fridge" model, placed at the Z offset from the
 * fridge mounting info. In both cases the fridge is centred in width and aligned to the parent's
 * thickness.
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
	public class IDMFridgeObject : IDMEquipmentProxy
	{
		public IDMFridgeObject(IDMObject iDMObject) : base(iDMObject)
		{
			ID = "PriteZaFridge";
			var s = "PriteZa Fridge";
			OrderNumber = "PriteZa Fridge ";
			ItemText = new IDMItemText(s,s);
			TypeKey = new IDMTypeKey()
			{
				TK_TYPE = 26
				,TK_EQUIPMENTS = new System.Collections.Generic.List<IDMTkEquipment>()
					{ new IDMTkEquipment() { TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.Fridge }}
			};

			// The mounting info is fetched in both branches, but the low-host branch overrides its
			// Z offset with 0.
			var mountingInfo= IDMDbBuilder.GetFridgeMountingInfo(this);
			m_object3D = null;
			var zOffset = mountingInfo.Item1;
			// iDMObject is the same object as Parent, because the base constructor assigned it.
			// For example, a parent 600 wide and 720 high gets a box of 596 by 500 by 716 at Z 0.
			// A parent 1800 high gets the default model instead.
			if (iDMObject.Height <= 890)
			{
				m_object3D = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.BuildSystemBox((int)Parent.Width-4, 500, (int)Parent.Height - 4, this); //We only make it 500 deep.
				zOffset = 0;
			}
			else
			{
				m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Fridge");
			}
			var b = m_object3D.CalculateBoundingBox();
			BoundingBox = b;
			m_width = b.SizeX;
			m_height = b.SizeZ;
			m_thikness = b.SizeY;

			var xPos = Parent.Width/2 - b.SizeX/2;
			// Aligns the maximum-Y face with the parent's thickness. A model deeper than the
			// parent is clamped to offset 0.
			var yPos = Parent.Thickness - b.SizeY;
			if (yPos < 0)
				yPos = 0;
			yPos = yPos +0;

			Location = new Point3D(xPos, yPos, zOffset);
		}

		/// <summary>
		/// Adds the stored Z offset, which is 0 for the system-box case.
		/// </summary>
		public override double GetMountingHeight()
		{
			return Parent.GetMountingHeight() + Location.Z;
		}

		#region serialization

		protected IDMFridgeObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		
		#endregion
	}
}
