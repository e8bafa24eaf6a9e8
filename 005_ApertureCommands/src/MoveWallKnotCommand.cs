using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для перемещения вершины
    /// </summary>
    internal class MoveWallKnotCommand : UndoCommand
    {
        /// <summary>
        /// The knot's point before the move (every caller hands in the old point), where the
        /// undo puts the knot back. TargetPoint returns this same value.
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
        /// Puts the knot back at the kept point and hands back the same command for the point it
        /// leaves, so that redo moves the knot again.
        /// </summary>
        protected override Command DoCommand()
        {
            Point2D current = this.knot.Point;
            this.knot.Point = this.totalMove;
            if (this.knot.Level == Get.CurLevel)
            {
                ChangeManager.Invalidate(this.knot, ChangeAspect.Connexion);
            }
            return new MoveWallKnotCommand(this.Command, this.knot, current);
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
