/*
 * Represents a plinth strip under a parent cabinet as equipment, with one object per side and the
 * side kept in PlinthSideType. The constructor takes the parent's BasicProfile, builds the ID and
 * item text from the side name, and sets the plinth type key. Width and thickness come from
 * OriginalIDMObject when it gives a positive value, and fall back to fixed defaults otherwise.
 * Height, connector and geometry are all delegated to IDMDbBuilder, which receives this object.
 * Only PlinthSideType is serialized on top of the base data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
	[Serializable]
    public class IDMPlinthObject : IDMEquipmentProxy
	{
		/// <summary>
		/// Members without an explicit value take 0 to 4. Default, FrontSide, LeftEndSide,
		/// leftSide, RightEndSide and rightSide are aliases of Front, Left or Right, so they
		/// compare and serialize as those values.
		/// </summary>
		public enum PlinthSideTypes
		{
			Front,
            FrontLeft,
            FrontRight,
            Right,
            Left,
            BACK = 5,
            BackOfTheCarcass = 6,
            Default = Front,
            DefaultPlinth = 8,
            FrontSide = Front,
            LeftA = 10,
            LeftEndSide = Left,
            LeftSide = 12,
            leftSide = Left,
            PlinthObblique = 14,
            PlinthObblique2 = 15,
            RightA = 16,
            RightEndSide = Right,
            RightSide = 18,
            rightSide = Right,
            TYPE_NAKLADKA_LEWA = 20,
            TYPE_NAKLADKA_PRAWA = 21,
		}

        public PlinthSideTypes PlinthSideType { get; set; }

		/// <summary>
		/// The side type is appended to ID and item text, so each side of one cabinet gets a
		/// distinct ID, e.g. "PriteZaPlinth_FrontLeft".
		/// </summary>
		public IDMPlinthObject(IDMObject parentIDMObject, PlinthSideTypes plinthSideType = PlinthSideTypes.Front) : base(parentIDMObject)
		{
            BasicProfile = parentIDMObject.BasicProfile;
			PlinthSideType = plinthSideType;

            ID = "PriteZaPlinth_" + SideName(PlinthSideType);

			string itemText = "PriteZa Plinth - " + SideName(PlinthSideType);
			OrderNumber = "PriteZa Plinth";
			ItemText = new IDMItemText(itemText, itemText);

			TypeKey = new IDMTypeKey() { TK_TYPE = (uint)IDMTypeKeys.Plinth };
		}

		/// <summary>
		/// Falls back to 1000 when there is no original object or its width is zero or negative.
		/// For example, an original of width 600 gives 600, and one of width 0 gives 1000.
		/// </summary>
		public override double Width
		{
			get
			{
                if (OriginalIDMObject != null && OriginalIDMObject.Width > 0)
                {
                    return OriginalIDMObject.Width;
                }

                return 1000;
			}
		}

		public override double Height
		{
			get
			{
			    // Height is not stored: IDMDbBuilder computes it from this plinth on every read.
			    return IDMDbBuilder.GetHeightOfPlinth(this);
			}
		}

        /// <summary>
        /// Uses the same fallback as Width, with 16 as the default thickness.
        /// </summary>
        public override double Thickness
        {
            get
            {
                if (OriginalIDMObject != null && OriginalIDMObject.Thickness > 0)
                {
                    return OriginalIDMObject.Thickness;
                }

                return 16;
            }
        }

        public AbstractConnector GetConnector()
        {
            return IDMDbBuilder.GetConnector(this);
        }

		/// <summary>
		/// Rebuilds through IDMDbBuilder. A non-null result is stored with SetGeometry and then
		/// returned through CachedGeometry.
		/// </summary>
		public override global::Priteza.Geom3D.Objects3d.Object3D BuildGeometry(bool withTransformableParts = false)
		{
		    List<global::Priteza.Geom3D.Objects3d.TransformableObject3DPart> parts;
            global::Priteza.Geom3D.Objects3d.Object3D obj = IDMDbBuilder.BuildGeometry(this, out parts);
		    // When the builder yields nothing, the previous cached geometry is returned, which is
		    // null if none was ever built.
		    if (obj == null)
		    {
                if(CachedGeometry != null)
                { 
                    return CachedGeometry;
		        }
		        else
                {
                    return null;
                }
		    }

		    SetGeometry(obj);
		    return CachedGeometry;
		}
		        
        public override string ToString()
        {
            // Goes through SideName, so an aliased value still prints its first declared name.
            return Name + " - " + SideName(PlinthSideType);
        }

        /// <summary>
        /// The side's first declared name (Front, FrontLeft, FrontRight, Right, Left): the names after
        /// them share their values, and ToString may give any name of a value.
        /// </summary>
        private static string SideName(PlinthSideTypes side)
        {
            // Reflects over the enum fields on each call. The ToString fallback is reached only
            // when no member matches, for example a cast value such as 7.
            foreach (var field in typeof(PlinthSideTypes).GetFields(BindingFlags.Public | BindingFlags.Static))
                if ((PlinthSideTypes)field.GetValue(null) == side)
                    return field.Name;
            return side.ToString();
        }

        #region Serialization

        protected IDMPlinthObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The key "PlinthSideType" must match the one written in GetObjectData. A stream
			// without it makes GetValue throw.
			PlinthSideType = (PlinthSideTypes)info.GetValue("PlinthSideType", typeof(PlinthSideTypes));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base data is written first, then the side.
			base.GetObjectData(info, context);
			info.AddValue("PlinthSideType", PlinthSideType);
		}

		#endregion
	}
}
