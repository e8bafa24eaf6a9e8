using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Geom2D;

namespace ApertureCommands;

public class MoveDormerCommand : LevelCommand
{
	private readonly RoofDormerTypes dormerType;

	private readonly Point2D position;

	private RoofDormer roofDormer;

	private Aperture aperture;

	public MoveDormerCommand(string description, RoofDormerTypes dormerType, Point2D position)
		: base(description)
	{
		this.position = position;
		this.dormerType = dormerType;
	}

	protected RoofDormerTypes DormerType => dormerType;

	protected Point2D Position => position;

	private RoofBevel FindRoofBevelAt(Point2D point)
	{
		foreach (Wall wall in CurrentLevel.Walls)
		{
			if (wall.RoofBevel.IsAvailable && wall.RoofBevel.GetShapeOnGround().ApproximateContains(point))
			{
				return wall.RoofBevel;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts a new dormer of the type on the roof bevel under the plan point, centred on it along
	/// the wall, and makes it the current dormer; nothing when no bevel lies under the point. The
	/// undo takes the dormer off the bevel again.
	/// </summary>
	protected override Priteza.Framework.Command.Command DoCommand()
	{
		RoofBevel roofBevel = FindRoofBevelAt(position);
		if (roofBevel == null)
		{
			return DoNothing;
		}
		if (roofDormer == null)
		{
			roofDormer = new RoofDormer(RoofDormerConstructorClassFactory.CreateConstructor(dormerType));
		}
		RoofDormer previous = CurrentLevel.CurrentRoofDormer;
		roofBevel.RoofDormers.Add(roofDormer);
		roofDormer.Connector = new Priteza.Datamodel.Architect.Connectors.RoofBevelConnector(roofBevel);
		// The number is the level's next one, read through the connector just set.
		Enumerator.RegisterNewInstance(roofDormer);
		PositionDormer(roofDormer, position);
		CurrentLevel.CurrentRoofDormer = roofDormer;
		Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(roofDormer, Priteza.Framework.ModuleCommunications.ChangeAspect.Render3DData);
		return new RemoveRoofDormerCommand(this, roofDormer, previous);
	}

	/// <summary>
	/// Centres the dormer on the point along the wall and resets the user mounting height. A
	/// delimiter constructor also takes its height from the bevel.
	/// </summary>
	public static void PositionDormer(RoofDormer roofDormer, Point2D point)
	{
		roofDormer.DistanceX = ClampDistanceX(roofDormer.RoofBevel, roofDormer.Width, point);
		roofDormer.UserMountingHeight = 0.0;
		if (roofDormer.Constructor is RoofDelimiterConstructor)
		{
			roofDormer.Height = roofDormer.RoofBevel.DistanceFromWallTop;
		}
	}

	/// <summary>
	/// The point is projected onto the room face and the dormer centred on it, then clamped to [0,
	/// wall length − width]. Example: length 10, width 2, projection at 0.5 gives −0.5 → 0; at 9.8
	/// gives 8.8 → 8.
	/// </summary>
	public static double ClampDistanceX(RoofBevel roofBevel, double width, Point2D point)
	{
		Point2D startPoint = roofBevel.RoomFace.StartPoint;
		point = roofBevel.RoomFace.Line.Project(point);
		double distance = startPoint.Distance(point) - width / 2.0;
		if (distance < 0.0)
		{
			distance = 0.0;
		}
		// If the width exceeds the wall length this bound is negative, and it wins over the zero
		// clamp above.
		double maxDistance = roofBevel.Wall.Length - width;
		if (distance > maxDistance)
		{
			distance = maxDistance;
		}
		return distance;
	}
}
