/*
 * Holds the placement data for one object in a kitchen template, plus worktop sizes keyed by
 * worktop type. The constructor takes a room object and its IDM data, a handing letter, the
 * segment and line it sits on, and a unit direction along that segment. WorktopProperties records
 * a worktop's location and size, and whether that size was given explicitly.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using Priteza.Datamodel;
using System.Xml.Schema;
using System.Windows.Forms;
using Priteza.Utils;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using System.Xml.XPath;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.XmlSerializers
{
	public class KitchenTemplateObjectProperties
	{
		private string variation;

		public Dictionary<IDMWorktopObject.WorktopTypes, WorktopProperties> WorktopProperties { get; set; }

		public KitchenTemplateObjectProperties(RoomObject rObject, int id, Segment2D segment, Segment2D line, string variation = null)
		{
			RoomObject = rObject;
			// The null-conditional chain turns a missing sanitary object or missing IDM data into
			// null, which the next check rejects.
			IDMObject idmObject = (RoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject);
			if (idmObject == null)
			{
				throw new ArgumentException("IDMObject");
			}
			ID = id;
			IdmObject = idmObject;
			// Handing stays null for any handing type other than Left or Right.
			if (IdmObject.LeftRightHandingType == IDMLeftRightHandingTypes.Left)
			{
				Handing = "L";
			}
			else if (IdmObject.LeftRightHandingType == IDMLeftRightHandingTypes.Right)
			{
				Handing = "R";
			}

			Segment = segment;
			Line = line;
			// A null or empty segment gives Vector2D.Zero instead of a normalized segment vector.
			if (segment == null || segment.IsEmpty())
			{
				Direction = Vector2D.Zero;
			}
			else
			{
				Direction = Segment.Vector;
				Direction.Normalize();
			}
			this.variation = variation;
		}

		public RoomObject RoomObject { get; private set; }

		public IDMObject IdmObject { get; private set; }

		public int ID { get; private set; }

		public double Height { get; set; }

		public double Depth { get; set; }

		public string Handing { get; private set; }

		/// <summary>
		/// A variation passed to the constructor wins; otherwise the selected variation IDs are
		/// read from the IDM data on every call.
		/// </summary>
		public string GetVariation()
		{
			if (variation != null)
			{
				return variation;
			}
			return RoomObject.SanitaryObject.GetIDMObjectData().GetSelectedVariationIDs();
		}

		public Segment2D Segment { get; private set; }

		public Segment2D Line { get; set; }

		public Vector2D Direction { get; private set; }
	}
	public class WorktopProperties
	{
		public WorktopProperties(Point2D location, double width, double depth)
		{
			Location = location;
			Width = width;
			Depth = depth;
			// Only this constructor, when called directly, leaves Modified true.
			Modified = true;
		}
		/// <summary>
		/// Chains with width and depth 0, then resets Modified to false.
		/// </summary>
		public WorktopProperties(Point2D location) : this(location, 0, 0)
		{
			Modified = false;
		}
		public Point2D Location { get; set; }
		public double Width { get; set; }
		public double Depth { get; set; }
		public bool Modified { get; set; }
	}
}
