/*
 * Defines the room ceiling shell and a base for shells whose mode is attached to a construction
 * face. The ceiling shell keeps the room floor shell's behaviour but swaps in the ceiling contour,
 * the ceiling visibility lists and the ceiling dimension switch. It also always allows dimensions
 * to the nearest wall and builds electric symbols from all of the room's objects.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Snaping;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
	/// <summary>
	/// Ceiling of Room
	/// </summary>
	public sealed class RoomCeilingShell : RoomFloorShell
	{
		#region Constructors

		public RoomCeilingShell(AssociatedMode associatedMode)
			: base(associatedMode)
		{}

		#endregion

		#region Base Overrides

		public override Contour GetContour(bool dinamicGrid)
		{
			return Contours.GetRoomCeilingContour(Room);
		}

		protected override bool EnabledDimensions(SanitaryObjectType type)
		{
			return type.EnabledDimensionsOnCeiling;
		}

		protected override bool EnabledDimensionsToNearestWall
		{
			get { return true; }
		}

		public override List<SimpleOutputSymbol> CreateElectricSymbols()
		{
			// A missing room, or a room without an object list, gives an empty list through the
			// list overload rather than null.
			return GetElectricSymbols(this.Room?.RoomObjects);
		}

		protected override List<RoomObject> GetVisibleRoomObjects()
		{
			return OutputShell.GetVisibleRoomObjectsOnCeiling(Room);
		}

		protected override List<Priteza.Datamodel.Architect.Murals.Mural> GetVisibleMurals()
		{
			return OutputShell.GetVisibleMuralsOnCeiling(Room);
		}

		protected override List<Priteza.Datamodel.Architect.GroupObjects.GroupObject> GetVisibleGroups()
		{
			return OutputShell.GetVisibleGroupsOnCeiling(Room);
		}

		public override bool IsInterestinObject(object obj)
		{
			return (obj is Priteza.Datamodel.Architect.Murals.Mural || obj is RoomObject);
		}

		public override string GetViewName()
		{
			return "ROOM_CEIL";
		}

		public override int GetAssociatedObjectID()
		{
			// The ceiling shell reports no object ID, unlike the output page, which reports its
			// object's ID.
			return 0;
		}

		#endregion
	}

	public abstract class AssociatedFaceShell : AssociatedModeShell
	{
		private ConstructionFace _face;

		public AssociatedFaceShell(AssociatedMode associatedMode)
			: base(associatedMode)
		{
			// The as cast yields null for any object that is not a face, so such modes are
			// rejected here and Face stays non-null for the shell's lifetime.
			_face = AssociatedMode.Object as ConstructionFace;
			if (Face == null)
				throw new ArgumentException("associatedMode.Object must be Face");
		}

		/// <summary>
		/// Object, where we associated
		/// </summary>
		public ConstructionFace Face
		{
			get { return _face; }
		}
	}
}
