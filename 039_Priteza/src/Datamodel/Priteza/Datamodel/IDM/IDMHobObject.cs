/*
 * Builds a hob as equipment on a parent object, choosing its type, 3D model and position in the
 * constructor. An optional earlier hob can be passed in. Its model and X/Y position are reused
 * unless OriginalIDMObjectChanged has since marked its geometry invalid and zeroed its location.
 * The model's bounding box sets the hob's size. The hob is then centred over the parent's width
 * and thickness and placed at the parent's height plus the worktop height.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMHobObject : IDMEquipmentProxy
    {
        public IDMHobObject(IDMObject iDMObject, IDMObject originalIDMObject, IDMHobObject idmHobObject) : base(iDMObject)
        {
            ID = "PriteZaHob";
            OrderNumber = "PriteZa Hob ";
            this.ItemText = new IDMItemText("PriteZa Hob", "PriteZa Hob");
            
            IDMEquipmentTypes equipmentType = IDMEquipmentTypes.Hob;
            if (originalIDMObject?.EquipmentTypes != null && originalIDMObject.EquipmentTypes.Contains(IDMEquipmentTypes.Ceramic_hob))
            {
                equipmentType = IDMEquipmentTypes.Ceramic_hob;
            }
            TypeKey = new IDMTypeKey() { TK_TYPE = 26u, TK_EQUIPMENTS = new List<IDMTkEquipment>() { new IDMTkEquipment() { TK_EQUIPMENT_NO = (uint)equipmentType } } };
            OriginalIDMObject = originalIDMObject;

            // The model comes from the first available source: the earlier hob's model if it is
            // present and still valid, then the database model for OriginalIDMObject, then the
            // default "Hob" model.
            if (idmHobObject != null && idmHobObject.m_object3D != null && !idmHobObject.GeometrNotValid)
            {
                m_object3D = idmHobObject.m_object3D;
            }
            if (m_object3D == null && OriginalIDMObject != null)
            {
                m_object3D = IDMDbBuilder.LoadDatabase3DObject(this);
            }
            if (m_object3D == null)
            {
                //load default
                m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Hob");
            }

            var boundingBox = m_object3D.CalculateBoundingBox();
            BoundingBox = boundingBox;
            m_width = boundingBox.SizeX;
            m_height = boundingBox.SizeY;
            m_thikness = boundingBox.SizeZ;

            // For a Filler parent with a basic profile, shape parameter t1_v sets the thickness in
            // preference to t_v, and b1_v sets the width. Otherwise the parent's own Thickness and
            // Width apply.
            Double wp_thickness = Parent.Thickness;
            Double wp_width = Parent.Width;
            if (Parent.TypeKeyClass == IDMTypeKeyClass.Filler && Parent.BasicProfile != null)
            {
                if (Parent.BasicProfile.ShapeParameters.ContainsKey("t1_v"))
                {
                    wp_thickness = Parent.BasicProfile.ShapeParameters["t1_v"].Value;
                }
                else if (Parent.BasicProfile.ShapeParameters.ContainsKey("t_v"))
                {
                    wp_thickness = Parent.BasicProfile.ShapeParameters["t_v"].Value;
                }

                if (Parent.BasicProfile.ShapeParameters.ContainsKey("b1_v"))
                {
                    wp_width = Parent.BasicProfile.ShapeParameters["b1_v"].Value;
                }
            }

            // Centres the model. A 600 wide parent and a 580 wide model give X = 10. If the model
            // is thicker than the parent, Y is negative and is doubled: thickness 560 and SizeY
            // 600 give -20, then -40.
            var locationX = wp_width / 2 - boundingBox.SizeX / 2;
            var locationY = wp_thickness / 2 - boundingBox.SizeY / 2;
            //Correct irregular model
            if (locationY < 0)
            {
                locationY *= 2;
            }
                
            Location = new Point3D(locationX, locationY, Parent.Height + IDMDbBuilder.GetHeightOfWorktop(iDMObject));

            // Override if it is in not in default 
            if (idmHobObject != null && idmHobObject.Location != Point3D.Zero)
            {
                // Only X and Y are copied from the earlier hob, and Z stays at the freshly
                // computed height. A location of exactly zero counts as not moved.
                Location = new Point3D(idmHobObject.Location.X, idmHobObject.Location.Y, Location.Z);
            }
        }

        /// <summary>
        /// Refills the equipment list from the original object only when that list is empty. It
        /// then flags the geometry invalid and zeroes Location, so a hob built from this one loads
        /// a fresh model and falls back to the centred position.
        /// </summary>
        protected override void OriginalIDMObjectChanged()
        {
            base.OriginalIDMObjectChanged();
            if (OriginalIDMObject != null && TypeKey.TK_EQUIPMENTS.Count == 0)
            {
                TypeKey.TK_EQUIPMENTS.Clear();
                foreach (var eqType in OriginalIDMObject.EquipmentTypes)
                {
                    TypeKey.TK_EQUIPMENTS.Add(new IDMTkEquipment() { TK_EQUIPMENT_NO = (uint)eqType });
                }
            }
            GeometrNotValid = true;
            Location = Point3D.Zero;
        }

        /// <summary>
        /// Not written by this class's GetObjectData, so it is not kept across serialization.
        /// </summary>
        private Boolean GeometrNotValid;

        public override double GetMountingHeight()
        {
            return Parent.GetMountingHeight() + Parent.Height + IDMDbBuilder.GetHeightOfWorktop(Parent);
        }

        protected IDMHobObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
