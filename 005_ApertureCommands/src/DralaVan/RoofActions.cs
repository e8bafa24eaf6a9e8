using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;

namespace Design.Commands.RoofBevelActions
{
	/// <summary>
	/// Makes the roof section current in the document, as a click on it in the plan does.
	/// </summary>
	public class RoofBevelSelectedObject
	{
		public void AddSelectedConstruction(RoofBevel roofBevel)
		{
			new SelectRoofBevelCommand("!", roofBevel).Invoke(true);
		}
	}

	// The roof explorer's menu entries. Roof sections of this version have no level type and no
	// connection angle to change, so the entries do nothing and are shown disabled.

	public class RoofBevelChangeLevelType : CommandAction
	{
		public RoofBevelChangeLevelType() : base("Change level type") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}

	public class RoofBevelChangeConnectionAngle : CommandAction
	{
		public RoofBevelChangeConnectionAngle() : base("Change connection angle") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}
}

namespace Design.Commands.RoofCornerMuralActions
{
	/// <summary>
	/// Selects the roof corner in its room, as a click on it does.
	/// </summary>
	public class RoofCornerSelectedObject
	{
		public void AddSelectedConstruction(RoofCornerMural roof)
		{
			Executor.ExecuteSelectElementCommand(roof);
		}
	}
}
