using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;

namespace ApertureCommands;

internal partial class LevelSnapshot
{
	/// <summary>
	/// Holds the level together with its current wall, current knot and children, so a selection
	/// command can restore them on undo.
	/// </summary>
	private readonly Level level;

	private readonly Wall currentWall;

	private readonly WallKnot currentKnot;

	private readonly List<AbstractChild> children;

	protected Level Level => level;

	protected List<AbstractChild> Children => children;

	/// <summary>
	/// Static, so one value is shared by every snapshot.
	/// </summary>
	public static object SpecialObject { get; set; }
}
