using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace ApertureCommands
{
	/// <summary>
	/// Sorts room objects by the sanitary subcategory of their sanitary data.
	/// </summary>
	internal static partial class SanitaryCategoryResolver
	{
		/// <summary>
		/// The subcategory of the object's sanitary data; Unknown for objects without any.
		/// </summary>
		public static SanitarySubCategoryTypes GetSubCategory(RoomObject roomObject)
		{
			if (roomObject?.SanitaryObject == null)
			{
				return SanitarySubCategoryTypes.Unknown;
			}
			return roomObject.SanitaryObject.GetObjectSubcategory();
		}

		/// <summary>
		/// The room's objects of the subcategory.
		/// </summary>
		public static List<RoomObject> GetObjectsByType(SanitarySubCategoryTypes subCategory, Room room)
		{
			List<RoomObject> result = new List<RoomObject>();
			if (room == null)
			{
				return result;
			}
			foreach (RoomObject roomObject in room.RoomObjects)
			{
				if (roomObject.SanitaryObject != null && GetSubCategory(roomObject) == subCategory)
				{
					result.Add(roomObject);
				}
			}
			return result;
		}

		/// <summary>
		/// The objects of the list that have the same subcategory as the given object, the object
		/// itself included.
		/// </summary>
		public static List<RoomObject> GetObjectsByType(RoomObject roomObject, List<RoomObject> roomObjects)
		{
			List<RoomObject> result = new List<RoomObject>();
			if (roomObject?.SanitaryObject == null || roomObjects == null)
			{
				return result;
			}
			SanitarySubCategoryTypes subCategory = GetSubCategory(roomObject);
			foreach (RoomObject other in roomObjects)
			{
				if (other.SanitaryObject != null && GetSubCategory(other) == subCategory)
				{
					result.Add(other);
				}
			}
			return result;
		}
	
		/// <summary>
		/// The objects of the list that have the subcategory of any of the given objects, in the
		/// order of the list.
		/// </summary>
		public static List<RoomObject> GetObjectsByType(List<RoomObject> roomObjectsOfTypes, List<RoomObject> roomObjects)
		{
			List<RoomObject> result = new List<RoomObject>();
			if (roomObjectsOfTypes == null || roomObjects == null)
			{
				return result;
			}
			List<SanitarySubCategoryTypes> subCategories = new List<SanitarySubCategoryTypes>();
			foreach (RoomObject roomObject in roomObjectsOfTypes)
			{
				if (roomObject?.SanitaryObject != null)
				{
					subCategories.Add(GetSubCategory(roomObject));
				}
			}
			foreach (RoomObject other in roomObjects)
			{
				if (other.SanitaryObject != null && subCategories.Contains(GetSubCategory(other)))
				{
					result.Add(other);
				}
			}
			return result;
		}

		/// <summary>
		/// Makes the element the one being worked on: a mural is placed as current with undo, a
		/// group becomes the current group, a room object becomes the current room object.
		/// </summary>
		public static void SwitchActiveMural(RoomElement element)
		{
			if (element is GroupObject group)
			{
				PlacementCommand.SetCurrentGroup(group);
			}
			else if (element is Mural mural)
			{
				new PlaceMuralCommand(mural).Invoke(true);
			}
			else if (element is RoomObject roomObject)
			{
				PlacementCommand.SetCurrentRoomObject(roomObject);
			}
		}

		/// <summary>
		/// Turns the current element of the work mode to the angle, with undo.
		/// </summary>
		public static void SetRotationObject(double angle)
		{
			new SetAngleCommand(DralaVan.CommandsStrings.SET_ELEMENT_ANGLE, Priteza.Framework.Get.UIManager.WorkMode, angle).Invoke(true);
		}

		/// <summary>
		/// Whether the object is a sanitary object of a known subcategory, whose cut-out of the
		/// tiling around it can be switched.
		/// </summary>
		public static bool CanToggle(RoomObject roomObject)
		{
			return roomObject?.SanitaryObject != null && GetSubCategory(roomObject) != SanitarySubCategoryTypes.Unknown;
		}

		/// <summary>
		/// Switches whether the object cuts its shape out of the tiling of the murals and floor
		/// around it, with undo.
		/// </summary>
		public static void Toggle(RoomObject roomObject)
		{
			if (CanToggle(roomObject))
			{
				new CutOutFillingCommand(DralaVan.CommandsStrings.CUT_OUT_TILING, roomObject, !roomObject.CutOutFillingInMurals).Invoke(true);
			}
		}

		/// <summary>
		/// Opens the properties and appearance window of the current sanitary object over the
		/// owner form.
		/// </summary>
		public static void ShowSanitaryInfoForm(System.Windows.Forms.Form owner)
		{
			if (Priteza.Framework.Get.CurRoomObject != null)
			{
				new SanitaryObjectPropertiesCommand(Priteza.Framework.Get.CurRoomObject).Invoke(true);
			}
		}

		/// <summary>
		/// Starts the move tool of the given tool name (a name of <see cref="Priteza.Framework.UI.Tools.ToolTypes"/>),
		/// or the plain move tool when no name is given.
		/// </summary>
		public static void ActivateMoveTool(string name)
		{
			Priteza.Framework.UI.Tools.ToolTypes tool = string.IsNullOrEmpty(name)
				? Priteza.Framework.UI.Tools.ToolTypes.MoveTool
				: (Priteza.Framework.UI.Tools.ToolTypes)System.Enum.Parse(typeof(Priteza.Framework.UI.Tools.ToolTypes), name);
			Priteza.Framework.Get.UIManager.SetCurrentToolType(tool);
		}

		/// <summary>
		/// Removes the mural from its room with undo.
		/// </summary>
		public static void RemoveMural(Mural mural)
		{
			new RemoveMuralCommand(mural).Invoke(true);
		}
	}
}
