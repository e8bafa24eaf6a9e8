using ApertureCommands;

namespace DralaVan
{
	/// <summary>
	/// An explorer menu action that runs one of the program's menu commands, as a click on that
	/// command in the view's context menu does. It is enabled when the command is available.
	/// </summary>
	public class ActionItem : CommandAction
	{
		protected readonly MenuCommand m_command;

		public ActionItem(string description, MenuCommand command) : base(description, command?.Icon?.ToBitmap())
		{
			m_command = command;
		}

		public override bool Enabled => m_command != null && m_command.IsAvailable && m_command.IsEnabledItem;

		public override void Execute()
		{
			m_command?.Invoke(this, null);
		}

		public override void Dispose()
		{
			m_command?.Dispose();
		}
	}
}
