using System.Collections.Generic;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Редактировать плинтус". Поддерживает только редактор планировки.
    /// </summary>
    public class OverlappingEdgesCommand : EdgeCommandBase
    {
        private readonly List<Edge> m_overlaps;

        /// <summary>
        /// The command for the given edges (the selected ones or the current one).
        /// </summary>
        public OverlappingEdgesCommand(List<Edge> overlaps)
        {
            m_overlaps = overlaps ?? new List<Edge>();
            IsAvailable = m_overlaps.Exists(edge => edge != null);
        }
        #region Properties

        /// <summary>
        /// Менеджер краев текущей комнаты.
        /// </summary>
        private EdgeManager m_edgemanager
        {
            get
            {
                // Read on every access, so it always refers to the room that is current at that
                // moment.
                return Get.CurRoom.EdgeManager;
            }
        }

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            // Set by the constructor: true when the list holds an edge.
            get;
        }

        #endregion Properties

        #region - - - - - - - - - - Overriden methods - - - - - - - - - -

        protected override void OnInitialize()
        {
            // The overlap list is handed to the edge type command as it stands.
            var evm = new ChangeEdgeTypeCommand(m_overlaps);
            evm.Invoke(true);
        }

        #endregion - - - - - - - - - - Overriden methods - - - - - - - - - -
    }
}
