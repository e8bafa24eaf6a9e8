/*
 * Changes surface finishes in a room. It can apply a texture material to a mural's faces or to the
 * current room's surfaces, place or remove decoration tiles on a tiled region, and turn a tiled or
 * textured region into a fresh textured region. Each DoCommand returns Command.DoNothing when
 * nothing changes; otherwise it returns a command that reverses what it did, often an
 * UndoCumulativeCommand that gathers the undo results of sub-commands run on the spot.
 * TileDecorationCommand calls RemoveDecorationsCommand to clear an old decoration first, and that
 * command's undo is an AddDecorationTilesCommand holding the removed items. A target comes either
 * from a region given to the constructor or from a view point looked up through RegionHelpers when
 * the command runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands;

/// <summary>
/// Applies the inherited RegionTexture to every mural face that has a fill region, placing the
/// textures side by side across the faces.
/// </summary>
internal class ApplyRegionTextureCommand : MuralTextureCommand
{
	public ApplyRegionTextureCommand(string description, Mural mural)
		: base(description, mural)
	{
	}

	protected override Command DoCommand()
	{
		if (base.Mural == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		// Running horizontal texture offset, so the pattern carries on from one face to the next;
		// for example, faces 60 and 40 wide get offsets 0 and 60.
		double offsetX = 0.0;
		foreach (ConstructionFace face in base.Mural.Faces)
		{
			// Faces without a fill region are skipped and do not move the offset forward.
			if (((FilledRegion)face.Surface.MainRegion).FillRegion == null)
			{
				continue;
			}
			// Each texture command runs at once, and its returned undo command is collected so one
			// undo reverses all faces.
			TextureRegionCommand textureCommand = new TextureRegionCommand(RegionTexture, ((FilledRegion)face.Surface.MainRegion).FillRegion);
			((CumulativeCommand)undoCumulativeCommand).Insert(textureCommand.RunInternal());
			// FillRegion is read again after texturing, and only a TexturedRegion gets an offset,
			// so a face that is still not textured leaves the offset unchanged.
			if (((FilledRegion)face.Surface.MainRegion).FillRegion is TexturedRegion texturedRegion)
			{
				((VisibleRegion)texturedRegion).UVTransform.OffsetX = offsetX;
				// The offset grows by the width of the region's area bounds, not by any face
				// dimension.
				offsetX += ((RectangularShape)((Region)texturedRegion).Area.GetBounds()).Width;
			}
		}
		return undoCumulativeCommand;
	}
}

/// <summary>
/// Applies the texture that is selected when the command is built to the fill regions of the
/// current room's surfaces.
/// </summary>
internal class ApplyCurrentTextureCommand : Command
{
	protected readonly RegionMaterial regionMaterial;

	protected RegionMaterial TextureMaterial => regionMaterial;

	public ApplyCurrentTextureCommand(string description)
		: base(description)
	{
		// The material is captured in the constructor, so changing the selector afterwards does
		// not affect this command.
		regionMaterial = (RegionMaterial)((Priteza.Datamodel.Materials.Material)Get.TextureSelector.CurrentTexture).Copy();
	}

	protected override Command DoCommand()
	{
		return ApplyToSurfaces();
	}

	protected Command ApplyToSurfaces()
	{
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		Document document = Get.Document;
		if (document.CurrentRoom == null)
		{
			// With no current room, nothing is done and no undo entry is made.
			return Command.DoNothing;
		}
		foreach (Surface surface in document.CurrentRoom.AllSurfaces)
		{
			// Floors are always skipped. Walls and reveals are included only when HasSides allows
			// them, other surface types always are, and each surface must have a fill region.
			if (surface.Type != SurfaceType.Floor && ((surface.Type != SurfaceType.Wall && surface.Type != SurfaceType.Reveal) || HasSides(surface)) && ((FilledRegion)surface.MainRegion).FillRegion != null)
			{
				TextureRegionCommand textureCommand = new TextureRegionCommand(TextureMaterial, ((FilledRegion)surface.MainRegion).FillRegion);
				((CumulativeCommand)undoCumulativeCommand).Insert(textureCommand.RunInternal());
			}
		}
		return undoCumulativeCommand;
	}

	/// <summary>
	/// Surfaces not built by a HalfAperture count as having sides; for aperture surfaces the
	/// aperture's CreateSides flag decides.
	/// </summary>
	private bool HasSides(Surface surface)
	{
		if (!(surface.Construction is HalfAperture halfAperture))
		{
			return true;
		}
		return halfAperture.Aperture.CreateSides;
	}
}

/// <summary>
/// Places a decoration tile over a single tile of a tiled region. The tile is found from a view
/// point, or given directly, and the decoration must match the tile's size, either directly or
/// turned by 90 degrees.
/// </summary>
internal class TileDecorationCommand : Command
{
	private readonly ViewModes viewMode;

	private readonly Point2D viewPoint;

	private readonly double scale;

	private readonly Tile decoTile;

	private readonly TileRegion tileRegion;

	public TileDecorationCommand(string description, ViewModes viewMode, Point2D viewPoint, double scale, Tile decoTile = null)
		: base(description)
	{
		this.viewMode = viewMode;
		this.viewPoint = viewPoint;
		this.scale = scale;
		if (decoTile != null)
		{
			this.decoTile = decoTile;
		}
		else
		{
			// With no decoration tile passed, the selector's current one is captured at
			// construction time.
			this.decoTile = Get.TileSelector.CurrentDecoTile;
		}
	}

	public TileDecorationCommand(string description, TileRegion tileRegion, Tile decoTile = null)
		: base(description)
	{
		if (decoTile != null)
		{
			this.decoTile = decoTile;
		}
		else
		{
			this.decoTile = Get.TileSelector.CurrentDecoTile;
		}
		this.tileRegion = tileRegion;
	}

	protected override Command DoCommand()
	{
		TileRegion tileRegion = this.tileRegion;
		Point2D localViewPoint;
		if (tileRegion == null)
		{
			// The region in view is looked up to get its matrix, which maps the view point into
			// region-local coordinates; the tile itself is looked up separately.
			RegionInView regionInView = RegionHelpers.FindRegionInViewAtPoint(viewPoint, viewMode, scale);
			if (regionInView == null)
			{
				return Command.DoNothing;
			}
			tileRegion = RegionHelpers.FindTileRegionAtPoint(viewMode, viewPoint, scale);
			localViewPoint = regionInView.Matrix.Inverse.Transform(viewPoint);
		}
		else
		{
			// A given tile region has no view point, so an interior point of the tile serves as
			// the decoration's anchor.
			localViewPoint = FindInteriorPoint(tileRegion);
		}
		if (tileRegion == null)
		{
			return Command.DoNothing;
		}
		double tolerance = 1E-05;
		// Sizes are compared within 1E-05; for a 200x100 tile, a 100x200 decoration makes sameSize
		// false and rotatedSize true.
		bool sameSize = Math.Abs(tileRegion.Tile.Width - decoTile.Width) < tolerance && Math.Abs(tileRegion.Tile.Height - decoTile.Height) < tolerance;
		bool hasDecoration = false;
		// Records whether this tile had any decoration before anything is changed; this later
		// decides the angle.
		foreach (DecorationTile item in tileRegion.TiledRegion.DecorationMap)
		{
			if (item.TileRegion == tileRegion)
			{
				hasDecoration = true;
			}
		}
		bool rotatedSize = !sameSize && Math.Abs(tileRegion.Tile.Width - decoTile.Height) < tolerance && Math.Abs(tileRegion.Tile.Height - decoTile.Width) < tolerance;
		if (sameSize || rotatedSize)
		{
			TiledRegion tiledRegion = tileRegion.TiledRegion;
			if (tiledRegion == null)
			{
				return Command.DoNothing;
			}
			foreach (DecorationTile existing in tileRegion.TiledRegion.DecorationMap)
			{
				// If this tile already has a decoration and that decoration equals the decoration tile,
				// nothing changes and no undo entry is made.
				if (existing.TileRegion == tileRegion && existing.DecoTile.TileID == decoTile.TileID)
				{
					// Reapplying the same decoration to a tile is a no-op.
					return Command.DoNothing;
				}
			}
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			((CumulativeCommand)undoCumulativeCommand).Insert((Command)CollectDecorationRemoval(tiledRegion, tileRegion));
			DecoTileAtPoint decoTileAtPoint = new DecoTileAtPoint(localViewPoint)
			{
				DecoTile = decoTile
			};
			// The tile's rotation relative to the tiling grid.
			double angleDifference = Math.Abs(tileRegion.Angle - tileRegion.TiledRegion.TileGridAngle);
			// A swapped-size decoration on a tile aligned with the grid (0 or pi) is turned a
			// quarter turn to fit.
			if (rotatedSize && (angleDifference < tolerance || Math.Abs(angleDifference - Math.PI) < tolerance))
			{
				((DecorationTile)decoTileAtPoint).Angle = Math.PI / 2.0;
			}
			// For a same-size decoration replacing an earlier one, the tile's angle difference is
			// used as its angle.
			if (sameSize && hasDecoration)
			{
				((DecorationTile)decoTileAtPoint).Angle = angleDifference;
			}
			// Once the decoration is added, the tiles are rebuilt and the surface is marked as
			// changed; undo removes this exact decoration.
			tiledRegion.DecorationMap.Add(decoTileAtPoint);
			tiledRegion.InvalidateTiles();
			ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.Decoration);
			((CumulativeCommand)undoCumulativeCommand).Insert(new RemoveDecorationTileCommand(this, tiledRegion, decoTileAtPoint));
			return undoCumulativeCommand;
		}
		// On a size mismatch, the default tool is active while the message shows, then the
		// decoration tool is restored, and nothing changes.
		Get.UIManager.SetDefaultToolType();
		PritezaMessageBox.Show(CommandsStrings.SELECTED_DECO_TILE_SIZE_DOESNT_EQUAL_SURFACE_TILE_SIZE, PritezaMessageBoxTypes.Message);
		Get.UIManager.SetCurrentToolType(ToolTypes.DecoTile);
		return Command.DoNothing;
	}

	/// <summary>
	/// Returns an empty command unless the tile carries a decoration with another TileID. If it
	/// does, every decoration on that tile is removed immediately and the undo is kept.
	/// </summary>
	private CumulativeCommand CollectDecorationRemoval(TiledRegion tiledRegion, TileRegion tileRegion)
	{
		CumulativeCommand cumulativeCommand = new CumulativeCommand(((Command)this).Description);
		if (tiledRegion.DecorationMap.Where((DecorationTile d) => d.TileRegion == tileRegion).Any((DecorationTile d) => d.DecoTile.TileID != decoTile.TileID))
		{
			cumulativeCommand.Insert(new RemoveDecorationsCommand(((Command)this).Description, tileRegion).Execute());
		}
		return cumulativeCommand;
	}

	/// <summary>
	/// Finds a point inside a tile whose bounds centre may fall outside it (for example a cut or
	/// L-shaped tile). It probes inward from the longest straight edge.
	/// </summary>
	public static Point2D FindInteriorPoint(TileRegion tileRegion)
	{
		Point2D center = ((RectangularShape)tileRegion.Area.GetBounds()).Center;
		if (tileRegion.Area.Contains(center))
		{
			return center;
		}
		List<Segment2D> segments = new List<Segment2D>();
		Segment2D longestSegment = null;
		double maxLength = 0.0;
		foreach (Curve curve in tileRegion.Area.curves)
		{
			// Only first-order curves, that is straight edges, are considered; on equal lengths
			// the first longest edge is kept.
			if (curve.GetOrder() == 1)
			{
				Segment2D segment = new Segment2D(curve.GetXTop(), curve.GetYTop(), curve.GetXBot(), curve.GetYBot());
				segments.Add(segment);
				double length = segment.Length;
				if (!(maxLength >= length))
				{
					maxLength = length;
					longestSegment = segment;
				}
			}
		}
		// With fewer than two straight edges, the bounds centre is returned even though it lies
		// outside the area.
		if (segments.Count < 2 || longestSegment == null)
		{
			return center;
		}
		Point2D segmentCenter = longestSegment.Center;
		// The edge normal is scaled by 5000 so that three long probe lines cross the region, at
		// the edge's midpoint and at its two quarter points.
		Vector2D normal = 5000.0 * ((StreightLine2D)longestSegment).Normal;
		Segment2D centerLine = new Segment2D(segmentCenter - normal, segmentCenter + normal);
		Point2D firstQuarter = Point2D.GetMiddlePoint(((StreightLine2D)longestSegment).P1, segmentCenter);
		Segment2D firstLine = new Segment2D(firstQuarter - normal, firstQuarter + normal);
		Point2D secondQuarter = Point2D.GetMiddlePoint(((StreightLine2D)longestSegment).P2, segmentCenter);
		Segment2D secondLine = new Segment2D(secondQuarter - normal, secondQuarter + normal);
		// For each other straight edge, the probes are tried in the order centre, first quarter,
		// second quarter, and the first point found inside wins.
		foreach (Segment2D item in segments)
		{
			if (item != longestSegment)
			{
				Point2D candidate = GetInteriorCrossPoint(segmentCenter, centerLine, item, tileRegion.Area);
				if (!candidate.IsNaN())
				{
					return candidate;
				}
				candidate = GetInteriorCrossPoint(firstQuarter, firstLine, item, tileRegion.Area);
				if (!candidate.IsNaN())
				{
					return candidate;
				}
				candidate = GetInteriorCrossPoint(secondQuarter, secondLine, item, tileRegion.Area);
				if (!candidate.IsNaN())
				{
					return candidate;
				}
			}
		}
		return center;
	}

	/// <summary>
	/// Returns the midpoint between the probe's starting point and its crossing with the edge, or
	/// NaN when they don't cross or that midpoint lies outside the area.
	/// </summary>
	private static Point2D GetInteriorCrossPoint(Point2D point, Segment2D testEdge, Segment2D edge, Area area)
	{
		Point2D crossPoint = default;
		if (testEdge.CrossedWith(edge, out crossPoint, true))
		{
			Point2D middlePoint = Point2D.GetMiddlePoint(crossPoint, point);
			if (area.Contains(middlePoint))
			{
				return middlePoint;
			}
		}
		return Point2D.NaN;
	}
}

/// <summary>
/// Removes every decoration on one tile, which is given directly or found from a view point when
/// the command runs.
/// </summary>
internal class RemoveDecorationsCommand : Command
{
	private ViewModes viewMode;

	private Point2D viewPoint;

	private double scale;

	private readonly TileRegion tileRegion;

	public RemoveDecorationsCommand(string description, ViewModes viewMode, Point2D viewPoint, double scale)
		: base(description)
	{
		this.viewMode = viewMode;
		this.viewPoint = viewPoint;
		this.scale = scale;
	}

	public RemoveDecorationsCommand(string description, TileRegion tileRegion)
		: base(description)
	{
		this.tileRegion = tileRegion;
	}

	protected override Command DoCommand()
	{
		TileRegion tileRegion = this.tileRegion;
		if (tileRegion == null)
		{
			tileRegion = RegionHelpers.FindTileRegionAtPoint(viewMode, viewPoint, scale);
		}
		if (tileRegion == null)
		{
			return Command.DoNothing;
		}
		TiledRegion tiledRegion = tileRegion.TiledRegion;
		if (tiledRegion == null)
		{
			return Command.DoNothing;
		}
		// The removed items are kept so the returned AddDecorationTilesCommand can put them back.
		ICollection collection = RemoveDecorations(tiledRegion, tileRegion);
		if (collection == null || collection.Count == 0)
		{
			return Command.DoNothing;
		}
		tiledRegion.InvalidateTiles();
		ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.Regions);
		return new AddDecorationTilesCommand(this, tiledRegion, collection);
	}

	/// <summary>
	/// Matches are collected first and removed afterwards, so DecorationMap is not changed while it
	/// is being enumerated. Null is returned only when there is no tiled region.
	/// </summary>
	public static ICollection RemoveDecorations(TiledRegion tiledRegion, TileRegion tileRegion)
	{
		if (tiledRegion == null)
		{
			return null;
		}
		ArrayList removed = new ArrayList();
		foreach (DecorationTile item in tiledRegion.DecorationMap)
		{
			if (item.TileRegion == tileRegion)
			{
				removed.Add(item);
			}
		}
		foreach (DecorationTile decoration in removed)
		{
			tiledRegion.DecorationMap.Remove(decoration);
		}
		return removed;
	}

	/// <summary>
	/// Lets other commands run this removal directly and keep the undo command it returns.
	/// </summary>
	internal Command Execute()
	{
		return DoCommand();
	}
}

/// <summary>
/// Replaces a tiled or textured region with a new TexturedRegion, or hands off to a tile or border
/// deletion when the region sits inside a wall tile board or a straight border.
/// </summary>
internal class ConvertToTexturedRegionCommand : Command
{
	private Region fillRegion;

	public ConvertToTexturedRegionCommand(string description)
		: this(description, null)
	{
	}

	public ConvertToTexturedRegionCommand(string description, Region fillRegion)
		: base(description)
	{
		this.fillRegion = fillRegion;
	}

	protected override Command DoCommand()
	{
		if (fillRegion == null)
		{
			// Without an explicit region, the current region at execution time is used.
			fillRegion = RegionCommands.CurrentRegion;
		}
		// Remembered so that the selection can move to the new region at the end.
		bool isCurrentRegion = fillRegion == RegionCommands.CurrentRegion;
		VisibleRegion visibleRegion = fillRegion as VisibleRegion;
		if (visibleRegion == null)
		{
			return Command.DoNothing;
		}
		if (!(visibleRegion is TiledRegion) && !(visibleRegion is TexturedRegion))
		{
			return Command.DoNothing;
		}
		// Regions inside a wall tile board are handled by deleting tiles instead.
		if (((Region)visibleRegion).GetParentOfType<WallTileBoardRegion>() != null)
		{
			return new DeleteTilesCommand().InvokeWithUndo(true);
		}
		// A region inside a straight border is dealt with by selecting that border and deleting
		// it, and that result is returned.
		if (((Region)visibleRegion).ParentRegion is StraightBorder)
		{
			CumulativeCommand cumulativeCommand = new CumulativeCommand(string.Empty);
			cumulativeCommand.Insert((Command)new SelectRegionCommand((Region)((Region)visibleRegion).ParentRegion).GetSelectCommand());
			cumulativeCommand.Insert((Command)new DeleteBorderCommand(string.Empty, true).Perform());
			return cumulativeCommand;
		}
		if (((Region)visibleRegion).ParentRegion is FreeBorderRegion)
		{
			return Command.DoNothing;
		}
		FilledRegion filledRegion = ((Region)visibleRegion).ParentRegion as FilledRegion;
		if (filledRegion == null)
		{
			return Command.DoNothing;
		}
		TexturedRegion texturedRegion = new TexturedRegion();
		((VisibleRegion)texturedRegion).RegionType = visibleRegion.RegionType;
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		((CumulativeCommand)undoCumulativeCommand).Insert((Command)new FillRegionUndoCommand(this, visibleRegion, filledRegion, texturedRegion));
		// A tiled region in the current room may have objects placed against its tile thickness;
		// they are moved back to the bare surface, and each move is added to the undo.
		if (visibleRegion is TiledRegion tiledRegion && ((Region)tiledRegion).Surface?.Room == Get.CurRoom)
		{
			List<Tuple<RoomObject, Point3D>> relocations = new List<Tuple<RoomObject, Point3D>>();
			if (((Region)tiledRegion).Surface?.Room != null && tiledRegion.TilingSchema?.MainTile != null)
			{
				float thickness = tiledRegion.TilingSchema.MainTile.Thickness;
				relocations = TileRegionCommand.RelocateObjectsOnSurface(((Region)tiledRegion).Surface, ((Region)tiledRegion).Area ?? ((Region)tiledRegion).FullArea, 0f, thickness);
				if (relocations != null)
				{
					foreach (Tuple<RoomObject, Point3D> item in relocations)
					{
						((CumulativeCommand)undoCumulativeCommand).Add((Command)new SetElementLocationCommand("!", item.Item1, item.Item2));
					}
				}
			}
		}
		// When the region is the main fill, it is swapped in place, and edges that join this
		// surface to a different surface are removed with undo.
		if (filledRegion.FillRegion == visibleRegion)
		{
			filledRegion.FillRegion = (Region)texturedRegion;
			List<Edge> edgesToRemove = new List<Edge>();
			foreach (Edge edge in (List<Edge>)Get.CurRoom.EdgeManager.Edges)
			{
				if (edge.Left != edge.Right && (edge.Left == ((Region)filledRegion).Surface || edge.Right == ((Region)filledRegion).Surface))
				{
					edgesToRemove.Add(edge);
				}
			}
			foreach (Edge edgeToRemove in edgesToRemove)
			{
				((CumulativeCommand)undoCumulativeCommand).Add((Command)new RemoveEdgeCommand(edgeToRemove).InvokeWithUndo(true));
			}
		}
		else
		{
			// A cosmetic region is replaced at the same index, and the new region takes copies of
			// its full and clipped areas; a region not found there leaves the command with nothing
			// to do.
			int index = ((List<Region>)filledRegion.CosmeticRegions).IndexOf((Region)visibleRegion);
			if (index == -1)
			{
				return Command.DoNothing;
			}
			Get.CurRegion = Get.CurRegion;
			IList cosmeticRegions = filledRegion.CosmeticRegions;
			((EventedList<Region>)cosmeticRegions).Remove((Region)visibleRegion);
			((Region)texturedRegion).FullArea = ((Region)visibleRegion).FullArea.Clone();
			((Region)texturedRegion).SetArea(((Region)visibleRegion).Area.Clone());
			((EventedList<Region>)cosmeticRegions).Insert(index, (Region)texturedRegion);
		}
		// The new region gets the default surface material, and shower sides on its surface are
		// updated.
		MaterialsHelper.SetDefaultSurfaceMaterial((Region)texturedRegion);
		TileRegionCommand.UpdateShowerSides(((Region)texturedRegion).Surface);
		if (isCurrentRegion)
		{
			RegionCommands.CurrentRegion = (Region)texturedRegion;
		}
		ChangeManager.Invalidate(((Region)filledRegion).Surface, ChangeAspect.Regions);
		return undoCumulativeCommand;
	}
}
