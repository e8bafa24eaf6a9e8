/*
 * Switches a free border region's border to the currently selected tiling schema. It returns a
 * FreeBorderTilingCommand that holds the region and a copy of the previous schema. An incorrect
 * pattern schema stops the change before anything is touched.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands;

internal class FreeBorderCornerCommand : Command
{
	protected FreeBorderRegion borderRegion;

	private CornerTypes corners;

	protected FreeBorderRegion BorderRegion
	{
		get
		{
			return borderRegion;
		}
		set
		{
			borderRegion = value;
		}
	}

	protected CornerTypes Corners
	{
		get
		{
			return corners;
		}
		set
		{
			corners = value;
		}
	}

	public FreeBorderCornerCommand(string description, FreeBorderRegion region, CornerTypes cornerTypes)
		: base(description)
	{
		borderRegion = region;
		corners = cornerTypes;
	}

	protected override Command DoCommand()
	{
		return ApplyBorderChange(BorderRegion, Corners);
	}

	protected Command ApplyBorderChange(FreeBorderRegion borderRegion, CornerTypes cornerTypes)
	{
		// Only a PatternSchema that fails IsCorrect blocks the change; other schema types pass
		// without a check.
		if (Get.TileSelector.CurrentTilingSchema is PatternSchema && !((PatternSchema)Get.TileSelector.CurrentTilingSchema).IsCorrect())
		{
			return Command.DoNothing;
		}
		// The copy must be taken before the assignment below, because after it BorderTS already
		// holds the new schema.
		TilingSchema border = borderRegion.BorderTS.Clone();
		borderRegion.BorderTS = TileSelector.CurrentTilingSchema;
		return new FreeBorderTilingCommand(this, borderRegion, border);
	}
}
