/*
 * Replaces a destination surface's cosmetic regions and fill region with clones taken from a
 * source surface, and returns an undo that restores the old ones. DoCommand first saves the
 * destination's current cosmetic list and fill region, then clears the list and adds a clone of
 * each source region. Edge borders are also rebuilt by CopyEdgeBorder onto corners that belong to
 * the destination surface. After the swap, every wall tile board region in the hierarchy is
 * regenerated, the surface is invalidated, and the saved state goes to ChangeSurfaceRegionsUndo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Both surfaces' MainRegion is cast to ContainerRegion and to FilledRegion, so this command
	/// only works with surfaces whose main region is both. Any other type throws
	/// InvalidCastException during DoCommand.
	/// </summary>
	internal sealed class ChangeSurfaceRegionsCommand : Command
	{
		public ChangeSurfaceRegionsCommand(Surface destinationSurface, Surface sourceSurface) : base("!change surface regions")
		{
			if (destinationSurface == null)
			{
				throw new ArgumentNullException("destinationSurface");
			}
			if (sourceSurface == null)
			{
				throw new ArgumentNullException("sourceSurface");
			}
			SourceSurface = sourceSurface;
			DestionationSurface = destinationSurface;
		}

		private Surface DestionationSurface { get; set; }

		private Surface SourceSurface { get; set; }

		protected override Command DoCommand()
		{
			// The current regions are copied into a new list before Clear. The undo then still
			// holds the original region objects after the live list is emptied.
			List<Region> cosmeticRegions = new List<Region>(((ContainerRegion)DestionationSurface.MainRegion).CosmeticRegions);
			// The old fill region is saved before it is overwritten below, so undo can put it
			// back.
			Priteza.Datamodel.Regions.Region fillRegion = ((FilledRegion)DestionationSurface.MainRegion).FillRegion;
			((Priteza.Datamodel.Details.Common.EventedList<Priteza.Datamodel.Regions.Region>)((ContainerRegion)DestionationSurface.MainRegion).CosmeticRegions).Clear();
			// Each source region is cloned, so the destination never shares region instances with
			// the source.
			foreach (Priteza.Datamodel.Regions.Region item in (List<Priteza.Datamodel.Regions.Region>)((ContainerRegion)SourceSurface.MainRegion).CosmeticRegions)
			{
				Priteza.Datamodel.Regions.Region region = item.Clone();
				((Priteza.Datamodel.Details.Common.EventedList<Priteza.Datamodel.Regions.Region>)((ContainerRegion)DestionationSurface.MainRegion).CosmeticRegions).Add(region);
				// An edge border needs more than a clone: its profiles are rebuilt against corners
				// on the destination surface.
				EdgeBorder edgeBorder = item as EdgeBorder;
				if (edgeBorder != null)
				{
					// The clone is cast back to EdgeBorder, so Clone must return the same type as
					// the source border.
					CopyEdgeBorder(edgeBorder, (EdgeBorder)(object)region);
				}
			}
			((FilledRegion)DestionationSurface.MainRegion).FillRegion = ((FilledRegion)SourceSurface.MainRegion).FillRegion?.Clone();
			// The fill region was just replaced with a clone through ?., so a source with no fill
			// region leaves the destination with none. Tile board regions are then force-rebuilt
			// so they match the new layout.
			foreach (WallTileBoardRegion item2 in ((ContainerRegion)DestionationSurface.MainRegion).RegionsInHiererhy.OfType<WallTileBoardRegion>())
			{
				item2.CreateRegionsForced();
			}
			// Regions are invalidated once, after all changes are in place.
			ChangeManager.Invalidate(DestionationSurface, ChangeAspect.Regions);
			return new ChangeSurfaceRegionsUndo(this, DestionationSurface, cosmeticRegions, fillRegion);
		}

		/// <summary>
		/// Rebuilds the source border's profiles on target with new PlaneCornerEdge corners on the
		/// destination surface. The dictionary maps each source corner to one new corner, so
		/// profiles that meet share a corner. For example, profiles c1→c2 and c2→c3 produce three
		/// new corners, not four.
		/// </summary>
		private void CopyEdgeBorder(EdgeBorder source, EdgeBorder target)
		{
			// A null border on either side makes this a silent no-op.
			if (source == null || target == null)
			{
				return;
			}
			Dictionary<CornerEdge, PlaneCornerEdge> dictionary = new Dictionary<CornerEdge, PlaneCornerEdge>();
			List<PlaneEdgeProfile> profiles = source.GetProfiles();
			EdgeBorder item = target;
			for (int i = 0; i < profiles.Count; i++)
			{
				PlaneEdgeProfile planeEdgeProfile = profiles[i];
				PlaneCornerEdge planeCornerEdge = null;
				PlaneCornerEdge planeCornerEdge2 = null;
				Edge edge = planeEdgeProfile.Edge;
				if (dictionary.ContainsKey(planeEdgeProfile.Edge.Start))
				{
					planeCornerEdge = dictionary[planeEdgeProfile.Edge.Start];
				}
				else
				{
					// The destination must be a PlaneSurface and the source corner a
					// PlaneCornerEdge. The new corner keeps the same location on the surface.
					planeCornerEdge = new PlaneCornerEdge((PlaneSurface)DestionationSurface, ((PlaneCornerEdge)(object)planeEdgeProfile.Edge.Start).LocationOnSurface);
					dictionary.Add(planeEdgeProfile.Edge.Start, planeCornerEdge);
				}
				if (dictionary.ContainsKey(planeEdgeProfile.Edge.End))
				{
					planeCornerEdge2 = dictionary[planeEdgeProfile.Edge.End];
				}
				else
				{
					planeCornerEdge2 = new PlaneCornerEdge((PlaneSurface)DestionationSurface, ((PlaneCornerEdge)(object)planeEdgeProfile.Edge.End).LocationOnSurface);
					dictionary.Add(planeEdgeProfile.Edge.End, planeCornerEdge2);
				}
				// The new edge copies its length and start distance from the source edge.
				Edge edge2 = new Edge(planeCornerEdge, planeCornerEdge2, planeEdgeProfile, null);
				edge2.Length = edge.Length;
				edge2.StartDistance = edge.StartDistance;
				// Corner profile and type are copied from the source corners. A corner reused from
				// the dictionary has them assigned again.
				planeCornerEdge.Profile = edge.Start.Profile;
				planeCornerEdge.Type = edge.Start.Type;
				planeCornerEdge2.Profile = edge.End.Profile;
				planeCornerEdge2.Type = edge.End.Type;
				// The first profile goes in through SetFirstProfile and every later one through
				// AddProfile, which keeps the source order.
				if (i == 0)
				{
					item.SetFirstProfile(planeEdgeProfile);
				}
				else
				{
					item.AddProfile(planeEdgeProfile);
				}
			}
		}
	}
}
