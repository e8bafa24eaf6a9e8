using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для построения новой стены.
    /// </summary>
    internal class JoinWallCommand : UndoCommand
    {
        private Level level;
        private Wall newWall;
        private Wall wall;

        /// <summary>
        /// Конструктор.
        /// Принимает уровень, стену к которой присоединились, и достроенную стену
        /// </summary>
        public JoinWallCommand(Command parent, Level level, Wall wall, Wall aNewWall)
          : base(parent)
        {
            this.level = level;
            this.newWall = aNewWall;
            this.wall = wall;
        }

        protected override Command DoCommand()
        {
            JoinWalls(this.level, this.wall, this.newWall);
            return base.DoCommand();
        }
        /// <summary>
        /// Метод для соединения старой и новой стен.
        /// Если у новой стены нет конечной вершины, она получает конечную вершину старой стены,
        /// а старая стена заканчивается в начальной вершине новой. Если нет начальной вершины - наоборот.
        /// </summary>
        public static Command JoinWalls(Level level, Wall aOldWall, Wall aNewWall)
        {
            // Example: old wall A→B and new wall C→(none) become C→B, and the old wall becomes
            // A→C.
            if (aNewWall.EndKnot == null)
            {
                aNewWall.EndKnot = aOldWall.EndKnot;
                aOldWall.EndKnot = aNewWall.StartKnot;
            }
            else if (aNewWall.StartKnot == null)
            {
                aNewWall.StartKnot = aOldWall.StartKnot;
                aOldWall.StartKnot = aNewWall.EndKnot;
            }
            level.AddWall(aNewWall);
            // Invalidation runs only for the level currently shown. Walls on other levels change
            // without notifying ChangeManager.
            if (level == Get.CurLevel)
            {
                ChangeManager.Invalidate(aOldWall, ChangeAspect.ManyToManyRelations);
                ChangeManager.Invalidate(aNewWall, ChangeAspect.ManyToManyRelations);
            }
            return null;
        }
    }
}
