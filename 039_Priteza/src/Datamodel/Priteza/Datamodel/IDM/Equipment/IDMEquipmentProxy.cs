/*
 * Base class for placeholder equipment that a host IDMObject carries as a child. The constructor
 * attaches the proxy to its parent and gives it a default PriteZa product group. Subclasses then
 * load a 3D model into m_object3D and copy its bounding-box sizes into the dimension fields, and
 * BuildGeometry later hands a clone of that model to the geometry cache. Once OriginalIDMObject is
 * set, the identity, catalogue and price properties come from that object instead of the proxy's
 * own values. Width, Height and Thickness still always come from the loaded model. Subclasses
 * react to a new original object by overriding OriginalIDMObjectChanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Price;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
    [Serializable]
    public abstract class IDMEquipmentProxy : IDMObject
    {
        /// <summary>
        /// Write to this field only through the OriginalIDMObject property, so that the change hook
        /// runs.
        /// </summary>
        private IDMObject m_OriginalIDMObject;

        /// <summary>
        /// These are the values Width, Height and Thickness return. Each subclass decides which
        /// bounding-box axis fills which field.
        /// </summary>
        protected double m_width;
        protected double m_height;
        protected double m_thikness;

        /// <summary>
        /// Subclasses load this model, and it is serialized together with the proxy.
        /// </summary>
        protected Object3D m_object3D;


        public IDMEquipmentProxy(IDMObject parentIdmObject)
        {
            // The parent may be null, as the worktop group passes it. In that case the proxy is
            // added to no Children list, and the FeatureClassID and database ID values copied from
            // the parent are null.
            Parent = parentIdmObject;
            Parent?.Children?.Add(this);
            ProductGroup = new IDMProductGroup()
            {
                Name = "PriteZa", FeatureClassID = parentIdmObject?.ProductGroup?.FeatureClassID,
                Series = new IDMSeries()
                {
                    ID = "VISOF-Def", FeatureClassID = parentIdmObject?.ProductGroup?.Series?.FeatureClassID,
                    Name = "PriteZa", DatabaseInfo = new IDMDatabaseInfo()
                    {
                        ID = parentIdmObject?.DatabaseInfo?.ID, Name = "PriteZa Default", NativeBrandName = "PriteZa Default"
                    }
                }
            };
            // When the parent supplies no database ID, the ID is built from the runtime type name.
            // For a worktop group this gives
            // "NONE_Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMWorktopGroupObject".
            if (ProductGroup.Series.DatabaseInfo.ID == null)
            {
                ProductGroup.Series.DatabaseInfo.ID = "NONE_" + this.GetType().ToString();
            }
        }

        public IDMObject OriginalIDMObject
        {
            get => m_OriginalIDMObject;
            // The setter always calls the hook, even when the value is null or unchanged.
            set
            {
                m_OriginalIDMObject = value;
                OriginalIDMObjectChanged();
            }
        }

        /// <summary>
        /// Does nothing here. Subclasses override it to drop or reset state that depends on the
        /// original object.
        /// </summary>
        protected virtual void OriginalIDMObjectChanged()
        {
        }

        public BoundingBox BoundingBox { get; protected set; }

        public Point3D Location { get; set; }


        /// <summary>
        /// Does not cache m_object3D itself but passes a Clone of it to SetGeometry. A null model
        /// is passed on as null.
        /// </summary>
        public override Object3D BuildGeometry(bool withTransformableParts = false)
        {
            SetGeometry(m_object3D?.Clone());
            return CachedGeometry;
        }

        /// <summary>
        /// When an original object is set, these properties forward to it. Without one, they return
        /// the values that the subclass constructors assigned through base.
        /// </summary>
        public override string ID => OriginalIDMObject != null ? OriginalIDMObject.ID : base.ID;
        public override string Name => OriginalIDMObject != null ? OriginalIDMObject.Name : base.Name;
        public override IDMProductGroup ProductGroup => OriginalIDMObject != null ? OriginalIDMObject.ProductGroup : base.ProductGroup;
        public override string OrderNumber => OriginalIDMObject != null ? OriginalIDMObject.OrderNumber : base.OrderNumber;
        public override string EAN_NUMBER => OriginalIDMObject != null ? OriginalIDMObject.EAN_NUMBER : base.EAN_NUMBER;
        public override string Description => OriginalIDMObject != null ? OriginalIDMObject.Description : base.Description;

        public override Dictionary<string, string> SelectedVariationIDs => OriginalIDMObject != null ? OriginalIDMObject.SelectedVariationIDs : base.SelectedVariationIDs;

        public override IDMPriceFeatureGroupBasePriceRef PriceFeatureGroupBasePriceRef => OriginalIDMObject != null ? OriginalIDMObject.PriceFeatureGroupBasePriceRef : base.PriceFeatureGroupBasePriceRef;

        public override List<IDMAdditionalPriceGroup> AdditionalPriceGroups => OriginalIDMObject != null ? OriginalIDMObject.AdditionalPriceGroups : base.AdditionalPriceGroups;

        public override List<IDMOptionalitem> OptionalItems => OriginalIDMObject != null ? OriginalIDMObject.OptionalItems : base.OptionalItems;

        public override uint PRICE_TYPE_NO => OriginalIDMObject != null ? OriginalIDMObject.PRICE_TYPE_NO : base.PRICE_TYPE_NO;
        public override uint CALC_GROUP_NO => OriginalIDMObject != null ? OriginalIDMObject.CALC_GROUP_NO : base.CALC_GROUP_NO;
        public override uint EXCHANGE_ID_NO => OriginalIDMObject != null ? OriginalIDMObject.EXCHANGE_ID_NO : base.EXCHANGE_ID_NO;

        /// <summary>
        /// The size comes from the loaded model, even when an original object is set.
        /// </summary>
        public override double Width => m_width;

        public override double Height => m_height;

        public override double Thickness => m_thikness;

        #region serialization

        protected IDMEquipmentProxy(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            SerializationInfoEx ex = new SerializationInfoEx(info);
            // OriginalIDMObject is set through the property, which runs the subclass hook. It is
            // read before m_object3D and Location, so those restored values overwrite whatever the
            // hook cleared or reset.
            OriginalIDMObject = (IDMObject)info.GetValue("OriginalIDMObject", typeof(IDMObject));
            m_width = info.GetDouble("m_width");
            m_height = info.GetDouble("m_height");
            m_thikness = info.GetDouble("m_thikness");
            BoundingBox = (BoundingBox)info.GetValue("BoundingBox", typeof(BoundingBox));
            m_object3D = (Object3D)info.GetValue("m_object3D", typeof(Object3D));
            Location = (Point3D)info.GetValue("Location", typeof(Point3D));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("OriginalIDMObject", OriginalIDMObject);
            info.AddValue("m_width", m_width);
            info.AddValue("m_height", m_height);
            info.AddValue("m_thikness", m_thikness);
            info.AddValue("BoundingBox", BoundingBox);
            info.AddValue("m_object3D", m_object3D);
            info.AddValue("Location", Location);
        }

        #endregion
    }
}
