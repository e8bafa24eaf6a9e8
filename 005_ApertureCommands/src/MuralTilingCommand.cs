/*
 * Tiles every mural face from AllFaces that has a fill region with one schema, and bundles the
 * per-face steps into an undoable command. Without an explicit schema, the selector's current
 * schema is cloned at construction.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal class MuralTilingCommand : Command
{
	/// <summary>
	/// This value is copied to each TileRegionCommand's AutoCreate property.
	/// </summary>
	public bool AllowRotation = true;

	/// <summary>
	/// This value is copied to each TileRegionCommand's IsDirectional property.
	/// </summary>
	public bool AllowMirror = true;

	protected TilingSchema TilingSchema { get; private set; }

	protected Mural Mural { get; private set; }

	public MuralTilingCommand(string description, Mural mural)
		: this(description, mural, TileSelector.CurrentTilingSchema.Clone())
	{
	}

	public MuralTilingCommand(string description, Mural mural, TilingSchema schema)
		: base(description)
	{
		TilingSchema = schema;
		Mural = mural;
	}

	protected override Command DoCommand()
	{
		if (Mural == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		foreach (ConstructionFace allFace in Mural.AllFaces)
		{
			if (allFace.Surface.MainRegion.FillRegion != null)
			{
				// All faces share the same schema instance.
				TileRegionCommand tileRegionCommand = new TileRegionCommand("", allFace.Surface.MainRegion.FillRegion, TilingSchema);
				tileRegionCommand.IsDirectional = AllowMirror;
				tileRegionCommand.AutoCreate = AllowRotation;
				undoCumulativeCommand.Insert(tileRegionCommand.ExecuteCommand());
			}
		}
		return undoCumulativeCommand;
	}

	/// <summary>
	/// Runs DoCommand directly, so callers can place the result inside their own composite command.
	/// </summary>
	public Command Build()
	{
		return DoCommand();
	}
}
