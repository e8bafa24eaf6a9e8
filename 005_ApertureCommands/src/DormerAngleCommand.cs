/*
 * Sets the dormer's angle to Value and returns a command of the same type holding the old angle,
 * which sets it back when applied.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

public class DormerAngleCommand : DormerPropertyCommand
{
	public DormerAngleCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		double angle = roofDormer.Angle;
		roofDormer.Angle = base.Value;
		return new DormerAngleCommand(base.Description, angle);
	}
}
