/*
 * Writes Value into the dormer's UserMountingHeight. It returns a command of the same type that
 * holds the DistanceY read beforehand.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands;

internal class DormerMountingHeightCommand : DormerPropertyCommand
{
	public DormerMountingHeightCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		double distanceY = roofDormer.DistanceY;
		roofDormer.UserMountingHeight = base.Value;
		return new DormerMountingHeightCommand(base.Description, distanceY);
	}
}
