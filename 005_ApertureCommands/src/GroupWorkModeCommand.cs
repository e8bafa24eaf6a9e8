/*
 * Opens the group editor for the current item's group. Which item counts depends on the work mode:
 * the current mural in the room editor, and the current room object in the cabinet or door style
 * editor. Any other mode, or an item without a group, makes the command unavailable, and IsEnabled
 * mirrors IsAvailable.
 */
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
	/// <summary>
	/// Команда для группы текущего объекта.
	/// </summary>
	public class GroupWorkModeCommand : BasketCommandBase
	{
		#region Properties

		/// <summary>
		/// Этот флаг сообщает, что команду можно выполнять.
		/// </summary>
		public override bool IsAvailable
		{
			get
			{
				if (Get.UIManager.WorkMode == WorkModes.RoomEditor)
				{
					if (Get.CurMural == null)
					{
						return false;
					}
					else
					{
						return Get.CurMural.Group != null;
					}
				}
				else if (Get.UIManager.WorkMode == WorkModes.CabinetStyleEditor || Get.UIManager.WorkMode == WorkModes.DoorStyleEditor)
				{
					if (Get.CurRoomObject == null)
					{
						return false;
					}
					else
					{
						return Get.CurRoomObject.Group != null;
					}
				}
				return false;
			}
		}

		public override bool IsEnabled
		{
			get
			{
				// Enablement and availability always agree for this command.
				return this.IsAvailable;
			}
		}

		#endregion Properties

		#region Protected methods

		protected override void OnInitialize()
		{
			SanitaryCategoryResolver.OpenGroupEditor();
		}

		#endregion Protected methods

	}
}
