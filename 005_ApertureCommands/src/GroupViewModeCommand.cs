/*
 * Opens the current group object for editing and picks the work mode that fits it. The last group
 * edited is cached in curMcObj, so the edit step runs only when the current group changes, and
 * Reset clears that cache. A group counts as a cabinet, opened in the cabinet style editor, when
 * the recursive child check finds room objects. Other groups go to the room editor. The static
 * DefaultViewMode is applied at the end.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
	/// <summary>
	/// Команда "Редактировать шкаф", в которую переходит объект из комнаты.
	/// </summary>
	public sealed class GroupViewModeCommand : BasketCommandBase
	{
		/// <summary>
		/// Cached group from the last run; compared by reference in OnInitialize.
		/// </summary>
		private GroupObject curMcObj;

		#region Properties

		/// <summary>
		/// Этот флаг сообщает, что команду можно выполнять.
		/// </summary>
		public override bool IsAvailable
		{
			get
			{
				// More than one selected group object makes the target ambiguous, so the command
				// is unavailable.
				if (Get.CurRoom == null || Get.CurRoom.GroupObjects.Selected.Count > 1)
				{
					return false;
				}
				else
				{
					return Get.GetCurrentGroupObject() != null;
				}
			}
		}

		#endregion Properties

		#region Public methods

		/// <summary>
		/// Сбрасывает состояние команды.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// After Reset the next OnInitialize treats any group as new and edits it again.
			curMcObj = null;
		}

		#endregion Public methods

		#region Protected methods

		protected override void OnInitialize()
		{
			if (Get.GetCurrentGroupObject() != curMcObj)
			{
				curMcObj = Get.GetCurrentGroupObject();
				SanitaryCategoryResolver.EditFirstObjectInEditedGroup(curMcObj);
			}

			// The mode switch runs even when the group did not change, so the work mode is set on
			// every run.
			if (IsObjectIsSubObject(curMcObj))
			{
				if (Get.UIManager.WorkMode != WorkModes.CabinetStyleEditor)
				{
					Get.UIManager.SwitchWorkMode(WorkModes.CabinetStyleEditor);
				}
			}
			else
			{
				if (Get.UIManager.WorkMode != WorkModes.RoomEditor)
				{
					Get.UIManager.SwitchWorkMode(WorkModes.RoomEditor);
				}
			}

			Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", DefaultViewMode);
		}

		private bool IsObjectIsSubObject(GroupObject mcObj)
		{
			// если у объекта есть дочерние объекты комнаты, то это шкаф
			if (mcObj.Children.OfType<RoomObject>().Any())
			{
				return true;
			}
			else
			{
				// Only the first child group is searched; its result is returned right away.
				foreach (GroupObject group in mcObj.Children.OfType<GroupObject>())
				{
					return IsObjectIsSubObject(group);
				}
			}
			return false;
		}

		#endregion Protected methods

		#region Data

		/// <summary>
		/// Public and static, so any caller can change the view mode used by every instance.
		/// </summary>
		public static ViewModes DefaultViewMode = ViewModes.Editing;
		#endregion Data
	}
}
