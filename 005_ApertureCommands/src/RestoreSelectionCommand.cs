/*
 * Replaces the current level's aperture selection with a saved list. It returns a command that
 * holds the selection as it was before, so repeated undo and redo swap the two selections back and
 * forth.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	internal sealed class RestoreSelectionCommand : ApertureCommand
	{
		private readonly List<Aperture> apertures;

		public RestoreSelectionCommand(List<Aperture> apertures)
			: base(string.Empty)
		{
			if (apertures == null)
			{
				throw new ArgumentNullException("apertures");
			}
			base.Considerable = false;
			this.apertures = apertures;
		}

		protected override Command DoCommand()
		{
			Level level = ApertureCommand.CurrentLevel;
			List<Aperture> list = new List<Aperture>(level.Apertures.Selected);
			level.Apertures.DeselectAll();
			foreach (Aperture item in apertures)
			{
				// Apertures that are no longer on the level are skipped rather than selected.
				if (level.Apertures.Contains(item))
				{
					level.Apertures.Select(item);
				}
			}
			return new RestoreSelectionCommand(list);
		}
	}
}
