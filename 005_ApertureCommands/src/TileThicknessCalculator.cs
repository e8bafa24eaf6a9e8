/*
 * Gives the tile thickness to apply at an opening, or NaN when none applies. A thickness is
 * returned only for floor or ceiling surfaces that belong to a half aperture whose faces are all
 * tiled, and only when the aperture is a cutout or hole.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands;

public static class TileThicknessCalculator
{
	public static double TileThickness(Priteza.Datamodel.Architect.Surface surface, Priteza.Datamodel.Tiles.Tile tile)
	{
		if (surface == null || tile == null)
		{
			return double.NaN;
		}
		if (surface.Type == SurfaceType.Floor || surface.Type == SurfaceType.Ceiling)
		{
			if (surface.Construction is HalfAperture halfAperture)
			{
				foreach (ConstructionFace face in halfAperture.Faces)
				{
					// A single face with a null or untiled fill region makes the whole result NaN.
					if (!(face.Surface.MainRegion.FillRegion is TiledRegion))
					{
						return double.NaN;
					}
				}
				return TileThickness(halfAperture, tile);
			}
		}
		return double.NaN;
	}

	/// <summary>
	/// This assumes tile is non-null; the surface overload checks that before calling here.
	/// </summary>
	public static double TileThickness(HalfAperture halfAperture, Priteza.Datamodel.Tiles.Tile tile)
	{
		if (halfAperture?.Aperture == null)
		{
			return double.NaN;
		}
		// Other aperture types yield NaN. For example, a Hole with a tile 0.01 thick returns 0.01.
		if (halfAperture.Aperture.Type == ApertureTypes.Cutout || halfAperture.Aperture.Type == ApertureTypes.Hole)
		{
			return tile.Thickness;
		}
		return double.NaN;
	}
}
