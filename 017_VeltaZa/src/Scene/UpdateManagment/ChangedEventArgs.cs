/*
 * Carries one Change to the handlers of a change event.
 */
using System;

namespace VeltaZa.Scene.UpdateManagment
{
	public class ChangedEventArgs : EventArgs
	{
		public Change Change;

		public ChangedEventArgs(Change change)
		{
			Change = change;
		}
	}
}
