/*
 * Models a ceiling filler panel as an equipment proxy attached to a parent object, and records
 * which side of that object the filler covers. The constructor takes the basic profile from the
 * parent and fixes the identity and type key. LocationType is set there and restored only by the
 * serialization constructor. Geometry and the connector come from IDMDbBuilder, which receives the
 * filler itself, so the builder sees the side and thickness chosen here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
    [Serializable]
    public class IDMCeilingFiller : IDMEquipmentProxy
    {
        public enum CeilingFillerSideTypes
        {
            /// <summary>
            /// Front through Left take the implicit values 0 to 4, so BACK = 5 continues the
            /// sequence without a gap. LocationType is written to the serialization stream as this
            /// enum, so keep these numbers stable.
            /// </summary>
            Front,
            FrontLeft,
            FrontRight,
            Right,
            Left,
            BACK = 5,
            BottomFront = 6,
            BottomLeft = 7,
            BottomRight = 8,
            CabinetFrontWall = 9,
            CabinetLeftWall = 10,
            CabinetRightWall = 11,
            Horizontal_b = 12,
            Horizontal_b1 = 13,
            LEFT_UPPER = 14,
            LeftSide = 15,
            Obverse = 16,
            RIGHT_UPPER = 17,
            RightSide = 18,
            TYPE_BACK = 19,
            TYPE_NAKLADKA_LEWA = 20,
            TYPE_NAKLADKA_PRAWA = 21,
            UPPER = 22,
        }

        public IDMCeilingFiller(IDMObject parentIDMObject, CeilingFillerSideTypes locationType) : base(parentIDMObject)
        {
            // Unlike the dishwasher and fridge proxies, this one takes its profile straight from
            // the parent object it is given.
            this.BasicProfile = parentIDMObject.BasicProfile;
            this.ID = "PriteZaCeilingFiller";
            string name = "Priteza Ceiling Fillert";
            this.OrderNumber = "Priteza Ceiling Filler";
            this.ItemText = new IDMItemText(name, name);
            this.TypeKey = new IDMTypeKey() { TK_TYPE = 13 };
            this.LocationType = locationType;
        }

        public override double Thickness
        {
            get
            {
                // The original object's thickness is used only when that object exists and the
                // thickness is positive. A missing original, or a thickness of 0 or less, falls
                // back to 16, so a zero-thickness original never yields a zero-thickness filler.
                if (this.OriginalIDMObject != null && this.OriginalIDMObject.Thickness > 0)
                {
                    return this.OriginalIDMObject.Thickness;
                }

                return 16;
            }
        }

        public CeilingFillerSideTypes LocationType { get; private set; }

        public AbstractConnector GetConnector()
        {
            return IDMDbBuilder.GetConnector(this);
        }

        /// <summary>
        /// Returns the geometry of the object
        /// </summary>
        /// <returns></returns>
        public override Object3D BuildGeometry(bool withTransformableParts = false)
        {
            List<TransformableObject3DPart> partList;
            //build the inital object
            Object3D returnObject = IDMDbBuilder.BuildGeometry(this, out partList);

            // When the builder returns null, the existing CachedGeometry is returned unchanged, so
            // a failed rebuild leaves the last geometry in place. With no cache, the result is
            // null.
            if (returnObject == null)
            {
                if (CachedGeometry != null)
                {
                    return CachedGeometry;
                }
                else
                {
                    return null;
                }
            }

            //set the whole part
            this.SetGeometry(returnObject);

            // Returns the cache after SetGeometry rather than returnObject, so callers get
            // whatever SetGeometry stored there.
            return CachedGeometry;
        }

        public override string ToString()
        {
            return OrderNumber;
        }

        #region Serialization

        //Serialization
        protected IDMCeilingFiller(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads LocationType through SerializationInfoEx with Front passed as the default
            // value.
            SerializationInfoEx myInfo = new SerializationInfoEx(info);
            //Fields
            this.LocationType = myInfo.GetValue<CeilingFillerSideTypes>("LocationType", CeilingFillerSideTypes.Front);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Must use the same key, LocationType, that the serialization constructor reads.
            info.AddValue("LocationType", this.LocationType);
        }

        #endregion Serialization
    }
}
