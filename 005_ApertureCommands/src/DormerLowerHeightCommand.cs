/*
 * Sets the lower height of a dormer whose constructor is a DoubleLevelConstructor and returns a
 * command of the same type holding the old value. For other constructors nothing changes and
 * DoNothing is returned.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

public class DormerLowerHeightCommand : DormerPropertyCommand
{
	public DormerLowerHeightCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		if (!(roofDormer.Constructor is DoubleLevelConstructor doubleLevelConstructor))
		{
			return Priteza.Framework.Command.Command.DoNothing;
		}
		double lowerHeight = doubleLevelConstructor.LowerHeight;
		doubleLevelConstructor.LowerHeight = base.Value;
		return new DormerLowerHeightCommand(base.Description, lowerHeight);
	}
}
