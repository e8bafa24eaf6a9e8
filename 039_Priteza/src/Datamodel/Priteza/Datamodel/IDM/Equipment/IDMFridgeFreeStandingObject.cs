/*
 * Builds a free-standing fridge proxy from a default 3D model rather than from the parent's size.
 * The constructor loads the model and takes its dimensions from the bounding box. It writes them
 * into a new basic profile as the shape parameters b, h and t, and then sets the geometry.
 */
using System;
using System.Runtime.Serialization;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
    [Serializable]
    public class IDMFridgeFreeStandingObject : IDMEquipmentProxy
    {
        public IDMFridgeFreeStandingObject(IDMObject iDMObject) : base(iDMObject)
        {
            this.ID = "PriteZaFreestanding";
            string name = "PriteZa Fridge Freestanding";
            this.OrderNumber = "PriteZa Fridge Freestanding ";
            this.ItemText = new IDMItemText(name, name);
            this.TypeKey =
                            new IDMTypeKey()
                            {
                                TK_TYPE = 26,
                                TK_EQUIPMENTS = new System.Collections.Generic.List<IDMTkEquipment>() { new IDMTkEquipment() { TK_EQUIPMENT_NO = 27 } }
                            };
            this.m_object3D = null;
            this.m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "FridgeFreestanding");
            var bb = this.m_object3D.CalculateBoundingBox();
            BoundingBox = bb;
            m_width = bb.SizeX;
            // Height comes from the Z size and thickness from the Y size, the reverse of the
            // dishwasher's mapping.
            m_height = bb.SizeZ;
            m_thikness = bb.SizeY;

            // The shape parameters are filled from the measured model, so at construction b, h and
            // t match the loaded model.
            this.BasicProfile = new IDMBasicProfile(996);
            this.BasicProfile.SetShapeParameters("b", this.m_width, false);
            this.BasicProfile.SetShapeParameters("h", this.m_height, false);
            this.BasicProfile.SetShapeParameters("t", this.m_thikness, false);
            SetGeometry(this.m_object3D);
        }

        /// <summary>
        /// Always 0, so the fridge's mounting height ignores the parent's mounting height.
        /// </summary>
        public override double GetMountingHeight()
        {
            return 0;
        }

        #region Serialization

        //Serialization
        protected IDMFridgeFreeStandingObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion Serialization
    }
}
