/*
 * Models a room object tagged with a type string, plus helpers that find such objects in a room.
 * Each Impact starts hidden, reports itself as suppressed for 3D, and refuses angle, width,
 * thickness and height edits. ImpactManager scans a room's RoomObjects and collects Impact
 * instances: all of them, only the first, or those with a given type. ImpactTypes supplies the
 * type strings. Serialization stores only the type, while deep cloning also copies the default
 * mounting height.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Impacts
{
	[Serializable]
	public sealed class Impact : RoomObject
	{
		/// <summary>
		/// Type tag matched by ImpactManager.GetImpacts(room, type). It is set once per instance
		/// and restored from the "Impact.m_type" key.
		/// </summary>
		private readonly string m_type;
        /// <summary>
        /// Returned as the default mounting height. It starts at 0.0 and is copied on deep clone,
        /// but GetObjectData does not write it, so a deserialized Impact reads 0.0 until
        /// SetDefaultMountingHeight is called.
        /// </summary>
        private double m_defaultMountingHeight = 0.0;

        // ------------------------
        public Impact(string type, Object3D vrmlObject3D)
			: base(vrmlObject3D, null)
		{
			m_type = type;
            // Impacts start invisible; SuppressedFor3D below also reports true.
            Visible = false;
		}

		// ------------------------
		public override bool SuppressedFor3D => true;

		// ------------------------
		public string Type => m_type;

	    public override bool IsFinallyRoomObject => false;

	    // ------------------------
	    public override bool CanModifyAngle { get { return false; } }
		/// <summary>
		/// Width, thickness and height, like angle, are reported as not editable for impacts.
		/// </summary>
		public override bool CanModifyWidth { get { return false; } }
		public override bool CanModifyThickness { get { return false; } }
		public override bool CanModifyHeight { get { return false; } }
		
        // ------------------------
        protected override double GetDefaultMountingHeightInternal()
        {
            return m_defaultMountingHeight;
        }

        public void SetDefaultMountingHeight( double value )
        {
            m_defaultMountingHeight = value;
        }

		// ------------------------
		[Description("bullshit")]
		public Area GetShapeOnGroundEx(double scale)
		{
			// The radius shrinks as scale grows. With scale 2 the radius is 7.5, so the ellipse
			// box is 15 by 15, with its left edge 7.5 left of the shape's bounds centre and its y
			// origin 1.5 below that centre.
			var radius = 15.0 / scale;
			Geom2D.Point2D center = Shape.GetBounds().Center;
			var area = new Area(new Ellipse2D(center.X - radius, center.Y - radius * 0.2, radius * 2, radius * 2));
			// The ellipse is built from Shape's bounds, moved by GetMatrix2D, and then unioned
			// with the ground shape, so the result contains both.
			area.Transform(GetMatrix2D());
			area.Add(GetShapeOnGround());
			return area;
		}

		#region serialization
		// ------------------------
		private Impact(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only the type string is read back here, under the same key GetObjectData writes.
			m_type = info.GetString("Impact.m_type");
		}

		// ------------------------
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Impact.m_type", m_type);
		}
		#endregion

		#region deep cloneable
		// ------------------------
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			DisconnectFromRoom();
			return new Impact(this, mapDict);
		}

		// ------------------------
		private Impact(Impact srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			m_defaultMountingHeight = srcObj.m_defaultMountingHeight;
			m_type = srcObj.m_type;
		}
		#endregion
	}


	// ------------------------
	public class ImpactManager
	{
		/// <summary>
		/// Private constructor: the class is used only through its static methods.
		/// </summary>
		private ImpactManager()
		{
		}

		// ------------------------
		static public ICollection GetImpacts(Room room)
		{
			// Returns a new ArrayList holding every Impact of room.RoomObjects in enumeration
			// order. The list is empty when the room has none.
			ArrayList list = new ArrayList();
			foreach (RoomObject aux in room.RoomObjects)
			{
				if (aux is Impact)
				{
					Impact impact = (Impact)aux;
					list.Add(impact);
				}
			}
			return list;
		}

		// ------------------------
		static public Impact GetFirstImpact(Room room)
		{
			// Builds the full list and returns its first element, or null when the room holds no
			// Impact.
			ICollection impacts = GetImpacts(room);
			foreach (Impact impact in impacts)
			{
				return impact;
			}
			return null;
		}

	    /// <summary>
	    /// Matches Type with string ==, which is exact and case-sensitive. Passing null selects
	    /// Impacts whose Type is null.
	    /// </summary>
	    static public ICollection GetImpacts(Room room, string type)
		{
			ArrayList list = new ArrayList();
			foreach (RoomObject aux in room.RoomObjects)
			{
			    var impact = aux as Impact;
				if (impact != null && impact.Type == type)
				{
					list.Add(impact);
				}
			}
			return list;
		}
	}	

	// ------------------------
	public class ImpactTypes
	{
		private ImpactTypes()
		{
		}

		/// <summary>
		/// Plain strings meant for Impact.Type and compared by ImpactManager.GetImpacts(room,
		/// type).
		/// </summary>
		public static string Electrical = "Electrical";
		public static string Sanitary = "Sanitary";
		public static string WaterInOut = "WaterInOut";
		public static string WC = "WC";
		public static string Shower = "Shower";
		public static string DIMMER = "Dimmer";
		public static string TOGGLE_SWITCH = "Toggle switch";
		public static string SOCKET_OUTLET_WITH_SWITCH = "Socket outlet with switch";
		public static string SWITCH = "Switch";
		public static string WALL_LIGHT = "Wall light";
		public static string DOUBLE_SOCKET_OUTLET = "Double socket outlet";
		public static string SOCKET_OUTLET_SWITCHABLE = "Socket outlet switchable";
		public static string SOCKET_OUTLET = "Socket outlet";
        public static string DOUBLE_SWITCH = "Double switch";
        public static string CENTRAL_EARTHING = "Central earthing";
        public static string EARTHING = "Earthing";
        public static string LIGHT = "Light";
        public static string BREAKER = "Breaker";
        public static string BREAKER_2POLE = "Breaker 2pole";
        public static string BREAKER_3POLE = "Breaker 3pole";

    }
}
