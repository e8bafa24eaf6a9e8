using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для перемещения вершины
    /// </summary>
    internal class MoveWallKnotCommand : UndoCommand
    {
        /// <summary>
        /// Total displacement of the drag, not an absolute point. TargetPoint returns this same
        /// value.
        /// </summary>
        private Point2D totalMove;
        private WallKnot knot;

        /// <summary>
        /// Конструктор. На вход координаты перемещения и та вершина, которую двигаем
        /// </summary>
        public MoveWallKnotCommand(Command parent, WallKnot aMagnet, Point2D totalmove)
          : base(parent)
        {
            this.totalMove = totalmove;
            this.knot = aMagnet;
        }

        /// <summary>
        /// Координаты перемещения
        /// </summary>
        protected Point2D TargetPoint
        {
            get
            {
                return this.totalMove;
            }
        }

        /// <summary>
        /// Вершина, которую перемещали
        /// </summary>
        protected WallKnot TargetKnot
        {
            get
            {
                return this.knot;
            }
        }
    }
}
