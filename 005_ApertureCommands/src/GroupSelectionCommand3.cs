using Priteza.Framework;

namespace ApertureCommands
{
	/// <summary>
	/// Команда редактирует элемент комнаты.
	/// </summary>
	public class GroupSelectionCommand3 : BasketCommandBase
	{
		#region Properties

		/// <summary>
		/// Этот флаг сообщает, что команду можно выполнять.
		/// </summary>
		public override bool IsAvailable
		{
			get
			{
				// Despite its name, this flag holds whether the active tool can delete. The
				// command is hidden while such a tool is active.
				bool isToolAddButton = Get.UIManager.IsActiveToolCanDelete();
				return Get.GetCurrentGroupObject() != null && !isToolAddButton;
			}
		}

		#endregion Properties

		#region Protected methods

		protected override void OnInitialize()
		{
			// Passes the current work mode, so the object that gets edited depends on the mode the
			// user is in.
			SanitaryCategoryResolver.EditFirstObjectInSelectedGroup(Get.UIManager.WorkMode);
		}
		#endregion Protected methods
	}
}
