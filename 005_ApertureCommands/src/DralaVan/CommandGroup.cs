using System.Collections.Generic;
using System.Drawing;

namespace DralaVan
{
	/// <summary>
	/// A submenu of an explorer's context menu: a titled list of actions (or further groups).
	/// Disposing the group disposes its items. Made without a title it is the "Group" entry
	/// itself, which groups the room's selected elements.
	/// </summary>
	public class CommandGroup : CommandAction
	{
		private readonly List<ICommandItem> m_items = new List<ICommandItem>();

		public CommandGroup() : base(CommandsStrings.GROUP) { }

		public CommandGroup(string description, Image image = null) : base(description, image) { }

		public int Count => m_items.Count;
		public ICommandItem this[int index] => m_items[index];

		public void Add(ICommandItem item)
		{
			m_items.Add(item);
		}

		public override void Execute()
		{
			if (m_items.Count == 0)
				Executor.GroupElements();
		}

		public override void Dispose()
		{
			foreach (ICommandItem item in m_items)
				item.Dispose();
			m_items.Clear();
		}
	}
}
