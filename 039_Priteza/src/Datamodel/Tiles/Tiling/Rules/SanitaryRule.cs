using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	/// <summary>
	/// WallRule to be used to build sanitary rules
	/// </summary>
	[Serializable]
	public class SanitaryRule : WallRule
	{
		/// <summary>
		/// Builds a SanitaryRule tile rule
		/// </summary>
		/// <param name="wtBoard">the wall board that the rule applies to</param>
		/// <param name="subcategory">subcategory of Sanitary Object</param>
		public SanitaryRule(RuleWallBoard wtBoard, SanitarySubCategoryTypes subcategory)
			: base(wtBoard)
		{
			// Line, RoomObject and Surface stay null until set through their setters, which reject
			// null.
			Subcategory = subcategory;
		}

		/// <summary>
		/// Gets the Subcategory.
		/// </summary>
		public SanitarySubCategoryTypes Subcategory { get; private set; }

		/// <summary>
		/// Gets the roomobject.
		/// </summary>
		public RoomObject RoomObject { get; private set; }

		/// <summary>
		/// Gets the line.
		/// </summary>
		public Line2D Line { get; private set; }

		/// <summary>
		/// Sets the line.
		/// </summary>
		/// <param name="line">Line being set.</param>
		public void SetLine(Line2D line)
		{
			if (line == null) throw new ArgumentNullException("line");
			Line = line;
		}

		/// <summary>
		/// Sets the RoomObject.
		/// </summary>
		/// <param name="roomObject">RoomObject being set.</param>
		public void SetObject(RoomObject roomObject)
		{
			if (roomObject == null) throw new ArgumentNullException("roomObject");
			RoomObject = roomObject;
		}


		/// <summary>
		/// Sets the Surface.
		/// </summary>
		/// <param name="surface">Surface being set.</param>
		public void SetSurface(Surface surface)
		{
			if (surface == null) throw new ArgumentNullException("surface");
			this.Surface = surface;
		}

		/// <summary>
		/// Disconnects the tiling rule from the Room. It frees Room-specific objects, so that room can be disposed.
		/// </summary>
		public override void DisconnectFromTheRoom()
		{
			// Line and Subcategory are kept, so the rule can still be serialized after the room is
			// released.
			Surface = null;
			RoomObject = null;
		}

		#region Serialization and Clone

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected SanitaryRule(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only Subcategory and Line are saved. RoomObject and Surface come back null and must
			// be set again after loading.
			var sInfo = new SerializationInfoEx(info);

			Subcategory = sInfo.GetValue<SanitarySubCategoryTypes>("Subcategory");
			Line = sInfo.GetValue<Line2D>("Line");
		}

		/// <summary>
		/// ISerializable implementation.
		/// </summary>
		/// <param name="info"></param>
			/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base call stores the tiling board, and the rule's own values are added after it
			// under their own keys.
			base.GetObjectData(info, context);

			info.AddValue("Subcategory", Subcategory);
			info.AddValue("Line", Line);
		}

		#endregion Serialization and Clone
	}
}
