using System;
using System.Drawing;

namespace DralaVan
{
	/// <summary>
	/// An entry of an explorer's context menu: a single action or a group of them. The menu item
	/// shows its description and image, is enabled as it says, and disposes it when the menu is
	/// cleared.
	/// </summary>
	public interface ICommandItem : IDisposable
	{
		string Description { get; }
		bool Enabled { get; }
		Image Image { get; }
	}
}
