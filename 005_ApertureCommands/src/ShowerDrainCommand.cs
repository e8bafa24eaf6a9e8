/*
 * Opens properties for the current group or its sanitary object. OnInitialize first tries
 * ConfigureIdmObject, which handles IDM sanitary objects by selecting the parent object within the
 * group and opening the sanitary properties command. When that returns false, a ShowerDrainGroup
 * goes through ShowShowerDrainProperties, and any other group goes to the room editor's group
 * properties operation. IsAvailable and IsEnabled both need a current group object.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework;

namespace ApertureCommands
{
	/// <summary>
	/// Команда "Редактировать группу, содержащую выбранный объект".
	/// </summary>
	public class ShowerDrainCommand : BasketCommandBase
	{
		#region Properties

		/// <summary>
		/// Этот флаг сообщает, что команду можно выполнять.
		/// </summary>
		public override bool IsAvailable
		{
			get
			{
				if (Get.GetCurrentGroupObject() == null)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		public override bool IsEnabled
		{
			get
			{
				return Get.GetCurrentGroupObject() != null;
			}
		}

		#endregion Properties

		protected override void OnInitialize()
		{
			// True means the IDM path already opened a dialog, so the group dialogs are skipped.
			if (ConfigureIdmObject())
			{
				return;
			}

			GroupObject group = Get.GetCurrentGroupObject();
			ShowerDrainGroup sdGroup = group as ShowerDrainGroup;
			if (sdGroup != null)
			{
				ShowShowerDrainProperties(sdGroup);
			}
			else
			{
				Get.OperationManager.Execute("void RoomEditor::ShowGroupObjectProperties(GroupObject)", group);
			}
		}

		public static void ShowShowerDrainProperties(ShowerDrainGroup showerDrainGroup)
		{
			if (showerDrainGroup == null)
			{
				return;
			}

			// The dialog's return value is the edited group; any other result, such as a cancel,
			// leaves the group unchanged.
			object objResult = Get.OperationManager.Execute("void RoomEditor::ShowGroupObjectProperties(GroupObject)", showerDrainGroup);

			if (objResult is ShowerDrainGroup)
			{
				ShowerDrainGroup group = (ShowerDrainGroup)objResult;
				// The old and new groups are handed to ChangeShowerDrainGroupCommand, which
				// applies the change.
				new ChangeShowerDrainGroupCommand(showerDrainGroup, group).Invoke(true);
			}
		}

		// Для объекта IDM выбирает в группе родительский объект (если он есть) и открывает окно свойств сантехнического объекта.
		public static bool ConfigureIdmObject()
		{
			RoomObject rObject = Get.CurRoomObject;

			if (rObject == null || rObject.SanitaryObject == null)
			{
				return false;
			}

			// Only objects from the IDM database take this path; others return false so the group
			// dialogs run.
			if (rObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.IDM)
			{
				return false;
			}

			IDMObjectData idmData = rObject.SanitaryObject as IDMObjectData;
			if (idmData == null)
			{
				return false;
			}

			// Вариации определяем по наличию родителя у объекта.
			if (idmData.IDMObject.Parent != null)
			{
				// The first room object in the group whose IDM object is the parent gets selected;
				// no match leaves the selection as it is.
				foreach (RoomObject rObj in rObject.Group.RoomObjects)
				{
					IDMObjectData idmObjData = rObj.SanitaryObject as IDMObjectData;
					if (idmObjData != null && idmObjData.IDMObject == idmData.IDMObject.Parent)
					{
						new PointerSelectCommand(rObj).InvokeWithUndo(false);
						break;
					}
				}
			}
			// The properties dialog opens whether or not a parent was found, and true is returned.
			new SanitaryObjectPropertiesCommand().Invoke(true);
			return true;
		}
	}
}
