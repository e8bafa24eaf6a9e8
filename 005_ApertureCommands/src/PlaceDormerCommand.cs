using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Regions;

namespace ApertureCommands;

internal class PlaceDormerCommand : LevelCommand
{
	private readonly RoofDormerTypes dormerType;

	private readonly Point2D position;

	private RoofDormer roofDormer;

	protected RoofDormerTypes DormerType => dormerType;

	protected Point2D Position => position;

	public PlaceDormerCommand(string description, RoofDormerTypes dormerType, Point2D position)
		: base(description)
	{
		this.position = position;
		this.dormerType = dormerType;
	}

	/// <summary>
	/// Puts a new dormer of the type on the roof bevel of the wall seen in the view, at the point
	/// given in the view's coordinates, and makes it the current dormer; nothing when the point is
	/// not on that bevel. The undo takes the dormer off the bevel again.
	/// </summary>
	protected override Priteza.Framework.Command.Command DoCommand()
	{
		if (!IsPositionOnVisibleBevel())
		{
			return DoNothing;
		}
		Wall wall = (Get.CurrentVisibleFace as WallFace).Wall;
		if (roofDormer == null)
		{
			roofDormer = new RoofDormer(RoofDormerConstructorClassFactory.CreateConstructor(dormerType));
		}
		RoofDormer previous = CurrentLevel.CurrentRoofDormer;
		wall.RoofBevel.RoofDormers.Add(roofDormer);
		roofDormer.Connector = new Priteza.Datamodel.Architect.Connectors.RoofBevelConnector(wall.RoofBevel);
		// The number is the level's next one, read through the connector just set.
		Enumerator.RegisterNewInstance(roofDormer);
		Point2D point = position;
		point.Y -= wall.Height;
		PlaceOnOwnBevel(roofDormer, point);
		CurrentLevel.CurrentRoofDormer = roofDormer;
		Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(roofDormer, Priteza.Framework.ModuleCommunications.ChangeAspect.Render3DData);
		return new RemoveRoofDormerCommand(this, roofDormer, previous);
	}

	private static void PlaceOnOwnBevel(RoofDormer roofDormer, Point2D point)
	{
		PlaceOnBevel(roofDormer, roofDormer.RoofBevel, point);
	}

	/// <summary>
	/// X is measured within the bevel's bottom-face bounds. Example: bounds width 10, dormer 2, X
	/// 9.5 gives min(8, 8.5) = 8.
	/// </summary>
	public static void PlaceOnBevel(RoofDormer roofDormer, RoofBevel roofBevel, Point2D point)
	{
		double num = ((Region)roofBevel.BottomFace.Surface.MainRegion).FullArea.GetBounds().Width - roofDormer.Width;
		roofDormer.DistanceX = System.Math.Min(num, System.Math.Max(0.0, point.X - roofDormer.Width / 2.0));
		roofDormer.UserMountingHeight = 0.0;
		if (roofDormer.Constructor is RoofDelimiterConstructor)
		{
			roofDormer.Height = roofBevel.DistanceFromWallTop;
		}
	}

	private bool IsPositionOnVisibleBevel()
	{
		if (!(Get.CurrentVisibleFace is WallFace))
		{
			return false;
		}
		Wall wall = (Get.CurrentVisibleFace as WallFace).Wall;
		if (!wall.RoofBevel.IsAvailable)
		{
			return false;
		}
		Point2D point2D = position;
		// Shifts the point down by the wall height into the bevel face's coordinates before the
		// containment test.
		point2D.Y -= wall.Height + 0.0;
		return ((Region)wall.RoofBevel.BottomFace.Surface.MainRegion).FullArea.Contains(point2D);
	}
}
