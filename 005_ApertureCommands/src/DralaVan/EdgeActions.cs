using System.Collections.Generic;
using ApertureCommands;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;

namespace DralaVan
{
	/// <summary>
	/// Picks an edge profile in the edge browser and gives it to the current edge.
	/// </summary>
	public class EdgeCatalogCommand : CommandAction
	{
		public EdgeCatalogCommand() : base(CommandsStrings.SET_EDGE_EDGEOBJECT) { }

		public override void Execute()
		{
			EdgeObject edgeObject = Get.OperationManager.Execute("EdgeObject RegionMaterialHelper::ShowEdgeBrowser()", new object[0]) as EdgeObject;
			if (edgeObject != null)
				EdgeCommander2.ApplyEdgeObject(edgeObject);
		}
	}

	/// <summary>
	/// Gives the current edge the profile last picked from the database.
	/// </summary>
	public class AssignEdgeProfileCommand : CommandAction
	{
		public AssignEdgeProfileCommand() : base("Assign profile") { }

		public override bool Enabled => EdgeCommander2.LastSelectedEdgeObjectFromDB != null;

		public override void Execute()
		{
			EdgeCommander2.ApplyEdgeObject(EdgeCommander2.LastSelectedEdgeObjectFromDB);
		}
	}

	/// <summary>
	/// Switches the overlap type of the given edges.
	/// </summary>
	public class PlanarProfileCommand : ActionItem
	{
		public PlanarProfileCommand(List<Edge> edges) : base("Planar profile", new OverlappingEdgesCommand(edges)) { }
	}

	public static partial class DocumentActions
	{
		public static class EdgeDeleteAction
		{
			public static void Execute()
			{
				EdgeCommander2.ClearEdges();
			}
		}

		public static class EdgesDeleteAction
		{
			public static void Execute()
			{
				EdgeCommander2.ResetEdges();
			}
		}

		public static class EdgesSelectionChangedAction
		{
			public static void Execute(List<Edge> edges)
			{
				new EdgeSelectionCommand(edges).Invoke(true);
			}
		}

		/// <summary>
		/// With append the edge toggles in or out of the selection; otherwise it becomes the only
		/// selected edge.
		/// </summary>
		public static class EdgeSelectionChangedAction
		{
			public static void Execute(Edge edge, bool append)
			{
				if (append)
					new EdgeSelectionCommand(edge).Invoke(true);
				else
					new EdgeSelectionCommand(new List<Edge> { edge }).Invoke(true);
			}
		}

		/// <summary>
		/// Moves the camera to the current edge, which the explorer has just selected.
		/// </summary>
		public static class CameraActivateEdgeAction
		{
			public static void Execute(Edge edge)
			{
				new EdgeViewpointCommand().Invoke(null, null);
			}
		}
	}
}
