namespace WPFControls.Explorers.EdgesExplorer
{
    using System.Collections.Generic;
    using System.Linq;
    using Priteza.Datamodel.Architect.Edges;
    using Priteza.Framework;
    using DralaVan;

    /// <summary>
    /// Represents a <see cref="Edge"/>'s action wrapper.
    /// </summary>
    public class EdgeActionsWrapper : ActionsWrapper
    {
        private readonly Edge m_edge;
        /// <summary>
        /// Initialize action wrapper
        /// </summary>
        /// <param name="edge">Edge</param>
        public EdgeActionsWrapper(Edge edge)
        {
            m_edge = edge;
        }
        /// <summary>
        /// Gets <see cref="EdgeManager"/> instance.
        /// </summary>
        private EdgeManager EdgeManager { get { return Get.CurRoom.EdgeManager; } }

        /// <summary>
        /// This method creates items.
        /// </summary>
        public override void CreateItems()
        {
            EdgeCatalogCommand selectEdgeCommand = new EdgeCatalogCommand();
            PlanarProfileCommand planarCommand;
            // The planar profile action works on all selected edges, or on the current edge when
            // nothing is selected.
            if (EdgeManager.Edges.Selected.Any())
            {
                planarCommand = new PlanarProfileCommand(EdgeManager.Edges.Selected.ToList());
            }
            else
            {
                planarCommand = new PlanarProfileCommand(new List<Edge>() { EdgeManager.CurrentEdge });
            }

            CommandAction edgeCommand;
            // In Prefab view mode the assign action applies a prefab to this wrapper's edge;
            // otherwise the general profile assignment command is used.
#if OTHER_VERSION
            if (Get.UIManager.ViewMode == ViewModeItem.Prefab)
            {
                edgeCommand = new AssignEdgePrefabCommand(m_edge);
            }
            else
#endif
            {
                edgeCommand = new AssignEdgeProfileCommand();
            }

            // The catalog command is always first; a null item adds a separator.
            AddItem(CreateItem(selectEdgeCommand));
            // The assign action is offered only without a selection, so with a selection only the
            // planar command follows the separator.
            if (!EdgeManager.Edges.Selected.Any())
            {
                AddItem(null);
                AddItem(CreateItem(edgeCommand));
                AddItem(CreateItem(planarCommand));
            }
            else
            {
                AddItem(null);
                AddItem(CreateItem(planarCommand));
            }
        }
    }
}
