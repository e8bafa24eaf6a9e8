/*
 * Tiles every inner face of the current roof dormer that has a fill region. The schema is cloned
 * from the selector when the command is created. The dormer itself is looked up only when the
 * command runs, and with none, nothing happens.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal class RoofDormerTilingCommand : Command
{
	protected TilingSchema tilingSchema;

	/// <summary>
	/// Returns the field itself rather than a new copy, so every face receives the same schema
	/// instance.
	/// </summary>
	protected TilingSchema TilingSchemaCopy => tilingSchema;

	public RoofDormerTilingCommand(string description)
		: base(description)
	{
		tilingSchema = TileSelector.CurrentTilingSchema.Clone();
	}

	protected override Command DoCommand()
	{
		RoofDormer curRoofDormer = Get.CurRoofDormer;
		if (curRoofDormer == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		IEnumerator<ConstructionFace> enumerator = curRoofDormer.GetAllInnerFaces().GetEnumerator();
		while (enumerator.MoveNext())
		{
			Region fillRegion = enumerator.Current.Surface.MainRegion.FillRegion;
			if (fillRegion != null)
			{
				TileRegionCommand tileRegionCommand = new TileRegionCommand("", fillRegion, TilingSchemaCopy);
				undoCumulativeCommand.Insert(tileRegionCommand.ExecuteCommand());
			}
		}
		return undoCumulativeCommand;
	}
}
