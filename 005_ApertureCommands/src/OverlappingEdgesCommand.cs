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
            // Get-only auto-property with no initializer, so it keeps the default value false.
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
