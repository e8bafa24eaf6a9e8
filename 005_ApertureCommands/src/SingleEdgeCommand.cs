/*
 * Edge command that is available whenever there is a current edge. On run it applies the stored
 * edge through EdgeCommander2 when it differs from the current one, then opens that edge's owner.
 */
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Редактировать плинтус". Поддерживает только редактор планировки.
    /// </summary>
    public sealed class SingleEdgeCommand : EdgeCommandBase
    {
        private readonly Edge m_edge;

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
            // Reference comparison; ApplyEdge runs only when the stored edge is not already
            // current.
            if (Get.CurEdge != m_edge)
            {
                EdgeCommander2.ApplyEdge(m_edge, false);
            }

            EdgeCommander2.OpenEdgeOwner(m_edge);
        }

        #endregion - - - - - - - - - - - Overriden methods - - - - - - - - - - -
    }
}
