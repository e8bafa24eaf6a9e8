/*
 * Sets the dormer's width to Value and returns a command of the same type holding the old width,
 * which sets it back.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

internal class DormerWidthCommand : DormerPropertyCommand
{
	public DormerWidthCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		double width = roofDormer.Width;
		roofDormer.Width = base.Value;
		return new DormerWidthCommand(base.Description, width);
	}
}
