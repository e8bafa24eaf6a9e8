/*
 * Equipment proxy that places an oven model inside a parent IDMObject. The constructor takes its
 * geometry from a previous oven object, from the database or from a default model, sizes itself
 * from the model's bounding box and centres itself in the parent's width. When the original object
 * changes, the oven marks its geometry invalid and resets its location, so a later construction
 * from it reloads the geometry and recomputes the placement.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D.Objects3d;


namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMOvenObject : IDMEquipmentProxy
    {
        public IDMOvenObject(IDMObject iDMObject, IDMObject originalIDMObject, IDMOvenObject idmOvenObject) : base(iDMObject)
        {
            this.ID = "PriteZaOven";
            this.OrderNumber = "PriteZa Oven ";
            this.ItemText = new IDMItemText("PriteZa Oven", "PriteZa Oven");
            this.TypeKey = new IDMTypeKey() { TK_TYPE = 26, TK_EQUIPMENTS = new List<IDMTkEquipment>() { new IDMTkEquipment() { TK_EQUIPMENT_NO = 18 } } };
            this.OriginalIDMObject = originalIDMObject;
            // Model height used in the y offset below; the default model uses 46 instead.
            var ovenModelHeight = 43.0;

            if (idmOvenObject != null && idmOvenObject.m_object3D != null && !idmOvenObject.GeometrNotValid)
            {
                this.m_object3D = idmOvenObject.m_object3D;
            }

            if (this.m_object3D == null && this.OriginalIDMObject != null)
            {
                this.m_object3D = IDMDbBuilder.LoadDatabase3DObject(this);
            }

            if (this.m_object3D == null)
            {
                ovenModelHeight = 46;
                this.m_object3D = IDMDbBuilder.LoadDefault3DObject(this, "Oven");
            }

            // The bounding box's X, Z and Y sizes become width, height and thickness.
            BoundingBox boundingBox = this.m_object3D.CalculateBoundingBox();

            this.BoundingBox = boundingBox;
            this.m_width = boundingBox.SizeX;
            this.m_height = boundingBox.SizeZ;
            this.m_thikness = boundingBox.SizeY;


            // Example: a parent width of 600 and a model width of 560 give x = 20. For y, a
            // thickness of 560, a model depth of 600 and a model height of 43 give 560 - 557 + 8 =
            // 11; z comes from the first item of the mounting info.
            var x = Parent.Width / 2.0 - boundingBox.SizeX / 2.0;

            var y = Parent.Thickness - (boundingBox.SizeY - ovenModelHeight);
            y += 8d;
            var mountoingInfo = IDMDbBuilder.GetOvenMountingInfo(this);
            Location = new global::Priteza.Geom3D.Point3D(x, y, mountoingInfo.Item1);


            // A previous oven's non-zero location overrides the computed one.
            if (idmOvenObject != null && idmOvenObject.Location != global::Priteza.Geom3D.Point3D.Zero)
            {
                this.Location = idmOvenObject.Location;
            }
        }

        private bool GeometrNotValid = false;
        /// <summary>
        /// TK_EQUIPMENTS is refilled from the original object's equipment types only when it is
        /// empty.
        /// </summary>
        protected override void OriginalIDMObjectChanged()
        {
            base.OriginalIDMObjectChanged();

            if (this.OriginalIDMObject != null)
            {
                if (this.TypeKey.TK_EQUIPMENTS.Count == 0)
                {
                    this.TypeKey.TK_EQUIPMENTS.Clear();

                    foreach (var equipmentType in this.OriginalIDMObject.EquipmentTypes)
                    {
                        this.TypeKey.TK_EQUIPMENTS.Add(new IDMTkEquipment() { TK_EQUIPMENT_NO = (uint)equipmentType });
                    }
                }
            }


            this.GeometrNotValid = true;
            this.Location = global::Priteza.Geom3D.Point3D.Zero;
        }

        /// <summary>
        /// Location.Z is relative to the parent, so the parent's mounting height is added to it.
        /// </summary>
        public override double GetMountingHeight()
        {
            return this.Parent.GetMountingHeight() + this.Location.Z;
        }


        #region Serializable
        protected IDMOvenObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion


    }
}
