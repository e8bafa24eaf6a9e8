/*
 * Resets or clears edges in the current room. It is available whenever there is a current edge.
 * OnInitialize picks ResetEdges when the room's edge manager has selected edges, and ClearEdges
 * otherwise.
 */
using System.Linq;
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Редактировать плинтус". Поддерживает только редактор планировки.
    /// </summary>
    public class EdgeSelectionCommand2 : EdgeCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return Get.CurEdge != null;
            }
        }

        #endregion Properties

        #region - - - - - - - - - - Overriden methods - - - - - - - - - -

        protected override void OnInitialize()
        {
            // Availability checks only the current edge, but this branch uses the current room's
            // selection.
            var curEdgs = Get.CurRoom.EdgeManager.Edges.Selected;
            if (curEdgs.Any())
            {
                EdgeCommander2.ResetEdges();
            }
            else
            {
                EdgeCommander2.ClearEdges();
            }
        }

        #endregion - - - - - - - - - - Overriden methods - - - - - - - - - -
    }
}
