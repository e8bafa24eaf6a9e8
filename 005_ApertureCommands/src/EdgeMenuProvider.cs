/*
 * Builds the primary context menu as two groups: an edge group whose overlap command receives the
 * edges to act on, and a separate group holding the viewpoint command.
 */
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

public class EdgeMenuProvider : DefaultMenuProvider
{
	protected override EntryGroup BuildPrimaryMenu(ViewModes viewMode)
	{
		return new EntryGroup { CreateEdgeGroup(), new EntryGroup { new EdgeViewpointCommand() } };
	}

	private static EntryGroup CreateEdgeGroup()
	{
		EntryGroup group = new EntryGroup { new EdgeSelectionCommand2() };
		// With no current region the list is empty; otherwise it holds the room's selected edges,
		// or only the room's current edge when nothing is selected.
		System.Collections.Generic.List<Edge> content = ((Get.CurRegion != null) ? ((!Get.CurRoom.EdgeManager.Edges.Selected.Any()) ? new System.Collections.Generic.List<Edge> { Get.CurRoom.EdgeManager.CurrentEdge } : Get.CurRoom.EdgeManager.Edges.Selected.ToList()) : new System.Collections.Generic.List<Edge>());
		group.Add(new OverlappingEdgesCommand(content));
		return group;
	}
}
