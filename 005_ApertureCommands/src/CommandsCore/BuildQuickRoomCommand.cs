using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace CommandsCore
{
	/// <summary>
	/// Builds the walls of a room laid out on a level of its own into the current level, as one
	/// undo step: the level's walls go and the room's walls are drawn one after the other, round
	/// ones bent to their radius; of a closed room the last wall is left to the knot join, as the
	/// room builder closes its rooms.
	/// </summary>
	public class BuildQuickRoomCommand : CumulativeCommand
	{
		public BuildQuickRoomCommand(string description, Level room)
			: base(description)
		{
			bool closed = room.Knots.Cast<WallKnot>().All(knot => knot.Walls.Count > 1);
			Add(new RemoveWallsCommand(string.Empty));
			for (int i = 0; i < (closed ? room.Walls.Count - 1 : room.Walls.Count); i++)
			{
				Add(new WallCreateCommand(string.Empty, room.Walls[i].StartPoint, room.Walls[i].EndPoint));
				// The new wall is the current one: a round wall of the room gets its radius.
				if (!double.IsNaN(room.Walls[i].Radius))
					Add(new WallRadiusCommand(string.Empty, room.Walls[i].Radius, true));
			}
			if (closed)
				Add(new JoinKnotsCommand(string.Empty));
		}

		/// <summary>Without a current level, or of an empty room, nothing is built.</summary>
		public void Execute()
		{
			if (Get.CurLevel != null && Commands.Count > 1)
				Invoke(true);
		}
	}
}
