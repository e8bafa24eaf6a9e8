using System.Drawing;
using System.Windows.Forms;

namespace DralaVan
{
	/// <summary>
	/// A single action of an explorer's context menu: its text, image and shortcut key, and what it
	/// runs when clicked (Execute). The menu keeps it in the item's Tag and disposes it with the menu.
	/// </summary>
	public abstract class CommandAction : ICommandItem, IToolStripItem
	{
		protected CommandAction(string description, Image image = null, Keys keyCode = Keys.None)
		{
			Description = description;
			Image = image;
			KeyCode = keyCode;
		}

		public string Description { get; protected set; }
		public virtual bool Enabled => true;
		public Image Image { get; protected set; }
		public Keys KeyCode { get; protected set; }

		public abstract void Execute();

		/// <summary>
		/// Runs the action, as the menu item's click does.
		/// </summary>
		public void PerformClick()
		{
			if (Enabled)
				Execute();
		}

		public virtual void Dispose()
		{
		}
	}
}
