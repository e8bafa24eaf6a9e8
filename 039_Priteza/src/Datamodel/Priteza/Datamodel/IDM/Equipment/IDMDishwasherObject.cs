/*
 * Builds a dishwasher equipment proxy whose size and placement come from its parent cabinet. The
 * constructor picks the box dimensions by the parent's base type and reads width, height and
 * thickness from the box's bounding box. It then centres the box across the parent's width and
 * places it so it ends at the parent's thickness along Y. Mounting height is the parent's mounting
 * height plus the Z offset chosen here.
 */
using System;
using System.Runtime.Serialization;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
    [Serializable]
    public class IDMDishwasherObject : IDMEquipmentProxy
    {
        public IDMDishwasherObject(IDMObject iDMObject) : base(iDMObject)
        {
            this.ID = "PriteZaDishwasher";
            string name = "PriteZa Dishwasher";
            this.OrderNumber = "PriteZa Dishwasher ";
            this.ItemText = new IDMItemText(name, name);
            this.TypeKey =
                            new IDMTypeKey()
                            {
                                TK_TYPE = 26,
                                TK_EQUIPMENTS = new System.Collections.Generic.List<IDMTkEquipment>() { new IDMTkEquipment() { TK_EQUIPMENT_NO = 25 } }
                            };
            this.m_object3D = null;
            var locationZ = 0d;
            // In a tall cabinet, Z and the height come from the builder's mounting info, and the
            // box gets the parent's width less 24, its thickness less 10 and the mounted height
            // less 20. Any other parent gives Z 0, a fixed 500 as the second dimension, and width
            // and height each 4 below the parent's.
            if (iDMObject.BaseType == Enums.IDMTypeKeys.TallCabinet)
            {
                var info = IDMDbBuilder.GetDishwasherMountingInfo(this);
                locationZ = info.LocationZ;
                this.m_object3D = IDMDbBuilder.BuildSystemBox((int)Parent.Width - 24, (int)Parent.Thickness - 10, (int)(info.Height - 20), this);
            }
            else
            {
                this.m_object3D = IDMDbBuilder.BuildSystemBox((int)Parent.Width - 4, 500, (int)Parent.Height - 4, this);
            }
            var bb = this.m_object3D.CalculateBoundingBox();
            BoundingBox = bb;
            m_width = bb.SizeX;
            m_height = bb.SizeY;
            m_thikness = bb.SizeZ;
            // Centres the box on X. For example, a 576 wide box in a 600 wide parent gives 600/2 -
            // 576/2 = 12.
            var locationX = Parent.Width / 2 - bb.SizeX / 2;
            // Aligns the box's end with the parent's thickness. For example, thickness 560 and a Y
            // size of 500 give 60, and a box deeper than the parent is clamped to 0 instead of
            // going negative.
            var locationY = Parent.Thickness - bb.SizeY;
            if (locationY < 0)
            {
                locationY = 0;
            }

            locationY += 0;

            Location = new Point3D(locationX, locationY, locationZ);
        }

        /// <summary>
        /// Adds Location.Z, which is 0 unless the parent was a tall cabinet, to the parent's own
        /// mounting height.
        /// </summary>
        public override double GetMountingHeight()
        {
            return this.Parent.GetMountingHeight() + this.Location.Z;
        }

        #region Serialization

        //Serialization
        protected IDMDishwasherObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion Serialization
    }
}
