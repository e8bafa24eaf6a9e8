/*
 * Sets the dormer's wall thickness to Value through its Tube view. It returns a command of the
 * same type holding the previous thickness.
 */
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Extensions;

namespace ApertureCommands;

public class DormerWallThicknessCommand : DormerPropertyCommand
{
	public DormerWallThicknessCommand(string description, double value)
		: base(description, value)
	{
	}

	protected override Priteza.Framework.Command.Command ApplyChange(RoofDormer roofDormer)
	{
		double wallThickness = ((Tube)roofDormer).WallThickness;
		((Tube)roofDormer).WallThickness = base.Value;
		return new DormerWallThicknessCommand(base.Description, wallThickness);
	}
}
