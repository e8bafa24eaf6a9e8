/*
 * Moves an edge profile between borders as undoable commands, each returning the command that
 * reverses it.
 */
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetFreeBorderProfileCommand : Command
	{
		private readonly PlaneEdgeProfile profile;
		private readonly EdgeBorder border;

		public SetFreeBorderProfileCommand(PlaneEdgeProfile profile, EdgeBorder border)
			: base("SetFreeBorderProfile")
		{
			this.profile = profile;
			this.border = border;
		}

		/// <summary>
		/// Detaches the profile from its current border, if any, and adds it to border. The undo
		/// moves it back, or just removes it when it had no border before.
		/// </summary>
		protected override Command DoCommand()
		{
			EdgeBorder prevProfileBorder = profile.EdgeBorder;
			prevProfileBorder?.RemoveProfile(profile);
			border.AddProfile(profile);
			if (prevProfileBorder == null)
			{
				return new RemoveEdgeBorderProfileCommand(border, profile);
			}
			return new SetFreeBorderProfileCommand(profile, prevProfileBorder);
		}
	}


    internal class RemoveEdgeBorderProfileCommand : Command
    {
        private readonly PlaneEdgeProfile profile;
        private readonly EdgeBorder border;

        public RemoveEdgeBorderProfileCommand(EdgeBorder border, PlaneEdgeProfile profile) : base("RemoveEdgeBorderProfileCommand")
        {
            this.border = border;
            this.profile = profile;
        }

        /// <summary>
        /// The undo re-attaches the profile to the same border through SetFreeBorderProfileCommand.
        /// </summary>
        protected override Command DoCommand()
        {
            border.RemoveProfile(profile);
            return new SetFreeBorderProfileCommand(profile, border);
        }
    }
}
