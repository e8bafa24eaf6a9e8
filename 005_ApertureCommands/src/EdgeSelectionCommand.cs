/*
 * Changes the current room's edge multiselection and current edge when the command is built, then
 * invalidates the icon property and returns Command.DoNothing. The list constructor replaces the
 * whole selection. The single-edge constructor toggles one edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal class EdgeSelectionCommand : RoomCommand
	{
		private readonly Edge edge;

		private readonly List<Edge> edges;

		private EdgeManager CurrentEdgeManager => Get.CurRoom.EdgeManager;

		public EdgeSelectionCommand(Edge edge)
		{
			this.edge = edge;
		}

		public EdgeSelectionCommand(List<Edge> edges)
		{
			this.edges = edges;
			base.Description = "!";
		}

		public override Command BuildCommand(Room room)
		{
			// The edge manager comes from Get.CurRoom, not from the room argument, and the
			// selection is edited in place.
			ICollection<Edge> selected = ((MultiselectCollection<Edge>)CurrentEdgeManager.Edges).Selected;
			if (edges != null)
			{
				selected.Clear();
				foreach (Edge item in edges)
				{
					selected.Add(item);
				}
				CurrentEdgeManager.CurrentEdge = selected.FirstOrDefault();
				ChangeManager.Invalidate(CurrentEdgeManager.CurrentEdge, ChangeAspect.IconProperty);
				return Command.DoNothing;
			}
			// With an empty selection, the previous current edge joins too: current A, toggle B
			// gives {B, A}.
			if (!selected.Any())
			{
				selected.Add(edge);
				if (CurrentEdgeManager.CurrentEdge != null && CurrentEdgeManager.CurrentEdge != edge)
				{
					selected.Add(CurrentEdgeManager.CurrentEdge);
				}
			}
			else if (selected.Contains(edge))
			{
				selected.Remove(edge);
			}
			else
			{
				selected.Add(edge);
			}
			// If the toggled edge was removed, the current edge falls back to the first remaining
			// edge. If the selection is now empty, the current edge is left unchanged.
			if (selected.Contains(edge))
			{
				CurrentEdgeManager.CurrentEdge = edge;
			}
			else if (selected.Any())
			{
				CurrentEdgeManager.CurrentEdge = selected.FirstOrDefault();
			}
			ChangeManager.Invalidate(edge, ChangeAspect.IconProperty);
			return Command.DoNothing;
		}
	}
}
