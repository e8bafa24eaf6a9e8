/*
 * Places a default extractor hood under a host object. The host's width selects one of four
 * default models. The hood is centred in width, centred in depth without going below 0, and
 * lowered by a fixed Z correction of 40. The size is taken from the model's bounding box, and a
 * cube BasicProfile is created when the object has none. The mounting height applies the same 40
 * correction below the parent's mounting height.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
    [Serializable]
    public class IDMExtractorHoodObject : IDMEquipmentProxy
    {
        public IDMExtractorHoodObject(IDMObject iDMObject) : base(iDMObject)
        {
            ID = "PriteZaExtractorHood";
            OrderNumber = "PriteZa ExtractorHood ";
            ItemText = new IDMItemText("PriteZa ExtractorHood", "PriteZa ExtractorHood");
            TypeKey = new IDMTypeKey() {TK_TYPE = 26, TK_EQUIPMENTS = new List<IDMTkEquipment>() {new IDMTkEquipment() {TK_EQUIPMENT_NO = (uint)IDMEquipmentTypes.Extractor_hood}}};
            // This must be assigned before Location is computed, which uses it as -40.
            ZPositionCorection = 40;

            // A width below 800 selects ExtractorHood60, 800 to 899 selects ExtractorHood80, 900
            // to 999 selects ExtractorHood90, and 1000 or more selects ExtractorHood100. For
            // example, a parent 850 wide gets ExtractorHood80.
            if (Parent.Width < 800)
            {
                m_object3D = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.LoadDefault3DObject(this, "ExtractorHood60");
            }
            else if (Parent.Width < 900)
            {
                m_object3D = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.LoadDefault3DObject(this, "ExtractorHood80");
            }
            else if (Parent.Width < 1000)
            {
                m_object3D = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.LoadDefault3DObject(this, "ExtractorHood90");
            }
            else
            {
                m_object3D = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.LoadDefault3DObject(this, "ExtractorHood100");
            }

            var b = m_object3D.CalculateBoundingBox();
            BoundingBox = b;
            m_width = b.SizeX;
            // Here SizeZ is the height and SizeY the thickness, which is not the axis order used
            // by the armature and recess element classes.
            m_height = b.SizeZ;
            m_thikness = b.SizeY;

            // Centres the hood in width. For example, a parent 900 wide with a model 600 wide
            // gives 150.
            var xPos = Parent.Width/2 - b.SizeX/2;
            var yPos = Parent.Thickness/2 - b.SizeY/2;
            // When the hood is deeper than the parent, the negative offset is clamped so the hood
            // starts at the parent's Y origin.
            if (yPos < 0)
            {
                yPos = 0;
            }

            Location = new Point3D(xPos, yPos, -ZPositionCorection);

            // An existing profile is kept. A new cube profile takes b, h and t from the model's
            // width, height and thickness.
            if (this.BasicProfile == null)
            {
                BasicProfile = new IDMBasicProfile((uint) IDMShapeTypes.Cube);
                BasicProfile.SetShapeParameters("b", m_width);
                BasicProfile.SetShapeParameters("h", m_height);
                BasicProfile.SetShapeParameters("t", m_thikness);
            }
        }

        private double ZPositionCorection { get; set; }

        /// <summary>
        /// For example, a parent mounted at 2000 gives 1960.
        /// </summary>
        public override double GetMountingHeight()
        {
            return Parent.GetMountingHeight() -  ZPositionCorection;
        }

        #region serialization

        protected IDMExtractorHoodObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // GetDouble needs this key, so data written without ZPositionCorection cannot be read
            // back.
            ZPositionCorection = info.GetDouble("ZPositionCorection");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ZPositionCorection", this.ZPositionCorection);
        }

        #endregion
    }
}
