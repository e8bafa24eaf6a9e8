using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// The helpers of <see cref="MuralSizing"/> that run the connector and rotation commands.
	/// </summary>
	internal static partial class MuralSizing
	{
		/// <summary>
		/// Rotates or flips the current room object by the step, with undo.
		/// </summary>
		public static void RotateFlipCurrentRoomObject(RotateFlipStep step)
		{
			new RotateFlipCommand2(step).Invoke(true);
		}

		/// <summary>
		/// Dissolves the group of the current element of the work mode into its parent, with undo.
		/// </summary>
		public static void UngroupToParent()
		{
			new UngroupToParentCommand(Get.UIManager.WorkMode).Invoke(true);
		}

		/// <summary>
		/// Removes the roof corner mural from its room with undo.
		/// </summary>
		public static void RemoveRoofCornerMural(RoofCornerMural roofCornerMural)
		{
			new RemoveMuralCommand(roofCornerMural).Invoke(true);
		}

		/// <summary>
		/// Deletes the current room object with undo.
		/// </summary>
		public static void DeleteCurrentRoomObject()
		{
			new RemoveRoomObjectCommand().Invoke(true);
		}

		/// <summary>
		/// Leaves the 3D editing of the library object: the function panel of the room objects
		/// opens.
		/// </summary>
		public static void SwitchToRoomObjectMode()
		{
			Get.UIManager.SwitchWorkMode(Priteza.Framework.UI.WorkModes.RoomObject);
		}

		/// <summary>
		/// Places the members of the group, which now stands on the connector: each member's place,
		/// taken relative to the group, turns and moves with it.
		/// </summary>
		public static void ApplyConnector(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, AbstractConnector connector)
		{
			CreateGroupCommand2.PlaceChildren(group, connector);
		}

		/// <summary>
		/// Gives the current mural the depth it reaches out from the back wall, with undo.
		/// </summary>
		public static void SetCurrentMuralThickness(double depth)
		{
			new SetThicknessCommand(DralaVan.CommandsStrings.SET_ELEMENT_THICKNESS, Get.CurMural, depth).Invoke(true);
		}

		/// <summary>
		/// Sets the current mural at the mounting height, taken in global coordinates when
		/// <paramref name="globaly"/>, with undo.
		/// </summary>
		public static void SetCurrentMuralMountingHeight(double mountingHeight, bool globaly)
		{
			new SetMountingHeightCommand(DralaVan.CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT, Get.CurMural, mountingHeight, globaly).Invoke(true);
		}

		/// <summary>
		/// Works the group's place and outline out again from its members and redraws it.
		/// </summary>
		public static void Refresh(Priteza.Datamodel.Architect.GroupObjects.GroupObject group)
		{
			group.SetupLocation(true);
			ChangeManager.Invalidate(group, ChangeAspect.Geometry);
		}

		/// <summary>
		/// Opens the 2D editor on the current room object.
		/// </summary>
		public static void SwitchToEdit2D()
		{
			Get.UIManager.SwitchWorkMode(Priteza.Framework.UI.WorkModes.edit2D);
		}

		/// <summary>
		/// Leaves the editing of the current mural: the default tool comes back.
		/// </summary>
		public static void RestoreDefaultTool()
		{
			Get.UIManager.SetDefaultToolType();
		}

		/// <summary>
		/// The current room object cuts its shape out of the filling of the mural above it, with
		/// undo.
		/// </summary>
		public static void MakeCutOut()
		{
			new CutOutFillingCommand(DralaVan.CommandsStrings.CUT_OUT_TILING, true).Invoke(true);
		}

		/// <summary>
		/// The current room object, which has no mural above it, cuts its shape out of the filling
		/// of the walls up to the ceiling, with undo.
		/// </summary>
		public static void MakeCutOutUpToCeiling()
		{
			new CutOutFillingCommand(DralaVan.CommandsStrings.CUT_OUT_TILING, true).Invoke(true);
		}
	}
}
