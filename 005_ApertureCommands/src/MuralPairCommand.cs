using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Command taking a pair of murals.
	/// </summary>
	internal sealed class MuralPairCommand : UndoCommand
	{
		/// <summary>
		/// Both murals are ignored; the command only does what the base does.
		/// </summary>
		public MuralPairCommand(Command parent, Mural first, Mural second) : base(parent)
		{
		}
	}
}
