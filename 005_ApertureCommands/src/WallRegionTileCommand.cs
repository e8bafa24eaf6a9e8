/*
 * Replaces a region with a new WallTileBoardRegion built from a clone of the wall board, aligns
 * its tiles, invalidates the surface's tiling and returns a RegionFillCommand. That command is
 * returned alone or appended to an undoable command. If the parent is already a board region, it
 * is first swapped for a plain TexturedRegion in the same cosmetic slot. If that parent is not in
 * the cosmetic list, the whole surface is retiled instead. Fill regions on a PlaneSurface also get
 * edges for the board's edge sections.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands;

internal sealed class WallRegionTileCommand : WallTileBoardCommand
{
	private Region targetRegion;

	/// <summary>
	/// This keeps the enum's default unless the third constructor sets it. A VisibleRegion's own
	/// AllocationType overrides it.
	/// </summary>
	private RegionAllocationTypes allocationType;

	public WallRegionTileCommand(string description)
		: base(description)
	{
	}

	public WallRegionTileCommand(string description, Region region)
		: base(description)
	{
		targetRegion = region;
	}

	public WallRegionTileCommand(string description, Region region, WallTileBoard wallTileBoard, RegionAllocationTypes regionAllocationType = RegionAllocationTypes.ContainedInWall)
		: base(description, wallTileBoard)
	{
		targetRegion = region;
		allocationType = regionAllocationType;
	}

	protected override Command DoCommand()
	{
		// With no region given, the current region is read at run time.
		Region region = targetRegion ?? RegionCommands.CurrentRegion;
		if (region == null)
		{
			return Command.DoNothing;
		}
		FilledRegion filledRegion = region.ParentRegion as FilledRegion;
		if (filledRegion == null)
		{
			return Command.DoNothing;
		}
		if (WallTileBoard == null)
		{
			return Command.DoNothing;
		}
		// Regions inside a FreeBorderRegion are left untouched, as are a missing region, a missing
		// FilledRegion parent or a missing board.
		if (filledRegion is FreeBorderRegion)
		{
			return Command.DoNothing;
		}
		Priteza.Datamodel.Architect.Surface surface = filledRegion.Surface;
		// On surfaces that are not a PlaneSurface, edge sections are removed from the board before
		// it is cloned below, so the new region carries none.
		if (!(surface is PlaneSurface))
		{
			foreach (Priteza.Datamodel.Tiling.Boards.WallTileBoardSection allSection in WallTileBoard.GetAllSections())
			{
				if (allSection is EdgeSection)
				{
					WallTileBoard.RemoveSection(allSection);
				}
			}
		}
		UndoCumulativeCommand undoCumulativeCommand = null;
		if (filledRegion is WallTileBoardRegion || filledRegion is FloorTileBoardRegion)
		{
			undoCumulativeCommand = new UndoCumulativeCommand(this);
			// The index lets the replacement TexturedRegion take the same slot, which keeps the
			// cosmetic order.
			int now = filledRegion.GetMainRegion().CosmeticRegions.IndexOf(filledRegion);
			if (now != -1)
			{
				region = new TexturedRegion();
				region.SetArea(filledRegion.Area);
				region.FullArea = filledRegion.Area;
				MainRegion mainRegion = filledRegion.GetMainRegion();
				// The old board region is deleted with undo before the new region goes in. The
				// delete step for the new region is inserted without being invoked.
				undoCumulativeCommand.Add(new DeleteRegionCommand2(filledRegion, false, false).InvokeWithUndo(true));
				mainRegion.CosmeticRegions.Insert(now, region);
				undoCumulativeCommand.Insert(new DeleteRegionCommand2(region, false, false));
				RegionCommands.CurrentRegion = region;
				// Work continues on the new region's parent; if that parent is not a FilledRegion,
				// nothing further is done.
				filledRegion = region.ParentRegion as FilledRegion;
				if (filledRegion == null)
				{
					return Command.DoNothing;
				}
			}
			else
			{
				// A board region outside the cosmetic list is handled by retiling the whole
				// surface, which ends the command here.
				WallBoardTilingCommand wallBoardTilingCommand = new WallBoardTilingCommand(surface, WallTileBoard);
				return wallBoardTilingCommand.InvokeWithUndo(true);
			}
		}
		RegionAllocationTypes regionAllocationTypes = allocationType;
		if (region is VisibleRegion visibleRegion)
		{
			regionAllocationTypes = visibleRegion.AllocationType;
		}
		// Grout comes from the floor joint color on floor surfaces and from the wall joint color
		// otherwise.
		WallTileBoardRegion boardRegion = new WallTileBoardRegion(JointSelector.CreateJointSettings())
		{
			WallTileBoard = WallTileBoard.Clone(),
			JointSettings = 
			{
				Grout = ((surface.Type == SurfaceType.Floor) ? JointSelector.CurrentFloorJointColor.Clone() : JointSelector.CurrentWallJointColor.Clone())
			},
			AllocationType = regionAllocationTypes
		};
		// Casting to object forces a reference comparison, so only that exact fill region instance
		// takes this branch.
		if ((object)region == filledRegion.FillRegion)
		{
			filledRegion.FillRegion = boardRegion;
			if (undoCumulativeCommand == null)
			{
				undoCumulativeCommand = new UndoCumulativeCommand(this);
			}
			PlaneSurface planeSurface = surface as PlaneSurface;
			AddEdgeSections(undoCumulativeCommand, boardRegion, planeSurface);
		}
		else
		{
			// Otherwise the region must be one of the cosmetic regions. The board takes its index
			// and a clone of its FullArea.
			int now = filledRegion.CosmeticRegions.IndexOf(region);
			if (now == -1)
			{
				return Command.DoNothing;
			}
			filledRegion.CosmeticRegions.Remove(region);
			boardRegion.FullArea = region.FullArea.Clone();
			filledRegion.CosmeticRegions.Insert(now, boardRegion);
		}
		TilingAligner.AlignRegionTiles(boardRegion);
		ChangeManager.Invalidate(surface, ChangeAspect.Tiling);
		// An undoable command that stayed empty, such as one where no edges were added, falls
		// through to a standalone RegionFillCommand owned by this command. Otherwise the fill step
		// is appended with a null owner.
		if (undoCumulativeCommand != null && undoCumulativeCommand.Commands.Count > 0)
		{
			undoCumulativeCommand.Insert(new RegionFillCommand(null, region, boardRegion, filledRegion, null));
			return undoCumulativeCommand;
		}
		return new RegionFillCommand(this, region, boardRegion, filledRegion, null);
	}

	/// <summary>
	/// For each edge section and each of its regions, creates edges along the region's bounds and
	/// links their profiles to the region when it is an EdgeBorder. Each step is invoked with undo
	/// before it is inserted into command.
	/// </summary>
	internal static void AddEdgeSections(CumulativeCommand command, WallTileBoardRegion boardRegion, PlaneSurface surface)
	{
		if (surface == null)
		{
			return;
		}
		IEnumerator<Priteza.Datamodel.Tiling.Boards.WallTileBoardSection> sectionEnumerator = boardRegion.WallTileBoard.AllSections.GetEnumerator();
		while (sectionEnumerator.MoveNext())
		{
			if (sectionEnumerator.Current is EdgeSection { } edgeSection)
			{
				IEnumerator<Region> regionEnumerator = edgeSection.SectionRegions.GetEnumerator();
				while (regionEnumerator.MoveNext())
				{
					Rectangle2D bounds = regionEnumerator.Current.Area.GetBounds();
					if (boardRegion.WallTileBoard.Orientation == WallBoardOrientation.Tiling)
					{
						PlaneCornerEdge endCorner = null;
						PlaneCornerEdge firstCorner = null;
						List<Shape> separatedShapes = ShapeTools.GetSeparatedShapes(new GeneralPath(bounds));
						EdgeBorder edgeBorder = regionEnumerator.Current as EdgeBorder;
						// The border's first existing profile is removed before new profiles are
						// set.
						if (edgeBorder != null && edgeBorder.ProfilesCount != 0)
						{
							command.Insert(new RemoveEdgeBorderProfileCommand(edgeBorder, edgeBorder.GetProfiles()[0]).InvokeWithUndo(true));
						}
						int count = separatedShapes.Count;
						// Corners are chained, and the edge at i == count - 2 ends at firstCorner.
						// For example, with count 5, i runs from 0 to 3 and makes four edges in a
						// closed loop; the fifth shape is never read.
						for (int i = 0; i < count - 1; i++)
						{
							Line2D line = separatedShapes[i] as Line2D;
							Point2D startPoint = line.GetP1();
							Point2D endPoint = line.GetP2();
							PlaneCornerEdge startCorner = endCorner ?? new PlaneCornerEdge(surface, startPoint);
							if (endCorner == null)
							{
								firstCorner = startCorner;
							}
							endCorner = ((i != count - 2) ? new PlaneCornerEdge(surface, endPoint) : firstCorner);
							Priteza.Datamodel.Architect.Edges.Edge edge = new Priteza.Datamodel.Architect.Edges.Edge(startCorner, endCorner, new PlaneEdgeProfile(edgeSection.EdgeObject), null);
							command.Insert(new CreateEdgeCommand3(edge).InvokeWithUndo(true));
							command.Insert(new SetFreeBorderProfileCommand((PlaneEdgeProfile)edge.Profile, edgeBorder).InvokeWithUndo(true));
						}
					}
					else
					{
						double minY = bounds.MinY;
						// Flooring uses the right side and other orientations use the bottom. For
						// example, bounds (0,0)-(100,20) give (100,0)-(100,20) for Flooring and
						// (0,0)-(100,0) otherwise.
						Line2D side = ((boardRegion.WallTileBoard.Orientation == WallBoardOrientation.Flooring) ? new Line2D(new Point2D(bounds.MaxX, bounds.MinY), new Point2D(bounds.MaxX, bounds.MaxY)) : new Line2D(new Point2D(bounds.MinX, minY), new Point2D(bounds.MaxX, minY)));
						PlaneCornerEdge startCorner = new PlaneCornerEdge(surface, side.GetP1())
						{
							MaxEdgesCount = 1u
						};
						PlaneCornerEdge endCorner = new PlaneCornerEdge(surface, side.GetP2())
						{
							MaxEdgesCount = 1u
						};
						Priteza.Datamodel.Architect.Edges.Edge edge = new Priteza.Datamodel.Architect.Edges.Edge(startCorner, endCorner, new PlaneEdgeProfile(edgeSection.EdgeObject), null);
						command.Insert(new CreateEdgeCommand3(edge).InvokeWithUndo(true));
						// The border profile is set only when the new edge's profile has no
						// EdgeBorder yet.
						if (edge?.Profile is PlaneEdgeProfile { EdgeBorder: null } planeEdgeProfile)
						{
							EdgeBorder edgeBorder = regionEnumerator.Current as EdgeBorder;
							if (edgeBorder != null && edgeBorder.ProfilesCount != 0)
							{
								command.Insert(new RemoveEdgeBorderProfileCommand(edgeBorder, edgeBorder.GetProfiles()[0]).InvokeWithUndo(true));
							}
							command.Insert(new SetFreeBorderProfileCommand(planeEdgeProfile, edgeBorder).InvokeWithUndo(true));
						}
					}
				}
			}
		}
	}
}
