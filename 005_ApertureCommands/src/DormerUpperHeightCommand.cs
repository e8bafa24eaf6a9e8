/*
 * Sets the upper height of a dormer whose constructor is a DoubleLevelConstructor and returns a
 * command of the same type holding the old value. For other constructors nothing changes and
 * DoNothing is returned.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

public class DormerUpperHeightCommand : DormerPropertyCommand
{
	public DormerUpperHeightCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		if (!(roofDormer.Constructor is DoubleLevelConstructor doubleLevelConstructor))
		{
			return Priteza.Framework.Command.Command.DoNothing;
		}
		double upperHeight = doubleLevelConstructor.UpperHeight;
		doubleLevelConstructor.UpperHeight = base.Value;
		return new DormerUpperHeightCommand(base.Description, upperHeight);
	}
}
