/*
 * Sets the dormer's height to Value and returns a command of the same type holding the old height,
 * which sets it back when applied.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

internal class DormerHeightCommand : DormerPropertyCommand
{
	public DormerHeightCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		double height = roofDormer.Height;
		roofDormer.Height = base.Value;
		return new DormerHeightCommand(base.Description, height);
	}
}
