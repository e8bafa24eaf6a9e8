/*
 * Represents a recess element beside or in front of a host object. The element shares the host's
 * BasicProfile, and LocationType records where it sits. Unlike the other proxies, it loads no
 * model in its constructor. BuildGeometry asks IDMDbBuilder to build the geometry each time,
 * caches it, and updates the bounding box and sizes. Until that first build, Width and Height stay
 * 0. After deserialization, sizes are rebuilt from the cached geometry when the stored width is
 * effectively zero.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment
{
    [Serializable]
    public class IDMRecessElementObject : IDMEquipmentProxy
    {
        /// <summary>
        /// The first five members take the implicit values 0 to 4, so Front is 0 and Left is 4. The
        /// rest have explicit values from Back = 5 onward. Serialized data stores these values, so
        /// reordering the first five would change what is read back.
        /// </summary>
        public enum RecessElementTypes
        {
            Front,
            FrontLeft,
            FrontRight,
            Right,
            Left,
            Back = 5,
            BackBackRecess = 6,
            DEFAULT = 7,
            Lateral = 8,
            LeftBackRecess = 9,
            RightBackRecess = 10,
            Side = 11,
            WORKTOP_LEFT = 12,
            WORKTOP_RIGHT = 13,
        }

        /// <summary>
        /// Starts at -1. Deserialization also falls back to -1 when the Length key is missing.
        /// </summary>
        public double m_length = -1;

        public IDMRecessElementObject(IDMObject parentIDMObject, RecessElementTypes locationType) : base(parentIDMObject)
        {
            BasicProfile = parentIDMObject.BasicProfile;
            ID = "PriteZaRecessElement";
            string s = "Priteza Recess Element";
            OrderNumber = "Priteza Recess Element";
            ItemText = new IDMItemText(s, s);
            TypeKey = new IDMTypeKey() {TK_TYPE = 5};
            LocationType = locationType;
        }

        /// <summary>
        /// Uses the original object's thickness only when it is positive. Otherwise it returns a
        /// fixed 16. For example, an original with thickness 0 gives 16.
        /// </summary>
        public override double Thickness
        {
            get
            {
                if (OriginalIDMObject != null && OriginalIDMObject.Thickness > 0)
                    return OriginalIDMObject.Thickness;
                return 16;
            }
        }

        /// <summary>
        /// Specifies the location of the recess element.
        /// If it's a front one or it's the one on the left or right side.
        /// </summary>
        public RecessElementTypes LocationType { get; private set; }

        public double Length
        {
            get => m_length;
            set => m_length = value;
        }

        /// <summary>
        /// The connector is built by IDMDbBuilder from this element's current state.
        /// </summary>
        public AbstractConnector GetConnector()
        {
            return IDMDbBuilder.GetConnector(this);
        }
        
        /// <summary>
        /// When the builder returns null, the last cached geometry is returned, or null if nothing
        /// was ever built, and the sizes are left unchanged. Here SizeY is the height and SizeZ the
        /// thickness.
        /// </summary>
        public override Object3D BuildGeometry(bool withTransformableParts = false)
        {
            var geom = IDMDbBuilder.BuildGeometry(this, out var TransformableParts);
            if (geom == null)
            {
                if (CachedGeometry != null)
                    return CachedGeometry;
                return null;
            }
            
            SetGeometry(geom);
            var b = geom.CalculateBoundingBox();
            BoundingBox = b;
            m_width = b.SizeX;
            m_height = b.SizeY;
            m_thikness = b.SizeZ;
            return CachedGeometry;
        }

        public override string ToString()
        {
            return OrderNumber;
        }

        #region serialization

        protected IDMRecessElementObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			SerializationInfoEx ex = new SerializationInfoEx(info);
			// Data without a LocationType key reads back as Front.
			LocationType = ex.GetValue<RecessElementTypes>("LocationType", RecessElementTypes.Front);
			m_length = ex.GetValue<double>("Length", -1);
		}

		/// <summary>
		/// Runs after the whole object graph has been deserialized. If the stored width is below
		/// 0.1 and cached geometry exists, the bounding box and sizes are recomputed from that
		/// geometry, using the same axis order as BuildGeometry.
		/// </summary>
		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			if (m_width < 0.1 && CachedGeometry != null)
			{
				var bb = CachedGeometry.CalculateBoundingBox();
				BoundingBox = bb;
				m_width = bb.SizeX;
				m_height = bb.SizeY;
				m_thikness = bb.SizeZ;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("LocationType", LocationType);
			info.AddValue("Length", m_length);
		}

		#endregion
	}
}
