/*
 * Sets the dormer's DistanceX to Value and returns a command of the same type holding the old
 * distance, which sets it back.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

internal class DormerOffsetCommand : DormerPropertyCommand
{
	public DormerOffsetCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		double distanceX = roofDormer.DistanceX;
		roofDormer.DistanceX = base.Value;
		return new DormerOffsetCommand(base.Description, distanceX);
	}
}
