/*
 * Fits a roof dormer's single aperture to the space its constructor reports and returns an
 * ApertureCommand2 holding the old placement. It acts only when AutoResizeAperture is set and the
 * dormer has exactly one aperture; otherwise it returns DoNothing. DormerPropertyCommand runs it
 * through Run after a dormer value changes.
 */
using System;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands;

internal class ResizeDormerApertureCommand : LevelCommand
{
	private RoofDormer roofDormer;

	private RoofDormer Dormer => roofDormer;

	public ResizeDormerApertureCommand(RoofDormer roofDormer)
		: base("!")
	{
		if (roofDormer == null)
		{
			throw new ArgumentNullException("roofDormer");
		}
		this.roofDormer = roofDormer;
	}

	protected override Command DoCommand()
	{
		if (!Dormer.AutoResizeAperture)
		{
			return Command.DoNothing;
		}
		if (Dormer.Apertures.Count != 1)
		{
			return Command.DoNothing;
		}
		Aperture aperture = Dormer.Apertures[0];
		PlacementInfo previousPlacement = PlacementInfoFactory.GetApertureplacement(aperture);
		PlacementInfo placement = ToPlacementInfo(Dormer.Constructor.GetDefaultApertureSpace());
		PlacementInfoFactory.ApplyAperturePlacement(aperture, placement);
		ChangeManager.Invalidate(aperture, ChangeAspect.GeometryDisplayOnly);
		return new ApertureCommand2(this, aperture, previousPlacement);
	}

	/// <summary>
	/// The second and fifth arguments are NaN; the rest come from the rectangle's width, height, X
	/// and Y.
	/// </summary>
	private static PlacementInfo ToPlacementInfo(Rectangle2D space)
	{
		return new PlacementInfo(space.Width, double.NaN, space.Height, space.X, double.NaN, space.Y);
	}
}
